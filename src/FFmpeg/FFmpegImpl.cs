using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using MovieMaker.FFmpeg.ITF;

namespace MovieMaker.FFmpeg
{
    /// <summary>
    /// Reads video streams with ffprobe, which must be on PATH.
    /// </summary>
    public class FFmpegImpl : IFFmpeg
    {
        public VideoInfo GetVideoInfo(string path)
        {
            var values = Probe(path);
            if (!values.ContainsKey("streams.stream.0.width"))
            {
                return null;
            }

            var width = (int)ParseNumber(values, "streams.stream.0.width");
            var height = (int)ParseNumber(values, "streams.stream.0.height");
            // The sample aspect ratio is "N/A" or "0:1" when the file does not say; the pixels are square then.
            var sampleAspect = ParseNumber(values, "streams.stream.0.sample_aspect_ratio");
            if (sampleAspect <= 0)
            {
                sampleAspect = 1;
            }

            // Not every container stores the frame count: then it is the duration times the frame rate.
            var frameCount = ParseNumber(values, "streams.stream.0.nb_frames");
            if (frameCount <= 0)
            {
                var duration = ParseNumber(values, "streams.stream.0.duration");
                if (duration <= 0)
                {
                    duration = ParseNumber(values, "format.duration");
                }
                frameCount = Math.Round(duration * ParseNumber(values, "streams.stream.0.avg_frame_rate"));
            }

            return new VideoInfo
            {
                Width = width,
                Height = height,
                DispWidth = (int)Math.Round(width * sampleAspect),
                DispHeight = height,
                FrameCount = (int)frameCount
            };
        }

        /// <summary>
        /// Runs ffprobe on the first video stream and the format; answers its "key=value" lines.
        /// </summary>
        private static Dictionary<string, string> Probe(string path)
        {
            var startInfo = new ProcessStartInfo("ffprobe",
                "-v error -select_streams v:0 -show_entries stream=width,height,sample_aspect_ratio,nb_frames,avg_frame_rate,duration:format=duration -of flat "
                + $"\"{path}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                CreateNoWindow = true
            };
            string output;
            using (var process = Process.Start(startInfo))
            {
                output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
            }

            var values = new Dictionary<string, string>();
            foreach (var line in output.Split('\n'))
            {
                var pair = line.Trim().Split(new[] { '=' }, 2);
                if (pair.Length == 2)
                {
                    values[pair[0]] = pair[1].Trim('"');
                }
            }
            return values;
        }

        /// <summary>
        /// A number, or a fraction written "a/b" or "a:b"; 0 when the value is missing or not a number.
        /// </summary>
        private static double ParseNumber(Dictionary<string, string> values, string key)
        {
            if (!values.TryGetValue(key, out var text))
            {
                return 0;
            }

            var parts = text.Split('/', ':');
            if (!double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
            {
                return 0;
            }
            if (parts.Length == 2)
            {
                return double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var divisor) && divisor != 0 ? number / divisor : 0;
            }
            return number;
        }
    }
}
