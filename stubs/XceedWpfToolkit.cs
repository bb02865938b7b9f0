// Stand-in for the Xceed Extended WPF Toolkit (Xceed.Wpf.Toolkit; the registry does not serve it): the BusyIndicator of the
// XL paper selection screen (054 PaperSelectionXLContainer.xaml): a content control that, while IsBusy, lays its busy
// content over its content and takes no input.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Xceed.Wpf.Toolkit
{
    public class BusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register("IsBusy", typeof(bool), typeof(BusyIndicator), new PropertyMetadata(false));

        /// <summary>
        /// This stub defaults to null, so only the pale overlay shows until BusyContent is set. The
        /// toolkit's default busy content is the text "Please wait...".
        /// </summary>
        public static readonly DependencyProperty BusyContentProperty =
            DependencyProperty.Register("BusyContent", typeof(object), typeof(BusyIndicator), new PropertyMetadata(null));

        public BusyIndicator()
        {
            FrameworkElementFactory grid = new FrameworkElementFactory(typeof(Grid));

            FrameworkElementFactory content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetBinding(UIElement.IsHitTestVisibleProperty, new System.Windows.Data.Binding("IsBusy")
            {
                RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent,
                Converter = new InvertedBoolConverter()
            });
            grid.AppendChild(content);

            FrameworkElementFactory overlay = new FrameworkElementFactory(typeof(Border));
            overlay.SetValue(Border.BackgroundProperty, new SolidColorBrush(Color.FromArgb(0x80, 0xFF, 0xFF, 0xFF)));
            overlay.SetBinding(UIElement.VisibilityProperty, new System.Windows.Data.Binding("IsBusy")
            {
                RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent,
                Converter = new System.Windows.Controls.BooleanToVisibilityConverter()
            });
            FrameworkElementFactory busyContent = new FrameworkElementFactory(typeof(ContentPresenter));
            busyContent.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            busyContent.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            busyContent.SetBinding(ContentPresenter.ContentProperty, new System.Windows.Data.Binding("BusyContent")
            {
                RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent
            });
            overlay.AppendChild(busyContent);
            grid.AppendChild(overlay);

            // This stub's overlay appears as soon as IsBusy turns true and has no progress bar.
            // The toolkit waits for its DisplayAfter delay and shows an indeterminate progress bar
            // under the busy content.
            Template = new ControlTemplate(typeof(BusyIndicator)) { VisualTree = grid };
        }

        /// <summary>While true the busy content covers the content, which takes no input.</summary>
        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        /// <summary>What is shown while busy (e.g. "Please wait").</summary>
        public object BusyContent
        {
            get { return GetValue(BusyContentProperty); }
            set { SetValue(BusyContentProperty, value); }
        }

        private class InvertedBoolConverter : System.Windows.Data.IValueConverter
        {
            public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return !(value is bool && (bool)value);
            }

            public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                return !(value is bool && (bool)value);
            }
        }
    }
}
