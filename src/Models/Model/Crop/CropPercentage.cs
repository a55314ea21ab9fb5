namespace MovieMaker.Models.Model.Crop
{
    /// <summary>
    /// The four sides cut off the picture, in percent of its width (Left, Right) and height (Top, Bottom),
    /// as the crop filter stores them; Ratio is the filter's ratio name.
    /// </summary>
    public class CropPercentage
    {
        public double Left { get; set; }

        public double Top { get; set; }

        public double Right { get; set; }

        public double Bottom { get; set; }

        public string Ratio { get; set; }
    }
}
