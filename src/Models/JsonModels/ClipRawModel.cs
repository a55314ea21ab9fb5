namespace MovieMaker.Models.JsonModels
{
    /// <summary>
    /// The material behind a clip: PreviewPath is the file that the preview and the snapshots read.
    /// </summary>
    public class ClipRawModel
    {
        public string PreviewPath { get; set; }
    }
}
