using System.ComponentModel;
using Velneto.PM.Views.ImageEdit;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// An orientation (portrait or landscape) of the collage's background that the orientation popup offers: the
    /// base of the orientation tiles of a plain background and of a picture background.
    /// </summary>
    public class CollageOrientationViewModel : INotifyPropertyChanged
    {
        /// <summary>The long side, in pixels, of an orientation tile's image.</summary>
        public const double ORIENTATION_IMAGE_SIZE = 200;

        private bool _isSelected;

        public CollageOrientationViewModel(OrientationEnum orientation, double maxCollageAspectRatio)
        {
            Orientation = orientation;
            MaxCollageAspectRatio = maxCollageAspectRatio;
        }

        public OrientationEnum Orientation { get; private set; }

        /// <summary>The largest aspect ratio of a collage that the kiosk's hardware supports.</summary>
        public double MaxCollageAspectRatio { get; private set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            WpfGuiUtils.ThreadSafeRaisePropertyChanged(this, PropertyChanged, propertyName);
        }
    }
}
