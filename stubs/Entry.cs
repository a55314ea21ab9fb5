// Stand-in for the editor's video engine: the preview player behind Entry.Instance.CallApi. It keeps each
// player's state and plays the core module's preview timeline (MovieMaker.Core.CoreModule) by reporting
// progress at 25 frames a second; it draws nothing into the window it is given.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using MovieMaker.Common.Utls;
using MovieMaker.Core;
using MovieMaker.Models.Model;
using MovieMaker.Models.Model.EnumType;
using MovieMaker.Models.OperationFlow;

namespace MovieMaker.Bridge
{
    public class Entry
    {
        private const string PlaybackSource = "PreviewPlayer";
        private const int FrameTime = 1000 / FrameUtil.FrameRate;

        public static Entry Instance { get; } = new Entry();

        private readonly object _Lock = new object();
        private readonly Dictionary<string, Player> _Players = new Dictionary<string, Player>();

        private class Player
        {
            public PreviewOpenMovieRequestEntity Movie;
            public Size Size;
            public int Frame;
            public PlayStatus Status = PlayStatus.Stopped;
            public readonly Dictionary<string, AddPreviewEvent> Listeners = new Dictionary<string, AddPreviewEvent>();
            public Timer Timer;
        }

        /// <summary>
        /// Answers Code 1 with the call's result, or Code 0 for an unknown path or player. The listeners
        /// are told after the player's state is updated, outside the lock.
        /// </summary>
        public ResponseEntity CallApi(RequestEntity request)
        {
            var notices = new List<Action>();
            ResponseEntity response;
            lock (_Lock)
            {
                if (request.Path == "Preview.Create")
                {
                    var playerID = $"CropPreview{_Players.Count + 1}";
                    var player = new Player();
                    player.Timer = new Timer(Tick, player, Timeout.Infinite, Timeout.Infinite);
                    _Players[playerID] = player;
                    return new ResponseEntity { Code = 1, Data = playerID };
                }

                var id = request.Data as string ?? (request.Data as PlayerEntityBase)?.PlayerId;
                if (id == null || !_Players.TryGetValue(id, out var target))
                {
                    return new ResponseEntity { Code = 0 };
                }
                response = Run(request.Path, request.Data, target, notices);
            }

            notices.ForEach(it => it());
            return response;
        }

        private ResponseEntity Run(string path, object data, Player player, List<Action> notices)
        {
            object result = null;
            switch (path)
            {
                case "Preview.OpenMovie":
                    player.Movie = (PreviewOpenMovieRequestEntity)data;
                    player.Size = player.Movie.ViewSize;
                    break;
                case "Preview.ClearProject":
                    Halt(player);
                    player.Frame = 0;
                    break;
                case "Preview.PrePlay":
                    var prePlay = (PrePlayEntity)data;
                    player.Size = new Size(prePlay.Width, prePlay.Height);
                    player.Frame = Math.Min(prePlay.Position, LastFrame());
                    if (prePlay.AutoPlay)
                    {
                        Play(player, notices);
                    }
                    break;
                case "Preview.ResizeWin":
                    var resize = (PreviewResizeRequestEntity)data;
                    player.Size = new Size(resize.Width, resize.Height);
                    break;
                case "Preview.AddPreviewEvent":
                    var listener = (AddPreviewEvent)data;
                    player.Listeners[listener.Source] = listener;
                    break;
                case "Preview.RemovePreviewEvent":
                    player.Listeners.Remove(((RemovePreviewEvent)data).Source);
                    break;
                case "Preview.Seek":
                    var seek = (PreviewSeekRequestEntity)data;
                    player.Frame = Math.Max(0, Math.Min(seek.Frame, LastFrame()));
                    notices.Add(Progress(player, seek.Source));
                    break;
                case "Preview.Play":
                    Play(player, notices);
                    break;
                case "Preview.Pause":
                    Halt(player);
                    if (((PauseRequestEntity)data).NotifyStatus)
                    {
                        notices.Add(ChangeStatus(player, PlayStatus.Stopped));
                    }
                    break;
                case "Preview.Stop":
                    Halt(player);
                    player.Frame = 0;
                    notices.Add(ChangeStatus(player, PlayStatus.Stopped));
                    notices.Add(Progress(player, PlaybackSource));
                    break;
                case "Preview.DragStartPreview":
                    break;
                case "Preview.GetTotalFrame":
                    result = CoreModule.Instance.TotalFrame;
                    break;
                case "Preview.GetCurrentFrameIndex":
                    result = player.Frame;
                    break;
                default:
                    return new ResponseEntity { Code = 0 };
            }
            return new ResponseEntity { Code = 1, Data = result };
        }

        /// <summary>
        /// Plays from the current frame, or from the first one when the last was reached.
        /// </summary>
        private void Play(Player player, List<Action> notices)
        {
            if (player.Frame >= LastFrame())
            {
                player.Frame = 0;
            }
            notices.Add(ChangeStatus(player, PlayStatus.Playing));
            player.Timer.Change(FrameTime, Timeout.Infinite);
        }

        private static void Halt(Player player)
        {
            player.Timer.Change(Timeout.Infinite, Timeout.Infinite);
            player.Status = PlayStatus.Stopped;
        }

        /// <summary>
        /// One frame of playback: the next frame's progress, or Finished past the last frame.
        /// </summary>
        private void Tick(object state)
        {
            var player = (Player)state;
            Action notice;
            lock (_Lock)
            {
                if (player.Status != PlayStatus.Playing)
                {
                    return;
                }
                if (player.Frame < LastFrame())
                {
                    player.Frame++;
                    notice = Progress(player, PlaybackSource);
                }
                else
                {
                    notice = ChangeStatus(player, PlayStatus.Finished);
                }
            }

            notice();
            lock (_Lock)
            {
                if (player.Status == PlayStatus.Playing)
                {
                    player.Timer.Change(FrameTime, Timeout.Infinite);
                }
            }
        }

        private static Action ChangeStatus(Player player, PlayStatus status)
        {
            player.Status = status;
            var listeners = player.Listeners.Values.ToList();
            return () => listeners.ForEach(it => it.StatusChange?.Invoke(status));
        }

        private static Action Progress(Player player, string source)
        {
            var lastFrame = LastFrame();
            var progress = new PlayProgressInfo
            {
                CurrentFrameNo = player.Frame,
                TotalFrameNo = lastFrame,
                CurrentTimeStr = TimeText(player.Frame),
                TotalTimeStr = TimeText(lastFrame + 1),
                Source = source
            };
            var listeners = player.Listeners.Values.ToList();
            return () => listeners.ForEach(it => it.ProgressChanged?.Invoke(progress));
        }

        private static int LastFrame()
        {
            return Math.Max(CoreModule.Instance.TotalFrame - 1, 0);
        }

        /// <summary>
        /// The time of a frame count as "hh:mm:ss.ff", ff in hundredths of a second.
        /// </summary>
        private static string TimeText(int frames)
        {
            return TimeSpan.FromSeconds(frames / (double)FrameUtil.FrameRate).ToString(@"hh\:mm\:ss\.ff");
        }
    }
}
