using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.Views.Preview;
using Velneto.PM.Common.Session;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.EnablerManagement;

using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.DestinationSupport;

namespace Velneto.PM.Views.ImageEdit
{
	public class FormPhotoBookCompositionController : KpkFormController, FormPhotoBookComposition.IController
	{
		#region Member Variables

		public static string MY_PICTURES_THEME = "MyPictures";
		protected static object _pageRequestLock = new object();
		static private object _renderLock = new object();

		// render request file suffixes for thumbnails and page preview
		protected const string THUMBS_SUFFIX = "_thumbs";
		protected const string PREVIEW_SUFFIX = "_preview";
        protected const string PREVIEW_PASSIVE_SUFFIX = "_preview_passive";

        private readonly static string RENDERED_PAGE_FILENAME = Velneto.RetailPlatform.Config.PathAccessor.Qualify("{imaging-scratch}\\RenderedPage.jpg");
        private const string CONFIG_KEY_PB = "PhotoBookPrivateSettings";

		protected const double _sizeBuffer = 1.2;
		protected const double _positionBuffer = 0.8;

		// maximum dimension of thumbnail image on optimize screen
		protected uint MAXSZ_THUMB = 120;
		// maximum dimension of image preview in preview/editing screen
		protected uint MAXSZ_PREVIEW = 400;
		protected uint MAXSZ_PREVIEW_COVER = 800;
		protected uint MAXSZ_PASSIVE = 800;

		// "sizeChange" effects default value
		protected double _sizeChangeFactor = 1.4;
        
		// "vary" effects default value
        protected double	_varyFactor;
        
		// default value for the "closeness" effect
		protected float		_spaceFactor = 0.95f;

		// default edge distance to use in inches
		protected double _edgeInInches = 0.25;

		// snap to edge effect default value
		protected double _bindingPercentage;

		// variables for tracking page index for preview / thumbnail renderings
		protected int _currentPreviewPage = 0;
		protected int _currentThumbnailPage = 0;

		// logger variable
        protected Velneto.RetailPlatform.Logging.LoggingHelper _logger;

		// NGLU control object - keeps track of the page layout for each page
		protected INGLULayoutSelector	_theNGLUControl;

		// MIKE photo book specific variables
		protected IPhotoBookProductInstance _pbProdInstance;
		protected MIKE _mike;
		private List<IProductItem> _currentProductItems = new List<IProductItem>();

		// page layouts are calculated asynchronously, this thread is used to do it
		protected Thread _pageLayoutThread;

		// have the pages all been updated after layout / effect changes
		protected List<PageInfo> _pages;		

		private double _textKeepOutArea = 0.1;

		// rendered images keyed based on UID of product inputs - for use on the preview screen
		protected Dictionary<string, Image> _renderedImages;

		// Private profiles variables
		protected bool			_showBindingMargin = true;
		protected int			_editPicturePanelPage = -1;
		protected ProductSelectionList	_themeSelectionList;
		protected ProductSelectionList	_enabledThemeSelectionList;
		protected bool			_useFirstPageAsTitleBackground;
		protected bool			_isDuplex;
		protected double		_bindingMargin;
		protected double		_pageHeight;
		protected double		_pageWidth;
		private bool		_morePicturesPanelVisible = false;
		private bool		_changeBackgroundPanelVisible = false;

		// Member Variables for Title Page Handling
		protected Roi			_titleImageRoiInches = null;
		protected Size			_previewSize;	// this is the preview picture box that is passed in def
		
		// variable used to signal relayout is needed due to clearing all products
		protected bool			_relayout;
				
		// Context MENU PICTURE info
		protected ItemBatchInformation _currentItemBatch;

		#endregion

		#region Events

		public event FormPhotoBookComposition.PageLayoutProgressHandler PageLayoutProgress;
		public event FormPhotoBookComposition.PageLayoutCompleteHandler PageLayoutComplete;
		public event FormPhotoBookComposition.PreviewPageReadyHandler PreviewPageReady;
		public event FormPhotoBookComposition.PreviewPageReadyHandler ThumbnailPageReady;

		#endregion

		#region Public Methods

		/// <summary>
		/// default constructor - this screen is used for both thumbnail and preview render of photobook
		/// </summary>
		/// <param name="navigator"></param>
		public FormPhotoBookCompositionController(Navigator navigator) : base(navigator)
		{
			_logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormPhotoBookCompositionController");
            try
            {
                string val;
                // create context for shutin DropShadow effect
                val = Cfg.GetString(CONFIG_KEY_PB, "SizeChangeFactor", "");

                if (val.Length > 0)
                {
                    double dval = double.Parse(val);
                    _sizeChangeFactor = dval;
                }

                // create context for ripple click vary effect
                val = Cfg.GetString(CONFIG_KEY_PB, "VaryFactor", "");

                if (val.Length>0) 
                {
                    _varyFactor = double.Parse(val);
                }

                // get values for the edge and closeness for snap edge and closeness effects
                val = Cfg.GetString(CONFIG_KEY_PB, "EdgeWidth", "");

                if (val.Length > 0)
                {
                    double dval = double.Parse(val);
                    _edgeInInches = dval;
                }

                val = Cfg.GetString(CONFIG_KEY_PB, "Closeness", "");

                if (val.Length > 0)
                {
                    double dval = double.Parse(val);
                    _spaceFactor = (float)dval;
                }

                val = Cfg.GetString(CONFIG_KEY_PB, "TextKeepOutArea", "");

                if (val.Length > 0)
                {
                    double dval = double.Parse(val);
                    _textKeepOutArea = dval;
                }
            }
            catch (Exception e)
            {
                _logger.LogWarn("Error getting configuration values: " + e.ToString());
            }
		}

		/// <summary>
		/// Add a new picture to the current page
		/// </summary>
		/// <param name="imageIndex"></param>
		/// <param name="pageIndex"></param>
		public void AddNewPictureToPage(int imageIndex, int pageIndex)
		{
			IProductItem newBackground = CreateNewItem(imageIndex);
			_pbProdInstance.AddProductItemToPage(pageIndex, newBackground);
            List<ProductEdits> prodEditsList = new List<ProductEdits>();
            List<string> keys = new List<string>();
            prodEditsList.Add(newBackground.ItemDataSupplier as ProductEdits);
            keys.Add(newBackground.Identifier.ItemID.ToString());

			UpdatePageInfo(pageIndex);
		}

		/// <summary>
		/// get the input sources we are adding to the photo book
		/// </summary>
		/// <returns></returns>
		public IInputSource[] InputSources()
		{
			ISession selectSession = SessionManager.Instance.GetTaskSession(State.TaskId);
			Hashtable state = selectSession.GetBusinessObject("session-state") as Hashtable;

			// get the group we are adding to the photo book
			if(state.Contains("current-input-source-collection"))
			{
				string relatedGroup = (string)state["current-input-source-collection"];
				_mike.InputTypesFilter = InputSourceFilter.InputFiles;
				return _mike.GetSources(relatedGroup);
			}

			return new IInputSource[] {};
		}

		/// <summary>
		/// how many pages are in the photo book object
		/// </summary>
		public int NumberOfPages
		{
			get 
			{
				if (_pbProdInstance == null)
					return 0;

				return _pbProdInstance.NumberofPagesInProduct;
			}
		}

		/// <summary>
		/// get the maximum number of pages that can be added to this photo book
		/// </summary>
		public int MaxNumberOfPages
		{
			get 
			{
				if (_pbProdInstance == null)
					return 0;

				if (IsDuplex)
				{
					// 1-sided and 2-sided(double) and 3-sided(premium) printing
					if (DetermineIfPremium())
                    {
						return PhotoBookHelper.Instance.Current_MaxPagesPerPremiumBook;
                    }
					else
                    {
						return PhotoBookHelper.Instance.Current_MaxPagesPerDuplexBook;
					}
				}
				else
                {
					return PhotoBookHelper.Instance.Current_MaxPagesPerSingleBook;
				}
			}
		}

		/// <summary>
		/// maximum number of images allowed per page
		/// </summary>
		public int MaxPicturesPerPage
		{
			get 
			{
				if (_pbProdInstance == null)
					return 0;

				return _pbProdInstance.MaxItemsPerPage;
			}
		}

		public bool MorePicturesPanelVisible
		{
			get {return _morePicturesPanelVisible;}
			set {_morePicturesPanelVisible = value;}
		}

		public bool ChangeBackgroundPanelVisible
		{
			get {return _changeBackgroundPanelVisible;}
			set {_changeBackgroundPanelVisible = value;}
		}

		public int EditPicturePanelPage
		{
			get {return _editPicturePanelPage;}
			set { _editPicturePanelPage = value; }
		}

		public bool IsDuplex
		{
			get { return _isDuplex; }
		}

		/// <summary>
		/// get the ON/OFF state from the hardware STONE code or PhotoBookHelper 
		/// </summary>
		public bool IsCutoutOn
		{
			get
			{
                PhotoBookHelper.CutOutHelper cutOutSettings = null;
                cutOutSettings = PhotoBookHelper.Instance.GetCutOutInfoForSize(_pbProdInstance.ProductID);
                
                return cutOutSettings.IsOn;
            }
        }

        public bool PrintPageNumbers
        {
            get 
            {
                return false;
            }
        }

        /// <summary>
        /// this is used on the preview screen to render a thick slightly transparent background down the left side of the photo book
        /// to indicate the binding of the product
        /// </summary>
        public bool ShowBindingMargin
        {
            get { return _showBindingMargin; }
        }
        public String PhotoBookName
        {
            get 
            {
                if (_pbProdInstance != null)
                {
                    return _pbProdInstance.ProductID;
                }
                else
                {
                    return " ";
                }
            }
        }

        public bool MyPicturesTheme
        {
            get 
            { 
                return State.Contains("my-pictures-theme-choice");
            }
        }

		/// <summary>
		/// gets the number of ProductInputHoles on the desired page.  A hole is a placeholder on the page that contains
		/// a position and rotation for the mask (contained in the product spec) and the image roi and other transform info
		/// for how the image is placed in the hole
		/// </summary>
		/// <param name="pageIndex"></param>
		/// <returns></returns>
		public int GetNumberOfPicturesOnPage(int pageIndex)
		{
			if (_pbProdInstance == null)
				return 0;

			return _pbProdInstance.GetPhotoBookPage(pageIndex).Holes.Count;
		}

        public ItemBatchInformation CurrentItemBatch
        {
            get
            {
                return _currentItemBatch;
            }
        }

        public List<IProductItem> CurrentProductItems
        {
            get { return _currentProductItems; }
        }

           public bool isPortrait
        {
            get
            {
                string usage = "";
                if(State.Contains("ProductUsage"))
                    usage = State["ProductUsage"].ToString();
                else
                    return false;

                if (usage.Contains("portrait"))
                    return true;
                else
                    return false;
            }
        }

        public bool isSquare
        {
            get
            {
                string usage = "";
                if(State.Contains("ProductUsage"))
                    usage = State["ProductUsage"].ToString();
                else
                    return false;

                if (usage.Contains("square"))
                    return true;
                else
                    return false;
            }
        }
		#endregion

		#region KpkFormController Overrides

        /// <summary>
        /// called when we enter the screen - can setup the state
        /// </summary>
        public virtual void EnteringForm()
		{
            if (!State.Contains("itembatch-information"))
            {
                _currentItemBatch = new ItemBatchInformation(State);
                State["itembatch-information"] = _currentItemBatch;
            }
            else
            {
                _currentItemBatch = State["itembatch-information"] as ItemBatchInformation;
            }

			// get the instance of the MIKE business object for the current session
			Velneto.PM.Common.Session.ISession selectSession = SessionManager.Instance.GetTaskSession(State.TaskId);
			_mike = selectSession.GetBusinessObject("mike") as MIKE;

			// get the CURRENTPRODUCTID to create the instance of the photo book product in MIKE
			String currPrductID = State["CURRENTPRODUCTID"].ToString();
			IProductInstance[] productInstances = _mike.GetProducts(currPrductID, State["application-name"].ToString());
			if (productInstances.Length > 0)
			{
				_pbProdInstance = productInstances[0] as IPhotoBookProductInstance;
			}

			if (productInstances.Length == 0 || _pbProdInstance == null)
			{
				_logger.LogErr("EnteringForm called, product instance not found in MIKE:  defaultProductID = " + currPrductID + 
																		"\r\n" + "State[application-name] = " + State["application-name"].ToString());
				throw new Exception("Product instance not found in MIKE!");
			}

            // set the cover type - if it exists
            string pbCover;
            if (State.Contains("PhotoBookFinishingCover"))
            {
                pbCover = State["PhotoBookFinishingCover"].ToString();
                _pbProdInstance.SetBookCover(pbCover);

                _logger.LogInfo("Finishing Instructions found " + pbCover);
            }
            else
            {
                _logger.LogInfo("No Finishing Instructions found");
            }

			// balance if this is a new photo book
			if (!_pbProdInstance.Balanced)
			{
				_pbProdInstance.BalanceProductsOnPages();
			}
            
			 // clear previously rendered images if comes in from the optimize screen
			if (State.Contains("photobook-rendered-images"))
			{
				_renderedImages = State["photobook-rendered-images"] as Dictionary<string, Image>;
			}
			else
			{
				_renderedImages = new Dictionary<string, Image>();
			}

			// If we are coming back from editing the Title Page, retrieve it's roi from the state
			if (State.Contains("titlepageroi"))
			{
				RoiInches = (Roi)State["titlepageroi"];
			}

            // determine the page dimensions from the product definition and the product usage
            ProductInfo.ProductDefinition currDefinition = ProductInfo.GetDefinition(_pbProdInstance.ProductID);
            double pageHeight, pageWidth;
            string productUsage = "";
            if (State.Contains("ProductUsage"))
            {
                productUsage = (string)State["ProductUsage"];
            }

            if (productUsage.Contains("landscape") == true)
            {
                pageHeight = Math.Min(currDefinition.PageWidth, currDefinition.PageHeight);
                pageWidth = Math.Max(currDefinition.PageWidth, currDefinition.PageHeight);
            }
            else
            {
                pageHeight = Math.Max(currDefinition.PageWidth, currDefinition.PageHeight);
                pageWidth = Math.Min(currDefinition.PageWidth, currDefinition.PageHeight);
            }

            _pageHeight = pageHeight;
            _pageWidth = pageWidth;

            // if we came back from the text page - update the roi 
            if (State.Contains("text-edit-viewport-roi"))
            {
                Roi roi = State["text-edit-viewport-roi"] as Roi;
                IEditImage ctsObj;
                IEditFormHelper helper;

                // get the roi from state
                ctsObj = State["image-to-edit"] as IEditImage;
                helper = ctsObj.BeginEdit(EditNames.TextName, true);
                helper.WriteNamedRoiParameter(ParameterNames.Viewport, null);
                ctsObj.EndEdit(true);

                helper = ctsObj.BeginEdit(EditNames.ProductInputCropName, false);
                helper.WriteNamedRoiParameter(ParameterNames.CropRegion, roi);
                ctsObj.EndEdit(true);

                State.Remove("text-edit-viewport-roi");
            }
            
            if (State.Contains("pb-zoom-crop-page-index"))
            {
                int? pageIndex = State["pb-zoom-crop-page-index"] as int?;
                State.Remove("pb-zoom-crop-page-index");

                _pbProdInstance.GetPhotoBookPage(pageIndex.Value).RecalculateLayout(false);

                // clear out all thumbnails and previews for that page - rerender
                RefreshLayoutsForPage(pageIndex.Value);
            }

            HandlePageBackgrounds();

			// since a page stays on a page the entire time - we need to set the current page to 0 or the first page
			_pbProdInstance.CurrentPageIndex = 0;

			// get the binding margin and width based on destination
			string destinationname = GetDestination();

			_showBindingMargin = PhotoBookHelper.Instance.ShowBindingMarginDestinationOverride(_pbProdInstance.ProductID, destinationname);

			if (_showBindingMargin)
			{
				_bindingMargin = PhotoBookHelper.Instance.Current_BindingMargin;
                State["AdditionalLeftKeepOutArea"] = _bindingMargin;
			}
			else
			{
				_bindingMargin = 0;
			}
			
			double binding = PhotoBookHelper.Instance.Current_BindingMargin;
			_bindingPercentage = binding / _pageWidth;
			
			_isDuplex = DetermineIfDuplex();

            CreateProductItemListWithoutVideo();

            State["AdditionalLeftKeepOutArea"] = _bindingMargin + _textKeepOutArea;
            State["AdditionalRightKeepOutArea"] = _textKeepOutArea;
		}

        public virtual bool IsVideoSource(int index)
        {
            bool isVideo = false;

            if (index < _currentItemBatch.Count)
            {
                IProductItem productItem = (_currentItemBatch as ItemBatchInformation).GetProductItem(index, 0);
                if (productItem != null)   //Fault Handling for NULL productItems
                {
                    try
                    {
                        isVideo = (productItem.InputSource.Source is VideoSource);
                    }
                    catch (Exception)
                    {
                        return true;
                    }
                }
            }

            return isVideo;
        }

        protected void CreateProductItemListWithoutVideo()
        {
            bool isVideo = false;
            List<IProductItem> productItems = new List<IProductItem>();


            for (int i = 0; i < _currentItemBatch.Count; i++)
            {
                isVideo = IsVideoSource(i);
                if (!isVideo)
                {
                    IProductItem tmp = _currentItemBatch[i];
                    productItems.Add(tmp);
                }               
            }
            _currentProductItems = productItems;
        }


		/// <summary>
		/// get the preview page from the guy that keeps track of pages / whatnot
		/// pageIndex is which page to render
		/// </summary>
		/// <param name="pageIndex">which page to render</param>
		public virtual void GetPreviewPage(int pageIndex)
		{
			try
			{
				_currentPreviewPage = pageIndex;
				
				// since a page stays on page the entire time - we need to set the current page to 0
				_pbProdInstance.CurrentPageIndex = pageIndex;

				IPhotoBookPage pageInfo = _pbProdInstance.GetPhotoBookPage(pageIndex);

				// make the request file for the specified page
				RequestPage(pageIndex, pageInfo, PREVIEW_SUFFIX);
			}
			catch (Exception e)
			{
				_logger.LogErr("Problem getting preview page " + e.ToString());
			}
		}

		/// <summary>
		/// get the thumbnail page from the guy that keeps track of pages
		/// pageIndex is which page to render
		/// </summary>
		/// <param name="pageIndex">index of the page to render</param>
		public virtual void GetThumbnailPage(int pageIndex)
		{
			GetThumbnailPage(pageIndex, true);
		}

		/// <summary>
		/// get the thumbnail page from the guy that keeps track of pages
		/// pageIndex is which page to render
		/// </summary>
		/// <param name="pageIndex">index of the page to render</param>
		public virtual void GetThumbnailPage(int pageIndex, bool isLowPriority)
		{
			try
			{
				_currentThumbnailPage = pageIndex;

                IPhotoBookPage tmp = _pbProdInstance.GetPhotoBookPage(pageIndex);

				RequestPage(pageIndex,tmp, THUMBS_SUFFIX, isLowPriority, false);
			}
			catch (Exception e)
			{
				_logger.LogErr("Problem getting preview page " + e.ToString());
			}
		}

		public void GetNextLayout(int pageIndex)
		{
			IPhotoBookPage pageInfo = _pbProdInstance.GetPhotoBookPage(pageIndex);

			pageInfo.UseNextLayout();

			// once one of the NGLU / layout controls is updated we need to update the other 2
			UpdatePageInfo(pageIndex);
		}

		public void GetPreviousLayout(int pageIndex)
		{
			IPhotoBookPage pageInfo = _pbProdInstance.GetPhotoBookPage(pageIndex);

			pageInfo.UsePreviousLayout();

			// once one of the NGLU / layout controls is updated we need to update the other 2
			UpdatePageInfo(pageIndex);

		}

		public void GetSpecificLayout(int pageIndex, int layoutIndex)
		{
			IPhotoBookPage pageInfo = _pbProdInstance.GetPhotoBookPage(pageIndex);

			for (int i = 0; i < pageInfo.NumberOfLayouts && pageInfo.LayoutIndex != layoutIndex; i++)
				pageInfo.UseNextLayout();

			// once one of the NGLU / layout controls is updated we need to update the other 2
			UpdatePageInfo(pageIndex);
		}

		public int GetCurrentLayoutIndex(int pageIndex)
		{
			int index = 0;

			IPhotoBookPage pageInfo = _pbProdInstance.GetPhotoBookPage(pageIndex);
			index = pageInfo.LayoutIndex;

			return index;
		}

		public void ShuffleLayout(int pageIndex)
		{
			IPhotoBookPage pageInfo = _pbProdInstance.GetPhotoBookPage(pageIndex);

			pageInfo.CycleInputs(true);

			// since we remain on the page update the binding margin - this is really needed?
			UpdatePageInfo(pageIndex);
		}

		public void UnShuffleLayout(int pageIndex)
		{
			IPhotoBookPage pageInfo = _pbProdInstance.GetPhotoBookPage(pageIndex);

			pageInfo.CycleInputs(false);

			// since we remain on the page update the binding margin - this is really needed?
			UpdatePageInfo(pageIndex);
		}

        public void SwapPicturesInPage(int pageIndex, 
                                        IProductInputHole sourcePicture,
                                        IProductInputHole destPicture)
        {
            // get the product input from the user source
            List<IProductCompoundInput> swapList = new List<IProductCompoundInput>();

            swapList.Add(sourcePicture.Input);
            swapList.Add(destPicture.Input);

           // swap the user product inputs - we may have problems with video images - but we have to let it go for now
            _pbProdInstance.GetPhotoBookPage(pageIndex).SwapInputs(swapList.ToArray());
            UpdatePageInfo(pageIndex);
        }

        public void MovePictureToPage(int sourcePage, IProductInputHole sourcePicture, int destPage)
        {
            IProductCompoundInput input = sourcePicture.Input;
            _pbProdInstance.GetPhotoBookPage(sourcePage).MyBook.RemoveInputFromPage(input, true, null);

            UpdatePageInfo(sourcePage);

            try
            {
                //insert the input in the new page.
                _pbProdInstance.GetPhotoBookPage(destPage).MyBook.InsertInput(destPage, input);
            }
            catch(ArgumentException ex)
            {
                _logger.LogErr("Error adding picture to page {0}: {1}", destPage, ex.ToString());
                //put the input back on the page it came from.
                _pbProdInstance.GetPhotoBookPage(sourcePage).MyBook.InsertInput(sourcePage, input);
            }
            UpdatePageInfo(destPage);
        }

        public void AddPictureToPage(IProductInputHole sourcePicture, int destPage)
        {
            IProductCompoundInput input = sourcePicture.Input;
            
            try
            {
                //insert the input in the new page.
                _pbProdInstance.GetPhotoBookPage(destPage).MyBook.InsertInput(destPage, input);
            }
            catch(ArgumentException ex)
            {
                _logger.LogErr("Error adding picture to page {0}: {1}", destPage, ex.ToString());
            }
            UpdatePageInfo(destPage);
        }

        public void AddPictureToPage(IProductCompoundInput prodInput, int destPage)
        {
            try
            {
                //insert the input in the new page.
				_pbProdInstance.GetPhotoBookPage(destPage).MyBook.InsertInput(destPage, prodInput);
            }
            catch (ArgumentException ex)
            {
                _logger.LogErr("Error adding picture to page {0}: {1}", destPage, ex.ToString());
            }
            UpdatePageInfo(destPage);

        }

        public IProductCompoundInput GetProductInputFromID(String identifier)
        {
            foreach (IProductCompoundInput prodInput in _pbProdInstance.GetPhotoBookPage().MyBook.UserInputs)
            {
                if (prodInput.ProductInputImage.UniqueID.Equals(identifier))
                {
                    return prodInput;
                }
            }
            return null;
        }

        public void DeletePictureFromPage(int sourcePage, IProductInputHole sourcePicture)
        {
            // Delete the picture from the source page
            _pbProdInstance.GetPhotoBookPage(sourcePage).MyBook.RemoveInputFromPage(sourcePicture.Input, true, null);
            UpdatePageInfo(sourcePage);
        }

        public IPhotoBookPage GetPhotoBookPage(int pageIndex)
        {
            return _pbProdInstance.GetPhotoBookPage(pageIndex);
        }

        public bool IsCoverPage(int pageIndex)
        {
            IPhotoBookPage p = _pbProdInstance.GetPhotoBookPage(pageIndex);
            return (this._pbProdInstance.IsCoverPage(p) || p.PageType == PhotoBookPageType.TrueBlankPage);
        }

        public PhotoBookPageType GetPhotoBookPageType(int pageIndex)
        {
            return _pbProdInstance.GetPhotoBookPage(pageIndex).PageType;
        }

        public int IndexOfFirstNonCoverPage
        {
            get
            {
                return _pbProdInstance.IndexOfFirstNonCoverPage;
            }
        }

        public string GetPhotoBookPageLabelText(int pageIndex)
        {
            //Default is the pagenumber
            string labelText = pageIndex.ToString();
            IPhotoBookPage photobookpage = _pbProdInstance.GetPhotoBookPage(pageIndex - 1);
            List<PhotoBookPageType> nonNumberedPageTypes;
            //If this is a cover page then set the page number text accordingly
            switch (photobookpage.PageType)
            {
                case PhotoBookPageType.Cover:
                    labelText = MediaSupport.Instance.GetTextString("CCov.Cover");
                    break;
                case PhotoBookPageType.InsideCover:
                    labelText = MediaSupport.Instance.GetTextString("CCov.InsideCover");
                    break;
                case PhotoBookPageType.InsideBackCover:
                    labelText = MediaSupport.Instance.GetTextString("CCov.InsideBackCover");
                    break;
                case PhotoBookPageType.BackCover:
                    labelText = MediaSupport.Instance.GetTextString("CCov.BackCover");
                    break;
                default:
                    nonNumberedPageTypes = new List<PhotoBookPageType>(new PhotoBookPageType[] { PhotoBookPageType.Cover, PhotoBookPageType.InsideCover });
                    if (this._pbProdInstance.HasPages(nonNumberedPageTypes))
                    {
                        labelText = (pageIndex - nonNumberedPageTypes.Count).ToString();
                    }
                    break;
            }
            return labelText;
        }

		/// <summary>
		/// added to allow the pages to be adjusted after blank pages are added
		/// </summary>
		/// <param name="newPageIndex">index of the page to be added to</param>
		public void AddBlankPage(int newPageIndex)
		{
			// clear out queue items
			RenderThread.Queue.DeleteAll(true);
			
			ClearStoredImages();

			for (int i = 0; i < _pbProdInstance.GetPhotoBookPage().MyBook.NumberOfPages; i++)
			{
				_pbProdInstance.GetPhotoBookPage(i).RecalculateLayout(true);
			}

			// insert the blank page
			_pbProdInstance.InsertPageAt(newPageIndex);
			
			// adjust the maximum number of items before we go the page - it has to be greater than the current image count or photo book G
			_pbProdInstance.SetMaxItems(this.ImagesAllowedIncludingAdditionalPages + 1);
		}

		/// <summary>
		/// we can't just add a page - we have to rebalance the book once the page is added and go fetch the pictures again
		/// </summary>
		public void AddPageAndRebalance()
		{
			// clear out queue items
			RenderThread.Queue.DeleteAll(true);
			
			// add the page
			_pbProdInstance.AddPage();
			
			// rebalance after the page addition
			_pbProdInstance.Balanced = false;
			_pbProdInstance.BalanceProductsOnPages(true);
			
			// clear out stored images if we rebalance
			ClearStoredImages();
			
			// adjust the maximum number of items before we go the page - it has to be greater than the current image count or photo book G
			_pbProdInstance.SetMaxItems(this.ImagesAllowedIncludingAdditionalPages + 1);
		}

		public void ClearAndReBalance()
		{
			// clear out queue items
			RenderThread.Queue.DeleteAll(true);

			// rebalance after the page addition
			_pbProdInstance.Balanced = false;
			_pbProdInstance.BalanceProductsOnPages();

			// clear out stored images if we rebalance
			ClearStoredImages();

			// force full screen un-optimization
			_relayout = true;
		}

		/// <summary>
		/// get the rendered image from the rendering module
		/// </summary>
		/// <param name="inputImage">specifically a user product input that we want to get the rendered images for</param>
		public virtual Image GetRenderedImageFromInput(IProductCompoundInput inputImage)
		{
			string identifierKey = inputImage.ProductInputImage.UniqueID;
			Image img = null;
			lock (_renderLock)
			{
				if (_renderedImages != null && _renderedImages.Count > 0 && _renderedImages.ContainsKey(identifierKey) && _renderedImages[identifierKey] != null)
				{
					img = _renderedImages[identifierKey];
				}
			}
			return img;
		}

		/// <summary>
		/// get the rendered image from the rendering module
		/// </summary>
		/// <param name="id">key of the rendered image</param>
		public virtual Image GetRenderedImage(String id)
		{
			Image img = null;
			lock (_renderLock)
			{
				if (_renderedImages != null && _renderedImages.Count > 0 && _renderedImages.ContainsKey(id) && _renderedImages[id] != null)
				{
					img = _renderedImages[id];
				}
			}
			return img;
		}

		/// <summary>
		/// disposes and clears all stored rendered images
		/// </summary>
		protected void ClearStoredImages()
		{
			lock (_renderLock)
			{
				try
				{
					foreach (Image img in _renderedImages.Values)
					{
						if (img != null)
						{
							img.Dispose();
						}
					}
					_renderedImages.Clear();
				}
				catch(Exception ex)
				{
					_logger.LogErr("ClearStoredImages: exception when disposing rendered images, exception: " + ex);
				}
			}
		}

		/// <summary>
		/// get the image of the current preview page
		/// </summary>
		public virtual Image GetImage(uint width, uint height)
		{
			_pbProdInstance.CurrentPageIndex = _currentPreviewPage;
			return _pbProdInstance.GetPageImage(width, height);
		}

		/// <summary>
		/// get the image of the given page
		/// </summary>
		public virtual Image GetImage(int pageIndex, uint width, uint height)
		{
			return _pbProdInstance.GetPageImage(pageIndex, width, height);
		}

        public virtual Image GetImageInActiveHole(int pageIndex, int holeIndex)
        {
			string id = _pbProdInstance.GetPhotoBookPage(pageIndex).Holes[holeIndex].Input.ProductInputImage.UniqueID;
			return GetRenderedImage(id);
        }

		/// <summary>
		/// sets up the size for making the pictures bigger and smaller
		/// </summary>
		public Size PreviewSize
		{
			set {_previewSize = value;}
		}

		/// <summary>
		/// this code calls in to the layout control to change a future layout and update the page info
		/// </summary>
		/// <param name="pageIndex">page to alter</param>
		/// <param name="sourcePicture">image that we want to alter</param>
		public int MakePictureBigger(int pageIndex, IProductInputHole sourcePicture)
		{
			int layoutIndex = _pbProdInstance.GetPhotoBookPage(pageIndex).LayoutIndex;
			try
			{
				_pbProdInstance.GetPhotoBookPage(pageIndex).MakeInputBigger(sourcePicture.Input);

				// once one of the NGLU / layout controls is updated we need to update the other 2
				UpdatePageInfo(pageIndex);
			}
			catch 
			{
				_logger.LogErr("Could not make photobook image bigger though button available");
			}
			return layoutIndex;
		}

		/// <summary>
		/// this code calls in to the layout control to change a future layout and update the page info
		/// </summary>
		/// <param name="pageIndex">page to alter</param>
		/// <param name="sourcePicture">image that we want to alter</param>
		public void MakePictureSmaller(int pageIndex, int layoutIndex, IProductInputHole sourcePicture)
		{
			try
			{
				_pbProdInstance.GetPhotoBookPage(pageIndex).MakeInputSmaller(sourcePicture.Input);

				// once one of the NGLU / layout controls is updated we need to update the other 2
				UpdatePageInfo(pageIndex);
			}
			catch
			{
				_logger.LogErr("Could not make photobook image smaller though button available");
			}
		}

		/// <summary>
		/// rotates user product input clockwise in 90 degree increments
		/// </summary>
		/// <param name="pageIndex"></param>
		/// <param name="pictureInfo"></param>
		public virtual void RotatePicture(int pageIndex, IProductInputHole pictureInfo)
		{
			if (pictureInfo != null)
			{
				IEditImage ctsObj = pictureInfo.Input.ProductInputImage;
                IEditFormHelper helper;

                if (_pbProdInstance.GetPhotoBookPage(pageIndex) is PhotoBookCTSPage)
                {
                    MIKE.RotateItem(ctsObj, 90, false);

                    helper = ctsObj.BeginEdit(EditNames.CropName, false);
                    helper.WriteNamedRoiParameter(ParameterNames.CropRegion, new Roi(0.0, 0.0, 1.0, 1.0));
                    ctsObj.EndEdit(true);
                }
                else
                {
                    MIKE.RotateItem(ctsObj, 90, true);
                }

				// re-render the image
				string identifierKey = pictureInfo.Input.ProductInputImage.UniqueID;

				RemoveRenderedImage(identifierKey);

				// signal a layout change
                _pbProdInstance.GetPhotoBookPage(pageIndex).RecalculateLayout(false);

				// clear out all thumbnails and previews for that page - rerender
				RefreshLayoutsForPage(pageIndex);
			}
		}

		/// <summary>
		/// go back to source selection
		/// </summary>
		public virtual void ChangeInput()
		{
			// clear out queue items
			RenderThread.Queue.DeleteAll(true);

			Navigate("getMorePictures");
		}

		/// <summary>
		/// go to the edit form to enhance the current source picture
		/// </summary>
		/// <param name="pageIndex"></param>
		/// <param name="pictureInfo"></param>
		public void EnhancePictureEdit(int pageIndex, IProductInputHole pictureInfo)
		{
			NavigateToEdit(pageIndex, pictureInfo, "autoEnhance");
		}

		/// <summary>
		/// the user wants to navigate to the edit page for the current picture
		/// </summary>
		/// <param name="pageIndex">index of the page of the picture beng edited</param>
		/// <param name="sourcePicture">The selected picture</param>
		public void RetouchPictureEdit(int pageIndex, IProductInputHole pictureInfo)
		{
			NavigateToEdit(pageIndex, pictureInfo, "retouch");
		}

		/// <summary>
		/// the user wants to navigate to the edit page for the current picture
		/// </summary>
		/// <param name="pageIndex">index of the page of the picture beng edited</param>
		/// <param name="sourcePicture">The selected picture</param>
		public void PetEyePictureEdit(int pageIndex, IProductInputHole pictureInfo)
		{
			NavigateToEdit(pageIndex, pictureInfo, "petEye");
		}

		/// <summary>
		/// the user wants to navigate to the edit page for the current picture
		/// </summary>
		/// <param name="pageIndex">index of the page of the picture beng edited</param>
		/// <param name="sourcePicture">The selected picture</param>
		public void RedEyePictureEdit(int pageIndex, IProductInputHole pictureInfo)
		{
			NavigateToEdit(pageIndex, pictureInfo, "redEye");
		}

		/// <summary>
		/// the user wants to navigate to the edit page for the current picture
		/// </summary>
		/// <param name="pageIndex">index of the page of the picture beng edited</param>
		/// <param name="sourcePicture">The selected picture</param>
		public void BritContPictureEdit(int pageIndex, IProductInputHole pictureInfo)
		{
			NavigateToEdit(pageIndex, pictureInfo, "britCont");
		}

		/// <summary>
		/// the user wants to navigate to the edit page for the current picture
		/// </summary>
		/// <param name="pageIndex">index of the page of the picture beng edited</param>
		/// <param name="sourcePicture">The selected picture</param>
		public void SepiaPictureEdit(int pageIndex, IProductInputHole pictureInfo)
		{
			NavigateToEdit(pageIndex, pictureInfo, "sepia");
		}

		/// <summary>
		/// the user wants to navigate to the edit page for the current picture
		/// </summary>
		/// <param name="pageIndex">index of the page of the picture beng edited</param>
		/// <param name="sourcePicture">The selected picture</param>
		public void ColorAdjustPictureEdit(int pageIndex, IProductInputHole pictureInfo)
		{
			NavigateToEdit(pageIndex, pictureInfo, "color");
		}

		/// <summary>
		/// the user wants to navigate to the edit page for the restore
		/// </summary>
		/// <param name="pageIndex">index of the page of the picture beng edited</param>
		/// <param name="sourcePicture">The selected picture</param>
		public void ColorRestoreEdit(int pageIndex, IProductInputHole pictureInfo)
		{
			NavigateToEdit(pageIndex, pictureInfo, "restore");
		}

		/// <summary>
		/// the user wants to navigate to the edit page for the current picture
		/// </summary>
		/// <param name="pageIndex">index of the page of the picture beng edited</param>
		/// <param name="sourcePicture">The selected picture</param>
		public void ZoomCropPictureEdit(int pageIndex, IProductInputHole pictureInfo)
		{
			// save the current page index to update later when we return
			State["pb-zoom-crop-page-index"] = pageIndex;
			NavigateToEdit(pageIndex, pictureInfo, "zoomCrop");
		}

		/// <summary>
		/// Wrapper to call cropping in the phtobook composition form to avoid patching in user input edits upon 
		/// preview.
		/// </summary>
		/// <param name="picture">the product input </param>
		/// <param name="roiValue">region to which cropping is to be applied</param>
		public void DoZoomPanEdit(IProductInputHole picture, Roi roiValue)
		{
			try
			{
				// Apply the edit model edits under a helper
				// until we change to a chained edit scenario.
				if (picture.Input.ProductInputImage.CurrentEdit == null)
				{
					IEditFormHelper helper = picture.Input.ProductInputImage.BeginEdit(EditNames.CropName, true);
					helper.WriteNamedRoiParameter(ParameterNames.CropRegion, roiValue);

					picture.Input.ProductInputImage.EndEdit(true);
				}
			}
			catch (Exception)
			{
				_logger.LogWarn("Going fast on zooming and tried to overlap");
			}

		}

		/// <summary>
		/// User wants to add text on a given picture
		/// </summary>
		public void AddPictureTextEdit(int pageIndex, IProductInputHole pictureInfo)
		{
			// clear out queue items
			RenderThread.Queue.DeleteAll(true);

			string navigation = "addText";
            State["image-to-edit"] = pictureInfo.Input as IEditImage;        

			// delete any rendered file - needed to regenerate the preview image on the PBC screen
			string identifierKey = pictureInfo.Input.ProductInputImage.UniqueID;
			RemoveRenderedImage(identifierKey);

			IEditImage ctsObj = pictureInfo.Input as IEditImage;
			if (ctsObj.EditIsInChain(EditNames.TextName))
			{
				navigation = "modifyText";
			}

            if (ctsObj.EditIsInChain(EditNames.CropName) || ctsObj.EditIsInChain(EditNames.ProductInputCropName))
            {
                IEditFormHelper cropHelper = null;
                Roi sourceViewRoiNormalized = null;
                if (ctsObj.EditIsInChain(EditNames.CropName))
                {
                    cropHelper = ctsObj.BeginEdit(EditNames.CropName, false);
                    sourceViewRoiNormalized = cropHelper.ReadNamedRoiParameter(ParameterNames.CropRegion);
                    ctsObj.RemoveEdit(EditNames.CropName);
                }
                else
                {
                    cropHelper = ctsObj.BeginEdit(EditNames.ProductInputCropName, false);
                    sourceViewRoiNormalized = cropHelper.ReadNamedRoiParameter(ParameterNames.CropRegion);
                    ctsObj.RemoveEdit(EditNames.ProductInputCropName);

                }
                ctsObj.EndEdit(true);

				IEditFormHelper helper = ctsObj.BeginEdit(EditNames.TextName, true);
                helper.WriteNamedRoiParameter(ParameterNames.Viewport, sourceViewRoiNormalized);

                State["text-edit-viewport-roi"] = sourceViewRoiNormalized;

                ctsObj.EndEdit(true);
            }

            Navigate(navigation);
        }

		/// <summary>
		/// gets the page edited on the preview screen and puts it in the state
		/// </summary>
		/// <param name="pageIndex"></param>
		/// <param name="renderedPage"></param>
		public void AddPageTextButtonClicked(int pageIndex, Image renderedPage)
		{
			// create file from the edited page 
			if (CreateRenderedPageFile(renderedPage, RENDERED_PAGE_FILENAME))
			{
				// clear out queue items
				RenderThread.Queue.DeleteAll(true);

				renderedPage.Dispose();

				// Add image to state
				FileImageSource renderedPageSource = new FileImageSource();
				renderedPageSource.OriginalFileName = RENDERED_PAGE_FILENAME;

                // set up the media object for the rendered page
                renderedPageSource.MediaObj = new InputMedia();
                renderedPageSource.MediaObj.MediaType = "IDS_PICTURE_EXCHANGE_KIOSK_DEVICE";

                ImageEdits renderedPageEdits = new ImageEdits(renderedPageSource);

				// Turn off enhancement mode so the original rendered pixels are untouched.
				renderedPageSource.OnRampEnhanceModeOverride = "None";

				// place in the state
                IEditImage editableImage = _pbProdInstance.GetPhotoBookPage(pageIndex) as IEditImage;
				State["image-to-edit"] = editableImage;
				State["pb-page-text-edit-index"] = (int?) pageIndex;

				// this is required when we change to top nav - adds image to the app base state
				State["currentPage"] = pageIndex;

				// form base handling --- perhaps more cleanly later
				SetupState();

				// tell the user this is not to be confused with picture text and go to the screen
				if (editableImage.EditIsInChain(EditNames.TextName))
				{
					Navigate("modifyPageText");
				}
				else
				{
					Navigate("addPageText");
				}
			}
			else
			{
				renderedPage.Dispose();
				throw new Exception("CreateRenderedPageFile() failed!");
			}
		}

        public ProductSelectionList GetPhotobookBackgrounds()
        {
            ProductSelectionList productSelectionList = (ProductSelectionList)State["product-selection-list"];
            return productSelectionList;
        }

		/// <summary>
		/// calls on main controller to navigate to the background screen
		/// </summary>
		public void ChangeBackground()
		{
			// clear out queue items
			RenderThread.Queue.DeleteAll(true);

			Navigate("changeBackground");
		}
		 
		/// <summary>
		/// Grab the IText from teh gPage and turn it into an Image for use by the EditTextView.
		/// </summary>
		/// <param name="maxDimension">Maximum longest dimension image to be returned.</param>
		/// <returns></returns>
		public Image GetPageTextImage(int page, int maxDimension)
		{
			Image img = null;
			IImageEditHelper helper = null;

			if (_pbProdInstance != null
				&& _pbProdInstance.NumberofPagesInProduct > page)
			{
                IEditImage editableImage = _pbProdInstance.GetPhotoBookPage(page) as IEditImage;
                if (editableImage.EditIsInChain(EditNames.TextName))
				{
					helper = _pbProdInstance.GetTextEditHelperForPage(page);
				}
			}

			if (helper != null)
			{
				TextHelper textHelper = helper as TextHelper;
				img = textHelper.GenerateImageOfText(maxDimension);
			}
			return img;
		}

		/// <summary>
		/// handles filling the margin with a transparent image to show the binding area
		/// </summary>
		/// <param name="previewWidth">width of the preview</param>
		/// <param name="previewHeight">height of the preview</param>
		/// <param name="pageIndex">index of the page</param>
		public Bitmap GetBindingMarginImage(int previewWidth, int previewHeight, int pageIndex)
		{
			const int MARGIN_PREVIEW_ALPHA = 175;

			int bindingWidth = (int)((double)previewWidth * _bindingPercentage);

			Bitmap baseImage = new Bitmap(previewWidth,
											previewHeight);

			Graphics renderGraphics = Graphics.FromImage(baseImage);

			Color col = Color.FromArgb(0, Color.White);
			SolidBrush brush = new System.Drawing.SolidBrush(col);

			// this clears the entire bitmap to transparent as a starting point
			renderGraphics.FillRectangle(brush, 0, 0, baseImage.Width, baseImage.Height);

			brush.Dispose();
			
			if (_showBindingMargin)
			{
				// set the color - draw the margin same color as background but transparent
				col = Color.FromArgb(MARGIN_PREVIEW_ALPHA, Color.White);
				SolidBrush alphaBrush = new System.Drawing.SolidBrush(col);

				// duplex or Booklet paper does not have a margin but it has a gutter in the center of the page
				if (IsDuplex && ((pageIndex + 1) % 2) == 0)
				{
					renderGraphics.FillRectangle(alphaBrush, baseImage.Width - bindingWidth, 0, bindingWidth, baseImage.Height);
				}
				else
				{
					renderGraphics.FillRectangle(alphaBrush, 0, 0, bindingWidth, baseImage.Height);
				}
				alphaBrush.Dispose();
			}

			// show page numbers on certain kiosks
			if (PrintPageNumbers)
			{
				Font pFont = new Font("Arial", 12);
				int pageNumber = pageIndex+1;
				SolidBrush pageNumberBrush = new SolidBrush(Color.Black);
				if (IsDuplex && (pageNumber % 2) == 0)
				{
					renderGraphics.DrawString(pageNumber.ToString(), pFont, pageNumberBrush, baseImage.Width - 25, baseImage.Height - 20);
				}
				else
				{
					renderGraphics.DrawString(pageNumber.ToString(), pFont, pageNumberBrush, 5, baseImage.Height - 20);
				}
				pageNumberBrush.Dispose();
				pFont.Dispose();
			}
			
			renderGraphics.Dispose();
			renderGraphics = null;

			return baseImage;
		}

		/// <summary>
		/// Determine if the current page of image can potentially be enlarged.
		/// </summary>
		/// <param name="pageIndex">index of the current page of images</param>
		/// <param name="pictureInfo">the current image</param>
		/// <returns></returns>
		public bool CanMakeBigger(int pageIndex, IProductInputHole pictureInfo)
		{
			bool canMakeBigger = false;

			try
			{
				canMakeBigger = _pbProdInstance.GetPhotoBookPage(pageIndex).CanMakeInputBigger(pictureInfo.Input);
			}
			catch (Exception)
			{
				canMakeBigger = false;
			}

			return canMakeBigger;
		}

		/// <summary>
		/// Determine if the current page of image can potentially be made smaller.
		/// </summary>
		/// <param name="pageIndex">index of the current page of images</param>
		/// <param name="pictureInfo">the current image</param>
		/// <returns></returns>
		public bool CanMakeSmaller(int pageIndex, IProductInputHole pictureInfo)
		{
			bool canMakeSmaller = false;

			try
			{
				canMakeSmaller = _pbProdInstance.GetPhotoBookPage(pageIndex).CanMakeInputSmaller(pictureInfo.Input);
			}
			catch (Exception)
			{
				canMakeSmaller = false;
			}

			return canMakeSmaller;
		}
		
		/// <summary>
		/// Turn on/off the Drop Shadow for a page
		/// </summary>
		public void SetEffectsDropShadowEnabled(int pageIndex, bool enabled)
		{
			_pbProdInstance.GetPhotoBookPage(pageIndex).EnableDropShadows = enabled;
		}

        public void SetEffectsBorderEnabled(int pageIndex, bool enabled)
        {
			_pbProdInstance.GetPhotoBookPage(pageIndex).EnableBorders = enabled;
        }

		/// <summary>
		/// Returns the DropShadow setting for a page
		/// </summary>
		public bool GetEffectsDropShadowEnabled(int pageIndex)
		{
			return _pbProdInstance.GetPhotoBookPage(pageIndex).EnableDropShadows;
		}

        public bool GetEffectsBorderEnabled(int pageIndex)
        {
			return _pbProdInstance.GetPhotoBookPage(pageIndex).EnableBorders;
        }

		public bool BlankPagesExist()
		{
			bool _haveBlankPages = false;
			for (int i = 0; i < _pbProdInstance.GetPhotoBookPage().MyBook.NumberOfPages; i++)
			{
				IPhotoBookPage page = _pbProdInstance.GetPhotoBookPage(i);
				if (!this.IsCoverPage(i))
				{
					if (page.Holes.Count == 0)
					{
						_haveBlankPages = true;
					}
				}
			}
			return _haveBlankPages;
		}

		public bool CanGetNextLayout(int pageIndex)
		{
			bool answer = true;
			return answer;
		}

		public bool CanGetPreviousLayout(int pageIndex)
		{
			bool answer = true;
			return answer;
		}

		public void ApplyBackground(int index)
		{
			ProductSelectionList productSelectionList = this.GetPhotobookBackgrounds();
			ProductSelectionItem selectionItem = productSelectionList.Item(index);

		    _pbProdInstance.GetPhotoBookPage().BackgroundUserImage = null;
		    _pbProdInstance.GetPhotoBookPage().Background = CreatePhotobookBackground(selectionItem);
		}

        public void ApplyBackground(int index, int pageIndex)
        {
            ProductSelectionList productSelectionList = this.GetPhotobookBackgrounds();
            ProductSelectionItem selectionItem = productSelectionList.Item(index);

            _pbProdInstance.GetPhotoBookPage(pageIndex).BackgroundUserImage = null;
            _pbProdInstance.GetPhotoBookPage(pageIndex).Background = CreatePhotobookBackground(selectionItem);
        }

		public IBackground CreatePhotobookBackground(ProductSelectionItem item)
		{
			string backgroundSpec = item.SpecFileName;
		    backgroundSpec = Velneto.RetailPlatform.Config.PathAccessor.Qualify(backgroundSpec);
		    backgroundSpec = backgroundSpec.Substring(0, backgroundSpec.LastIndexOf(".")) + ".101";
		    
            Background photobookBackground = new Background(Languages.Current, item.ProductID, item.UIName, backgroundSpec, null);
            return photobookBackground;
		}

		public Theme CreatePhotobookTheme()
		{
			ProductSelectionList backgroundList = this.GetPhotobookBackgrounds();
            List<IBackground> products = new List<IBackground>();

			for (int i = 0; i < backgroundList.Count; i++)
			{
				ProductSelectionItem item = backgroundList.Item(i);

			    string backgroundSpec = this.GetPhotobookBackgrounds().Item(i).SpecFileName;
			    backgroundSpec = Velneto.RetailPlatform.Config.PathAccessor.Qualify(backgroundSpec);
			    backgroundSpec = backgroundSpec.Substring(0, backgroundSpec.LastIndexOf(".")) + ".101";

			    Background photobookBackground = new Background(Languages.Current,
			                                                    this.GetPhotobookBackgrounds().Item(i).ProductID,
			                                                    this.GetPhotobookBackgrounds().Item(i).UIName,
			                                                    backgroundSpec, null);

				products.Add(photobookBackground);
			}

            Theme theme = new Theme(Languages.Current, "string1", "string2", products);
			return theme;
		}

		public IBackground CreatePhotobookPictureTheme(string filename)
        {
			Background simpleTheme = new Background(Languages.Current, "myImage", "myImage", filename, null);
			return simpleTheme;
		}
        #endregion
	
		#region Form Base Override code
        /// <summary>
        /// public method
        /// </summary>
        public override void HandleAction()
		{
			_pageLayoutThread = null;
			// setup the state for the next screen
			SetupState();
			DeleteBlankPages();

			// clear out queue items
			RenderThread.Queue.DeleteAll(true);

			base.HandleAction();
		}

        /// <summary>
        /// public method
        /// </summary>
        public override void HandlePrevious()
		{
			// clear out queue items
			RenderThread.Queue.DeleteAll(true);
			
			base.HandlePrevious();
		}

        /// <summary>
        /// public method
        /// </summary>
        public override bool HandleStartOver()
		{
			// clear out queue items
			RenderThread.Queue.DeleteAll(true);
			
			return base.HandleStartOver();
		}

        /// <summary>
        /// public method
        /// </summary>
        public override void HandleTimeout()
		{
			base.HandleTimeout();			
		}
		#endregion

		#region Protected and Private Methods
		// Properties
		protected int ImagesAllowedIncludingAdditionalPages
		{
			get
			{
                try
                {
				    if (_isDuplex)
					    return _pbProdInstance.MaxItemsPerPage * (_pbProdInstance.NumberofPagesInProduct - 1);
				    else
					    return _pbProdInstance.MaxItemsPerPage * (_pbProdInstance.NumberofPagesInProduct - 1);
                }
                catch (System.Exception e)
                {
                    _logger.LogErr("Exception caught: " + e.Message);
                    _logger.LogErr("isDuplex=" + _isDuplex);
                    if (_pbProdInstance == null)
                        _logger.LogErr("_PhotoBookProductInstance was null");
                    else
                        _logger.LogErr("_PhotoBookProductInstance.Identifier=" + _pbProdInstance.Identifier.InstanceID + "\r\n" +
                                       "_PhotoBookProductInstance.Type=" + _pbProdInstance.GetType().ToString() + "\r\n" +
                                       "_PhotoBookProductInstance.ProductID=" + _pbProdInstance.ProductID + "\r\n" +
                                       "_PhotoBookProductInstance.NumberOfItemsInProduct=" + _pbProdInstance.NumberOfItemsInProduct + "\r\n" +
                                       "_PhotoBookProductInstance.WorkflowName=" + _pbProdInstance.WorkflowName);
                    _logger.LogErr("Stack:\r\n" + e.StackTrace);
                    throw new Exception("Unrecoverable Exception");
                }
			}

		}

		protected virtual IProductItem CreateNewItem(int imageIndex)
		{
            IProductItem newBackground = null;

            string destinationname = (string)(object)State["Destination"];
            string applicationName = State["application-name"].ToString();

			try
			{
                newBackground = _mike.CreateItem(CurrentProductItems[imageIndex],
                                        InputSources()[imageIndex],
                                        "Write1toDisk",
                                        destinationname,
                                        applicationName);
			}
			catch (Exception ex)
			{
				_logger.LogErr("FormTitlePageComposition: Error adding the copy of the title page images image source to Mike" + ex);
			}

			return newBackground;
		}
		private void DeleteBlankPages()
		{
			int i = 0;
			int numPages = _pbProdInstance.GetPhotoBookPage().MyBook.NumberOfPages;
			bool haveBlankPages = false;
			// remove blank content pages, walking backwards so that removing a page does not shift the pages still to check
			for (i = (numPages - 1); i >= 0; i--)
			{
				if (_pbProdInstance.GetPhotoBookPage(i).PageType == PhotoBookPageType.ContentPage || 
					_pbProdInstance.GetPhotoBookPage(i).PageType == PhotoBookPageType.ContentUnspecified)
				{
					if (_pbProdInstance.GetPhotoBookPage(i).Holes.Count == 0)
					{
						haveBlankPages = true;
						_pbProdInstance.GetPhotoBookPage(i).MyBook.RemovePage(i);
					}
				}
			}
			if (haveBlankPages)
			{
				ClearStoredImages();
			}

			// we have to reset the maximum number for photo book to work - set that up here as well with the photo count
			// adjust the maximum number of items before we go the page - it has to be greater than the current image count or photo book G
			_pbProdInstance.SetMaxItems(this.ImagesAllowedIncludingAdditionalPages + 1);
			_currentPreviewPage = 0;
			_currentThumbnailPage = 0;
		}

		/// <summary>
		/// Method to set up the state prior to moving to the next screen
		/// </summary>
		private void SetupState ()
		{
			// pass the rendered images to the next screen
			State["photobook-rendered-images"] = _renderedImages;
		}

		/// <summary>
		/// used for forcing a refresh of thumbnails and previews - example : move texted picture between pages
		/// </summary>
		/// <param name="pageIndex">index of the page to refresh</param>
		public void RefreshLayoutsForPage(int pageIndex)
		{
			UpdatePageInfo(pageIndex);
		}

		/// <summary>
		/// story 150 - needs to check if an image with the same key (image uid) exists in the store of rendered images
		/// if it exists - it has to be removed to get the new reflected image in the code
		/// </summary>
		/// <param name="identifierKey">key in the rendered image dictionary</param>
		protected virtual void RemoveRenderedImage(string identifierKey)
		{
			Image image;
			lock (_renderLock)
			{
				if (_renderedImages.ContainsKey(identifierKey))
				{
					image = _renderedImages[identifierKey];
					_renderedImages.Remove(identifierKey);
					if (image != null)
					{
						image.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// navigate to the edit menu
		/// </summary>
		/// <param name="pageIndex"></param>
		/// <param name="pictureInfo"></param>
		/// <param name="editNavigation"></param>
		private void NavigateToEdit(int pageIndex, IProductInputHole pictureInfo, string editNavigation)
		{
			if (pictureInfo != null)
			{
				// clear out queue items
				RenderThread.Queue.DeleteAll(true);

				// get the image within the IProductInputHole to be editted and place it in the state
                State["image-to-edit"] = pictureInfo.Input as IEditImage;
				IProductItem productItem = _pbProdInstance.GetProductItemForUserInput(pictureInfo.Input);
				State["item-to-edit"] = productItem;
				
				// delete any rendered file - needed to regenerate the preview image on the PBC screen
				string identifierKey = pictureInfo.Input.ProductInputImage.UniqueID;

				RemoveRenderedImage(identifierKey);

				// navigate to the edit screen
				Navigate(editNavigation);
			}
		}

		private void HandlePageBackgrounds()
		{
			if (State.Contains("changed-creative-set"))
			{
				State.Remove("changed-creative-set");

				if (_themeSelectionList != null)
				{
					_themeSelectionList.Clear();
					_themeSelectionList = null;
				}
			}

			if (State.Contains("product-selection-item"))
			{
				ProductSelectionItem item = State["product-selection-item"] as ProductSelectionItem;

				_pbProdInstance.GetPhotoBookPage(this._currentPreviewPage).BackgroundUserImage = null;
				_pbProdInstance.GetPhotoBookPage(this._currentPreviewPage).Background = CreatePhotobookBackground(item);
				State.Remove("product-selection-item");
			}

			// handler for picture context menu - not sure why we can't just look for a state key rather than 2 distinct statekeys but
			// that is the way the other picture stuff was written
			else if (State.Contains("context-image-selected"))
			{
				IInputSource inputSource = State["context-image-selected"] as IInputSource;
				State.Remove("context-image-selected");

				// add the selected image to the page.
				if (inputSource != null)
				{

					IProductInputImage backgroundImage = null;
					FileImageSource newBackgroundSource = new FileImageSource(inputSource.Source.OriginalFileName);
					//BUG Fix 14862  
                    newBackgroundSource.MediaObj = inputSource.Source.MediaObj;
					backgroundImage = new ProductEdits(new ImageEdits(newBackgroundSource));

					_pbProdInstance.GetPhotoBookPage(_currentPreviewPage).BackgroundUserImage = backgroundImage;
				}
			}		
		}

		public void ApplyPictureToBackground(int imageIndex)
		{
			IProductItem newTouchTheme = CreateNewItem(imageIndex);
			_pbProdInstance.AddBackgroundProductItem(newTouchTheme, _currentPreviewPage);

            ApplyPhotobookBackgroundEdits(_pbProdInstance.GetPhotoBookPage(_currentPreviewPage).BackgroundUserImage);
		}

		public void ApplyPictureToBackground(int imageIndex, int pageIndex)
		{
			IProductItem newTouchTheme = CreateNewItem(imageIndex);
			_pbProdInstance.AddBackgroundProductItem(newTouchTheme, pageIndex);

            ApplyPhotobookBackgroundEdits(_pbProdInstance.GetPhotoBookPage(pageIndex).BackgroundUserImage);
		}

        private void ApplyPhotobookBackgroundEdits(IProductInputImage editableImage)
        {
            if (State.Contains("my-pictures-theme-choice"))
            {
                MyPicturesThemeChoice choice = (MyPicturesThemeChoice)State["my-pictures-theme-choice"];
                switch (choice)
                {
                    case MyPicturesThemeChoice.BlackAndWhite:
						if (editableImage.EditIsInChain(EditNames.BWSepiaName))
						{
							// clear out bw/sepia edit
							editableImage.BeginEdit(EditNames.BWSepiaName, true);
							editableImage.RemoveEdit(EditNames.BWSepiaName);
							editableImage.EndEdit(true);
						}

						IEditFormHelper helper = editableImage.BeginEdit(EditNames.BWSepiaName, true);
                        helper.WriteNamedBoolParameter(ParameterNames.IsSepia, false);
                        editableImage.EndEdit(true);
                        break;
                    case MyPicturesThemeChoice.Sepia:
						if (editableImage.EditIsInChain(EditNames.BWSepiaName))
						{
							// clear out bw/sepia edit
							editableImage.BeginEdit(EditNames.BWSepiaName, true);
							editableImage.RemoveEdit(EditNames.BWSepiaName);
							editableImage.EndEdit(true);
						}

						// now apply the sepia edit
						IEditFormHelper helper2 = editableImage.BeginEdit(EditNames.BWSepiaName, true);
                        helper2.WriteNamedBoolParameter(ParameterNames.IsSepia, true);
                        editableImage.EndEdit(true);
                        break;
                    case MyPicturesThemeChoice.FullColor:
						if (editableImage.EditIsInChain(EditNames.BWSepiaName))
						{
							// clear out bw/sepia edit
							editableImage.BeginEdit(EditNames.BWSepiaName, true);
							editableImage.RemoveEdit(EditNames.BWSepiaName);
							editableImage.EndEdit(true);
						}
						
						// now adjust the background opacity
						_pbProdInstance.GetPhotoBookPage().BackgroundOpacity = 0.5d;
                        break;
                    default:
                        // restore to original
						if (editableImage.EditIsInChain(EditNames.BWSepiaName))
						{
							// clear out bw/sepia edit
							editableImage.BeginEdit(EditNames.BWSepiaName, true);
							editableImage.RemoveEdit(EditNames.BWSepiaName);
							editableImage.EndEdit(true);
						}
						// set the background opacity
						_pbProdInstance.GetPhotoBookPage().BackgroundOpacity = 0.5d;
                        break;
                }
            }
        }

		/// <summary>
		/// picks the user image used to represent the background of a page
		/// </summary>
		/// <param name="page"></param>
		/// <returns></returns>
		protected virtual IProductInputImage CreateBackgroundFileFromPage(IPhotoBookPage page)
		{
			IProductInputImage result = null;

			double width = 0;
			double height = 0;

			// determine the aspect ratio of this page since we rotate the jpgs now
			if ((_pageHeight) < (_pageWidth))
			{
				// horizontal - find the BIGGEST WIDTH
				foreach (IProductInputHole hole in page.Holes)
				{
					if (hole.Input != null)
					{
						width = hole.ImageNormalizedRoi.Width;
						height = hole.ImageNormalizedRoi.Height;

						if (Math.Max(width, height) == width)
						{
							result = hole.Input.ProductInputImage;
							break;
						}
					}
				}

			}
			else
			{
				// vertical - find the BIGGEST HEIGHT
				foreach (IProductInputHole hole in page.Holes)
				{
					if (hole.Input != null)
					{
						width = hole.ImageNormalizedRoi.Width;
						height = hole.ImageNormalizedRoi.Height;

						if (Math.Max(width, height) == height)
						{
							result = hole.Input.ProductInputImage;
							break;
						}
					}
				}
			}

			// other checks and an inevitable first picture trigged background would be based on the first hole
			if (result == null &&
				page.Holes.Count > 0)
			{
				if (page.Holes[0].Input != null)
				{
					result = page.Holes[0].Input.ProductInputImage;
				}
				else
				{
					result = page.MyBook.UserInputs[0].ProductInputImage;
				}
			}

			return result;
		}

        /// <summary>
        /// Gets width and height from the image chain to derive the orientation of the image
        /// </summary>
        /// <param name="prodEdits">intput source image for the page.</param>
        /// <param name="width">ref this gets width.</param>
        /// <param name="height">ref this gets height.</param>
        private void GetWidthAndHeightFromImageChain(ProductEdits prodEdits, out double width, out double height)
        {
            ITransform chain = null;
            width = 0;
            height = 0;

            try
            {
                chain = prodEdits.GetChain(Velneto.RetailPlatform.Imaging.Common.ColorSpaceNames.Srgb8, Velneto.RetailPlatform.Imaging.Common.ImageSize.Original, null);
                IMXNOPOPERATIONCTRLLib.IImxTransform chainControl = chain.Xform as IMXNOPOPERATIONCTRLLib.IImxTransform;
                width = chainControl.GetWidth(0);
                height = chainControl.GetHeight(0);
            }
            catch (Exception ex)
            {
                _logger.LogErr("GetWidthAndHeightFromImageChain() error: " + ex.ToString());
                throw ex;
            }
            finally
            {
                if (chain != null)
                {
                    chain.Release();
                }
            }
        }

		protected void RequestPage(int pageIndex, IPhotoBookPage pageInfo, string renderType)
		{
			RequestPage(pageIndex, pageInfo, renderType, false, false);
		}

		protected void RequestPage(IPhotoBookPage pageInfo, string renderType, bool isTitlePage)
		{
			RequestPage(0, pageInfo, renderType, false, isTitlePage);
		}

		/// <summary>
		/// here's where we fetch the images - preview/thumbs/whatnot
		/// </summary>
		/// <param name="pageIndex"></param>
		/// <param name="page"></param>
		/// <param name="renderType"></param>
		/// <param name="isLowPriority"></param>
		/// <param name="isTitlePage"></param>
		protected virtual void RequestPage(int pageIndex, IPhotoBookPage page, string renderType, bool isLowPriority, bool isTitlePage)
		{
			bool doRender = true;

			lock (_pageRequestLock)
			{
				if (renderType == PREVIEW_SUFFIX)
				{
					RenderThread.Queue.Delete(State["application-name"].ToString() + renderType);
				}

                if (renderType == PREVIEW_PASSIVE_SUFFIX)
                {
                    RenderThread.Queue.Delete(State["application-name"].ToString() + renderType);
                }
				
				try
				{
					// Renders the background for the page
					MyPageRenderRequest2 backgroundRenderRequest = null;
					RenderRequest.RenderDoneHandler renderHandler = null;

					if (renderType == PREVIEW_SUFFIX)
					{
						string sKey = pageIndex.ToString() + PREVIEW_SUFFIX;
						if (_renderedImages != null && _renderedImages.ContainsKey(sKey))
						{
							// must dispose of image and remove it from dictionary
							this.RemoveRenderedImage(sKey);
						}
						renderHandler = new RenderRequest.RenderDoneHandler( this.PreviewRenderDone );
					}
                    else if (renderType == PREVIEW_PASSIVE_SUFFIX)
                    {
                        string sKey = pageIndex.ToString() + PREVIEW_PASSIVE_SUFFIX;
                        if (_renderedImages != null)
                        {
                            if(_renderedImages.ContainsKey(sKey))
                            {
                                this.FirePreviewPageReady(pageIndex, GetRenderedImage(sKey));
                                doRender = false;
                            }
                            else
                            {
                                renderHandler = new RenderRequest.RenderDoneHandler(this.PreviewPassiveRenderDone);
                            }
                        }
                        
                    }
					else
					{
						renderHandler = new RenderRequest.RenderDoneHandler( this.ThumbnailRenderDone );
					}

					if (doRender)
					{
						// Renderer can take any object that implements the IRenderable interface.  At this point, the only
						// objects that implement this are the page (that renders the background) and the user product
						// input (which renders the user product options for that input).
						IRenderable renderable = page as IRenderable;
						if (renderable == null)
						{
							_logger.LogInfo("RequestPage - a null product item was returned. Trying the next picture.");
						}

						backgroundRenderRequest = CreateRenderRequest(renderable, renderHandler, pageIndex, renderType);

						if (isLowPriority && !renderType.Contains(PREVIEW_SUFFIX))
						{
							backgroundRenderRequest.Priority = 20;
						}
						else
						{
							backgroundRenderRequest.Priority = 10;
						}

						RenderThread.Queue.Add(backgroundRenderRequest);

						if (renderType == PREVIEW_SUFFIX)
						{
							// figure out what the image count is on this page and set up to render them all
							if (!isTitlePage || page.Holes[0].Input != null)
							{
								for (int i = 0; i < page.Holes.Count; i++)
								{
									string id = page.Holes[i].Input.ProductInputImage.UniqueID;

									if (!(_renderedImages != null && 
										_renderedImages.ContainsKey(id)))
									{
										IRenderable inputRenderable = _pbProdInstance.GetPhotoBookPage(pageIndex).Holes[i].Input as IRenderable;
										backgroundRenderRequest = CreateRenderRequest(inputRenderable, renderHandler, pageIndex, i, renderType);
										RenderThread.Queue.Add(backgroundRenderRequest);
									}
								}
							}
						}
					}
				}
				catch (Exception)
				{
				}

				// in case the message comes back blank - generate a CTSPage with the constructed background information but no user product input
				if (page.Background == null &&
					page.BackgroundUserImage == null)
				{
					IProductInputImage newBackgroundImage = CreateBackgroundFileFromPage(_pbProdInstance.GetPhotoBookPage(pageIndex));
					_pbProdInstance.GetPhotoBookPage(pageIndex).BackgroundUserImage = newBackgroundImage;
					_pbProdInstance.GetPhotoBookPage(pageIndex).BackgroundOpacity = 0.5;
				}
			}

		}

		/// <summary>
		/// converts a IRenderable + a callback to a RenderRequest - can be standard for several calls
		/// </summary>
		/// <param name="renderable"></param>
		/// <param name="renderDoneHander"></param>
		/// <returns></returns>
		protected virtual MyPageRenderRequest2 CreateRenderRequest(IRenderable renderable,
																RenderRequest.RenderDoneHandler renderDoneHander,
																int pageIndex,
																string renderType)
		{
			uint maximumWidth = MAXSZ_THUMB;

			// the preview image is larger than the other images
			if (renderType == PREVIEW_SUFFIX)
			{
                if (IsCoverPage(pageIndex))
                {
                    maximumWidth = MAXSZ_PREVIEW_COVER;
                }
                else
                {
                    maximumWidth = MAXSZ_PREVIEW;
                }
			}
            else if (renderType == PREVIEW_PASSIVE_SUFFIX)
            {
                maximumWidth = MAXSZ_PASSIVE;
            }

			MyPageRenderRequest2 backgroundRenderRequest = new MyPageRenderRequest2(State["application-name"].ToString() + renderType,
																				renderable,
																				renderDoneHander,
																				maximumWidth);
			backgroundRenderRequest.InputRes = ImageSize.Original;

			// set up to exclude the byte arrays that tell the EditListener to include a crop edit
			if (renderType == PREVIEW_SUFFIX)
			{
				backgroundRenderRequest.EditExclusions = EditNames.CropName + "," + EditNames.ProductInputCropName + "," + EditNames.TextName;
			}
			else
			{
				backgroundRenderRequest.EditExclusions = EditNames.CropName + "," + EditNames.ProductInputCropName;
			}

			// set up to add the request back into the main controller and capture the appropriate rendered image
			backgroundRenderRequest.PageIndex = pageIndex;

			return backgroundRenderRequest;
		}

		/// <summary>
		/// converts a IRenderable + a callback to a RenderRequest - can be standard for several calls
		/// </summary>
		/// <param name="renderable"></param>
		/// <param name="renderDoneHander"></param>
		/// <returns></returns>
		protected MyPageRenderRequest2 CreateRenderRequest(IRenderable renderable,
														RenderRequest.RenderDoneHandler renderDoneHander,
														int pageIndex,
														int imageIndex,
														string renderType)
		{
			// set up to add the request back into the main controller and capture the appropriate rendered image
			MyPageRenderRequest2 backgroundRenderRequest = new MyPageRenderRequest2(
				State["application-name"].ToString() + renderType, 
				renderable, 
				renderDoneHander, 
				0);

			backgroundRenderRequest.InputRes = ImageSize.Normal;
			backgroundRenderRequest.Priority = 0;

			// set up to exclude the byte arrays that tell the EditListener to include a crop edit
			backgroundRenderRequest.EditExclusions = EditNames.CropName + "," + EditNames.ProductInputCropName;
			backgroundRenderRequest.PageIndex = pageIndex;
			backgroundRenderRequest.ImageIndex = imageIndex;
			backgroundRenderRequest.IsBackground = false;

			return backgroundRenderRequest;
		}

		/// <summary>
		/// creates a product item in MIKE for the given input source
		/// </summary>
		/// <param name="currentImage"></param>
		/// <returns></returns>
		protected Velneto.PM.MIKEObjects.IProductItem CreateProductItem(IInputSource currentImage)
		{
			Velneto.PM.MIKEObjects.IProductItem newTouchTheme = null;

		    String destinationname = GetDestination();

		    if (destinationname != null)
		    {
                try
                {
                    newTouchTheme = _mike.CreateItem(null,
				                                    currentImage,
				                                    _pbProdInstance.ProductID,
				                                    destinationname,
				                                    State["application-name"].ToString());
                }
                catch (Exception ex)
                {
                    // ignoring this exception as caller can handle null and do nothing
                    _logger.LogErr("CreateProductItem() exception trying to get create background, trying Mike GetItems() ex= " + ex.ToString());
                }
            }
            else
            {
                _logger.LogErr("CreateProductItem - ProductDestinations unavailable = " + _pbProdInstance.ProductID + "  " + _pbProdInstance.ProductMediaType);
            }

            return newTouchTheme;
		}

		#region Title Page Handling
		// Title Page Helper Methods
		public Roi RoiInches
		{
			get {return _titleImageRoiInches;}
			set { _titleImageRoiInches = value;}
		}	
		#endregion

		protected void UpdatePageInfo(PageInfo pageInfo, int pageIndex)
		{
		}

		public bool HasPageBackground(int index)
		{
			return (_pbProdInstance.GetPhotoBookPage(index).Background != null
				|| _pbProdInstance.GetPhotoBookPage(index).BackgroundUserImage != null);
		}

        protected void UpdatePageInfo(int pageIndex)
        {
        }


		/// <summary>
		/// Determine if this product is a duplex product.
		/// </summary>
		/// <returns></returns>
		protected virtual bool DetermineIfDuplex()
		{
			string destinationname = GetDestination();
			
			string dupStr = DestinationMgr.Mgr.GetPropertyForDestination(destinationname, "Duplex");
			if (dupStr == null) return false;
			
			if (!dupStr.ToLower().Equals("true")) return false;

			return true;
		}

		/// <summary>
		/// Determine if this product is a premium product that allows 36(4X9 panels) pages.
		/// </summary>
		/// <returns></returns>
		protected virtual bool DetermineIfPremium()
		{
			string destinationname = GetDestination();
			
			string strPrem = DestinationMgr.Mgr.GetPropertyForDestination(destinationname, "Premium");
			if (strPrem == null) return false;
			
			if (!strPrem.ToLower().Equals("true")) return false;

			return true;
		}

        #region Thumbnail / Preview Render call backs - internal code
        
        /// <summary>
        /// this is the handler when the preview is done rendering
        /// </summary>
        /// <param name="req"></param>
        /// <param name="renderInfo"></param>
        protected void PreviewRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
		{
			MyPageRenderRequest2 request = req as MyPageRenderRequest2;
			if (request == null)
			{
				return;
			}

			// remove the RenderDoneHandler!
			request.OnRenderDone -= new RenderRequest.RenderDoneHandler(PreviewRenderDone);

			lock (_renderLock)
			{
				Image renderedImage;
				if (renderInfo.Status == RenderRequest.RenderState.Complete)
				{
					renderedImage = renderInfo.RenderedImage;
				}
				else
				{
					renderedImage = null;
				}

				if (request.IsBackground == true)
				{
					int pageIndex = request.PageIndex;
					String key = pageIndex + PREVIEW_SUFFIX;
					_renderedImages.Add(key, renderedImage);
				}
				else
				{
					string key = _pbProdInstance.GetPhotoBookPage(request.PageIndex).Holes[request.ImageIndex].Input.ProductInputImage.UniqueID;
					_renderedImages[key] = renderedImage;
				}
				if (              NumberPicturesRenderedDone(_renderedImages, request.PageIndex, _pbProdInstance.GetPhotoBookPage(request.PageIndex).Holes.Count)
					&& BackgroundRendered(_renderedImages, request.PageIndex + PREVIEW_SUFFIX)
					|| IsCoverPage(request.PageIndex))
				{
					FirePreviewPageReady(request.PageIndex, GetRenderedImage(request.PageIndex + PREVIEW_SUFFIX));
				}
			}
		}

        /// <summary>
        /// this is the handler when the passive preview is done rendering
        /// 
        /// </summary>
        /// <param name="req"></param>
        /// <param name="renderInfo"></param>
        protected void PreviewPassiveRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
        {
            MyPageRenderRequest2 request = req as MyPageRenderRequest2;
            if (request == null)
            {
                return;
            }

            // remove the RenderDoneHandler!
            request.OnRenderDone -= new RenderRequest.RenderDoneHandler(PreviewPassiveRenderDone);

            lock (_renderLock)
            {
                Image renderedImage;
                if (renderInfo.Status == RenderRequest.RenderState.Complete)
                {
                    renderedImage = renderInfo.RenderedImage;
                }
                else
                {
                    renderedImage = null;
                }

                if (request.IsBackground == true)
                {
                    int pageIndex = request.PageIndex;
                    String key = pageIndex + PREVIEW_PASSIVE_SUFFIX;
                    _renderedImages.Add(key, renderedImage);
                }

                this.FirePreviewPageReady(request.PageIndex, GetRenderedImage(request.PageIndex + PREVIEW_PASSIVE_SUFFIX));
            }
        }

		/// <summary>
		/// this is the handler when the thumbnail is done rendering
		/// </summary>
		/// <param name="req"></param>
		/// <param name="renderInfo"></param>
		protected void ThumbnailRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
		{
			MyPageRenderRequest2 request = req as MyPageRenderRequest2;
			if (request == null)
				return;

			// remove the RenderDoneHandler!
			request.OnRenderDone -= new RenderRequest.RenderDoneHandler(ThumbnailRenderDone);

			lock (_renderLock)
			{
				Image renderedImage;
				if (renderInfo.Status == RenderRequest.RenderState.Complete)
				{
					renderedImage = renderInfo.RenderedImage;
				}
				else
				{
					renderedImage = null;
				}

				FireThumbnailPageReady(request.PageIndex, renderedImage);
			}
		}

		/// <summary>
		/// fires the preview page ready event
		/// </summary>
		/// <param name="pageIndex">which page was rendered</param>
		/// <param name="img">newly rendered preview image</param>
		protected virtual void FirePreviewPageReady(int pageIndex, Image img)
		{
			if (PreviewPageReady != null)
				PreviewPageReady(pageIndex, img);
		}

		/// <summary>
		/// fires the thumbnail ready event
		/// </summary>
		/// <param name="pageIndex">which page was rendered</param>
		/// <param name="img">newly rendered thumnail image</param>
		protected virtual void FireThumbnailPageReady(int pageIndex, Image img)
		{
			if (ThumbnailPageReady != null)
				ThumbnailPageReady(pageIndex, img);
		}

		/// <summary>
		/// called after each individual image is rendered - checks to see if all images on the page have the status of complete
		/// once they have all been rendered the PageReady event is fired so that the GUI can be updated.
		/// </summary>
		/// <param name="renderedImages"></param>
		/// <param name="pageIndex"></param>
		/// <param name="holes"></param>
		/// <returns></returns>
		protected virtual bool NumberPicturesRenderedDone(Dictionary<string, Image> renderedImages, 
															int pageIndex, 
															int holes)
		{
			bool rendered = false;
			int count = 0;

            if (renderedImages == null)
            {
                return false;
            }
			// check the count of holes against the images rendered - going to check that everything we should have
			// on a page has been rendered for the RenderedDone event to fire
			IPhotoBookPage page = _pbProdInstance.GetPhotoBookPage(pageIndex);

			foreach (IProductInputHole phole in page.Holes)
			{
				if (phole.Input != null)
				{
                    if (phole.IsForAnImage && phole.Input != null && renderedImages.ContainsKey(phole.Input.ProductInputImage.UniqueID))
						count++;
				}
			}
			if (count == holes)
				rendered = true;

			if (_pbProdInstance.GetPhotoBookPage(pageIndex).Holes.Count == 0
				|| (_pbProdInstance.GetPhotoBookPage(pageIndex).Holes.Count > 0
				&& _pbProdInstance.GetPhotoBookPage(pageIndex).Holes[0].Input == null))
			{
				rendered = true;
			}

			return rendered;
		}

		protected bool BackgroundRendered(Dictionary<string, Image> renderedImages, string pageID)
		{
            if (renderedImages == null)
            {
                return false;
            }

			if (renderedImages.ContainsKey(pageID))
			{
				return true;
			}

			return false;
		}

        /// <summary>
        /// checks whether the picture in the given hole of the page has been rendered
        /// </summary>
        /// <param name="index">index of the hole on the page.</param>
        /// <param name="pageIndex">the page index for the images.</param>
        /// <param name="renderedImages">The collection of images that have rendered.</param>
        /// <returns></returns>
		protected virtual bool IsPictureRendered(int index, int pageIndex, Dictionary<string, Image> renderedImages)
		{
			string id = _pbProdInstance.GetPhotoBookPage(pageIndex).Holes[index].Input.ProductInputImage.UniqueID;
			return renderedImages.ContainsKey(id);
		}

		/// <summary>
		/// Create the image file on disk that will be send back to MIKE with the user product edits.
		/// </summary>
		/// <param name="renderedPage">The image representing the current page after user edits.</param>
		/// <returns>boolean to signify if the image file was saved successfully</returns>
		protected virtual bool CreateRenderedPageFile(Image renderedPage, string filename)
		{
			bool success = true;

			try
			{
				// Select the coded that is to be used when saving the edited page image.
				ImageCodecInfo jpgImageCodecInfo = null;
				ImageCodecInfo[] imageCodecs = ImageCodecInfo.GetImageEncoders();
				int i = 0;
				int len = imageCodecs.GetLength(0);

				for (i = 0; i < len; i++)
				{
					string mimeType = imageCodecs[i].MimeType.ToLower().Trim();
					if (mimeType == "image/jpeg")
					{
						jpgImageCodecInfo = imageCodecs[i];
						break;
					}
				}

				// Set the encoding quality for the image.
				EncoderParameters encParams = null;
				encParams = new EncoderParameters(1);
				long encQualityLevel = 95L;
				EncoderParameter encoderParam = new EncoderParameter(
					System.Drawing.Imaging.Encoder.Quality, 
				encQualityLevel);
				encParams.Param[0] = encoderParam;

				// Save the image to a disk file.
				renderedPage.Save(filename, jpgImageCodecInfo, encParams);

				encoderParam.Dispose();
				encParams.Dispose();

			}
			catch (Exception e)
			{
		        _logger.LogErr("CreateRenderedPageFile() failure: " + e.ToString());

				success = false;
			}

			return success;
		}

		private string GetDestination()
		{
			string destName = null;
			string[] destinationNames = null;
			bool premiumManualFlow = false;   //Added for Premium refactor to pull the right destinations from the props file
			
			try
			{
				string kioskType = (string)State["Destination"];

				if(kioskType.Equals("BehindTheCounterThermal"))
				{
					premiumManualFlow=true;
				}
			}
			catch
			{
			
			}

			ProductSupportMgr.Mgr.GetProductDestinationsAvailable(_pbProdInstance.ProductID, _pbProdInstance.ProductMediaType, premiumManualFlow, out destinationNames);

			if(destinationNames!=null && destinationNames.Length!=0)
			{
				destName = destinationNames[0];
			}
            
			return destName;
		}

		#endregion


        #endregion

    }
}
