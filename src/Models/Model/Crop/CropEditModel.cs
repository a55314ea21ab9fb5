using MovieMaker.Models.Interfaces;

namespace MovieMaker.Models.Model.Crop
{
    /// <summary>
    /// A crop of one timeline item: the ratio name and the four sides in percent, as strings. The defaults
    /// are "no crop": the original ratio and four sides "0", so a clip without a crop filter compares equal
    /// to the whole picture at the original ratio.
    /// </summary>
    public class CropEditModel
    {
        public string RatioMode { get; set; } = "CropView_Original_Ratio";

        public string Left { get; set; } = "0";

        public string Top { get; set; } = "0";

        public string Right { get; set; } = "0";

        public string Bottom { get; set; } = "0";

        public ITimeLineItem TimeLineItem { get; set; }

        public CropInfo CropMaxInfo { get; set; }

        /// <summary>
        /// Equal by value: same ratio, same four sides, same item and same picture bounds.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is CropEditModel other
                && RatioMode == other.RatioMode
                && Left == other.Left
                && Top == other.Top
                && Right == other.Right
                && Bottom == other.Bottom
                && Equals(TimeLineItem, other.TimeLineItem)
                && Equals(CropMaxInfo, other.CropMaxInfo);
        }

        public override int GetHashCode()
        {
            return $"{RatioMode}|{Left}|{Top}|{Right}|{Bottom}".GetHashCode();
        }
    }
}
