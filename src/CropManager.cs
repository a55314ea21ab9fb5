using MovieMaker.Models.Model.Crop;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;

namespace MovieMaker.CropModule
{
    /// <summary>
    /// Controls the crop frame on the preview canvas: places the picture (ImageMax) in the preview area,
    /// creates the CropAdorner on the frame, sets the frame for a ratio or a saved crop, and reads the crop
    /// back in percent of the picture, the unit of the crop filter.
    /// </summary>
    public class CropManager
    {
        public delegate void RectChanged(Rect frame);
        public delegate void CropChangeOver();

        // The shorter side of the smallest crop frame, in pixels of the preview area.
        private const double MinFrameSide = 40;

        private readonly Rectangle _Rectangle;
        private readonly Line _HLine;
        private readonly Line _VLine;
        private CropAdorner _Adorner;

        /// <summary>
        /// The frame moved or changed size.
        /// </summary>
        public event RectChanged RectChangedEvent;
        /// <summary>
        /// The user finished a drag of the frame or of a handle.
        /// </summary>
        public event CropChangeOver CropChangeOverEvent;

        public CropManager(Rectangle rectangle, Line hLine, Line vLine)
        {
            _Rectangle = rectangle;
            _HLine = hLine;
            _VLine = vLine;
        }

        /// <summary>
        /// The picture's place in the preview area.
        /// </summary>
        public Rect ImageMax { get; private set; }

        public CropInfo CropMaxInfo { get; private set; }

        /// <summary>
        /// The four sides cut off the picture, in percent; null before InitOriginalMaterialShow.
        /// </summary>
        public CropPercentage LastCropPercentage
        {
            get
            {
                if (_Adorner == null)
                {
                    return null;
                }

                var frame = _Adorner.CropInfo;
                return new CropPercentage
                {
                    Left = Percent(frame.Left - ImageMax.Left, ImageMax.Width),
                    Top = Percent(frame.Top - ImageMax.Top, ImageMax.Height),
                    Right = Percent(ImageMax.Right - frame.Left - frame.Width, ImageMax.Width),
                    Bottom = Percent(ImageMax.Bottom - frame.Top - frame.Height, ImageMax.Height)
                };
            }
        }

        public CropEditModel LastCropInfo
        {
            get
            {
                var crop = LastCropPercentage;
                return new CropEditModel
                {
                    Left = crop.Left.ToString(),
                    Top = crop.Top.ToString(),
                    Right = crop.Right.ToString(),
                    Bottom = crop.Bottom.ToString()
                };
            }
        }

        /// <summary>
        /// Places the picture, the largest rect of the original ratio centred in the preview area, puts the
        /// frame on it and creates the adorner, held inside the picture.
        /// </summary>
        public void InitOriginalMaterialShow(int areaWidth, int areaHeight, RatioDetail original)
        {
            ImageMax = FitRatio(new Rect(0, 0, areaWidth, areaHeight), original);
            CropMaxInfo = new CropInfo { Left = ImageMax.Left, Top = ImageMax.Top, Width = ImageMax.Width, Height = ImageMax.Height };

            // The adorner takes its ratio from the frame's starting size, so the frame is placed first.
            Canvas.SetLeft(_Rectangle, ImageMax.Left);
            Canvas.SetTop(_Rectangle, ImageMax.Top);
            _Rectangle.Width = ImageMax.Width;
            _Rectangle.Height = ImageMax.Height;

            _Adorner = new CropAdorner(_Rectangle, _HLine, _VLine)
            {
                RectMinLeft = ImageMax.Left,
                RectMinTop = ImageMax.Top,
                RectMaxWidth = ImageMax.Width,
                RectMaxHeight = ImageMax.Height
            };
            SetRatio(original);
            _Adorner.CropChangedEvent += () =>
            {
                var frame = _Adorner.CropInfo;
                RectChangedEvent?.Invoke(new Rect(frame.Left, frame.Top, frame.Width, frame.Height));
            };
            _Adorner.CropChangeCompleteEvent += () => CropChangeOverEvent?.Invoke();
            AdornerLayer.GetAdornerLayer(_Rectangle).Add(_Adorner);
        }

        /// <summary>
        /// The frame becomes the largest frame of the selected ratio inside the picture, centred; the
        /// original ratio gives the whole picture.
        /// </summary>
        public void RefreshAdorners(RatioDetail select, RatioDetail original)
        {
            var frame = select == original ? ImageMax : FitRatio(ImageMax, select);
            SetRatio(select);
            SetFrame(frame);
        }

        /// <summary>
        /// Sets the frame to a saved crop; nothing for null.
        /// </summary>
        public void RestoreRectSize(CropPercentage crop)
        {
            if (crop == null)
            {
                return;
            }

            SetFrame(new Rect(ImageMax.Left + ImageMax.Width * crop.Left / 100,
                ImageMax.Top + ImageMax.Height * crop.Top / 100,
                ImageMax.Width * (100 - crop.Left - crop.Right) / 100,
                ImageMax.Height * (100 - crop.Top - crop.Bottom) / 100));
        }

        public void ShowAdorners()
        {
            SetVisibility(Visibility.Visible);
        }

        public void HideAdorners()
        {
            SetVisibility(Visibility.Hidden);
        }

        /// <summary>
        /// Resizing keeps the ratio, and the frame's shorter side never goes below MinFrameSide.
        /// </summary>
        private void SetRatio(RatioDetail ratio)
        {
            var scale = MinFrameSide / Math.Min(ratio.RatioWidth, ratio.RatioHeight);
            _Adorner.ratioW = ratio.RatioWidth;
            _Adorner.ratioH = ratio.RatioHeight;
            _Adorner.RectMinWidth = ratio.RatioWidth * scale;
            _Adorner.RectMinHeight = ratio.RatioHeight * scale;
        }

        private void SetFrame(Rect frame)
        {
            _Adorner.SetRectangle(frame.Left, frame.Top, frame.Width, frame.Height);
            _Adorner.RefreshCross(frame.Left, frame.Top);
        }

        private void SetVisibility(Visibility visibility)
        {
            _Adorner.Visibility = visibility;
            _Rectangle.Visibility = visibility;
            _HLine.Visibility = visibility;
            _VLine.Visibility = visibility;
        }

        /// <summary>
        /// The largest rect of the ratio inside the area, centred.
        /// </summary>
        private static Rect FitRatio(Rect area, RatioDetail ratio)
        {
            var width = Math.Min(area.Width, area.Height * ratio.RatioWidth / ratio.RatioHeight);
            var height = width * ratio.RatioHeight / ratio.RatioWidth;
            return new Rect(area.Left + (area.Width - width) / 2, area.Top + (area.Height - height) / 2, width, height);
        }

        /// <summary>
        /// A part of a side in percent, to two decimals, never below 0.
        /// </summary>
        private static double Percent(double part, double whole)
        {
            return Math.Max(0, Math.Round(part / whole * 100, 2));
        }
    }
}
