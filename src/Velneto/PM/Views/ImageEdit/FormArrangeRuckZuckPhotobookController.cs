using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.Views.Preview;

using Velneto.PM.MIKEObjects;
using IController = Velneto.PM.Views.ImageEdit.FormArrangeRuckZuckPhotobook.IController;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.PM.Views.ImageEdit
{
	public class FormArrangeRuckZuckPhotobookController : KioskFormController, IController
	{
		new public event ThumbNailReadyHandler ThumbnailReady;
		new public event EventHandler LeavingForm;

		private LoggingHelper _logger;
		private int _thumbsPerPage;
		private int _thumbnailSize = 100;
        private int _currentPage = -1;
        private IMultiPageProductInstance _mpProdInstance;

        private List<IProductItem> _currentProductItems = new List<IProductItem>();

	  protected bool _showResolutionWarning;

        private string _defaultProductID;
        private ArrayList _cachedImages;
		private Image _backCover;
        private MIKE _mike;
        private PricingHelper _pricingHelper;
        private ItemBatchInformation _currentItemBatch;

		private double _zoomPercent = 0.05;
		private bool _canZoomIn = true;
		private bool _canZoomOut = true;
		private bool _canMoveRight = true;
		private bool _canMoveLeft = true;
		private bool _canMoveUp = true;
		private bool _canMoveDown = true;
		private double _minCropSize = 0.5;

        private bool _morePicturesPanelVisible;

		
		public FormArrangeRuckZuckPhotobookController( Navigator navigator )
			: base( navigator )
		{
			_logger = new LoggingHelper("FormArrangeRuckZuckPhotobookController");

            ISession s = SessionManager.Instance.GetTaskSession(State.TaskId);
            _mike = s.GetBusinessObject("mike") as MIKE;
		}

        /// <summary>
        /// IController
        /// Executed when this Form gets Navigated To
        /// </summary>
        public void EnteringForm()
        {
            _defaultProductID = State["CURRENTPRODUCTID"].ToString();

            IProductInstance[] prdInstances = _mike.GetProducts(_defaultProductID, State["application-name"].ToString());
            if (prdInstances.Length > 0)
            {
                if (prdInstances.Length == 1)
                {
                    _mpProdInstance = prdInstances[0] as IMultiPageProductInstance;
                }
                else
                {
                    ProductInstanceIdentifier productID = State["ruckzuck-product-ID"] as ProductInstanceIdentifier;
                    for (int i = 0; i < prdInstances.Length; i++)
                    {
                        IProductInstance temp = prdInstances[i];
                        if (temp.Identifier.Equals(productID))
                        {
                            _mpProdInstance = temp as IMultiPageProductInstance;
                            break; // found the current product instance, so stop looking
                        }
                    }
                }
            }

            if (State.Contains("cached-thumbnails"))
            {
                _cachedImages = State["cached-thumbnails"] as ArrayList;
            }
            else
            {
                _cachedImages = new ArrayList(_mpProdInstance.NumberofPagesInProduct);
            }

            // Check if editing from the RuckZuck Greeting card
            if (State.Contains("ruckzuck-page"))
            {
                _currentPage = (int)State["ruckzuck-page"];
                State.Remove("ruckzuck-page");

                // see if editing just to do a zoom-crop
                if (State.Contains("zoom-crop-edit"))
                {
                    State.Remove("zoom-crop-edit");
                    CheckAndFixRotation(_currentPage);
                }

                Image tmpImage = GetThumbnailSync(_currentPage);
                CachedImageInfo cii = _cachedImages[_currentPage] as CachedImageInfo;
                if (cii.renderedImage != null)
                {
                    cii.renderedImage.Dispose();
                    cii.renderedImage = null;
                    cii.renderedImage = tmpImage;
                }

            }

            // Check if get back from the grid view page and need to display the right back cover
            if (State.Contains("rukzuk-backcover"))
            {
                _backCover = State["rukzuk-backcover"] as Image;
            }

            if (!State.Contains("itembatch-information"))
            {
                _currentItemBatch = new ItemBatchInformation(State);
                State["itembatch-information"] = _currentItemBatch;
            }
            else
            {
                _currentItemBatch = State["itembatch-information"] as ItemBatchInformation;
            }

            this.CreateProductItemListWithoutVideo();
        }

        // check that all product items are from images and not video
        private void CreateProductItemListWithoutVideo()
        {
            bool isVideo = false;
            List<IProductItem> productItems = new List<IProductItem>();
            for (int i = 0; i < _currentItemBatch.Count; i++)
            {
                isVideo = this.IsVideoSource(i);
                if (!isVideo)
                {
                    IProductItem nextItem = _currentItemBatch[i];
                    productItems.Add(nextItem);
                }
            }
            _currentProductItems = productItems;
        }

        /// <summary>
        /// Determines if the product item at the given item batch index is a Video Source.
        /// Used for removing videos from the displayed Product Item list, since we support no video in RuckZuck.
        /// </summary>
        /// <param name="index">The item batch index.</param>
        /// <returns>True if the item batch at the given index is a video source.</returns>
        private bool IsVideoSource(int index)
        {
            bool returnValue = false;

            if (index < _currentItemBatch.Count)
            {
                IProductItem nextItem = _currentItemBatch.GetProductItem(index, 0);
                if (nextItem != null)
                {
                    try
                    {
                        returnValue = (nextItem.InputSource.Source is VideoSource);
                    }
                    catch (Exception) 
                    {
                       //Incase of corrupt images,item.source will throw exception as it is unable to get image type
                       //Removing these images forcefully from the images list.
                       return true;                
                    }
                    
                }
            }
            return returnValue;
        }
        /// <summary>
        /// check that it is necessary to fix the rotation.
        /// This checks to make sure that the ROI is correct after client has made size edits.
        /// </summary>
        /// <param name="index">The page index.</param>
		private void CheckAndFixRotation(int index)
		{
			IProductItem[] itemArray = _mpProdInstance.GetProductItemsForPage(index);

			// get the current product item
			IProductItem item = itemArray[0];
			IImageDataSupplier newDataSupplier = item.ItemDataSupplier;
			Roi itemRoi = newDataSupplier.RegionOfInterest;

			// check if necessary to fix the crop, currently necessary if the edit cascade has moved the crop to
			// an incorrect location.
			if (itemRoi.Height > itemRoi.Width)
			{
				// assume that the crop is in the wrong location, since this means that the roi is the wrong
				// aspect ratio for this item.

				// First rotate the item, since the app wants the crop region relative to the rotated
				// item.
				MIKE.RotateItem(item, 90, true);

				// now move the ROI, correctly
				double yLoc = itemRoi.YLoc;
				double xLoc = 1.0 - (itemRoi.XLoc + itemRoi.Width);
				double height = itemRoi.Height;
				double width = itemRoi.Width;

				// write the crop roi
				IEditImage editImage = newDataSupplier as IEditImage;
				IEditFormHelper editForm = editImage.BeginEdit(EditNames.CropName, false);
				editForm.WriteNamedRoiParameter(ParameterNames.CropRegion, new Roi(yLoc, xLoc, height, width) );
				((IImageEditHelper)editForm).UserApplied = false;
				editImage.EndEdit(true);
			}
		}
        
        /// <summary>
        /// IController
        /// Current Product Item List Used in RuckZuck
        /// </summary>
        public List<IProductItem> CurrentProductItems
        {
            get
            {
                return _currentProductItems;
            }
        }

        /// <summary>
        /// IController (Screen has access to Image Thumbnails)
        /// New Thumbnails are ready
        /// </summary>
        /// <param name="thumbs">new thumbnail collection</param>
		public void AllThumbnailsReady(ArrayList thumbs)
		{
            _cachedImages = thumbs;
			return;
		}

		private Image GetThumbnailSync(int index)
		{
			Image thumbHolder = null;
			try
			{
                IProductItem[] itemArray = _mpProdInstance.GetProductItemsForPage(index);
                if (itemArray.Length > 0)
                {
                    IProductItem pi = itemArray[0];

                    RenderRequest thumbReq =
                        new RenderRequest("FormArrangeRuckZuckPhotobookController", pi.RenderProductItem(), null,
                        (uint)_thumbnailSize, ImageSize.Rough);

                    bool renderFailed = !RenderThread.Queue.AddAndWait(thumbReq, out thumbHolder);
                    if (renderFailed && thumbHolder != null)
                    {
                        thumbHolder.Dispose();
                        thumbHolder = null;
                    }
                }
                else
                {
                    _logger.LogInfo("GetThumbnailSync - no product items returned.");
                }
			}
			catch
			{
				// just gulp it
			}

			return thumbHolder;
		}

        /// <summary>
        /// IController
        /// Client is needing a thumbnail image
        /// </summary>
        /// <param name="index">image at the given index</param>
        /// <param name="maxDimension">maximum thumbnail size</param>
        public virtual void NeedThumbnailImage(int index, int maxDimension)
        {
            IRenderable source = null;
            try
            {
                // 4.3.2p1: First page should fill product window
                if (index == 0)
                {
                    _mpProdInstance.CurrentPageIndex = index;
                    source = _mpProdInstance.GetPage() as IRenderable;
                }
                else
                {
                    IProductItem[] itemArray = _mpProdInstance.GetProductItemsForPage(index);
                    if (itemArray.Length > 0)
                    {
                        IProductItem pi = itemArray[0];
                        source = pi.RenderProductItem();
                    }
                }

                if (source != null)
                {
                    // Just submit a thumbnail render request.
                    MyRenderRequest thumbReq = new MyRenderRequest(State["application-name"].ToString(),
                        source, ThumbnailRenderDone, (uint)maxDimension);

                    thumbReq.InputRes = ImageSize.Rough;
                    thumbReq.Index = index;

                    RenderThread.Queue.Add(thumbReq);
                }
                else
                {
                    _logger.LogInfo("NeedThumbnailImage - no product items returned.");
                    RaiseThumbnailReady(index, null);
                }
            }
            catch
            {
                RaiseThumbnailReady(index, null);
            }
        }

        /// <summary>
        /// IController
        /// User is reordering a product item on the photobook. Move the item to its new position in the book.
        /// </summary>
        /// <param name="oldIndex">the existing page index</param>
        /// <param name="newIndex">the new page index</param>
        public void RelocatePage(int oldIndex, int newIndex)
        {
            ((IMultiPageProductInstance4)_mpProdInstance).MovePage(oldIndex, newIndex);
        }

        public bool AddNewPictureToPage(int imageIndex, int pageIndex)
        {
            bool returnValue = false;

            // Prevent the user from adding a picture if they would exceed the maximum number of prints allowed
            // by subtracting 1 from the number of images since they have to be able to 'add' a picture that is
            // a copy of an existing picture.
            if (_cachedImages.Count-1 < this.MaximumPrintCount)
            {
                try
                {
                    returnValue = true;

                    // Insert the new page
                    this._mpProdInstance.InsertPageAt(pageIndex);

                    // and write the image onto it
                    IProductItem newProductItem = CloneProductItem(this.CurrentProductItems[imageIndex]);
                    double pageWidth = 0;
                    double pageHeight = 0;


                    ActiveUpsellHelper.GetWidthAndHeightFromImageChain(newProductItem.ItemDataSupplier as ProductEdits, out pageWidth, out pageHeight);
                    if (pageHeight > pageWidth)
                    {
                        MIKE.RotateItem(newProductItem, 90, true);
                    }

                    _mpProdInstance.InsertProductItemIntoPage(pageIndex, 0, newProductItem);
                    this._mpProdInstance.KeepImageRightSideUp = false;

                    // the photobook will update the thumbnails and the minipages automatically
                    this._mpProdInstance.UpdateForCart();
                }
                catch (Exception e)
                {
                    _logger.LogErr("Error creating page with image" + e);

                    returnValue = false;
                }

                if (returnValue)
                {
                    // [Perf] request a rebuild of the image thumbnails
                    Image thumbHolder = GetThumbnailSync(pageIndex);
                    _cachedImages.Insert(pageIndex, new CachedImageInfo(pageIndex, thumbHolder));
                }
            }

            return returnValue;
        }

        private IProductItem CloneProductItem(IProductItem oldProductItem)
        {
            try
            {
                // ... and the output destination
                string outputDestination = (string)State["Destination"];

                // .. and the appworkspace
                string appWorkspace = (string)State["application-name"] + "_clone";

                // ...clone the existing item
                IProductItem pi = oldProductItem.CreateNewItem("Write1toDisk", outputDestination, appWorkspace, new string[0]);

                return pi;
            }
            catch (System.Exception exc)
            {
                _logger.LogErr("Exception occurred in CloneProductItem() : {0}.", exc.Message);
            }
            return null;
        }

        public bool RemovePage(int pageIndex)
        {
            bool returnValue = false;

            if (_cachedImages.Count - 1 > this.RequiredMinimumQuantity) 
            {
                returnValue = true;

                IProductItem[] itemArray = _mpProdInstance.GetProductItemsForPage(pageIndex);
                _mpProdInstance.RemoveProductItemFromPage(pageIndex, itemArray[0]);

                _mpProdInstance.Trim();

                // the photobook will update the thumbnails and the minipages automatically
                _mpProdInstance.UpdateForCart();
                _cachedImages.RemoveAt(pageIndex);
            }

            return returnValue;
        }

        public int RequiredMinimumQuantity
        {
            get
            {
               string productID = (string)State["CURRENTPRODUCTID"];
               int pagesPerDuplex = PhotoBookHelper.Instance.Current_PagesPerDuplexProduct(productID);
               return pagesPerDuplex;
            }
        }

        public IInputSource[] InputSources()
        {
            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            Hashtable s = session.GetBusinessObject("session-state") as Hashtable;

            if (s.Contains("current-input-source-collection"))
            {
                string inputSrcColl = (string)s["current-input-source-collection"];

                _mike.InputTypesFilter = InputSourceFilter.IMAGE;
                return _mike.GetSources(inputSrcColl);
            }

            return new IInputSource[0];
        }

        public int NumberOfThumbnails
        {
            get 
            {
                return _mpProdInstance.NumberofPagesInProduct;
            }
        }

        public int PageSize
        {
            set
            {
                _thumbsPerPage = value;
            }
        }

        public int ActivePage
		{
			get 
			{
				int returnValue = _currentPage;
				_currentPage = -1;
				return returnValue;
			}
		}

        /// <summary>
        /// IPreviewController.ThumbnailSize
        /// The thumbnails are square
        /// </summary>
        public int ThumbnailSize
        {
            get 
            {
                return _thumbnailSize;
            }
            set
            {
                if (value <= 0)
                {
                    _thumbnailSize = 100;
                }
                else
                {
                    _thumbnailSize = value;
                }
            }
        }

        public int InitialDisplayImageIndex
		{
			get 
			{
				if (State.Contains("context-image-index"))
				{
					return (int)State["context-image-index"];
				}

				return 0;
			}
		}

        public ArrayList CachedImageList
        {
            get
            {
                return _cachedImages;
            }
        }

        public bool ShowWarningForThumbnail(int index)
        {
            // Rukzuk doesn't support the 200 DPI warning
            return false;
        }
        public string DefaultProductID
        {
            get 
            {
                return _defaultProductID;
            }
        }

        public int PrintsOrdered
        {
            get
            {
                return 0;
            }
        }

        #region Order Total

        public bool IsPricingEnabled
        {
            get
            {
                return PricingHelper.PricingEnabled;
            }
        }

        public virtual string OrderTotal
        {
            get
            {
                PricingHelper.Refresh();
                decimal total = PricingHelper.Total;
                return PricingHelper.FormatAmount(total);
            }
        }

        /// <summary>
        /// Returns the <see cref="PricingHelper"/> object.
        /// </summary>
        protected PricingHelper PricingHelper
        {
            get
            {
                if (_pricingHelper == null)
                {
                    ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                    if (session != null)
                    {
                        _pricingHelper = (PricingHelper)session.GetBusinessObject("pricing-helper");
                    }
                }

                return _pricingHelper;
            }
        }

        #endregion
		

		public int TotalSelectedImages
        {
            get
            {
                return _mpProdInstance.NumberofPagesInProduct - 1;
            }
        }

        public int MaximumPrintCount
        {
            get
            {
                if (State.Contains("maximum-print-count"))
                {
                    return (int)State["maximum-print-count"];
                }
                
                return -1;
            }
        }

        public virtual bool PrintsExceededWarningDisplayed
        {
            set 
            {
                if (value)
                {
                    State["prints-exceeded-warning-displayed"] = true;
                }
                else
                {
                    State.Remove("prints-exceeded-warning-displayed");
                }
            }

            get 
            {
                return State.Contains("prints-exceeded-warning-displayed");
            }
        }


		public override void HandlePrevious()
		{
			CancelRenderRequests();

			State.Remove("context-image-index");

			_mpProdInstance = null;
			State.Remove("cached-thumbnails");
			_cachedImages.Clear();
			_cachedImages = null;

			State.Remove("rukzuk-backcover");

			// 4.3.3: User get to back page, restore back cover when come back
			_backCover = null;

			RaiseLeavingForm();
			base.HandlePrevious ();
		}

		public override bool HandleStartOver()
		{
			CancelRenderRequests();
			RaiseLeavingForm();
			return base.HandleStartOver();
		}

		public void ClearOutEverything()
		{
			if (State.Contains("image-to-edit"))
			{
				State.Remove("image-to-edit");
			}

			if (State.Contains("item-to-edit"))
			{
				State.Remove("item-to-edit");
			}

			if (State.Contains("cached-thumbnails"))
			{
				State.Remove("cached-thumbnails");
			}

			if (State.Contains("ruckzuck-page"))
			{
				State.Remove("ruckzuck-page");
			}

			_mpProdInstance = null;
		}

		public bool MorePicturesPanelVisible
		{
			set
			{
				_morePicturesPanelVisible = value;
			}

			get
			{
				return _morePicturesPanelVisible;
			}
		}

		public void ChangeInput()
		{
			RenderThread.Queue.DeleteAll(true);
			State["cached-thumbnails"] = _cachedImages;
			State["rukzuk-backcover"] = _backCover;
			Navigate("getMorePictures");
		}


		/// <summary>
		/// pull down the backcover from session state. Last thing saved was always the filename of the 
		/// of the backcover in use.
		/// </summary>
		/// <returns></returns>
		public Image GetBackCover()
		{
			if (_backCover == null)
			{
				int index = (int)State["rukzuk-cover-index"];
				ArrayList list = State["rukzuk-backcoverfiles"] as ArrayList;
				string[] filesInDirectory = (string[])list.ToArray(typeof(string));
				string fileName = filesInDirectory[index];
				if (System.IO.File.Exists(fileName))
				{
					ImageSource newSource = new FileImageSource();
					newSource.OriginalFileName = fileName;
					newSource.MediaObj = new InputMedia();
					newSource.MediaObj.MediaType = "IDS_PICTURE_EXCHANGE_KIOSK_DEVICE";
					IRenderable rend = newSource as IRenderable;
					RenderRequest renReq = new RenderRequest("FormArrangeRuckZuckPhotobookController", rend, null, (uint)_thumbnailSize, ImageSize.Rough);
					bool renderFailed = !RenderThread.Queue.AddAndWait(renReq, out _backCover);
					if (renderFailed && _backCover != null)
					{
						_backCover.Dispose();
						_backCover = null;
					}
				}
			}
			return _backCover;
		}

		public bool CanZoomIn
		{
			get { return _canZoomIn; }
		}

		public bool CanZoomOut
		{
			get { return _canZoomOut; }
		}
		public bool CanPanLeft
		{
			get { return _canMoveLeft; }
		}
		public bool CanPanRight
		{
			get { return _canMoveRight; }
		}
		public bool CanPanUp
		{
			get { return _canMoveUp; }
		}
		public bool CanPanDown
		{
			get { return _canMoveDown; }
		}

		#region Edit Functionality

		public void RotatePicture(int pageIndex)
		{
			IProductItem[] itemArray = _mpProdInstance.GetProductItemsForPage(pageIndex);
			MIKE.RotateItem((IProductItem)itemArray[0], 90, true);

            // apply new crop to current image
            this.ApplyRotatedCrop(itemArray[0]);

			Image tmpImage = GetThumbnailSync(pageIndex);
			CachedImageInfo cii = _cachedImages[pageIndex] as CachedImageInfo;
			if (cii.renderedImage != null)
			{
				cii.renderedImage.Dispose();
				cii.renderedImage = null;
				cii.renderedImage = tmpImage;
			}
		}

		public void ZoomInPicture(int pageIndex)
		{
			IProductItem[] itemArray = _mpProdInstance.GetProductItemsForPage(pageIndex);
			IProductItem pi = itemArray[0];
			Roi itemRoi = pi.ItemDataSupplier.RegionOfInterest;
			
			itemRoi.XLoc = itemRoi.XLoc + (itemRoi.Width * _zoomPercent)/2;
			itemRoi.YLoc = itemRoi.YLoc + (itemRoi.Height * _zoomPercent)/2;
			itemRoi.Width = itemRoi.Width * (1-_zoomPercent);
			itemRoi.Height = itemRoi.Height * (1-_zoomPercent);

			ClipRoi( itemRoi );
			CheckConstraints(itemRoi);

			pi.ItemDataSupplier.RegionOfInterest = itemRoi;

			Image tmpImage = GetThumbnailSync(pageIndex);
			CachedImageInfo cii = _cachedImages[pageIndex] as CachedImageInfo;
			if (cii.renderedImage != null)
			{
				cii.renderedImage.Dispose();
				cii.renderedImage = null;
				cii.renderedImage = tmpImage;
			}
		}

		public void ZoomOutPicture(int pageIndex)
		{
			IProductItem[] itemArray = _mpProdInstance.GetProductItemsForPage(pageIndex);
			IProductItem pi = itemArray[0];
			Roi itemRoi = pi.ItemDataSupplier.RegionOfInterest;
			
			itemRoi.XLoc = itemRoi.XLoc - (itemRoi.Width * _zoomPercent)/2;
			itemRoi.YLoc = itemRoi.YLoc - (itemRoi.Height * _zoomPercent)/2;
			itemRoi.Width = itemRoi.Width * (1 + _zoomPercent);
			itemRoi.Height = itemRoi.Height * (1 + _zoomPercent);

			ClipRoi( itemRoi );
			CheckConstraints(itemRoi);

			pi.ItemDataSupplier.RegionOfInterest = itemRoi;

			Image tmpImage = GetThumbnailSync(pageIndex);
			CachedImageInfo cii = _cachedImages[pageIndex] as CachedImageInfo;
			if (cii.renderedImage != null)
			{
				cii.renderedImage.Dispose();
				cii.renderedImage = null;
				cii.renderedImage = tmpImage;
			}
		}

		public void PanDown(int pageIndex)
		{
            IProductItem[] itemArray = _mpProdInstance.GetProductItemsForPage(pageIndex);
            IProductItem pi = itemArray[0];
            Roi itemRoi = pi.ItemDataSupplier.RegionOfInterest;
			
			itemRoi.YLoc = itemRoi.YLoc - 0.05;
			ClipRoi( itemRoi );
			CheckConstraints(itemRoi);

			pi.ItemDataSupplier.RegionOfInterest = itemRoi;

			Image tmpImage = GetThumbnailSync(pageIndex);
			CachedImageInfo cii = _cachedImages[pageIndex] as CachedImageInfo;
			if (cii.renderedImage != null)
			{
				cii.renderedImage.Dispose();
				cii.renderedImage = null;
				cii.renderedImage = tmpImage;
			}
		}

		public void PanUp(int pageIndex)
		{
            IProductItem[] itemArray = _mpProdInstance.GetProductItemsForPage(pageIndex);
            IProductItem pi = itemArray[0];
			Roi itemRoi = pi.ItemDataSupplier.RegionOfInterest;
			
			itemRoi.YLoc = itemRoi.YLoc + 0.05;
			ClipRoi( itemRoi );
			CheckConstraints(itemRoi);

			pi.ItemDataSupplier.RegionOfInterest = itemRoi;

			Image tmpImage = GetThumbnailSync(pageIndex);
			CachedImageInfo cii = _cachedImages[pageIndex] as CachedImageInfo;
			if (cii.renderedImage != null)
			{
				cii.renderedImage.Dispose();
				cii.renderedImage = null;
				cii.renderedImage = tmpImage;
			}
		}

		public void PanLeft(int pageIndex)
		{
			IProductItem[] itemArray = _mpProdInstance.GetProductItemsForPage(pageIndex);
            IProductItem pi = itemArray[0];
            Roi itemRoi = pi.ItemDataSupplier.RegionOfInterest;

			itemRoi.XLoc = itemRoi.XLoc + 0.05;
			ClipRoi( itemRoi );
			CheckConstraints(itemRoi);

			pi.ItemDataSupplier.RegionOfInterest = itemRoi;

			Image tmpImage = GetThumbnailSync(pageIndex);
			CachedImageInfo cii = _cachedImages[pageIndex] as CachedImageInfo;
			if (cii.renderedImage != null)
			{
				cii.renderedImage.Dispose();
				cii.renderedImage = null;
				cii.renderedImage = tmpImage;
			}
		}

		public void PanRight(int pageIndex)
		{
			IProductItem[] itemArray = _mpProdInstance.GetProductItemsForPage(pageIndex);
            IProductItem pi = itemArray[0];
            Roi itemRoi = pi.ItemDataSupplier.RegionOfInterest;
			
			itemRoi.XLoc = itemRoi.XLoc - 0.05;
			ClipRoi( itemRoi );
			CheckConstraints(itemRoi);

			pi.ItemDataSupplier.RegionOfInterest = itemRoi;

			Image tmpImage = GetThumbnailSync(pageIndex);
			CachedImageInfo cii = _cachedImages[pageIndex] as CachedImageInfo;
			if (cii.renderedImage != null)
			{
				cii.renderedImage.Dispose();
				cii.renderedImage = null;
				cii.renderedImage = tmpImage;
			}
		}

		public void EnhancePictureEdit(int pageIndex)
		{
			State["cached-thumbnails"] = _cachedImages;
			State["ruckzuck-page"] = pageIndex;
			NavigateToEdit(pageIndex, "autoEnhance");
		}
		public void RetouchPictureEdit(int pageIndex)
		{
			State["cached-thumbnails"] = _cachedImages;
			State["ruckzuck-page"] = pageIndex;
			NavigateToEdit(pageIndex, "retouch");
		}
		public void PetEyePictureEdit(int pageIndex)
		{
			State["cached-thumbnails"] = _cachedImages;
			State["ruckzuck-page"] = pageIndex;
			NavigateToEdit(pageIndex, "petEye");
		}
		public void RedEyePictureEdit(int pageIndex)
		{
			State["cached-thumbnails"] = _cachedImages;
			State["ruckzuck-page"] = pageIndex;
			NavigateToEdit(pageIndex, "redEye");
		}
		public void BritContPictureEdit(int pageIndex)
		{
			State["cached-thumbnails"] = _cachedImages;
			State["ruckzuck-page"] = pageIndex;
			NavigateToEdit(pageIndex, "britCont");
		}
		public void SepiaPictureEdit(int pageIndex)
		{
			State["cached-thumbnails"] = _cachedImages;
			State["ruckzuck-page"] = pageIndex;
			NavigateToEdit(pageIndex, "sepia");
		}
		public void ColorAdjustPictureEdit(int pageIndex)
		{
			State["cached-thumbnails"] = _cachedImages;
			State["ruckzuck-page"] = pageIndex;
			NavigateToEdit(pageIndex, "color");
		}

		public void ColorRestoreEdit(int pageIndex)
		{
			State["cached-thumbnails"] = _cachedImages;
			State["ruckzuck-page"] = pageIndex;
			NavigateToEdit(pageIndex, "restore");
		}

		public void ZoomCropPictureEdit(int pageIndex)
		{
			State["cached-thumbnails"] = _cachedImages;
			State["ruckzuck-page"] = pageIndex;
			State["zoom-crop-edit"] = true;
			NavigateToEdit(pageIndex, "zoomCrop");
		}
		#endregion

		/// <summary>
		/// IController
		/// Client is ready to continue to Next Form
		/// </summary>
		public override void HandleAction()
		{
            // Check to see if we have an odd number of pages within the book before leaving. If we do then add 
            // a filler page at the last page location.

            // Should only have an even number of pages, makeup = cover + odd number
            if ((_mpProdInstance.NumberofPagesInProduct - 1) < this.MaximumPrintCount &&
                (_mpProdInstance.NumberofPagesInProduct - 1) % 2 != 0)
            {
                Size pageSize = this.GetProductSize();
                AddFillerPage(_mpProdInstance.NumberofPagesInProduct, pageSize.Width*300, pageSize.Height*300);
                State["rukzuk-fillerpage"] = true;
            }

            State["cached-thumbnails"] = _cachedImages;
			State["rukzuk-backcover"] = _backCover;
			RaiseLeavingForm();
			base.HandleAction();
		}

        private Size GetProductSize()
        {
            ProductInfo.ProductDefinition pd = null;
            try
            {
                pd = ProductInfo.GetDefinition(_defaultProductID);
            }
            catch (Exception exc)
            {
                _logger.LogErr("Exception occurred in GetProductSize() : {0}. " + exc.ToString());
                return new Size(0, 0);
            }
            Size mainHoleSize = new Size();
            if (pd != null)
            {
                mainHoleSize.Width = (int)pd.MainHoleWidth;
                mainHoleSize.Height = (int)pd.MainHoleHeight;
            }
            return mainHoleSize;
        }

        /// <summary>
        /// Add a filler page to a duplex product that doesn't contain an even number of printable pages
        /// </summary>
        /// <param name="pageIndex">The current last page location</param>
        /// <param name="width">The width of the filler page</param>
        /// <param name="height">The height of the filler page</param>
        private void AddFillerPage(int pageIndex, int width, int height)
        {
            // White filler page
            Bitmap fillerImage = new Bitmap(width, height);

            using (Graphics gfx = Graphics.FromImage(fillerImage))
            {
                gfx.FillRectangle(Brushes.White, 0, 0, width, height);
            }

            // Save fillerImage to file because it is needed when creating the ImageSource
            ImageCodecInfo imageCodecInfo = null;
            ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
            int count = encoders.GetLength(0);
            for (int i = 0; i < count; i++)
            {
                string mimeType = encoders[i].MimeType.ToLower().Trim();
                if (mimeType == "image/jpeg")
                {
                    imageCodecInfo = encoders[i];
                    break;
                }
            }

            EncoderParameters encoderParameters = null;
            encoderParameters = new EncoderParameters(1);

            long level = 80; // Jpeg quality
            EncoderParameter encoderParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, level);
            encoderParameters.Param[0] = encoderParam;

            StringBuilder fillerLocation = new StringBuilder();
            fillerLocation.Append(Velneto.RetailPlatform.Config.PathAccessor.Qualify("{customer-assets-root}"));
            fillerLocation.Append("\\Order_");

            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            IOrderAccessor orderAccessor = (IOrderAccessor)session.GetBusinessObject("order-accessor");

            fillerLocation.Append(((int)orderAccessor.Order.Id).ToString()); // File system friendly format

            if (!Directory.Exists(fillerLocation.ToString()))
            {
                Directory.CreateDirectory(fillerLocation.ToString());
            }
            fillerLocation.Append("\\");
            fillerLocation.Append("FillerPage_");
            fillerLocation.Append(pageIndex.ToString());
            fillerLocation.Append("_");
            fillerLocation.Append(_mpProdInstance.Identifier.InstanceID.ToString());
            fillerLocation.Append(".jpg");

            string fillerFileName = fillerLocation.ToString();

            fillerImage.Save(fillerFileName, imageCodecInfo, encoderParameters);

            // Create ImageSource from filler page image
            string appName = (string)State["application-name"] + "filler";

            string outputDestination = (string)State["Destination"];
            string inputSourceCollectionFilter = CreateInputSourceCollection(fillerFileName, appName);

            _mike.InputTypesFilter = InputSourceFilter.IMAGE;
            IInputSource[] fillerSource = _mike.GetSources(inputSourceCollectionFilter);

            // Create productitem
					
            if (fillerSource.Length > 0)
            {
                IProductItem fillerProdItem = _mike.CreateItem((IProductItem)null, fillerSource[0], _defaultProductID, outputDestination, appName, null);

                // Because the number of images within the product is odd, this is being treated as the client
                // calling for a new page to be added and inserting the filler image into it we only need to move
                // the content in the book forward by one.
                bool success = true;
                try
                {
                    _mpProdInstance.InsertPageAt(pageIndex);
                    _mpProdInstance.InsertProductItemIntoPage(pageIndex, 0, fillerProdItem);
                    this._mpProdInstance.KeepImageRightSideUp = false;

                    // the photobook will update the thumbnails and the minipages automatically
                    _mpProdInstance.UpdateForCart();
                }
                catch (Exception e)
                {
                    _logger.LogErr("Error creating page with image" + e);

                    success = false;
                }

                if (success)
                {
                    // [Perf] request a rebuild of the image thumbnails
                    Image thumbHolder = GetThumbnailSync(pageIndex);
                    _cachedImages.Insert(pageIndex, new CachedImageInfo(pageIndex, thumbHolder));
                }
            }
        }

        /// <summary>
        /// Builds the input source collection for the filler page and returns the collection name.
        /// </summary>
        /// <param name="fileName">Full path to the image to use for the filler page.</param>
        /// <param name="appName">The application name.</param>
        /// <returns>The input source collection name.</returns>
        private string CreateInputSourceCollection(string fileName, string appName)
        {
            string filler = string.Concat("RuckZuckFiller", "0");

            _mike.CreateInputSourceCollection(filler, false, false, null);

            IImageSource[] sources = new IImageSource[1];

            if (System.IO.File.Exists(fileName))
            {
                FileImageSource newSource = new FileImageSource();
                newSource.OriginalFileName = fileName;
                newSource.MediaObj = new InputMedia();
                newSource.MediaObj.MediaType = DeviceElementStrings.Video;
                newSource.OnRampEnhanceModeOverride = "None";
                sources[0] = newSource;
            }

            _mike.AddSources(sources, filler, appName);

            return filler;
        }

		private void NavigateToEdit(int pageIndex, string editNavigation)
		{
			IProductItem[] itemArray = _mpProdInstance.GetProductItemsForPage(pageIndex);
			IProductItem pi = itemArray[0];
			State["image-to-edit"] = pi.ItemDataSupplier;
			State["item-to-edit"] = pi;
			Navigate(editNavigation);
			return;
		}

		protected virtual void CancelRenderRequests()
		{
			// cancel all render requests
			RenderThread.Queue.Delete(State["application-name"].ToString());
		}

		
		protected void ThumbnailRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
		{
			MyRenderRequest mreq = req as MyRenderRequest;
			if (mreq == null )
				return ;

			mreq.OnRenderDone -= ThumbnailRenderDone;

			Image img;
			if (renderInfo.Status == RenderRequest.RenderState.Completed)
			{
				img = renderInfo.RenderedImage;
			}
			else
			{
				img = null;
			}

			RaiseThumbnailReady(mreq.Index, img);
		}

		protected virtual void RaiseThumbnailReady(int index, Image img)
		{
			if (ThumbnailReady != null)
			{
				ThumbnailReady(index, img);
			}
		}

		protected virtual void RaiseLeavingForm()
		{
			if (LeavingForm != null)
			{
				LeavingForm(this, null);
			}
		}

        /// <summary>
		/// When updating the ROI...
		/// Roi should be no larger than the main hole -- Clip the larger side to 100%.
		/// Clip the offset of ROI so that current ROI is contained within the main hole.
		/// </summary>
		private void ClipRoi(Roi mCropRoi)
		{
			// Clamp the ROI to the largest acceptable image area.
			if (mCropRoi.Width > 1)
			{
				mCropRoi.YLoc += (mCropRoi.Height - mCropRoi.Height / mCropRoi.Width) / 2;
				mCropRoi.Height /= mCropRoi.Width;
				mCropRoi.XLoc = 0;
				mCropRoi.Width = 1;
			}
			if (mCropRoi.Height > 1)
			{
				mCropRoi.XLoc += (mCropRoi.Width - mCropRoi.Width / mCropRoi.Height) / 2;
				mCropRoi.Width /= mCropRoi.Height;
				mCropRoi.YLoc = 0;
				mCropRoi.Height = 1;
			}
			
			// if it is outside, clamp it until it is contained
			if (mCropRoi.XLoc < 0)
			{
				mCropRoi.XLoc = 0;
			}
			else if (mCropRoi.XLoc + mCropRoi.Width > 1)
			{
				mCropRoi.XLoc = 1 - mCropRoi.Width;
			}
			if (mCropRoi.YLoc < 0)
			{
				mCropRoi.YLoc = 0;
			}
			else if (mCropRoi.YLoc + mCropRoi.Height > 1)
			{
				mCropRoi.YLoc = 1 - mCropRoi.Height;
			}
		}

		private void CheckConstraints( Roi roi )
		{
			// Start by assuming that not constrained...
			_canMoveDown = true;
			_canMoveUp = true;
			_canMoveLeft = true;
			_canMoveRight = true;
			_canZoomOut = true;
			_canZoomIn = true;

			// 1.0 should be the max for dimension.
			double maxDim = Math.Max( roi.Width, roi.Height );
			if (maxDim <= _minCropSize)
			{
				// cannot zoom in anymore.
				_canZoomIn = false;
			}
			if (roi.XLoc <= 0)
			{
				//cannot move to the right.
				_canMoveRight = false;
			}
			if (roi.XLoc + roi.Width >= 1)
			{
				//cannot move to the left.
				_canMoveLeft = false;
			}
			if (roi.YLoc <= 0)
			{
				//cannot move down.
				_canMoveDown = false;
			}
			if (roi.YLoc + roi.Height >= 1)
			{
				//cannot move up.
				_canMoveUp = false;
			}
			if (roi.Width == 1 || roi.Height == 1)
			{
				_canZoomOut = false;
			}
		}

        /// <summary>
        /// Rotate the crop to fit the rotated photo. This code is similar to code in Velneto.RetailPlatform.Imaging.EditHelpers.RotateCommand
        /// </summary>
        /// <param name="pi">the product item</param>
        private void ApplyRotatedCrop(IProductItem pi)
        {
            try
            {
                double width, height;
                // We need the aspect ration of the currently selected product because the upstream questions
                // are asked using our UI, collected in session state, and then handed off to an MPE session as
                // part of the initial creation. The newly created MPE session is then kept up to date with
                // changes here via the IMultipageProductInstance BO.
                ProductInfo.ProductDefinition pd = ProductInfo.GetDefinition(_defaultProductID);
                width = pd.MainHoleWidth;
                height = pd.MainHoleHeight;

                double desiredAspect = width / height;

                // First determine the physical aspect ratio of the current product item, accounting for orientation.
                IImageDataSupplier productSupplier = pi.ItemDataSupplier;
                IImageDataSupplier sourceImageCopy = productSupplier.Supplier;
                double x = sourceImageCopy.Width;
                double y = sourceImageCopy.Height;
                Orientation origOrient = sourceImageCopy.Orientation;
                if (origOrient == Orientation.Rotate90 || origOrient == Orientation.Rotate270)
                {
                    // Have to transpose orientation because we are placing the crop on an image that has
                    // been rotated over its original orientation, but we're asking for the size relative to
                    // the original.
                    double t = x;
                    x = y;
                    y = t;
                }

                // Make a crop that would encompass the whole image.
                double height2 = x;
                double width2 = (x / desiredAspect);
                // But if we're too big in the width, then cut down the height instead.
                if (width2 > y)
                {
                    width2 = y;
                    height2 = (y * desiredAspect);
                }

                // See what percentage of the neighboring image/edits the crop would encompass.
                height2 /= x;
                width2 /= y;

                // Target it on the center of the image/edits.
                double xCenter = (1 - height2) / 2;
                double yCenter = (1 - width2) / 2;


                IEditImage importCropData = productSupplier as IEditImage;
                IEditFormHelper efh = importCropData.BeginEdit(EditNames.CropName, false);
                efh.WriteNamedRoiParameter(ParameterNames.CropRegion, new Roi(xCenter, yCenter, height2, width2));
                ((IImageEditHelper)efh).UserApplied = false;
                importCropData.EndEdit(true);
            }
            catch (System.Exception exc)
            {
                _logger.LogErr("Exception caught in ApplyRotatedCrop: {0}", exc.ToString());
            }
        }
	}
}
