/*
 * Holds the data types and view models behind choosing a collage background: a style enum, fade
 * and opacity settings, theme and design background records, and image view models for
 * selected-set items, tinted texture backgrounds and orientation previews. The selected-set and
 * texture view models pass a rendering name to their base and build their renderable only when it
 * is read. The picture orientation model renders its preview in its constructor and works out its
 * crop region only on the first read of CropROI. The plain orientation model sizes its preview box
 * from the largest collage aspect ratio.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.ImageEdit;
using Velneto.PM.WPF.CommonXL;
using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.Views.SelectionXL;
using Velneto.RetailPlatform.ContentService.ServiceRef;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.PrintScanner;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.WPF.Views.CompositionXL
{
  public enum CollageBackgroundStyle
  {
    Texture,
    Design,
    Picture
  }

  public static class BackgroundSelectAnimationSettings
  {
    public const double ORIENTATION_POPUP_FADE_DURATION = 300; // milliseconds
    public const double POPUP_MASK_FADE_DURATION = 300; // milliseconds
    public const double STYLE_OPTIONS_FADE_DURATION = 300; // milliseconds
  }

  /// <summary>
  /// A plain holder of a label, its filters and the category it stands for; nothing here checks or
  /// fills the values.
  /// </summary>
  public class DesignBackgroundCategoryConfig : IDesignBackgroundCategoryConfig
  {
    public string Label { get; set; }

    public List<Filter> Filters { get; set; }

    public DesignBackgroundCategory DesignBackgroundCategory { get; set; }
  }

  public class RenderingNames
  {
    public const string selectedset = "selectedset";
    public const string textureset = "textureset";
  }

  public static class RenderingOpacities
  {
    public static double FULL_OPACITY = 1.0;
    public static double SOFT_OPACITY = 0.5;
    public static double TINT_OPACITY = 1.0;
  }

  /// <summary>
  /// Holds a background image path with its theme, ID and index; the values are set once in the
  /// constructor and have private setters.
  /// </summary>
  public class ThemeBackground : IThemeBackground
  {
    public ThemeBackground(string imagePath, ITheme theme, string id, int index)
    {
      ImagePath = imagePath;
      Theme = theme;
      BackgroundID = id;
      BackgroundIndex = index;
    }

    public ITheme Theme { get; private set; }

    public int BackgroundIndex { get; private set; }

    public string ImagePath { get; private set; }

    public string BackgroundID { get; private set; }
  }

  public class DesignBackground : ThemeBackground, IDesignBackground
  {
    /// <summary>
    /// Used for an ordinary theme; CalendarTheme stays null on objects built this way.
    /// </summary>
    public DesignBackground(string imagePath, ITheme theme, string id, int index, OrientationEnum orientation)
      : base(imagePath, theme, id, index)
    {
      Orientation = orientation;
    }

    /// <summary>A background of a calendar theme: index 0 the cover's, else the month's (222 CalendarBackgroundHelper).</summary>
    public DesignBackground(string imagePath, ICalendarTheme calendarTheme, string id, int index)
      : base(imagePath, calendarTheme as ITheme, id, index)
    {
      // Orientation keeps its default value on objects built by this constructor.
      CalendarTheme = calendarTheme;
    }

    public OrientationEnum Orientation { get; private set; }

    public ICalendarTheme CalendarTheme { get; private set; }
  }

  /// <summary>
  /// Wraps one product item of the selected set for display, rendered under the "selectedset"
  /// rendering name.
  /// </summary>
  public class SelectionSetImageViewModel : ImageDataViewModel
  {
    private ISupplyTint _tintSupplier;
    private TintRenderable _tintRenderable;
    private Velneto.RetailPlatform.Imaging.Transforms.ITransform _productTransform;

    /// <summary>
    /// Only inputSource and tintSupplier are checked for null; item is stored as given.
    /// </summary>
    public SelectionSetImageViewModel(IInputSource inputSource, IProductItem item, ISupplyTint tintSupplier, string sequenceID)
      : base(sequenceID, RenderingNames.selectedset)
    {
      if (inputSource == null)
      {
        throw new ArgumentNullException("inputSource", "Invalid IInputSource object");
      }
      if (tintSupplier == null)
      {
        throw new ArgumentNullException("tintSupplier", "Invalid ISupplyTint object");
      }

      InputSource = inputSource;
      ProductItem = item;
      _tintSupplier = tintSupplier;

      // Subscribes to each rendering the base class holds, so the transform is released once any
      // of them finishes rendering.
      foreach (string key in Renderings.Keys)
      {
        Renderings[key].OnRenderCompleted += SelectionSetImageViewModel_OnRenderCompleted;
      }
    }

    /// <summary>
    /// Unsubscribes the handlers the constructor attached, one per rendering key.
    /// </summary>
    ~SelectionSetImageViewModel()
    {
      foreach (string key in Renderings.Keys)
      {
        Renderings[key].OnRenderCompleted -= SelectionSetImageViewModel_OnRenderCompleted;
      }
    }

    public IInputSource InputSource { get; private set; }
    public IProductItem ProductItem { get; private set; }

    private bool _selected;
    public bool Selected { get { return _selected; } set { _selected = value; RaisePropertyChanged("Selected"); } }

    /// <summary>
    /// A new renderable is made on every read, with no caching. Any exception, including the one
    /// thrown when ProductItem is null, is logged and yields null instead of being rethrown.
    /// </summary>
    public override Velneto.RetailPlatform.Input.IRenderable Renderable
    {
      get
      {
        Velneto.RetailPlatform.Input.IRenderable renderable = null;
        try
        {
          renderable = ProductItem.RenderProductItem();
        }
        catch (Exception ex)
        {
          LoggingHelper logger = new LoggingHelper("SelectedSetImageViewModel");
          logger.LogErr("Error getting renderable: {0}", ex.ToString());
          renderable = null;
        }
        return renderable;
      }
    }

    public System.Windows.Media.Stretch ImageStretch
    {
      get { return System.Windows.Media.Stretch.Uniform; }
    }

    /// <summary>
    /// Releases the held product transform and clears the fields so a later render completion does
    /// nothing twice.
    /// </summary>
    void SelectionSetImageViewModel_OnRenderCompleted()
    {
      if (_productTransform != null)
      {
        _productTransform.Release();
        _productTransform = null;
      }
      if (_tintRenderable != null)
      {
        _tintRenderable = null;
      }
    }

  }

  /// <summary>
  /// Shows one texture background image tinted by the supplier, under the "textureset" rendering
  /// name.
  /// </summary>
  public class CollageTextureBackgroundViewModel : ImageDataViewModel
  {
    private ISupplyTint _tintSupplier;
    private Velneto.RetailPlatform.Input.IRenderable _tintRenderable;

    public CollageTextureBackgroundViewModel(IThemeBackground backgroundTheme, ISupplyTint tintSupplier, string sequenceID)
      : base(sequenceID, RenderingNames.textureset)
    {
      if (backgroundTheme == null)
      {
        throw new ArgumentNullException("themeBackground", "Invalid theme.");
      }
      if (tintSupplier == null)
      {
        throw new ArgumentNullException("tintSupplier", "Invalid ISupplyTint object.");
      }

      BackgroundTheme = backgroundTheme;
      _tintSupplier = tintSupplier;
    }



    private bool _selected;
    public bool Selected { get { return _selected; } set { _selected = value; RaisePropertyChanged("Selected"); } }

    public IThemeBackground BackgroundTheme { get; private set; }

    /// <summary>
    /// The TintRenderable is created from the background image path on the first read and the same
    /// instance is returned on every later read.
    /// </summary>
    public override Velneto.RetailPlatform.Input.IRenderable Renderable
    {
      get
      {
        if (_tintRenderable == null)
        {
          _tintRenderable = new TintRenderable(BackgroundTheme.ImagePath, _tintSupplier);
        }
        return _tintRenderable;
      }
    }
  }

  /// <summary>
  /// Preview of one orientation for a picture background, with a crop region fitted to that
  /// orientation.
  /// </summary>
  public class CollageBackgroundPictureOrientationViewModel : CollageOrientationViewModel
  {
    private LoggingHelper _logger;
    private CropViewerRegion _cropROI;
    /// <summary>
    /// Starts at full opacity; ImageOpacity raises a change notification when set.
    /// </summary>
    private double _imageOpacity = RenderingOpacities.FULL_OPACITY;

    public CollageBackgroundPictureOrientationViewModel(OrientationEnum orientation, IProductItem displayItem, ISupplyTint tintSupplier, double maxCollageAspectRatio)
      : base(orientation, maxCollageAspectRatio)
    {
      if (displayItem == null)
      {
        throw new ArgumentNullException("displayItem", new Exception("Invalid IProductItem"));
      }

      _logger = new LoggingHelper("CollagePictureOrientationViewModel");

      DisplayItem = displayItem;

      Velneto.RetailPlatform.Input.IRenderable invocationRenderable = null;
      Velneto.RetailPlatform.Imaging.Transforms.ITransform currentTransform = null;
      // Without a tint supplier the item is rendered as is. With one, a tint is applied only when
      // the item's data supplier is a ProductEdits; for any other supplier the renderable stays
      // null when handed to RenderImage.
      if (tintSupplier == null)
      {
        invocationRenderable = displayItem.RenderProductItem();
      }
      else
      {
        if (displayItem.ItemDataSupplier is Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits)
        {
          Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits productEdits = (Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits)displayItem.ItemDataSupplier;
          // Takes the small sRGB edit chain up to the crop step, so the tint is laid over the
          // cropped image.
          currentTransform = productEdits.GetChain(Velneto.RetailPlatform.Imaging.Common.ColorSpaceNames.Srgb8, Velneto.RetailPlatform.Imaging.Common.ImageSize.Small, Velneto.RetailPlatform.Imaging.Common.EditNames.CropName);
          invocationRenderable = new TintRenderable(currentTransform, tintSupplier);
        }
      }

      ImageSource = Velneto.MITETEC.Helpers.ImageProcessingHelper.RenderImage(displayItem.Identifier.ItemID.ToString(), invocationRenderable,
        (uint)ORIENTATION_IMAGE_SIZE, ImageSize.Small, 0, Velneto.RetailPlatform.Imaging.Common.EditNames.CropName);

      // The transform is needed only to produce ImageSource here, so it is released once the image
      // is rendered.
      if (currentTransform != null)
      {
        currentTransform.Release();
        currentTransform = null;
      }
    }

    public IProductItem DisplayItem { get; private set; }

    public System.Windows.Media.Imaging.BitmapSource ImageSource { get; private set; }

    /// <summary>
    /// Built on the first read from the item's region of interest and cached; a null DisplayItem
    /// leaves it null. Assigning a value replaces the cached region.
    /// </summary>
    public CropViewerRegion CropROI
    {
      get
      {
        if (_cropROI == null)
        {
          if (DisplayItem != null)
          {
            CropViewerRegion region = new CropViewerRegion();

            // 1) Need to make sure the values of X, Y, W, H are in pixels and NOT percentages.
            Velneto.RetailPlatform.Imaging.Common.Roi regionOfInterest = DisplayItem.ItemDataSupplier.RegionOfInterest;
            double unRotatedImageWidth = DisplayItem.ItemDataSupplier.ProductInputWidth;
            double unRotatedImageHeight = DisplayItem.ItemDataSupplier.ProductInputHeight;

            // Currently for scan images, input width/height is resolution dependent. However, roi is independent of resolution
            if (DisplayItem.InputSource.Source is Velneto.RetailPlatform.PrintScanner.ScanImageSource)
            {
              bool swapDimsOnReset = false;
              if (unRotatedImageWidth > unRotatedImageHeight)
              {
                swapDimsOnReset = true;
              }
              unRotatedImageWidth = ((Velneto.RetailPlatform.PrintScanner.ScanImageSource)DisplayItem.InputSource.Source).WidthPixels;
              unRotatedImageHeight = ((Velneto.RetailPlatform.PrintScanner.ScanImageSource)DisplayItem.InputSource.Source).HeightPixels;
              if (swapDimsOnReset && unRotatedImageWidth < unRotatedImageHeight)
              {
                double temp = unRotatedImageWidth;
                unRotatedImageWidth = unRotatedImageHeight;
                unRotatedImageHeight = temp;
              }
            }

            // The ROI values are fractions of the image, so they are scaled by the pixel size; a
            // width of 0.5 on a 3600 wide image gives W = 1800.
            region.W = unRotatedImageWidth * regionOfInterest.Width;
            region.H = unRotatedImageHeight * regionOfInterest.Height;

            region.X = unRotatedImageWidth * regionOfInterest.XLoc;
            region.Y = unRotatedImageHeight * regionOfInterest.YLoc;

            region.SourceImageWidth = unRotatedImageWidth;
            region.SourceImageHeight = unRotatedImageHeight;

            // 3) Recalculate aspect ratio based on roi
            double aspectRatio = Math.Max(region.W, region.H) / Math.Min(region.W, region.H);
            if (region.H >= region.W)
            {
              aspectRatio = 1.0 / aspectRatio;
            }
            region.AspectRatio = aspectRatio;

            // 2) If orientation is portait or landscape, then CropROI also needs to be portait/landscape
            // 4) If orientation is portait or landscape, then need to recalculate the expected aspect ratio; also reset roi to default
            if (Orientation == OrientationEnum.Landscape && region.W <= region.H)
            {
              // Values should be rotated
              region = region.Rotate(region.SourceImageWidth, region.SourceImageHeight);
              region = region.Expand("center", 50, 50, true);
              
            }
            else if (Orientation == OrientationEnum.Portrait && region.W >= region.H)
            {
              // values should be rotated
              region = region.Rotate(region.SourceImageWidth, region.SourceImageHeight);
              region = region.Expand("center", 50, 50, true);
            }

            // Scales the top offset by 0.4 on every path; for example Y = 500 becomes 200.
            region.Y = region.Y * 2 * 0.2;

            _cropROI = region;
          }
        }
        return _cropROI;
      }
      set { _cropROI = value; }
    }

    /// <summary>
    /// Binds the preview's opacity; each set raises a change notification.
    /// </summary>
    public double ImageOpacity
    {
      get { return _imageOpacity; }
      set { _imageOpacity = value; RaisePropertyChanged("ImageOpacity"); }
    }
  }

  /// <summary>
  /// Orientation preview box for non-picture backgrounds, sized from the largest collage aspect
  /// ratio.
  /// </summary>
  public class CollageBackgroundOrientationViewModel : CollageOrientationViewModel
  {
    private string _imageButtonAutomationName;

    public CollageBackgroundOrientationViewModel(OrientationEnum orientation, System.Windows.Media.ImageSource imageSource,  double maxCollageAspectRatio)
      : base(orientation, maxCollageAspectRatio)
    {
      // The long side is always ORIENTATION_IMAGE_SIZE and the short side is that size divided by
      // the ratio; with a ratio of 1.5 the short side is two thirds of the long one. Every value
      // other than Landscape is laid out as portrait.
      if (orientation == OrientationEnum.Landscape)
      {
        OrientationWidth = ORIENTATION_IMAGE_SIZE;
        OrientationHeight = ORIENTATION_IMAGE_SIZE / maxCollageAspectRatio;
      }
      else
      {
        OrientationWidth = ORIENTATION_IMAGE_SIZE / maxCollageAspectRatio;
        OrientationHeight = ORIENTATION_IMAGE_SIZE;
      }

      // Every value other than Landscape gets the portrait automation name.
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

    public double OrientationWidth { get; private set; }

    public double OrientationHeight { get; private set; }

    public System.Windows.Media.ImageSource ImageData { get; private set; }

    public string ImageButtonAutomationName
    {
      get { return _imageButtonAutomationName; }
    }
  }

}
