/*
 * Drives a single-page automatic collage screen, from picture layout through preview rendering to
 * the per-page layout files attached to the product. EnteringForm rebuilds the controller from the
 * shared State dictionary and the session's MIKE object, and it must run before anything else
 * because it sets _mike, _currentProduct, _pages and the layout helper. Layouts are built through
 * LayoutSelectorHelper, either on PageLayoutThreadTask or directly by the picture editing methods,
 * and UpdatePageInfo copies each region's geometry into the matching PictureInfo. RequestPage
 * queues renders whose callback fills _renderedImages and page backgrounds under the static
 * _renderLock. Before each Navigate call, SetupState stores the objects that EnteringForm reads
 * back, and HandleAction writes one layout XML file per page.
 */
using System;
using System.Drawing.Imaging;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.IO;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Preview;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using IMXNOPOPERATIONCTRLLib;

namespace Velneto.PM.Views.ImageEdit
{
	#region Controller for the FormAutoCollageComposition class


	public class FormAutoCollageCompositionController : KpkFormController, FormAutoCollageComposition.IController
	{
		#region static members for canned backgrounds

		/// <summary>
		/// Fixed scratch path that AddPageTextButtonClicked overwrites each time it saves a
		/// rendered page for text editing.
		/// </summary>
		private static string RENDERED_PAGE_FILENAME =
			PathAccessor.Qualify(@"{imaging-scratch}\RenderedPage.jpg");

		/// <summary>
		/// Static, so one lock is shared by every controller instance; it guards _renderedImages
		/// and the page background slots that the render thread's PreviewRenderDone writes.
		/// </summary>
		private static Object _renderLock = new Object();

		/// <summary>
		/// Holds a value name under the AutoCollageBackgrounds config key, not a file name;
		/// GetNewBGFileName appends "P" for portrait pages and then looks the name up.
		/// </summary>
		static string DEFAULTBACKGROUNDCOLOR = "AutoCollageBackgroundColor.1";
		protected static string _backgroundColor = DEFAULTBACKGROUNDCOLOR;
		#endregion

		private const string CONFIG_KEY_AUTO_COLLAGE = @"AutoCollagePrivate"; 

		protected const string PREVIEW_SUFFIX = "_preview";

		// border width is 0.0045 inch or about 1/256 inch
		private const double BORDER_WIDTH_FACTOR = 0.0045;
		
		// shadow offset is 0.0135 inch or about 1/128 inch
		private const double SHADOW_WIDTH_FACTOR = 0.0135;

		// maximum border and shadow widths
		private const double BORDER_WIDTH_MAX = 0.05;
		/// <summary>
		/// Caps for the factors above, applied in GenerateCTSFiles to the page's longest side: a 12
		/// inch side gives 0.054 border capped to 0.05 and 0.162 shadow capped to 0.15, while an 8
		/// inch side gives 0.036 and 0.108, both under the caps.
		/// </summary>
		private const double SHADOW_WIDTH_MAX = 0.15;

		/// <summary>
		/// Substring tested against a background ID in GenerateCTSFiles to tell colour backgrounds
		/// from creative themes.
		/// </summary>
		private const string BACKGROUND_COLOR = "color";
		private const string BACKGROUND_PICTURE = "picture";
		/// <summary>
		/// Background ID marking a background made from the user's own picture; GenerateCTSFiles
		/// skips the ordered-product attribute for it.
		/// </summary>
		private const string MY_PICTURES_THEME = "MyPictures";

		#region Protected data members.


		//--- The following are declared protected for MyPictureCollageForm controller
		protected double _sizeChangeFactor = 1.40;
		protected double _bindingPercentage;
		protected double _varyFactor;
		/// <summary>
		/// Set by GetPreviewPage; the single-argument ApplyBackground, ApplyGraphicBackground and
		/// ApplyPictureToBackground overloads act on this page.
		/// </summary>
		protected int _currentPreviewPage = 0;
		protected int _editPicturePanelPage = -1;
		protected LoggingHelper _logger;
		protected INGLULayoutSelector _theNGLUControl = null;
		protected IProductInstance _currentProduct = null;
		protected MIKE _mike;
		protected float _spaceFactor = 0.95f;
		protected double _edgeInInches = 0.25;
		/// <summary>
		/// Worker running PageLayoutThreadTask; LayoutPages aborts any previous one before starting
		/// a new one, and HandleAction drops the reference.
		/// </summary>
		protected Thread _pageLayoutThread = null;
        /// <summary>
        /// Shared with later forms through State "autocollage-page-list", so the same list object
        /// survives navigation to edit screens and back.
        /// </summary>
        protected List<PageInfo> _pages = null;
        /// <summary>
        /// Keyed by the product item's ItemID as a string; the image is disposed and the key
        /// removed whenever that picture is edited or rotated, which makes the next RequestPage
        /// render it again.
        /// </summary>
        protected Dictionary<string, Image> _renderedImages = null;
		/// <summary>
		/// Last theme list seen in State; GetNewBGFileName compares by reference and rebuilds
		/// _enabledThemeSelectionList when the list changes.
		/// </summary>
		protected ProductSelectionList _themeSelectionList = null;
		protected ProductSelectionList _enabledThemeSelectionList = null;
		/// <summary>
		/// Set only by HandlePageBackgrounds, from the last theme's ProductID suffix.
		/// </summary>
		protected bool _useFirstPageAsTitleBackground = false;
		/// <summary>
		/// Read through IsDuplex; it chooses between the duplex and single page maximums and
		/// decides the left/right argument passed to CalculateImageSize.
		/// </summary>
		protected bool _isDuplex;
		/// <summary>
		/// Passed to the layout helper's SetPageSize as the binding margin at the start of each
		/// layout run.
		/// </summary>
		protected double _bindingMargin;
		protected double _pageHeight;
		protected double _pageWidth;
        protected bool _showBindingMargin = true;
		private bool _morePicturesPanelVisible = false;
		private bool _changeBackgroundPanelVisible = false;
		/////////////////////////////////////////////////////
		////  Protected Members.
		
		/// <summary>
		/// Background image, if selected by the user
		/// </summary>
		protected Image _backgroundImage = null;
		
		/// <summary>
		/// Background product item, if user selects an image from the
		/// Input Source Viewer
		/// </summary>
		private IProductItem _backgroundProductItem = null;
		/// <summary>
		/// Set together with _backgroundType and _backgroundProductItem when State holds
		/// "inserted-background"; RemoveProductBackground clears it.
		/// </summary>
		private bool _insertedBackground = false;

		protected IProductItem[] _thePItems;
		private string _backgroundType = BACKGROUND_COLOR;
		#endregion

		private LayoutSelectorHelper _layoutSelectorHelper = null;

		/// <summary>
		/// The item batch with video sources filtered out; indices into it are the imageIndex
		/// values used by AddNewPictureToPage and CreateNewItem.
		/// </summary>
		private List<IProductItem> _currentProductItems = new List<IProductItem>();
        
		/// <summary>
		/// Shared with other forms through State "itembatch-information"; created on first entry if
		/// absent.
		/// </summary>
		private ItemBatchInformation _currentItemBatch;

		/// <summary>
		/// Maps a page size string to the edge margin in inches; PageLayoutThreadTask looks it up
		/// by the page's longest side.
		/// </summary>
		private Hashtable _dynamicNGLUMargin;
		/// <summary>
		/// -1 means no background has been picked, so GetNewBGFileName falls back to the default
		/// colour background.
		/// </summary>
		private int _selectedCollageBackgroundIndex = -1;
		/// <summary>
		/// Written by EnteringForm to State as both the left and right keep-out areas.
		/// </summary>
		private double _textKeepOutArea = 0.1;

		public List<IProductItem> CurrentProductItems
		{
			// Returns the live list; CreateProductItemListWithoutVideo replaces it with a new list
			// instead of changing it in place.
			get { return _currentProductItems; }
		}
		/// <summary>
		/// This function creates the _currentProductItems
		/// property. 
		/// </summary>
		public void CreateProductItemListWithoutVideo()
		{
			// Walks the batch by position and keeps only items for which IsVideoSource is false,
			// so an item whose source check throws is also left out.
			bool isVideoSource = false;
			List<IProductItem> workingList = new List<IProductItem>();
			for (int i = 0; i < _currentItemBatch.Count; i++)
			{
				isVideoSource = IsVideoSource(i);
				if (!isVideoSource)
				{
					IProductItem currentItem = _currentItemBatch[i];
					workingList.Add(currentItem);
				}
			}
			_currentProductItems = workingList;
		}


		//Constructor
		public FormAutoCollageCompositionController(Navigator navigator) : base(navigator)
		{
			// Every config key is optional: a missing or empty value keeps the field's default,
			// while a parse failure jumps to the catch and skips every key after it, including the
			// margin table.
			_logger = new LoggingHelper("FormAutoCollageCompositionController");
			try
			{
				string tmpstr = "";

				double tmpdouble = 0.0;

				tmpstr = Cfg.GetString(CONFIG_KEY_AUTO_COLLAGE, "SizeChangeFactor", "");
				if (tmpstr.Length > 0)
				{
					// double.Parse uses the current culture, so the config decimal separator must
					// match it.
					tmpdouble = double.Parse(tmpstr);
					_sizeChangeFactor = tmpdouble;
				}

				tmpstr = Cfg.GetString(CONFIG_KEY_AUTO_COLLAGE, "VaryFactor", "");
				if (tmpstr.Length > 0)
				{
					_varyFactor = double.Parse(tmpstr);
				}

				tmpstr = Cfg.GetString(CONFIG_KEY_AUTO_COLLAGE, "EdgeWidth", "");
				if (tmpstr.Length > 0)
				{
					tmpdouble = double.Parse(tmpstr);
					_edgeInInches = tmpdouble;
				}

				tmpstr = Cfg.GetString(CONFIG_KEY_AUTO_COLLAGE, "Closeness", "");
				if (tmpstr.Length > 0)
				{
					tmpdouble = double.Parse(tmpstr);
					// The "Closeness" value is narrowed to float because the helper's SpaceFactor
					// is fed from this float field.
					_spaceFactor = (float)tmpdouble;
				}

				tmpstr = Cfg.GetString(CONFIG_KEY_AUTO_COLLAGE, "TextKeepOutArea", "");
				if (tmpstr.Length > 0)
				{
					tmpdouble = double.Parse(tmpstr);
					_textKeepOutArea = tmpdouble;
				}

				#region DynamicNGLUMargin
				// Each value name under this subkey is a page size and its value is the margin;
				// Hashtable.Add rejects a repeated name.
				string MDynamicNGLUMargin = "AutoCollagePrivate\\DynamicNGLUMargin";

				Hashtable htDynamicNGLUMargin = new Hashtable();
				foreach (string pageSize in Cfg.GetValueNames(MDynamicNGLUMargin))
				{
					htDynamicNGLUMargin.Add(pageSize, Cfg.GetDouble(MDynamicNGLUMargin, pageSize));
				}
				_dynamicNGLUMargin = htDynamicNGLUMargin;	
				#endregion


			}
			catch (Exception anyEx)
			{
				_logger.LogWarn("Error getting configuration values: " + anyEx.ToString());
			}
		}

		#region interface IController members

		public void AddNewPictureToPage(int imageIndex, int pageIndex)
		{
			// Copies the chosen picture into a new product item, which CreateNewItem adds to the
			// product, then rebuilds the layout set for the new total before placing the copy on
			// the page. imageIndex indexes CurrentProductItems, not the input source list.
			PageInfo pInfo = _pages[pageIndex];
			
			IProductItem currentProductItem = CurrentProductItems[imageIndex];
			IProductItem newProductItem = CreateNewItem(currentProductItem);
			
			ISource[] imageSources = new ISource[] 
			{
				currentProductItem.InputSource.Source
			};
			
			string[] itemIds = new string[]
			{
				newProductItem.Identifier.ItemID.ToString()
			};
			
			ProductEdits[] editArray = new ProductEdits[]
			{
				newProductItem.ItemDataSupplier as ProductEdits
			};
			
			// Counted after CreateNewItem has added the copy, so the total already includes the
			// new picture.
			int totalImages = _currentProduct.GetProductItems().Length;
			_layoutSelectorHelper.BuildNGLULayouts(_pageWidth, _pageHeight, imageSources, editArray, itemIds, totalImages, false);
			
			// Gaining correct assumption that pageIndex less than the
			// NGLUPageCollection count means that we are replacing an image on that
			// page.  Just update like normal.
			
			_layoutSelectorHelper.AddImageToPage(imageSources, editArray, itemIds, pageIndex);
			
			// A placeholder that holds only _mike; it must be appended before UpdatePageInfo,
			// which fills pictures by region index and needs one entry per region.
			PictureInfo newPicture = new PictureInfo(_mike);
			_pages[pageIndex].AddPicture(newPicture);
			State["autocollage-page-list"] = _pages;

			// Updating the page on the queue
			
			INGLUPageLayout layout = _layoutSelectorHelper.GetPageLayout(pageIndex);
			UpdatePageInfo(pInfo, layout, pageIndex);
			
			// Fires the same 100 percent and completion signals as the threaded layout so the form
			// treats both paths alike.
			FirePageLayoutProgress(100);
			FirePageLayoutComplete();
		}
		
		/// <summary>
		/// This gets all images from the current input source
		/// collection and returns them as an array
		/// </summary>
		/// <returns></returns>
		public IInputSource[] InputSources()
		{
			//Get the current input source out of business objects
			ISession s = SessionManager.Instance.GetTaskSession(State.TaskId);
			
			// Reads the current collection name from the task session's "session-state"; when no
			// collection is recorded, the result is an empty array.
			Hashtable sessionState = s.GetBusinessObject("session-state") as Hashtable;			
			if (sessionState.Contains("current-input-source-collection"))
			{
				string currentInputSourceCollection = (string)sessionState["current-input-source-collection"];
				// The filter is set on the shared MIKE object before GetSources and stays set
				// after this method returns.
				_mike.InputTypesFilter = InputSourceFilter.Videos;
				IInputSource[] currentImageCollections = _mike.GetSources(currentInputSourceCollection);
				return currentImageCollections;
			}
			
			return new IInputSource[0];
		}		
		
		
		/// <summary>
		/// this returns those images in the current input source collection
		/// that have to not been assigned to a page yet.
		/// </summary>
		/// <returns></returns>
		public IInputSource[] InputSourcesUnused()
		{
			// Get the current input source out of business objects
			ISession s = SessionManager.Instance.GetTaskSession(State.TaskId);
			
			Hashtable sessionState = s.GetBusinessObject("session-state") as Hashtable;
			if (sessionState.Contains("current-input-source-collection"))
			{
				string currentInputSourceCollection = (string)sessionState["current-input-source-collection"];
				_mike.InputTypesFilter = InputSourceFilter.Videos;
				IInputSource[] currentImageCollections = _mike.GetSources(currentInputSourceCollection);
				
				// A source counts as used when any product item has an equal source identifier;
				// the Contains check keeps each remaining source once.
				IProductItem[] itemsInProduct = _currentProduct.GetProductItems();
				
				ArrayList imagesAvailable = new ArrayList();
				
				for (int i=0; i<currentImageCollections.Length; i++)
				{
					bool bFound = false;
					
					foreach(IProductItem currentItem in itemsInProduct)
					{
						if (currentItem.InputSource.Source.Identifier.Equals
							(currentImageCollections[i].Source.Identifier) 
							== true)
						{
							bFound = true;
						}
					}
					
					if (bFound == false)
					{
						if (imagesAvailable.Contains(currentImageCollections[i]) == false)                      
						{
							imagesAvailable.Add(currentImageCollections[i]);
						}
					}
				}
				
				return (IInputSource[])
					imagesAvailable.ToArray(typeof (IInputSource));                   
			}
			
			return new IInputSource[0];
		}	

		public double ProductPageHeightInches
		{   
			get
			{
				return _pageHeight;
			}
		}
			
		public double ProductPageWidthInches
		{
			get
			{
				return _pageWidth;
			}
		}
		public int NumberOfPages
		{
			get
			{
				// The composition has one page, so the count is 1 whenever a product is loaded.
				if (_currentProduct == null)
				{
					return 0;
				}
				return 1;
			}
		}

		public int MaxNumberOfPages
		{
			get
			{
				if (_currentProduct == null)
				{
					return 0;
				}
				else if (IsDuplex)
				{
					return PhotoBookHelper.Instance.Current_MaxPagesPerDuplexBook;
				}
				else
				{
					return PhotoBookHelper.Instance.Current_MaxPagesPerSingleBook;
				}
			}
		}
		public int MaxPicturesPerPage
		{
			get
			{
				if (_currentProduct == null)
				{
					return 0;
				}
				else
				{
					// One fewer than the product's MaxItems; a product with MaxItems of 10 gives
					// 9.
					return _currentProduct.MaxItems - 1;
				}
			}
		}

		public bool MorePicturesPanelVisible
		{
			get { return _morePicturesPanelVisible; }
			set { _morePicturesPanelVisible = value; }
		}

		public bool ChangeBackgroundPanelVisible
		{
			get { return _changeBackgroundPanelVisible; }
			set { _changeBackgroundPanelVisible = value; }
		}

		public int EditPicturePanelPage
		{
			get { return _editPicturePanelPage; }
            set { _editPicturePanelPage = value; }
		}

		public bool IsDuplex
		{
			get
			{
				return _isDuplex;
			}
		}
        
		public bool IsCutoutOn
		{
			get
			{
				// Reads _currentProduct.ProductID directly, so a product must already be loaded.
				PhotoBookHelper.CutOutHelper cutOutInfo = PhotoBookHelper.Instance.
					GetCutOutInfoForSize(_currentProduct.ProductID);

				return cutOutInfo.IsOn;
			}
		}
		public string PhotoBookName
		{
			get
			{
				if (_currentProduct != null)
				{
					return _currentProduct.ProductID;
				}
				else
				{
					// A single space rather than an empty string is returned when no product is
					// loaded.
					return " ";
				}
			}
		}

		public bool MyPhotoBookTheme
		{
			get
			{
				// Only the presence of the key is checked; its value is not examined.
				return State.Contains("product-selection-list");
			}
		}

		public bool MyPicturesTheme
		{
			get
			{
				return State.Contains("my-pictures-theme-choice");
			}
		}
    
		public int GetNumberOfPicturesOnPage(int pageIndex)
		{
			if (_currentProduct == null)
			{
				return 0;
			}
			else
			{
				// pageIndex is ignored; the single page holds every item in the product.
				return _currentProduct.GetProductItems().Length;
			}
		}

		public virtual bool IsVideoSource(int index)
		{
			// index is a batch position, and the first item of that position is checked; an index
			// past the batch gives false.
			bool result = false;
			if (index < _currentItemBatch.Count)
			{
				IProductItem currentItem = _currentItemBatch.GetProductItem(index, 0);
				if (currentItem != null)
				{
					try
					{
						result = currentItem.InputSource.Source is Velneto.RetailPlatform.Imaging.ImageObjects.VideoSource;
					}
					catch (Exception)
					{
						// A failure while reading the source is treated as video, so
						// CreateProductItemListWithoutVideo drops that item.
						return true;
					}
				}
			}
			return result;

		}


		public override void EnteringForm()
		{
			// Restores or creates each shared object in turn; later steps depend on earlier ones
			// (_mike before GetProducts, the product before the page size, the layout helper and
			// _pages before the zoom-crop refresh).
			if (!State.Contains("itembatch-information"))
			{
				_currentItemBatch = new ItemBatchInformation(State);
				State["itembatch-information"] = _currentItemBatch;
			}
			else
			{
				_currentItemBatch = State["itembatch-information"] as ItemBatchInformation;
			}

			if (State.Contains("nglu-object"))
			{
				// Reusing the NGLU object from State keeps layouts built before navigating away;
				// the helper is recreated only when this instance has none.
				_theNGLUControl = State["nglu-object"] as INGLULayoutSelector;
				if (_layoutSelectorHelper == null)
				{
					CreateLayoutSelectorHelper();
				}
			}
			else
			{
				// A fresh selector gets a 0.18 gutter and the configured edge margin on all four
				// sides before the helper wraps it.
				_theNGLUControl = new NGLULayoutSelector();

				_theNGLUControl.Gutter = 0.18;

				_theNGLUControl.SetLayoutMargin(_edgeInInches, _edgeInInches,
					_edgeInInches, _edgeInInches);
				CreateLayoutSelectorHelper();
			}

			if (State.Contains("SelectedCollageBackgroundIndex"))
			{
				_selectedCollageBackgroundIndex = (int)State["SelectedCollageBackgroundIndex"];
			}
			else
			{
				_selectedCollageBackgroundIndex = -1;
			}

			if (State.Contains("inserted-background"))
			{
				_insertedBackground = true;
				_backgroundType = BACKGROUND_PICTURE;
				_backgroundProductItem = (IProductItem)State["inserted-background"];
			}
			
			ISession s = SessionManager.Instance.GetTaskSession(State.TaskId);
			_mike = s.GetBusinessObject("mike") as MIKE;

			
			// CURRENTPRODUCTID and application-name must both be in State; ToString on a missing
			// entry throws.
			string productID = State["CURRENTPRODUCTID"].ToString();

			IProductInstance[] products = _mike.GetProducts(productID,
				State["application-name"].ToString());
			if (products.Length > 0)
			{
				// With several matches, the product whose identifier equals "collage-product-ID"
				// is chosen; if none match, _currentProduct keeps its previous value.
				if (products.Length == 1)
				{
					_currentProduct = products[0];
					_thePItems = null;
				}
				else // Find which product matches by productInstanceIdentifier
				{
					ProductInstanceIdentifier piid = 
						State["collage-product-ID"] as ProductInstanceIdentifier;

					for (int i = 0; i < products.Length; i++)
					{
						IProductInstance pInstance = products[i];
						if (pInstance.Identifier.Equals(piid))
						{
							_currentProduct = pInstance;
							_thePItems = null;
							break;
						}
					}
				}
				_currentProduct.KeepImageRightSideUp = true;
				
			}
			else
			{
				// remove existing additional files for product
				if (_currentProduct != null)
				{
				// When no product is found, the additional files registered on the previously held
				// product are removed one by one.
				string[] currentAdditionalFiles = 
					((IAdditionalFilesForProduct)_currentProduct).GetAdditionalFilesForProduct();
				
				for (int i = 0; i < currentAdditionalFiles.Length; i++)
				{
					((IAdditionalFilesForProduct)_currentProduct).RemoveAdditionalFileForProduct(currentAdditionalFiles[i]);
				}
				}
			}

			if (State.Contains("autocollage-rendered-images"))
			{
				_renderedImages = State["autocollage-rendered-images"] as 
					Dictionary<string, Image>;
			}
			else
			{
				_renderedImages = new Dictionary<string, Image>();
			}
            
			if (State.Contains("autocollage-page-list"))
			{
				_pages = State["autocollage-page-list"] as List<PageInfo>;
			}
			else
			{
				// Starts empty; PageLayoutThreadTask adds the single PageInfo.
				_pages = new List<PageInfo>(1);
			}

			//Query the actual size of the pages from the product definition ... this is needed for
			//encoding into the CTS file

			ProductInfo.ProductDefinition prodInfo = ProductInfo.GetDefinition(_currentProduct.ProductID);
			double pageHeight ;
            double pageWidth ;
			// Any orientation other than "portrait", including a missing entry, gives landscape:
			// an 8 by 10 definition becomes 10 wide by 8 high, while portrait gives 8 wide by 10
			// high.
			if ("portrait" != (string)State["AutoCollageOrientation"])
			{
				pageWidth = Math.Max(prodInfo.PageWidth, prodInfo.PageHeight);
				pageHeight = Math.Min(prodInfo.PageWidth, prodInfo.PageHeight);
			}
			else
			{
				pageWidth = Math.Min(prodInfo.PageWidth, prodInfo.PageHeight);
				pageHeight = Math.Max(prodInfo.PageWidth, prodInfo.PageHeight);
			}

			_pageHeight = pageHeight;
			_pageWidth = pageWidth;

			if (State.Contains("autocollage-page-text-edit-index"))
			{
				// Returning from page text editing: the text helper is detached from the edited
				// image and kept on the product, where GetPageTextImage and
				// AddPageTextButtonClicked find it; removing the key makes this run once.
				int pageIndex = (int)State["autocollage-page-text-edit-index"];
				
				// Asserting that we came from text add
				
				IEditImage edit = State["image-to-edit"] as IEditImage;
				
				if (edit.EditIsInChain(EditNames.TextName))
				{
					IEditImage3 editObj3 = State["image-to-edit"] as IEditImage3;
					Velneto.RetailPlatform.Imaging.ImageObjects.IImageEditHelper h =
						editObj3.DetachHelper(EditNames.TextName);
					_currentProduct.TextEditHelper = h;
				}
				else
				{
					_currentProduct.TextEditHelper = null;
				}

				State.Remove("autocollage-page-text-edit-index");
			}
			
			if (State.Contains("pb-zoom-crop-page-index") == true) 
			{
				// Returning from zoom and crop rebuilds that page's layout from the current items
				// so the regions reflect the edit; the key is removed so the rebuild happens once.
				int? pbZoomCropPageIndex = State["pb-zoom-crop-page-index"] as int?;
				RefreshLayoutsForPage(pbZoomCropPageIndex.Value);
				State.Remove("pb-zoom-crop-page-index");
			}
            
			// _thePItems is reset to null whenever a product is matched above, so the item array
			// is refreshed from the matched product.
			if (_thePItems == null)
			{
				_thePItems = _currentProduct.GetProductItems();
			}
			CreateProductItemListWithoutVideo();
			
			HandlePageBackgrounds();

			//These properties are used for photobook compositions, but set them
			// anyway in case we fall back to AC mode
			State["AdditionalLeftKeepOutArea"] = _textKeepOutArea;
			State["AdditionalRightKeepOutArea"] = _textKeepOutArea;
			
		}


		/// <summary>
		/// This runs the NGLULayout routines.
		/// </summary>
		public virtual void LayoutPages()
		{
			// only need to rebuild layouts when adding or deleting pages
			if (_pages != null && _pages.Count == 1)
			{
				FirePageLayoutProgress(100);

				FirePageLayoutComplete();
				
				return;
			}

			try
			{
				if (_pageLayoutThread != null)
				{
					_pageLayoutThread.Abort();
					_pageLayoutThread = null;
				}
				_pageLayoutThread = new Thread
					(new ThreadStart(PageLayoutThreadTask));

				_pageLayoutThread.IsBackground = true;
				_pageLayoutThread.Priority = ThreadPriority.Normal;
				_pageLayoutThread.Name = @"PageLayoutThread";
				
				_pageLayoutThread.Start();
			}
			catch (Exception e)
			{
				_logger.LogErr("Exception thrown creating page layout thread: " + e.ToString());
				throw e;
			}
		}
		
		
		public virtual void GetPreviewPage(int pageIndex)
		{
			// The page index is recorded for the background-changing methods. PreviewPageReady
			// fires at once when everything is already rendered, and later from the render
			// callback otherwise.
			_currentPreviewPage = pageIndex;  
			
			PageInfo pInfo = _pages[pageIndex];
			RequestPage(pageIndex, pInfo, PREVIEW_SUFFIX);
		}
		
		public void GetNextLayout(int pageIndex)
		{
			// The helper moves its own layout cursor for the page; UpdatePageInfo then copies the
			// new region geometry into the PageInfo.
			INGLUPageLayout layout = _layoutSelectorHelper.GetNextPageLayout(pageIndex);
			
			PageInfo pInfo = _pages[pageIndex];
			UpdatePageInfo(pInfo, layout, pageIndex);
		}

		public void GetPreviousLayout(int pageIndex)
		{
			INGLUPageLayout layout = _layoutSelectorHelper.GetPreviousPageLayout(pageIndex);

			PageInfo pInfo = _pages[pageIndex];
			UpdatePageInfo(pInfo, layout, pageIndex);
		}

		public void GetSpecificLayout(int pageIndex, int layoutIndex)
		{
			// layoutIndex selects from the helper's layout list for this page, and the string
			// overload selects by layout title.
			INGLUPageLayout layout = _layoutSelectorHelper.GetThisPageLayout(pageIndex, layoutIndex);
			
			PageInfo pInfo = _pages[pageIndex];
			UpdatePageInfo(pInfo, layout, pageIndex);
		}

		public void GetSpecificLayout(int pageIndex, string layoutTitle)
		{
			INGLUPageLayout layout = _layoutSelectorHelper.GetPageLayout(pageIndex, layoutTitle);

			PageInfo pInfo = _pages[pageIndex];
			UpdatePageInfo(pInfo, layout, pageIndex);
		}

		public void ShuffleLayout(int pageIndex)
		{
			// Rotates which image sits in which region, then re-reads the layout so picture
			// positions follow.
			_layoutSelectorHelper.CycleImages(pageIndex);

			INGLUPageLayout layout = _layoutSelectorHelper.GetPageLayout(pageIndex);

			PageInfo pInfo = _pages[pageIndex];
			UpdatePageInfo(pInfo, layout, pageIndex);
		}
		
		public void UnShuffleLayout(int pageIndex)
		{
			_layoutSelectorHelper.ReverseCycleImages(pageIndex);

			INGLUPageLayout layout = _layoutSelectorHelper.GetPageLayout(pageIndex);

			PageInfo pInfo = _pages[pageIndex];
			UpdatePageInfo(pInfo, layout, pageIndex);
		}

		public void SwapPicturesInPage(int pageIndex, PictureInfo sourcePicture,
			PictureInfo destPicture)
		{
			// Both pictures are resolved to product items so the helper can swap them by item ID
			// string.
			IProductItem sourceProductItem = _mike.ConvertProductItemID(sourcePicture.TheProductItemIdentifier);
			IProductItem destProductItem = _mike.ConvertProductItemID(destPicture.TheProductItemIdentifier);
			string[] itemIds = new string[] { sourceProductItem.Identifier.ItemID.ToString(), destProductItem.Identifier.ItemID.ToString() };
			
			_layoutSelectorHelper.SwapImages(itemIds, pageIndex);
			
			// Grabbing NGLU objects on the PageQueue for both pages.  Pass onto
			// the MediaDetailsManager for each of them so that the images know
			// where they are.
			INGLUPageLayout layout;
			layout = _layoutSelectorHelper.GetPageLayout(pageIndex);
			PageInfo pInfo = _pages[pageIndex];
			UpdatePageInfo(pInfo, layout, pageIndex);
		}
		
		public void MovePictureToPage(int sourcePage, PictureInfo sourcePicture, int destPage)
		{
			
			// The item is removed from the product and the source page, then re-added to the
			// product and placed on destPage; the same PictureInfo object moves between the two
			// page lists.
			ISource[] imageSources = new ISource[] { sourcePicture.Source };
					 
			IProductItem sourceProductItem = _mike.ConvertProductItemID(sourcePicture.TheProductItemIdentifier);
			
			// remove picture from the source product item
			_currentProduct.RemoveProductItem(sourceProductItem);

			_layoutSelectorHelper.RemoveImageFromPage(imageSources, sourcePage);

			// add it to the dest product item, renumber all the itemids
			
			_currentProduct.AddProductItem(sourceProductItem);

			ProductEdits[] editArray = new ProductEdits[] { sourceProductItem.ItemDataSupplier as ProductEdits };

			_layoutSelectorHelper.AddImageToPage(imageSources, editArray, destPage);

			// Grabbing NGLU objects on the PageQueue for both pages.  Pass onto
			// the MediaDetailsManager for each of them so that the images know
			// where they are.
			INGLUPageLayout layout;
			layout = _layoutSelectorHelper.GetPageLayout(sourcePage);
			PageInfo pInfo = _pages[sourcePage];

			PictureInfo pictureInfo = pInfo.RemovePicture(sourcePicture.TheProductItemIdentifier);


			UpdatePageInfo(pInfo, layout, sourcePage);
			
			layout = _layoutSelectorHelper.GetPageLayout(destPage);
			pInfo = _pages[destPage];
			pInfo.AddPicture(pictureInfo);
			
			UpdatePageInfo(pInfo, layout, destPage);
		}

		public void AddPictureToPage(PictureInfo sourcePicture, int destPage)
		{
			// The picture is added to the product before the layout set is rebuilt, so totalImages
			// includes it.
			ISource[] imageSources = new ISource[] { sourcePicture.Source };

			IProductItem sourceProductItem = _mike.ConvertProductItemID(sourcePicture.TheProductItemIdentifier);

			_currentProduct.AddProductItem(sourceProductItem);

			ProductEdits[] editArray = new ProductEdits[] { sourceProductItem.ItemDataSupplier as ProductEdits };

			int totalImages = _currentProduct.GetProductItems().Length;
			_layoutSelectorHelper.BuildNGLULayouts(_pageWidth, _pageHeight, imageSources, editArray, totalImages);
			_layoutSelectorHelper.AddImageToPage(imageSources, editArray, destPage);


			// Grabbing NGLU objects on the PageQueue for both pages.  Pass onto
			// the MediaDetailsManager for each of them so that the images know
			// where they are.
			INGLUPageLayout layout;
			
			layout = _layoutSelectorHelper.GetPageLayout(destPage);
			PageInfo pInfo = _pages[destPage];
			
			pInfo.AddPicture(sourcePicture);

			UpdatePageInfo(pInfo, layout, destPage);

			FirePageLayoutProgress(100);
			FirePageLayoutComplete();

		}

		public void DeletePictureFromPage(int sourcePage, PictureInfo sourcePicture)
		{
			// make sure the layout is trimmed to the correct number of regions.
		
			ISource[] imageSources = new ISource[] { sourcePicture.Source };
			
			// Removal from the product may fail for a picture whose addition never finished; that
			// failure is logged and the page is still cleaned up.
			IProductItem sourceProductItem = _mike.ConvertProductItemID(sourcePicture.TheProductItemIdentifier);

			ProductEdits[] editArray = new ProductEdits[] { sourceProductItem.ItemDataSupplier as ProductEdits };


			// remove picture from the source product item
			try
			{
				_currentProduct.RemoveProductItem(sourceProductItem);
			}
			catch(Exception)
			{
				// logging because we think this will happen sometimes.
				_logger.LogWarn("RemoveProductItem failed, that means we didn't finish adding that image...");
			}


			// have to renumber the other product items ...
			int numberOfItems = _currentProduct.NumberOfItemsInProduct;

			// numberOfItems is read after the deletion, so the deleted item is not re-added;
			// removing every remaining item and adding it back in the same order is how the items
			// get renumbered.
			IProductItem[] originalItems = _currentProduct.GetProductItems();

			// removing
			for (int i=0; i<numberOfItems;i++)
			{
				_currentProduct.RemoveProductItem(originalItems[i]);
			}

			// adding back
			for (int i=0; i<numberOfItems; i++)
			{
				_currentProduct.AddProductItem(originalItems[i]);
			}

			string[] itemIds = new string[] { sourceProductItem.Identifier.ItemID.ToString() };
			
			int totalImages = _currentProduct.GetProductItems().Length;
			// The rebuild flag passed here is true, unlike AddNewPictureToPage, and the picture is
			// then removed from the page by its item ID.
			_layoutSelectorHelper.BuildNGLULayouts(_pageWidth, _pageHeight, imageSources, editArray, itemIds, totalImages, true);
			
			_layoutSelectorHelper.RemoveImageFromPage(itemIds, sourcePage);

			// Grabbing NGLU objects on the PageQueue for both pages.  Pass onto
			// the MediaDetailsManager for each of them so that the images know
			// where they are.
			INGLUPageLayout layout = _layoutSelectorHelper.GetPageLayout(sourcePage);
			PageInfo pInfo = _pages[sourcePage];
			
			pInfo.RemovePicture(sourcePicture.TheProductItemIdentifier);
			UpdatePageInfo(pInfo, layout, sourcePage);
			
			// for consistency, this probably should have been updated to the 
			// PageLayoutProgress event as well.
			FirePageLayoutComplete();
		}
		public void AddBlankPage(int newPageIndex)
		{

		}

		public int GetCurrentLayoutIndex(int pageIndex)
		{
			int layoutIndex = _layoutSelectorHelper.GetCurrentLayoutIndex(pageIndex);
			return layoutIndex;
		}

		public string GetCurrentLayoutTitle(int pageIndex)
		{
			// The title is the one UpdatePageInfo copied from the last layout applied to this
			// page.
			string layoutTitle = _pages[pageIndex]._title;
			return layoutTitle;
		}

		public int MakePictureBigger(int pageIndex, PictureInfo sourcePicture)
		{
			// Returns the layout index captured before enlarging; MakePictureSmaller takes a
			// layout index to go back to.
			bool r2R = true;
			string layoutTitle = _pages[pageIndex]._title;
			// The region ID is stored as a double and passed as text, so region 3 becomes "3".
			double layoutRegion = (double) sourcePicture._regionID;
			int layoutIndex = _layoutSelectorHelper.GetCurrentLayoutIndex(pageIndex);

			string[] itemIds = new string[1];
			IProductItem sourceProductItem = _mike.ConvertProductItemID(sourcePicture.TheProductItemIdentifier);
			itemIds[0] = sourceProductItem.Identifier.ItemID.ToString();

			INGLUPageLayout layout = _layoutSelectorHelper.MakeImageBigger(itemIds, pageIndex, r2R, layoutTitle, layoutRegion.ToString());
			PageInfo pInfo = _pages[pageIndex];
			UpdatePageInfo(pInfo, layout, pageIndex);
			FirePageLayoutComplete();
			
			return layoutIndex;
		}

		public void MakePictureSmaller(int pageIndex, int layoutIndex, PictureInfo sourcePicture)
		{
			bool r2R = true;
			
			string[] itemIds = new string[1];
			IProductItem sourceProductItem = _mike.ConvertProductItemID(sourcePicture.TheProductItemIdentifier);
			itemIds[0] = sourceProductItem.Identifier.ItemID.ToString();
			
			INGLUPageLayout layout = _layoutSelectorHelper.MakeImageSmaller(itemIds, pageIndex, r2R, layoutIndex);
			PageInfo pInfo = _pages[pageIndex];
			UpdatePageInfo(pInfo, layout, pageIndex); 
		}

		public virtual void RotatePicture(int pageIndex, PictureInfo pictureInfo)
		{
			// get the product itme from mike
			ProductItemIdentifier itemID = pictureInfo.TheProductItemIdentifier;
			// After rotating the item in MIKE, its cached render is dropped and the page layout is
			// rebuilt because the picture's proportions have changed.
			IProductItem productItem = _mike.ConvertProductItemID(itemID);

			// rotate 90 degrees
			MIKE.RotateItem(productItem, 90, true);

			// remove the rendered image
			string identifierKey = pictureInfo.TheProductItemIdentifier.ItemID.ToString();
			RemoveRenderedImage(identifierKey);

			// re-load the product
			RefreshLayoutsForPage(pageIndex);
		}

		public void ChangeInput()
		{
			// SetupState runs before Navigate so the next form, and this one on return, find the
			// shared objects in State.
			SetupState();
			
			Navigate("getMorePictures");
		}

		public void EnhancePictureEdit(int pageIndex, PictureInfo pictureInfo)
		{
			// Each edit entry point passes its own navigation name to NavigateToEdit.
			NavigateToEdit(pageIndex, pictureInfo, "autoEnhance");
		}
		public void RetouchPictureEdit(int pageIndex, PictureInfo pictureInfo)
		{
			NavigateToEdit(pageIndex, pictureInfo, "retouch");
		}
		public void PetEyePictureEdit(int pageIndex, PictureInfo pictureInfo)
		{
			NavigateToEdit(pageIndex, pictureInfo, "petEye");
		}

		public void RedEyePictureEdit(int pageIndex, PictureInfo pictureInfo)
		{
			NavigateToEdit(pageIndex, pictureInfo, "redEye");
		}
		
		public void BritContPictureEdit(int pageIndex, PictureInfo pictureInfo)
		{
			NavigateToEdit(pageIndex, pictureInfo, "britCont");
		}
		public void SepiaPictureEdit(int pageIndex, PictureInfo pictureInfo)
		{
			NavigateToEdit(pageIndex, pictureInfo, "sepia");
		}
		public void ColorAdjustPictureEdit(int pageIndex, PictureInfo pictureInfo)
		{
			NavigateToEdit(pageIndex, pictureInfo, "color");
		}
		public void ColorRestoreEdit(int pageIndex, PictureInfo pictureInfo)
		{
			NavigateToEdit(pageIndex, pictureInfo, "restore");
		}

		public void ZoomCropPictureEdit(int pageIndex, PictureInfo pictureInfo)
		{
			// Stored so that EnteringForm rebuilds this page's layout after the crop edit returns.
			State["pb-zoom-crop-page-index"] = pageIndex;
			NavigateToEdit(pageIndex, pictureInfo, "zoomCrop");
		}

		public void AddPictureTextEdit(int pageIndex, PictureInfo pictureInfo)
		{
			// Like NavigateToEdit, but the target depends on whether the picture already carries a
			// text edit, choosing modify over add.
			ProductItemIdentifier itemID = pictureInfo.TheProductItemIdentifier;
			IProductItem productItem = _mike.ConvertProductItemID(itemID);
			
			State["image-to-edit"] = productItem.ItemDataSupplier;
			State["item-to-edit"] = productItem;

			// remove the rendered image
			string identifierKey = pictureInfo.TheProductItemIdentifier.ItemID.ToString();
			RemoveRenderedImage(identifierKey);

			SetupState();
			
			IEditImage edit = productItem.ItemDataSupplier as IEditImage;
			if (edit.EditIsInChain(EditNames.TextName))
			{
				// Display Modify Text form
				Navigate("modifyText");
			}
			else
			{
				Navigate("addText");
			}
		} // public void AddPictureTextEdit(int pageIndex, PictureInfo pictureInfo)

		public void AddPageTextButtonClicked(int pageIndex, Image renderedPage)
		{
			// Saves the rendered page as the scratch JPEG and wraps it in a file image source with
			// enhancement turned off. renderedPage is disposed on both branches, so the caller
			// must not use it afterwards.
			if (CreateRenderedPageFile(renderedPage, RENDERED_PAGE_FILENAME))
			{
				renderedPage.Dispose();

				FileImageSource source = new FileImageSource();
				source.OriginalFileName = RENDERED_PAGE_FILENAME;
				source.MediaObj = new InputMedia();

				source.MediaObj.MediaType = "IDS_PICTURE_EXCHANGE_KIOSK_DEVICE";
				
				ImageEdits edits = new ImageEdits(source);
				
				// disable enhancement
				source.OnRampEnhanceModeOverride = "None";
				
				ProductEdits pEdits =  new ProductEdits(edits);
				
				// Get text editHelper if it exists
				IImageEditHelper textHelper = _currentProduct.TextEditHelper;
				// The edit and the page index are stored for EnteringForm, which moves the text
				// helper back onto the product when the user returns.
				State["image-to-edit"] =  pEdits;
				
				State["autocollage-page-text-edit-index"] = new int?(pageIndex);

				SetupState();

				// An existing page text helper is reattached so the user modifies the earlier text
				// instead of starting over.
				if (textHelper != null)
				{
					((IEditImage3)pEdits).AttachHelper(textHelper);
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
		
		/// <summary>
		/// This returns the list of image backgrounds that the user with select from when 
		/// trying to change the backgrounds.
		/// </summary>
		/// <returns></returns>
		public ProductSelectionList GetPhotobookBackgrounds()
		{
			// Returns whatever State holds under the key, which can be null when no theme list was
			// chosen.
			ProductSelectionList productSelectionList = 
				(ProductSelectionList)State["product-selection-list"];
			   
			return productSelectionList;  
		}
		
		/// <summary>
		/// Indicates that "Plain" borders is the only available theme
		/// </summary>
		/// <returns></returns>
		public bool IsPlainTheme()
		{
			// True when any theme's ProductID contains lowercase "plain" (the match is
			// case-sensitive); a missing list gives false.
			bool bRlt = false;
			ProductSelectionList productSelectionList = 
				(ProductSelectionList)State["product-selection-list"];
			
			if ( null == productSelectionList )
			{
				return bRlt;
			}
			
			// Check all themes
			for (int idx=0; idx < productSelectionList.Count; idx++)
			{
				string id = productSelectionList.Item(idx).ProductID;
				
				if ( id.Contains("plain") )
				{
					return true;
				}
			}
			
			// None of the themes has plain in the product id so this isn't a
			// plain theme
			return bRlt;
		}
		
		public ArrayList GetGraphicBackgrounds()
		{
			string BackgroundPath;
			// Config value names ending in "P" are portrait backgrounds. The list order follows
			// GetValueNames and must match between ApplyGraphicBackground and GetNewBGFileName,
			// which both index it; with names "A" and "AP", portrait lists only the path for "AP".
			string[] BackgroundNames = Cfg.GetValueNames("AutoCollageBackgrounds");
			ArrayList namesList = new ArrayList();
			for (int BgN = 0; BgN < BackgroundNames.Length; BgN++)
			{
				if ("portrait" == (string)State["AutoCollageOrientation"])
				{
					if (BackgroundNames[BgN].EndsWith("P"))
					{
						BackgroundPath = Velneto.RetailPlatform.Config.PathAccessor.
							Qualify(Cfg.GetString("AutoCollageBackgrounds", BackgroundNames[BgN]));
						namesList.Add(BackgroundPath);
					}
				}
				else
				{
					if (!BackgroundNames[BgN].EndsWith("P"))
					{
						BackgroundPath = Velneto.RetailPlatform.Config.PathAccessor.
							Qualify(Cfg.GetString("AutoCollageBackgrounds", BackgroundNames[BgN]));
						namesList.Add(BackgroundPath);
					}

				}
			}
			return namesList;
		}
		
		public void ChangeBackground()
		{
			SetupState();

			Navigate("changeBackground");
		}
		
		public Image GetPageTextImage(int page, int maxDimension)
		{
			Image image = null;
			
			// Null when the product has no page text helper.
			IImageEditHelper textHelper = _currentProduct.TextEditHelper;
			
			if (textHelper != null)
			{
				TextHelper th = textHelper as TextHelper;
				
				image = th.GenerateImageOfText(maxDimension);
			}

			return image;
		}

		public bool CanMakeBigger(int pageIndex, PictureInfo sourcePicture)
		{
			// Uses the same item ID and region arguments as MakePictureBigger, so the form can
			// check before calling it.
			bool r2R = true;
			double layoutRegion = (double) sourcePicture._regionID;
			string[] itemIds = new string[1];
			IProductItem sourceProductItem = _mike.ConvertProductItemID(sourcePicture.TheProductItemIdentifier);
			itemIds[0] = sourceProductItem.Identifier.ItemID.ToString();

			return _layoutSelectorHelper.CanMakeImageBigger(itemIds, pageIndex, r2R, layoutRegion.ToString());
		}

		public bool BlankPagesExist()
		{
			// True as soon as one page has no pictures.
			bool result = false;
			foreach (PageInfo pInfo in _pages)
			{
				if (pInfo._pictures.Count == 0)
				{
					result = true;
					break;
				}
			}
			return result;
		}
		
		public bool CanGetNextLayout(int pageIndex)
		{
			// Both checks ask the helper whether its layout cursor for the page can move in that
			// direction.
			return _layoutSelectorHelper.CanGetNextLayoutPage(pageIndex);
		}

		public bool CanGetPreviousLayout(int pageIndex)
		{
			return _layoutSelectorHelper.CanGetPreviousLayoutPage(pageIndex);
		}
        /// <summary>
        /// This applies a canned background image to the current page
        /// </summary>
        public void ApplyGraphicBackground(int index)
        {
        	// Clears the current preview page's background and sets the new file, so the next
        	// RequestPage renders it; the index is also kept in State to survive navigation.
        	// _backgroundID is not set here.
        	ArrayList pageNameList = GetGraphicBackgrounds();
        	
            _pages[_currentPreviewPage].ClearBackground();
            
            _pages[_currentPreviewPage]._backgroundFilename = pageNameList[index] as string;
            
			State["SelectedCollageBackgroundIndex"] = index;
			
			_selectedCollageBackgroundIndex = index;
        }
        
        /// <summary>
        /// This applies a theme image to the current preview page.
        /// </summary>
        public void ApplyBackground(int index)
        {
        		// The theme's spec file extension is replaced with ".101" after qualifying the
        		// path, so a spec "Beach.xml" becomes "Beach.101" in the same folder.
        		ProductSelectionList productSelectionList = GetPhotobookBackgrounds();
			
			ProductSelectionItem psi = productSelectionList.Item(index);
            
			_pages[_currentPreviewPage].ClearBackground();

            string bgFilename = psi.SpecFileName;
            bgFilename = PathAccessor.Qualify(bgFilename);
            bgFilename = bgFilename.Substring(0, bgFilename.LastIndexOf(".")) + ".101";

            _pages[_currentPreviewPage]._backgroundFilename = bgFilename;
            
            _pages[_currentPreviewPage]._backgroundID = psi.ProductID;

            State["SelectedCollageBackgroundIndex"] = index;
            
            _selectedCollageBackgroundIndex = index;
        }

        /// <summary>
        /// This applies a theme image to a specific page.
        /// This is needed to apply backgrounds to the title page in a Photobook.
        /// </summary>
        public void ApplyBackground(int index, int pageIndex)
        {
        		// Unlike the single-argument overload, this one does not record the selected index
        		// in State or the field.
        		ProductSelectionList productSelectionList = GetPhotobookBackgrounds();
			
			ProductSelectionItem psi = productSelectionList.Item(index);
            
			_pages[pageIndex].ClearBackground();

            string bgFilename = psi.SpecFileName;
            bgFilename = PathAccessor.Qualify(bgFilename);
            bgFilename = bgFilename.Substring(0, bgFilename.LastIndexOf(".")) + ".101";

            _pages[pageIndex]._backgroundFilename = bgFilename;
            
            _pages[pageIndex]._backgroundID = psi.ProductID;
        }

        public void ApplyPictureToBackground(int imageIndex)
        {
            // Create product viewer/MIKE Source/Product Item
            IProductItem tempProdItem = CreateProductItem(InputSources()[imageIndex]);
            
			// Create background from the selected user image
			string background = CreateConsumerBackground(tempProdItem, _currentPreviewPage);

			_pages[_currentPreviewPage].ClearBackground();
			
			_pages[_currentPreviewPage]._backgroundFilename = background;
			_pages[_currentPreviewPage]._backgroundID = MY_PICTURES_THEME;
            
            // Deleting product item we created short lived product item for
            // this MyPicturesTheme.
            _mike.DeleteItem(tempProdItem);
        }

        
        /// <summary>
        /// Applies a user image to any page of the collage
        /// </summary>
        public void ApplyPictureToBackground(int imageIndex, int pageIndex)
        {
            // Create product viewer/MIKE Source/Product Item
            IProductItem tempProdItem = CreateProductItem(InputSources()[imageIndex]);
            
			// Create background from the selected user image
			string background = CreateConsumerBackground(tempProdItem, pageIndex);

			// The page takes the rendered file and the My Pictures background ID, which
			// GenerateCTSFiles checks before setting the ordered-product attribute.
			_pages[pageIndex].ClearBackground();
			
			_pages[pageIndex]._backgroundFilename = background;
			_pages[pageIndex]._backgroundID = MY_PICTURES_THEME;
            
            // Deleting product item we created short lived product item for
            // this MyPicturesTheme.
            _mike.DeleteItem(tempProdItem);
        }

		/// <summary>
		/// Used to create the Background file when running MyPictures
		/// </summary>
		/// <param name="page"></param>
		/// <returns></returns>
		protected virtual string CreateBackgroundFileFromPage(PageInfo page, int pageIndex)
		{
			// On a landscape page, the first picture whose width is at least its height is chosen;
			// on a portrait page, the first whose height is at least its width. Without a match,
			// the first picture on the page is used, or else the first product item.
			IProductItem bestProductItem = null;
			
			double newWidth = 0.0;
			double newHeight = 0.0;
			
			if (_pageWidth > _pageHeight)
			{
				foreach (PictureInfo pic in page._pictures)
				{
					// Find the widest pic le sigh :)
					IProductItem pItem =
						_mike.ConvertProductItemID(pic.TheProductItemIdentifier);
					
					GetWidthAndHeightFromImageChain(pItem.ItemDataSupplier as ProductEdits,
						out newWidth, out newHeight);
					
					if (Math.Max(newWidth, newHeight) == newWidth)
					{
						bestProductItem = pItem;
						break;
					}
				}
			}
			else // if page width is less than height
			{
				foreach (PictureInfo pic in page._pictures)
				{
					// find the tallest pic
					IProductItem pItem =
						_mike.ConvertProductItemID(pic.TheProductItemIdentifier);
					
					GetWidthAndHeightFromImageChain(pItem.ItemDataSupplier as ProductEdits,
						out newWidth, out newHeight);
					if (Math.Max(newWidth, newHeight) == newHeight)
					{
						bestProductItem = pItem;
						break;
					}
				}
			}
			
			if (bestProductItem == null)
			{
				if (page._pictures.Count > 0)
				{
					bestProductItem = _mike.ConvertProductItemID(page._pictures[0].TheProductItemIdentifier);
				}
				else
				{
					bestProductItem = _currentProduct.GetProductItems()[0];
				}
			}
			
			IProductItem newItem =
				CreateProductItem(bestProductItem.InputSource);
			
			String background = CreateConsumerBackground(newItem, pageIndex);
			
			// Deleting the item after we create our background is better 
			// than accidently asking for the wrong number of items in a
			// product.            
			_mike.DeleteItem(newItem);
			return background;
			
		}
		
		
		private void GetWidthAndHeightFromImageChain(ProductEdits prodEdits, 
			out double width, out double height)
		{
			// Builds the sRGB 8-bit chain at its default size and reads size 0 of the transform;
			// the chain is released in finally even when reading fails.
			ITransform transform = null;
			width = 0.0;
			height = 0.0;
			
			try
			{
				transform = prodEdits.GetChain(ColorSpaceNames.Srgb8, default(ImageSize), null);

				IImxTransform imxTransform = transform.Xform as IImxTransform;
				width = imxTransform.GetWidth(0);
				height = imxTransform.GetHeight(0);
			}
			catch (Exception e)
			{
				_logger.LogErr("GetWidthAndHeightFromImageChain() error: " + e.ToString());
				throw e;
			}
			finally
			{
				if (transform != null)
				{
					transform.Release();
				}
			}
		}

		private string CreateConsumerBackground(IProductItem newItem, int pageIndex)
		{
			// Crops the item to the page's proportions, applies the chosen B&W or sepia treatment,
			// renders the result and lightens it, then saves it as a JPEG registered with the
			// product.
			StringBuilder sb = new StringBuilder();

			ProductEdits edits = null;
			Roi roiToAdjust = null;
			Roi roi = null;

			
			double imageWidth;
			double imageHeight;
			
			double offsetX = 0.0;
			double offsetY = 0.0;
			
			double scaledWidth = 0.0;
			double scaledHeight = 0.0;
			
			double aspect = 0.0;
			
			// 1. take the region of interest from the input source region of interest
			roi = newItem.ItemDataSupplier.RegionOfInterest;
			
			edits = newItem.ItemDataSupplier as ProductEdits;
			
			// 2. get the raw size of the current input source.
			GetWidthAndHeightFromImageChain(edits, out imageWidth, out imageHeight);
			
			// 3. calculate our background dimensions based on width and height
			
			aspect = _pageWidth / _pageHeight;
			
			// Keeps the full width and checks whether the height fits: a 3000x2000 image on a 10x8
			// page (aspect 1.25) needs 2400 high, so it switches to 2000 high by 2500 wide.
			scaledWidth = imageWidth;
			scaledHeight = imageWidth / aspect;
			
			if (scaledHeight > imageHeight)
			{
				scaledHeight = imageHeight;
				scaledWidth = imageHeight * aspect;
			}
			
			// The spare width is split evenly, while only a sixth of the spare height goes above
			// the crop; a 2000x3000 image on an 8x10 page gets 2500 high and an offset of about 83
			// pixels.
			offsetX = (imageWidth - scaledWidth) / 2.0;
			offsetY = (imageHeight - scaledHeight) / 6.0;
			
			roiToAdjust = edits.RegionOfInterest;
			// Offsets and sizes are scaled as fractions of the image, so in the 3000x2000 case the
			// region moves right by 250/3000 of its width and keeps 2500/3000 of it.
			roiToAdjust.XLoc += (offsetX / imageWidth * roiToAdjust.Width);
			roiToAdjust.YLoc += (offsetY / imageHeight * roiToAdjust.Height);
			roiToAdjust.Width = (scaledWidth / imageWidth) * roiToAdjust.Width;
			roiToAdjust.Height = (scaledHeight / imageHeight) * roiToAdjust.Height;


			edits.RegionOfInterest = roiToAdjust;


			// Converting colors
			
			IEditImage myImage;
			
			if (State.Contains("my-pictures-theme-choice"))
			{
				myImage = newItem.ItemDataSupplier as IEditImage;

				MyPicturesThemeChoice? test 
					= State["my-pictures-theme-choice"] as MyPicturesThemeChoice?;
				
				// A colour choice removes any B&W or sepia edit left from earlier editing; B&W and
				// sepia both use that edit and differ only in the IsSepia flag.
				if (test.Value == MyPicturesThemeChoice.colorBackground)
				{
					// Remove edits that might be around from the EditView run earlier.
					if (myImage.EditIsInChain(EditNames.BWSepiaName))
					{
						myImage.BeginEdit(EditNames.BWSepiaName, false);
						myImage.RemoveEdit(EditNames.BWSepiaName);
						myImage.EndEdit(true);
					}
				}
				else if (test.Value == MyPicturesThemeChoice.bwBackground ||
					test.Value == MyPicturesThemeChoice.sepiaBackground)
				{
					IEditFormHelper helper = myImage.BeginEdit(EditNames.BWSepiaName, false);
					
					if (test.Value == MyPicturesThemeChoice.bwBackground)
					{
						helper.WriteNamedBoolParameter(ParameterNames.IsSepia, false);
					}
					else
					{
						helper.WriteNamedBoolParameter(ParameterNames.IsSepia, true);
					}
					myImage.EndEdit(true);
				}
			}

			// Convert this to inches, and make it bigger based on screen
			// resolution.
			double r = Math.Max(_pageHeight, _pageWidth);
			// Render size is the longest page side times 150, so a 10 inch side asks for 1500.
			r *= 150;

			IRenderable renderable = newItem.RenderProductItem();

			RenderRequest request = new RenderRequest
				("FormAutoCollageCompositionController::CreateConsumerBackground",
				renderable, null, (uint)r, ImageSize.ctsFinalSize);
			
			Image image = null;

			// Blocks until the render thread returns the image; a null image skips the file step
			// and returns an empty path.
			RenderThread.Queue.AddAndWait(request, out image);
			
			if (image != null)
			{
				// fill image with "light gray" 50% transparent
				Graphics graphics = Graphics.FromImage(image);
				// A white fill at alpha 128 lightens the whole background by half.
				Color alphaColor = Color.FromArgb(128, Color.White);
				SolidBrush brush = new SolidBrush(alphaColor);
				graphics.FillRectangle(brush, 0, 0, image.Width, image.Height);
				brush.Dispose();
				
				ImageCodecInfo ici = null;
				
				// Picks the first encoder whose MIME type is image/jpeg; quality 95 is passed as
				// the only encoder parameter.
				ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
				
				int l = encoders.GetLength(0);
				for (int i=0; i<l; i++)
				{
					string mimeType = encoders[i].MimeType.ToLower().Trim();
					if (mimeType == "image/jpeg")
					{
						ici = encoders[i];
						break;
					}
				}
				
				EncoderParameters parameters = null;
				
				parameters = new EncoderParameters(1);
				long qualityLong = 95L;  // default
				
				EncoderParameter qualityParameter = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, qualityLong);
				
				parameters.Param[0] = qualityParameter;
				
				// Make a filename like 
				// <%CustomerAssets-root%>\Order_<orderid>\PageBackground_<itemsid>
				// .jpg
				sb.Append(PathAccessor.Qualify("{customer-assets-root}"));
				sb.Append(@"\Order_");
				
				ISession s = SessionManager.Instance.GetTaskSession(State.TaskId);
				IOrderAccessor orderAccessor = (IOrderAccessor) s.GetBusinessObject("order-accessor");
				sb.Append(((int)orderAccessor.Order.Id).ToString());
				
				if (!Directory.Exists(sb.ToString()))
				{
					Directory.CreateDirectory(sb.ToString());
				}
				sb.Append(@"\PageBackground_");
				
				// The page index and product instance ID make the file name, so a new background
				// for the same page and product overwrites the old file.
				sb.Append(pageIndex.ToString());
				
				sb.Append(@"_");
				
				sb.Append(_currentProduct.Identifier.InstanceID.ToString());
				
				sb.Append(@".jpg");
				
				image.Save(sb.ToString(), ici, parameters);
				
				try
				{
					((IAdditionalFilesForProduct)_currentProduct).AddAdditionalFileForProduct(sb.ToString(), true);
				}
				catch(Exception e)
				{
					
					// Failing to register the file is only logged; the file stays on disk and its
					// path is still returned.
					_logger.LogWarn(e.ToString());
				}



				// clean up
				qualityParameter.Dispose();
				parameters.Dispose();
				graphics.Dispose();
				image.Dispose();
				
			} // if (image != null) etc

			// Reassigns the region of interest captured before the crop adjustment.
			newItem.ItemDataSupplier.RegionOfInterest = roi;

			return sb.ToString();
		}

		public event FormAutoCollageComposition.PageLayoutProgressHandler PageLayoutProgress;

		public event FormAutoCollageComposition.PageLayoutCompleteHandler PageLayoutComplete;

		public event FormAutoCollageComposition.PreviewPageReadyHandler PreviewPageReady;

		public override void HandleAction()
		{
			// The order matters: State is saved, pending preview renders are dropped, and the
			// layout files are written before the base class moves on.
			_pageLayoutThread = null;
			SetupState();
			DeleteBlankPages();
			RenderThread.Queue.Delete(State["application-name"].ToString() + PREVIEW_SUFFIX);
			GenerateCTSFiles();
			base.HandleAction();
		}

		public override void HandlePrevious()
		{
			// Going back or starting over discards every queued render so callbacks do not arrive
			// for an abandoned page.
			RenderThread.Queue.DeleteAll(true);
			base.HandlePrevious();
		}

		public override bool HandleStartOver()
		{
			RenderThread.Queue.DeleteAll(true);
			return base.HandleStartOver();
		}

		/// <summary>
		/// This gets all the rendered images platform wants and puts them back into a 
		/// dictionary. Upon application completion, their img refs will be stripped out and 
		/// stuffed into the CTS.  The control should get its rendered images back from that
		/// dictionary in another call, 
		/// furthermore they will be stripped from their equiv pagenfo objects and put in the
		/// pageinfo for the CTS.
		/// </summary>
		protected void RequestPage(int pageIndex, PageInfo pageInfo, string renderType)
		{
			bool pageRendered;
			// Checked under the lock because PreviewRenderDone may be filling the same dictionary
			// and background on the render thread.
			lock (_renderLock)
			{
				pageRendered = pageInfo.NumberPicturesRendered(_renderedImages) == pageInfo._pictures.Count &&
					pageInfo.BackgroundRendered;
			}
			if (pageRendered)
			{
				lock (_renderLock)
				{
					pageInfo.UpdatePictureReferences(_renderedImages);
				}
				
				// Only preview requests report back; other render types get no completion handler
				// here.
				if (renderType == PREVIEW_SUFFIX)
				{
					FirePreviewPageReady(pageIndex, pageInfo, _renderedImages);
				}
				
				return;
			}
			else
			{
				
				if (renderType == PREVIEW_SUFFIX)
				{
					// Earlier preview requests for this application are removed first so renders
					// for a page no longer shown are not processed.
					RenderThread.Queue.Delete(State["application-name"]
						.ToString() + renderType);
				}
					
				try
				{
					MyPageRenderRequest request = null;
					RenderRequest.RenderDoneHandler renderDone = null;
					// Throw down the preview renderer generator.
					if (renderType == PREVIEW_SUFFIX)
					{
						renderDone = new RenderRequest.
							RenderDoneHandler(PreviewRenderDone);
					}
					
					// Only pictures missing from _renderedImages are queued, each tagged with its
					// index on the page.
					for (int i=0;i<pageInfo._pictures.Count;i++)
					{
						bool pictureRendered;
						lock (_renderLock)
						{
							pictureRendered = pageInfo.IsPictureRendered(i, _renderedImages);
						}
						if (!pictureRendered)
						{
							IProductItem pItem = _mike.ConvertProductItemID
								(pageInfo._pictures[i].TheProductItemIdentifier);
							
							request = CreateRenderRequest(pItem.RenderProductItem(),
								renderDone, pageIndex, i, pageInfo, renderType);
							RenderThread.Queue.Add(request);
						}
					}
							
					IRenderable renderable = null;

					// The background is queued only when not yet rendered; without a file name,
					// the current canned background is chosen and its file name and ID are stored
					// on the page.
					if (pageInfo._background == null)
					{
						if (pageInfo._backgroundFilename == null)
						{
							// Need to create a default background
							String background;

							String backgroundID;

							renderable = GetCurrentCannedBackground(pageIndex, out background, out backgroundID);
							pageInfo._backgroundFilename = background;
							pageInfo._backgroundID = backgroundID;
						}
						else
						{
							renderable = CreateRenderableForBackground(pageInfo._backgroundFilename);
						}
	
						request = CreateRenderRequest(renderable, renderDone, pageIndex, -1, pageInfo, renderType);
						
						RenderThread.Queue.Add(request);
					}
				}
				catch (Exception e)
				{
					_logger.LogErr("Exception in RequestPage(): " + e.ToString());
				}

			}
		}

		protected MyPageRenderRequest
			CreateRenderRequest(IRenderable renderable,
			RenderRequest.RenderDoneHandler renderDoneHander, int pageIndex,
			int imageIndex, PageInfo pageInfo, string renderType)
		{
			// The queue key is the application name plus the render type, which is what
			// RequestPage and HandleAction delete by; the size is 600.
			MyPageRenderRequest request = null;
			request = new MyPageRenderRequest
				(State["application-name"].ToString() + renderType,
				renderable, renderDoneHander, 600);
			
			request.InputRes = ImageSize.ctsFinalSize;
			request.EditExclusions = EditNames.CropName + @"," + EditNames.ProductInputCropName;
			// ImageIndex -1 marks the background request in PreviewRenderDone.
			request.PageIndex = pageIndex; // used to localize layout for preview
			request.ImageIndex = imageIndex; // used to localize layout for preview
			request.Page = pageInfo;
			return request;
		}
		
		protected IRenderable GetCurrentCannedBackground(int pageIndex, out string filename, out string creativeID)
		{
			
			// Go back to the former code here.  We want to use a PageLayout.
			string bgFilename = 
				GetNewBGFileName(pageIndex, out creativeID);
			
			ImageSource source = new Velneto.RetailPlatform.Imaging.ImageObjects.FileImageSource();
			source.OriginalFileName = bgFilename;
			source.MediaObj = new InputMedia();
			source.MediaObj.MediaType = "IDS_PICTURE_EXCHANGE_KIOSK_DEVICE";
			
			filename = bgFilename;

			return source;
		}

		protected IRenderable CreateRenderableForBackground(string filename)
		{
			ImageSource source = new Velneto.RetailPlatform.Imaging.ImageObjects.FileImageSource();
			source.OriginalFileName = filename;
			source.MediaObj = new InputMedia();
			source.MediaObj.MediaType = "IDS_PICTURE_EXCHANGE_KIOSK_DEVICE";

			return source;
		}


		
		protected string GetNewBGFileName(int pageIndex, out string creativeID)
		{
			string bgFilename = "";

			// Without a theme list, or with a plain theme, the background is either the configured
			// default colour or the picked graphic background.
			if (!State.Contains("product-selection-list") || IsPlainTheme())
			{
				if (_selectedCollageBackgroundIndex == -1)
				{
					// The default colour's value name gets "P" for portrait before the config
					// lookup.
					bgFilename = _backgroundColor;
					if ("portrait" == (string)State["AutoCollageOrientation"])
					{
						bgFilename = bgFilename + "P";
					}
					bgFilename = Cfg.GetString("AutoCollageBackgrounds", bgFilename);
					bgFilename = PathAccessor.Qualify(bgFilename);
					creativeID = _backgroundColor;
				}
				else
				{
					ArrayList pageNameList = GetGraphicBackgrounds();
					bgFilename = pageNameList[_selectedCollageBackgroundIndex] as string;

					// Go from the filename back to the creative ID
					int startIdx = bgFilename.LastIndexOf('\\') + 1;
					if (startIdx < 0)
					{
						startIdx = 0;
					}
					int stopIdx = bgFilename.LastIndexOf('.');
					if (stopIdx < 0)
					{
						stopIdx = bgFilename.Length - 1;
					}
					int length = stopIdx - startIdx;
					creativeID = bgFilename.Substring(startIdx, length);
				}
				
				return bgFilename;
			}

			// The enabled subset is rebuilt only when State holds a different list object than the
			// cached one.
			if (_themeSelectionList == null ||
				_themeSelectionList != (ProductSelectionList)State["product-selection-list"])
			{
				_themeSelectionList = (ProductSelectionList)State["product-selection-list"];
				
				if (_enabledThemeSelectionList == null)
				{
					_enabledThemeSelectionList = new ProductSelectionList();
				}
				else
				{
					_enabledThemeSelectionList.Clear();
				}
				
				for (int i = 0; i < _themeSelectionList.Count; i++)
				{
					if (_themeSelectionList.Item(i).Enabled)
					{
						_enabledThemeSelectionList.Add(_themeSelectionList.Item(i));
					}
				}
			}
			
			int numThemes = _enabledThemeSelectionList.Count;
			
			// Indexes the enabled subset with the selected index.
			ProductSelectionItem psi = _enabledThemeSelectionList.Item(_selectedCollageBackgroundIndex);
			
			string bgSpecFilename = psi.SpecFileName;
			bgSpecFilename = Velneto.RetailPlatform.Config.PathAccessor.Qualify(bgSpecFilename);
			bgFilename = bgSpecFilename.Substring(0, bgSpecFilename.LastIndexOf(".")) + ".101";
			creativeID = psi.ProductID;
			
			return bgFilename;
		}

		protected IProductItem CreateProductItem(Velneto.PM.MIKEObjects.IInputSource currentImage)
		{
			// Relies on one Destination for the background, with the given media type
			IProductItem newItem = null;
			string destinationToUse = null;
			string[] destinations = null;
			bool hasScanSharePrint = false;
			
			try
			{
				// A missing or non-string Destination is swallowed and leaves the flag false.
				string destInState = (string)State["Destination"];
				if (destInState.Equals("BehindTheCounterThermal"))
				{
					hasScanSharePrint = true;
				}
			}
			catch{}

			ProductSupportMgr.Mgr.GetProductDestinationsAvailable
				(_currentProduct.ProductID,
				_currentProduct.ProductMediaType, 
				hasScanSharePrint, out destinations);
			// The first destination we get instead of the one we specify should do.
			if (destinations != null && destinations.Length > 0)
			{
				// The first available destination for the product is used; if none exist or
				// CreateItem fails, null is returned after logging.
				destinationToUse = destinations[0];

				try
				{
					newItem = _mike.CreateItem((IProductItem)null, currentImage,
						_currentProduct.ProductID, destinationToUse,
						State["application-name"].ToString(), null);
				}
				catch (Exception ex)
				{
					_logger.LogErr("CreateProductItem() exception trying to " +
						"get create background, trying Mike GetItems() ex= " +
						ex.ToString());
				}
			}
			else
			{
				_logger.LogErr("CreateProductItem - ProductDestinations" +
					" unavailable = " + _currentProduct.ProductID + "  " +
					_currentProduct.ProductMediaType);
			}

			return newItem;
		}

		private void RemoveProductBackground()
		{
			_insertedBackground = false;
            
			// Removes the first item and shifts the rest down one slot: with items [background, a,
			// b, c], length is 3 and the result is [a, b, c, null].
			int length = _currentProduct.NumberOfItemsInProduct - 1;
			IProductItem[] itemArray = _currentProduct.GetProductItems();
            
			// remove background product item
			_currentProduct.RemoveProductItem(itemArray[0]);
			for (int i=0; i<length; i++)
			{
				_currentProduct[i] = _currentProduct[i+1];
			}
            
			_currentProduct[length] = null;

			_thePItems = _currentProduct.GetProductItems();
            
		}

		private void DeleteBlankPages()
		{
			
			
		}
		
		protected IProductItem GetNewUserImage()
		{
			// If Image selected using the containing form, New Background
			if (_currentProduct == null)
			{
				return null;
			}
    
			// We want to return the product item that was selected for the background.
			IProductItem bkgndItem = null;

			// A selected source takes priority over a stored index; both State keys are cleared so
			// they are used once.
			if (State.Contains("context-image-selected"))
			{
				IInputSource source = (IInputSource)State["context-image-selected"];
				if (source != null)
				{
					bkgndItem = CreateProductItem(source);
				}
				State.Remove("context-image-selected");
				if (State.Contains("context-image-index"))
				{
					State.Remove("context-image-index");
				}
			}
			if (bkgndItem == null)
			{
				int imageIndex = -1;
				if (State.Contains("context-image-index"))
				{
					imageIndex = (int)State["context-image-index"];
					State.Remove("context-image-index");
				}
				
				if (imageIndex >= 0)
				{
					try
					{
						// The index path reads the collection from the product's own session and
						// can log and return null if the lookup or creation fails.
						Hashtable sessionState = 
							(Hashtable)_currentProduct.Session.GetBusinessObject("session-state");
						string InputCollection = (string)sessionState["current-input-source-collection"];
						IInputSource[] newInputs = _mike.GetSources(InputCollection);
						bkgndItem = CreateProductItem(newInputs[imageIndex]);
					}
					catch (Exception ex)
					{
						_logger.LogErr(@"GetRenderableBackground() exception trying to " +
							@"CreateProductItem for the background image" + ex.ToString());
					}
				}
			}
			return bkgndItem;
		}

		protected virtual IProductItem CreateNewItem(IProductItem prodItem)
		{
			// Creates a copy of an existing item with its input source and adds it to the product;
			// on failure the error is logged and null is returned.
			IProductItem newItem = null;
			string destination = (string)State["Destination"];
			string appName = State["application-name"].ToString();
			
			try
			{
				newItem = _mike.CreateItem(prodItem, prodItem.InputSource,
					@"Write1toDisk", destination, appName, null);
				
				_currentProduct.AddProductItem(newItem);
			}
			catch(Exception ex)
			{
				_logger.LogErr("FormAutoCollageComposition: Error adding the copy" +
					" of the title page images image source to Mike" + ex);
			}
			return newItem;
		}

		protected virtual IProductItem CreateNewItem(int imageIndex, int pageIndex)
		{
			IProductItem newItem = null;
			string destination = (string)State["Destination"];
			string appName = State["application-name"].ToString();
			
			try
			{
				// imageIndex must point at the same picture in CurrentProductItems and
				// InputSources().
				newItem = _mike.CreateItem(CurrentProductItems[imageIndex],
					InputSources()[imageIndex], @"Write1toDisk", destination, 
					appName, null);
				
				_currentProduct.AddProductItem(newItem);
			}
			catch(Exception ex)
			{
				_logger.LogErr("FormAutoCollageComposition: Error adding the " +
					"copy of the title page images image source to Mike" + ex);
			}
			return newItem;
		}

		
		private void SetupState()
		{
			// Writes each object that EnteringForm reads back, so it must run before any
			// navigation away from this form.
			State["nglu-object"] = _theNGLUControl;
			State["autocollage-rendered-images"] = _renderedImages;
			State["autocollage-page-list"] = _pages;

			State["current-product-instance"] = _currentProduct;
			State["ProductUsage"] = "PhotoBookLandscape";
		}

		private void RefreshLayoutsForPage(int pageIndex)
		{
			// The page is deleted and reinserted with every product item, because the single page
			// holds all of them.
			_layoutSelectorHelper.DeletePage(pageIndex);

			IProductItem[] productItemsInProduct = _currentProduct.GetProductItems();
			
			List<ISource> imageSources = new List<ISource>(productItemsInProduct.Length);
			List<ProductEdits> editArray = new List<ProductEdits>(productItemsInProduct.Length);
			List<string> itemIds = new List<string>();
			foreach (IProductItem pItem in productItemsInProduct)
			{
				imageSources.Add(pItem.InputSource.Source);
				editArray.Add(pItem.ItemDataSupplier as ProductEdits);
				itemIds.Add(pItem.Identifier.ItemID.ToString());
			}

			_layoutSelectorHelper.InsertPage(imageSources.ToArray(), editArray.ToArray(), itemIds.ToArray(), pageIndex);
			
			INGLUPageLayout layout = _layoutSelectorHelper.GetPageLayout(pageIndex);

			PageInfo pInfo = _pages[pageIndex];
			UpdatePageInfo(pInfo, layout, pageIndex);
		}

		private IProductItem GetProductItemOnPageForSource(int pageIndex, ISource source)
		{
			IProductItem[] productItemsInProduct
				= _currentProduct.GetProductItems();

			int i = 0;
			for (i = 0; i < productItemsInProduct.Length; i ++)
			{
				if (source.Identifier == productItemsInProduct[i].InputSource.Source.Identifier)
				{
					break;
				}
			}
			return productItemsInProduct[i];
		}

		private void RemoveRenderedImage(string identifierKey)
		{
			// Disposal and removal happen under the render lock so the render callback cannot read
			// a disposed image.
			lock (_renderLock)
			{
				Image image;
				_renderedImages.TryGetValue(identifierKey, out image);
				if (image != null)
				{
					image.Dispose();
				}
				_renderedImages.Remove(identifierKey);
			}
		}
        
		private void NavigateToEdit(int pageIndex, PictureInfo pictureInfo, string editNavigation)
		{
			// Stores the item and its edit data for the edit screen and drops its cached render so
			// the edited version is rendered on return.
			ProductItemIdentifier itemID = pictureInfo.TheProductItemIdentifier;
			IProductItem productItem = _mike.ConvertProductItemID(itemID);
			
			State["image-to-edit"] = productItem.ItemDataSupplier;
			State["item-to-edit"] = productItem;

			// remove the rendered image
			string identifierKey = pictureInfo.TheProductItemIdentifier.ItemID.ToString();
			RemoveRenderedImage(identifierKey);

			SetupState();
			
			Navigate(editNavigation);
		}

		private void ClearPages()
		{
			// Keeps page 0 intact and clears the others; removal runs from the end so indices stay
			// valid, and the helper deletes the same page index.
			int index = 0;
			foreach (PageInfo pageInfo in _pages)
			{
				if (index > 0)
				{
					if (pageInfo._background != null)
					{
						pageInfo._background.Dispose();
						pageInfo._background = null;
					}
					pageInfo._pictures.Clear();
				}
				index++;
			}
			for (index = _pages.Count - 1; 
				index > 0;
				index--) 
			{
				_pages.RemoveAt(index);
				_layoutSelectorHelper.DeletePage(index);
			}
		}

		private void HandlePageBackgrounds()
		{
			// MyPictures has already been set to Plain if a My Pictures theme choice was set.
			if ((State.Contains("my-pictures-theme-choice") == false) && (PhotoBookHelper.Instance.
				IsPhotobookOverrideEnabled == true))
			{
				ProductSelectionList productSelectionList = (ProductSelectionList) 
					State["product-selection-list"];
				
				if (productSelectionList != null)
				{
                    // The last three characters of the last theme's ProductID are the key for the
                    // title page setting; "themeABC" would give "ABC".
                    int index = productSelectionList.Count - 1;
                    string bg = productSelectionList.Item(index).ProductID.Substring
                        (productSelectionList.Item(index).ProductID.Length-3);
					if (bg != null && bg.Length != 0)
					{
						_useFirstPageAsTitleBackground = PhotoBookHelper.Instance
							.GetUseFirstPageAsTitlePageBackground(bg);
					}
				}
			}
		}
		
		private void CreateLayoutSelectorHelper()
		{
			// Init runs before the factors are copied from the config fields; progress reports
			// from the helper are routed to NGLUPageLayoutProgress.
			_layoutSelectorHelper = new LayoutSelectorHelper(_theNGLUControl);
			_layoutSelectorHelper.Init();

			_layoutSelectorHelper.EdgeWidth = _edgeInInches;
			_layoutSelectorHelper.VaryFactor = _varyFactor;
			_layoutSelectorHelper.SizeChangeFactor = _sizeChangeFactor;
			_layoutSelectorHelper.SpaceFactor = _spaceFactor;

			NGLUPageLayoutHelper.NGLUPageLayoutProgressHandler workAroundShadowArrayBug
				= null;
			
			workAroundShadowArrayBug
				= new NGLUPageLayoutHelper.NGLUPageLayoutProgressHandler(NGLUPageLayoutProgress);
			
			_layoutSelectorHelper.SetProgressEventHandler(workAroundShadowArrayBug);
		}


		#region private helpers
		
		/// <summary>
		/// This method is the core of the page layout routine in Thread.
		/// This generages the NGLU page layouts for the pages of the collage.
		/// </summary>
		protected void PageLayoutThreadTask()
		{
			// With showProgress false, only the 0 and 100 percent progress events are fired.
			bool showProgress = false;
			
			try
			{
				// Failures while setting the page size are ignored and the run continues with the
				// helper's previous size.
				_layoutSelectorHelper.SetPageSize(_pageWidth, _pageHeight,
					_bindingMargin, "NGLUCollage");
			}
			catch
			{}

			
			double pageInInches = Math.Max(_pageWidth, _pageHeight);

			// Looked up by the longest side as text, so a 10x8 page uses the key "10"; a missing
			// key gives a 0.5 inch margin.
			if (_dynamicNGLUMargin[pageInInches.ToString()] != null)
			{
				_layoutSelectorHelper.EdgeWidth = (double)_dynamicNGLUMargin[pageInInches.ToString()];
			}
			else
			{
				_layoutSelectorHelper.EdgeWidth = 0.5;
			}
			
			_theNGLUControl.SetLayoutMargin(_layoutSelectorHelper.EdgeWidth, _layoutSelectorHelper.EdgeWidth, 
				_layoutSelectorHelper.EdgeWidth, _layoutSelectorHelper.EdgeWidth);
			
			FirePageLayoutProgress(0);
			// One page is laid out; pages are appended only when the list is shorter than this
			// count.
			int pageCount = 1;
			
			int currentPageCount = _pages.Count;
			bool isFirstPage = false;
			
			if (currentPageCount == 0)
			{
				isFirstPage = true;
			}
			// Adding pages here
			for (int j=currentPageCount; j<pageCount; j++)
			{
				_pages.Add(new PageInfo(_currentProduct.GetProductItems().Length, _mike));
			}
			
			for (int pageindex=0; pageindex<pageCount; pageindex++)
			{
				// With one page, this builds a layout only when the page list was empty at entry;
				// an existing page is re-read from the helper without rebuilding.
				if ((!isFirstPage && pageindex != 0) || isFirstPage)
				{
						IProductItem[] productItemsInProduct = _currentProduct.GetProductItems();
					
					List<ISource> imageSources = new List<ISource>(productItemsInProduct.Length);
					List<ProductEdits> editArray = new List<ProductEdits>(productItemsInProduct.Length);
					List<string> itemIds = new List<string>();
					foreach (IProductItem pItem in productItemsInProduct)
					{
						imageSources.Add(pItem.InputSource.Source);
						editArray.Add(pItem.ItemDataSupplier as ProductEdits);
						itemIds.Add(pItem.Identifier.ItemID.ToString());

					}

					int totalImages = _currentProduct.GetProductItems().Length;
					_layoutSelectorHelper.BuildNGLULayouts(_pageWidth, _pageHeight, imageSources.ToArray(), editArray.ToArray(), totalImages);
					_layoutSelectorHelper.AddPage(imageSources.ToArray(), editArray.ToArray(), itemIds.ToArray());
				}
				
				INGLUPageLayout layout = _layoutSelectorHelper.GetPageLayout(pageindex);
				
				PageInfo pInfo = _pages[pageindex];
				pInfo._pageHeightInInches = _pageHeight;
				pInfo._pageWidthInInches = _pageWidth;
				
				UpdatePageInfo(pInfo, layout, pageindex);
				
				// For My Pictures themes, the background is generated from this page's pictures
				// after their positions are known.
				if (State.Contains("my-pictures-theme-choice"))
				{
					pInfo._backgroundFilename = CreateBackgroundFileFromPage(pInfo, pageindex);
					pInfo._backgroundID = MY_PICTURES_THEME;
				}
				
				// For page 0 of 1, percent is 100.
				int percent = (int)(((double)(pageindex + 1) / (double)pageCount) * 100.0);
				if (showProgress)
				{
					FirePageLayoutProgress(percent);
				}
			}
			
			
			
			FirePageLayoutProgress(100);
			FirePageLayoutComplete();
		}

		protected void UpdatePageInfo(PageInfo pageInfo, INGLUPageLayout pageLayout, int pageIndex)
		{
			// A null layout means the page is being deleted and there is nothing to copy.
			if (pageLayout == null) //If the page is to be deleted, there will be no layout at that index
				return;
			
			NGLUPageLayout pl = pageLayout as NGLUPageLayout;
			pageInfo._title = pl.Title;
			
			// Duplex pages alternate sides: index 0 passes true and index 1 false, because (index
			// + 1) % 2 is 1 for even indices.
			if (IsDuplex)
			{ 
				// Since there will be a title page so the duplex logic is reversed from
				// normal.
				pageLayout.CalculateImageSize((pageIndex + 1) % 2 > 0, true);
			}
			else
			{
        pageLayout.CalculateImageSize(true, true);
			}

			// Region i is copied into picture i, so the page must hold at least as many pictures
			// as the layout has regions, in the matching order.
			for (int i=0; i<pageLayout.GetNumberOfRegions(); i++)
			{
				INGLURegion region = pageLayout.GetRegion(i);
				
				pageInfo._pictures[i]._pictureHeightInInches = (double) region.GetAttribute("ImageLayoutHeight");
				pageInfo._pictures[i]._pictureWidthInInches = (double) region.GetAttribute("ImageLayoutWidth");
				pageInfo._pictures[i]._pictureLocXInInches = (double) region.GetAttribute("ImageLayoutXloc");
				pageInfo._pictures[i]._pictureLocYInInches = (double) region.GetAttribute("ImageLayoutYloc");
				pageInfo._pictures[i]._regionID = (double) region.GetAttribute("RegionID");
				pageInfo._pictures[i].TheImage = region.GetMyObject() as INGLUImage;
			}
		}

		protected void NGLUPageLayoutProgress(int numPageLayouts, int currentpageLayout)
		{
			// Converts the helper's count to a percent: layout 3 of 4 gives 75.
			double percentComplete = (((double)currentpageLayout/(double) numPageLayouts) * 100);
			//proxy to form event
			FirePageLayoutProgress(Convert.ToInt32(percentComplete));
		}
		
		// Render Done Handlers
		protected void PreviewRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
		{
			// Runs on the render thread and unsubscribes itself, so each request is handled once.
			MyPageRenderRequest myRequest = req as MyPageRenderRequest;
			if (myRequest == null)
			{
				return;
			}

			myRequest.OnRenderDone -= new RenderRequest.RenderDoneHandler(PreviewRenderDone);
			Image image;
			// need to lock for _renderedImages, since request thread is not our GUI thread
			lock (_renderLock)
			{
				// A failed render stores null, which still marks the key as present, so later
				// results for that key are disposed.
				if (renderInfo.Status == RenderRequest.RenderState.completed)
				{
					image = renderInfo.RenderedImage;
				}
				else // error
				{
					image = null;
				}
				PageInfo pageInfo = myRequest.Page;
				if (myRequest.ImageIndex == -1)
				{
					// The first result for a background or picture wins; any later duplicate image
					// is disposed.
					if (pageInfo._background == null)
					{
						pageInfo._background = image;
					}
					else if (image != null)
					{
						// some other render thread beat us to it
						image.Dispose();
					}
				}
				else
				{
					string identifierKey = pageInfo._pictures[myRequest.ImageIndex].
						TheProductItemIdentifier.ItemID.ToString();
					
					if (!_renderedImages.ContainsKey(identifierKey))
					{
						_renderedImages[identifierKey] = image;
					}
					else if (image != null)
					{
						// some other render thread beat us to it
						image.Dispose();
					}
				}
				// PreviewPageReady is raised on the render thread while the lock is held, once the
				// last missing picture or background arrives.
				if ((pageInfo.NumberPicturesRendered(_renderedImages)
					== pageInfo._pictures.Count) && pageInfo.BackgroundRendered)
				{
					pageInfo.UpdatePictureReferences(_renderedImages);
					// fire here ? so totally drain
					FirePreviewPageReady(myRequest.PageIndex, pageInfo, _renderedImages);
				}
			}
		}
		
		
		
		
		protected void FirePageLayoutProgress(int percentComplete)
		{
			// Events with no subscribers are skipped.
			if (PageLayoutProgress != null)
			{
				PageLayoutProgress(percentComplete);
			}
		}


		protected virtual void FirePageLayoutComplete()
		{
			if (PageLayoutComplete != null)
			{
				PageLayoutComplete();
			}
		}

		protected virtual void FirePreviewPageReady(int pageIndex,
			PageInfo pageInfo, Dictionary<string, Image> renderedImages)
		{
			if (PreviewPageReady != null)
			{
				PreviewPageReady(pageIndex, pageInfo, renderedImages);
			}
		}

		// Assumes that renderedPage contains the text we want 
		protected virtual bool CreateRenderedPageFile(Image renderedPage, string filename)
		{
			// Saves the image as a quality 95 JPEG; if saving fails, or no JPEG encoder is found,
			// the error is logged and false is returned.
			bool result = true;
			try
			{
				ImageCodecInfo ici = null;

				ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();

				int l = encoders.GetLength(0);
				for (int i = 0; i < l; i++)
				{
					string mimeType = encoders[i].MimeType.ToLower().Trim();
					if (mimeType == @"image/jpeg")
					{
						ici = encoders[i];
						break;
					}
				}

				EncoderParameters parameters = null;
				
				parameters = new EncoderParameters(1);
				long qualityLong = 95L;  // default
				
				EncoderParameter qualityParameter = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, qualityLong);
				
				parameters.Param[0] = qualityParameter;

				renderedPage.Save(filename, ici, parameters);
				qualityParameter.Dispose();
				parameters.Dispose();
			}
			catch (Exception anyEx)
			{
				_logger.LogErr("CreateRenderedPageFile() failure: " + anyEx.ToString());
				result = false;
			}
			return result;
		}
		
		/// <summary>
		/// This creates CTS files for each page and 
		/// associates those CTS files with the product object.
		/// </summary>
		private void GenerateCTSFiles()
		{
			// Creates one layout XML file per page under the order's folder and registers it as
			// the product's spec file and as an additional file.
			string path = null;
			string bgFilename = null;
			string backgroundID = null;
			
			ISession s = SessionManager.Instance.GetTaskSession(State.TaskId);
			
			IOrderAccessor orderAccessor = (IOrderAccessor) s.GetBusinessObject("order-accessor");

			StringBuilder sb = new StringBuilder();

			sb.Append(PathAccessor.Qualify("{customer-assets-root}"));

			sb.Append(@"\Order_");
			sb.Append(((int)orderAccessor.Order.Id).ToString());
			
			if (!Directory.Exists(sb.ToString()))
			{
				Directory.CreateDirectory(sb.ToString());
			}

			// The page size comes from page 0, which PageLayoutThreadTask filled in.
			double pageWidth = _pages[0]._pageWidthInInches;
			double pageHeight = _pages[0]._pageHeightInInches;
			

			// For each page, create a CTS File
			for (int pageInfoIterator=0; 
				pageInfoIterator < _pages.Count;
				pageInfoIterator++)
			{
				try
				{
					path = sb.ToString() + GenerateCTSName(pageWidth, pageHeight,
						pageInfoIterator);

					SimpleCTSWriter ctsWriter = new SimpleCTSWriter(pageWidth, pageHeight);
					
					double maxLength = Math.Max(pageWidth, pageHeight);
					
					double borderWidthDpi = 0.0;
					if (_pages[pageInfoIterator]._bordersEnabled)
					{
						borderWidthDpi = maxLength * BORDER_WIDTH_FACTOR;
						if (borderWidthDpi > BORDER_WIDTH_MAX)
						{
							borderWidthDpi = BORDER_WIDTH_MAX;
						}
					}
					
					double shadowWidthDpi = 0.0;
					if (_pages[pageInfoIterator]._dropShadowsEnabled)
					{
						shadowWidthDpi = maxLength * SHADOW_WIDTH_FACTOR;
						if (shadowWidthDpi > SHADOW_WIDTH_MAX)
						{
							shadowWidthDpi = SHADOW_WIDTH_MAX;
						}
					}
					
					bgFilename = _pages[pageInfoIterator]._backgroundFilename;
					backgroundID = _pages[pageInfoIterator]._backgroundID;

					bool bColorBackground = 
						((backgroundID != null) && (backgroundID.Contains(BACKGROUND_COLOR)) );

					// The page's background ID becomes the ordered product identifier only for
					// creative theme backgrounds that are neither My Pictures nor colour
					// backgrounds.
					if ((backgroundID != MY_PICTURES_THEME) 
						&& HasCreativeBackground() && (bColorBackground == false) )
					{
						_currentProduct.SetAttribute(
							@"orderedproductidentifier", _pages[pageInfoIterator]._backgroundID);
					}

					// The background element is added first and marked as element 0, covering the
					// full page.
					SimpleCTSWriter.Image elem 
						= new SimpleCTSWriter.Image(bgFilename, 0, 0, pageWidth, pageHeight, false, false);
					ctsWriter.BackgroundElement = 0;
					ctsWriter.Add(elem);

					// add each picture item from the page
					IProductItem[] pItems = _currentProduct.GetProductItems();
					// Each product item is placed using the PictureInfo on this page that has its
					// item ID.
					for (int pIter = 0; pIter < pItems.Length; pIter ++)
					{
						PictureInfo pArea 
							= GetPictureInfoForItem(pItems[pIter].Identifier.ItemID, 
							_pages[pageInfoIterator]);
						
						elem = new SimpleCTSWriter.Image(pArea._pictureLocXInInches,
							pArea._pictureLocYInInches,
							pArea._pictureWidthInInches,
							pArea._pictureHeightInInches);
						
						if (borderWidthDpi > 0.0)
						{
							elem.Border = true;
							elem.BorderWidth = borderWidthDpi;
						}
						else
						{
							elem.Border = false;
						}
						if (shadowWidthDpi > 0.0)
						{
							elem.Shadow = true;
							elem.ShadowWidth = shadowWidthDpi;
						}
						else
						{
							elem.Shadow = false;
						}
						ctsWriter.Add(elem);
					}
					
					ctsWriter.Write(path);
					
					_currentProduct.SetSpecFileName(path, true);
					((IAdditionalFilesForProduct)_currentProduct).AddAdditionalFileForProduct(path);
				}
				catch (Exception e)
				{
					// A failure on one page is logged and the loop moves on to the next page.
					_logger.LogErr("GenerateCollageCTS - exception writing CTS file = " 
						+ e.ToString());
					path = null;
				}            
			}
		}

		protected virtual PictureInfo GetPictureInfoForItem(int itemID, PageInfo pageInfo)
		{
			// Linear search by item ID; the item is expected on the page, and when it is absent
			// the index reaches the list count and the indexer throws.
			int picIter = 0;
			while (picIter < pageInfo._pictures.Count &&
				pageInfo._pictures[picIter].TheProductItemIdentifier.ItemID
				!= itemID)
			{
				picIter ++;
			}
            
			return pageInfo._pictures[picIter];
		}

		protected virtual string GenerateCTSName(double width, double height, 
			int pageIndex)
		{
			// Builds a name like \AutoCollage__10x8_<time>_0.xml; the time has one-second
			// resolution, so two calls for the same page within the same second produce the same
			// name.
			string buf;
			DateTime date = DateTime.Now;
			buf = date.ToString(@"MM_dd_yyyy_HH_mm_ss");
			return (@"\AutoCollage__" + width.ToString() 
				+ "x" + height.ToString() + "_" + buf + "_" + pageIndex + ".xml");
		}
 
		protected virtual string GenerateCTSName(int pageIndex)
		{
			string buf;
			DateTime date = DateTime.Now;
			buf = date.ToString(@"MM_dd_yyyy_HH_mm_ss");
			return (@"\AutoCollage_" + buf + "_" + pageIndex + ".jpg");
		}

		public void DeleteAllText()
		{
		}

		/// <summary>
		/// This deletes out the important objects in the model that need to be recreated each time.
		/// </summary>
		public void ClearOutEverything()
		{
			// Clears the text helper, the State keys and the controller's fields; EnteringForm
			// must run again before any other method is used.
			if (_currentProduct != null)
			{
				_currentProduct.TextEditHelper = null;
			}
			if (State.Contains("nglu-object"))
			{
				State.Remove("nglu-object");
			}
			if (State.Contains("autocollage-rendered-images"))
			{
				State.Remove("autocollage-rendered-images");
			}
			if (State.Contains("autocollage-page-list"))
			{
				State.Remove("autocollage-page-list");
			}
			if (State.Contains("autocollage-page-text-edit-index"))
			{
				State.Remove("autocollage-page-text-edit-index");
			}
			if (State.Contains("image-to-edit"))
			{
				State.Remove("image-to-edit");
			}
			if (State.Contains("item-to-edit"))
			{
				State.Remove("item-to-edit");
			}
			if (State.Contains("current-product-instance"))
			{
				State.Remove("current-product-instance");
			}
			if (_theNGLUControl != null)
			{
				_theNGLUControl.ResetPages();
			}
			_theNGLUControl = null;
			_layoutSelectorHelper = null;
			_currentProduct = null;
			_renderedImages = null;
			_pages = null;
			_mike = null;
		}
		
		/// <summary>
		/// Indicates that a Creative Theme has been choosen.  False means
		/// Plain should be used.
		/// </summary>
		/// <returns></returns>
		private bool HasCreativeBackground()
		{
			// True only when State holds a non-empty theme list.
			bool bRlt = false;
			if ( State.Contains("product-selection-list") )
			{
				ProductSelectionList productSelectionList = State["product-selection-list"] 
					as ProductSelectionList;
				
				if ( (null != productSelectionList) && (productSelectionList.Count > 0) )
				{
					bRlt = true;	
				}
			}
			
			return bRlt;
		}
		#endregion
		#endregion
    }
    #endregion
}
