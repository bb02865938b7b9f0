/*
 * Runs a kiosk form where the user places pictures into a bordered layout and zooms, pans and
 * rotates them inside it. It works in one of two modes. In border mode (`_useBorders`) each page
 * is its own product instance, and the crop for each page is kept in `_productCrops` and written
 * back to the items on leaving. In multi-hole mode one product has several holes, and each hole's
 * crop edit is changed directly. UI calls queue `AsyncJobRequest` objects in `_asyncJobList` and
 * signal `_asyncJobAddedEvent`. A background STA thread started by `EnteringForm`
 * (`RenderQueueProc`) applies the queued edits, collapses the pending jobs into one preview
 * render, and raises `PreviewStart`, `PreviewReady` and `ZoomPanPropertiesReady`. Navigation
 * handlers copy the parallel per-product arrays into `State` under "fbc-" keys, which
 * `CreateMultipleProducts` reads back on the next entry, and set `_asyncQueueThreadEndEvent` so
 * the worker stops once it is idle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using ProductInstance = Velneto.PM.MIKEObjects.ProductInstance;
using Velneto.PM.Views.Preview;
using Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ShoppingCart;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;

using EpxCtsBorderInfo;

namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// Serves the picture-border form and its edit panel through four controller interfaces. The
	/// methods whose names start with Do, plus the `AsyncJobRequest` overloads of
	/// `NeedPreviewImage2`/`NeedPreviewImageImpl`, are called from the worker thread in
	/// `RenderQueueProc`; the rest are called by the form.
	/// </summary>
	[CLSCompliant(false)]
	public class FormBorderCompositionPictureBorderController : KioskFormController,
		FormBorderCompositionPictureBorder.IController,
		FormBorderCompositionPictureBorder.IController2,
		FormBorderCompositionPictureBorder.IController3,
		FormBorderCompositionEditPanel.IController

	{
		/// <summary>
		/// Pen width in pixels of the red highlight rectangle that `DrawReticle` draws around the
		/// active hole.
		/// </summary>
		protected const int RETICLE_WIDTH = 4;

		/// <summary>
		/// Session business object fetched in `EnteringForm` from the task session under "mike",
		/// and only when still null. It creates, adds, removes and deletes products and items.
		/// </summary>
		protected MIKE _mike = null;
		protected LoggingHelper _logger;
		/// <summary>
		/// Source images shown as thumbnails. Thumbnail indices from the form index into this batch
		/// in `ImageSelected`, `GetThumbnailQuantity`, the video helpers and the thumbnail cache.
		/// </summary>
		protected ItemBatchInformation _currentItemBatch = null; //all available images
		/// <summary>
		/// Non-null means the form has already built its products. `EnteringForm` rebuilds only
		/// when it is null, so border-mode navigation handlers null it to force a restore from
		/// `State` on return.
		/// </summary>
		protected BatchInformation _currentBatch;	//sources that have been selected
		/// <summary>
		/// Copied from `State` "CURRENTPRODUCTID" in `EnteringForm`; in border mode `ImageSelected`
		/// passes it to `AddNewProduct` when a page has no product yet.
		/// </summary>
		protected string _defaultProductID = null;
		/// <summary>
		/// Thumbnail page currently shown. It is saved as "fbc-currentPage" before leaving to edit
		/// and restored in `EnteringForm`; `ThumbnailCache_OnImageReady` drops images for any other
		/// page.
		/// </summary>
		protected int _currentPage = 0;
		protected ThumbnailCache _thumbCache = null;
		/// <summary>
		/// The `ThumbnailSize` setter replaces zero or negative values with 100.
		/// </summary>
		protected int _thumbnailSize = 100;	//Size of the thumbnails to retrieve from the cache.
		/// <summary>
		/// Written only through the `PageSize` setter. It has to be set before the first use of the
		/// `ThumbnailCache` property, which passes it to the cache constructor.
		/// </summary>
		protected int _thumbsPerPage;	//Number of thumbnails that a page appropriate for DisplayPage
		/// <summary>
		/// Pixel size of every preview bitmap. It is Empty until the form assigns `PreviewSize`,
		/// and the centering, reticle placement and multi-hole pan steps all divide or offset by
		/// it.
		/// </summary>
		protected Size _previewSize = System.Drawing.Size.Empty;

		/// <summary>
		/// Maps a source item's Identifier to the number of times it has been placed.
		/// `ImageSelected` increments the count, `RemoveActiveImage` decrements it, and
		/// `GetThumbnailQuantity` reads it for the thumbnail badges.
		/// </summary>
		protected Hashtable _productItemTally = new Hashtable();

		// Key = Productinstance; Value = count
		protected IProductInstance[] _product = null;
		/// <summary>
		/// One definition per slot of `_product`, with the same indices; `CurrentProductDefinition`
		/// reads the slot at `CurrentProductIndex`.
		/// </summary>
		protected ProductInfo.ProductDefinition[] _productDefinition = null;
		/// <summary>
		/// Backing field of `CurrentProductIndex`. `CreateMultipleProducts` assigns it directly, so
		/// that assignment does not run `ProductChanged`.
		/// </summary>
		protected int _curIndex = 0;
		/// <summary>
		/// Number of slots of `_product` in use, which can be smaller than the array length.
		/// `GetNextEmptyProduct` wraps at this count and `NextProduct` stops one before it.
		/// </summary>
		protected int _numProducts = 0;

		/// <summary>
		/// Index of the selected hole inside the current product. The hole operations act on it,
		/// and `DrawReticle` outlines it.
		/// </summary>
		protected int _activeImageHole;
		/// <summary>
		/// Composite preview without the reticle. When only the highlight changes it is cloned and
		/// a new reticle is drawn on the copy, so this cached bitmap itself is never handed out.
		/// </summary>
		protected System.Drawing.Image _previewImageWithoutHighlight = null;

		/// <summary>
		/// Set by `CreateMultipleProducts` when `State` holds "CALENDARFIRSTMONTH". Almost every
		/// method branches on it between the border path and the multi-hole path.
		/// </summary>
		protected bool _useBorders = false;
		/// <summary>
		/// Creatives in page order after `CreateMultipleProducts` rebuilds the list, so entry i
		/// belongs to `_product[i]`; `ImageSelected` relies on that match.
		/// </summary>
		protected ProductSelectionList _creativeList = null;
		/// <summary>
		/// Decided in `EnteringForm` from the "MakeCoverSheet" setting and the `State` keys
		/// "coversheet-exists" and "coversheet-use".
		/// </summary>
		protected bool _useCoverSheet = false;
		/// <summary>
		/// True when `State` "cover-sheet-added" is "yes". It keeps `CreateMultipleProducts` from
		/// inserting the cover page a second time.
		/// </summary>
		protected bool _coverSheetAdded = false;

		/// <summary>
		/// Taken from `State` "Creative-ProductID" in `CreateProducts`; `ChangeCollageProduct`
		/// compares it with the current `State` value to detect a layout change.
		/// </summary>
		protected string _productIdentifier;
		protected string _baseProductIdentifier;
		/// <summary>
		/// Set from the entry path in `EnteringForm`. It is cleared when the form was already
		/// initialised, when nothing is selected, or when a cover sheet is used.
		/// </summary>
		protected bool _shouldPlayAudio = false;
		protected bool _shouldPlayEditPanelAudio = false;
	
		/// <summary>
		/// Last layout result returned by `GetBorderInfo`, together with the hole index it belongs
		/// to. It is reused while refresh is false and the hole is unchanged.
		/// </summary>
		private BorderInfo _borderInfo = new BorderInfo();

		/// <summary>
		/// A value of 0.05 makes each zoom-in remove 5% of the crop width and height, centered.
		/// </summary>
		protected double _zoomInPercent = 0.05;
		protected double _zoomOutPercent = 0.05;
		/// <summary>
		/// Zoom-in stops when the crop, as measured by `CheckContraints` or
		/// `CheckBorderContraints`, is no larger than half the image.
		/// </summary>
		protected double _minCropSize = 0.5;
		/// <summary>
		/// Screen pixels moved per pan step. The pan methods convert this into a fraction of the
		/// image before moving the crop.
		/// </summary>
		protected int _panNumOfPixels = 8;

		/// <summary>
		/// The `Can*` flags are recomputed by `CheckContraints` after each edit and read by the
		/// edit panel, typically after `ZoomPanPropertiesReady` is raised.
		/// </summary>
		protected bool _canZoomIn = true;
		protected bool _canZoomOut = true;
		protected bool _canMoveRight = true;
		protected bool _canMoveLeft = true;
		protected bool _canMoveUp = true;
		protected bool _canMoveDown = true;

		/// <summary>
		/// True when the cached preview no longer matches the product. It is copied into each
		/// queued job's `UpdatePreviewImage`, and `RaisePreviewReady` clears it in multi-hole mode.
		/// </summary>
		protected bool _previewImageWithoutHighlightNeedsUpdate = true;

		/// <summary>
		/// Job queue shared by the UI thread (producers) and `RenderQueueProc` (consumer). Every
		/// access goes through `Monitor` on `SyncRoot`.
		/// </summary>
		protected ArrayList _asyncJobList = new ArrayList();
		/// <summary>
		/// Auto-reset signal that wakes the worker after a job is added. If it is set while the
		/// worker is busy it stays set, so the next wait returns at once.
		/// </summary>
		protected AutoResetEvent _asyncJobAddedEvent = new AutoResetEvent(false);
		/// <summary>
		/// Set by the navigation and exit handlers. The worker checks it only while waiting with an
		/// empty queue, so queued jobs are processed before it exits.
		/// </summary>
		protected AutoResetEvent _asyncQueueThreadEndEvent = new AutoResetEvent(false);

		/// <summary>
		/// Per-product arrays indexed by product index. In border mode they all have the length of
		/// `_product`. `_productCrops` holds the user's crop in 0..1 image coordinates, or null
		/// when nothing is placed.
		/// </summary>
		protected Roi[] _productCrops = null;
		/// <summary>
		/// Rendered border artwork for each page at preview scale; the pan and zoom math reads its
		/// pixel size.
		/// </summary>
		protected System.Drawing.Image[] _borderImage = null;
		/// <summary>
		/// Cached render of the user photo for each page. `NeedBorderPreviewImage` crops it by
		/// `_productCrops` when drawing.
		/// </summary>
		protected System.Drawing.Image[] _userImage = null;
		/// <summary>
		/// The hole's rectangle within the border image as fractions of the border size, filled by
		/// `LoadBorderImage` from the composition edit. `LoadEditParameters` treats non-null as
		/// "already loaded".
		/// </summary>
		protected Roi[] _imageHoleRegion = null;
		/// <summary>
		/// Pixel size of the border as it appears in the preview. In multi-hole mode the array has
		/// one slot, written by `NeedPreviewImage2`.
		/// </summary>
		protected Size[] _borderSizeArray = null;
		/// <summary>
		/// Source pixel height and width in the stored orientation; -1 marks an empty page.
		/// </summary>
		protected int[] _userImageOriginalFullResH = null;
		protected int[] _userImageOriginalFullResW = null;
		/// <summary>
		/// Source width and height after the orientation swap, so for 90 or 270 degree orientations
		/// these two are the original height and width exchanged.
		/// </summary>
		protected int[] _userImageFullResW = null;
		protected int[] _userImageFullResH = null;
		/// <summary>
		/// Output height requested from the renderer for each page. `RefreshBorderSizeAttributes`
		/// sets it to the fitted height for portrait pages and the fitted width for landscape
		/// pages.
		/// </summary>
		protected uint[] _maxSize = null;

		/// <summary>
		/// Worker thread created on each `EnteringForm` that reaches product setup.
		/// </summary>
		protected Thread _asyncJobQueueThread = null;
		/// <summary>
		/// Background fill used when the media support has no "Background.Fill.Color" entry.
		/// </summary>
		protected Color _defaultFillColor = Color.FromArgb( 255, 231, 232, 234 );

		/// <summary>
		/// Only the logger is created here. Products, caches and the worker thread are set up later
		/// in `EnteringForm`.
		/// </summary>
		public FormBorderCompositionPictureBorderController( Navigator navigator )
			: base( navigator )
		{
			this._logger = new LoggingHelper( "FormBorderCompositionPictureBorderController" );
		}

		/// <summary>
		/// Continue button. It ends open border edits, commits the border crops and saves the
		/// arrays, hands the rendered product on as "image-to-edit", stops the worker, and picks
		/// the next step. With a cover sheet in border mode that step is "continue-skip-ask";
		/// otherwise it is "addText" when text is required and absent, and "continue" in every
		/// other case.
		/// </summary>
		public override void HandleAction()
		{
			// A product leaving this form always carries a quantity of at least 1.
			if ( this.CurrentProduct.Quantity == 0 )
			{
				this.CurrentProduct.Quantity = 1;
			}
			// Closes every product's open border edit before the product is rendered and passed
			// on.
			EndBorderEdits();
			StopCachingThumbnails();
			if ( this._useBorders )
			{
				// Copies each page's crop into its item's region of interest, so the saved
				// products carry what the user framed.
				CommitBorderProductCrops();
				this.State[ "productInstance-array" ] = this._product;
				this.State[ "current-PI-index" ] = this.CurrentProductIndex;
				this.State[ "num-productInstance" ] = this._numProducts;
				this.State[ "productDefinition-array" ] = this._productDefinition;
				this.State[ "fbc-productCrops" ] = this._productCrops;
				this.State[ "fbc-borderImages" ] = this._borderImage;
				this.State[ "fbc-userImages" ] = this._userImage;
				this.State[ "fbc-imageHoleRegion" ] = this._imageHoleRegion;
				this.State[ "fbc-borderSizeArray" ] = this._borderSizeArray;
				this.State[ "fbc-userImageOriginalFullResH" ] = this._userImageOriginalFullResH;
				this.State[ "fbc-userImageOriginalFullResW" ] = this._userImageOriginalFullResW;
				this.State[ "fbc-userImageFullResW" ] = this._userImageFullResW;
				this.State[ "fbc-userImageFullResH" ] = this._userImageFullResH;
				this.State[ "fbc-maxSize" ] = this._maxSize;

				// Forces the next `EnteringForm` through `CreateMultipleProducts`, which rebuilds
				// the arrays from the State entries just written.
				this._currentBatch = null;
			}
			IEditImage imageToAutoEnhance = this.CurrentProduct.RenderProduct() as IEditImage;
			this.State[ "image-to-edit" ] = imageToAutoEnhance;
			this.State[ "itembatch-information" ] = _currentItemBatch;
			this.State[ "context-product-tally" ] = this._productItemTally;
			StopCachingThumbnails();
			// Lets `RenderQueueProc` leave its loop the next time it waits.
			_asyncQueueThreadEndEvent.Set();
			if ( this._useCoverSheet && this._useBorders)
			{
				this.Navigate( "continue-skip-ask" );
			}
			else
			{
				// Text is offered only when `State` asks for it and the rendered product has no
				// text edit yet.
				if (this.NeedText && !imageToAutoEnhance.EditIsInChain( EditNames.TextName ))
	            {
		            this.Navigate( "addText" );
	            }
	            else
	            {
		            this.Navigate( "continue" );
	            }
			}
		}

		/// <summary>
		/// Back button. It discards everything this form built: it clears its State keys, deletes
		/// every placed item from `_mike` and zeroes product quantities, drops the thumbnail cache
		/// and restores the session checkpoint. Only then does it navigate back.
		/// </summary>
		public override void HandlePrevious()
		{
			this._previewImageWithoutHighlight = null;
			this._previewImageWithoutHighlightNeedsUpdate = true;
			this._currentPage = 0;
			this.State.Remove( "current-PI-index" );
			this.State.Remove( "productInstance-array" );
			this.State.Remove( "productDefinition-array" );
			this.State.Remove( "num-productInstance" );
			this.State.Remove( "itembatch-information" );
			this.State.Remove( "borderset-index" );
			// Resetting the index through the property runs `ProductChanged` when the index was
			// not already 0.
			this.CurrentProductIndex = 0;
			this.State.Remove( "coversheet-use" );
			this.State.Remove( "cover-sheet-added" );
			this.State.Remove( "context-product-tally" );
			this.State.Remove( "fbc-creativeList");
			this.State.Remove("fbc-currentPage");
			EndBorderEdits();
			
			//
			// Cleanup the details since users could select add extra image and then go back.
			//
			if ( this._product != null )
			{
				for ( int i = 0; i < this._product.Length; i++ )
				{
					if ( this._product[ i ] != null )
					{
						for ( int j = 0; j < this._product[ i ].NumberOfItemsInProduct; j++ )
						{
							IProductItem item = this._product[ i ][ j ];
							// The slot is cleared before the item is deleted, so the product no
							// longer refers to a deleted item.
							this._product[ i ][ j ] = null;
							if ( item != null )
							{
								this._mike.DeleteItem( item );
							}
						}
						this._product[ i ].Quantity = 0;
					}
				}
			}

			DeleteThumbnailCaches();

			_currentBatch = null;
			_currentItemBatch = null;
			// Restores the "appmgr" checkpoint of this task's session, undoing product changes
			// made on this form.
			RestoreSessionCheckpoint();
			_asyncQueueThreadEndEvent.Set();
			base.HandlePrevious();
		}

		/// <summary>
		/// Start over drops the cached preview and the thumbnails, ends the border edits and stops
		/// the worker before the base class resets the task.
		/// </summary>
		public override bool HandleStartOver()
		{
			this._previewImageWithoutHighlight = null;
			this._previewImageWithoutHighlightNeedsUpdate = true;
			DeleteThumbnailCaches();
			EndBorderEdits();
			_asyncQueueThreadEndEvent.Set();
			return base.HandleStartOver();
		}

		#region FormBorderCompositionPictureBorder.IController2 implementation

		/// <summary>
		/// True only when `State` "needs-text" converts to a string equal to "true" after trimming,
		/// ignoring case; a missing key gives false.
		/// </summary>
		public bool NeedText
		{
			get
			{
				bool bRet = false;
				if ( this.State.Contains( "needs-text" ) )
				{
					string needsText = this.State[ "needs-text" ].ToString();

					if ( needsText.ToLower().Trim().Equals( "true" ) )
					{
						bRet = true;
					}
				}
				return bRet;
			}
		}

		/// <summary>
		/// The form calls this method when it wants a preview image for the current product.
		/// </summary>
		/// <param name="refresh">
		/// If the design is changing (changed product), pass true, indicating that the current preview image should not be used.
		/// In all other circumstances, pass false so that we avoid re-rendering a product unnecessarily.
		/// </param>
		public void NeedPreviewImage2( bool refresh )
		{
			// Captures the product and hole on the UI thread, so the queued job renders the
			// selection as it was at request time even if the user moves on.
			int currentProductIndex = this.CurrentProductIndex;
			int currentActiveImageHole = this.ActiveImageHole;
			NeedPreviewImage2( refresh, currentProductIndex, currentActiveImageHole );
		}

		/// <summary>
		/// The form calls this method when it wants a preview image for the current product.
		/// </summary>
		/// <param name="refresh">
		/// If the design is changing (changed product), pass true, indicating that the current preview image should not be used.
		/// In all other circumstances, pass false so that we avoid re-rendering a product unnecessarily.
		/// </param>
		private void NeedPreviewImage2( bool refresh, int productIndex, int imageHole)
		{
			// A MultiHole job carries the stale flag current at this moment. `RenderQueueProc`
			// prefers the newest job that has it set.
			AsyncJobRequest renderRequest = new AsyncJobRequest( this, AsyncJobRequest.JobType.MultiHole, productIndex, imageHole, refresh, this._previewImageWithoutHighlightNeedsUpdate );
			bool lockWasTaken = false;
			try
			{
				// The `lockWasTaken` form of `Monitor.Enter` means `Exit` runs only when the lock
				// was actually acquired, even if `Enter` is interrupted.
				System.Threading.Monitor.Enter(this._asyncJobList.SyncRoot, ref lockWasTaken);
				this._asyncJobList.Add(renderRequest);
			}
			finally
			{
				if (lockWasTaken)
				{
					System.Threading.Monitor.Exit(this._asyncJobList.SyncRoot);
				}
			}
			// Signalled after the lock is released, so the woken worker can take the lock at once.
			_asyncJobAddedEvent.Set();
		}

		/// <summary>
		/// Worker-side render for MultiHole jobs. In border mode, refresh discards the page's
		/// cached user image and the work goes to `NeedBorderPreviewImage` through
		/// `NeedPreviewImageImpl`. In multi-hole mode it either redraws the reticle on the cached
		/// composite, or renders the user image, draws it at the hole offset, lays the border over
		/// it and caches the result. It returns null on failure.
		/// </summary>
		public System.Drawing.Image NeedPreviewImage2( AsyncJobRequest renderJobRequest )
		{
			int productIndex = renderJobRequest.ProductIndex;
			int holeIndex = renderJobRequest.HoleIndex;

			if ( this._useBorders )
			{
				if (renderJobRequest.Refresh)
				{
					// Disposes the cached photo first, so `GetUserImage` renders it again for the
					// new design.
					DeleteImage(_userImage[productIndex]);
					_userImage[productIndex] = null;
				}
				return NeedPreviewImageImpl( renderJobRequest );
			}
			else
			{
				if ( renderJobRequest.Refresh )
				{
					// A refresh always rebuilds the composite instead of reusing the cached one.
					renderJobRequest.UpdatePreviewImage = true;
				}
				

				// We can just re-calculate the reticle and return the same image.
				if ( !renderJobRequest.UpdatePreviewImage )
				{
					// Cloned so the caller may dispose the returned image while the cached copy
					// stays valid.
					Image image = ( Image ) this._previewImageWithoutHighlight.Clone();
					using ( Graphics g = Graphics.FromImage( image ) )
					{
						DrawReticle( productIndex, g );
					}

					return image;
				}
            
				Image img = null;

				try
				{
					// Returns a fresh border bitmap owned by this call, plus the hole position and
					// size relative to the border.
					BorderInfo bInfo = GetBorderInfo(renderJobRequest.Refresh, productIndex, holeIndex);
					// Multi-hole mode keeps a single border size slot; `GetHoleRectangle` reads it
					// to place the reticle.
					this._borderSizeArray[0] = new Size(bInfo.borderW, bInfo.borderH);

					this._previewImageWithoutHighlight = new Bitmap( this._previewSize.Width, this._previewSize.Height );
					using (Graphics g = Graphics.FromImage(this._previewImageWithoutHighlight))
					{
						// fill in the background a transparent color
						Color color = MediaSupport.Instance.GetColor( "Background.Fill.Color", _defaultFillColor );

						using ( Brush brush = new SolidBrush( color ) )
						{
							g.FillRectangle( brush, 0, 0, this._previewImageWithoutHighlight.Width, this._previewImageWithoutHighlight.Height );
						}

						// Takes the larger of borderH×userImageH and borderW×userImageW, rounded
						// by adding 0.5 before truncation, as the render height. The userImage
						// values scale against the border size just as userImageX/Y do at the draw
						// below. Example: border 400×300 with userImageW 0.5 and userImageH 0.6
						// gives 180 against 200, so 200.
						UInt32 desiredOutputHeight = (UInt32)((bInfo.borderH * bInfo.userImageH > bInfo.borderW * bInfo.userImageW) ? ((bInfo.borderH * bInfo.userImageH) + 0.5) : ((bInfo.borderW * bInfo.userImageW) + 0.5));
                        // `AddAndWait` blocks this worker thread until the render of the hole's
                        // item completes.
                        RenderRequest imgUserRenderRequest = new RenderRequest("FormBorderCompositionPictureBorderController::NeedPreviewImage2", CurrentProduct[holeIndex].RenderProductItem(), null, desiredOutputHeight, ImageSize.Screen);
						Image imgUser = null;
                        RenderThread.Queue.AddAndWait(imgUserRenderRequest, out imgUser);

						// Centers the border in the preview; the offsets are halved integer
						// differences, e.g. (800−400)/2 = 200.
						int x = (_previewSize.Width - bInfo.borderW) / 2;
						int y = (_previewSize.Height - bInfo.borderH) / 2;

						if (imgUser != null)
						{
							// `SourceCopy` writes the photo's pixels, alpha included, over the
							// background fill.
							g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
							g.DrawImage(imgUser, (int)(x + (bInfo.userImageX * bInfo.borderW) + 0.5), (int)(y + (bInfo.userImageY * bInfo.borderH) + 0.5));
						}

						// `SourceOver` blends the border on top, so only its transparent parts let
						// the photo show through.
						g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
						g.DrawImageUnscaled(bInfo.img, x, y, bInfo.borderW, bInfo.borderH);
						
						if (imgUser != null)
						{
							DeleteImage(imgUser);
						}
						// The border bitmap is a clone made for this call; `_borderInfo` keeps its
						// own copy.
						DeleteImage(bInfo.img);
					}

					// Make a copy of the bitmap without the highlight reticle.  We draw the highlight reticle onto this image.
					img = (Image) ( this._previewImageWithoutHighlight.Clone() );

					using ( Graphics g = Graphics.FromImage( img ) )
					{
						// Draw the reticle
						DrawReticle( productIndex, g );
					}
				}
				catch ( Exception e )
				{
					// On failure null is returned, and `RaisePreviewReady` passes that null to the
					// form.
					this._logger.LogErr( "Error in NeedPreviewImage2" + e.ToString() );
					img = null;
				}
				return img;
			}
		}

        /// <summary>
		/// The form calls this method when it wants a preview image for the current product.
		/// </summary>
		public void NeedPreviewImage()
		{
			// Queues a Product job with refresh set, using the current product, the current hole
			// and the current stale flag.
			int currentProductIndex = this.CurrentProductIndex;
			int currentActiveImageHole = this.ActiveImageHole;
			AsyncJobRequest renderRequest = new AsyncJobRequest( this, AsyncJobRequest.JobType.Product, currentProductIndex, currentActiveImageHole, true, this._previewImageWithoutHighlightNeedsUpdate );
			bool lockWasTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this._asyncJobList.SyncRoot, ref lockWasTaken);
				this._asyncJobList.Add(renderRequest);
			}
			finally
			{
				if (lockWasTaken)
				{
					System.Threading.Monitor.Exit(this._asyncJobList.SyncRoot);
				}
			}
			_asyncJobAddedEvent.Set();
		}

		/// <summary>
		/// Worker-side render for Product jobs. Border mode goes to `NeedBorderPreviewImage`.
		/// Otherwise it either redraws the reticle on the cached composite, or renders the whole
		/// product at `_maxSize` height, centers it on a filled bitmap, caches that bitmap and
		/// returns a highlighted clone. Any exception yields null.
		/// </summary>
		public System.Drawing.Image NeedPreviewImageImpl( AsyncJobRequest renderJobRequest )
		{

			if ( this._useBorders )
			{
				return NeedBorderPreviewImage( renderJobRequest );
			}

			try
			{
				Image img = null;
				int productIndex = renderJobRequest.ProductIndex;


				// We can just re-calculate the reticle and return the same image.
				if ( !renderJobRequest.UpdatePreviewImage && !this._useBorders )
				{
					Image image = ( Image ) this._previewImageWithoutHighlight.Clone();
					using ( Graphics g = Graphics.FromImage( image ) )
					{
						DrawReticle( productIndex, g );
					}

					return image;
				}

				// We need (and can) re-render the image.
				RenderThread.Queue.Delete( "FormBorderCompositionPictureBorderController+preview" );

				RenderRequest request = new RenderRequest(
					"FormBorderCompositionPictureBorderController+preview",	// uniqueID
					GetActiveRenderable(productIndex),	// input
					null, // no callback delegate for us
					this._maxSize[productIndex] );	// output height)

				// Asks the renderer to start from screen-resolution input.
				request.InputRes = ImageSize.Screen;

				// To avoid the overhead if callback, assume synchronous execution
				RenderThread.Queue.AddAndWait( request, out img );

				// Renders to a new bitmap of preview size, so a result smaller than the preview
				// gets a colored margin on each side.
				Bitmap b = new Bitmap( this._previewSize.Width, this._previewSize.Height );
				using ( Graphics g = Graphics.FromImage( b ) )
				{
					// fill in the background a transparent color
					Color color = MediaSupport.Instance.GetColor( "Background.Fill.Color", _defaultFillColor );

					using ( Brush brush = new SolidBrush( color ) )
					{
						g.FillRectangle( brush, 0, 0, b.Width, b.Height );
					}

					// Centering offsets; a rendered image larger than the preview gives negative
					// offsets and is clipped evenly.
					int x = ( _previewSize.Width - img.Width) / 2;
					int y = ( _previewSize.Height - img.Height) / 2;

					g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;

					g.DrawImageUnscaled( img, x, y, img.Width, img.Height );
				}
			
				// The previous cached composite is disposed before being replaced.
				if ( this._previewImageWithoutHighlight != null )
				{
					this._previewImageWithoutHighlight.Dispose();
					this._previewImageWithoutHighlight = null;
				}

				// Cache this bitmap so that we can return it, with a different reticle, if called again.
				this._previewImageWithoutHighlight = b;	// don't dispose - caching this bitmap

				// Clone a new bitmap, so that whoever consumes it subsequently is free to dispose of it.
				img = (Image) b.Clone();

				// Draw highlight reticle				
				using ( Graphics g = Graphics.FromImage( img ) )
				{
					DrawReticle( this.CurrentProductIndex, g );
				}
				return img;
			}
			catch
			{
			}

			return null;
		}

		/// <summary>
		/// The album form calls this method after its navigator's ended.
		/// We find the first hole that hasn't been filled and show an empty reticle there.
		/// </summary>
		public void EditingDone()
		{
			// Called after an album edit finishes. Border mode moves to the next empty page, if it
			// differs from the current one, and queues a Product render. Multi-hole mode moves the
			// highlight to the next empty hole, if any, and queues a MultiHole render.
			if (this._useBorders)
			{
				this._previewImageWithoutHighlightNeedsUpdate = true;

				// Returns -1 when every page holds a picture, and in that case nothing is raised
				// or queued.
				int nextEmptyProduct = GetNextEmptyProduct();

				if (nextEmptyProduct != -1 && nextEmptyProduct != CurrentProductIndex)
				{
					CurrentProductIndex = nextEmptyProduct;
					RaiseEditingDoneEvent();
					this.NeedPreviewImage();
				}
			}
			else
			{
				// Marks the cache as current, so the queued job reuses the composite and only
				// redraws the reticle at the newly active hole.
				this._previewImageWithoutHighlightNeedsUpdate = false;

				int nextEmptyImageHole = GetNextEmptyImageHole();

				if (nextEmptyImageHole != -1)
				{
					this._activeImageHole = nextEmptyImageHole;
				}

				RaiseEditingDoneEvent();
				this.NeedPreviewImage2( false );
			}
		}

		/// <summary>
		/// The form returns true or false depending on whether a text edit is present in the current edit chain.
		/// </summary>
		public bool textEditInChain
		{
			// Renders the current product and looks for a text edit in its chain. Any exception,
			// for example before products exist, is logged and gives false.
			get
			{
				// We use try here because the value may be called quite early on
				try
				{
					IEditImage imageToAutoEnhance = this.CurrentProduct.RenderProduct() as IEditImage;
					return imageToAutoEnhance.EditIsInChain( EditNames.TextName );
				}
				catch ( System.Exception e )
				{
					_logger.LogErr( "Exception when calculating if text edit is in chain, exception = " + e.ToString() );
					return false;
				}
			}
		}

		/// <summary>
		/// Queues a Rotate job; the worker runs `DoRotate` and then replaces the job with a
		/// MultiHole re-render.
		/// </summary>
		public void RotateActiveImage()
		{
			int productIndex = this.CurrentProductIndex;
			int activeImageHole = this._activeImageHole;
			AsyncJobRequest renderRequest = new AsyncJobRequest( this, AsyncJobRequest.JobType.Rotate, productIndex, activeImageHole );
			bool lockWasTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this._asyncJobList.SyncRoot, ref lockWasTaken);
				this._asyncJobList.Add(renderRequest);
			}
			finally
			{
				if (lockWasTaken)
				{
					System.Threading.Monitor.Exit(this._asyncJobList.SyncRoot);
				}
			}
			_asyncJobAddedEvent.Set();
		}

		/// <summary>
		/// Rotates the placed clone by 90 degrees and resets its crop: a default crop in multi-hole
		/// mode, a full-image ROI and a re-render in border mode. It then rotates the original
		/// source item by the same net quarter turns so that both stay aligned, flushes the
		/// original's thumbnail and recomputes the zoom and pan flags.
		/// </summary>
		public void DoRotate( AsyncJobRequest asyncJobRequest )
		{
			int productIndex = asyncJobRequest.ProductIndex;
			int holeIndex = asyncJobRequest.HoleIndex;

			try
			{
				// Rotates the item placed in the hole, not the source thumbnail item.
				MIKE.RotateItem( this._product[productIndex][holeIndex], 90, true );
				IProductInfo pi = this._product[productIndex].RenderProduct() as IProductInfo;
				IEditImage image;
				ProductEdits peg;

				// The old crop may not fit the rotated picture, so the product's default crop for
				// the hole is applied again.
				if ( !this._useBorders )
				{
					pi.ApplyDefaultCrop( holeIndex );
				}
				else
				{
					// Need to set this Crop to Null so the image will not be cropped in this case
					image = this._product[productIndex][holeIndex].ItemDataSupplier as IEditImage;
					// The page's crop is remembered in `_productCrops` before the item's ROI is
					// cleared, so the rotated photo renders uncropped and the preview applies the
					// crop itself.
					peg = image as ProductEdits;
					this._productCrops[ productIndex ] = peg.RegionOfInterest;
					peg.RegionOfInterest = new Roi();
					RenderImage( productIndex );	// pass in the index to the image (usually 0, but not always).
				}
				// Marks the cached composite stale so the next preview job rebuilds it.
				this._previewImageWithoutHighlightNeedsUpdate = true;

				// Get minRotaion and current rotation of the displayed Item
				IEditImage reorientHelper = this._product[productIndex][holeIndex].ItemDataSupplier as IEditImage;
				// Opens the reorient edit without committing, only to read the stored rotation
				// values.
				IEditFormHelper ll = reorientHelper.BeginEdit( EditNames.ReorientName, false );
				int rotationAmount = ll.ReadNamedIntParameter( ParameterNames.Rotation );
				int minRotation = ll.ReadNamedIntParameter( ParameterNames.MinRotation );
				// The code treats these differences as counts of quarter turns: the wrap below
				// adds 4, and the final call multiplies by 90.
				int original = rotationAmount - minRotation;
				reorientHelper.EndEdit( false );

				// Set by `ImageSelected` when the clone was created; it leads back to the source
				// item the clone came from.
				ProductItemIdentifier id = ( ProductItemIdentifier ) this._product[ productIndex ][ holeIndex ].ClientData[ "OriginalProductItemIdentifier" ];

				//Get Original Item
				IProductItem originalItem = this._mike.ConvertProductItemID( id );

				// Get current rotation of the original Item
				reorientHelper = originalItem.ItemDataSupplier as IEditImage;
				ll = reorientHelper.BeginEdit( EditNames.ReorientName, false );
				rotationAmount = ll.ReadNamedIntParameter( ParameterNames.Rotation );
				ll.ReadNamedIntParameter( ParameterNames.MinRotation );

				// What is currentRotation?
				int currentRotation = rotationAmount - minRotation;
				reorientHelper.EndEdit( false );

				// Figure out how much to turn the original image
				int rotateAmount = original - currentRotation;
				if ( rotateAmount < 0 )
					rotateAmount = 4 + rotateAmount;

				// Turns the source item so its thumbnail and any later clone match the placed
				// picture.
				MIKE.RotateItem( originalItem, 90 * rotateAmount, true );

				// Update the Originals crop
				// find image in batch
				int imageIndex = this._currentItemBatch.FindItemIndex( originalItem );
				// -1 means the original is not in the current batch, so there is no cached
				// thumbnail to flush.
				if ( imageIndex != -1 )
				{
					// flush image out of cache if it's there
					ThumbnailCache.FlushImage( imageIndex );
				}

				// Apply crop to the fullsize image for reflecting into preview
				reorientHelper = originalItem.ItemDataSupplier as IEditImage;
				// Reads the original's crop after its rotation to recompute the zoom and pan
				// availability.
				ll = reorientHelper.BeginEdit( EditNames.CropName, false );
				Roi roi = ll.ReadNamedRoiParameter( ParameterNames.CropRegion );
				reorientHelper.EndEdit( false );
				
			
				// In border mode the passed ROI is ignored, and the page crop in `_productCrops`
				// is checked instead.
				CheckContraints( roi, productIndex );
				UpdateZoomPanProperties();
			}
			catch (System.Exception e)
			{
				this._logger.LogErr("Exception when applying rotation to current item, exception = " + e.ToString() );
			}
		}

		/// <summary>
		/// Determines whether or not a zoom-in operation is possible.
		/// </summary>
		public bool CanZoomIn
		{
			// Zoom-in availability as last computed by `CheckContraints`, `CheckBorderContraints`
			// or a zoom-in attempt that hit the limit.
			get
			{
				return this._canZoomIn;
			}
		}

		/// <summary>
		/// Determines whether or not a zoom-out operation is possible.
		/// </summary>
		public bool CanZoomOut
		{
			get
			{
				return this._canZoomOut;
			}
		}

		/// <summary>
		/// Determines whether or not a pan-left operation is possible.
		/// </summary>
		public bool CanMoveLeft
		{
			get
			{
				return this._canMoveLeft;
			}
		}

		/// <summary>
		/// Determines whether or not a pan-right operation is possible.
		/// </summary>
		public bool CanMoveRight
		{
			get
			{
				return this._canMoveRight;
			}
		}

		/// <summary>
		/// Determines whether or not a pan-up operation is possible.
		/// </summary>
		public bool CanMoveUp
		{
			get
			{
				return this._canMoveUp;
			}
		}

		/// <summary>
		/// Determines whether or not a pan-down operation is possible.
		/// </summary>
		public bool CanMoveDown
		{
			get
			{
				return this._canMoveDown;
			}
		}
		/// <summary>
		/// Queues a ZoomIn job for the current product and hole; the worker runs `DoZoomIn` before
		/// rendering.
		/// </summary>
		public void ZoomIn()
		{
			int productIndex = this.CurrentProductIndex;
			int activeImageHole = this._activeImageHole;
			AsyncJobRequest renderRequest = new AsyncJobRequest( this, AsyncJobRequest.JobType.ZoomIn, productIndex, activeImageHole );
			bool lockWasTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this._asyncJobList.SyncRoot, ref lockWasTaken);
				this._asyncJobList.Add(renderRequest);
			}
			finally
			{
				if (lockWasTaken)
				{
					System.Threading.Monitor.Exit(this._asyncJobList.SyncRoot);
				}
			}
			_asyncJobAddedEvent.Set();
		}

		/// <summary>
		/// Multi-hole zoom-in on the hole's crop edit. It stops when the larger side is 0.5 or
		/// less, otherwise shrinks the crop by 5% around its center, clamps it, and commits.
		/// </summary>
		public void DoZoomIn( AsyncJobRequest zoomCropRequest )
		{
			if ( this._useBorders )
			{
				ZoomInBorders(zoomCropRequest);
				return;
			}

			try
			{
				int productIndex = zoomCropRequest.ProductIndex;
				int holeIndex = zoomCropRequest.HoleIndex;

				// Each hole item carries its own crop edit, so zooming changes only that hole.
				IEditImage helper = this._product[productIndex][holeIndex].ItemDataSupplier as IEditImage;
				IEditFormHelper ll = helper.BeginEdit( EditNames.CropName, false );
				Roi roi = ll.ReadNamedRoiParameter( ParameterNames.CropRegion );

				this._logger.LogDebug(
					"FormBorderCompositionPictureBorderController::ZoomIn\n"
					+ "Roi x:\t{0}\n"
					+ "Roi y:\t{1}\n"
					+ "Roi w:\t{2}\n"
					+ "Roi h:\t{3}\n",
					roi.XLoc, roi.YLoc, roi.Width, roi.Height);

				// The larger side is tested, so a 0.4×0.9 crop can still zoom in.
				double size = Math.Max(roi.Width, roi.Height);
				if (size <= _minCropSize)
				{
					this._canZoomIn = false;
					// Closes the edit without committing, since nothing changed.
					helper.EndEdit( false );
					return;
				}

				// Moves the origin by half of the removed amount so the center stays put. Example:
				// 0,0,1,1 becomes 0.025,0.025,0.95,0.95.
				roi.XLoc = roi.XLoc + roi.Width * this._zoomInPercent / 2;
				roi.YLoc = roi.YLoc + roi.Height * this._zoomInPercent / 2;
				roi.Width = roi.Width * ( 1 - this._zoomInPercent );
				roi.Height = roi.Height * ( 1 - this._zoomInPercent );
				// Keeps the crop inside the unit square and no wider or taller than the image.
				ClipRoi( roi );

				ll.WriteNamedRoiParameter( ParameterNames.CropRegion, roi );
				// Commits the new crop region into the item's edit chain.
				helper.EndEdit( true );

				// Recomputes every `Can*` flag from the new crop.
				CheckContraints( roi, productIndex );
				this._previewImageWithoutHighlightNeedsUpdate = true;
			}
			catch ( System.Exception e )
			{
				this._logger.LogErr( "FormBorderCompositionPictureBorderController::ZoomIn threw exception: ", e.ToString() );
			}
			
		}

		public void ZoomOut()
		{
			int productIndex = this.CurrentProductIndex;
			int activeImageHole = this._activeImageHole;
			AsyncJobRequest renderRequest = new AsyncJobRequest( this, AsyncJobRequest.JobType.ZoomOut, productIndex, activeImageHole );
			bool lockWasTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this._asyncJobList.SyncRoot, ref lockWasTaken);
				this._asyncJobList.Add(renderRequest);
			}
			finally
			{
				if (lockWasTaken)
				{
					System.Threading.Monitor.Exit(this._asyncJobList.SyncRoot);
				}
			}
			_asyncJobAddedEvent.Set();
		}

		/// <summary>
		/// Multi-hole zoom-out. It stops when the crop already spans the full width or height;
		/// otherwise it grows the crop by dividing by 0.95, recenters it, clamps it and commits.
		/// </summary>
		public void DoZoomOut( AsyncJobRequest zoomCropRequest )
		{
			
			if ( this._useBorders )
			{
				ZoomOutBorders(zoomCropRequest);
				return;
			}
			
			try
			{
				int productIndex = zoomCropRequest.ProductIndex;
				int holeIndex = zoomCropRequest.HoleIndex;

				IEditImage helper = this._product[productIndex][holeIndex].ItemDataSupplier as IEditImage;
				IEditFormHelper ll = helper.BeginEdit( EditNames.CropName, false );
				Roi roi = ll.ReadNamedRoiParameter( ParameterNames.CropRegion );

				this._logger.LogDebug(
					"FormBorderCompositionPictureBorderController::ZoomOut\n"
					+ "Roi x:\t{0}\n"
					+ "Roi y:\t{1}\n"
					+ "Roi w:\t{2}\n"
					+ "Roi h:\t{3}\n",
					roi.XLoc, roi.YLoc, roi.Width, roi.Height);
				
				// Exact equality with 1 is what `ClipRoi` produces once the crop reaches an edge
				// dimension.
				if (roi.Width == 1 || roi.Height == 1)
				{
					this._canZoomOut = false;
					helper.EndEdit( false );
					return;
				}

				// Dividing undoes one zoom-in step: 0.95 / 0.95 = 1.
				roi.Width = roi.Width / ( 1 - this._zoomOutPercent );
				roi.Height = roi.Height / ( 1 - this._zoomOutPercent );

				// The offset uses the new size. Example: x 0.025 with width now 1 moves to 0.025 −
				// 0.025 = 0.
				roi.XLoc = roi.XLoc - roi.Width * this._zoomOutPercent / 2;
				roi.YLoc = roi.YLoc - roi.Height * this._zoomOutPercent / 2;
				// Clamping handles growth past the image, for example a width above 1 is scaled
				// back to 1 with the aspect kept.
				ClipRoi( roi );

				ll.WriteNamedRoiParameter( ParameterNames.CropRegion, roi );
				helper.EndEdit( true );

				CheckContraints( roi, productIndex );
				this._previewImageWithoutHighlightNeedsUpdate = true;
			}
			catch ( System.Exception e )
			{
				this._logger.LogErr( "FormBorderCompositionPictureBorderController::ZoomOut threw exception: ", e.ToString() );
			}
		}

		public void MoveLeft()
		{
			int productIndex = this.CurrentProductIndex;
			int activeImageHole = this._activeImageHole;
			AsyncJobRequest renderRequest = new AsyncJobRequest( this, AsyncJobRequest.JobType.PanLeft, productIndex, activeImageHole );
			bool lockWasTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this._asyncJobList.SyncRoot, ref lockWasTaken);
				this._asyncJobList.Add(renderRequest);
			}
			finally
			{
				if (lockWasTaken)
				{
					System.Threading.Monitor.Exit(this._asyncJobList.SyncRoot);
				}
			}
			_asyncJobAddedEvent.Set();
		}


		/// <summary>
		/// Multi-hole pan that increases the crop's x, so the picture appears to move left. It
		/// stops once the crop's right edge reaches 1.
		/// </summary>
		public void DoMoveLeft( AsyncJobRequest panRequest)
		{
			
			if ( this._useBorders )
			{
				MoveLeftBorders(panRequest);
				return;
			}
			
			try
			{
				int productIndex = panRequest.ProductIndex;
				int holeIndex = panRequest.HoleIndex;
				IEditImage helper = this._product[productIndex][holeIndex].ItemDataSupplier as IEditImage;
				IEditFormHelper ll = helper.BeginEdit( EditNames.CropName, false );
				Roi roi = ll.ReadNamedRoiParameter( ParameterNames.CropRegion );

				this._logger.LogDebug(
					"FormBorderCompositionPictureBorderController::MoveLeft\n"
					+ "Roi x:\t{0}\n"
					+ "Roi y:\t{1}\n"
					+ "Roi w:\t{2}\n"
					+ "Roi h:\t{3}\n",
					roi.XLoc, roi.YLoc, roi.Width, roi.Height);
				
				// The crop already touches the right side of the image.
				if (roi.XLoc + roi.Width >= 1 )
				{
					this._canMoveLeft = false;
					helper.EndEdit( false );
					return;
				}
				
				// Converts the pixel step into image units using the preview width. Example: 8 /
				// 800 = 0.01.
				double pan = _panNumOfPixels / (double)this._previewSize.Width;
				// A step that would pass the edge snaps the crop to the edge and disables further
				// left moves.
				if ( roi.XLoc + pan + roi.Width >= 1 )
				{
					roi.XLoc = 1 - roi.Width;
					this._canMoveLeft = false;
				}
				else
				{
					roi.XLoc = roi.XLoc + pan;
				}
				ClipRoi( roi );

				ll.WriteNamedRoiParameter( ParameterNames.CropRegion, roi );
				helper.EndEdit( true );

				CheckContraints( roi, productIndex );
				this._previewImageWithoutHighlightNeedsUpdate = true;
			}
			catch ( System.Exception e )
			{
				this._logger.LogErr( "FormBorderCompositionPictureBorderController::MoveLeft threw exception: ", e.ToString() );
			}
		}

		public void MoveRight()
		{
			int productIndex = this.CurrentProductIndex;
			int activeImageHole = this._activeImageHole;
			AsyncJobRequest renderRequest = new AsyncJobRequest( this, AsyncJobRequest.JobType.PanRight, productIndex, activeImageHole );
			bool lockWasTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this._asyncJobList.SyncRoot, ref lockWasTaken);
				this._asyncJobList.Add(renderRequest);
			}
			finally
			{
				if (lockWasTaken)
				{
					System.Threading.Monitor.Exit(this._asyncJobList.SyncRoot);
				}
			}
			_asyncJobAddedEvent.Set();
		}

		/// <summary>
		/// Multi-hole pan that decreases x, so the picture appears to move right. It stops at x =
		/// 0.
		/// </summary>
		public void DoMoveRight( AsyncJobRequest panRequest)
		{
			
			if ( this._useBorders )
			{
				MoveRightBorders(panRequest);
				return;
			}
			
			try
			{
				int productIndex = panRequest.ProductIndex;
				int holeIndex = panRequest.HoleIndex;
				
				IEditImage helper = this._product[productIndex][holeIndex].ItemDataSupplier as IEditImage;
				IEditFormHelper ll = helper.BeginEdit( EditNames.CropName, false );
				Roi roi = ll.ReadNamedRoiParameter( ParameterNames.CropRegion );

				this._logger.LogDebug(
					"FormBorderCompositionPictureBorderController::MoveRight\n"
					+ "Roi x:\t{0}\n"
					+ "Roi y:\t{1}\n"
					+ "Roi w:\t{2}\n"
					+ "Roi h:\t{3}\n",
					roi.XLoc, roi.YLoc, roi.Width, roi.Height);
				
				// Exact zero is what the snap below produces.
				if (roi.XLoc == 0)
				{
					this._canMoveRight = false;
					helper.EndEdit( false );
					return;
				}

				// Same step as the left pan, 8 pixels over the preview width.
				double pan = _panNumOfPixels / (double)this._previewSize.Width;

				// A crop closer to the edge than one step snaps to 0 and disables further right
				// moves.
				if ( roi.XLoc <= pan )
				{
					roi.XLoc = 0;
					this._canMoveRight = false;
				}
				else
				{
					roi.XLoc = roi.XLoc - pan;
				}
				ClipRoi( roi );

				ll.WriteNamedRoiParameter( ParameterNames.CropRegion, roi );
				helper.EndEdit( true );

				CheckContraints(roi, productIndex);
				this._previewImageWithoutHighlightNeedsUpdate = true;
			}
			catch ( System.Exception e )
			{
				this._logger.LogErr( "FormBorderCompositionPictureBorderController::MoveRight threw exception: ", e.ToString() );
			}
		}

		public void MoveUp()
		{
			int productIndex = this.CurrentProductIndex;
			int activeImageHole = this._activeImageHole;
			AsyncJobRequest renderRequest = new AsyncJobRequest( this, AsyncJobRequest.JobType.PanUp, productIndex, activeImageHole );
			bool lockWasTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this._asyncJobList.SyncRoot, ref lockWasTaken);
				this._asyncJobList.Add(renderRequest);
			}
			finally
			{
				if (lockWasTaken)
				{
					System.Threading.Monitor.Exit(this._asyncJobList.SyncRoot);
				}
			}
			_asyncJobAddedEvent.Set();
		}

		/// <summary>
		/// Multi-hole pan that increases y, so the picture appears to move up. It stops once the
		/// bottom edge reaches 1; the step is the same preview-width fraction as the horizontal
		/// pans.
		/// </summary>
		public void DoMoveUp( AsyncJobRequest panRequest)
		{
			
			if ( this._useBorders )
			{
				MoveUpBorders(panRequest);
				return;
			}
			
			try
			{
				int productIndex = panRequest.ProductIndex;
				int holeIndex = panRequest.HoleIndex;

				IEditImage helper = this._product[productIndex][holeIndex].ItemDataSupplier as IEditImage;
				IEditFormHelper ll = helper.BeginEdit( EditNames.CropName, false );
				Roi roi = ll.ReadNamedRoiParameter( ParameterNames.CropRegion );

				this._logger.LogDebug(
					"FormBorderCompositionController::MoveDown\n"
					+ "Roi x:\t{0}\n"
					+ "Roi y:\t{1}\n"
					+ "Roi w:\t{2}\n"
					+ "Roi h:\t{3}\n",
					roi.XLoc, roi.YLoc, roi.Width, roi.Height);
				
				// The crop already touches the bottom of the image.
				if (roi.YLoc + roi.Height >= 1 )
				{
					this._canMoveUp = false;
					helper.EndEdit( false );
					return;
				}

				// A step past the bottom edge snaps the crop to 1 − height.
				double pan = _panNumOfPixels / (double)this._previewSize.Width;
				if ( roi.YLoc + roi.Height + pan >= 1 )
				{
					roi.YLoc = 1 - roi.Height;
					this._canMoveUp = false;
				}
				else
				{
					roi.YLoc = roi.YLoc + pan;
				}
				ClipRoi( roi );

				ll.WriteNamedRoiParameter( ParameterNames.CropRegion, roi );
				helper.EndEdit( true );

				CheckContraints( roi, productIndex );
				this._previewImageWithoutHighlightNeedsUpdate = true;
			}
			catch ( System.Exception e )
			{
				this._logger.LogErr( "FormBorderCompositionController::MoveUp threw exception: ", e.ToString() );
			}
		}

		public void MoveDown()
		{
			int productIndex = this.CurrentProductIndex;
			int activeImageHole = this._activeImageHole;
			AsyncJobRequest renderRequest = new AsyncJobRequest( this, AsyncJobRequest.JobType.PanDown, productIndex, activeImageHole );
			bool lockWasTaken = false;
			try
			{
				System.Threading.Monitor.Enter(this._asyncJobList.SyncRoot, ref lockWasTaken);
				this._asyncJobList.Add(renderRequest);
			}
			finally
			{
				if (lockWasTaken)
				{
					System.Threading.Monitor.Exit(this._asyncJobList.SyncRoot);
				}
			}
			_asyncJobAddedEvent.Set();
		}

		/// <summary>
		/// Multi-hole pan that decreases y, so the picture appears to move down. It stops at y = 0,
		/// and here the step is 8 pixels over the preview height.
		/// </summary>
		public void DoMoveDown( AsyncJobRequest panRequest)
		{
			
			if ( this._useBorders )
			{
				MoveDownBorders(panRequest);
				return;
			}
			
			try
			{
				int productIndex = panRequest.ProductIndex;
				int holeIndex = panRequest.HoleIndex;

				IEditImage helper = this._product[productIndex][holeIndex].ItemDataSupplier as IEditImage;
				IEditFormHelper ll = helper.BeginEdit( EditNames.CropName, false );
				Roi roi = ll.ReadNamedRoiParameter( ParameterNames.CropRegion );

				this._logger.LogDebug(
					"FormBorderCompositionController::MoveUp\n"
					+ "Roi x:\t{0}\n"
					+ "Roi y:\t{1}\n"
					+ "Roi w:\t{2}\n"
					+ "Roi h:\t{3}\n",
					roi.XLoc, roi.YLoc, roi.Width, roi.Height);
				
				// Exact zero is what the snap below produces.
				if (roi.YLoc == 0 )
				{
					this._canMoveDown = false;
					helper.EndEdit( false );
					return;
				}

				// Example: a preview 600 pixels high gives 8 / 600 ≈ 0.0133 per step.
				double pan = _panNumOfPixels / (double)this._previewSize.Height;

				if ( roi.YLoc <= pan )
				{
					roi.YLoc = 0;
					this._canMoveDown = false;
				}
				else
				{
					roi.YLoc = roi.YLoc - pan;
				}
				ClipRoi( roi );

				ll.WriteNamedRoiParameter( ParameterNames.CropRegion, roi );
				helper.EndEdit( true );

				CheckContraints( roi, productIndex );
				this._previewImageWithoutHighlightNeedsUpdate = true;
			}
			catch ( System.Exception e )
			{
				this._logger.LogErr( "FormBorderCompositionController::MoveDown threw exception: ", e.ToString() );
			}
		}

		/// <summary>
		/// Recomputes the `Can*` flags for the current product. Any exception, for example before
		/// products or crops exist, is swallowed and the flags stay as they were.
		/// </summary>
		public void UpdateZoomPanProperties()
		{
			try
			{
				int productIndex = this.CurrentProductIndex;

				// Border mode reads the page crop held by this controller, not the item's crop
				// edit.
				if ( this._useBorders )
				{
					CheckContraints( this._productCrops[productIndex], productIndex );
				}
				else
				{
					if ( this._product[productIndex] != null )
					{
						IEditImage helper = this._product[productIndex][_activeImageHole].ItemDataSupplier as IEditImage;
						// Reads the crop from the edit already in the chain, without opening an
						// edit.
						IEditFormHelper edit = ( IEditFormHelper ) helper.GetEdit( EditNames.CropName );
						Roi roi = edit.ReadNamedRoiParameter( ParameterNames.CropRegion );
						CheckContraints( roi, productIndex );
					}
				}
			}
			catch
			{}
		}

		/// <summary>
		/// The form calls this method when it is navigating to the EDit image form (COmposition).
		/// We need to commit the changes we've made, and then navigate to the editImage task.
		/// </summary>
		public void EditButtonClicked()
		{
			// Unlike the Continue path, it also saves "CTSFileName" from the current definition so
			// the edit form can load the same layout.
			if ( this._useBorders )
			{
				CommitBorderProductCrops();
				this.State[ "productInstance-array" ] = this._product;
				this.State[ "current-PI-index" ] = this.CurrentProductIndex;
				this.State[ "num-productInstance" ] = this._numProducts;
				this.State[ "productDefinition-array" ] = this._productDefinition;
				// The arrays saved below are what `CreateMultipleProducts` restores when the form
				// is entered again.
				this.State[ "CTSFileName" ] = this.CurrentProductDefinition.CtsFileName;
				this.State[ "fbc-productCrops" ] = this._productCrops;
				this.State[ "fbc-borderImages" ] = this._borderImage;
				this.State[ "fbc-userImages" ] = this._userImage;
				this.State[ "fbc-imageHoleRegion" ] = this._imageHoleRegion;
				this.State[ "fbc-borderSizeArray" ] = this._borderSizeArray;
				this.State[ "fbc-userImageOriginalFullResH" ] = this._userImageOriginalFullResH;
				this.State[ "fbc-userImageOriginalFullResW" ] = this._userImageOriginalFullResW;
				this.State[ "fbc-userImageFullResW" ] = this._userImageFullResW;
				this.State[ "fbc-userImageFullResH" ] = this._userImageFullResH;
				this.State[ "fbc-maxSize" ] = this._maxSize;
				this._currentBatch = null;
			}

			this._previewImageWithoutHighlightNeedsUpdate = true;

			// Passes the hole's image and item, so the edit form changes the clone placed here and
			// not the source.
			this.State[ "image-to-edit" ] = this.CurrentProduct[ this._activeImageHole ].ItemDataSupplier as IEditImage;
			this.State["item-to-edit"] = this.CurrentProduct[this._activeImageHole];
			this.State["context-product-tally"] = this._productItemTally;
			this.State["fbc-currentPage"] = this._currentPage;
			EndBorderEdits();
			RaiseNavigatingToEditEvent();
			// Stops the worker before navigation; a new one is started on the next `EnteringForm`.
			_asyncQueueThreadEndEvent.Set();
			this.Navigate( "editImage" );
		}

		/// <summary>
		/// Same hand-off as the Edit button, but to "autoEnhance". The image and item are stored
		/// before the border crops are committed.
		/// </summary>
		public void AutoEnhanceButtonClicked()
		{
			this._previewImageWithoutHighlightNeedsUpdate = true;
			this.State[ "image-to-edit" ] = this.CurrentProduct[ this._activeImageHole ].ItemDataSupplier as IEditImage;
			this.State["item-to-edit"] = this.CurrentProduct[this._activeImageHole];
			if ( this._useBorders )
			{
				CommitBorderProductCrops();
				this.State[ "productInstance-array" ] = this._product;
				this.State[ "current-PI-index" ] = this.CurrentProductIndex;
				this.State[ "num-productInstance" ] = this._numProducts;
				this.State[ "productDefinition-array" ] = this._productDefinition;
				this.State[ "fbc-productCrops" ] = this._productCrops;
				this.State[ "fbc-borderImages" ] = this._borderImage;
				this.State[ "fbc-userImages" ] = this._userImage;
				this.State[ "fbc-imageHoleRegion" ] = this._imageHoleRegion;
				this.State[ "fbc-borderSizeArray" ] = this._borderSizeArray;
				this.State[ "fbc-userImageOriginalFullResH" ] = this._userImageOriginalFullResH;
				this.State[ "fbc-userImageOriginalFullResW" ] = this._userImageOriginalFullResW;
				this.State[ "fbc-userImageFullResW" ] = this._userImageFullResW;
				this.State[ "fbc-userImageFullResH" ] = this._userImageFullResH;
				this.State[ "fbc-maxSize" ] = this._maxSize;
				this._currentBatch = null;
			}
			this.State["context-product-tally"] = this._productItemTally;
			this.State["fbc-currentPage"] = this._currentPage;
			EndBorderEdits();
			RaiseNavigatingToEditEvent();
			_asyncQueueThreadEndEvent.Set();
			this.Navigate( "autoEnhance" );
		}

        /// <summary>
        /// The enhancement button follows the user-mode setting `UM_AUTO_ENHANCE_ENABLED`.
        /// </summary>
        public bool ShowEnhancementButton
        {
            get
            {
                return UserModeSettings.IsEnabled("UM_AUTO_ENHANCE_ENABLED");
            }
        }

        public String GetEnhancementText
        {
            get
            {
                // Returns a media text key; the red-eye variant is used when the device enabler is
                // on.
                if ( Velneto.PM.EnablerManagement.EnablerManager.IsDeviceEnabled( "AnyRedEyeTextEnablers" ) )
                {
                    return "Edit.RedEyeEnhance";  
                }
                else
                {
                    return "Edit.Enhancement";  
                }               
            }
        }


        /// <summary>
        /// True when any "image_edit" user-mode setting other than the auto-enhance, zoom-crop and
        /// add-border ones is enabled.
        /// </summary>
        public bool ShowMoreEditsButton
        {
            get
            {
                UserModeSettings.UserModeSetting[] settings = UserModeSettings.Setup.GetUserModeSettings( "image_edit" );
                foreach ( UserModeSettings.UserModeSetting setting in settings )
                {
                    // The three excluded settings have their own controls on this form, so they do
                    // not count as further edits.
                    if (    setting.Name != "UM_AUTO_ENHANCE_ENABLED"
                        &&  setting.Name != "UM_EDIT_ZOOMCROP_ENABLED"
                        &&  setting.Name != "UM_EDIT_ADD_BORDER_ENABLED" 
                        && UserModeSettings.IsEnabled(setting.Name))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

		/// <summary>
		/// Raised from the thumbnail cache callback with a clone that the handler owns.
		/// </summary>
		public event FormBorderCompositionPictureBorder.ThumbNailReadyHandler ThumbnailReady;
        /// <summary>
        /// `PreviewStart`, `PreviewReady` and `ZoomPanPropertiesReady` are raised on the worker
        /// thread, so handlers that touch WinForms controls must marshal to the UI thread.
        /// </summary>
        public event FormBorderCompositionPictureBorder.PreviewStartHandler PreviewStart;
        public event FormBorderCompositionPictureBorder.PreviewReadyHandler PreviewReady;
		public event FormBorderCompositionPictureBorder.EditingDoneHandler EditingDoneEvent;
		public event FormBorderCompositionPictureBorder.NavigatingToEditHandler NavigatingToEditEvent;
		public event FormBorderCompositionEditPanel.ZoomPanPropertiesReadyHandler ZoomPanPropertiesReady;


		/// <summary>
		/// Called after state is set, and before form is shown.
		/// </summary>
		public virtual void EnteringForm()
		{
		    // Prepares the form on each entry. It loads the item batch, decides on the cover
		    // sheet, builds or restores products on first entry (returning early when nothing was
		    // selected) and starts the worker thread. It then handles a changed collage layout,
		    // merges frames brought back from video extraction, loads the current page and marks
		    // video thumbnails unselectable.
		    this._shouldPlayAudio = true;
		    this._shouldPlayEditPanelAudio = false;
			this._previewImageWithoutHighlightNeedsUpdate = true;

			if ( this.State[ "itembatch-information" ] != null )
			{
				this._currentItemBatch = this.State[ "itembatch-information" ] as ItemBatchInformation;
			}

			string useCoverSheet = string.Empty;
			// Reads "MakeCoverSheet", defaulting to "Ask". "Yes" must match exactly, while "ask"
			// is compared without regard to case.
			useCoverSheet = Cfg.GetString( @"BasicSettingsValues\", "MakeCoverSheet", "Ask" );

            string coverSheetExists = (string)this.State["coversheet-exists"];
            this._useCoverSheet = false;

            if (coverSheetExists != null && coverSheetExists.ToLower() == "true")
            {
                if (useCoverSheet == "Yes")
                {
                    this._useCoverSheet = true;
                }
                else
                {
                    if (useCoverSheet.ToLower() == "ask")
                    {
                        string use = (string)this.State["coversheet-use"];
                        if (use != null && use == "yes")
                        {
                            this._useCoverSheet = true;
                        }
                    }
                }
            }
		

			// Check whether the coversheet has been added.
			string coverSheetAdded = this.State[ "cover-sheet-added" ] as string;
			// Any value other than exactly "yes", including a missing key, means no cover sheet
			// has been added.
			this._coverSheetAdded = coverSheetAdded == "yes";

			if ( this._currentBatch == null )
			{
				if ( this.State[ "context-product-tally" ] != null )
				{
					// Keeps the placement counts from a previous visit to this form.
					this._productItemTally = this.State[ "context-product-tally" ] as Hashtable;
				}
				else
				{
					this._productItemTally.Clear();
				}

				this.State[ "default-product" ] = this.State[ "CURRENTPRODUCTID" ];
				_defaultProductID = this.State[ "default-product" ].ToString();


				// Builds the selected-sources batch from `State`; it decides whether there is
				// anything to place at all.
				this._currentBatch = new BatchInformation( this.State, this.State[ "CURRENTPRODUCTID" ].ToString() );
				_activeImageHole = 0;
				if (this.State["fbc-currentPage"] != null)
				{
					this._currentPage = (int)this.State["fbc-currentPage"];
				}
				else
				{
					this._currentPage = 0;
				}

				Velneto.PM.Common.Session.ISession session = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession( this.State.TaskId );
				// `_mike` must be set before `CreateProducts`, which creates and adds products
				// through it.
				if ( _mike == null )
					_mike = session.GetBusinessObject( "mike" ) as MIKE;

				// With no sources, it returns before the worker thread starts and before any
				// product is created.
				if ( this._currentBatch.NumberOfSources < 1 )
				{
					this._currentBatch = null;
					this.State.Remove( "context-image-index" );
					this._shouldPlayAudio = false;	// Nothing selected... Probably back up to ImageSource...
					return;
				}

				// Builds the product slots; on a return visit it restores them from the "fbc-"
				// State entries.
				CreateProducts();

			}
			else
			{
				// On a return with an existing batch the products are kept and only the thumbnail
				// page is restored.
				this._shouldPlayAudio = false;
				if (this.State["fbc-currentPage"] != null)
				{
					this._currentPage = (int)this.State["fbc-currentPage"];
				}
			}

			this._asyncJobQueueThread = new Thread(new ThreadStart(RenderQueueProc));
			// The worker runs in an STA apartment and as a background thread, so it does not keep
			// the process alive.
			this._asyncJobQueueThread.SetApartmentState( ApartmentState.STA );
			this._asyncJobQueueThread.IsBackground = true;
			this._asyncJobQueueThread.Start();

			// Runs after the worker starts; when the collage layout changed, the thumbnail cache
			// is dropped so it is rebuilt.
			if ( ChangeCollageProduct() )
			{
				DeleteThumbnailCaches();
			}

			if ( !this.State.Contains( "itembatch-information" ) )
			{
				if ( this._currentItemBatch == null )
				{
					this._currentItemBatch = new ItemBatchInformation( this.State ); //all selected sources
				}
				this.State[ "itembatch-information" ] = this._currentItemBatch;
			}
			else
			{
				this._currentItemBatch = this.State[ "itembatch-information" ] as ItemBatchInformation;

				// Present after returning from video extraction, and holds the extracted frames.
				if ( this.State[ "context-itembatch-info" ] != null )
				{
					int imageIndex = (int) this.State[ "context-image-index" ];
					ItemBatchInformation extractedVideos = this.State[ "context-itembatch-info" ] as ItemBatchInformation;
				
					List< IProductItem > newlyAddedProductItems = new List< IProductItem >();
					for ( int i = 0; i < extractedVideos.NumberOfProducts; i++ )
					{
						IProductItem itemToCheck = extractedVideos[ i ];
						int itemIndex = this._currentItemBatch.FindItemIndex( itemToCheck );	// find them in your own context
						if ( itemIndex == -1 )
						{
							newlyAddedProductItems.Add( itemToCheck );
						}
						else
						{
							Math.Max( itemIndex - 10, 0 );
						}
					}

					// Only frames not already in the batch are inserted, at the index saved before
					// navigation.
					this._currentItemBatch.InsertNewProductItems( newlyAddedProductItems, imageIndex );

					//
					// Cache the correct images.
					//
					ArrayList insertedIndices = new ArrayList(newlyAddedProductItems.Count);
					for (int i = 0; i < newlyAddedProductItems.Count; i++)
					{
						insertedIndices.Add(this._currentItemBatch.FindItemIndex(newlyAddedProductItems[i]));
					}
					// Ascending order, so each insertion into the thumbnail cache happens at its
					// final index.
					insertedIndices.Sort();
					for (int i = 0; i < insertedIndices.Count; i++)
					{
						InsertCacheImage((int)insertedIndices[i]);
					}
				
					//
					// Get the proper index of the selected image.
					//
					IProductItem targetItem = extractedVideos[ extractedVideos.SelectedIndex ];
					// Recomputes the selected frame's index in the merged batch; one is added when
					// any frame was inserted.
					imageIndex = this._currentItemBatch.FindItemIndex( targetItem );
					if ( insertedIndices.Count > 0 )
					{
						imageIndex++;
					}

					this.State[ "context-image-index" ] = imageIndex;

					// Removed so the merge runs only once per extraction.
					this.State.Remove("context-itembatch-info");
				}
			}
			// Passing -1 as the old index loads border sizes and edit parameters for the current
			// page even though the index did not change.
			ProductChanged(CurrentProductIndex, -1);
			if (this._useCoverSheet)
			{
				this._shouldPlayAudio = false;
			}
            this._shouldPlayEditPanelAudio = this._shouldPlayAudio;
            // Run last, after the batch holds its final set of items.
            MarkVideoSourceProductsUnSelectable();
        }

		public virtual int NumberOfSelectableThumbnails
		{
			// Delegates to the item batch, which must be loaded at this point.
			get{return _currentItemBatch.NumberOfSelectableProducts;}
		}

		#endregion interface implementation

		public int NumberOfThumbnails
		{
			get
			{
				// No batch, for example after `ChangeDevice`, counts as no thumbnails.
				if ( this._currentItemBatch == null )
				{
					return 0;
				}

				return this._currentItemBatch.Count;
			}
		}

		public void PageChanged( int newPageNumber )
		{
			
			// Starts caching, or just moves the cache window to the new page if it is already
			// caching.
			this.StartCachingThumbnails( newPageNumber );
		}

		public int PageSize
		{
			set{ this._thumbsPerPage = value; }
		}
		public string GetThumbnailID( int index )
		{
			// One-based label: index 0 shows as "1".
			return( index + 1 ).ToString();
		}

		public int GetThumbnailQuantity( int index )
		{
			// Returns the placement count for the source at index, or 0 when it was never placed
			// or there are no thumbnails.
			if ( this.NumberOfThumbnails == 0 )
			{
				return 0;
			}

			int itemsCount = 0;

			// show more than 1 instance
			if ( this._productItemTally.ContainsKey( this._currentItemBatch[ index ].Identifier ) )
			{
				itemsCount = ( int ) this._productItemTally[ this._currentItemBatch[ index ].Identifier ];
			}

			return itemsCount;
		}

		#region Getters Setters

		public int ActiveImageHole
		{
			get{return this._activeImageHole;}
		}

		public void ImageHoleSelected( double xloc, double yloc, double imageWidth, double imageHeight )
		{
			// Normalises the click to fractions of the preview image before asking the definition
			// for the nearest hole. Example: 150,100 on 300×200 gives 0.5,0.5.
			double dxLoc = xloc / imageWidth;
			double dyLoc = yloc / imageHeight;
			this._activeImageHole = this.CurrentProductDefinition.GetImageHoleClosestToLocation( dxLoc, dyLoc );
		}

		public bool ActiveImageHoleEmpty
		{
			get
			{
				// With no product the hole counts as empty.
				if ( this.CurrentProduct == null )
				{
					return true;
				}
				
				if ( this.CurrentProduct[this._activeImageHole] != null )
				{
					return false;
				}
							
				return true;
			}
		}

		public void ImageSelected( int imageIndex )
		{
			// Stored for the form before the product changes.
			this.State[ "BorderPrintSelectedCell" ] = imageIndex;
            int productIndex = this.CurrentProductIndex;
			IProductItem item = null;
			IProductItem cloneItem = null;

			if ( this._useBorders )
			{
				// Border mode first refreshes the border size and output height for this page.
				RefreshBorderSizeAttributes( productIndex );

				int borderSetIndex = -1;
				// An existing page product is reused and its first slot cleared; otherwise a new
				// product is added to the batch and stored in this page's slot.
				if ( this._product[ productIndex ] != null )
				{
					this.CurrentProduct.GetProductItems();
					// Eventually this should loop through the number of items; but for v0, 1
					this.CurrentProduct[ 0 ] = null;
				}
				else
				{
					// Returns the new product's index within `_currentBatch`.
					borderSetIndex = this._currentBatch.AddNewProduct( _defaultProductID, 1 );
					this._product[ productIndex ] = this._currentBatch[ borderSetIndex ];
				}
			
				// clone item for custom work
				item = this._currentItemBatch.GetProductItem( imageIndex, 0 );
				this._currentItemBatch.SetProductQuantity( imageIndex, 1 );
				// Placement always works on a clone, so edits made here never touch the source
				// item in the thumbnail batch.
				cloneItem = item.CreateNewItem( item.ProductID, item.ProductDestination, item.WorkflowName + "_clone" );

				// preserve splice order
				if ( borderSetIndex >= 0 )
				{
					this._currentBatch[ borderSetIndex ][ 0 ] = cloneItem;
				}
				else
				{
					this.CurrentProduct[ 0 ] = cloneItem;
				}

				// get creative IMage
				IEditImage img = cloneItem.ItemDataSupplier as IEditImage;
				// Opens the composition and crop edits together; the composition helper comes
				// first, following the order of the names.
				IEditFormHelper[] helpers = img.BeginEdits( EditNames.CreativeComposeName + "," + EditNames.CropName, false, null );
				CreativeCompositionHelper composeHelper = helpers[ 0 ] as CreativeCompositionHelper;

				// Tells the clone which creative frames it. This is why `_creativeList` must be in
				// page order.
				composeHelper.ProductIdentifier = this._creativeList.Item( productIndex ).ProductID;
				img.EndEdit( true );

				// Default Crop or Copy Crop -- should be dependant on the size of the underlying image.
                IEditImage childImage = this._product[productIndex][_activeImageHole].ItemDataSupplier as IEditImage;
				ProductEdits imgPegParent = childImage as ProductEdits;
				// A full-image ROI, so the clone renders uncropped and the preview crops it
				// through `_productCrops`.
				imgPegParent.RegionOfInterest = new Roi();
				// Fills the page's crop and resolution slots, unless this page's hole region is
				// already loaded.
				LoadEditParameters( productIndex );
			}
			else
			{
				// A picture already in the hole is removed first, which also lowers its tally.
				if ( this.CurrentProduct[this._activeImageHole] != null )
				{
					this.RemoveActiveImage();
				}

				item = this._currentItemBatch[ imageIndex ];
				this._currentItemBatch.SetProductQuantity( imageIndex, 1 );
				cloneItem = item.CreateNewItem( item.ProductID, item.ProductDestination, item.WorkflowName + "_clone" );
				this.CurrentProduct[this._activeImageHole] = cloneItem;
				IProductInfo pi = this.CurrentProduct.RenderProduct() as IProductInfo;
				// The product computes the initial crop that fits the new picture to the hole.
				pi.ApplyDefaultCrop( this._activeImageHole );

				this._previewImageWithoutHighlightNeedsUpdate = true;
			}

			// Track Original Media Source ID so we don't repeat Media
			cloneItem.ClientData.Add( "OriginalProductItemIdentifier", item.Identifier );

			// check if overuse
			int couldBeTally = 0;
			// The counts are keyed by the source item's identifier, so placing the same picture
			// twice counts 2.
			if ( this._productItemTally.ContainsKey( item.Identifier ) )
			{
				couldBeTally = ( int ) this._productItemTally[ item.Identifier ];
			}
			couldBeTally++;

			// if we are ok to place, add it to our productItemTally
			this._productItemTally[ item.Identifier ] = couldBeTally;
			// Reports one more use of the thumbnail to the upsell helper.
			ActiveUpsellHelper.Instance.quantityChanged(imageIndex, 1);
			// must reset the proper index since we only want one of the thumbs to be selected
			State["CURRENTIMAGEINDEX"] = 0;
		}

		/// <summary>
		/// Removes the picture from the active hole and lowers its source's tally, starting from 0
		/// when the source is not in the table. In border mode the whole page product is removed
		/// and deleted, and every per-page slot is reset to its empty marker.
		/// </summary>
		public void RemoveActiveImage()
		{
			int productIndex = this.CurrentProductIndex;
			// The hole must hold an item carrying the entry written by `ImageSelected`.
			ProductItemIdentifier productItemIdentifier = ( ProductItemIdentifier ) this.CurrentProduct[ this._activeImageHole ].ClientData[ "OriginalProductItemIdentifier" ];
			int count = 0;
			if ( this._productItemTally.ContainsKey( productItemIdentifier ) )
			{
				count = ( int ) this._productItemTally[ productItemIdentifier ];
			}

			count--;
			this._productItemTally[ productItemIdentifier ] = count;

			IProductInstance pi = null;
			IProductItem item = null;

			item = this.CurrentProduct[ this._activeImageHole ];

			// The slot is cleared before the item is deleted.
			this.CurrentProduct[ this._activeImageHole ] = null;

			if ( this._useBorders )
			{
				pi = this._product[ this.CurrentProductIndex ];
				// A page product without a picture is dropped entirely, so the page becomes an
				// empty slot again.
				pi.Quantity = 0;
				this._product[ this.CurrentProductIndex ] = null;
			}

			if ( item != null )
			{
				this._mike.DeleteItem( item );
			}

			if ( pi != null )
			{
				this._mike.RemoveProduct( pi );
			}

			// Has no effect in multi-hole mode.
			DeleteUserImage( productIndex );

			this._previewImageWithoutHighlightNeedsUpdate = true;

			if ( this._useBorders )
			{
				this._productCrops[ this.CurrentProductIndex ] = null;
				this.DeleteImage( this._borderImage[ this.CurrentProductIndex ] );
				this._borderImage[ this.CurrentProductIndex ] = null;
				this.DeleteImage( this._userImage[ this.CurrentProductIndex ] );
				this._userImage[ this.CurrentProductIndex ] = null;
				this._imageHoleRegion[ this.CurrentProductIndex ] = null;
				// -1 and `Size.Empty` are the markers for an empty page that the rest of the class
				// uses.
				this._userImageOriginalFullResH[ this.CurrentProductIndex ] = -1;
				this._userImageOriginalFullResW[ this.CurrentProductIndex ] = -1;
				this._userImageFullResW[ this.CurrentProductIndex ] = -1;
				this._userImageFullResH[ this.CurrentProductIndex ] = -1;
				this._borderSizeArray[ this.CurrentProductIndex ] = System.Drawing.Size.Empty;
			}
		}

		public System.Drawing.Size PreviewSize
		{
			set
			{
				// Border sizes are recomputed right away, since every later render scales to the
				// preview.
				this._previewSize = value;
				RefreshBorderSizeAttributes(CurrentProductIndex);
			}
		}

		public OrientationEnum ProductOrientation
		{
			get
			{
				// A page exactly as wide as it is tall counts as portrait.
				if ( this.CurrentProductDefinition.PageWidth > this.CurrentProductDefinition.PageHeight )
				{
					return OrientationEnum.Landscape;
				}
				return OrientationEnum.Portrait;
			}
		}

		public bool HasCreativeSet
		{
			// True in border mode, where every page has its own creative.
			get{return this._useBorders;}
		}

		/// <summary>
		/// Form uses this methdo tp toggle the border; it should always see another one
		/// </summary>
		/// <returns></returns>
		public bool PreviousProduct()
		{
			// Returns false at the first page. Going through the property runs `ProductChanged`
			// for the new page.
			if ( this.CurrentProductIndex == 0 )
			{
				return false;
			}			
			this.CurrentProductIndex -= 1;
			this._previewImageWithoutHighlightNeedsUpdate = true;
			return true;
		}

		public bool NextProduct()
		{
			// Returns false at the last used slot, `NumberOfProducts` − 1.
			if ( this.CurrentProductIndex + 1 == this.NumberOfProducts )
			{
				return false;
			}
			this.CurrentProductIndex += 1;
			this._previewImageWithoutHighlightNeedsUpdate = true;
			return true;
		}

		public int NumberOfProducts
		{
			// Number of slots in use, which can be smaller than the length of `_product`.
			get{return this._numProducts;	}
		}

		public int ActiveProductIndex
		{
			get
			{
				return this.CurrentProductIndex;
			}
		}

		public bool AllImageHolesFilled
		{
			get
			{
				bool allFilled = false;

				// Border mode checks pages for an empty slot; multi-hole mode checks the holes of
				// the current product.
				if ( this._useBorders && this.GetNextEmptyProduct() == -1 )
				{
					allFilled = true;
				}
				else if ( !this._useBorders && this.GetNextEmptyImageHole() == -1 )
				{
					allFilled = true;
				}
				return allFilled;
			}
		}
		public void SetNextEmptyHole()
		{
			// Leaves the selection alone when nothing is empty.
			if ( this._useBorders )
			{
				int emptyProduct = this.GetNextEmptyProduct();
				if ( emptyProduct != -1 )
				{
					this.CurrentProductIndex = emptyProduct;
				}
			}
			else
			{
				int emptyImageHole = this.GetNextEmptyImageHole();
				if ( emptyImageHole != -1 )
				{
					this._activeImageHole = emptyImageHole;	// causes it to be rerendered
				}
			}
		}

		public void ChangeDevice()
		{
			// Drops the thumbnails and the item batch for a new source device but keeps the
			// placement counts, then stops the worker and navigates.
			this._currentPage = 0;
			if ( this.CurrentProduct != null )
			{
				if ( this.CurrentProduct.Quantity == 0 )
				{
					this.CurrentProduct.Quantity = 1;
				}
			}
			// Must run while `_currentItemBatch` is still set, since it uses the thumbnail count
			// and the cache.
			this.DeleteThumbnailCaches();
			this._currentItemBatch = null;
			this.State[ "SkipToThumbs" ] = false;
			this.State[ "context-product-tally" ] = this._productItemTally;
			this.State.Remove( "itembatch-information" );
			this.State.Remove( "fbc-currentPage" );
			this.State.Remove( "ScrollerTopRow" );
			EndBorderEdits();
			_asyncQueueThreadEndEvent.Set();
			this.Navigate( "changedevice" );
		}

		public int NumberOfImageHoles
		{
			// Hole count of the current page's definition.
			get{return this.CurrentProductDefinition.ImageHoleCount;}
		}

		private System.Drawing.Rectangle GetHoleRectangle(int productIndex, int holeIndex)
		{
            // Maps the hole's fractional position and size onto the page's border pixel size, then
            // adds the centering offset. Example: hole x 0.1 and width 0.5 on a border 400 wide in
            // an 800 wide preview gives X = 40 + 200 = 240 and width 200.
            double xLoc = this._productDefinition[productIndex].GetImageHoleXLocation(holeIndex);
            double yLoc = this._productDefinition[productIndex].GetImageHoleYLocation(holeIndex);
            double w = this._productDefinition[productIndex].GetImageHoleCompositionWidth(holeIndex);
            double h = this._productDefinition[productIndex].GetImageHoleCompositionHeight(holeIndex);
			System.Drawing.Rectangle holeRect = new System.Drawing.Rectangle( 0, 0, 0, 0 );
			holeRect.X = ( int ) ( xLoc * this._borderSizeArray[productIndex].Width );
			holeRect.Y = ( int ) ( yLoc * this._borderSizeArray[productIndex].Height );
			holeRect.Width = ( int ) ( w * this._borderSizeArray[productIndex].Width );
			holeRect.Height = ( int ) ( h * this._borderSizeArray[productIndex].Height );
			
			holeRect.X += ( _previewSize.Width - this._borderSizeArray[productIndex].Width ) / 2;
			holeRect.Y += ( _previewSize.Height - this._borderSizeArray[productIndex].Height ) / 2;

			return holeRect;
		}

		public System.Drawing.Rectangle GetHoleRectangle( int holeIndex )
		{
			// Uses the current page.
			return GetHoleRectangle( this.CurrentProductIndex, holeIndex );
		}

        public bool ShouldPlayAudio
        {
            get
            {
                // Read by the form to decide whether to play the entry prompt.
                return _shouldPlayAudio;
            }
        }

        public bool ShouldPlayEditPanelAudio
        {
            get
            {
                return _shouldPlayEditPanelAudio;
            }
            set
            {
                _shouldPlayEditPanelAudio = value;
            }
        }

		public int NumberOfSources
		{
			get
			{
				// 0 when no batch has been built.
				if ( _currentBatch != null )
				{
					return _currentBatch.NumberOfSources;
				}
				else
				{
					return 0;
				}
			}
		}

		#endregion

		/// <summary>
		/// Tell the thumbnail cache object to stop doing anything
		/// </summary>
		/// <returns></returns>
		public bool PauseThumbnailCaching()
		{
			// Always returns true. The `ThumbnailCache` property builds a cache first if none
			// exists.
			ThumbnailCache.StopCaching();
			
			return true;
		}
		
		/// <summary>
		/// retell the thumbnail cache to continue caching
		/// </summary>
		/// <returns></returns>
		public bool ResumeThumbnailCaching()
		{
			// Always returns true, and likewise may create the cache.
			ThumbnailCache.StartCaching();			
			return true;
		}

        public virtual bool IsVideoSource(int index)
		{
            // An index at or past the end of the batch gives false.
            bool isVideo = false;
            if (index < _currentItemBatch.Count)
            {
                IProductItem item = _currentItemBatch.GetProductItem(index, 0);
                if (item != null)
                {
                    isVideo = item.InputSource.Source is VideoSource;
                }
            }
            return isVideo;
		}

        protected virtual String VideoFormat(int index)
        {
            // Empty string for non-video items, out-of-range indices or any exception.
            String format = "";
            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem item = _currentItemBatch.GetProductItem(index, 0);
                    if (item != null && item.InputSource.Source is VideoSource)
                    {
                        IVideoSource videoSource = item.InputSource.Source as IVideoSource;
                        if (videoSource != null)
                        {
                            format = videoSource.Format;
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                _logger.LogErr("There was a problem setting the video format...return an empty string {0}", e.ToString());
            }
            return format;
        }

        protected virtual String VideoCodec(int index)
        {
            // Same rules as `VideoFormat`, reading the codec instead.
            String codec = "";
            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem item = _currentItemBatch.GetProductItem(index, 0);
                    if (item != null && item.InputSource.Source is VideoSource)
                    {
                        IVideoSource videoSource = item.InputSource.Source as IVideoSource;
                        if (videoSource != null)
                        {
                            codec = videoSource.Codec;
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                _logger.LogErr("There was a problem setting the video codec...return an empty string {0}", e.ToString());
            }
            return codec;
        }

		public virtual bool IsVideoFrameExtractionSupported(int index)
		{
			// True only for video sources whose frames can be extracted.
			bool isVideo = false;
			if (index < _currentItemBatch.Count)
			{
				IProductItem item = _currentItemBatch.GetProductItem(index, 0);
                if (item != null)
                {
                    IVideoSource videoSource = item.InputSource.Source as IVideoSource;
                    if (videoSource != null && videoSource.FrameExtractionSupported)
                    {
                        isVideo = true;
                    }
                }
			}
			return isVideo;
		}

        public virtual bool IsVideoSelectable
        {
            // This class keeps video thumbnails unselectable; subclasses may override.
            get { return false; }
        }

		public virtual string VideoTime(int index)
		{
			// Formats the duration as hh:mm:ss from the `TimeSpan` components. Example: 3723
			// seconds gives "01:02:03". Empty for non-extractable items.
			string ret = "";
			try
			{
				if (index < _currentItemBatch.Count)
				{
					IProductItem item = _currentItemBatch.GetProductItem(index, 0);
                    if (item != null)
                    {
                        IVideoSource videoSource = item.InputSource.Source as IVideoSource;
                        if (videoSource != null && videoSource.FrameExtractionSupported)
                        {
                            TimeSpan time = videoSource.Duration;
                            string displayTime = string.Format("{0:00}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds);
                            ret = displayTime;
                        }
                    }
				}
			}
            catch (System.Exception e)
            {
                _logger.LogErr("VideoTime - exception : {0}\n{1}", e.Message, e.StackTrace);
            }
			return ret;
		}

		public virtual int InitialDisplayImageIndex
		{
			get
			{
				// Index saved before video extraction; `EnteringForm` has already moved it to the
				// merged batch position.
				if ( this.State.Contains( "context-image-index" ) )
				{
					return ( int ) this.State[ "context-image-index" ];
				}
				return 0;
			}
		}

		public virtual void ExtractVideoThumbnailClicked( int index )
		{
			// Unsupported formats show a message box with the format and codec, and the form stays
			// put.
			if ( this.IsVideoFrameExtractionSupported( index ) == false )
			{
				String format = VideoFormat(index);
				String codec = VideoCodec(index);
				String message = MediaSupport.Instance.GetTextStringSubst("FormVideoExtraction.UnSupportedVideoFormat", new string[] {format, codec});
				this._logger.LogWarn("Video format is unsupported: format - " + format + ", codec - " + codec + " .");

				KioskMessageBox mBox = new KioskMessageBox();
				mBox.TextColor = Color.White;
				mBox.LabelDatabaseKeys = "Common.OK";
				mBox.ButtonDatabaseKeys = "Dialog.Button.OK";
				mBox.MessageDatabaseKey = message;
				mBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
				mBox.ShowDialog();

				return;
			}
			
			// Saves the same border state as the Edit button, so products survive the trip to
			// extraction.
			if ( this._useBorders )
			{
				CommitBorderProductCrops();
				this.State[ "productInstance-array" ] = this._product;
				this.State[ "current-PI-index" ] = this.CurrentProductIndex;
				this.State[ "num-productInstance" ] = this._numProducts;
				this.State[ "productDefinition-array" ] = this._productDefinition;
				this.State[ "CTSFileName" ] = this.CurrentProductDefinition.CtsFileName;
				this.State[ "fbc-productCrops" ] = this._productCrops;
				this.State[ "fbc-borderImages" ] = this._borderImage;
				this.State[ "fbc-userImages" ] = this._userImage;
				this.State[ "fbc-imageHoleRegion" ] = this._imageHoleRegion;
				this.State[ "fbc-borderSizeArray" ] = this._borderSizeArray;
				this.State[ "fbc-userImageOriginalFullResH" ] = this._userImageOriginalFullResH;
				this.State[ "fbc-userImageOriginalFullResW" ] = this._userImageOriginalFullResW;
				this.State[ "fbc-userImageFullResW" ] = this._userImageFullResW;
				this.State[ "fbc-userImageFullResH" ] = this._userImageFullResH;
				this.State[ "fbc-maxSize" ] = this._maxSize;
				this._currentBatch = null;
			}

			this._previewImageWithoutHighlightNeedsUpdate = true;

			this.State[ "context-product-tally" ] = this._productItemTally;
			this.State[ "fbc-currentPage" ] = this._currentPage;
			this.State[ "itembatch-information" ] = this._currentItemBatch;
			
			// A one-item batch holding only the chosen video. On return, `EnteringForm` merges the
			// extracted frames from it.
			ItemBatchInformation info = new ItemBatchInformation( this.State, this._currentItemBatch[ index ] );
			info.SelectedIndex = 0;
			this.State[ "context-itembatch-info" ] = info;
			// Position at which `EnteringForm` inserts the new frames.
			this.State[ "context-image-index" ] = index;

			StopCachingThumbnails();
			EndBorderEdits();
			RaiseNavigatingToEditEvent();
			_asyncQueueThreadEndEvent.Set();
			this.Navigate( "extractVideo" );
		}
	
		#region Functions

		/// <summary>
		/// Callback-style variant of the preview composition. For a completed render it centers the
		/// image on a filled preview bitmap, caches it and returns a highlighted clone. For any
		/// other status it logs and returns null.
		/// </summary>
		protected Image PreviewRenderDone( RenderRequest req, RenderDoneEventArgs renderInfo )
		{
			RenderRequest request = req;
            if ( request == null )
			{
				return null;
			}

			// Draw the preview centered in a bitmap with a different background color
			Bitmap bitmap = new Bitmap( this._previewSize.Width, this._previewSize.Height );
			Image img = null;
			if ( renderInfo.Status == RenderRequest.RenderState.Completed )
			{
				using ( Graphics g = Graphics.FromImage( bitmap ) )
				{
					// fill in the background a transparent color
					Color color = MediaSupport.Instance.GetColor( "Background.Fill.Color", _defaultFillColor );

					using ( Brush brush = new SolidBrush( color ) )
					{
						g.FillRectangle( brush, 0, 0, bitmap.Width, bitmap.Height );
					}

					int x = ( _previewSize.Width - renderInfo.RenderedImage.Width ) / 2;
					int y = ( _previewSize.Height - renderInfo.RenderedImage.Height ) / 2;
					g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
					// Same centering as `NeedPreviewImageImpl`: half the difference between the
					// preview and rendered sizes.
					g.DrawImageUnscaled(renderInfo.RenderedImage, x, y, renderInfo.RenderedImage.Width, renderInfo.RenderedImage.Height);
				}
				if ( this._previewImageWithoutHighlight != null )
				{
					this._previewImageWithoutHighlight.Dispose();
					this._previewImageWithoutHighlight = null;
				}

				// Cache this bitmap so that we can return it, with a different reticle, if called again.
				this._previewImageWithoutHighlight = bitmap;	// don't dispose - caching this bitmap

				// Clone a new bitmap, so that whoever consumes it subsequently is free to dispose of it.
				img = ( Image ) bitmap.Clone();

				// Draw highlight reticle				
				using ( Graphics g = Graphics.FromImage( img ) )
				{
					DrawReticle( this.CurrentProductIndex, g );
				}
			}
			else
			{
				this._logger.LogErr("PreviewRenderDone. render status=" + renderInfo.Status.ToString());
			}
			return img;
		}

		public int CurrentPage
		{
			// Thumbnail page last set by `StartCachingThumbnails` or restored from State.
			get { return _currentPage; }
		}

        protected virtual void MarkVideoSourceProductsUnSelectable()
        {
            // Video items that are valid for output are marked unselectable, so they can only be
            // opened for frame extraction.
            for ( int i = 0; i < _currentItemBatch.Count; i++ )
			{
				IProductItem item = _currentItemBatch.GetProductItem( i, 0 );
                if (item != null && item.ItemIsValidForOutput && item.InputSource.Source is VideoSource)
				{
					_currentItemBatch.MarkItemUnselectable( i );
				}
			}
        }

		public int ThumbnailSize
		{
            get { return _thumbnailSize; }
            set
            {
                // Zero or negative sizes fall back to 100.
                if (value <= 0)
                {
                    _thumbnailSize = 100;
                }
                else
                {
                    _thumbnailSize = value;
                }
            }		//Size of the thumbnails to retrieve from the cache.
		}

        protected virtual void InsertCacheImage(int index)
        {
            // Inserts at index, shifting the cached thumbnails after it.
            ThumbnailCache.InsertImage( index );
        }

		/// <summary>
		/// Create the ThumbnailCache object if it doesn't exist.
		/// </summary>
        protected virtual ThumbnailCache ThumbnailCache
		{
			// Builds the cache on first access with the item batch, thumbnail size, page size and
			// three pages cached ahead and behind. Sizes above 250 switch the source to screen
			// resolution.
			get
			{
				if ( _thumbCache != null )
				{
					return _thumbCache;
				}
				_thumbCache = new ThumbnailCache( _currentItemBatch, ( uint ) this.ThumbnailSize, this._thumbsPerPage, this.ThumbnailCacheFuturePagesCount, this.ThumbnailCachePastPagesCount, 0, -1 /* caller responsible for deletion */);

				if ( this.ThumbnailSize > 250)
				{
					_thumbCache.SourceRes = ImageSize.Screen;
				}

				return _thumbCache;
			}
		}

		private void StartCachingThumbnails( int pageNumber )
		{

			// With no thumbnails there is nothing to cache, and the cache is not built.
			if ( NumberOfThumbnails == 0 )
			{
				return;
			}
			
			if ( ThumbnailCache.IsCaching )
			{
				try
				{
                    // The page is recorded before the cache is moved, so callbacks for the new
                    // page are passed through.
                    _currentPage = pageNumber;
					ThumbnailCache.CurrentPage = pageNumber;
				}
				catch ( Exception e )
				{
					_logger.LogErr("Error setting CurrentPage on ThumbnailCache. Setting it to page 0. {0}", e.ToString() );
					// If the cache rejects the page it falls back to page 0, while `_currentPage`
					// keeps the requested page.
					ThumbnailCache.CurrentPage = 0;
				}
			}
			else
			{
				// The handler is attached only when caching starts, matching the detach in
				// `StopCachingThumbnails`.
				ThumbnailCache.OnImageReady += new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);

				ThumbnailCache.SetPageSize(this._thumbsPerPage, this.ThumbnailCacheFuturePagesCount, this.ThumbnailCachePastPagesCount, pageNumber);
				ActiveUpsellHelper.Instance.startMonitoring(State);
				ThumbnailCache.StartCaching();
			}

		}
		
		protected virtual int ThumbnailCacheFuturePagesCount
		{
			get{return 3;}
		}
		
		protected virtual int ThumbnailCachePastPagesCount
		{
			get{return 3;}
		}
		
		/// <summary>
		/// Cache callback. A null image marks that source unselectable; images for pages other than
		/// `_currentPage` are dropped; the rest are cloned and raised to the form.
		/// </summary>
		private void ThumbnailCache_OnImageReady( int pageIndex, int imageIndexWithinPage, int imageIndexOverall, System.Drawing.Image img )
		{
            if (img != null)
            {
                try
                {
                    // Probes the image; a disposed image throws here and the callback is dropped.
                    Size imgSize = img.Size;
                }
                catch
                {
                    return;
                }
            }

            if (img == null)
            {
                this._currentItemBatch.MarkItemUnselectable(imageIndexOverall);
            }

			if (pageIndex != _currentPage)
			{
				return;
			}

			if (img != null)
            {
                // Cloned so the form owns its copy and the cache may dispose the original.
                Image clonedImage = (Image)img.Clone();
                this.RaiseThumbnailReady(imageIndexOverall, clonedImage);
            }
            else
            {
                this.RaiseThumbnailReady(imageIndexOverall, img);
            }
			
		}

		protected virtual void RaiseThumbnailReady( int index, System.Drawing.Image img )
		{
			// Raised only when a handler is attached.
			if ( this.ThumbnailReady != null )
			{
				this.ThumbnailReady( index, img );
			}
		}

        protected virtual void RaisePreviewStart(int[] imageHoles)
        {
            if (this.PreviewStart != null)
            {
                this.PreviewStart(imageHoles);
            }
        }

		protected virtual void RaisePreviewReady( System.Drawing.Image img )
		{
			// In multi-hole mode a delivered preview makes the cache current, so the next job only
			// moves the reticle. Border mode always re-composes.
			if (!this._useBorders)
			{
				this._previewImageWithoutHighlightNeedsUpdate = false;
			}
			if ( this.PreviewReady != null )
			{
				this.PreviewReady( img );
			}
		}

		protected virtual void RaiseEditingDoneEvent()
		{
			if ( this.EditingDoneEvent != null )
			{
				this.EditingDoneEvent();
			}
		}

		protected virtual void RaiseZoomPanPropertiesReady()
		{
			if ( this.ZoomPanPropertiesReady != null )
			{
				this.ZoomPanPropertiesReady();
			}
		}
		
		protected virtual void RaiseNavigatingToEditEvent()
		{
			if ( this.NavigatingToEditEvent != null )
			{
				this.NavigatingToEditEvent();
			}
		}
		
		private void CreateProducts()
		{
			// For Multi Element
			this._productIdentifier = ( string ) this.State[ "Creative-ProductID" ];
			this._baseProductIdentifier = ( string ) this.State[ "CURRENTPRODUCTID" ];

			// Border mode, or a return visit with saved products, is handled fully by
			// `CreateMultipleProducts`.
			if ( this.CreateMultipleProducts() )
			{
				return;
			}
			// end for Multi

			// Drop Creative
			this._borderSizeArray = new Size[ 1 ];
			this._maxSize = new uint[1];

			// retrieves the appropriate destination
			string[] destinations = null;
			string mediaType = ( string ) this.State[ "media-type" ];
			string applicationName = ( string ) this.State[ "application-name" ];
			string prodDestination = "";

			string dest = (string) this.State["Destination"];
			if ( dest == null )
			{
				dest = "";
			}
			bool isBTCThermal = false;
			// Only an exact "BehindTheCounterThermal" destination sets the thermal flag.
			if ( dest.Equals( "BehindTheCounterThermal" ) )
			{
				isBTCThermal = true;
			}

			ProductSupportMgr.Mgr.GetProductDestinationsAvailable( this._baseProductIdentifier, mediaType, isBTCThermal, out destinations );
			
			if ( destinations != null && destinations.Length != 0 )
			{
				// The first available destination is used; with none the destination stays empty.
				prodDestination = destinations[ 0 ];
			}

			this._product = new ProductInstance[ 1 ];	
			IProductInstance product = this._mike.CreateProduct( this._productIdentifier, prodDestination, mediaType, applicationName );

			//
			// Need to set the base product for crop borders.
			//
			product.BaseProductID = this._baseProductIdentifier;

			// When the creative has border info, its spec file is set on the product.
			ProductSelectionItem borderInfo = ProductSupportMgr.Mgr.GetBorderInfo( this._productIdentifier );
			if (borderInfo != null)
			{
				string specFileName = PathAccessor.Qualify(borderInfo.SpecFileName);
				product.SetSpecFileName(specFileName, false);
			}

			this._product[ 0 ] = product;

			this.State[ "current-product-instance" ] = this.CurrentProduct;

		    // Registers the product with the session object, so removing or deleting it later has
		    // to go through `_mike` as well.
		    this._mike.AddProduct( this.CurrentProduct );

			this._productDefinition = new ProductInfo.ProductDefinition[ 1 ];
			CreateProductDefinition(0);
		}

		/// <summary>
		/// Returns true when it handled product setup. Saved State with products is restored as is,
		/// optionally with a cover page inserted at slot 0. Without "CALENDARFIRSTMONTH" it returns
		/// false. Otherwise it builds one slot per month or creative, and, for perpetual calendars,
		/// real products for each month.
		/// </summary>
		private bool CreateMultipleProducts()
		{
			int borderSetIndex = 0;
			this._useBorders = false;
			
			this._numProducts = 0;
			// Workaround while Logical product is not yet implemented
			// Saves States in Order to continue working with second image
			try
			{
				// On first entry these keys are missing, unboxing null throws, and the catch
				// leaves both values at 0.
				borderSetIndex = ( int ) this.State[ "current-PI-index" ];
				this._numProducts = ( int ) this.State[ "num-productInstance" ];
			}
			catch ( Exception )
			{}

			string firstMonth = this.State["CALENDARFIRSTMONTH"] as string;
			if ( firstMonth != null )
			{
				this._useBorders = true;
			}

			// For Second Image Folloup
			if ( this._numProducts > 0 )
			{
				// Return visit: the arrays saved by a navigation handler are reused instead of
				// rebuilt.
				this._product = this.State[ "productInstance-array" ] as IProductInstance[];
				this._productCrops = new Roi[ this._product.Length ];
				this._imageHoleRegion = new Roi[ this._product.Length ];
				this._userImageOriginalFullResH = new int[ this._product.Length ];
				this._userImageOriginalFullResW = new int[ this._product.Length ];
				this._userImageFullResW = new int[ this._product.Length ];
				this._userImageFullResH = new int[ this._product.Length ];
				this._borderSizeArray = new Size[ this._product.Length ];
				this._maxSize = new uint[ this._product.Length ];
				this._productDefinition = this.State[ "productDefinition-array" ] as ProductInfo.ProductDefinition[];
				ProductSelectionList creatives = this.State[ "product-selection-list" ] as ProductSelectionList;
				this._creativeList = this.State[ "fbc-creativeList" ] as ProductSelectionList;

				this._productCrops = this.State[ "fbc-productCrops" ] as Roi[];
				this._borderImage = this.State[ "fbc-borderImages" ] as System.Drawing.Image[];
				this._userImage = this.State[ "fbc-userImages" ] as System.Drawing.Image[];
				this._borderSizeArray = this.State[ "fbc-borderSizeArray" ] as Size[];
				this._userImageOriginalFullResH = this.State[ "fbc-userImageOriginalFullResH" ] as int[];
				this._userImageOriginalFullResW = this.State[ "fbc-userImageOriginalFullResW" ] as int[];
				this._userImageFullResW = this.State[ "fbc-userImageFullResW" ] as int[];
				this._userImageFullResH = this.State[ "fbc-userImageFullResH" ] as int[];
				this._maxSize = this.State[ "fbc-maxSize" ] as uint[];
				this._imageHoleRegion = this.State[ "fbc-imageHoleRegion" ] as Roi[];

				// A cover page chosen after the pages were built is inserted now at slot 0.
				if ( this._useCoverSheet && !this._coverSheetAdded )
				{
					ProductSelectionList creatives2 = new ProductSelectionList();
					// Creative 0 of the full selection list is the cover page.
					creatives2.Add( creatives.Item( 0 ) );	// cover sheet

					for ( int k = 0; k < this._creativeList.Count; k++ )
					{
						creatives2.Add( this._creativeList.Item( k ) );	// regular creatives
					}

					this._creativeList = creatives2;
					this.State[ "fbc-creativeList" ] = this._creativeList;

					IProductInstance[] product2 = new IProductInstance[ this._product.Length ];

					// Shifts by one into an array of the same length, so slot 0 becomes empty and
					// the last slot is dropped. Example: length 13 moves 0..11 to 1..12, and the
					// old 12 is discarded.
					Array.Copy( this._product, 0, product2, 1, this._product.Length - 1 );

					this._product = product2;
					this._numProducts++;
					borderSetIndex = 0;
					this.State[ "cover-sheet-added" ] = "yes";

					Roi[] productCrops2 = new Roi[ this._productCrops.Length ];
					Array.Copy( this._productCrops, 0, productCrops2, 1, this._productCrops.Length- 1 );
					this._productCrops = productCrops2;
					this._productCrops[ 0 ] = null;

					System.Drawing.Image[] borderImage2 = new System.Drawing.Image[ this._borderImage.Length ];
					Array.Copy( this._borderImage, 0, borderImage2, 1, this._borderImage.Length- 1 );
					this._borderImage = borderImage2;

					System.Drawing.Image[] userImage2 = new System.Drawing.Image[ this._userImage.Length ];
					Array.Copy( this._userImage, 0, userImage2, 1, this._userImage.Length- 1 );
					this._userImage = userImage2;

					Size[] borderSizeArray = new Size[ this._borderSizeArray.Length ];
					Array.Copy( this._borderSizeArray, 0, borderSizeArray, 1, this._borderSizeArray.Length- 1 );
					this._borderSizeArray = borderSizeArray;
					this._borderSizeArray[ 0 ] = Size.Empty;

					int[] userImageOriginalFullResH = new int[ this._userImageOriginalFullResH.Length ];
					Array.Copy( this._userImageOriginalFullResH, 0, userImageOriginalFullResH, 1, this._userImageOriginalFullResH.Length- 1 );
					this._userImageOriginalFullResH = userImageOriginalFullResH;
					this._userImageOriginalFullResH[ 0 ] = -1;

					int[] userImageOriginalFullResW = new int[ this._userImageOriginalFullResW.Length ];
					Array.Copy( this._userImageOriginalFullResW, 0, userImageOriginalFullResW, 1, this._userImageOriginalFullResW.Length- 1 );
					this._userImageOriginalFullResW = userImageOriginalFullResW;
					this._userImageOriginalFullResW[ 0 ] = -1;

					int[] userImageFullResW = new int[ this._userImageFullResW.Length ];
					Array.Copy( this._userImageFullResW, 0, userImageFullResW, 1, this._userImageFullResW.Length- 1 );
					this._userImageFullResW = userImageFullResW;
					this._userImageFullResW[ 0 ] = -1;

					int[] userImageFullResH = new int[ this._userImageFullResH.Length ];
					Array.Copy( this._userImageFullResH, 0, userImageFullResH, 1, this._userImageFullResH.Length- 1 );
					this._userImageFullResH = userImageFullResH;
					this._userImageFullResH[ 0 ] = -1;

					uint[] maxSize = new uint[ this._maxSize.Length ];
					Array.Copy( this._maxSize, 0, maxSize, 1, this._maxSize.Length- 1 );
					this._maxSize = maxSize;
					this._maxSize[ 0 ] = 0;

					// Copies from the end down, so each definition moves before its old slot is
					// overwritten.
					for (int j = this._productDefinition.Length-1; j > 0; j--)
					{
						this._productDefinition[j] = this._productDefinition[j-1];
					}
					this.CreateBorderProductDefinition(0, 0);


				}
				this._curIndex = borderSetIndex;
				return true;
			}


			// First Image
			this._creativeList = this.State[ "product-selection-list" ] as ProductSelectionList;

			firstMonth = this.State[ "CALENDARFIRSTMONTH" ] as string;
			if ( firstMonth == null )
			{
				return false;
			}

			// Multi Holes Product
			this._useBorders = true;
			int iFirstMonth = -1;
			try
			{
				// A value that does not parse leaves -1.
				iFirstMonth = System.Int32.Parse( firstMonth );
			}
			catch ( Exception )
			{}

			// With no last month given, the upper bound stays at 999999.
			int iLastMonth = 999999;
			if ( firstMonth != null )
			{
				firstMonth = this.State[ "CALENDARLASTMONTH" ] as string;
			}
			if ( firstMonth != null )
			{
				try
				{
					iLastMonth = System.Int32.Parse( firstMonth );
				}
				catch ( Exception )
				{}
			}

			// One slot more than the months in the range. Example: first 100×Y+3 and last
			// 100×(Y+1)+2 give 12 months, so 13 slots.
			int borderSetCount = GetRangeInMonths( iFirstMonth, iLastMonth ) + 1;

			// There are never fewer slots than creatives.
			if ( borderSetCount < this._creativeList.Count )
			{
				borderSetCount = this._creativeList.Count;
			}

		    _productDefinition = new ProductInfo.ProductDefinition[borderSetCount ];
			_product = new ProductInstance[borderSetCount ];
			_productCrops = new Roi[ this._product.Length ];
			// Old bitmaps are disposed before the arrays are replaced.
			DeleteImageArray(_borderImage);
			_borderImage = new System.Drawing.Image[ _product.Length ];
			DeleteImageArray(_userImage);
			_userImage = new System.Drawing.Image[ _product.Length ];
			_userImageOriginalFullResH = new int[_product.Length];
			_userImageOriginalFullResW = new int[_product.Length];
			_userImageFullResW = new int[_product.Length];
			_userImageFullResH = new int[_product.Length];
			_imageHoleRegion = new Roi[ this._product.Length ];
			_borderSizeArray = new Size[_product.Length];
			_maxSize = new uint[_product.Length];
			ProductSelectionList creativesCalendar = new ProductSelectionList();
			
			// A cover page takes slot 0 and creative 0, so the month pages start at slot 1.
			if (_useCoverSheet && !_coverSheetAdded)
			{
				creativesCalendar.Add( _creativeList.Item( 0 ) );
				CreateBorderProductDefinition(0,0); // Cover Sheet
				_numProducts += 1;
				State["cover-sheet-added"] = "yes";
			}

			// A `SortOrder` above 999900 on creative 1 selects the perpetual path; the list needs
			// at least two creatives.
			bool isPerpMonthly = _creativeList.Item(1).SortOrder > 999900 ? true : false;
			if (!isPerpMonthly)
			{
				// Creative 0 is skipped. The loop takes creatives whose `SortOrder` lies in the
				// month range and stops at the first past the end, so it relies on the list being
				// sorted.
				for ( int i = 1; i < this._creativeList.Count; i++ )
				{
					if ( this._creativeList.Item( i ).SortOrder >= iFirstMonth )
					{
						if ( this._creativeList.Item( i ).SortOrder > iLastMonth )
						{
							break;
						}
							
						creativesCalendar.Add( this._creativeList.Item( i ) );

						// Uses the running count as the slot, so pages stay packed after the
						// cover.
						CreateBorderProductDefinition(this._numProducts, i);
						_numProducts += 1;
					}
				}
			}
			else
			{
				CreatePerpetualBorderProductDefinitions(iFirstMonth, iLastMonth, this._creativeList, ref creativesCalendar);		// creative set will be copied for Perpetual Monthly
			}

			// From now on `_creativeList` is in page order, matching `_product`.
			this._creativeList = creativesCalendar;
			this.State[ "fbc-creativeList" ] = this._creativeList;
			// Starts on the page restored from State or 0.
			this._curIndex = borderSetIndex;
			return true;
		}

		protected void CreateProductDefinition( int i )
		{
			// Loads the current product's definition. For perpetual calendars it also sets the
			// month and year on the product's renderable.
			this._productDefinition[ i ] = ProductInfo.GetDefinition(this.CurrentProduct.ProductID);
			PerpetualCalendarHelper pHelper = new PerpetualCalendarHelper();
			IProductInfo14 renderable = this.CurrentProduct.RenderProduct() as IProductInfo14;
			if ( pHelper.bIsPerpetualCalendar( renderable ) )
			{
				int nYear = 0;
				int nMonth = 0;
				try
				{
					// Splits a combined value by /100 and %100. Example: 100×Y+7 gives year Y and
					// month 7.
					int nFirst = System.Int32.Parse( (this.State["CALENDARFIRSTMONTH"]).ToString() );
					nYear = nFirst / 100;
					nMonth = nFirst % 100;
					nFirst = System.Int32.Parse( (this.State["CALENDARLASTMONTH"]).ToString() );
					int nLastYear = nFirst / 100;
					int nLastMonth = nFirst % 100;
				}
				catch ( System.Exception e )
				{
					this._logger.LogInfo("Error in CreateProductDefinition" + e.ToString());
				}
				// When the first month could not be read, the current year and month are used.
				if (nYear == 0)
				{
					DateTime _today = DateTime.Now;
					nYear = _today.Year;
					nMonth = DateTime.Now.Month;
				}
				// Slot i is shifted i months by the helper.
				if ( i != 0 )
				{
					nMonth = pHelper.getMonthAdjusted( nMonth, i );
					nYear = pHelper.getYearAdjusted( nMonth, nYear, i );
				}
				
				pHelper.bSetCalendarMonthInfo( renderable, nMonth, nYear );
			}
		}

		private void CreatePerpetualBorderProductDefinitions( int firstMonth, int lastMonth, ProductSelectionList creativeList, ref ProductSelectionList tempList )
		{
			// Creates one real product per month, picks the matching creative for each, stamps its
			// month and year, and records the creative in tempList. The month rolls from 12 to 1
			// with the year advancing.
			int nRangeInMonths = GetRangeInMonths(firstMonth, lastMonth);
			int nMonth = firstMonth % 100;
			int nYear = firstMonth / 100;
			
			int nLastCreativeUsed = 0;
			PerpetualCalendarHelper pHelper = new PerpetualCalendarHelper();
			string[] destinations = null;
			string mediaType = ( string ) this.State[ "media-type" ];
			string applicationName = ( string ) this.State[ "application-name" ];
			string prodDestination = "";
			string dest = (string) this.State["Destination"];
			if ( dest == null )
			{
				dest = "";
			}
			bool isBTCThermal = false;
			if ( dest.Equals( "BehindTheCounterThermal" ) )
			{
				isBTCThermal = true;
			}
			ProductSupportMgr.Mgr.GetProductDestinationsAvailable( this._baseProductIdentifier, mediaType, isBTCThermal, out destinations );
			if ( destinations != null && destinations.Length != 0 )
			{
				prodDestination = destinations[ 0 ];
			}
			while ( nRangeInMonths > 0 )
			{
				// Searches from the last creative used, so repeated months reuse creatives in
				// rotation.
				nLastCreativeUsed = GetPerpCreativeToUse( nMonth, nLastCreativeUsed, creativeList );
				string stProductID = this._creativeList.Item(nLastCreativeUsed).ProductID;
				this._productDefinition[this._numProducts] = ProductInfo.GetDefinition( stProductID );
				IProductInstance product = this._mike.CreateProduct( stProductID, prodDestination, mediaType, applicationName );
				//
				// Need to set the base product for crop borders.
				//
				product.BaseProductID = this._baseProductIdentifier;
				string specFileName = PathAccessor.Qualify(this._creativeList.Item(nLastCreativeUsed).SpecFileName);
				// Each month's product takes its creative's spec file.
				product.SetSpecFileName(specFileName, false);
				this._product[this._numProducts] = product;
				IProductInfo14 pi = this._product[this._numProducts].RenderProduct() as IProductInfo14;
				pHelper.bSetCalendarMonthInfo(pi, nMonth, nYear);
				tempList.Add(creativeList.Item(nLastCreativeUsed));
				
				nRangeInMonths--;
				nMonth++;
				if (nMonth > 12)
				{
					nMonth = 1;
					nYear++;
				}
				// Added to the session object before moving to the next slot.
				this._mike.AddProduct(this._product[this._numProducts]);
				this._numProducts++;
			}

		}

		private int GetRangeInMonths(int firstMonth, int lastMonth)
		{
			// Inclusive month count between two combined year-and-month values. Example: 100×Y+11
			// to 100×(Y+1)+2 gives 12×1 + (2−11+1) = 4.
			int nYear1 = firstMonth / 100;
			int nMonth1 = firstMonth % 100;
			int nYear2 = lastMonth / 100;
			int nMonth2 = lastMonth % 100;
			int nRange = 12 * (nYear2 - nYear1) + (nMonth2 - nMonth1 + 1);
			return nRange;
		}

		private int GetPerpCreativeToUse( int month, int indexToStart, ProductSelectionList creatives )
		{
			// Finds the first creative at or after indexToStart whose `SortOrder` % 100 equals
			// month, then wraps to search from 0. With no match it returns indexToStart; a start
			// past the list end is first clamped to the count.
			int nCreativesCount = creatives.Count;
			if ( nCreativesCount >= indexToStart )
			{
				for ( int i = indexToStart; i < nCreativesCount; i++ )
				{
					if (creatives.Item(i).SortOrder % 100 == month)
					{ 
						return i;
					}
				}
			}
			else
			{
				indexToStart = nCreativesCount;
			}
			if ( indexToStart > 0 )
			{
				for (int i = 0; i < indexToStart; i++)
				{
					if ( creatives.Item( i ).SortOrder % 100 == month )
					{ 
						return i;
					}
				}
			}
			return indexToStart;
		}
		
		protected void CreateBorderProductDefinition( int productDefinitionIndex, int creativeIndex )
		{
			// Loads the definition for the given creative into the given slot. For perpetual
			// calendars it stamps the month, offset by the slot index, onto the renderable for
			// creativeIndex.
			this._productDefinition[ productDefinitionIndex ] = ProductInfo.GetDefinition(this._creativeList.Item(creativeIndex).ProductID);
			PerpetualCalendarHelper pHelper = new PerpetualCalendarHelper();
			IProductInfo14 pi = this.GetRenderable(creativeIndex) as IProductInfo14;
			if ( pHelper.bIsPerpetualCalendar( pi ) )
			{
				int nYear = 0;
				int nMonth = 0;
				try
				{
					int nFirst = System.Int32.Parse( (this.State["CALENDARFIRSTMONTH"]).ToString() );
					nYear = nFirst / 100;
					nMonth = nFirst % 100;
					nFirst = System.Int32.Parse( (this.State["CALENDARLASTMONTH"]).ToString() );
					int nLastYear = nFirst / 100;
					int nLastMonth = nFirst % 100;
				}
				catch ( System.Exception e )
				{
					this._logger.LogInfo("Error in CreateProductDefinition" + e.ToString());
				}
				if (nYear == 0)
				{
					DateTime _today = DateTime.Now;
					nYear = _today.Year;
					nMonth = DateTime.Now.Month;
				}
				if ( productDefinitionIndex != 0 )
				{
					nMonth = pHelper.getMonthAdjusted( nMonth, productDefinitionIndex );
					nYear = pHelper.getYearAdjusted( nMonth, nYear, productDefinitionIndex );
				}
				
				pHelper.bSetCalendarMonthInfo( pi, nMonth, nYear );
			}
		}

		private void DrawReticle( int productIndex, Graphics g )
		{
			// `SourceCopy` draws the red outline over the image without blending.
			g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
            int imageHole = this.ActiveImageHole;
            Rectangle r = GetHoleRectangle(productIndex, imageHole);

			// Offset the highlight outside of the hole a few pixels to make it easier to see.
            r.X -= 2;
            r.Y -= 2;
            r.Width += 5;
            r.Height += 5;

			using ( Pen p = new Pen( Color.Red, RETICLE_WIDTH ) )
			{
				g.DrawRectangle( p, r );
			
				// Make sure the highlight rectangle gets on screen now
				g.Flush( System.Drawing.Drawing2D.FlushIntention.Flush );
			}
			return;
		}

		private void CheckContraints( Velneto.RetailPlatform.Imaging.Common.Roi roi, int productIndex )
		{
			// Multi-hole mode sets the flags from the normalised crop. The naming follows the
			// apparent picture motion: moving right needs x above 0, and moving left needs the
			// right edge below 1.
			if ( this._useBorders )
			{
				CheckBorderContraints( productIndex );
				return;
			}
			this._canMoveDown = true;
			this._canMoveUp = true;
			this._canMoveLeft = true;
			this._canMoveRight = true;
			this._canZoomOut = true;
			this._canZoomIn = true;

			double size = Math.Max(roi.Width, roi.Height);
			if (size <= _minCropSize)
			{
				this._canZoomIn = false;
			}

			if ( roi.XLoc <= 0 )
			{
				this._canMoveRight = false;
			}
			if ( roi.XLoc + roi.Width >= 1 )
			{
				this._canMoveLeft = false;
			}
			if ( roi.YLoc <= 0 )
			{
				this._canMoveDown = false;
			}
			if ( roi.YLoc + roi.Height >= 1 )
			{
				this._canMoveUp = false;
			}

			// Zoom-out stays enabled until one dimension is exactly 1.
			if ( roi.Width == 1 || roi.Height == 1 )
			{
				this._canZoomOut = false;
			}

		}

		private void CheckBorderContraints( int productIndex )
		{
			// With no crop on the page, every control is disabled.
			if ( this._productCrops[ productIndex ] == null )
			{
				this._canMoveDown = false;
				this._canMoveUp = false;
				this._canMoveLeft = false;
				this._canMoveRight = false;
				this._canZoomOut = false;
				this._canZoomIn = false;
				return;
			}

			Roi roi = this._productCrops[ productIndex ];
			this._canMoveDown = true;
			this._canMoveUp = true;
			this._canMoveLeft = true;
			this._canMoveRight = true;
			this._canZoomOut = true;
			this._canZoomIn = true;

			// Measures the crop in pixels against the page's larger border side. Example: border
			// 400×300 with a 0.6×0.6 crop gives min(180, 240) / 400 = 0.45, which is 0.5 or less,
			// so zoom-in is off.
			double widthScale = Math.Max(this._borderSizeArray[ productIndex ].Width, this._borderSizeArray[ productIndex ].Height);
			double widthToUse = this._borderSizeArray[ productIndex ].Height * roi.Height;
			double heightToUse = this._borderSizeArray[ productIndex ].Width * roi.Width;
			double size = Math.Min(widthToUse, heightToUse);
			double scaledSize = size / widthScale;
			if (scaledSize <= _minCropSize)
			{
				this._canZoomIn = false;
			}

			if ( roi.XLoc <= 0 )
			{
				this._canMoveRight = false;
			}
			if ( roi.XLoc + roi.Width >= 1 )
			{
				this._canMoveLeft = false;
			}
			if ( roi.YLoc == 0 )
			{
				this._canMoveDown = false;
			}
			if ( roi.YLoc + roi.Height >= 1 )
			{
				this._canMoveUp = false;
			}

			// Zoom-out is disabled only when the crop is both at a top or left edge and full in
			// one dimension.
			if ( roi.XLoc == 0 || roi.YLoc == 0 )
			{
				if ( roi.Width == 1 || roi.Height == 1 )
				{
					this._canZoomOut = false;
				}
			}
		}
		
		public void ClipRoi( Velneto.RetailPlatform.Imaging.Common.Roi roi )
		{
			// Keeps a copy of the input for the debug log.
			Roi oldRoi = new Roi(roi);
			// A crop wider than the image is scaled by 1/width in both directions, centered
			// vertically, with the aspect kept. Example: width 1.25, height 1, y 0 gives height
			// 0.8, y 0.1, x 0 and width 1.
			if ( roi.Width > 1 )
			{
				roi.YLoc = roi.YLoc + (roi.Height - roi.Height / roi.Width) / 2;
				roi.Height = roi.Height / roi.Width;
				roi.XLoc = 0;
				roi.Width = 1;
			}
			if ( roi.Height > 1 )
			{
				roi.XLoc = roi.XLoc + (roi.Width - roi.Width / roi.Height) / 2;
				roi.Width = roi.Width / roi.Height;
				roi.YLoc = 0;
				roi.Height = 1;
			}

			// After scaling the crop fits, so shifting it back inside the image is enough.
			if ( roi.XLoc < 0 )
			{
				roi.XLoc = 0;
			}
			else if ( roi.XLoc + roi.Width > 1 )
			{
				roi.XLoc = 1 - roi.Width;
			}

			if ( roi.YLoc < 0 )
			{
				roi.YLoc = 0;
			}
			else if ( roi.YLoc + roi.Height > 1 )
			{
				roi.YLoc = 1 - roi.Height;
			}

			this._logger.LogDebug(
					"FormBorderCompositionController::ClipRoi\n"
					+ "old Roi x:\t{0}\n"
					+ "old Roi y:\t{1}\n"
					+ "old Roi w:\t{2}\n"
					+ "old Roi h:\t{3}\n"
					+ "\n"
					+ "new Roi x:\t{4}\n"
					+ "new Roi y:\t{5}\n"
					+ "new Roi w:\t{6}\n"
					+ "new Roi h:\t{7}\n",
					oldRoi.XLoc, oldRoi.YLoc, oldRoi.Width, oldRoi.Height,
					roi.XLoc, roi.YLoc, roi.Width, roi.Height);

		}

		protected IProductInstance CurrentProduct
		{
			get
			{
				// Null before any product exists; otherwise the slot at `CurrentProductIndex`,
				// which can itself be null in border mode.
				if ( this._product == null )
				{
					return null;
				}

				return this._product[ this.CurrentProductIndex ];
			}
		}

		protected ProductInfo.ProductDefinition CurrentProductDefinition
		{
			// Requires `_productDefinition` to be built.
			get{return this._productDefinition[ this.CurrentProductIndex ];}
		}

		/// <summary>
		/// Get the creative Path by using the index.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <returns>If the index is valid, then returns the path for the creative with the passed in index.  Otherwise, it will return null.</returns>
		private string GetCreativePath( int index )
		{
			// Returns null for a missing list or an index past its end. The spec file path's
			// extension is replaced with ".101". If the path has no dot, the qualified path is
			// returned unchanged.
			if ( this._creativeList == null || this._creativeList.Count <= index )
			{
				return null;
			}

			string creativePath = null;

			try
			{
				creativePath = this._creativeList.Item( index ).SpecFileName;
				creativePath = PathAccessor.Qualify( creativePath );
				creativePath = creativePath.Substring( 0, creativePath.LastIndexOf( "." ) ) + ".101";
			}
			catch ( Exception )
			{
			}
			return creativePath;
		}

		/// <summary>
		/// Get the ToBeRendered obect
		/// </summary>
		/// <returns>If we are using creative border, we need to return an image edit objct with file image source input.  Otherwise, we'll simply return the current product.</returns>
		private IRenderable GetActiveRenderable(int productIndex)
		{
			// Thin wrapper over `GetRenderable` for the same index.
			return GetRenderable(productIndex);
		}

		private IRenderable GetRenderable(int productIndex)
		{
			IProductInstance pi = this._product[productIndex];
			// A border page without a product renders the creative file through an editable image
			// wrapper, so an empty page still shows its frame.
			if ( this._useBorders && pi == null )
			{//set up FileImageSource wrapped in an ImageEdits object (to make it editable)
				FileImageSource fileImageSource = null;
				try
				{
					fileImageSource = new FileImageSource( this.GetCreativePath( productIndex ), "KioskFile" );
				}
				catch ( Exception )
				{
					fileImageSource = null;
				}
				return new ImageEdits( fileImageSource );
			}
			else
			{
				return pi.RenderProduct();
			}
		}

		/// <summary>
		/// Get the index to the next emtpy product.
		/// </summary>
		/// <returns>The index for the next empty product instance in the productInstance array.  -1 if all the products are filled.</returns>
		private int GetNextEmptyProduct()
		{
			// Circular search from the current page over the used slots; a slot is empty when it
			// is null or holds no items. Example: 5 pages, current 3, pages 3 and 4 filled and 0
			// empty gives 0. Returns -1 when every page is filled.
			int retval = -1;

			int prodIndex = this.CurrentProductIndex;
			
			do
			{
				if ( this._product[ prodIndex ] == null || this._product[ prodIndex ].NumberOfItemsInProduct == 0 )
				{
					retval = prodIndex;
					break;
				}

				prodIndex++;
				if ( prodIndex == this._numProducts )
				{
					prodIndex = 0;
				}
			}
			while ( prodIndex != this.CurrentProductIndex );

			return retval;
		}

		/// <summary>
		/// Finds the next empty image hole of the current product, starting at the active hole.
		/// </summary>
		private int GetNextEmptyImageHole()
		{
			// Circular search from the active hole for a null item slot, wrapping at the hole
			// count; -1 when every hole is filled.
			int numHoles = this.CurrentProductDefinition.ImageHoleCount;
			int retVal = -1;
			int holeIndex = this._activeImageHole;            

			do
			{
				if ( this.CurrentProduct[ holeIndex ] == null )
				{
					retVal = holeIndex;
					break;
				}

				holeIndex++;

				if ( holeIndex == numHoles )
				{
					holeIndex = 0;
				}
			}
			while (holeIndex != this._activeImageHole);
	
			return retVal;
		}

		protected void DeleteThumbnailCaches()
		{
			// Stops, flushes and disposes the cache only when there are thumbnails; the field is
			// cleared in every case, so the next access builds a new cache.
			if ( this.NumberOfThumbnails != 0 )
			{
				this.StopCachingThumbnails();
				this.ThumbnailCache.FlushCache();
				this.ThumbnailCache.Dispose();
			}
			this._thumbCache = null;
		}

		private void StopCachingThumbnails()
		{
			// Note that the `ThumbnailCache` property creates a cache if none exists.
			this.ThumbnailCache.StopCaching();
			// Removing with a new delegate instance works, since delegates are equal when the
			// target and method match.
			this.ThumbnailCache.OnImageReady -= new ThumbnailCache.ImageReadyHandler(ThumbnailCache_OnImageReady);
		}

		private BorderInfo GetBorderInfo( bool refresh, int productIndex, int imageHole )
		{
			// Returns a new `BorderInfo` whose bitmap the caller owns. It is a copy of the cached
			// bitmap when refresh is false and the hole matches, and otherwise a fresh computation
			// that also replaces the cache.
			BorderInfo bInfo;
			bInfo = new BorderInfo();
			// The cache is keyed on the hole alone, so a refresh is needed when the product
			// changes.
			if (!refresh && _borderInfo.imageHole == imageHole )
			{
				bInfo.borderH = _borderInfo.borderH;
				bInfo.borderW = _borderInfo.borderW;
				bInfo.userImageH = _borderInfo.userImageH;
				bInfo.userImageW = _borderInfo.userImageW;
				bInfo.userImageX = _borderInfo.userImageX;
				bInfo.userImageY = _borderInfo.userImageY;
				bInfo.img = (Bitmap) _borderInfo.img.Clone();
				return bInfo;
			}
            IEpxCtsBorderInfo2 customBorderInfo2 = new CEpxCtsBorderInfoClass();
            IRenderable renderable = this.GetActiveRenderable(productIndex);

            ITransform transform = null;
            object resultInfoObject = null;
            ImxOrientation outputOrientation = default(ImxOrientation);
            try
            {
                // Builds a screen-size sRGB chain for the hole's border edit; the finally block
                // below releases it.
                transform = ((ProductInfo)renderable).GetChainForBorderEdit(ColorSpaceNames.Srgb8, ImageSize.Screen, null, imageHole);
                object xform = transform.Xform;
                // The border component fills in the border size in pixels and the user image
                // position and size relative to the border, for the preview size given.
                customBorderInfo2.GetBorderInfo2(xform, imageHole, _previewSize.Width, _previewSize.Height, ref resultInfoObject, ref bInfo.borderW, ref bInfo.borderH, ref bInfo.userImageX, ref bInfo.userImageY, ref bInfo.userImageW, ref bInfo.userImageH, ref outputOrientation);

                bInfo.img = new Bitmap(bInfo.borderW, bInfo.borderH, PixelFormat.Format32bppPArgb);
                // Locks the bitmap in premultiplied 32-bit format, so the component can copy its
                // pixels row by row using the stride.
                BitmapData bmData = bInfo.img.LockBits(new Rectangle(0, 0, bInfo.borderW, bInfo.borderH), ImageLockMode.ReadWrite, PixelFormat.Format32bppPArgb);
                customBorderInfo2.CopyBits(bmData.Scan0.ToInt32(), bmData.Stride);
                bInfo.img.UnlockBits(bmData);
            }
            catch (System.Exception e)
            {
				_logger.LogErr("Error in GetBorderImage" + e.ToString() );
                bInfo.img = null;
            }
            finally
            {
                if (transform != null)
                {
                    transform.Release();
                    transform = null;
                }
            }
            
            // The old cached bitmap is disposed before the new copy is stored.
            if (_borderInfo.img != null)
            {
                _borderInfo.img.Dispose();
                _borderInfo.img = null;
            }
			_borderInfo.borderH = bInfo.borderH;
			_borderInfo.borderW = bInfo.borderW;
			_borderInfo.userImageH = bInfo.userImageH;
			_borderInfo.userImageW = bInfo.userImageW;
			_borderInfo.userImageX = bInfo.userImageX;
			_borderInfo.userImageY = bInfo.userImageY;
			_borderInfo.img = (Bitmap) bInfo.img.Clone();
			_borderInfo.imageHole = imageHole;
			return bInfo;
		}

		private void RestoreSessionCheckpoint()
		{
			// Restores the "appmgr" checkpoint for this task.
			Velneto.PM.Common.Session.SessionManager.Instance.RestoreSession( this.State.TaskId, "appmgr" );
		}

		protected bool ChangeCollageProduct()
		{
			bool changed = false;
			// Border mode never changes the collage layout here.
			if ( this._useBorders )
			{
				return changed;
			}
			string curProductID = ( string )this.State[ "Creative-ProductID" ];
			// A different "Creative-ProductID" since `CreateProducts` means the user picked
			// another layout.
			if ( curProductID != this._productIdentifier )
			{
				IProductInstance currentPI = this.CurrentProduct;
				ProductInfo.ProductDefinition currentPD = this.CurrentProductDefinition;
				this.CreateProducts();
				// Moves each item into the same hole of the new product, using the old hole count,
				// so the new layout must have at least as many holes.
				for ( int i = 0; i < currentPD.ImageHoleCount; i++ )
				{
					this.CurrentProduct[i] = currentPI[i];
					IProductInfo pi = this.CurrentProduct.RenderProduct() as IProductInfo;
					pi.ApplyDefaultCrop(i);

					// Clears the old slot so deleting the old product leaves the moved items
					// alone.
					currentPI[ i ] = null;
				}
				this.CurrentProduct.Quantity = currentPI.Quantity;

				// The old product is removed from the session and then deleted.
				this._mike.RemoveProduct( currentPI );
				this._mike.DeleteProduct( currentPI );

				this._activeImageHole = 0;
				this._currentPage = 0;
				changed = true;
			}
			return changed;
		}
		
		private void RefreshBorderSizeAttributes( int productIndex )
		{
			// Does nothing until the size array exists.
			if ( this._borderSizeArray == null || this._borderSizeArray.Length == 0)
			{
				return;
			}

			double width = 0;
            ProductInfo.ProductDefinition pd = this._productDefinition[productIndex];
			// Fits the page aspect into the preview. Landscape pages use the full width unless
			// that would be too tall. Example: a 6×4 page in 800×600 has ratio 1.5 ≥ 1.333, giving
			// 800×533 and `_maxSize` 800.
			if ( ProductOrientation == OrientationEnum.Landscape )
			{
				width = _previewSize.Width;

				double cardRatio = (double) pd.PageWidth / (double) pd.PageHeight;
				double previewRatio = (double) this._previewSize.Width / (double) this._previewSize.Height;

				if ( cardRatio < previewRatio )
				{
					width = (double) this._previewSize.Height * pd.PageWidth / pd.PageHeight;
					int imageWidth = (int) width;
					int imageHeight = (int)(imageWidth * pd.PageHeight / pd.PageWidth);
					this._borderSizeArray[productIndex] = new Size( imageWidth, imageHeight);
				}
				else
				{
					int imageWidth = (int) this._previewSize.Width;
					int imageHeight = (int)(this._previewSize.Width * pd.PageHeight / pd.PageWidth);
					this._borderSizeArray[productIndex] = new Size( imageWidth, imageHeight );
				}
			}
			else
			{
				// Portrait pages use the full height unless that would be too wide. Example: a 4×6
				// page in 800×600 gives 400×600 and `_maxSize` 600.
				width = _previewSize.Height;

				double cardRatio = (double) pd.PageWidth / (double) pd.PageHeight;
				double previewRatio = (double) this._previewSize.Width / (double) this._previewSize.Height;

				if ( cardRatio > previewRatio )
				{
					width = (double) this._previewSize.Width * pd.PageHeight / pd.PageWidth;
					int imageWidth = (int)(this._previewSize.Height * pd.PageWidth / pd.PageHeight);
					int imageHeight = (int) width;
					this._borderSizeArray[productIndex] = new Size( imageWidth, imageHeight);
				}
				else
				{
					int imageWidth =(int)( this._previewSize.Height * pd.PageWidth / pd.PageHeight);
					int imageHeight = (int) width;
					this._borderSizeArray[productIndex] = new Size( imageWidth, imageHeight );
				}
			}
			// The render height is the fitted width for landscape pages and the fitted height for
			// portrait pages.
			this._maxSize[productIndex] = (uint)width;


		}

		public System.Drawing.Image NeedBorderPreviewImage( AsyncJobRequest renderJobRequest)
		{
			// Composes a border page. It fills the background, loads the border, renders the photo
			// if needed, draws the cropped photo into the hole, lays the border over it, adds any
			// text edit and outlines the hole. Returns null on failure.
			int productIndex = renderJobRequest.ProductIndex;

			System.Drawing.Bitmap bitmap = null;
			Roi roi = this._productCrops[ productIndex ];
			try
			{
				bitmap = new Bitmap(this._previewSize.Width, this._previewSize.Height);
				using (Graphics g = Graphics.FromImage(bitmap))
				{

					// fill in the background a transparent color
					Color color = MediaSupport.Instance.GetColor( "Background.Fill.Color", _defaultFillColor );

					using ( Brush brush = new SolidBrush( color ) )
					{
						g.FillRectangle( brush, 0, 0, bitmap.Width, bitmap.Height );
					}

					// Loads the border bitmap and, for a placed picture, the hole region.
					LoadBorderImage( productIndex );
					Image img = this._borderImage[ productIndex ];
					int x = (_previewSize.Width - img.Width) / 2;
					int y = (_previewSize.Height - img.Height) / 2;

					// Renders the user photo only when it is not already cached.
					GetUserImage( productIndex );

					if ( this._userImage[ productIndex ] != null && roi != null )
					{
						// The source rectangle is the crop in photo pixels. Example: 1000×800 with
						// crop 0.1,0.1,0.5,0.5 gives 100,80,500,400.
						int sourceX = (int)( this._userImage[ productIndex ].Width * roi.XLoc);
						int sourceY = (int)( this._userImage[ productIndex ].Height * roi.YLoc);
						int sourceWidth = (int)( this._userImage[ productIndex ].Width * roi.Width);
						int sourceHeight = (int)( this._userImage[ productIndex ].Height * roi.Height);

						// The destination is the hole region scaled to the border bitmap and
						// offset by the centering.
						int destX = (int)(img.Width * this._imageHoleRegion[ productIndex ].XLoc) + x;
						int destY = (int)(img.Height * this._imageHoleRegion[ productIndex ].YLoc) + y;
						int destWidth = (int)(img.Width * this._imageHoleRegion[ productIndex ].Width);
						int destHeight = (int)(img.Height * this._imageHoleRegion[ productIndex ].Height);

						Rectangle region = new Rectangle(destX, destY, destWidth, destHeight);
						g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
						g.DrawImage(this._userImage[ productIndex ], region, sourceX, sourceY, sourceWidth, sourceHeight, GraphicsUnit.Pixel);

					}
					
					g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
					g.DrawImageUnscaled(img, x, y, img.Width, img.Height);

					// Let's do text edits over the user image, but under the reticle
					IEditImage renderableTextEditImage = null;
					if (this._product[productIndex] != null)
					{
						if (this._product[productIndex][this._activeImageHole] != null)
						{
							renderableTextEditImage = this._product[productIndex][this._activeImageHole].ItemDataSupplier as IEditImage;
						}
					}
					if ( renderableTextEditImage != null && renderableTextEditImage.EditIsInChain( EditNames.TextName ) )
					{
						// Text is rendered at the border's larger side and drawn at the border
						// origin, above the photo and below the reticle.
						int imageOutputSize = img.Width;
						if (imageOutputSize < img.Height)
						{
							imageOutputSize = img.Height;
						}
						TextHelper textHelper = renderableTextEditImage.GetEdit( EditNames.TextName) as TextHelper;
						System.Drawing.Bitmap textBitmap = textHelper.GenerateImageOfText( imageOutputSize );
						g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
						g.DrawImageUnscaled( textBitmap, x, y, img.Width, img.Height );
					}
				}


				using ( Graphics g = Graphics.FromImage( bitmap ) )
				{
					this.DrawReticle( productIndex, g );
				}

			}
			catch (Exception e)
			{
				_logger.LogErr("Error in NeedPreviewImage" + e.ToString() );
				bitmap = null;
			}
			return bitmap;
		}

		private void DeleteUserImage( int productIndex )
		{
			// Only border mode caches per-page photos.
			if (!this._useBorders)
			{
				return;
			}
			if (this._userImage[ productIndex ] != null)
			{
				this._userImage[ productIndex ].Dispose();
			}
			this._userImage[ productIndex ] = null;
		}
		

		/// <summary>
		/// LoadEditParameters - Loads the crop region and the image dimensions from the active image hole to this._productCrop, this._userImageFullResH, and this._userImageFullResW
		/// </summary>
		private void LoadEditParameters( int productIndex )
		{
			// Returns early outside border mode, with no product, when already loaded, or when the
			// hole is empty. Otherwise it takes the item's crop into `_productCrops` (a full ROI
			// when none), reads the photo's full resolution in both orientations, and then clears
			// the item's ROI so renders produce the whole photo.
			if (!this._useBorders)
			{
				return;
			}
			if (this.CurrentProduct == null)
			{
				return;
			}
			if (this._imageHoleRegion[ productIndex ] != null)
			{
				//load edit parameters already present
				return;
			}
			// Dropping the border makes `LoadBorderImage` fetch it again for the newly placed
			// picture.
			this.DeleteImage(this._borderImage[productIndex]);
			this._borderImage[ productIndex ] = null;

			if (this._product[productIndex][_activeImageHole] == null)
			{
				//nothing to load yet
				return;
			}
		

			// Get the image object indexed by the active image hole...
			IEditImage childImage = this._product[productIndex][_activeImageHole].ItemDataSupplier as IEditImage;

			// Need the pegging object for size calculations...
			ProductEdits imgPegChild = childImage as ProductEdits;

			try
			{
				if (this._productCrops[ productIndex ] == null)
				{
					// An existing page crop is kept; only a missing one is taken from the item.
					this._productCrops[ productIndex ] = imgPegChild.RegionOfInterest;
					if (this._productCrops[ productIndex ] == null)
					{
						this._productCrops[ productIndex ] = new Roi();
					}
				}
			}
			catch (Exception e)
			{
				throw new Exception("Exception caught when getting current crop ROI:\n" + e.ToString());
			}

			try
			{
				IImageDataSupplier supplier = imgPegChild;
				IImageResolutionSupplier resolutionSupplier = null;
				// Walks down the supplier chain until one reports a resolution.
				while (resolutionSupplier == null && ( supplier != null ))
				{
					resolutionSupplier = supplier as IImageResolutionSupplier;
					if (resolutionSupplier != null)
					{
						break;
					}
					supplier = supplier.Supplier;
				}
				if ( resolutionSupplier == null )
				{
					throw new Exception("Cannot get user image size");
				}

				this._userImageOriginalFullResW[ productIndex ] = resolutionSupplier.MaxHorizontalResolution;
				this._userImageOriginalFullResH[ productIndex ] = resolutionSupplier.MaxVerticalResolution;

				// Upright and upside-down keep width and height; the other orientations swap them.
				if (imgPegChild.Orientation == Orientation.ImxDefaultUpright ||
					imgPegChild.Orientation == Orientation.ImxUpsideDown )
				{
					this._userImageFullResW[ productIndex ] = resolutionSupplier.MaxHorizontalResolution;
					this._userImageFullResH[ productIndex ] = resolutionSupplier.MaxVerticalResolution;
				}
				else
				{
					this._userImageFullResW[ productIndex ] = resolutionSupplier.MaxVerticalResolution;
					this._userImageFullResH[ productIndex ] = resolutionSupplier.MaxHorizontalResolution;
				}
			}
			catch (Exception e)
			{
				throw new Exception("Exception caught when getting user image size:\n" + e.ToString());
			}

			try
			{
				ProductEdits imgPeg = childImage as ProductEdits;
				// The crop now lives in `_productCrops` and is applied when the preview is drawn.
				imgPeg.RegionOfInterest = new Roi();
			}
			catch (Exception e)
			{
				throw new Exception("Exception caught when temporarily setting crop region to whole image:\n" + e.ToString());
			}
		}

		private void RenderImage( int productIndex )
		{
			
			// Renders a deep copy of the item's edits, so the item itself is not altered.
			IEditImage childImage = this._product[productIndex][_activeImageHole].ItemDataSupplier as IEditImage;
			ProductEdits imgPeg = childImage as ProductEdits;

			ProductEdits imgPeg2 = imgPeg.Clone( true );

			// The _userImageOriginalFullResW and _userImageOriginalFullResH are always in the original orientation.
			if ( imgPeg2.Orientation == Orientation.ImxDefaultUpright ||
				imgPeg2.Orientation == Orientation.ImxUpsideDown )
			{
				// Recomputes the orientation-adjusted size from the stored originals, since a
				// rotation may have changed the orientation.
				this._userImageFullResW[ productIndex ] = this._userImageOriginalFullResW[ productIndex ];
				this._userImageFullResH[ productIndex ] = this._userImageOriginalFullResH[ productIndex ];
			}
			else
			{
				this._userImageFullResW[ productIndex ] = this._userImageOriginalFullResH[ productIndex ];
				this._userImageFullResH[ productIndex ] = this._userImageOriginalFullResW[ productIndex ];
			}

			IImageEditHelper text = null;
			bool restoreText = false;
			if ( imgPeg2.EditIsInChain( EditNames.TextName ) )
			{
				// Detaches the text edit from the copy during the render, because the preview
				// draws text separately over the border.
				text = ( ( IEditImage3 ) imgPeg2 ).DetachHelper( EditNames.TextName );
				restoreText = true;
			}

			RenderImage( imgPeg2, productIndex );

			if ( restoreText )
			{
				( ( IEditImage3 ) imgPeg2 ).AttachHelper( text );
			}
		}

		/// <summary>
		/// RenderPreviewImage - Renders a preview image based on this._productCrop, this._borderPhotoRegion, and all the edits in the specified ProductEdits object.
		/// </summary>
		private void RenderImage( ProductEdits peg, int productIndex )
		{
			// Renders the photo at a resolution fitted to the hole and crop, and always replaces
			// the cached photo, with null when the render fails. Requires the page's border image
			// and hole region; without them the exception is logged.
			System.Drawing.Image img = null;

			try
			{
				Roi roi = this._productCrops[ productIndex ];
				// Adjusts the page crop in place to the hole's aspect before the resolution is
				// derived from it.
				ClipRoi( productIndex );

				// Calculate the desired user image resolution...
				//
				UInt32 userImageRequestedResolution = 0;
				if (this._userImageFullResW[ productIndex ] > this._userImageFullResH[ productIndex ])
				{
					// Pixels needed across the whole photo so the cropped part fills the hole,
					// capped at full resolution. Example: border 600 wide, hole width 0.5, crop
					// width 0.25 gives 1200.
					userImageRequestedResolution = (uint) ( this._borderImage[ productIndex ].Width * this._imageHoleRegion[ productIndex ].Width / roi.Width);
					if (userImageRequestedResolution > this._userImageFullResW[ productIndex ])
					{
						userImageRequestedResolution = (UInt32) this._userImageFullResW[ productIndex ];
					}
				}
				else
				{
					userImageRequestedResolution = (uint) ( this._borderImage[ productIndex ].Height * this._imageHoleRegion[ productIndex ].Height / roi.Height);
					if (userImageRequestedResolution > this._userImageFullResH[ productIndex ])
					{
						userImageRequestedResolution = (UInt32) this._userImageFullResH[ productIndex ];
					}
				}

				// The border edit is open only for the duration of the render and closed without
				// committing.
				StartBorderEdit(peg);

				RenderRequest request = new RenderRequest(
					"FormEditBorderZoomCropController",	// uniqueID
					peg,
					null, // no callback delegate for us
					userImageRequestedResolution,
					ImageSize.Highest);	// input
				RenderThread.Queue.AddAndWait( request, out img );

				EndBorderEdit(peg, false);

				if (img == null)
				{
					throw new Exception("User image render returned null Image object");
				}
			}
			catch (Exception e)
			{
				this._logger.LogErr("Exception caught when rendering user image:\n" + e.ToString());
			}
			finally
			{
				if (this._userImage[ productIndex ] != null)
				{
					this._userImage[ productIndex ].Dispose();
				}
				this._userImage[ productIndex ] = img;
			}
		}

		public void ClipRoi(int productIndex)
		{
			// Clamps the page crop into the unit square as `ClipRoi` does for a given ROI, then
			// trims it to the hole's pixel aspect.
			Roi roi = this._productCrops[ productIndex ];

			if ( roi.Width > 1 )
			{
				roi.YLoc = roi.YLoc + (roi.Height - roi.Height / roi.Width) / 2;
				roi.Height = roi.Height / roi.Width;
				roi.XLoc = 0;
				roi.Width = 1;
			}
			if ( roi.Height > 1 )
			{
				roi.XLoc = roi.XLoc + (roi.Width - roi.Width / roi.Height) / 2;
				roi.Width = roi.Width / roi.Height;
				roi.YLoc = 0;
				roi.Height = 1;
			}

			if ( roi.XLoc < 0 )
			{
				roi.XLoc = 0;
			}
			else if ( roi.XLoc + roi.Width > 1 )
			{
				roi.XLoc = 1 - roi.Width;
			}

			if ( roi.YLoc < 0 )
			{
				roi.YLoc = 0;
			}
			else if ( roi.YLoc + roi.Height > 1 )
			{
				roi.YLoc = 1 - roi.Height;
			}

			//adjust for border ratio
			double outputAspectRatio = (this._borderImage[ productIndex ].Width * this._imageHoleRegion[ productIndex ].Width) / (this._borderImage[ productIndex ].Height * this._imageHoleRegion[ productIndex ].Height);
			// Hole aspect in border pixels, width over height.
			double newW = roi.Width;

			// Height in image units that gives the hole's aspect for the current width. Example:
			// hole 300×200 (1.5) on a 1200×1200 photo with a full crop gives 0.667, so y moves by
			// 0.167.
			double newH = (newW * this._userImageFullResW[ productIndex ] / outputAspectRatio) / (this._userImageFullResH[ productIndex ]);
			// If that height does not fit, the height is kept and the width shrinks around its
			// center instead.
			if (newH > roi.Height)
			{
				newH = roi.Height;
				newW = (newH * this._userImageFullResH[ productIndex ]) * outputAspectRatio / (this._userImageFullResW[ productIndex ]);
				roi.XLoc = (roi.XLoc + ((roi.Width - newW) / 2));
				roi.Width = newW;
			}
			else
			{
				if (newH != roi.Height)
				{
					double newDeltaH = (roi.Height - newH) / 2;
					roi.YLoc = roi.YLoc + newDeltaH;
					roi.Height = newH;
				}
			}
		}

		private void LoadBorderImage( int productIndex )
		{
			// An empty page renders its blank renderable at `_maxSize`, and the border size is
			// taken from the result.
			if ( this._product[ productIndex ] == null || this._product[ productIndex ][ this._activeImageHole ] == null  )
			{
				IRenderable pd1 = this.GetActiveRenderable(productIndex);
                RenderRequest req = new RenderRequest("FormBorderCompositionController::BorderImage", this.GetRenderable(productIndex), null, this._maxSize[productIndex], ImageSize.Screen);
				Image borderImage = null;
                RenderThread.Queue.AddAndWait(req, out borderImage);

				this.DeleteImage(this._borderImage[ productIndex ]);
				this._borderImage[ productIndex ] = borderImage;
				this._borderSizeArray[ productIndex ] = borderImage.Size;
				return;
			}
		
			// A placed picture loads the border only once, until `LoadEditParameters` or
			// `RemoveActiveImage` clears it.
			if ( this._product[ productIndex ] != null && this._borderImage[ productIndex ] == null )
			{
				IEditImage img = this._product[productIndex][_activeImageHole].ItemDataSupplier as IEditImage;
				ProductEdits peg = ( ProductEdits ) img;
				ICreativeCompositionEdit edit = null;
				int count = 0;
				// Polls the composition edit up to 10 times, 100 ms apart, until it reports its
				// product identifier.
				do
				{
					edit = ( ICreativeCompositionEdit ) peg.GetEdit( EditNames.CreativeComposeName );
					if (edit.ProductIdentifier == null)
					{
						this._logger.LogWarn("Creative product identifier not yet available.");
						System.Threading.Thread.Sleep(100);
					}
					count++;
				}
				while (edit.ProductIdentifier == null && count < 10);
				
				this.DeleteImage(this._borderImage[ productIndex ]);
				this._borderImage[ productIndex ] = edit.GetPreviewBorder( this._previewSize.Width, this._previewSize.Height );
				this._imageHoleRegion[ productIndex ] = edit.ImageHoleRegion;
				// With the hole region known, the page crop is trimmed to the hole aspect and the
				// controls are refreshed.
				ClipRoi( productIndex );

				this.UpdateZoomPanProperties();
				this.RaiseZoomPanPropertiesReady();
			}
		}

		protected int CurrentProductIndex
		{
			get{return this._curIndex;}
			set
			{
				// `ProductChanged` runs only when the value actually changes.
				int oldIndex = this._curIndex; //Store for EventRaising
				this._curIndex = value; //Change the Value
				if ( this._curIndex != oldIndex ) //If there is a Change let's notify all parties about it
				{
					this.ProductChanged( this._curIndex, oldIndex );
				}
			}
		}
		
		/// <summary>
		/// Takes care of all items that should be changed when product Changes
		/// </summary>
		/// <param name="newIndex">Par NewIndex is int containing the new CurrentProductIndex</param>
		/// <param name="oldIndex">Par OldIndex is int containing old CurrentProductIndex</param>
		/// <remarks>It assumes that fromIndex and toIndex are not the Same</remarks>
		protected void ProductChanged( int newIndex, int oldProductIndex )
		{
			// Recomputes the border size and output height first, then loads the crop and
			// resolution for the new page.
			this.RefreshBorderSizeAttributes(newIndex);
			this.LoadEditParameters(newIndex);

		}

		private void CommitBorderProductCrops()
		{
			// Writes each page's crop into its item inside a committed crop edit. A non-null crop
			// requires that page to hold a product with an item in the active hole.
			for ( int i = 0; i < this._productCrops.Length; i++ )
			{
				Roi productCrop = this._productCrops[ i ];
				if (productCrop != null)
				{
					IEditImage childImage = this._product[i][this._activeImageHole].ItemDataSupplier as IEditImage;
					ProductEdits imgPegChild = childImage as ProductEdits;
					imgPegChild.BeginEdit( EditNames.CropName, false );
					imgPegChild.RegionOfInterest = productCrop;
					imgPegChild.EndEdit( true );
				}
			}
		}

		private void ClearBorderProductCrops()
		{
			// Clears all page crops at once.
			this._productCrops = null;
		}

		private void StartBorderEdit( ProductEdits peg )
		{
			try
			{
				// Opens the crop edit, with the composition edit as its second edit, and wraps any
				// failure.
				peg.BeginEdit2( EditNames.CropName, EditNames.CreativeComposeName);
			}
			catch (Exception e)
			{
				throw new Exception("Exception caught when calling BeginEdit2 for crop edit:\n" + e.ToString());
			}
		}

		private void EndBorderEdit( ProductEdits peg, bool commit )
		{
			// Closes only when an edit is open, so calling this twice is harmless.
			if ( ( peg != null ) && ( peg.CurrentEdit != null ) )
			{
				peg.EndEdit( commit );
			}
		}

		
		private void ZoomInBorders( AsyncJobRequest zoomCropRequest )
		{
			// Border zoom-in uses the same pixel-scaled limit as `CheckBorderContraints`. It
			// shrinks the crop by 5% around its center, trims it to the hole aspect, recomputes
			// the flags and re-renders the photo at the new scale.
			int productIndex = zoomCropRequest.ProductIndex;
			Roi roi = this._productCrops[ productIndex ];

			double widthScale = Math.Max(this._borderSizeArray[ productIndex ].Width, this._borderSizeArray[ productIndex ].Height);
			double widthToUse = this._borderSizeArray[ productIndex ].Height * roi.Height;
			double heightToUse = this._borderSizeArray[ productIndex ].Width * roi.Width;
			double size = Math.Min(widthToUse, heightToUse);
			double scaledSize = size / widthScale;
			if (scaledSize <= _minCropSize)
			{
				this._canZoomIn = false;
				return;
			}
			try
			{
				roi.XLoc = roi.XLoc + roi.Width * this._zoomInPercent / 2;
				roi.YLoc = roi.YLoc + roi.Height * this._zoomInPercent / 2;
				roi.Width = roi.Width * ( 1 - this._zoomInPercent );
				roi.Height = roi.Height * ( 1 - this._zoomInPercent );

				// Modifies the same `Roi` object held in `_productCrops`.
				ClipRoi( productIndex );

				CheckContraints(roi, productIndex);

				this._previewImageWithoutHighlightNeedsUpdate = true;

				//
				// Eager load the full-size image.
				//
				RenderImage( productIndex );	// pass in the index to the image (usually 0, but not always).
			}
			catch ( System.Exception e )
			{
				this._logger.LogErr( "FormBorderCompositionController::ZoomInBorders threw exception: ", e.ToString() );
			}
		}

		private void ZoomOutBorders( AsyncJobRequest zoomCropRequest )
		{
			int productIndex = zoomCropRequest.ProductIndex;
			Roi roi = this._productCrops[ productIndex ];

			// Stops only at an exact full-image crop; anything else grows by 1/0.95 and is trimmed
			// back.
			if ( roi.XLoc == 0 && roi.YLoc == 0 && roi.Width == 1 && roi.Height == 1 )
			{
				this._canZoomOut = false;
				return;
			}

			try
			{
				roi.Width = roi.Width / ( 1 - this._zoomOutPercent );
				roi.Height = roi.Height / ( 1 - this._zoomOutPercent );

				roi.XLoc = roi.XLoc - roi.Width * this._zoomOutPercent / 2;
				roi.YLoc = roi.YLoc - roi.Height * this._zoomOutPercent / 2;
				
				ClipRoi( productIndex );

				CheckContraints( roi, productIndex );

				this._previewImageWithoutHighlightNeedsUpdate = true;

				//
				// Eager load the full-size image.
				//
				RenderImage( productIndex );	// pass in the index to the image (usually 0, but not always).
			}
			catch ( System.Exception e )
			{
				this._logger.LogErr( "FormBorderCompositionController::ZoomOutBorders threw exception: ", e.ToString() );
			}
		}

		private void MoveLeftBorders( AsyncJobRequest panRequest )
		{
			// Border pan: the step is 8 screen pixels in the hole converted to image units.
			// Example: crop width 0.5 and hole width 300 pixels gives 8 × 0.5 / 300 ≈ 0.0133.
			// Unlike zoom, no re-render follows, because the preview crops the cached photo when
			// drawn.
			int productIndex = panRequest.ProductIndex;
			Roi roi = this._productCrops[ productIndex ];
						
			if ( roi.XLoc + roi.Width >= 1 )
			{
				this._canMoveLeft = false;
				return;
			}

			try
			{
				double pan = _panNumOfPixels * roi.Width / (this._borderImage[ productIndex ].Width * this._imageHoleRegion[ productIndex ].Width);
				if ( roi.XLoc + pan + roi.Width >= 1 )
				{
					roi.XLoc = 1 - roi.Width;
					this._canMoveLeft = false;
				}
				else
				{
					roi.XLoc = roi.XLoc + pan;
				}
				ClipRoi(productIndex);

				CheckContraints( roi, productIndex );
				this._previewImageWithoutHighlightNeedsUpdate = true;
			}
			catch ( System.Exception e )
			{
				this._logger.LogErr( "FormBorderCompositionController::MoveLeftBorders threw exception: ", e.ToString() );
			}
		}
		
		private void MoveRightBorders( AsyncJobRequest panRequest)
		{
			// Same step as the left pan, moving toward x = 0 and snapping there.
			int productIndex = panRequest.ProductIndex;
            Roi roi = this._productCrops[productIndex];
			if ( roi.XLoc <= 0 )
			{
				this._canMoveRight = false;
				return;
			}

			try
			{
				double pan = _panNumOfPixels * roi.Width / (this._borderImage[ productIndex ].Width * this._imageHoleRegion[ productIndex ].Width);
				if ( roi.XLoc <= pan )
				{
					roi.XLoc = 0;
					this._canMoveRight = false;
				}
				else
				{
					roi.XLoc = roi.XLoc - pan;
				}
				ClipRoi(productIndex);

				CheckContraints( roi, productIndex );
				this._previewImageWithoutHighlightNeedsUpdate = true;
			}
			catch ( System.Exception e )
			{
				this._logger.LogErr( "FormBorderCompositionController::MoveRightBorders threw exception: ", e.ToString() );
			}
		}

		private void MoveUpBorders(AsyncJobRequest panRequest)
		{
			// Vertical step scaled by the crop height and the hole's pixel height.
			int productIndex = panRequest.ProductIndex;
			Roi roi = this._productCrops[ productIndex ];
				
			if ( roi.YLoc + roi.Height >= 1 )
			{
				this._canMoveUp = false;
				return;
			}

			try
			{
				double pan = _panNumOfPixels * roi.Height / (this._borderImage[ productIndex ].Height * this._imageHoleRegion[ productIndex ].Height);
				if ( roi.YLoc + pan + roi.Height >= 1 )
				{
					roi.YLoc = 1 - roi.Height;
					this._canMoveUp = false;
				}
				else
				{
					roi.YLoc = roi.YLoc + pan;
				}
				ClipRoi(productIndex);

				CheckContraints( roi, productIndex );
				this._previewImageWithoutHighlightNeedsUpdate = true;
			}
			catch ( System.Exception e )
			{
				this._logger.LogErr( "FormBorderCompositionController::MoveUpBorders threw exception: ", e.ToString() );
			}
		}

		private void MoveDownBorders(AsyncJobRequest panRequest)
		{
			// Moves toward y = 0 and snaps there when closer than one step.
			int productIndex = panRequest.ProductIndex;
			Roi roi = this._productCrops[ productIndex ];

			if ( roi.YLoc <= 0 )
			{
				this._canMoveDown = false;
				return;
			}

			try
			{
				double pan = _panNumOfPixels * roi.Height / (this._borderImage[ productIndex ].Height * this._imageHoleRegion[ productIndex ].Height);
				if ( roi.YLoc <= pan )
				{
					roi.YLoc = 0;
					this._canMoveDown = false;
				}
				else
				{
					roi.YLoc = roi.YLoc - pan;
				}
				ClipRoi(productIndex);

				CheckContraints( roi, productIndex );
				this._previewImageWithoutHighlightNeedsUpdate = true;
			}
			catch ( System.Exception e )
			{
				this._logger.LogErr( "FormBorderCompositionController::MoveDownBorders threw exception: ", e.ToString() );
			}
		}

		private void GetUserImage( int productIndex )
		{
			// Renders only in border mode, when the page has a product, its hole region is loaded
			// and no photo is cached.
			if (this._useBorders &&
				this._product[productIndex] != null &&
				this._imageHoleRegion[productIndex] != null &&
				this._userImage[productIndex] == null)
			{
				this.RenderImage( productIndex );
			}
			return;
		}

		protected void DeleteImageArray(Image[] images)
		{
			// Disposes each entry but leaves the references in the array; callers replace the
			// array right after.
			if ( images == null )
			{
				return;
			}
			for (int i = 0; i < images.Length; i++)
			{
				DeleteImage(images[i]);
			}
			images = null;
		}

		public void DeleteImage(Image img)
		{
			// A failed dispose is logged as a warning and not rethrown.
			if ( img != null )
			{
				try
				{
					img.Dispose();
				}
				catch ( Exception e )
				{
					this._logger.LogWarn("FormBorderCompositionController.DeleteImage --> Caught an exception trying to dispose an image.\n{0}\n{1}", e.Message, e.StackTrace);
				}
				finally
				{
					img = null;
				}
			}
		}

		protected void RenderQueueProc()
		{

			// Index 0 wakes the loop for new jobs and index 1 ends it; `WaitAny` returns the index
			// of the signalled handle.
			WaitHandle[] waitHandles = new WaitHandle[2];
			waitHandles[0] = this._asyncJobAddedEvent;
			waitHandles[1] = this._asyncQueueThreadEndEvent;
			AsyncJobRequest renderJobRequest = null;
			bool done = false;

			while (!done)
			{
				renderJobRequest = null;

				int[] productIndices = null;

				bool lockWasTaken = false;
				try
				{
					System.Threading.Monitor.Enter(this._asyncJobList.SyncRoot, ref lockWasTaken);
					// Iterates over a snapshot so the list can be changed in place by the
					// replacements below.
					ArrayList cloneList = (ArrayList)this._asyncJobList.Clone();
					AsyncJobRequest previousRequest;
					foreach (AsyncJobRequest r in cloneList)
					{
						// Each edit job runs while the lock is held, then is replaced in place by
						// a MultiHole job with update set, so its result is re-rendered. Example:
						// two pans followed by a MultiHole without update apply both pans, and the
						// second replacement is rendered once.
						if ( r.GetJobType == AsyncJobRequest.JobType.Rotate )
						{
							r.Parent.DoRotate( r );
							int index = this._asyncJobList.IndexOf(r);
							previousRequest = new AsyncJobRequest(this, AsyncJobRequest.JobType.MultiHole, r.ProductIndex, r.HoleIndex, false, true);
							this._asyncJobList[index] = previousRequest;
						}

						if ( r.GetJobType == AsyncJobRequest.JobType.PanDown )
						{
							r.Parent.DoMoveDown( r );
							int index = this._asyncJobList.IndexOf(r);
							previousRequest = new AsyncJobRequest(this, AsyncJobRequest.JobType.MultiHole, r.ProductIndex, r.HoleIndex, false, true);
							this._asyncJobList[index] = previousRequest;
						}

						if ( r.GetJobType == AsyncJobRequest.JobType.PanUp )
						{
							r.Parent.DoMoveUp( r );
							int index = this._asyncJobList.IndexOf(r);
							previousRequest = new AsyncJobRequest(this, AsyncJobRequest.JobType.MultiHole, r.ProductIndex, r.HoleIndex, false, true);
							this._asyncJobList[index] = previousRequest;
						}

						if ( r.GetJobType == AsyncJobRequest.JobType.PanRight )
						{
							r.Parent.DoMoveRight( r );
							int index = this._asyncJobList.IndexOf(r);
							previousRequest = new AsyncJobRequest(this, AsyncJobRequest.JobType.MultiHole, r.ProductIndex, r.HoleIndex, false, true);
							this._asyncJobList[index] = previousRequest;
						}

						if ( r.GetJobType == AsyncJobRequest.JobType.PanLeft )
						{
							r.Parent.DoMoveLeft( r );
							int index = this._asyncJobList.IndexOf(r);
							previousRequest = new AsyncJobRequest(this, AsyncJobRequest.JobType.MultiHole, r.ProductIndex, r.HoleIndex, false, true);
							this._asyncJobList[index] = previousRequest;
						}

						if ( r.GetJobType == AsyncJobRequest.JobType.ZoomIn )
						{
							r.Parent.DoZoomIn( r );
							int index = this._asyncJobList.IndexOf(r);
							previousRequest = new AsyncJobRequest(this, AsyncJobRequest.JobType.MultiHole, r.ProductIndex, r.HoleIndex, false, true);
							this._asyncJobList[index] = previousRequest;
						}

						if ( r.GetJobType == AsyncJobRequest.JobType.ZoomOut )
						{
							r.Parent.DoZoomOut( r );
							int index = this._asyncJobList.IndexOf(r);
							previousRequest = new AsyncJobRequest(this, AsyncJobRequest.JobType.MultiHole, r.ProductIndex, r.HoleIndex, false, true);
							this._asyncJobList[index] = previousRequest;
						}

					}

					// Empty queue: nothing to render, and the loop waits below.
					if (this._asyncJobList.Count > 0)
					{
						//Get the list of holes that need to be filled with a preview.
						productIndices = new int[this._asyncJobList.Count];
						for (int i = 0; i < this._asyncJobList.Count; i++)
						{
							// Collects every pending job's hole index for `PreviewStart`.
							productIndices[i] = ((AsyncJobRequest)this._asyncJobList[i]).HoleIndex;
						}

						//
						// Find latest Product rendering request:
						//
						for ( int i = this._asyncJobList.Count-1; i >= 0; i-- )
						{
							renderJobRequest = (AsyncJobRequest)this._asyncJobList[i];
							if ( renderJobRequest.UpdatePreviewImage )
							{
								System.Diagnostics.Trace.WriteLine( "-_renderJobList: " + this._asyncJobList.Count );
								this._asyncJobList.Clear();
								break;
							}
							else
							{
								renderJobRequest = null;
							}
						}

						//
						// No Product rendering request found, we're going to have to grab the most recent render request.
						//
						if ( renderJobRequest == null )
						{
							renderJobRequest = (AsyncJobRequest) this._asyncJobList[ this._asyncJobList.Count-1 ];
							this._asyncJobList.Clear();
						}
					}
				}
				finally
				{
					if (lockWasTaken)
					{
						System.Threading.Monitor.Exit(this._asyncJobList.SyncRoot);
					}
				}

				// Rendering happens outside the lock, so the UI can keep queueing.
				if (renderJobRequest != null)
				{
					//Raise the preview start event with the list of productIndices
					this.RaisePreviewStart(productIndices);
					System.Drawing.Image img = null;
					if (renderJobRequest.GetJobType == AsyncJobRequest.JobType.Product)
					{
						img = renderJobRequest.Parent.NeedPreviewImageImpl( renderJobRequest );
					}
					else if (renderJobRequest.GetJobType == AsyncJobRequest.JobType.MultiHole)
					{
                        img = renderJobRequest.Parent.NeedPreviewImage2(renderJobRequest);
					}
                    // Raised with null when the render failed or the job type was neither Product
                    // nor MultiHole.
                    this.RaisePreviewReady(img);
                    this.RaiseZoomPanPropertiesReady();
				}
				else
				{
					// Blocks until a job is added or the end event is set.
					int index = WaitHandle.WaitAny(waitHandles);
					if (index == 1)
					{
						done = true;
					}
				}
			}
		}
		
		private void EndBorderEdits()
		{
			// Ends the border edit on every page product's `ProductInfo` renderable, skipping
			// empty slots.
			if (_product != null)
			{
				for (int i=0; i < _product.Length; i++)
				{
					if (_product[i] != null)
					{
                        IRenderable renderable = this.GetActiveRenderable(i);
                        if (renderable != null && renderable is ProductInfo)
						{
							((ProductInfo)renderable).EndBorderEdit();
						}
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Provides a data structure for moving information through the render queue.
		/// </summary>
        public class AsyncJobRequest
		{
            /// <summary>
            /// Product and MultiHole are render jobs. `RenderQueueProc` runs Rotate, ZoomIn,
            /// ZoomOut and the four pan types as edits, then turns them into MultiHole renders.
            /// </summary>
            public enum JobType { Unknown, Product, Border, MultiHole, Rotate,
                ZoomIn, ZoomOut, PanLeft, PanRight, PanUp, PanDown };

            /// <summary>
            /// Type used by `RenderQueueProc` to dispatch the job.
            /// </summary>
            private JobType _jobType;
			/// <summary>
			/// -1 unless one of the constructors with indices is used.
			/// </summary>
			private int _productIndex = -1;
			private int _holeIndex = -1;
			private bool _refresh;
			private bool _updatePreviewImage;
			private FormBorderCompositionPictureBorderController _parent;

			/// <summary>
			/// Leaves both indices at -1 and both flags false.
			/// </summary>
			public AsyncJobRequest( FormBorderCompositionPictureBorderController parent, JobType jobType )
			{
				this._parent = parent;
				this._jobType = jobType;
			}

			/// <summary>
			/// Used for edit jobs; refresh and update stay false.
			/// </summary>
			public AsyncJobRequest( FormBorderCompositionPictureBorderController parent, JobType jobType, int productIndex, int holeIndex)
			{
				this._parent = parent;
				this._jobType = jobType;
				this._productIndex = productIndex;
				this._holeIndex = holeIndex;
			}

			/// <summary>
			/// Used for render jobs and for the MultiHole jobs that replace finished edits.
			/// </summary>
			public AsyncJobRequest( FormBorderCompositionPictureBorderController parent, JobType jobType, int productIndex, int holeIndex, bool refresh, bool updatePreviewImage )
			{
				this._parent = parent;
				this._jobType = jobType;
				this._productIndex = productIndex;
				this._holeIndex = holeIndex;
				this._refresh = refresh;
				this._updatePreviewImage = updatePreviewImage;
			}

            public JobType GetJobType
            {
                get
                {
                    return this._jobType;
                }
            }

			public FormBorderCompositionPictureBorderController Parent
			{
				get
				{
					return this._parent;
				}
			}

			public int ProductIndex
			{
				get
				{
					return this._productIndex;
				}
			}

			public int HoleIndex
			{
				get{return this._holeIndex;}
			}

			public bool Refresh
			{
				get{return this._refresh;}
			}
			
			/// <summary>
			/// `NeedPreviewImage2` sets this to true when Refresh is set, forcing a full
			/// re-compose.
			/// </summary>
			public bool UpdatePreviewImage
			{
				get{return this._updatePreviewImage;}
				set{this._updatePreviewImage = value;}
			}
		}
	}
}
