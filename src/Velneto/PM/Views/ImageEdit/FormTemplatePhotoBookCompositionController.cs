/*
 * Drives a kiosk screen where the user fills the image holes of one or more template products with
 * pictures from a thumbnail batch, then adjusts each picture's crop by zoom, pan and rotate.
 * EnteringForm builds the product instances through MIKE, restores or creates the thumbnail batch
 * and starts a background STA thread running RenderQueueProc. The UI-side calls ZoomIn, MoveLeft,
 * RotateActiveImage, NeedPreviewImage and NeedPreviewImage2(bool) only append an AsyncJobRequest
 * to _asyncJobList under its SyncRoot and signal _asyncJobAddedEvent. The worker applies the
 * queued crop edits, collapses the queue into one render job, composites the preview and raises
 * PreviewStart, PreviewReady and ZoomPanPropertiesReady. HandleAction, HandlePrevious,
 * HandleStartOver, both edit navigations and ChangeDevice each set _asyncQueueThreadEndEvent so
 * the worker stops before the screen is left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using ProductInstance = Velneto.PM.MIKEObjects.ProductInstance;
using Velneto.PM.Common.Session;
using Velneto.PM.Views.Preview;
using Velneto.PM.Views.SelectionViews;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.LayeredCompositeUtilities;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// Summary description for FormTemplatePhotoBookCompositionController.
	/// </summary>
	[System.CLSCompliant(false)]   // uses IRenderable
	public class FormTemplatePhotoBookCompositionController : KioskFormController,
                                                      FormTemplatePhotoBookComposition.IController,
                                                      FormTemplatePhotoBookComposition.IController2,
                                                      FormBorderCompositionEditPanel.IController
	{
        // ItemBatchInformation holds broken thumbnails in memory- but it IS capable
        // to handle multipage calendar pickup..
        /// <summary>
        /// this the batch information
        /// </summary>
        protected ItemBatchInformation _currentItemBatch = null ;
        /// <summary>
        /// Null means the screen has not built its products yet; EnteringForm creates products only
        /// while this is null, and HandleAction and the no-images path reset it so the next entry
        /// rebuilds.
        /// </summary>
        protected BatchInformation _currentBatch = null;

		/// <summary>
		/// this is the product identifier
		/// </summary>
		private string _defaultProductID;
	
		/// <summary>
		/// Edge length passed to the thumbnail cache when it is created; the ThumbnailSize setter
		/// falls back to 100 for zero or negative values.
		/// </summary>
		private int _thumbnailSize = 100;
		/// <summary>
		/// Fetched once from the task session and kept, so returning from the edit screen reuses
		/// the same instance that owns the product items.
		/// </summary>
		private MIKE _mike = null;
		private LoggingHelper _logger = null;
		/// <summary>
		/// Page of thumbnails the view shows; ThumbnailCache_OnImageReady drops thumbnails that
		/// arrive for any other page.
		/// </summary>
		private int _currentPage = 0;
		/// <summary>
		/// Created lazily by the ThumbnailCache property and set back to null by
		/// DeleteThumbnailCaches so the next access builds a fresh cache.
		/// </summary>
		private ThumbnailCache _thumbCache = null;
		/// <summary>
		/// Set by the view through PageSize; it is captured when the cache is created and again
		/// when caching starts, so it must be set before the first page is requested.
		/// </summary>
		private int _thumbsPerPage;
		/// <summary>
		/// Pixel size of the preview area set by the view; it sizes the composite canvas, the
		/// border fit in RefreshBorderSizeAttributes and the pan step.
		/// </summary>
		private Size _previewSize = Size.Empty; 
		/// <summary>
		/// One instance per product ID of the selection list, or a single instance; every
		/// per-product array below is indexed the same way.
		/// </summary>
		private IProductInstance[] _product = null;
		/// <summary>
		/// Template definitions parallel to _product, giving page size and image hole geometry.
		/// </summary>
		private ProductInfo.ProductDefinition[] _productDefinition = null;
		// Added to support backup, startover operation
		private int _curIndex;  // index into the current selected _product[]
		/// <summary>
		/// Also the loop bound for AllImageHolesFilled and the limit for NextProduct.
		/// </summary>
		private int _numProducts;  // number of instances of _product[]
		private int _activeImageHole = 0; // Index of the image hole that the user is adding an image to.
		// Border related variables
		private double _zoomInPercent = 0.05;
		/// <summary>
		/// Zoom-out divides width and height by (1 - 0.05), which exactly reverses one zoom-in
		/// step.
		/// </summary>
		private double _zoomOutPercent = 0.05;
		/// <summary>
		/// Zoom-in is refused once the larger crop side, in normalized units, is at or below this
		/// value.
		/// </summary>
		private double _minCropSize = 0.5;
		/// <summary>
		/// Last composite without the red reticle; jobs that need no re-render clone it and redraw
		/// only the reticle, so it must exist before such a job runs.
		/// </summary>
		private System.Drawing.Image _previewImageWithoutHighlight = null;
		/// <summary>
		/// The six move/zoom flags are recomputed by CheckContraints after each crop change and
		/// read by the edit panel after ZoomPanPropertiesReady.
		/// </summary>
		private bool _canZoomIn = true;
		private bool _canZoomOut = true;
		private bool _canMoveRight = true; 
		private bool _canMoveLeft = true;
		private bool _canMoveUp = true;
		private bool _canMoveDown = true;
		/// <summary>
		/// Copied into each render job; true forces a full re-render, false lets the worker reuse
		/// _previewImageWithoutHighlight. RaisePreviewReady clears it.
		/// </summary>
		private bool _previewImageWithoutHighlightNeedsUpdate = true;

		private ProductSelectionList _creativeList;
		/// <summary>
		/// Pan step in preview pixels, converted to normalized crop units by dividing by the
		/// preview size.
		/// </summary>
		private int _panNumOfPixels = 8;

		private string _productIdentifier;
		private string _baseProductIdentifier;
		/// <summary>
		/// Maps an original batch item identifier to the number of holes currently filled with a
		/// clone of it; saved to State so the count survives going to the edit screen and back.
		/// </summary>
		private Hashtable _productItemTally = new Hashtable();

		private Roi[] _productCrops = null;
		private System.Drawing.Image[] _borderImage = null;
		private System.Drawing.Image[] _userImage = null;
		private Roi[] _imageHoleRegion = null;
		/// <summary>
		/// Pixel size of each product page when fitted into the preview; null until CreateProducts
		/// runs, and CreateProducts treats null as "products not yet created".
		/// </summary>
		private Size[] _borderSizeArray = null;
		private TemplateInfo _borderInfo = new TemplateInfo();
		private int[] _userImageOriginalFullResH = null;
		private int[] _userImageOriginalFullResW = null;
		private int[] _userImageFullResW = null;
		private int[] _userImageFullResH = null;
		/// <summary>
		/// Per-product longest rendered dimension, used as the size cap when the whole product is
		/// rendered for the preview.
		/// </summary>
		private uint[] _maxSize = null;
        /// <summary>
        /// Job queue shared by the UI thread and the render worker; every access is made while
        /// holding its SyncRoot.
        /// </summary>
        private ArrayList _asyncJobList = new ArrayList();
        /// <summary>
        /// Auto-reset, so each Set wakes the worker for one pass; several Sets before the worker
        /// waits count as one.
        /// </summary>
        private AutoResetEvent _asyncJobAddedEvent = new AutoResetEvent(false);
        /// <summary>
        /// Set on every exit path to stop the worker; EnteringForm resets it before starting a new
        /// worker thread.
        /// </summary>
        private AutoResetEvent _asyncQueueThreadEndEvent = new AutoResetEvent(false);
        private Thread _asyncJobQueueThread;
        /// <summary>
        /// True only on a fresh entry; EnteringForm clears it when returning with an existing batch
        /// or when no images are found.
        /// </summary>
        bool _shouldPlayAudio = false;
        bool _shouldPlayEditPanelAudio = false;


        /// <summary>
        /// Initializes a new instance of the <see cref="FormTemplatePhotoBookCompositionController"/> class.
        /// </summary>
        /// <param name="navigator">The navigator.</param>
		public FormTemplatePhotoBookCompositionController(Navigator navigator)
			: base(navigator)
		{
			_logger = new LoggingHelper("FormTemplatePhotoBookCompositionController");
		}

		/// <summary>
		/// Completes the screen only when every hole of every product is filled; otherwise nothing
		/// happens.
		/// </summary>
		public override void HandleAction()
		{
			if(this.AllImageHolesFilled)
			{
				// we are done.

				if (CurrentProduct.Quantity == 0) {
					CurrentProduct.Quantity = 1;
				}
	
				// Caching is stopped and its handler detached before the cache is disposed further
				// down.
				StopCachingThumbnails();			
				// Products, crops, image sizes and caps are handed to the next screen through
				// State.
				State["productInstance-array"] = _product;
				State["current-PI-index"] = this.CurrentProductIndex;
				State["num-productInstance"] = _numProducts;
				State["productDefinition-array"] = _productDefinition;
				State["fbc-productCrops"] = _productCrops;
				State["fbc-userImages"] = _userImage;
				State["fbc-imageHoleRegion"] = _imageHoleRegion;
				State["fbc-borderSizeArray"] = _borderSizeArray;
				State["fbc-userImageOriginalFullResH"] = _userImageOriginalFullResH;
				State["fbc-userImageOriginalFullResW"] = _userImageOriginalFullResW;
				State["fbc-userImageFullResW"] = _userImageFullResW;
				State["fbc-userImageFullResH"] = _userImageFullResH;
				State["fbc-maxSize"] = _maxSize;

                // Clearing the batch makes the next EnteringForm rebuild products instead of
                // reusing these.
                this._currentBatch = null;

				
				State["productInstance-array"] = _product;
				State["num-productInstance"] = _numProducts;
				State["productDefinition-array"] = _productDefinition;
				State["context-batch-info"] = _currentItemBatch;
				State["context-product-tally"] = _productItemTally;

				DeleteThumbnailCaches();

                // Stops the render worker before navigating so it no longer touches the product
                // arrays.
                _asyncQueueThreadEndEvent.Set();

				Navigate("continue");
			}
		}

		/// <summary>
		/// Backs out of the screen: drops cached previews and batch, removes every State key this
		/// screen and its predecessors set, and deletes the created product items.
		/// </summary>
		public override void HandlePrevious()
		{
			_previewImageWithoutHighlight = null;
			_previewImageWithoutHighlightNeedsUpdate = true;
			_currentBatch = null;
			_currentItemBatch = null;
			_currentPage = 0;

			State.Remove("current-PI-index");
			State.Remove("productInstance-array");
			State.Remove("productDefinition-array");
			State.Remove("num-productInstance");
			State.Remove("context-batch-info");
			State.Remove("borderset-index");
			// Goes through the CurrentProductIndex setter, which calls ProductChanged only when
			// the index was not already 0.
			this.CurrentProductIndex = 0;
			State.Remove("coversheet-use");
			State.Remove("cover-sheet-added");
			State.Remove("context-product-tally");
			State.Remove("fbc-creativeList");

			// delete the instances we used..
			if(_product != null)
			{
				// Each slot is set to null before its item is deleted from MIKE, and the quantity
				// is zeroed, so the instances no longer order anything.
				foreach (IProductInstance pi in _product)
				{
					if(pi != null)
					{
						for(int i = 0; i < pi.NumberOfItemsInProduct; i++)
						{
							IProductItem item2delete = pi[i];
							pi[i] = null;
							if(item2delete != null)
								_mike.DeleteItem(item2delete);
						}
						pi.Quantity = 0;
					}
				}
			}

			// Clear the created cached items.
			DeleteThumbnailCaches();
			// Returns the task session to the checkpoint named "appmgr".
			RestoreSessionCheckpoint();

			_asyncQueueThreadEndEvent.Set();

			base.HandlePrevious();
		}

        /// <summary>
        /// Start over only discards preview and thumbnail state and stops the worker; the base
        /// class handles the rest.
        /// </summary>
        public override bool HandleStartOver()
        {
            _previewImageWithoutHighlight = null;
            _previewImageWithoutHighlightNeedsUpdate = true;

            DeleteThumbnailCaches();

            _asyncQueueThreadEndEvent.Set();

            return base.HandleStartOver();
        }

        #region Border functions
        /// <summary>
        /// Captures the current product and hole on the calling thread so the queued job renders
        /// the selection as it was at request time.
        /// </summary>
        public void NeedPreviewImage2(bool refresh)
        {
            int productIndex = this.CurrentProductIndex;
            int holeIndex = this.ActiveImageHole;
            NeedPreviewImage2(refresh, productIndex, holeIndex);
        }

        /// <summary>
        /// Queues a MultiHole render job; refresh forces the border to be fetched again, and the
        /// current needs-update flag decides whether the worker re-renders or only redraws the
        /// reticle.
        /// </summary>
        private void NeedPreviewImage2(bool refresh, int productIndex, int imageHole)
        {
            AsyncJobRequest job = new AsyncJobRequest(this, AsyncJobRequest.JobType.MultiHole, productIndex, imageHole, refresh, this._previewImageWithoutHighlightNeedsUpdate);

            bool lockWasTaken = false;
            object temp = this._asyncJobList.SyncRoot;
            try
            {
                // The Enter overload with a ref flag lets the finally block exit the monitor only
                // when the lock was really taken.
                Monitor.Enter(temp, ref lockWasTaken);
                this._asyncJobList.Add(job);
            }
            finally
            {
                if (lockWasTaken) Monitor.Exit(temp);
            }

            // Wakes RenderQueueProc; the job itself is read from the list, not from the event.
            this._asyncJobAddedEvent.Set();
        }

        /// <summary>
        /// Runs on the render worker for MultiHole jobs: either redraws the reticle on the cached
        /// composite or rebuilds the composite from the border bitmap and the rendered user image,
        /// caching it without the reticle.
        /// </summary>
        public System.Drawing.Image NeedPreviewImage2(AsyncJobRequest renderJobRequest)
        {
            int productIndex = renderJobRequest.ProductIndex;
            int imageHole = renderJobRequest.HoleIndex;
            // A refresh always implies a full re-render, so the job is upgraded before the branch
            // below.
            if (renderJobRequest.Refresh)
            {
                renderJobRequest.UpdatePreviewImage = true;
            }

            if (!renderJobRequest.UpdatePreviewImage)
            {
                // Fast path: clone the cached composite so the cache itself never gets the reticle
                // drawn onto it.
                System.Drawing.Image newImage2 = this._previewImageWithoutHighlight.Clone() as System.Drawing.Image;
                using (Graphics g = Graphics.FromImage(newImage2))
                {
                    DrawReticle(productIndex, g);
                }

                return newImage2;
            }
            else
            {
                System.Drawing.Image returnImage= null;
				
				try
				{

                // Gives the border bitmap plus the user image placement as fractions of the border
                // size.
                BorderInfo border = GetBorderInfo(renderJobRequest.Refresh, productIndex, imageHole);
                this._borderSizeArray[0] = new Size(border.borderW, border.borderH);

                Bitmap bmp = new Bitmap(this._previewSize.Width, this._previewSize.Height);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    // The canvas is first filled with a fixed opaque background colour so areas
                    // outside the page are not transparent.
                    using (Brush br = new SolidBrush(Color.FromArgb(255, 231, 232, 234)))
                    {
                        g.FillRectangle(br, 0, 0, bmp.Width, bmp.Height);
                    }

                    // Render cap is the larger of the user image's pixel height and width inside
                    // the border, rounded by adding 0.5; for a 600x400 border with userImageW 0.5
                    // and userImageH 0.9, 400*0.9 = 360 beats 600*0.5 = 300, so the cap is 360.
                    uint tempMaxSize = (uint)((border.borderH * border.userImageH > border.borderW * border.userImageW) ? (double)border.borderH * (double)border.userImageH + 0.5 : border.borderW * border.userImageW + 0.5);
                    RenderRequest req = new RenderRequest("FormBorderCompositionController::NeedPreviewImage2", this.CurrentProduct[imageHole].RenderProductItem(), null, tempMaxSize, ImageSize.Display);

                    System.Drawing.Image userImage = null;
                    // Blocks the worker until the render thread returns the user image for this
                    // hole.
                    RenderThread.Queue.AddAndWait(req, out userImage);
					
                    // Offsets that centre the border on the canvas; a 600x400 border in an 800x600
                    // preview starts at (100, 100).
                    int userImageX = (this._previewSize.Width - border.borderW) / 2;
                    int userImageY = (this._previewSize.Height - border.borderH) / 2;

                    // draw user image first
                    g.CompositingMode = CompositingMode.SourceCopy;
                    // SourceCopy writes the user image pixels directly; its position is the border
                    // origin plus the fractional offsets, so userImageX 0.1 on a 600-wide border
                    // adds 60 pixels.
                    g.DrawImage(userImage, 
                                    (int)(userImageX + border.userImageX * border.borderW + 0.5), 
                                    (int)(userImageY + border.userImageY * border.borderH + 0.5));

                    // draw border image second
                    g.CompositingMode = CompositingMode.SourceOver;

                    g.DrawImageUnscaled(border.img, 
                                        userImageX,
                                        userImageY,
                                        border.borderW,
                                        border.borderH);
                    // Both temporaries are disposed here; the border bitmap is a clone from
                    // GetBorderInfo, so its cached copy stays valid.
                    DeleteImage(userImage);
                    DeleteImage(border.img);
                }

                // The composite without reticle is kept for later fast-path jobs, and a clone gets
                // the reticle so the returned image and the cache are separate objects.
                this._previewImageWithoutHighlight = bmp;

                returnImage = bmp.Clone() as System.Drawing.Image;
                using (Graphics g = Graphics.FromImage(returnImage))
                {
                    DrawReticle(productIndex, g);
                }
            }
            catch (Exception ex)
            {
                // On any failure the job returns null, and RenderQueueProc still raises
                // PreviewReady with that null.
                _logger.LogErr("Error in NeedPreviewImage2" + ex.ToString());
                returnImage = null;
            }
                return returnImage;
            }
        }

		/// <summary>
		/// Queues a Product job with refresh set, rendering the whole current product rather than
		/// one hole.
		/// </summary>
		public void NeedPreviewImage()
		{
            int productIndex = this.CurrentProductIndex;
            int imageHole = this.ActiveImageHole;

            AsyncJobRequest job = new AsyncJobRequest(this, AsyncJobRequest.JobType.Product, productIndex, imageHole, true, this._previewImageWithoutHighlightNeedsUpdate);
            
            bool lockWasTaken = false;
            object temp = this._asyncJobList.SyncRoot;
            try
            {
                Monitor.Enter(temp, ref lockWasTaken);
                this._asyncJobList.Add(job);
            }
            finally
            {
                if (lockWasTaken) Monitor.Exit(temp);
            }

            this._asyncJobAddedEvent.Set();
		}

        /// <summary>
        /// Runs on the render worker for Product jobs: renders the whole product, centres it on a
        /// filled canvas, caches it without the reticle and returns it with the reticle drawn.
        /// </summary>
        public System.Drawing.Image NeedPreviewImageImpl(AsyncJobRequest renderJobRequest)
		{
            try
            {
                System.Drawing.Image returnImage = null;

                int renderProductIndex = renderJobRequest.ProductIndex;

                // Same fast path as NeedPreviewImage2: reuse the cached composite and add only the
                // reticle.
                if (!renderJobRequest.UpdatePreviewImage)
                {
                    System.Drawing.Image newImage = this._previewImageWithoutHighlight.Clone() as System.Drawing.Image;
                    using (Graphics g = Graphics.FromImage(newImage))
                    {
                        DrawReticle(renderProductIndex, g);
                    }

                    return newImage;
                }
                else
                {
                    // Removes any still-pending preview request of the same name so only the
                    // newest one renders.
                    RenderThread.Queue.Delete("FormBorderCompositionController+preview");
                    // The product is rendered at display resolution, capped at the product's
                    // longest preview dimension from RefreshBorderSizeAttributes.
                    RenderRequest preview = new RenderRequest("FormBorderCompositionController+preview", 
                                                          GetActiveRenderable(renderProductIndex),
                                                          null, _maxSize[renderProductIndex]);
                    preview.InputRes = ImageSize.Display;
                    RenderThread.Queue.AddAndWait(preview, out returnImage);

                    Bitmap bmp = new Bitmap(this._previewSize.Width, this._previewSize.Height);
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        using (Brush br = new SolidBrush(Color.FromArgb(255, 231, 232, 234)))
                        {
                            g.FillRectangle(br, 0, 0, bmp.Width, bmp.Height);
                        }

                        // Centres the rendered product; an image 750x600 in an 800x600 preview
                        // lands at (25, 0).
                        int userImageX = (this._previewSize.Width - returnImage.Width) / 2;
                        int userImageY = (this._previewSize.Height - returnImage.Height) / 2;

                        g.CompositingMode = CompositingMode.SourceOver;
                        g.DrawImageUnscaled(returnImage, userImageX, userImageY, returnImage.Width, returnImage.Height);
                    }

					// The previous cached composite is disposed before being replaced so its
					// bitmap memory is released.
					if ( _previewImageWithoutHighlight != null )
					{
						_previewImageWithoutHighlight.Dispose();
						_previewImageWithoutHighlight = null;
					}

                    this._previewImageWithoutHighlight = bmp.Clone() as System.Drawing.Image;

                    returnImage = bmp;

                    using (Graphics g = Graphics.FromImage(returnImage))
                    {
                        DrawReticle(CurrentProductIndex, g);
                    }

                    return returnImage;
                }
            }
            catch (System.Exception)
            {

            }

            return null;
		}

		/// <summary>
		/// After leaving the edit panel the composite is still current, so only the reticle is
		/// redrawn around the next empty hole, if any.
		/// </summary>
		public void EditingDone()
		{
			this._previewImageWithoutHighlightNeedsUpdate = false;

			// Moves to the next empty hole; if all are filled the active hole stays where it was.
			int holeIndex = GetNextEmptyImageHole();
				if (holeIndex != -1)
				{
					this._activeImageHole = holeIndex;
				}

			RaiseEditingDoneEvent();
		
			// Refresh false with the flag cleared above makes the worker take the reticle-only
			// path.
			NeedPreviewImage2(false);
		
		}

		/// <summary>
		/// Queues a Rotate job; the worker applies the rotation and then turns the job into a
		/// MultiHole re-render.
		/// </summary>
		public void RotateActiveImage()
		{
            int productIndex = this.CurrentProductIndex;
            int imageHole = this._activeImageHole;
            AsyncJobRequest job = new AsyncJobRequest(this, AsyncJobRequest.JobType.Rotate, productIndex, imageHole);
            
            bool lockWasTaken = false;
            object temp = this._asyncJobList.SyncRoot;
            try
            {
                Monitor.Enter(temp, ref lockWasTaken);
                this._asyncJobList.Add(job);
            }
            finally
            {
                if (lockWasTaken) Monitor.Exit(temp);
            }

            this._asyncJobAddedEvent.Set();
		}

        /// <summary>
        /// Runs on the render worker: rotates the clone in the hole by 90 degrees, resets its
        /// default crop, then brings the original batch item to the same orientation so its
        /// thumbnail matches.
        /// </summary>
        public void DoRotate(AsyncJobRequest asyncJobRequest)
        {
            int productIndex = asyncJobRequest.ProductIndex;
            int activeHole = asyncJobRequest.HoleIndex;

			try
			{
				// The clone is rotated first, and its default crop reapplied because the old crop
				// was relative to the unrotated image.
				MIKE.RotateItem(_product[productIndex][activeHole], 90, true);
				IProductInfo prodInfo = _product[productIndex].RenderProduct() as IProductInfo;
				prodInfo.ApplyDefaultCrop(activeHole);


                this._previewImageWithoutHighlightNeedsUpdate = true; // we need to re-render this

				// The reorient edit is only read, so EndEdit(false) discards the edit session
				// without saving.
				IEditImage ei = _product[productIndex][activeHole].ItemDataSupplier  as IEditImage;
				IEditFormHelper ei_reorient = ei.BeginEdit(EditNames.ReorientName, false);
				int rotationValue = ei_reorient.ReadNamedIntParameter(ParameterNames.Rotation);
				int minRotationValue = ei_reorient.ReadNamedIntParameter(ParameterNames.MinRotation);

				// get the modul of the rotation
				int modulRot = rotationValue - minRotationValue;

				ei.EndEdit(false);
				// The clone carries the identifier of the batch item it was made from, set in
				// ImageSelected.
				ProductItemIdentifier itemId = (ProductItemIdentifier)_product[productIndex][activeHole].ClientData["OriginalProductItemIdentifier"];
				IProductItem originalProdItem = this._mike.ConvertProductItemID(itemId);

				ei = originalProdItem.ItemDataSupplier as IEditImage;
				ei_reorient = ei.BeginEdit(EditNames.ReorientName, false);
				int orRotationValue = ei_reorient.ReadNamedIntParameter(ParameterNames.Rotation);
				int orMinRotationValue = ei_reorient.ReadNamedIntParameter(ParameterNames.MinRotation);

				// get the modul of the rotation
				int orModulRot = orRotationValue - minRotationValue;

				ei.EndEdit(false);


				// Quarter-turn difference between clone and original, wrapped into 0..3; a clone
				// offset of 0 with an original offset of 3 gives -3, then 1, so the original turns
				// 90 degrees.
				int valueToAdd = modulRot - orModulRot;

				if(valueToAdd < 0)
					valueToAdd = 4 + valueToAdd;
			
				// rotate
				// the other item is already rotated in original
				MIKE.RotateItem(originalProdItem, 90 * valueToAdd, true);

                // The original's cached thumbnail is flushed so the grid re-renders it in the new
                // orientation.
                int thumbIndex = _currentItemBatch.FindItemIndex(originalProdItem);
                if (thumbIndex != -1)
                {
                    ThumbnailCache.FlushImage(thumbIndex);
                }
				
				// this will cause the crop to be recalculated
				IEditFormHelper ei_crop = ei.BeginEdit(EditNames.CropName, false);
				Roi roi_crop = (Roi)ei_crop.ReadNamedRoiParameter(ParameterNames.CropRegion);

                // Make sure the region is not clipped and constraint
                CheckContraints(roi_crop, productIndex);

				ei.EndEdit(false);
				// for some reason unknown modifying the crop in the original product will not
				// fix the cropping with the rotation until re-creating the border.
			}
			catch(Exception ex)
			{
				_logger.LogErr("Exception when applying rotation to current item, exception = " + ex.ToString());
			}
		}
		#endregion

		/// <summary>
		/// Returns a database key the view looks up, not the displayed text.
		/// </summary>
		public string GetEnhancementText
		{
			get
			{
				return "Edit.Enhancement"; // database tag for the enhancement text
			}
		}

		#region Border interface

		/// <summary>
		/// The move and zoom properties expose flags last computed on the render worker by
		/// CheckContraints or by the Do* methods.
		/// </summary>
		public bool CanZoomIn
		{
			get{return _canZoomIn;}
		}

		public bool CanZoomOut
		{
			get{return _canZoomOut;}
		}

		public bool CanMoveLeft
		{
			get{return _canMoveLeft;}
		}

		public bool CanMoveRight
		{
			get{return _canMoveRight;}
		}

		public bool CanMoveUp
		{
			get{return _canMoveUp;}
		}

		public bool CanMoveDown
		{
			get{return _canMoveDown;}
		}
        
        /// <summary>
        /// Queues a ZoomIn job for the current product and hole; the crop change happens later on
        /// the worker.
        /// </summary>
        public void ZoomIn()
        {
            int productIndex = this.CurrentProductIndex;
            int imageHole = this.ActiveImageHole;

            AsyncJobRequest job = new AsyncJobRequest(this, AsyncJobRequest.JobType.ZoomIn, productIndex, imageHole);

            bool lockWasTaken = false;
            object temp = this._asyncJobList.SyncRoot;
            try
            {
                Monitor.Enter(temp, ref lockWasTaken);
                this._asyncJobList.Add(job);
            }
            finally
            {
                if (lockWasTaken) Monitor.Exit(temp);
            }

            this._asyncJobAddedEvent.Set();
        }

        /// <summary>
        /// Runs on the render worker: shrinks the normalized crop region by 5 percent around its
        /// centre and commits it, or disables zoom-in when the crop is already at the minimum size.
        /// </summary>
        public void DoZoomIn(AsyncJobRequest zoomCropRequest)
		{
			try
			{
                int productIndex = zoomCropRequest.ProductIndex;
                int holeIndex = zoomCropRequest.HoleIndex;
					IEditImage ei = this._product[productIndex][holeIndex].ItemDataSupplier as IEditImage;
					IEditFormHelper ei_crop = ei.BeginEdit(EditNames.CropName, false);
					Roi roi = (Roi)ei_crop.ReadNamedRoiParameter(ParameterNames.CropRegion);
					
					this._logger.LogDebug("FormBorderCompositionController::ZoomIn\nRoi x:\t{0}\nRoi y:\t{1}\nRoi w:\t{2}\nRoi h:\t{3}\n",new object[] {roi.XLoc,roi.YLoc,roi.Width,roi.Height});

					// need to get the maximum and see if its pass the constraints..
					double maxValue = Math.Max(roi.Width, roi.Height);
					// At or below the minimum size the edit session is closed without saving and
					// only the flag changes.
					if(maxValue <= _minCropSize)
					{
                        this._canZoomIn = false;

						// we are doing the crop so do not save it.
						ei.EndEdit(false);
					}
					else
					{
						// For a crop at (0.1, 0.1) sized 0.8x0.6, x moves by 0.02 to 0.12, y by
						// 0.015 to 0.115, and the size becomes 0.76x0.57.
						roi.XLoc += (roi.Width * _zoomInPercent) / 2;
						roi.YLoc += (roi.Height * _zoomInPercent) / 2;
						roi.Width =  roi.Width - (roi.Width * _zoomInPercent);
						roi.Height = roi.Height - (roi.Height * _zoomInPercent);
						ClipRoi(roi);

                        // The crop is written and committed with EndEdit(true) before the flags
                        // are recomputed from the new region.
                        ei_crop.WriteNamedRoiParameter(ParameterNames.CropRegion, roi);
                        ei.EndEdit(true);
                        
                        CheckContraints(roi, productIndex);

                        // Forces the MultiHole job that replaces this one to re-render rather than
                        // reuse the cache.
                        this._previewImageWithoutHighlightNeedsUpdate = true;
					}
				}
			catch(Exception e)
			{
				this._logger.LogErr("FormBorderCompositionController::ZoomIn threw exception: ",e.ToString());
			}
		}

		public void ZoomOut()
		{
            int productIndex = this.CurrentProductIndex;
            int imageHole = this.ActiveImageHole;

            AsyncJobRequest job = new AsyncJobRequest(this, AsyncJobRequest.JobType.ZoomOut, productIndex, imageHole);

            bool lockWasTaken = false;
            object temp = this._asyncJobList.SyncRoot;
            try
            {
                Monitor.Enter(temp, ref lockWasTaken);
                this._asyncJobList.Add(job);
            }
            finally
            {
                if (lockWasTaken) Monitor.Exit(temp);
            }

            this._asyncJobAddedEvent.Set();
        }

        /// <summary>
        /// Runs on the render worker: grows the crop by dividing its size by 0.95 and shifting it
        /// back half the growth on each side, or disables zoom-out when a side already spans the
        /// full image.
        /// </summary>
        public void DoZoomOut(AsyncJobRequest zoomCropRequest)
		{
			try
			{
                int productIndex = zoomCropRequest.ProductIndex;
                int holeIndex = zoomCropRequest.HoleIndex;

				IEditImage ei = this._product[productIndex][holeIndex].ItemDataSupplier as IEditImage;
				IEditFormHelper ei_crop = ei.BeginEdit(EditNames.CropName, false);
				Roi roi = (Roi)ei_crop.ReadNamedRoiParameter(ParameterNames.CropRegion);
					
				this._logger.LogDebug("FormBorderCompositionController::ZoomOut\nRoi x:\t{0}\nRoi y:\t{1}\nRoi w:\t{2}\nRoi h:\t{3}\n",
										new object[] {roi.XLoc,roi.YLoc,roi.Width,roi.Height});

				// Exact comparison: zoom-out stops only once width or height is exactly 1.
				if(roi.Width == 1 || roi.Height == 1)
				{
                    this._canZoomOut = false;

					// we are doing the crop so do not save it.
					ei.EndEdit(false);
				}
				else
				{
					// Width 0.76 becomes 0.8, then x moves back by 0.8*0.05/2 = 0.02, from 0.12 to
					// 0.10, undoing one zoom-in step exactly.
					roi.Width = roi.Width / (1 - _zoomOutPercent);
					roi.Height = roi.Height / (1 - _zoomOutPercent);
					roi.XLoc -= (roi.Width * _zoomOutPercent) / 2;
					roi.YLoc -= (roi.Height * _zoomOutPercent) / 2;
					ClipRoi(roi);				
					ei_crop.WriteNamedRoiParameter(ParameterNames.CropRegion, roi);
					ei.EndEdit(true);

                    CheckContraints(roi, productIndex);

                    this._previewImageWithoutHighlightNeedsUpdate = true;
				}
			}
			catch(Exception e)
			{
				this._logger.LogErr("FormBorderCompositionController::ZoomOut threw exception: ",e.ToString());
			}
		}
		
		/// <summary>
		/// Queues a PanLeft job; the crop shift is applied on the worker.
		/// </summary>
		public void MoveLeft()
		{
            int productIndex = this.CurrentProductIndex;
            int imageHole = this.ActiveImageHole;

            AsyncJobRequest job = new AsyncJobRequest(this, AsyncJobRequest.JobType.PanLeft, productIndex, imageHole);

            bool lockWasTaken = false;
            object temp = this._asyncJobList.SyncRoot;
            try
            {
                Monitor.Enter(temp, ref lockWasTaken);
                this._asyncJobList.Add(job);
            }
            finally
            {
                if (lockWasTaken) Monitor.Exit(temp);
            }

            this._asyncJobAddedEvent.Set();
        }

        /// <summary>
        /// Runs on the render worker: moves the crop window towards larger x by one pan step,
        /// stopping with the window flush against the right edge of the image.
        /// </summary>
        public void DoMoveLeft(AsyncJobRequest panRequest)
		{
			try
			{
                int productIndex = panRequest.ProductIndex;
                int holeIndex = panRequest.HoleIndex;

				IEditImage ei = this._product[productIndex][holeIndex].ItemDataSupplier as IEditImage;
				IEditFormHelper ei_crop = ei.BeginEdit(EditNames.CropName, false);
				Roi roi = (Roi)ei_crop.ReadNamedRoiParameter(ParameterNames.CropRegion);
				
				this._logger.LogDebug("FormBorderCompositionController::MoveLeft\nRoi x:\t{0}\nRoi y:\t{1}\nRoi w:\t{2}\nRoi h:\t{3}\n", new object[]{roi.XLoc,roi.YLoc,roi.Width,roi.Height});

				// When the crop's right edge already reaches 1 nothing is saved and the flag is
				// cleared.
				if(roi.XLoc + roi.Width >= 1)
				{
                    this._canMoveLeft = false;
        
					// we are doing the crop so do not save it.
					ei.EndEdit(false);
				}
				else
				{
					// Pan step in normalized units; 8 pixels on an 800-pixel-wide preview gives
					// 0.01.
					double panNumUnits = ((double)_panNumOfPixels / (double)_previewSize.Width);

					// A step that would cross the edge snaps the crop to 1 - width; x 0.195 with
					// width 0.8 would reach 1.005, so x becomes 0.2 and further left moves are
					// disabled.
					if(roi.XLoc + panNumUnits + roi.Width >= 1)
					{
						roi.XLoc = 1 - roi.Width;
                        this._canMoveLeft = false;
					}
					else
						roi.XLoc += panNumUnits;
					ClipRoi(roi);
					ei_crop.WriteNamedRoiParameter(ParameterNames.CropRegion, roi);
					ei.EndEdit(true);

                    CheckContraints(roi, productIndex);

                    this._previewImageWithoutHighlightNeedsUpdate = true;
				}
			}
			catch(Exception e)
			{
				this._logger.LogErr("FormBorderCompositionController::MoveLeft threw exception: ",e.ToString());
			}
		}

        /// <summary>
        /// Queues a PanRight job; the crop shift is applied on the worker.
        /// </summary>
        public void MoveRight()
        {
            int productIndex = this.CurrentProductIndex;
            int imageHole = this.ActiveImageHole;

            AsyncJobRequest job = new AsyncJobRequest(this, AsyncJobRequest.JobType.PanRight, productIndex, imageHole);

            bool lockWasTaken = false;
            object temp = this._asyncJobList.SyncRoot;
            try
            {
                Monitor.Enter(temp, ref lockWasTaken);
                this._asyncJobList.Add(job);
            }
            finally
            {
                if (lockWasTaken) Monitor.Exit(temp);
            }

            this._asyncJobAddedEvent.Set();
        }

        /// <summary>
        /// Runs on the render worker: moves the crop window towards x = 0 by one pan step, snapping
        /// to 0 when the remaining distance is one step or less.
        /// </summary>
        public void DoMoveRight(AsyncJobRequest panRequest)
		{
			try
			{
                int productIndex = panRequest.ProductIndex;
                int holeIndex = panRequest.HoleIndex;

				IEditImage ei = this._product[productIndex][holeIndex].ItemDataSupplier as IEditImage;
				IEditFormHelper ei_crop = ei.BeginEdit(EditNames.CropName, false);
				Roi roi = (Roi)ei_crop.ReadNamedRoiParameter(ParameterNames.CropRegion);
				
				_logger.LogDebug("FormBorderCompositionController::MoveRight\nRoi x:\t{0}\nRoi y:\t{1}\nRoi w:\t{2}\nRoi h:\t{3}\n",
                                        new object[]{roi.XLoc,roi.YLoc,roi.Width,roi.Height});

				// Exact comparison: only a crop already at x = 0 is refused without saving.
				if(roi.XLoc == 0)
				{
                    this._canMoveRight = false;
        
					// we are doing the crop so do not save it.
					ei.EndEdit(false);
				}
				else
				{
					double panNumUnits = ((double)_panNumOfPixels / (double)_previewSize.Width);

					// With step 0.01, x 0.008 snaps to 0 and disables further right moves; x 0.05
					// becomes 0.04.
					if(roi.XLoc <= panNumUnits)
					{
						roi.XLoc = 0;
                        this._canMoveRight = false;
					}
					else
						roi.XLoc -= panNumUnits;
					ClipRoi(roi);
					ei_crop.WriteNamedRoiParameter(ParameterNames.CropRegion, roi);
					ei.EndEdit(true);

                    CheckContraints(roi, productIndex);

                    this._previewImageWithoutHighlightNeedsUpdate = true;
				}
			}
			catch(Exception e)
			{
				this._logger.LogErr("FormBorderCompositionController::MoveRight threw exception: ",e.ToString());
			}
		}
        
        /// <summary>
        /// Queues a PanUp job; the crop shift is applied on the worker.
        /// </summary>
        public void MoveUp()
        {
            int productIndex = this.CurrentProductIndex;
            int imageHole = this.ActiveImageHole;

            AsyncJobRequest job = new AsyncJobRequest(this, AsyncJobRequest.JobType.PanUp, productIndex, imageHole);

            bool lockWasTaken = false;
            object temp = this._asyncJobList.SyncRoot;
            try
            {
                Monitor.Enter(temp, ref lockWasTaken);
                this._asyncJobList.Add(job);
            }
            finally
            {
                if (lockWasTaken) Monitor.Exit(temp);
            }

            this._asyncJobAddedEvent.Set();
        }

        /// <summary>
        /// Runs on the render worker: moves the crop window towards larger y by one pan step,
        /// snapping to 1 - height at the bottom edge of the image.
        /// </summary>
        public void DoMoveUp(AsyncJobRequest panRequest)
		{
			try
			{
                int productIndex = panRequest.ProductIndex;
                int holeIndex = panRequest.HoleIndex;

				IEditImage ei = this._product[productIndex][holeIndex].ItemDataSupplier as IEditImage;
				IEditFormHelper ei_crop = ei.BeginEdit(EditNames.CropName, false);
				Roi roi = (Roi)ei_crop.ReadNamedRoiParameter(ParameterNames.CropRegion);
				
				this._logger.LogDebug("FormBorderCompositionController::MoveDown\nRoi x:\t{0}\nRoi y:\t{1}\nRoi w:\t{2}\nRoi h:\t{3}\n",
										new object[]{roi.XLoc,roi.YLoc,roi.Width,roi.Height});

				if(roi.YLoc + roi.Height >= 1)
				{
                    this._canMoveUp = false;
        
					// we are doing the crop so do not save it.
					ei.EndEdit(false);
				}
				else
				{
					// The vertical step here is computed from the preview width.
					double panNumUnits = ((double)_panNumOfPixels / (double)_previewSize.Width);

					// A step that would pass y + height = 1 snaps to 1 - height; y 0.395 with
					// height 0.6 and step 0.01 gives y 0.4.
					if(roi.YLoc + roi.Height + panNumUnits >= 1)
					{
						roi.YLoc = 1 - roi.Height;
                        this._canMoveUp = false;
					}
					else
						roi.YLoc += panNumUnits;
					ClipRoi(roi);
					ei_crop.WriteNamedRoiParameter(ParameterNames.CropRegion, roi);
					ei.EndEdit(true);

                    CheckContraints(roi, productIndex);

					this._previewImageWithoutHighlightNeedsUpdate = true;
				}
			}
			catch(Exception e)
			{
				this._logger.LogErr("FormBorderCompositionController::MoveUp threw exception: ",e.ToString());
			}
		}

        /// <summary>
        /// Queues a PanDown job; the crop shift is applied on the worker.
        /// </summary>
        public void MoveDown()
        {
            int productIndex = this.CurrentProductIndex;
            int imageHole = this.ActiveImageHole;

            AsyncJobRequest job = new AsyncJobRequest(this, AsyncJobRequest.JobType.PanDown, productIndex, imageHole);

            bool lockWasTaken = false;
            object temp = this._asyncJobList.SyncRoot;
            try
            {
                Monitor.Enter(temp, ref lockWasTaken);
                this._asyncJobList.Add(job);
            }
            finally
            {
                if (lockWasTaken) Monitor.Exit(temp);
            }

            this._asyncJobAddedEvent.Set();
        }

        /// <summary>
        /// Runs on the render worker: moves the crop window towards y = 0 by one step measured
        /// against the preview height, snapping to 0 within one step.
        /// </summary>
        public void DoMoveDown(AsyncJobRequest panRequest)
		{
			try
			{
                int productIndex = panRequest.ProductIndex;
                int holeIndex = panRequest.HoleIndex;

				IEditImage ei = this._product[productIndex][holeIndex].ItemDataSupplier as IEditImage;
				IEditFormHelper ei_crop = ei.BeginEdit(EditNames.CropName, false);
				Roi roi = (Roi)ei_crop.ReadNamedRoiParameter(ParameterNames.CropRegion);

				this._logger.LogDebug("FormBorderCompositionController::MoveUp\nRoi x:\t{0}\nRoi y:\t{1}\nRoi w:\t{2}\nRoi h:\t{3}\n",
										new object[]{roi.XLoc,roi.YLoc,roi.Width,roi.Height});

                if (roi.YLoc == 0)
                {
                    this._canMoveDown = false;

                    // we are doing the crop so do not save it.
                    ei.EndEdit(false);
                }
                else
                {
                    // Eight pixels on a 600-pixel-tall preview gives about 0.0133 per step.
                    double panNumUnits = ((double)_panNumOfPixels / (double)_previewSize.Height);

                    if (roi.YLoc <= panNumUnits)
                    {
                        roi.YLoc = 0;
                        this._canMoveDown = false;
                    }
                    else
                        roi.YLoc -= panNumUnits;
                    ClipRoi(roi);
                    ei_crop.WriteNamedRoiParameter(ParameterNames.CropRegion, roi);
                    ei.EndEdit(true);

					CheckContraints(roi, productIndex);

					this._previewImageWithoutHighlightNeedsUpdate = true;
                }
            }
            catch (Exception e)
            {
                this._logger.LogErr("FormBorderCompositionController::MoveDown threw exception: ", e.ToString());
            }
        }	

		/// <summary>
		/// Recomputes the move and zoom flags for the active hole from its current crop; GetEdit
		/// reads the crop without opening an edit session.
		/// </summary>
		public void UpdateZoomPanProperties()
		{
			try
			{
				int productIndex = this.CurrentProductIndex;
				if(this._product[productIndex] != null)
				{
					IEditImage ei = this._product[productIndex][this._activeImageHole].ItemDataSupplier as IEditImage;
					IEditFormHelper ei_crop = (IEditFormHelper)ei.GetEdit(EditNames.CropName);
					Roi roi = (Roi)ei_crop.ReadNamedRoiParameter(ParameterNames.CropRegion);

                    // Any exception, such as an empty active hole, is caught and the flags keep
                    // their previous values.
                    CheckContraints(roi, productIndex);
				}
			}
			catch (Exception)
			{
				
			}
		}
		#endregion


		/// <summary>
		/// Hands the active hole's item and its edit image to the edit screen through State, with
		/// the tally so it survives the round trip.
		/// </summary>
		public void EditButtonClicked()
		{
			// go to the edit screen..
			// do not clear the screen..
			_previewImageWithoutHighlightNeedsUpdate = true;

			State["image-to-edit"] = (((IProductItem)CurrentProduct[_activeImageHole]).ItemDataSupplier) as IEditImage;
			State["item-to-edit"] = CurrentProduct[_activeImageHole];
			State["context-product-tally"] = _productItemTally;

            RaiseNavigatingToEditEvent();
            
            // The worker is stopped before leaving; EnteringForm starts a new one on return.
            this._asyncQueueThreadEndEvent.Set();

			Navigate("editImage");
		}

		/// <summary>
		/// Same hand-off as EditButtonClicked but navigates to the auto-enhance screen.
		/// </summary>
		public void AutoEnhanceButtonClicked()
		{
			_previewImageWithoutHighlightNeedsUpdate = true;

			State["image-to-edit"] = (((IProductItem)CurrentProduct[_activeImageHole]).ItemDataSupplier) as IEditImage;
			State["item-to-edit"] = CurrentProduct[_activeImageHole];
			State["context-product-tally"] = _productItemTally;

            RaiseNavigatingToEditEvent();
            
            this._asyncQueueThreadEndEvent.Set();
			Navigate("autoEnhance");
		}

		/// <summary>
		/// Shown only when the auto-enhance user mode setting is enabled.
		/// </summary>
		public bool ShowEnhancementButton
		{
			get { return Velneto.RetailPlatform.Config.UserModeSettings.IsEnabled("UM_AUTO_ENHANCE_ENABLED"); }
		}

		public bool ShowMoreEditsButton
		{
			get
			{
				// True if any image_edit user mode setting other than auto-enhance, zoom/crop and
				// add-border is enabled; those three have their own controls.
				UserModeSettings.UserModeSetting[] userModeSettings = UserModeSettings.Setup.GetUserModeSettings("image_edit");
				foreach (UserModeSettings.UserModeSetting setting in userModeSettings)
				{
					if (setting.Name != "UM_AUTO_ENHANCE_ENABLED" && 
                        setting.Name != "UM_EDIT_ZOOMCROP_ENABLED" &&
                        setting.Name != "UM_EDIT_ADD_BORDER_ENABLED")
					{
						if (UserModeSettings.IsEnabled(setting.Name))
						{
							return true;
						}
					}
				}

				return false;
			}
		}

		#region FormTemplatePhotoBookComposition.ThumbnailHandling

        /// <summary>
        /// Occurs when [thumbnail ready].
        /// </summary>
		public event FormTemplatePhotoBookComposition.ThumbNailReadyHandler ThumbnailReady;
        /// <summary>
        /// Occurs when [preview start].
        /// </summary>
        public event FormTemplatePhotoBookComposition.PreviewStartHandler PreviewStart;
        /// <summary>
        /// Occurs when [preview ready].
        /// </summary>
        public event FormTemplatePhotoBookComposition.PreviewReadyHandler PreviewReady;
        /// <summary>
        /// Occurs when the zoom/pan properties are ready.
        /// </summary>
        public event FormBorderCompositionEditPanel.ZoomPanPropertiesReadyHandler ZoomPanPropertiesReady;
        /// <summary>
        /// Occurs when [editing done event].
        /// </summary>
        public event FormTemplatePhotoBookComposition.EditingDoneHandler EditingDoneEvent;
        /// <summary>
        /// Raised by both edit buttons before the worker is stopped and navigation happens.
        /// </summary>
        public event FormTemplatePhotoBookComposition.NavigatingToEditHandler NavigatingToEditEvent;

        /// <summary>
        /// Handles the ControllerStateInfo event of the screen.
        /// </summary>
        public virtual void EnteringForm()
        {
            // Audio is requested for a fresh entry; the else branch below turns it off when
            // returning to an existing batch.
            this._shouldPlayAudio = true;
            this._shouldPlayEditPanelAudio = false;
            this._previewImageWithoutHighlightNeedsUpdate = true;

			// Fixes the service type and level in State to 1 before products are created.
			State["service-type"] = 1;
			State["serviceLevel"] = 1;

			// Restore for backup
			if(State["context-batch-info"] != null)
			{
				// After backing up, the thumbnail batch saved in State is reused rather than
				// rebuilt.
				_currentItemBatch = State["context-batch-info"] as ItemBatchInformation;
			}

            if (this._currentBatch == null)            // new entry or new product id
			{
				// Restore for backup
				if(State["context-product-tally"] != null)
				{
					// A tally saved by a previous visit is restored; otherwise counts start empty.
					_productItemTally = State["context-product-tally"] as Hashtable;
				}
				else
				{
					_productItemTally.Clear();
				}

				// The current product ID becomes the default product; ToString throws if it is
				// missing from State.
				State["default-product"] = State["CURRENTPRODUCTID"];
				this._defaultProductID = State["default-product"].ToString();

				// The batch built from State supplies the image sources counted by NumberOfSources
				// below.
				this._currentBatch = new BatchInformation(State, State["CURRENTPRODUCTID"].ToString());
				this._activeImageHole = 0;
				this._currentPage = 0;

				ISession taskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
				if (this._mike == null)  // when coming back from edit screen, we dont do this again
				{
					this._mike = taskSession.GetBusinessObject("mike") as MIKE;
				}
				
				// this is first time entry
				CreateProducts();
			}
			else
			{
                // Coming back with the batch intact, from the edit screen for instance, skips the
                // audio.
                this._shouldPlayAudio = false;
            }

			// With no usable images the user is told, the batch is cleared so the next entry
			// rebuilds, and ChangeDevice navigates away before the worker thread is started.
			if (this._currentBatch.NumberOfSources < 1)
			{
                _logger.LogWarn("BatchInformation contains no valid images - backing up");

                this._currentBatch = null;

                State.Remove("context-image-index");
                KioskMessageBox alert = new KioskMessageBox();
                alert.TextColor = System.Drawing.Color.White;
                alert.LabelDatabaseKeys = "Common.OK";
                alert.ButtonDatabaseKeys = "Dialog.Button.OK";
                alert.MessageDatabaseKey = "FormCheckForImages.Failure.NoImagesFound";
                alert.BackgroundDatabaseKey = "Dialog.Background.Alert";
                alert.ShowDialog();
                ChangeDevice();
                this._shouldPlayAudio = false;
                return;
			}

			// Clears an end signal left by the previous exit, which would otherwise stop the new
			// worker at its first wait.
			this._asyncQueueThreadEndEvent.Reset();
			this._asyncJobQueueThread = new Thread(new ThreadStart(this.RenderQueueProc));
			// The worker is a background STA thread, so it does not keep the process alive.
			this._asyncJobQueueThread.ApartmentState = ApartmentState.STA;
			this._asyncJobQueueThread.IsBackground = true;
			this._asyncJobQueueThread.Start();

			// potential rename/delete the thumb cache if user types in a different product id
			if (ChangeCollageProduct())
            {
				// A different Creative-ProductID rebuilt the products, so the old thumbnails are
				// discarded.
				DeleteThumbnailCaches();
            }

            // Created only when neither backing up nor an earlier pass supplied one.
            if(this._currentItemBatch == null)
                this._currentItemBatch = new ItemBatchInformation(State);

			// Passing -1 as the old index refreshes border size and edit parameters for the
			// current product on every entry.
			ProductChanged(CurrentProductIndex, -1);
            this._shouldPlayEditPanelAudio = this._shouldPlayAudio;

		}

		/// <summary>
		/// Gets the number of thumbnails.
		/// </summary>
		/// <value>The number of thumbnails.</value>
		public int NumberOfThumbnails
		{
			// Zero when no batch exists, which also keeps caching and tally lookups from touching
			// a null batch.
			get
			{
				// ItemBatch may be adding broken thumbnails:
				if (null == _currentItemBatch)
					return 0;

				return this._currentItemBatch.Count;
			}
		}

        /// <summary>
        /// Pages the changed.
        /// </summary>
        /// <param name="newPageNumber">The new page number.</param>
		public void PageChanged(int newPageNumber)
		{
			// Moves the cache window to the new page, or starts caching there if it has not begun.
			this._currentPage = newPageNumber;
			StartCachingThumbnails(newPageNumber);
		}

  		public int PageSize
		{
			// Set-only; it must be set before the first PageChanged because the cache reads it
			// when created.
			set
			{
				this._thumbsPerPage = value;
			}
		}

		/// <summary>
		/// Gets the thumbnail ID.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <returns>A string value.</returns>
		public string GetThumbnailID(int index)
		{
			// Thumbnail labels are 1-based; index 0 shows "1".
			return (index + 1).ToString();
		}

		/// <summary>
		/// Gets the thumbnail quantity.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <returns>Thumbnail quantity</returns>
		public int GetThumbnailQuantity(int index)
		{
			// How many holes use a clone of this batch item; items never chosen give 0.
			if(this.NumberOfThumbnails == 0)
				return 0;
			int quantity = 0;
			if(this._productItemTally.ContainsKey(this._currentItemBatch[index].Identifier))
				quantity = (int)this._productItemTally[this._currentItemBatch[index].Identifier];
			return quantity;
		}

		public int ActiveImageHole
		{
			get
			{
				return this._activeImageHole;
			}
		}

		/// <summary>
		/// Normalizes the click to 0..1 of the preview image and lets the product definition pick
		/// the nearest hole; a click at (300, 150) on a 600x300 image asks for (0.5, 0.5).
		/// </summary>
		public void ImageHoleSelected(double xloc, double yloc, double imageWidth, double imageHeight)
		{			
			double normalizeXLoc = xloc / imageWidth;
			double normalizeYLoc = yloc / imageHeight;
			this._activeImageHole = this.CurrentProductDefinition.GetImageHoleClosestToLocation(normalizeXLoc, normalizeYLoc);
		}

		public bool ActiveImageHoleEmpty
		{
			get
			{
				// With no products every hole counts as empty.
				if(this.CurrentProduct == null)
					return true;
				if(this._product[CurrentProductIndex][this._activeImageHole] != null)
					return false;
				return true;
			}
		}

		/// <summary>
		/// Fills the active hole with a new item cloned from the chosen batch item, replacing
		/// whatever was there, and counts the use in the tally.
		/// </summary>
		public void ImageSelected(int imageIndex)
		{
			int curProductIndex = CurrentProductIndex; // cannot jump to another product so keep this as local
			IProductItem item2create = null;
			IProductItem clone = null;

			// An occupied hole is emptied first, which also decrements the tally for the item it
			// held.
			if(this._product[curProductIndex][this._activeImageHole] != null)
			{
				RemoveActiveImage();
			}

			item2create = this._currentItemBatch[imageIndex];
			// A clone is placed in the hole so the batch item stays in the thumbnail grid and can
			// fill other holes; the workflow name gets a "_clone" suffix.
			clone = item2create.CreateNewItem(item2create.ProductID, item2create.ProductDestination,item2create.WorkflowName + "_clone", new string[0]);

			CurrentProduct[_activeImageHole] = clone;
			// The default crop for the hole is applied as soon as the clone is in place, and the
			// service level attribute set on the rendered product.
			IProductInfo prodInfo = CurrentProduct.RenderProduct() as IProductInfo;
			prodInfo.ApplyDefaultCrop(this.ActiveImageHole);
			prodInfo.SetAttribute("serviceLevel", 1);
			
			this._previewImageWithoutHighlightNeedsUpdate = true;

            // Links the clone to its batch item for the tally and for DoRotate.
            clone.ClientData.Add("OriginalProductItemIdentifier", item2create.Identifier);

			// Picking the same picture twice leaves its tally at 2.
			int newQty = 0;
			if(this._productItemTally.ContainsKey(item2create.Identifier))
				newQty =(int)this._productItemTally[item2create.Identifier];
			newQty ++;
			this._productItemTally[item2create.Identifier] = newQty;

			
			this.State["CURRENTIMAGEINDEX"] = 0;
		}

		/// <summary>
		/// Empties the active hole, decrementing the tally of the batch item it came from; the hole
		/// must hold an item, because its ClientData is read first.
		/// </summary>
		public void RemoveActiveImage()
		{
			int curProductIndex = CurrentProductIndex;
            ProductItemIdentifier origItemTallyID = (ProductItemIdentifier)CurrentProduct[_activeImageHole].ClientData["OriginalProductItemIdentifier"];
			int origItemQty = 0;
			if(this._productItemTally.ContainsKey(origItemTallyID))
				origItemQty = (int)this._productItemTally[origItemTallyID];
			// The tally entry is kept even when it drops to 0.
			origItemQty--;
			this._productItemTally[origItemTallyID] = origItemQty;

			IProductItem oldItem2Null = null;

			oldItem2Null = CurrentProduct[this._activeImageHole];
			CurrentProduct[this._activeImageHole] = null;
			// cannot simply set them to null as it will not be recognized by BOS
			// so we need to do this
			if(oldItem2Null != null)
				this._mike.DeleteItem(oldItem2Null);

			// Marks the composite stale so the next preview shows the empty hole.
			DeleteUserImage(curProductIndex);
			this._previewImageWithoutHighlightNeedsUpdate = true;
		}

		public Size PreviewSize
		{
			// Each resize recomputes the border size and render cap of the current product;
			// RefreshBorderSizeAttributes returns early while those arrays do not exist.
			set
			{
				_previewSize = value;
				RefreshBorderSizeAttributes(this.CurrentProductIndex);
			}
		}

		public OrientationEnum ProductOrientation
		{
			get
			{
				// A page wider than tall is landscape; a square page counts as portrait.
				if(this.CurrentProductDefinition.PageWidth > this.CurrentProductDefinition.PageHeight)
					return OrientationEnum.Landscape;
				return OrientationEnum.Portrait;
			}
		}

		/// <summary>
		/// Steps back one product; the setter fires ProductChanged and the first hole becomes
		/// active.
		/// </summary>
		public bool PreviousProduct()
		{
			if(this.CurrentProductIndex == 0)
				return false;

			CurrentProductIndex -= 1;
			this._activeImageHole = 0;
			this._previewImageWithoutHighlightNeedsUpdate = true;
			return true;

		}
        
        public bool NextProduct()
        {
			// With 3 products and index 2, 2 + 1 == 3, so the last product cannot advance.
			if(this.CurrentProductIndex + 1 == this.NumberOfProducts)
				return false;
            
			CurrentProductIndex += 1;
			this._activeImageHole = 0;
			this._previewImageWithoutHighlightNeedsUpdate = true;
			return true;
        }

		public int NumberOfProducts
		{
			get
			{
				return this._numProducts;
			}
		}

		public int ActiveProductIndex
		{
			get
			{
				return this.CurrentProductIndex;
			}
		}

		/// <summary>
		/// True when every product holds as many items as its MaxItems; with zero products the
		/// counter and count are both 0, so it is true.
		/// </summary>
		public bool AllImageHolesFilled
		{
			get
			{
				bool allFilled = false;

				int fullTotalCounter = 0;
				for(int i = 0; i < _numProducts; i++) // index i each product
				{
					if ( _product[i].MaxItems == _product[i].NumberOfItemsInProduct )
					{
						fullTotalCounter++;
					}
				}

				if ( fullTotalCounter == _numProducts )
				{
					allFilled = true;
				}
					
				return allFilled;
			}
		}

		/// <summary>
		/// Keeps the current hole when no hole is empty.
		/// </summary>
		public void SetNextEmptyHole()
		{
			int holeIndex = GetNextEmptyImageHole();
			if (holeIndex != -1)
			{
				this._activeImageHole = holeIndex;
			}
		}

        /// <summary>
        /// Leaves for device selection: drops the batch and thumbnail cache, keeps the tally in
        /// State and stops the worker.
        /// </summary>
        public void ChangeDevice()
        {
            this._currentItemBatch = null;
            this._currentPage = 0;

            // A current product with zero quantity is given one before leaving.
            if ((CurrentProduct != null) && (CurrentProduct.Quantity == 0))
            {
                CurrentProduct.Quantity = 1;
            }

            DeleteThumbnailCaches();
            State["SkipToThumbs"] = false;

            State["context-product-tally"] = _productItemTally;               // Save it so it is carried over to the next screen when backing up
            // The saved batch is removed so the next visit builds one from the new device.
            State.Remove("context-batch-info");                      // drop the thumbnail cache

            this._asyncQueueThreadEndEvent.Set();
            this.Navigate("changedevice");
        }

		/// <summary>
		/// Maps a hole's normalized position and size onto the page size in the preview, then
		/// offsets by the centring margin; a 600x400 page in an 800x600 preview with hole (0.1,
		/// 0.2, 0.5, 0.5) gives (160, 180, 300, 200).
		/// </summary>
		private Rectangle GetHoleRectangle(int productIndex, int holeIndex)
		{
			double xpos = _productDefinition[productIndex].GetImageHoleXLocation(holeIndex);
			double ypos = _productDefinition[productIndex].GetImageHoleYLocation(holeIndex);
			double w = _productDefinition[productIndex].GetImageHoleCompositionWidth(holeIndex);
			double h = _productDefinition[productIndex].GetImageHoleCompositionHeight(holeIndex);
			Rectangle rect = new Rectangle(0, 0, 0, 0);
			// The casts truncate, so fractional pixels are dropped rather than rounded.
			rect.X = (int)(xpos * (double)_borderSizeArray[productIndex].Width);
			rect.Y= (int)(ypos * (double)_borderSizeArray[productIndex].Height);
			rect.Width = (int)(w * (double)_borderSizeArray[productIndex].Width);
			rect.Height = (int)(h * (double)_borderSizeArray[productIndex].Height);
			rect.X = rect.X + ((_previewSize.Width - _borderSizeArray[productIndex].Width) / 2);
			rect.Y = rect.Y + ((_previewSize.Height - _borderSizeArray[productIndex].Height) / 2);
			return(rect);
		}

		/// <summary>
		/// Public overload for the current product, used by the view to hit-test or outline holes.
		/// </summary>
		public Rectangle GetHoleRectangle(int holeIndex)
		{
			return GetHoleRectangle(CurrentProductIndex, holeIndex);
		}


        #region Audio
        // At this point the audio is launched by the controller, not the form
        // When the form is being designed, it might be better to let the form
        // request that audio be played OR request that it be stopped
        // For simplicity, views will not have access to controllers.

        public bool ShouldPlayAudio
        {
            // Read by the view to decide whether to start audio on entry.
            get
            {
                return this._shouldPlayAudio;
            }
        }

        public bool ShouldPlayEditPanelAudio
        {
            get
            {
                return this._shouldPlayEditPanelAudio;
            }
            set
            {
                this._shouldPlayEditPanelAudio = value;
            }
        }
        #endregion



		/// <summary>
		/// Uses the field rather than the property, so no cache is created here; false tells the
		/// caller nothing was paused.
		/// </summary>
		public bool PauseThumbnailCaching()
		{
            if (this._thumbCache != null)
            {
                this._thumbCache.StopCaching();
				return true;
            }

			return false;
		}

        /// <summary>
        /// Same as pausing: only an existing cache is resumed.
        /// </summary>
        public bool ResumeThumbnailCaching()
        {
            if (this._thumbCache != null)
            {
                this._thumbCache.StartCaching();
                return true;
            }

            return false;
        }

		protected System.Drawing.Image PreviewRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
		{
            System.Drawing.Image returnImage = null;
			return returnImage;
		}
		#endregion

		/// <summary>
		/// Gets the index of the current page.
		/// </summary>
		/// <value>The index of the current page.</value>
		public int CurrentPage
		{
			// Page last passed to PageChanged, or 0 after entry and reset paths.
			get
			{
				return this._currentPage;
			}
		}
        /// <summary>
        /// Gets or sets the size of the thumbnail.
        /// </summary>
        /// <value>The size of the thumbnail.</value>
        public int ThumbnailSize
        {

            get
            {
                return this._thumbnailSize;
            }
            set
            {
                // Zero or negative sizes fall back to the default of 100.
                if (value <= 0)
                {
                    this._thumbnailSize = 100;
                }
                else
                {
                    this._thumbnailSize = value;
                }
            }
        }

        /// <summary>
        /// Gets the thumb cache.
        /// </summary>
        /// <value>The thumb cache.</value>
        private ThumbnailCache ThumbnailCache
		{
			// Creates the cache on first access from the current batch, thumbnail size and page
			// size, keeping one page before and one after the current one.
			get
			{
				if (null != this._thumbCache)
				{
					return this._thumbCache;
				}

				_thumbCache = new ThumbnailCache(_currentItemBatch as ThumbnailCache.ISupplyRenderables, 
					(uint)ThumbnailSize, 
					this._thumbsPerPage, ThumbnailCacheFuturePagesCount, ThumbnailCachePastPagesCount,
					0, -1);
				
				// large thumbnails are rendered from the display resolution
				if  ( ThumbnailSize > 250 )
				{
					this._thumbCache.SourceRes = ImageSize.Display;
				}
				return this._thumbCache;
			}
		}
        /// <summary>
        /// Starts the caching thumbnails.
        /// </summary>
        /// <param name="pageNumber">The page number.</param>
		private void StartCachingThumbnails(int pageNumber)
		{
			// Nothing to cache without thumbnails, which also avoids creating a cache over a null
			// batch.
			if (this.NumberOfThumbnails == 0)
			{
				return;
			}

			// A running cache only moves its window to the new page.
			if (ThumbnailCache.IsCaching)
			{
				ThumbnailCache.CurrentPage = pageNumber;
				return;
			}

            // The handler is attached only on a real start; StopCachingThumbnails detaches it, so
            // the two calls must stay paired.
            ThumbnailCache.OnImageReady += new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
			ThumbnailCache.SetPageSize(this._thumbsPerPage, ThumbnailCacheFuturePagesCount, ThumbnailCachePastPagesCount, pageNumber);
			ThumbnailCache.StartCaching();
		}

        /// <summary>
        /// Gets the thumbnail cache future pages count.
        /// </summary>
        /// <value>The thumbnail cache future pages count.</value>
		protected virtual int ThumbnailCacheFuturePagesCount
		{
			// Pages cached ahead of the current page; derived controllers may override it.
			get
			{
				return 1;
			}
		}

        /// <summary>
        /// Gets the thumbnail cache past pages count.
        /// </summary>
        /// <value>The thumbnail cache past pages count.</value>
		protected virtual int ThumbnailCachePastPagesCount
		{
			// Pages kept behind the current page; derived controllers may override it.
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// Called by the cache as thumbnails finish; forwards only thumbnails of the current page
		/// to the view and marks items whose thumbnail failed as unselectable.
		/// </summary>
		private void ThumbnailCache_OnImageReady(int pageIndex, int imageIndexWithinPage, int imageIndexOverall, System.Drawing.Image img)
		{
            if (img != null)
            {
                try
                {
                    // Reading Size throws on an unusable image, and such a thumbnail is dropped
                    // without notifying anyone.
                    Size s = img.Size;
                }
                catch
                {
                    return;
                }
            }

            // A null thumbnail marks its batch item unselectable even when it belongs to another
            // page.
            if (img == null)
            {
                _currentItemBatch.MarkItemUnselectable(imageIndexOverall);
            }

            if(pageIndex != this._currentPage)
				return;

			if (img != null)
			{
                System.Drawing.Image newImage = img.Clone() as System.Drawing.Image; // always clone, otherwise the cache gets corrupted in some instances

				RaiseThumbnailReady(imageIndexOverall, newImage);
			}
            else
            {
                // The null is still forwarded so the view can show the failure for that slot.
                RaiseThumbnailReady(imageIndexOverall, img);
            }
		}

		protected virtual void RaiseThumbnailReady(int index, System.Drawing.Image img)
		{
			if (this.ThumbnailReady != null)
			{
				this.ThumbnailReady(index, img);
			}
		}

		protected virtual void RaisePreviewStart(int[] imageHoles)
		{
			if (this.PreviewStart != null)
			{
				this.PreviewStart(imageHoles);
			}
		}

		protected virtual void RaisePreviewReady(System.Drawing.Image img)
		{
            // Clears the needs-update flag before notifying, since the composite just produced is
            // current; when raised from RenderQueueProc the handlers run on the worker thread.
            this._previewImageWithoutHighlightNeedsUpdate = false;

            if (this.PreviewReady != null)
			{
				this.PreviewReady(img);
			}
            
		}

		protected virtual void RaiseEditingDoneEvent()
		{
			if (this.EditingDoneEvent != null)
			{
				this.EditingDoneEvent();
			}
		}

		protected virtual void RaiseZoomPanPropertiesReady()
		{
			if (this.ZoomPanPropertiesReady != null)
			{
				this.ZoomPanPropertiesReady();
			}
		}
		
		protected virtual void RaiseNavigatingToEditEvent()
		{
			if (this.NavigatingToEditEvent != null)
			{
				this.NavigatingToEditEvent();
			}
		}

		/// <summary>
		/// Builds the product instances and their definitions from State; later calls do nothing
		/// while _borderSizeArray is set, unless ChangeCollageProduct cleared it first.
		/// </summary>
		private void CreateProducts()
		{
			_baseProductIdentifier = (string)State["CURRENTPRODUCTID"];
			_creativeList = State["product-selection-list"] as ProductSelectionList;


			// Identifiers other than the four collage IDs with a missing or unparsable
			// CALENDARFIRSTMONTH go to CreateMultipleProducts, and a true result ends this method
			// there.
			if (_baseProductIdentifier.CompareTo("Collage4x6")!=0 && _baseProductIdentifier.CompareTo("Collage5x7")!=0 && _baseProductIdentifier.CompareTo("Collage6x8")!=0 && _baseProductIdentifier.CompareTo("Collage8x10")!=0)
			{
				string firstMonth = State["CALENDARFIRSTMONTH"] as string;
				int firstMonthNumber = -1;
				try
				{
					// An unparsable month throws and is caught, leaving -1.
					firstMonthNumber = Convert.ToInt16(firstMonth);
				}
				catch (Exception)
				{}
				// for calendars, we need multiple products.. but not for collages

				if ((firstMonth == null) || (firstMonthNumber == -1))
				{
					if (CreateMultipleProducts() == true) return;
				}
			}

			if (this._borderSizeArray == null) // if not a collage..
			{
				_productIdentifier = (string)State["Creative-ProductID"];
				_baseProductIdentifier = (string)State["CURRENTPRODUCTID"];
				string[] destinations;

				String mediaType = (string)State["media-type"];
				string applicationName = (string)State["application-name"];
				string destination = "";
				string destinationFromState = (string)State["Destination"];
				if (destinationFromState == null) destinationFromState = "";
				// Behind-the-counter mode is used only when the Destination value equals
				// "BehindTheCounterThermal".
				bool btcMode = false;

				if (destinationFromState.Equals("BehindTheCounterThermal"))
					btcMode = true;

				// get the destination available for the given product id
				ProductSupportMgr.Mgr.GetProductDestinationsAvailable(_baseProductIdentifier, mediaType, btcMode, out destinations);
				// The first available destination is used; with none the destination stays an
				// empty string.
				if (destinations != null && destinations.Length > 0)
				{
					destination = destinations[0];
				}

				ProductSelectionList gcList = (ProductSelectionList)State["product-selection-list"];
				// With a selection list, one instance is created per listed product ID, each bound
				// to its template spec file and registered with MIKE.
				if (gcList != null)
				{
					string[] productIDs = gcList.getProductIDs();

					_product = new ProductInstance[productIDs.Length];
					_productDefinition = new Velneto.RetailPlatform.ShoppingCart.ProductInfo.ProductDefinition[productIDs.Length];
					_numProducts = productIDs.Length;
					_borderSizeArray = new Size[_numProducts];
					_maxSize = new uint[_numProducts];
					for(int i = 0; i < productIDs.Length; i++)
					{
						// _curIndex is set directly so CurrentProduct inside
						// CreateProductDefinition resolves to this new instance, without the
						// setter firing ProductChanged.
						_curIndex = i;
						IProductInstance pi = this._mike.CreateProduct(productIDs[i], destination, mediaType, applicationName);

						ProductSelectionItem creative = ProductSupportMgr.Mgr.GetBorderInfo(productIDs[i]);
						string templateFile = PathAccessor.Qualify(creative.SpecFileName);
						pi.SetSpecFileName(templateFile, false);
						pi.BaseProductID = _baseProductIdentifier;
						this._product[i] = pi;
						this._mike.AddProduct(pi);
						this.CreateProductDefinition(i);
					}
					
					// when user clicks next/prev, it will iterate over this array..
					_curIndex = 0;
					// After the loop the first product is current and published to State.
					State["current-product-instance"] = CurrentProduct;
                    State["fbc-creativeList"] = this._creativeList;
					return;
				}
				// Without a selection list a single product is created from Creative-ProductID.
				_product = new ProductInstance[1];
				IProductInstance singleProduct = this._mike.CreateProduct(_productIdentifier, destination, mediaType, applicationName);
				_product[0] = singleProduct;
				// this needs to be done because the FormTemplatePhotoBookController is not derived from SimpleProductSelectionFormController
				State["current-product-instance"] = CurrentProduct;
				this._mike.AddProduct(CurrentProduct);
				_productDefinition = new Velneto.RetailPlatform.ShoppingCart.ProductInfo.ProductDefinition[1];
				CreateProductDefinition(0);
			}
		}

		/// <summary>
		/// Creates the products.
		/// </summary>
		/// <returns>Determine if there are multiple</returns>
		private bool CreateMultipleProducts()
		{
			return true;
		}

		/// <summary>
		/// Creates the product definition.
		/// </summary>
		/// <param name="i">The index.</param>
		private void CreateProductDefinition(int i)
		{
			// Looks up the definition from CurrentProduct, not from _product[i], so callers make i
			// the current index first.
			this._productDefinition[i] = ProductInfo.GetDefinition(this.CurrentProduct.ProductID);
		}

		private void CreateBorderProductDefinition(int productDefinitionIndex, int creativeIndex)
		{
		}

		/// <summary>
		/// Draws the reticle.
		/// </summary>
		/// <param name="productIndex">Index of the product.</param>
		/// <param name="g">The g.</param>
		private void DrawReticle(int productIndex, Graphics g)
		{
			// Draws a red frame around the active hole on the given product composite; SourceCopy
			// makes the frame opaque regardless of what lies below.
			g.CompositingMode = CompositingMode.SourceCopy;
			// draw a reticle around the active image hole for the currently active _product[]
			int activeHole = ActiveImageHole;
			Rectangle rect = GetHoleRectangle(productIndex, activeHole);
			// The outline is moved out 2 pixels and enlarged by 5, so the 4-pixel pen, centred on
			// the outline, sits mostly outside the hole; a hole starting at x 160 gets a stroke
			// from 156 to 160.
			rect.X -= 2;
			rect.Y -= 2;
			rect.Width += 5;
			rect.Height += 5;

			using (Pen p = new Pen(Color.Red, FormTemplatePhotoBookCompositionController.RETICLE_WIDTH))
			{
				g.DrawRectangle(p, rect);

				// Flush pushes the drawing to the image before the Graphics is disposed by the
				// caller.
				g.Flush(FlushIntention.Flush);
			}
		}

		private const int RETICLE_WIDTH = 4;

        /// <summary>
        /// Resets all six flags to true, then disables each move or zoom that the normalized crop
        /// region already blocks.
        /// </summary>
        private void CheckContraints(Roi roi, int productIndex)
		{

			this._canMoveDown = true;
			this._canMoveUp = true;
			this._canMoveLeft = true; 
			this._canMoveRight = true;
			this._canZoomOut = true;
			this._canZoomIn = true;

			double maxValue = Math.Max(roi.Width, roi.Height);
			if(maxValue <= _minCropSize)
				this._canZoomIn = false;

			// A crop at x 0 with width 0.8 disables moving right; at x 0.2 the right edge reaches
			// 1 and moving left is disabled.
			if(roi.XLoc <= 0)
				this._canMoveRight = false;
			if(roi.XLoc + roi.Width >= 1)
				this._canMoveLeft = false;

			if(roi.YLoc <= 0)
				this._canMoveDown = false;
			if(roi.YLoc + roi.Height >= 1)
				this._canMoveUp = false;

			// Zoom-out is blocked only when a side is exactly 1.
			if(roi.Width == 1 || roi.Height == 1)
				this._canZoomOut = false;
        }

        private void CheckBorderContraints(int productIndex)
		{

		}

		public void ClipRoi(Roi roi)
		{
		}

        #region Methods copied from FormBorderCompositionController
        private IProductInstance CurrentProduct
		{
			get
			{
				// Null until CreateProducts has run.
				if(_product == null)
					return null;
				return this._product[this.CurrentProductIndex];
			}
		}

		private ProductInfo.ProductDefinition CurrentProductDefinition
		{
			get
			{
				// Assumes the definition array exists; callers reach it only after products are
				// created.
				return this._productDefinition[this.CurrentProductIndex];
			}
		}

		private string GetCreativePath(int index)
		{
			string creativePath = null;
			return creativePath;
		}

		private IRenderable GetActiveRenderable(int productIndex)
		{
            return GetRenderable(productIndex);
		}

		/// <summary>
		/// Renders the product at the given index, not necessarily the current one.
		/// </summary>
		private IRenderable GetRenderable(int productIndex)
		{
			IProductInstance product = _product[productIndex];
			
			return product.RenderProduct();
		}

		private int GetNextEmptyProduct()
		{
			int emptyProductIndex = -1;
			return(emptyProductIndex);
		}

		/// <summary>
		/// Searches circularly from the active hole for an empty one, returning -1 when all are
		/// filled; with 4 holes, hole 2 active and holes 2 and 3 filled, an empty hole 0 is found
		/// after wrapping.
		/// </summary>
		private int GetNextEmptyImageHole()
		{
			int numHoles = this.CurrentProductDefinition.ImageHoleCount;
			int emptyHoleIndex = -1;
			int currentHole = this._activeImageHole;
			do
			{
				if(this.CurrentProduct[currentHole] == null)
				{
					emptyHoleIndex = currentHole;
					break;
				}
				else
				{
					currentHole++;
					if(currentHole == numHoles)
						currentHole = 0;
				}
			}while(currentHole != this._activeImageHole);
			return emptyHoleIndex;
		}

		private void DeleteThumbnailCaches()
		{
			// The cache is stopped, flushed and disposed only when there are thumbnails; the field
			// is cleared in every case so the next access builds a fresh cache.
			if(this.NumberOfThumbnails > 0)
			{
				this.StopCachingThumbnails();
				this.ThumbnailCache.FlushCache();
				this.ThumbnailCache.Dispose();
			}
			this._thumbCache = null;
		}

		private void StopCachingThumbnails()
		{
			this.ThumbnailCache.StopCaching();
			// Removing a new delegate instance works because delegates compare equal by target and
			// method.
			this.ThumbnailCache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(this.ThumbnailCache_OnImageReady);
		}

		/// <summary>
		/// Returns border pixel size, user image placement and a border bitmap for one hole,
		/// reusing the last result when refresh is false and the hole matches; the returned bitmap
		/// is always a clone the caller may dispose.
		/// </summary>
		private BorderInfo GetBorderInfo(bool refresh, int productIndex, int imageHole)
		{
			BorderInfo border = new BorderInfo();
			if(refresh == false && _borderInfo.imageHole == imageHole)
			{
				border.borderH = _borderInfo.borderH;
				border.borderW = _borderInfo.borderW;
				border.userImageH = _borderInfo.userImageH;
				border.userImageW = _borderInfo.userImageW;
				border.userImageX = _borderInfo.userImageX;
				border.userImageY = _borderInfo.userImageY;
                border.img = _borderInfo.img.Clone() as Bitmap;
				return border;
			}

			// The border information object reads the product's display-resolution transform chain
			// and reports the border size and user image rectangle for the preview size.
			EpxCtsBorderInfo.IEpxCtsBorderInfo2 borderInfoLib2 = new EpxCtsBorderInfo.CEpxCtsBorderInfoClass();
			IRenderable border1 = this.GetActiveRenderable(productIndex);
			ITransform chain1 = null;

			try
			{
				chain1 = (border1 as ProductInfo).GetChain2(ColorSpaceNames.Srgb8, ImageSize.Display, null);
				object null1 = (object) chain1.Xform;
				object imageData = null;
				EpxCtsBorderInfo.ImxOrientation orientation = default(EpxCtsBorderInfo.ImxOrientation);
				borderInfoLib2.GetBorderInfo2(null1, imageHole, this._previewSize.Width, this._previewSize.Height, ref imageData, ref border.borderW, ref border.borderH, ref border.userImageX, ref border.userImageY, ref border.userImageW, ref border.userImageH, ref orientation);
				border.img = new System.Drawing.Bitmap(border.borderW, border.borderH, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
				// The border pixels are copied straight into a locked 32bpp premultiplied ARGB
				// bitmap using its scan line pointer and stride.
				System.Drawing.Imaging.BitmapData bmpData = border.img.LockBits(new Rectangle(0, 0, border.borderW, border.borderH), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
				borderInfoLib2.CopyBits((int)bmpData.Scan0, bmpData.Stride);
				border.img.UnlockBits(bmpData);
				
			}
			catch(Exception e)
			{
				this._logger.LogErr("Error in GetBorderImage" + e.ToString());
				border.img = null;
			}
			finally
			{
				// The transform chain is released whether or not the copy succeeded.
				if (chain1 != null)
				{
					chain1.Release();
					chain1 = null;
				}
			}
			
			// The previous cached bitmap is disposed before the cache takes a clone of the new
			// result.
			if(_borderInfo.img != null)
			{
				_borderInfo.img.Dispose();
				_borderInfo.img = null;
			}
			_borderInfo.borderH = border.borderH;
			_borderInfo.borderW = border.borderW;
			_borderInfo.userImageH = border.userImageH;
			_borderInfo.userImageW = border.userImageW;
			_borderInfo.userImageX = border.userImageX;
			_borderInfo.userImageY = border.userImageY;
            _borderInfo.img = (Bitmap)border.img.Clone();
			_borderInfo.imageHole = imageHole;
			return border;	
		}

		private void RestoreSessionCheckpoint()
		{
			// Restores the task session to the checkpoint named "appmgr".
			SessionManager.Instance.RestoreSession(State.TaskId, "appmgr");
		}

		#region Methods that check for and changes on the fly using same/new controller
		// check for scenarios that affect the calendar cache in some way.
		private bool ChangeCollageProduct()
		{
			// if user changes a Creative-ProductID while we are in the image edit process, we want to wipe everything


			bool pickListUsed = false;
			// we determine if the user used the picker, if so then we recall CreateProducts to re-make the products
			string newProductString = (string)State["Creative-ProductID"];
			// A Creative-ProductID different from the one used to build the products means the
			// user picked another product, so the products are rebuilt and the current product's
			// pictures are moved over.
			if (newProductString != _productIdentifier )
			{
				// We delete the _product[] and recreate them, we want to preserve the images however.
				IProductInstance old_product = CurrentProduct;
				ProductInfo.ProductDefinition old_product_definition = CurrentProductDefinition;
				// Clearing the size array lets CreateProducts run again instead of returning
				// early.
				this._borderSizeArray = null;
				CreateProducts();
				// Each picture is moved into the same hole of the new product with its default
				// crop reapplied, then detached from the old product before that product is
				// removed and deleted.
				for (int i = 0; i < old_product_definition.ImageHoleCount; i++)
				{
					CurrentProduct[i] = old_product[i];
					IProductInfo prodInfo = CurrentProduct.RenderProduct() as IProductInfo;
					prodInfo.SetAttribute("serviceLevel", 1);
					prodInfo.ApplyDefaultCrop(i);
					old_product[i] = null;
				}
				
				CurrentProduct.Quantity = old_product.Quantity;
				this._mike.RemoveProduct(old_product);
				this._mike.DeleteProduct(old_product);

				// The first hole and page become current; a true result makes EnteringForm discard
				// the thumbnail cache.
				this._activeImageHole = 0;
				this._currentPage = 0;
				pickListUsed = true;
			}
            
			return pickListUsed;
		}
		#region Refresh
		/// <summary>
		/// Fits the product page into the preview keeping its aspect ratio, stores the pixel size,
		/// and stores the longer rendered side as the render cap.
		/// </summary>
		private void RefreshBorderSizeAttributes(int productIndex)
		{
			// caching may be occuring when this function is called, test for this..
			if ((_borderSizeArray == null) || (_borderSizeArray.Length == 0))
			{
				return;
			}

			double imageSize = 0;
			ProductInfo.ProductDefinition product = _productDefinition[productIndex];
			if(this.ProductOrientation == OrientationEnum.Landscape)
			{
			imageSize = _previewSize.Width;

			// Landscape page 10x8 (ratio 1.25) in an 800x600 preview (ratio 1.33) is
			// height-limited: width 600*10/8 = 750, height 600, cap 750.
			double ar1 = product.PageWidth / product.PageHeight;
			double ar2 = (double)_previewSize.Width / (double)_previewSize.Height;
				if (ar1 < ar2)
				{
					imageSize = _previewSize.Height * product.PageWidth / product.PageHeight;
					int bw = (int)imageSize;
					int bh = (int)(bw * product.PageHeight / product.PageWidth);
					_borderSizeArray[productIndex] = new System.Drawing.Size(bw, bh);
				}
				else
				{
					// A page wider relative to the preview fills the width; a 2:1 page in 800x600
					// gives 800x400 and cap 800.
					double bw = _previewSize.Width;
					double bh = _previewSize.Width * product.PageHeight / product.PageWidth;
					_borderSizeArray[productIndex] = new System.Drawing.Size((int)bw, (int)bh);
				}
			}
			else
			{
				imageSize = _previewSize.Height;

				// Portrait page 8x10 in 800x600 is not wider than the preview, so width becomes
				// 600*8/10 = 480, height 600, cap 600.
				double ar1 = product.PageWidth / product.PageHeight;
				double ar2 = (double)_previewSize.Width / (double)_previewSize.Height;
				if (ar1 > ar2)
				{
					// A portrait page wider relative to the preview is width-limited and its
					// height comes from the preview width.
					imageSize = _previewSize.Width * product.PageHeight / product.PageWidth;
					int bw = (int)(_previewSize.Height * product.PageWidth / product.PageHeight);
					int bh = (int)imageSize;
					_borderSizeArray[productIndex] = new System.Drawing.Size(bw, bh);
				}
				else
				{
					int bw = (int)(_previewSize.Height * product.PageWidth / product.PageHeight);
					int bh = (int)imageSize;
					_borderSizeArray[productIndex] = new System.Drawing.Size(bw, bh);
				}
			}
			_maxSize[productIndex] = (uint)imageSize;
		}
		#endregion

		#endregion

        public System.Drawing.Image NeedBorderPreviewImage(AsyncJobRequest renderJobRequest)
        {
            Bitmap returnBitmap = null;
			return returnBitmap;
        }
		// delete the active user image
		private void DeleteUserImage(int productIndex)
		{
		}

		private void LoadEditParameters(int productIndex)
		{
		}

		private void RenderImage(int productIndex)
		{
			// Copies the hole's edits, swaps the stored full-resolution width and height for 90
			// and 270 degree orientations, and renders with any text edit detached, reattaching it
			// afterwards.
			IEditImage ei = this._product[productIndex][this._activeImageHole].ItemDataSupplier as IEditImage;
			ProductEdits peg = ei as ProductEdits;
			ProductEdits peg2 = peg.Clone(true);

			// For 0 or 180 degrees the original dimensions stand; otherwise width and height trade
			// places, so 4000x3000 becomes 3000x4000.
			if(peg2.Orientation == Orientation.Rotate0 ||
				peg2.Orientation == Orientation.Rotate180)
			{
				this._userImageFullResW[productIndex] = this._userImageOriginalFullResW[productIndex];
				this._userImageFullResH[productIndex] = this._userImageOriginalFullResH[productIndex];
			}
			else
			{
				this._userImageFullResW[productIndex] = this._userImageOriginalFullResH[productIndex];
				this._userImageFullResH[productIndex] = this._userImageOriginalFullResW[productIndex];
			}

			IImageEditHelper textHelper = null;
			if (peg2.EditIsInChain(EditNames.TextName)) 
			{
				IEditImage3 textData = peg2;
				textHelper = textData.DetachHelper(EditNames.TextName);
			}

			RenderImage(peg2, productIndex);

			if (null != textHelper) 
			{
				IEditImage3 textData = peg2;
				textData.AttachHelper(textHelper);
			}
		}

		private void RenderImage(ProductEdits peg, int productIndex)
		{
		}

		/// <summary>
		/// Clips the ROI.
		/// </summary>
		/// <param name="productIndex">Index of the product.</param>
		public void ClipRoi(int productIndex)
		{
			Roi tempRoi = _productCrops[productIndex];

			// When the image is cropped account for the aspect ratio.
			if (tempRoi.Width > 1)
			{
				// A width of 1.25 with height 1 at y 0 becomes width 1, height 0.8, centred at y
				// 0.1.
				tempRoi.YLoc = tempRoi.YLoc + (tempRoi.Height - (tempRoi.Height / tempRoi.Width)) / 2;
				tempRoi.Height = tempRoi.Height / tempRoi.Width;
				tempRoi.XLoc = 0;
				tempRoi.Width = 1;
			}
			if (tempRoi.Height > 1)
			{
				tempRoi.XLoc = tempRoi.XLoc + (tempRoi.Width - (tempRoi.Width / tempRoi.Height)) / 2;
				tempRoi.Width = tempRoi.Width / tempRoi.Height;
				tempRoi.YLoc = 0;
				tempRoi.Height = 1;
			}
			// Clamping keeps the region inside the image without changing its size.
			if (tempRoi.XLoc < 0)
			{
				tempRoi.XLoc = 0;
			}
			else if (tempRoi.XLoc + tempRoi.Width > 1)
			{
				tempRoi.XLoc = 1 - tempRoi.Width;
			}
			if (tempRoi.YLoc < 0)
			{
				tempRoi.YLoc = 0;
			}
			else if (tempRoi.YLoc + tempRoi.Height > 1)
			{
				tempRoi.YLoc = 1 - tempRoi.Height;
			}
			// The hole's aspect ratio in pixels: border width times hole width over border height
			// times hole height; a 600x400 border with hole fractions 0.5 and 0.5 gives 1.5.
			double borerAspectRatio = (_borderImage[productIndex].Width * _imageHoleRegion[productIndex].Width) / (_borderImage[productIndex].Height * _imageHoleRegion[productIndex].Height);
			double temp_xwidth = tempRoi.Width;
			// Height needed for the current width; width 0.9 on a 4000x3000 image with ratio 1.5
			// needs 0.9*4000/1.5/3000 = 0.8.
			double temp_yheight = (temp_xwidth * _userImageFullResW[productIndex]) / borerAspectRatio / _userImageFullResH[productIndex];

			// If the needed height exceeds the crop, the width is reduced instead and the region
			// recentred horizontally; otherwise the height is trimmed and recentred vertically.
			if (temp_yheight > tempRoi.Height)
			{
				temp_yheight = tempRoi.Height;
				temp_xwidth = (temp_yheight * _userImageFullResH[productIndex]) * borerAspectRatio / _userImageFullResW[productIndex];
				tempRoi.XLoc = (tempRoi.XLoc + (tempRoi.Width - temp_xwidth) / 2);
				tempRoi.Width = (temp_xwidth);
			}
			else
			{
				if (temp_yheight != tempRoi.Height)
				{
					tempRoi.YLoc = (tempRoi.YLoc + (tempRoi.Height - temp_yheight) / 2);
					tempRoi.Height = (temp_yheight);
				}
			}
		}

		private void LoadBorderImage(int productIndex)
		{
		}

		#region Validate the array indices of the arrays involved

		/// <summary>
        /// Gets or sets the index of the current product.
        /// </summary>
        private int CurrentProductIndex
		{
			// Setting a different value runs ProductChanged; assigning the same index does nothing
			// extra.
			get
			{
				return this._curIndex;
			}
			set
			{
				int oldProductIndex = this._curIndex;
				this._curIndex = value;
				if(this._curIndex != oldProductIndex)
				{
					this.ProductChanged(this._curIndex, oldProductIndex);
				}
			}
		}

		/// <summary>
		/// Refreshes border sizes and edit parameters for the product that just became current.
		/// </summary>
		private void ProductChanged(int newIndex, int oldProductIndex)
		{
			RefreshBorderSizeAttributes(newIndex);
			LoadEditParameters(newIndex);
		}
		#endregion

		#region Produce a border image for each rendered Product object
		private void CommitBorderProductCrops()
		{
		}

		private void ClearBorderProductCrops()
		{
		}

		private void StartBorderEdit(ProductEdits peg)
		{
		}

		private void EndBorderEdit(ProductEdits peg, bool commit)
		{
		}
		#endregion

		private void ZoomInBorders(AsyncJobRequest zoomCropRequest)
		{
		}

		private void ZoomOutBorders(AsyncJobRequest zoomCropRequest)
		{
		}
		
		private void MoveLeftBorders(AsyncJobRequest panRequest)
		{
		}

		private void MoveRightBorders(AsyncJobRequest panRequest)
		{
		}
		
		private void MoveDownBorders(AsyncJobRequest panRequest)
		{
		}
		
		private void GetUserImage(int productIndex)
		{
        }
		
        private void DeleteImageArray(System.Drawing.Image[] images)
		{
		}
        /// <summary>
        /// Disposes the image when one is given; null is accepted.
        /// </summary>
        private void DeleteImage(System.Drawing.Image img)
        {
            if (img != null)
            {
                img.Dispose();
                img = null;
            }
        }
		#endregion
			
        /// <summary>
        /// Worker loop: applies queued crop edits, picks one render job, renders it outside the
        /// lock and raises the preview events, or waits for a new job or the end signal.
        /// </summary>
        private void RenderQueueProc()
        {
            // Index 0 is the job-added event and index 1 the end event; WaitAny reports the lowest
            // signalled index, so queued work wins over ending.
            WaitHandle[] waitHandles = new WaitHandle[2];
            waitHandles[0] = _asyncJobAddedEvent;
            waitHandles[1] = _asyncQueueThreadEndEvent; 

            bool end = false;

            ArrayList cloneJobList;
            while (!end)
            {
                AsyncJobRequest job = null;
                int[] imageHoles = null;
                bool lockWasTaken = false;
                object temp = this._asyncJobList.SyncRoot;
                try
                {
                    Monitor.Enter(temp, ref lockWasTaken);
                    // The copy is enumerated so the live list can be changed in place while
                    // iterating.
                    cloneJobList = this._asyncJobList.Clone() as ArrayList;
                    foreach (AsyncJobRequest jobRequest in cloneJobList)
                    {
                        // Each edit job runs while the lock is held, so UI threads adding jobs
                        // wait until it finishes, and it is replaced in place by a MultiHole job
                        // with update set, forcing a re-render.
                        if (jobRequest.GetJobType == AsyncJobRequest.JobType.Rotate)
                        {
                            jobRequest.Parent.DoRotate(jobRequest);
                            int index = this._asyncJobList.IndexOf(jobRequest);
                            AsyncJobRequest multiHoleJobRequest = new AsyncJobRequest(this, AsyncJobRequest.JobType.MultiHole, jobRequest.ProductIndex, jobRequest.HoleIndex, false, true);
                            this._asyncJobList[index] = multiHoleJobRequest;
                        }

                        if (jobRequest.GetJobType == AsyncJobRequest.JobType.PanDown)
                        {
                            jobRequest.Parent.DoMoveDown(jobRequest);
                            int index = this._asyncJobList.IndexOf(jobRequest);
                            AsyncJobRequest multiHoleJobRequest = new AsyncJobRequest(this, AsyncJobRequest.JobType.MultiHole, jobRequest.ProductIndex, jobRequest.HoleIndex, false, true);
                            this._asyncJobList[index] = multiHoleJobRequest;
                        }

                        if (jobRequest.GetJobType == AsyncJobRequest.JobType.PanUp)
                        {
                            jobRequest.Parent.DoMoveUp(jobRequest);
                            int index = this._asyncJobList.IndexOf(jobRequest);
                            AsyncJobRequest multiHoleJobRequest = new AsyncJobRequest(this, AsyncJobRequest.JobType.MultiHole, jobRequest.ProductIndex, jobRequest.HoleIndex, false, true);
                            this._asyncJobList[index] = multiHoleJobRequest;
                        }

                        if (jobRequest.GetJobType == AsyncJobRequest.JobType.PanRight)
                        {
                            jobRequest.Parent.DoMoveRight(jobRequest);
                            int index = this._asyncJobList.IndexOf(jobRequest);
                            AsyncJobRequest multiHoleJobRequest = new AsyncJobRequest(this, AsyncJobRequest.JobType.MultiHole, jobRequest.ProductIndex, jobRequest.HoleIndex, false, true);
                            this._asyncJobList[index] = multiHoleJobRequest;
                        }

                        if (jobRequest.GetJobType == AsyncJobRequest.JobType.PanLeft)
                        {
                            jobRequest.Parent.DoMoveLeft(jobRequest);
                            int index = this._asyncJobList.IndexOf(jobRequest);
                            AsyncJobRequest multiHoleJobRequest = new AsyncJobRequest(this, AsyncJobRequest.JobType.MultiHole, jobRequest.ProductIndex, jobRequest.HoleIndex, false, true);
                            this._asyncJobList[index] = multiHoleJobRequest;
                        }

                        if (jobRequest.GetJobType == AsyncJobRequest.JobType.ZoomIn)
                        {
                            jobRequest.Parent.DoZoomIn(jobRequest);
                            int index = this._asyncJobList.IndexOf(jobRequest);
                            AsyncJobRequest multiHoleJobRequest = new AsyncJobRequest(this, AsyncJobRequest.JobType.MultiHole, jobRequest.ProductIndex, jobRequest.HoleIndex, false, true);
                            this._asyncJobList[index] = multiHoleJobRequest;
                        }

                        if (jobRequest.GetJobType == AsyncJobRequest.JobType.ZoomOut)
                        {
                            jobRequest.Parent.DoZoomOut(jobRequest);
                            int index = this._asyncJobList.IndexOf(jobRequest);
                            AsyncJobRequest multiHoleJobRequest = new AsyncJobRequest(this, AsyncJobRequest.JobType.MultiHole, jobRequest.ProductIndex, jobRequest.HoleIndex, false, true);
                            this._asyncJobList[index] = multiHoleJobRequest;
                        }
                    }

                    // The holes of all queued jobs are passed to PreviewStart so the view can show
                    // which holes are being redrawn.
                    if (this._asyncJobList.Count > 0)
                    {
                        imageHoles = new int[this._asyncJobList.Count];
                        for (int i = 0; i < this._asyncJobList.Count; i++)
                        {
                            imageHoles[i] = ((AsyncJobRequest)this._asyncJobList[i]).HoleIndex;
                        }

                        // Scans from the newest job for one needing a full re-render; queue
                        // [ZoomIn, ZoomIn, MultiHole without update] becomes two updating
                        // MultiHole jobs plus the last, and the second is picked.
                        for (int i = this._asyncJobList.Count - 1; i >= 0; i--)
                        {
                            job = (AsyncJobRequest)this._asyncJobList[i];
                            if (job.UpdatePreviewImage)
                            {
                                System.Diagnostics.Trace.WriteLine("-_renderJobList: " + this._asyncJobList.Count);
                                // Clearing the list collapses a burst of requests into a single
                                // render.
                                this._asyncJobList.Clear();
                                break;
                            }
                            else
                            {
                                job = null;
                            }
                        }

                        // When no job needs a re-render, the newest one is used and will take the
                        // reticle-only path.
                        if (job == null)
                        {
                            job = (AsyncJobRequest)this._asyncJobList[this._asyncJobList.Count - 1];
                            this._asyncJobList.Clear();
                        }
                    }
                }
                finally
                {
                    if (lockWasTaken) Monitor.Exit(temp);
                }

                if (job != null)
                {
                    RaisePreviewStart(imageHoles);
                    System.Drawing.Image previewImage = null;
                    // Product jobs render the whole product, MultiHole jobs composite border and
                    // user image; any other type yields a null preview, and the events still fire.
                    if (job.GetJobType == AsyncJobRequest.JobType.Product)
                    {
                        previewImage = job.Parent.NeedPreviewImageImpl(job);
                    }
                    else if (job.GetJobType == AsyncJobRequest.JobType.MultiHole)
                    {
                        previewImage = job.Parent.NeedPreviewImage2(job);
                    }

                    RaisePreviewReady(previewImage);
                    RaiseZoomPanPropertiesReady();
                }
                else
                {
                    // Blocks only when the queue was empty; the end event is acted on only then,
                    // so pending jobs finish first.
                    int index = WaitHandle.WaitAny(waitHandles);

                    if(index == 1)
                    {
                        end = true;
                    }

                }
            }
        }

        /// <summary>
        /// One queued unit of work for the render worker: what to do, for which product and hole,
        /// and whether the preview must be fully re-rendered.
        /// </summary>
        public class AsyncJobRequest
        {
            /// <summary>
            /// Product and MultiHole are render jobs; Rotate, zoom and pan jobs are crop edits that
            /// RenderQueueProc turns into MultiHole jobs.
            /// </summary>
            public enum JobType
            {
                Unknown,
                Product,
                Border,
                MultiHole,
                Rotate,
                ZoomIn,
                ZoomOut,
                PanLeft,
                PanRight,
                PanUp,
                PanDown
            }

            private AsyncJobRequest.JobType _jobType;
            /// <summary>
            /// Indices stay -1 when the two-argument constructor is used.
            /// </summary>
            private int _productIndex = -1;
            private int _holeIndex = -1;
            private bool _refresh;
            private bool _updatePreviewImage;
            /// <summary>
            /// The controller whose Do* and render methods the worker calls for this job.
            /// </summary>
            private FormTemplatePhotoBookCompositionController _parent;

            public AsyncJobRequest(FormTemplatePhotoBookCompositionController parent, JobType jobType)
            {
                this._parent = parent;
                this._jobType = jobType;
            }

            public AsyncJobRequest(FormTemplatePhotoBookCompositionController parent, JobType jobType, int productIndex, int holeIndex)
            {
                this._parent = parent;
                this._jobType = jobType;
                this._productIndex = productIndex;
                this._holeIndex = holeIndex;
            }

            public AsyncJobRequest(FormTemplatePhotoBookCompositionController parent, JobType jobType, int productIndex, int holeIndex, bool refresh, bool updatePreviewImage)
            {
                this._parent = parent;
                this._jobType = jobType;
                this._productIndex = productIndex;
                this._holeIndex = holeIndex;
                this._refresh = refresh;
                this._updatePreviewImage = updatePreviewImage;
            }

            public AsyncJobRequest.JobType GetJobType { get { return this._jobType; } }
            public FormTemplatePhotoBookCompositionController Parent { get { return this._parent; } }
            public int ProductIndex { get { return this._productIndex; } }
            public int HoleIndex { get { return this._holeIndex; } }
            public bool Refresh { get { return this._refresh; } }
            /// <summary>
            /// Settable so a refresh request can force a full re-render in NeedPreviewImage2.
            /// </summary>
            public bool UpdatePreviewImage { get { return this._updatePreviewImage; } set { this._updatePreviewImage = value; } }
        }
	}
}
