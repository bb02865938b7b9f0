using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// The visual composition editor of the WPF compositions: a page of CanvasWidth x CanvasHeight (page units) shown
    /// at the editor's scale, with its background picture over the page's tint colour, the pictures of the layout
    /// (Data, placed by their layout elements) and the page's text on top. A picture dragged onto another swaps the
    /// two (SwapNodesEvent) where swapping is allowed and the editor is not in preview mode. The layout controller
    /// listens to its edit events.
    /// </summary>
    public class WPFVisualLayout : UserControl
    {
        private const string FILL_SCALE = "Fill";

        private readonly Grid _page = new Grid();
        private readonly Image _background = new Image { Stretch = Stretch.Fill };
        private readonly ItemsControl _itemsControl = new ItemsControl();
        private readonly Image _textImage = new Image { Stretch = Stretch.Fill };
        private readonly ScaleTransform _scaleTransform = new ScaleTransform(1, 1);
        private ObservableCollection<VisualLayoutElement> _data = new ObservableCollection<VisualLayoutElement>();
        private string _editorScale = FILL_SCALE;
        private VisualLayoutElement _dragElement;

        public event SwapNodes SwapNodesEvent;
        public event ElementGeometeryEdits GeometryEditsEvent;
        public event TextGeometeryEdits TextGeometeryEditsEvent;
        public event TextColorEdits TextColorEditsEvent;
        public event BorderEdits BorderEditsEvent;
        public event BackgroundEdits BackgroundEditsEvent;
        public event ShadowEdits ShadowEditsEvent;
        public event ResetEdits ResetEditsEvent;
        public event AddToUndoQueue AddToUndoQueueEvent;
        public event RedoOneElement RedoOneElementEvent;
        public event UndoOneElement UndoOneElementEvent;

        public WPFVisualLayout()
        {
            _itemsControl.ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(Canvas)));
            _itemsControl.ItemTemplate = CreateElementTemplate();
            Style containerStyle = new Style(typeof(ContentPresenter));
            containerStyle.Setters.Add(new Setter(Canvas.LeftProperty, new Binding("XPos")));
            containerStyle.Setters.Add(new Setter(Canvas.TopProperty, new Binding("YPos")));
            _itemsControl.ItemContainerStyle = containerStyle;
            _itemsControl.ItemsSource = _data;

            _textImage.IsHitTestVisible = false;
            _page.Children.Add(_background);
            _page.Children.Add(_itemsControl);
            _page.Children.Add(_textImage);
            _page.LayoutTransform = _scaleTransform;
            // the page's own background answers hit tests with the editor itself
            _page.DataContext = this;
            Content = _page;

            SizeChanged += (sender, e) => UpdateScale();
            _itemsControl.PreviewMouseLeftButtonDown += ItemsControl_PreviewMouseLeftButtonDown;
            _itemsControl.PreviewMouseLeftButtonUp += ItemsControl_PreviewMouseLeftButtonUp;
        }

        /// <summary>The pictures of the layout shown on the page.</summary>
        public ObservableCollection<VisualLayoutElement> Data
        {
            get { return _data; }
            set
            {
                _data = value ?? new ObservableCollection<VisualLayoutElement>();
                _itemsControl.ItemsSource = _data;
            }
        }

        /// <summary>The items control holding the pictures (page units).</summary>
        public ItemsControl ItemsControl
        {
            get { return _itemsControl; }
        }

        /// <summary>The page's text, drawn over the pictures.</summary>
        public ImageSource PageTextImage
        {
            get { return _textImage.Source; }
            set { _textImage.Source = value; }
        }

        public VisualLayoutElement SelectedElement { get; private set; }

        /// <summary>Set when the layout has to be laid out afresh (after Reset).</summary>
        public bool ResetLayout { get; set; }

        public bool AllowSwappingElements { get; set; }

        /// <summary>No interaction with the pictures (dragging, swapping).</summary>
        public bool PreviewMode { get; set; }

        public double CanvasWidth
        {
            get { return _page.Width; }
            set { _page.Width = value; }
        }

        public double CanvasHeight
        {
            get { return _page.Height; }
            set { _page.Height = value; }
        }

        /// <summary>
        /// "Fill" fits the page into the editor; a number is the scale itself.
        /// </summary>
        public void SetEditorScale(string scale)
        {
            _editorScale = scale;
            UpdateScale();
        }

        public void UpdateScale()
        {
            double scale;
            if (string.Equals(_editorScale, FILL_SCALE, StringComparison.OrdinalIgnoreCase))
            {
                if (double.IsNaN(CanvasWidth) || double.IsNaN(CanvasHeight) || CanvasWidth <= 0 || CanvasHeight <= 0 ||
                    ActualWidth <= 0 || ActualHeight <= 0)
                    return;
                scale = Math.Min(ActualWidth / CanvasWidth, ActualHeight / CanvasHeight);
            }
            else if (!double.TryParse(_editorScale, NumberStyles.Float, CultureInfo.InvariantCulture, out scale) || scale <= 0)
            {
                return;
            }
            _scaleTransform.ScaleX = scale;
            _scaleTransform.ScaleY = scale;
        }

        /// <summary>The page's background picture, at the given opacity over the tint colour.</summary>
        public void BackgroundImageSource(ImageSource source, double opacity)
        {
            _background.Source = source;
            _background.Opacity = opacity;
        }

        /// <summary>The page's tint colour, "R,G,B"; null for none.</summary>
        public void SetBackgroundTintColor(string tintColor)
        {
            Brush tint = Brushes.Transparent;
            if (!string.IsNullOrEmpty(tintColor))
            {
                string[] rgb = tintColor.Split(',');
                byte r, g, b;
                if (rgb.Length == 3 && byte.TryParse(rgb[0].Trim(), out r) && byte.TryParse(rgb[1].Trim(), out g) &&
                    byte.TryParse(rgb[2].Trim(), out b))
                    tint = new SolidColorBrush(Color.FromRgb(r, g, b));
            }
            _page.Background = tint;
        }

        /// <summary>Selects the picture of the product input image with the given unique ID (none if no picture has it).</summary>
        public void SetSelectedElement(string uniqueID)
        {
            SelectedElement = null;
            foreach (VisualLayoutElement element in _data)
            {
                element.IsSelected = uniqueID != null && element.ProductInputImage != null &&
                                     element.ProductInputImage.UniqueID == uniqueID;
                if (element.IsSelected && SelectedElement == null)
                    SelectedElement = element;
            }
        }

        /// <summary>The topmost picture at the point (page units, relative to ItemsControl); null if none.</summary>
        public VisualLayoutElement GetLayoutElement(Point point)
        {
            return _data.LastOrDefault(element =>
                point.X >= element.XPos && point.X <= element.XPos + element.Width &&
                point.Y >= element.YPos && point.Y <= element.YPos + element.Height);
        }

        /// <summary>Empties the page: no pictures, background, tint, text or selection.</summary>
        public void Reset()
        {
            Data = new ObservableCollection<VisualLayoutElement>();
            SelectedElement = null;
            PageTextImage = null;
            BackgroundImageSource(null, 1.0);
            SetBackgroundTintColor(null);
        }

        private DataTemplate CreateElementTemplate()
        {
            FrameworkElementFactory frame = new FrameworkElementFactory(typeof(Border), "frame");
            frame.SetBinding(FrameworkElement.WidthProperty, new Binding("Width"));
            frame.SetBinding(FrameworkElement.HeightProperty, new Binding("Height"));
            frame.SetValue(Border.BorderThicknessProperty, new Thickness(0));
            frame.SetValue(Border.BorderBrushProperty, Brushes.Orange);
            frame.SetValue(UIElement.RenderTransformOriginProperty, new Point(0.5, 0.5));
            frame.SetBinding(UIElement.RenderTransformProperty, new Binding("Rotation") { Converter = new RotationConverter() });

            FrameworkElementFactory picture = new FrameworkElementFactory(typeof(Image));
            picture.SetBinding(Image.SourceProperty, new Binding("Image"));
            picture.SetValue(Image.StretchProperty, Stretch.UniformToFill);
            frame.AppendChild(picture);

            DataTemplate template = new DataTemplate(typeof(VisualLayoutElement)) { VisualTree = frame };
            DataTrigger selected = new DataTrigger { Binding = new Binding("IsSelected"), Value = true };
            selected.Setters.Add(new Setter(Border.BorderThicknessProperty, new Thickness(4), "frame"));
            template.Triggers.Add(selected);
            return template;
        }

        private void ItemsControl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _dragElement = PreviewMode ? null : GetLayoutElement(e.GetPosition(_itemsControl));
        }

        private void ItemsControl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            VisualLayoutElement first = _dragElement;
            _dragElement = null;
            if (first == null || PreviewMode || !AllowSwappingElements)
                return;

            VisualLayoutElement second = GetLayoutElement(e.GetPosition(_itemsControl));
            if (second != null && second != first && SwapNodesEvent != null)
                SwapNodesEvent(first, second);
        }

        private class RotationConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return new RotateTransform(value is double ? (double)value : 0.0);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }
    }
}
