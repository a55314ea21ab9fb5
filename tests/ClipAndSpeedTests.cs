/*
 * Tests the speed read from a clip's Resource, the independence of a clip's deep copy, and the
 * frame-count text of FrameUtil.
 */
using System.Collections.Generic;
using MovieMaker.Common.Utls;
using MovieMaker.Models.JsonModels;
using MovieMaker.UICommon.Unitity.Speed;
using Xunit;

namespace MovieMaker.CropModule.Tests
{
    public class ClipAndSpeedTests
    {
        /// <summary>
        /// The number before the colon is the speed and its sign the direction, so "-1:" gives size
        /// 1, reversed; "C:" holds no number, so a drive letter leaves the speed at 1.
        /// </summary>
        [Theory]
        [InlineData("2:/v/a.mp4", 2, false)]
        [InlineData("-1:/v/a.mp4", 1, true)]
        [InlineData(@"C:\v\a.mp4", 1, false)]
        public void SpeedComesFromTheResourcesTimewarpPrefix(string resource, double speed, bool reverse)
        {
            Assert.Equal(speed, SpeedUtil.GetSpeedValue(resource));
            Assert.Equal(reverse, SpeedUtil.GetIsReverse(resource));
        }

        [Fact]
        public void ChangingTheCopysFiltersLeavesTheOriginalClipAsItWas()
        {
            var volume = new AddFilterContent { ID = "v1", Title = "volume", Index = 3, TrackID = "Track5", Property = new Dictionary<object, object> { ["gain"] = "1" } };
            var clip = new AddClipContent { ID = "c1", RawModel = new ClipRawModel { PreviewPath = "/v/a.mp4" }, EffectIds = new List<AddFilterContent> { volume } };

            // Each change below touches a part the copy must own on its own: the filter object,
            // its Property dictionary, the filter list and the RawModel. Any part still shared
            // would fail one of the original's asserts.
            var copy = clip.DeepCopyClipContent();
            copy.EffectIds[0].Index = 0;
            copy.EffectIds[0].TrackID = "Track0";
            copy.EffectIds[0].Property["gain"] = "0";
            copy.EffectIds.Clear();
            copy.RawModel.PreviewPath = "/v/b.mp4";

            Assert.Equal(3, volume.Index);
            Assert.Equal("Track5", volume.TrackID);
            Assert.Equal("1", volume.Property["gain"]);
            Assert.Single(clip.EffectIds);
            Assert.Equal("/v/a.mp4", clip.RawModel.PreviewPath);
        }

        [Fact]
        public void FrameTimeCountsFramesAt25ASecond()
        {
            // 3661 seconds at 25 frames plus 24 gives 91549 frames, expected as one hour, one
            // minute, one second and 24 frames; the last field counts frames, not hundredths.
            Assert.Equal("01:01:01:24", FrameUtil.ConvertToFrameString((3600 + 60 + 1) * 25 + 24));
        }
    }
}
