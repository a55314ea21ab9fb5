/*
 * Sends each preview-player operation as a RequestEntity whose Path starts with "Preview." through
 * Entry.Instance.CallApi, with no state kept in the class itself. The player ID string returned by
 * CreatePreview is what every other method passes along to address that player. The three query
 * methods read the response only when Code equals 1 and otherwise return an empty string or zero,
 * while the command methods discard the response entirely. Callbacks given to
 * AddPreviewPlayerEvent are wrapped so they always run on the WPF application's UI thread.
 */
using System;
using System.Drawing;
using System.Windows;
using MovieMaker.Bridge;
using MovieMaker.Models.Model;
using MovieMaker.Models.Model.EnumType;
using MovieMaker.Models.OperationFlow;
using Size = System.Drawing.Size;

namespace MovieMaker.CropModule
{
    internal class ApiClient
    {
        #region Preview

        /// <summary>
        /// 初始化预览player
        /// </summary>
        /// <param name="ePort"></param>
        /// <returns></returns>
        public static string CreatePreview(Communication.EPort ePort)
        {
            // Stays empty unless the call reports Code 1, so callers get an empty ID rather than
            // an exception when creation is not confirmed.
            var playerID = string.Empty;
            var res = Entry.Instance.CallApi(new RequestEntity
            {
                Path = "Preview.Create",
                Data = ePort
            });
            if (res.Code == 1)
            {
                // ToString is called on Data without a null check, so a Code 1 response is
                // expected to carry a value here.
                playerID = res.Data.ToString();
            }

            return playerID;
        }

        public static void OpenMovie(string playerID, int playhandle, Size viewSize, Size fullScreenBound, string profile = "atsc_450p_25")
        {
            // The response is ignored, so a failed open is not reported to the caller; the profile
            // defaults to "atsc_450p_25" when none is given.
            Entry.Instance.CallApi(new RequestEntity
            {
                Path = "Preview.OpenMovie",
                Data = new PreviewOpenMovieRequestEntity
                {
                    PlayerId = playerID,
                    WndHanle = playhandle,
                    ViewSize = viewSize,
                    FullScreenBound = fullScreenBound,
                    Profile = profile
                }
            });
        }

        /// <summary>
        /// 清空预览时间线数据
        /// </summary>
        /// <param name="playerID"></param>
        public static void ClearProject(string playerID)
        {
            Entry.Instance.CallApi(new RequestEntity
            {
                Path = "Preview.ClearProject",
                Data = new ClearProjectEntity
                {
                    PlayerId = playerID
                }
            });
        }

        /// <summary>
        /// 获取预览总帧数
        /// </summary>
        /// <returns></returns>
        public static int GetTotalFrame(string playerID)
        {
            // Unlike Play or Seek, the player ID is sent bare as Data rather than inside a request
            // entity.
            var res = Entry.Instance.CallApi(new RequestEntity
            {
                Path = "Preview.GetTotalFrame",
                Data = playerID
            });
            if (res.Code == 1)
            {
                // This is an unboxing cast, so Data must be a boxed int; a boxed long or a string
                // would throw InvalidCastException instead of falling through to zero.
                return (int)res.Data;
            }

            // Zero is returned both for a real empty timeline and for any response whose Code is
            // not 1, so callers cannot tell the two apart.
            return 0;
        }

        /// <summary>
        /// 预览窗口准备（设置选区开始位置）
        /// </summary>
        public static void PrePlay(string playerID, int width, int height)
        {
            // Position is fixed at 0 and AutoPlay at false, so the player is prepared at the first
            // frame and does not start on its own; a later Play call is needed.
            Entry.Instance.CallApi(new RequestEntity
            {
                Path = "Preview.PrePlay",
                Data = new PrePlayEntity
                {
                    PlayerId = playerID,
                    Width = width,
                    Height = height,
                    Position = 0,
                    AutoPlay = false
                }
            });
        }

        public static void ResizeWin(string playerID,int width, int height)
        {
            Entry.Instance.CallApi(new RequestEntity
            {
                Path = "Preview.ResizeWin",
                Data = new PreviewResizeRequestEntity()
                {
                    PlayerId = playerID,
                    Width = width,
                    Height = height
                }
            });
        }

        /// <summary>
        /// 播放状态修改
        /// </summary>
        /// <param name="statusChange">状态</param>
        public static void AddPreviewPlayerEvent(string playerID, Action<PlayStatus> statusChange, Action<PlayProgressInfo> progressChanged)
        {
            // Source is hard-coded to "PreviewCropPlayer", the same value RemovePreviewEvent
            // sends, so registration and removal carry matching Source values for a given player
            // ID.
            Entry.Instance.CallApi(new RequestEntity
            {
                Path = "Preview.AddPreviewEvent",
                Data = new AddPreviewEvent
                {
                    PlayerId = playerID,
                    Source = "PreviewCropPlayer",
                    StatusChange = status =>
                    {
                        // When the event fires on the UI thread the callback is invoked directly,
                        // avoiding a needless dispatcher hop.
                        if (Application.Current.Dispatcher.CheckAccess())
                        {
                            statusChange.Invoke(status);
                        }
                        else
                        {
                            // Dispatcher.Invoke is synchronous, so the thread raising the event
                            // blocks until the UI thread has finished running the callback.
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                statusChange.Invoke(status);
                            }));
                        }
                    },
                    ProgressChanged = p =>
                    {
                        // Progress events follow the same UI-thread marshalling rule as status
                        // events above.
                        if (Application.Current.Dispatcher.CheckAccess())
                        {
                            progressChanged.Invoke(p);
                        }
                        else
                        {
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                progressChanged.Invoke(p);
                            }));
                        }
                    }
                }
            });
        }

        /// <summary>
        /// 移除预览状态事件
        /// </summary>
        public static void RemovePreviewEvent(string playerID)
        {
            Entry.Instance.CallApi(new RequestEntity
            {
                Path = "Preview.RemovePreviewEvent",
                Data = new RemovePreviewEvent
                {
                    PlayerId = playerID,
                    Source = "PreviewCropPlayer"
                }
            });
        }

        /// <summary>
        /// 预览播放窗定位
        /// </summary>
        /// <param name="frame"></param>
        public static void Seek(string playerID, int frame, string source = "CropModule")
        {
            // The default Source here is "CropModule", not the "PreviewCropPlayer" value used for
            // event registration.
            Entry.Instance.CallApi(new RequestEntity
            {
                Path = "Preview.Seek",
                Data = new PreviewSeekRequestEntity
                {
                    PlayerId = playerID,
                    Source = source,
                    Frame = frame
                }
            });
        }

        /// <summary>
        /// 播放
        /// </summary>
        public static void Play(string playerID)
        {
            Entry.Instance.CallApi(new RequestEntity
            {
                Path = "Preview.Play",
                Data = playerID
            });
        }

        /// <summary>
        /// 暂停
        /// </summary>
        public static void Pause(string playerID, bool notifyStatus = true)
        {
            // NotifyStatus defaults to true; passing false sends the flag so a pause can be
            // requested without asking for a status notification.
            Entry.Instance.CallApi(new RequestEntity
            {
                Path = "Preview.Pause",
                Data = new PauseRequestEntity
                {
                    PlayerId = playerID,
                    NotifyStatus = notifyStatus
                }
            });
        }

        /// <summary>
        /// 停止
        /// </summary>
        public static void Stop(string playerID)
        {
            Entry.Instance.CallApi(new RequestEntity
            {
                Path = "Preview.Stop",
                Data = new StopRequestEntity
                {
                    PlayerId = playerID
                }
            });
        }

        /// <summary>
        /// 单击拖动结束，进行预览渲染
        /// </summary>
        public static void DragStartPreview(string playerID)
        {
            // Sent after a click-drag ends to request preview rendering, with the player ID as the
            // whole payload.
            Entry.Instance.CallApi(new RequestEntity
            {
                Path = "Preview.DragStartPreview",
                Data = playerID
            });
        }

        /// <summary>
        /// 获取当前预览视频的帧数
        /// </summary>
        /// <returns></returns>
        public static int GetCurrentFrameIndex(string playerID)
        {
            // Like GetTotalFrame, this returns 0 when Code is not 1, which is indistinguishable
            // from being on the first frame.
            var res = Entry.Instance.CallApi(new RequestEntity
            {
                Path = "Preview.GetCurrentFrameIndex",
                Data = playerID
            });
            if (res.Code == 1)
            {
                return (int)res.Data;
            }

            return 0;
        }

        #endregion
    }
}
