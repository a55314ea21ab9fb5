namespace MovieMaker.Models.Model.Crop
{
    /// <summary>
    /// The handle of the crop frame that is dragged.
    /// </summary>
    public enum ThumbDirections
    {
        LeftTop,
        LeftBottom,
        LeftCenter,
        RightTop,
        RightBottom,
        RightCenter,
        TopCenter,
        BottomCenter
    }
}
