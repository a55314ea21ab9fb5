/*
 * Checks ApiClient's preview calls against the engine: an unknown player reports no frames, and a
 * player over a one-clip timeline counts and seeks its frames. The second test changes the
 * timeline of the shared CoreModule.Instance. It therefore opens with BulkCommand, which saves a
 * snapshot of the tracks, and its finally block sends UndoBulkCommand to restore that snapshot for
 * other tests.
 */
using System.Collections.Generic;
using MovieMaker.Common.Utls;
using MovieMaker.Communication;
using MovieMaker.Core;
using MovieMaker.Models.Base;
using MovieMaker.Models.Interfaces;
using MovieMaker.Models.JsonModels;
using MovieMaker.Models.Model.EnumType;
using Xunit;

namespace MovieMaker.CropModule.Tests
{
    public class ApiClientTests
    {
        [Fact]
        public void APlayerTheEngineDoesNotKnowHasNoFrames()
        {
            Assert.Equal(0, ApiClient.GetTotalFrame("no such player"));
        }

        [Fact]
        public void ThePlayerCountsAndSeeksTheFramesOfThePreviewTimeline()
        {
            var core = CoreModule.Instance;
            var playerID = ApiClient.CreatePreview(EPort.CoreModule);
            var actions = new List<IAction>
            {
                new JsonActionBase(MovieCommand.BulkCommand),
                new JsonActionBase(MovieCommand.AddTrack, new AddTrackContent(TrackType.Video, "Track0", true)),
                new JsonActionBase(MovieCommand.AddClip, new AddClipContent { TrackID = "Track0", In = "10", Out = "59" })
            };
            Assert.True(core.Send(EPort.CoreModule, core.BuildMultActionCommand(actions, false), 60000).ToBoolean());
            try
            {
                // Out 59 - In 10 + 1 gives the clip 50 frames, and as the only track it sets the
                // total.
                Assert.Equal(50, ApiClient.GetTotalFrame(playerID));
                // Frame 20 is below the last frame, 49, so the seek keeps it unclamped.
                ApiClient.Seek(playerID, 20);
                Assert.Equal(20, ApiClient.GetCurrentFrameIndex(playerID));
            }
            finally
            {
                core.Send(EPort.CoreModule, core.BuildCommand(MovieCommand.UndoBulkCommand, null, true), 60000);
            }
        }
    }
}
