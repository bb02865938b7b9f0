using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Velneto.MITETEC.Helpers;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.ImageEdit;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.PrintScanner;

namespace Velneto.PM.WPF.Views.SelectionXL {

    /// <summary>
    /// ViewModel for a specific orientation of a collage background picture (portrait or landscape).
    /// </summary>
    public class CollageBackgroundPictureOrientationViewModel : CollageOrientationViewModel
    {

        private LoggingHelper _logger = null;

        /// <summary>
        /// Backing variable for the CropROI property.
        /// </summary>
        private CropViewerRegion _cropROI = null;

        /// <summary>
        /// Backing variable for ImageOpacity property.
        /// </summary>
        private double _imageOpacity = RenderingOpacities.FULL_OPACITY;

        /// <summary>
        /// Constructor for instance of CollageBackgroundPictureOrientationViewModel
        /// </summary>
        /// <param name="orientation">Landscape or Portrait</param>
        /// <param name="displayItem">Product Item to be display as the picture</param>
        /// <param name="tintSupplier">Tint to be applied</param>
        /// <param name="maxCollageAspectRatio">Max aspect ratio limit for collage supported on the current hardware</param>
        public CollageBackgroundPictureOrientationViewModel(OrientationEnum orientation, IProductItem displayItem, ISupplyTint tintSupplier, double maxCollageAspectRatio)
            : base(orientation, maxCollageAspectRatio)
        {
            if (displayItem is null) {
                throw new ArgumentNullException("displayItem",
                    new Exception("Invalid IProductItem"));
            }

            _logger = new LoggingHelper("CollagePictureOrientationViewModel");

            DisplayItem = displayItem;

            IRenderable renderable = null;
            ITransform chain = null;

            // Start with no tint.

            if (tintSupplier is null) {
                renderable = displayItem.RenderProductItem();
            }
            // Apply tint to the source image.

            else {

                // Upcasting a parent type to the actual object to get the ImageObjects chain property.

                ProductEdits objectToEdit = displayItem.ItemDataSupplier as ProductEdits;
                if (!(objectToEdit is null)) {
                    chain = objectToEdit.GetChain(ColorSpaceNames.Srgb8, ImageSize.SCVNonSharp, EditNames.CropName);
                    renderable = new TintRenderable(chain, tintSupplier);
                }
            }

            ImageSource = ImageProcessingHelper.RenderImage(displayItem.Identifier.ItemID.ToString(),
                renderable, (uint)ORIENTATION_IMAGE_SIZE, ImageSize.SCVNonSharp, 0, EditNames.CropName);

            // Clean up the chain.

            if (!(chain is null)) {
                chain.Release();
                chain = null;
            }
        }

        /// <summary>
        /// Gets or sets the product item being displayed in the image.
        /// </summary>        
        public IProductItem DisplayItem { get; private set; }

        /// <summary>
        /// Gets or sets the image source for the resources in this background layout.
        /// </summary>
        public BitmapSource ImageSource { get; private set; }
        public CropViewerRegion CropROI {
            get {
                // Set the crop region.
                if (_cropROI is null && !(DisplayItem is null)) {
                    CropViewerRegion croppingROI = new CropViewerRegion();
                    Roi regionOfInterest = DisplayItem.ItemDataSupplier.RegionOfInterest;

                    double cropParentWidth = DisplayItem.ItemDataSupplier.ProductInputWidth;
                    double cropParentHeight = DisplayItem.ItemDataSupplier.ProductInputHeight;

                    // When the DisplayItem was a scanned image, there are issues around getting the ROI to be applicable to the display item. The basic source of the issue is DisplayItem.ItemDataSupplier.ProductInputWidth/ProductInputHeight is computed in ProductEdits using Source.WidthPixels/HeightPixels of the source, while the cropping ROI expects the ROI associated with the source.  In the case of a ScanImageSource, the source in ProductEdits does not have the correct dimensions of the source image, so the ProductInputHeight/Width is incorrect.
                    if (DisplayItem.InputSource.Source is ScanImageSource displayScanSource)
                    {
                        // If the scanned image is landscape, and the DisplayItem is portrait, before scanning, the scanned image was rotated 270 degree CCW. Need to swap the orientation because the ProductInputHeight is a swap of the scanned image height
                        bool isPortrait = false;
                        if (cropParentWidth > cropParentHeight)
                        {
                            isPortrait = true;
                        }

                        cropParentWidth = displayScanSource.WidthPixels;
                        cropParentHeight = displayScanSource.HeightPixels;
                        if(isPortrait == true && cropParentWidth < cropParentHeight)
                        {
                            // For swapping
                            double tmp = cropParentWidth;
                            cropParentWidth = cropParentHeight;
                            cropParentHeight = tmp;
                        }
                    }


                    //
                    // X, Y and W, H are stored as ratios. They need to be
                    // absolute values for the control to work correctly.
                    //

                    // Width and Height are absolute.
                    croppingROI.W = cropParentWidth * regionOfInterest.Width;
                    croppingROI.H = cropParentHeight * regionOfInterest.Height;

                    // X and Y need to absolute.
                    croppingROI.X = cropParentWidth * regionOfInterest.XLoc;
                    croppingROI.Y = cropParentHeight * regionOfInterest.YLoc;

                    // Store the original image size for the control to use.
                    croppingROI.SourceImageWidth = cropParentWidth;
                    croppingROI.SourceImageHeight = cropParentHeight;

                    // Store the aspect ratio relative to the orientation.
                    double aspectRatio = Math.Max(croppingROI.W, croppingROI.H) /
                        Math.Min(croppingROI.W, croppingROI.H);
                    if (croppingROI.H >= croppingROI.W) {
                        aspectRatio = 1 / aspectRatio;
                    }
                    croppingROI.AspectRatio = aspectRatio;

                    // If there is a mismatch in orientation between the photo being used and the collage orientation,
                    // then rotate the cropping ROI to try and match the collage orientation.
                    if ((Orientation == OrientationEnum.Landscape && croppingROI.W <= croppingROI.H)
                        || (Orientation == OrientationEnum.Portrait && croppingROI.W >= croppingROI.H)) {
                        croppingROI = croppingROI.Rotate(croppingROI.SourceImageWidth,
                        croppingROI.SourceImageHeight);

                        // Then try to size it based on the desired collage orientation.
                        croppingROI = croppingROI.Expand("center", 50, 50, true);
                    }



                    // Adjust for the fact that the bitmap being put put on the screen is not being shown with the ItemDataSupplier's
                    // ProductCanvasHeight and Width, so the starting vertical coordinates of the bitmap are off.
                    croppingROI.Y = (croppingROI.Y)*2*0.2;

                    _cropROI = croppingROI;
                }
                return _cropROI;
            }
            set {
                _cropROI = value;
            }
        }

        /// <summary>
        /// Gets or sets the opacity to apply to the image background.
        /// </summary>
        public double ImageOpacity {
            get {
                return _imageOpacity;
            }
            set {
                _imageOpacity = value;
                RaisePropertyChanged("ImageOpacity");
            }
        }
    }

    /// <summary>
    /// Handles the decision logic for opacity based on what is currently selected in the collage design backgrounds
    /// animation.
    /// </summary>
    public static class RenderingOpacities {
        /// <summary>
        /// Constant for full opacity.
        /// </summary>
        public static double FULL_OPACITY = 1.0;

        /// <summary>
        /// Constant for soft opacity.
        /// </summary>
        public static double SOFT_OPACITY = 0.50;

        /// <summary>
        /// Constant for tint opacity.
        /// </summary>
        public static double TINT_OPACITY = 1.0;
    }
}
