namespace MovieMaker.FFmpeg.ITF
{
    public interface IFFmpeg
    {
        /// <summary>
        /// The first video stream of the file, or null when it has none.
        /// </summary>
        VideoInfo GetVideoInfo(string path);
    }
}
