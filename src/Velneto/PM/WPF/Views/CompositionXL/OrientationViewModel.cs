/*
 * View models for the orientation choices of a page background. OrientationViewModel adds a
 * notifying flag to the collage's base. BackgroundOrientationViewModel sizes a plain image tile to
 * the page's aspect ratio for its orientation. BackgroundPictureOrientationViewModel renders a
 * picture at ORIENTATION_IMAGE_SIZE, tinted when a tint supplier is given. It also works out a
 * crop box in pixels on first read and turns it when the picture's region runs against the chosen
 * orientation.
 */
using System;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.ImageEdit;
using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// An orientation of a page's background that the photo book's orientation popup offers (PhotoBookBackgroundHelper):
    /// the collage's orientation, and whether the popup names the orientation under it.
    /// </summary>
    public class OrientationViewModel : CollageOrientationViewModel
    {
        /// <summary>
        /// Defaults to showing the orientation's name.
        /// </summary>
        private bool _showOrientationString = true;

        public OrientationViewModel(OrientationEnum orientation, double pageAspectRatio)
            : base(orientation, pageAspectRatio)
        {
        }

        public bool ShowOrientationString
        {
            get { return _showOrientationString; }
            set
            {
                _showOrientationString = value;
                // Notifies on every set, even when the value does not change.
                RaisePropertyChanged("ShowOrientationString");
            }
        }
    }

    /// <summary>
    /// A plain (design or texture) page background's orientation: a tile of the page's aspect ratio, as the collage's
    /// CollageBackgroundOrientationViewModel.
    /// </summary>
    public class BackgroundOrientationViewModel : OrientationViewModel
    {
        public BackgroundOrientationViewModel(OrientationEnum orientation, System.Windows.Media.ImageSource imageSource, double pageAspectRatio)
            : base(orientation, pageAspectRatio)
        {
            // Any orientation other than Landscape takes the portrait branch; with a page aspect
            // ratio of 1.5 and tile size S, landscape is S wide and S/1.5 high, while portrait is
            // S/1.5 wide and S high.
            if (orientation == OrientationEnum.Landscape)
            {
                OrientationWidth = ORIENTATION_IMAGE_SIZE;
                OrientationHeight = ORIENTATION_IMAGE_SIZE / pageAspectRatio;
                ImageButtonAutomationName = "LandscapeImageButton";
            }
            else
            {
                OrientationWidth = ORIENTATION_IMAGE_SIZE / pageAspectRatio;
                OrientationHeight = ORIENTATION_IMAGE_SIZE;
                ImageButtonAutomationName = "PortraitImageButton";
            }
            ImageData = imageSource;
        }

        public double OrientationWidth { get; private set; }

        public double OrientationHeight { get; private set; }

        public System.Windows.Media.ImageSource ImageData { get; private set; }

        public string ImageButtonAutomationName { get; private set; }
    }

    /// <summary>
    /// A picture page background's orientation: the picture (tinted by the tint supplier, if any) and its crop box in
    /// that orientation, as the collage's CollageBackgroundPictureOrientationViewModel.
    /// </summary>
    public class BackgroundPictureOrientationViewModel : OrientationViewModel
    {
        private CropViewerRegion _cropROI;
        private double _imageOpacity = RenderingOpacities.FULL_OPACITY;

        public BackgroundPictureOrientationViewModel(OrientationEnum orientation, IProductItem displayItem, ISupplyTint tintSupplier, double pageAspectRatio)
            : base(orientation, pageAspectRatio)
        {
            if (displayItem == null)
            {
                // A null item is rejected before anything is rendered.
                throw new ArgumentNullException("displayItem", new Exception("Invalid IProductItem"));
            }
            DisplayItem = displayItem;

            Velneto.RetailPlatform.Input.IRenderable renderable = null;
            Velneto.RetailPlatform.Imaging.Transforms.ITransform chain = null;
            // Three cases: with no tint the item renders itself; with a tint and a ProductEdits
            // supplier a transform chain is wrapped in a TintRenderable; with a tint and any other
            // supplier the renderable stays null and is still passed on.
            if (tintSupplier == null)
            {
                renderable = displayItem.RenderProductItem();
            }
            else if (displayItem.ItemDataSupplier is ProductEdits)
            {
                // The chain is requested in 8-bit sRGB at small size with the crop edit's name.
                chain = ((ProductEdits)displayItem.ItemDataSupplier).GetChain(ColorSpaceNames.Srgb8, ImageSize.Small, EditNames.CropName);
                renderable = new TintRenderable(chain, tintSupplier);
            }

            // Rendering is keyed by the item's ID, and the tile size is cast to uint, which drops
            // any fraction.
            ImageSource = Velneto.MITETEC.Helpers.ImageProcessingHelper.RenderImage(displayItem.Identifier.ItemID.ToString(), renderable,
                (uint)ORIENTATION_IMAGE_SIZE, ImageSize.Small, 0, EditNames.CropName);

            if (chain != null)
            {
                // Only a chain created here is released, and only after rendering; the rendered
                // ImageSource is kept.
                chain.Release();
            }
        }

        public IProductItem DisplayItem { get; private set; }

        public System.Windows.Media.Imaging.BitmapSource ImageSource { get; private set; }

        /// <summary>The picture's crop box in pixels, turned to the orientation where the picture's region is not.</summary>
        public CropViewerRegion CropROI
        {
            get
            {
                // Computed on the first read and then cached; a value given to the setter replaces
                // it, and setting null makes the next read compute it again.
                if (_cropROI == null && DisplayItem != null)
                {
                    Roi roi = DisplayItem.ItemDataSupplier.RegionOfInterest;
                    double width = DisplayItem.ItemDataSupplier.ProductInputWidth;
                    double height = DisplayItem.ItemDataSupplier.ProductInputHeight;

                    CropViewerRegion region = new CropViewerRegion();
                    // The region's fields are treated as fractions of the input size: a 4000x3000
                    // input with a 0.5x0.5 region at 0.25, 0.25 gives W 2000, H 1500, X 1000 and Y
                    // 750.
                    region.W = width * roi.Width;
                    region.H = height * roi.Height;
                    region.X = width * roi.XLoc;
                    region.Y = height * roi.YLoc;
                    region.SourceImageWidth = width;
                    region.SourceImageHeight = height;

                    // Long side over short side, inverted when height is not less than width:
                    // 2000x1500 gives about 1.333, 1500x2000 gives 0.75 and a square gives 1.
                    double aspectRatio = Math.Max(region.W, region.H) / Math.Min(region.W, region.H);
                    if (region.H >= region.W)
                    {
                        aspectRatio = 1.0 / aspectRatio;
                    }
                    region.AspectRatio = aspectRatio;

                    // A landscape choice with a 1500x2000 region is turned, as is a 2000x1500
                    // region for portrait; a square region is turned in either orientation because
                    // both tests include equality.
                    if ((Orientation == OrientationEnum.Landscape && region.W <= region.H) ||
                        (Orientation == OrientationEnum.Portrait && region.W >= region.H))
                    {
                        region = region.Rotate(region.SourceImageWidth, region.SourceImageHeight);
                        // The turned box is then passed to Expand with the center anchor and 50,
                        // 50.
                        region = region.Expand("center", 50, 50, true);
                    }
                    _cropROI = region;
                }
                return _cropROI;
            }
            set { _cropROI = value; }
        }

        /// <summary>
        /// Starts at full opacity and notifies on every set.
        /// </summary>
        public double ImageOpacity
        {
            get { return _imageOpacity; }
            set
            {
                _imageOpacity = value;
                RaisePropertyChanged("ImageOpacity");
            }
        }
    }
}
