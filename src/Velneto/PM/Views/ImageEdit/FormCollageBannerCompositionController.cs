/*
 * Runs the screen that composes a single-face banner from a greeting-card creative. It reads the
 * chosen card, the picture batch and any earlier product state from the shared task State, then
 * creates or reattaches a MIKE product instance and builds a page model of image and text nodes
 * for each face. ShouldShowForm runs first and decides whether to exit or redirect. EnteringForm
 * then restores fields from State, and LoadCreatives builds the pages and text layers before any
 * preview is requested. Pictures go into holes as new MIKE items with a centered crop. Previews
 * come either from synchronous render requests or from queued requests whose completion handler
 * collects images until a page is complete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Velneto.PM.CommonForms;
using Velneto.PM.MIKEObjects;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.LayeredCompositeUtilities;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.PhotoBook;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.AutoPageLayout;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.PM.Views.Preview;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Implements both controller interfaces of the composition form. Page, layer and picture state
    /// lives in fields that EnteringForm rebuilds from State on each entry and that SaveState
    /// writes back before navigating away, so the two must keep using the same State keys.
    /// </summary>
    public class FormCollageBannerCompositionController : KioskFormController, FormCollageBannerComposition.IController, FormCollageBannerComposition.IController2 {
        /// <summary>
        /// Appended to the application name to form the render-queue name of preview requests.
        /// RequestPage and GetUserPictures delete pending requests by this same name, and
        /// PreviewRenderDone is only attached for this render type.
        /// </summary>
        protected const string PREVIEW_SUFFIX = "_preview";
        /// <summary>
        /// Config root that FontNameList searches for a subkey per language; the values under that
        /// subkey are the font names.
        /// </summary>
        private const string TEXT_CONFIG_KEY = @"TextConfig\TextComposeAgg";
        private LoggingHelper _logger;
        #region variables
        /// <summary>
        /// Stays null until the CurrentPage setter runs. The getter calls .Value, so reading
        /// CurrentPage or CurrentLayer before EnteringForm has assigned a page throws.
        /// </summary>
        private int? _currentPage = null;
	    /// <summary>
	    /// Copy of the current page's layer slot. SaveState and NavigateToEdit store this value,
	    /// and it stays null until CurrentLayer is first assigned.
	    /// </summary>
	    private int? _currentLayer = null;

        //specific to card
        protected const int _mppIndexFront = 0;
        protected const int _mppIndexBack = 1;
        protected const int _mppIndexInside1 = 3;
        protected const int _mppIndexInside2 = 2;
        private MGCHelper.Orientation _cardOrientation;

        protected List<CreativePageInfo> _pages = null;
        /// <summary>
        /// One layer index per face position, with four slots matching the four face constants.
        /// CurrentLayer indexes this array with CurrentPage, so CurrentPage must stay within 0 to
        /// 3.
        /// </summary>
        private int[] _currentLayerPage = new int[4];

        protected MIKE _mike = null;
        /// <summary>
        /// Rendered picture images keyed by the product item's ItemID as a string, as
        /// PreviewRenderDone stores them. The dictionary is handed through State between entries
        /// and disposed in ClearOutEverything.
        /// </summary>
        protected Dictionary<string, Image> _renderedImages = null;
        protected ItemBatchInformation _currentItemBatch = null;
        protected double _pageHeight = 0.0;
        protected double _pageWidth = 0.0;
        protected String _productDestination;
        protected Image _previewImageWithoutHighlight = null;
        /// <summary>
        /// Reset to true by HandlePrevious and HandleStartOver, and cleared whenever an active-hole
        /// preview is fired.
        /// </summary>
        protected bool _previewImageWithoutHighlightNeedsUpdate = true;
        protected System.Drawing.Size _previewSize = System.Drawing.Size.Empty;
        /// <summary>
        /// Index of the image hole that adding, deleting, cropping and editing act on. It indexes
        /// the product item list fetched with null entries kept, so it matches hole positions.
        /// </summary>
        protected int _activeImageHole = 0;
        /// <summary>
        /// Larger side of the last PreviewSize. It is the maximum dimension for hole previews and
        /// queued preview requests, and stays 0 until PreviewSize is set.
        /// </summary>
        private int _previewMaxDim = 0;

        protected bool _shouldPlayAudio = false;
        protected bool _shouldPlayEditPanelAudio = false;
        private bool _morePicturesPanelVisible = false;
        private bool _autoPopupPicturesPanelOnEntry = false;
        private MGCHelper.CardClass _cardClass;
        private String _creativeCategoryPath = null;
        private String _displayCreativeCategoryPath = null;
        private IMediaSupport _media = null;
        protected MGCHelper.Usage _cardUsage;
        protected GreetingCard _greetingCardObj;
        protected int _numImageHoles;
        protected int _numTextHoles;
        private string _productIdentifier = "";
        /// <summary>
        /// Used only when State has no default-product entry.
        /// </summary>
        private string _defaultIdentifier = "4x6";
        private string _appName = "";
        private string _mediaType = "";
        /// <summary>
        /// Starts at -1 and is only stored and returned through EditPicturePanelPage.
        /// </summary>
        protected int _editPicturePanelPage = -1;
        /// <summary>
        /// Substituted by LoadGreetingCard when a creative text box reports a point size of 0.
        /// </summary>
        private double _defaultFontSize = 10d;
        /// <summary>
        /// The constructor replaces this value with a localized string. LoadGreetingCard puts it
        /// into text nodes whose suggested text is made only of spaces.
        /// </summary>
        private string _defaultText = "default text";

        /// <summary>
        /// Batch items whose ProductRefs array exists but is empty, rebuilt on each EnteringForm.
        /// The imageIndex passed to AddPictureToPage and CreateNewItem is an index into this list,
        /// not into the whole batch.
        /// </summary>
        private List<IProductItem> _currentProductItems = new List<IProductItem>();
        #endregion
        /// <summary>
        /// Rebuilt from config on every read. It uses the current language's subkey when one exists
        /// and the "Default Font List" subkey otherwise, keeping the order returned by
        /// GetValueNames.
        /// </summary>
        public List<String> FontNameList
        {
            get
            {
                string range = "Default Font List";
                if (Cfg.KeyExists(@TEXT_CONFIG_KEY + "\\" + MediaSupport.Instance.CurrentLanguage))
                {
                    range = MediaSupport.Instance.CurrentLanguage;
                }

                string[] valueNames = Cfg.GetValueNames(@TEXT_CONFIG_KEY + "\\" + range);
                List<String> fonts = new List<string>();
               
                foreach (string valueName in valueNames)
                {
                    fonts.Add(Cfg.GetString(@TEXT_CONFIG_KEY + "\\" + range, valueName));
                }
                
                return fonts;
            }
        }

		/// <summary>
		/// Stores the media support singleton and loads the localized default text once, before any
		/// form entry.
		/// </summary>
		public FormCollageBannerCompositionController(Navigator navigator) : base(navigator) {
            _logger = new LoggingHelper("MyGreetingsControllerBase");
            _media = MediaSupport.Instance;
            _defaultText = _media.GetTextString("MyGreetings.YourTextHere");
        }

        /// <summary>
        /// Drops empty entries, so positions here are not hole positions. Needs a product instance
        /// to be set.
        /// </summary>
        public virtual IProductItem[] GetMyProductItems() {
            return myProd.GetProductItems(false);
        }

		/// <summary>
		/// With preserveNullEntries true, empty holes stay as null entries, so index n is hole n.
		/// The hole-emptiness checks and the ROI properties depend on this.
		/// </summary>
		public virtual IProductItem[] GetMyProductItems(bool preserveNullEntries) {
			return myProd.GetProductItems(preserveNullEntries);
		}

        public virtual IProductInstance GetProductInstance() {
            
            return myProd;
        }

        public virtual void SetProductInstance(IProductInstance prod) {
        
            myProd = prod;
        }

    	/// <summary>
    	/// A fixed single page. Because of it the CurrentPage setter wraps every value to 0, and
    	/// LoadGreetingCard requires the card to have exactly one face.
    	/// </summary>
    	public virtual int GetNumPages() {
        
            return 1;
        }

        /// <summary>
        /// Does nothing here. The CurrentPage setter calls it with the mapped face index, so an
        /// override can react to page changes.
        /// </summary>
        public virtual void SetCurrentPageIndex(int currentPage)
        {
        
            return ;
        }


        /// <summary>
        /// Renders the product and casts the result; it returns null when the rendered object does
        /// not implement IProductInfo9.
        /// </summary>
        public virtual IProductInfo9 GetMyProductInfo()
        {
            return myProd.RenderProduct() as IProductInfo9;
            
        }

        public virtual int GetMyNumberOfPicturesOnPage(int pageIndex)
        {
        
            return myProd.GetProductItems().Length;
        }
      
        public virtual int GetMyNumberOfPicturesOnCurrentPage()
        {
            IProductItem[] list = null; 
            list = myProd.GetProductItems(); 
            return list.Length;
            
        }

        /// <summary>
        /// Removes the item from the product instance only. DeletePictureFromPage then checks
        /// whether anything still references the item before asking MIKE to delete it.
        /// </summary>
        public virtual void RemoveMyItem(int activeImage, IProductItem tmpItem, bool leaveHole)
        {
        
            myProd.RemoveProductItem(tmpItem);
        }

         /// <summary>
         /// Inserts at the activeImage position, so the new item's index in the product matches the
         /// hole it fills.
         /// </summary>
         public virtual void AddMyItem(int activeImage, IProductItem tmpItem)
        {
        
            myProd.InsertProductItem(tmpItem, activeImage);
        }

         /// <summary>
         /// The parameter hides the field of the same name. The spec file always comes from face
         /// 0's OriginalCTSFileName, and the second argument to SetSpecFileName is false.
         /// </summary>
         public virtual void MyProductSetup(string _productDestination, IProductInfo5 pig)
        {
            myProd.ProductDestination = _productDestination;
            myProd.KeepImageRightSideUp = false;
            myProd.SetSpecFileName(((GreetingCardFace)_greetingCardObj.GetFace(0)).OriginalCTSFileName, false);

        }
         public virtual IProductInfo18 MyProductInfo18()
         {
             return (IProductInfo18)myProd.RenderProduct();
         }

         public virtual void AddFilesToList(List<string> fileList)
        {
            //no op
        }


        /// <summary>
        /// Decides whether the form is shown. With no GreetingCard in State it exits. For a Banner
        /// class card with no batch items it flags the redirect and sends the user to the picture
        /// picker. Every other case shows the form normally.
        /// </summary>
        public virtual Microsoft.ApplicationBlocks.UIProcess.ViewChange ShouldShowForm()
        {
            if (State.Contains("CARD-CONTENT"))
            {
                _greetingCardObj = State["CARD-CONTENT"] as GreetingCard;
                
            }
            if (_greetingCardObj == null)
            {
                return ViewChange.Exit;
            }
            //If we have a collage banner...view it...
            if (_greetingCardObj.CardContent.Class.Equals("Banner"))
            {
                // Set only when absent, so a value already saved by SaveState or NavigateToEdit
                // survives re-entry.
                if (!State.Contains("auto-popup-picture-panel"))
                {
                    State["auto-popup-picture-panel"] = true;
                }
                // Counts the picture batch straight from State. An empty batch triggers the
                // redirect below instead of showing the form.
                _currentItemBatch = new ItemBatchInformation(State);
               
                if (_currentItemBatch.Count == 0)
                {
                    State["GetMorePicturesReDirected"] = true;//note: must check for this in getMorePicturesController to not display this second time
                    Redirect("getMorePictures");
                    return ViewChange.Exit;
                }
                else
                    return ViewChange.Normal;
            }
            else
            {
                return ViewChange.Normal;
            }

        }


        public virtual bool ShowViews()
        {
            return false;
        }

        private IProductInstance myProd = null;
        #region event pagepreviewready
        public event FormCollageBannerComposition.PagePreviewReadyHandler PagePreviewReady;
        #endregion
        
        #region event CreativesLoaded
        public event FormCollageBannerComposition.CreativesLoadedHandler CreativesLoaded;
        #endregion
         /// <summary>
         /// Restores all controller fields from State. CurrentPage is assigned before the layer
         /// slots are reset and before CurrentLayer is read, because CurrentLayer indexes its array
         /// by CurrentPage. The method assumes ShouldShowForm has confirmed that a GreetingCard is
         /// in State.
         /// </summary>
         public virtual void EnteringForm()
         {
             _logger.LogDebug("EnteringForm - Entering");
            // the order of the state checking here is important
             _shouldPlayAudio = false;
             _shouldPlayEditPanelAudio = false;
             // The batch is cached in State only when it has items, so an empty batch is rebuilt
             // from State on the next entry.
             if (!State.Contains("itembatch-information"))
             {
                 _currentItemBatch = null;
                 _currentItemBatch = new ItemBatchInformation(State);
                 if (_currentItemBatch.Count > 0)
                 {
                    State["itembatch-information"] = _currentItemBatch;
                 }
             }
             else
             {
                 _currentItemBatch = State["itembatch-information"] as ItemBatchInformation;

                 // Merges a context batch left by ExtractVideoThumbnailClicked. Items not yet in
                 // the master batch are inserted at the saved image index, the saved index is then
                 // recomputed, and the context key is removed so the merge runs only once.
                 if (State["context-itembatch-info"] != null)
                 {
                     // retain the index of the currently selected image
                     int imageIndex = (int)State["context-image-index"];

                     // get the selected thumbnail
                     ItemBatchInformation contextInfo = State["context-itembatch-info"] as ItemBatchInformation;
                     List<IProductItem> productList = new List<IProductItem>();
                     for (int index = 0; index < contextInfo.NumberOfProducts; ++index)
                     {
                         IProductItem item = contextInfo[index];
                         // loop through the entire save off any new thumbnail to add to the master itembatch info
                         int itemIndex = _currentItemBatch.FindItemIndex(item);
                         // FindItemIndex returns -1 for items the master batch lacks, so only new
                         // items are collected for insertion.
                         if (itemIndex == -1)
                         {
                             productList.Add(item);
                         }
                     }
                     _currentItemBatch.InsertNewProductItems(productList, imageIndex);

                     // calculate the index of the selected thumbnail in itembatch when it returns from edit
                     ArrayList selectedItems = new ArrayList(productList.Count);
                     for (int index = 0; index < productList.Count; ++index)
                     {
                         selectedItems.Add(_currentItemBatch.FindItemIndex(productList[index]));
                     }
                     selectedItems.Sort();

                     // The selected index is looked up again after insertion because the inserted
                     // items may shift it.
                     IProductItem itemBatchSelectedItem = contextInfo[contextInfo.SelectedIndex];
                     imageIndex = _currentItemBatch.FindItemIndex(itemBatchSelectedItem);
                     // The result moves one past the selected item when at least one new item was
                     // inserted. For example, a selected item found at 4 with one insertion stores
                     // 5 as context-image-index.
                     if (selectedItems.Count > 0)
                     {
                         ++imageIndex;
                     }
                     State["context-image-index"] = imageIndex;
                     State.Remove("context-itembatch-info");
                 }
             }

    		if( State.Contains("CURRENTPRODUCTID") )
            {
                _productIdentifier = State["CURRENTPRODUCTID"].ToString();
            }
     		if( State.Contains("default-product"))
            {
                _defaultIdentifier = State["default-product"].ToString();
            }

            // Keeps only batch items whose ProductRefs array exists and is empty. Null items and
            // items with any product references are left out.
            List<IProductItem> l = new List<IProductItem>();
            for (int i = 0; i < _currentItemBatch.Count; i++)
            {
               IProductItem item =  _currentItemBatch[i];
               if (item != null
                   && item.ProductRefs != null
                   && item.ProductRefs.Length == 0)
               {
                   l.Add(item);
               }
            }
            _currentProductItems = l;

            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            _mike = session.GetBusinessObject("mike") as MIKE;
            // Fetches every MIKE product for the current product ID and application. The branches
            // below choose which one becomes the working instance.
            IProductInstance[] prods = _mike.GetProducts(_productIdentifier, State["application-name"].ToString());
            // After CreateTheProduct has stored an instance ID, re-entry reattaches that exact
            // instance. If no instance matches, the previously set instance is kept.
            if (State.Contains("MyGreetings-prod-identifier"))
            {
                object prodIdentifier = State["MyGreetings-prod-identifier"];
                for (int i = 0; i < prods.Length; i++)
                {
                    IProductInstance prod = prods[i];
                    if (prod.Identifier.InstanceID.Equals(prodIdentifier))
                    {
                        SetProductInstance(prod);
                        break;
                    }
                }
            }
            else if (prods.Length > 0)
            {
                // With no stored ID, the last instance returned is used, which matches the choice
                // CreateTheProduct makes.
                SetProductInstance(prods[prods.Length - 1]);//should only be 1 for now
            }
            else if (prods.Length == 0 || GetProductInstance() == null)
            {
                // No instance yet is not an error here; LoadGreetingCard creates one later through
                // CreateTheProduct.
                _logger.LogWarn("EnteringForm called, product instance not found in MIKE but may be created later:  defaultProductID = " + _productIdentifier +
                    "\r\nState[application-name] = " + State["application-name"].ToString());
            }
            
           
			if( State.Contains("CURRENTPRODUCTID") )
            {
                _productIdentifier = State["CURRENTPRODUCTID"].ToString();
            }
			if( State.Contains("media-type") )
            {
                _mediaType = State["media-type"].ToString();
            }
			if( State.Contains("application-name") )
            {
                _appName = State["application-name"].ToString();
            }
     		// Cast as bool, so the State value must be a boxed bool; ShouldShowForm and SaveState
     		// both store one.
     		if( State.Contains("auto-popup-picture-panel") )
            {
                _autoPopupPicturesPanelOnEntry = (bool)State["auto-popup-picture-panel"];
            }
            //Assign the card's navigation path...the values here may be useful in setting message broadcast categories
            if (State.Contains("NavigationPath"))
            {
                _creativeCategoryPath = State["NavigationPath"] as string;
            }
            else
            {
                _creativeCategoryPath = "";
            }
            

            if (State.Contains("CARD-CONTENT"))
            {
                _greetingCardObj = State["CARD-CONTENT"] as GreetingCard;
                
            }
            if (State.Contains("CARD-LOCALIZED_NAME"))
            {
                _displayCreativeCategoryPath = State["CARD-LOCALIZED_NAME"] as string;
            }
            else
            {
                _displayCreativeCategoryPath = "";
            }

            if (_greetingCardObj.CardContent.Class.Equals("Photo Greeting Card Flat"))
            {
                _cardClass = MGCHelper.CardClass.PhotoFlat;
            }
            else
                _cardClass = MGCHelper.CardClass.PhotoFlat;
           
            // Strictly wider cards are landscape; a square card is treated as portrait.
            if (_greetingCardObj.Width > _greetingCardObj.Height)
            {
                _cardOrientation = MGCHelper.Orientation.Landscape;
            }  
            else
            {
                _cardOrientation = MGCHelper.Orientation.Portrait;
            }

            string cat = "UNKNOWN";
            if (State.Contains("categories"))
            {
                cat = State["categories"] as string;
            }
            // Any of the three category names found anywhere in the categories string selects
            // duplex usage. Duplex usage changes the back-page mapping in CurrentPage. A missing
            // categories key leaves "UNKNOWN", which gives flat usage.
            if (cat.Contains("ProdCat_MyGreetingsFlat_SpecialtyProducts") ||
                cat.Contains("ProdCat_Greeting_FlatPhoto") ||
                cat.Contains("ProdCat_GreetingDuplexThermal_SpecialtyProducts"))
            {
                _cardUsage = MGCHelper.Usage.FlatDuplexCard;
            }
            else
                _cardUsage = MGCHelper.Usage.FlatCard;

            // get product destination
            _productDestination = ProductDestination;
            // setup the image array
			if( State.Contains("MyGreetingsCard-Rendered-Images") ) {
				_renderedImages = State["MyGreetingsCard-Rendered-Images"] as Dictionary<string, Image>;
			} else {
				_renderedImages = new Dictionary<string, Image>();
			}


            //fill _pages with CreativePageInfo as needed to meet list requirement independent of state
			if( State.Contains("MyGreetings-Page-List") ) {
				_pages = State["MyGreetings-Page-List"] as List<CreativePageInfo>;
			} else {
				_pages = new List<CreativePageInfo>(4);
			}
          
            // get our page index to display
            if (State.Contains("MyGreetings-Current-Page"))
            {
                CurrentPage = (State["MyGreetings-Current-Page"] as int?).Value;
            }
            else CurrentPage = 0;

            // All four layer slots are cleared to -1 so that only the current page's layer is
            // restored from State below.
            for (int i = 0; i < 4; i++)
            {
                _currentLayerPage[i] = -1;
            }

            // get our layer index to display
            if (State.Contains("MyGreetings-Current-Layer"))
            {
                CurrentLayer = (State["MyGreetings-Current-Layer"] as int?).Value;
            }
            else CurrentLayer = -1;
           
            // Set by AddOneToCurrentLayer before leaving the form and consumed once here. For
            // example, a saved layer of 2 becomes 3 for this entry.
            if (State.Contains("AddOneToCurrentLayer"))
            {
                CurrentLayer += 1;
                State.Remove("AddOneToCurrentLayer");
            }

            _activeImageHole = 0;

            ActiveUpsellHelper.Instance.startMonitoring(State);

            // remove the location limit mode if there from the font change
            if (State.Contains("MyGreetings-LocationLimitModeRoi"))
            {
                State.Remove("MyGreetings-LocationLimitModeRoi");
            }

		}

        //---------------------------------------
        // AUDIO FEEDBACK METHODS
        //---------------------------------------


        public bool ShouldPlayAudio
        {
            get { return _shouldPlayAudio; }
        }
        public bool ShouldPlayEditPanelAudio
        {
            get { return _shouldPlayEditPanelAudio; }
            set { _shouldPlayEditPanelAudio = value; }
        }

        /// <summary>
        /// Saves state before navigating so EnteringForm can rebuild the form on return. It also
        /// passes the current text-limit rectangle to the text screen through State.
        /// </summary>
        public void NavigateEditText()
        {
            SaveState();
            RectangleF roi = LocationLimitModeROI;
            State["MyGreetings-LocationLimitModeRoi"] = roi;
            Navigate("addText");
        }
        /// <summary>
        /// Sets a one-shot flag that the next EnteringForm consumes by increasing the restored
        /// layer.
        /// </summary>
        public void AddOneToCurrentLayer()
        {
            State["AddOneToCurrentLayer"] = true;
        }

    	public void SwapPicturesInPage( int pageIndex, CreativePictureInfo sourcePicture, CreativePictureInfo destPicture ) {

            int baseId = sourcePicture.TheProductItemIdentifier.ItemID;
            int destId = destPicture.TheProductItemIdentifier.ItemID;
    	}
     
        /// <summary>
        /// Replaces CRLF pairs with spaces in the stored field as well as in the result. It needs
        /// EnteringForm to have set the field to a string first.
        /// </summary>
        public string DisplayCreativeCategoryPath
        {
                get 
                {
                    _displayCreativeCategoryPath = _displayCreativeCategoryPath.Replace("\r\n", " ");
                    return _displayCreativeCategoryPath; 
                }
                
        }
        /// <summary>
        /// Assigning wraps out-of-range values. Above the last page it goes to 0 and below 0 it
        /// goes to the last page. With four pages, 4 becomes 0 and -1 becomes 3; with the single
        /// page here, any value ends as 0.
        /// </summary>
        public int CurrentPage
        {
            get { return _currentPage.Value; }


            set
            {
                _currentPage =  value;
                //Loop around cards                    
                if (_currentPage > GetNumPages()-1)
                {
                    _currentPage = 0;
                }
                if (_currentPage < 0)
                {
                    _currentPage = GetNumPages() - 1;
                }

                // Without a product instance only the index is stored and no face mapping is made.
                if( GetProductInstance() == null ) {
                    return;
                }

                // Maps face positions to the index passed to SetCurrentPageIndex. Front gives 0
                // and inside2 gives 2. Back gives 1 for duplex cards and 3 otherwise. Inside1
                // gives 1.
                switch (_currentPage)
                {
                    case _mppIndexFront:
                        SetCurrentPageIndex(0);
                        break;
                    case _mppIndexInside2:
                        SetCurrentPageIndex(2);
                        break;
                    case _mppIndexBack:
                        if (_cardUsage == MGCHelper.Usage.FlatDuplexCard)
                            SetCurrentPageIndex(1);
                        else
                            SetCurrentPageIndex(3);
                        break;
                    case _mppIndexInside1:
                        SetCurrentPageIndex(1);
                        break;
                }
            }
        }

        public bool AutoPopupPicturesPanelOnEntry
        {
            set { _autoPopupPicturesPanelOnEntry = value; }
            get { return _autoPopupPicturesPanelOnEntry; }
        }

        

        public MGCHelper.Orientation CardOrientation
        {
            get { return _cardOrientation; }
        }
        /// <summary>
        /// Reads the hole count directly from the face, which can differ from
        /// FixedImageHolesOnCurrentPage. That property returns the total LoadGreetingCard counted
        /// across all faces.
        /// </summary>
        public int GetNumberOfFixedImageHolesOnPage(int pageIndex)
        {
            return ((GreetingCardFace)_greetingCardObj.GetFace(pageIndex)).NumImageHoles;
            
        }
        public int FixedImageHolesOnCurrentPage
        {
            get
            {
                return _numImageHoles;
            }
        }

        /// <summary>
        /// Reads and writes the layer slot of the current page, and the setter mirrors the value
        /// into _currentLayer so saves store it.
        /// </summary>
        public int CurrentLayer
        {

            get { return _currentLayerPage[CurrentPage]; }
            set
            {
                _currentLayerPage[CurrentPage] = value;
                _currentLayer = _currentLayerPage[CurrentPage];
            }
        }


        public MGCHelper.CardClass CardClass
        {
            get { return _cardClass; }
        }
        public MGCHelper.Usage CardUsage
        {
            get { return _cardUsage; }
        }


        #region IController2 Members

        /// <summary>
        /// The list built in EnteringForm, returned as the same instance rather than a copy.
        /// </summary>
        public List<IProductItem> CurrentProductItems
        {
            get { return _currentProductItems; }
        }


        /// <summary>
        /// Defaults to true and turns false when the current product ID appears under either of the
        /// two thermal or greeting-card specialty categories in the cross-reference collection. A
        /// null product ID keeps the default.
        /// </summary>
        public bool HasBorder()
        {
            bool hasBorder = true;
            string pid = _productIdentifier;

            if (pid != null)
            {
                IBOFactory boFactory = new BOFactory();
			    IRowCollection rows = ( IRowCollection ) boFactory.GetBO("CategoryToProductXRefCollection",true);
                IRow[] tRow;

                tRow = rows.GetRows(true, "CategoryName = 'ProdCat_GreetingDuplexThermal_SpecialtyProducts'");
                foreach (IRow t in tRow)
                {
                    string row_pid = t["ProductIdentifier"].ToString();
                    if (row_pid.Equals(pid))
                    {
                        hasBorder = false;
                        break;
                    }
                }

                tRow = rows.GetRows(true, "CategoryName = 'ProdCat_GreetingCard_SpecialtyProducts'");
                foreach (IRow t in tRow)
                {
                    string row_pid = t["ProductIdentifier"].ToString();
                    if (row_pid.Equals(pid))
                    {
                        hasBorder = false;
                        break;
                    }
                }
            }

            return hasBorder;
        }

        public bool MorePicturesPanelVisible
        {
            get { return _morePicturesPanelVisible; }
            set { _morePicturesPanelVisible = value; }
        }

     
        /// <summary>
        /// Drops pending preview renders for this application, then saves state and navigates to
        /// the picture picker so the form can be rebuilt on return.
        /// </summary>
        public void GetUserPictures()
        {
            RenderThread.Queue.Delete(State["application-name"].ToString() 
                + PREVIEW_SUFFIX);
            SaveState();
            Navigate("getMorePictures");
        }

        /// <summary>
        /// When State says the card content was already loaded, it only re-applies the text layers
        /// and raises the event. Otherwise it builds everything through LoadGreetingCard. Any
        /// exception is logged and reported as false.
        /// </summary>
        public bool LoadCreatives()
        {
            _logger.LogInfo("LoadCreatives - Entering");
            try
            {
				if( State.Contains("CARD-CONTENT-LOADED") ) {
					PrepGreetingCard();
					FireCreativesLoaded();
				} else {
					LoadGreetingCard();
				}
				return true;
            }
            catch (Exception exception)
            {
                _logger.LogErr("LoadCreatives - Failed to Load Creatives" + exception);
				return false;
            }
        }

		/// <summary>
		/// True only after LoadGreetingCard has succeeded and set the flag in State;
		/// ClearOutEverything removes the flag.
		/// </summary>
		public bool BannerLoaded 
        {
            get
            {
                _logger.LogInfo("CreativesLoaded - Entering");
                if( State.Contains("CARD-CONTENT-LOADED") ) {
                    return true;
                }
                else
                {
                    return false;
                }
            }
		}

		/// <summary>
		/// Needs _pages to contain the current page. It either fires the ready event at once or
		/// queues the missing renders.
		/// </summary>
		public void GetPreview() {
            _logger.LogInfo("GetPreview - Entering");
			CreativePageInfo CreativePageInfo = _pages[CurrentPage];
						
			RequestPage(CurrentPage, CreativePageInfo, PREVIEW_SUFFIX);
		}

        public virtual int ActiveImageHole
        {
            get { return _activeImageHole; }
            set { _activeImageHole = value; }
        }

        /// <summary>
        /// True when there is no product, the index is past the end of the list, or the hole slot
        /// is null. Only the upper bound is checked, so ActiveImageHole must not be negative.
        /// </summary>
        public bool ActiveImageHoleEmpty
        {
            get {
                // check to see quick if there is a product to verify the active hole
                if (CurrentProduct == null)
                {
                    return true;
                }
                IProductItem[] items = GetMyProductItems(true);
                if (items.Length > 0 && ActiveImageHole < items.Length)
                {
                    if (items[ActiveImageHole] == null)
                    {
                        return true;
                    }
                    else
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Same checks as ActiveImageHoleEmpty for a given hole. With the product items [X, null],
        /// hole 1 and hole 5 are both reported empty.
        /// </summary>
        public bool ImageHoleEmpty(int imageHole)
        {
            // check to see quick if there is a product to verify the active hole
            if (CurrentProduct == null)
            {
                return true;
            }
            IProductItem[] items = GetMyProductItems(true);
            if (items.Length > 0 && imageHole < items.Length)
            {
                if (items[imageHole] == null)
                {
                    return true;
                }
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Reads or replaces the region of interest on the active item's edits, as normalized
        /// coordinates. The active hole must hold an item whose data supplier is a ProductEdits, so
        /// check ActiveImageHoleEmpty first.
        /// </summary>
        public RectangleF ActiveImageROI
        {
            get
            {
                IProductItem[] items = GetMyProductItems(true);
                IEditImage editImage = items[ActiveImageHole].GetItemDataSupplier(ActiveImageHole) as IEditImage;
                ProductEdits te = editImage as ProductEdits;
                Roi roi = te.RegionOfInterest;
                RectangleF currentRoi = new RectangleF((float)roi.XLoc, (float)roi.YLoc,
                                                    (float)roi.Width, (float)roi.Height);
                return currentRoi;
            }
            set
            {
                Roi newRoi = new Roi(value);
                IProductItem[] items = GetMyProductItems(true);
                IEditImage editImage = items[ActiveImageHole].GetItemDataSupplier(ActiveImageHole) as IEditImage;
                ProductEdits te = editImage as ProductEdits;
                te.RegionOfInterest = newRoi;
            }
        }

        /// <summary>
        /// Centers a 3-by-2 box (2-by-3 in portrait) in normalized face coordinates, using the same
        /// units as the face's Width and Height. On a landscape 7x5 face the width is 3/7≈0.429 and
        /// X≈0.286; the height is 2/5=0.4 and Y=0.3.
        /// </summary>
        public RectangleF PlaceHolderROI
        {
            get
            {
                // a 3x2 or 2x3 placeholder image used as a default
                RectangleF image = new RectangleF(0, 0, 1f, 1f);
                
                if (this.CardOrientation == MGCHelper.Orientation.Landscape)
                {
                    float fImageWidth = 3.0f / (float)CurrentCardFace.Width;
                    float fImageHeight = 2.0f / (float)CurrentCardFace.Height;
                    image.X = (1.0f - fImageWidth) / 2.0f;
                    image.Y = (1.0f - fImageHeight) / 2.0f;
                    image.Width = fImageWidth;
                    image.Height = fImageHeight;
                    
                }
                else
                {
                    float fImageWidth = 2.0f / (float)CurrentCardFace.Width;
                    float fImageHeight = 3.0f / (float)CurrentCardFace.Height;
                    image.X = (1.0f - fImageWidth) / 2.0f;
                    image.Y = (1.0f - fImageHeight) / 2.0f;
                    image.Width = fImageWidth;
                    image.Height = fImageHeight;
                }

                return image;
            }
        }

        /// <summary>
        /// The full unit rectangle by default. Only flat cards on page 0 inset it by the text
        /// helper's margins, which are read during an edit that is ended with false. For example,
        /// with a left inset of 0.1 and a right margin of 0.05 the width is 0.85.
        /// </summary>
        public RectangleF LocationLimitModeROI
        {
            get
            {
                RectangleF image = new RectangleF(0, 0, 1f, 1f);

                if (CardUsage == MGCHelper.Usage.FlatCard && CurrentPage == 0)
                {
                    IEditImage editImage = CurrentProductInfo as IEditImage;

                    // text editing
                    TextHelper textHelper = (TextHelper)editImage.BeginEdit(EditNames.TextName, true);
                
                    image.X = (float)textHelper.MarginSizeTop;
                    image.Y = (float)textHelper.MarginSizeLeft;
                    image.Width = 1.0f - image.X - (float)textHelper.MarginSizeRight;
                    image.Height = 1.0f - image.Y  - (float)textHelper.MarginSizeBottom;

                    editImage.EndEdit(false);
                }
                return image;
            }
        }

        /// <summary>
        /// Renders the active hole's item synchronously at the preview's larger side with the crop
        /// edits excluded, so the whole uncropped picture is returned. If PreviewSize was never
        /// set, the requested size is 0.
        /// </summary>
        public Image GetImageInActiveHole()
        {
            Image image = null;
            int maxDimension = Math.Max(_previewSize.Width, _previewSize.Height);
            RenderRequest request =
                new RenderRequest("FormCollageBannerCompositionController+activeholeimage",
                        GetRenderable(ActiveImageHole),
                        null,
                        (uint)maxDimension);
            // Full-resolution input and top priority, because the caller blocks in AddAndWait
            // until the image arrives.
            request.InputRes = ImageSize.FullImage;
            request.Priority = 0;
            request.EditExclusions = EditNames.CropName + "," + EditNames.ProductInputCropName;
            RenderThread.Queue.AddAndWait(request, out image);
            return image;
        }

        /// <summary>
        /// Also caches the larger side as the preview size limit. For example, 800x600 gives 800;
        /// equal sides use the height.
        /// </summary>
        public Size PreviewSize
        {
            set
            {
                _previewSize = value;
                if (_previewSize.Width > _previewSize.Height)
                {
                    _previewMaxDim = _previewSize.Width;
                }
                else _previewMaxDim = _previewSize.Height;
            }
        }
        /// <summary>
        /// Hole rectangle on the current page, in preview pixels.
        /// </summary>
        public Rectangle GetHoleRectangle(int holeIndex)
        {
            return GetHoleRectangle(CurrentPage, holeIndex); 
        }

        /// <summary>
        /// Face of the current page; it needs EnteringForm to have set both the card and the page.
        /// </summary>
        public IGreetingCardFace CurrentCardFace
        {
            get {
                return _greetingCardObj.GetFace(CurrentPage);
            }
        }

        
        /// <summary>
        /// Asks the rendered product for a preview that marks the active hole, stores it as the
        /// page background and fires PagePreviewReady with that hole index.
        /// </summary>
        public virtual void GetPreviewWithActiveHole()
        {
            _logger.LogInfo("GetPreviewWithActiveHole - Entering");
            int holeIndex = ActiveImageHole;
            IProductInfo9 info = GetMyProductInfo();
			Image image = info.GetPreviewImageWithHole(holeIndex, _previewMaxDim);
            CreativePageInfo CreativePageInfo = _pages[CurrentPage];
            CreativePageInfo._background = image;
//DEBUG CODE SPIT OUT TEST IMAGES TO TMP DIR            
            if (File.Exists(@"C:\temp\greetingsPreviewWithActiveHole.png"))
            {
                image.Save(@"C:\temp\greetingsPreviewWithActiveHole.png");
            }
            FirePagePreviewWithActiveHoleReady(CurrentPage, CreativePageInfo, holeIndex, image);
        }
        
        /// <summary>
        /// Renders the whole product synchronously at the requested size. The result goes through
        /// the active-hole event, so listeners also get the current hole index.
        /// </summary>
        public void NeedPreviewImage(int maxDimension)
        {
            int hole = ActiveImageHole;
            Image image = null;
            RenderRequest request =
                new RenderRequest("FormBorderCompositionICEController+fullPreview",
                        CurrentProduct.RenderProduct(),
                         null,
                         (uint)maxDimension);
            request.InputRes = ImageSize.FullImage;
            RenderThread.Queue.AddAndWait(request, out image);
            
            CreativePageInfo CreativePageInfo = _pages[CurrentPage];
            FirePagePreviewWithActiveHoleReady(CurrentPage, CreativePageInfo, hole, image);
        }

        /// <summary>
        /// Returns 0 while no product instance exists instead of calling into the product.
        /// </summary>
        public int GetNumberOfPicturesOnPage(int pageIndex)
        {
            if (GetProductInstance() == null)
            {
                return 0;
            }
            return GetMyNumberOfPicturesOnPage(pageIndex);
        }

        public int GetNumberOfPicturesOnCurrentPage()
        {
            if (GetProductInstance() == null)
            {
                return 0;
            }
            return GetMyNumberOfPicturesOnCurrentPage();
        }

        /// <summary>
        /// Zero while no product exists, otherwise one picture per page.
        /// </summary>
        public int MaxPicturesPerPage
        {
            get
            {
                if (GetProductInstance() == null)
                {
                    return 0;
                }

                return 1;
            }
        }

        /// <summary>
        /// Copies the chosen batch item into a new MIKE item and inserts it into the product at the
        /// active hole, not at the page index. Null from MIKE is logged and returned. An exception
        /// is logged without rethrowing, so the caller gets whatever item was created before the
        /// failure, or null.
        /// </summary>
        protected virtual IProductItem CreateNewItem(int imageIndex, int pageIndex)
        {
            IProductItem item = null;
            string savePath = (string)State["Destination"];
            string appName = State["application-name"].ToString();

            try
            {
                item = _mike.CreateItem(CurrentProductItems[imageIndex], 
                    CurrentProductItems[imageIndex].InputSource,
                    "Write1toDisk",		//review settings
                    savePath,				//local folder
                    appName,				//prod app name
                    null);				//files to copy...none

                if (item == null)
                {
                    _logger.LogErr( "FormMyGreetingComposition:Mike had a problem creating the product item, bailing out of CreateNewItem");
                    return item;
                }
                AddMyItem(ActiveImageHole, item);
            }
            catch (Exception x)
            {
                _logger.LogErr("FormMyGreetingComposition: Error adding the copy of the image source to Mike" + x);
            }
            return item;
        }

        /// <summary>
        /// Looks up the current input-source collection ID in the session-state Hashtable and
        /// returns its sources from MIKE. Returns an empty array when no collection is recorded.
        /// </summary>
        private IInputSource[] InputSources()
        {
            // get the list of catalog source images
            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            Hashtable sessionState = session.GetBusinessObject("session-state") as Hashtable;

            if (sessionState.Contains("current-input-source-collection"))
            {
                string collId = (string)sessionState["current-input-source-collection"];
                return _mike.GetSources(collId);
            }
            return new IInputSource[0];
        }

        /// <summary>
        /// Deletes the active hole's picture first, then fills the same hole from batch entry
        /// imageIndex.
        /// </summary>
        public void ReplacePictureOnPage(int imageIndex)
        {
            DeletePictureFromPage(true);
            AddPictureToPage(imageIndex);
        }

        /// <summary>
        /// Fills the active hole with batch picture imageIndex. It creates the MIKE item, computes
        /// a centered crop matching the hole's aspect ratio, and records the picture on the page
        /// model. If item creation fails the page model is left unchanged.
        /// </summary>
        public void AddPictureToPage( int imageIndex ) {
            CreativePageInfo CreativePageInfo = _pages[CurrentPage];

            ISource[] inputSources;
            inputSources = new ISource[1] { CurrentProductItems[imageIndex].InputSource.Source };
            
            RectangleF CenterCrop = new RectangleF(0, 0, 1.0f, 1.0f);

            IProductItem item = null;
            item = CreateNewItem(imageIndex, CurrentPage);

            if (item == null)
            {
                _logger.LogErr("FormMyGreetingComposition: Mike had a problem creating the product item, bailing out of AddPictureToPage");
                return ;
            }

            // look up the image hole information
            RectangleF holeRatioRect = CreativePageInfo.FixedImageNodes[ActiveImageHole].imageAttributes.Location;
            IImageDataSupplier2 img = inputSources[0] as IImageDataSupplier2;

            // calculate the image bounds in pixels
            double srcWidthPixels = img.WidthPixels;
            double srcHeightPixels = img.HeightPixels;
            ProductEdits pe = item.ItemDataSupplier as ProductEdits;
            // For 90 and 270 degree rotations the source sides are swapped, so the crop is fitted
            // to the picture as displayed.
            switch (pe.Orientation)
            {
                case Velneto.RetailPlatform.Imaging.Common.Orientation.Rotate90:
                case Velneto.RetailPlatform.Imaging.Common.Orientation.Rotate270:
                    srcWidthPixels = img.HeightPixels;
                    srcHeightPixels = img.WidthPixels;
                    break;
            }

            // calculate the normal CenterCrop
            float holePixelWidth = holeRatioRect.Width * ((float)_greetingCardObj.Width); 
            float holePixelHeight = holeRatioRect.Height * ((float)_greetingCardObj.Height); 
            float fholeRatio = holePixelWidth / holePixelHeight;

            // cropHeight holds the horizontal span and cropWidth the vertical span, as the offsets
            // below show. The crop starts at full source height and shrinks to full source width
            // when it would overflow. With a 3000x2000 source and ratio 0.8 the spans are 1600 and
            // 2000. With a 2000x3000 source and ratio 1.5 the horizontal span would be 4500, so it
            // becomes 2000 and the vertical span 1333.
            float cropWidth = (float)srcHeightPixels;
            float cropHeight = (float)srcHeightPixels * fholeRatio;
            if (cropHeight > srcWidthPixels)
            {
                cropHeight = (float)srcWidthPixels;
                cropWidth = (float)srcWidthPixels / fholeRatio;
            }
            // Centers the crop. In the 3000x2000 example the offsets are 700 and 0.
            float xOffset = ((float)srcWidthPixels - cropHeight) / 2.0f;
            float yOffset = ((float)srcHeightPixels - cropWidth) / 2.0f;

            // Normalizes to source size. The 3000x2000 example gives roughly (0.233, 0, 0.533, 1).
            float xCropRatio = xOffset / (float)srcWidthPixels;
            float yCropRatio = yOffset / (float)srcHeightPixels;
            float wCropRatio = cropHeight / (float)srcWidthPixels;
            float hCropRatio = cropWidth / (float)srcHeightPixels;

            CenterCrop = new RectangleF(xCropRatio, yCropRatio, wCropRatio, hCropRatio);

            // Tells the upsell helper that one copy of this picture is now in use.
            ActiveUpsellHelper.Instance.quantityChanged(imageIndex, 1);
            // update the CreativePageInfo
            
            CreativePictureInfo pic = new CreativePictureInfo( _mike );

			pic.TheProductItemIdentifier = item.Identifier;
            pic.Source = inputSources[0];
            pic.Roi = CenterCrop;

			CreativePageInfo._nodes[ActiveImageHole].imageAttributes.PictureInfo = pic;
            CreativePageInfo.AddPicture(pic);

        }
        /// <summary>
        /// Removes the active hole's item from the product. MIKE deletes the item only if no
        /// remaining product item has the same identifier. The page model then drops the picture
        /// and clears the hole's node.
        /// </summary>
        public void DeletePictureFromPage(bool leaveHole)
        {
            ProductItemIdentifier pis = CurrentProductItemIdentifier;
            if (pis == null)
            {
                _logger.LogErr("FormMyGreetingComposition::DeletePictureFromPage, CurrentProductItemIdentifier returned null.");
                return;
            }
            IProductItem item = _mike.ConvertProductItemID(pis);
            RemoveMyItem( _activeImageHole, item, leaveHole );
            // so that we find out if we should delete the item
            IProductItem[] items = CurrentProduct.GetProductItems();
            bool foundItems = false;
            for (int j = 0; j < items.Length; j++)
            {
                if (items[j].Identifier.Equals(item.Identifier))
                {
                    foundItems = true;
                    break;
                }
            }
            if (item != null && !foundItems)
            {
                _mike.DeleteItem(item);
            }

            CreativePageInfo CreativePageInfo = _pages[CurrentPage];
            CreativePageInfo.RemovePicture(pis);
            CreativePageInfo._nodes[ActiveImageHole].imageAttributes.PictureInfo = null;

        }
        #region Simple Picture Editing
        
        /// <summary>
        /// Each simple edit below only chooses a navigation name; NavigateToEdit does the State
        /// handoff.
        /// </summary>
        public void ZoomCropPictureEdit()
        {
            NavigateToEdit("zoomCrop");
        }
        public void SepiaPictureEdit()
        {
            NavigateToEdit("sepia");
        }
        /// <summary>
        /// Rotates the active hole's item by 90 through MIKE. It logs and does nothing when the
        /// hole is empty.
        /// </summary>
        public virtual void RotatePicture()
        {
            ProductItemIdentifier pis = CurrentProductItemIdentifier;
            if (pis == null)
            {
                _logger.LogErr("FormMyGreetingComposition::RotatePicture, CurrentProductItemIdentifier returned null.");
                return;
            }
            IProductItem item = _mike.ConvertProductItemID(pis);
            MIKE.RotateItem(item, 90, true);
        }

        public void RetouchPictureEdit()
        {
            NavigateToEdit("retouch");
        }
        public void RedEyePictureEdit()
        {
            NavigateToEdit("redEye");
        }
        public void PetEyePictureEdit()
        {
            NavigateToEdit("petEye");
        }
        public void EnhancePictureEdit()
        {
            NavigateToEdit("autoEnhance");
        }
        public void ColorRestoreEdit()
        {
            NavigateToEdit("restore");
        }
        public void ColorAdjustPictureEdit()
        {
            NavigateToEdit("color");
        }
        public void BritContPictureEdit()
        {
            NavigateToEdit("britCont");
        }

        /// <summary>
        /// Puts the active item and its data supplier into State, along with the page, layer, page
        /// list and auto-popup flag, so the edit screen and the next EnteringForm have them. An
        /// empty active hole is logged and nothing navigates.
        /// </summary>
        private void NavigateToEdit(string editNavigation)
        {
            ProductItemIdentifier pis = CurrentProductItemIdentifier;
            if (pis == null)
            {
                _logger.LogErr("FormMyGreetingComposition::NavigateToEdit, CurrentProductItemIdentifier returned null.");
                return;
            }
            IProductItem item = _mike.ConvertProductItemID(pis);
            State["image-to-edit"] = item.ItemDataSupplier;
            State["item-to-edit"] = item;

            State["MyGreetings-Current-Page"] = _currentPage;
            State["MyGreetings-Current-Layer"] = _currentLayer;

            // save off the state data
            State["MyGreetings-Page-List"] = _pages;
            State["auto-popup-picture-panel"] = _autoPopupPicturesPanelOnEntry;

            Navigate(editNavigation);
        }

        public int EditPicturePanelPage
        {
            set { _editPicturePanelPage = value; }
            get { return _editPicturePanelPage; }
        }

        /// <summary>
        /// Null when the active hole slot is empty. The index is not range-checked, so
        /// ActiveImageHole must be below the number of product item slots.
        /// </summary>
        public ProductItemIdentifier CurrentProductItemIdentifier
        {
            get {
                IProductItem[] items = GetMyProductItems(true);
                if (items[ActiveImageHole] != null)
                {
                    return items[ActiveImageHole].Identifier;
                }
                return null;
            }
        }
        #endregion
        #region Text Style Panel Properties
       
        /// <summary>
        /// The text panel enable flags are plain stored values; nothing in this class reads or
        /// changes them.
        /// </summary>
        public bool ColorEnabled { get; set; }
        public bool FontEnabled { get; set; }
        public bool AlignmentEnabled { get; set; }
        public bool PositionEnabled { get; set; }
        public bool AddTextEnabled { get; set; }
        public bool EditTextEnabled { get; set; }
        public bool DeleteTextEnabled { get; set; }
        public bool SizeDownEnabled { get; set; }
        public bool SizeUpEnabled { get; set; }

        /// <summary>
        /// The product and its items are deleted before the State keys are cleared, because
        /// DeleteTheProduct still needs _mike.
        /// </summary>
        public override void HandleTimeout()
        {
            DeleteTheProduct();
            ClearOutEverything();
            base.HandleTimeout();
        }
        /// <summary>
        /// Text layers are hidden by FinishGreetingCard before SaveState, so the saved product info
        /// carries them hidden.
        /// </summary>
        public override void HandleAction()
        {
            FinishGreetingCard();
            SaveState();
            base.HandleAction();
        }
        /// <summary>
        /// Drops the cached preview, deletes the product and clears State before the base moves
        /// back.
        /// </summary>
        public override void HandlePrevious()
        {
            _previewImageWithoutHighlight = null;
            _previewImageWithoutHighlightNeedsUpdate = true;
            DeleteTheProduct();

            ClearOutEverything();
            base.HandlePrevious();
        }

        /// <summary>
        /// Same cleanup as HandlePrevious, then returns the base result.
        /// </summary>
        public override bool HandleStartOver()
        {
            _previewImageWithoutHighlight = null;
            _previewImageWithoutHighlightNeedsUpdate = true;
            DeleteTheProduct();

            ClearOutEverything();
            return base.HandleStartOver();
        }

        #endregion
        #endregion
        /// <summary>
        /// Shifts the hole's non-normalized ROI by half the difference between the preview and face
        /// sizes, so the face is centered in the preview. The halving is integer division. For
        /// example, a preview width of 800, a face width of 700 and an ROI X of 50 give x=100.
        /// </summary>
        private Rectangle GetHoleRectangle(int page, int holeIndex)
        {
            Roi roi = ( ( IGreetingCardFace )_greetingCardObj.GetFace(page)).Holes[holeIndex].InputNonNormalizedRoi;
            int x = (int)(roi.XLoc + (_previewSize.Width - (int)_greetingCardObj.GetFace(page).Width) / 2);
            int y = (int)(roi.YLoc + (_previewSize.Height - (int)_greetingCardObj.GetFace(page).Height) / 2);
            int width = (int)roi.Width;
            int height = (int)roi.Height;
            return new Rectangle(x, y, width, height);
        }
        /// <summary>
        /// The list is fetched without null entries, so holeIndex counts only filled slots.
        /// </summary>
        private IRenderable GetRenderable(int holeIndex)
        {
            IProductItem [] items = null;
            items = GetMyProductItems();
            return items[holeIndex].RenderProductItem();
        }


        /// <summary>
        /// True only when the needs-text value, trimmed and lowercased, equals "true".
        /// </summary>
        public bool NeedText
        {
            get
            {
                bool needText = false;
                if (State.Contains("needs-text"))
                {
                    string needs = State["needs-text"].ToString();
                    if (needs.ToLower().Trim().Equals("true"))
                    {
                        needText = true;
                    }
                }
                return needText;
            }
        }
        /// <summary>
        /// Reports whether the product's edit chain contains a text edit. Any exception, including
        /// a missing product, is logged and reported as false.
        /// </summary>
        public bool textEditInChain
        {
            get
            {
                try
                {
                    IEditImage img = (CurrentProduct.RenderProduct() as IEditImage);
                    return (img.EditIsInChain(EditNames.TextName));
                }
                catch (Exception exp)
                {
                    _logger.LogErr("Exception when calculating if text edit is in chain, exception = " + exp.ToString());
                    return false;
                }
            }
        }

        /// <summary>
        /// Removes every State key this controller writes except the page-type key, then disposes
        /// the rendered images and page backgrounds and clears the page nodes. Anything still
        /// referring to those images holds disposed objects afterwards.
        /// </summary>
        public void ClearOutEverything()
        {
			if( State.Contains("GetMorePicturesReDirected") ) {
				State.Remove("GetMorePicturesReDirected");
			}
			if( State.Contains("itembatch-information") ) {
				State.Remove("itembatch-information");
			}
			if( State.Contains("MyGreetings-Current-Page") ) {
				State.Remove("MyGreetings-Current-Page");
			}
			if( State.Contains("MyGreetings-Current-Layer") ) {
				State.Remove("MyGreetings-Current-Layer");
			}
			if( State.Contains("MyGreetings-Page-List") ) {
				State.Remove("MyGreetings-Page-List");
			}
			if( State.Contains("current-product-instance") ) {
				State.Remove("current-product-instance");
			}
			if( State.Contains("CARD-CONTENT-LOADED") ) {
				State.Remove("CARD-CONTENT-LOADED");
			}
			if( State.Contains("CARD-CONTENT") ) {
				State.Remove("CARD-CONTENT");
			}
			if( State.Contains("CARD-LOCALIZED_NAME") ) {
				State.Remove("CARD-LOCALIZED_NAME");
			}
			if( State.Contains("auto-popup-picture-panel") ) {
				State.Remove("auto-popup-picture-panel");
			}
			if( State.Contains("image-to-edit") ) {
				State.Remove("image-to-edit");
			}
			if( State.Contains("selectedCardIndex") ) {
				State.Remove("selectedCardIndex");
			}
			if( State.Contains("MyGreetingsCard-Rendered-Images") ) {
				State.Remove("MyGreetingsCard-Rendered-Images");
			}
			if( State.Contains("card-orientation") ) {
				State.Remove("card-orientation");
			}
			if( State.Contains("AddOneToCurrentLayer") ) {
				State.Remove("AddOneToCurrentLayer");
			}
			if( State.Contains("MyGreetings-prod-identifier") )
            {
                State.Remove("MyGreetings-prod-identifier");
            }

			// Dropping the MIKE reference means the product must be deleted before this point, as
			// the Handle methods do.
			_mike = null;
			if( _renderedImages != null ) {
				foreach(System.Drawing.Image image in _renderedImages.Values) {
					if (image != null) image.Dispose();
				}
				_renderedImages.Clear();
				_renderedImages = null;
			}
			if( _pages != null ) {
				foreach (CreativePageInfo page in _pages) {
					if (page._background != null)
						page._background.Dispose();
					page._nodes.Clear();
				}
				_pages = null;
			}
			_productDestination = null;
		}

		/// <summary>
		/// Resolves the path through PathAccessor and deletes the file if it exists; failures are
		/// logged only.
		/// </summary>
		private void DeleteFile(string path) {
			try {
				path = PathAccessor.Qualify(path, true);
				if (File.Exists(path)) {
					File.Delete(path);
				}
			} catch (Exception x) {
                _logger.LogErr("CleanupExternalFileRefs exception" + x);
			}
		}

		/// <summary>
		/// Writes the keys EnteringForm reads back, plus the product instance, product info,
		/// orientation and page type. _currentPage must already be set or the next entry's .Value
		/// read fails.
		/// </summary>
		private void SaveState() {
			// update the state for when this form is re-entered

			// save off our page information
			State["MyGreetings-Current-Page"] = _currentPage;
			State["MyGreetings-Current-Layer"] = _currentLayer;
            
			State["MyGreetings-Page-List"] = _pages;
			State["MyGreetingsCard-Rendered-Images"] = _renderedImages;
			State["auto-popup-picture-panel"] = _autoPopupPicturesPanelOnEntry;
			State["current-product-instance"] = GetProductInstance();
			State["image-to-edit"] = CurrentProductInfo;
			State["card-orientation"] = _cardOrientation.ToString();
			State["MyGreetings-Current-Page-Type"] = _cardClass;
		}
      
		/// <summary>
		/// Builds one page per face with image and text nodes, creates the product and applies text
		/// layers. The loaded flag and the CreativesLoaded event happen only on success. Failures
		/// are logged and rethrown to LoadCreatives.
		/// </summary>
		private void LoadGreetingCard() {
			_logger.LogInfo("LoadGreetingCard - Entering");
			bool loaded = false;
			try {
				// using the _greetingCardObj that we last selected...this should be well in sync
                if (_greetingCardObj.CardContent.Faces.Count != GetNumPages())
                {
                    throw new Exception("LoadGreetingCard - unexpected number of creatives loaded. Actual number loaded: "
                    + _greetingCardObj.CardContent.Faces.Count + " Creative Category Path: " + DisplayCreativeCategoryPath);
                }
                CreateTheProduct();

				for (int i=0;i<_greetingCardObj.CardContent.Faces.Count;i++) {
					_pages.Add(new CreativePageInfo( 0, _mike));
				}

                // Counts and the default font are reset because the loops below add to them across
                // every face.
                CreativeDefaultFont = null;
                _numImageHoles = 0;
                _numTextHoles = 0;

                for (int creativePage = 0; creativePage < _greetingCardObj.NumberOfParts; creativePage++)
                {
                    GreetingCardFace face = (GreetingCardFace)_greetingCardObj.GetFace(creativePage);

                    List<MGCHelper.NodeInfo> nodeList = new List<MGCHelper.NodeInfo>();
                    _pages[creativePage]._nodes = nodeList;


                    // Image nodes are added in a pass of their own before text nodes, which keeps
                    // node index equal to image hole index.
                    foreach (IProductInputHole hole in face.Holes)
                    {
                        if (hole.IsForAnImage)
                        {
                            _numImageHoles++;
                            MGCHelper.NodeInfo node = new MGCHelper.NodeInfo();
                            node.textAttributes = null;
                            MGCHelper.ImageAttributes imageAttributes = new MGCHelper.ImageAttributes();
                            node.nodeType = MGCHelper.NodeType.FixedImage;
                            node.userFilled = false;

                            Roi roi = hole.InputNormalizedRoi;
                            RectangleF rect = new RectangleF((float)roi.XLoc, (float)roi.YLoc,
                                    (float)roi.Width, (float)roi.Height);
                           
                            imageAttributes.Location = rect;
                            node.imageAttributes = imageAttributes;

                            _pages[creativePage]._nodes.Add(node);
                        }
                    }

                    // Only the first text box of each text hole is used, and a node is made only
                    // when its suggested text is non-empty.
                    foreach (IProductInputHole hole in face.Holes)
                    {
                        if (hole.IsForATextBlock)
                        {
                            _numTextHoles++;
                            ITextBoxCollection maybeText = hole.Input as ITextBoxCollection;
                            ITextBox t = maybeText[0];
                            
                                if (t.SuggestedText.Length > 0)
                                {
                                    bool isEmpty = false;
                                    int count = 0;
                                    // Counts spaces. Text made only of spaces, such as "   ", is
                                    // replaced by the localized default text; text with any other
                                    // character is kept.
                                    for(int fl = 0 ; fl < t.SuggestedText.Length ; ++fl){
                                        char charCheck = ' ';
                                        if (t.SuggestedText[fl] == charCheck)
                                        {
                                            ++count;
                                        }
                                    }
                                    if (count == t.SuggestedText.Length)
                                    {
                                        isEmpty = true;
                                    }

                                    MGCHelper.NodeInfo node = new MGCHelper.NodeInfo();
                                    node.imageAttributes = null;
                                    MGCHelper.TextAttributes textAttributes = new MGCHelper.TextAttributes();

                                    node.nodeType = MGCHelper.NodeType.Text;
                                    node.userFilled = false;

                                    textAttributes.Location = hole.TextBlockNormalizedRois.InnerRoi.ToRectangleF();
                                    textAttributes.Font = t.FontName;
                                    // Text color is stored as an RGB double array. Reading .Value
                                    // needs the text box to have a color.
                                    double rTextAttrValue = t.TextColor.Value.R;
                                    double gTextAttrValue = t.TextColor.Value.G;
                                    double bTextAttrValue = t.TextColor.Value.B;
                                    double[] cTextAttrValues = new double[] { rTextAttrValue, gTextAttrValue, bTextAttrValue };
                                    textAttributes.FontColor = cTextAttrValues;
                                    textAttributes.FontColorReadonly = t.TextColorReadOnly;
                                    textAttributes.FontReadonly = t.FontNameReadOnly;
                                    textAttributes.FontSize = t.FontPointSize.Value;
                                    if (textAttributes.FontSize == 0)
                                    {
                                        textAttributes.FontSize = _defaultFontSize;
                                        _logger.LogWarn("LoadGreetingCard - Creative FontSize = 0. Using Default size of " + _defaultFontSize);
                                    }
                                    textAttributes.FontSizeReadonly = t.FontSizeReadOnly;
                                    Velneto.RetailPlatform.Imaging.Common.TextJustification j = new Velneto.RetailPlatform.Imaging.Common.TextJustification();
                                    // Left becomes 1 and Right becomes 2; every other
                                    // justification becomes 3.
                                    if (t.Justification.Value == TextBoxTextJustification.Left) j.Value = 1;
                                    else if (t.Justification.Value == TextBoxTextJustification.Right) j.Value = 2;
                                    else j.Value = 3;
                                    textAttributes.Justification = j;
                                    textAttributes.JustificationReadonly = t.JustificationReadOnly;
                                    textAttributes.PositionReadonly = t.PositionReadOnly;
                                    textAttributes.SuggestedText = t.SuggestedText;
                                    if (isEmpty)
                                    {
                                        textAttributes.SuggestedText = _defaultText;
                                    }
                                    textAttributes.SuggestedTextIsAppendable = t.SuggestedTextIsAppendable;
                                    textAttributes.SuggestedTextIsSampleTextOnly = t.SuggestedTextIsSampleTextOnly;
                                    textAttributes.SuggestedTextReadonly = t.SuggestedTextReadOnly;

                                    node.textAttributes = textAttributes;

                                    _pages[creativePage]._nodes.Add(node);

                                    // The first text box found on any face sets the default font.
                                    if (CreativeDefaultFont == null)
                                    {
                                        CreativeDefaultFont = t.FontName;
                                    }
                                }
                        }
                        // These page fields are set once per hole inside the hole loop, so a face
                        // with no holes keeps its defaults.
                        _pages[creativePage]._cardClass = _cardClass;
                        _pages[creativePage]._orientation = _cardOrientation;
                        _pages[creativePage]._pageWidthInInches = _greetingCardObj.Width;
                        _pages[creativePage]._pageHeightInInches = _greetingCardObj.Height;
                        _pages[creativePage]._backgroundFilename = null;
                    }
                }
                // Text layers are applied after the product exists, since PrepGreetingCard edits
                // the product's rendered info.
                PrepGreetingCard();//this is where we need to add text
                loaded = true;
			}
            catch (Exception exception)
            {
                _logger.LogErr("LoadGreetingCard - Failed to load creatives" + exception);
                throw;
            }
            finally
            {
                // Runs only when no exception occurred, so the State flag and the event never
                // report a partial load.
                if (loaded)
                {
				State["CARD-CONTENT-LOADED"] = true;
                FireCreativesLoaded();
                }
            }
		}

        public TextJustification Justification2 { get; set; }
        
		/// <summary>
		/// Computed once and cached. An empty string is cached too, so a lookup that finds nothing
		/// is not retried until ClearOutEverything resets the field.
		/// </summary>
		private String ProductDestination {
			get {
				if (_productDestination != null) return _productDestination;
                String productID = (string)State["CURRENTPRODUCTID"];
                string mediaType =  (string)State["media-type"];
				string appName =  (string)State["application-name"];
				
				_productDestination = "";

                string[] destinations;

				// if in oppr, use the located destination, else use whatever PS gives us
                bool isOPPR = false;
                // A Destination of "BehindTheCounterThermal" switches the query mode. A missing or
                // non-string key is swallowed and leaves the flag false.
                try
                {
                    string destination = (string)State["Destination"];
                    if (destination.Equals("BehindTheCounterThermal"))
                    {
                        isOPPR = true;
                    }
                }
                catch ( Exception ) { }

			    // The first destination returned wins; null or empty results leave the empty
			    // string.
			    ProductSupportMgr.Mgr.GetProductDestinationsAvailable(productID, mediaType, isOPPR, out destinations);
                if ((destinations != null) && (destinations.Length > 0))
                {
                    _productDestination = destinations[0];
                }
				_logger.LogInfo("FormCollageBannerCompositionController.ProductDestination - destination = \"{0}\"",_productDestination );
			
				return _productDestination;
			}
		}

        /// <summary>
        /// Creates the MIKE product, records its instance ID in State so EnteringForm reattaches it
        /// later, attaches the creative metadata and selects the last matching instance. A null
        /// creation result is logged and returns without selecting anything; finding no instance
        /// afterwards throws.
        /// </summary>
        private void CreateTheProduct()
        {
            IProductInstance prod = _mike.CreateProduct(_productIdentifier,
                _productDestination, _mediaType, _appName);

            if (prod == null)
            {
                _logger.LogErr("FormMyGreetingsComposition_Controller.SetupMultiPageProduct - MIKE.CreateProduct(\"{0}\",\"{1}\",\"{2}\",\"{3}\") returned null",
                    _productIdentifier, _productDestination, _mediaType, _appName);
                return;
            }

            // save off the mike product identifier incase we come back to create a product again
            State["MyGreetings-prod-identifier"] = prod.Identifier.InstanceID;

            // Null card fields become empty strings through StringOrEmpty; quantity is fixed at
            // one creative.
            CreativeContent creative = new CreativeContent();

            creative.CreativeIdentifier = _greetingCardObj.CardContent.Id;
            creative.CreativeCategory = _creativeCategoryPath;
            creative.Description = StringOrEmpty(_greetingCardObj.Name);

            creative.Vendor = StringOrEmpty(_greetingCardObj.CardContent.Vendor);

            creative.Artist = StringOrEmpty(_greetingCardObj.CardContent.Designer);
            
            creative.CreativeContentType = StringOrEmpty(_greetingCardObj.CardContent.Class);
    		
            creative.Quantity = 1;
            
            prod.AddCreativeContent(creative);
            _mike.AddProduct(prod);

			// get product instance
            IProductInstance[] prods = _mike.GetProducts(_productIdentifier, State["application-name"].ToString());
            
            // Select the last instance of the product in MIKE
            if (prods.Length > 0)
            {
                SetProductInstance(prods[prods.Length-1]);
            }
            
            if (prods.Length == 0 || GetProductInstance() == null)
            {
                _logger.LogErr("EnteringForm called, product instance not found in MIKE:  defaultProductID = " + _productIdentifier + 
                    "\r\nState[application-name] = " + State["application-name"].ToString());

                // throw exception that is handled by HandleException in the TaskManager 
                throw new Exception("Product instance not found in MIKE!");
            }
           
            if( GetProductInstance() == null ) {
                _logger.LogErr("FormMyGreetingsComposition_Controller.CreateTheProduct(\"{0}\",\"{1}\",\"{2}\",\"{3}\") returned product instance that does not implement IMultiPageProductInstance",
                    _productIdentifier, _productDestination, _mediaType, _appName);
                return;
            }
			// Passed as null; MyProductSetup here does not use it.
			IProductInfo5 pig = null;
            MyProductSetup(_productDestination, pig);
            prod.Quantity = 1; // 1 per card
        }

        private String StringOrEmpty(String s)
        {
            if (s == null)
            {
                return "";
            }
            return s;
        }

        /// <summary>
        /// Removes and deletes each filled item, zeroes the quantity, then removes and deletes the
        /// product in MIKE. Errors are logged, and the finally block clears the instance reference
        /// in every case.
        /// </summary>
        protected virtual void DeleteTheProduct()
        {
            try
            {
                if (GetProductInstance() == null)
                {
                    return;
                }
                IProductItem[] items = GetMyProductItems();
                foreach (IProductItem item in items)
                {
                    GetProductInstance().RemoveProductItem(item);
                    _mike.DeleteItem(item);
                }
                
                GetProductInstance().Quantity=0;
                _mike.RemoveProduct(GetProductInstance());
                _mike.DeleteProduct(GetProductInstance());
				
			}
            catch (Exception x)
            {
                _logger.LogErr("FormCollageBannerCompositionController.DeleteTheProduct caught an exception: {0}", x.ToString());
            }
            finally
            {
				SetProductInstance(null); 
				myProd = null;
            }
        }

		/// <summary>
		/// When every picture and the background are already rendered, it refreshes the picture
		/// references and fires the ready event at once for previews. Otherwise it drops queued
		/// preview requests and queues one request for each unrendered picture. The background
		/// itself is never queued here.
		/// </summary>
		protected void RequestPage(int pageIndex, CreativePageInfo CreativePageInfo, string renderType) {

			if (CreativePageInfo.NumberPicturesRendered(_renderedImages) == CreativePageInfo._pictures.Count &&
				CreativePageInfo.BackgroundRendered) 
            {				// all rendered, update the picturereferences
                CreativePageInfo.UpdatePictureReferences(_renderedImages);

				// fire a done event
				if (renderType == PREVIEW_SUFFIX) {
					FirePagePreviewReady(pageIndex, CreativePageInfo);
				}
			} else {
				// delete any backlog of the requests
				if (renderType == PREVIEW_SUFFIX) {
					// Requests are named application name plus suffix by CreateRenderRequest, so
					// this removes earlier pending preview renders.
					RenderThread.Queue.Delete(State["application-name"].ToString() + renderType);
				}
				try {
					MyCreativePageRenderRequest request = null;
					RenderRequest.RenderDoneHandler renderDoneHandler = null;

					if (renderType == PREVIEW_SUFFIX) {
						renderDoneHandler = new RenderRequest.RenderDoneHandler(PreviewRenderDone);
					}

					// For render types other than preview the handler stays null, so completion of
					// those requests is not reported here.
					for (int x=0; x<CreativePageInfo._pictures.Count; x++) {
						if (!CreativePageInfo.IsPictureRendered(x, _renderedImages)) {
                            IProductItem theItem = _mike.ConvertProductItemID(
								CreativePageInfo._pictures[x].TheProductItemIdentifier);

							request = CreateRenderRequest(theItem.RenderProductItem(), renderDoneHandler, pageIndex, x, CreativePageInfo, renderType);
							RenderThread.Queue.Add(request);
						}
					}
				} catch (Exception x) {
                    _logger.LogErr("Exception in RequestPage(): " + x);
				}

			}
		}

		/// <summary>
		/// Wraps a file name in a file image source whose media type is the fixed kiosk
		/// picture-exchange string.
		/// </summary>
		protected IRenderable CreateRenderableForBackground(string filename) {

			ImageSource iSrc = new FileImageSource();
			iSrc.OriginalFileName = filename;
			
			iSrc.MediaObj = new InputMedia();
			iSrc.MediaObj.MediaType = "IDS_PICTURE_EXCHANGE_KIOSK_DEVICE";
			
			return iSrc;
		}

        /// <summary>
        /// The request name is the application name plus renderType, which is the name the queue
        /// deletions above use. Crop edits are excluded, and the page and picture indexes are
        /// carried so the completion handler can place the result.
        /// </summary>
        protected MyCreativePageRenderRequest CreateRenderRequest(IRenderable renderable, 
                RenderRequest.RenderDoneHandler renderDoneHander, int pageIndex, int imageIndex, 
                CreativePageInfo CreativePageInfo, string renderType)
        {

            MyCreativePageRenderRequest request =
                        new MyCreativePageRenderRequest(State["application-name"].ToString() + renderType,
                        renderable, 
                        renderDoneHander,
                        (uint)_previewMaxDim);
            request.InputRes = ImageSize.FullImage;
			request.EditExclusions = EditNames.CropName + "," + EditNames.ProductInputCropName;
			request.CreativePageIndex = pageIndex;
			request.ImageIndex = imageIndex;
			request.CreativePage = CreativePageInfo;

            return request;
        }

		/// <summary>
		/// Stores each finished render on its page and fires the ready event once every picture and
		/// the background are present.
		/// </summary>
		protected void PreviewRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo) {
			MyCreativePageRenderRequest request = req as MyCreativePageRenderRequest;
			if (request == null) return;

			// Detaches this handler from the request after it has run.
			request.OnRenderDone -= new RenderRequest.RenderDoneHandler(PreviewRenderDone);

			Image image;
			if (renderInfo.Status == RenderRequest.RenderState.Success) {
				image = renderInfo.RenderedImage;
			} else {
				// A failed render gets a 1x1 placeholder, so the page still counts as complete and
				// the ready event is not held back.
				image = new Bitmap(1,1);
			}

			CreativePageInfo CreativePageInfo = request.CreativePage;
			// An image index of -1 means the background. A background that is already set keeps
			// its image, and the new one is disposed.
			if (request.ImageIndex == -1) {
				if (CreativePageInfo._background == null) {
					CreativePageInfo._background = image;
				} else {
					image.Dispose();
				}
			} else {
				string key = CreativePageInfo._pictures[request.ImageIndex].TheProductItemIdentifier.ItemID.ToString();
				// The first image for an item ID wins; later duplicates are disposed to avoid
				// leaking bitmaps.
				if (!_renderedImages.ContainsKey(key)) {
					_renderedImages[key] = image;
				} else {
					image.Dispose();
				}
			}

			if (CreativePageInfo.NumberPicturesRendered(_renderedImages) == CreativePageInfo._pictures.Count &&
					CreativePageInfo.BackgroundRendered) {
				// all rendered, update the picturereferences
                CreativePageInfo.UpdatePictureReferences(_renderedImages);

				// fire a done event
				FirePagePreviewReady(request.CreativePageIndex, CreativePageInfo);
			}
		}
           

		/// <summary>
		/// Listeners get a fresh 1x1 bitmap and hole 0 rather than a composed preview, so they must
		/// build the view from pageInfo.
		/// </summary>
		protected virtual void FirePagePreviewReady(int page, CreativePageInfo pageInfo) {
			Image image = new Bitmap(1,1);
			if (PagePreviewReady != null) {
				PagePreviewReady(page, pageInfo, 0, image);
			}
		}
		
          
		/// <summary>
		/// Marks the preview without highlight as current and passes the real image and hole index
		/// to the same event.
		/// </summary>
		protected virtual void FirePagePreviewWithActiveHoleReady(int page, CreativePageInfo pageInfo, int holeIndex, Image img) {
            _previewImageWithoutHighlightNeedsUpdate = false;
			if (PagePreviewReady != null) {
				PagePreviewReady(page, pageInfo, holeIndex, img);
			}
		}

        protected virtual void FireCreativesLoaded()
        {
            _logger.LogInfo("FireCreativesLoaded - Entering");
            if (CreativesLoaded != null)
            {
                CreativesLoaded();
            }
        }


        #region Helpers
        /// <summary>
        /// Same as GetProductInstance, null when no product is set.
        /// </summary>
        private IProductInstance CurrentProduct
        {
            get
            {
                if (GetProductInstance() == null)
                {
                    return null;
                }
                return GetProductInstance();
            }
        }

        /// <summary>
        /// Null before a card is known, otherwise the current page's face.
        /// </summary>
        public IGreetingCardFace CurrentCreative
        {
            get
            {
                if( _greetingCardObj != null ) {
                    return _greetingCardObj.GetFace(CurrentPage);
                } else {
                    return null;
                }
            }
        }

        /// <summary>
        /// Re-renders through MyProductInfo18 on each read, so callers get the product's current
        /// state.
        /// </summary>
        public IProductInfo18 CurrentProductInfo
        {
            get
            {
                IProductInfo18 pi = null;
				pi = MyProductInfo18();

                if (pi == null)
                {
                    return null;
                }
                return pi;
            }
        }

		
        public Color CurrentColor { get; set; }
        public string CurrentFont { get; set; }
        /// <summary>
        /// First creative font found by LoadGreetingCard; reset to null at the start of each load.
        /// </summary>
        private string CreativeDefaultFont { get; set; }          

		/// <summary>
		/// Visits every page, adding one text layer per text hole to empty composites and making
		/// existing layers visible. Each composite is written back through a new edit. CurrentPage
		/// is restored at the end because the loop moves it. Every layered object is cast to
		/// LayeredTextBox, and BeginEdit must yield a helper.
		/// </summary>
		private void PrepGreetingCard() {
			_logger.LogDebug("PrepGreetingCard - Entering");
			int origPage = CurrentPage;

			for (int i=0; i < _pages.Count; i++) {
                CurrentPage = i;
                IEditImage editImage = CurrentProductInfo as IEditImage;
                LayeredCompositeHelper helper = editImage.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                ILayeredComposite layeredComposite = helper != null ? helper.LayeredComposite : null;
                editImage.EndEdit(true);

				GreetingCardFace face = (GreetingCardFace)_greetingCardObj.GetFace(CurrentPage);

                // An empty composite means the first load for this product. Re-entry with
                // CARD-CONTENT-LOADED finds the layers already there and only makes them visible.
                if (layeredComposite.LayeredObjectCount == 0)
                {
                    // add the new hole
                    for (int j = 0; j < face.Holes.Count; j++)
                    {
                        if (face.Holes[j].IsForATextBlock)
                        {
                            ITextBoxCollection textBoxes = face.Holes[j].Input as ITextBoxCollection;
                            if (textBoxes != null && textBoxes.Count != 0)
                            {
                                // create a text box
                                ITextBox textBox = textBoxes[0];
                                textBox.Visible = true;
                                layeredComposite.AddLayeredObject(new LayeredTextBox(textBox,
                                    face.Holes[j].InputNormalizedRoi));
                            }
                        }
                    }
                    helper = editImage.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                    helper.LayeredComposite = layeredComposite;
                    editImage.EndEdit(true);
                }
                else
                {
                    // make visible
                    for (int j = 0; j < layeredComposite.LayeredObjectCount; j++)
                    {
                        LayeredTextBox layeredTextBox = (LayeredTextBox)layeredComposite.GetLayeredObject(j);
                        layeredTextBox.Visible = true;

                    }
                    helper = editImage.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                    helper.LayeredComposite = layeredComposite;
                    editImage.EndEdit(true);
                }
            }

            CurrentPage = origPage;
		}

		/// <summary>
		/// Hides every text layer, on page 0 only, and writes the composite back. HandleAction runs
		/// it before saving state.
		/// </summary>
		private void FinishGreetingCard() {
			int origPage = CurrentPage;
			for (int i=0; i<1; i++)
            {
                CurrentPage = i;
                IEditImage editImage = CurrentProductInfo as IEditImage;
                LayeredCompositeHelper helper = editImage.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                ILayeredComposite layeredComposite = helper != null ? helper.LayeredComposite : null;
                for (int j = 0; j < layeredComposite.LayeredObjectCount; j++)
                {
                    LayeredTextBox layeredTextBox = (LayeredTextBox)layeredComposite.GetLayeredObject(j);
                    layeredTextBox.Visible = false;

                }
                helper.LayeredComposite = layeredComposite;
                editImage.EndEdit(true);
            }
			CurrentPage = origPage;
		}

       

        #endregion

        #region Video Section

        /// <summary>
        /// Returns the video format of batch entry index, or "" when it is out of range, not a
        /// video, or an exception occurs.
        /// </summary>
        virtual protected string VideoFormat(int index)
        {
            string retval = "";
            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem item = _currentItemBatch.GetProductItem(index, 0);
                    if (item != null && item.InputSource.Source is VideoSource)
                    {
                        Velneto.RetailPlatform.Imaging.ImageObjects.IVideoSource src = item.InputSource.Source as VideoSource;
                        if (src != null)
                        {
                            retval = src.Format;
                        }
                    }
                }
            }
            catch (Exception x)
            {
                _logger.LogErr("There was a problem setting the video format...return an empty string {0}",x.ToString());
            }
            return retval;
        }

        /// <summary>
        /// Same lookup as VideoFormat, returning the codec instead.
        /// </summary>
        virtual protected string VideoCodec(int index)
        {
            string retval = "";
            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem item = _currentItemBatch.GetProductItem(index, 0);
                    if (item != null && item.InputSource.Source is VideoSource)
                    {
                        Velneto.RetailPlatform.Imaging.ImageObjects.IVideoSource src = item.InputSource.Source as VideoSource;
                        if (src != null)
                        {
                            retval = src.Codec;
                        }
                    }
                }
            }
            catch (Exception x)
            {
                _logger.LogErr("There was a problem setting the video codec...return an empty string {0}",x.ToString());
            }
            return retval;
        }

        /// <summary>
        /// True only when the batch entry's source is a VideoSource; failures are logged and give
        /// false.
        /// </summary>
        virtual public bool IsVideoSource( int index )
        {
            bool retval = false;

            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem item = _currentItemBatch.GetProductItem(index, 0);
                    if (item != null)
                    {
                        retval = (item.InputSource.Source is VideoSource);
                    }
                }
            }
            catch (Exception)
            {
                _logger.LogErr("There was a problem checking for VideoSource for index {0}",index.ToString());
            }
            return retval;
        }

        /// <summary>
        /// True only for a video source that reports frame extraction support; any failure gives
        /// false.
        /// </summary>
        virtual public bool IsVideoFrameExtractionSupported(int index)
        {
            bool retval = false;

            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem item = _currentItemBatch.GetProductItem(index, 0);
                    if (item != null)
                    {
                        IVideoSource videoSrc = item.InputSource.Source as IVideoSource;
                        if (videoSrc != null && videoSrc.FrameExtractionSupported)
                        {
                            retval = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                _logger.LogErr("There was a problem checking for VideoFrameExtractionSupported for index {0}",index.ToString());
            }
            return retval;
        }

        /// <summary>
        /// Videos are never selectable in this controller.
        /// </summary>
        virtual public bool IsVideoSelectable
        {
            get
            {
                return false;
            }
        }

        // run time message : hours, minutes, seconds
        virtual public string VideoTime(int index)
        {
            // Duration as hours, minutes and seconds, only for sources that support frame
            // extraction. Days are not shown: 1h 2m 5s gives "01:02:05", and 26 hours shows as
            // "02".
            string retval = "";

            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem item = _currentItemBatch.GetProductItem(index, 0);
                    if (item != null)
                    {
                        IVideoSource videoSrc = item.InputSource.Source as IVideoSource;
                        if (videoSrc != null && videoSrc.FrameExtractionSupported)
                        {
                            TimeSpan ts = videoSrc.Duration;
                            string tcString = String.Format("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
                            retval = tcString;
                        }
                    }
                }
            }
            catch (Exception x)
            {
                _logger.LogErr("VideoTime - exception : {0}\n{1}",x.Message,x.StackTrace);
            }
            return retval;
        }

        // prep for FormVideoExtraction
        virtual public void ExtractVideoThumbnailClicked(int index)
        {

            // For unsupported videos a modal message shows the format and codec and the user stays
            // on this form.
            if (!IsVideoFrameExtractionSupported(index))
            {
                // pop up an exception 
                string format = VideoFormat(index);
                string codec = VideoCodec(index);
                string message = MediaSupport.Instance.GetTextStringSubst("FormVideoExtraction.UnSupportedVideoFormat",
                    new string[] { format, codec });

                _logger.LogWarn("Video format is unsupported: format - " + format + ", codec - " + codec + " .");
                KioskMessageBox dlg = new KioskMessageBox();
                dlg.TextColor = Color.White;
                dlg.LabelDatabaseKeys = "Common.OK";
                dlg.ButtonDatabaseKeys = "Dialog.Button.OK";
                dlg.MessageDatabaseKey = message;
                dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
                dlg.ShowDialog();
            }
            else
            {
                // Hands extraction a one-item context batch plus the current index. EnteringForm
                // later merges new frames from that context into the master batch and recomputes
                // context-image-index.
                State["itembatch-information"] = _currentItemBatch;
                ItemBatchInformation itemBatchInfo = new ItemBatchInformation(State, _currentItemBatch[index]);
                itemBatchInfo.SelectedIndex = 0;
                State["context-itembatch-info"] = itemBatchInfo;
                State["context-image-index"] = index;
                SaveState();
                Navigate("extractVideo");
            }
		}

        /// <summary>
        /// Index saved by extraction or by the view, 0 when none is stored.
        /// </summary>
        virtual public int InitialDisplayImageIndex
        {
            get
            {
                if (State.Contains("context-image-index"))
                {
                    return (int)State["context-image-index"];
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                State["context-image-index"] = value;
            }
        }

        /// <summary>
        /// Read from the current batch, so EnteringForm must have set it.
        /// </summary>
        virtual public int NumberOfSelectableThumbnails
        {
            get
            {
                return _currentItemBatch.NumberOfSelectableProducts;
            }
        }
        #endregion
    }
}
