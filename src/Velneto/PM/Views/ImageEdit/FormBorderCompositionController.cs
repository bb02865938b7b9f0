/*
 * Drives a border and collage composition screen: it builds product instances, places clones of
 * the user's chosen source images into their image holes, and renders previews of the result. It
 * works in one of two modes. With a calendar range in State, _useBorders is true and there is one
 * border product per slot, each with its own crop, border bitmap and user image in parallel
 * arrays. Otherwise there is a single collage product with several holes. Between screens, product
 * arrays, crops, tallies and the page are stored under fixed State keys, and
 * CreateMultipleProducts reads them back on re-entry. Rendering goes through the shared
 * RenderThread queue with AddAndWait, so every render call blocks until its image is ready.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Threading;
using System.Diagnostics;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using ProductInstance = Velneto.PM.MIKEObjects.ProductInstance;
using Velneto.PM.EnablerManagement;

using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;

using KImg = Velneto.RetailPlatform.Imaging;
using KLogging = Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Config;
using Velneto.PM.Views.Preview;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using ProductDefinition = Velneto.RetailPlatform.ShoppingCart.ProductInfo.ProductDefinition;
#endregion

namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// Controller for the border composition form.
	/// </summary>
	[System.CLSCompliant(false)]
	public class FormBorderCompositionController : KioskFormController, FormBorderComposition.IController, 
		FormBorderComposition.IController3
	{
		/// <summary>
		/// DoRotate passes this to MIKE.RotateItem once for the copy in the hole, then multiplies
		/// it by a quarter-turn count computed from the reorient edits to bring the original item
		/// level with the copy.
		/// </summary>
		protected const int DEGREES_COUNTER_CLOCKWISE = 90;
		protected const int RETICLE_WIDTH = 4;
		/// <summary>
		/// Default longest edge, in pixels, for preview and hole renders:
		/// NeedPreviewImageWithActiveHole() and GetImageInHole use it, and MaxDimension can change
		/// it.
		/// </summary>
		protected int _maxDimension = 400;
		/// <summary>
		/// Taken from the task session in EnteringForm the first time it is null. It creates, adds,
		/// removes and deletes products and items, and maps an item identifier back to an item.
		/// </summary>
		protected MIKE _mike;
		protected KLogging.LoggingHelper         _logger;
		/// <summary>
		/// The batch of source images the user picks from; ImageSelected, the thumbnail queries and
		/// the video helpers all index into it. It is kept under "itembatch-information" so a
		/// return from an edit form reuses it.
		/// </summary>
		protected ItemBatchInformation _currentItemBatch = null;
		/// <summary>
		/// Product batch for this visit. Null means EnteringForm must build products again; the
		/// border save blocks set it to null before leaving so re-entry takes the resume path in
		/// CreateMultipleProducts.
		/// </summary>
		protected BatchInformation _currentBatch = null;
		
		protected int            _editPicturePanelPage = -1;
		protected string         _defaultProductID;

		/// <summary>
		/// Thumbnail page, restored from "fbc-currentPage" and reset to 0 by HandlePrevious,
		/// ChangeDevice and ChangeCollageProduct.
		/// </summary>
		protected int            _currentPage;
		protected int            _thumbsPerPage;

		protected int		     _thumbnailSize=100;

		/// <summary>
		/// Zoom steps are fractions of the crop size: 0.05 takes 5% off width and height per
		/// zoom-in, centred, and ZoomOutBorders reverses it.
		/// </summary>
		protected Size			_previewSize=Size.Empty;
		protected double		_zoomInPercent=0.05;
		protected double		_zoomOutPercent=0.05;
		/// <summary>
		/// Zoom-in floor compared by CheckContraints, CheckBorderContraints and ZoomInBorders; once
		/// the measured size reaches 0.5 or less, zoom-in is turned off.
		/// </summary>
		protected double		_minCropSize=0.5;
		/// <summary>
		/// Pan step in border-preview pixels. The pan methods divide it by the hole's pixel width
		/// or height to turn it into a normalized crop offset.
		/// </summary>
		protected int		    _panNumOfPixels=8;

		/// <summary>
		/// Maps an original item identifier to the number of clones of it placed in products.
		/// ImageSelected adds one, and RemoveActiveImage and the border replacement path take one
		/// away. It travels through State as "context-product-tally" and feeds
		/// GetThumbnailQuantity.
		/// </summary>
		protected Hashtable       _productItemTally = new Hashtable();

		/// <summary>
		/// Zoom and pan availability; CheckContraints or CheckBorderContraints recompute them after
		/// each crop change, and the Can* properties expose them.
		/// </summary>
		protected bool			_canZoomIn=true;
		protected bool			_canZoomOut=true;
		protected bool			_canMoveRight=true;
		protected bool			_canMoveLeft=true;
		protected bool			_canMoveUp=true;
		protected bool			_canMoveDown=true;

		/// <summary>
		/// Dirty flag for the cached preview. Every change to content, crop or product index sets
		/// it; RaiseBackgroundReady clears it, and RaisePreviewReady clears it outside border mode.
		/// </summary>
		protected bool			_previewImageWithoutHighlightNeedsUpdate = true;

		/// <summary>
		/// Parallel arrays indexed by product slot. In border mode a slot of _product stays null
		/// until ImageSelected fills it, so most loops check for null first.
		/// </summary>
		protected IProductInstance[]         _product;
		protected ProductDefinition[]        _productDefinition;
		protected int            _curIndex;     // active productInstance	
		/// <summary>
		/// Number of slots in use; CreateMultipleProducts can allocate more slots than this, and
		/// NextProduct and GetNextEmptyProduct stop at this count rather than at the array length.
		/// </summary>
		protected int            _numProducts;  // num productInstances
		protected int            _activeImageHole;
		/// <summary>
		/// Owned by this controller: PreviewRenderDone disposes the previous bitmap before storing
		/// the new one, and navigation handlers set it to null.
		/// </summary>
		protected System.Drawing.Image _previewImageWithoutHighlight;

		/// <summary>
		/// Set by CreateMultipleProducts when State holds CALENDARFIRSTMONTH. It switches most
		/// methods between per-product border arrays and single-product multi-hole handling.
		/// </summary>
		protected bool	         _useBorders=false;
		/// <summary>
		/// After CreateMultipleProducts, entry i describes product slot i, because the list is
		/// rebuilt to match the slots; ImageSelected and GetCreativePath index it that way.
		/// </summary>
		protected ProductSelectionList   _creativeList;
		/// <summary>
		/// Worked out in EnteringForm from config and State; when set together with a new product
		/// list, slot 0 is held for a cover sheet.
		/// </summary>
		protected bool			 _useCoverSheet;
		protected bool			 _coverSheetAdded;

		protected string		 _productIdentifier=null;
		protected string		 _baseProductIdentifier= null;

		protected bool			 _shouldPlayAudio;
		protected bool			 _shouldPlayEditPanelAudio;

		/// <summary>
		/// Border-mode arrays sized to _product. A null crop or hole region, -1 for a resolution
		/// and Size.Empty for a border size all mean "not yet known" and are the values
		/// RemoveActiveImage resets.
		/// </summary>
		protected Roi[]          _productCrops=null;
		protected Image[]        _borderImage=null;
		protected Image[]        _userImage=null;
		protected Roi[]          _imageHoleRegion=null;
		protected Size[]         _borderSizeArray=null;

		/// <summary>
		/// Pixel sizes of the user image: the Original pair is the source's own max resolution, and
		/// the other pair is swapped when the reorient orientation is neither 0 nor 3.
		/// </summary>
		protected int[] _userImageOriginalFullResH;
		protected int[] _userImageOriginalFullResW;
		protected int[] _userImageFullResW;
		protected int[] _userImageFullResH;

		/// <summary>
		/// Longest edge used when LoadBorderImage renders an empty slot's creative;
		/// RefreshBorderSizeAttributes sets it for each slot.
		/// </summary>
		protected uint[] _maxSize;
		protected ArrayList      _asyncJobList = new ArrayList();
		/// <summary>
		/// Signalled on every way out of the form (continue, edit, previous, start over, device
		/// change) before navigating.
		/// </summary>
		protected AutoResetEvent _asyncJobAddedEvent = new AutoResetEvent(false);
		protected AutoResetEvent _asyncQueueThreadEndEvent = new AutoResetEvent(false);

		/// <summary>
		/// Hole rectangles of the current product definition in normalized page units, rebuilt at
		/// the end of EnteringForm.
		/// </summary>
		protected List<RectangleF> _holes;

		/// <summary>
		/// Fallback background colour when the media theme has no "Background.Fill.Color".
		/// </summary>
		protected Color _defaultFillColor = Color.FromArgb(255, 231, 232, 234);
		private bool _rotateEnabled = true;

		/// <summary>
		/// One-entry cache for GetBorderInfo. It is keyed only by image hole, not product, and
		/// holds its own clone of the border bitmap.
		/// </summary>
		private BorderInfo _borderInfo;

		/// <summary>
		/// Pixel sizes of the border and the user-image placement inside it, as GetBorderInfo2
		/// fills them for the current preview size, plus the border bitmap.
		/// </summary>
		private struct BorderInfo
		{
			public int borderH;
			public int borderW;
			public int userImageH;
			public int userImageW;
			public int userImageY;
			public int userImageX;
			public int imageHole;
			public Bitmap img;
		}

		public FormBorderCompositionController(Navigator navigator) : base(navigator)
		{
			// Only the logger is set here; products, the _mike reference and the batches are
			// filled in on EnteringForm.
			_logger     = new KLogging.LoggingHelper("FormBorderCompositionController");
		}

		#region BaseFormController overrides

		/// <summary>
		/// Overridden from FormControllerBase
		/// </summary>
		public override void HandleAction()
		{
			// Ordinary products get a quantity of at least 1 before continuing; calendar products,
			// marked by CALENDARFIRSTMONTH, keep whatever quantity they already have.
			if (!this.State.Contains("CALENDARFIRSTMONTH"))
			{
				if (this.CurrentProduct.Quantity == 0)
					this.CurrentProduct.Quantity = 1;
			}

			// Open border edits are ended before crops are committed and before the product is
			// rendered for the next form.
			EndBorderEdits();

			// Crops are written into each item's edits first, then every border array goes into
			// State under the keys CreateMultipleProducts reads on the way back, so the next visit
			// resumes without rebuilding products.
			if (_useBorders)
			{
				CommitBorderProductCrops();
				State["productInstance-array"] = _product;
				State["current-PI-index"] = this.CurrentProductIndex;
				State["num-productInstance"] = _numProducts;
				State["productDefinition-array"] = _productDefinition;
				State["fbc-productCrops"] = _productCrops;
				State["fbc-borderImages"] = _borderImage;
				State["fbc-userImages"] = _userImage;
				State["fbc-imageHoleRegion"] = _imageHoleRegion;
				State["fbc-borderSizeArray"] = _borderSizeArray;
				State["fbc-userImageOriginalFullResH"] = _userImageOriginalFullResH;
				State["fbc-userImageOriginalFullResW"] = _userImageOriginalFullResW;
				State["fbc-userImageFullResW"] = _userImageFullResW;
				State["fbc-userImageFullResH"] = _userImageFullResH;
				State["fbc-maxSize"] = _maxSize;
				if (_currentBatch != null) _currentBatch= null;
			}

			// at this point, assume *one* product and use it for edits
			IEditImage product = CurrentProduct.RenderProduct() as IEditImage;
			// The next form gets the whole product's edit image, not a single hole's, along with
			// the batch and tally to restore later.
			this.State["image-to-edit"] = product;
			this.State["itembatch-information"] = this._currentItemBatch;
			this.State["context-product-tally"] = _productItemTally;

			// this flag allows the render thread to exit
			_asyncQueueThreadEndEvent.Set();

			// The order of checks matters: a cover-sheet border flow always takes
			// "continue-skip-ask", so the add-text prompt is only reached in other flows.
			if (_useCoverSheet && _useBorders)
			{
				this.Navigate("continue-skip-ask");
				return;
			}

			// The add-text prompt appears only when State asks for text and the product has no
			// text edit yet.
			if (NeedText && !product.EditIsInChain(EditNames.TextName))
			{
				this.Navigate("addText"); // Yes/No to add text
				return;
			}

			this.Navigate("continue");
		}

		public void EnhancePictureEdit()
		{
			NavigateToEdit("autoEnhance");
		}

		public void RetouchPictureEdit()
		{
			NavigateToEdit("retouch");
		}

		public void PetEyePictureEdit()
		{
			NavigateToEdit("petEye");
		}

		public void RedEyePictureEdit()
		{
			NavigateToEdit("redEye");
		}

		public void BritContPictureEdit()
		{
			NavigateToEdit("britCont");
		}

		public void SepiaPictureEdit()
		{
			NavigateToEdit("sepia");
		}

		public void ColorAdjustPictureEdit()
		{
			NavigateToEdit("color");
		}

		public void ColorRestoreEdit()
		{
			NavigateToEdit("restore");
		}

		public void ZoomCropPictureEdit()
		{  
			NavigateToEdit("zoomCrop");
		}

		/// <summary>
		/// Looks the hole's item up again through _mike by its own Identifier; DoRotate uses the
		/// stored "OriginalProductItemIdentifier" instead. Both the data supplier and the item go
		/// into State for the target edit form.
		/// </summary>
		protected void  NavigateToEdit(string editNavigation)
		{
			ProductItemIdentifier itemIdentifier = _product[this.CurrentProductIndex][_activeImageHole].Identifier;
			IProductItem origItem = _mike.ConvertProductItemID(itemIdentifier);
			this.State["image-to-edit"] = origItem.ItemDataSupplier;
			this.State["item-to-edit"] = origItem;

			this.Navigate(editNavigation);
		}

		/// <summary>
		/// Overridden from FormControllerBase
		/// </summary>
		public override void HandlePrevious()
		{
			// Going back drops everything built here: cached preview, saved State keys, and every
			// item and product quantity, so the next entry starts from scratch.
			_previewImageWithoutHighlight = null;
			_previewImageWithoutHighlightNeedsUpdate = true;
			_currentPage = 0;

			State.Remove("current-PI-index");
			State.Remove("productInstance-array");
			State.Remove("productDefinition-array");
			State.Remove("num-productInstance");
			State.Remove("itembatch-information");
			State.Remove("borderset-index");
			// Assigning through the property calls ProductChanged when the index actually changes.
			this.CurrentProductIndex = 0;
			State.Remove("coversheet-use");
			State.Remove("cover-sheet-added");
			State.Remove("context-product-tally");
			State.Remove("fbc-creativeList");
			State.Remove("fbc-currentPage");

			EndBorderEdits();

			if(_product!= null)
			{
				// Each item is detached from its hole before _mike deletes it, and the quantity is
				// set to 0 afterwards; slots that are null are skipped.
				for(int i=0;i<_product.Length;i++)
				{
					if(_product[i]!=null)
					{
						for(int j=0;j<_product[i].NumberOfItemsInProduct;j++)
						{
							IProductItem pi = _product[i][j];
							_product[i][j]=null;
							if(pi != null)
							{
								_mike.DeleteItem(pi);
							}
						}
						_product[i].Quantity=0;
					}
				}
			}

			_currentBatch = null;

			// Reset the item batch
			_currentItemBatch = null;

			//handle restore
			RestoreSessionCheckpoint();

			// this flag allows the render thread to exit
			_asyncQueueThreadEndEvent.Set();

			base.HandlePrevious ();
		}

		/// <summary>
		/// overridden in FormControllerBase
		/// </summary>
		/// <returns></returns>
		public override bool HandleStartOver()
		{
			// Unlike HandlePrevious, start-over leaves products and items to the base class and
			// only resets the preview and border edits here.
			_previewImageWithoutHighlight = null;
			_previewImageWithoutHighlightNeedsUpdate = true;

			EndBorderEdits();

			// this flag allows the render thread to exit
			_asyncQueueThreadEndEvent.Set();

			return base.HandleStartOver();
		}

		public bool NeedText
		{
			get
			{
				// True only when "needs-text" is present and its text, lower-cased and trimmed,
				// equals "true"; for example " True " counts and "yes" does not.
				bool needText = false;

				if ( this.State.Contains("needs-text") )
				{
					string needTextString = this.State["needs-text"].ToString();
					if ( string.Equals(needTextString.ToLower().Trim(), "true") )
					{
						needText = true;
					}
				}

				return needText;

			}
		}


		#endregion


		#region IController, IController2 interface members


		/// <summary>
		/// Overridden from IController -- get zoom crop ROI on the active image
		/// </summary>
		virtual public RectangleF ActiveImageROI
		{
			// Reads the RegionOfInterest of the active hole's ProductEdits, in normalized
			// coordinates, and returns it as a RectangleF.
			get
			{
				// get region of interest from this edit
				IEditImage editImage = _product[CurrentProductIndex][ActiveImageHole].GetItemDataSupplier(ActiveImageHole) as IEditImage;
				ProductEdits p = editImage as ProductEdits;
				Roi roi = p.RegionOfInterest;
				RectangleF r = new System.Drawing.RectangleF((float)roi.XLoc, (float)roi.YLoc, (float)roi.Width, (float)roi.Height);

				return r;
			}
			set
			{
				// The setter writes the edits' ROI and also copies it into _productCrops when that
				// array covers the current product, so border previews and constraint checks see
				// the same crop.
				Roi roi = new KImg.Common.Roi(value);
				IEditImage editImage = _product[CurrentProductIndex][ActiveImageHole].GetItemDataSupplier(ActiveImageHole) as IEditImage;
				ProductEdits p = editImage as ProductEdits;
				p.RegionOfInterest = roi;

				if (_productCrops != null && _productCrops.Length > this.ActiveProductIndex)
					_productCrops[this.ActiveProductIndex] = roi;
			}
		}

		/// <summary>
		/// Normalized hole rectangles that EnteringForm fills; null until the first EnteringForm.
		/// </summary>
		public List<RectangleF> ImageHoles
		{
			get
			{
				return _holes;
			}
		}

		/// <summary>
		/// Overridden from IController2 -- get the image that will fit into the active image hole
		/// The Image retrieved will have no crop or resize so that the interface can programmatically
		/// crop the image however it wants.
		/// In the case of the selection interface the crop will always be the center portion of the image
		/// </summary>
		/// <returns></returns>
		public System.Drawing.Image GetImageInActiveHole()
		{
			Image img = null;
			// Renders the active hole's item with both crop edits excluded, so the caller gets the
			// uncropped image. It is sized to the longer preview side, for example 600 for a
			// 600x400 preview, and blocks until the queue delivers it.
			int maxDimension = Math.Max(this._previewSize.Width,this._previewSize.Height);
			RenderRequest req = new RenderRequest("FormBorderCompositionICEController+activeholeimage",
				GetRenderable(CurrentProductIndex, ActiveImageHole), null, (uint) maxDimension);
			req.InputRes   = KImg.Common.ImageSize.Default;
			req.Priority   = 0;
			req.EditExclusions  = EditNames.CropName + "," + EditNames.ProductInputCropName;
			KImg.ImageObjects.RenderThread.Queue.AddAndWait(req, out img);
			return img;
		}

		public IRenderable GetRenderable(int productIndex)
		{
			// Unlike GetProductRenderable, this throws when the slot is empty.
			IProductInstance product = _product[productIndex];

			return product.RenderProduct();
		}

		/// <summary>
		/// In border mode an empty slot still needs a picture, so the creative's file from
		/// GetCreativePath is wrapped in ImageEdits; if opening the file throws, the ImageEdits is
		/// built over null.
		/// </summary>
		public IRenderable GetProductRenderable(int productIndex)
		{
			IProductInstance product = _product[productIndex];
		    if (_useBorders && product == null)
		    {
			    FileImageSource snap;
			    try
				{
					snap = new FileImageSource(this.GetCreativePath(productIndex), "KioskFile");
				}
			    catch 
				{ 
					snap = null; 
				}
	
			return new ImageEdits(snap);
		    }
			return product.RenderProduct(); 
		}

		public IRenderable GetRenderable(int productIndex, int holeIndex)
		{
			// Throws if the slot or hole is empty; callers use it only for filled holes.
			IProductInstance product = _product[productIndex];
			IProductItem productItem = product[holeIndex] as IProductItem;

			return productItem.RenderProductItem();
		}

		public virtual void NeedPreviewImageWithActiveHole()
		{
			NeedPreviewImageWithActiveHole(this._maxDimension);
		}

		public virtual void NeedPreviewImageWithActiveHole(int maxDimension)
		{
			// The product draws its own preview with the given hole marked, and
			// RaiseBackgroundReady hands it to the view and clears the dirty flag.
			int     productIndex = this.CurrentProductIndex;
			int     holeIndex    = ActiveImageHole;

			IProductInfo9 product = CurrentProduct.RenderProduct() as IProductInfo9;
			Image	img	 = product.GetPreviewImageWithHole(
				holeIndex, maxDimension);

			RaiseBackgroundReady(holeIndex, img);
		}

		public void SwapPictures(int sourceHoleIndex, int destHoleIndex)
		{
			// When both holes hold items, both are taken out, their crops reset to full frame,
			// then put in crosswise, with a default crop applied to each hole. When only the
			// source has one, it moves to the empty destination. Any exception is swallowed, so a
			// failed swap shows only as an unchanged view.
			try
			{
				IProductItem item1 = this.CurrentProduct[sourceHoleIndex] as IProductItem;
				IProductItem item2 = this.CurrentProduct[destHoleIndex] as IProductItem;

				if (item1 != null && item2 != null)
				{
					this.CurrentProduct.RemoveProductItem(item1);
					this.CurrentProduct[sourceHoleIndex] = null;

					this.CurrentProduct.RemoveProductItem(item2);
					this.CurrentProduct[destHoleIndex] = null;

					RemoveCrop(item1);
					RemoveCrop(item2);

					this.CurrentProduct[sourceHoleIndex] = item2;
					IProductInfo product = CurrentProduct.RenderProduct() as IProductInfo;
					product.ApplyDefaultCrop(sourceHoleIndex);
					
					this.CurrentProduct[destHoleIndex] = item1;
					product = CurrentProduct.RenderProduct() as IProductInfo;
					product.ApplyDefaultCrop(destHoleIndex);
				}

				else if (item1 != null && item2 == null)
				{
					this.CurrentProduct.RemoveProductItem(item1);
					this.CurrentProduct[sourceHoleIndex] = null;
					RemoveCrop(item1);
					this.CurrentProduct[destHoleIndex] = item1;
					IProductInfo product = CurrentProduct.RenderProduct() as IProductInfo;
					product = CurrentProduct.RenderProduct() as IProductInfo;
					product.ApplyDefaultCrop(destHoleIndex);
				}
			}

			catch(Exception)
			{
			}
        }

		/// <summary>
		/// This called to remove a crop that was on the current product item
		/// </summary>
		/// <param name="item"></param>
		protected virtual void RemoveCrop(IProductItem item)
		{
			// The plain crop edit wins if both kinds are present. Its region is overwritten with
			// (0,0,1,1) rather than removed, so the edit chain keeps its shape while
			// ApplyDefaultCrop starts again from the whole image.
			IEditImage editImg = item.RenderProductItem() as IEditImage;
			if (editImg.EditIsInChain(EditNames.CropName) || editImg.EditIsInChain(EditNames.ProductInputCropName))
			{
				IEditFormHelper editForm=null;
				if ( editImg.EditIsInChain(EditNames.CropName) )
				{
					editForm = editImg.BeginEdit(EditNames.CropName, false);
				}
				else
				{
					editForm = editImg.BeginEdit(EditNames.ProductInputCropName, false);
				}

				Roi croppingRoi     = new Roi(0.0, 0.0, 1.0, 1.0);
				editForm.WriteNamedRoiParameter( KImg.Common.ParameterNames.CropRegion, croppingRoi );
				editImg.EndEdit(true);
			}
		}

		#endregion

		//---------------------------------

		#region IController specific Events

		public event FormBorderComposition.BackgroundReadyHandler BackgroundReady;
		public event FormBorderComposition.ImageReadyHandler      ImageReady;
		public event FormBorderComposition.NavigatingToEditHandler        NavigatingToEditEvent;
	
		protected virtual void RaiseBackgroundReady(int holeIndex, Image img)
		{
			// The flag is cleared before subscribers run, so a handler that changes content and
			// sets it again is not overwritten.
			_previewImageWithoutHighlightNeedsUpdate = false;
			if(BackgroundReady != null)
			{
				BackgroundReady(holeIndex, img);
			}
		}

		protected IRenderable GetActiveRenderable(int productIndex)
		{
			IProductInstance product = _product[productIndex];
			return product.RenderProduct();
		}
		
		/// <summary>
		/// The item list that EnteringForm builds for the thumbnail selection form.
		/// </summary>
		public List<IProductItem> CurrentProductItems
		{
			get	{ return this._currentProductItems; }
			set	{ this._currentProductItems = value; }
		}
		protected List<IProductItem> _currentProductItems;

		public virtual void EditingDone()
		{
			// Border mode moves to the next slot with no user image, and only when that slot
			// differs from the current one; otherwise nothing is raised. Multi-hole mode moves the
			// active hole to the next empty hole if there is one, and always raises and
			// re-renders.
			if(_useBorders)
			{
				_previewImageWithoutHighlightNeedsUpdate = true;
				// This local hides the field of the same name; the index itself changes through
				// CurrentProductIndex, which calls ProductChanged.
				int _curIndex=GetNextEmptyProduct();
				if(_curIndex != -1 && _curIndex != this.CurrentProductIndex)
				{
					this.CurrentProductIndex=_curIndex;

					RaiseEditingDoneEvent();
					NeedPreviewImageWithActiveHole(_maxDimension);
				}
			}
			else
			{
				_previewImageWithoutHighlightNeedsUpdate = false;
				int _index=GetNextEmptyImageHole();
				if(_index!=-1)
				{
					_activeImageHole=_index;
				}	
				RaiseEditingDoneEvent();
				NeedPreviewImageWithActiveHole(_maxDimension);
			}
		}

		public bool textEditInChain
		{
			get
			{
				// Any failure while checking, such as no current product, is logged and reported
				// as no text edit.
				try
				{
                    IEditImage product = CurrentProduct.RenderProduct() as IEditImage;

					return product.EditIsInChain(EditNames.TextName);
				}
				catch(Exception ex)
				{
					_logger.LogErr("Exception when calculating if text edit is in chain, exception = " + ex.ToString());
					return false;
				}
			}
		}

		

		public virtual int RotateActiveImage()
		{
			// Returns the original item's index in _currentItemBatch; ret starts at 0, so a failed
			// rotation also returns 0.
			int productIndex = this.CurrentProductIndex;
			int imageHole = ActiveImageHole;
			return DoRotate(productIndex, imageHole);

		}

		protected virtual int DoRotate(int productIndex, int imageHole)
		{
			int ret = 0;
			try 
			{

				// Rotate user image
				MIKE.RotateItem(_product[productIndex][imageHole], DEGREES_COUNTER_CLOCKWISE, true);
				IProductInfo product = _product[productIndex].RenderProduct() as IProductInfo;
				product.ApplyDefaultCrop(imageHole);

				_previewImageWithoutHighlightNeedsUpdate = true;

				// actually want  to rotate the opposite amount
				IEditImage editImage = _product[productIndex][imageHole].GetItemDataSupplier(imageHole) as IEditImage;
				// Reorient rotation is read as "current minus minimum" on the copy and then on the
				// original, and each edit is closed without committing because it is only read.
				IEditFormHelper rotateHelper = editImage.BeginEdit(EditNames.ReorientName, false);
				int curRotation = rotateHelper.ReadNamedIntParameter(ParameterNames.Rotation);
				int minRotation = rotateHelper.ReadNamedIntParameter(ParameterNames.MinRotation);
				int rotate1 = curRotation - minRotation;
				editImage.EndEdit(false);

				ProductItemIdentifier itemIdentifier = (ProductItemIdentifier) 
					_product[productIndex][imageHole].ClientData["OriginalProductItemIdentifier"];
				IProductItem origItem = _mike.ConvertProductItemID(itemIdentifier);
				editImage = origItem.GetItemDataSupplier(imageHole) as IEditImage;
				rotateHelper = editImage.BeginEdit(EditNames.ReorientName, false);

				int origRotation = rotateHelper.ReadNamedIntParameter(ParameterNames.Rotation);
				int origMinRotation = rotateHelper.ReadNamedIntParameter(ParameterNames.MinRotation);
				int rotate2 = origRotation -  origMinRotation;
				editImage.EndEdit(false);

				// The difference, wrapped into 0..3, is how many quarter steps the original is
				// behind. For example copy 1, original 3 gives -2, which becomes 2, so the
				// original is turned 180 degrees.
				int angle = rotate1 - rotate2;
				if (angle < 0)
				{
					angle = 4 + angle;
				}

				MIKE.RotateItem(origItem, DEGREES_COUNTER_CLOCKWISE*angle, true);
				int itemIndex = _currentItemBatch.FindItemIndex(origItem);
				ret = itemIndex;


				// The product-input crop is preferred when present. Its region, read after
				// rotation, feeds the constraint check so the zoom and pan buttons match the new
				// orientation.
				IEditFormHelper roiHelper;
				if ( editImage.EditIsInChain(EditNames.ProductInputCropName) )
				{
					roiHelper = editImage.BeginEdit(EditNames.ProductInputCropName, false);
				}
				else
				{
					roiHelper = editImage.BeginEdit(EditNames.CropName, false);
				}
				Roi croppingRoi = roiHelper.ReadNamedRoiParameter(ParameterNames.CropRegion);
				editImage.EndEdit(false);

				// check the contraints again since we rotated
				CheckContraints(croppingRoi, productIndex);

				// update zoom/crop buttons
				UpdateZoomPanProperties();
			}
			catch(Exception e)
			{
				_logger.LogErr("Exception when applying rotation to current item, exception = " + e.ToString());
			}
			// Re-enabled even when the rotation threw, so a failure cannot leave the rotate button
			// locked.
			_rotateEnabled = true;
			return ret;
		}

		public void UpdateZoomPanProperties()
		{
			try
			{
				// Border mode checks the stored crop of the current slot. Multi-hole mode reads
				// the crop edit of the active hole. Failures are swallowed and the Can* flags keep
				// their last values.
				int productIndex = this.CurrentProductIndex;
				if (_useBorders)
				{
					CheckContraints(_productCrops[productIndex], productIndex);
				}
				else if (_product[productIndex] != null)
				{
					IEditImage editImage = _product[productIndex][_activeImageHole].ItemDataSupplier as IEditImage;
					IEditFormHelper cropHelper = (IEditFormHelper) editImage.GetEdit(EditNames.CropName);
					Roi currCropRoi = cropHelper.ReadNamedRoiParameter(ParameterNames.CropRegion);
					CheckContraints(currCropRoi, productIndex);
				}
			}
			catch
			{

			}
		}

		public bool RotateEnabled
		{
			get{ return _rotateEnabled;}
			set{ _rotateEnabled = value;}
		}

		public virtual void EditButtonClicked()
		{
			// Crops are committed and the border arrays stored so the edit form's return path
			// resumes this screen; CTSFileName is stored only on this path and in
			// ExtractVideoThumbnailClicked.
			if (_useBorders)
			{
				CommitBorderProductCrops();
				State["productInstance-array"] = _product;
				State["current-PI-index"] = this.CurrentProductIndex;
				State["num-productInstance"] = _numProducts;
				State["productDefinition-array"] = _productDefinition;
				State["CTSFileName"] = this.CurrentProductDefinition.CtsFileName;
				State["fbc-productCrops"] = _productCrops;
				State["fbc-borderImages"] = _borderImage;
				State["fbc-userImages"] = _userImage;
				State["fbc-imageHoleRegion"] = _imageHoleRegion;
				State["fbc-borderSizeArray"] = _borderSizeArray;
				State["fbc-userImageOriginalFullResH"] = _userImageOriginalFullResH;
				State["fbc-userImageOriginalFullResW"] = _userImageOriginalFullResW;
				State["fbc-userImageFullResW"] = _userImageFullResW;
				State["fbc-userImageFullResH"] = _userImageFullResH;
				State["fbc-maxSize"] = _maxSize;
				if (_currentBatch != null) _currentBatch= null;
			}

			

			_previewImageWithoutHighlightNeedsUpdate = true;
			// Here the edit form receives the copy's data supplier directly, while NavigateToEdit
			// looks the item up through _mike.
			this.State["image-to-edit"] = CurrentProduct[_activeImageHole].ItemDataSupplier as IEditImage;
			this.State["item-to-edit"] = CurrentProduct[_activeImageHole];
			this.State["context-product-tally"] = _productItemTally;
			this.State["fbc-currentPage"] = this._currentPage;

			// Before navigating: end border edits, tell the view, signal the end event, then
			// navigate. The handlers that leave the form keep a similar order.
			EndBorderEdits();
			RaiseNavigatingToEditEvent();
			_asyncQueueThreadEndEvent.Set();
			this.Navigate("editImage");
		}

		public int EditPicturePanelPage
		{
			get{ return _editPicturePanelPage; }
			set{ _editPicturePanelPage = value; }
		}

		public virtual void AutoEnhanceButtonClicked()
		{
			// Same hand-off as EditButtonClicked, except the edit targets go into State before the
			// border crops are committed and there is no CTSFileName.
			_previewImageWithoutHighlightNeedsUpdate = true;
			this.State["image-to-edit"] = CurrentProduct[_activeImageHole].ItemDataSupplier as IEditImage;
			this.State["item-to-edit"] = CurrentProduct[_activeImageHole];
			if (_useBorders)
			{
				CommitBorderProductCrops();
				State["productInstance-array"] = _product;
				State["current-PI-index"] = this.CurrentProductIndex;
				State["num-productInstance"] = _numProducts;
				State["productDefinition-array"] = _productDefinition;
				State["fbc-productCrops"] = _productCrops;
				State["fbc-borderImages"] = _borderImage;
				State["fbc-userImages"] = _userImage;
				State["fbc-imageHoleRegion"] = _imageHoleRegion;
				State["fbc-borderSizeArray"] = _borderSizeArray;
				State["fbc-userImageOriginalFullResH"] = _userImageOriginalFullResH;
				State["fbc-userImageOriginalFullResW"] = _userImageOriginalFullResW;
				State["fbc-userImageFullResW"] = _userImageFullResW;
				State["fbc-userImageFullResH"] = _userImageFullResH;
				State["fbc-maxSize"] = _maxSize;
				if (_currentBatch != null) _currentBatch= null;
			}
			this.State["context-product-tally"] = _productItemTally;
			this.State["fbc-currentPage"] = this._currentPage;

			EndBorderEdits();
			RaiseNavigatingToEditEvent();
			_asyncQueueThreadEndEvent.Set();
			this.Navigate("autoEnhance");
		}

		public bool ShowEnhancementButton
		{
			get
			{
				return UserModeSettings.IsEnabled("UM_AUTO_ENHANCE_ENABLED");
			}
		}

		public string GetEnhancementText
		{
			get
			{

				// The text key is chosen by whether the enabler group is active on this device.
				if(EnablerManager.IsDeviceEnabled("AnyRedEyeTextEnablers"))
				{
					return "Edit.RedEyeEnhance";
				}
				else
				{
					return "Edit.Enhancement";
				}
			}
		}

		public bool ShowMoreEditsButton
		{
			get
			{
				// True as soon as any "image_edit" user-mode setting other than auto-enhance,
				// zoom-crop and add-border is enabled; an empty list gives false.
				UserModeSettings.UserModeSetting[] usms = UserModeSettings.Setup.GetUserModeSettings("image_edit");

				foreach(UserModeSettings.UserModeSetting usm in usms)
				{
					if(usm.Name != "UM_AUTO_ENHANCE_ENABLED" && usm.Name != "UM_EDIT_ZOOMCROP_ENABLED" && usm.Name != "UM_EDIT_ADD_BORDER_ENABLED")
					{
						if(UserModeSettings.IsEnabled(usm.Name))
						{
							return true;
						}
					}
				}

				return false;
			}
		}

		public event FormBorderComposition.ThumbNailReadyHandler ThumbnailReady;
		public event FormBorderComposition.PreviewStartHandler   PreviewStart;
		public event FormBorderComposition.PreviewReadyHandler   PreviewReady;
		public event FormBorderComposition.EditingDoneHandler    EditingDoneEvent;
		public event FormBorderCompositionEditPanel.ZoomPanPropertiesReadyHandler ZoomPanPropertiesReady;

		#endregion

		#region IController

		/// <summary>
		/// Overridden from IController
		/// </summary>
		public virtual void EnteringForm()
		{
			// Audio starts on and is turned off for returning visits, for an empty batch and for
			// cover-sheet flows; the edit panel's flag copies the final value near the end.
			this._shouldPlayAudio = true; // default to true
			this._shouldPlayEditPanelAudio = false;
			_previewImageWithoutHighlightNeedsUpdate = true;

			//see if we have a current batch so we don't have to recreate our batches
			if (this.State["itembatch-information"] != null)
			{
				_currentItemBatch = this.State["itembatch-information"] as ItemBatchInformation;
			}

			//_useCoverSheet determines if we have to add a coversheet to our border product
			string useCoverSheet = Cfg.GetString("BasicSettingsValues\\", "MakeCoverSheet", "Ask");
			string coverSheetExists = (string)this.State["coversheet-exists"];
			_useCoverSheet = false;

			if (coverSheetExists != null && coverSheetExists.ToLower() == "true")
			{
				if (useCoverSheet == "Yes")
				{
					_useCoverSheet = true;
				}
				else if (useCoverSheet.ToLower() == "ask")
				{
					string askCoverSheet = (string)this.State["coversheet-use"];
					if (askCoverSheet != null && askCoverSheet == "yes")
					{
						_useCoverSheet = true;
					}
				}
			}

			string coverSheet = this.State["cover-sheet-added"] as string;
			_coverSheetAdded = (coverSheet == "yes");
			
			// A null _currentBatch marks a fresh build. It is null on first entry and after any
			// border save block set it to null before leaving, so those returns also come through
			// here and resume from the saved arrays.
			if (this._currentBatch == null)
			{
				if (this.State["context-product-tally"] != null)
				{
					_productItemTally = this.State["context-product-tally"] as Hashtable;
				}
				else
				{
					_productItemTally.Clear();
				}

				// The product ID in use now becomes the default that ImageSelected uses when a
				// border slot needs a new product.
				this.State["default-product"] = this.State["CURRENTPRODUCTID"];
				_defaultProductID = this.State["default-product"].ToString();
				
				this._currentBatch = new BatchInformation(this.State, this.State["CURRENTPRODUCTID"].ToString());

				this._activeImageHole = 0;
				if(this.State["fbc-currentPage"] != null)
				{
					this._currentPage = (int)this.State["fbc-currentPage"];
				}
				else
				{
					this._currentPage = 0;
				}

				ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
				// Get the mike object
				if (_mike == null)
				{
					_mike = session.GetBusinessObject("mike") as MIKE;
				}

				//this is how to bail out if there is no images in the current batch
				if (this._currentBatch.NumberOfSources < 1)
				{
					_logger.LogWarn("Current Batch has less than 1 source!: " + this._currentBatch.NumberOfSources +
						"How about image sources:" + this._currentBatch.NumberOfImageSources +
						" And how about video: " + this._currentBatch.NumberOfVideoSources);
					if (this._currentItemBatch != null)
					{
						_logger.LogWarn("Current Item Batch, how many sources: " + this._currentItemBatch.NumberOfSources +
							"Image sources: " + this._currentItemBatch.NumberOfImageSources +
							" And video: " + this._currentItemBatch.NumberOfVideoSources);
					}
					_logger.LogWarn("We are about to null out the currentBatch, remove state 'context-image-index' and return without creating the products!");
					this._currentBatch = null;
					this.State.Remove("context-image-index");
					_shouldPlayAudio = false;
					return;
				}
				// Builds either the multi-product border set or the single collage product; see
				// CreateProducts.
				CreateProducts();
			}
			else
			{
				_shouldPlayAudio = false;

				if(this.State["fbc-currentPage"] != null)
				{
					this._currentPage = (int)this.State["fbc-currentPage"];
				}
			}

			// Only acts in multi-hole mode, when the chosen creative ID differs from the one the
			// product was built with.
			ChangeCollageProduct();

			//re-create there CurrentItemBatch, if the cached version is not available.
			if (this.State.Contains("itembatch-information") == false)
			{
				if (this._currentItemBatch == null)
				{
					this._currentItemBatch = new ItemBatchInformation(this.State);
				}
				this.State["itembatch-information"] = this._currentItemBatch;
			}
			else //back from the edit
			{
				this._currentItemBatch = this.State["itembatch-information"] as ItemBatchInformation;

				// On return from video extraction, "context-itembatch-info" holds a batch of
				// extracted frames. Frames not yet in the main batch are inserted at the saved
				// image index, and that index is then recomputed.
				if (State["context-itembatch-info"] != null)
				{
					int currentIndex = (int) State["context-image-index"];
					ItemBatchInformation newItemBatch = State["context-itembatch-info"] as ItemBatchInformation;
					List<IProductItem> newItems = new List<IProductItem>();
					//find all new products and insert them into our main batch
					for (int i = 0; i < newItemBatch.NumberOfProducts; i++)
					{
						IProductItem item = newItemBatch[i];
						int itemIndex = _currentItemBatch.FindItemIndex(item);
						if (itemIndex == -1) // new product
						{
							newItems.Add(item);
						}
						else
						{
							// do nothing, it is an already selected item
							int tmp = Math.Max(itemIndex - 10, 0);
						}
					}
					this._currentItemBatch.InsertNewProductItems(newItems, currentIndex);

					ArrayList newIndices = new ArrayList(newItems.Count);
					// find the indices of the new Products in new batch
					for (int i=0; i< newItems.Count; i++)
					{
						newIndices.Add(_currentItemBatch.FindItemIndex(newItems[i]));				
					}
					// Sorting here only orders the debug output; newIndices is used afterwards
					// just for its count.
					newIndices.Sort();
					for (int i=0; i < newIndices.Count; i++)
					{
						Debug.WriteLine("New product index=" + newIndices[i]);
					}

					// get currently selected item
					IProductItem currentProduct = newItemBatch[newItemBatch.SelectedIndex];
					// find new corresponding index in new item batch and reset context
					currentIndex = _currentItemBatch.FindItemIndex(currentProduct);
					// When frames were inserted, the context index moves one past the selected
					// item's new position; for example the selected item at 4 with new frames
					// gives 5.
					if (newIndices.Count > 0) currentIndex++;
					State["context-image-index"] = currentIndex;
					State.Remove("context-itembatch-info");
				}
			}
			// -1 as the old index forces the border size and edit parameters to load for the
			// current slot even though the index did not change.
			ProductChanged(this.CurrentProductIndex, -1);//this initializes the editor

			if (this.State.Contains("text-edit-viewport-roi") )
			{
				// AddPictureTextEdit stored this viewport when it took the crop out for a text
				// edit. On return the text viewport is cleared and the stored region goes back as
				// the product-input crop, then the key is removed so it is applied once.
				Roi viewport = this.State["text-edit-viewport-roi"] as Roi;
				IEditImage editImage = this.State["image-to-edit"] as IEditImage;
 				
				IEditFormHelper roiHelper = editImage.BeginEdit( EditNames.TextName, true );
				roiHelper.WriteNamedRoiParameter(KImg.Common.ParameterNames.Viewport, (Roi)null); //no viewport - show full preview
				editImage.EndEdit(true);

				roiHelper = editImage.BeginEdit(EditNames.ProductInputCropName, false);
				roiHelper.WriteNamedRoiParameter(KImg.Common.ParameterNames.CropRegion, viewport); //full crop for text edit
				editImage.EndEdit(true);

				this.State.Remove("text-edit-viewport-roi");

			}
			if (_useCoverSheet == true)
			{
				_shouldPlayAudio = false;
			}
			_shouldPlayEditPanelAudio = _shouldPlayAudio;

			// now is the time to "prebuild" the _currentProductItems so they will be 
			// available the first time the Thumbnail Selection Form is loaded...
			MarkVideoSourceProductsUnSelectable();
			CreateProductItemListWithoutVideo();

			// Rebuilt on every entry because ChangeCollageProduct may have switched to a
			// definition with a different hole count.
			_holes = new List<RectangleF>(); // fill this list with holes so that we can give it to the multi hole form to use
			for(int i = 0; i < CurrentProductDefinition.ImageHoleCount; i++)
			{
				_holes.Add(GetHoleRectangleF(i));
			}

			Velneto.PM.Views.Preview.ActiveUpsellHelper.Instance.startMonitoring(this.State);
		}

		protected virtual void CreateProductItemListWithoutVideo()
		{
			// now is the time to "prebuild" the _currentProductItems so they will be 
			// available the first time the Thumbnail Selection Form is loaded...
			List<IProductItem> prodItems = new List<IProductItem>();
			// Copies every item of the batch in order, video items included; they were only marked
			// unselectable above.
			for (int i=0; i<this._currentItemBatch.Count; i++)
			{
				IProductItem item = this._currentItemBatch[i];
				prodItems.Add(item);
			}
			_currentProductItems = prodItems;
		}

		public System.Drawing.Image GetImageInHole(int holeIndex)
		{
			// Like GetImageInActiveHole, but for any hole of the current product and sized to
			// _maxDimension instead of the preview's longer side.
			Image img = null;
		    RenderRequest req = new RenderRequest("FormBorderCompositionICEController+activeholeimage",
				GetRenderable(CurrentProductIndex, holeIndex), null, (uint) this._maxDimension);
			req.InputRes   = KImg.Common.ImageSize.Default;
			req.Priority   = 0;
			req.EditExclusions  = EditNames.CropName + "," + EditNames.ProductInputCropName;
			KImg.ImageObjects.RenderThread.Queue.AddAndWait(req, out img);
			return img;
		}

		/// <summary>
		/// Overridden from IController
		/// 
		/// Return the number of selectable Thumbnails in this form's repository
		/// </summary>
		public virtual int NumberOfSelectableThumbnails
		{
			get
			{
				// Throws if the batch is null, unlike NumberOfThumbnails.
				return _currentItemBatch.NumberOfSelectableProducts;
			}
		}

		/// <summary>
		/// Overridden from IController
		/// 
		/// Return the number of Thumbnails in this form's repository
		/// </summary>
		public int NumberOfThumbnails
		{
			get
			{
				if (this._currentItemBatch == null)
					return 0;
				return this._currentItemBatch.Count;
			}
		}

		public virtual void RecoverFromMediaRemoved()
		{
		}

		public int PageSize
		{
			set
			{
				_thumbsPerPage = value;
			}
		}

		/// <summary>
		/// Returns ID of thumbnail
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public string GetThumbnailID(int index)
		{
			// 1-based label: index 0 gives "1".
			return (index + 1).ToString();
		}

		public int GetThumbnailQuantity(int index)
		{
			if (this.NumberOfThumbnails == 0)
			{
				return 0;
			}
			// Counts how many clones of this source image are in products, looked up by the batch
			// item's identifier; an image never placed shows 0.
			int tally = 0;
			if (_productItemTally.ContainsKey(_currentItemBatch[index].Identifier))
			{
				tally = (int) _productItemTally[_currentItemBatch[index].Identifier];
			}
			return tally;
		}

		#endregion


		#region Border UI equivalent members

		// KioskIceControllerBase overrides
		public int ActiveImageHole
		{
			get
			{
				return _activeImageHole;
			}
			set
			{
				_activeImageHole = value;
			}
		}

		public void ImageHoleSelected(double xloc, double yloc, double imageWidth, double imageHeight)
		{
			// The tap position is normalized by the displayed image size before the definition
			// finds the nearest hole; x 150 on a 600-wide image gives 0.25.
			double xlocNormalized = xloc/imageWidth;
			double ylocNormalized = yloc/imageHeight;

			_activeImageHole = this.CurrentProductDefinition.GetImageHoleClosestToLocation(xlocNormalized,ylocNormalized);
		}

		public bool ActiveImageHoleEmpty
		{
			get
			{
				//check if there is a product loaded and if our holes are empty
				if (CurrentProduct == null )
				{
					return true;
				}
				if (CurrentProduct[_activeImageHole] != null)
				{
					return false;
				}
				return true;
			}
		}

		public int ScrollerTopRow
		{
			get
			{
				if (State["ScrollerTopRow"] != null)
				{
					// -1 means the scroller position was never stored.
					return (int)State["ScrollerTopRow"];
				}
				else
					return -1;
			}
			set
			{
				State["ScrollerTopRow"] = value;
			}
		}

		public virtual void ImageSelected(int imageIndex)
		{
			// The tapped cell is kept for the border print view, and the border size is refreshed
			// before any geometry is used.
			State["BorderPrintSelectedCell"] = imageIndex;
			int curIndex = this.CurrentProductIndex;
			IProductItem productItem =null;
			IProductItem newProductItem =null;
			if (_useBorders)
			{
				RefreshBorderSizeAttributes(curIndex);

				// there can only be one user image for a border product
				// get rid of the current product item and put in a new one
				int newProdIndex = -1;
				// A border product holds one user image in hole 0. An existing image is taken out,
				// its original's tally lowered and the item deleted. An empty slot instead gets a
				// fresh product from _currentBatch under the default product ID.
				if (_product[curIndex] != null)
				{
					IProductItem[] items = CurrentProduct.GetProductItems();
					IProductItem oldItem = CurrentProduct[0];
					CurrentProduct[0] = null;
					if (oldItem != null)
					{
						object oldIdentifier = oldItem.ClientData["OriginalProductItemIdentifier"];
						if (oldIdentifier != null && _productItemTally.ContainsKey(oldIdentifier))
						{
							_productItemTally[oldIdentifier] = (int) _productItemTally[oldIdentifier] - 1;
						}
						_mike.DeleteItem(oldItem);
					}
				}
				else
				{
					newProdIndex = _currentBatch.AddNewProduct(_defaultProductID, 1);
					_product[curIndex] = _currentBatch[newProdIndex];
				}

				// make a clone of the product item before adding
				productItem = _currentItemBatch.GetProductItem(imageIndex, 0) as IProductItem;
				// The batch item gets quantity 1, and a clone, with "_clone" added to its workflow
				// name, is what goes into the product, so edits made here do not touch the source
				// item.
				_currentItemBatch.SetProductQuantity(imageIndex, 1);
				newProductItem = productItem.CreateNewItem(productItem.ProductID, 
					productItem.ProductDestination, productItem.WorkflowName + "_clone", new string[0]);
				if (newProdIndex >= 0)
				{
					_currentBatch[newProdIndex][0] = newProductItem;
				}
				else
				{
					CurrentProduct[0] = newProductItem;
				}					

				IEditImage imageEdit = newProductItem.ItemDataSupplier as IEditImage;
				// The creative compose and crop edits are opened together, and the compose edit is
				// told which creative this slot uses, so the renderer can draw the right border.
				IEditFormHelper[] creativeHelper = imageEdit.BeginEdits(EditNames.CreativeComposeName + "," + EditNames.CropName, false, null);
				CreativeCompositionHelper imageComp = (CreativeCompositionHelper) creativeHelper[0];
				imageComp.ProductIdentifier = _creativeList.Item(curIndex).ProductID;
				imageEdit.EndEdit(true);

				// set crop to full image
				IEditImage editImage = _product[curIndex][_activeImageHole].ItemDataSupplier as IEditImage;
				ProductEdits p = editImage as ProductEdits;
				p.RegionOfInterest = new Roi();
				// There can be only 1 product in a border group
				IProductInfo product = CurrentProduct.RenderProduct() as IProductInfo;
				product.ApplyDefaultCrop(_activeImageHole);

				// Loads the crop, resolution and border data for the new image; this returns early
				// when the slot's hole region is already set.
				LoadEditParameters(curIndex);
			}
			else
			{
				// there can only be one user image for a border product
				// get rid of the current product item and put in a new one
				if (CurrentProduct[_activeImageHole] != null)
				{
					// Multi-hole mode: an image already in the hole is removed through
					// RemoveActiveImage, which also lowers its tally.
					RemoveActiveImage();
				}

				productItem = _currentItemBatch[imageIndex] as IProductItem;
				// make a clone of the product item before adding
				_currentItemBatch.SetProductQuantity(imageIndex, 1);
				newProductItem = productItem.CreateNewItem(productItem.ProductID, 
					productItem.ProductDestination, productItem.WorkflowName + "_clone", new string[0]);
				this.CurrentProduct[this._activeImageHole] = newProductItem;
				IProductInfo product = CurrentProduct.RenderProduct() as IProductInfo;
				product.ApplyDefaultCrop(this._activeImageHole);

				_previewImageWithoutHighlightNeedsUpdate = true;

			}

			// maintain relationship between copy and original
			newProductItem.ClientData.Add("OriginalProductItemIdentifier",
				(ProductItemIdentifier) productItem.Identifier);

			// Update tally of product usage
			int tally = 0;
			// Tally for the original; a first selection stores 1.
			if (_productItemTally.ContainsKey(productItem.Identifier))
			{
				tally = (int) _productItemTally[productItem.Identifier];
			}
			tally += 1;
			_productItemTally[productItem.Identifier] = tally;

			// to upsell with additional photo.
			Velneto.PM.Views.Preview.ActiveUpsellHelper.Instance.quantityChanged(imageIndex, 1);

			// refresh context so the narrative will be read only once
			State["CURRENTIMAGEINDEX"] = 0;
		}

		public virtual void RemoveActiveImage()
		{
			int curIndex = this.CurrentProductIndex;

			// The cast requires the hole to hold a clone made by ImageSelected with its original
			// identifier set; the original's tally drops by one and is not kept from going below
			// zero.
			ProductItemIdentifier itemIdentifier = (ProductItemIdentifier) 
				CurrentProduct[_activeImageHole].ClientData["OriginalProductItemIdentifier"];
			int tally = 0;
			if (_productItemTally.ContainsKey(itemIdentifier))
			{
				tally = (int) _productItemTally[itemIdentifier];
			}
			tally -= 1;
			_productItemTally[itemIdentifier] = tally;

			IProductInstance productInstance = null;
			IProductItem productItem = null;
			productItem = CurrentProduct[_activeImageHole];

			// The hole is emptied before the item is deleted, so the product no longer refers to
			// it.
			this.CurrentProduct[this._activeImageHole] = null;

			// remove empty product
			if (_useBorders)
			{
				productInstance = _product[this.CurrentProductIndex];
				// must set quantity before releasingItemReferences
				productInstance.Quantity = 0;
				_product[this.CurrentProductIndex] = null;
			}			

			if (productItem != null)
			{
				_mike.DeleteItem(productItem);
			}
			if (productInstance != null)
			{
				_mike.RemoveProduct(productInstance);
			}

			// Disposes the rendered user image of the slot; this does nothing outside border mode.
			DeleteUserImage(curIndex);


			_previewImageWithoutHighlightNeedsUpdate = true;
			if (_useBorders)
			{
				// Every per-slot border value goes back to its "not known" marker, so
				// LoadEditParameters rebuilds the slot the next time it gets an image.
				_productCrops[curIndex] = null;
				DeleteImage(_borderImage[curIndex]);
				_borderImage[curIndex] = null;
				DeleteImage(_userImage[curIndex]);
				_userImage[curIndex] = null;
				_imageHoleRegion[curIndex] = null;
				_userImageOriginalFullResH[curIndex] = -1;
				_userImageOriginalFullResW[curIndex] = -1;
				_userImageFullResW[curIndex] = -1;
				_userImageFullResH[curIndex] = -1;
				_borderSizeArray[curIndex] = Size.Empty;
			}
		}

		// called from edit preview panel to set initial preview size
		public System.Drawing.Size PreviewSize
		{
			set
			{
				// Sent by the view once its panel size is known; border sizes depend on it, so
				// they are recomputed for the current slot.
				_previewSize = value;
				RefreshBorderSizeAttributes(this.CurrentProductIndex);
			}
		}
	
		public OrientationEnum ProductOrientation
		{
			get
			{
				// A square page counts as portrait.
				if (this.CurrentProductDefinition.PageWidth > this.CurrentProductDefinition.PageHeight)
					return OrientationEnum.Landscape;
				else
					return OrientationEnum.Portrait;
			}
		}

		public bool HasCreativeSet
		{
			get
			{
				return _useBorders;
			}
		}

		public virtual bool PreviousProduct()
		{
			// At the first slot this returns false and changes nothing; otherwise moving the index
			// calls ProductChanged.
			if (this.CurrentProductIndex == 0)
			{
				return false;
			}

			if (_product[this.CurrentProductIndex] != null && _product[this.CurrentProductIndex][this.ActiveImageHole] != null)
			{
				IEditImage editImage = _product[this.CurrentProductIndex][this.ActiveImageHole].GetItemDataSupplier(ActiveImageHole) as IEditImage;
				ProductEdits p = editImage as ProductEdits;
				Roi roi = p.RegionOfInterest;
				RectangleF r = new System.Drawing.RectangleF((float)roi.XLoc, (float)roi.YLoc, (float)roi.Width, (float)roi.Height);
			}

			this.CurrentProductIndex -= 1;

			_previewImageWithoutHighlightNeedsUpdate = true;
			return true;
		}

		public virtual bool NextProduct()
		{
			// Bounded by _numProducts, so unused trailing slots are never reached.
			if (this.CurrentProductIndex + 1 == this.NumberOfProducts)
			{
				return false;
			}

			if (_product[this.CurrentProductIndex] != null && _product[this.CurrentProductIndex][this.ActiveImageHole] != null)
			{
				IEditImage editImage = _product[this.CurrentProductIndex][this.ActiveImageHole].GetItemDataSupplier(ActiveImageHole) as IEditImage;
				ProductEdits p = editImage as ProductEdits;
				Roi roi = p.RegionOfInterest;
				RectangleF r = new System.Drawing.RectangleF((float)roi.XLoc, (float)roi.YLoc, (float)roi.Width, (float)roi.Height);
			}

			this.CurrentProductIndex += 1;

			_previewImageWithoutHighlightNeedsUpdate = true;
			return true;
		}

		public int NumberOfProducts
		{
			get
			{
				return _numProducts;
			}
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
				// Border mode needs every slot to hold an image; multi-hole mode needs every hole
				// of the current product filled.
				bool allHolesFilled = false;
				if(_useBorders && this.GetNextEmptyProduct()==-1)
				{
					allHolesFilled = true;
				}
				else if (!_useBorders && this.GetNextEmptyImageHole() == -1)	
				{
					allHolesFilled = true;
				}
				return allHolesFilled;
			}
		}

		public virtual void SetNextEmptyHole()
		{
			// Same search as EditingDone but without raising events; if nothing is empty the
			// position stays.
			if(_useBorders)
			{
				int _curIndex=GetNextEmptyProduct();
				if(_curIndex != -1)
				{
					this.CurrentProductIndex=_curIndex;
				}
			}
			else
			{
				int _index=GetNextEmptyImageHole();
				if(_index!=-1)
				{
					_activeImageHole=_index;
				}	
			}
		}

		public virtual void ChangeDevice()
		{
			// always set back to the first page
			_currentPage = 0;

			// The quantity is raised to at least 1 so the product is not dropped, and the batch is
			// closed, before "changedevice" navigates.
			if (this.CurrentProduct != null && this.CurrentProduct.Quantity == 0)
			{
				this.CurrentProduct.Quantity = 1;
			}

			// This form doesn't actually allow the end-user to navigate to different
			// product types -- however, it does allow the user to select different
			// "Devices" for the products that are select (i.e., wallet #8, wallet #9, etc.).
			// This closes the active batch.
			_currentItemBatch = null;
			
			// Temp variable to affect the contextual auidos...
			State["SkipToThumbs"] = false;

			// The tally stays in State, while the batch, page and scroller position are removed so
			// the device-change path starts a fresh list.
			this.State["context-product-tally"] = _productItemTally;
			State.Remove("itembatch-information");
			State.Remove("fbc-currentPage");
			State.Remove("ScrollerTopRow");

			EndBorderEdits();

			// this flag allows the render thread to exit
			_asyncQueueThreadEndEvent.Set();

			Navigate("changedevice");
		}

		public int NumberOfImageHoles
		{
			get
			{
				return CurrentProductDefinition.ImageHoleCount;
			}
		}

		protected Rectangle GetHoleRectangle(int productIndex, int holeIndex)
		{
			// Turns a normalized hole into preview pixels: scale by the slot's border size, then
			// shift by half the gap to the preview. For example xloc 0.1, border width 300,
			// preview 400 gives X = 30 + 50 = 80.
			double xloc = _productDefinition[productIndex].GetImageHoleXLocation(holeIndex);
			double yloc = _productDefinition[productIndex].GetImageHoleYLocation(holeIndex);
			double width = _productDefinition[productIndex].GetImageHoleCompositionWidth(holeIndex);
			double height = _productDefinition[productIndex].GetImageHoleCompositionHeight(holeIndex);

			Rectangle part = new Rectangle(0,0,0,0);
			
			part.X = (int)(xloc * _borderSizeArray[productIndex].Width);
			part.Y = (int)(yloc * _borderSizeArray[productIndex].Height);
			part.Width = (int)(width * _borderSizeArray[productIndex].Width);
			part.Height = (int)(height * _borderSizeArray[productIndex].Height);
			part.X += (_previewSize.Width - _borderSizeArray[productIndex].Width)/2;
			part.Y += (_previewSize.Height - _borderSizeArray[productIndex].Height)/2;
			return part;
		}

		public Rectangle GetHoleRectangle(int holeIndex)
		{
			return GetHoleRectangle(this.CurrentProductIndex, holeIndex);
		}

		public bool ShouldPlayAudio
		{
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
				_shouldPlayEditPanelAudio = value;
			}
		}

		public int NumberOfSources
		{
			get
			{
				// With a batch present the count comes from _currentItemBatch; with none it logs
				// and returns 0.
				if (this._currentBatch != null)
				{
					if (this._currentItemBatch != null)
					{
						_logger.LogWarn("Current Item Batch, how many sources: " + this._currentItemBatch.NumberOfSources +
							"Image sources: " + this._currentItemBatch.NumberOfImageSources +
							" And video: " + this._currentItemBatch.NumberOfVideoSources);
					}
					return this._currentItemBatch.NumberOfSources;
				}

				_logger.LogWarn("NumberOfSources is returning null, _currentBatch is null");
				if (this._currentItemBatch != null)
				{
					_logger.LogWarn("Current Item Batch isn't null, maybe we should be using that?! Number of Image Sources" +
						this._currentItemBatch.NumberOfImageSources + " Number of Sources" + this._currentItemBatch.NumberOfSources);
				}
				else
				{
					_logger.LogWarn("Current Item Batch is null, we are in deep trouble no batches exist!");
				}
				return 0;
			}
		}

		// overridden in multihole 
		public virtual bool IsVideoSource(int index)
		{
			// Only item 0 of the batch entry is examined, and an index past the end gives false.
			bool result = false;
			if (index < _currentItemBatch.Count)
			{
				IProductItem item = _currentItemBatch.GetProductItem(index, 0);
				if (item != null)
				{
					result = item.InputSource.Source is VideoSource;
				}
			}
			return result;
		}

		//overridden in multihole
		protected virtual string VideoFormat(int index)
		{
			// An empty string comes back for a non-video item, an index past the end or a failed
			// read, and any error is logged.
			string format = "";
			try
			{
				if (index < _currentItemBatch.Count)
				{
					IProductItem item = _currentItemBatch.GetProductItem(index, 0);
					if (item != null)
					{
						if (item.InputSource.Source is VideoSource)
						{
							IVideoSource vidInput = item.InputSource.Source as IVideoSource;
							if (vidInput != null)
							{
								format = vidInput.Format;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				_logger.LogErr("There was a problem setting the video format...return an empty string {0}", ex.ToString());
			}

			return format;
		}

		protected virtual string VideoCodec(int index)
		{
			string codec = "";
			try
			{
				if (index < _currentItemBatch.Count)
				{
					IProductItem item = _currentItemBatch.GetProductItem(index, 0);
					if (item != null)
					{
						if (item.InputSource.Source is VideoSource)
						{
							IVideoSource vidInput = item.InputSource.Source as IVideoSource;
							if (vidInput != null)
							{
								codec = vidInput.Codec;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				_logger.LogErr("There was a problem setting the video codec...return an empty string {0}", ex.ToString());
			}

			return codec;
		}

		public virtual bool IsVideoFrameExtractionSupported(int index)
		{
			// True only for a video source that reports frame extraction as supported.
			bool supported = false;
			if (index < _currentItemBatch.Count)
			{
				IProductItem item = _currentItemBatch.GetProductItem(index, 0);
				if (item != null)
				{
					IVideoSource vidInput = item.InputSource.Source as IVideoSource;
					if (vidInput != null)
					{
						if (vidInput.FrameExtractionSupported)
						{
							supported = true;
						}
					}
				}
			}
			return supported;
		}

		public virtual bool IsVideoSelectable
		{
			get
			{
				// Videos cannot be placed in holes here; they can only be used through frame
				// extraction.
				return false;
			}
		}

		// overridden in multihole
		public virtual string VideoTime(int index)
		{
			// Formats the duration as hh:mm:ss from TimeSpan's Hours, Minutes and Seconds; 1 h 2
			// min 3 s gives "01:02:03", and whole days are not shown. Sources without frame
			// extraction give an empty string.
			string videoTime = "";
			try
			{
				if (index < _currentItemBatch.Count)
				{
					IProductItem item = _currentItemBatch.GetProductItem(index, 0);
					if (item != null)
					{
						IVideoSource vidInput = item.InputSource.Source as IVideoSource;
						if (vidInput != null)
						{
							if (vidInput.FrameExtractionSupported)
							{
								System.TimeSpan duration = vidInput.Duration;
								string formattedDuration = String.Format("{0:00}:{1:00}:{2:00}", duration.Hours, duration.Minutes, duration.Seconds);
								videoTime = formattedDuration;
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				_logger.LogErr("VideoTime - exception : {0}\n{1}", e.Message, e.StackTrace);
			}

			return videoTime;
		}

		public virtual int InitialDisplayImageIndex
		{
			get
			{
				// The index saved by the extraction path or the merge in EnteringForm, or 0 when
				// none is stored.
				if (this.State.Contains("context-image-index"))
				{
					return ((int) this.State["context-image-index"]);
				}
				return 0;
			}
		}

		public virtual void ExtractVideoThumbnailClicked(int index)
		{
			// Unsupported videos get a modal message that names the format and codec, and the
			// method stays on this screen.
			if (IsVideoFrameExtractionSupported(index) == false)
			{
				string format = this.VideoFormat(index);
				string codec = this.VideoCodec(index);
				string detailsMsg = MediaSupport.Instance.GetTextStringSubst("FormVideoExtraction.UnSupportedVideoFormat",
					new string[] {format, codec});
				_logger.LogWarn("Video format is unsupported: format - " + format + ", codec - " + codec + " .");
				KioskMessageBox box = 
					new KioskMessageBox();
				box.TextColor = Color.White;
				box.LabelDatabaseKeys = "Common.OK";
				box.ButtonDatabaseKeys = "Dialog.Button.OK";
				box.MessageDatabaseKey = detailsMsg;
				((DialogBaseForm)box).BackgroundDatabaseKey = "Dialog.Background.Alert";
				box.ShowDialog();
			}
			else
			{
				if (_useBorders)
				{
					CommitBorderProductCrops();
					State["productInstance-array"] = _product;
					State["current-PI-index"] = this.CurrentProductIndex;
					State["num-productInstance"] = _numProducts;
					State["productDefinition-array"] = _productDefinition;
					State["CTSFileName"] = this.CurrentProductDefinition.CtsFileName;
					State["fbc-productCrops"] = _productCrops;
					State["fbc-borderImages"] = _borderImage;
					State["fbc-userImages"] = _userImage;
					State["fbc-imageHoleRegion"] = _imageHoleRegion;
					State["fbc-borderSizeArray"] = _borderSizeArray;
					State["fbc-userImageOriginalFullResH"] = _userImageOriginalFullResH;
					State["fbc-userImageOriginalFullResW"] = _userImageOriginalFullResW;
					State["fbc-userImageFullResW"] = _userImageFullResW;
					State["fbc-userImageFullResH"] = _userImageFullResH;
					State["fbc-maxSize"] = _maxSize;
					if (_currentBatch != null) _currentBatch= null;
				}

				_previewImageWithoutHighlightNeedsUpdate = true;
				this.State["context-product-tally"] = _productItemTally;
				this.State["fbc-currentPage"] = this._currentPage;
				this.State["itembatch-information"] = this._currentItemBatch;
				// For the edit form
				ItemBatchInformation item = new ItemBatchInformation(this.State, this._currentItemBatch[index]);
				item.SelectedIndex = 0;
				this.State["context-itembatch-info"] = item;
				this.State["context-image-index"] = index;

				EndBorderEdits();
				RaiseNavigatingToEditEvent();
				_asyncQueueThreadEndEvent.Set();
				this.Navigate("extractVideo");
			}
		}



		// called by NeedPreviewImage to allow for derived classes to 
		// adjust render... mainly to be used for animation
		protected Image PreviewRenderDone(RenderRequest req,
			RenderDoneEventArgs renderInfo)
		{
			// A null request gives null before any bitmap is made.
			RenderRequest request = req;
			if (request == null)
			{
				return null;
			}

			//Tag and draw these images 
			Bitmap tempPreviewBitmap = new Bitmap(_previewSize.Width,
				_previewSize.Height);

		    Image previewImageWithHighlight = null;
			if (renderInfo.Status == RenderRequest.RenderState.Done)
			{
				using(Graphics g = Graphics.FromImage(tempPreviewBitmap))
				{
					Color bgColor = MediaSupport.Instance.GetColor("Background.Fill.Color", _defaultFillColor);
					using(Brush bg = new System.Drawing.SolidBrush(bgColor))
					{
						g.FillRectangle(bg,0,0,tempPreviewBitmap.Width,tempPreviewBitmap.Height);
					}
					// The rendered image is centred in a preview-sized bitmap over the theme
					// background; for example a 300x200 render in a 400x300 preview lands at (50,
					// 50).
					int x = (_previewSize.Width -   renderInfo.RenderedImage.Width)/2;
					int y = (_previewSize.Height -  renderInfo.RenderedImage.Height)/2;
					g.CompositingMode = CompositingMode.SourceOver;
					g.DrawImageUnscaled(renderInfo.RenderedImage, x,y, 
						renderInfo.RenderedImage.Width, renderInfo.RenderedImage.Height);
				}

				// The composite replaces the cached preview, which this controller owns, and
				// callers receive a clone so drawing on it does not touch the cache.
				if (_previewImageWithoutHighlight != null)
				{
					_previewImageWithoutHighlight.Dispose();
					_previewImageWithoutHighlight = null;
				}
				_previewImageWithoutHighlight = tempPreviewBitmap;
				
				// clone the preview image so we can write on the copy
				previewImageWithHighlight = (Image)tempPreviewBitmap.Clone();
				using(Graphics g = Graphics.FromImage(previewImageWithHighlight))
				{
				}
			}
			else
			{
				// For any status other than Done the error is logged and null returned; the bitmap
				// made above is not disposed on this path.
				_logger.LogErr("PreviewRenderDone. render status=" + renderInfo.Status.ToString());
			}

			return previewImageWithHighlight;
		}

		#endregion

		public int CurrentPage
		{
			get
			{
				return _currentPage;
			}
		}

		//overridden in multihole
		protected virtual void MarkVideoSourceProductsUnSelectable()
		{
			// Only items that are valid for output and come from a video source are marked; the
			// rest keep their selectable state.
			for (int i=0; i< _currentItemBatch.Count; i++)
			{
				IProductItem item = this._currentItemBatch.GetProductItem(i, 0);
				if (item != null)
				{
					if (item.ItemIsValidForOutput)
					{
						if (item.InputSource.Source is VideoSource)
						{
							_currentItemBatch.MarkItemUnselectable(i);
						}
					}
				}
			}
		}

		protected virtual void RaisePreviewStart(int[] imageHoles)
		{
			if (PreviewStart != null)
			{
				PreviewStart(imageHoles);
			}
		}

		protected virtual void RaisePreviewReady(Image img)
		{
			// In border mode the dirty flag stays set here, because that flag is cleared only when
			// the background is raised.
			if (_useBorders == false)
			{
				_previewImageWithoutHighlightNeedsUpdate = false;
			}
			if (PreviewReady != null)
			{
				PreviewReady(img);
			}
		}

		protected virtual void RaiseEditingDoneEvent()
		{
			if (EditingDoneEvent != null)
			{
				EditingDoneEvent();
			}
		}

		protected virtual void RaiseZoomPanPropertiesReady()
		{
			if(ZoomPanPropertiesReady != null)
			{
				ZoomPanPropertiesReady();
			}
		}

		protected virtual void RaiseNavigatingToEditEvent()
		{
			if(NavigatingToEditEvent != null)
			{
				NavigatingToEditEvent();
			}
		}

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

		#region "Private methods"

		/// <summary>
		/// Contains the work to create new products/product definitions
		/// 
		/// </summary>
		protected virtual void CreateProducts()
		{
			// The creative ID chosen on the previous screen becomes the product; the base product
			// ID is kept for destination lookup and recorded on the instance.
			_productIdentifier = (string) this.State["Creative-ProductID"];
			_baseProductIdentifier = (string)this.State["CURRENTPRODUCTID"];
			
			// Calendar or resumed border flows are handled entirely by CreateMultipleProducts; the
			// rest of this method builds the single collage product.
			if (CreateMultipleProducts())
			    return;

			this._borderSizeArray = new Size[1];
			this._maxSize = new uint[1];

			string mediaType = (string)this.State["media-type"];
			string application = (string)this.State["application-name"];

			string[] meddestavail;
			string destination = "";
			string str = (string)this.State["Destination"];
			if (str == null)
			{
				str = "";
			}
			bool lssProduct = false;
			// This Destination value switches the destination lookup to its other mode; the first
			// destination returned is used, or an empty string when none is returned.
			if (str.Equals("BehindTheCounterThermal"))
			{
				lssProduct = true;
			}

			ProductSupportMgr.Mgr.GetProductDestinationsAvailable(_baseProductIdentifier, mediaType, lssProduct, out meddestavail);

			if (meddestavail != null && meddestavail.Length != 0)
			{
				destination = meddestavail[0];
			}

			// There will only be one product in this case
			_product = new ProductInstance[1];
		    IProductInstance pi = _mike.CreateProduct(_productIdentifier, destination, mediaType, application);
			pi.BaseProductID = _baseProductIdentifier;

			// set up the specFileName
			ProductSelectionItem curCreative = ProductSupportMgr.Mgr.GetBorderInfo(_productIdentifier);
			// The creative's spec file is attached when the creative is known; otherwise the
			// product keeps its default spec.
			if (curCreative != null)
			{
				string specFileName = PathAccessor.Qualify(curCreative.SpecFileName);
				pi.SetSpecFileName(specFileName, false);
			}

			_product[0] = pi;
			
			// cook the product instance
			this.State["current-product-instance"] = CurrentProduct;

			_mike.AddProduct(CurrentProduct);

			// set up the productDefinition
			_productDefinition = new ProductDefinition[1];
			CreateProductDefinition(0);
		}

		protected RectangleF GetHoleRectangleF(int holeIndex)
		{
			// Normalized page coordinates straight from the definition, unlike GetHoleRectangle,
			// which returns preview pixels.
			double xloc = CurrentProductDefinition.GetImageHoleXLocation(holeIndex);
			double yloc = CurrentProductDefinition.GetImageHoleYLocation(holeIndex);
			double width = CurrentProductDefinition.GetImageHoleCompositionWidth(holeIndex);
			double height = CurrentProductDefinition.GetImageHoleCompositionHeight(holeIndex);

			RectangleF part = new RectangleF((float) xloc,(float) yloc,(float) width, (float) height);

			return part;
		}
		//this routine checks the data for created images and updates the total product tally.  it is used
		//for retaining the quantity of an image selected for a border product if they go back into browse
		public virtual bool CreateMultipleProducts()
		{
			int curIndex = 0;
			
			_useBorders = false;
			_numProducts = 0;

			//check to see if we've entered here from some where and we already have data
			try
			{
				// Missing keys make the unboxing throw; that is swallowed, leaving index 0 and
				// count 0, which selects a fresh build below.
				curIndex = (int)this.State["current-PI-index"];
				_numProducts = (int)this.State["num-productInstance"];
			}
			catch (Exception)
			{
			}
			//we check for the calendar to see if we are doing a border product
			string calendarFirstMonth = this.State["CALENDARFIRSTMONTH"] as string;
			// Border mode depends only on CALENDARFIRSTMONTH being present, on both the resume and
			// the fresh path.
			if (calendarFirstMonth != null)
			{
				_useBorders = true;
			}

			// Resume path: the arrays saved under "fbc-*" keys by a save block replace the ones
			// just allocated, so crops, border bitmaps and sizes carry over unchanged.
			if (_numProducts > 0)
			{
				_product = this.State["productInstance-array"] as IProductInstance[];
				_productCrops = new Roi[_product.Length];
				_imageHoleRegion = new Roi[_product.Length];
				_userImageOriginalFullResH = new int[_product.Length];
				_userImageOriginalFullResW = new int[_product.Length];
				_userImageFullResW = new int[_product.Length];
				_userImageFullResH = new int[_product.Length];
				_borderSizeArray = new Size[_product.Length];
				_maxSize = new uint[_product.Length];
				
				_productDefinition = this.State["productDefinition-array"] as ProductDefinition[];
				ProductSelectionList psl = this.State["product-selection-list"] as ProductSelectionList;
				_creativeList = this.State["fbc-creativeList"] as ProductSelectionList;
				
				_productCrops = this.State["fbc-productCrops"] as Roi[];
				
				_borderImage = this.State["fbc-borderImages"] as Image[];
				_userImage = this.State["fbc-userImages"] as Image[];
				_borderSizeArray = this.State["fbc-borderSizeArray"] as Size[];
				_userImageOriginalFullResH = this.State["fbc-userImageOriginalFullResH"] as int[];
				_userImageOriginalFullResW = this.State["fbc-userImageOriginalFullResW"] as int[];
				_userImageFullResW = this.State["fbc-userImageFullResW"] as int[];
				_userImageFullResH = this.State["fbc-userImageFullResH"] as int[];
				_maxSize = this.State["fbc-maxSize"] as uint[];
				_imageHoleRegion = this.State["fbc-imageHoleRegion"] as Roi[];

				//add the cover sheet onto the file if necessary
				if (_useCoverSheet && !_coverSheetAdded)
				{
					// add in the coversheet product selection item
					ProductSelectionList temp1 = new ProductSelectionList();
					// The cover creative is item 0 of the full product-selection list and goes in
					// front of the saved creative list.
					temp1.Add(psl.Item(0));
					for (int i = 0; i < _creativeList.Count; i++)
						temp1.Add(_creativeList.Item(i));
					_creativeList = temp1;

					this.State["fbc-creativeList"] = _creativeList;

					// add in the coversheet product identifier
					IProductInstance[] temp = new IProductInstance[_product.Length];
					Array.Copy(_product, 0, temp, 1, _product.Length-1);
					_product = temp;

					_numProducts++;
					curIndex = 0;
					this.State["cover-sheet-added"] = "yes";

					// add in the coversheet border info
					Roi[] temp1b = new Roi[_productCrops.Length];
					Array.Copy(_productCrops, 0, temp1b, 1, _productCrops.Length-1);
					_productCrops = temp1b;
					_productCrops[0] = null;

					// add in user's coversheet info
					Image[] temp2 = new Image[_borderImage.Length];
					Array.Copy(_borderImage, 0, temp2, 1, _borderImage.Length-1);
					_borderImage = temp2;

					Image[] temp3 = new Image[_userImage.Length];
					Array.Copy(_userImage, 0, temp3, 1, _userImage.Length-1);
					_userImage = temp3;

					Size[] temp4 = new Size[_borderSizeArray.Length];
					Array.Copy(_borderSizeArray, 0, temp4, 1, _borderSizeArray.Length-1);
					_borderSizeArray = temp4;
					_borderSizeArray[0] = Size.Empty;

					int[] temp5 = new int[_userImageOriginalFullResH.Length];
					Array.Copy(_userImageOriginalFullResH, 0, temp5, 1, _userImageOriginalFullResH.Length-1);
					_userImageOriginalFullResH = temp5;
					_userImageOriginalFullResH[0] = -1;

					int[] temp6 = new int[_userImageOriginalFullResW.Length];
					Array.Copy(_userImageOriginalFullResW, 0, temp6, 1, _userImageOriginalFullResW.Length-1);
					_userImageOriginalFullResW = temp6;
					_userImageOriginalFullResW[0] = -1;

					int[] temp7 = new int[_userImageFullResW.Length];
					Array.Copy(_userImageFullResW, 0, temp7, 1, _userImageFullResW.Length-1);
					_userImageFullResW = temp7;
					_userImageFullResW[0] = -1;

					int[] temp8 = new int[_userImageFullResH.Length];
					Array.Copy(_userImageFullResH, 0, temp8, 1, _userImageFullResH.Length-1);
					_userImageFullResH = temp8;
					_userImageFullResH[0] = -1;

					uint[] temp9 = new uint[_maxSize.Length];
					Array.Copy(_maxSize, 0, temp9, 1, _maxSize.Length-1);
					_maxSize = temp9;
					_maxSize[0] = 0;

					// Definitions move up in place, and slot 0 then gets the cover definition from
					// creative 0.
					for (int i = _productDefinition.Length - 1; i > 0; i --)
						_productDefinition[i] = _productDefinition[i-1];

					CreateBorderProductDefinition(0, 0);
				}

				_curIndex = curIndex;
				return true;
			}

			// check to see if the calendar data was in the state...if so, get the
			//  upper and lower bounds...
			_creativeList = this.State["product-selection-list"] as ProductSelectionList;
			calendarFirstMonth = this.State["CALENDARFIRSTMONTH"] as string;
			int firstMonth = -1;
			if (calendarFirstMonth == null)
			{
				return false;
			}

			_useBorders = true;

			try
			{
				// A value that does not parse leaves firstMonth at -1.
				firstMonth = int.Parse(calendarFirstMonth);
			}
			catch(System.Exception)
			{
			}

			// lastMonth defaults to 999999 when no end is given; calendarFirstMonth is reused
			// below to hold the CALENDARLASTMONTH text.
			int lastMonth = 999999;
			if(calendarFirstMonth != null)
			{
				calendarFirstMonth = this.State["CALENDARLASTMONTH"] as string;
			}
			if(calendarFirstMonth != null)
			{
				try
				{
					lastMonth = int.Parse(calendarFirstMonth);
				}
				catch(System.Exception)
				{
				}
			}

			// Values are read as year*100+month. For first 1011 and last 1102, GetRangeInMonths
			// gives 4 and this adds one more slot, making 5.
			int rangeInMonths = this.GetRangeInMonths(firstMonth,lastMonth) + 1;

			//make sure we have enough product slots available
			if(rangeInMonths < _creativeList.Count)
				rangeInMonths = _creativeList.Count;
			
			_productDefinition = new ProductDefinition[rangeInMonths];
			_product = new ProductInstance[rangeInMonths];

			_productCrops = new Roi[_product.Length];
			// Bitmaps from an earlier build are disposed before the arrays are replaced.
			DeleteImageArray(_borderImage);
			_borderImage = new Image[_product.Length];
			DeleteImageArray(_userImage);
			_userImage = new Image[_product.Length];
			_userImageOriginalFullResH = new int[_product.Length];
			_userImageOriginalFullResW = new int[_product.Length];
			_userImageFullResW = new int[_product.Length];
			_userImageFullResH = new int[_product.Length];
			_imageHoleRegion = new Roi[_product.Length];
			_borderSizeArray = new Size[_product.Length];
			_maxSize = new uint[_product.Length];

			ProductSelectionList tempCreatives = new ProductSelectionList();

			if (_useCoverSheet && !_coverSheetAdded)
			{
				tempCreatives.Add(_creativeList.Item(0));
				CreateBorderProductDefinition(0,0);
				_numProducts++;
				this.State["cover-sheet-added"] = "yes";
			}
			// A second creative with SortOrder above 999900 selects the perpetual path; at least
			// two creatives are needed here.
			bool isPerpCalendar = (_creativeList.Item(1).SortOrder > 999900);
			if (isPerpCalendar == false)
			{
				// Creative 0 is skipped and used only as a cover. Creatives with SortOrder from
				// firstMonth up are taken, and the loop stops at the first one past lastMonth, so
				// the list is read in SortOrder order. Only definitions are made; _product slots
				// stay null until ImageSelected fills them.
				for (int i=1; i<_creativeList.Count; i++)
				{
					if (_creativeList.Item(i).SortOrder >= firstMonth)
					{
						if (_creativeList.Item(i).SortOrder > lastMonth)
						{
							break;
						}
						tempCreatives.Add(_creativeList.Item(i));
						CreateBorderProductDefinition(_numProducts  , i );
						_numProducts++;
					}
				}
			}
			else //perpetual calendar
			{
				CreatePerpetualBorderProductDefinitions(firstMonth, lastMonth, _creativeList, ref tempCreatives);
			}
			// Replacing the list with the chosen creatives lines creative i up with product slot
			// i, which ImageSelected and GetCreativePath depend on.
			_creativeList = tempCreatives;

			this.State["fbc-creativeList"] = _creativeList;

			this._curIndex = curIndex;
			return true;
		}

		protected void CreateProductDefinition(int i)
		{
			// The definition comes from the current product's ID. For a perpetual calendar, month
			// and year go into the product's render info, shifted by i months from the stored
			// first month.
			_productDefinition[i] = ProductInfo.GetDefinition(this.CurrentProduct.ProductID);
			PerpetualCalendarHelper h = new PerpetualCalendarHelper();
			IProductInfo14 prodInfo = this.CurrentProduct.RenderProduct() as IProductInfo14;
			if(h.bIsPerpetualCalendar(prodInfo))
			{
				int yearFirstMonth=0;
				int monFirstMonth=0;
				try
				{
					int first = int.Parse(this.State["CALENDARFIRSTMONTH"].ToString());
					yearFirstMonth = first / 100;
					monFirstMonth = first % 100;

					int last = int.Parse(this.State["CALENDARLASTMONTH"].ToString());
				}
				catch(System.Exception ex)
				{
					_logger.LogInfo("Error in CreateProductDefinition" + ex.ToString());
				}
				// A missing or unparsable start falls back to the machine's current year and
				// month.
				if(yearFirstMonth == 0)
				{
					DateTime current = System.DateTime.Now;
					yearFirstMonth = current.Year;
					monFirstMonth = current.Month;
				}
				if(i != 0)
				{
					monFirstMonth = h.getMonthAdjusted(monFirstMonth,i);
					yearFirstMonth = h.getYearAdjusted(monFirstMonth,yearFirstMonth, i); 
				}
				h.bSetCalendarMonthInfo(prodInfo, monFirstMonth, yearFirstMonth);
			}
		}

		/// <summary>
		/// Makes one product per month of the range, creating and adding each to _mike. The
		/// creative is the one whose SortOrder%100 equals the month. The search uses creativeList
		/// and the product data comes from _creativeList; the caller passes _creativeList, so both
		/// are the same list there.
		/// </summary>
		private void CreatePerpetualBorderProductDefinitions(int firstMonth, int lastMonth, 
			ProductSelectionList creativeList, ref ProductSelectionList tempList)
		{
			int rangeInMonths = GetRangeInMonths(firstMonth, lastMonth);
			int month = firstMonth % 100; //used as a start
			int year = firstMonth / 100;
			int creativeIndex = 0;
			PerpetualCalendarHelper h = new PerpetualCalendarHelper();
			string[] meddestavail;
			string mediaType = (string)this.State["media-type"];
			string application = (string)this.State["application-name"];

			string destination = "";
			string str = (string)this.State["Destination"];
			if (str == null)
			{
				str = "";
			}
			bool lssProduct = false;
			if (str.Equals("BehindTheCounterThermal"))
			{
				lssProduct = true;
			}
			ProductSupportMgr.Mgr.GetProductDestinationsAvailable(_baseProductIdentifier, mediaType, lssProduct,out meddestavail);
			if (meddestavail != null && meddestavail.Length != 0)
			{
				destination = meddestavail[0];
			}
			// For first 1011 and last 1102 the range is 4, so slots get months 11 and 12 of year
			// 10, then 1 and 2 of year 11, after month wraps from 12 to 1 and year goes up.
			while (rangeInMonths > 0)
			{
				// The search starts at the previous match, so repeated months take the next
				// creative in order before the search wraps to the start.
				creativeIndex = GetPerpCreativeToUse(month, creativeIndex, creativeList);

				//this should be the product id
				string productId = _creativeList.Item(creativeIndex).ProductID; 
				_productDefinition[_numProducts] = ProductInfo.GetDefinition(productId);

				// There will only be one product in this case
		        IProductInstance pi = _mike.CreateProduct(productId, destination, mediaType, application);
				pi.BaseProductID = _baseProductIdentifier;

				// set up the specFileName
				string specFileName = 
					PathAccessor.Qualify(_creativeList.Item(creativeIndex).SpecFileName);
				pi.SetSpecFileName(specFileName, false);

				_product[_numProducts] = pi;

				IProductInfo14 prodInfo = _product[_numProducts].RenderProduct() as IProductInfo14;
				h.bSetCalendarMonthInfo(prodInfo, month, year);
				tempList.Add(creativeList.Item(creativeIndex));

				_mike.AddProduct(_product[_numProducts]);

				rangeInMonths--;
				month++;
				if (month > 12)
				{
					month = 1;
					year++;
				}
				_numProducts++;
			}
		}

		private int GetRangeInMonths(int firstMonth, int lastMonth)
		{
			// For first 1011 and last 1102: 12*(11-10) + (2-11+1) = 12 - 8 = 4 months, both ends
			// counted.
			int fyear = firstMonth / 100;
			int fmonth = firstMonth % 100;
			int lyear = lastMonth / 100;
			int lmonth = lastMonth % 100;
			int rangeInMonths = (12 * (lyear - fyear)) + (lmonth - fmonth + 1);
			return rangeInMonths;
		}

		/* start with month, go to next creative starting with indexToStart to find the one that
			corresponds to the month.  If none is found after indexToStart, the search wraps
			around to the beginning of the list. */
		private int GetPerpCreativeToUse(int month, int indexToStart, ProductSelectionList creatives)
		{
			// Example: SortOrder%100 values [1,2,3], month 2, start 2 gives no match at index 2,
			// so the search wraps to indices 0 and 1 and returns 1. With no match anywhere the
			// start index is returned, or the count when the start was past the end.
			int numCreatives = creatives.Count;
			if (numCreatives >= indexToStart)
			{
				for (int i = indexToStart; i < numCreatives; i++)
				{
					if (creatives.Item(i).SortOrder%100 == month)
					{
						return i;
					}
				}
			}
			else
			{
				indexToStart = numCreatives;
			}
			if (indexToStart > 0) //just start at the begininning 
			{
				for (int i = 0; i < indexToStart; i++)
				{
					if (creatives.Item(i).SortOrder%100 == month)
					{
						return i;
					}
				}
			}
			return indexToStart;
		}


		protected void CreateBorderProductDefinition(int productDefinitionIndex, int creativeIndex)
		{
			// The definition comes from the creative's product ID. The renderable is looked up by
			// creative index as a product slot, so an empty border slot yields the creative-file
			// ImageEdits from GetProductRenderable.
			_productDefinition[productDefinitionIndex] = ProductInfo.GetDefinition(_creativeList.Item(creativeIndex).ProductID);
			PerpetualCalendarHelper h = new PerpetualCalendarHelper();
		
			IProductInfo14 prodInfo = GetProductRenderable(creativeIndex) as IProductInfo14;
			if(h.bIsPerpetualCalendar(prodInfo))
			{
				int yearFirstMonth=0;
				int monFirstMonth=0;
				try
				{
					int first = int.Parse(this.State["CALENDARFIRSTMONTH"].ToString());
					yearFirstMonth = first / 100;
					monFirstMonth = first % 100;

					int last = int.Parse(this.State["CALENDARLASTMONTH"].ToString());
				}
				catch(System.Exception ex)
				{
					_logger.LogInfo("Error in CreateProductDefinition" + ex.ToString());
				}
				if(yearFirstMonth == 0)
				{
					DateTime current = System.DateTime.Now;
					yearFirstMonth = current.Year;
					monFirstMonth = current.Month;
				}
				// Slot 0 keeps the first month; later slots are shifted by their slot number.
				if(productDefinitionIndex != 0)
				{
					monFirstMonth = h.getMonthAdjusted(monFirstMonth,productDefinitionIndex); 
					yearFirstMonth = h.getYearAdjusted(monFirstMonth,yearFirstMonth, productDefinitionIndex); 
				}
				h.bSetCalendarMonthInfo(prodInfo, monFirstMonth, yearFirstMonth);
			}
		}

		protected void CheckContraints(Roi roi, int productIndex)
		{
			if (_useBorders)
			{
				CheckBorderContraints(productIndex);
				return;
			}

			// Every flag starts true and is cleared edge by edge. The pan names follow the image,
			// not the window: at the left edge (XLoc <= 0) CanMoveRight goes off, matching
			// MoveRightBorders, which lowers XLoc.
			_canMoveDown = true;
			_canMoveUp = true;
			_canMoveLeft = true;
			_canMoveRight = true;
			_canZoomOut = true;
			_canZoomIn = true;

			// The larger side is what is compared, so zoom-in stops once both sides are at or
			// below 0.5; for example 0.4 by 0.5 gives 0.5, and zoom-in goes off.
			double minDim = Math.Max(roi.Width, roi.Height);
			if (minDim <= _minCropSize)
			{
				_canZoomIn = false;
			}
			if (roi.XLoc <= 0)
			{
				_canMoveRight = false;
			}
			if (roi.XLoc + roi.Width >= 1)
			{
				_canMoveLeft = false;
			}
			if (roi.YLoc <= 0)
			{
				_canMoveDown = false;
			}
			if (roi.YLoc + roi.Height >= 1)
			{
				_canMoveUp = false;
			}
			// Zoom-out goes off once either side already spans the whole image.
			if (roi.Width == 1 || roi.Height == 1)
			{
				_canZoomOut = false;
			}
		}

		protected void CheckBorderContraints(int productIndex)
		{
			// A slot with no crop yet, meaning no user image, disables every zoom and pan button.
			if (_productCrops[productIndex] == null)
			{
				_canMoveDown = false;
				_canMoveUp = false;
				_canMoveLeft = false;
				_canMoveRight = false;
				_canZoomOut = false;
				_canZoomIn = false;
				return;
			}

			// only for user's image
			Roi roi = _productCrops[productIndex];

			_canMoveDown = true;
			_canMoveUp = true;
			_canMoveLeft = true;
			_canMoveRight = true;
			_canZoomOut = true;
			_canZoomIn = true;

			// Zoom-in is measured in border pixels: the crop's smaller side against the border's
			// larger side. Border 300x200 and crop 0.4 by 0.5 give min(100, 120) / 300 = 0.33,
			// which is at most 0.5, so zoom-in goes off.
			double compWidth = _borderSizeArray[productIndex].Width;
			double compHeight = _borderSizeArray[productIndex].Height;
			double maxCompSize = Math.Max(compWidth, compHeight);

			double compAreaHeight = _borderSizeArray[productIndex].Height * roi.Height;
			double compAreaWidth = _borderSizeArray[productIndex].Width * roi.Width;
			double minDim = Math.Min(compAreaHeight, compAreaWidth);
			double minPercent = minDim / maxCompSize;
			if (minPercent <= _minCropSize)
			{
				_canZoomIn = false;
			}
			if (roi.XLoc <= 0)
			{
				_canMoveRight = false;
			}
			if (roi.XLoc + roi.Width >= 1)
			{
				_canMoveLeft = false;
			}
			if (roi.YLoc == 0)
			{
				_canMoveDown = false;
			}
			if (roi.YLoc + roi.Height >= 1)
			{
				_canMoveUp = false;
			}
			// Zoom-out goes off only when the crop touches the left or top edge and also spans a
			// full side.
			if (roi.XLoc == 0 || roi.YLoc == 0)
			{
				if (roi.Width == 1 || roi.Height == 1)
				{
					_canZoomOut = false;
				}
			}
		}

		public void ClipRoi(Roi roi)
		{
			// A side wider than 1 is brought to 1 while the aspect is kept and the crop stays
			// centred, then the window is pushed back inside [0,1]. For example width 1.2 and
			// height 0.6 at Y 0 give Y 0.05, height 0.5, X 0, width 1.
			Roi origRoi = new Roi(roi);
			if (roi.Width > 1)
			{
				roi.YLoc += (roi.Height - roi.Height/roi.Width)/2.0f;
				roi.Height = roi.Height/roi.Width;
				roi.XLoc = 0;
				roi.Width = 1;
			}

			if (roi.Height > 1)
			{
				roi.XLoc += (roi.Width - roi.Width/roi.Height)/2.0f;
				roi.Width = roi.Width/roi.Height;
				roi.YLoc = 0;
				roi.Height = 1;
			}

			if (roi.XLoc < 0)
			{
				roi.XLoc = 0;
			}
			else if (roi.XLoc + roi.Width > 1.0)
			{
				roi.XLoc = 1.0 - roi.Width;
			}

			if (roi.YLoc < 0)
			{
				roi.YLoc = 0;
			}
			else if (roi.YLoc + roi.Height > 1.0 )
			{
				roi.YLoc = 1.0 - roi.Height;
			}
			this._logger.LogDebug("FormBorderCompositionController::ClipRoi\n" +
				"old Roi x:\t{0}\n" +
				"old Roi y:\t{1}\n" +
				"old Roi w:\t{2}\n" +
				"old Roi h:\t{3}\n\n" +
				"new Roi x:\t{4}\n" +
				"new Roi y:\t{5}\n" +
				"new Roi w:\t{6}\n" +
				"new Roi h:\t{7}\n",
				origRoi.XLoc, origRoi.YLoc, origRoi.Width, origRoi.Height,
				roi.XLoc, roi.YLoc, roi.Width, roi.Height);
		}

		protected IProductInstance CurrentProduct
		{
			get
			{
				// Null before any product array exists; otherwise the slot's entry, which can
				// itself be null in border mode.
				if (_product == null)
				{
					return null;
				}
				return _product[this.CurrentProductIndex];
			}
		}

		protected ProductDefinition CurrentProductDefinition
		{
			get
			{
				return _productDefinition[this.CurrentProductIndex];
			}
		}

		public string GetCreativePath(int index)
		{
			// Null when there is no creative list or the index is past its end.
			if (_creativeList == null || _creativeList.Count <= index)
			{
				return null;
			}
			
			string file = null;
			try
			{
				// The spec name is qualified and its extension, after the last dot, replaced with
				// the fixed suffix. If a step throws, the last value assigned to file is returned.
				file = _creativeList.Item(index).SpecFileName;
				file = PathAccessor.Qualify( file ); 
				file = file.Substring(0, file.LastIndexOf(".")) + ".101";
			}
			catch (Exception)
			{
			}

			return file;
		}

		protected int GetNextEmptyProduct()
		{
			// Circular search from the current slot that wraps at _numProducts; a slot that is
			// null or has no items counts as empty. With 4 slots, current 2 and only slot 0 empty,
			// it checks 2 and 3, wraps and returns 0; with none empty it returns -1.
			int nextEmpty=-1;
			int _startIndex = this.CurrentProductIndex;
			do 
			{
				if(_product[_startIndex] == null ||
					_product[_startIndex].NumberOfItemsInProduct == 0)
				{
					nextEmpty = _startIndex;
					break;
				}

				_startIndex++;
				if(_startIndex == _numProducts)
				{
					_startIndex = 0;
				}
			} while(_startIndex != this.CurrentProductIndex);

			return nextEmpty;
		}

		public int GetNextEmptyImageHole()
		{
			// Same circular search over the current product's holes, starting at the active hole;
			// -1 when all are filled.
			int numImageHoles=CurrentProductDefinition.ImageHoleCount;
			int nextEmpty=-1;
			int _startIndex=_activeImageHole;
			do 
			{
				if(CurrentProduct[_startIndex] == null)
				{
					nextEmpty=_startIndex;
					break;
				}

				_startIndex++;
				if(_startIndex == numImageHoles)
				{
					_startIndex=0;
				}
			} while(_startIndex != _activeImageHole);

			return nextEmpty;
		}

		BorderInfo GetBorderInfo(bool refresh, int productIndex, int imageHole)
		{
			BorderInfo tmp = new BorderInfo();

			// Cache hit when refresh is false and the hole matches, whatever the product index;
			// the caller gets its own bitmap clone.
			if (!refresh && _borderInfo.imageHole == imageHole)
			{
				tmp.borderH = _borderInfo.borderH;
				tmp.borderW = _borderInfo.borderW;
				tmp.userImageH = _borderInfo.userImageH;
				tmp.userImageW = _borderInfo.userImageW;
				tmp.userImageX = _borderInfo.userImageX;
				tmp.userImageY = _borderInfo.userImageY;
				tmp.img = (Bitmap) _borderInfo.img.Clone();
				return tmp;
			}

			EpxCtsBorderInfo.IEpxCtsBorderInfo2 cts_border_info =
				new EpxCtsBorderInfo.CEpxCtsBorderInfoClass();
			IRenderable ir = GetActiveRenderable(productIndex);
			ITransform iBorder = null;

			try
			{
				// The border transform for the hole returns pixel sizes for the current preview
				// size, then its pixels are copied into a premultiplied ARGB bitmap; the transform
				// is released in finally whether or not this worked.
				iBorder = (ir as ProductInfo).GetChainForBorderEdit(
					ColorSpaceNames.Srgb8, ImageSize.Default, null, imageHole);
				object cts_xform = iBorder.Xform;

				object iccBuf=null;
				EpxCtsBorderInfo.ImxOrientation ImxOrient=default(EpxCtsBorderInfo.ImxOrientation);
				cts_border_info.GetBorderInfo2(cts_xform, imageHole,_previewSize.Width, _previewSize.Height,
					ref iccBuf, ref tmp.borderW, ref tmp.borderH, ref tmp.userImageX, ref tmp.userImageY, ref tmp.userImageW, ref tmp.userImageH, ref ImxOrient);

				tmp.img = new Bitmap(tmp.borderW, tmp.borderH, PixelFormat.Format32bppPArgb);
				BitmapData bdata = tmp.img.LockBits(new Rectangle(0, 0, tmp.borderW, tmp.borderH),
					ImageLockMode.ReadWrite, PixelFormat.Format32bppPArgb);
				cts_border_info.CopyBits(bdata.Scan0.ToInt32(), bdata.Stride);
				tmp.img.UnlockBits(bdata);
			}
			catch (Exception ex)
			{
				_logger.LogErr("Error in GetBorderImage" + ex.ToString());
				tmp.img = null;
			}
			finally
			{
				if (iBorder != null)
				{
					iBorder.Release();
					iBorder = null;
				}
			}
			// The cache bitmap is disposed and replaced by a clone, so the caller and the cache
			// never share a bitmap.
			if (_borderInfo.img != null)
			{
				_borderInfo.img.Dispose();
				_borderInfo.img = null;
			}

			_borderInfo.borderH = tmp.borderH;
			_borderInfo.borderW = tmp.borderW;
			_borderInfo.userImageH = tmp.userImageH;
			_borderInfo.userImageW = tmp.userImageW;
			_borderInfo.userImageX = tmp.userImageX;
			_borderInfo.userImageY = tmp.userImageY;
			_borderInfo.img = (Bitmap) tmp.img.Clone();
			_borderInfo.imageHole = imageHole;

			return tmp;
		}

		/// <summary>
		/// Restores the session checkpoint of the application manager.
		/// </summary>
		protected void RestoreSessionCheckpoint()
		{
			// Restores the session state saved under "appmgr", undoing session changes made after
			// that checkpoint.
			SessionManager.Instance.RestoreSession(State.TaskId, "appmgr");
		}

		/// <summary>
		/// Contains the work to change and existing collage product and change it to a new one.
		/// </summary>
		protected virtual bool ChangeCollageProduct()
		{
			bool changed = false;

			// Border sets are never switched here.
			if (_useBorders)
			{
				return changed;
			}

			string newProdId = (string) this.State["Creative-ProductID"];

			// if this is a new collage, then mike product needs to be blown away and created again
			if (newProdId != _productIdentifier)
			{
				// The old product and definition are kept because CreateProducts replaces
				// _product[0] and _productDefinition[0].
				IProductInstance curProduct = CurrentProduct;
				ProductDefinition curProdDef = CurrentProductDefinition;
				CreateProducts();

				for (int i = 0; i < curProdDef.ImageHoleCount; i++)
				{
					// Each image moves to the same hole index in the new product and gets a fresh
					// default crop. The old slot is set to null so deleting the old product below
					// leaves the moved items alone. Holes are counted from the old definition.
					CurrentProduct[i] = curProduct[i];
					IProductInfo product = CurrentProduct.RenderProduct() as IProductInfo;
					product.ApplyDefaultCrop(i);
					curProduct[i] = null;
				}
				CurrentProduct.Quantity = curProduct.Quantity;

				// get rid of old product, but not images
				_mike.RemoveProduct(curProduct);
				_mike.DeleteProduct(curProduct);

				// re-initialize product information
				_activeImageHole = 0;

				_currentPage = 0;

				changed = true;
			}
			return changed;

		}

		// handles when the frames are removed and put back on
		protected void RefreshBorderSizeAttributes(int productIndex)
		{
			// Nothing to size before CreateProducts or CreateMultipleProducts has allocated the
			// array.
			if (_borderSizeArray == null || _borderSizeArray.Length == 0)
			{
				return;
			}

			double validDimension = 0;
			ProductDefinition d = _productDefinition[productIndex];
			// The page is fitted into the preview with its aspect kept. Preview 400x300 and a
			// landscape 6x4 page: ratio 1.5 is not below 1.33, so the width fills at 400 and the
			// height is (int)(400*4/6) = 266. The dimension that fills also becomes _maxSize for
			// the slot.
			if(ProductOrientation == OrientationEnum.Landscape)
			{
				validDimension=_previewSize.Width;
				double ratio=(double)d.PageWidth/d.PageHeight;
				double previewRatio=(double)_previewSize.Width/(double)_previewSize.Height;
				if(ratio < previewRatio)
				{
					validDimension=_previewSize.Height*d.PageWidth/d.PageHeight;
					int xdotsize=(int) validDimension;
					int ydotsize=(int) (xdotsize*d.PageHeight/d.PageWidth);
					_borderSizeArray[productIndex] = new Size(xdotsize,ydotsize);
				}
				else
				{
					int xdotsize=_previewSize.Width;
					int ydotsize=(int) (_previewSize.Width*d.PageHeight/d.PageWidth);
					_borderSizeArray[productIndex] = new Size(xdotsize, ydotsize);
				}
			}
			else //portrait
			{
				validDimension=_previewSize.Height;
				double ratio=(double)d.PageWidth/d.PageHeight;
				double previewRatio=(double)_previewSize.Width/(double)_previewSize.Height;
				if(ratio > previewRatio)
				{
					validDimension=_previewSize.Width*d.PageHeight/d.PageWidth;
					int xdotsize=(int) (_previewSize.Height*d.PageWidth/d.PageHeight);
					int ydotsize=(int) validDimension;
					_borderSizeArray[productIndex] = new Size(xdotsize,ydotsize);
				}
				else
				{
					int xdotsize=(int) (_previewSize.Height*d.PageWidth/d.PageHeight);
					int ydotsize=(int) validDimension;
					_borderSizeArray[productIndex] = new Size(xdotsize,ydotsize);
				}
			}
			_maxSize[productIndex] = (uint)validDimension;
		}

		public Image NeedBorderPreviewImage(FormBorderCompositionController.AsyncJobRequest renderJobRequest)
		{
			int productIndex = renderJobRequest.ProductIndex;
			// Builds the border preview from the bottom up: background, the cropped user image in
			// the hole, the border on top, then any text. Returns null if any step throws.
			Roi roi = _productCrops[productIndex];

			Bitmap tempPreviewBitmap = null;

			try
			{
				tempPreviewBitmap = new Bitmap(_previewSize.Width, _previewSize.Height);
				//Tag and draw these images 

				using(Graphics g = Graphics.FromImage(tempPreviewBitmap))
				{
					Color bgColor = MediaSupport.Instance.GetColor("Background.Fill.Color", _defaultFillColor);
					using(Brush bg = new System.Drawing.SolidBrush(bgColor))
					{
						g.FillRectangle(bg,0,0,tempPreviewBitmap.Width,tempPreviewBitmap.Height);
					}
					LoadBorderImage(productIndex);
					Image borderImage = _borderImage[productIndex];

					// The border is centred in the preview, and the hole region is placed relative
					// to that same offset.
					int border_back_x = (_previewSize.Width - borderImage.Width)/2;
					int border_back_y = (_previewSize.Height - borderImage.Height)/2;

					GetUserImage(productIndex);
					if (_userImage[productIndex] != null && roi != null)
					{
						// The crop's normalized window selects source pixels of the rendered user
						// image, which are scaled into the hole's pixel rectangle. For example a
						// 1000-wide image and crop X 0.2, width 0.5 take source pixels 200..700.
						int sourceRectLeft = (int) (_userImage[productIndex].Width * roi.XLoc);
						int sourceRectTop = (int) (_userImage[productIndex].Height * roi.YLoc);
						int sourceRectWidth = (int) (_userImage[productIndex].Width * roi.Width);
						int sourceRectHeight = (int) (_userImage[productIndex].Height * roi.Height);

						int finalLeft = (int)(borderImage.Width * _imageHoleRegion[productIndex].XLoc)
							+ border_back_x;
						int finalTop = (int)(borderImage.Height*_imageHoleRegion[productIndex].YLoc)
							+ border_back_y;
						int finalWidth = (int)(borderImage.Width * _imageHoleRegion[productIndex].Width);
						int finalHeight = (int)(borderImage.Height*_imageHoleRegion[productIndex].Height);

						Rectangle r = new Rectangle(finalLeft, finalTop, finalWidth, finalHeight);

						// SourceCopy writes the photo without blending over the background; the
						// border is then blended on top with SourceOver so its transparent hole
						// shows the photo.
						g.CompositingMode = CompositingMode.SourceCopy;

						g.DrawImage(_userImage[productIndex], r,
						            sourceRectLeft, sourceRectTop, sourceRectWidth, sourceRectHeight,
						            GraphicsUnit.Pixel);
					}
					g.CompositingMode = CompositingMode.SourceOver;

					//adjust for asymmetric frame sizes here...
					g.DrawImageUnscaled(borderImage, border_back_x, border_back_y, 
						borderImage.Width, borderImage.Height);

					// check if we need to draw text
					IEditImage editImageWithText = null;
					// Text is drawn from the active hole's edit chain at the border's longer side.
					// The user image render leaves text out (see RenderImage), so it appears once.
					if (_product[productIndex] != null && _product[productIndex][this._activeImageHole] != null)
					{
						editImageWithText = _product[productIndex][this._activeImageHole].ItemDataSupplier as IEditImage;
					}
					if (editImageWithText != null && editImageWithText.EditIsInChain(EditNames.TextName))
					{
						int bitmapWidth = borderImage.Width;
						int bitmapHeight = borderImage.Height;
						TextHelper textHelper = editImageWithText.GetEdit(EditNames.TextName) as TextHelper;
						Bitmap textBitmap = textHelper.GenerateImageOfText(bitmapWidth > bitmapHeight ? bitmapWidth : bitmapHeight);
						g.CompositingMode = CompositingMode.SourceOver;

						//drawing the text at the size of the bitmap image
						g.DrawImageUnscaled(textBitmap, border_back_x, border_back_y, 
							borderImage.Width, borderImage.Height);
					}
					
				 }
			}
			catch (Exception ex)
			{
				_logger.LogErr("Error in NeedBorderPreviewImage" + ex.ToString());
				tempPreviewBitmap = null;
			}

			return tempPreviewBitmap;
		}

		public void AddPictureTextEdit()
		{
			string navigation = "addText";
			// The edit target is looked up through _mike from the hole's identifier; an existing
			// text edit switches the navigation to "modifyText".
			ProductItemIdentifier itemIdentifier = _product[this.CurrentProductIndex][this._activeImageHole].Identifier;
			IProductItem origItem = _mike.ConvertProductItemID(itemIdentifier);
			this.State["image-to-edit"] = origItem.ItemDataSupplier;
			this.State["item-to-edit"] = origItem;
			IEditImage editImage = origItem.ItemDataSupplier as IEditImage;
			if (editImage.EditIsInChain(EditNames.TextName) == true)
			{
				navigation = "modifyText";
			}
			//Note : fundamentally you need to remove the crop edit because you cannot add a text
			//right after it.  It will think it has landed in text edit previous preview position
			//but actually it would land AFTER the crop edit so it behaves oddly.
			if(editImage.EditIsInChain(EditNames.CropName) || editImage.EditIsInChain(EditNames.ProductInputCropName))
			{
				IEditFormHelper formHelper=null;
				Roi roi = null;
				if(editImage.EditIsInChain(EditNames.CropName))
				{
					formHelper = editImage.BeginEdit(EditNames.CropName, false);
					roi = formHelper.ReadNamedRoiParameter( ParameterNames.CropRegion );
					editImage.RemoveEdit(EditNames.CropName);
				}
				else
				{
					formHelper = editImage.BeginEdit(EditNames.ProductInputCropName, false);
					roi = formHelper.ReadNamedRoiParameter( ParameterNames.CropRegion );
					editImage.RemoveEdit(EditNames.ProductInputCropName);
				}


				editImage.EndEdit(true);

				formHelper = editImage.BeginEdit( EditNames.TextName, true );
				formHelper.WriteNamedRoiParameter(KImg.Common.ParameterNames.Viewport, roi); //full crop for text edit
				// The removed crop region is kept in State so EnteringForm can put it back as the
				// product-input crop when the text edit returns.
				this.State["text-edit-viewport-roi"] = roi;

				editImage.EndEdit(true);
			}

			this.Navigate(navigation);
		}

		public System.Drawing.Image GetPageTextImage(int maxDimension)
		{
			System.Drawing.Image pageTextImage = null;
			// Null when the current product has no text edit helper.
			IImageEditHelper helper = _product[CurrentProductIndex].TextEditHelper;
			if (helper != null)
			{
				KImg.EditHelpers.TextHelper textHelper = helper as KImg.EditHelpers.TextHelper;
				pageTextImage = textHelper.GenerateImageOfText(maxDimension);
			}
			return pageTextImage;
		}


		/// <summary>
		/// Takes an image object and writes it out to a file in jpeg format for the IF dll use.
		/// </summary>
		/// <param name="renderedPage"></param>
		/// <returns>true for successful file creation else false</returns>
		protected virtual bool CreateRenderedPageFile(System.Drawing.Image renderedPage, string filename)
		{
			bool success = true;
			try
			{
				System.Drawing.Imaging.ImageCodecInfo ici = null;
				// Uses the first encoder whose MIME type is "image/jpeg" at quality 95; any
				// failure is logged and reported as false.
				System.Drawing.Imaging.ImageCodecInfo[] codecs = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
				int j = codecs.GetLength(0);
				int i;
				string x;
				for (i = 0;i < j; i++)
				{
					x = codecs[i].MimeType.ToLower().Trim();
					if (x == "image/jpeg")
					{
						ici = codecs[i];
						break;
					}
				}
				System.Drawing.Imaging.EncoderParameters jgpep = null;
				jgpep = new System.Drawing.Imaging.EncoderParameters(1);
				long imageQuality = 95;
				System.Drawing.Imaging.EncoderParameter jpegencp = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, imageQuality);
				jgpep.Param[0] = jpegencp;
				renderedPage.Save(filename,ici,jgpep);
				jpegencp.Dispose();
				jgpep.Dispose();
			}
			catch(Exception ex)
			{ 
				_logger.LogErr("CreateRenderedPageFile() failure: " + ex.ToString());
				success = false;
			}
			return success;
		}

		protected void DeleteUserImage(int productIndex)
		{
			// Outside border mode there is no user-image array to clear.
			if (!_useBorders)
			{
				return;
			}
			if (_userImage[productIndex] != null)
			{
				_userImage[productIndex].Dispose();
			}
			_userImage[productIndex] = null;
		}

		

		/// <summary>
		/// Uses state variables and to initialize UI and editing member variables
		/// corresponding to the current product instance.
		/// </summary>
		/// <param name="productIndex"></param>
		protected virtual void LoadEditParameters(int productIndex)
		{
			// Runs only in border mode, for a current product, for a slot whose hole region is not
			// set yet, and once the hole has an item; each condition returns early.
			if (!_useBorders)
			{
				return;
			}

			if (this.CurrentProduct == null)
			{
				return;
			}

			if (_imageHoleRegion[productIndex] != null)
			{
				// already previously been initialized from a border edit.
				return;
			}

			// not uptodate..
			DeleteImage(_borderImage[productIndex]);
			_borderImage[productIndex] = null;

			if (_product[productIndex][_activeImageHole] == null)
			{
				return;
			}

			// get the image region and corner points of the image hole cutout
			IEditImage editImageHole = _product[productIndex][_activeImageHole].ItemDataSupplier as IEditImage;
			ProductEdits editHoleHelper = editImageHole as ProductEdits;
			try
			{
				// The slot's crop starts from the edits' ROI, or from new Roi(), used in this
				// class as the whole image, when the edits have none.
				if (_productCrops[productIndex] == null)
				{
					// always allow the user to have access to the entire user image -- prevents 
					// modal pan and crop edits
					_productCrops[productIndex] = editHoleHelper.RegionOfInterest;
					if(_productCrops[productIndex] == null)
					{
						_productCrops[productIndex] = new Roi();
					}
				}
			}
			catch(Exception e)
			{
				throw new Exception("Exception caught when getting current crop ROI:\n" + e.ToString());
			}

			try
			{
				IImageDataSupplier s = editHoleHelper as IImageDataSupplier;
				IImageResolutionSupplier resolutionSupplier = null;
				// Walks from the edits down the Supplier chain to the nearest stage that reports a
				// resolution; if there is none, the method throws.
				while (resolutionSupplier == null && s != null)
				{
					resolutionSupplier = s as IImageResolutionSupplier;
					if (resolutionSupplier != null)
					{
						// the s variable is now the closest
						// resolutionSupplier in the pipeline
						break;
					}
					s = s.Supplier;
				}
				if (resolutionSupplier == null)
				{
					throw new Exception("Cannot get user image size");
				}
				_userImageOriginalFullResW[productIndex] = resolutionSupplier.MaxHorizontalResolution;
				_userImageOriginalFullResH[productIndex] = resolutionSupplier.MaxVerticalResolution;

				// reorient helper may put Image in portrait orientation if orig Image was exif-rotated
				if (editHoleHelper.Orientation == (KImg.Common.Orientation) 0 ||
					editHoleHelper.Orientation == (KImg.Common.Orientation)3) 
				{
					_userImageFullResW[productIndex] = resolutionSupplier.MaxHorizontalResolution;
					_userImageFullResH[productIndex] = resolutionSupplier.MaxVerticalResolution;
				}
				else
				{		
					_userImageFullResW[productIndex] = resolutionSupplier.MaxVerticalResolution;
					_userImageFullResH[productIndex] = resolutionSupplier.MaxHorizontalResolution;
				}
			}
			catch(Exception e)
			{
				throw new Exception("Exception caught when getting user image size:\n" + e.ToString());
			}

			// temporarily set crop to full image to get around fact that if zoomed in, and now backed out
			// to roll image holder, and then back into one of the edit form, crop edit will be invalid.
			try
			{
				// The ROI is set to the whole image in the edits themselves, while the real crop
				// stays in _productCrops until CommitBorderProductCrops writes it back.
				editHoleHelper.RegionOfInterest =  new Roi();
			}
			catch(Exception e)
			{
				throw new Exception("Exception caught when temporarily setting crop region to whole image:\n" + e.ToString());
			}


		}

		protected virtual void RenderImage(int productIndex)
		{
			IEditImage editImageHole = _product[productIndex][_activeImageHole].ItemDataSupplier as IEditImage;
			ProductEdits editHoleHelper = editImageHole as ProductEdits;

			// The render runs on a clone of the edits, so beginning a border edit on it leaves the
			// item's own edits untouched.
			ProductEdits peg = editHoleHelper.Clone(true);

			// reorient helper may put Image in portrait orientation if orig Image was exif-rotated
			if (peg.Orientation == (KImg.Common.Orientation) 0 ||
				peg.Orientation == (KImg.Common.Orientation) 3)
			{
				// The working size is rebuilt from the stored original size each time, because a
				// rotation since LoadEditParameters may have changed the orientation.
				_userImageFullResW[productIndex] = _userImageOriginalFullResW[productIndex];
				_userImageFullResH[productIndex] = _userImageOriginalFullResH[productIndex];
			}
			else
			{		
				_userImageFullResW[productIndex] = _userImageOriginalFullResH[productIndex];
				_userImageFullResH[productIndex] = _userImageOriginalFullResW[productIndex];
			}

			IImageEditHelper text = null;

			// Text is taken out before rendering so the user image carries no text, and
			// NeedBorderPreviewImage draws the text over the finished composite. It is put back on
			// the clone afterwards.
			if (peg.EditIsInChain(EditNames.TextName))
			{
				IEditImage3 e2 = (IEditImage3)peg;
				text = e2.DetachHelper(EditNames.TextName);
			}
			RenderImage(peg, productIndex);

			if (text != null)
			{
				IEditImage3 e2 = (IEditImage3)peg;
				e2.AttachHelper(text);
			}
		}

		protected virtual void RenderImage(KImg.ImageObjects.ProductEdits peg, int productIndex)
		{
			System.Drawing.Image renderedPage = null;

			try
			{
				Roi cropRect = _productCrops[productIndex];

				// The crop is clipped and fitted to the hole's aspect first; cropRect refers to
				// the same Roi, so the sizes below use the fitted crop.
				ClipRoi(productIndex);

				uint rh = 0;
				// The render size is the pixels the hole needs divided by the crop fraction, taken
				// on the image's longer axis and capped at the source resolution. For example
				// border 300 wide, hole width 0.5 and crop width 0.25 give 150 / 0.25 = 600,
				// capped at 4000 if the source is 4000 wide.
				if (_userImageFullResW[productIndex] > _userImageFullResH[productIndex])
				{
					rh = (uint) ((this._borderImage[productIndex].Width 
						* this._imageHoleRegion[productIndex].Width) / cropRect.Width);
					if (rh > (uint) this._userImageFullResW[productIndex])
					{
						rh = (uint) this._userImageFullResW[productIndex];
					}
				}
				else
				{
					rh = (uint) ((this._borderImage[productIndex].Height 
						* this._imageHoleRegion[productIndex].Height) / cropRect.Height);	
					if (rh > (uint) this._userImageFullResH[productIndex])
					{
						rh = (uint) this._userImageFullResH[productIndex];
					}
				}

				StartBorderEdit(peg);

				KImg.ImageObjects.RenderRequest req = new KImg.ImageObjects.RenderRequest(
					"FormEditBorderZoomCropController", peg, null,rh, KImg.Common.ImageSize.Default);

				RenderThread.Queue.AddAndWait(req, out renderedPage);

				EndBorderEdit(peg, false);

				if (renderedPage == null)
				{
					throw new Exception("User image render returned null Image object");
				}
			}
			catch(Exception e)
			{
				_logger.LogErr("Exception caught when rendering user image:\n" + e.ToString());
			}
			finally
			{
				// Runs whether or not the render worked: the old user image is disposed and
				// replaced, so a failed render leaves null, and the slot renders again on its next
				// GetUserImage.
				if (_userImage[productIndex] != null)
				{
					_userImage[productIndex].Dispose();
				}
				_userImage[productIndex] = renderedPage;
			}
		}

		public void ClipRoi(int productIndex)
		{
			Roi roi = _productCrops[productIndex];

			// First the same clipping as ClipRoi(Roi), then the window is shrunk around its centre
			// to match the hole's pixel aspect.
			if (roi.Width > 1)
			{
				roi.YLoc += (roi.Height - roi.Height/roi.Width)/2.0f;
				roi.Height = roi.Height/roi.Width;
				roi.XLoc = 0;
				roi.Width = 1;
			}

			if (roi.Height > 1)
			{
				roi.XLoc += (roi.Width - roi.Width/roi.Height)/2.0f;
				roi.Width = roi.Width/roi.Height;
				roi.YLoc = 0;
				roi.Height = 1;
			}

			if (roi.XLoc < 0)
			{
				roi.XLoc = 0;
			}
			else if (roi.XLoc + roi.Width > 1.0)
			{
				roi.XLoc = 1.0 - roi.Width;
			}

			if (roi.YLoc < 0)
			{
				roi.YLoc = 0;
			}
			else if (roi.YLoc + roi.Height > 1.0 )
			{
				roi.YLoc = 1.0 - roi.Height;
			}
			// Example: a 150x100 hole gives aspect 1.5. With a 400x300 user image and a full crop,
			// cropH = 1 * 400 / 1.5 / 300 = 0.889, so Y moves by 0.056 and height becomes 0.889, a
			// 400x267 window at 1.5.
			double aspect = _borderImage[productIndex].Width * _imageHoleRegion[productIndex].Width
				/(_borderImage[productIndex].Height * _imageHoleRegion[productIndex].Height);

			double cropW = roi.Width;
			double cropH = cropW * _userImageFullResW[productIndex]/aspect/_userImageFullResH[productIndex];
			if (cropH > roi.Height)
			{
				cropH = roi.Height;
				cropW = cropH * _userImageFullResH[productIndex]* aspect / _userImageFullResW[productIndex];
				roi.XLoc += (roi.Width - cropW)/2;
				roi.Width = cropW;
			}
			else if (cropH != roi.Height)
			{
				roi.YLoc += (roi.Height - cropH)/2;
				roi.Height = cropH;
			}
		}

		protected virtual void LoadBorderImage(int productIndex)
		{
			// An empty slot shows the creative or product alone, rendered at the slot's _maxSize,
			// and its border size is taken from that render.
			if (this._product[productIndex] == null ||
				this._product[productIndex][this._activeImageHole] == null)
			{			
				IRenderable ir = GetProductRenderable(productIndex);
				RenderRequest req =
					new RenderRequest("FormBorderCompositionController::BorderImage",
						ir, null, _maxSize[productIndex], KImg.Common.ImageSize.Default);

				Image result = null;
				RenderThread.Queue.AddAndWait(req, out result);

				DeleteImage(_borderImage[productIndex]);
				_borderImage[productIndex] = result;
				_borderSizeArray[productIndex] = result.Size;
			}
			else if (this._product[productIndex] != null && _borderImage[productIndex] == null)
			{
				IEditImage editImageHole = _product[productIndex][_activeImageHole].ItemDataSupplier as IEditImage;
				ProductEdits editHoleHelper = editImageHole as ProductEdits;
				ICreativeCompositionEdit creativeEdit = null;
				int attempts = 0;
				// The creative ID is written by ImageSelected and may not be readable at once, so
				// this polls 10 times at 100 ms, about a second, logging each miss.
				do
				{
					creativeEdit = (ICreativeCompositionEdit) editHoleHelper.GetEdit(EditNames.CreativeComposeName);
					if (creativeEdit.ProductIdentifier == null)
					{
						_logger.LogWarn("Creative product identifier not yet available.");
						Thread.Sleep(100);
					}
					attempts++;
				} while (creativeEdit.ProductIdentifier == null && attempts < 10);

				DeleteImage(_borderImage[productIndex]);
				// The border comes at preview size together with the hole region; the crop is then
				// fitted to that hole and the zoom and pan buttons are updated and announced.
				_borderImage[productIndex] = creativeEdit.GetPreviewBorder(_previewSize.Width, _previewSize.Height);
				_imageHoleRegion[productIndex] = creativeEdit.ImageHoleRegion;
				ClipRoi(productIndex);
				UpdateZoomPanProperties();
				RaiseZoomPanPropertiesReady();
			}
		}

		//as an aside:
		//this is a function that is always called with the currentIndex, so trickier logic
		//is the result of earlier bugs in the code.
		protected int CurrentProductIndex
		{
			get
			{
				return _curIndex;
			}
			// ProductChanged runs only when the value actually changes; EnteringForm calls it
			// directly to force a load.
			set
			{
				int oldProductIndex = _curIndex;
				_curIndex = value;
				if (_curIndex != oldProductIndex)
				{
					ProductChanged(_curIndex, oldProductIndex);
				}
			}
		}

		//it's always being called with the currentindex so there's not much point to having newproduct index
		//it just needs to be called whenever the current product index is reset.
		protected void ProductChanged(int newIndex, int oldProductIndex)
		{
			// update this because the size of the user image may have changed
			RefreshBorderSizeAttributes(newIndex);

			// get crop, border image/size, and hole update
			LoadEditParameters(newIndex);
		}

		public virtual void CommitBorderProductCrops()
		{	
			// Each crop set in _productCrops is written into the matching slot's edits inside a
			// crop edit that is committed. A set crop needs a filled product and hole in that
			// slot, and the array must not be null.
			for (int i = 0; i < _productCrops.Length; i++)
			{
				Roi roi = _productCrops[i];
				if (roi != null)
				{
					IEditImage editImageHole = _product[i][this._activeImageHole].ItemDataSupplier as IEditImage;
					ProductEdits editHoleHelper = editImageHole as ProductEdits;
					editHoleHelper.BeginEdit(EditNames.CropName, false);
					editHoleHelper.RegionOfInterest = roi;
					editHoleHelper.EndEdit(true);
				}
			}
		}

		public virtual void CommitBorderProductCrop()
		{
		}

		protected void ClearBorderProductCrops()
		{
			// After this, border-mode code that reads _productCrops would get null.
			_productCrops = null;
		}

		protected void StartBorderEdit(KImg.ImageObjects.ProductEdits peg)
		{
			try
			{
				// Opens the crop edit for the creative compose stage on the cloned edits; a
				// failure is rethrown with context and caught by RenderImage.
				peg.BeginEdit2(EditNames.CropName, EditNames.CreativeComposeName);
			}
			catch(Exception e)
			{
				throw new Exception("Exception caught when calling BeginEdit2 for crop edit:\n" + e.ToString());
			}
		}

		protected void EndBorderEdit(KImg.ImageObjects.ProductEdits peg, bool commit)
		{
			// Safe to call when no edit is open; nothing happens then.
			if(peg != null && peg.CurrentEdit != null)
			{
				peg.EndEdit(commit);
			}
		}

		protected void ZoomInBorders(FormBorderCompositionController.AsyncJobRequest zoomCropRequest)
		{
			// The floor check comes before any change, so a crop already too small is left alone.
			// The step then shrinks the window by 5% around its centre: (0,0,1,1) becomes
			// (0.025,0.025,0.95,0.95). A re-render follows because the render size in RenderImage
			// depends on the crop's size.
			int index = zoomCropRequest.ProductIndex;
			Roi roi = _productCrops[index];
			double compWidth = _borderSizeArray[index].Width;
			double compHeight = _borderSizeArray[index].Height;
			double maxCompSize = Math.Max(compWidth, compHeight);

			double compAreaHeight = _borderSizeArray[index].Height * roi.Height;
			double compAreaWidth = _borderSizeArray[index].Width * roi.Width;
			double minDim = Math.Min(compAreaHeight, compAreaWidth);
			double minPercent = minDim / maxCompSize;
			if (minPercent <= _minCropSize)
			{
				_canZoomIn = false;
				return;
			}

			try
			{
				roi.XLoc += roi.Width * _zoomInPercent/2.0;
				roi.YLoc += roi.Height * _zoomInPercent/2.0;
				roi.Width *= 1 - _zoomInPercent;
				roi.Height *= 1 - _zoomInPercent;

				ClipRoi(index);

				CheckContraints(roi, index);
				this._previewImageWithoutHighlightNeedsUpdate = true;

				RenderImage(index);
			}
			catch (Exception e)
			{
				_logger.LogErr("FormBorderCompositionController::ZoomInBorders threw exception: ", 
					e.ToString());
			}
		}

		protected void ZoomOutBorders(FormBorderCompositionController.AsyncJobRequest zoomCropRequest)
		{
			int index = zoomCropRequest.ProductIndex;
			Roi roi = _productCrops[index];
			// Only a crop exactly at (0,0,1,1) stops here; anything else grows by dividing by 0.95
			// and moving back by half the new growth. For example 0.95 at 0.025 returns to width 1
			// at 0, and ClipRoi keeps larger results inside the image.
			if(roi.XLoc == 0 && roi.YLoc == 0 && roi.Width == 1 && roi.Height == 1 )
			{
				_canZoomOut = false;
				return;
			}

			try
			{
				roi.Width /= 1 - _zoomOutPercent;
				roi.Height /= 1 - _zoomOutPercent;
				roi.XLoc -= roi.Width * _zoomOutPercent/2.0;
				roi.YLoc -= roi.Height * _zoomOutPercent/2.0;

				ClipRoi(index);
				
				CheckContraints(roi, index);
				this._previewImageWithoutHighlightNeedsUpdate = true;

				RenderImage(index);
			}
			catch (Exception e)
			{
				_logger.LogErr("FormBorderCompositionController::ZoomOutBorders threw exception: ", 
					e.ToString());
			}
		}

		protected void MoveLeftBorders(FormBorderCompositionController.AsyncJobRequest panRequest)
		{
			int index = panRequest.ProductIndex;
			Roi roi = _productCrops[index];
			if(roi.XLoc + roi.Width >= 1)
			{
				_canMoveLeft = false;
				return;
			}

			try
			{
				// The pixel step becomes a normalized offset: 8 * crop width / hole pixel width,
				// for example 8 * 0.5 / (300 * 0.5) = 0.027. This moves the window toward larger X
				// and stops at the right edge. No re-render follows, because a pan leaves the
				// crop's size unchanged.
				double normalizedPan = _panNumOfPixels * roi.Width/(_borderImage[index].Width * _imageHoleRegion[index].Width );
				if (roi.XLoc + normalizedPan + roi.Width >= 1)
				{
					roi.XLoc = 1 - roi.Width;
					_canMoveLeft = false;
				}
				else
				{
					roi.XLoc += normalizedPan;
				}

				ClipRoi(index);
				
				CheckContraints(roi, index);
				this._previewImageWithoutHighlightNeedsUpdate = true;
			}
			catch (Exception e)
			{
				_logger.LogErr("FormBorderCompositionController::MoveLeftBorders threw exception: ", 
					e.ToString());
			}
		}

		protected void MoveRightBorders(FormBorderCompositionController.AsyncJobRequest panRequest)
		{
			int index = panRequest.ProductIndex;
			Roi roi = _productCrops[index];
			if(roi.XLoc <= 0)
			{
				_canMoveRight = false;
				return;
			}
			try
			{
				// Same step size, moving the window toward X = 0 and snapping to 0 when the step
				// would pass it.
				double normalizedPan = _panNumOfPixels * roi.Width/(_borderImage[index].Width * _imageHoleRegion[index].Width );
				if (roi.XLoc <= normalizedPan)
				{
					roi.XLoc = 0;
					_canMoveRight = false;
				}
				else
				{
					roi.XLoc -= normalizedPan;
				}

				ClipRoi(index);
				
				CheckContraints(roi, index);
				this._previewImageWithoutHighlightNeedsUpdate = true;
			}
			catch (Exception e)
			{
				_logger.LogErr("FormBorderCompositionController::MoveRightBorders threw exception: ", 
					e.ToString());
			}
		}

		protected void MoveUpBorders(FormBorderCompositionController.AsyncJobRequest panRequest)
		{
			int index = panRequest.ProductIndex;
			Roi roi = _productCrops[index];
			if(roi.YLoc + roi.Height >= 1)
			{
				_canMoveUp = false;
				return;
			}

			try
			{
				// Vertical step in the same way, from the hole's pixel height, moving toward
				// larger Y and stopping at the bottom edge.
				double normalizedPan = _panNumOfPixels * roi.Height/(_borderImage[index].Height * _imageHoleRegion[index].Height );
				if (roi.YLoc + normalizedPan + roi.Height >= 1)
				{
					roi.YLoc = 1 - roi.Height;
					_canMoveUp = false;
				}
				else
				{
					roi.YLoc += normalizedPan;
				}

				ClipRoi(index);
				
				CheckContraints(roi, index);
				this._previewImageWithoutHighlightNeedsUpdate = true;
			}
			catch (Exception e)
			{
				_logger.LogErr("FormBorderCompositionController::MoveUpBorders threw exception: ", 
					e.ToString());
			}
		}

		protected void MoveDownBorders(FormBorderCompositionController.AsyncJobRequest panRequest)
		{
			int index = panRequest.ProductIndex;
			Roi roi = _productCrops[index];
			if(roi.YLoc <= 0)
			{
				_canMoveDown = false;
				return;
			}
			try
			{
				// Moves the window toward Y = 0 and snaps to 0 when the step would pass it.
				double normalizedPan = _panNumOfPixels * roi.Height/(_borderImage[index].Height * _imageHoleRegion[index].Height );
				if (roi.YLoc <= normalizedPan)
				{
					roi.YLoc = 0;
					_canMoveDown = false;
				}
				else
				{
					roi.YLoc -= normalizedPan;
				}

				ClipRoi(index);
				
				CheckContraints(roi, index);
				this._previewImageWithoutHighlightNeedsUpdate = true;
			}
			catch (Exception e)
			{
				_logger.LogErr("FormBorderCompositionController::MoveDownBorders threw exception: ", 
					e.ToString());
			}
		}

		protected void GetUserImage(int productIndex)
		{
			// The user image is rendered only in border mode, once the slot has a product and a
			// hole region and no cached image; otherwise the cached image is reused.
			if (_useBorders && this._product[productIndex] != null && 
				_imageHoleRegion[productIndex] != null && _userImage[productIndex] == null)
			{
				RenderImage(productIndex);
			}
		}

		protected void DeleteImageArray(Image[] images)
		{
			if (images == null)
			{
				return;
			}
			// Disposes each bitmap; the caller still holds the array and replaces it itself.
			for (int i = 0; i < images.Length; i++)
			{
				DeleteImage(images[i]);
			}
			images = null;
		}

		/// <summary>
		/// seemingly called from all over the place
		/// </summary>
		/// <param name="img"></param>
		protected void DeleteImage(Image img)
		{
			// Dispose failures are logged instead of thrown, so clean-up loops go on; callers set
			// their own references to null afterwards.
			if (img != null)
			{
				try 
				{
					img.Dispose(); 
				}
				catch (Exception e)
				{
					this._logger.LogWarn("FormBorderCompositionController.DeleteImage --> Caught an exception trying to dispose an image.\n{0}\n{1}", e.Message, e.StackTrace);
				}
				finally
				{
					img = null;
				}
			}
		}

		public int MaxDimension
		{
			get
			{
				return _maxDimension;
			}
			set
			{
				_maxDimension = value;
			}
		}

		protected virtual void EndBorderEdits()
		{
			// Border edits are ended on every filled slot whose renderable is a ProductInfo; every
			// exit from the form calls this.
			if(_product != null)
			{
				for (int i = 0; i < _product.Length; i++)
				{
					if (_product[i] != null)
					{
						IRenderable ir = GetActiveRenderable(i);
						if (ir != null && ir is ProductInfo)
						{
							ProductInfo p = ir as ProductInfo;
							p.EndBorderEdit();
						}
					}
				}
			}
		}
		#endregion

		#region AsyncJobRequest

		/// <summary>
		/// A queued request that names the job kind, the product and hole it targets, and whether
		/// to refresh and update the preview. The zoom and pan methods read only ProductIndex from
		/// it.
		/// </summary>
		public class AsyncJobRequest
		{
			public enum JobType 
			{Unknown, Product, Border, MultiHole, Rotate,ZoomIn,ZoomOut,PanLeft,PanRight,PanUp,PanDown};

			protected JobType _jobType;
			protected bool _refresh;
			protected bool _updatePreviewImage;
			/// <summary>
			/// -1 means the request was made with the two-argument constructor and targets no
			/// particular product or hole.
			/// </summary>
			protected int _productIndex = -1;
			protected int _holeIndex = -1;

			FormBorderCompositionController _parent;

			public AsyncJobRequest(FormBorderCompositionController parent, JobType jobType)
			{
				_parent = parent;
				_jobType = jobType;
			}

			public AsyncJobRequest(FormBorderCompositionController parent, JobType jobType, int productIndex, int holeIndex)
			{
				_parent = parent;
				_jobType = jobType;
				_productIndex = productIndex;
				_holeIndex = holeIndex;
			}

			public AsyncJobRequest(FormBorderCompositionController parent, JobType jobType, int productIndex, int holeIndex, bool refresh,
				bool updatePreviewImage)
			{
				_parent = parent;
				_jobType = jobType;
				_productIndex = productIndex;
				_holeIndex = holeIndex;
				_refresh = refresh;
				_updatePreviewImage = updatePreviewImage;
			}

			public JobType GetJobType
			{
				get{return _jobType;}
			}

			public FormBorderCompositionController Parent
			{
				get{return _parent;}
			}

			public int ProductIndex
			{
				get {return _productIndex;}
			}

			public int HoleIndex
			{
				get {return _holeIndex;}
			}

			public bool Refresh
			{
				get{  return _refresh; }
			}

			public bool UpdatePreviewImage
			{
				get{ return _updatePreviewImage;}
				// The only value that can change after construction.
				set{ _updatePreviewImage = value; }
			}
		}
		#endregion
	}
}
