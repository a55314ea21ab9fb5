/*
 * Runs the media probing against real files. Still images are written with System.Drawing, and
 * video or sound files are generated by the ffmpeg executable from lavfi sources. Both are then
 * read back through FileOprationImpl, or through FFmpegImpl directly. xUnit builds a new instance
 * for each test, so each test gets its own temporary folder, which Dispose removes with all its
 * files.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using MovieMaker.Bll.Services;
using MovieMaker.FFmpeg;
using Xunit;

namespace MovieMaker.CropModule.Tests
{
    public class MediaPropertiesTests : IDisposable
    {
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly FFmpegImpl _FFmpeg = new FFmpegImpl();

        public MediaPropertiesTests()
        {
            Directory.CreateDirectory(_Folder);
        }

        public void Dispose()
        {
            Directory.Delete(_Folder, true);
        }

        /// <summary>
        /// Encodes one lavfi input into a file of the given name; ffmpeg picks the format from its extension.
        /// </summary>
        private string MakeMedia(string name, string input)
        {
            var path = Path.Combine(_Folder, name);
            // Needs ffmpeg on the PATH. The output path is quoted so spaces survive, and a nonzero
            // exit code fails the test before any probing happens.
            using (var ffmpeg = Process.Start(new ProcessStartInfo("ffmpeg", $"-v error -f lavfi -i {input} \"{path}\"") { UseShellExecute = false }))
            {
                ffmpeg.WaitForExit();
                Assert.Equal(0, ffmpeg.ExitCode);
            }
            return path;
        }

        [Fact]
        public void AStillImageHasItsPictureSize()
        {
            var path = Path.Combine(_Folder, "still.png");
            using (var still = new Bitmap(64, 48))
            {
                still.Save(path, ImageFormat.Png);
            }

            var picture = new FileOprationImpl(_FFmpeg).GetImageProperties(path).Picture;

            Assert.Equal(64, picture.Width);
            Assert.Equal(48, picture.Height);
        }

        [Fact]
        public void AVideoHasItsSizeAndFrameCount()
        {
            var video = new FileOprationImpl(_FFmpeg).GetVideoProperties(MakeMedia("clip.mp4", "testsrc=size=320x240:rate=25:duration=1")).Video;

            Assert.Equal(320, video.Width);
            Assert.Equal(240, video.Height);
            // One second at 25 frames per second gives 25 frames.
            Assert.Equal(25, video.Length);
        }

        [Fact]
        public void NonSquarePixelsWidenTheDisplaySize()
        {
            // Matroska stores no frame count, so it comes from the duration and the frame rate.
            var info = _FFmpeg.GetVideoInfo(MakeMedia("wide.mkv", "testsrc=size=320x240:rate=25:duration=1,setsar=4/3"));

            // 320 pixels with a 4/3 sample aspect ratio display as 320 × 4 / 3 ≈ 426.7, expected
            // here as 427, while the height stays 240.
            Assert.Equal(427, info.DispWidth);
            Assert.Equal(240, info.DispHeight);
            Assert.Equal(25, info.FrameCount);
        }

        [Fact]
        public void AFileWithoutVideoHasNoVideoInfo()
        {
            // A sine source makes a sound-only file, for which no video info is expected at all.
            Assert.Null(_FFmpeg.GetVideoInfo(MakeMedia("sound.wav", "sine=duration=1")));
        }
    }
}
