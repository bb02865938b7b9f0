/*
 * Runs the composition step for a two-sided calendar: the cover is one composition page, and each
 * month page shows a top sheet that is composed interactively plus a rendered bottom sheet drawn
 * beneath it. On the first entry, HandleEnteringForm builds the multipage product through
 * makeMPProduct, assigns spec files and perpetual-calendar month data, then sizes the layout and
 * hole arrays as one per month plus the cover. BCP2MPP and MPP2BCP translate between composition
 * page indexes and product page indexes. Most members that move _product.CurrentPageIndex set it
 * back to 0 afterwards. The PreviewSize setter computes the rectangles that GetBorderRectangle and
 * PrepComposition draw into, and CleanupTheProduct tears the product down when the user leaves or
 * the session times out.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using ContentAccessor = Velneto.RetailPlatform.ContentAccessor;
using SP = Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ProductSupport;
using MIKE = Velneto.PM.MIKEObjects;
using Session = Velneto.PM.Common.Session;
using SessionManager = Velneto.PM.Common.Session.SessionManager;
using GUI = Velneto.RetailPlatform.Gui.WinForm;
using BusinessObjects = Velneto.RetailPlatform.BusinessObjects;
using IO = System.IO;
using ImageObjects = Velneto.RetailPlatform.Imaging.ImageObjects;
using InputObjects = Velneto.RetailPlatform.Input;
using Imaging = Velneto.RetailPlatform.Imaging;
using Text = System.Text;
using Media = Velneto.RetailPlatform.Media;
using Log = Velneto.PM.Views.ImageEdit.ZALSALIOLogger; // one assembly here: a Velneto.PM.Logging namespace would hide Velneto.RetailPlatform.Logging from Velneto.PM code


namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// Composition controller for the duplex calendar; it also serves FormBorderComposition2
	/// through IController4.
	/// </summary>
	public class DuplexCalendarCompositionController : AutoCompositionController, FormBorderComposition2.IController4
	{
        /// <summary>
        /// Preview data that also caches the rendered bottom sheet of a month, so PrepComposition
        /// renders it only once per page.
        /// </summary>
        public class DuplexCalendarPreview : AutoCompositionController.AutoCompositionPreview
        {
            public DuplexCalendarPreview(int pageIndex, DuplexCalendarCompositionController controller)
                : base(pageIndex, controller)
            { // this implementation currently is the same as the base class
            }

            /// <summary>
            /// Clearing BottomImage through its setter disposes the cached bitmap before the base
            /// preview is disposed.
            /// </summary>
            public override void Dispose()
            {
                this.BottomImage = null;
                base.Dispose();
            }

            public Image BottomImage
            {
                get
                {
                    return _bottomImage;
                }
                // The setter takes ownership of the image: the previously held image is disposed
                // on every assignment, so callers must not keep using an image after replacing it.
                set
                {
                    if (null != _bottomImage)
                        _bottomImage.Dispose();
                    _bottomImage = value;
                }
            }
            private Image _bottomImage = null;
        }

        /// <summary>
        /// Pixel gap between the top sheet and the bottom sheet of a month in the preview.
        /// </summary>
        private const int _gap = 3;

		protected MIKE.IMultiPageProductInstance _product = null;

        // This class manages a duplex composition with two pages for every one page
        // in the back-end product.  _product refers to the back-end product instance.
        // However, some classes in the workflow (specifically, those associated with
        // image editing) want the controller to manage the workflow as a back-end product
        // instance with one page per front-end page (i.e., do not assume that each front-end
        // page has a back-end page.  To accommodate those clients, we manage a second
        // product instance for use by those clients.

        protected MIKE.IMultiPageProductInstance _mp = null;

        // Maintain additional information about the structure of the product to make it
        // easier to manage the insertion and removal of images in the product.

        protected int _monthIndFirst;
        protected int _monthIndLast;
        protected int _numMonths;

        /// <summary>
        /// Replaced in makeMPProduct by the year of CALENDARFIRSTMONTH, and later by a creative's
        /// year when dated creatives are used.
        /// </summary>
        protected int _baseYear = 2000;
        
        protected int _isDuplex = -1;

        /// <summary>
        /// Derived in makeMPProduct as (pages - 2) / 2; for example, 26 pages give 12 months.
        /// </summary>
        protected int _bundleSizeInMonths = -1;
		/// <summary>
		/// Pages per product bundle, read from PhotoBookHelper for the current product id.
		/// </summary>
		private int _bundleSizeInPages = -1;

        /// <summary>
        /// Product page index of the first month's top sheet, read from state "first-month-index";
        /// BCP2MPP and MPP2BCP depend on it.
        /// </summary>
        protected int _firstMonthIndex;

        /// <summary>
        /// Month count from CALENDARFIRSTMONTH to CALENDARLASTMONTH inclusive; the layout and hole
        /// arrays hold one more entry than this, for the cover.
        /// </summary>
        protected int _numberOfMonths;

        /// <summary>
        /// Paper rectangles include any border around the canvas; the matching non-paper rectangles
        /// are the canvas centred inside them. All four stay empty until PreviewSize is set.
        /// </summary>
        protected Rectangle _titlePagePaperRect = new Rectangle(0, 0, 0, 0);
        protected Rectangle _titlePageRect = new Rectangle(0, 0, 0, 0);
        protected Rectangle _monthTopPagePaperRect = new Rectangle(0, 0, 0, 0);
        protected Rectangle _monthTopPageRect = new Rectangle(0, 0, 0, 0);

        public DuplexCalendarCompositionController(Navigator navigator)
            : base(navigator)
        {
        }

        protected override string LoggingSource
        {
            get
            {
                return "DuplexCalendarCompositionController";
            }
        }

        public override OrientationEnum ProductOrientation
        {
            get
            {
                return OrientationEnum.Portrait;
            }
        }

        /// <summary>
        /// Reads the tag of the product page behind a composition page and returns CurrentPageIndex
        /// to 0.
        /// </summary>
        protected override string GetBorderProductIdentifier(int pageIndex) // implements pure virtual
        {
            _product.CurrentPageIndex = BCP2MPP(pageIndex);
            SP.IProductInfo p = _product.GetPage();
            _product.CurrentPageIndex = 0;
            return p.ProductTag;
        }

        /// <summary>
        /// The cover uses the title canvas rectangle; every month page shares one top-sheet
        /// rectangle.
        /// </summary>
        protected override Rectangle GetBorderRectangle(int pageIndex)
        {
            if (0 == pageIndex) return _titlePageRect;
            return _monthTopPageRect;
        }

        /// <summary>
        /// Applies the default crop first, then appends the item to the mapped product page at the
        /// position equal to the number of images already on it, so it follows any existing images.
        /// </summary>
        protected override void InsertImageIntoActiveImageHole(MIKE.IProductItem item)
        {
            ApplyDefaultCrop(ActivePageIndex, ActiveImageHole, item);

            _product.CurrentPageIndex = BCP2MPP(ActivePageIndex);
            SP.IProductInfo p = _product.GetPage();
            int itemPosition = p.ImagesCurrentlyInProduct;
            _product.InsertProductItemIntoPage(_product.CurrentPageIndex, itemPosition, item);
            _product.CurrentPageIndex = 0;
        }

        protected override void RemoveImageFromActiveImageHole()
        {
            // Removes from the top sheet only, because only top sheets are mapped by BCP2MPP.
            _product.RemoveProductItemFromPage(BCP2MPP(ActivePageIndex), ActiveImageHole, false);
        }

        protected override string ProductInstanceIdentifier
        {
            get
            {
                return ((MIKE.IProductInstance)_product).Identifier.InstanceID.ToString();
            }
        }

        /// <summary>
        /// Points the mapped page at the spec file. When the product owns the file, it is also
        /// listed among the product's additional files, and the lookup keeps the same name from
        /// being listed twice.
        /// </summary>
        protected override void SetCTSFileOnProduct(string ctsFilename, int pageIndex, bool bProductOwnsCtsFile)
        {
            _product.CurrentPageIndex = BCP2MPP(pageIndex);
            SP.IProductInfo5 p = (SP.IProductInfo5) _product.GetPage();
            p.SetSpecFileName(ctsFilename, bProductOwnsCtsFile);
            if (bProductOwnsCtsFile)
            {
                MIKE.IAdditionalFilesForProduct theProduct = (MIKE.IAdditionalFilesForProduct)_product;
                if (!theProduct.FileInAdditionalFilesList(ctsFilename))
                {
                    theProduct.AddAdditionalFileForProduct(ctsFilename);
                }
            }
            _product.CurrentPageIndex = 0;
        }

        /// <summary>
        /// Returns the editable form of the product page behind the composition page, used for
        /// adding text.
        /// </summary>
        protected override ImageObjects.IEditImage GetEditableForAddText(int pageIndex)
        {
            ImageObjects.IEditImage temp = _product.GetEditableProduct(BCP2MPP(pageIndex));
            return temp;
        }

        /// <summary>
        /// Builds a fixed six-month debug calendar in state unless CURRENTPRODUCTID already names
        /// it. Pages are a cover, then a top sheet and a month sheet for each month, then a back
        /// page: 1 + 6 * 2 + 1 = 14 pages, with the first month's top sheet at index 1.
        /// </summary>
        private void SetupDebugState()
        {
            String backEndProductTag = "DuplexCalendar8x10";

            if (base.State["CURRENTPRODUCTID"] != null &&
                base.State["CURRENTPRODUCTID"].ToString() == backEndProductTag)
                return;

            string prodID = backEndProductTag;
            string mediaType = (string)State["media-type"];
            string appName = (string)State["application-name"];

            string destination = "";
            string[] destinations;

            bool bBehindTheCounterThermal = false;
            // A missing Destination entry throws inside the try and is ignored, leaving the
            // thermal flag false.
            try
            {
			    string destinationFromState = (string)State["Destination"];
    		    if(destinationFromState.Equals("BehindTheCounterThermal"))
			    {
				    bBehindTheCounterThermal = true;
			    }
            }
            catch
            {
            }

            // The first available destination is used; with none, the destination stays empty.
            ProductSupportMgr.Mgr.GetProductDestinationsAvailable(prodID, mediaType, bBehindTheCounterThermal, out destinations);
            if (destinations != null && destinations.Length > 0)
                destination = destinations[0];

            MIKE.IProductInstance productInstance = _mike.CreateProduct(prodID, destination, mediaType, appName);
            _mike.AddProduct(productInstance);

            MIKE.IMultiPageProductInstance multipageProductInstance =
                productInstance as MIKE.IMultiPageProductInstance;

            multipageProductInstance.AddPage();
            multipageProductInstance.CurrentPageIndex = 0; 
            SP.IProductInfo5 productInfo = (SP.IProductInfo5) multipageProductInstance.GetPage();
            productInfo.ProductTag = "Speckles-Title";
            productInfo.FulfilledProductTag = prodID + "Page";

            int firstYear = 2008;
            int firstMonth = 1;
            int lastYear = 2008;
            int lastMonth = 6;

            // Top-sheet tags cycle through suffixes 1 to 4, so a fifth month reuses suffix 1.
            int cgi = 1;

            for (int curYear = firstYear; curYear <= lastYear; curYear++)
            {
                for (int curMonth = firstMonth; curMonth <= lastMonth; curMonth++)
                {
                    multipageProductInstance.AddPage();
                    multipageProductInstance.CurrentPageIndex = multipageProductInstance.NumberofPagesInProduct - 1;
                    productInfo = (SP.IProductInfo5)multipageProductInstance.GetPage();
                    productInfo.ProductTag = "Speckles-Top" + cgi.ToString();
                    productInfo.FulfilledProductTag = prodID + "Page";
                    ++cgi;
                    if (cgi > 4) cgi = 1;

                    multipageProductInstance.AddPage();
                    multipageProductInstance.CurrentPageIndex = multipageProductInstance.NumberofPagesInProduct - 1;
                    productInfo = (SP.IProductInfo5)multipageProductInstance.GetPage();
                    productInfo.ProductTag = "Speckles-" + curYear.ToString("D4") + "-" + curMonth.ToString("D2");
                    productInfo.FulfilledProductTag = prodID + "Page";
                }
            }

            multipageProductInstance.AddPage();
            multipageProductInstance.CurrentPageIndex = multipageProductInstance.NumberofPagesInProduct - 1;
            productInfo = (SP.IProductInfo5)multipageProductInstance.GetPage();
            productInfo.ProductTag = "Speckles-Back";
            productInfo.FulfilledProductTag = prodID + "Page";

            multipageProductInstance.CurrentPageIndex = 0;

            // Stored as yyyymm strings, for example 200801 and 200806, which HandleEnteringForm
            // and the month helpers parse.
            base.State["CALENDARFIRSTMONTH"] = firstYear.ToString("D4") + firstMonth.ToString("D2");
            base.State["CALENDARLASTMONTH"] = lastYear.ToString("D4") + lastMonth.ToString("D2");
            base.State["first-month-index"] = 1;
            base.State["current-product-instance"] = productInstance;
            base.State["CURRENTPRODUCTID"] = backEndProductTag;
        }

        /// <summary>
        /// Looks up the definition for the raw product page index, without BCP2MPP mapping, and
        /// copies its CTS file name into state. Any error, including a missing definition, is
        /// ignored and leaves the state unchanged.
        /// </summary>
        public void SetCTSFileName(int prodIndex)
        {
            _product.CurrentPageIndex = prodIndex;
            SP.IProductInfo5 productInfo = (SP.IProductInfo5)_product.GetPage();
            try
            {
                if (productInfo.ProductTag != null)
                {
                    SP.ProductInfo.ProductDefinition productDef = SP.ProductInfo.GetDefinition(productInfo.ProductTag);
                    Object cts = productDef.CtsFileName;
                    if (cts != null)
                    {
                        base.State["CTSFileName"] = (string)cts;
                    }
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// On the first entry, _product is null, so the product and all per-page arrays are built
        /// here. On later entries, the active page is taken from the product's current page, except
        /// when returning from image edit, text or video extraction, where the existing active page
        /// is kept.
        /// </summary>
        protected override void HandleEnteringForm()
        {
            if (null == _product)
            {
                makeMPProduct();
                // makeMPProduct stores the new instance in state, so the state entry and _mp refer
                // to the same product here.
                _product = (MIKE.IMultiPageProductInstance)State["current-product-instance"];  // don't want the temp version here.  doing this just to make it obvious that makeMPProduct handles it.

				Velneto.PM.AppObjects.PerpetualCalendarHelper helper = new Velneto.PM.AppObjects.PerpetualCalendarHelper();

                // For each page that composits, set the CTS file name

                for (int i = 0; i < _product.NumberofPagesInProduct; i++)
                {
                    // Both interfaces are read from the same page. A page without a spec file gets
                    // the definition's CTS file, with the product not owning it.
                    _product.CurrentPageIndex = i;
                    SP.IProductInfo5 productInfo = (SP.IProductInfo5)_product.GetPage();
                    SP.IProductInfo14 productInfo14 = (SP.IProductInfo14) _product.GetPage();

                    if (productInfo.GetAttribute("SpecFileName") == null)
                    {
                        SP.ProductInfo.ProductDefinition productDef = SP.ProductInfo.GetDefinition(productInfo.ProductTag);
                        Object cts = productDef.CtsFileName;
                        if (cts != null)
                        {
                            productInfo.SetSpecFileName((string)cts, false);
                        }
                    }

                    if( null == productInfo14 )
                    {
                        Log.LogWarn("HandleEnteringForm()  IProductInfo14 could not be loaded for {0}", productInfo.ProductTag);
                    }
                    else if (helper.bIsPerpetualCalendar(productInfo14))
                    {
                        // Year and month come from CALENDARFIRSTMONTH as yyyymm, for example
                        // 200811 gives 2008 and 11. If parsing fails, year stays 0 and the current
                        // date is used instead.
                        int year = 0;
                        int month = 0;
                        try
                        {
                            int firstMonthInd = int.Parse(base.State["CALENDARFIRSTMONTH"].ToString());
                            year = firstMonthInd / 100;
                            month = firstMonthInd % 100;

                            int lastMonthInd = int.Parse(base.State["CALENDARLASTMONTH"].ToString());
                        } 
                        catch( Exception ex ) 
                        { 
                            Log.LogInfo("Error in HandleEnteringForm" + ex.ToString()); 
                        }

                        if (0 == year)
                        {
                            DateTime now = DateTime.Now;
                            year = now.Year;
                            month = DateTime.Now.Month;
                        }

                        // Product pages come in pairs after the cover, so i / 2 gives the month
                        // position. For example, with a first month of 200803, page 5 gives
                        // position 2, the year is adjusted by helper.getYearAdjusted for one month
                        // offset, and the month becomes 4.
                        int productIndex = i;
                        if (0 != productIndex)
                        {
                            productIndex = productIndex / 2;
                            year = helper.getYearAdjusted(month, year, productIndex - 1);
                        }
                        month = getCalendarMonthFromCreative(productIndex);

                        helper.bSetCalendarMonthInfo(productInfo14, month, year);
                    }
                }
                // Resets the page cursor left on the last page by the loop above.
                _product.CurrentPageIndex = 0;

                _firstMonthIndex = (int)State["first-month-index"];

                int firstMonth = int.Parse(base.State["CALENDARFIRSTMONTH"].ToString());
                int firstYear = firstMonth / 100;
                int firstMonthX = firstMonth % 100;

                int lastMonth = int.Parse(base.State["CALENDARLASTMONTH"].ToString());
                int lastYear = lastMonth / 100;
                int lastMonthX = lastMonth % 100;

                // For example, 200811 to 200910 gives 12 * 1 + (10 - 11) + 1 = 12 months.
                _numberOfMonths = 12 * (lastYear - firstYear) + (lastMonthX - firstMonthX) + 1;

                // Entry 0 is the cover. Each layout's hole count comes from MaxNumberOfImages, so
                // _firstMonthIndex must already be set for BCP2MPP.
                _pageLayouts = new AutoCompositionController.Layout[_numberOfMonths + 1];
                for (int index = 0; index < _pageLayouts.Length; ++index)
                {
                    _pageLayouts[index] = new Layout(index, MaxNumberOfImages(index));
                }

                _activeImageHoleIndexForPage = new int[_numberOfMonths + 1];
                for (int index = 0; index < _activeImageHoleIndexForPage.Length; ++index)
                {
                    _activeImageHoleIndexForPage[index] = 0;
                }
                _activePageIndex = 0;
            }
            else if (!_navigatingForEditImage && !_navigatingForText && !_navigatingForVideoExtraction)
            {
                // Maps whichever product page is current, top or bottom sheet, back to its
                // composition page.
                _activePageIndex = MPP2BCP(_product.CurrentPageIndex);
            }
             // Every path reaches base.HandleEnteringForm with the cursor at page 0.
             _product.CurrentPageIndex = 0;
            
            base.HandleEnteringForm();
        }

        /// <summary>
        /// Returns 0 for the cover. Otherwise, the month is offset from the first month and wrapped
        /// into 1 to 12; for example, a first month of 200811 with productIndex 3 gives 11 + 2 =
        /// 13, which wraps to 1.
        /// </summary>
        int getCalendarMonthFromCreative(int productIndex)
        {
            if (productIndex == 0)
                return 0;
            int firstMonth = int.Parse(base.State["CALENDARFIRSTMONTH"].ToString());
            int month = firstMonth % 100;
            month += productIndex - 1;
            month = ((month - 1) % 12) + 1;
            return month;
        }

        public override void ChangeDevice()
        {
            // Positions the product on the active page's top sheet before the base class changes
            // device.
            if (_product != null)
                _product.CurrentPageIndex = BCP2MPP(_activePageIndex);
            base.ChangeDevice();
        }

        /// <summary>
        /// Sizes the preview from the control width and the paper's aspect ratio. The paper size is
        /// read from product properties for the product id and destination and falls back to the
        /// canvas size of the cover creative.
        /// </summary>
        public override Size PreviewSize
        {
            set
            {
                string BEProd = this.GetBorderProductIdentifier(0); // title page and month page share a creative
                SP.ProductInfo.ProductDefinition productDef = SP.ProductInfo.GetDefinition(BEProd);
                double canvasWidth = productDef.CanvasWidth;  // from the creative
                double canvasHeight = productDef.CanvasHeight;

                double paperWidth = canvasWidth;
                double paperHeight = canvasHeight;  // default in case we fail both to find the product properties and to find a border

                // By default, paper size is canvas size (no border around canvas).
                //
                // But if product properties may specify a paper size which is larger
                // than the canvas size (border around canvasd) -- and we'll always
                // override the default if the product properties appear to give us
                // reasonable information about the paper size.

                string ProductId = ((MIKE.IProductInstance)_product).ProductID;
                string ProductDestination = ((MIKE.IProductInstance)_product).ProductDestination;

                BusinessObjects.IBOFactory factory = new BusinessObjects.BOFactory();
                BusinessObjects.IRowCollectionBase rows =
                    (BusinessObjects.IRowCollectionBase) factory.GetBO("ProductPropertyCollection");

                System.Text.StringBuilder bldFilter = new System.Text.StringBuilder();
                bldFilter.Append("ProductIdentifier = '");
                // Single quotes are doubled so the values stay inside the filter's quoted
                // literals.
                bldFilter.Append((ProductId ?? String.Empty).Replace("'", "''"));
                bldFilter.Append("' AND Destination = '");
                bldFilter.Append((ProductDestination ?? String.Empty).Replace("'", "''"));
                bldFilter.Append("' AND PropertyName = ");

                BusinessObjects.IRow[] productProps = rows.GetRows(true, bldFilter.ToString() + "'PaperWidth'");
                
                if( productProps.Length > 0 )
                {
                    // Double.Parse throws on a non-numeric property value, and the setter does not
                    // catch it.
                    paperWidth = Double.Parse((string)productProps[0]["PropertyValue"]);
                }
                
                productProps = rows.GetRows(true, bldFilter.ToString() + "'PaperHeight'");
               
                if (productProps.Length > 0)
                {
                    paperHeight = Double.Parse((string)productProps[0]["PropertyValue"]);
                }

                // quick sanity check -- since an error in the database could result
                // in a very slow loop below.  Force the browning to (at least) surround
                // the canvas.

                if (paperWidth < canvasWidth)
                {
                    Log.LogWarn("ProductPropertyCollection.GetRows({0}{1}) returned a property value of {2} which is less than the canvas width of {3}",
                        bldFilter.ToString(), "'PaperWidth'", paperWidth, canvasWidth);
                    // Clamping keeps the paper at least as large as the canvas, so a border is
                    // never negative.
                    paperWidth = canvasWidth;
                }

                if (paperHeight < canvasHeight)
                {
                    Log.LogWarn("ProductPropertyCollection.GetRows({0}{1}) returned a property value of {2} which is less than the canvas width of {3}",
                        bldFilter.ToString(), "'PaperHeight'", paperHeight, canvasHeight);
                    paperHeight = canvasHeight;
                }

                // figure out the size of the title page --
                // as determined using the aspect ratio from
                // the product properties and the width from
                // the controls used for display.
                int width = value.Width;
                // For example, a width of 400 and a paper size of 8.5 by 11 give (int)(400 * 11 /
                // 8.5 + 0.5) = 518.
                int height = (int)((width * paperHeight / paperWidth) + 0.5);

                // Continuing the example with an 8 by 10 canvas: canvasW = (int)(376.47 + 0.5) =
                // 376 and canvasH = (int)(470.9 + 0.5) = 471.
                int canvasW = (int)((width * canvasWidth / paperWidth) + 0.5);  // so this is the width of the cavas in pixels !!
                int canvasH = (int)((height * canvasHeight / paperHeight) + 0.5);

                // The cover paper is centred vertically in the control; its canvas is centred
                // inside the paper.
                _titlePagePaperRect = new Rectangle(
                    0,
                    (value.Height - height) / 2,
                    width,
                    height);

                _titlePageRect = new Rectangle(
                    (width - canvasW) / 2 + _titlePagePaperRect.Left,
                    (height - canvasH) / 2 + _titlePagePaperRect.Top,
                    canvasW,
                    canvasH);

                // figure out the size of the month pages -- with
                // special case logic required if we doon't have
                // room for the entire two pages at full scale
                int bottomHeight = height;
                // Room needed for two full-height sheets separated by the gap.
                int desiredImageHeight = height + _gap + bottomHeight;  // if we have this much height available then we don't need to resize anything
                if (desiredImageHeight < value.Height)
                {  // the full size month pages fit nicely inside the control
                    // When both sheets fit, the pair is centred vertically in the control.
                    _monthTopPagePaperRect = new Rectangle(
                        0,
                        (value.Height - desiredImageHeight) / 2,
                        width,
                        height);
                }
                else
                {  // we must shrink one or more pieces to fit the available space
                    // Otherwise, the top sheet starts at the top edge, and PrepComposition clips
                    // the bottom sheet to the preview height.
                    _monthTopPagePaperRect = new Rectangle(0, 0, width, height);
                }

                _monthTopPageRect = new Rectangle(
                    (width - canvasW) / 2 + _monthTopPagePaperRect.Left,
                    (height - canvasH) / 2 + _monthTopPagePaperRect.Top,
                    canvasW,
                    canvasH);

                // The base setter runs last, after every rectangle it may rely on has been
                // updated.
                base.PreviewSize = value;
            }
        }

        protected override TemplateCompositionController.CompositionPreview
            CreateCompositionPreview(int pageIndex)
        {
            // Returning the subclass lets PrepComposition cast the preview and cache the bottom
            // sheet on it.
            return new DuplexCalendarPreview(pageIndex, this);
        }

        public override string MessageTextKey
        {
            get
            {
                return "FormBorderComposition.DuplexCalendar.Message";
            }
        }

        public override string NeedImagesDialogMessageKey
        {
            get
            {
                return "FormBorderComposition.DuplexCalendarNeedsImages";
            }
        }

        public override bool OkayToShowEditPanelNow
        {
            get
            {
                // The edit panel may be shown at any time in this composition.
                return true;
            }
        }

        /// <summary>
        /// Builds the label for a composition page: cover text for 0, otherwise a localized month
        /// name and year. For example, a first month of 200811 with productIndex 3 gives month 13,
        /// year 2009 and month 1, so the label is the Common.Month01 text followed by " 2009".
        /// </summary>
        public string GetXofYLabel(int productIndex)
        {
            if (0 == productIndex)
                return Media.MediaSupport.Instance.GetTextString( "FormBorderComposition.DuplexCalendar.Cover" );
            int firstMonth = int.Parse(base.State["CALENDARFIRSTMONTH"].ToString());
            int year = firstMonth / 100;
            int month = firstMonth % 100;
            month += productIndex - 1;
            year += (month - 1) / 12;
            month = ((month - 1) % 12) + 1;
            String str = Media.MediaSupport.Instance.GetTextString("Common.Month" + month.ToString("D2"));
            return str + " " + year.ToString("D4");
        }
        public override void HandleAction()
        {
                // The whole calendar is handed on as a single product instance.
                State["productInstance-array"] = new MIKE.IProductInstance[] { _product };
            
            State["num-productInstance"] = 1;

            base.HandleAction();
        }

        /// <summary>
        /// In preview-only mode, going back does nothing. Otherwise, the background thread is shut
        /// down before the product is cleaned up, and the base navigation runs last.
        /// </summary>
        public override void HandlePrevious()
        {
            if (_previewOnly)
                return;

            _navigatingAwayForGood = true;

            ShutdownBgThread();
            CleanupTheProduct();

            base.HandlePrevious();
        }

        /// <summary>
        /// Same teardown order as HandlePrevious, with no preview-only check.
        /// </summary>
        protected override void HandleCleanupForTimeOutOrStartOver()
        {
            _navigatingAwayForGood = true;
            ShutdownBgThread();
            CleanupTheProduct();
            base.HandleCleanupForTimeOutOrStartOver();
        }

        /// <summary>
        /// Paints the parts of a page that the top-sheet composition does not cover. For the cover,
        /// that is a white border; for a month, it is the paper areas and the rendered bottom sheet
        /// below the top one. Exceptions are logged, not thrown.
        /// </summary>
        protected override void PrepComposition(Bitmap composition, int pageIndex)
        {
            try
            {
                if (0 == pageIndex) // cover page
                {
                    // With no border (paper no larger than canvas), the cover needs no white fill.
                    if ( (_titlePagePaperRect.Width <= _titlePageRect.Width) &&
                         (_titlePagePaperRect.Height <= _titlePageRect.Height) )
                        return;

                    using (Graphics g = Graphics.FromImage(composition))
                    using (Brush brush = new SolidBrush(Color.White))
                    {
                        g.FillRectangle(brush, _titlePagePaperRect);
                    }
                }
                else
                {
                    int x, y, width, height;
                    // Without a border, the bottom canvas sits one gap below the top canvas, and
                    // its height is cut off at the preview height.
                    if ((_monthTopPagePaperRect.Width <= _monthTopPageRect.Width) &&
                        (_monthTopPagePaperRect.Height <= _monthTopPageRect.Height) )
                    {
                        x = _monthTopPageRect.Left;
                        y = _monthTopPageRect.Bottom + _gap;
                        width = _monthTopPageRect.Width;
                        height = _monthTopPageRect.Height;
                        if (y + height > _previewImageHeight)
                        {
                            height = _previewImageHeight - y;
                        }
                    }
                    else
                    {
                        // With a border, a bottom paper area of the same size is placed one gap
                        // below the top paper area, clipped to the preview height, and both are
                        // filled white.
                        Rectangle bottomRect = new Rectangle(
                           _monthTopPagePaperRect.Left, _monthTopPagePaperRect.Bottom + _gap, _monthTopPagePaperRect.Width, _monthTopPagePaperRect.Height);
                        if (bottomRect.Y + bottomRect.Height > _previewImageHeight)
                        {
                            bottomRect.Height = _previewImageHeight - bottomRect.Y;
                        }
                        using (Graphics g = Graphics.FromImage(composition))
                        using (Brush brush = new SolidBrush(Color.White))
                        {
                            g.FillRectangle(brush, _monthTopPagePaperRect);
                            g.FillRectangle(brush, bottomRect);
                        }

                        x = _monthTopPageRect.Left;
                        // The bottom canvas keeps the same inset inside its paper as the top
                        // canvas has inside the top paper.
                        y = bottomRect.Top + (_monthTopPageRect.Top - _monthTopPagePaperRect.Top);
                        width = _monthTopPageRect.Width;
                        height = _monthTopPageRect.Height;
                        if (y + height > _previewImageHeight)
                        {
                            height = _previewImageHeight - y;
                        }
                    }

                    DuplexCalendarPreview preview =
                        (DuplexCalendarPreview)GetPreviewData(pageIndex);
                    if (null == preview.BottomImage)
                    {
                        // The bottom sheet is the product page right after the mapped top sheet.
                        _product.CurrentPageIndex = BCP2MPP(pageIndex) + 1;  // assumes first page is cover, second is bottom of month sheet etc.
                        InputObjects.IRenderable rp =
                            (InputObjects.IRenderable)_product.GetPage();
                        _product.CurrentPageIndex = 0;

                        int imageWidth = _monthTopPageRect.Width;
                        int imageHeight = _monthTopPageRect.Height;
                        // Renders at the larger canvas side in fast preview quality; AddAndWait
                        // blocks until the render thread returns an image.
                        uint maxImageDimension = (uint)((imageWidth > imageHeight) ? imageWidth : imageHeight);

                        ImageObjects.RenderRequest rr = new ImageObjects.RenderRequest(
                            "DuplexGreetingCompositionController::PrepComposition",
                            rp, null, maxImageDimension, Imaging.Common.ImageSize.FastPreview);
                        Image img = null;
                        ImageObjects.RenderThread.Queue.AddAndWait(rr, out img);

                        if (null == img)
                        {
                            Log.LogErr("Render failed for product with product identifier \"{0}\" in DuplexCalendarCompostionController.PrepComposition",
                                ((SP.IProductInfo)rp).ProductTag);
                            // With a failed render, nothing is cached, so the next call tries
                            // again.
                            return;
                        }

                        preview.BottomImage = img;
                    }
                    using (Graphics g = Graphics.FromImage(composition))
                    {
                        // The source region is limited to the image size. When the destination
                        // height is clipped, for example to 100 pixels of a 471-pixel image, only
                        // the image's upper part is taken.
                        int maxWidth = Math.Min(width, preview.BottomImage.Width);
                        int maxHeight = Math.Min(height, preview.BottomImage.Height);
                        g.DrawImage(preview.BottomImage, new Rectangle(x, y, width, height), 0, 0, maxWidth, maxHeight, GraphicsUnit.Pixel);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception caught in DuplexCalendarCompostionController.PrepComposition: {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Maps a composition page to its top sheet in the product. The cover maps to 0; for
        /// example, with _firstMonthIndex 1, page 3 maps to 1 + 2 * 2 = 5, and its bottom sheet is
        /// page 6.
        /// </summary>
        protected int BCP2MPP(int index)
        {
            if (0 == index)
                return 0; 
            
            return _firstMonthIndex + ((index - 1) * 2);
        }

        /// <summary>
        /// Reverse of BCP2MPP for both sheets of a month. With _firstMonthIndex 1, pages 5 and 6
        /// both give (4 / 2) + 1 = (5 / 2) + 1 = 3. Pages before the first month map to the cover,
        /// and results past the end clamp to the last layout, so _pageLayouts must already exist.
        /// </summary>
        protected int MPP2BCP(int index)
        {
            if (0 == index)
                return 0;
            
            if (index < _firstMonthIndex)
                return 0;
            
            index = ((index - _firstMonthIndex) / 2) + 1;
            if( index >= _pageLayouts.Length )
                return _pageLayouts.Length - 1;
        
            return index;
        }

        /// <summary>
        /// The hole count comes from the definition of the page's fulfilled product tag, not its
        /// display tag.
        /// </summary>
        protected int MaxNumberOfImages(int pageIndex)
        {
            _product.CurrentPageIndex = BCP2MPP(pageIndex);
            SP.IProductInfo5 productInfo = (SP.IProductInfo5)_product.GetPage();
            _product.CurrentPageIndex = 0;

            String fulfilledProductId = productInfo.FulfilledProductTag;
            SP.ProductInfo.ProductDefinition productDef = SP.ProductInfo.GetDefinition(fulfilledProductId);
            return productDef.InputCount;
        }

        /// <summary>
        /// Empties every mapped top sheet, releases its spec file, then clears the controller's
        /// per-product fields. Because _product ends up null, the next HandleEnteringForm rebuilds
        /// everything.
        /// </summary>
        protected void CleanupTheProduct()
        {
            for (int pageIndex = 0; pageIndex < _pageLayouts.Length; ++pageIndex)
            {
                int mppPageIndex = BCP2MPP(pageIndex);
                _product.CurrentPageIndex = mppPageIndex;
                int itemCount = ((MIKE.IProductInstance)_product).NumberOfItemsInProduct;

                // Holes are removed from the highest index down, so the lower indexes still to be
                // read stay valid.
                for (int imageHoleIndex = itemCount - 1; imageHoleIndex >= 0; --imageHoleIndex)
                {
                    MIKE.IProductItem productItem = _product.ProductItemAt(mppPageIndex, imageHoleIndex);
                    _product.RemoveProductItemFromPage(mppPageIndex, imageHoleIndex, false);
                    if (null != productItem)
                    {
                        _mike.DeleteItem(productItem);
                    }
                }

                SP.IProductInfo5 productInfo = (SP.IProductInfo5)_product.GetPage();
				Object ctsName = productInfo.GetAttribute("SpecFileName");
				// The page gives up its spec file. The old file is deleted only when it differs,
				// ignoring case, from the definition's default CTS file, so a shared default file
				// is kept. File errors are ignored.
				productInfo.SetSpecFileName(null, true);
				if (ctsName != null)
				{
					try
					{
						SP.ProductInfo.ProductDefinition productDef = SP.ProductInfo.GetDefinition(productInfo.ProductTag);
						if (productDef != null)
						{
							Object cts = productDef.CtsFileName;
							if ((cts == null) || (String.Compare(ctsName.ToString(), (string)cts, true) != 0))
							{
								IO.File.Delete(ctsName.ToString());
							}
						}
					}
					catch
					{}
				}
				
            }
            
			_previewData = null;
			_pageLayouts = null;
			_activeImageHoleIndexForPage = null;
			_activePageIndex = 0;
            _product = null;
        }

        /// <summary>
        /// Removes and deletes _mp from the MIKE object, fetching that object from the task session
        /// if needed. Each step ignores its own failure, and _mp is cleared either way.
        /// </summary>
        private void undoMPProduct()
        {
            if (null == _mp)
                return;

            if (null == _mike )
            {
                Session.ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                _mike = session.GetBusinessObject("mike") as MIKE.MIKE;
            }

            try
            {
                _mike.RemoveProduct(_mp);
            }
            catch
            { }

            try
            {
                _mike.DeleteProduct(_mp);
            }
            catch
            { }

            _mp = null;
        }

        /// <summary>
        /// Creates a product for CURRENTPRODUCTID, publishes it as the current product instance and
        /// as _mp, then adds one page per selected creative through AddCreativetoMP.
        /// </summary>
        private void makeMPProduct()
        {
            if (null == _mike)
            {
                Session.ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
                _mike = session.GetBusinessObject("mike") as MIKE.MIKE;
            }

            string mainProductId = (string)State["CURRENTPRODUCTID"];
            string mediaType = (string)State["media-type"];
            string appName = (string)State["application-name"];

		    _bundleSizeInPages = 
			    Velneto.PM.AppObjects.PhotoBookHelper.Instance.Current_PagesPerDuplexProduct(mainProductId);
            _bundleSizeInMonths = (_bundleSizeInPages - 2) / 2;

            // The year must be read before the month indexes, because getMonthInd counts months
            // from _baseYear. For example, a range of 200811 to 200910 gives indexes 10 and 21.
            _baseYear = getYear("CALENDARFIRSTMONTH");
            _monthIndFirst = getMonthInd("CALENDARFIRSTMONTH");
            _monthIndLast = getMonthInd("CALENDARLASTMONTH");

            string productDestination = "";
            string[] productDestinationsAvailable;

            bool bBehindTheCounterThermal = false;
            try
            {
			    string destinationFromState = (string)State["Destination"];
    		    if(destinationFromState.Equals("BehindTheCounterThermal"))
			    {
				    bBehindTheCounterThermal = true;
			    }
            }
            catch
            {
            }

            ProductSupportMgr.Mgr.GetProductDestinationsAvailable(mainProductId, mediaType, bBehindTheCounterThermal, out productDestinationsAvailable);
            if (productDestinationsAvailable != null && productDestinationsAvailable.Length > 0)
                productDestination = productDestinationsAvailable[0];

            // Quantity is set to 1 before the product is added.
            MIKE.IProductInstance mike = _mike.CreateProduct(mainProductId, productDestination, mediaType, appName);
            mike.Quantity = 1;
            _mike.AddProduct(mike);

            base.State["current-product-instance"] = mike;

            _mp = mike as MIKE.IMultiPageProductInstance;

            ProductSelectionList creativeList = State["product-selection-list"] as ProductSelectionList;
            if (null != creativeList)
            {
                int i = 0;
                // For example, indexes 10 and 21 need 12 months. With a 12-month bundle, tooMany
                // is 12 - 12 = 0, so the page limit equals the bundle's 26 pages.
                int totalNeeded = _monthIndLast - _monthIndFirst + 1;
                int tooMany = ((_bundleSizeInMonths > totalNeeded) ? 0 : ((totalNeeded - _bundleSizeInMonths)));
                int bundleLimit = _bundleSizeInPages + tooMany;

                // Sort orders hold the year in the thousands, with 9999 marking perpetual
                // creatives, and ten times the month in the low three digits. Low parts under 10
                // or over 130 mark non-month creatives.
                if (creativeList.Item(0).SortOrder / 1000 != 9999)  // for perp cal, just need one that is NonMonth as an indicator, even the first non month perp creative listed should work
                {
                    // The base year is taken from the second creative when there is one, or from
                    // the first otherwise.
                    int offset = (1 < creativeList.Count) ? 1 : 0;
                    _baseYear = creativeList.Item(offset).SortOrder / 1000;

                    foreach (ProductSelectionItem creative in creativeList)
                    {
                        int month = 0;
                        int monthIndex = 0;
                        try
                        {
                            int sortOrder = (creative.SortOrder);
                            month = sortOrder % 1000;
                            // Since month / 10 is 1-based, monthIndex is one higher than
                            // getMonthInd's 0-based index. For example, 2008110 with base 2008
                            // gives 11, which falls inside the range for indexes 10 to 21.
                            monthIndex = ((sortOrder / 1000) - _baseYear) * 12 + (month / 10);
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                        // Non-month creatives are always added; month creatives are added only
                        // inside the shifted range.
                        if ((month < 10 || month > 130)

                           ||
                           (_monthIndFirst < monthIndex && monthIndex <= _monthIndLast + 1)
                           )
                        {
                            AddCreativetoMP(creative, bundleLimit, ref i);
                        }
                    }
                }
                else
                {
                    // With month indexes below 100, the year parts are 0, so the range is last -
                    // first + 1; for example, 10 and 21 give 12.
                    int range = GetRangeInMonths(_monthIndFirst, _monthIndLast);
                    
                    // _monthIndFirst is 0-based from the same base year, so adding 1 gives a
                    // calendar month; for example, 10 gives 11.
                    int thisMonth = _monthIndFirst + 1;
                    int thisYear = _baseYear;
                    
                    ProductSelectionItem currentItem = null;
                    ProductSelectionItem nextItem = null;
                    
                    int indexToUse = 0;

                    // first add the top half of the non-month perpetual calendar creatives Cover, if any
                    do
                    {
                        // Collects the run of non-month creatives at the start of the list; it
                        // stops at the first month creative.
                        indexToUse = GetNonMonthPerpCalCreative(indexToUse, creativeList);
                        if (indexToUse > -1)
                        {
                            currentItem = creativeList.Item(indexToUse);
                            AddCreativetoMP(currentItem, bundleLimit, ref i);
                            indexToUse++;
                        }
                    } while (indexToUse > -1);

                    indexToUse = 0;

                    // ok, now start on the monthly perp cals in order
                    while (range > 0)
                    {
                        // Each month takes two creatives matching that month, a top and then a
                        // bottom, with the second search starting after the first match.
                        indexToUse = GetDupPerpCreative(thisMonth, indexToUse, creativeList);
                        currentItem = creativeList.Item(indexToUse);
                        indexToUse++;

                        indexToUse = GetDupPerpCreative(thisMonth, indexToUse, creativeList);
                        nextItem = creativeList.Item(indexToUse);

                        AddCreativetoMP(currentItem, bundleLimit, ref i);
                        AddCreativetoMP(nextItem, bundleLimit, ref i);
                        range--;
                        thisMonth++;
                        if (thisMonth > 12) {
                            thisMonth = 1;
                            thisYear++;
                        }
                    }

                    // Skips past the last creative used before collecting the trailing run of
                    // non-month creatives.
                    indexToUse++;
                    
                    // finally add the bottom half of the non-month perpetual calendar creatives Cover, if any
                    do
                    {
                        indexToUse = GetNonMonthPerpCalCreative(indexToUse, creativeList);
                        if (indexToUse > -1)
                        {
                            currentItem = creativeList.Item(indexToUse);
                            AddCreativetoMP(currentItem, bundleLimit, ref i);
                            indexToUse++;
                        }
                    } while (indexToUse > -1);
                }
            }

        }

        /// <summary>
        /// Finds the first creative whose month part equals month, searching from indexToStart to
        /// the end and then wrapping from 0. With no match, it returns indexToStart, limited to the
        /// count.
        /// </summary>
        private int GetDupPerpCreative(int month, int indexToStart, ProductSelectionList creatives)
        {
            int count = creatives.Count;

            if (count >= indexToStart)
            {
                for (int index = indexToStart; index < count; index++)
                {
                    if (creatives.Item(index).SortOrder % 1000 / 10 == month)
                    {
                        return index;
                    }
                }
            }
            else indexToStart = count;

            if (indexToStart > 0)
            {
                for (int index = 0; index < indexToStart; index++)
                {
                    if (creatives.Item(index).SortOrder % 1000 / 10 == month)
                    {
                        return index;
                    }
                }
            }

           return indexToStart;
        }

        /// <summary>
        /// Checks only the creative at indexToStart: it returns that index if the creative is
        /// non-month, and -1 for a month creative or when the start is past the end.
        /// </summary>
        private int GetNonMonthPerpCalCreative(int indexToStart, ProductSelectionList creatives)
        {
            int count = creatives.Count;

            if (count >= indexToStart)
            {
                for (int index = indexToStart; index < count; index++)
                {
                    int sortorder = creatives.Item(index).SortOrder % 1000;

                    if (sortorder < 10 || sortorder > 130)
                    {
                        return index;
                    }
                    else
                        return -1;
                }
            }

            return -1;
        }

        /// <summary>
        /// Adds one product page for the creative, with the flag true while i is under the limit
        /// and false after it. It then adds page i to the cart and advances i for the next call.
        /// </summary>
        private void AddCreativetoMP(ProductSelectionItem item, int maxPagesinBundle, ref int i)
        {
            if (i < maxPagesinBundle)  // The bundling logic is backwards (so that for now we can always` -- even if there are more pages to input -- keep an input capture workflow open).
            {
                _mp.AddPage(item.ProductID, true);
            }
            else
            {
                _mp.AddPage(item.ProductID, false);
            }
            _mp.CurrentPageIndex = i;
            SP.IProductInfo5 productInfo = (SP.IProductInfo5)_mp.GetPage();

            _mp.AddProductInfoToCart(i++);
        }

        /// <summary>
        /// Parses a yyyymm state entry into months since January of _baseYear; for example, 200911
        /// with base 2008 gives 12 + 10 = 22. It returns -1 when the entry is missing, not six
        /// characters long, or not numeric.
        /// </summary>
        private int getMonthInd(string which)
        {
            int mindex = -1;
            
            string monthInfo = State[which] as string;
            if (null != monthInfo)
            {
                if (6 == monthInfo.Length)
                {
                    try
                    {
                        int year = int.Parse(monthInfo.Substring(0, 4));
                        int month = int.Parse(monthInfo.Substring(4));
                        mindex = ((year - _baseYear) * 12) + (month-1);
                    }
                    catch (Exception)
                    { }
                }
            }
            
            return mindex;
        }

        /// <summary>
        /// Returns the four-digit year of a yyyymm state entry, or -1 when it cannot be read.
        /// </summary>
        private int getYear(string which)
        {
            int year = -1;
            
            string monthInfo = State[which] as string;
            if (null != monthInfo)
            {
                if (6 == monthInfo.Length)
                {
                    try
                    {
                        year = int.Parse(monthInfo.Substring(0, 4));
                    }
                    catch (Exception)
                    { }
                }
            }

            return year;
        }

        /// <summary>
        /// Counts months inclusively between two yyyymm values; for example, 200811 and 200910 give
        /// 12 * 1 + (10 - 11) + 1 = 12.
        /// </summary>
        private int GetRangeInMonths(int firstMonth, int lastMonth)
        {
            int firstYear = firstMonth / 100;
            int firstMonthX = firstMonth % 100;

            int lastYear = lastMonth / 100;
            int lastMonthX = lastMonth % 100;

            int range = 12 * (lastYear - firstYear) + (lastMonthX - firstMonthX) + 1;

            return range;
        }
	}
}
