namespace MovieMaker.Models.Model.Crop
{
    /// <summary>
    /// An entry of the ratio list: its name (a translation key for the original ratio) and its two sides.
    /// </summary>
    public class RatioDetail
    {
        public string RatioName { get; set; }

        public int RatioWidth { get; set; }

        public int RatioHeight { get; set; }
    }
}
