using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Velneto.RetailPlatform.Gui.WPF;
using Drawing = System.Drawing;

namespace Velneto.PM.CommonFormsXL
{
    /// <summary>
    /// The flat (2D) preview of a mug (the mug review screen, FormMugReviewXL): a white mug with its handle, the mug's
    /// creative picture (SetCreativeBitmap) on its printable wrap. IsRoyalty tells whether the creative's content bears a
    /// royalty (the review screen sets it from its controller before the picture).
    /// </summary>
    public class UpsellMugControl2D : UserControl
    {
        // the mug's outline in a 100 x 100 box: the body, the wrap printed on it and the handle at its right
        private static readonly Rect BodyRect = new Rect(10, 10, 70, 80);
        private static readonly Rect WrapRect = new Rect(14, 18, 62, 64);

        private readonly Image _wrap = new Image();

        public UpsellMugControl2D()
        {
            Canvas mug = new Canvas { Width = 100, Height = 100 };

            Ellipse handle = new Ellipse { Width = 30, Height = 46, Stroke = Brushes.WhiteSmoke, StrokeThickness = 7 };
            Canvas.SetLeft(handle, 64);
            Canvas.SetTop(handle, 27);
            mug.Children.Add(handle);

            Rectangle body = new Rectangle
            {
                Width = BodyRect.Width, Height = BodyRect.Height, RadiusX = 4, RadiusY = 4,
                Fill = Brushes.White, Stroke = Brushes.LightGray, StrokeThickness = 0.5
            };
            Canvas.SetLeft(body, BodyRect.Left);
            Canvas.SetTop(body, BodyRect.Top);
            mug.Children.Add(body);

            _wrap.Width = WrapRect.Width;
            _wrap.Height = WrapRect.Height;
            _wrap.Stretch = Stretch.Uniform;
            Canvas.SetLeft(_wrap, WrapRect.Left);
            Canvas.SetTop(_wrap, WrapRect.Top);
            mug.Children.Add(_wrap);

            Content = new Viewbox { Child = mug, Stretch = Stretch.Uniform };
        }

        public bool IsRoyalty { get; set; }

        /// <summary>The mug's creative picture; null leaves the mug blank.</summary>
        public void SetCreativeBitmap(Drawing.Bitmap bitmap)
        {
            _wrap.Source = bitmap == null ? null : WpfGuiUtils.ConvertBitmapToBitmapSource(bitmap);
        }
    }
}
