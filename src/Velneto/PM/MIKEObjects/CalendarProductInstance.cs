/*
 * Wraps a Calendar object as a multi-page product instance and keeps the calendar, the session
 * shopping cart and the order attributes in step with it. CreateCalendar builds the Calendar from
 * a theme, its month range and settings read from config (language, week start day, country code),
 * and every later member reads that property. Product items go into calendar inputs and page
 * holes. Each item's identifier is paired with the input's unique ID in ProductIdentifierMapList,
 * so holes can be turned back into product items. Plain edits are kept in _inputImages instead.
 * MoveProductIntoCart, PrepareForOrderCreation and Dispose then push the calendar into the cart,
 * stamp attributes on it, or tear it down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using Velneto.PM.Common.Session;
using Velneto.PM.ShoppingCart;
using Velneto.RetailPlatform.Calendar;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ContentService.ServiceRef;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.SpecialtyProduct.Common;






namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// Marked serializable, so every field this class adds, including the nested
    /// ProductIdentifierMap entries, must be serializable for the instance to be serialized.
    /// </summary>
    [Serializable]
    public class CalendarProductInstance : MultiPageProductInstance, ICalendarProductInstance
    {
        /// <summary>
        /// Section names end in a backslash and are passed as the first argument to Cfg lookups,
        /// with one of the key names below as the second.
        /// </summary>
        private const string DEVICE_CLIENT_INFO = "DeviceClientInfo\\";
        private const string COUNTRY_CODE = "CountryCode";
        private const string CALENDAR_SETTINGS = "CalendarSettings\\";
        private const string WEEKLY_START_DAY = "WeeklyStartDay";
        private const string ALLOW_LANDSCAPE = "AllowLandscapeMonthlyCalendar";
        /// <summary>
        /// The landscape product list is read from this section, not from the backslash-terminated
        /// CalendarSettings section used for the allow flag.
        /// </summary>
        private const string CALENDAR_CONFIG = "Calendar";
        private const string LANDSCAPE_PRODUCTS = "LandscapeProducts";

        /// <summary>
        /// Kept alongside Calendar.IsPortrait. Only SetOrientation updates both, so assigning
        /// Orientation directly leaves the calendar's flag unchanged.
        /// </summary>
        private string _orientation = "portrait";
        public string Orientation
        {
            get { return _orientation; }
            set { _orientation = value; }
        }

        /// <summary>
        /// Calendar and ProductIdentifierMapList stay null until CreateCalendar runs, so members
        /// that dereference them must not be called before then.
        /// </summary>
        public CalendarProductInstance(string ProductId, string ProductDestination, string ProductMediaType, string WorkflowName, Velneto.PM.Common.Session.ISession Session, ProductInstanceIdentifier ProductInstanceId, string productInstanceConfigDataPath)
        : base(ProductId, ProductDestination, ProductMediaType, WorkflowName, Session, ProductInstanceId, productInstanceConfigDataPath)
        {
            this._productID = ProductId;
            Destination = ProductDestination;
            // The Contains check is ordinal and case-sensitive: an ID containing "Desktop" sets
            // the flag, while one containing only "desktop" does not.
            if (_productID.Contains("Desktop"))
            {
                IsDesktop = true;
            }
        }

        #region Methods
        #region methods: ICalendarProductInstance Members

        /// <summary>
        /// Create a calendar with a theme id, starting month, number months, year, holidays flag, and orientation flag.
        /// </summary>
        public void CreateCalendar(ICalendarTheme calendarTheme, int startMonth, int numMonths, int year, bool addHolidays, bool isPortrait = true)
        {
            // Each call replaces any previous Calendar. Language, week start day and country code
            // are re-read from their property getters at this moment. The Calendar constructor
            // takes startMonth, year, numMonths in a different order from this method's
            // parameters.
            Calendar = new Calendar(this.ProductID, calendarTheme, CurrentLanguage, startMonth, year, numMonths, WeeklyStartDay, ProductDestination, GetCountryCode, addHolidays);

            // Runs after Calendar is assigned so the limit comes from the new page count; with no
            // calendar it would fall back to the default of 300.
            SetMaxItems();
            Calendar.MultiPageGroupNumber = _multiPageGroupNumber;          // Set the multi page group number so it is set on underlying shoppingCartItems

            // Always update the inputIDmap list
            //  Trying to limit the growth of list of inputIDMap
            ProductIdentifierMapList = new List<CalendarProductInstance.ProductIdentifierMap>();

            // Must follow the Calendar assignment because SetOrientation writes
            // Calendar.IsPortrait.
            SetOrientation(isPortrait);

            // Add the Year text to the furst page of the calendar
            this.UpdateYearText(calendarTheme);

            // Setting true only raises the base flag; Calendar.Dirty is left as the new Calendar
            // has it.
            ObjectChanged = true;
        }

        /// <summary>
        /// Set in the constructor, but CreateCalendar passes the base ProductDestination to the
        /// Calendar rather than this property.
        /// </summary>
        public string Destination { get; set; }

        /// <summary>
        /// Null before CreateCalendar and after Dispose. Most members use it without a null check
        /// and throw a NullReferenceException in those states.
        /// </summary>
        public Calendar Calendar { get; private set; }

        public override bool IsDuplex
        {
            get { return Calendar.IsDuplex; }

        }

        public bool IsDesktop { get; set; }

        /// <summary>
        /// Exact, case-sensitive comparison, so only the value "landscape" written by
        /// SetOrientation counts.
        /// </summary>
        public bool IsLandscape
        {
            get { return Orientation.Equals("landscape"); }
        }

        /// <summary>
        /// True only when the AllowLandscapeMonthlyCalendar setting is true and the product ID
        /// exactly equals one comma-separated entry of the LandscapeProducts setting. Entries are
        /// not trimmed: with "CalA,CalB" the product "CalB" matches, but with "CalA, CalB" the
        /// entry is " CalB" and does not.
        /// </summary>
        public bool HasLandscapeOrientation
        {
            get
            {
                bool isLandscapeProduct = false;
                bool allowLandscape = Cfg.GetBool(CALENDAR_SETTINGS, ALLOW_LANDSCAPE, false);
                if (allowLandscape == true)
                {
                    var landscapeProducts = Cfg.GetString(CALENDAR_CONFIG, LANDSCAPE_PRODUCTS);
                    if (!string.IsNullOrEmpty(landscapeProducts))
                    {
                        string[] aProducts = landscapeProducts.Split(new char[] { ',' });
                        if (aProducts != null && aProducts.Length > 0)
                        {
                            foreach (var product in aProducts)
                            {
                                if (_productID.Equals(product))
                                {
                                    isLandscapeProduct = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                return isLandscapeProduct;
            }
        }
        /// <summary>
        /// Keeps the string property and Calendar.IsPortrait aligned. It needs a non-null Calendar.
        /// </summary>
        public void SetOrientation(bool isPortrait)
        {
            Orientation = isPortrait ? "portrait" : "landscape";
            Calendar.IsPortrait = isPortrait;
        }
        /// <summary>
        /// Get the country code to be used for holidays and US
        /// holidays only will be displayed if the country is US
        /// </summary>
        private string GetCountryCode
        {
            get
            {
                // "ALL" is used both when the key is missing (the config default) and when the
                // setting is present but empty.
                string countryCode = "ALL";

                string countryCodeSetting = Cfg.GetString(DEVICE_CLIENT_INFO, COUNTRY_CODE, "ALL");
                if (!String.IsNullOrEmpty(countryCodeSetting))
                {
                    countryCode = countryCodeSetting;
                }

                return (countryCode);
            }
        }

        /// <summary>
        /// Holds the last value computed by CurrentLanguage and is overwritten on every read of
        /// that property.
        /// </summary>
        private Language Language { get; set; }

        /// <summary>
        /// Gets the language for the country sending a content request
        /// </summary>
        private string CurrentLanguage
        {
            get
            {
                // When this user mode setting is enabled, the culture lookup is skipped entirely
                // and English content is used.
                if (UserModeSettings.IsEnabled("UM_ALWAYS_SHOW_ENGLISH_CONTENT"))
                {
                    Language= Language.en_US; 
                }
                else
                {
                    // A culture code such as "fr-CA" becomes "fr_CA" so it can be matched against
                    // the Language enum member names.
                    string sCountry = (Languages.CurrentCultureCode).Replace("-", "_");  // Country code like en_US

                    // Enum.IsDefined is case-sensitive on names. Any culture without a matching
                    // member, for example "xx_YY", falls back to en_US instead of throwing from
                    // Enum.Parse.
                    Language = (Enum.IsDefined(typeof(Language), sCountry)) ? (Language)Enum.Parse(typeof(Language), sCountry) : Language.en_US;
                }
                return Language.ToString();
            }
        }

        /// <summary>
        /// Returns 1 only for the exact setting "Monday". Every other value gives 0, including
        /// "monday", "Tuesday" and the default "Sunday".
        /// </summary>
        private int WeeklyStartDay
        {
            get
            {
                int startDay;
                var dayString = Cfg.GetString(CALENDAR_SETTINGS, WEEKLY_START_DAY, "Sunday");
                if (dayString == "Monday")
                {
                    startDay = 1;
                }
                else
                {
                    startDay = 0;
                } 
                return startDay;
            }
        }

        /// <summary>
        /// Set the max number of Items
        /// </summary>
        private void SetMaxItems()
        {
            // If the product has cover pages then number of cover pages is set by
            // CalendarPartHelper.CreateCalendar method, however, for
            // products that do not have cover pages we have to set the number of
            // cover pages when we set the NumberOfMonthlyNgluPages
            int maxItems = 300;

            // With no Calendar the default of 300 stands.
            if (Calendar != null)
            {
                // One page is added to the monthly page count before multiplying by inputs per
                // page. Example: simplex with 12 standard pages and 4 inputs per page gives (1 +
                // 12) * 4 = 52. Duplex with 26 standard pages gives 13 monthly pages, so (1 + 13)
                // * 4 = 56.
                maxItems = (1 + NumberOfMonthlyNgluPages) *
                           Calendar.MaxNumInputsPerPage;

            }
            // Hands the computed count to the overload that takes an int.
            SetMaxItems(maxItems);
        }

        /// <summary>
        /// Duplex calendars print two standard pages per sheet, so the count is halved with integer
        /// division: 25 standard pages give 12. With no Calendar the count is 0.
        /// </summary>
        public int NumberOfMonthlyNgluPages
        {
            get
            {
                int numPages = 0;
                if (Calendar != null)
                {
                    if (Calendar.IsDuplex)
                    {
                        numPages = NumberOfStandardPages / 2;
                    }
                    else
                    {
                        numPages = NumberOfStandardPages;
                    }
                }
                return numPages;
            }
        }

        /// <summary>
        /// Rewrites the cover's year caption in the theme's text color and font. It first empties
        /// any existing text edit on page 0 and takes it out of the chain, then opens a fresh text
        /// edit. That edit sets color, font, position from Calendar.Width and Calendar.Height, and
        /// a caption equal to Calendar.StartYear. ChangeTheme calls this again so the cover follows
        /// the new theme.
        /// </summary>
        public void UpdateYearText(ICalendarTheme theme)
        {
            // TurnOff the text edit
            Color themeTextColor = theme.FrontCover.Background.GetTextBox(null).TextColor.Value;
            string themeFontName = theme.FrontCover.Background.GetTextBox(null).FontName;


            // Page 0 must implement IEditImage; otherwise the cast throws an InvalidCastException
            // before any edit is made.
            IEditImage coverBackground = (IEditImage)Calendar.GetPage(0);
            // If the theme has an edit and there is no user text, reset the Caption to blank,
            // this is necessary to allow user to move a x-un off the theme calendar page to a
            // theme that has a text box
            IEditFormHelper helper;
            if (coverBackground.EditIsInChain(EditNames.TextName))
            {
                helper = coverBackground.BeginEdit(EditNames.TextName, true);
                helper.WriteNamedStringParameter(ParameterNames.Caption, ""); // hard-coded
                helper.WriteNamedBoolParameter(ParameterNames.UseLastOp, true);
                string s = helper.ReadNamedStringParameter(ParameterNames.Caption);
                // The empty caption is written again, with UseLastOp set, until the caption reads
                // back as null or empty. The loop ends only once the helper reports an empty
                // caption.
                while (s != null && s.Length > 0)
                {
                    helper.WriteNamedStringParameter(ParameterNames.Caption, ""); // hard-coded
                    helper.WriteNamedBoolParameter(ParameterNames.UseLastOp, true);
                    s = helper.ReadNamedStringParameter(ParameterNames.Caption);
                }
                coverBackground.EndEdit(true);

                // GetTextEditHelperForPage opens and closes its own edit; clearing InChain on the
                // returned helper removes the emptied text edit from page 0's chain.
                GetTextEditHelperForPage(0).InChain = false;
            }

            // This second edit runs whether or not the clearing block above did, so the cover
            // always ends with a year caption.
            helper = coverBackground.BeginEdit(EditNames.TextName, true);
            helper.WriteNamedColorParameter(ParameterNames.CurrentColor, themeTextColor);
            helper.WriteNamedStringParameter(ParameterNames.CurrentFont, themeFontName);
            // Get the location from the cover page since it is an uncommon size for the rest of the pages.
            helper.WriteNamedDoubleParameter(ParameterNames.XLoc, Calendar.Width);
            helper.WriteNamedDoubleParameter(ParameterNames.YLoc, Calendar.Height);
            helper.WriteNamedStringParameter(ParameterNames.Caption, Calendar.StartYear.ToString());  // hard-coded
            coverBackground.EndEdit(true);
        }

        public int NumberOfStandardPages
        {
            get { return Calendar.NumberOfStandardPages; }
        }

        public ICalendarPage GetCalendarPage(int index)
        {
            return Calendar.GetPage(index);
        }

        public Image GetPageImage(int pageIndex, uint width, uint height)
        {
            ICalendarPage pg = Calendar.GetPage(pageIndex);
            // The third argument is passed as null, and the page renders at the requested width
            // and height.
            Image img = pg.GetPreviewImage(width, height, null);    // may want to pass additional info
            return img;
        }

        /// <summary>
        /// The year text is redone after the theme swap because its color and font come from the
        /// theme's front cover text box.
        /// </summary>
        public void ChangeTheme(ICalendarTheme theme)
        {
            Calendar.Theme = theme;
            this.UpdateYearText(theme);
            ObjectChanged = true;
        }

        /// <summary>
        /// A region index of -1 is passed through to Calendar.InsertIntoPart, which decides what it
        /// means.
        /// </summary>
        public override void AddProductItemToPage(int pageIndex, IProductItem item)
        {
            AddProductItemToPage(pageIndex, item, -1);
        }

        /// <summary>
        /// The item's ItemDataSupplier must be an IProductCompoundInput, or the list initializer
        /// throws an InvalidCastException. When InsertIntoPart returns null, the exception is
        /// thrown before any map entry, copy request or base registration happens.
        /// </summary>
        public void AddProductItemToPage(int pageIndex, IProductItem item, int regionIndex)
        {
            List<IProductCompoundInput> toCalendarList = new List<IProductCompoundInput>
                                                             {(IProductCompoundInput) item.ItemDataSupplier};

            // Add the input to the calendar
            if (Calendar.InsertIntoPart(toCalendarList[0], pageIndex, regionIndex) == null)
            {
                throw new Exception(@"Call to ""InsertIntoPart()"" returned null");
            }
            // The map entry is added only after a successful insert, so GetProductItemsForPage can
            // resolve this hole back to the item.
            AddItemToPIMList(item);           
            InitiateCopyOfInputSourceFile(toCalendarList[0]);
            try
            {
                // A failure in the base registration is logged as a warning and swallowed; the
                // calendar insert and the map entry stay in place.
                base.AddProductItem(item);
            }
            catch (Exception ex)
            {
                EventLogger.LogWarn(ex.ToString());
            }
        }

        /// <summary>
        /// Removes only edits added through AddProductEditToPage, which are tracked in
        /// _inputImages. Product items are cleared separately by ClearCalendarProductItems.
        /// </summary>
        public void ClearCalendarProductEdits()
        {
            foreach (var input in _inputImages)
            {
                Calendar.RemoveFromProduct(input, null);
            }
            _inputImages.Clear();

            ObjectChanged = true;
        }

        /// <summary>
        /// Cloned edits placed on pages without a product item. They get no
        /// ProductIdentifierMapList entry, so the product-item lookups skip them, but HasAnyImage
        /// counts them.
        /// </summary>
        private readonly List<IProductCompoundInput> _inputImages = new List<IProductCompoundInput>();

        public void AddProductEditToPage(int pageIndex, ProductEdits productEdit)
        {
            AddProductEditToPage(pageIndex, productEdit, -1);
        }

        public void AddProductEditToPage(int pageIndex, ProductEdits productEdits, int regionIndex)
        {
            // A clone is inserted rather than the caller's ProductEdits, so later changes to the
            // caller's object do not reach the calendar.
            List<IProductCompoundInput> toCalendarList = new List<IProductCompoundInput> { productEdits.Clone(false) };

            foreach (var clonedInput in toCalendarList)
            {
                // The clone is tracked and added as a calendar input before the insert. If
                // InsertIntoPart then returns null and the method throws, the clone remains
                // tracked and ClearCalendarProductEdits still removes it.
                _inputImages.Add(clonedInput);
            }

            // Add the input to the calendar
            Calendar.AddInputs(toCalendarList.ToArray());

            if (Calendar.InsertIntoPart(toCalendarList[0], pageIndex, regionIndex) == null)
            {
                throw new Exception(@"Call to ""InsertIntoPart()"" returned null");
            }
        }

        public bool HasAnyImage()
        {
            // Reads ProductIdentifierMapList, so it needs CreateCalendar to have run.
            return ProductIdentifierMapList.Count > 0 || _inputImages.Count > 0;
        }

        /// <summary>
        /// Collects each distinct non-null copied file name from the sources, then appends the
        /// Calendar's do-not-delete list without a duplicate check. Example: sources copied as a, a
        /// and null, with do-not-delete entries b and a, give a, b, a.
        /// </summary>
        public override string[] InputFilesUsedInProduct()
        {
            // Get the list of inputs
            ISource[] aSource = GetSources();

            ArrayList arInputs = new ArrayList();

            foreach (ISource source in aSource)
            {
                string copiedFileNameWithFullPath = source.CopiedFileName;
                if (copiedFileNameWithFullPath != null && !arInputs.Contains(copiedFileNameWithFullPath))
                {
                    arInputs.Add(copiedFileNameWithFullPath);
                }
            }

            var aDoNotDelete = GetDoNotDeleteList();
            for (int i = 0; i < aDoNotDelete.Length; i++)
            {
                arInputs.Add(aDoNotDelete[i]);
            }
            return (string[])arInputs.ToArray(typeof(string));
        }

        public string[] GetDoNotDeleteList()
        {
            return Calendar.DoNotDeleteList;
        }

        /// <summary>
        /// Returns one source per user input, in UserInputs order. Each user input's
        /// ProductInputImage is expected to be a ProductEdits, because the result of the as-cast is
        /// dereferenced directly.
        /// </summary>
        public ISource[] GetSources()
        {
            List<ISource> sourceObjects = new List<ISource>();

            for (int i = 0; i < Calendar.UserInputs.Count; i++)
            {
                ProductEdits edits = Calendar.UserInputs[i].ProductInputImage as ProductEdits;
                sourceObjects.Add(edits.Source.Source);
            }

            return sourceObjects.ToArray();
        }

        public void ClearCalendarProductItems()
        {
            // The items are gathered into an array first, so the map and calendar changes made by
            // each removal do not affect the loop.
            IProductItem[] allProductItems = GetProductItems();
            foreach (var productItem in allProductItems)
            {
                RemoveProductItemFromCalendar(productItem);
            }
            ObjectChanged = true;
        }

        /// <summary>
        /// Walks the calendar's user inputs, looks each one up by unique ID in
        /// ProductIdentifierMapList, and keeps only the inputs that resolve to an item. The result
        /// can therefore be shorter than UserInputs, since inputs added as plain edits have no map
        /// entry. A null Calendar or UserInputs gives an empty array.
        /// </summary>
        public override IProductItem[] GetProductItems()
        {
            List<IProductItem> allProductItems = new List<IProductItem>();

            int userInputCount = 0;
            if (Calendar != null && Calendar.UserInputs != null)
            {
                userInputCount = Calendar.UserInputs.Count;
            }

            for (int inputIndex = 0; inputIndex < userInputCount; inputIndex++)
            {
                string uniqueID = GetUniqueIDForUserInput(Calendar.UserInputs[inputIndex]);
                ProductItemIdentifier productID = GetProductItemIdentifierFromUniqueID(uniqueID);
                IProductItem productItem = null;
                if (productID != null)
                {
                    productItem = GetProductItemFromID(productID);
                }

                if (productItem != null)
                {
                    allProductItems.Add(productItem);
                }
            }

            return allProductItems.ToArray();
        }

        public override IProductItem[] GetProductItemsForPage(int pageIndex)
        {
            // Unlike GetProductItems, the array is sized to the page's hole count and unresolved
            // holes stay null, so index i always refers to hole i on that page.
            IProductItem[] productItems = new IProductItem[Calendar.GetPage(pageIndex).Holes.Count];
            for (int inputIndex = 0; inputIndex < Calendar.GetPage(pageIndex).Holes.Count; inputIndex++)
            {
                string uniqueID = GetUniqueIDForUserInput(Calendar.GetPage(pageIndex).Holes[inputIndex].Input);
                ProductItemIdentifier productID = GetProductItemIdentifierFromUniqueID(uniqueID);
                IProductItem productItem = null;
                if (productID != null)
                {
                    productItem = GetProductItemFromID(productID);
                }

                productItems[inputIndex] = productItem;
            }

            return productItems;
        }

        /// <summary>
        /// If Calendar.AddInputs throws, the exception is logged as an existing input and
        /// AddItemToPIMList is skipped. The same input added twice therefore gets only one map
        /// entry, while the copy request and base registration still run.
        /// </summary>
        public override void AddProductItem(IProductItem item)
        {
            List<IProductCompoundInput> toCalendarList = new List<IProductCompoundInput> { (IProductCompoundInput)item.ItemDataSupplier };

            // Add the input to the calendar
            try
            {
                Calendar.AddInputs(toCalendarList.ToArray());
                AddItemToPIMList(item);
            }
            catch (Exception)
            {
                EventLogger.LogInfo("Input already exists");
            }

            InitiateCopyOfInputSourceFile(toCalendarList[0]);
            try
            {
                base.AddProductItem(item);
            }
            catch (Exception ex)
            {
                EventLogger.LogWarn(ex.ToString());
            }
        }
        #endregion

        #region methods: I_MIKE_ProductInstance Members

        /// <summary>
        /// Sets the copy count and cart entry first, then requests a server-side copy for the input
        /// of every hole on every physical page. Each copy failure is logged inside
        /// InitiateCopyOfInputSourceFile, and the loop moves on to the next hole.
        /// </summary>
        protected override void MoveProductIntoCart()
        {
            SetNumberOfCopiesOnProduct();
            AddProductInfoToCart();

            for (int j = 0; j < Calendar.NumberOfPhysicalPages; j++)
            {
                for (int i = 0; i < Calendar.GetPage(j).Holes.Count; i++)
                {
                    IProductInputHole productHole = Calendar.GetPage(j).Holes[i];
                    IProductCompoundInput input = productHole.Input;
                    // Create Server Side Image File that will be supplied in the Cart
                    InitiateCopyOfInputSourceFile(input);
                }
            }
            
        }

        public override void AddProductInfoToCart(int index)
        {
            // Do nothing since multipage products will always
            // add to the cart and never add at a specified page
        }

        protected override void AddProductInfoToCart(IProductInfo prodInfo)
        {
            // We should not ever get called - just AddProductInfoToCart()
        }

        /// <summary>
        /// Merges the instance's modifiers into the calendar's, skipping any it already has. This
        /// happens before the cart check, so modifiers reach the calendar even when the product is
        /// kept out of the cart.
        /// </summary>
        private void AddProductInfoToCart()
        {
            if (Calendar != null)
            {
                for (int i = 0; i < Modifiers.Count; i++)
                {
                    if (!Calendar.Modifiers.HasModifier(Modifiers[i]))
                    {
                        Calendar.Modifiers.AddModifier(Modifiers[i]);
                    }
                }
            }

            if (!AllowProductInShoppingCart) return;

            try
            {
                // The business object must be an IShoppingCart5. A failed cast or any cart error
                // is caught below and only logged.
                IShoppingCart5 cart = (IShoppingCart5)_session.GetBusinessObject("shopping-cart");

                // A negative position means no order sequence manager, or no slot reported by it,
                // and the calendar is appended. Otherwise it is inserted before that index: a
                // position of 2 places it ahead of the item currently at index 2.
                int pos = -1;
                if (_orderSequenceMgr != null)
                {
                    pos = _orderSequenceMgr.CartIndexForInstance(this);
                }

                if (Calendar != null && pos < 0)
                    cart.AddItem(Calendar);
                else if (Calendar != null)
                    cart.InsertItemBefore(pos, Calendar);
            }
            catch (Exception ex)
            {
                EventLogger.LogErr(@"AddProductInfoToCart - exception accessing the shopping cart session object to add a product:  " + ex);
            }
        }

        protected override void UpdateCartSortData()
        {
            return;
        }

        protected override IProductInfo ProductInfo
        {
            // Returns the bundle part at the current page index, or null when that part is not an
            // IProductInfo.
            get { return Calendar.ShoppingCartItemBundleParts[_currentPageIndex] as IProductInfo; }
        }

        public override int NumberofPagesInProduct
        {
            get { return Calendar.NumberOfPhysicalPages; }
        }

        protected override LoggingHelper EventLogger
        {
            get
            {
                // The logger is created on first use so every caller shares one instance tagged
                // with this class name.
                if (_eventLogger == null)
                {
                    _eventLogger = new LoggingHelper("CalendarProductInstance");
                }

                return _eventLogger;
            }
        }

        /// <summary>
        /// The text edit is begun and immediately ended with true, and the helper is returned after
        /// its edit has closed. UpdateYearText then uses it only to change InChain.
        /// </summary>
        public override IImageEditHelper GetTextEditHelperForPage(int pageIndex)
        {
            IImageEditHelper helper;
            IEditImage page = Calendar.GetPage(pageIndex);
            helper = (IImageEditHelper)page.BeginEdit(
                                           EditNames.TextName,
                                           true);
            page.EndEdit(true);

            return helper;
        }

        public override int MaxProductsInOrder
        {
            get { return -1; }
        }

        public override IModifierCollection Modifiers
        {
            // The calendar's modifiers are filled from this collection in AddProductInfoToCart.
            get { return _ProductModifierCollection; }
        }

        public override IProductItem[] GetProductItemsForCurrentPage()
        {
            // Same lookup as GetProductItemsForPage but for CurrentPageIndex, with null kept for
            // holes that resolve to no item.
            IProductItem[] productItems = new IProductItem[Calendar.GetPage(CurrentPageIndex).Holes.Count];
            for (int inputIndex = 0; inputIndex < productItems.Length; inputIndex++)
            {
                string uniqueID = GetUniqueIDForUserInput(Calendar.GetPage(CurrentPageIndex).Holes[inputIndex].Input);
                ProductItemIdentifier productID = GetProductItemIdentifierFromUniqueID(uniqueID);
                IProductItem productItem = null;
                if (productID != null)
                {
                    productItem = GetProductItemFromID(productID);
                }

                productItems[inputIndex] = productItem;
            }

            return productItems;
        }

        public override void RemoveProductItemFromPage(int pageIndex, int inputIndex, bool bLeaveHole)
        {
            // Implementation not need
        }

        /// <summary>
        /// Remove a productitem from the product - this will remove all instances of an input so it is not used more than once in a product
        /// </summary>
        /// <param name="productItem"></param>
        public override void RemoveProductItem(IProductItem productItem)
        {
            RemoveProductItemFromCalendar(productItem);
        }

        /// <summary>
        /// Remove a productitem from the calendar on a specific page - this will remove all instances of an input so it is not used more than once in a ppage
        /// </summary>
        /// <param name="productItem"></param>
        public override void RemoveProductItemFromPage(int pageIndex, IProductItem productItem)
        {
            // check to see if the instance the product item is using is being used in the given page. 

            ICalendarPage page = Calendar.GetPage(pageIndex);
            // A page with no holes returns before ObjectChanged is set. Otherwise the flag is
            // raised even if no hole matched.
            int numberOfHoles = page.Holes.Count;

            if (numberOfHoles == 0)
            {
                return;
            }
            // check to see if the instance is being used in the given page

            for (int i = 0; i < numberOfHoles; i++)
            {
                if (page.Holes[i].Input != null)
                {
                    ProductEdits currentEdits = page.Holes[i].Input as ProductEdits;
                    if (currentEdits != null)
                    {
                        ProductEdits passedEdits = productItem.ItemDataSupplier as ProductEdits;
                        if (passedEdits != null && currentEdits.UniqueID == passedEdits.UniqueID)
                        {
                            Calendar.RemoveFromPart(page.Holes[i].Input, true, pageIndex);
                            break;
                        }
                    }
                }
                
            } //end-for to check input items 

            ObjectChanged = true; 
        }

        /// <summary>
        /// Remove a productitem from the product - this will remove all instances of an input so it is not used more than once in a product
        /// </summary>
        /// <param name="item"></param>
        public void RemoveProductItemFromCalendar(IProductItem item)
        {
            int productItemIDToBeRemoved = item.Identifier.ItemID;
            for (int i = ProductIdentifierMapList.Count; i > 0; i--)
            {
                int removeIndex = (i - 1);
                if (ProductIdentifierMapList[removeIndex].MapProductIdentifier.ItemID == productItemIDToBeRemoved)
                {
                    ProductIdentifierMapList.RemoveAt(removeIndex);
                    break;
                }
            }

            try
            {
                // ItemDataSupplier must be an IProductCompoundInput; a failed cast is caught and
                // logged like any other removal error.
                Calendar.RemoveFromPart((IProductCompoundInput)item.ItemDataSupplier, true, null);
            }
            catch (Exception e)
            {
                EventLogger.LogErr("Exception calling pb.RemoveInputFromBook(): {0}", e);
            }
            int arrayLocation = -1;
            for (int nLoop = _productItemIDs.Count; nLoop > 0; nLoop--)
            {
                int nIDLoop = (nLoop - 1);
                if (_productItemIDs[nIDLoop] != null && _productItemIDs[nIDLoop].Equals(item.Identifier))
                {
                    arrayLocation = nIDLoop;
                    break;
                }
            }
            // When a matching slot exists, InsertProductItem is called with null for that slot
            // index rather than removing the slot.
            if (arrayLocation >= 0)
            {
                InsertProductItem(null, arrayLocation);
            }
            ObjectChanged = true;
        }

        /// <summary>
        /// Maps the item's identifier to its input's unique ID. A non-ProductEdits supplier makes
        /// the cast throw, which is logged at info level, and no entry is added. No duplicate check
        /// is made, so the same unique ID can be mapped more than once, and lookups then return the
        /// first entry.
        /// </summary>
        private void AddItemToPIMList(IProductItem item)
        {
            try
            {
                string uniqueID = GetUniqueIDForUserInput((ProductEdits)item.ItemDataSupplier);

                ProductIdentifierMap map = new ProductIdentifierMap();
                map.MapProductIdentifier = item.Identifier;
                map.MapUniqueID = uniqueID;

                ProductIdentifierMapList.Add(map);
            }
            catch (Exception)
            {
                EventLogger.LogInfo("Input already exists");
            }
        }

        /// <summary>
        /// Linear search that returns the first identifier whose unique ID matches, or null when
        /// there is none. Callers treat null as no product item.
        /// </summary>
        private ProductItemIdentifier GetProductItemIdentifierFromUniqueID(string uniqueID)
        {
            foreach (ProductIdentifierMap map in ProductIdentifierMapList)
            {
                if (map.MapUniqueID.Equals(uniqueID))
                {
                    return map.MapProductIdentifier;
                }
            }
            return null;
        }

        #endregion

        #region methods: I_MIKE_ProductInstance - Individual Product Overrides

        /// <summary>
        /// Created fresh by every CreateCalendar, so items mapped for an earlier calendar are
        /// dropped. Cleared in Dispose.
        /// </summary>
        internal List<ProductIdentifierMap> ProductIdentifierMapList { get; set; }


        public void ReplaceProductItem(IProductItem originalItem, IProductItem replacementItem)
        {
            ReplaceProductItem(CurrentPageIndex, originalItem, replacementItem);
        }

        /// <summary>
        /// The replacement is added first so it is a calendar input and mapped before the swap. The
        /// original is then removed from the page and from the calendar. Any exception is logged
        /// and swallowed, which can leave the steps already done in place.
        /// </summary>
        public void ReplaceProductItem(int pageIndex, IProductItem originalItem, IProductItem replacementItem)
        {                                    
            // Add the replacement item to the calendar.
            try
            {
                AddProductItem(replacementItem);
                Calendar.ReplaceExistingInputOnPage(pageIndex, originalItem.ItemDataSupplier as IProductCompoundInput, replacementItem.ItemDataSupplier as IProductCompoundInput);

                // After ReplaceExistingInputOnPage, the original may no longer sit in a hole on
                // this page, and then this call matches nothing.
                RemoveProductItemFromPage(pageIndex, originalItem);
                RemoveProductItemFromCalendar(originalItem);         
            }
            catch (Exception ex)
            {
                EventLogger.LogErr("Error replacing product item: {0}", ex);
            }

        }
        /// <summary>
        /// The value is written to the bundle product info, the local _globalAttributes store and
        /// the Calendar. GetGlobalAttribute reads only the Calendar's copy.
        /// </summary>
        public override void SetGlobalAttribute(string attributeName, object attributeValue)
        {
            if (attributeName == null)
            {
                throw new ArgumentNullException(@"attributeName");
            }

            _bundlePI.SetAttribute(attributeName, attributeValue);
            _globalAttributes[attributeName] = attributeValue;
            Calendar.SetAttribute(attributeName, attributeValue);
            ObjectChanged = true;
        }

        public override object GetGlobalAttribute(string attributeName)
        {
            return Calendar.GetAttribute(attributeName);
        }

        public override void SetAttributeForCurrentPage(string attrName, object attrValue)
        {
            ICalendarPage page = Calendar.GetPage(this.CurrentPageIndex);
            page.SetAttribute(attrName, attrValue);
            this.ObjectChanged = true;
        }

        public override void SetAttributeAtPage(int pageIndex, string attrName, object attrValue)
        {
            ICalendarPage page = Calendar.GetPage(pageIndex);
            page.SetAttribute(attrName, attrValue);
            ObjectChanged = true;
        }

        protected override void SetNumberOfCopiesOnProduct()
        {
            // The calendar's copy count follows Quantity only when this runs, which
            // MoveProductIntoCart does before adding the cart entry.
            Calendar.NumberOfCopies = Quantity;
            ObjectChanged = true;
        }

        public override int MaxItemsPerPage
        {
            // The limit comes from the calendar layout, and the setter ignores any value assigned.
            get { return Calendar.MaxNumInputsPerPage; }
            set
            {
                // Max items per page is constant for this object
            }
        }
        public override void Dispose()
        {
            // Makes Dispose idempotent. _disposed is set at the end even if either block below
            // failed, so a failed dispose is not retried.
            if (_disposed == true)
            {
                return;
            }

            // Release the lazy callbacks
            try
            {
                // Uses the base class list of items rather than this class's calendar-based
                // override, and drops each item's reference back to this instance.
                IProductItem[] productItems = base.GetProductItems();

                foreach (IProductItem productItem in productItems)
                {
                    productItem.RemoveProductRef(this.Identifier);
                }
            }
            catch (Exception ex)
            {
                EventLogger.LogErr(@"ProductInstance:Dispose - Execption releasing access to product items, exception = " + ex);
            }

            try
            {
                if (Calendar != null)
                {
                    if (Calendar.UserInputs != null)
                    {
                        Calendar.UserInputs.Clear();
                    }

                    // The cart entry is removed before Calendar is set to null, because the
                    // removal looks the calendar up in the cart.
                    RemoveProductFromCart(Calendar);
                }
                _productItemIDs = null;

                if (this.ProductIdentifierMapList != null)
                    this.ProductIdentifierMapList.Clear();

                _orderSequenceMgr = null;

                this._productDestination = null;
                this._productMediaType = null;
                this._productID = null;
                this._baseProductID = null;
                this._session = null;
                this._sequenceNumber = null;
                this._workflowName = null;

                if (this._additionalFilesForProduct != null)
                    this._additionalFilesForProduct.Clear();
                this._additionalFilesForProduct = null;

                // After this, Calendar-dependent members such as ObjectChanged and IsDuplex throw,
                // so the instance must not be used again.
                Calendar = null;
            }
            catch (Exception)
            {
                EventLogger.LogErr(@"ProductInstance:Dispose - Execption releasing other items");
            }
            _disposed = true;
        }

        // Max should comes from max pages
        public override int MaxItems
        {
            get { return _maxItems; }
        }

        protected void RemoveProductFromCart(Calendar calendar)
        {
            // remove item from session shopping cart
            try
            {
                IShoppingCart5 cart = (IShoppingCart5)_session.GetBusinessObject("shopping-cart");

                // No cart in the session means nothing to remove.
                if (cart == null)
                {
                    return;
                }

                if (cart.FindItem(calendar) >= 0)
                    cart.RemoveItem(calendar);
                else if (AllowProductInShoppingCart)
                {
                    EventLogger.LogErr(@"ProductInstance:RemoveProductFromCart - product not found in the shopping cart session object");
                }

            }
            catch (Exception ex)
            {
                EventLogger.LogErr(@"ProductInstance:RemoveProductFromCart - exception accessing the shopping cart session object to remove a product, exception = " + ex);
            }
        }

        /// <summary>
        /// Zeroes the quantity and tells the calendar to leave the order; the cart entry itself is
        /// not removed here.
        /// </summary>
        public override void RemoveProductFromOrder()
        {
            Quantity = 0;

            // delete from cart
            Calendar.RemoveObjectFromOrder();
            ObjectChanged = true;
        }

        /// <summary>
        /// Get and Set the instance modified flag - false means the objects has not been changed, true means it has been changed
        /// </summary>
        public override bool ObjectChanged
        {
            get
            {
                if (Calendar.Dirty)          // Something got changed in the child shopping cart product object
                    return true;
                return base.ObjectChanged;
            }
            set
            {
                base.ObjectChanged = value;

                // We only want to set the child cart product object to false

                if (value == false)
                    Calendar.Dirty = value;
            }
        }

        public override void NotificationOfEdit(string editName, ProductItemIdentifier itemID)
        {
            // The base handling runs first; the change flag is raised afterwards whatever the edit
            // was.
            base.NotificationOfEdit(editName, itemID);

            ObjectChanged = true;
        }

        /// <summary>
        /// Adjust for crash appropriately, and xsource handling.
        /// </summary>
        public override void CheckpointRestoreSanityCheck(ISession session)
        {
            base.CheckpointRestoreSanityCheck(session);

            try
            {
                IConvertIDToObject idConverter = (IConvertIDToObject)session.GetBusinessObject("mike");

                List<IProductCompoundInput> allInputs = Calendar.AllInputs;
                EventLogger.LogInfo("CheckpointRestoreSanityCheck: the AllInputs call on the Calendar object returned {0} inputs", allInputs.Count);

                for (int i = 0; i < allInputs.Count; i++)
                {
                    UpdateItemForCrash(allInputs[i], session, idConverter);
                }
            }
            catch (Exception ex)
            {
                EventLogger.LogErr("CheckpointRestoreSanityCheck: exception during processing, exception = {0}", ex);
            }
        }

        /// <summary>
        /// Stamps creator, orientation (only for products allowed landscape), year, start month and
        /// theme as global attributes, for example "Theme." plus theme ID "X" giving "Theme.X". It
        /// then records per-page attributes. CurrentPageIndex is saved because the per-page step
        /// moves it, and it is restored before the base preparation runs.
        /// </summary>
        public override void PrepareForOrderCreation()
        {
            int x = CurrentPageIndex;

            if (_bundlePI is IKpkProductData)
                ((IKpkProductData)_bundlePI).ProductCreator = WorkflowName;
            
            SetGlobalAttribute("creatorid", WorkflowName);

            if (HasLandscapeOrientation)
            {
                SetGlobalAttribute("Orientation", Orientation);
            }

            if (Calendar != null)
            {
                SetGlobalAttribute("Year", Calendar.StartYear);
                SetGlobalAttribute("StartMonth", Calendar.StartMonth);

                if (Calendar.Theme != null && Calendar.Theme.Id != null)
                {                                
                    SetGlobalAttribute("ComboTheme", "Theme." + Calendar.Theme.Id);
                }
            }

            // Unlike the block above, this loop dereferences Calendar without a null check.
            for (int i = 0; i < Calendar.NumberOfPhysicalPages; i++)
            {
                LogRBM_Data_AndForceCTS_Fulfillment(i);
            }

            CurrentPageIndex = x;

            base.PrepareForOrderCreation();                 
                                  
        }


        /// <summary>
        /// This assures that some attributes will be present. This may not be desired in which case we would not 
        /// have to make the following calls but can hold off until the needed attributes are present. 
        /// 
        /// However, to hold off, we would include the following code in a loop like the following:
        /// 
        /// for (int pagecount = 0; pagecount < NumberOfPhysicalPages; pagecount++)
        /// { 
        ///     LogRBM_Data_AndForceCTS_Fulfillment(pagecount);
        /// }
        /// 
        /// </summary>
        void LogRBM_Data_AndForceCTS_Fulfillment(int index)
        {
            ICalendarPage page = Calendar.GetPage(index);
            CalendarNGLUPage pageNGLU = page as CalendarNGLUPage;
            CalendarHybridPage pageHybrid = page as CalendarHybridPage;

            CurrentPageIndex = index;
            ISpecialtyProductPartInternal partinternal = page as ISpecialtyProductPartInternal;
            // The as-cast gives null for a null page or one without the internal interface, so the
            // forcing step is skipped then.
            if (partinternal != null) partinternal.ForceTypeForSetupCTSFileToFulfillment(); // Force generation of setup

            if (page != null)
            {
                if (page.Background != null && page.Background.Id != null)
                {
                    page.SetAttribute("Background", "Background." + page.Background.Id);

                    // if the background id has the string 'texture' in it, then we want to save off what the
                    // color of the texture is, so that the userChosenColor can be set correctly after a restore from checkpoint is performed.
                    if (page.Background.Id.Contains("texture"))
                    {
                        if (page.BackgroundUserTint != null)
                        {
                            page.SetAttribute("TextureColor", page.BackgroundUserTint.ToString());
                        }

                    }// end: handling texture

                } // end: handling background/background id presence.

                // Save out some checkpoint restore attribute that will be needed to properly restore the current layout.
                // This assures that some attributes will be present.
                // Page text.
                if (PageHasUserText(page))
                {
                    page.SetAttribute("PageText", "TextAdded");
                }

                // Layout style.
                // NGLU Check here
                if (pageNGLU != null && !string.IsNullOrEmpty(pageNGLU.LayoutStyleID))
                {
                    // add the full product prefix
                    string styleId = "LayoutStyle." + pageNGLU.LayoutStyleID;
                    page.SetAttribute("LayoutStyle", styleId);

                    // if designer style, record the designer-specific structure id as well
                    if (pageNGLU.LayoutStyleID.ToLower().Contains("designer") && pageNGLU.LayoutIdentifier != null)
                    {
                        // no need to add additional prefix since it's incorportated into the structure id
                        page.SetAttribute("DesignerTemplateTitle", pageNGLU.LayoutIdentifier);
                    }
                }

                // Hybrid check for grid styles and backgrounds
                if (pageHybrid != null)
                {
                    if (pageHybrid.GridStyleId != null)
                    {
                        page.SetAttribute("GridStyleId", pageHybrid.GridStyleId);
                    }
                    if (pageHybrid.GridBackgroundType != null)
                    {
                        page.SetAttribute("GridBackgroundType", pageHybrid.GridBackgroundType);
                    }
                }

            } // end: if calendar has a background page (null if there is no front)
        } // end: LogRBM_Data_AndForceCTS_Fulfillment;


        /// <summary>
        /// Check the first page of the calendar book to see if there is text associated with it.
        /// </summary>
        bool PageHasUserText(ICalendarPage page)
        {
            bool userText = false;
            IEditImage ied = page as IEditImage;

            if (ied != null)
            {
                // (TFS 618305, 614479)
                // When NGLU calendars have images rerpositioned in NGLU, the text edit gets resorted to chain position 5
                // The resto prep logic below will think this is a user added text because it has been moved (Pos5 origially for text is rejected)
                // Position of the text edit for the calendars is at position 5, so always check this 
                if (ied.EditIsInChain(EditNames.TextName) && CurrentPageIndex > 0)
                {
                    userText = true;
                }
                else
                {
                    // but also allow hard coded text (added by desinger)
                    IEditFormHelper helper = ied.BeginEdit(EditNames.TextName, true);
                    List<string> captions = ((Velneto.RetailPlatform.Imaging.EditHelpers.IEditFormHelperTextHelper)helper).Captions;

                    if (captions.Count > 1)
                    {
                        userText = true;
                    }

                    ied.EndEdit(false);
                }
            }

            return userText;
        }

        /// <summary>
        /// Inputs with no image or no image unique ID all get "0". They share one key, so map
        /// lookups for them return the first entry mapped under "0".
        /// </summary>
        private string GetUniqueIDForUserInput(IProductCompoundInput ipc)
        {
            string uid = "0";
            if (ipc.ProductInputImage != null && ipc.ProductInputImage.UniqueID != null)
            {
                uid = ipc.ProductInputImage.UniqueID;
            }

            return uid;
        }

        /// <summary>
        /// Errors are logged rather than thrown, so adding or carting items continues even when the
        /// copy request fails.
        /// </summary>
        private void InitiateCopyOfInputSourceFile(IProductCompoundInput input)
        {
            // Make a call to MIKE to tell it to take care of making the copy
            try
            {
                IInputSourceMgmt2 sourceMgmt = (IInputSourceMgmt2)_session.GetBusinessObject("mike");
                sourceMgmt.SetupToCopyFileForSource(input);
            }
            catch (Exception ex)
            {
                EventLogger.LogErr(@"ProductInstance:InitiateCopyOfInputSourceFile - exception making a request to copy an input source file, exception = " + ex);
            }
        }

        /// <summary>
        /// Only inputs that implement IImageDataSupplier have their image chain updated. One try
        /// surrounds the whole loop, so an exception stops the remaining inputs.
        /// </summary>
        public override void UpdateIPRImageSources(List<IIPRImageSource> newIPRImageSources)
        {
            try
            {
                List<IProductCompoundInput> allInputs = Calendar.AllInputs;
                EventLogger.LogWarn("UpdateIPRImageSources: the AllInputs call on the Calendar object returned {0} inputs", allInputs.Count);

                for (int i = 0; i < allInputs.Count; i++)
                {
                    if (allInputs[i] is IImageDataSupplier)
                    {
                        UpdateImageChainWithIPRImageSource(newIPRImageSources, (IImageDataSupplier)allInputs[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogger.LogErr("UpdateIPRImageSources: exception during processing, exception = {0}", ex);
            }
        }

        /// <summary>
        /// Same pass as UpdateIPRImageSources but with plain sources. Inputs that are not
        /// IImageDataSupplier are skipped.
        /// </summary>
        public override void UpdateSources(List<ISource> newSources)
        {
            try
            {
                var allInputs = Calendar.AllInputs;
                EventLogger.LogInfo("UpdateSources: the AllInputs call on the Calendar object returned {0} inputs", allInputs.Count);

                for (int i = 0; i < allInputs.Count; i++)
                {
                    if (allInputs[i] is IImageDataSupplier)
                    {
                        UpdateImageChainWithImageSource(newSources, (IImageDataSupplier)allInputs[i]);
                    }
                }

            }
            catch (Exception ex)
            {
                EventLogger.LogErr("UpdateIPRImageSources: exception during processing, exception = {0}", ex);
            }
        }

        #endregion methods: I_MIKE_ProductInstance - Individual Product Overrides

        #endregion Methods
        /// <summary>
        /// One entry pairs a product item identifier with the unique ID of the calendar input it
        /// supplied. Entries are added by AddItemToPIMList and removed by
        /// RemoveProductItemFromCalendar.
        /// </summary>
        [Serializable]
        internal class ProductIdentifierMap
        {
            public ProductItemIdentifier MapProductIdentifier { get; set; }

            public String MapUniqueID { get; set; }
        }
    }
}
