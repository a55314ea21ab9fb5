/*
 * Builds the crop dialog's 800x450 preview from two stacked WinForms children of one panel. The
 * first is a panel holding the picture box whose window handle the player gets. The second is an
 * ElementHost carrying a WPF canvas with the still image, the shade, the frame and its centre
 * lines. The view model receives every one of these pieces together with a CropManager over the
 * frame and lines. The window's Loaded and Closed events start and release the player, and the
 * slider's drag events go to two view model commands.
 */
using MovieMaker.Models.Interfaces;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using System.Windows.Shapes;

namespace MovieMaker.CropModule.Views
{
    /// <summary>
    /// The crop dialog. Its 800x450 preview holds two layers: the panel the player draws into, and above it
    /// while editing the still with the darkened surroundings, the crop frame and its centre lines.
    /// </summary>
    public partial class CropView : Window
    {
        private const int PreviewWidth = 800;
        private const int PreviewHeight = 450;

        private readonly CropViewModel _ViewModel;

        public CropView(ITimeLineItem timelineItem)
        {
            InitializeComponent();

            // The picture box's handle is what InitPlayManager receives on Loaded.
            var playPanel = new PictureBox { Dock = DockStyle.Fill };
            var panelParent = new System.Windows.Forms.Panel { Dock = DockStyle.Fill };
            panelParent.Controls.Add(playPanel);

            // The image is sized to the canvas so that the shade and frame coordinates line up
            // with the picture.
            var bkImage = new System.Windows.Controls.Image { Width = PreviewWidth, Height = PreviewHeight, Stretch = Stretch.Fill };
            // The shade covers the outer rectangle minus the inner one, so setting these two
            // geometries, which the view model receives, moves the darkened area.
            var maxRectGeometry = new RectangleGeometry();
            var rectGeometry = new RectangleGeometry();
            // Darkens the picture outside the frame.
            var shade = new Path
            {
                Fill = new SolidColorBrush(Color.FromArgb(0x99, 0, 0, 0)),
                Data = new CombinedGeometry(GeometryCombineMode.Exclude, maxRectGeometry, rectGeometry)
            };
            var frame = new System.Windows.Shapes.Rectangle { Stroke = Brushes.White, StrokeThickness = 1 };
            var hLine = new Line { Stroke = Brushes.White, StrokeThickness = 0.5 };
            var vLine = new Line { Stroke = Brushes.White, StrokeThickness = 0.5 };
            var canvas = new Canvas { Width = PreviewWidth, Height = PreviewHeight, Background = Brushes.Black };
            // Later canvas children draw on top, so this order keeps the lines above the frame,
            // the frame above the shade and the shade above the image.
            canvas.Children.Add(bkImage);
            canvas.Children.Add(shade);
            canvas.Children.Add(frame);
            canvas.Children.Add(hLine);
            canvas.Children.Add(vLine);
            // An ElementHost has no AdornerLayer of its own: the decorator gives the frame's adorner one.
            var elementHost = new ElementHost { Dock = DockStyle.Fill, Child = new AdornerDecorator { Child = canvas } };

            // Both children fill the same panel and so overlap in one area.
            var previewPanel = new System.Windows.Forms.Panel { Dock = DockStyle.Fill };
            previewPanel.Controls.Add(panelParent);
            previewPanel.Controls.Add(elementHost);
            PreviewHost.Child = previewPanel;

            _ViewModel = new CropViewModel(timelineItem, panelParent, playPanel, elementHost, bkImage,
                new CropManager(frame, hLine, vLine), maxRectGeometry, rectGeometry);
            DataContext = _ViewModel;

            // The player is started only after the window has loaded, with the picture box's
            // handle and the fixed preview size.
            Loaded += (sender, e) => _ViewModel.InitPlayManager(playPanel.Handle.ToInt32(), PreviewWidth, PreviewHeight);
            // Closing the window releases the player that Loaded started.
            Closed += (sender, e) => _ViewModel.DisposePlayManager();
        }

        /// <summary>
        /// Drag start and end go to the view model's commands with no parameter.
        /// </summary>
        private void Slider_DragStarted(object sender, DragStartedEventArgs e)
        {
            _ViewModel.SliderDragStartedCommand.Execute(null);
        }

        private void Slider_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            _ViewModel.SliderDragCompletedCommand.Execute(null);
        }
    }
}
