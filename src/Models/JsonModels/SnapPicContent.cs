namespace MovieMaker.Models.JsonModels
{
    /// <summary>
    /// Asks for a still of FileName at frame Position, written as a JPEG of Width x Height to OutFile.
    /// </summary>
    public class SnapPicContent
    {
        public string FileName { get; set; }

        public string OutFile { get; set; }

        public int Position { get; set; }

        public string Profile { get; set; }

        public string Width { get; set; }

        public string Height { get; set; }
    }
}
