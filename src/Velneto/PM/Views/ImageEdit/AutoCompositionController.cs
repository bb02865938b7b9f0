/*
 * Lays out images on non-templated pages automatically and draws the composite preview for them.
 * Each page has a Layout of LayoutElements that holds relative size shares and fractional
 * positions. UI commands on the main thread change these under _autoLayoutLock, set
 * _needToRecomputeLayout and call NeedPreviewImage. HandlePreviewRequest then clones the layout on
 * the render thread, runs ComputeNewLayout outside the lock, copies the result back through
 * UpdateLayout and renders the preview. Earlier arrangements are stacked on _unshuffleList for
 * Unshuffle, WriteCTSFile turns each page into an XML file that SetCTSFileOnProduct attaches to
 * the product, and pages whose layout entry is null are treated as templated and handed to the
 * base class.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.Common.Session;

using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.ImageEdit;

using Velneto.PM.CommonForms;
using Velneto.PM.Views.Preview;
using Velneto.PM.Views.SelectionViews;

using Velneto.RetailPlatform;
using Velneto.RetailPlatform.AutoPageLayout;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;

using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.PM.Views.ImageEdit
{
  /// <summary>
  /// Abstract: subclasses supply the product instance identifier, the way a written CTS file is
  /// attached to the product, and the editable image that receives text. The _isBusy flag is set by
  /// RaiseControllerIsBusy and cleared by RaiseControllerReady. While it is set, most UI commands
  /// in this class return early.
  /// </summary>
  public abstract class AutoCompositionController : TemplateCompositionController,
                                                    FormBorderCompositionEditPanel2.IController,
                                                    FormBorderComposition2.IController6
  {
    /// <summary>
    /// Asynchronous request that restores the most recent entry of _unshuffleList for one page.
    /// HandleUnshuffle ignores it if the active page has changed by the time it runs.
    /// </summary>
    public class UnshuffleRequest : FormBorderCompositionController2.AsyncRequest
    {
      public UnshuffleRequest(int pageIndex,
                              AutoCompositionController controller)
      {
        PageIndex = pageIndex;

        // The handler is assigned before QueueRequest, so the request is fully set up when it
        // enters the queue.
        _handler  = new FormBorderCompositionController2.AsyncRequestHandler(controller.HandleUnshuffle);

        controller.QueueRequest(this);
      }

      public int PageIndex;
    }

    /// <summary>
    /// One image on an auto-laid-out page. It holds the product item, the image's native pixel
    /// size, its relative size share (MySize) and, once computed, its fractional position within
    /// the page.
    /// </summary>
    public class LayoutElement
    {
      /// <summary>
      /// Reads the image's native size through its render chain, which means a render call at
      /// construction time. MySize is left at 0 so that Layout.Add assigns the share.
      /// </summary>
      public LayoutElement(IProductItem item)
      {
        Item = item;

        MySize   = 0;

        Width    = 0;
        Height   = 0;
        Position = null;

        GetImageSize(out Width,
                     out Height);
      }

      /// <summary>
      /// Constructor used by Clone. The position is duplicated into a new Roi, so a clone never
      /// shares a Roi with its source; a null position stays null.
      /// </summary>
      public LayoutElement(IProductItem item,
                           double       w,
                           double       h,
                           double       sizeAdjust,
                           Roi          position)
      {
        Item = item;

        MySize = sizeAdjust;

        Width  = w;
        Height = h;

        if (position != null)
        {
          Position = new Roi(position);
        }
      }

      public LayoutElement Clone()
      {
        return new LayoutElement(Item,
                                 Width, Height,
                                 MySize,
                                 Position);
      }

      /// <summary>
      /// Adds per-coordinate deltas, such as the per-frame steps from CalculateAnimationDeltas, to
      /// Position in place. Position must not be null.
      /// </summary>
      public void OffsetPositionBy(Roi deltas)
      {
        Position.XLoc   += deltas.XLoc;
        Position.YLoc   += deltas.YLoc;
        Position.Width  += deltas.Width;
        Position.Height += deltas.Height;
      }

      /// <summary>
      /// Width over height, or 1 while either size is still unknown (0). A 1500 x 1000 image gives
      /// 1.5.
      /// </summary>
      public double AspectRatio
      {
        get
        {
          if (Width == 0 || Height == 0)
          {
            return 1;
          }

          return Width / Height;
        }
      }

      /// <summary>
      /// Opens a render chain at editing size in 8-bit sRGB and reads width and height from its
      /// transform at index 0. Both outputs stay 0 if no chain is produced. The chain is released
      /// in the finally block even if reading the size throws; the exception itself is not caught
      /// here.
      /// </summary>
      public void GetImageSize(out double w,
                               out double h)
      {
        w = 0;
        h = 0;

        ITransform chain = null;

        try
        {
          IRenderable imageSource = Item.RenderProductItem();

          chain = imageSource.GetChain(ColorSpaceNames.Srgb8,
                                       ImageSize.Editing,
                                       null);

          if (chain != null)
          {
            IMXNOPOPERATIONCTRLLib.IImxTransform imaap = chain.Xform as IMXNOPOPERATIONCTRLLib.IImxTransform;

            w = imaap.GetWidth (0);
            h = imaap.GetHeight(0);
          }
        }
        finally
        {
           if (chain != null)
           {
             chain.Release();
           }
        }

        return;
      }

      public IProductItem Item;

      /// <summary>
      /// Share of the page area that is left after every image has received MinArea. Layout keeps
      /// the shares of one layout summing to 1, and a share of 0 means the image gets only MinArea.
      /// </summary>
      public double MySize;

      /// <summary>
      /// Fraction of the page area each image gets regardless of its share: 5% each. At 20 images
      /// MinArea alone uses the whole page, so nothing is left to redistribute.
      /// </summary>
      public const double MinArea = 0.05;

      /// <summary>
      /// Width and Height are passed directly as out arguments to GetImageSize in this class, which
      /// requires them to be fields rather than properties.
      /// </summary>
      public double Width;
      public double Height;
      /// <summary>
      /// Fractions of the page (0..1) for left, top, width and height. It stays null until
      /// ComputeNewLayout or UpdateLayout sets it.
      /// </summary>
      public Roi    Position;
    }

    /// <summary>
    /// Ordered list of LayoutElements for one page plus the page's capacity. It also holds the
    /// share-balancing rules used when images are added, removed, enlarged or shrunk.
    /// </summary>
    public class Layout
    {
      public Layout(int pageIndex,
                    int maxNumberOfImages)
      {
        PageIndex         = pageIndex;
        MaxNumberOfImages = maxNumberOfImages;
      }

      /// <summary>
      /// Deep copy: each element is cloned, so the render thread can work on the copy while the
      /// main thread keeps changing the original.
      /// </summary>
      public Layout Clone()
      {
        Layout ret = new Layout(PageIndex, MaxNumberOfImages) ;

        foreach (LayoutElement e in LayoutElements)
        {
          ret.LayoutElements.Add(e.Clone());
        }

        return ret;
      }

      public int NumberOfImages
      {
        get { return LayoutElements.Count; }
      }

      public LayoutElement this[int index]
      {
        get { return (LayoutElement) LayoutElements[index]; }
      }

      /// <summary>
      /// Appends the element and rebalances the shares so they still sum to 1. One image gets 1,
      /// and two images get 0.7 and 0.3. From three images on, the new image gets (1 - largest
      /// share) / (count - 2), and then every share, including the new one, is divided by 1 plus
      /// that amount. Example: with 0.7 and 0.3, a third image gets (1 - 0.7) / 1 = 0.3, and
      /// dividing by 1.3 gives about 0.538, 0.231 and 0.231.
      /// </summary>
      public void Add(LayoutElement layoutElement)
      {
        LayoutElements.Add(layoutElement);

        if (LayoutElements.Count == 1)
        {
          layoutElement.MySize = 1;
        }
        else if (LayoutElements.Count == 2)
        {
          // The two-image split replaces any share the first element had before.
          this[0].MySize = 0.7;
          this[1].MySize = 1 - this[0].MySize;
        }
        else
        {
          double sum = 0;

          for (int i = 0; i < LayoutElements.Count; i++)
          {
            sum = Math.Max(sum, this[i].MySize);
          }

          // Despite its name, sum holds the largest share at this point.
          double newImageSize = (1 - sum) / (LayoutElements.Count - 2) ;

          layoutElement.MySize = newImageSize;

          // The old shares summed to 1, so dividing them all by 1 + newImageSize brings the new
          // total back to exactly 1.
          for (int i = 0; i < LayoutElements.Count; i++)
          {
            this[i].MySize /= 1 + newImageSize;
          }
        }

        return;
      }

      /// <summary>
      /// Removes the element and spreads its share equally over the rest. Example: removing 0.5
      /// from 0.5, 0.3 and 0.2 leaves 0.55 and 0.45. A single survivor is set to 1 outright, and an
      /// empty list needs no rebalancing.
      /// </summary>
      public void RemoveAt(int index)
      {
        double mySize = this[index].MySize;

        LayoutElements.RemoveAt(index);

        if (LayoutElements.Count == 0)
        {
          return;
        }

        if (LayoutElements.Count == 1)
        {
          this[0].MySize = 1;
          return;
        }

        double sizeAdjust = mySize / LayoutElements.Count;

        for (int i = 0; i < LayoutElements.Count; i++)
        {
          this[i].MySize += sizeAdjust;
        }

        return;
      }

      /// <summary>
      /// True only with at least two images, fewer than 20 images (so that MinArea still leaves
      /// space to redistribute), and a share below 1. The index must be valid.
      /// </summary>
      public bool CanMakeImageBigger(int index)
      {
        if (NumberOfImages < 2)
        {
          return false;
        }

        if (LayoutElements.Count * LayoutElement.MinArea >= 1)
        {
          return false;
        }

        return this[index].MySize < 1;
      }

      /// <summary>
      /// Mirror of CanMakeImageBigger, except that the image's share must be above 0.
      /// </summary>
      public bool CanMakeImageSmaller(int index)
      {
        if (NumberOfImages < 2)
        {
          return false;
        }

        if (LayoutElements.Count * LayoutElement.MinArea >= 1)
        {
          return false;
        }

        return this[index].MySize > 0;
      }

      /// <summary>
      /// Grows the image's area by 2 * MinArea, which is 10 points of page area. The increase is
      /// taken equally from the other images that still have a share. Example with three images:
      /// available space is 0.85; a share of 0.3 is an area of 0.305 and a target of 0.405. The new
      /// share is (0.405 - 0.05) / 0.85 ≈ 0.418, so each of the two others loses about 0.059.
      /// </summary>
      public bool MakeImageBigger(int index)
      {
        if (!CanMakeImageBigger(index))
        {
          return false;
        }

        LayoutElement bigger = this[index];

        double availableSpace  = 1 - LayoutElements.Count * LayoutElement.MinArea;
        double myStartingArea  = LayoutElement.MinArea + availableSpace * bigger.MySize;
        double myDesiredArea   = myStartingArea + LayoutElement.MinArea * 2;
        // Capped at 1, where the image would take every bit of redistributable area.
        double myDesiredSize   = Math.Min((myDesiredArea - LayoutElement.MinArea) / availableSpace, 1);

        // At the cap, every other image drops to 0 and keeps only its MinArea.
        if (myDesiredSize == 1)
        {
          for (int i = 0; i < LayoutElements.Count; i++)
          {
            if (i != index)
            {
              this[i].MySize = 0;
            }
          }

          bigger.MySize = 1;

          return true;
        }

        // Counts the other images already at share 0, which cannot give up any more.
        int imagesThatAreAlreadyStoleOut = 0;

        for (int i = 0; i < LayoutElements.Count; i++)
        {
          if (i == index)
          {
            continue;
          }

          if (this[i].MySize == 0)
          {
            ++imagesThatAreAlreadyStoleOut;
          }
        }

        // Every other image is already at 0, so the only thing left is for this image to take the
        // full share.
        if (imagesThatAreAlreadyStoleOut == LayoutElements.Count - 1)
        {
          bigger.MySize = 1;
          return true;
        }

        double imageSizeIncrease = myDesiredSize - bigger.MySize;
        double stealFrom         = imageSizeIncrease / (LayoutElements.Count - imagesThatAreAlreadyStoleOut - 1);

        double sumOfIncreases    = 0;

        for (int i = 0; i < LayoutElements.Count; i++)
        {
          if (i == index)
          {
            continue;
          }

          LayoutElement other = this[i];

          double mySize = other.MySize;

          if (mySize == 0)
          {
            continue;
          }

          // An image with less than stealFrom left gives up everything it has, so the total taken
          // can fall short of the target. The grown image is therefore set to 1 minus what the
          // others keep, which holds the sum at 1.
          double decrease = Math.Min(stealFrom, mySize);

          double newSize = mySize - decrease;
          other.MySize = newSize;

          sumOfIncreases += newSize;
        }

        bigger.MySize = 1 - sumOfIncreases;

        return true;
      }

      /// <summary>
      /// Shrinks the image's area by 2 * MinArea, but not below share 0. The freed share goes
      /// equally to all other images, including those at 0. Example: a share of 0.418 among three
      /// images is an area of 0.405 and a target of 0.305. The new share is 0.3, and each other
      /// image gains about 0.059.
      /// </summary>
      public bool MakeImageSmaller(int index)
      {
        if (!CanMakeImageSmaller(index))
        {
          return false;
        }

        LayoutElement smaller = this[index];

        double availableSpace  = 1 - LayoutElements.Count * LayoutElement.MinArea;
        double myStartingArea  = LayoutElement.MinArea + availableSpace * smaller.MySize;
        double myDesiredArea   = myStartingArea - LayoutElement.MinArea * 2;
        double myDesiredSize   = Math.Max((myDesiredArea - LayoutElement.MinArea) / availableSpace, 0) ;

        double sizeIncrease    = smaller.MySize - myDesiredSize;
        double eachImageGetsUp = sizeIncrease / (LayoutElements.Count - 1);

        for (int i = 0; i < LayoutElements.Count; i++)
        {
          smaller = this[i];

          if (i == index)
          {
            smaller.MySize = myDesiredSize;
          }
          else
          {
            smaller.MySize += eachImageGetsUp;
          }
        }

        return true;
      }

      /// <summary>
      /// Turns shares into integer pixel sizes for the layout engine, on a nominal total area of
      /// 10,000,000. Each image gets 500,000 plus its share of what is left, shaped to its aspect
      /// ratio. Example with two images, a share of 0.7 and an aspect of 1.5: area = 500,000 +
      /// 9,000,000 * 0.7 = 6,800,000, height = sqrt(6,800,000 / 1.5) ≈ 2129, and width ≈ 3194.
      /// </summary>
      public void CalculateImageRelativeSizes(out Size[] imageSizes)
      {
        int count = NumberOfImages;

        imageSizes = new Size[count];

        double magnitude    = 10000000;
        double minAreaPer   = magnitude * LayoutElement.MinArea ;

        double availableAera = magnitude - count * minAreaPer;

        for (int i = 0; i < count; i++)
        {
          LayoutElement e = this[i];

          double area = minAreaPer;

          // With 20 or more images nothing is left to share out, so each image gets only the
          // minimum area.
          if (availableAera > 0 )
          {
            area += availableAera * e.MySize ;
          }

          // Sizes that have not been read yet are fetched now, so the aspect ratio below uses real
          // values.
          if (e.Width <= 0 || e.Height <= 0)
          {
            e.GetImageSize(out e.Width, out e.Height);
          }

          double height = Math.Sqrt(area / (e.Width / e.Height));
          double width  = area / height;

          imageSizes[i] = new Size((int) width, (int) height);
        }

        return;
      }

      /// <summary>
      /// Page this layout belongs to. UpdateLayout refuses a layout whose PageIndex differs from
      /// the page it is being applied to.
      /// </summary>
      public  int       PageIndex;
      /// <summary>
      /// Capacity. Once NumberOfImages reaches this value, ImageSelected replaces the active image
      /// instead of adding a new one.
      /// </summary>
      public  int       MaxNumberOfImages;

      private ArrayList LayoutElements = new ArrayList();
    }

    /// <summary>
    /// Preview state for an auto-laid-out page. It holds the cached background, text and shadow
    /// images, plus the border and shadow sizes in preview pixels.
    /// </summary>
    public class AutoCompositionPreview : TemplateCompositionController.CompositionPreview
    {
      public AutoCompositionPreview(int pageIndex,
                                    AutoCompositionController controller) : base(pageIndex, (TemplateCompositionController) controller)
      {
        // Pixels per inch come from the active page's border rectangle and the canvas size in
        // inches, averaged over both axes. Example: an 800 x 600 pixel rectangle for a 10 x 8 inch
        // canvas gives 80 and 75, so 77.5.
        string borderProdIdent = controller.GetBorderProductIdentifier(pageIndex);
        ProductInfo.ProductDefinition borderProdDefn = ProductInfo.GetDefinition(borderProdIdent);

        double canvasWidthInches = borderProdDefn.CanvasWidth;
        double canvasHeightInches = borderProdDefn.CanvasHeight;

        Rectangle rect = controller.GetBorderRectangle(ActivePageIndex);

        double dpiX = (double) rect.Width / canvasWidthInches;
        double dpiY = (double) rect.Height / canvasHeightInches;

        double dpi = (dpiX + dpiY) / 2;

        if (SimpleCTSWriter.Image.DefaultBorderSetting)
        {
          // The default width is scaled by dpi and rounded to the nearest pixel by adding 0.5
          // before truncating.
          BorderThickness = (int) (dpi * SimpleCTSWriter.Image.DefaultBorderWidth + 0.5);
        }

        // Colour components are stored as fractions and scaled to 0..255, so a component of 1
        // gives 255.
        BorderColor = Color.FromArgb((int) (255 * SimpleCTSWriter.Image.DefaultBorderColor0),
                                     (int) (255 * SimpleCTSWriter.Image.DefaultBorderColor1),
                                     (int) (255 * SimpleCTSWriter.Image.DefaultBorderColor2));

        if (SimpleCTSWriter.Image.DefaultShadowSetting)
        {
          ShadowThickness = (int) (dpi * SimpleCTSWriter.Image.DefaultShadowWidth + 0.5);
        }

        // Builds a 2T x 2T soft dot, where T is the shadow thickness. It is a radial gradient from
        // alpha 80 at the centre to fully transparent at the ellipse edge.
        // CreateAutoLayoutPreviewImageWithoutHighlight cuts its quadrants and its middle row and
        // column into the shadow strips drawn around each image.
        if (ShadowThickness > 0)
        {
          _shadowImage = new Bitmap(2 * ShadowThickness, 2 * ShadowThickness);

          Color shadowColor = Color.FromArgb((int) (255 * SimpleCTSWriter.Image.DefaultShadowColor0),
                                             (int) (255 * SimpleCTSWriter.Image.DefaultShadowColor1),
                                             (int) (255 * SimpleCTSWriter.Image.DefaultShadowColor2));

          Color centerColor = Color.FromArgb(80, shadowColor);
          Color outerColor  = Color.FromArgb(0, shadowColor);

          using (GraphicsPath path = new GraphicsPath())
          {
            path.AddEllipse(0,0, 2 * ShadowThickness, 2 * ShadowThickness);

            using (PathGradientBrush brush = new PathGradientBrush(path))
            {
              brush.CenterColor    = centerColor;
              brush.SurroundColors = new Color[] {outerColor} ;
  
              using (Graphics g = Graphics.FromImage(_shadowImage))
              {
                g.FillEllipse(brush, 0, 0, 2 * ShadowThickness, 2 * ShadowThickness) ;
              }
            }
          }
        }
      }

      /// <summary>
      /// Each setter disposes the image it replaces, so setting the three images to null here
      /// disposes them.
      /// </summary>
      public override void Dispose()
      {
        BackgroundImage = null;
        TextImage       = null;

        ShadowImage     = null;

        base.Dispose();
      }

      /// <summary>
      /// The preview owns any image assigned through these setters. Assigning a new value disposes
      /// the old one, so callers must not keep using an image after replacing it.
      /// </summary>
      public Image ShadowImage
      {
        get { return _shadowImage; }
        set
        {
          if (_shadowImage != null)
          {
            _shadowImage.Dispose();
          }

          _shadowImage = value;
        }
      }

      /// <summary>
      /// Background rendered by GetAutoLayoutBackgroundImage. HandlePreviewRequest loads it only
      /// while this is null, so it is rendered once per preview object.
      /// </summary>
      public Image BackgroundImage
      {
        get { return _backgroundImage; }
        set
        {
          if (_backgroundImage != null)
          {
            _backgroundImage.Dispose();
          }

          _backgroundImage = value;
        }
      }

      /// <summary>
      /// Text overlay drawn over the whole border area. It is rebuilt from the text edit when null
      /// or after the text dialog returns.
      /// </summary>
      public Image TextImage
      {
        get { return _textImage; }
        set
        {
          if (_textImage != null)
          {
            _textImage.Dispose();
          }

          _textImage = value;
        }
      }

      private Image _backgroundImage = null;
      private Image _textImage       = null;

      private Image _shadowImage     = null;

      /// <summary>
      /// In preview pixels. It is 0 when the default border setting is off, and then no border is
      /// drawn.
      /// </summary>
      public int   BorderThickness;
      public Color BorderColor;

      /// <summary>
      /// In preview pixels. A value of 0 means no shadow image is built and no shadow is drawn.
      /// </summary>
      public int   ShadowThickness;
    }

    /// <summary>
    /// Renderable that reads an image straight from a file through a pooled file-reader transform.
    /// Of its members, only GetChain yields anything.
    /// </summary>
    public class FileRenderable : IRenderable
    {
      public FileRenderable(string imagefile)
      {
        _filename = imagefile;
      }

      public Image GetImage(UInt32 maxSize)
      {
        return null;
      }

      /// <summary>
      /// Checks a reader out of TransformPool and points it at the file. Exceptions are swallowed,
      /// and the result is null when the checkout throws or yields something other than a
      /// FileReaderTransform. The colour space, size and exclusion arguments are not used.
      /// </summary>
      public ITransform GetChain(string colorSpace, ImageSize res, string editExclusions)
      {
        FileReaderTransform readerXform = null;

        try
        {
          readerXform = TransformPool.CheckOut("FileSource_sRGB-8") as FileReaderTransform;

          readerXform.SetupSource(_filename,
                                  true);
        }
        catch
        {
        }

        return readerXform;
      }

      public bool SuppliesChain
      {
        get { return true; }
      }

      private string _filename;
    }

    /// <summary>
    /// Used as the file-name prefix of the CTS files written by WriteCTSFile.
    /// </summary>
    abstract protected string ProductInstanceIdentifier { get ; }

    /// <summary>
    /// Attaches a written CTS file to the product for one page. Every caller in this class passes
    /// true for bProductOwnsCtsFile.
    /// </summary>
    abstract protected void SetCTSFileOnProduct(string ctsFilename,
                                                int    pageIndex,
                                                bool   bProductOwnsCtsFile);

    /// <summary>
    /// Editable whose edit chain holds the page's text edit. It is queried for existing text, used
    /// to render the overlay, and handed to the text dialog.
    /// </summary>
    abstract protected IEditImage GetEditableForAddText(int pageIndex);

    public AutoCompositionController(Navigator navigator) : base(navigator)
    {
    }

    /// <summary>
    /// Resets the crop of an auto-layout image to the whole frame and marks it as not user-applied.
    /// Templated pages must be handled by an override.
    /// </summary>
    protected override void ApplyDefaultCrop(int      pageIndex,
                                             int      holeIndex,
                                             IProductItem pi)
    {
      if (PageIsTemplated(pageIndex))
      {
        throw new Exception("AutoCompositionController.ApplyDefaultCrop must be overridden to handle pages that are templated.");
      }

      IEditImage ei             = pi.ItemDataSupplier as IEditImage;

      IEditFormHelper cropForm  = ei.BeginEdit(EditNames.CropName, false);

      // ROI (0, 0, 1, 1) is the full image in fractional coordinates.
      cropForm.WriteNamedRoiParameter(ParameterNames.CropRegion, new Roi(0, 0, 1, 1));
      ((IImageEditHelper) cropForm).UserApplied = false;

      ei.EndEdit(true);
    }

    // Let the caller from any thread get the number of pages in this composition.
    protected override int NumberOfPages
    {
      get
      {
        // Monitor.Enter with the lockTaken flag ensures the finally block exits only a lock that
        // was actually entered. Every locked member in this class uses this pattern.
        bool lockTaken = false;
        int ret;

        try
        {
          Monitor.Enter(_autoLayoutLock, ref lockTaken);

          // The length of _pageLayouts defines the page count, including templated pages whose
          // entries are null.
          ret = _pageLayouts.Length;
        }
        finally
        {
          if (lockTaken)
          {
            Monitor.Exit(_autoLayoutLock);
          }
        }

        return ret;
      }
    }

    /// <summary>
    /// Auto-layout pages use the whole border area.
    /// </summary>
    protected override Roi GetBorderROI(int pageIndex)
    {
      return new Roi(0, 0, 1, 1);
    }

    /// <summary>
    /// Returns the number of images in the page's layout. Templated pages must be handled by an
    /// override.
    /// </summary>
    protected override int GetNumberOfImageHoles(int pageIndex)
    {
      if (PageIsTemplated(pageIndex))
      {
        throw new Exception("AutoCompositionController.GetNumberOfImageHoles must be overridden to handle pages that are templated.");
      }

      bool lockTaken = false;
      int ret;

      try
      {
        Monitor.Enter(_autoLayoutLock, ref lockTaken);

        ret = _pageLayouts[pageIndex].NumberOfImages;
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(_autoLayoutLock);
        }
      }

      return ret;
    }

    protected override IProductItem GetImageHoleInput(int pageIndex,
                                                      int holeIndex)
    {
      if (PageIsTemplated(pageIndex))
      {
        throw new Exception("AutoCompositionController.GetImageHoleInput must be overridden to handle pages that are templated.");
      }

      bool lockTaken = false;
      IProductItem ret;

      try
      {
        Monitor.Enter(_autoLayoutLock, ref lockTaken);

        // Out-of-range hole indices return null instead of throwing.
        if (holeIndex < 0)
        {
          ret = null;
        }
        else if (holeIndex >= _pageLayouts[pageIndex].NumberOfImages)
        {
          ret = null;
        }
        else
        {
          ret = _pageLayouts[pageIndex][holeIndex].Item;
        }
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(_autoLayoutLock);
        }
      }

      return ret;
    }

    /// <summary>
    /// Returns the hole rectangle in preview pixels. An out-of-range hole, or one with no computed
    /// position yet, falls back to the whole border rectangle.
    /// </summary>
    protected override Rectangle GetImageHoleRect(int pageIndex,
                                                  int holeIndex)
    {
      if (PageIsTemplated(pageIndex)) 
      {
        throw new Exception("AutoCompositionController.GetImageHoleRect must be overridden to handle pages that are templated.");
      }

      Rectangle borderRect;
      Roi position;

      bool lockTaken = false;
      Rectangle ret;

      try
      {
        Monitor.Enter(_autoLayoutLock, ref lockTaken);

        {
          borderRect = GetBorderRectangle(pageIndex);

          if (holeIndex < 0)
          {
            ret = borderRect;
          }
          else if (holeIndex >= _pageLayouts[pageIndex].NumberOfImages)
          {
            ret =  borderRect;
          }
          else
          {
            position = _pageLayouts[pageIndex][holeIndex].Position;

            if (position == null)
            {
              ret = borderRect;
            }
            else
            {
              ret = GetSubRect(borderRect, position);
            }
          }
        }
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(_autoLayoutLock);
        }
      }

      return ret;
    }

    /// <summary>
    /// Refuses a page change while busy, and refuses out-of-range pages. A negative hole index
    /// means the hole last active on that page. Moving to another page drops the pending recompute
    /// flag and the undo history, since both belong to the page being left.
    /// </summary>
    protected override bool SwitchToHole(int pageIndex,
                                         int holeIndex)
    {
      bool lockTaken = false;
      bool ret;

      try
      {
        Monitor.Enter(_autoLayoutLock, ref lockTaken);

        if (_isBusy && pageIndex != ActivePageIndex)
        {
          ret = false;
        }
        else if (pageIndex < 0)
        {
          ret = false;
        }
        else if (pageIndex >= _activeImageHoleIndexForPage.Length)
        {
          ret = false;
        }
        else
        {
          if (holeIndex < 0)
          {
            holeIndex = _activeImageHoleIndexForPage[pageIndex];
          }

          if (pageIndex != ActivePageIndex)
          {
            _needToRecomputeLayout   = false;
            _canUnshuffle            = true;

            ClearUnshuffleList();
          }

          ret = base.SwitchToHole(pageIndex, holeIndex);
        }
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(_autoLayoutLock);
        }
      }

      return ret;
    }

    /// <summary>
    /// Only the first call of a busy period does anything. It raises the busy and shuffling-started
    /// events, and the preview-start event once per preview cycle. Monitor is reentrant, so calls
    /// from inside other locked methods of this class do not block.
    /// </summary>
    protected override void RaiseControllerIsBusy()
    {
      bool lockTaken = false;

      try
      {
        Monitor.Enter(_autoLayoutLock, ref lockTaken);

        if (!_isBusy)
        {
          _isBusy = true;

          base.RaiseControllerIsBusy();

          this.RaiseShufflingStarted();

          if (!_raisedPreviewStarted)
          {
            _raisedPreviewStarted = true;

            // Uses the same one-element buffer form that HandlePreviewRequest passes when no
            // finished composite image is cached yet.
            int[] dummyBuffer = new int[1];

            RaisePreviewStartEvent(dummyBuffer);
          }
        }
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(_autoLayoutLock);
        }
      }

      return;
    }

    /// <summary>
    /// Ends the busy period only when no recompute or unshuffle is pending and the page has not
    /// changed. A request that arrives mid-render therefore keeps the controller busy.
    /// </summary>
    protected override void RaiseControllerReady()
    {
      bool lockTaken = false;

      try
      {
        Monitor.Enter(_autoLayoutLock, ref lockTaken);

        if (_isBusy && NoLongerNeedToBeBusy)
        {
          base.RaiseControllerReady();

          RaiseShufflingDone();

          _isBusy = false;
        }
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(_autoLayoutLock);
        }
      }
    }

    /// <summary>
    /// Clears _raisedPreviewStarted so the next preview cycle raises its start event again, then
    /// forwards to the base class outside the lock.
    /// </summary>
    protected override bool RaisePreviewReadyEvent(Image img)
    {
      bool lockTaken = false;

      try
      {
        Monitor.Enter(_autoLayoutLock, ref lockTaken);

        _raisedPreviewStarted = false;
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(_autoLayoutLock);
        }
      }

      return base.RaisePreviewReadyEvent(img);
    }

    /// <summary>
    /// True when the active page's layout holds at least one image. The layout is read without
    /// taking _autoLayoutLock.
    /// </summary>
    public override bool PageHasImage
    {
      get
      {
        Layout layout = _pageLayouts[ActivePageIndex];

        return layout.NumberOfImages > 0 ;
      }
    }

    /// <summary>
    /// Runs when the form is shown again, including on return from the edit and text dialogs. It
    /// clears per-visit flags, reconciles the layout with changes made in those dialogs, and then
    /// lets the base class continue.
    /// </summary>
    protected override void HandleEnteringForm()
    {
      _navigatingForVideoExtraction = false;

      _executingImageSelected = false;

      _raisedPreviewStarted = false;

      _unshufflePending = false;

      bool lockTaken = false;

      try
      {
        Monitor.Enter(_autoLayoutLock, ref lockTaken);

        if (_navigatingForEditImage)
        {
          _navigatingForEditImage = false;

          // Dropping the cached composite and the hole's cached image forces both to be rendered
          // again from the edited image.
          CompositionPreview preview = GetPreviewData(ActivePageIndex);

          preview.PreviewImageWithoutHighlight = null;

          preview.GetImageHole(ActiveImageHole).CachedImage = null;

          // No matter what the user may have done in the edit dialog, we need to be bound by
          // the same constraints as we are in "ImageSelected".

          double natW = 0;
          double natH = 0;

          Layout       l   = _pageLayouts[ActivePageIndex];
          LayoutElement le = l[ActiveImageHole];

          // Rereads the native size after the edit. If the aspect ratio changed by more than 0.01,
          // a new layout is forced and the undo history is cleared. For example, cropping 1500 x
          // 1000 to 1000 x 1000 changes 1.5 to 1.0. A resize that keeps the ratio only leaves
          // Width and Height as they were.
          le.GetImageSize(out natW, out natH);

          if (natW != le.Width || natH != le.Height)
          {
            double newAr = natW / natH;
            double oldAr = le.Width / le.Height;

            double err = 0.01;

            if (Math.Abs(newAr - oldAr) > err)
            {
              le.Width  = natW;
              le.Height = natH;

              _needToRecomputeLayout = true;
              _canUnshuffle          = false;
              ClearUnshuffleList();
            }
          }
        }

        // After the text dialog, rebuilds the text overlay from the text edit, or clears it if the
        // text was removed. The overlay is generated at the larger border dimension.
        if (_navigatingForText)
        {
          AutoCompositionPreview preview = this.GetPreviewData(_activePageIndex) as AutoCompositionPreview;
          if (preview != null)
          {
            _navigatingForText = false;

            IEditImage editableTarget = GetEditableForAddText(_activePageIndex);
            if (editableTarget.EditIsInChain(EditNames.TextName))
            {
              Rectangle borderRect = GetBorderRectangle(_activePageIndex);

              TextHelper th = editableTarget.GetEdit(EditNames.TextName) as TextHelper;
              preview.TextImage = th.GenerateImageOfText(Math.Max(borderRect.Width, borderRect.Height));
            }
            else
            {
              preview.TextImage = null;
            }
          }
        }
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(_autoLayoutLock);
        }
      }

      base.HandleEnteringForm();
    }

    /// <summary>
    /// Ignored while busy, so the active hole cannot change mid-layout. After the base class
    /// selects the hole, the bigger and smaller buttons are refreshed for it on auto pages.
    /// </summary>
    public override void ImageHoleSelected(double xloc,
                                           double yloc,
                                           double imageWidth,
                                           double imageHeight)
    {
      bool lockTaken = false;

      try
      {
        Monitor.Enter(_autoLayoutLock, ref lockTaken);

        if (_isBusy)
        {
          return;
        }

        base.ImageHoleSelected(xloc, yloc, imageWidth, imageHeight);

        if (!PageIsTemplated(ActivePageIndex))
        {
          UpdateMakeImageDotDotDotState(ActivePageIndex, ActiveImageHole);
        }
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(_autoLayoutLock);
        }
      }
    }

    /// <summary>
    /// Adds the chosen thumbnail to the active auto-layout page. _executingImageSelected drops
    /// calls that arrive while one is already running on the same instance. When the page is full,
    /// the active image is removed first, so the new image replaces it.
    /// </summary>
    public override void ImageSelected(int imageIndex)
    {
      if (_previewOnly)
      {
        return;
      }

      if (_executingImageSelected)
      {
        return;
      }

      _executingImageSelected = true;

      try
      {
        if (PageIsTemplated(ActivePageIndex))
        {
          base.ImageSelected(imageIndex);
          return;
        }

        bool lockTaken = false;

        try
        {
          Monitor.Enter(_autoLayoutLock, ref lockTaken);

          Velneto.PM.Views.Preview.ActiveUpsellHelper app = Velneto.PM.Views.Preview.ActiveUpsellHelper.Instance;           
          app.quantityChanged(imageIndex, 1);

          Layout layout = _pageLayouts[ActivePageIndex];

          // While busy, a full page rejects the selection; a page that still has space accepts it.
          if (_isBusy && layout.NumberOfImages >= layout.MaxNumberOfImages)
          {
            return;
          }

          // Busy is set before any removal, which is why the removal below is called with
          // okayIfBusy true.
          RaiseControllerIsBusy();

          _needToRecomputeLayout = true;
          _canUnshuffle          = false;

          ClearUnshuffleList();

          // A new product item is made from the batch thumbnail, and that thumbnail's quantity
          // counter goes up by one. Removal lowers the counter again through GetOriginalItem.
          IProductItem origItem = _currentItemBatch[imageIndex];
          IProductItem newItem  = CreateProductItem(origItem);

          AdjustThumbnailQuantity(origItem.Identifier, 1);

          if (layout.NumberOfImages >= layout.MaxNumberOfImages)
          {
            RemoveActiveImageFromAutoLayoutPage(true);
          }

          InsertImageIntoActiveImageHole(newItem);

          // LayoutElement reads the new image's size now, and Add rebalances all shares for the
          // larger count.
          LayoutElement newElement = new LayoutElement(newItem);
          layout.Add(newElement);

          InsertImageRequest insertImageRequest = new InsertImageRequest(ActivePageIndex, ActiveImageHole, origItem, newItem, this);

          // The new image is always last in the layout, so it becomes the active hole.
          _activeImageHoleIndexForPage[ActivePageIndex] = layout.NumberOfImages - 1;

          NeedPreviewImage();
        }
        finally
        {
          if (lockTaken)
          {
            Monitor.Exit(_autoLayoutLock);
          }
        }
      }
      finally
      {
        _executingImageSelected = false;
      }
    }

    // Only valid to call this method if you are on the main thread.
    public override void RemoveActiveImage()
    {
      if (_previewOnly)
      {
        return;
      }

      if (PageIsTemplated(ActivePageIndex))
      {
        base.RemoveActiveImage();
        return;
      }

      RemoveActiveImageFromAutoLayoutPage(false);
    }

    /// <summary>
    /// Removes the active image: it lowers the source thumbnail's quantity, removes the image from
    /// its hole, creates a RemoveImageRequest for the render thread, and drops the element's share
    /// from the layout. okayIfBusy lets ImageSelected replace an image during its own busy period.
    /// </summary>
    protected virtual void RemoveActiveImageFromAutoLayoutPage(bool okayIfBusy)
    {
      bool lockTaken = false;

      try
      {
        Monitor.Enter(_autoLayoutLock, ref lockTaken);

        if (!okayIfBusy && _isBusy)
        {
          return;
        }

        IProductItem oldItem = GetImageHoleInput(ActivePageIndex, ActiveImageHole);

        if (oldItem == null)
        {
          return;
        }

        RaiseControllerIsBusy();

        _needToRecomputeLayout = true;
        _canUnshuffle          = false;

        ClearUnshuffleList();

        IProductItem origItem = GetOriginalItem(oldItem);

        if (origItem != null)
        {
          AdjustThumbnailQuantity(origItem.Identifier, -1);
        }

        RemoveImageFromActiveImageHole();

        new RemoveImageRequest(ActivePageIndex, ActiveImageHole, this);

        Layout layout = _pageLayouts[ActivePageIndex];
        // Layout.RemoveAt hands the removed share to the remaining images.
        layout.RemoveAt(ActiveImageHole);

        // Keeps the active hole index in range. For example, removing the last of three images
        // moves the active hole from 2 to 1.
        if (layout.NumberOfImages == 0)
        {
          _activeImageHoleIndexForPage[ActivePageIndex] = 0;
        }
        else if (ActiveImageHole >= layout.NumberOfImages)
        {
          _activeImageHoleIndexForPage[ActivePageIndex] = layout.NumberOfImages - 1;
        }

        NeedPreviewImage();
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(_autoLayoutLock);
        }
      }
    }

    /// <summary>
    /// Auto pages get an AutoCompositionPreview, so the render-thread code can cast the preview
    /// data back to that type.
    /// </summary>
    protected override CompositionPreview CreateCompositionPreview(int pageIndex)
    {
      if (PageIsTemplated(pageIndex))
      {
        return base.CreateCompositionPreview(pageIndex);
      }

      bool lockTaken = false;
      CompositionPreview ret;

      try
      {
        Monitor.Enter(_autoLayoutLock, ref lockTaken);

        ret = new AutoCompositionPreview(pageIndex, this);
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(_autoLayoutLock);
        }
      }

      return ret;
    }

    /// <summary>
    /// With exactly one page that is templated, the real hole rectangle is returned; otherwise the
    /// whole preview area is returned.
    /// </summary>
    public override Rectangle GetHoleRectangle(int holeIndex)
    {
      if (NumberOfPages == 1 && PageIsTemplated(0))
      {
        return GetImageHoleRect(0, holeIndex);
      }

      return new Rectangle(0, 0, _previewImageWidth, _previewImageHeight);
    }

    /// <summary>
    /// Auto pages skip the base completion and only raise the editing-done event.
    /// </summary>
    public override void EditingDone()
    {
      if (PageIsTemplated(ActivePageIndex))
      {
        base.EditingDone();
        return;
      }

      RaiseEditingDoneEvent();
    }

    /// <summary>
    /// Auto pages use the second edit panel. Removing an image from them closes the gap instead of
    /// leaving an empty hole.
    /// </summary>
    public override bool UseFormBorderCompositionEditPanel2
    {
      get { return  !PageIsTemplated(ActivePageIndex); }
    }

    public override bool RemoveLeavesEmptyHole
    {
      get { return PageIsTemplated(ActivePageIndex); }
    }

    public override bool ProvideChangeInputButton
    {
      get { return true; }
    }

    public override bool ProvideAddTextButton
    {
      get { return false; }
    }

    /// <summary>
    /// On an auto page, an insert replaces the active image only when the layout is at capacity.
    /// </summary>
    public override bool InsertingAnImageWouldReplaceAnExistingImage
    {
      get
      {
        if (PageIsTemplated(ActivePageIndex))
        {
          return base.InsertingAnImageWouldReplaceAnExistingImage;
        }

        bool lockTaken = false;
        bool ret;

        try
        {
          Monitor.Enter(_autoLayoutLock, ref lockTaken);

          Layout layout = _pageLayouts[ActivePageIndex];

          ret = layout.NumberOfImages >= layout.MaxNumberOfImages;
        }
        finally
        {
          if (lockTaken)
          {
            Monitor.Exit(_autoLayoutLock);
          }
        }

        return ret;
      }
    }

    /// <summary>
    /// Auto pages never need the caller to remove an image first, because ImageSelected replaces
    /// the active image itself when the page is full.
    /// </summary>
    public override bool NeedToCallRemoveActiveImageBeforeCallingImageSelected
    {
      get { return PageIsTemplated(ActivePageIndex) && base.NeedToCallRemoveActiveImageBeforeCallingImageSelected; }
    }

    /// <summary>
    /// Sets every edit-panel button for the active page. The edit button is shown if any image_edit
    /// user-mode setting other than the add-border one is enabled. The other buttons depend on the
    /// layout's image count, the active image's share and the undo stack.
    /// </summary>
    public void EditingStarted2()
    {
      bool lockTaken = false;

      try
      {
        Monitor.Enter(_autoLayoutLock, ref lockTaken);

        if (_isBusy)
        {
          RaiseShufflingStarted();
        }

        bool enableEditButton = false;

        UserModeSettings.UserModeSetting[] userModeEditSettings = UserModeSettings.Setup.GetUserModeSettings("image_edit");

        foreach (UserModeSettings.UserModeSetting setting in userModeEditSettings)
        {
          if (setting.Name == "UM_EDIT_ADD_BORDER_ENABLED")
          {
            continue;
          }

          if (UserModeSettings.IsEnabled(setting.Name))
          {
            enableEditButton = true;
            break;
          }
        }

        if (enableEditButton)
        {
          RaiseShowEditImage();
        }
        else
        {
          RaiseHideEditImage();
        }

        Layout layout = _pageLayouts[ActivePageIndex];

        // A null layout marks a templated page, where every auto-layout button is disabled.
        if (layout == null)
        {
          RaiseDisableShuffle();
          RaiseDisableUnshuffle();
          RaiseDisableAddText();
          RaiseDisableRemoveImage();
          RaiseDisableMakeImageBigger();
          RaiseDisableMakeImageSmaller();
          RaiseDisableRotateImage();
          RaiseDisableEditImage();

          return;
        }

        // Shuffling and resizing need at least two images to trade space between.
        if (layout.NumberOfImages > 1)
        {
          RaiseEnableShuffle();

          if (layout.CanMakeImageBigger(ActiveImageHole))
          {
            RaiseEnableMakeImageBigger();
          }
          else
          {
            RaiseDisableMakeImageBigger();
          }

          if (layout.CanMakeImageSmaller(ActiveImageHole))
          {
            RaiseEnableMakeImageSmaller();
          }
          else
          {
            RaiseDisableMakeImageSmaller();
          }
        }
        else
        {
          RaiseDisableShuffle();
          RaiseDisableMakeImageBigger();
          RaiseDisableMakeImageSmaller();
        }

        // Unshuffle is offered only while undo layouts are stored.
        if (_unshuffleList.Count > 0)
        {
          RaiseEnableUnshuffle();
        }
        else
        {
          RaiseDisableUnshuffle();
        }

        RaiseEnableAddText();

        if (layout.NumberOfImages > 0)
        {
          RaiseEnableRemoveImage();
          RaiseEnableRotateImage();
          RaiseEnableEditImage();
        }
        else
        {
          RaiseDisableRemoveImage();
          RaiseDisableRotateImage();
          RaiseDisableEditImage();
        }
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(_autoLayoutLock);
        }
      }

      return;
    }

    /// <summary>
    /// Second-panel alias for EditingDone.
    /// </summary>
    public void EditingDone2()
    {
      EditingDone();
      return;
    }

    // This method is called on the main thread.
    public override void Shuffle()
    {
      if (_previewOnly)
      {
        return;
      }

      if (PageIsTemplated(ActivePageIndex))
      {
        return;
      }

      bool lockTaken = false;

      try
      {
        Monitor.Enter(_autoLayoutLock, ref lockTaken);

        if (_isBusy)
        {
          return;
        }

        Layout layout = _pageLayouts[ActivePageIndex];

        if (layout.NumberOfImages < 2)
        {
          RaiseDisableShuffle();
          return;
        }

        // Shuffling changes only positions. Setting _needToRecomputeLayout makes the next
        // HandlePreviewRequest compute an arrangement that must differ from the current one.
        // _canUnshuffle is left as it is, so the old arrangement is saved for Unshuffle.
        RaiseControllerIsBusy();

        _needToRecomputeLayout = true;

        NeedPreviewImage();
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(_autoLayoutLock);
        }
      }
    }

    // This method is called on the main thread.
    public override void Unshuffle()
    {
      if (_previewOnly)
      {
        return;
      }

      if (PageIsTemplated(ActivePageIndex))
      {
        return;
      }

      bool lockTaken = false;

      try
      {
        Monitor.Enter(_autoLayoutLock, ref lockTaken);

        if (_isBusy)
        {
          return;
        }

        // Marking the unshuffle as pending before queueing keeps the controller busy and makes
        // in-flight preview work stale until HandleUnshuffle clears the flag.
        _unshufflePending = true;

        RaiseControllerIsBusy();

        new UnshuffleRequest(ActivePageIndex, this);

        NeedPreviewImage();
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(_autoLayoutLock);
        }
      }
    }

    // This method is called on Velneto.PM.Views.Framework.Notify.FrameworkViewEventReceiver.OnFrameworkEventReceived's thread.
    protected void HandleUnshuffle(FormBorderCompositionController2.AsyncRequest asyncRequest)
    {
      // Pops the last saved layout and applies it to the page. If a recompute is pending, the
      // history is discarded instead. The outer finally block clears _unshufflePending on every
      // path, including early returns and errors.
      try
      {
        bool lockTaken = false;
        Layout layout;

        try
        {
          Monitor.Enter(_autoLayoutLock, ref lockTaken);

          UnshuffleRequest unshuffleRequest = (UnshuffleRequest) asyncRequest;

          if (unshuffleRequest.PageIndex != CompositionPreview.ActivePageIndex)
          {
            return;
          }

          if (_needToRecomputeLayout)
          {
            ClearUnshuffleList();
            return;
          }

          if (_unshuffleList.Count < 1)
          {
            RaiseDisableUnshuffle();
            return;
          }

          // The list is a stack, so the most recent arrangement is restored first.
          layout = (Layout) _unshuffleList[_unshuffleList.Count - 1] ;
          _unshuffleList.RemoveAt(_unshuffleList.Count - 1);

          UpdateLayout(unshuffleRequest.PageIndex, layout);

          if (_unshuffleList.Count < 1)
          {
            RaiseDisableUnshuffle();
          }

          CompositionPreview cp = GetPreviewData(unshuffleRequest.PageIndex);

          UpdateMakeImageDotDotDotState(unshuffleRequest.PageIndex, cp.ActiveImageHoleIndex);
        }
        finally
        {
          if (lockTaken)
          {
            Monitor.Exit(_autoLayoutLock);
          }
        }
      }
      catch (Exception e)
      {
        Log.LogErr("Exception caught in AutoCompositionController.HandleUnshuffle: {0}", e.ToString()) ;
      }
      finally
      {
        _unshufflePending = false;
      }

      return;
    }

    // Only valid to call this method if you are on the main thread.
    //   -- Content app can call.
    public override void ExtractVideoNavigation()
    {
      // Only records the flag; HandleEnteringForm clears it when the form is shown again.
      _navigatingForVideoExtraction = true;

      return;
    }

    /// <summary>
    /// Writes the current layout to a CTS file and attaches it to the product, queues a flush of
    /// the unhighlighted preview, and stops the background thread. It then navigates to the
    /// add-text or modify-text view, depending on whether a text edit already exists. Templated
    /// pages must be handled by an override.
    /// </summary>
    public override void AddText()
    {
      if (PageIsTemplated(_activePageIndex))
      {
        throw new Exception("AutoCompositionController.AddText must be overridden to handle pages that are templated.");
      }

      if (_previewOnly)
      {
        return;
      }

      bool lockTaken = false;

      try
      {
        Monitor.Enter(_autoLayoutLock, ref lockTaken);

        if (_isBusy)
        {
          return;
        }

        Layout layout = _pageLayouts[_activePageIndex];

        if (layout != null)
        {
          string ctsFile = WriteCTSFile(_activePageIndex);

          SetCTSFileOnProduct(ctsFile, _activePageIndex, true);
        }

        new FlushPreviewWithoutHighlightRequest(_activePageIndex, this);

        ShutdownBgThread(); // This is important so that we flush the first thumbnail or video.

        IEditImage imageToEdit = GetEditableForAddText(this._activePageIndex);

        // Passes the editable to the next view through the shared State under the "image-to-edit"
        // key.
        base.State["image-to-edit"] = imageToEdit;

        // Tells HandleEnteringForm to rebuild the text overlay when the form is shown again.
        _navigatingForText = true;

        RaiseNavigatingToEditEvent();

        bool hasExistingText = imageToEdit.EditIsInChain(EditNames.TextName);

        Navigate((hasExistingText) ? "modifyText" : "addText");
      }
      catch (Exception exc)
      {
        Log.LogErr("Exception caught in AutoCompositionController.AddText: {0}",
                   exc.ToString());
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(_autoLayoutLock);
        }
      }

      return;
    }

    // Only valid to call this method if you are on the main thread.
    public override void RemoveImage()
    {
      if (_previewOnly)
      {
        return;
      }

      bool lockTaken = false;

      try
      {
        Monitor.Enter(_autoLayoutLock, ref lockTaken);

        // RemoveActiveImage takes _autoLayoutLock again. Monitor is reentrant, so this nested
        // entry does not block.
        RemoveActiveImage();

        if (!PageIsTemplated(ActivePageIndex))
        {
          Layout layout = _pageLayouts[ActivePageIndex];
          if (layout.NumberOfImages < 2)
          {
            RaiseDisableShuffle();
          }

          // Refreshes the bigger and smaller buttons for the hole that is active after the
          // removal.
          UpdateMakeImageDotDotDotState(ActivePageIndex, ActiveImageHole);

          if (layout.NumberOfImages < 1)
          {
            RaiseDisableRemoveImage();
            RaiseDisableRotateImage();
            RaiseDisableEditImage();
          }
        }
      }
      catch (Exception exc)
      {
        Log.LogErr("Exception caught in AutoCompositionController.RemoveImage: {0}",
                   exc.ToString());
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(_autoLayoutLock);
        }
      }

      return;
    }

    // This method is called on the main thread.
    public override void MakeImageBigger()
    {
      if (_previewOnly)
      {
        return;
      }

      try
      {
        if (PageIsTemplated(ActivePageIndex))
        {
          return;
        }

        bool lockTaken = false;

        try
        {
          Monitor.Enter(_autoLayoutLock, ref lockTaken);

          if (_isBusy)
          {
            return;
          }

          int imageIndex = ActiveImageHole;

          Layout layout = _pageLayouts[ActivePageIndex];

          if (!layout.CanMakeImageBigger(imageIndex))
          {
            RaiseDisableMakeImageBigger();
            return;
          }

          // Sizes change but the image count does not, so _canUnshuffle is left alone and the
          // previous arrangement can still be restored.
          RaiseControllerIsBusy();

          layout.MakeImageBigger(imageIndex);

          _needToRecomputeLayout = true;

          NeedPreviewImage();

          // The button states are refreshed right away from the new shares, without waiting for
          // the new layout to be computed.
          if (!layout.CanMakeImageBigger(imageIndex))
          {
            RaiseDisableMakeImageBigger();
          }

          if (layout.CanMakeImageSmaller(imageIndex))
          {
            RaiseEnableMakeImageSmaller();
          }
        }
        finally
        {
          if (lockTaken)
          {
            Monitor.Exit(_autoLayoutLock);
          }
        }
      }
      catch (Exception exc)
      {
        Log.LogErr("Exception caught in AutoCompositionController.MakeImageBigger: {0}",
                   exc.ToString());
      }

      return;
    }

    // This method is called on the main thread.
    public override void MakeImageSmaller()
    {
      if (_previewOnly)
      {
        return;
      }

      try
      {
        if (PageIsTemplated(ActivePageIndex))
        {
          return;
        }

        bool lockTaken = false;

        try
        {
          Monitor.Enter(_autoLayoutLock, ref lockTaken);

          if (_isBusy)
          {
            return;
          }

          int imageIndex = ActiveImageHole;

          Layout layout = _pageLayouts[ActivePageIndex];

          if (!layout.CanMakeImageSmaller(imageIndex))
          {
            RaiseDisableMakeImageSmaller();
            return;
          }

          RaiseControllerIsBusy();

          // Same flow as MakeImageBigger, with the roles of the two buttons swapped.
          layout.MakeImageSmaller(imageIndex);

          _needToRecomputeLayout = true;

          NeedPreviewImage();

          if (!layout.CanMakeImageSmaller(imageIndex))
          {
            RaiseDisableMakeImageSmaller();
          }

          if (layout.CanMakeImageBigger(imageIndex))
          {
            RaiseEnableMakeImageBigger();
          }
        }
        finally
        {
          if (lockTaken)
          {
            Monitor.Exit(_autoLayoutLock);
          }
        }
      }
      catch (Exception exc)
      {
        Log.LogErr("Exception caught in AutoCompositionController.MakeImageSmaller: {0}",
                   exc.ToString());
      }

      return;
    }

    // Only valid to call this method if you are on the main thread.
    //   -- Content app can call.
    public override void RotateImage()
    {
      if (_previewOnly)
      {
        return;
      }

      bool lockTaken = false;

      if (PageIsTemplated(ActivePageIndex))
      {
        base.RotateActiveImage();
        return;
      }

      try
      {
        Monitor.Enter(_autoLayoutLock, ref lockTaken);

        if (_isBusy)
        {
          return;
        }

        RaiseControllerIsBusy();

        // The rotation itself runs later in HandleRotate. The controller stays busy until the
        // resulting preview work finishes.
        new RotateRequest(ActiveProductIndex, ActiveImageHole, false, (TemplateCompositionController) this);

        NeedPreviewImage();
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(_autoLayoutLock);
        }
      }

      return;
    }

    /// <summary>
    /// Rotating can swap width and height, so this method marks the layout for recompute, drops the
    /// undo history and discards the hole's cached image. After the base class rotates the image,
    /// the element's native size is read again.
    /// </summary>
    public override void HandleRotate(FormBorderCompositionController2.AsyncRequest asyncReq)
    {
      try
      {
        RotateRequest rotateRequest = (RotateRequest) asyncReq;

        if (PageIsTemplated(rotateRequest.CurrPage))
        {
          base.HandleRotate(asyncReq) ;
          return;
        }

        bool lockTaken = false;

        try
        {
          Monitor.Enter(_autoLayoutLock, ref lockTaken);

          _needToRecomputeLayout = true;
          _canUnshuffle = false;
          ClearUnshuffleList();

          CompositionPreview cp = GetPreviewData(rotateRequest.CurrPage);

          ImageHole hole = cp.GetImageHole(rotateRequest.CurrHole);
          hole.CachedImage = null;

          base.HandleRotate(asyncReq);

          Layout layout = _pageLayouts[rotateRequest.CurrPage];

          LayoutElement le = layout[rotateRequest.CurrHole];

          le.GetImageSize(out le.Width, out le.Height);
        }
        finally
        {
          if (lockTaken)
          {
            Monitor.Exit(_autoLayoutLock);
          }
        }
      }
      catch (Exception e)
      {
        Log.LogErr("Exception in AutoCompositionController.HandleRotate: {0}", e.ToString());
      }

      return;
    }

    // Only valid to call this method if you are on the main thread.
    // -- EditButton.MouseClick calls this method.
    public override void EditImage()
    {
      if (_previewOnly)
      {
        return;
      }

      bool lockTaken = false;

      try
      {
        Monitor.Enter(_autoLayoutLock, ref lockTaken);

        if (_isBusy)
        {
          return;
        }

        // Tells HandleEnteringForm to check the image's aspect ratio when the edit dialog returns.
        if (!PageIsTemplated(ActivePageIndex))
        {
          _navigatingForEditImage = true;
        }

        EditButtonClicked();
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(_autoLayoutLock);
        }
      }

      return;
    }

    /// <summary>
    /// Each event accessor updates its backing delegate without a lock. It combines or removes the
    /// handler and publishes the result with Interlocked.CompareExchange, retrying if another
    /// thread changed the field in between, so concurrent subscriptions are not lost. EnableShuffle
    /// is raised from EditingStarted2 when the page has more than one image.
    /// </summary>
    public event EventHandler EnableShuffle
    {
      add
      {
        EventHandler prevHandler;
        EventHandler curHandler = EnableShuffleEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Combine(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref EnableShuffleEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
      remove
      {
        EventHandler prevHandler;
        EventHandler curHandler = EnableShuffleEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Remove(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref EnableShuffleEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
    }

    /// <summary>
    /// Raised by Shuffle and RemoveImage when fewer than two images remain, and by EditingStarted2.
    /// </summary>
    public event EventHandler DisableShuffle
    {
      add
      {
        EventHandler prevHandler;
        EventHandler curHandler = DisableShuffleEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Combine(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref DisableShuffleEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
      remove
      {
        EventHandler prevHandler;
        EventHandler curHandler = DisableShuffleEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Remove(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref DisableShuffleEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
    }

    /// <summary>
    /// Raised from HandlePreviewRequest when the first undo layout is stored, and from
    /// EditingStarted2 while any undo layouts remain.
    /// </summary>
    public event EventHandler EnableUnshuffle
    {
      add
      {
        EventHandler prevHandler;
        EventHandler curHandler = EnableUnshuffleEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Combine(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref EnableUnshuffleEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
      remove
      {
        EventHandler prevHandler;
        EventHandler curHandler = EnableUnshuffleEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Remove(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref EnableUnshuffleEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
    }

    /// <summary>
    /// Raised by ClearUnshuffleList, by HandleUnshuffle when the stack is empty, and by
    /// EditingStarted2 when there is nothing to undo.
    /// </summary>
    public event EventHandler DisableUnshuffle
    {
      add
      {
        EventHandler prevHandler;
        EventHandler curHandler = DisableUnshuffleEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Combine(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref DisableUnshuffleEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
      remove
      {
        EventHandler prevHandler;
        EventHandler curHandler = DisableUnshuffleEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Remove(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref DisableUnshuffleEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
    }

    /// <summary>
    /// Raised from EditingStarted2 on any page that has a layout.
    /// </summary>
    public event EventHandler EnableAddText
    {
      add
      {
        EventHandler prevHandler;
        EventHandler curHandler = EnableAddTextEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Combine(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref EnableAddTextEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
      remove
      {
        EventHandler prevHandler;
        EventHandler curHandler = EnableAddTextEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Remove(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref EnableAddTextEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
    }

    /// <summary>
    /// Raised only from EditingStarted2, for templated pages.
    /// </summary>
    public event EventHandler DisableAddText
    {
      add
      {
        EventHandler prevHandler;
        EventHandler curHandler = DisableAddTextEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Combine(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref DisableAddTextEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
      remove
      {
        EventHandler prevHandler;
        EventHandler curHandler = DisableAddTextEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Remove(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref DisableAddTextEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
    }

    /// <summary>
    /// Raised from EditingStarted2 when the page holds at least one image.
    /// </summary>
    public event EventHandler EnableRemoveImage
    {
      add
      {
        EventHandler prevHandler;
        EventHandler curHandler = EnableRemoveImageEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Combine(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref EnableRemoveImageEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
      remove
      {
        EventHandler prevHandler;
        EventHandler curHandler = EnableRemoveImageEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Remove(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref EnableRemoveImageEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
    }

    /// <summary>
    /// Raised when the page becomes empty, from RemoveImage and EditingStarted2.
    /// </summary>
    public event EventHandler DisableRemoveImage
    {
      add
      {
        EventHandler prevHandler;
        EventHandler curHandler = DisableRemoveImageEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Combine(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref DisableRemoveImageEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
      remove
      {
        EventHandler prevHandler;
        EventHandler curHandler = DisableRemoveImageEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Remove(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref DisableRemoveImageEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
    }

    /// <summary>
    /// Raised from UpdateMakeImageDotDotDotState, EditingStarted2 and MakeImageSmaller when
    /// Layout.CanMakeImageBigger allows it.
    /// </summary>
    public event EventHandler EnableMakeImageBigger
    {
      add
      {
        EventHandler prevHandler;
        EventHandler curHandler = EnableMakeImageBiggerEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Combine(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref EnableMakeImageBiggerEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
      remove
      {
        EventHandler prevHandler;
        EventHandler curHandler = EnableMakeImageBiggerEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Remove(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref EnableMakeImageBiggerEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
    }

    /// <summary>
    /// Raised whenever CanMakeImageBigger refuses, including right after a MakeImageBigger call
    /// that reached the limit.
    /// </summary>
    public event EventHandler DisableMakeImageBigger
    {
      add
      {
        EventHandler prevHandler;
        EventHandler curHandler = DisableMakeImageBiggerEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Combine(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref DisableMakeImageBiggerEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
      remove
      {
        EventHandler prevHandler;
        EventHandler curHandler = DisableMakeImageBiggerEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Remove(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref DisableMakeImageBiggerEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
    }

    /// <summary>
    /// Raised from UpdateMakeImageDotDotDotState, EditingStarted2 and MakeImageBigger when
    /// Layout.CanMakeImageSmaller allows it.
    /// </summary>
    public event EventHandler EnableMakeImageSmaller
    {
      add
      {
        EventHandler prevHandler;
        EventHandler curHandler = EnableMakeImageSmallerEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Combine(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref EnableMakeImageSmallerEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
      remove
      {
        EventHandler prevHandler;
        EventHandler curHandler = EnableMakeImageSmallerEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Remove(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref EnableMakeImageSmallerEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
    }

    /// <summary>
    /// Raised whenever CanMakeImageSmaller refuses, including right after a MakeImageSmaller call
    /// that took the share to 0.
    /// </summary>
    public event EventHandler DisableMakeImageSmaller
    {
      add
      {
        EventHandler prevHandler;
        EventHandler curHandler = DisableMakeImageSmallerEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Combine(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref DisableMakeImageSmallerEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
      remove
      {
        EventHandler prevHandler;
        EventHandler curHandler = DisableMakeImageSmallerEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Remove(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref DisableMakeImageSmallerEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
    }

    /// <summary>
    /// Raised together with the remove and edit events whenever the page has an image.
    /// </summary>
    public event EventHandler EnableRotateImage
    {
      add
      {
        EventHandler prevHandler;
        EventHandler curHandler = EnableRotateImageEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Combine(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref EnableRotateImageEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
      remove
      {
        EventHandler prevHandler;
        EventHandler curHandler = EnableRotateImageEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Remove(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref EnableRotateImageEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
    }

    public event EventHandler DisableRotateImage
    {
      add
      {
        EventHandler prevHandler;
        EventHandler curHandler = DisableRotateImageEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Combine(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref DisableRotateImageEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
      remove
      {
        EventHandler prevHandler;
        EventHandler curHandler = DisableRotateImageEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Remove(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref DisableRotateImageEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
    }

    /// <summary>
    /// Enables or disables the edit button. ShowEditImage and HideEditImage control whether it
    /// appears at all.
    /// </summary>
    public event EventHandler EnableEditImage
    {
      add
      {
        EventHandler prevHandler;
        EventHandler curHandler = EnableEditImageEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Combine(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref EnableEditImageEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
      remove
      {
        EventHandler prevHandler;
        EventHandler curHandler = EnableEditImageEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Remove(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref EnableEditImageEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
    }

    public event EventHandler DisableEditImage
    {
      add
      {
        EventHandler prevHandler;
        EventHandler curHandler = DisableEditImageEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Combine(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref DisableEditImageEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
      remove
      {
        EventHandler prevHandler;
        EventHandler curHandler = DisableEditImageEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Remove(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref DisableEditImageEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
    }

    /// <summary>
    /// Raised from EditingStarted2 according to the image_edit user-mode settings.
    /// </summary>
    public event EventHandler ShowEditImage
    {
      add
      {
        EventHandler prevHandler;
        EventHandler curHandler = ShowEditImageEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Combine(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref ShowEditImageEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
      remove
      {
        EventHandler prevHandler;
        EventHandler curHandler = ShowEditImageEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Remove(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref ShowEditImageEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
    }

    public event EventHandler HideEditImage
    {
      add
      {
        EventHandler prevHandler;
        EventHandler curHandler = HideEditImageEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Combine(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref HideEditImageEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
      remove
      {
        EventHandler prevHandler;
        EventHandler curHandler = HideEditImageEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Remove(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref HideEditImageEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
    }

    /// <summary>
    /// Raised when a busy period begins, from RaiseControllerIsBusy or HandlePreviewRequest.
    /// EditingStarted2 raises it again if the panel opens mid-layout.
    /// </summary>
    public event EventHandler ShufflingStarted
    {
      add
      {
        EventHandler prevHandler;
        EventHandler curHandler = ShufflingStartedEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Combine(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref ShufflingStartedEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
      remove
      {
        EventHandler prevHandler;
        EventHandler curHandler = ShufflingStartedEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Remove(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref ShufflingStartedEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
    }

    /// <summary>
    /// Raised from RaiseControllerReady when the busy period ends.
    /// </summary>
    public event EventHandler ShufflingDone
    {
      add
      {
        EventHandler prevHandler;
        EventHandler curHandler = ShufflingDoneEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Combine(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref ShufflingDoneEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
      remove
      {
        EventHandler prevHandler;
        EventHandler curHandler = ShufflingDoneEventRaiser;

        do
        {
          prevHandler = curHandler;
          EventHandler newHandler = (EventHandler) Delegate.Remove(prevHandler, value);
          curHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref ShufflingDoneEventRaiser, newHandler, prevHandler);
        }
        while (curHandler != prevHandler);
      }
    }

    /// <summary>
    /// Render-thread entry point that brings the active auto page's preview up to date in up to
    /// three passes. If a recompute is pending, it computes a new layout on a clone, applies it and
    /// asks for another pass. Otherwise, if a finished composite is cached, it raises it. Otherwise
    /// it renders the background, the user images and the composite, then calls itself to take the
    /// cached path. ShouldDumpPreviewImage is checked after each slow step, so stale work is
    /// dropped.
    /// </summary>
    protected override void HandlePreviewRequest(bool bSentPreviewStarted)
    {
      if (PageIsTemplated(CompositionPreview.ActivePageIndex))
      {
        base.HandlePreviewRequest(bSentPreviewStarted);
        return;
      }

      AutoCompositionPreview preview = null;
      Image[] userImages = null;
      bool[] imageAreCached = null;

      try
      {
        preview = (AutoCompositionPreview) GetPreviewData(CompositionPreview.ActivePageIndex);

        Layout intermediateLayout = null;
        string borderProductIdentifier = null; ;

        bool lockTaken = false;

        try
        {
          Monitor.Enter(_autoLayoutLock, ref lockTaken);

          if (_needToRecomputeLayout)
          {
            // The flag is cleared under the lock before the slow computation starts. If the main
            // thread sets it again in the meantime, the result below is not applied and another
            // pass follows.
            _needToRecomputeLayout = false;

            if (!_isBusy)
            {
              _isBusy = true;

              base.RaiseControllerIsBusy();

              RaiseShufflingStarted();
            }

            // The clone lets ComputeNewLayout run without holding the lock.
            intermediateLayout      = _pageLayouts[CompositionPreview.ActivePageIndex].Clone();
            borderProductIdentifier = GetBorderProductIdentifier(CompositionPreview.ActivePageIndex);

            preview.PreviewImageWithoutHighlight = null;
          }
        }
        finally
        {
          if (lockTaken)
          {
            Monitor.Exit(_autoLayoutLock);
          }
        }

        if (intermediateLayout != null)
        {
          // _startingLayout keeps the first layout of a series of recomputes until a composite
          // image is built.
          if (_startingLayout == null)
          {
            _startingLayout = intermediateLayout.Clone();
          }

          if (!_raisedPreviewStarted)
          {
            _raisedPreviewStarted = true;

            int[] dummyBuffer = new int[1];

            RaisePreviewStartEvent(dummyBuffer);
          }

          // The undo entry is the arrangement before this recompute. None is kept after an add,
          // remove, rotate or aspect change, since those set _canUnshuffle to false.
          Layout undoInfo = _canUnshuffle
                            ? intermediateLayout.Clone()
                            : null;

          ComputeNewLayout(borderProductIdentifier, intermediateLayout);

          lockTaken = false;

          try
          {
            Monitor.Enter(_autoLayoutLock, ref lockTaken);

            // The result is applied only if no newer recompute request arrived during the
            // computation.
            if (!_needToRecomputeLayout)
            {
              UpdateLayout(CompositionPreview.ActivePageIndex, intermediateLayout);

              // A single image has only one possible position, so nothing is stored for undo.
              if (_canUnshuffle && intermediateLayout.NumberOfImages > 1)
              {
                _unshuffleList.Add(undoInfo);

                if (_unshuffleList.Count == 1)
                {
                  RaiseEnableUnshuffle();
                }
              }

              // Turns undo recording back on for later shuffles after an add, remove or rotate had
              // turned it off.
              _canUnshuffle = true;
            }
          }
          finally
          {
            if (lockTaken)
            {
              Monitor.Exit(_autoLayoutLock);
            }
          }

          // Asks for a further pass that renders the composite for the new positions.
          NeedPreviewImage();

          return;
        }

        // The start event carries null when a cached composite exists, and a one-element buffer
        // when rendering is still needed.
        if (!_raisedPreviewStarted)
        {
          _raisedPreviewStarted = true;

          if (preview.PreviewImageWithoutHighlight != null) 
          {
            RaisePreviewStartEvent(null);
          }
          else
          {
            int[] dummyBuffer = new int[1];

            RaisePreviewStartEvent(dummyBuffer);
          }
        }

        if (preview.PreviewImageWithoutHighlight != null)
        {
          // A stale result is disposed here instead of being raised.
          Image origImageToReturn = HandleSimplePreviewRequest(preview, true);

          lockTaken = false;

          try
          {
            Monitor.Enter(_autoLayoutLock, ref lockTaken);

            if (ShouldDumpPreviewImage)
            {
              if (origImageToReturn != null)
              {
                origImageToReturn.Dispose();
              }

              return;
            }
          }
          finally
          {
            if (lockTaken)
            {
              Monitor.Exit(_autoLayoutLock);
            }
          }

          RaisePreviewReadyEvent(origImageToReturn);

          return;
        }

        Layout startingLayout = null;

        lockTaken = false;

        try
        {
          Monitor.Enter(_autoLayoutLock, ref lockTaken);

          if (_startingLayout != null)
          {
            startingLayout = _pageLayouts[CompositionPreview.ActivePageIndex].Clone();
          }
        }
        finally
        {
          if (lockTaken)
          {
            Monitor.Exit(_autoLayoutLock);
          }
        }

        if (ShouldDumpPreviewImage)
        {
          return;
        }

        // The background is rendered once per preview object and then kept. If it cannot be
        // rendered, the preview is reported as unavailable with null.
        if (preview.BackgroundImage == null)
        {
          preview.BackgroundImage = GetAutoLayoutBackgroundImage();

          if (ShouldDumpPreviewImage)
          {
            return;
          }

          if (preview.BackgroundImage == null)
          {
            RaisePreviewReadyEvent(null);
            return;
          }
        }

        userImages       = new Image[preview.NumberOfImageHoles];
        imageAreCached   = new bool[userImages.Length];

        // Cached hole images are reused. A failed render falls back to a red-cross placeholder
        // that is not cached, so the finally block disposes it and the next preview tries the
        // render again.
        for (int i = 0; i < preview.NumberOfImageHoles; i++)
        {
          ImageHole hole = preview.GetImageHole(i);

          if (hole.CachedImage != null)
          {
            userImages[i]     = hole.CachedImage;
            imageAreCached[i] = true;
            continue;
          }

          hole.CachedImage  = GetAutoLayoutUserImage(hole);

          if (ShouldDumpPreviewImage)
          {
            return;
          }

          if (hole.CachedImage != null)
          {
            userImages[i]     = hole.CachedImage;
            imageAreCached[i] = true;
          }
          else
          {
            userImages[i]     = GetRedXImage(hole);
            imageAreCached[i] = false;

            if (userImages[i] == null)
            {
              RaisePreviewReadyEvent(null);
              return;
            }
          }
        }

        if (ShouldDumpPreviewImage)
        {
          return;
        }

        // The composite being built reflects the current layout, so the start of the recompute
        // series is reset.
        _startingLayout = null;

        // Passing null as the layout draws each hole at the OnScreenRectangle that UpdateLayout
        // set.
        preview.PreviewImageWithoutHighlight = CreateAutoLayoutPreviewImageWithoutHighlight(preview,
                                                                                            null,
                                                                                            userImages);
        if (ShouldDumpPreviewImage)
        {
          return;
        }

        if (preview.PreviewImageWithoutHighlight == null)
        {
          RaisePreviewReadyEvent(null);
          return;
        }

        // The second pass takes the cached-composite branch and raises the preview.
        HandlePreviewRequest(true);
      }
      catch (Exception exc)
      {
        Log.LogErr("Exception caught in AutoCompositionController.HandlePreviewRequest: {0}", exc.ToString()) ;
        RaisePreviewReadyEvent(null);
      }
      finally
      {
        // On every path this clears the hole dirty flags and disposes placeholder images. It also
        // ends the busy period if nothing more is pending.
        if (preview != null)
        {
          preview.ClearImageHoleDirtyFlags();
        }

        if (imageAreCached != null)
        {
          for (int i = 0; i < userImages.Length; i++)
          {
            if (userImages[i] != null && !imageAreCached[i])
            {
              userImages[i].Dispose();
            }
          }
        }

        bool lockTaken = false;

        try
        {
          Monitor.Enter(_autoLayoutLock, ref lockTaken);

          if (NoLongerNeedToBeBusy)
          {
            RaiseControllerReady();
          }
        }
        finally
        {
          if (lockTaken)
          {
            Monitor.Exit(_autoLayoutLock);
          }
        }
      }

      return;
    }

    // This method is called on the _renderThread.
    protected void NormalizeLayouts(AutoCompositionController.Layout startingLayout,
                                    AutoCompositionController.Layout endingLayout)
    {
      // Aligns startingLayout with endingLayout, index by index, by item Identifier so the two can
      // be animated. Start elements that do not match the end at the same index are removed and
      // extra ones are trimmed. Elements without a usable position start as a zero-size point at
      // the centre of their end position, and end elements missing from the start are cloned in
      // with such a point. Example: a start of A, B, C and an end of A, C, D give a start of A, C,
      // D, with D growing from its centre.
      int imageNdx = 0;

      while (imageNdx < startingLayout.NumberOfImages)
      {
        if (imageNdx >= endingLayout.NumberOfImages)
        {
          while (imageNdx < startingLayout.NumberOfImages)
          {
            startingLayout.RemoveAt(imageNdx);
          }

          break ;
        }

        AutoCompositionController.LayoutElement beginLayoutElement = startingLayout[imageNdx];
        AutoCompositionController.LayoutElement endingLayoutElement = endingLayout[imageNdx];

        if (beginLayoutElement.Item.Identifier == endingLayoutElement.Item.Identifier)
        {
          imageNdx++;
          continue;
        }
        else
        {
          startingLayout.RemoveAt(imageNdx);
        }
      }

      for (imageNdx = 0; imageNdx < startingLayout.NumberOfImages; imageNdx++)
      {
        AutoCompositionController.LayoutElement le = startingLayout[imageNdx];

        if (le.Position == null || le.Position.Width <= 0 || le.Position.Height <= 0)
        {
          le.Position = ChooseStartingPosition(endingLayout[imageNdx].Position);
        }
      }

      while (startingLayout.NumberOfImages < endingLayout.NumberOfImages)
      {
        imageNdx = startingLayout.NumberOfImages;

        LayoutElement newLayoutElement = endingLayout[imageNdx].Clone();

        // Add also rebalances MySize across startingLayout; CalculateAnimationDeltas reads only
        // Position.
        startingLayout.Add(newLayoutElement);

        newLayoutElement.Position = ChooseStartingPosition(endingLayout[imageNdx].Position);
      }

      return;
    }

    // This method is called on the _renderThread.
    protected Roi ChooseStartingPosition(Roi endPos)
    {
      // Returns a zero-size Roi at the centre of the target, from which the image grows into
      // place.
      double midX = endPos.XLoc + endPos.Width / 2;
      double midY = endPos.YLoc + endPos.Height / 2;

      double width  = 0;
      double height = 0;

      return new Roi(midX, midY, width, height) ;
    }

    // This method is called on the _renderThread.
    protected void CalculateAnimationDeltas(Layout startingLayout,
                                            Layout endingLayout,
                                            int numFrames,
                                            ref Roi[] deltas,
                                            out double maxDelta)
    {
      // endingLayout must have at least as many elements as startingLayout, which NormalizeLayouts
      // ensures. Each delta is the total change divided by numFrames, and maxDelta is the largest
      // absolute total change of any coordinate. Example: X moving from 0.1 to 0.5 over 10 frames
      // gives 0.04 per frame and a maxDelta of at least 0.4.
      deltas = new Roi[startingLayout.NumberOfImages];

      maxDelta = 0;

      for (int i = 0; i < deltas.Length; i++)
      {
        Roi startPos = startingLayout[i].Position;
        Roi endPos   = endingLayout[i].Position;

        double dX = endPos.XLoc   - startPos.XLoc;
        double dY = endPos.YLoc   - startPos.YLoc;
        double dW = endPos.Width  - startPos.Width;
        double dH = endPos.Height - startPos.Height;

        maxDelta = Math.Max(Math.Abs(dX), maxDelta);
        maxDelta = Math.Max(Math.Abs(dY), maxDelta);
        maxDelta = Math.Max(Math.Abs(dW), maxDelta);
        maxDelta = Math.Max(Math.Abs(dH), maxDelta);

        dX /= numFrames;
        dY /= numFrames;
        dW /= numFrames;
        dH /= numFrames;

        deltas[i] = new Roi(dX, dY, dW, dH);
      }

      return ;
    }

    // This method is called on the _renderThread.
    protected Image GetAutoLayoutBackgroundImage()
    {
      // Renders the page background file through the shared render queue and returns the image
      // once the call completes. Errors are logged and give null, which HandlePreviewRequest
      // reports as no preview.
      Image borderImage = null;

      string compositionProductIdentifier = null;

      try
      {
        // The following call is OK since we're  on the _renderThread.
        compositionProductIdentifier = GetBackgroundImageFileName(CompositionPreview.ActivePageIndex);

        FileRenderable renderable = new FileRenderable(compositionProductIdentifier);

        // We need the border/composition image that is highest-resolution as possible,
        // so no matter the actual GUI layout, check each X and Y dimension and chose
        // the maximum one.
        Rectangle borderRect = GetBorderRectangle(CompositionPreview.ActivePageIndex);

        // Longest side of the border rectangle in pixels, so an 800 x 600 rectangle requests 800.
        uint   maxSize       = (uint) (borderRect.Width > borderRect.Height
                                       ? borderRect.Width
                                       : borderRect.Height);

        RenderRequest rr = new RenderRequest("AutoCompositionController.GetAutoLayoutBackgroundImage",
                                             renderable,
                                             null, 
                                             maxSize) ;

        RenderThread.Queue.AddAndWait(rr, out borderImage);
      }
      catch (Exception e)
      {
        Log.LogErr("Exception caught in AutoCompositionController.GetAutoLayoutBackgroundImage (border product identifier = \"{0}\"): {1}",
                   compositionProductIdentifier,
                   e.ToString());
      }

      return borderImage;
    }

    // This method is called on the _renderThread.
    protected Image GetAutoLayoutUserImage(ImageHole hole)
    {
      // Renders the hole's product item at up to the longer border side, using the
      // GreaterThanHalfOfPrint source size. An empty hole or a failure gives null, and the caller
      // then draws a placeholder instead.
      Image userImage = null;

      try
      {
        IProductItem pi = hole.InputItem;

        if (pi != null)
        {
          Rectangle borderRect = GetBorderRectangle(CompositionPreview.ActivePageIndex);

          uint maxSize = (uint) (borderRect.Width > borderRect.Height
                                 ? borderRect.Width
                                 : borderRect.Height);

          RenderRequest rr = new RenderRequest("AutoCompositionController::GetAutoLayoutUserImage",
                                               pi.RenderProductItem(), 
                                               null,
                                               maxSize,
                                               ImageSize.GreaterThanHalfOfPrint);

          RenderThread.Queue.AddAndWait(rr, out userImage);
        }
      }
      catch (Exception e)
      {
        Log.LogErr("Exception caught in AutoCompositionController.GetAutoLayoutUserImage: {0}", e.ToString());
      }

      return userImage;
    }

    // This method is called on the _renderThread.
    protected Image GetRedXImage(ImageHole hole)
    {
      // Draws a white image the size of the hole's on-screen rectangle, with two red diagonals.
      // The caller owns and disposes it. Returns null if creating it fails.
      try
      {
        Rectangle rect = new Rectangle(0,
                                       0,
                                       hole.OnScreenRectangle.Width,
                                       hole.OnScreenRectangle.Height);

        Image image = new Bitmap(rect.Width, rect.Height, PixelFormat.Format24bppRgb);

        using (Graphics g = Graphics.FromImage(image))
        {
          using (SolidBrush brush = new SolidBrush(Color.White))
          {
            g.FillRectangle(brush, 
                            rect);
          }

          using (Pen pen = new Pen(Color.Red, 1))
          {
            g.DrawLine(pen,
                       rect.Left,
                       rect.Top,
                       rect.Right,
                       rect.Bottom);

            g.DrawLine(pen,
                       rect.Left,
                       rect.Bottom,
                       rect.Right,
                       rect.Top);
          }

          g.Flush(FlushIntention.Flush);
        }

        return image;
      }
      catch (Exception exc)
      {
        Log.LogErr("Exception caught in AutoCompositionController.GetRedXImage: {0}", exc.ToString());
      }

      return null;
    }

    // This method is called on the _renderThread.
    protected Image CreateAutoLayoutPreviewImageWithoutHighlight(AutoCompositionController.AutoCompositionPreview previewData,
                                                                 AutoCompositionController.Layout intermediateLayout,
                                                                 Image[] userImages)
    {
      // Builds the composite preview in layers. First the background colour fills the preview,
      // then PrepComposition sets up the page and the background image is drawn at the border's
      // top-left. Each hole then gets a shadow, a border fill and the centre-cropped user image,
      // and the text overlay goes on top. With intermediateLayout null, holes are drawn at their
      // OnScreenRectangle. If an error occurs after the bitmap exists, the partly drawn bitmap is
      // still returned.
      Bitmap img = null;

      try
      {
        img = new Bitmap(_previewImageWidth, _previewImageHeight);


        using (Graphics g = Graphics.FromImage(img))
        {
          Color c = MediaSupport.Instance.GetColor("Background.Fill.Color", _defaultFillColor);

          using (Brush b = new SolidBrush(c))
          {
            g.FillRectangle(b, 0, 0, img.Width, img.Height);
          }
        }

        this.PrepComposition(img, previewData.PageIndex);

        // OK to call GetBorderRectangle since we are on the _renderThread.
        Rectangle borderRect = GetBorderRectangle(CompositionPreview.ActivePageIndex);

        using (Graphics g = Graphics.FromImage(img))
        {
          g.DrawImageUnscaled(previewData.BackgroundImage, borderRect.Left, borderRect.Top);
        }

        if (previewData.NumberOfImageHoles > 0)
        {
          using (Graphics g = Graphics.FromImage(img))
          {
            using (Brush borderBrush = new SolidBrush(previewData.BorderColor))
            {
              for (int i = 0; i < previewData.NumberOfImageHoles; i++)
              {
                Rectangle subRect;
                LayoutElement el;

                if (intermediateLayout != null)
                {
                  el = intermediateLayout[i];
                  subRect = GetSubRect(borderRect, el.Position);
                }
                else
                {
                  subRect = previewData.GetImageHole(i).OnScreenRectangle;
                }

                int subRectLeft   = subRect.Left;
                int subRectTop    = subRect.Top;
                int subRectWidth  = subRect.Width;
                int subRectHeight = subRect.Height;

                // Shadow strips are offset by the shadow thickness T, down and to the right. There
                // is a right column and a bottom row, each with a rounded cap from a quadrant of
                // the 2T soft dot and a middle stretched from the dot's one-pixel centre column or
                // row, plus the bottom-right corner quadrant.
                if (previewData.ShadowThickness > 0)
                {
                  int borderThickness = previewData.ShadowThickness;
                  Image s = previewData.ShadowImage;

                  Rectangle leftColRect = new Rectangle(subRectLeft + subRectWidth, subRectTop + borderThickness, borderThickness, borderThickness);
                  g.DrawImage(s,
                              leftColRect,
                              borderThickness, 0,
                              borderThickness, borderThickness,
                              GraphicsUnit.Pixel);

                  Rectangle midColRect = new Rectangle(subRectLeft + subRectWidth, subRectTop + 2 * borderThickness, borderThickness, subRectHeight - 2 * borderThickness);
                  g.DrawImage(s,
                              midColRect,
                              borderThickness, borderThickness,
                              borderThickness, 1,
                              GraphicsUnit.Pixel);
                              

                  Rectangle botRowRect  = new Rectangle(subRectLeft + borderThickness, subRectTop + subRectHeight, borderThickness, borderThickness);
                  g.DrawImage(s,
                              botRowRect,
                              0, borderThickness,
                              borderThickness, borderThickness,
                              GraphicsUnit.Pixel);

                  Rectangle midRowRect  = new Rectangle(subRectLeft + 2 * borderThickness, subRectTop + subRectHeight, subRectWidth - 2 * borderThickness, borderThickness);
                  g.DrawImage(s,
                              midRowRect, 
                              borderThickness, borderThickness,
                              1, borderThickness,
                              GraphicsUnit.Pixel);

                  Rectangle tlCornerRect = new Rectangle(subRectLeft + subRectWidth, subRectTop + subRectHeight, borderThickness, borderThickness);
                  g.DrawImage(s,
                              tlCornerRect,
                              borderThickness, borderThickness,
                              borderThickness, borderThickness,
                              GraphicsUnit.Pixel) ;
                }

                // The border is a filled rectangle, and the image is then drawn inset into it by
                // the border thickness on each side. A border of at least half the hole's size
                // leaves no room, and the image is skipped.
                if (previewData.BorderThickness > 0)
                {
                  g.FillRectangle(borderBrush,
                                  subRectLeft,
                                  subRectTop,
                                  subRectWidth,
                                  subRectHeight);

                  subRect.X      += previewData.BorderThickness;
                  subRect.Y      += previewData.BorderThickness;
                  subRect.Width  -= 2 * previewData.BorderThickness;
                  subRect.Height -= 2 * previewData.BorderThickness;
                }

                // Crops the source to the hole's aspect ratio around its centre. Example: for a
                // 1200 x 800 image in a 300 x 300 hole, the first try of 1200 x 1200 is too tall.
                // The crop is therefore 800 x 800, starting at x = 200, y = 0.
                if (subRect.Width > 0 && subRect.Height > 0)
                {
                  int srcW = userImages[i].Width;
                  int srcH = srcW * subRect.Height / subRect.Width;

                  if (srcH > userImages[i].Height)
                  {
                    srcH = userImages[i].Height;
                    srcW = srcH * subRect.Width / subRect.Height ;
                  }

                  int srcLeft = (userImages[i].Width  - srcW) / 2;
                  int srcTop  = (userImages[i].Height - srcH) / 2;

                  g.DrawImage(userImages[i],
                              subRect,
                              srcLeft, srcTop,
                              srcW, srcH,
                              GraphicsUnit.Pixel);
                }
              }
            }
          }
        }

        // When no text overlay is cached, it is generated from the text edit if one exists.
        if (previewData.TextImage == null)
        {
          // This method is OK to call off the Gui thread.
          IEditImage editableTarget = GetEditableForAddText(previewData.PageIndex);

          if (editableTarget.EditIsInChain(EditNames.TextName))
          {
            Rectangle borderRect1 = GetBorderRectangle(previewData.PageIndex);

            TextHelper th = editableTarget.GetEdit(EditNames.TextName) as TextHelper;
            previewData.TextImage = th.GenerateImageOfText(Math.Max(borderRect1.Width, borderRect1.Height));
          }
        }

        if (previewData.TextImage != null)
        {
          using (Graphics g = Graphics.FromImage(img))
          {
            g.DrawImageUnscaled(previewData.TextImage, borderRect.Left, borderRect.Top);
          }
        }
      }
      catch (Exception exc)
      {
        Log.LogErr("Exception caught in AutoCompositionController.CreateAutoLayoutPreviewImageWithoutHighlight: {0}", exc.ToString());
      }

      return img;
    }

    // This method is called on the _renderThread.
    protected virtual bool ComputeNewLayout(string productIdentifier,
                                            Layout layout)
    {
      // Assigns fractional positions to every element. A single image is fitted into the image
      // area, keeping its aspect ratio, and centred. More images go to the PageLayout engine. A
      // result is accepted only if at least one position differs from the current one by more than
      // SameRegion's tolerance, over up to five attempts. Returns false on engine errors, on
      // exceptions, or after five results that match the current positions.
      try
      {
        if (layout.NumberOfImages == 0)
        {
          return true;
        }

        ProductInfo.ProductDefinition productDefinition = ProductInfo.GetDefinition(productIdentifier);

        double compWidth  = productDefinition.CanvasWidth;
        double compHeight = productDefinition.CanvasHeight;

        // Without hole information on the product, the image area is the page with a 5% margin on
        // every side.
        double borderXLoc   = 0.05;
        double borderYLoc   = 0.05;
        double borderWidthF = 0.9;
        double borderHeightF = 0.9;

        if (productDefinition.HasImageHoleInformation && productDefinition.ImageHoleCount > 0) {
          borderXLoc   =  productDefinition.GetImageHoleXLocation(0);
          borderYLoc   =  productDefinition.GetImageHoleYLocation(0);
          borderWidthF =  productDefinition.GetImageHoleCompositionWidth(0);
          borderHeightF =  productDefinition.GetImageHoleCompositionHeight(0);

        }

        // Image area in canvas units. The fractions map results back to page fractions below.
        double borderWidthI  =  compWidth * borderWidthF;
        double borderHeightI = compHeight * borderHeightF;

        // Example: a 10 x 8 canvas gives a 9 x 7.2 area. A 1500 x 1000 image fits at 9 x 6, which
        // is 0.9 x 0.75 of the page, placed at x = 0.05 and y = 0.05 + (0.9 - 0.75) / 2 = 0.125.
        if (layout.NumberOfImages == 1)
        {
          LayoutElement le = layout[0];

          double imageWidth  =  borderWidthI;
          double imageHeight = (le.Height * imageWidth / le.Width);

          if (imageHeight > borderHeightI)
          {
            imageHeight  = borderHeightI;
            imageWidth   = (le.Width * imageHeight / le.Height);
          }

          imageWidth  /= compWidth;
          imageHeight /= compHeight;

          double x = borderXLoc + (borderWidthF - imageWidth) / 2;
          double y = borderYLoc + (borderHeightF - imageHeight) / 2;

          le.Position = new Roi(x, y, imageWidth, imageHeight);

          return true;
        }

        char[] splitter = { ' ' } ;

        Roi[] roisToUse = new Roi[layout.NumberOfImages];

        bool doAgain = false;
        int  attemptCounter = 0;

        int MaxAttempts = 5;

        // doAgain becomes true once a result differs from the current positions. That result is
        // applied and returned at once, so the loop only continues while the results match.
        while (!doAgain && attemptCounter < MaxAttempts)
        {
          ++attemptCounter;

          // A fresh engine instance is built for each attempt.
          PageLayout pl = new PageLayout();

          int ret = pl.Initialize(layout.NumberOfImages);
          if (ret != 0)
          {
            Log.LogWarn("PlageLayout.Initialize({0}) failed in AutoCompositionController.ComputeNewLayout (Initialize returned {1})",
                        layout.NumberOfImages,
                        ret);

            return false;
          }
 
          float factor = 0.95f;

          ret = pl.SetImageScaleFactor(factor);
          if (ret != 0)
          {
            Log.LogWarn("PlageLayout.SetImageScaleFactor({0}) failed in AutoCompositionController.ComputeNewLayout (SetImageScaleFactor returned {1})",
                        factor,
                        ret);

            return false;
          }

          // The engine works on a page 1000 units wide with the image area's aspect ratio, so a 9
          // x 7.2 area gives 1000 x 800.
          int layoutPageWidth  = 1000;
          int layoutPageHeight = (int) ((layoutPageWidth * borderHeightI) / borderWidthI + 0.5);

          ret = pl.SetPageDimension(layoutPageWidth, layoutPageHeight) ;
          if (ret != 0)
          {
            Log.LogWarn("PlageLayout.SetPageDimension({0},{1}) failed in AutoCompositionController.ComputeNewLayout (SetPageDimension returned {2})",
                        layoutPageWidth,
                        layoutPageHeight,
                        ret);

            return false;
          }

          {
            Size[] imageSizes;
            layout.CalculateImageRelativeSizes(out imageSizes);

            for (int i = 0; i < layout.NumberOfImages; i++)
            {
              LayoutElement layoutElement = layout[i];

              ret = pl.SetImageDimension(i, imageSizes[i].Width, imageSizes[i].Height);
              if (ret != 0)
              {
                Log.LogWarn("PlageLayout.SetImageDimension({0},{1},{2}) failed in AutoCompositionController.ComputeNewLayout (SetImageDimension returned {3})",
                            i,
                            imageSizes[i].Width,
                            imageSizes[i].Height,
                            ret) ;

                return false;
              }
            }
          }

          ret = pl.CalculateImageLayout();
          if (ret != 0)
          {
            Log.LogErr("PageLayout.CalculateImageLayout() failed in AutoCompositionController.ComputeNewLayout (CalculateImageLayout returned {0})",
                       ret);

            return false;
          }

          double pageToComposition0 = borderWidthF / layoutPageWidth;
          double pageToComposition1 = borderHeightF / layoutPageHeight;

          for (int i = 0; i < roisToUse.Length; i++)
          {
            // GetImageLocation yields space-separated integers read in the order x, y, width,
            // height, in engine units. They are scaled to page fractions and shifted by the image
            // area's offset.
            string[] roiValuesAsStr = pl.GetImageLocation(i).Split(splitter);

            double r0 = int.Parse(roiValuesAsStr[0]);
            double r1 = int.Parse(roiValuesAsStr[1]);
            double r2 = int.Parse(roiValuesAsStr[2]);
            double r3 = int.Parse(roiValuesAsStr[3]);

            roisToUse[i] = new Roi(r0 * pageToComposition0 + borderXLoc,
                                   r1 * pageToComposition1 + borderYLoc,
                                   r2 * pageToComposition0,
                                   r3 * pageToComposition1);
          }

          // Compares each result with the current position using SameRegion. A null current
          // position always counts as different.
          for (int i = 0; i < roisToUse.Length && !doAgain; i++)
          {
            LayoutElement el1 = layout[i];

            doAgain = !SameRegion(roisToUse[i], el1.Position) ;
          }

          if (!doAgain)
          {
            continue;
          }

          for (int i = 0; i < roisToUse.Length; i++)
          {
            LayoutElement el = layout[i];

            el.Position      = roisToUse[i];
          }

          return true;
        }

        Log.LogErr("Failed to generate a new (i.e., different) layout after {0} attempts",
                   MaxAttempts);
      }
      catch (Exception exc)
      {
        Log.LogErr("Exception caught in AutoCompositionController.ComputeNewLayout (productIdentifier = \"{0}\"): {1}",
                   (productIdentifier == null) ? "null-string" : productIdentifier,
                   exc.ToString());
      }

      return false;
    }

    // This method is called from the RenderThread.
    protected override void HandleInsertImage(FormBorderCompositionController2.AsyncRequest asyncReq)
    {
      try
      {
        if (_previewOnly)
        {
          return;
        }

        InsertImageRequest insertImageRequest = (InsertImageRequest) asyncReq;

        // On auto pages, a new hole is appended to the preview and the request is pointed at the
        // preview's active hole before the base class inserts the image.
        if (!PageIsTemplated(insertImageRequest.CurrPage))
        {
          CompositionPreview cp = GetPreviewData(insertImageRequest.CurrPage);
          cp.AddImageHole();

          insertImageRequest.CurrHole = cp.ActiveImageHoleIndex;
        }

        base.HandleInsertImage(asyncReq);
      }
      catch (Exception exc)
      {
        Log.LogErr("Exception caught in AutoCompositionController.HandleInsertImage: {0}", exc.ToString());
      }
    }

    // This method is called on the _renderThread.
    // This method is called from the RenderThread.
    protected override void HandleRemoveImage(FormBorderCompositionController2.AsyncRequest asyncReq)
    {
      try
      {
        if (_previewOnly)
        {
          return;
        }

        // The base removal runs first, while the hole still exists; the preview hole is then
        // removed on auto pages.
        base.HandleRemoveImage(asyncReq);

        TemplateCompositionController.RemoveImageRequest removeImageRequest = (TemplateCompositionController.RemoveImageRequest) asyncReq;

        if (!PageIsTemplated(removeImageRequest.CurrPage))
        {
          CompositionPreview cp = GetPreviewData(removeImageRequest.CurrPage);
          cp.RemoveImageHoleAt(removeImageRequest.CurrHole);
        }
      }
      catch (Exception exc)
      {
        Log.LogErr("Exception caught in AutoCompositionController.HandleRemoveImage: {0}", exc.ToString());
      }
    }

    // Only valid to call this method if you are on the main thread.
    public override void HandleAction()
    {
      if (_previewOnly)
      {
        return;
      }

      bool lockTaken;

      // Polls every 500 ms, without holding the lock while sleeping, until no layout work is
      // running. It then stops the background thread and writes and attaches a CTS file for every
      // auto page before the base class completes the action.
      while (true)
      {
        lockTaken = false;

        try
        {
          Monitor.Enter(_autoLayoutLock, ref lockTaken);

          if (!_isBusy)
          {
            break;
          }
        }
        finally
        {
          if (lockTaken)
          {
            Monitor.Exit(_autoLayoutLock);
          }
        }

        System.Threading.Thread.Sleep(500) ;
      }

      _navigatingAwayForGood = true;

      ShutdownBgThread();

      lockTaken = false;

      try
      {
        Monitor.Enter(_autoLayoutLock, ref lockTaken);

        for (int i = 0; i < _pageLayouts.Length; i++)
        {
          Layout layout = _pageLayouts[i];

          if (layout == null)
          {
            continue;
          }

          string ctsFile = WriteCTSFile(i);

          SetCTSFileOnProduct(ctsFile, i, true);
        }
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(_autoLayoutLock);
        }
      }

      base.HandleAction();
      return;
    }

    // This method is called from any thread.
    protected virtual bool PageIsTemplated(int pageIndex)
    {
      bool lockTaken = false;
      bool ret;

      try
      {
        Monitor.Enter(_autoLayoutLock, ref lockTaken);
 
        // A null entry in _pageLayouts marks a templated page. The index must be in range.
        ret = (_pageLayouts[pageIndex] == null);
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(_autoLayoutLock);
        }
      }


      return ret;
    }

    // This method is called from the main thread or HandleUnshuffle.
    protected void ClearUnshuffleList()
    {
      bool lockTaken = false;

      try
      {
        Monitor.Enter(_autoLayoutLock, ref lockTaken);

        // Empties the undo stack and disables the unshuffle button, even if the stack was already
        // empty.
        _unshuffleList.Clear();

        RaiseDisableUnshuffle();
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(_autoLayoutLock);
        }
      }

      return;
    }

    // This method is called on Velneto.PM.Views.Framework.Notify.FrameworkViewEventReceiver.OnFrameworkEventReceived's thread.
    protected void UpdateLayout(int pageIndex, Layout newLayout)
    {
      // Copies positions and shares from newLayout into the page's stored layout, recomputes each
      // hole's on-screen rectangle, and drops the cached composite. It refuses, with a logged
      // error, a layout for another page or one whose count differs from the preview's holes or
      // from the current layout.
      try
      {
        if (newLayout.PageIndex != pageIndex)
        {
          Log.LogErr("AutoCompositionController.UpdateLayout -- page index of new layout {0} does not match page index passed to UpdateLayout {1}",
                     newLayout.PageIndex,
                     pageIndex);

          return;
        }

        bool lockTaken = false;
        try
        {
          Monitor.Enter(_autoLayoutLock, ref lockTaken);        

          AutoCompositionPreview preview = (AutoCompositionPreview) GetPreviewData(pageIndex);

          if (preview.NumberOfImageHoles != newLayout.NumberOfImages)
          {
            Log.LogErr("AutoCompositionController.UpdateLayout -- number of image holes in preview data {0} is not equal to the number of images in the new layout {1}",
                       preview.NumberOfImageHoles,
                       newLayout.NumberOfImages);

            return;
          }

          Layout layout = _pageLayouts[pageIndex];

          if (newLayout.NumberOfImages != layout.NumberOfImages)
          {
            Log.LogErr("AutoCompositionController.UpdateLayout -- number of images in new layout {0} is not equal to the number of images in the current layout {1}",
                       newLayout.NumberOfImages,
                       layout.NumberOfImages);

            return;
          }

          Rectangle borderRect = GetBorderRectangle(pageIndex);

          for (int i = 0; i < preview.NumberOfImageHoles; i++)
          {
            Roi pos = newLayout[i].Position;

            // A new Roi is made, so the stored layout does not share position objects with
            // newLayout, which may be an undo entry.
            layout[i].Position = new Roi(pos);

            layout[i].MySize = newLayout[i].MySize;

            ImageHole ih = preview.GetImageHole(i);
            ih.OnScreenRectangle = GetSubRect(borderRect, pos);
          }

          preview.PreviewImageWithoutHighlight = null;
        }
        finally
        {
          if (lockTaken)
          {
            Monitor.Exit(_autoLayoutLock);
          }
        }
      }
      catch (Exception exc)
      {
        Log.LogErr ("Caught exception in AutoCompositionController.UpdateLayout: {0}", exc.ToString()) ;
      }

      return;
    }

    // This method is called from HandleUnshuffle and the main thread.
    protected void UpdateMakeImageDotDotDotState(int pageIndex,
                                                 int holeIndex)
    {
      // Sets the bigger and smaller buttons from the share of the given hole. Both are disabled
      // when there are fewer than two images.
      bool lockTaken = false;

      try
      {
        Monitor.Enter(_autoLayoutLock, ref lockTaken);

        Layout layout = _pageLayouts[pageIndex];

        if (layout.NumberOfImages < 2)
        {
          RaiseDisableMakeImageBigger();
          RaiseDisableMakeImageSmaller();
          return;
        }

        if (layout.CanMakeImageBigger(holeIndex))
        {
          RaiseEnableMakeImageBigger();
        }
        else
        {
          RaiseDisableMakeImageBigger();
        }

        if (layout.CanMakeImageSmaller(holeIndex))
        {
          RaiseEnableMakeImageSmaller();
        }
        else
        {
          RaiseDisableMakeImageSmaller();
        }
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(_autoLayoutLock);
        }
      }

      return;
    }

    // This method is called from the bg thread.
    protected Rectangle GetSubRect(Rectangle rect,
                                   Roi roi)
    {
      // Maps a fractional ROI to pixels inside rect, rounding to nearest. If it overflows the
      // right or bottom edge, it is slid back inside, and shrunk to rect's size only if it is
      // larger. Example: rect (100, 50, 800, 600) and ROI (0.5, 0.5, 0.6, 0.2) give x 400 and
      // width 480. Since 880 overflows 800, x becomes 320 and the result is (420, 350, 480, 120).
      int x = (int) (roi.XLoc   * rect.Width  + 0.5);
      int y = (int) (roi.YLoc   * rect.Height + 0.5);
      int w = (int) (roi.Width  * rect.Width  + 0.5);
      int h = (int) (roi.Height * rect.Height + 0.5);

      if (x + w > rect.Width)
      {
        x = rect.Width - w;

        if (x < 0)
        {
          x = 0;
          w = rect.Width;
        }
      }

      if (y + h > rect.Height)
      {
        y = rect.Height - h;

        if (y < 0)
        {
          y = 0;
          h = rect.Height;
        }
      }

      return new Rectangle(x + rect.X, y + rect.Y, w, h);
    }

    // This method is called from the bg thread.
    protected bool SameRegion(Roi r1, Roi r2)
    {
      // Two nulls match and one null does not. Otherwise each coordinate must be within 0.01,
      // which is 1% of the page.
      if (r1 == null)
      {
        if (r2 == null)
        {
          return true;
        }

        return false;
      }

      if (r2 == null)
      {
        return false;
      }

      double closeEnough = 0.01;

      if (Math.Abs(r1.XLoc - r2.XLoc) > closeEnough)
      {
        return false;
      }

      if (Math.Abs(r1.YLoc - r2.YLoc) > closeEnough)
      {
        return false;
      }

      if (Math.Abs(r1.Width - r2.Width) > closeEnough)
      {
        return false;
      }

      if (Math.Abs(r1.Height - r2.Height) > closeEnough)
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// True when work in progress is stale: the page changed since the request, a recompute or
    /// unshuffle was requested, or the background thread has been told to shut down.
    /// </summary>
    protected bool ShouldDumpPreviewImage
    {
      get
      {
        bool lockTaken = false;
        bool ret;

        try
        {
          Monitor.Enter(_autoLayoutLock, ref lockTaken);

          ret =   _activePageIndex != CompositionPreview.ActivePageIndex
               || _needToRecomputeLayout || _unshufflePending
               || BgThreadHasBeenToldToShutdown;
        }
        finally
        {
          if (lockTaken)
          {
            Monitor.Exit(_autoLayoutLock);
          }
        }

        return ret;
      }
    }

    /// <summary>
    /// The busy period may end only when no recompute or unshuffle is pending and the active page
    /// still matches the page being rendered.
    /// </summary>
    protected bool NoLongerNeedToBeBusy
    {
      get
      {
        bool lockTaken = false;
        bool ret;

        try
        {
          Monitor.Enter(_autoLayoutLock, ref lockTaken);

          ret = !_needToRecomputeLayout && !_unshufflePending && (_activePageIndex == CompositionPreview.ActivePageIndex);
        }
        finally
        {
          if (lockTaken)
          {
            Monitor.Exit(_autoLayoutLock);
          }
        }

        return ret;
      }
    }

    // This method is called from multiple threads.
    public string GetBackgroundImageFileName(int pageIndex)
    {
      // Replaces the last three characters of the product's CTS file name with "101", so a name
      // ending in "001" becomes one ending in "101". A name shorter than three characters makes
      // Substring throw.
      string borderProductIdentifier = GetBorderProductIdentifier(pageIndex);

      string compositionProductIdentifier = ProductInfo.GetDefinition(borderProductIdentifier).CtsFileName ;

      compositionProductIdentifier = compositionProductIdentifier.Substring(0, compositionProductIdentifier.Length - 3) + "101";

      return compositionProductIdentifier;
    }

    // Will either be called soon after the main thread has called FinalizeContent, or will
    // be called on the _renderThread.
    public string WriteCTSFile(int pageIndex)
    {
      // Writes the page as an XML file in the order's asset folder, creating the folder if needed.
      // Sizes are given in canvas inches. The background image fills the canvas, and each image is
      // placed by multiplying its fractional position by the canvas size; for example, XLoc 0.05
      // on a 10 inch canvas is 0.5 inch. Returns the file path.
      bool lockTaken = false;
      string ret;

      try
      {
        Monitor.Enter(_autoLayoutLock, ref lockTaken);

        ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);

        IOrderAccessor ord = (IOrderAccessor) session.GetBusinessObject("order-accessor");

        int orderId = (int) ord.Order.Id;

        string orderPath = Source.GetAssetStorageFolder(orderId);

        if (!Directory.Exists(orderPath))
        {
          Directory.CreateDirectory(orderPath);
        }

        // The file name is the product instance identifier plus the page index padded to three
        // digits, so page 7 gives _007.xml.
        string ctsFilename = orderPath + "\\" + this.ProductInstanceIdentifier + "_" + pageIndex.ToString("D3") + ".xml";

        string borderProductIdentifier = GetBorderProductIdentifier(pageIndex);

        ProductInfo.ProductDefinition borderProductDefinition = ProductInfo.GetDefinition(borderProductIdentifier);

        double borderWidthInches  = borderProductDefinition.CanvasWidth;
        double borderHeightInches = borderProductDefinition.CanvasHeight;

        SimpleCTSWriter writer = new SimpleCTSWriter(borderWidthInches,
                                                     borderHeightInches);

        string compositionFilename = GetBackgroundImageFileName(pageIndex);

        SimpleCTSWriter.Image borderImage = new SimpleCTSWriter.Image(compositionFilename,
                                                                      0,
                                                                      0,
                                                                      borderWidthInches,
                                                                      borderHeightInches,
                                                                      false, false);

        writer.Add(borderImage);

        Layout layout = _pageLayouts[pageIndex]; ;

        // The first image is added alone, and that same object is then passed to the constructor
        // of each later image.
        if (layout.NumberOfImages > 0)
        {
          LayoutElement element = layout[0];
          Roi roi = element.Position;

          SimpleCTSWriter.Image lastImage = new SimpleCTSWriter.Image(roi.XLoc * borderWidthInches,
                                                                      roi.YLoc * borderHeightInches,
                                                                      roi.Width * borderWidthInches,
                                                                      roi.Height * borderHeightInches);

          writer.Add(lastImage);

          for (int i = 1; i < layout.NumberOfImages; i++)
          {
            element = layout[i];

            roi     = element.Position;

            borderImage = new SimpleCTSWriter.Image(roi.XLoc * borderWidthInches,
                                                    roi.YLoc * borderHeightInches,
                                                    roi.Width * borderWidthInches,
                                                    roi.Height * borderHeightInches,
                                                    lastImage);

            writer.Add(borderImage);
          }
        }

        writer.Write(ctsFilename);

        ret = ctsFilename;
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(_autoLayoutLock);
        }
      }

      return ret;
    }

    // This method is called from the main thread.
    protected void RaiseEnableShuffle()
    {
      // Each Raise method passes this controller as the sender and null event args, so handlers
      // must not rely on the args.
      if (EnableShuffleEventRaiser != null)
      {
        EnableShuffleEventRaiser(this, null);
      }

      return;
    }

    // This method is called from the main thread.
    protected void RaiseDisableShuffle()
    {
      if (DisableShuffleEventRaiser != null)
      {
        DisableShuffleEventRaiser(this, null);
      }

      return;
    }

    // This method is called from multiple threads.
    protected void RaiseEnableUnshuffle()
    {
      if (EnableUnshuffleEventRaiser != null)
      {
        EnableUnshuffleEventRaiser(this, null);
      }

      return;
    }

    // This method is called from multiple threads.
    protected void RaiseDisableUnshuffle()
    {
      if (DisableUnshuffleEventRaiser != null)
      {
        DisableUnshuffleEventRaiser(this, null);
      }

      return;
    }

    // This method is called from multiple threads.
    protected void RaiseEnableAddText()
    {
      if (EnableAddTextEventRaiser != null)
      {
        EnableAddTextEventRaiser(this, null);
      }

      return;
    }

    // This method is called from multiple threads.
    protected void RaiseDisableAddText()
    {
      if (DisableAddTextEventRaiser != null)
      {
        DisableAddTextEventRaiser(this, null);
      }

      return;
    }

    // This method is called from multiple threads.
    protected void RaiseEnableRemoveImage()
    {
      if (EnableRemoveImageEventRaiser != null)
      {
        EnableRemoveImageEventRaiser(this, null);
      }

      return;
    }

    // This method is called from multiple threads.
    protected void RaiseDisableRemoveImage()
    {
      if (DisableRemoveImageEventRaiser != null)
      {
        DisableRemoveImageEventRaiser(this, null);
      }

      return;
    }

    // This method is called from multiple threads.
    protected void RaiseEnableMakeImageBigger()
    {
      if (EnableMakeImageBiggerEventRaiser != null)
      {
        EnableMakeImageBiggerEventRaiser(this, null);
      }

      return;
    }

    // This method is called from multiple threads.
    protected void RaiseDisableMakeImageBigger()
    {
      if (DisableMakeImageBiggerEventRaiser != null)
      {
        DisableMakeImageBiggerEventRaiser(this, null);
      }

      return;
    }

    // This method is called from multiple threads.
    protected void RaiseEnableMakeImageSmaller()
    {
      if (EnableMakeImageSmallerEventRaiser != null)
      {
        EnableMakeImageSmallerEventRaiser(this, null);
      }

      return;
    }

    // This method is called from multiple threads.
    protected void RaiseDisableMakeImageSmaller()
    {
      if (DisableMakeImageSmallerEventRaiser != null)
      {
        DisableMakeImageSmallerEventRaiser(this, null);
      }

      return;
    }

    // This method is called from multiple threads.
    protected void RaiseEnableRotateImage()
    {
      if (EnableRotateImageEventRaiser != null)
      {
        EnableRotateImageEventRaiser(this, null);
      }

      return;
    }

    // This method is called from multiple threads.
    protected void RaiseDisableRotateImage()
    {
      if (DisableRotateImageEventRaiser != null)
      {
        DisableRotateImageEventRaiser(this, null);
      }

      return;
    }

    // This method is called from multiple threads.
    protected void RaiseEnableEditImage()
    {
      if (EnableEditImageEventRaiser != null)
      {
        EnableEditImageEventRaiser(this, null);
      }

      return;
    }

    // This method is called from multiple threads.
    protected void RaiseDisableEditImage()
    {
      if (DisableEditImageEventRaiser != null)
      {
        DisableEditImageEventRaiser(this, null);
      }

      return;
    }

    // This method is called from multiple threads.
    protected void RaiseShowEditImage()
    {
      if (ShowEditImageEventRaiser != null)
      {
        ShowEditImageEventRaiser(this, null);
      }

      return;
    }

    // This method is called from multiple threads.
    protected void RaiseHideEditImage()
    {
      if (HideEditImageEventRaiser != null)
      {
        HideEditImageEventRaiser(this, null);
      }

      return;
    }

    // This method is called from multiple threads.
    protected void RaiseShufflingStarted()
    {
      if (ShufflingStartedEventRaiser != null)
      {
        ShufflingStartedEventRaiser(this, null);
      }

      return;
    }

    // This method is called from multiple threads.
    protected void RaiseShufflingDone()
    {
      if (ShufflingDoneEventRaiser != null)
      {
        ShufflingDoneEventRaiser(this, null);
      }

      return;
    }

    /// <summary>
    /// Backing delegates for the events above. The event accessors update them without a lock, and
    /// the Raise methods invoke them.
    /// </summary>
    private EventHandler EnableShuffleEventRaiser = null; 
    private EventHandler DisableShuffleEventRaiser = null; 
    private EventHandler EnableUnshuffleEventRaiser = null; 
    private EventHandler DisableUnshuffleEventRaiser = null; 
    private EventHandler EnableAddTextEventRaiser = null; 
    private EventHandler DisableAddTextEventRaiser = null; 
    private EventHandler EnableRemoveImageEventRaiser = null; 
    private EventHandler DisableRemoveImageEventRaiser = null; 
    private EventHandler EnableMakeImageBiggerEventRaiser = null; 
    private EventHandler DisableMakeImageBiggerEventRaiser = null; 
    private EventHandler EnableMakeImageSmallerEventRaiser = null; 
    private EventHandler DisableMakeImageSmallerEventRaiser = null; 
    private EventHandler EnableRotateImageEventRaiser = null; 
    private EventHandler DisableRotateImageEventRaiser = null; 
    private EventHandler EnableEditImageEventRaiser = null; 
    private EventHandler DisableEditImageEventRaiser = null; 
    private EventHandler ShowEditImageEventRaiser = null; 
    private EventHandler HideEditImageEventRaiser = null;
    private EventHandler ShufflingStartedEventRaiser = null;
    private EventHandler ShufflingDoneEventRaiser = null;

    /// <summary>
    /// Guards all layout state and the flags below. Monitor is reentrant, so locked methods in this
    /// class call each other freely.
    /// </summary>
    protected object _autoLayoutLock = new object() ;

    /// <summary>
    /// One layout per page; a null entry means the page is templated.
    /// </summary>
    protected Layout[] _pageLayouts;

    /// <summary>
    /// True from RaiseControllerIsBusy until RaiseControllerReady. Most UI commands return early
    /// while it is set.
    /// </summary>
    protected bool _isBusy = false;
    /// <summary>
    /// Set by UI commands to ask the render thread for a new layout. HandlePreviewRequest clears it
    /// when it starts computing one.
    /// </summary>
    public    bool _needToRecomputeLayout = false;
    /// <summary>
    /// True from Unshuffle until HandleUnshuffle finishes. Preview work is treated as stale while
    /// it is set.
    /// </summary>
    public    bool _unshufflePending      = false;

    /// <summary>
    /// Set before navigating to the edit or text dialog, so HandleEnteringForm knows what to
    /// reconcile when the form is shown again.
    /// </summary>
    protected bool _navigatingForEditImage  = false;
    protected bool _navigatingForText       = false;
    protected bool _navigatingForVideoExtraction = false;

    /// <summary>
    /// Guard that makes ImageSelected ignore calls arriving while one is already running.
    /// </summary>
    protected bool _executingImageSelected;

    /// <summary>
    /// Ensures a single preview-start event per preview cycle. It is cleared in
    /// RaisePreviewReadyEvent and HandleEnteringForm.
    /// </summary>
    protected bool _raisedPreviewStarted;

    /// <summary>
    /// First layout of a series of recomputes, cleared once a composite is built.
    /// </summary>
    protected Layout _startingLayout = null;

    /// <summary>
    /// Stack of earlier layouts used by Unshuffle, with the newest last.
    /// </summary>
    protected ArrayList _unshuffleList = new ArrayList();
    /// <summary>
    /// False after an add, remove, rotate or aspect change, so the next recompute stores no undo
    /// entry. HandlePreviewRequest sets it back to true after applying a layout.
    /// </summary>
    public    bool      _canUnshuffle  = true;
  }
}
