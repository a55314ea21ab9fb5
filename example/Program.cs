using System;
using System.IO;
using System.Linq;
using System.Windows;
using MovieMaker.Bll.Services;
using MovieMaker.Common.Utls;
using MovieMaker.Communication.ITF;
using MovieMaker.Core;
using MovieMaker.CropModule.Views;
using MovieMaker.DependencyInjection;
using MovieMaker.FFmpeg;
using MovieMaker.FFmpeg.ITF;
using MovieMaker.GAService;
using MovieMaker.GAService.ITF;
using MovieMaker.Infrastructure.Interfaces;
using MovieMaker.LogFactory;
using MovieMaker.LogFactory.ITF;
using MovieMaker.Models.Interfaces;
using MovieMaker.Models.JsonModels;

namespace MovieMaker.CropModule.Example
{
    /// <summary>
    /// Does the editor's part for the crop dialog: registers the services, hands it one clip of the media
    /// file named on the command line, and prints what the dialog returns.
    /// </summary>
    public static class Program
    {
        // A still image has no frames of its own; it stays on the timeline for five seconds.
        private const int StillFrames = 5 * FrameUtil.FrameRate;

        private class TimeLineItem : ITimeLineItem
        {
            public object ContentData { get; set; }
        }

        /// <summary>
        /// WPF's Application and windows need a single-threaded apartment. Without this attribute,
        /// creating the Application throws.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: MovieMaker.CropModule.Example <video or image file>");
                // A wrong argument count exits with 2. A run that reaches the dialog exits with 0.
                return 2;
            }

            var app = new Application();
            var logger = new FileLog(Path.Combine(PathUtils.TempFilesCachPath, "CropModule.log"));
            var ffmpeg = new FFmpegImpl();
            var fileOpration = new FileOprationImpl(ffmpeg);
            app.AddService<ILog>(logger);
            app.AddService<IUserOperateData>(new UserOperateDataImpl(logger));
            app.AddService<IFFmpeg>(ffmpeg);
            app.AddService<IFileOpration>(fileOpration);
            // The core module's singleton serves as the IPC container.
            app.AddService<IPCContainer>(CoreModule.Instance);
            app.AddService<IGAService>(new GAServiceImpl(logger));

            var file = Path.GetFullPath(args[0]);
            // The list holds lowercase extensions, so the comparer lets ".JPG" count as a still
            // too.
            var isStill = FileOprationImpl._ImageTypeList.Contains(Path.GetExtension(file), StringComparer.OrdinalIgnoreCase);
            var frames = isStill ? StillFrames : fileOpration.GetVideoProperties(file).Video.Length;
            // Out is the last frame, inclusive. A still at 25 frames a second has 125 frames,
            // giving In "0" and Out "124".
            var item = new TimeLineItem
            {
                ContentData = new AddClipContent
                {
                    ID = "Clip1",
                    TrackID = "Track1",
                    In = "0",
                    Out = (frames - 1).ToString(),
                    Resource = file,
                    Title = Path.GetFileName(file),
                    RawModel = new ClipRawModel { PreviewPath = file }
                }
            };

            var view = new CropView(item);
            // This blocks until the dialog closes.
            app.Run(view);

            // The view model outlives the closed window. A null SaveCropInfo means the crop was
            // not changed.
            var saved = ((CropViewModel)view.DataContext).SaveCropInfo;
            Console.WriteLine(saved == null
                ? "SaveCropInfo: null (nothing changed)"
                : $"SaveCropInfo: ratio {saved.RatioMode}, left {saved.Left}, top {saved.Top}, right {saved.Right}, bottom {saved.Bottom}");
            return 0;
        }
    }
}
