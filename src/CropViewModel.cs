/*
 * Runs the crop dialog for one timeline clip. It builds a preview track holding a copy of the clip
 * and its volume-fade and volume filters through IPC commands, and drives a preview player through
 * ApiClient. While paused, the view shows a still frame snapped at the mapped source position,
 * with CropManager's adorners drawn over it. While playing, the adorners are hidden and the
 * current crop is pushed to the preview as a temporary crop filter. The constructor must run
 * first, then InitPlayManager, which creates the player handle that every playback call needs, and
 * DisposePlayManager last, which undoes the bulk command. Save leaves the chosen crop in
 * SaveCropInfo, or null when nothing changed.
 */
using MovieMaker.Bll.Services;
using MovieMaker.Common.Utls;
using MovieMaker.Communication;
using MovieMaker.Communication.ITF;
using MovieMaker.CropModule.Views;
using MovieMaker.DependencyInjection;
using MovieMaker.FFmpeg.ITF;
using MovieMaker.GAService.ITF;
using MovieMaker.GAService.Models.Material;
using MovieMaker.Infrastructure.Interfaces;
using MovieMaker.LogFactory;
using MovieMaker.LogFactory.ITF;
using MovieMaker.Models;
using MovieMaker.Models.Base;
using MovieMaker.Models.Interfaces;
using MovieMaker.Models.JsonModels;
using MovieMaker.Models.Model;
using MovieMaker.Models.Model.Crop;
using MovieMaker.Models.Model.EnumType;
using MovieMaker.Translation;
using MovieMaker.UICommon.Unitity.Speed;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace MovieMaker.CropModule
{
    /// <summary>
    /// Playback state is held twice: _playStatus as last reported by the player and the bindable
    /// IsPlaying flag; both are written only in PlayManager_OnPlayStatusChanged.
    /// </summary>
    public class CropViewModel : TranslationViewModel
    {
        #region 字段区
        private bool _IsPlaying;
        private bool _PlayEnable;
        private bool _PauseEnable;
        private bool _ReStartEnable;
        /// <summary>
        /// Shown until the first progress event replaces it with the player's own time strings.
        /// </summary>
        private string _CurrentTimeStr = "00:00:00:00";
        private string _TotalTimeStr = "00:00:00:00";
        /// <summary>
        /// Starts at 1 and is recomputed in the constructor as Out - In + 1 (In 10, Out 59 gives
        /// 50); InitPlayManager then hands it to UpdateTotalFrame.
        /// </summary>
        private int _TotalFrameNo = 1;
        /// <summary>
        /// Handle from ApiClient.CreatePreview in InitPlayManager; every ApiClient call in this
        /// class passes it.
        /// </summary>
        private string _playerID;
        /// <summary>
        /// Last status from the status event; PlayEndToStop acts only when it is Playing, and
        /// DisposePlayManager skips Stop when it is Finished.
        /// </summary>
        private PlayStatus _playStatus;
        /// <summary>
        /// Length of the source media in frames: the video length, or the clip frame count for
        /// images; GetVideoPosition counts back from it for reversed clips.
        /// </summary>
        private int _OriginalTotalFrame = 0;//原分辨率总帧数

        /// <summary>
        /// Slider position in frames relative to clip In; progress events write this field directly
        /// so the RealTimePro setter's seek does not run.
        /// </summary>
        private int _RealTimePro;

        private IPCContainer m_ipcContainer;
        /// <summary>
        /// Set to EPort.CoreModule in the constructor; every IPC send here goes to this port, and
        /// the snapshot request names CoreModule directly.
        /// </summary>
        private EPort m_ePort;
        private ILog m_logger;
        private IUserOperateData m_userOperateData;
        private IGAService _gAService;

        /// <summary>
        /// When false, RealTimePro changes only update the labels and neither seek nor snap a
        /// frame; it is cleared while the slider is dragged in paused state.
        /// </summary>
        private bool _NotifyController = true;    //  是否通知控制条
        /// <summary>
        /// Decided in InitRatios from the file extension; images skip the ffmpeg display-size
        /// lookup and use the clip frame count as their length.
        /// </summary>
        private bool _IsVideo = true;

        /// <summary>
        /// The BackImage setter also writes into _BkImage.Source, so the image control must come in
        /// through the constructor.
        /// </summary>
        private BitmapImage _BackImage;                     // 预览区域背景图
        private PictureBox _PlayPanel;
        private System.Windows.Forms.Panel _PanelParent;
        private ElementHost _ElementHost;
        private System.Windows.Controls.Image _BkImage;
        /// <summary>
        /// These two geometries are moved by the ImageMax and ImageRect setters so the overlay
        /// follows the crop area.
        /// </summary>
        private RectangleGeometry _MaxRectGeometry;
        private RectangleGeometry _RectGeometry;

        /// <summary>
        /// False until InitPlayManager; SelectRatio changes made earlier (from the constructor) set
        /// only the field and leave the adorners alone.
        /// </summary>
        private bool _IsAdornerInited = false;
        /// <summary>
        /// The busy flags are held while play, pause or stop runs, and the Space and Enter key
        /// commands return early while any of them is set.
        /// </summary>
        private bool _BusyPlaying = false;
        private bool _BusyPausing = false;
        private bool _BusyStopping = false;

        // 原始传入的视频clip
        private AddClipContent _SourceClipContent;
        /// <summary>
        /// Preview file path of the clip, used for property lookup, the ffmpeg display size and
        /// frame snapshots.
        /// </summary>
        private string _ClipResource;
        private ITimeLineItem _TimelineItem;

        /// <summary>
        /// In and Out as integer strings after int.Parse and ToString (so "007" becomes "7");
        /// reused as In and Out of the preview clip.
        /// </summary>
        private string m_clipIn;
        private string m_clipOut;

        // 传入的视频clip初始裁切
        private CropEditModel _SourceCropInfo = null;
        // 最后确定返回的CropInfo
        private CropEditModel _SaveCropModel = null;

        // 重置按钮使用
        private RatioDetail _SelectRatio = null;

        private bool _EnableReset = false;

        // 保存已添加crop filter的初始数据（打开窗口时读到的）
        private CropPercentage _InitCropInfo;
        //播放过程中临时添加crop filter, 这里保存User改动的最后一次的filter
        private AddFilterContent _LastTempFilter = null;
        /// <summary>
        /// Crop that produced _LastTempFilter; ChangePreviewCrop compares a new crop with it inset
        /// by inset to decide whether to replace the filter.
        /// </summary>
        private CropEditModel _LastTempCrop = null;

        /// <summary>
        /// Crop rectangle in view coordinates, pushed in by CropManager's RectChangedEvent.
        /// </summary>
        private Rect _ImageRect;
        /// <summary>
        /// Largest crop area, read from CropManager after InitOriginalMaterialShow.
        /// </summary>
        private Rect _ImageMax;
        private CropManager _CropManager;

        /// <summary>
        /// True from slider drag start to drag end; PlayEndToStop does not stop at the last frame
        /// while it is set.
        /// </summary>
        private bool _IsDragMode = false;
        #endregion

        #region 属性区
        public ICommand PlayCommand { get; private set; }
        public ICommand StopCommand { get; private set; }
        public ICommand ReStartCommand { get; private set; }
        public ICommand SliderDragCompletedCommand { get; private set; }
        public ICommand SliderDragStartedCommand { get; private set; }
        public ICommand SpaceKeyCommand { get; private set; }//点击空格播放暂停操作
        public ICommand EnterKeyCommand { get; private set; }//点击Enter键停止
        public ICommand ResetCommand { get; set; }
        public ICommand SaveCommand { get; set; }

        public string CurrentTimeStr
        {
            get => _CurrentTimeStr;
            set => SetProperty(ref _CurrentTimeStr, value);
        }

        public string TotalTimeStr
        {
            get => _TotalTimeStr;
            set => SetProperty(ref _TotalTimeStr, value);
        }

        public int TotalFrameNo
        {
            get => _TotalFrameNo;
            set => SetProperty(ref _TotalFrameNo, value);
        }

        /// <summary>
        /// Assigning this from the slider seeks the player with source "CropModule" and, when
        /// paused, snaps and shows the matching source frame; progress events echo that source, so
        /// the progress handler does not raise the slider notification again.
        /// </summary>
        public int RealTimePro
        {
            get => _RealTimePro;
            set
            {
                SetProperty(ref _RealTimePro, value);
                ReStartEnable = _RealTimePro > 0;
                CurrentTimeStr = FrameUtil.ConvertToFrameString(value);
                if (_NotifyController)
                {
                    ApiClient.Seek(_playerID, value, "CropModule");
                    if (!IsPlaying)
                    {
                        // Slider values are relative to clip In; GetVideoPosition turns them into
                        // a source-file frame, taking speed and reverse into account.
                        var screenPos = GetVideoPosition(value, _SourceClipContent);
                        SetBackgroundImage(screenPos);
                    }
                }
            }
        }

        /// <summary>
        /// 播放状态
        /// </summary>
        public bool IsPlaying
        {
            get => _IsPlaying;
            private set => SetProperty(ref _IsPlaying, value);
        }

        public bool PlayEnable
        {
            get => _PlayEnable;
            set => SetProperty(ref _PlayEnable, value);
        }

        public bool PauseEnable
        {
            get => _PauseEnable;
            set => SetProperty(ref _PauseEnable, value);
        }

        public bool ReStartEnable
        {
            get => _ReStartEnable;
            set => SetProperty(ref _ReStartEnable, value);
        }

        public BitmapImage BackImage
        {
            get => _BackImage;
            set
            {
                SetProperty(ref _BackImage, value);
                // Writes the image control directly in addition to raising change notification.
                _BkImage.Source = _BackImage;
            }
        }

        public List<RatioDetail> Ratios
        {
            get; set;
        }

        public RatioDetail SelectRatio
        {
            get => _SelectRatio;
            set
            {
                if (value != _SelectRatio)
                {
                    SetProperty(ref _SelectRatio, value);
                    // Changing the ratio while playing pauses first, so the adorners and the still
                    // frame come back for editing.
                    if (IsPlaying)
                    {
                        PauseCommandExecute(null);
                    }
                    if (_SelectRatio != null)
                    {
                        // Before InitPlayManager the adorners are not ready, so only the selection
                        // is stored.
                        if (_IsAdornerInited)
                        {
                            _CropManager.RefreshAdorners(SelectRatio, OriginalRatio);
                        }
                    }
                    // Any preset other than the original ratio enables Reset. For the original
                    // ratio, Reset is enabled only if an inset has a non-zero integer part (Left
                    // 0.4 still counts as zero). A null LastCropPercentage leaves EnableReset
                    // unchanged.
                    if (_SelectRatio != OriginalRatio)//用户切换
                    {
                        EnableReset = true;
                    }
                    else//默认选中原分辨率
                    {
                        CropPercentage lastCrop = _CropManager.LastCropPercentage;
                        if (lastCrop != null)
                        {
                            //如果LastCropPercentage 为0 时，不能Reset，给button->CommandParameter
                            EnableReset = ((int)lastCrop.Left != 0
                                || (int)lastCrop.Top != 0
                                || (int)lastCrop.Right != 0
                                || (int)lastCrop.Bottom != 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Built in InitRatios from the media size and inserted first in Ratios; compared by
        /// reference throughout this class.
        /// </summary>
        public RatioDetail OriginalRatio
        {
            get; set;
        }

        public bool EnableReset
        {
            get => _EnableReset;
            set => SetProperty(ref _EnableReset, value);
        }

        public CropEditModel SourceCropInfo
        {
            get => _SourceCropInfo;
        }

        public CropEditModel SaveCropInfo
        {
            get => _SaveCropModel;
        }

        /// <summary>
        /// Also moves _RectGeometry so the overlay follows the crop rectangle.
        /// </summary>
        public Rect ImageRect
        {
            get => _ImageRect;
            set 
            {
                SetProperty(ref _ImageRect, value);
                _RectGeometry.Rect = _ImageRect;
            }
        }

        public Rect ImageMax
        {
            get => _ImageMax;
            set
            {
                SetProperty(ref _ImageMax, value);
                _MaxRectGeometry.Rect = _ImageMax;
            }
        }
        #endregion

        #region Trans interface area

        [Translation("CropView_Window_Title")]
        public string Window_Title
        {
            get;
            private set;
        }

        [Translation("CropView_Play_ToolTip")]
        public string Play_ToolTip
        {
            get;
            private set;
        }

        [Translation("CropView_Pause_ToolTip")]
        public string Pause_ToolTip
        {
            get;
            private set;
        }

        [Translation("Common_Stop")]
        public string Stop_ToolTip
        {
            get;
            private set;
        }

        [Translation("CropView_Ratio_Name")]
        public string Ratio_Name
        {
            get;
            private set;
        }

        [Translation("CropView_Reset_Name")]
        public string Reset_Name
        {
            get;
            private set;
        }

        [Translation("Common_OK")]
        public string OK_Name
        {
            get;
            private set;
        }
        #endregion

        /// <summary>
        /// Works on the copy returned by DeepCopyClipContent; the original timeline item is only
        /// carried along into the CropEditModel results.
        /// </summary>
        public CropViewModel(ITimeLineItem timelineItem, System.Windows.Forms.Panel panelParent, PictureBox playPanel, ElementHost elementHost, System.Windows.Controls.Image bkImage,
            CropManager cropManager, RectangleGeometry maxRectGeometry, RectangleGeometry rectGeometry)
        {
            _TimelineItem = timelineItem;/*传进来的原始数据*/
            var clip = timelineItem.ContentData as AddClipContent;
            _SourceClipContent = clip.DeepCopyClipContent();
            _ClipResource = _SourceClipContent.RawModel.PreviewPath;
            // In and Out must parse as integers or the constructor throws. The frame count
            // includes both ends: In 0 and Out 249 give 250 frames.
            m_clipIn = int.Parse(_SourceClipContent.In).ToString();
            m_clipOut = int.Parse(_SourceClipContent.Out).ToString();
            _TotalFrameNo = int.Parse(m_clipOut) - int.Parse(m_clipIn) + 1;

            _PanelParent = panelParent;

            _PlayPanel = playPanel;
            _ElementHost = elementHost;
            _BkImage = bkImage;

            _CropManager = cropManager;
            // Rectangle changes update ImageRect, and the end of a change recomputes EnableReset.
            _CropManager.RectChangedEvent += CanvasAdorner_CropChangedEvent;
            _CropManager.CropChangeOverEvent += _CropManager_CropChangeOverEvent;
            _MaxRectGeometry = maxRectGeometry;
            _RectGeometry = rectGeometry;

            // Must run before the crop-filter lookup, because selecting a ratio reads Ratios and
            // OriginalRatio.
            InitRatios();
            // An existing crop filter supplies the starting insets and, through its Tag, the ratio
            // name to preselect; a Tag of "CropView_Original_Ratio" selects the original entry,
            // and a tag matching no name leaves SelectRatio null.
            var initCropFilter = _SourceClipContent.EffectIds.FirstOrDefault(it => it.FilterType == FilterType.crop.ToString());

            if (initCropFilter != null)
            {
                // Each of left, top, right and bottom must be present and parse as a double,
                // otherwise this throws.
                _InitCropInfo = new CropPercentage
                {
                    Left = Double.Parse(initCropFilter.Property["left"].ToString()),
                    Top = Double.Parse(initCropFilter.Property["top"].ToString()),
                    Right = Double.Parse(initCropFilter.Property["right"].ToString()),
                    Bottom = Double.Parse(initCropFilter.Property["bottom"].ToString())
                };

                _InitCropInfo.Ratio = initCropFilter.Tag.ToString();
                SelectRatio = Ratios.FirstOrDefault(it => it.RatioName == initCropFilter.Tag.ToString());

                // This baseline is what Save compares against; its CropMaxInfo is filled in later
                // by InitPlayManager.
                _SourceCropInfo = new CropEditModel
                {
                    RatioMode = initCropFilter.Tag.ToString(),
                    Left = _InitCropInfo.Left.ToString(),
                    Top = _InitCropInfo.Top.ToString(),
                    Right = _InitCropInfo.Right.ToString(),
                    Bottom = _InitCropInfo.Bottom.ToString(),
                    TimeLineItem = _TimelineItem
                };
            }
            else
            {
                // Without a crop filter, the first entry, which is the original ratio, is
                // selected.
                SelectRatio = Ratios.First();

                _SourceCropInfo = new CropEditModel
                {
                    TimeLineItem = _TimelineItem
                };
            }

            //获取日志管理
            m_userOperateData = System.Windows.Application.Current.GetService<IUserOperateData>();
            _gAService = System.Windows.Application.Current.GetService<IGAService>();
            m_logger = System.Windows.Application.Current.GetService<ILog>();

            //获取线程通讯实例
            m_ipcContainer = System.Windows.Application.Current.GetService<IPCContainer>();

            m_ePort = EPort.CoreModule;

            InitCommand();

            // Only Play starts enabled; Pause becomes enabled after the first play.
            PlayEnable = true;//默认播放
            _gAService?.RecordBehavior(new UseCropModel());
            m_userOperateData.GeneralOperate("Open Crop", $"Original resolution: {OriginalRatio.RatioWidth}x{OriginalRatio.RatioHeight}");
        }

        #region 命令函数区
        /// <summary>
        /// StopCommand is bound to the pause handler and ReStartCommand to the stop handler; any
        /// exception while creating the commands is swallowed.
        /// </summary>
        private void InitCommand()
        {
            try
            {
                PlayCommand = new CommandBase(PlayCommandExecute);
                StopCommand = new CommandBase(PauseCommandExecute);
                ReStartCommand = new CommandBase(StopCommandExecute);
                SliderDragCompletedCommand = new CommandBase(SliderDragCompletedExecute);
                SliderDragStartedCommand = new CommandBase(SliderDragStartedExecute);
                ResetCommand = new CommandBase(ResetCommandExecute);
                SaveCommand = new CommandBase(SaveCommandExecute);
                SpaceKeyCommand = new CommandBase(SpaceKeyCommandExecute);
                EnterKeyCommand = new CommandBase(EnterKeyCommandExecute);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Reads the source properties, then builds five fixed presets and inserts the original
        /// ratio at index 0.
        /// </summary>
        private void InitRatios()
        {
            var fileOpration = System.Windows.Application.Current.GetService<IFileOpration>();
            var ffmpeg = System.Windows.Application.Current.GetService<IFFmpeg>();
            PropertiesInfo proInfo = null;
            string extension = Path.GetExtension(_ClipResource);
            // The extension check ignores case; any extension not in the image list is treated as
            // video.
            if (FileOprationImpl._ImageTypeList.Contains(extension, StringComparer.OrdinalIgnoreCase))
            {
                _IsVideo = false;
            }
            proInfo = _IsVideo
                ? fileOpration.GetVideoProperties(_ClipResource)
                : fileOpration.GetImageProperties(_ClipResource);

            _OriginalTotalFrame = _IsVideo ? proInfo.Video.Length : _TotalFrameNo;

            Ratios = new List<RatioDetail>();

            Ratios.Add(new RatioDetail()
            {
                RatioName = "16:9",
                RatioWidth = 16,
                RatioHeight = 9,
            });
            Ratios.Add(new RatioDetail()
            {
                RatioName = "4:3",
                RatioWidth = 4,
                RatioHeight = 3,
            });
            Ratios.Add(new RatioDetail()
            {
                RatioName = "1:1",
                RatioWidth = 1,
                RatioHeight = 1,
            });
            Ratios.Add(new RatioDetail()
            {
                RatioName = "3:4",
                RatioWidth = 3,
                RatioHeight = 4,
            });
            Ratios.Add(new RatioDetail()
            {
                RatioName = "9:16",
                RatioWidth = 9,
                RatioHeight = 16,
            });


            // The original ratio starts from the pixel size; for video, a positive display width
            // and height from ffmpeg replace it.
            OriginalRatio = new RatioDetail()
            {
                RatioName = "CropView_Original_Ratio",
                RatioWidth = _IsVideo ? proInfo.Video.Width : proInfo.Picture.Width,
                RatioHeight = _IsVideo ? proInfo.Video.Height : proInfo.Picture.Height
            };
            if (_IsVideo)
            {
                var videoInfo = ffmpeg.GetVideoInfo(_ClipResource);
                if (videoInfo != null && videoInfo.DispHeight > 0 && videoInfo.DispWidth > 0)
                {
                    OriginalRatio.RatioHeight = videoInfo.DispHeight;
                    OriginalRatio.RatioWidth = videoInfo.DispWidth;
                }
            }

            Ratios.Insert(0, OriginalRatio);
        }

        /// <summary>
        /// Toggles by the last reported status: pauses when playing, plays when stopped or
        /// finished, and does nothing otherwise.
        /// </summary>
        private void Play()
        {
            switch (_playStatus)
            {
                case PlayStatus.Playing:
                    ApiClient.Pause(_playerID, true);
                    break;
                case PlayStatus.Stopped:
                    ApiClient.Play(_playerID);
                    break;
                case PlayStatus.Finished:
                    ApiClient.Play(_playerID);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 设置播放器的总帧数
        /// </summary>
        /// <param name="totalFrame"></param>
        private void UpdateTotalFrame(int totalFrame)
        {
            // The slider maximum is one less than the frame count, floored at 1, so positions run
            // from 0. For example, 250 frames give 249, and 1 frame gives 1. The time label uses
            // the full count.
            int totalFrameNo = totalFrame - 1;
            TotalFrameNo = totalFrameNo <= 0 ? 1 : totalFrameNo;
            TotalTimeStr = FrameUtil.ConvertToFrameString(totalFrame);
        }

        /// <summary>
        /// Sends one batch that adds a video track "Track0", a copy of the clip at index 0 with the
        /// same In and Out, and its fade and volume filters; DisposePlayManager later sends
        /// UndoBulkCommand.
        /// </summary>
        private void CreateTrackAndAddClip()
        {
            List<IAction> acts = new List<IAction>();
            // BulkCommand heads the batch; the matching UndoBulkCommand is sent when the dialog is
            // disposed.
            var bulkAction = new JsonActionBase(MovieCommand.BulkCommand);
            acts.Add(bulkAction);

            var track = new AddTrackContent(TrackType.Video, "Track0", true);
            var trackAct = new JsonActionBase(MovieCommand.AddTrack, track);
            acts.Add(trackAct);

            var resource = _SourceClipContent.Resource;
            var mltService = _SourceClipContent.MltService;

            var clip = new AddClipContent();
            clip.In = m_clipIn;
            clip.Out = m_clipOut;

            clip.Index = 0;
            clip.MltService = mltService;
            clip.Resource = resource;
            clip.Title = _SourceClipContent.Title;
            clip.Type = _SourceClipContent.Type;
            clip.TrackID = "Track0";

            clip.RawModel = null;
            var addClipAct = new JsonActionBase(MovieCommand.AddClip, clip);
            acts.Add(addClipAct);

            AddFilterContent volumeFilter = null;
            int originalVolumeIndex = -1;
            if (_SourceClipContent.EffectIds.Any())
            {
                // Volume fades are copied with Index 0 and the preview track ID, so the source
                // filters' In and Out stay untouched; Property and RawModel are the same objects
                // as the source's.
                var fadeFilterList = _SourceClipContent.EffectIds.FindAll(it => it.Title == "volumefadein" || it.Title == "volumefadeout");
                if (fadeFilterList != null && fadeFilterList.Any())
                {
                    // Fade times are shifted back by the clip In and clamped at 0. With In 100, a
                    // fade from 90 to 130 becomes 0 to 30.
                    int sourceStart = int.Parse(_SourceClipContent.In);
                    foreach (var filter in fadeFilterList)
                    {
                        AddFilterContent tmpFilter = new AddFilterContent
                        {
                            Index = 0,
                            In = filter.In,
                            BeginTime = filter.BeginTime,
                            ClipID = filter.ClipID,
                            EndTime = filter.EndTime,
                            FilterType = filter.FilterType,
                            ID = filter.ID,
                            InsertSeconds = filter.InsertSeconds,
                            OperationFlag = filter.OperationFlag,
                            Out = filter.Out,
                            ParentID = filter.ParentID,
                            Property = filter.Property,
                            RawModel = filter.RawModel,
                            Tag = filter.Tag,
                            Title = filter.Title,
                            TrackID = clip.TrackID,
                            TrackIndex = filter.TrackIndex,
                        };

                        //建立Track 裁剪后删去前半段 filter In Out减去前半段in
                        if (sourceStart > 0)
                        {
                            int filterStart = int.Parse(tmpFilter.In) - sourceStart;
                            tmpFilter.In = filterStart >= 0 ? filterStart.ToString() : "0";
                            int filterEnd = int.Parse(tmpFilter.Out) - sourceStart;
                            tmpFilter.Out = filterEnd >= 0 ? filterEnd.ToString() : "0";
                        }

                        var addFilterAct = new JsonActionBase(MovieCommand.AddFilter, tmpFilter);
                        acts.Add(addFilterAct);
                    }
                }
                // Only the first volume filter is sent, as the source object itself, so its Index
                // is set to 0 for the send and restored right after it.
                volumeFilter = _SourceClipContent.EffectIds.FirstOrDefault(it => it.Title == "volume");
                if (volumeFilter != null)
                {
                    originalVolumeIndex = volumeFilter.Index;
                    volumeFilter.Index = 0;
                    volumeFilter.TrackID = clip.TrackID;
                    var addVolumeFilterAct = new JsonActionBase(MovieCommand.AddFilter, volumeFilter);
                    acts.Add(addVolumeFilterAct);
                }
            }
            var cmd = m_ipcContainer.BuildMultActionCommand(acts, false);
            
            m_ipcContainer.Send(m_ePort, cmd, 60000);
            if (volumeFilter != null)
            {
                volumeFilter.Index = originalVolumeIndex;
            }

            //预览区域 裁剪的拖动效果 预览区不是单帧的区域
            ApiClient.PrePlay(_playerID, 801, 450);

            //获取总帧数
            ApiClient.GetTotalFrame(_playerID);
        }

        /// <summary>
        /// 播放操作
        /// </summary>
        /// <param name="obj"></param>
        private void PlayCommandExecute(object obj)
        {
            // Takes the current crop from CropManager with the selected ratio name filled in.
            var lastCrop = GetLastCropInfo();
            // The current crop goes out as the temporary filter before Play, so playback starts
            // with the crop in place; ChangePreviewCrop sends nothing when it did not change.
            //播放时添加一个裁剪filter 临时生效
            ChangePreviewCrop(lastCrop);

            // Pause stays disabled and _BusyPlaying stays set until EnterPlaying has hidden the
            // adorners, so key presses during the switch are ignored.
            PauseEnable = false;
            _BusyPlaying = true;
            ApiClient.Play(_playerID);
            PlayEnable = false;

            EnterPlaying();
            _BusyPlaying = false;
            PauseEnable = true;
        }

        /// <summary>
        /// 暂停操作
        /// </summary>
        /// <param name="obj"></param>
        private void PauseCommandExecute(object obj)
        {
            // Mirrors play: Play is re-enabled only after EnterEdit has snapped the current frame
            // and shown the adorners.
            PlayEnable = false;
            _BusyPausing = true;
            ApiClient.Pause(_playerID, true);
            PauseEnable = false;

            EnterEdit();
            _BusyPausing = false;
            PlayEnable = true;
        }

        /// <summary>
        /// 播放器停止播放
        /// </summary>
        /// <param name="obj"></param>
        private void StopCommandExecute(object obj)
        {
            // Stop itself does not set _BusyStopping; only the Enter key path wraps it with that
            // flag.
            PlayEnable = false;
            ApiClient.Stop(_playerID);
            PauseEnable = false;

            EnterEdit();
            PlayEnable = true;
        }

        /// <summary>
        /// 控制进度条 拖动完成播放器进行帧定位
        /// </summary>
        /// <param name="obj"></param>
        private void SliderDragCompletedExecute(object obj)
        {
            // On drag end while paused, assigning RealTimePro again with notification on performs
            // the seek and snapshot held back during the drag; while playing, playback resumes.
            _IsDragMode = false;
            _NotifyController = true;
            if (!IsPlaying)
            {
                RealTimePro = _RealTimePro;
            }
            if (IsPlaying)
            {
                ApiClient.Play(_playerID);
            }
        }
        /// <summary>
        /// 控制进度条 拖动开始播放器暂停
        /// </summary>
        /// <param name="obj"></param>
        private void SliderDragStartedExecute(object obj)
        {
            // When paused, seeks are held back during the drag so each slider tick only updates
            // the label; while playing, _NotifyController stays true, so ticks still seek.
            ApiClient.DragStartPreview(_playerID);
            _IsDragMode = true;
            if (!IsPlaying)
            {
                _NotifyController = false;
            }
        }

        /// <summary>
        /// 重置按钮 切换CombBox选择id
        /// </summary>
        /// <param name="obj"></param>
        private void ResetCommandExecute(object obj)
        {
            // Pauses if playing, then returns to the original ratio; assigning it through
            // SelectRatio refreshes the adorners, and if it was already selected they are
            // refreshed directly.
            if (IsPlaying)
            {
                PauseCommandExecute(null);
            }

            if (SelectRatio != OriginalRatio)
            {
                SelectRatio = OriginalRatio;
            }
            else
            {
                _CropManager.RefreshAdorners(SelectRatio, OriginalRatio);
            }

            // Reset is disabled after any reset, whichever branch ran.
            EnableReset = false;
        }

        /// <summary>
        /// 保存按钮操作
        /// </summary>
        /// <param name="obj"></param>
        private void SaveCommandExecute(object obj)
        {
            // Stops playback, then takes the current crop; when Equals finds it matches the
            // baseline, SaveCropInfo becomes null and nothing is logged.
            if (IsPlaying)
            {
                StopCommandExecute(null);
            }

            _SaveCropModel = GetLastCropInfo();

            if (!_SourceCropInfo.Equals(_SaveCropModel))//不相同返回
            {
                string msg = $"Save crop settings $$$$$, Crop_RatioMode: {_SaveCropModel.RatioMode}, Left: {_SaveCropModel.Left}, Top: {_SaveCropModel.Top}; Right: {_SaveCropModel.Right}, Bottom: {_SaveCropModel.Bottom}";
                m_logger.Log(LogType.INF, msg);

                m_userOperateData.GeneralOperate("Save Crop", $"Select ratio: {SelectRatio.RatioWidth}x{SelectRatio.RatioHeight}, Crop range: left {_SaveCropModel.Left}, top {_SaveCropModel.Top}, right {_SaveCropModel.Right}, bottom {_SaveCropModel.Bottom}");
            }
            else//相同返回null
            {
                _SaveCropModel = null;
            }

            // The command parameter must be the window; it is closed whether or not the crop
            // changed.
            var win = obj as Window;
            win.Close();//关闭窗体
        }

        /// <summary>
        /// 空格键播放暂停
        /// </summary>
        /// <param name="obj"></param>
        private void SpaceKeyCommandExecute(object obj)
        {
            // Ignored while a play, pause or stop is still running; otherwise toggles on
            // IsPlaying.
            if (_BusyPlaying || _BusyPausing || _BusyStopping)
            {
                return;
            }
            if (IsPlaying)
            {
                PauseCommandExecute(null);
            }
            else
            {
                PlayCommandExecute(null);
            }
        }

        /// <summary>
        /// 点击Enter键 停止播放
        /// </summary>
        /// <param name="obj"></param>
        private void EnterKeyCommandExecute(object obj)
        {
            if (_BusyPlaying || _BusyPausing || _BusyStopping)
            {
                return;
            }
            // Only this path sets _BusyStopping, so Space presses are ignored during an
            // Enter-triggered stop.
            _BusyStopping = true;
            StopCommandExecute(null);
            _BusyStopping = false;
        }

        private void CanvasAdorner_CropChangedEvent(Rect lastRect)
        {
            ImageRect = lastRect;
        }

        private void _CropManager_CropChangeOverEvent()
        {
            // Same rule as in SelectRatio: Reset is enabled for any ratio other than the original,
            // or for any inset whose integer part is non-zero.
            CropPercentage lastCrop = _CropManager.LastCropPercentage;
            //如果LastCropPercentage 为0 时，不能Reset，给button->CommandParameter
            EnableReset = SelectRatio != OriginalRatio
                || ((int)lastCrop.Left != 0
                || (int)lastCrop.Top != 0
                || (int)lastCrop.Right != 0
                || (int)lastCrop.Bottom != 0);
        }

        /// <summary>
        /// 获取用户最后一次设置的crop
        /// </summary>
        /// <returns></returns>
        private CropEditModel GetLastCropInfo()
        {
            // Takes CropManager.LastCropInfo and fills in the selected ratio name, the timeline
            // item and the baseline's maximum crop info before returning it.
            var lastInfo = _CropManager.LastCropInfo;
            lastInfo.RatioMode = SelectRatio.RatioName;
            lastInfo.TimeLineItem = _TimelineItem;
            lastInfo.CropMaxInfo = _SourceCropInfo.CropMaxInfo;

            return lastInfo;
        }

        /// <summary>
        /// 更改播放中的crop效果
        /// </summary>
        /// <param name="newCrop"></param>
        private void ChangePreviewCrop(CropEditModel newCrop)
        {
            List<IAction> acts = new List<IAction>();

            // When a temporary filter is applied, it is replaced only if an inset string differs
            // from the crop that built it; the removal and the new add travel in one batch, and an
            // all-zero new crop sends only the removal.
            if (_LastTempFilter != null)
            {
                if (newCrop.Left != _LastTempCrop.Left
                    || newCrop.Top != _LastTempCrop.Top
                    || newCrop.Right != _LastTempCrop.Right
                    || newCrop.Bottom != _LastTempCrop.Bottom)
                {
                    var act = new DeleteFilterContent()
                    {
                        FilterID = _LastTempFilter.ID,
                        TrackID = _LastTempFilter.TrackID,
                        Index = _LastTempFilter.Index
                    };

                    var delCropAct = new JsonActionBase(MovieCommand.RemoveFilter, act);
                    acts.Add(delCropAct);

                    // Cleared before GetAddFilterAction, which sets them again only when it
                    // returns an action.
                    _LastTempFilter = null;
                    _LastTempCrop = null;
                    JsonActionBase addCropAct = GetAddFilterAction(newCrop);
                    if (addCropAct != null)
                    {
                        acts.Add(addCropAct);
                    }
                }
            }
            else
            {
                // With no temporary filter yet, one is added when any inset is non-zero.
                JsonActionBase addCropAct = GetAddFilterAction(newCrop);
                if (addCropAct != null)
                {
                    acts.Add(addCropAct);
                }
            }
            // Nothing is sent when the crop is unchanged, or when it is all zero and no filter was
            // applied.
            if (acts.Any())
            {
                var cmd = m_ipcContainer.BuildMultActionCommand(acts, false);
                m_ipcContainer.Send(m_ePort, cmd, 60000);
                string msg = $"Temp set crop to 9091 $$$$$, Crop_RatioMode: {newCrop.RatioMode}, Left: {newCrop.Left}, Top: {newCrop.Top}; Right: {newCrop.Right}, Bottom: {newCrop.Bottom}";
                m_logger.Log(LogType.INF, msg);
            }
        }

        private JsonActionBase GetAddFilterAction(CropEditModel newCrop)
        {
            // Insets are compared as decimals, so "0.0" counts as zero; a non-numeric inset
            // throws. When an action is built, it is also recorded in _LastTempFilter and
            // _LastTempCrop.
            if (Decimal.Parse(newCrop.Left) != 0 || Decimal.Parse(newCrop.Top) != 0 || Decimal.Parse(newCrop.Right) != 0 || Decimal.Parse(newCrop.Bottom) != 0)
            {
                Dictionary<object, object> cropProperty = new Dictionary<object, object>();
                cropProperty.Add("mlt_service", "crop");
                cropProperty["argument"] = "0";
                cropProperty["left"] = newCrop.Left;
                cropProperty["top"] = newCrop.Top;
                cropProperty["right"] = newCrop.Right;
                cropProperty["bottom"] = newCrop.Bottom;

                var addCropFilter = new AddFilterContent
                {
                    ID = _SourceClipContent.ID + "_crop",
                    Title = "Crop",
                    Index = 0,
                    TrackID = "Track0",
                    Property = cropProperty,
                    FilterType = FilterType.crop.ToString(),
                    Tag = newCrop.RatioMode,
                    RawModel = null,
                    ClipID = _SourceClipContent.ID
                };

                _LastTempFilter = addCropFilter;
                _LastTempCrop = newCrop;
                var addCropFilterAct = new JsonActionBase(MovieCommand.AddFilter, addCropFilter);

                return addCropFilterAct;
            }
            return null;
        }

        /// <summary>
        /// Each snapshot overwrites one file in the temp cache; it is shown only when the snapshot
        /// command reports success and the file exists.
        /// </summary>
        private void SetBackgroundImage(int position)
        {
            string imageFile = Path.Combine(PathUtils.TempFilesCachPath, "preview_crop_edit.jpg");
            if (GetBackgroundImage(position, imageFile, _ClipResource))
            {
                if (File.Exists(imageFile))
                {
                    SetBackgroundImg(imageFile);
                }
            }
        }

        /// <summary>
        /// 获取特定帧的视频图片
        /// </summary>
        /// <param name="position">需要截取的帧</param>
        /// <param name="imageOutPath">输出图片地址</param>
        /// <param name="previewPath">预览视频地址</param>
        /// <returns></returns>
        private bool GetBackgroundImage(int position, string imageOutPath, string previewPath)
        {
            try
            {
                // Requests the frame at the given source position of the preview file, with the
                // fixed profile and size set below.
                SnapPicContent param = new SnapPicContent
                {
                    FileName = previewPath,
                    OutFile = imageOutPath,
                    Position = position,
                    Profile = "hdv_720_25p",
                    Width = "800",
                    Height = "450"
                };

                var cmd = m_ipcContainer.BuildCommand(MovieCommand.SnapPic, param, true);

                // The reply is converted with ToBoolean; any exception is logged and reported as
                // false.
                return m_ipcContainer.Send(EPort.CoreModule, cmd, 60000).ToBoolean();
            }
            catch (Exception e)
            {
                m_logger.Log(LogType.ERR, e.StackTrace, e);
                return false;
            }
        }

        /// <summary>
        /// 新建BitmaImage
        /// </summary>
        /// <param name="imagePath"></param>
        /// <returns></returns>
        private BitmapImage GetImage(string imagePath)
        {
            // Reads the file into memory and loads it with OnLoad, then freezes it, so the file is
            // not held open and the next snapshot can overwrite it; a missing file yields a
            // BitmapImage with no source.
            BitmapImage image = new BitmapImage();
            if (File.Exists(imagePath))
            {
                // BitmapImage.UriSource must be in a BeginInit/EndInit block.
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                try
                {
                    using (Stream stream = new MemoryStream(File.ReadAllBytes(imagePath)))
                    {
                        image.StreamSource = stream;
                        image.EndInit();

                        image.Freeze();
                    }
                }
                catch (Exception er)
                {
                    m_logger.Log(LogType.ERR, "DiagramCanvas GetImage Failed" + Environment.NewLine + er.StackTrace, er);
                }
            }
            return image;
        }

        private void SetBackgroundImg(string imagePath)
        {
            if (!string.IsNullOrEmpty(imagePath) && File.Exists(imagePath))
            {
                // Any path that is empty or missing clears the preview image.
                BackImage = GetImage(imagePath);//预览图片
            }
            else
            {
                BackImage = null;//预览图片
            }
        }

        /// <summary>
        /// 返回编辑界面
        /// </summary>
        private void EnterEdit()
        {
            // Shows the adorners, snaps the frame at the player's current position after mapping
            // it to the source frame, and brings the WPF host in front of the video panel.
            _CropManager.ShowAdorners();

            var screenPos = ApiClient.GetCurrentFrameIndex(_playerID);//预览线程
            screenPos = GetVideoPosition(screenPos, _SourceClipContent);
            SetBackgroundImage(screenPos);

            _PanelParent.SuspendLayout();
            _ElementHost.BringToFront();
            _PanelParent.ResumeLayout();
        }
        /// <summary>
        /// 进入播放界面
        /// </summary>
        private void EnterPlaying()
        {
            // Hides the adorners, sets the video panel's paint styles through reflection, and
            // brings the WinForms panel to the front.
            _CropManager.HideAdorners();//播放时 只有预览区域显示 不需要显示图片
            SetControlStyle(_PlayPanel, false);
            _PanelParent.BringToFront();
        }
        /// <summary>
        /// 设置控件的属性
        /// </summary>
        /// <param name="control"></param>
        /// <param name="isUsePaint"></param>
        private void SetControlStyle(System.Windows.Forms.Control control, bool isUsePaint)
        {
            // SetStyle and UpdateStyles are protected on Control, so they are looked up and
            // invoked by reflection; if a lookup fails, those calls are skipped.
            MethodInfo setStyleMethodInfo = GetPrivateMethod(control, "SetStyle");
            setStyleMethodInfo?.Invoke(control, new object[] { System.Windows.Forms.ControlStyles.UserPaint, isUsePaint });
            setStyleMethodInfo?.Invoke(control, new object[] { System.Windows.Forms.ControlStyles.ResizeRedraw, true });
            setStyleMethodInfo?.Invoke(control, new object[] { System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true });
            setStyleMethodInfo?.Invoke(control, new object[] { System.Windows.Forms.ControlStyles.Opaque, true });
            setStyleMethodInfo?.Invoke(control, new object[] { System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true });
            MethodInfo updateStylesMethodInfo = GetPrivateMethod(control, "UpdateStyles");
            updateStylesMethodInfo?.Invoke(control, null);
        }
        /// <summary>
        /// 反射获取指定方法
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private MethodInfo GetPrivateMethod(object obj, string name)
        {
            // NonPublic with Instance finds protected methods inherited from base types such as
            // Control.
            BindingFlags flag = BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Static;
            return obj.GetType().GetMethod(name, flag);
        }

        /// <summary>
        /// 获取source position
        /// </summary>
        /// <param name="position"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        private int GetVideoPosition(int position, AddClipContent content)
        {
            // Adds clip In, multiplies by speed, and for reversed clips counts back from the last
            // source frame. For example, position 10, In 40 and speed 2 give 100; reversed with
            // 300 source frames, that becomes 199. On an exception, the value is logged and
            // returned as far as it was updated.
            try
            {
                position = position + int.Parse(content.In);
                var speed = SpeedUtil.GetSpeedValue(content.Resource);
                var isReverse = SpeedUtil.GetIsReverse(content.Resource);
                var tmpPosition = position * speed; //tmpPosition是异速导致变化后的第N帧
                if (isReverse)//如果反转，那么从当前时间计算出来的tmpPosition要从最后往前算
                    position = (int)(_OriginalTotalFrame - 1 - tmpPosition);
                else
                    position = (int)tmpPosition;
            }
            catch (Exception ex)
            {
                m_logger.Log(LogType.ERR, ex.Message, ex);
            }
            return position;
        }
        #endregion

        #region 播放器接口
        /// <summary>
        /// 初始化播放器
        /// </summary>
        public void InitPlayManager(int playHandle, int cropAreaWidth, int cropAreaHeight)
        {
            // Order matters: the crop area is sized first so ImageMax and CropMaxInfo exist, then
            // the player is created and opened, the preview track is built, and only then are the
            // adorners marked ready and restored from the initial crop.
            _CropManager.InitOriginalMaterialShow(cropAreaWidth, cropAreaHeight, OriginalRatio);
            ImageMax = _CropManager.ImageMax;
            _SourceCropInfo.CropMaxInfo = _CropManager.CropMaxInfo;

            _playerID = ApiClient.CreatePreview(m_ePort);
            ApiClient.OpenMovie(_playerID,
                playHandle,
                new System.Drawing.Size(cropAreaWidth, cropAreaHeight),
                new System.Drawing.Size(0, 0),
                "atsc_450p_25");
            // Status and progress callbacks drive IsPlaying, the labels and the slider from here
            // on.
            ApiClient.AddPreviewPlayerEvent(_playerID, PlayManager_OnPlayStatusChanged, PlayManager_OnPlayProgressChanged);

            CreateTrackAndAddClip();
            UpdateTotalFrame(_TotalFrameNo);

            EnterEdit();
            _IsAdornerInited = true;
            _CropManager.RefreshAdorners(SelectRatio, OriginalRatio);
            // _InitCropInfo is null when the clip had no crop filter.
            _CropManager.RestoreRectSize(_InitCropInfo);

            // Reset starts enabled only when the clip already had a crop filter and either its
            // ratio is not the original or an inset is non-zero.
            EnableReset = _InitCropInfo != null
                && (SelectRatio != OriginalRatio
                || !(_InitCropInfo.Left == 0 && _InitCropInfo.Top == 0 && _InitCropInfo.Right == 0 && _InitCropInfo.Bottom == 0));
        }

        public void DisposePlayManager()
        {
            // Removes the player events, stops unless playback already finished, then undoes the
            // batch sent by CreateTrackAndAddClip, logging any failure of that undo.
            ApiClient.RemovePreviewEvent(_playerID);
            if (_playStatus != PlayStatus.Finished)
                ApiClient.Stop(_playerID);

            try
            {
                var cmd = m_ipcContainer.BuildCommand(MovieCommand.UndoBulkCommand, null, true);
                m_ipcContainer.Send(m_ePort, cmd, 60000);
            }
            catch (Exception ex)
            {
                m_logger.Log(LogType.ERR, ex.Message, ex);
            }

            Dispose();
        }

        private void PlayManager_OnPlayProgressChanged(PlayProgressInfo e)
        {
            try
            {
                // Only a positive total from the player replaces the slider maximum.
                if (TotalFrameNo != e.TotalFrameNo && e.TotalFrameNo > 0)
                {
                    TotalFrameNo = e.TotalFrameNo;
                }
                string curTimeStr = e.CurrentTimeStr;
                string totalTimeStr = e.TotalTimeStr;
                // A total of "00:00:00.01" is shown as zero; when the total is zero, the current
                // time is forced to zero as well, and empty strings fall back to zero.
                string defStr = "00:00:00.00";
                if (totalTimeStr == "00:00:00.01")
                {
                    totalTimeStr = defStr;
                }

                // Written to the field rather than the property, so progress updates never seek
                // the player back.
                _RealTimePro = e.TotalFrameNo == 0 ? 0 : e.CurrentFrameNo;
                if (totalTimeStr == defStr && curTimeStr != defStr)
                {
                    curTimeStr = defStr;
                }

                if (string.IsNullOrEmpty(curTimeStr))
                {
                    curTimeStr = defStr;
                }
                if (string.IsNullOrEmpty(totalTimeStr))
                {
                    totalTimeStr = defStr;
                }

                ReStartEnable = _RealTimePro > 0;
                CurrentTimeStr = curTimeStr;
                TotalTimeStr = totalTimeStr;
                // Updates caused by this module's own seek are not announced again; others raise
                // RealTimePro so the slider moves.
                if (e.Source != "CropModule")
                {
                    OnPropertyChanged(nameof(RealTimePro));//通知滑动条滑动
                    Console.WriteLine($"CropModule {nameof(RealTimePro)}");
                }

                // Stops at the end so the dialog stays in a stopped, editable state instead of
                // staying on the last frame as playing.
                PlayEndToStop(e);//播放器播放到终点，进入状态为不播放，不播放是为了编辑 拖动的需求。                               
            }
            catch (Exception ex)
            {
                m_logger.Log(LogType.ERR, ex.StackTrace, ex);
            }
        }
        //修复提示：播放结束帧为一尾帧，拖动结束帧变为暂停，播放结束帧只有停止功能。
        private void PlayEndToStop(PlayProgressInfo progressInfo)
        {
            // _playStatus comes from the status event. Reaching the end while dragging does not stop
            // playback.
            if (_playStatus != PlayStatus.Playing || _IsDragMode)
            {
                return;
            }

            // Stops only when the reported current frame equals the reported total.
            if (progressInfo.CurrentFrameNo == progressInfo.TotalFrameNo)
            {
                //播放到最后一帧
                ApiClient.Stop(_playerID);
            }
        }

        private void PlayManager_OnPlayStatusChanged(PlayStatus e)
        {
            // Stored before the switch so PlayEndToStop and DisposePlayManager see the newest
            // status.
            _playStatus = e;
            switch (e)
            {
                case PlayStatus.Playing:
                    //提供给暂停状态使用，暂停	状态只可以（暂时）进行播放还有停止操作
                    IsPlaying = true;
                    break;
                case PlayStatus.Stopped:
                    IsPlaying = false;
                    break;
                case PlayStatus.Finished:
                    IsPlaying = false;
                    // On Finished, Play is re-enabled and edit mode is entered on the application
                    // dispatcher, because EnterEdit updates WPF and WinForms controls.
                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    {
                        PlayEnable = true;
                        EnterEdit();
                    });
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
