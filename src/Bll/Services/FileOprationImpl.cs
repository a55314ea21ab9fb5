using System.Collections.Generic;
using System.Drawing;
using System.IO;
using MovieMaker.FFmpeg.ITF;
using MovieMaker.Infrastructure.Interfaces;
using MovieMaker.Models;

namespace MovieMaker.Bll.Services
{
    /// <summary>
    /// Video size and length come from IFFmpeg, image size from System.Drawing.
    /// </summary>
    public class FileOprationImpl : IFileOpration
    {
        /// <summary>
        /// Extensions of still images; any other file is a video.
        /// </summary>
        public static readonly List<string> _ImageTypeList = new List<string> { ".jpg", ".jpeg", ".png", ".bmp", ".gif", ".tif", ".tiff" };

        private readonly IFFmpeg _FFmpeg;

        public FileOprationImpl(IFFmpeg ffmpeg)
        {
            _FFmpeg = ffmpeg;
        }

        /// <summary>
        /// Stored size and frame count of the video; null for a file without video.
        /// </summary>
        public PropertiesInfo GetVideoProperties(string path)
        {
            // Null here means the file has no video stream, and it is passed on as null.
            var info = _FFmpeg.GetVideoInfo(path);
            if (info == null)
            {
                return null;
            }

            // This is the coded size, not DispWidth/DispHeight, so non-square pixels are not
            // applied.
            return new PropertiesInfo
            {
                Video = new PropertiesInfo.VideoProperties { Length = info.FrameCount, Width = info.Width, Height = info.Height }
            };
        }

        public PropertiesInfo GetImageProperties(string path)
        {
            // The stream must stay open while the Image lives, hence the nested usings. Width and
            // Height are copied out before both are disposed.
            using (var stream = File.OpenRead(path))
            using (var image = Image.FromStream(stream, false, false))
            {
                return new PropertiesInfo
                {
                    Picture = new PropertiesInfo.PictureProperties { Width = image.Width, Height = image.Height }
                };
            }
        }
    }
}
