namespace MovieMaker.FFmpeg.ITF
{
    /// <summary>
    /// A video stream: its stored size, its display size (the width stretched by the sample aspect ratio)
    /// and its number of frames.
    /// </summary>
    public class VideoInfo
    {
        public int Width { get; set; }

        public int Height { get; set; }

        public int DispWidth { get; set; }

        public int DispHeight { get; set; }

        public int FrameCount { get; set; }
    }
}
