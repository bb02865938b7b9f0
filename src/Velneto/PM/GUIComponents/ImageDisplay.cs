/*
 * Shows one rendering of the bound ImageDataViewModel in a uniformly stretched Image and keeps it
 * current. Each change of Image runs ShowRendering, which unhooks the rendering tracked before,
 * picks a new one, subscribes to its PropertyChanged and sets the picture's source. RenderingName
 * is read only there, so changing it alone does not change the picture.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Velneto.PM.WPF.Models;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// The large picture of a view (the magnified view of the selection screens): shows the rendering named
    /// RenderingName of its picture (Image), or, with no name, the first rendering that has its picture data,
    /// and follows the rendering as it arrives.
    /// </summary>
    public class ImageDisplay : ContentControl
    {
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(ImageDataViewModel), typeof(ImageDisplay),
            new PropertyMetadata(null, OnImageChanged));

        private readonly Image _picture = new Image { Stretch = Stretch.Uniform };
        private ImageRendering _rendering;

        public ImageDisplay()
        {
            Content = _picture;
        }

        public ImageDataViewModel Image
        {
            get { return (ImageDataViewModel)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        public string RenderingName { get; set; }

        private static void OnImageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ImageDisplay)d).ShowRendering();
        }

        private void ShowRendering()
        {
            // Unhook first so the old rendering can no longer push its data into this picture.
            if (_rendering != null)
                _rendering.PropertyChanged -= Rendering_PropertyChanged;
            _rendering = null;

            ImageDataViewModel image = Image;
            if (image != null && image.Renderings != null)
            {
                // A name missing from Renderings leaves _rendering null, which clears the picture.
                if (!string.IsNullOrEmpty(RenderingName))
                    image.Renderings.TryGetValue(RenderingName, out _rendering);
                else
                    foreach (ImageRendering rendering in image.Renderings.Values)
                        if (_rendering == null || (_rendering.ImageData == null && rendering.ImageData != null))
                            _rendering = rendering;
            }

            if (_rendering != null)
                _rendering.PropertyChanged += Rendering_PropertyChanged;
            _picture.Source = _rendering != null ? _rendering.ImageData : null;
        }

        /// <summary>
        /// Any property change on the rendering, not only ImageData, re-reads the source.
        /// </summary>
        private void Rendering_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _picture.Source = _rendering != null ? _rendering.ImageData : null;
        }
    }
}
