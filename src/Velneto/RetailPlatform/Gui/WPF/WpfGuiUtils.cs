using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Drawing = System.Drawing;

namespace Velneto.RetailPlatform.Gui.WPF
{
    public static class WpfGuiUtils
    {
        /// <summary>
        /// The dispatcher of the WPF application, or of the calling thread when WPF runs hosted without an Application.
        /// </summary>
        public static Dispatcher ApplicationDispatcher
        {
            get { return Application.Current != null ? Application.Current.Dispatcher : Dispatcher.CurrentDispatcher; }
        }

        public static BitmapSource ConvertBitmapToBitmapSource(Drawing.Bitmap bitmap)
        {
            BitmapSource retval;
            IntPtr hBitmap = bitmap.GetHbitmap();
            try
            {
                retval = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                DeleteObject(hBitmap);
            }
            return retval;
        }

        /// <summary>
        /// An image of any kind (a metafile too) as a BitmapSource, like ConvertBitmapToBitmapSource.
        /// </summary>
        public static BitmapSource ConvertImageToBitmapSource(Drawing.Image image)
        {
            Drawing.Bitmap bitmap = image as Drawing.Bitmap;
            if (bitmap != null)
                return ConvertBitmapToBitmapSource(bitmap);
            using (Drawing.Bitmap copy = new Drawing.Bitmap(image))
            {
                return ConvertBitmapToBitmapSource(copy);
            }
        }

        /// <summary>
        /// Raises PropertyChanged for propName on the application dispatcher (at once when called on it), as bindings need.
        /// </summary>
        public static void ThreadSafeRaisePropertyChanged(object sender, PropertyChangedEventHandler handler, string propName)
        {
            if (handler == null)
                return;
            Dispatcher dispatcher = ApplicationDispatcher;
            if (dispatcher.CheckAccess())
                handler(sender, new PropertyChangedEventArgs(propName));
            else
                dispatcher.BeginInvoke((Action)(() => handler(sender, new PropertyChangedEventArgs(propName))));
        }

        /// <summary>
        /// Colours an element in the colour that colorKey names (as ColorKeyToBrushConverter maps it): a shape's stroke,
        /// a text block's or a control's foreground.
        /// </summary>
        public static void SetRpColorKey(DependencyObject element, string colorKey)
        {
            System.Windows.Media.Brush brush = (System.Windows.Media.Brush)new ColorKeyToBrushConverter().Convert(colorKey,
                typeof(System.Windows.Media.Brush), null, System.Globalization.CultureInfo.InvariantCulture);
            if (element is System.Windows.Shapes.Shape)
                ((System.Windows.Shapes.Shape)element).Stroke = brush;
            else if (element is System.Windows.Controls.TextBlock)
                ((System.Windows.Controls.TextBlock)element).Foreground = brush;
            else if (element is System.Windows.Controls.Control)
                ((System.Windows.Controls.Control)element).Foreground = brush;
        }

        /// <summary>
        /// The brush of the colour that colorKey names (as ColorKeyToBrushConverter maps it).
        /// </summary>
        public static System.Windows.Media.SolidColorBrush SolidBrushFromColorKey(string colorKey)
        {
            return new ColorKeyToBrushConverter().Convert(colorKey, typeof(System.Windows.Media.Brush), null,
                System.Globalization.CultureInfo.InvariantCulture) as System.Windows.Media.SolidColorBrush;
        }

        /// <summary>
        /// The corner radius a GUI setting gives ("4" or "4,4,0,0"); none when the setting is empty.
        /// </summary>
        public static CornerRadius GetCornerRadius(string setting)
        {
            return string.IsNullOrWhiteSpace(setting)
                ? new CornerRadius()
                : (CornerRadius)new System.Windows.CornerRadiusConverter().ConvertFromInvariantString(setting);
        }

        /// <summary>
        /// The thickness (border or margin) a GUI setting gives ("2" or "2,4,2,4"); none when the setting is empty.
        /// </summary>
        public static Thickness GetThickness(string setting)
        {
            return string.IsNullOrWhiteSpace(setting)
                ? new Thickness()
                : (Thickness)new System.Windows.ThicknessConverter().ConvertFromInvariantString(setting);
        }

        /// <summary>
        /// Fades the element to the opacity over the duration (milliseconds); completed runs when the fade ends.
        /// </summary>
        public static void FadeUIElementWithCompletionHandler(UIElement element, double opacity, double durationMilliseconds, EventHandler completed = null)
        {
            System.Windows.Media.Animation.DoubleAnimation fade = new System.Windows.Media.Animation.DoubleAnimation(opacity,
                new Duration(TimeSpan.FromMilliseconds(durationMilliseconds)));
            if (completed != null)
            {
                fade.Completed += completed;
            }
            element.BeginAnimation(UIElement.OpacityProperty, fade);
        }

        /// <summary>
        /// The element itself or its nearest ancestor (in the visual tree, else the logical tree) of type T; null when none is.
        /// </summary>
        public static T FindParentOfType<T>(DependencyObject element) where T : DependencyObject
        {
            while (element != null && !(element is T))
            {
                DependencyObject parent = null;
                if (element is System.Windows.Media.Visual || element is System.Windows.Media.Media3D.Visual3D)
                {
                    parent = System.Windows.Media.VisualTreeHelper.GetParent(element);
                }
                element = parent ?? LogicalTreeHelper.GetParent(element);
            }
            return element as T;
        }

        /// <summary>
        /// The topmost visible element of the reference's visual tree at the point (the drag and drop of the XL
        /// composition screens: where a finger went down, where a picture was dropped); with onlyEnabled, elements
        /// that are disabled are passed over. Null when nothing is hit.
        /// </summary>
        public static System.Windows.Media.HitTestResult HitTestVisible(System.Windows.Media.Visual reference, Point point, bool onlyEnabled)
        {
            System.Windows.Media.HitTestResult found = null;
            System.Windows.Media.VisualTreeHelper.HitTest(reference,
                target =>
                {
                    UIElement element = target as UIElement;
                    if (element != null && (!element.IsVisible || (onlyEnabled && !element.IsEnabled)))
                        return System.Windows.Media.HitTestFilterBehavior.ContinueSkipSelfAndChildren;
                    return System.Windows.Media.HitTestFilterBehavior.Continue;
                },
                result =>
                {
                    found = result;
                    return System.Windows.Media.HitTestResultBehavior.Stop;
                },
                new System.Windows.Media.PointHitTestParameters(point));
            return found;
        }

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);
    }
}
