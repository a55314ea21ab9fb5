namespace MovieMaker.Models
{
    /// <summary>
    /// What the editor knows of a media file: Video for a video, Picture for a still image.
    /// </summary>
    public class PropertiesInfo
    {
        public VideoProperties Video { get; set; }

        public PictureProperties Picture { get; set; }

        public class VideoProperties
        {
            /// <summary>
            /// Number of frames.
            /// </summary>
            public int Length { get; set; }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        public class PictureProperties
        {
            public int Width { get; set; }

            public int Height { get; set; }
        }
    }
}
