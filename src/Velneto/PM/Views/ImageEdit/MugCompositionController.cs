/*
 * Drives a single-image mug composition screen. It owns one product instance holding at most one
 * image item, turns zoom, pan and rotate requests into crop edits on that item, and renders
 * previews by drawing the item's image inside a curved outline on a mug bitmap. Entering the form
 * either creates the product or, in preview-only mode, takes it from
 * State["current-product-instance"]. Moving forward passes the product on through that key, while
 * going back or timing out deletes it. Each edit rewrites the crop region and then requests a new
 * preview, which HandlePreviewRequest renders and RaisePreviewReadyEvent delivers to either the
 * base class or an ICreateDuplexGreetingPreview subscriber.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Imaging.Common;
using Orientation = Velneto.RetailPlatform.Imaging.Common.Orientation;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.ShoppingCart;
using static Velneto.RetailPlatform.ShoppingCart.ProductInfo;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

using ContentService = Velneto.RetailPlatform.ContentServiceClient;
using ContentAccessor = Velneto.RetailPlatform.ContentAccessor;

using Velneto.PM.GUIComponents;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.Views.Preview;
using Velneto.PM.Views.Keyboards;
using Velneto.PM.CommonForms;
using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;

using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.PM.Views.ImageEdit 
{	
	/// <summary>
	/// Works with exactly one page and one image hole: every hole lookup returns item 0 of the
	/// product, and the ICreateDuplexGreetingPreview members that check _previewOnly throw unless
	/// it is set.
	/// </summary>
	public class MugCompositionController : TemplateCompositionController, ICreateDuplexGreetingPreview 
	{
        /// <summary>
        /// Page index passed to ApplyDefaultCrop when an image is inserted; this is the
        /// controller's only page.
        /// </summary>
        protected const int _frontIndex = 0;   
        
        /// <summary>
        /// Background mug picture, loaded from a fixed file path when the controller is
        /// constructed; each preview draws on a clone of it, and a clone is shown unchanged when
        /// the product has no item.
        /// </summary>
        private System.Drawing.Bitmap _mugImage = new System.Drawing.Bitmap(@"C:\mug.bmp");
        /// <summary>
        /// Bounds of the current clip outline, set by RenderImageOnMug; the user image is stretched
        /// into this rectangle.
        /// </summary>
        private System.Drawing.RectangleF _rectF = new RectangleF(-1, -1, -1, -1);

        private System.Drawing.Rectangle _rect = new Rectangle(-1, -1, -1, -1);

        /// <summary>
        /// Outline of the printable area for portrait renders, in mug bitmap pixels: a top curve, a
        /// straight right edge from PointP1 to PointP2, and a bottom curve, closed into one figure.
        /// </summary>
        System.Drawing.Point[] CurveP1 = new Point[] { new Point(104, 99), new Point(161, 101), new Point(198, 103), new Point(264, 101), new Point(311, 99)};
        System.Drawing.Point[] CurveP2 = new Point[] { new Point(311, 361), new Point(264, 374), new Point(198, 380), new Point(150, 374), new Point(104, 361) };
        System.Drawing.Point PointP1 = new Point(311, 96);
        System.Drawing.Point PointP2 = new Point(311, 361);


        /// <summary>
        /// Same outline for landscape renders, chosen when the render is at least as wide as it is
        /// tall.
        /// </summary>
        System.Drawing.Point[] CurveL1 = new Point[] { new Point( 72, 94), new Point(141, 99), new Point(203, 102), new Point(269, 99), new Point(326, 95) };
        System.Drawing.Point[] CurveL2 = new Point[] { new Point(326, 341), new Point(269, 354), new Point(203, 360), new Point(141, 354), new Point( 80, 341) };
        System.Drawing.Point PointL1 = new Point(326, 95);
        System.Drawing.Point PointL2 = new Point(326, 341);
        

        /// <summary>
        /// Returned by GetBorderRectangle; this class never assigns it, so it stays an empty
        /// rectangle unless a subclass sets it.
        /// </summary>
        protected System.Drawing.Rectangle _frontRect = new System.Drawing.Rectangle(0,0,0,0);

        /// <summary>
        /// Hole sizes in pixels, used only by HandleMove to turn an 8-pixel step into a fraction of
        /// the crop region; the portrait pair applies when the crop is taller than it is wide.
        /// </summary>
        private const int PortraitHoleWidth = 245;
        private const int PortraitHoleHeight = 272;

        private const int LandscapeHoleWidth = 256;
        private const int LandscapeHoleHeight = 250;

        /// <summary>
        /// The product being composed; it is null before HandleEnteringForm and after
        /// DeleteTheProduct, and item 0 is its only image.
        /// </summary>
        private IProductInstance _productInstance;

        /// <summary>
        /// Returned by GetBorderProductIdentifier; together with _frontProdDef it is not assigned
        /// in this class, and _frontProdDef must be set before ApplyDefaultCrop runs, because it
        /// supplies the hole and canvas sizes.
        /// </summary>
        protected string _frontBorderIdentifier;
        protected ProductDefinition _frontProdDef;

        /// <summary>
        /// Cache for the ProductDestination property.
        /// </summary>
        protected string _productDestination;

		public MugCompositionController(Navigator navigator) : base(navigator)
		{
        }

        /// <summary>
        /// Leaves the navigator unset; Init supplies it later through SetNavigator.
        /// </summary>
        public MugCompositionController()
        {
        }

        /// <summary>
        /// Text database key for this screen's instruction text.
        /// </summary>
        public override string MessageTextKey
        {
            get
            {
                return "FormMugComposition.Instructions";
            }
        }

        /// <summary>
        /// Clip outline built by RenderImageOnMug and read by RedrawImage, so RedrawImage is only
        /// valid after RenderImageOnMug has set it.
        /// </summary>
        System.Drawing.Drawing2D.GraphicsPath _path;

		#region HandleAction, HandlePrevious, HandleCleanupForTimeOutOrStartOver
        /// <summary>
        /// Moving forward stops the background thread and publishes the product under
        /// "current-product-instance" so the next screen can take it over; the product is not
        /// deleted on this path. Does nothing in preview-only mode.
        /// </summary>
        public override void HandleAction()
        {
            if ( _previewOnly )
                return;

            // stop the background thread
            _navigatingAwayForGood = true;
            ShutdownBgThread();

            base.State["current-product-instance"] = _productInstance;

            base.HandleAction();
        }
        /// <summary>
        /// Going back discards the composition: the State entry is removed and the product and its
        /// items are deleted before the base navigates.
        /// </summary>
        public override void HandlePrevious()
        {
            if ( _previewOnly )
                return;

            // stop the background thread
            _navigatingAwayForGood = true;
            ShutdownBgThread();

            base.State.Remove("current-product-instance");

            // clean up
            DeleteTheProduct();

            base.HandlePrevious();
        }
        /// <summary>
        /// Unlike HandleAction and HandlePrevious this also runs in preview-only mode, where
        /// DeleteTheProduct only drops the reference.
        /// </summary>
        protected override void HandleCleanupForTimeOutOrStartOver()
        {
            // we're going away so there is no more need to run threads or anything - clean up now
            _navigatingAwayForGood = true;
            ShutdownBgThread();

            base.State.Remove("current-product-instance");

            // clean up
            DeleteTheProduct();

            base.HandleCleanupForTimeOutOrStartOver();
        }
		#endregion HandleAction, HandlePrevious, HandleCleanupForTimeOutOrStartOver

		/// <summary>
		/// Adds nothing to the base cleanup.
		/// </summary>
		override protected void OnBgThreadCleanup() 
		{
			base.OnBgThreadCleanup();
		}

        /// <summary>
        /// Subscribed by an ICreateDuplexGreetingPreview caller; while it has handlers, previews go
        /// to them instead of to the base class.
        /// </summary>
        public event EventHandler OnPreviewImageReady;

        /// <summary>
        /// With handlers present, the image is wrapped in DuplexGreetingPreviewResults and handed
        /// over; if a handler throws, the image is disposed here. Without handlers the base class
        /// receives it. The return value is true in every case.
        /// </summary>
        protected override bool RaisePreviewReadyEvent(System.Drawing.Image img)
        {
            if (OnPreviewImageReady != null)
            {
                // This is a preview duplex page request...

                try
                {
                    DuplexGreetingPreviewResults preview = new DuplexGreetingPreviewResults();
                    preview.Image = img;
                    OnPreviewImageReady(this, preview);
                }
                catch (System.Exception e)
                {
                    Log.LogErr("Exception caught in MugCompositionController.RaisePreviewReadyEvent: {0}", e.ToString());
                    if (img != null)
                        img.Dispose();
                }
            }
            else
            {
                base.RaisePreviewReadyEvent(img);
            }
            return true;
        }

        /// <summary>
        /// Turns the image a quarter turn, then recomputes the default crop, because the source's
        /// width and height swap (a 4000x3000 picture now counts as 3000x4000).
        /// </summary>
        public override void HandleRotate(FormBorderCompositionController2.AsyncRequest asyncReq)
        {
            if ( _previewOnly )
                return;

            TemplateCompositionController.RotateRequest request = (TemplateCompositionController.RotateRequest)asyncReq;

            try
            {
                // Only the first item is ever edited; an empty product makes this index throw, and
                // the exception is logged below.
                IProductItem pi = _productInstance.GetProductItems()[0];

                if (pi == null)
                    return;

                MIKE.RotateItem(pi, 90, true); 

                // crop has changed so recalculate
                ApplyDefaultCrop(request.CurrPage, request.CurrHole, pi);

                // set whether or not we can move up or down
                if (request.RaiseZoomPanPropertiesReady)
                    RaiseZoomPanPropertiesReady();

                _currentItemBatch.FindItemIndex(pi);

                // tell BG thread that we changed it
                new PreviewRequest2(this);
            }
            catch (System.Exception e)
            {
                Log.LogErr("Exception in MugCompositionController.HandleRotate: {0}", e.ToString());
            }
        }

        /// <summary>
        /// Shrinks the crop to 95% of its width and height around its centre, never below the
        /// minimum from ComputeMinCropSize, then commits it as the crop edit.
        /// </summary>
        public override void HandleZoomIn(FormBorderCompositionController2.AsyncRequest asyncReq)
        {
            if (_previewOnly)
                return;

            TemplateCompositionController.ZoomInRequest request = (TemplateCompositionController.ZoomInRequest)asyncReq;

            try
            {
                IProductItem pi = _productInstance.GetProductItems()[0];

                if (pi == null)
                    return;
                Roi roi = pi.ItemDataSupplier.RegionOfInterest;

                // Both limit states are captured before the change so the zoom/pan event fires
                // only when a button's enabled state may change.
                bool isZoomedInAlready = IsZoomedAllTheWayIn(pi);
                // At the limit nothing is edited, but the event still fires so the UI can refresh
                // its buttons.
                if (isZoomedInAlready)
                {
                    RaiseZoomPanPropertiesReady();
                    return;
                }

                bool isZoomedOutAlready = IsZoomedAllTheWayOut(roi);

                // Example: a region 0.8 wide at XLoc 0.1 becomes 0.76 wide, and XLoc becomes 0.1 +
                // (0.8 - 0.76) / 2 = 0.12, so the centre stays at 0.5.
                double newWidth = roi.Width * .95;
                double newHeight = roi.Height * .95;

                // Limit the zoom in to based on size of print
                double minWidth, minHeight;
                ComputeMinCropSize(pi, out minWidth, out minHeight);
                // Clamping keeps the current aspect ratio by deriving the other side from the
                // ratio of roi.Height to roi.Width.
                if (newWidth < minWidth)
                {
                    newWidth = minWidth;
                    newHeight = minWidth * (roi.Height / roi.Width);
                }
                if (newHeight < minHeight)
                {
                    newWidth = minHeight * (roi.Width / roi.Height);
                    newHeight = minHeight;
                }

                roi.XLoc = roi.XLoc + (roi.Width - newWidth) / 2;
                roi.YLoc = roi.YLoc + (roi.Height - newHeight) / 2;
                roi.Width = newWidth;
                roi.Height = newHeight;

                // make sure it is legal
                MakeRegionLegal(roi);

                // change the crop
                IEditImage iImage = pi.ItemDataSupplier as IEditImage;
                // The second argument is preserveUndo, so the crop change leaves no undo step;
                // EndEdit(true) commits it.
                IEditFormHelper hlpr = iImage.BeginEdit(EditNames.CropName, false);
                hlpr.WriteNamedRoiParameter(ParameterNames.CropRegion, roi);
                iImage.EndEdit(true);

                // set whether or not we can move in or out - there is an issue if the last zoom in resulted in the region being a 
                // little larger than .95 percent of the original - in this case we will set zoomedallwayin to true --> we must check this and deal with it
                if (IsZoomedAllTheWayIn(pi) || ((isZoomedOutAlready && !IsZoomedAllTheWayOut(roi))))
                    RaiseZoomPanPropertiesReady();

                // tell BG thread that we changed it
                new PreviewRequest2(this);
            }
            catch (System.Exception e)
            {
                Log.LogErr("Exception in MugCompositionController.HandleZoomIn: {0}", e.ToString());
            }
        }

        /// <summary>
        /// Grows the crop by 1/0.95 about its centre (0.76 back to 0.8), with no upper limit
        /// applied here; MakeRegionLegal then fits the region to the image.
        /// </summary>
        public override void HandleZoomOut(FormBorderCompositionController2.AsyncRequest asyncReq)
        {
            if (_previewOnly)
                return;

            TemplateCompositionController.ZoomOutRequest request = (TemplateCompositionController.ZoomOutRequest)asyncReq;

            try
            {
                IProductItem pi = _productInstance.GetProductItems()[0];

                if (pi == null)
                    return;

                Roi roi = pi.ItemDataSupplier.RegionOfInterest;

                bool isZoomedOutAlready = IsZoomedAllTheWayOut(roi);
                if (isZoomedOutAlready)
                {
                    RaiseZoomPanPropertiesReady();
                    return;
                }

                // Recorded so the event can fire when zooming in becomes possible again.
                bool isZoomedInAlready = IsZoomedAllTheWayIn(pi);

                double newWidth = roi.Width / .95;
                double newHeight = roi.Height / .95;

                roi.XLoc = roi.XLoc + (roi.Width - newWidth) / 2;
                roi.YLoc = roi.YLoc + (roi.Height - newHeight) / 2;
                roi.Width = newWidth;
                roi.Height = newHeight;

                // make sure it is legal
                MakeRegionLegal(roi);

                // change the crop
                IEditImage iImage = pi.ItemDataSupplier as IEditImage;
                IEditFormHelper hlpr = iImage.BeginEdit(EditNames.CropName, false);
                hlpr.WriteNamedRoiParameter(ParameterNames.CropRegion, roi);
                iImage.EndEdit(true);

                // there is an issue if the last zoom out resulted in the region being a 
                // little smaller than .95 percent of the original - in this case we will set zoomedallwayout to true --> we must check this and deal with it
                if (IsZoomedAllTheWayOut(roi) || ((isZoomedInAlready && !IsZoomedAllTheWayIn(pi))))
                    RaiseZoomPanPropertiesReady();

                // tell BG thread that we changed it
                new PreviewRequest2(this);
            }
            catch (System.Exception e)
            {
                Log.LogErr("Exception in MugCompositionController.HandleZoomOut: {0}", e.ToString());
            }
        }

        /// <summary>
        /// Pans the crop by 8 hole pixels per request, expressed as a fraction of the source.
        /// </summary>
        public override void HandleMove(FormBorderCompositionController2.AsyncRequest asyncReq)
        {
            if (_previewOnly)
                return;

            TemplateCompositionController.MoveRequest request = (TemplateCompositionController.MoveRequest)asyncReq;
            try
            {
                IProductItem pi = _productInstance.GetProductItems()[0];

                if (pi == null)
                    return;

                Roi roi = pi.ItemDataSupplier.RegionOfInterest;

                // When the crop cannot go that way, the request only refreshes the buttons.
                bool didntStart = !CanMove(roi, request.Direction);
                if (didntStart)
                {
                    RaiseZoomPanPropertiesReady();
                    return;
                }

                TemplateCompositionController.MoveDirection opposite = OppositeDirection(request.Direction);
                // Whether the opposite direction was blocked decides later whether its button
                // needs refreshing.
                bool wasNotMovable = !CanMove(roi, opposite);

                double newX;
                double newY;

                int holeWidth;
                int holeHeight;
                // Orientation is judged from the crop's own width and height fractions, not from
                // the hole.
                if (roi.Width >= roi.Height)
                {
                    holeWidth = LandscapeHoleWidth;
                    holeHeight = LandscapeHoleHeight; 
                }
                else
                {
                    holeWidth = PortraitHoleWidth;
                    holeHeight = PortraitHoleHeight;
                }

                // Example: 8 / 256 = 0.03125 of the width for landscape, and 8 / 272 ≈ 0.0294 of
                // the height for portrait.
                double moveByPixelsH = 8.0 / holeWidth;
                double moveByPixelsV = 8.0 / holeHeight;

                // LEFT moves the crop window towards larger X in the source, so the picture slides
                // left in the hole; UP likewise increases YLoc.
                switch (request.Direction)
                {
                    case TemplateCompositionController.MoveDirection.LEFT:
                        newX = roi.XLoc + moveByPixelsH;
                        roi.XLoc = newX;
                        break;

                    case TemplateCompositionController.MoveDirection.RIGHT:
                        newX = roi.XLoc - moveByPixelsH;
                        roi.XLoc = newX;
                        break;

                    case TemplateCompositionController.MoveDirection.UP:
                        newY = roi.YLoc + moveByPixelsV;
                        roi.YLoc = newY;
                        break;

                    case TemplateCompositionController.MoveDirection.DOWN:
                        newY = roi.YLoc - moveByPixelsV;
                        roi.YLoc = newY;
                        break;
                }

                // fit to image boundares 
               MakeRegionLegal(roi);

                // now change the crop
                IEditImage iImage = pi.ItemDataSupplier as IEditImage;
                IEditFormHelper hlpr = iImage.BeginEdit(EditNames.CropName, false);
                hlpr.WriteNamedRoiParameter(ParameterNames.CropRegion, roi);
                iImage.EndEdit(true);

                // check to see whether or not we should enable or disable the buttons
                bool cant = !CanMove(roi, request.Direction);
                if (cant || (wasNotMovable && CanMove(roi, opposite)))
                    RaiseZoomPanPropertiesReady();

                new PreviewRequest2(this);
            }
            catch (System.Exception e)
            {
                Log.LogErr("Exception in MugCompositionController.HandleZoomMove: {0}", e.ToString());
            }
        }

        /// <summary>
        /// Runs on the background thread. With no item, a copy of the plain mug is shown. Otherwise
        /// the item is rendered through the render queue, drawn onto the mug, and the composite is
        /// delivered. Any exception delivers null as the preview.
        /// </summary>
        protected override void HandlePreviewRequest(bool bSentPreviewStarted)
        {
            Image img = null;

            Image mugImage = null;

            try
            {
                if (_productInstance.NumberOfItemsInProduct == 0)
                {
                    // show default "NO PREVIEW" image (mug)
                    RaisePreviewReadyEvent(_mugImage.Clone() as Image);
                    return;
                }
                            
                //
                // Draw the product with its single image on a background image (mug)
                //
                RenderRequest rr = new RenderRequest("TemplateCompositionController::CreateUserImage", _productInstance.GetProductItems()[0].RenderProductItem(), null, 272, ImageSize.Display);
                // Blocks until the render thread has produced img.
                RenderThread.Queue.AddAndWait(rr, out img);

                mugImage = RenderImageOnMug(img);

                // Only the mug composite is passed on, so the intermediate render is released
                // here.
                img.Dispose();

                RaisePreviewReadyEvent(mugImage);
            }
            catch (System.Exception e)
            {
                Log.LogErr("Exception caught in MugCompositionController.CreateUserImage: {0}", e.ToString());

                if (img != null)
                {
                    img.Dispose();
                    img = null;
                }

                RaisePreviewReadyEvent(null);
            }
        }

		protected override string LoggingSource
		{
			get 
			{
                return "MugCompositionController";
			}
		}

        /// <summary>
        /// Sets the largest centred crop of the source that has the hole's aspect ratio, always
        /// using hole 0 of _frontProdDef. Example: a ratio of 1.5 and a 4000x3000 source give 4000
        /// by 2667, which as fractions is 1.0 by 0.889 at (0, 0.056).
        /// </summary>
        protected override void ApplyDefaultCrop(int pageIndex, int holeIndex, IProductItem pi)
        {
            try
            {           
                if (_previewOnly)
                    return;

                double holeWidthInInches = _frontProdDef.GetImageHoleCompositionWidth(0); // holeIndex
                double holeHeightInInches = _frontProdDef.GetImageHoleCompositionHeight(0); // holeIndex

                // Ratio of the hole's width to its height, after scaling each by the matching
                // canvas dimension.
                double requiredAR = (holeWidthInInches * (double)_frontProdDef.CanvasWidth) / (holeHeightInInches * (double)_frontProdDef.CanvasHeight);

                IImageDataSupplier ids = pi.ItemDataSupplier as IImageDataSupplier;
                IImageDataSupplier svc = ids.Supplier;                

                double origWidth = svc.Width;
                double origHeight = svc.Height;

                Orientation orient = svc.Orientation;

                // For a source stored a quarter turn rotated, width and height swap so the crop
                // fits the image as it is shown.
                if (orient == Orientation.Rotated90 || orient == Orientation.Rotated270)
                {
                    double temp = origWidth;
                    origWidth = origHeight;
                    origHeight = temp;
                }

                double srcPctWidth = origWidth;
                double srcPctHeight = origWidth / requiredAR;

                // Full width would be too tall, so the crop takes the full height and narrows the
                // width instead.
                if (srcPctHeight > origHeight)
                {
                    srcPctHeight = origHeight;
                    srcPctWidth = origHeight * requiredAR;
                }

                // Converts the pixel sizes to fractions of the source, the units Roi is built from
                // here.
                srcPctWidth = srcPctWidth / origWidth;
                srcPctHeight = srcPctHeight / origHeight;

                double srcPctX = 0.5 * (1.0 - srcPctWidth);
                double srcPctY = 0.5 * (1.0 - srcPctHeight);

                Roi crop = new Roi(srcPctX, srcPctY, srcPctWidth, srcPctHeight);

                IEditImage iImage = (pi.ItemDataSupplier as IEditImage);
                IEditFormHelper hlpr = iImage.BeginEdit(EditNames.CropName, false /*preserveUndo*/);
                hlpr.WriteNamedRoiParameter(ParameterNames.CropRegion, crop);
                ((IImageEditHelper)hlpr).UserApplied = false;
                // UserApplied is cleared before commit, so this crop is flagged as not applied by
                // the user.
                iImage.EndEdit(true);
            }
            catch (System.Exception e)
            {
                Log.LogErr("Exception caught in MugCompositionController.ApplyDefaultCrop: {0}", e.ToString());
            }
        }

		/// <summary>
		/// The base class sees a single-page layout with one hole.
		/// </summary>
		protected override int NumberOfPages 
		{
			get 
			{				
				return 1;
			}
		}
        
        protected override string GetBorderProductIdentifier(int pageIndex)
        {
            return _frontBorderIdentifier;
        }

        /// <summary>
        /// The border covers the whole page.
        /// </summary>
        protected override Roi GetBorderROI(int pageIndex)
        {
            return new Roi(0, 0, 1, 1);
        }

        protected override System.Drawing.Rectangle GetBorderRectangle(int pageIndex)
        {
            return _frontRect;
        }

        protected override int GetNumberOfImageHoles(int pageIndex)
        {
            return 1;
        }

		/// <summary>
		/// Get the ProductItem for the specified image hole. 
		/// Should only be called for image holes that are occupied. 
		/// </summary>
		/// <param name="pageIndex"></param>
		/// <param name="holeIndex"></param>
		/// <returns></returns>
		protected override IProductItem GetImageHoleInput(int pageIndex, int holeIndex)
		{
            // Ignores both indices: returns null when the product is empty and item 0 otherwise.
            if (_productInstance.NumberOfItemsInProduct == 0)
                return null;

            return _productInstance.GetProductItems()[0];
		}

        /// <summary>
        /// The single hole spans the whole preview area.
        /// </summary>
        protected override System.Drawing.Rectangle GetImageHoleRect(int pageIndex, int holeIndex)
        {
            return new Rectangle(0, 0, _previewImageWidth, _previewImageHeight);
        }

		/// <summary>
		/// Set the specified ProductItem into the active image hole
		/// </summary>
		protected override void InsertImageIntoActiveImageHole(IProductItem item)
		{
            // The default crop is applied before the item joins the product, so the first preview
            // already uses it.
            if (_previewOnly)
                return;

            int holeIndex = _activeImageHoleIndexForPage[0]; // pageIndex

            // Apply the default crop
            ApplyDefaultCrop(_frontIndex, holeIndex, item);

            try
            {
                _productInstance.AddProductItem(item);
            }
            catch (System.Exception e)
            {
                Log.LogErr("Error trying to add the product item to the product {0}", e.ToString());
            }
		}

		protected override void RemoveImageFromActiveImageHole()
		{
            if (_previewOnly)
                return;

            int holeIndex = _activeImageHoleIndexForPage[0]; // pageIndex

            // Removes item 0 from the product without deleting it from _mike.
            IProductItem pi = _productInstance.GetProductItems()[0];
            _productInstance.RemoveProductItem(pi);
		}
        
        /// <summary>
        /// Text cannot be added here; ProvideAddTextButton also returns false.
        /// </summary>
        public override void AddText() { }
        
        /// <summary>
        /// True when the active hole holds an image. Otherwise a modal message is shown and the
        /// result is false: the "Add" key when every hole is empty, the "Select" key when some
        /// holes are filled.
        /// </summary>
        public override bool OkayToShowEditPanelNow
        {
            get
            {
                IProductItem activePI = GetImageHoleInput(0, _activeImageHoleIndexForPage[0]);
                if (activePI != null)
                    return true;
                
                int numHoles = NumberOfImageHoles;

                int numNullPIs = 0;
                for (int i = 0; i < numHoles; i++)
                {
                    if (GetImageHoleInput(0, i) == null)
                        numNullPIs++;
                }

                string msg = "FormBorderComposition.SelectImageBeforeEditCard";
                if (numNullPIs == numHoles)
                    msg = "FormBorderComposition.AddImageBeforeEditCard";

                KioskMessageBox msgBox = new KioskMessageBox();
                msgBox.LabelDatabaseKeys = "Common.OK";
                msgBox.ButtonDatabaseKeys = "Dialog.Yellow.Button.Previous";
                msgBox.BackgroundDatabaseKey = "Dialog.Background.Question";
                msgBox.MessageDatabaseKey = msg;
                msgBox.AutoDismissButtonIndex = 0;
                msgBox.AutoDismissSeconds = 0;
                msgBox.ShowDialog();

                return false;
            }
        }

		/// <summary>
		/// Always landscape, so PreviewShouldBeLandscape is true and SetPreviewSize logs only when
		/// w &lt; h.
		/// </summary>
		public override OrientationEnum ProductOrientation 
        { 
            get
            {
                return OrientationEnum.Landscape;
            }
        }

        public override bool ProvideAddTextButton { get { return false; } }
        public override bool ProvideChangeInputButton { get { return true; } }
        /// <summary>
        /// Null means there is no prompt, which is the case when every hole is filled; otherwise
        /// returns the select-one key.
        /// </summary>
        public override string NeedImagesDialogMessageKey
        {
            get
            {
                int numImageHoles = NumberOfImageHoles;
                int numEmptyHoles = 0;
                for (int i = 0; i < numImageHoles; i++)
                {
                    IProductItem pi = GetImageHoleInput(0, i);

                    if (pi == null)
                        numEmptyHoles++;
                }

                if (numEmptyHoles == 0)
                {
                    // there are no empty holes, so this won't do anything
                    return null;
                }

                // there is an empty image hole so we can remove the XY on this message
                return "FormBatchScannerInput.ActionSelectOne";
            }
        }

        /// <summary>
        /// Setup runs only while _productInstance is null, i.e. on first entry or after deletion;
        /// later entries only reach the base. In preview-only mode the product must already be in
        /// State, otherwise this throws.
        /// </summary>
        protected override void HandleEnteringForm()
        {
            if (_productInstance == null)
            {
                // Clearing the cache first makes ProductDestination recompute from the current
                // State.
                _productDestination = null;
                _productDestination = ProductDestination;

                if (_previewOnly)
                {
                    _productInstance = base.State["current-product-instance"] as IProductInstance;

                    if (_productInstance == null)
                        throw new Exception("While in MugCompositionController, State[\"current-product-instance\"] not set to an object that implements IProductInstance");
                }
                else
                {
                    CreateTheProduct();
                }

                _activePageIndex = 0;

                _activeImageHoleIndexForPage = new int[1];
                _activeImageHoleIndexForPage[0] = 0;
            }

            base.HandleEnteringForm();
        }

        /// <summary>
        /// Setting the size also starts the background preview thread.
        /// </summary>
        public override Size PreviewSize
        {
		    set 
            {
                _previewImageWidth = value.Width;
                _previewImageHeight = value.Height;
                StartBgThread();
            }
        }

        /// <summary>
        /// Picks the landscape outline when the render is at least as wide as it is tall, stores
        /// the outline in _path and its bounds in _rectF, then composes the image.
        /// </summary>
        private Image RenderImageOnMug(Image userImage)
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            path.StartFigure();
            if (userImage.Width >= userImage.Height)
            {
                path.AddCurve(CurveL1);
                path.AddLine(PointL1, PointL2);
                path.AddCurve(CurveL2);
            }
            else
            {
                path.AddCurve(CurveP1);
                path.AddLine(PointP1, PointP2);
                path.AddCurve(CurveP2);
            }
            path.CloseFigure();
            _path = path;
            _rectF = path.GetBounds();

            return RedrawImage(userImage);
        }

        /// <summary>
        /// draw a 2D image using a unified image and fill logic
        /// </summary>
        private Image RedrawImage(Image userImage)
        {
            // Draws on a fresh clone each time so _mugImage stays unmarked; the user image is
            // stretched to the outline's bounds and clipped to the outline. A null input is
            // returned as null.
            if (userImage != null)
            {
                Bitmap bitmap = _mugImage.Clone() as Bitmap;

                System.Drawing.Graphics graph = Graphics.FromImage(bitmap);
                graph.SetClip(_path);
                graph.DrawImage(userImage, _rectF);

                return bitmap;
            }

            return userImage;
        }

        /// <summary>
        /// This method will go through all items of the product and remove them from the product,
        /// remove the product, then set _productInstance to null.
        /// </summary>
        private void DeleteTheProduct()
        {
            try
            {
                if (_previewOnly)
                    return;

                if (_productInstance == null)
                    return;

                // Iterates over a new list so that removing items from the product doesn't change
                // what is being enumerated.
                List<IProductItem> pitems = new List<IProductItem>(_productInstance.GetProductItems());

                foreach (IProductItem pitem in pitems)
                {
                    if (pitem != null)
                    {
                        _productInstance.RemoveProductItem(pitem);
                        _mike.DeleteItem(pitem);
                    }
                }

                // Quantity drops to zero before the product is removed from and deleted by _mike.
                _productInstance.Quantity = 0;
                _mike.RemoveProduct(_productInstance);
                _mike.DeleteProduct(_productInstance);
            }
            catch (System.Exception e)
            {
                Log.LogErr("MugCompositionController.DeleteTheProduct caught an exception: {0}", e.ToString());
            }
            finally
            {
                // Runs on every exit, including the early returns, so in preview-only mode the
                // reference is dropped without deleting the shared product.
                _productInstance = null;
            }
        }

        /// <summary>
        /// Cached once non-empty. Otherwise asks ProductSupportMgr for the destinations of the
        /// product class and media type and keeps the first one; if none are found it stays empty,
        /// so the lookup repeats on the next call.
        /// </summary>
        private string ProductDestination
        {
            get
            {
                if (_productDestination != null && _productDestination.Length > 0)
                    return _productDestination;

                String productClass = (string)base.State["CURRENTPRODUCTID"];
                String mediaType = (string)base.State["media-type"];
                String appName = (string)base.State["application-name"];

                _productDestination = "";

                string[] dests;
                bool behindTheCounter = false;

                // A missing or non-string Destination entry throws inside this try and is
                // swallowed, leaving behindTheCounter false.
                try
                {
                    string dest = (string)base.State["Destination"];
                    if (dest.Equals("BehindTheCounterThermal"))
                    {
                        behindTheCounter = true;
                    }
                }
                catch
                {

                }

                ProductSupportMgr.Mgr.GetProductDestinationsAvailable(productClass, mediaType, behindTheCounter, out dests);
                if (dests != null && dests.Length > 0)
                {
                    _productDestination = dests[0];
                }

                Log.LogInfo("DuplexGreetingCompositionController.CreateTheProduct - destination = \"{0}\"", _productDestination);
                return _productDestination;
            }
        }

        /// <summary>
        /// this method will create a new "PRODUCT" both BOProduct and MIKEProduct.
        /// </summary>
        private void CreateTheProduct()
        {
            // Builds the product through _mike from State values and registers it with AddProduct;
            // on a null result or an exception, _productInstance keeps its previous value.
            try
            {
                if (_previewOnly)
                    return;

                String productClass = (string) base.State["CURRENTPRODUCTID"];
				String mediaType = (string) base.State["media-type"];
				String appName = (string) base.State["application-name"];
				
				String productDestination = this.ProductDestination;

                IProductInstance newProd = _mike.CreateProduct(productClass, productDestination, mediaType, appName);
                
                if (newProd == null)
                {
                    Log.LogErr("MugCompositionController.CreateTheProduct - MIKE.CreateProduct(\"{0}\",\"{1}\",\"{2}\",\"{3}\") returned null", productClass, productDestination, mediaType, appName);
                    return;
                }
                
                _mike.AddProduct(newProd);

                _productInstance = newProd;
            }
            catch (System.Exception e)
            {
                Log.LogErr("Exception caught in MugCompositionController.CreateTheProduct: {0}", e.ToString());
            }
        }


        /// <summary>
        /// Adds the item as given, without the default crop that InsertImageIntoActiveImageHole
        /// applies.
        /// </summary>
        protected override void HandleInsertImage(FormBorderCompositionController2.AsyncRequest asyncReq)
        {
            try
            {
                if (_previewOnly)
                    return;

                TemplateCompositionController.InsertImageRequest request = (TemplateCompositionController.InsertImageRequest)asyncReq;

                _productInstance.AddProductItem(request.InsertedProductItem);
            }
            catch (System.Exception e)
            {
                Log.LogErr("Exception caught in MugCompositionController.HandleInsertImage: {0}", e.ToString());
            }
        }

        /// <summary>
        /// Removes item 0 if there is one; the item itself is not deleted from _mike.
        /// </summary>
        protected override void HandleRemoveImage(FormBorderCompositionController2.AsyncRequest asyncReq)
        {
            try
            {
                if (_previewOnly)
                    return;

                if (_productInstance.NumberOfItemsInProduct > 0)
                {
                    IProductItem pi = _productInstance.GetProductItems()[0];
                    _productInstance.RemoveProductItem(pi);
                }
            }
            catch (System.Exception e)
            {
                Log.LogErr("Exception caught in MugCompositionController.HandleRemoveImage: {0}", e.ToString());
            }
        }

        protected override void HandleChangeActiveHole(FormBorderCompositionController2.AsyncRequest asyncReq)
        {
            // There's only one hole!
        }

        /// <summary>
        /// These flush requests need no handling in this controller.
        /// </summary>
        protected override void HandleFlushCachedImage(FormBorderCompositionController2.AsyncRequest asyncReq) { }

        protected override void HandleFlushCachedBorder(FormBorderCompositionController2.AsyncRequest asyncReq) { }

        protected override void HandleFlushPreviewWithoutHighlight(FormBorderCompositionController2.AsyncRequest asyncReq) { }

        #region ICreateDuplexGreetingPreview Members
        /// <summary>
        /// Preview-only entry point that may run only once, before any product is attached; it sets
        /// the navigator and then calls EnteringForm.
        /// </summary>
        public void Init(Navigator navigator)
        {
            if (!_previewOnly)
                throw new Exception("MugCompositionController -- ICreateDuplexGreetingPreview.Init can only be called when the controller was constructed for PREVIEW-ONLY mode");

            if (_productInstance != null)
                throw new Exception("MugCompositionController -- ICreateDuplexGreetingPreview.Init appears to have been called more than once.");

            base.SetNavigator(navigator);

            EnteringForm();
        }

        public bool PreviewShouldBeLandscape
        {
            get 
            {
                if (!_previewOnly)
                    throw new Exception("MugCompositionController -- ICreateDuplexGreetingPreview.PreviewShouldBeLandscape can only be called when the controller was constructed for PREVIEW-ONLY mode");

                return ProductOrientation == OrientationEnum.Landscape;
            }
        }

        /// <summary>
        /// Taken from DesiredPreviewArea.
        /// </summary>
        public Size GetDesiredPreviewSize()
        {
            return DesiredPreviewArea.Size;
        }

        /// <summary>
        /// Callable once, and only in preview-only mode; an orientation mismatch is only logged,
        /// and the size is applied through PreviewSize, which starts the background thread.
        /// </summary>
        public void SetPreviewSize(int w, int h)
        {
            if (!_previewOnly)
                throw new Exception("DuplexGreetingCompositionController -- ICreateDuplexGreetingPreview.SetPreviewSize can only be called when the controller was constructed for PREVIEW-ONLY mode");

            if (_previewImageWidth != 0 || _previewImageHeight != 0)
                throw new Exception("MugCompositionController -- ICreateDuplexGreetingPreview.SetPreviewSize appears to have been called after the preview size was already set");

            if (ProductOrientation == OrientationEnum.Landscape)
            {
                if (w < h)
                    Log.LogInfo("MugCompositionController({0},{1}) called for landscape preview", w, h);
            }
            else
            {
                if (w > h)
                    Log.LogInfo("MugCompositionController({0},{1}) called for portrait preview", w, h);
            }

            PreviewSize = new Size(w, h);
        }

        /// <summary>
        /// The finished preview comes back through OnPreviewImageReady.
        /// </summary>
        public void GeneratePreviewImage()
        {
            NeedPreviewImage();
        }
        #endregion ICreateDuplexGreetingPreview Members
    }
}
