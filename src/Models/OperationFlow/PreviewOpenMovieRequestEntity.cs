using System.Drawing;

namespace MovieMaker.Models.OperationFlow
{
    /// <summary>
    /// Opens the preview in the window WndHanle, drawn at ViewSize with the given profile.
    /// </summary>
    public class PreviewOpenMovieRequestEntity : PlayerEntityBase
    {
        public int WndHanle { get; set; }

        public Size ViewSize { get; set; }

        public Size FullScreenBound { get; set; }

        public string Profile { get; set; }
    }
}
