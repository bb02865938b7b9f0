using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// A tile of the colour effects popup: the customer's picture with one colour effect (EffectedId; 0 is none),
    /// rendered in the background, its name, and the command that applies the effect to the picture
    /// </summary>
    public class ColorEffectsModel : INotifyPropertyChanged
    {
        private BitmapSource _effectedImage;
        private bool _renderRequested;
        private bool _isSelected;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raised once the tile's picture is rendered (or failed to)</summary>
        public event EventHandler ShowRenderDone;

        /// <summary>The picture with the tile's effect</summary>
        public IRenderable RenderableImage { get; set; }

        /// <summary>The customer's picture the effect applies to</summary>
        public ProductEdits CurrentUserImageEdits { get; set; }

        public uint RenderSize { get; set; }

        public ImageSize EffectedImageRes { get; set; }

        public int EffectedId { get; set; }

        public string RpTextTag { get; set; }

        public string RpFontTag { get; set; }

        public string TextColorTag { get; set; }

        public TextWrapping TextWrapping { get; set; }

        public ICommand Command { get; set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        /// <summary>The rendered tile picture; asking for it first queues its render</summary>
        public BitmapSource EffectedImage
        {
            get
            {
                if (_effectedImage == null && !_renderRequested && RenderableImage != null)
                {
                    _renderRequested = true;
                    RenderThread.Queue.Add(new RenderRequest("ColorEffect_" + EffectedId, RenderableImage, RenderDone, RenderSize, EffectedImageRes));
                }
                return _effectedImage;
            }
        }

        private void RenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
        {
            Bitmap image = renderInfo.Status == RenderRequest.RenderState.DONEWITHRESULTS ? renderInfo.RenderedImage as Bitmap : null;
            if (image != null)
            {
                BitmapSource picture = WpfGuiUtils.ConvertBitmapToBitmapSource(image);
                picture.Freeze();
                image.Dispose();
                _effectedImage = picture;
                RaisePropertyChanged("EffectedImage");
            }
            if (ShowRenderDone != null)
            {
                ShowRenderDone(this, EventArgs.Empty);
            }
        }

        private void RaisePropertyChanged(string propName)
        {
            WpfGuiUtils.ThreadSafeRaisePropertyChanged(this, PropertyChanged, propName);
        }
    }
}
