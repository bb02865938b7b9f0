using System.Windows.Media;
using Velneto.PM.Views.ImageEdit;

namespace Velneto.PM.WPF.Views.SelectionXL {
    /// <summary>
	/// A view model that describes the source of an image that will be used in an image button.
	/// </summary>
    public class CollageBackgroundOrientationViewModel : CollageOrientationViewModel
    {
        /// <summary>
        /// Sets Image button info properties.
        /// </summary>
        private string _imageButtonAutomationName;

        /// <summary>
        /// Initializes a new instance of the CollageBackgroundOrientationViewModel class.
        /// </summary>
        /// <param name="orientation">The orientation to set.</param>
        /// <param name="imageSource">The image source to set.</param>
        public CollageBackgroundOrientationViewModel(OrientationEnum orientation, ImageSource imageSource, double maxCollageAspectRatio)
            : base(orientation, maxCollageAspectRatio)
        {
            // Landscape set the width = ORIENTATION_IMAGE_SIZE and the height is scaled based
            // on the maxCollageAspectRatio.
            if (orientation == OrientationEnum.Landscape)
            {
                OrientationWidth = ORIENTATION_IMAGE_SIZE;
                    OrientationHeight = ORIENTATION_IMAGE_SIZE / maxCollageAspectRatio;
            }
            // Portrait set the height = ORIENTATION_IMAGE_SIZE and the width is scaled based
            // on the maxCollageAspectRatio.
            else
            {
                OrientationWidth = ORIENTATION_IMAGE_SIZE / maxCollageAspectRatio;
                OrientationHeight = ORIENTATION_IMAGE_SIZE;
            }
            // Initialize name and automation name properties.
            if (orientation == OrientationEnum.Landscape)
            {
                _imageButtonAutomationName = "LandscapeImageButton";
            }
            else
            {
                _imageButtonAutomationName = "PortraitImageButton";
            }
            ImageData = imageSource;
        }

        /// <summary>
		/// Gets or sets width of image orientation
		/// </summary>
        public double OrientationWidth { get; private set; }

        /// <summary>
		/// Gets or sets height of image orientation
		/// </summary>
        public double OrientationHeight { get; private set; }

        /// <summary>
        /// Gets or sets the view model's image data.
        /// </summary>
        public System.Windows.Media.ImageSource ImageData { get; private set; }

        #region Automation Support

        /// <summary>
        /// Gets or sets the view model's image button automation name.
        /// </summary>
        public string ImageButtonAutomationName
        {
            get { return _imageButtonAutomationName; }
        }

        #endregion
    }
}
