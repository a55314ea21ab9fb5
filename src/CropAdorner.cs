/*
 * A WPF adorner that turns a canvas-positioned element into a crop frame. It overlays eight resize
 * handles and an invisible move handle. Resizing keeps the width-to-height ratio captured at
 * construction, and both moves and resizes are clamped to a bounds box whose origin is
 * RectMinLeft/RectMinTop and whose size is RectMaxWidth × RectMaxHeight. Each drag delta reads the
 * element's current Canvas.Left/Top and Width/Height, computes the new frame, and, for resizes,
 * limits it with CalcExtremValues or CalcExtremMinValues. The result is written back to the
 * element and the Last* fields, CropChangedEvent is raised, and RefreshCross redraws the caller's
 * two cross lines. Releasing any handle raises CropChangeCompleteEvent and logs the last frame.
 */
namespace MovieMaker.CropModule
{
    using DependencyInjection;
    using LogFactory;
    using LogFactory.ITF;
    using MovieMaker.Models.Model.Crop;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;

    public class CropAdorner : Adorner
    {
        /// <summary>
        /// Parameterless callback type for CropChangedEvent; subscribers read the new frame through
        /// CropInfo.
        /// </summary>
        public delegate void CropChange();
        /// <summary>
        /// Parameterless callback type for CropChangeCompleteEvent, raised once per finished drag
        /// rather than per delta.
        /// </summary>
        public delegate void CropChangeComplete();
        /// <summary>
        /// Logger resolved from the application's services in the constructor and used only in
        /// Thumb_DragCompleted.
        /// </summary>
        private ILog m_logger;
        /// <summary>
        /// 缩放中发生变化时触发触发回调(提供实时显示)
        /// </summary>
        public event CropChange CropChangedEvent;
        /// <summary>
        /// Raised from Thumb_DragCompleted, which is attached to all nine thumbs, so it follows
        /// both resizes and moves.
        /// </summary>
        public event CropChangeComplete CropChangeCompleteEvent;
        private Thumb _leftThumb;//创建左侧拉伸Thumb
        private Thumb _topThumb;//创建上部拉伸Thumb
        private Thumb _rightThumb;//创建右侧拉伸Thumb
        private Thumb _bottomThumb;//创建底部拉伸Thumb
        private Thumb _leftTopThumb;//创建左上拉伸Thumb
        private Thumb _rightTopThumb;//创建右上拉伸Thumb
        private Thumb _rightBottomThumb;//创建右下拉伸Thumb
        private Thumb _leftBottomThumb;//创建左下拉伸Thumb

        /// <summary>
        /// Horizontal cross line supplied by the caller; the adorner only writes its coordinates in
        /// RefreshCross and never adds it to its own visual tree.
        /// </summary>
        private Line hLine = null;
        /// <summary>
        /// Vertical counterpart of hLine, also positioned only by RefreshCross.
        /// </summary>
        private Line vLine = null;

        /// <summary>
        /// Opacity is 0, but WPF still hit-tests it, so dragging inside the frame moves the frame.
        /// </summary>
        private Thumb rectThumb;//中间异动Thumb
        /// <summary>
        /// Last applied frame, reported by CropInfo and the completion log. Left/Top are updated by
        /// moves and resizes, but Width/Height only by SetRectangle.
        /// </summary>
        private double LastLeft;
        private double LastTop;
        private double LastWidth;
        private double LastHeight;

        /// <summary>
        /// Aspect ratio basis, taken from the element's size in the constructor; every resize
        /// derives one dimension from the other with ratioW/ratioH.
        /// </summary>
        public double ratioW { get; set; }
        public double ratioH { get; set; }
        /// <summary>
        /// Minimum frame size; resizes that would go below it are replaced by CalcExtremMinValues.
        /// Both default to 0.
        /// </summary>
        public double RectMinWidth { get; set; }//视频区域最小宽度
        public double RectMinHeight { get; set; }//视频区域最小高度
        /// <summary>
        /// The right bound is RectMinLeft + RectMaxWidth and the bottom bound is RectMinTop +
        /// RectMaxHeight, so these are the size of the bounds box, not coordinates.
        /// </summary>
        public double RectMaxWidth { get; set; } = 810;//视频区域最大宽度
        public double RectMaxHeight { get; set; } = 456;//视频区域最大高度
        /// <summary>
        /// Origin of the bounds box; it also stands in for Canvas.Left/Top when those are unset
        /// (NaN).
        /// </summary>
        public double RectMinLeft { get; set; }//视频区域最小Left
        public double RectMinTop { get; set; }//视频区域最小Top
        /// <summary>
        /// Builds a new CropInfo on each read, so callers get a snapshot that later drags do not
        /// change.
        /// </summary>
        public CropInfo CropInfo
        {
            get { return new CropInfo() { Left = LastLeft, Top = LastTop, Width = LastWidth, Height = LastHeight }; }
        }

        #region 创建不同的边控制器器和程序入口
        /// <summary>
        /// Sole visual child of the adorner; it hosts all nine thumbs.
        /// </summary>
        private Grid _grid;
        private UIElement _adornedElement;

        /// <summary>
        /// The adorned element must be a FrameworkElement with explicit Width and Height, because
        /// the 'as' cast result is dereferenced directly and its size seeds the ratio and the move
        /// thumb.
        /// </summary>
        public CropAdorner(UIElement adornedElement, Line lineh, Line linev) : base(adornedElement)
        {
            _adornedElement = adornedElement;
            hLine = lineh;
            vLine = linev;
            m_logger = Application.Current.GetService<ILog>();

            #region 初始话 Rectangle Thumb
            _leftThumb = new Thumb();//创建左侧拉伸Thumb
            _leftThumb.HorizontalAlignment = HorizontalAlignment.Left;
            _leftThumb.VerticalAlignment = VerticalAlignment.Center;
            _leftThumb.Cursor = Cursors.SizeWE;

            _topThumb = new Thumb();//创建上部拉伸Thumb
            _topThumb.HorizontalAlignment = HorizontalAlignment.Center;
            _topThumb.VerticalAlignment = VerticalAlignment.Top;
            _topThumb.Cursor = Cursors.SizeNS;

            _rightThumb = new Thumb();//创建右侧拉伸Thumb
            _rightThumb.HorizontalAlignment = HorizontalAlignment.Right;
            _rightThumb.VerticalAlignment = VerticalAlignment.Center;
            _rightThumb.Cursor = Cursors.SizeWE;

            _bottomThumb = new Thumb();//创建底部拉伸Thumb
            _bottomThumb.HorizontalAlignment = HorizontalAlignment.Center;
            _bottomThumb.VerticalAlignment = VerticalAlignment.Bottom;
            _bottomThumb.Cursor = Cursors.SizeNS;

            _leftTopThumb = new Thumb();//创建坐上拉伸Thumb
            _leftTopThumb.HorizontalAlignment = HorizontalAlignment.Left;
            _leftTopThumb.VerticalAlignment = VerticalAlignment.Top;
            _leftTopThumb.Cursor = Cursors.SizeNWSE;

            _rightTopThumb = new Thumb();//创建右上拉伸Thumb
            _rightTopThumb.HorizontalAlignment = HorizontalAlignment.Right;
            _rightTopThumb.VerticalAlignment = VerticalAlignment.Top;
            _rightTopThumb.Cursor = Cursors.SizeNESW;

            _rightBottomThumb = new Thumb();//创建右下拉伸Thumb 
            _rightBottomThumb.HorizontalAlignment = HorizontalAlignment.Right;
            _rightBottomThumb.VerticalAlignment = VerticalAlignment.Bottom;
            _rightBottomThumb.Cursor = Cursors.SizeNWSE;

            _leftBottomThumb = new Thumb();//创建左下拉伸Thumb 
            _leftBottomThumb.HorizontalAlignment = HorizontalAlignment.Left;
            _leftBottomThumb.VerticalAlignment = VerticalAlignment.Bottom;
            _leftBottomThumb.Cursor = Cursors.SizeNESW;
            #endregion
            _grid = new Grid();//创建一个网格控件
                               //添加到网格控件
            _grid.Children.Add(_leftThumb);
            _grid.Children.Add(_topThumb);
            _grid.Children.Add(_rightThumb);
            _grid.Children.Add(_bottomThumb);
            _grid.Children.Add(_leftTopThumb);
            _grid.Children.Add(_rightTopThumb);
            _grid.Children.Add(_rightBottomThumb);
            _grid.Children.Add(_leftBottomThumb);

            this.AddVisualChild(_grid);

            foreach (Thumb thumb in _grid.Children)
            {
                // Corner handles are the ones aligned off-centre on both axes; they become 20×20
                // circles. Edge handles have one Center alignment and become rounded bars.
                if (thumb.HorizontalAlignment != HorizontalAlignment.Center && thumb.VerticalAlignment != VerticalAlignment.Center)
                {
                    thumb.Width = 20;//设置缩放块宽
                    thumb.Height = 20;//设置缩放块高
                    thumb.Background = Brushes.Green;//设置缩放块的颜色
                                                     //自定义改变控件默认的Thumb样式
                    thumb.Template = new ControlTemplate(typeof(Thumb))
                    {
                        VisualTree = this.GetFactory(new SolidColorBrush(Colors.White))
                    };
                    #region 定位拖动button

                    // The margins nudge each corner circle relative to the grid corner, where
                    // ArrangeOverride has placed it around the element's corner.
                    if (thumb.VerticalAlignment == VerticalAlignment.Top)//a
                    {
                        if (thumb.HorizontalAlignment == HorizontalAlignment.Left)
                        {
                            thumb.Margin = new Thickness(-3.5, 10, 0, 10);//1
                        }
                        else
                        {
                            thumb.Margin = new Thickness(0, 10, -3.5, 0);//2
                        }
                    }
                    else
                    {
                        if (thumb.HorizontalAlignment == HorizontalAlignment.Left)
                        {
                            thumb.Margin = new Thickness(-3.5, -10, 0, 10);//3
                        }
                        else
                        {
                            thumb.Margin = new Thickness(0, -10, -3.5, 10);//4
                        }
                    }
                    #endregion
                }
                else
                {
                    // Top and bottom handles are 41 wide by 12 high; left and right handles are
                    // the same bar turned 90 degrees.
                    if (thumb.HorizontalAlignment == HorizontalAlignment.Center)
                    {
                        thumb.Width = 41;
                        thumb.Height = 12;

                        if (thumb.VerticalAlignment == VerticalAlignment.Top)
                        {
                            thumb.Margin = new Thickness(0, 15, 0, 0);
                        }
                        else
                        {
                            thumb.Margin = new Thickness(0, 0, 0, 15);
                        }
                    }
                    else
                    {
                        thumb.Width = 12;
                        thumb.Height = 41;

                        if (thumb.HorizontalAlignment == HorizontalAlignment.Left)
                        {
                            thumb.Margin = new Thickness(0.5, 0, 0, 0);
                        }
                        else
                        {
                            thumb.Margin = new Thickness(0, 0, 0.5, 0);
                        }
                    }
                    thumb.Background = Brushes.Green;//设置缩放块的颜色
                    thumb.Template = new ControlTemplate(typeof(Thumb))
                    {
                        VisualTree = this.GetFactoryRect(new SolidColorBrush(Colors.White))
                    };
                }

                // All eight resize handles share one handler, which tells them apart by their
                // alignments.
                thumb.DragDelta += Thumb_DragDelta;//委托拖动时
                thumb.DragCompleted += Thumb_DragCompleted;
            }
            // The move thumb is created after the loop, so the loop's resize handlers are not
            // attached to it; it gets RectThumb_DragDelta instead.
            rectThumb = new Thumb();

            var s = _adornedElement as FrameworkElement;
            // The move thumb is inset 10 units from each side so the edge handles stay reachable.
            // For example, a 400×225 element gives a 380×205 move thumb; sizes of 20 or less fall
            // back to 10.
            double w = s.Width - 20 > 0 ? s.Width - 20 : 10;
            double h = s.Height - 20 > 0 ? s.Height - 20 : 10;

            rectThumb.Width = w;
            rectThumb.Height = h;
            rectThumb.SetValue(Canvas.LeftProperty, Canvas.GetLeft(s) + 10);
            rectThumb.SetValue(Canvas.TopProperty, Canvas.GetTop(s) + 10);
            rectThumb.DragDelta += RectThumb_DragDelta;
            rectThumb.DragCompleted += Thumb_DragCompleted;
            rectThumb.Opacity = 0;
            _grid.Children.Add(rectThumb);

            // The initial size fixes the aspect ratio for all later resizes; for example, 800×450
            // gives a height of 0.5625 times the width.
            ratioW = s.Width;
            ratioH = s.Height;
        }

        /// <summary>
        /// Moves the frame without resizing it. The new position is clamped so the whole frame
        /// stays inside the bounds box.
        /// </summary>
        private void RectThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            var s = _adornedElement as FrameworkElement;
            double left = Canvas.GetLeft(s) + e.HorizontalChange;
            double top = Canvas.GetTop(s) + e.VerticalChange;
            if (left < RectMinLeft)
            {
                left = RectMinLeft;
            }
            if (top < RectMinTop)
            {
                top = RectMinTop;
            }

            // The far-edge clamp runs after the near-edge clamp. For example, with origin 0,
            // RectMaxWidth 810, width 400 and a requested left of 500, the right edge would be
            // 900, so left becomes 410.
            if (left + s.Width > RectMinLeft + RectMaxWidth)
            {
                left = RectMinLeft + RectMaxWidth - s.Width;
            }
            if (top + s.Height > RectMinTop + RectMaxHeight)
            {
                top = RectMinTop + RectMaxHeight - s.Height;
            }

            left = Math.Round(left, 4);
            top = Math.Round(top, 4);
            Canvas.SetLeft(s, left);
            Canvas.SetTop(s, top);

            // Only the position is recorded here; LastWidth and LastHeight keep the values from
            // the last SetRectangle.
            LastLeft = left;
            LastTop = top;

            if (CropChangedEvent != null)
            {
                this.CropChangedEvent();
            }
            // Called after Canvas.SetLeft/SetTop, so the cross lines follow the moved frame.
            this.RefreshCross(left, top);
        }

        /// <summary>
        /// 必须重写父控件方法，返回唯一的子控件（布局层_grid）
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        protected override Visual GetVisualChild(int index)
        {
            // VisualChildrenCount is 1, so WPF only asks for index 0; the index is not checked.
            return _grid;
        }

        /// <summary>
        /// 必须重写父控件方法
        /// </summary>
        protected override int VisualChildrenCount
        {
            get
            {
                return 1; //底层视觉对象总数为 1 ,只有一个布局层_grid
            }
        }

        /// <summary>
        /// 重写父控件方法,提供内容排序、内容定位方法 
        /// </summary>
        /// <param name="finalSize">前当容器大小</param>
        /// <returns></returns>
        protected override Size ArrangeOverride(Size finalSize)
        {//刷新调整层尺寸，主要是位置关系
         // 把我们新建的带有调整方法的模型第一层Grid，放到最开始的坐标位置
            _grid.Arrange(new Rect(new Point(-_leftThumb.Width / 2, -_leftThumb.Height / 2),
                new Size(finalSize.Width + _leftThumb.Width, finalSize.Height + _leftThumb.Height)));
            // The grid was arranged at (-10,-10) with each side 20 units larger, using the corner
            // handle size. A 400×225 element therefore gets a 420×245 grid that reaches 10 units
            // past every edge, which centres the handles on the frame border, while the adorner
            // still reports finalSize.
            return finalSize;
        }
        #endregion

        /// <summary>
        /// 等比缩放
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Computes the new frame for the dragged handle while keeping the opposite edge or
            // corner fixed, or the centre line for edge handles. It then applies the max or min
            // clamp, writes the frame, and redraws the cross.
            var s = _adornedElement as FrameworkElement;
            var thumb = sender as FrameworkElement;
            double finalLeft = 0;
            double finalTop = 0;
            double finalWidth = 0;
            double finalHeight = 0;
            bool isShrinking = true;
            // The default is always replaced, because every alignment combination below assigns a
            // direction.
            ThumbDirections dragDir = ThumbDirections.LeftTop;

            // For left-side handles, a drag to the left (negative change) widens the frame. Only
            // the horizontal change sets the size; the vertical change is used only for
            // isShrinking.
            if (thumb.HorizontalAlignment == HorizontalAlignment.Left)
            {
                finalLeft = double.IsNaN(Canvas.GetLeft(s)) ? RectMinLeft : Canvas.GetLeft(s) + e.HorizontalChange;
                finalWidth = s.Width - e.HorizontalChange;
                // Example: ratio 800:450, width 400 and a drag of -40 give width 440 and height
                // 440 × 450 / 800 = 247.5.
                finalHeight = finalWidth * this.ratioH / this.ratioW;

                if (thumb.VerticalAlignment == VerticalAlignment.Top)
                {
                    // Top moves up by the height gained, so the bottom edge stays fixed; with
                    // height 225 growing to 247.5, top decreases by 22.5. Canvas.GetTop returns
                    // NaN when Top was never set, hence the fallback to the bounds origin.
                    finalTop = double.IsNaN(Canvas.GetTop(s)) ? RectMinTop : Canvas.GetTop(s) + (s.Height - finalHeight);
                    // isShrinking is true when the drag moves inward, i.e. the frame shrinks. Each
                    // handle has its own sign rule.
                    isShrinking = e.HorizontalChange >= 0 && e.VerticalChange >= 0;
                    dragDir = ThumbDirections.LeftTop;
                }
                else if (thumb.VerticalAlignment == VerticalAlignment.Bottom)
                {
                    finalTop = Canvas.GetTop(s);
                    isShrinking = e.HorizontalChange >= 0 && e.VerticalChange <= 0;
                    dragDir = ThumbDirections.LeftBottom;
                }
                else
                {
                    // The top shifts by half the height change, so the frame's vertical centre
                    // stays put when a side handle is dragged.
                    finalTop = double.IsNaN(Canvas.GetTop(s)) ? RectMinTop : Canvas.GetTop(s) - ((finalHeight - s.Height) / 2);
                    isShrinking = e.HorizontalChange > 0;
                    dragDir = ThumbDirections.LeftCenter;
                }
            }
            else if (thumb.HorizontalAlignment == HorizontalAlignment.Right)
            {
                // Right-side handles keep the left edge fixed; a positive horizontal change widens
                // the frame.
                finalLeft = Canvas.GetLeft(s);
                finalWidth = s.Width + e.HorizontalChange;
                finalHeight = finalWidth * this.ratioH / this.ratioW;

                if (thumb.VerticalAlignment == VerticalAlignment.Top)
                {
                    finalTop = double.IsNaN(Canvas.GetTop(s)) ? RectMinTop : Canvas.GetTop(s) + (s.Height - finalHeight);
                    isShrinking = e.HorizontalChange <= 0 && e.VerticalChange >= 0;
                    dragDir = ThumbDirections.RightTop;
                }
                else if (thumb.VerticalAlignment == VerticalAlignment.Bottom)
                {
                    finalTop = Canvas.GetTop(s);
                    isShrinking = e.HorizontalChange <= 0 && e.VerticalChange <= 0;
                    dragDir = ThumbDirections.RightBottom;
                }
                else
                {
                    finalTop = double.IsNaN(Canvas.GetTop(s)) ? RectMinTop : Canvas.GetTop(s) - ((finalHeight - s.Height) / 2);
                    isShrinking = e.HorizontalChange < 0;
                    dragDir = ThumbDirections.RightCenter;
                }
            }
            else
            {
                // Top and bottom handles drive the height and derive the width from the ratio, so
                // the width grows equally on both sides of the horizontal centre.
                if (thumb.VerticalAlignment == VerticalAlignment.Top)
                {
                    finalHeight = s.Height - e.VerticalChange;
                    finalWidth = finalHeight * this.ratioW / this.ratioH;
                    finalLeft = double.IsNaN(Canvas.GetLeft(s)) ? RectMinLeft : Canvas.GetLeft(s) - ((finalWidth - s.Width) / 2);
                    finalTop = double.IsNaN(Canvas.GetTop(s)) ? RectMinTop : Canvas.GetTop(s) + e.VerticalChange;
                    isShrinking = e.VerticalChange > 0;
                    dragDir = ThumbDirections.TopCenter;
                }
                else
                {
                    finalHeight = s.Height + e.VerticalChange;
                    finalWidth = finalHeight * this.ratioW / this.ratioH;
                    finalLeft = double.IsNaN(Canvas.GetLeft(s)) ? RectMinLeft : Canvas.GetLeft(s) - ((finalWidth - s.Width) / 2);
                    finalTop = Canvas.GetTop(s);
                    isShrinking = e.VerticalChange < 0;
                    dragDir = ThumbDirections.BottomCenter;
                }
            }

            // The unrounded values are kept for the far-edge bound test below.
            double calcleft = finalLeft;
            double calctop = finalTop;
            double calcsize = finalWidth;
            double calcHeight = finalHeight;

            // Rounding to 4 decimals keeps repeated deltas from building up floating-point noise
            // in the stored frame.
            finalLeft = Math.Round(finalLeft, 4);
            finalTop = Math.Round(finalTop, 4);
            finalWidth = Math.Round(finalWidth, 4);
            finalHeight = Math.Round(finalHeight, 4);

            // Bounds are compared at one decimal so rounding noise does not trip the clamp. The
            // clamp only applies when the drag enlarges the frame (isShrinking false); a shrinking drag
            // that is already out of bounds is let through.
            if ((finalLeft < this.RectMinLeft || finalTop < this.RectMinTop ||
                Math.Round(calcleft + calcsize, 1) > Math.Round(this.RectMinLeft + this.RectMaxWidth, 1) ||
                Math.Round(calctop + calcHeight, 1) > Math.Round(this.RectMinTop + this.RectMaxHeight, 1)) && !isShrinking)//图片放大
            {
                // Replaces the frame with the largest one that the dragged handle can reach inside
                // the bounds at the current ratio.
                var sizeMax = CalcExtremValues(thumb, dragDir);//获取放大的最大值
                finalLeft = sizeMax.ExtremLeft;
                finalTop = sizeMax.ExtremTop;
                finalWidth = sizeMax.ExtremWidth;
                finalHeight = sizeMax.ExtremHeight;
            }
            else if (finalWidth < this.RectMinWidth || finalHeight < this.RectMinHeight)
            {
                // Reached for any drag that is not an out-of-bounds enlargement; the frame snaps
                // to exactly RectMinWidth × RectMinHeight, anchored as the handle dictates.
                var sizeMin = this.CalcExtremMinValues(thumb, dragDir);//获取缩小的最小值

                finalLeft = sizeMin.ExtremLeft;
                finalTop = sizeMin.ExtremTop;
                finalWidth = sizeMin.ExtremWidth;
                finalHeight = sizeMin.ExtremHeight;
            }

            // The size must be applied before RefreshCross, which reads the element's new Width
            // and Height.
            this.SetRectangle(finalLeft, finalTop, finalWidth, finalHeight);

            this.RefreshCross(finalLeft, finalTop);
        }

        /// <summary>
        /// Fires when any handle, or the move thumb, is released.
        /// </summary>
        private void Thumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (CropChangeCompleteEvent != null)
            {
                this.CropChangeCompleteEvent();
            }
            string txt = $"Zoom rectangle $$$$$ LastLeft: {this.LastLeft}, LastTop: {this.LastTop}, LastWidth: {this.LastWidth}, LastHeight: {this.LastHeight};";
            m_logger.Log(LogType.INFO, txt, null);
        }

        /// <summary>
        /// Writes position and size to the element and the Last* fields, then raises
        /// CropChangedEvent. It does not redraw the cross lines, so callers outside the drag
        /// handlers must also call RefreshCross.
        /// </summary>
        public void SetRectangle(double left, double top, double width, double height)
        {
            var s = _adornedElement as FrameworkElement;
            Canvas.SetLeft(s, left);
            Canvas.SetTop(s, top);
            s.Width = width;
            s.Height = height;
            LastLeft = left;
            LastTop = top;
            LastWidth = width;
            LastHeight = height;
            if (CropChangedEvent != null)
            {
                this.CropChangedEvent();
            }
        }

        /// <summary>
        /// Takes the position as arguments but the size from the element, so it must run after the
        /// size is applied. The lines span the frame through its middle, and the move thumb is
        /// re-sized with the same 20-unit inset as in the constructor.
        /// </summary>
        public void RefreshCross(double recLeft, double recTop)
        {
            var s = _adornedElement as FrameworkElement;
            double w = s.Width - 20 > 0 ? s.Width - 20 : 10;
            double h = s.Height - 20 > 0 ? s.Height - 20 : 10;

            rectThumb.Width = w;
            rectThumb.Height = h;
            hLine.X1 = recLeft + 0;
            hLine.Y1 = recTop + s.Height / 2;
            hLine.X2 = recLeft + s.Width;
            hLine.Y2 = recTop + s.Height / 2;

            vLine.X1 = recLeft + s.Width / 2;
            vLine.Y1 = recTop + 0;
            vLine.X2 = recLeft + s.Width / 2;
            vLine.Y2 = recTop + s.Height;
        }

        /// <summary>
        /// 返回圆形缩放块样式的 FrameworkElementFactory
        /// </summary>
        /// <param name="back">样式中所用的背景颜色区域</param>
        private FrameworkElementFactory GetFactory(Brush back)
        {
            // Template for the corner handles: a circle filled with the given brush and outlined
            // with a 1-unit stroke in the fixed colour.
            FrameworkElementFactory ellipseFactory = new FrameworkElementFactory(typeof(Ellipse));
            ellipseFactory.SetValue(Ellipse.FillProperty, back);
            ellipseFactory.SetValue(Ellipse.StrokeProperty, new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ff5349")));
            ellipseFactory.SetValue(Ellipse.StrokeThicknessProperty, 1.0);
            return ellipseFactory;
        }

        /// <summary>
        /// Template for the edge handles; radius 6 is half the 12-unit bar thickness, so the short
        /// ends come out fully round.
        /// </summary>
        private FrameworkElementFactory GetFactoryRect(Brush back)
        {

            FrameworkElementFactory rectangleFactory = new FrameworkElementFactory(typeof(Rectangle));
            rectangleFactory.SetValue(Rectangle.FillProperty, back);
            rectangleFactory.SetValue(Rectangle.StrokeProperty, new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ff5349")));
            rectangleFactory.SetValue(Rectangle.StrokeThicknessProperty, 1.0);
            rectangleFactory.SetValue(Rectangle.RadiusXProperty, 6d);
            rectangleFactory.SetValue(Rectangle.RadiusYProperty, 6d);
            return rectangleFactory;
        }

        /// <summary>
        /// Returns a RectMinWidth × RectMinHeight frame placed so the edge or corner opposite the
        /// dragged handle stays where it is; for edge handles the centre line on the other axis
        /// also stays.
        /// </summary>
        private ExtremSize CalcExtremMinValues(FrameworkElement thumb, ThumbDirections dragDirection)
        {
            var adornedElement = _adornedElement as FrameworkElement;

            var tempSize = new Size(this.RectMinWidth, this.RectMinHeight);

            double extremLeft = 0;
            double extremTop = 0;
            double left = Canvas.GetLeft(adornedElement);
            double top = Canvas.GetTop(adornedElement);

            switch (dragDirection)
            {
                // Example: left 100, top 50, size 400×225 and minimum 160×90 give left 340 and top
                // 185, so the right and bottom edges stay at 500 and 275.
                case ThumbDirections.LeftTop:
                    extremLeft = left + (adornedElement.Width - tempSize.Width);
                    extremTop = top + (adornedElement.Height - tempSize.Height);

                    break;

                case ThumbDirections.LeftBottom:
                    extremLeft = left + (adornedElement.Width - tempSize.Width);
                    extremTop = top;
                    break;

                case ThumbDirections.LeftCenter:
                    extremLeft = left + (adornedElement.Width - tempSize.Width);
                    extremTop = top + (adornedElement.Height - tempSize.Height) / 2;
                    break;

                // Dragging the top-right handle keeps the left edge and the bottom edge fixed.
                case ThumbDirections.RightTop:
                    extremLeft = left;
                    extremTop = Canvas.GetTop(adornedElement) + (adornedElement.Height - this.RectMinHeight);
                    break;

                case ThumbDirections.RightBottom:
                    extremLeft = left;
                    extremTop = top;
                    break;

                case ThumbDirections.RightCenter:
                    extremLeft = left;
                    extremTop = top + (adornedElement.Height - tempSize.Height) / 2;
                    break;

                case ThumbDirections.TopCenter:
                    extremLeft = left + (adornedElement.Width - tempSize.Width) / 2;
                    extremTop = top + (adornedElement.Height - tempSize.Height);
                    break;

                case ThumbDirections.BottomCenter:
                    extremLeft = left + (adornedElement.Width - tempSize.Width) / 2;
                    extremTop = top;
                    break;
            }

            return new ExtremSize()
            {
                ExtremLeft = Math.Round(extremLeft, 4),
                ExtremTop = Math.Round(extremTop, 4),
                ExtremWidth = Math.Round(tempSize.Width, 4),
                ExtremHeight = Math.Round(tempSize.Height, 4),
            };
        }

        /// <summary>
        /// 缩放的最大值
        /// </summary>
        /// <param name="thumb"></param>
        /// <param name="dragDirection"></param>
        /// <returns></returns>
        private ExtremSize CalcExtremValues(FrameworkElement thumb, ThumbDirections dragDirection)
        {
            // Finds the largest ratio-preserving frame that the dragged handle can reach. It
            // measures the free room on each side, picks which axis runs out first, grows along
            // that axis to the bound, and places the frame so the anchored edges or centre stay
            // fixed.
            var adornedElement = _adornedElement as FrameworkElement;
            // Free room between the frame and each bound. Example: bounds origin 0, bounds size
            // 810×456, frame at (100,50) sized 400×225 gives left 100, top 50, right 310 and
            // bottom 181.
            var aLeft = Math.Round(Canvas.GetLeft(adornedElement) - this.RectMinLeft, 4);
            var aTop = Math.Round(Canvas.GetTop(adornedElement) - this.RectMinTop, 4);
            var aRight = Math.Round(this.RectMaxWidth - (aLeft + adornedElement.Width), 4);
            var aBottom = Math.Round(this.RectMaxHeight - (aTop + adornedElement.Height), 4);

            // Negative room, from a frame already past a bound, counts as zero room.
            aLeft = aLeft >= 0 ? aLeft : 0;
            aTop = aTop >= 0 ? aTop : 0;
            aRight = aRight >= 0 ? aRight : 0;
            aBottom = aBottom >= 0 ? aBottom : 0;

            // Right handles measure against the right room and left handles against the left room.
            // Top/bottom handles grow on both sides, so they take the smaller of the two rooms;
            // IsPositive records that the right side was chosen.
            var horzMargin = thumb.HorizontalAlignment == HorizontalAlignment.Right || (thumb.HorizontalAlignment == HorizontalAlignment.Center && !(aLeft < aRight)) ? new Vector() { UseMargin = aRight, IsPositive = true, AnchorMargin = aLeft } : new Vector() { UseMargin = aLeft, IsPositive = false, AnchorMargin = aRight };

            // Top handles use the top room and bottom handles the bottom room. Side handles take
            // the smaller vertical room; IsPositive here means the top side was chosen.
            var vertMargin = thumb.VerticalAlignment == VerticalAlignment.Top || (thumb.VerticalAlignment == VerticalAlignment.Center && aTop < aBottom) ?
                new Vector { UseMargin = aTop, IsPositive = true, AnchorMargin = aBottom } : new Vector { UseMargin = aBottom, IsPositive = false, AnchorMargin = aTop };


            double finalWidth = adornedElement.Width;
            double finalHeight = adornedElement.Height;
            double maxWidth;
            double maxHeight;

            bool isWidthFixed = true;
            // With no vertical room, both branches below give no growth. isWidthFixed only picks
            // which dimension stays as it is.
            if (vertMargin.UseMargin == 0)
            {
                isWidthFixed = horzMargin.UseMargin > 0;
            }
            else if (dragDirection == ThumbDirections.RightCenter || dragDirection == ThumbDirections.LeftCenter)
            {
                // For side handles, the test is whether the full reachable width would need more
                // than twice the tighter half-height room. In the example, a right-centre drag
                // gives checkWidth 710, vertical centre 162.5, and a half-height need of 710 × 450
                // / 800 / 2 ≈ 199.7, which exceeds 162.5, so the height is the limit.
                double checkWidth = horzMargin.IsPositive ? this.RectMaxWidth - aLeft : aLeft + adornedElement.Width;
                double vertCenter = Math.Round(aTop + adornedElement.Height / 2, 4);
                double checkHeight = vertMargin.IsPositive ? vertCenter : this.RectMaxHeight - vertCenter;
                isWidthFixed = checkWidth * ratioH / ratioW / 2 > checkHeight;
            }
            else if (dragDirection == ThumbDirections.TopCenter || dragDirection == ThumbDirections.BottomCenter)
            {
                // Mirror of the side-handle test for top/bottom handles: the height reachable from
                // the anchored edge is compared with twice the tighter horizontal room around the
                // centre.
                double checkHeight = vertMargin.IsPositive ? Math.Round(aTop + adornedElement.Height, 4) : Math.Round(this.RectMaxHeight - aTop, 4);
                double horzCenter = Math.Round(aLeft + adornedElement.Width / 2, 4);
                double checkWidth = horzMargin.IsPositive ? this.RectMaxWidth - horzCenter : horzCenter;
                isWidthFixed = checkHeight * ratioW / ratioH / 2 <= checkWidth;
            }
            else
            {
                // For corners, the height limits growth when the horizontal room is proportionally
                // larger than the aspect ratio. The zero vertical room case was handled above, so
                // the division is by a non-zero value.
                isWidthFixed = Math.Round(horzMargin.UseMargin / vertMargin.UseMargin, 4) > Math.Round(this.ratioW / this.ratioH, 4);
            }

            // When true, the height limits growth: it expands by the vertical room, doubled for
            // side handles that grow both ways, and the width follows the ratio. In the example,
            // 225 + 2 × 50 = 325 and 325 × 800 / 450 = 577.7778.
            if (isWidthFixed)
            {
                maxHeight = Math.Round(finalHeight + (thumb.VerticalAlignment == VerticalAlignment.Center ? vertMargin.UseMargin * 2 : vertMargin.UseMargin), 4);
                maxWidth = Math.Round(maxHeight * ratioW / ratioH, 4);
            }
            else
            {
                maxWidth = Math.Round(finalWidth + (thumb.HorizontalAlignment == HorizontalAlignment.Center ? horzMargin.UseMargin * 2 : horzMargin.UseMargin), 4);
                maxHeight = Math.Round(maxWidth * this.ratioH / this.ratioW, 4);
                isWidthFixed = false;
            }

            // Caps the result at the bounds size, which matters when the ratio-derived dimension
            // exceeds its own bound.
            maxWidth = maxWidth > this.RectMaxWidth ? this.RectMaxWidth : maxWidth;
            maxHeight = maxHeight > this.RectMaxHeight ? this.RectMaxHeight : maxHeight;

            var extremLeft = 0d;
            var extremTop = 0d;
            // When height is the limit, the frame snaps to the top or bottom bound. Horizontally
            // it keeps its centre for top/bottom handles, or the edge opposite the handle
            // otherwise; the example yields (100, 0, 577.7778, 325).
            if (isWidthFixed)
            {
                extremTop = Math.Round(vertMargin.IsPositive ? RectMinTop : RectMinTop + (RectMaxHeight - maxHeight), 4);
                if (thumb.HorizontalAlignment == HorizontalAlignment.Center)
                {
                    extremLeft = Math.Round(Math.Round(Canvas.GetLeft(adornedElement) + adornedElement.Width / 2, 4) - maxWidth / 2, 4);
                }
                else
                {
                    extremLeft = Math.Round(horzMargin.IsPositive ? Canvas.GetLeft(adornedElement) : Canvas.GetLeft(adornedElement) + adornedElement.Width - maxWidth, 4);
                }
            }
            else
            {
                // When width is the limit, the frame snaps to the left or right bound. Vertically
                // it keeps its centre for side handles, or the edge opposite the handle otherwise.
                extremLeft = Math.Round(horzMargin.IsPositive ? RectMinLeft + (RectMaxWidth - maxWidth) : RectMinLeft, 4);
                if (thumb.VerticalAlignment == VerticalAlignment.Center)
                {
                    extremTop = Math.Round(Math.Round(Canvas.GetTop(adornedElement) + adornedElement.Height / 2, 4) - maxHeight / 2, 4);
                }
                else
                {
                    extremTop = Math.Round(vertMargin.IsPositive ? Canvas.GetTop(adornedElement) + adornedElement.Height - maxHeight : Canvas.GetTop(adornedElement), 4);
                }
            }
            // Centring can push the frame before the bounds origin, so left and top are floored at
            // the origin.
            if (extremLeft < RectMinLeft)
            {
                extremLeft = RectMinLeft;
            }
            if (extremTop < RectMinTop)
            {
                extremTop = RectMinTop;
            }

            return new ExtremSize()
            {
                ExtremLeft = extremLeft,
                ExtremTop = extremTop,
                ExtremWidth = maxWidth,
                ExtremHeight = maxHeight,
            };
        }
    }

    /// <summary>
    /// Room measured on one axis for CalcExtremValues. UseMargin is the room on the side growth is
    /// measured against, AnchorMargin is the room on the other side, and IsPositive tells which
    /// side UseMargin came from (right horizontally, top vertically).
    /// </summary>
    public class Vector
    {
        public bool IsPositive { get; set; }

        public double UseMargin { get; set; }

        public double AnchorMargin { get; set; }
    }

    /// <summary>
    /// Frame position and size produced by the max and min clamps, applied as-is by Thumb_DragDelta
    /// through SetRectangle.
    /// </summary>
    public class ExtremSize
    {
        public double ExtremLeft { get; set; }
        public double ExtremTop { get; set; }
        public double ExtremWidth { get; set; }
        public double ExtremHeight { get; set; }
    }
}
