// Stand-in for the editor's video engine: the core module that the IPC commands go to (EPort.CoreModule).
// It keeps the preview timeline that the commands build and writes blank placeholder stills; it renders
// nothing.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using MovieMaker.Communication;
using MovieMaker.Communication.ITF;
using MovieMaker.Models.Base;
using MovieMaker.Models.Interfaces;
using MovieMaker.Models.JsonModels;

namespace MovieMaker.Core
{
    public class CoreModule : IPCContainer
    {
        public static CoreModule Instance { get; } = new CoreModule();

        private readonly object _Lock = new object();
        // Tracks by id, each with its clips in order.
        private Dictionary<string, List<AddClipContent>> _Tracks = new Dictionary<string, List<AddClipContent>>();
        // The timeline as each BulkCommand found it, for UndoBulkCommand.
        private readonly Stack<Dictionary<string, List<AddClipContent>>> _BulkMarks = new Stack<Dictionary<string, List<AddClipContent>>>();

        /// <summary>
        /// Frames of the longest track; each clip plays Out - In + 1 frames.
        /// </summary>
        public int TotalFrame
        {
            get
            {
                lock (_Lock)
                {
                    return _Tracks.Values.Select(clips => clips.Sum(it => int.Parse(it.Out) - int.Parse(it.In) + 1)).DefaultIfEmpty(0).Max();
                }
            }
        }

        public List<IAction> BuildCommand(MovieCommand command, object param, bool waitResult)
        {
            return new List<IAction> { new JsonActionBase(command, param) };
        }

        public List<IAction> BuildMultActionCommand(List<IAction> actions, bool waitResult)
        {
            return new List<IAction>(actions);
        }

        /// <summary>
        /// Runs the actions in order; true when every one of them succeeded.
        /// </summary>
        public object Send(EPort port, List<IAction> command, int timeout)
        {
            if (port != EPort.CoreModule)
            {
                return false;
            }

            lock (_Lock)
            {
                var succeeded = true;
                foreach (var action in command)
                {
                    succeeded &= Run(action.Command, action.Content);
                }
                return succeeded;
            }
        }

        private bool Run(MovieCommand command, object content)
        {
            switch (command)
            {
                case MovieCommand.BulkCommand:
                    _BulkMarks.Push(_Tracks.ToDictionary(it => it.Key, it => it.Value.Select(clip => clip.DeepCopyClipContent()).ToList()));
                    return true;
                case MovieCommand.UndoBulkCommand:
                    if (_BulkMarks.Count == 0)
                    {
                        return false;
                    }
                    _Tracks = _BulkMarks.Pop();
                    return true;
                case MovieCommand.AddTrack:
                    _Tracks[((AddTrackContent)content).ID] = new List<AddClipContent>();
                    return true;
                case MovieCommand.AddClip:
                    var clip = (AddClipContent)content;
                    if (!_Tracks.TryGetValue(clip.TrackID, out var clips) || clip.Index < 0 || clip.Index > clips.Count)
                    {
                        return false;
                    }
                    clips.Insert(clip.Index, clip.DeepCopyClipContent());
                    return true;
                case MovieCommand.AddFilter:
                    var filter = (AddFilterContent)content;
                    var target = FindClip(filter.TrackID, filter.Index);
                    target?.EffectIds.Add(filter.DeepCopy());
                    return target != null;
                case MovieCommand.RemoveFilter:
                    var removal = (DeleteFilterContent)content;
                    var owner = FindClip(removal.TrackID, removal.Index);
                    return owner != null && owner.EffectIds.RemoveAll(it => it.ID == removal.FilterID) > 0;
                case MovieCommand.SnapPic:
                    return SnapPic((SnapPicContent)content);
                default:
                    return false;
            }
        }

        /// <summary>
        /// The clip at index on the track; null when there is no such track or clip.
        /// </summary>
        private AddClipContent FindClip(string trackID, int index)
        {
            return trackID != null && _Tracks.TryGetValue(trackID, out var clips) && index >= 0 && index < clips.Count ? clips[index] : null;
        }

        /// <summary>
        /// Writes a blank JPEG of the requested size in place of the frame.
        /// </summary>
        private static bool SnapPic(SnapPicContent snap)
        {
            if (!File.Exists(snap.FileName))
            {
                return false;
            }

            using (var still = new Bitmap(int.Parse(snap.Width), int.Parse(snap.Height)))
            {
                using (var graphics = Graphics.FromImage(still))
                {
                    graphics.Clear(Color.Black);
                }
                still.Save(snap.OutFile, ImageFormat.Jpeg);
            }
            return true;
        }
    }
}
