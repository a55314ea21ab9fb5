/*
 * Checks that CropEditModel compares by value. Two models built from the same ratio, sides, clip
 * and picture limits are equal, and one changed side makes them unequal. A model with only the
 * clip and picture set equals one holding the original ratio and zero on every side.
 */
using MovieMaker.Models.Interfaces;
using MovieMaker.Models.Model.Crop;
using Xunit;

namespace MovieMaker.CropModule.Tests
{
    public class CropEditModelTests
    {
        private class TimeLineItem : ITimeLineItem
        {
            public object ContentData { get; set; }
        }

        private static readonly ITimeLineItem Item = new TimeLineItem();
        /// <summary>
        /// The 600 by 450 picture is itself 4:3 (600 / 450 = 4 / 3), which matches the ratio the
        /// Crop helper uses.
        /// </summary>
        private static readonly CropInfo Picture = new CropInfo { Left = 100, Width = 600, Height = 450 };

        /// <summary>
        /// Only the left side varies between calls, so any inequality comes from that one field.
        /// </summary>
        private static CropEditModel Crop(string left)
        {
            return new CropEditModel { RatioMode = "4:3", Left = left, Top = "0", Right = "12.5", Bottom = "0", TimeLineItem = Item, CropMaxInfo = Picture };
        }

        [Fact]
        public void AnUnchangedCropEqualsTheOpeningOneAndAChangedSideDoesNot()
        {
            Assert.Equal(Crop("12.5"), Crop("12.5"));
            Assert.NotEqual(Crop("12.5"), Crop("12"));
        }

        [Fact]
        public void AClipWithoutCropEqualsTheWholePictureAtTheOriginalRatio()
        {
            // What the dialog builds for a clip without crop filter, and what it reads back from an untouched frame.
            var opened = new CropEditModel { TimeLineItem = Item, CropMaxInfo = Picture };
            var whole = new CropEditModel
            {
                RatioMode = "CropView_Original_Ratio",
                Left = 0d.ToString(),
                Top = 0d.ToString(),
                Right = 0d.ToString(),
                Bottom = 0d.ToString(),
                TimeLineItem = Item,
                CropMaxInfo = Picture
            };

            Assert.Equal(opened, whole);
        }
    }
}
