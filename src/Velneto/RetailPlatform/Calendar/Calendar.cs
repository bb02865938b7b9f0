using System;
using System.Collections.Generic;
using System.Linq;

using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ObjectServices;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common.CTS;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

using CalendarTheme = Velneto.RetailPlatform.ContentServiceClient.CalendarTheme;
using ICalendarTheme = Velneto.RetailPlatform.ContentServiceClient.ICalendarTheme;
using ICalendarMonthTheme = Velneto.RetailPlatform.ContentServiceClient.ICalendarMonthTheme;

namespace Velneto.RetailPlatform.Calendar
{
    [Serializable]
    public class Calendar : SpecialtyPagedProduct, ICalendar
    {
        [NonSerialized]
        private string mROXLabel;
        private ICalendarTheme mCalendarTheme;
        private CalendarType mCalendarType;
        private string mLanguage;
        private int mStartMonth;
        private int mStartYear;
        private int mNumberOfMonths;
        private int mFirstDayOfWeek;
        private string mCountryCode;
        private bool mAddHolidays;
        private bool mIsPortrait = true;

        #region Constructors
        public Calendar() 
            : base(null, false)
        {   
        }
        
        public Calendar(string bundleIdentifier, 
                        ICalendarTheme theme,
                        string language,
                        int startMonth,
                        int startYear,
                        int? numberOfMonths,
                        int? firstDayOfWeek,
                        string destination = null) 
            : base(null, false)
        {
            AuditParameters(bundleIdentifier, theme, startMonth, startYear, numberOfMonths, firstDayOfWeek);
            
            Language     = String.IsNullOrEmpty(language) ? "en_US" : language;
            Theme        = theme;
            CalendarType = DiscernCalendarType(theme);
            if(CalendarType == CalendarType.Simplex || CalendarType == CalendarType.Annual)
            {
                // When NGLU Layout Selector is used, it will not properly handle
                // Simplex calendar.  For Simplex calendar, we have to use
                // CTSLayoutSelector.  Furthermore, the Annual Calendar has only
                // one page, and CTSLayoutSelector is used.  If we allow NGLU Layout
                // Selector, we will be setting the bundle to its maximum, which
                // will cause a serious problem in Annual Calendar.
                mbUseNGLULayoutSelector = false;
            }

            ProductIdentifier = bundleIdentifier;
            
            if (!String.IsNullOrEmpty(destination))
            {
                ProductDestinationTag = destination;
            }

            StartMonth         = startMonth;
            StartYear          = startYear;
            
            if (CalendarType != CalendarType.Annual)
               NumberOfMonths = numberOfMonths ?? theme.Months.Count;
            mFirstDayOfWeek = firstDayOfWeek ?? GridSetupHelper.DefaultFirstDayOfWeek(language);
            
            if (IsDuplex)
            {
                if (CalendarType != CalendarType.Duplex)
                    throw new Exception(String.Format("Failed to create Calendar Product. Calendar Product {0} is duplex but the theme is not.", bundleIdentifier));
                SetPageSizeOnNGLU();
            }
            else if (ProductInfo.IsABundle)
            {
                if (CalendarType != CalendarType.Simplex)
                    throw new Exception(String.Format("Failed to create Calendar Product. Calendar Product {0} is simplex but the theme is not.", bundleIdentifier));
            }
            else
            {
                if (CalendarType != CalendarType.Annual)
                    throw new Exception(String.Format("Failed to create Calendar Product. Calendar Product {0} is single-page but the theme is not an annual calendar theme", bundleIdentifier));

            }
            
            CreatePages();
            
        }

        /// <summary>
        /// A calendar as MIKE's calendar instance makes it: the first day of the week given, and the country whose
        /// holidays the customer asked for (the tree holds no holiday lists, so the grids show none; the choice is kept).
        /// </summary>
        public Calendar(string bundleIdentifier,
                        ICalendarTheme theme,
                        string language,
                        int startMonth,
                        int startYear,
                        int numberOfMonths,
                        int firstDayOfWeek,
                        string destination,
                        string countryCode,
                        bool addHolidays)
            : this(bundleIdentifier, theme, language, startMonth, startYear, numberOfMonths, firstDayOfWeek, destination)
        {
            mCountryCode = countryCode;
            mAddHolidays = addHolidays;
        }
        #endregion Constructors


        #region Services to connect to other Part infrastructure
        //------------------------------------------------
        protected override ISpecialtyPartFactory SpecialtyPartFactory 
        {
            get
            {
                if(mSpecialtyPartFactory == null && CalendarType != CalendarType.Annual)
                    mSpecialtyPartFactory = 
                        new CalendarPageFactory(NGLULayoutSelector, 
                                                ProductInfo, 
                                                Factory, 
                                                ProductBundleCollection, 
                                                IsDuplex, 
                                                mMaxNumInputsPerPage);
                return mSpecialtyPartFactory;
            }
        }
        ISpecialtyPageFactory PageFactory
        {
            get { return SpecialtyPartFactory as ISpecialtyPageFactory; }
            set { SpecialtyPartFactory = value; }
        }

        private string ROXLabel
        {
            get { return mROXLabel; }
            set { mROXLabel = value; }
        }
        #endregion Services to connect to other Part infrastructure

        #region Audit Parameters
        //**************************************************************
        //******************  Audit Parameters and Utilities *****************
        //**************************************************************
        void AuditParameters(string bundleIdentifier, ICalendarTheme theme,
                             int startMonth, int startYear,
                             int? numberOfMonths, int? firstDayOfWeek)
        {
            //*****  bundleIdentifier  ********
            if (String.IsNullOrEmpty(bundleIdentifier))
                throw new ArgumentException("Null or empty bundle identifier", "bundleIdentifier");

            //*****  theme  ********
            if (theme == null)
                throw new ArgumentException("null ICalendarTheme", "theme");
            if (theme.Months == null || theme.Months.Count == 0)
                throw new ArgumentException("ICalendarTheme has no months", "theme");
            foreach (ICalendarMonthTheme month in theme.Months)
            {
                if (month == null)
                    throw new ArgumentException("null ICalendarMonthTheme in ICalendarTheme.Months", "theme");
                if (month.ContentPage == null)
                    throw new ArgumentException("null ContentPage in ICalendarTheme.Months[i]", "theme");
                if (month.ContentPage.Background == null && String.IsNullOrEmpty(month.ContentPage.SpecFileName))
                    throw new ArgumentException("null Background and SpecFileName in ICalendarTheme.Months[i].ContentPage", "theme");
                if (month.GridPage == null)
                    throw new ArgumentException("null GridPage in ICalendarTheme.Months[i]", "theme");
                if (month.GridPage.Background == null && String.IsNullOrEmpty(month.GridPage.SpecFileName))
                    throw new ArgumentException("null Background and SpecFileName in ICalendarTheme.Months[i].GridPage", "theme");
            }
            if (theme.FrontCover != null && theme.FrontCover.Background == null && string.IsNullOrEmpty(theme.FrontCover.SpecFileName))
                throw new ArgumentException("null Background and SpecFileName in ICalendarTheme.FrontCover", "theme");
            if (theme.BackCover != null && theme.BackCover.Background == null && String.IsNullOrEmpty(theme.BackCover.SpecFileName))
                throw new ArgumentException("null Background and SpecFileName in ICalendarTheme.BackCover", "theme");

            
            //*****  StartMonth  ********
            if (startMonth < 1 || startMonth > 12)
                throw new ArgumentException("startMonth must be in the range 1 - 12 inclusive", "startMonth");


            //*****  StartYear  ********
            if (startYear < 1971)
                throw new ArgumentException("startYear must be greater than or equal to 1971", "startYear");


            //*****  NumberOfMonths  ********
            if (numberOfMonths != null && numberOfMonths < 0)
                throw new ArgumentException("numberOfMonths must be greater than zero", "numberOfMonths");
            {
                const int MaxMonths = 16;
                if (numberOfMonths != null && numberOfMonths > MaxMonths)
                    throw new ArgumentException(string.Format("numberOfMonths must be less than or equal to {0}", MaxMonths), "numberOfMonths");
                if (firstDayOfWeek != null && (firstDayOfWeek < 0 || firstDayOfWeek > 6))
                    throw new ArgumentException("firstDayOfWeek must be in the range 0 (Sunday) through 6 (Saturday)", "firstDayOfWeek");
            }
        }

        // Perform object initializations common to all cases of creating a new Calendar object.
        void InitializeCalendar(string bundleIdentifier, string destination, CalendarType calendarType)
        {
            if (string.IsNullOrEmpty(bundleIdentifier))
                throw new ArgumentNullException("bundleIdentifier");

            CalendarType = calendarType;
            if (CalendarType == CalendarType.Simplex || CalendarType == CalendarType.Annual)
            {
                // When NGLU Layout Selector is used, it will not properly handle
                // Simplex calendar.  For Simplex calendar, we have to use
                // CTSLayoutSelector.  Furthermore, the Annual Calendar has only
                // one page, and CTSLayoutSelector is used.  If we allow NGLU Layout
                // Selector, we will be setting the bundle to its maximum, which
                // will cause a serious problem in Annual Calendar.
                mbUseNGLULayoutSelector = false;
            }

            ProductIdentifier = bundleIdentifier;

            if (!String.IsNullOrEmpty(destination))
            {
                ProductDestinationTag = destination;
            }
            SetPageSizeOnNGLU();
        }

        // Based on the first page of the theme, discern whether this Calendar is Duplex,
        // Simplex or Annual.
        CalendarType DiscernCalendarType(ICalendarTheme theme)
        {
            CalendarType result = CalendarType.Duplex;
            if (theme != null && theme.Months.Count > 0 && !theme.Months[0].Duplex)
            {
                // We can discern Simplex versus Annual:
                //    If there are more than one month in the calendar, we have a Simplex Calendar 
                //       with a Front Cover Page(optional), and "n" grid pages(where "n" is the number of months in 
                //       the calendar.
                //    Otherwise, we have a single-page Annual calendar.
                //
                //    A Simplex calendar has exactly one grid per Calendar Grid page.  An Annual calednar may 
                //    have more than one grid. As a special case, a Simplex calendar has three grids on its
                //    calendar grid page, so we must check for that.

                // Look at the grid page of the first month
                if (theme.Months.Count > 1)
                {
                    result = CalendarType.Simplex;
                }
                else
                {
                    CTSFile cts = SpecialtyProductPart.CtsFileReadWrite.ReadFile(theme.Months[0].GridPage.SpecFileName);
                    int numberOfGrids = NumCalendarGrids(cts);
                    if (numberOfGrids <= 3)
                    {
                        result = CalendarType.Simplex;
                    }
                    else
                    {
                        NumberOfMonths = numberOfGrids;
                        result = CalendarType.Annual;
                    }
                }
            }
            return result;
        }

        int NumCalendarGrids(CTSFile cts)
        {
            if(cts.Canvas != null && cts.Canvas.Length > 0 && cts.Canvas[0] != null)
            {
                return cts.Canvas[0].NumberOfCalendarGrids();
            }
            return 0;
        }

        void SetPageSizeOnNGLU()
        {
            if (mbUseNGLULayoutSelector == false) return;
            double width  = this.Width;
            double height = this.Height;
            double marginsInNGLU = PageFactory.Margin.ValueForNGLU(width);
            if (NGLULayoutSelector.SetPageSize(width, height, marginsInNGLU) == false)
            {
                throw new Exception(string.Format("NGLULayoutSelector.SetPageSize({0}, {1}, {2}) returned false",
                                                  width, height, marginsInNGLU));
            }

        }
            
        // For Duplex: define the Front Cover page (optional), and then define the remaining calendar pages to 
        // consist of pairs of Month Background pages and Month Grid pages
        // For Simplex: If a Front Cover exists, define it; then define the remaining calendar pages to be alternating
        // Month Background pages and Month Grid pages.

        // A backside Back Cover page []{Month Grid Page} follows 
        // the last pair of pages.

        void CreatePages()
        {
            switch(CalendarType)
            {
                case CalendarType.Annual:
                    CreateAnnualPages();
                    break;
                case CalendarType.Duplex:
                    CreateDuplexPages();
                    break;
                case CalendarType.Simplex:
                    CreateSimplexPages();
                    break;
                default:
                    throw new Exception(string.Format("Unrecognized CalendarType {0} in Calendar.CreatePages", CalendarType));
            }

            // newly added product property, keep standard as default
            string mainDayNameFormat = (string)GetProductProperty("MainGridDayNameFormat", "Abbreviated", false);
            string miniDayNameFormat = (string)GetProductProperty("MiniGridDayNameFormat", "SingleLetter", false);
            int month = StartMonth;
            int year  = StartYear;
            GridSetupHelper helper = new GridSetupHelper(Language, mainDayNameFormat, miniDayNameFormat, FirstDayOfWeek);
            foreach (ISpecialtyProductPart part in Parts)
            {
                ((ICalendarPageInternal)part).SetMySpecialtyProduct(this);
                helper.SetupGrids(part, ref month, ref year);
                foreach (IProductInputHole hole in part.Holes)
                {
                    if (hole.Input != null)
                        AddToUsedInputs(hole.Input);
                }
            }
            SetUserSuppliedTextValue("UserSupplied.CalendarYear", StartYear.ToString());
        }

        void AdjustCalendarWidthAndHeightForTheme()
        {
            CTSFile cts = SpecialtyProductPart.CtsFileReadWrite.ReadFile(Theme.Months[0].GridPage.SpecFileName);
            var themeWidth = double.Parse(cts.Canvas[0].Width);
            var themeHeight = double.Parse(cts.Canvas[0].Height);
            var inputWidth = Width;
            var inputHeight = Height;
            Width  = (themeWidth < themeHeight) ? Math.Min(inputWidth, inputHeight) : Math.Max(inputWidth, inputHeight);
            Height = (themeWidth < themeHeight) ? Math.Max(inputWidth, inputHeight) : Math.Min(inputWidth, inputHeight);
        }

        void CreateAnnualPages()
        {
            AdjustCalendarWidthAndHeightForTheme();
            var calendarsDirectory = SpecialtyPageFactoryBase.ConfiguredFolder("Calendar");
            var page = new CalendarCTSPage(ProductInfo, Theme.Months[0].GridPage.SpecFileName, 0, calendarsDirectory, Width, Height);
            page.PageNumberEnabledOverride = false;
            Int32 numUserSuppliedImageHoles = 0;
            foreach (var hole in page.Holes)
            {
                if (hole != null && hole as IProductInputCalendarGridHole == null)
                {
                    numUserSuppliedImageHoles++;
                }
            }
            page.ProductMaxNumInputsPerPage = numUserSuppliedImageHoles;
            AddPartToProduct(0, page);
        }

        void CreateDuplexPages()
        {
            ICalendarTheme theme = Theme;
            int pageNo = 0;

            if (theme.FrontCover != null)
            {
                ISpecialtyPageInternal pg = FixDuplexPageMargins(PageFactory.CreatePage(null, pageNo++, theme.FrontCover.SpecFileName, PartType.FrontCover, 1, Parts.Count));
                mbHasCoverPage = true;
                mCoverPageFileName = theme.FrontCover.SpecFileName;
                AddPartToProduct(Parts.Count, pg);
            }

            int coverOffset = ((mbHasCoverPage != null) && mbHasCoverPage.Value) ? 1 : 0;
            int monthIndexToAdd = StartMonth - 1;
            for (int n = 0; n < NumberOfMonths; n++)
            {	
                AddPartToProduct(Parts.Count, FixDuplexPageMargins(PageFactory.CreatePage(pageNo++, null, coverOffset, theme.Months[(n + monthIndexToAdd) % theme.Months.Count].ContentPage.Background, Parts.Count)));
                AddPartToProduct(Parts.Count, FixDuplexPageMargins(PageFactory.CreatePage(null, pageNo++, theme.Months[(n + monthIndexToAdd) % theme.Months.Count].GridPage.SpecFileName, null, coverOffset, Parts.Count)));
            }
            if (theme.BackCover != null)
            {
                ISpecialtyPageInternal pg = FixDuplexPageMargins(PageFactory.CreatePage(null, pageNo++, theme.BackCover.SpecFileName, PartType.BackCover, coverOffset, Parts.Count));
                mbHasBackCoverPage = true;
                mBackCoverPageFileName = theme.BackCover.SpecFileName;
                AddPartToProduct(Parts.Count, pg);
            }
        }

        void CreateSimplexPages()
        {
            AdjustCalendarWidthAndHeightForTheme();

            // Having effectively set the output width and heigh to what we want with the above 
            // AdjustCalendarWidthAndHeightForTheme(), we must communicate the new width and height down to
            // create the CTSLayoutSelector.  The hook with which we do that is PageWidthOverride and PageHeightOverride.
            // PageFactory is a SpecialtyPartFactory derived from CalendarPageFactory.  CalendarPageFactory interprets
            // null sizes for _width and _height as meaning that the CTSLayoutSelector should use the sizes of the 
            // foreground image defined in the passed circumstance.ContentPage object.  For grid pages, the
            // circumstance.ContentPage is null.
            CalendarPageFactory calPageFactory = PageFactory as CalendarPageFactory; 
            calPageFactory.PageWidthOverride  = Width;
            calPageFactory.PageHeightOverride = Height;
            ICalendarTheme theme = Theme;
            int pageNo = 0;
            if (theme.FrontCover != null)
            {
                AddPartToProduct(Parts.Count, PageFactory.CreatePage(null, pageNo++, theme.FrontCover.SpecFileName, PartType.FrontCover, 1, Parts.Count));
                mbHasCoverPage = true;
            }

            int coverOffset = ((mbHasCoverPage != null) && mbHasCoverPage.Value) ? 1 : 0;
            int monthIndexToAdd = StartMonth - 1;
            for (int n = 0; n < NumberOfMonths; n++)
            {
                AddPartToProduct(Parts.Count, PageFactory.CreatePage(null, pageNo++, theme.Months[(n + monthIndexToAdd) % theme.Months.Count].GridPage.SpecFileName, null, coverOffset, Parts.Count));
            }
        }

        ISpecialtyPageInternal FixDuplexPageMargins(ISpecialtyPageInternal page)
        {
            if (page.PartLayoutType == PartLayoutType.FreeForm && (page.PageIndex % 2 == 0))
            {
                double gut = SpecialtyProduct.Common.SpecialtyProduct.LayoutMarginNoOverrideValue, top = SpecialtyProduct.Common.SpecialtyProduct.LayoutMarginNoOverrideValue;
                double inner = SpecialtyProduct.Common.SpecialtyProduct.LayoutMarginNoOverrideValue, bottom = SpecialtyProduct.Common.SpecialtyProduct.LayoutMarginNoOverrideValue;
                page.GetLayoutMargins(ref gut, ref inner, ref top, ref bottom);
                if (inner != bottom)
                {
                    page.SetLayoutMargins(gut, bottom, top, inner);
                }
            }
            return page;
        }

        void AddToUsedInputs(IProductCompoundInput input)
        {
            UsedInputs.Add(input);
            Dirty = true;
        }

        void RemoveFromUsedInputs(IProductCompoundInput input)
        {
            UsedInputs.Remove(input);
            Dirty = true;
        }
        #endregion Audit Parameters

        #region Override protected and private services of ShoppingCart.Conversions
        //**************************************************************
        //******************  Override protected and private services of ShoppingCart.Conversions *****************
        //**************************************************************
        //------------------------------------------------
        protected override string ClassName { get { return "Calendar"; } }
        protected override bool  TrackUnusedInputs { get { return false; } }              
        //------------------------------------------------
        protected override StoryDocComLib.ISdkObject SpecializedAddObjectToCustomerProject(StoryDocComLib.IStorySegment segment, 
                                                                                           ICustomerProjectContext context)
        {
            throw new NotImplementedException("Calendar.SpecializedAddObjectToCustomerProject not yet implemented");
        }
        //------------------------------------------------
        protected override IBusinessObj SpecializedAddProductInputToOrder(IBusinessObj  order, IBusinessObj product, 
                                                                          ICheckConversionCancellation check, out ConversionErrorType err)
        {
            throw new NotImplementedException("Calendar.SpecializedAddProductInputToOrder not yet implemented");
        }
        //------------------------------------------------
        protected override void SpecializedDumpCachedInputBOReferences(bool bForwardCallToUpstreamObjects)
        {
            throw new NotImplementedException("Calendar.SpecializedDumpCachedInputBOReferences not yet implemented");
        }
        #endregion Override protected and private services of ShoppingCart.Conversions

        #region Override services of SpecialtyProduct.Common

        public override ISpecialtyProductPart SpecializedInsertIntoPart(IProductCompoundInput input, int partIndex, int regionIndex)
        {
            if (input == null)
                throw new ArgumentException("null IProductCompoundInput passed to Calendar.InsertIntoPart", "input");
            if (UsedInputs.Contains(input))
                throw new ArgumentException("specified IProductCompoundInput is already in the Calendar", "input");
            ISpecialtyProductPartInternal page = GetPart(partIndex) as ISpecialtyProductPartInternal;
            if (page.AddInput(input, regionIndex))
            {
                AddToUsedInputs(input);
                return page;
            }
            return null;
        }
        public override ISpecialtyProductPart RemoveFromProduct(IProductCompoundInput input, bool bKeepPartWhenRemoveLastInput, int? partIndex = null)
        {
            if (input == null)
                throw new ArgumentException("null IProductCompoundInput passed to Calendar.RemoveFromProduct", "input");
            if (input is ICalendarMonth)
                throw new ArgumentException("Calendar does not currently support removing a calendar grid from the calendar", "input");
            if (!ContainsInput(input))
                throw new ArgumentException("Cannot remove input from Calendar, because the input is not in the Calendar");
            ISpecialtyPageInternal page = GetPart(partIndex ?? GetPartIndex(input)) as ISpecialtyPageInternal;
            page.RemoveInput(input);
            RemoveFromUsedInputs(input);

            return page;
        }

        public override ISpecialtyProductPart RemoveFromPart(IProductCompoundInput input, bool bKeepPartWhenRemoveLastInput, int? partIndex = null)
        {
            return this.RemoveFromProduct(input, bKeepPartWhenRemoveLastInput, partIndex);
        }

        #endregion Override services of SpecialtyProduct.Common
   
        #region ICalendar conformance
        /// <summary>
        /// The calendar's theme; a new theme gives each month's picture page (duplex) that month's background of it.
        /// </summary>
        public ICalendarTheme Theme
        {
            get { return mCalendarTheme; }
            set
            {
                mCalendarTheme = value;
                if (value == null || CalendarType != CalendarType.Duplex || Parts.Count == 0)
                    return;
                int monthIndexToAdd = StartMonth - 1;
                for (int n = 0; n < NumberOfMonths; n++)
                {
                    var page = GetPage(IndexOfLastSpecialFrontPart + 1 + n * 2);
                    if (page != null)
                        page.Background = value.Months[(n + monthIndexToAdd) % value.Months.Count].ContentPage.Background;
                }
                Dirty = true;
            }
        }

        /// <summary>Whether the customer chose the portrait calendar (else landscape).</summary>
        public bool IsPortrait
        {
            get { return mIsPortrait; }
            set
            {
                mIsPortrait = value;
                Dirty = true;
            }
        }

        /// <summary>The pages of the calendar that are printed, covers included.</summary>
        public int NumberOfPhysicalPages
        {
            get { return NumberOfParts; }
        }

        public ICalendarPage GetPage(int pageIndex)
        {
            return GetPart(pageIndex) as ICalendarPage;
        }

        /// <summary>
        /// Offers pictures to the calendar. A calendar keeps no pictures that are on no page (it tracks no unused
        /// inputs): a picture goes onto a page with InsertIntoPart; one already on a page is refused.
        /// </summary>
        public void AddInputs(params IProductCompoundInput[] inputs)
        {
            if (inputs == null || inputs.Length == 0)
                throw new ArgumentException("inputs cannot be null or empty", "inputs");
            foreach (IProductCompoundInput input in inputs)
            {
                if (input == null)
                    throw new ArgumentException("inputs cannot contain null", "inputs");
                if (input is ICalendarMonth)
                    throw new ArgumentException("Calendar does not currently support adding calendar grids as inputs", "inputs");
                if (UsedInputs.Contains(input))
                    throw new ArgumentException("inputs cannot contain an input that has already been placed on a page", "inputs");
            }
        }

        /// <summary>
        /// Puts the replacement into the hole of the page that holds the existing input.
        /// </summary>
        public void ReplaceExistingInputOnPage(int pageIndex, IProductCompoundInput existingInput, IProductCompoundInput replacementInput)
        {
            var page = GetPart(pageIndex) as ISpecialtyProductPartInternal;
            int regionIndex = page == null || existingInput == null ? -1 : page.HoleIndex(existingInput);
            if (regionIndex < 0)
                throw new ArgumentException("Calendar.ReplaceExistingInputOnPage: the input is not on the page", "existingInput");
            RemoveFromPart(existingInput, true, pageIndex);
            if (InsertIntoPart(replacementInput, pageIndex, regionIndex) == null)
                throw new Exception(string.Format("Calendar.ReplaceExistingInputOnPage: page {0} did not take the replacement", pageIndex));
        }
        public CalendarType CalendarType
        {
            get { return mCalendarType; }
            private set { mCalendarType = value; }
        }
        public string Language
        {
            get { return mLanguage; }
            private set { mLanguage = value; }
        }
        public int StartMonth
        {
            get { return mStartMonth; }
            private set { mStartMonth = value; }
        }
        public int StartYear
        {
            get { return mStartYear; }
            private set { mStartYear = value; }
        }
        public int NumberOfMonths
        {
            get { return mNumberOfMonths; }
            private set { mNumberOfMonths = value; }
        }
        public int FirstDayOfWeek  // 0 Sunday - 6 Saturday
        {
            get { return mFirstDayOfWeek; }
            set { throw new NotImplementedException("Calendar.FirstDayOfWeek not yet implemented"); }
        }
        public ISpecialtyProductPart ReplaceWithFreeFormPart(int partIndex, bool bRemovedInputsAreRemovedFromProduct, params HoleDescriptor[] inputDescriptors)
        {
            return ReplacePageWithFreeFormPage(partIndex, bRemovedInputsAreRemovedFromProduct, inputDescriptors);
        }
        public ISpecialtyProductPart ReplaceWithAutoLayoutPart(int partIndex)
        {
            return ReplacePageWithAutoPage(partIndex);
        }
        public ISpecialtyProductPart InsertIntoCalendarGridDate(IProductCompoundInput input,
                                                 int partIndex, 
                                                 int gridIndex, int calendarDay)
        {
            if (input == null)
                throw new ArgumentException("null IProductCompoundInput passed to Calendar.InsertIntoPart", "input");
            if (UsedInputs.Contains(input))
                throw new ArgumentException("specified IProductCompoundInput is already in the Calendar", "input");
            ISpecialtyProductPartInternal page = GetPart(partIndex) as ISpecialtyProductPartInternal;
            if (!(page is ICalendarPage))
                throw new ArgumentException("specified part is not a ICalendarPage", "partIndex");
            IProductCompoundInput existingInput;
            if (((ICalendarPage)page).AddInputToCalendarGridDate(input, gridIndex, calendarDay, out existingInput))
            {
                AddToUsedInputs(input);
                return page ;
            }
            else if (existingInput != null)
            {   // need to swap inputs
                int existingInputIndex = Parts[partIndex].Holes.FindIndex(x => x.Input == existingInput);
                RemoveFromPart(existingInput, partIndex);
                return InsertIntoCalendarGridDate(input, partIndex, (existingInputIndex < gridIndex) ? gridIndex - 1 : gridIndex, calendarDay);
            }
            return null;
        }
        public ISpecialtyProductPart InsertIntoCalendarGridCell(IProductCompoundInput input,
                                                 int partIndex, int gridIndex, int cellIndex)
        {
            if (input == null)
                throw new ArgumentException("null IProductCompoundInput passed to Calendar.InsertIntoPart", "input");
            if (UsedInputs.Contains(input))
                throw new ArgumentException("specified IProductCompoundInput is already in the Calendar", "input");
            ISpecialtyProductPartInternal page = GetPart(partIndex) as ISpecialtyProductPartInternal;
            if (!(page is ICalendarPage))
                throw new ArgumentException("specified part is not a ICalendarPage", "partIndex");
            IProductCompoundInput existingInput;
            if (((ICalendarPage)page).AddInputToCalendarGridCell(input, gridIndex, cellIndex, out existingInput))
            {
                AddToUsedInputs(input);
                return page ;
            }
            else if (existingInput != null)
            {   // need to swap inputs
                int existingInputIndex = Parts[partIndex].Holes.FindIndex(x =>x.Input == existingInput);
                RemoveFromPart(existingInput, partIndex);
                return InsertIntoCalendarGridCell(input, partIndex, (existingInputIndex < gridIndex) ? gridIndex - 1 : gridIndex, cellIndex);
            }
            return null;
        }

        // Calendar's implementation of a CBO static method
        public void GetGrid(int month, int year, out int pageIndex, out int gridIndex)
        {
            // each page has 1 (simplex), 2 (annual) or 3 (duplex) grids
            pageIndex = -1;
            gridIndex = -1;
            var monthNumber = (year - StartYear)*12 + (month - StartMonth);
            switch (CalendarType)
            {
                case CalendarType.Annual:
                    pageIndex = 0;
                    break;
                case CalendarType.Duplex:
                    pageIndex = IndexOfLastSpecialFrontPart + 2 + monthNumber * 2;
                    break;
                case CalendarType.Simplex:
                    pageIndex = IndexOfLastSpecialFrontPart + 1 + monthNumber;
                    break;
                default:
                    throw new Exception(string.Format("Calendar.GetGrid: Unrecognized calendar type {0}", CalendarType));
            }
            if (pageIndex <= IndexOfLastSpecialFrontPart || pageIndex >= IndexOfFirstSpecialBackPart)
            {   // not found
                pageIndex = -1;
                return;
            }
            //For the annual calendar, the number of grids depend on the number of month grids on the page.
            //
            // therefore we need to validate the calendar contains that index
            var calendarPage = GetPart(pageIndex) as ICalendarPage;
            for (gridIndex = 0;gridIndex < calendarPage.Holes.Count; gridIndex++)
            {
                    
                if (calendarPage.Holes[gridIndex] as IProductInputCalendarGridHole != null) //Hole can be missing from the bundle page
                {
                    ICalendarMonth calMonth = calendarPage.Holes[gridIndex].Input as ICalendarMonth;
                    if (calMonth != null && calMonth.Month == month && calMonth.Year == year)
                    {
                        return; // pageIndex and gridIndex already set to the correct values
                    }
                }
            }
            // not found
            pageIndex = -1; 
            gridIndex = -1; 
        }
        // Calendar's implementation of a CBO static method
        public int[] IndexesOfGridsThatAcceptContent(int pageIndex)
        {
            // each page has 1 (simplex), 2 (annual) or 3 (duplex) grids with one created page in the pair
            // created for each duplex grid page
            if (pageIndex > IndexOfLastSpecialFrontPart && pageIndex < IndexOfFirstSpecialBackPart)
            {
                int offset = IndexOfLastSpecialFrontPart + 1;
                int monthNumber = pageIndex - offset;
                int wantMonth = -1;
                switch (CalendarType)
                {
                    case CalendarType.Annual:
                        return null; // we don't handle annual calendars.
                    case CalendarType.Duplex:
                        // even pages are background pages
                        if (monthNumber % 2 == 1)
                        {
                            wantMonth = NormalizedMonth(StartMonth + monthNumber / 2);
                        }
                        break;
                    case CalendarType.Simplex:
                        wantMonth = NormalizedMonth(StartMonth + monthNumber);
                        break;
                    default:
                        throw new Exception(string.Format("Calendar.IndexesOfGridsThatAcceptContent: Unrecognized calendar type {0}", CalendarType));
                }
                if (wantMonth > 0)
                {
                    var calendarPage = GetPart(pageIndex) as ICalendarPage;
                    for (Int32 gridIndex = 0; gridIndex < calendarPage.Holes.Count; gridIndex++)
                    {
                        
                        if (calendarPage.Holes[gridIndex] as IProductInputCalendarGridHole != null) //Hole can be missing from the bundle page
                        {
                            var calMonth = calendarPage.Holes[gridIndex].Input as ICalendarMonth;
                            if (calMonth != null)
                            {
                                if (calMonth.Month == wantMonth)
                                {
                                    return new int[] { gridIndex };
                                }
                            }
                        }
                    }
                }
            }


            return null; // not found
        }

        private int NormalizedMonth(int month)
        {
            if (month < 1)
                return month;
            return (month - 1) % 12 + 1;
        }
        #endregion ICalendar conformance

        #region ConvertToROXObject

        public object ConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            object result = DoConvertToROXObject(order, relatedObj, sessionData, check, out err);
            if (err == ConversionErrorType.NoError)
                result = DoConvertToROXObject(order, relatedObj, sessionData, check, out err);
            return result;
        }

        internal object DoConvertToROXObject(ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err)
        {
            err = ConversionErrorType.NoError;
            if (sessionData == null)
            {
                Log.LogErr("Calendar.ConvertToROXObject received null ROX.SessionData");
                err = ConversionErrorType.InconsistantDataError;
                return null;
            }
            if (check == null)
            {
                Log.LogErr("Calendar.ConvertToROXObject received null ICheckConversionCancellation checker");
                err = ConversionErrorType.InconsistantDataError;
                return null;
            }
            if (check.ConversionCancelled)
            {
                err = ConversionErrorType.Cancelled;
                return null;
            }
            if (ROXLabel != null)
            {
                return new ROX.Calendar { Reference = ROXLabel };
            }

            try
            {
                ROX.Calendar result = new ROX.Calendar();

                List<ROX.SpecialtyPage> roxPages;
                var resultBase = result as ROX.ISpecialtyPagedProductRoxObj;
                object roxObj = base.ConvertToROXObject(resultBase, order, relatedObj, sessionData, check, out err, out roxPages);
                if (err != ConversionErrorType.NoError)
                    return null;
                if (roxObj == null)
                {
                    Log.LogErr("Calendar.ConvertToROXObject - base.ConvertToROXObject had NoError but returned a null ROX object");
                    err = ConversionErrorType.InconsistantDataError;
                    return null;
                }

                result.CalendarType = (int)this.CalendarType;
                result.CalendarTypeSpecified = true;
                result.Language = Language;
                result.StartMonth = StartMonth;
                result.StartMonthSpecified = true;
                result.StartYear = StartYear;
                result.StartYearSpecified = true;
                result.NumberOfMonths = NumberOfMonths;
                result.NumberOfMonthsSpecified = true;
                result.FirstDayOfWeek = FirstDayOfWeek;
                result.FirstDayOfWeekSpecified = true;

                if (Theme != null)
                {
                    IConvertToROXObject conv = Theme as IConvertToROXObject;
                    if (conv == null)
                    {
                        Log.LogErr("Calendar.ConvertToROXObject had a theme which did not support IConvertToROXObject");
                        err = ConversionErrorType.InconsistantDataError;
                        return null;
                    }
                    object t = conv.ConvertToROXObject(order, relatedObj, sessionData, check, out err);
                    if (err != ConversionErrorType.NoError)
                        return null;
                    if (t == null)
                    {
                        Log.LogErr("Calendar.ConvertToROXObject had a theme for which ConvertToROXObject had NoError but returned a null ROX object");
                        err = ConversionErrorType.InconsistantDataError;
                        return null;
                    }
                    ROX.CalendarTheme roxTheme = t as ROX.CalendarTheme;
                    if (roxTheme == null)
                    {
                        Log.LogErr("Calendar.ConvertToROXObject had a Theme which did not convert to a ROX.CalendarTheme");
                        err = ConversionErrorType.InconsistantDataError;
                        return null;
                    }

                    result.Theme = roxTheme;
                }

                result.Page = new ROX.SpecialtyPage[roxPages.Count];
                if (roxPages.Count > 0)
                {
                    result.Page = roxPages.ToArray();
                }                

                result.Label = sessionData.Calendars.GenerateLabel();   // we do this explicitly because we issue a refrence to this variable below
                ROXLabel = result.Label;
                sessionData.Calendars.Add(result);
                sessionData.Session.Add(result);

                return result;
            }
            catch (Exception ex)
            {
                Log.LogErr("Unexpected exception in Calendar.ConvertToROXObject: {0}", ex.ToString());
                err = ConversionErrorType.InconsistantDataError;
            }
            return null;
        }

        /// <summary>
        /// See ICalendarMonth.DumpROXLabels for details about the semantics of this method
        /// </summary>

        public void DumpROXLabels()
        {
            ROXLabel = null;
            if (CTSLayoutSelector != null && CTSLayoutSelector.CTSTheme != null)
            {
                ((IConvertToROXObject)CTSLayoutSelector.CTSTheme).DumpROXLabels();
            }
            if (Theme != null)
            {
                ((IConvertToROXObject)Theme).DumpROXLabels();
            }
            if (UnusedInputs != null)
            {
                foreach (IProductCompoundInput input in UnusedInputs)
                {
                    var rox = input as IConvertToROXProductInputImage;
                    if (rox != null)
                    {
                        rox.DumpROXLabels();
                    }
                }
            }
            if (Parts != null)
            {
                foreach (IConvertToROXObject part in Parts)
                {
                    part.DumpROXLabels();
                }
            }
        }
        #endregion ConvertToROXObject

        #region LoadFromROXObject (ILoadFromROXObject)
        /// <summary>
        /// Note : See ShoppingCart.Conversion.ILoadFromROXObject.LoadFromROXObject for details about how this
        /// method is expected to work.
        /// </summary>
        /// <param name="obj">the ROX object from which this object will be loaded.</param>
        /// <param name="sessionData">see comments in ILoadFromROXObject</param>
        /// <param name="tracker">object that allows this class insight into the loading process.  Use tracker.LoadCancelled and tracker.ObjectLoaded</param>
        public void LoadFromROXObject(ROX.Calendar obj, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker)
        {
            //*********************  Initialize this Product Object using data in the ROX Object, parameters and Assets from content service 

            this.CalendarType = (obj.CalendarTypeSpecified ? (CalendarType)obj.CalendarType : CalendarType.Duplex);
            DumpROXLabels();
            InitializeCalendar(obj.BundleIdentifier, obj.ProductDestinationTag, (CalendarType)obj.CalendarType);

            //*********************  For each of the calendar (page) Parts, when the Part Specification is 
            //********************       downloaded, call Part.LoadFromROXObject.  That method will cause the 
            //********************       foreground and backgrounds to be loaded and the Landmarks and edits to be replayed.  
            //********************       When all of the Part's are complete and ready, 
            //********************       call SpecializedFinalizeLoad.

            var rcpObject = obj as ROX.ISpecialtyPagedProductRoxObj;
            if (rcpObject == null)
                return;

            //*********************  4. Load the ROX Object data into the base/SpecialtyPagedProduct
            base.LoadFromROXObject(obj, order, sessionData, tracker, obj.Page);

            // Load the extra items after LoadFromROXObject(), because LoadFromROXObject()
            // will overwrite the attributes that are loaded here. LoadFromROXObject
            // will load the data from content service, while the GroupingBL load the
            // data from the persisted store.
            if (obj.Language != null)
                Language = obj.Language;
            if (obj.StartMonthSpecified)
                StartMonth = obj.StartMonth;
            if (obj.StartYearSpecified)
                StartYear = obj.StartYear;
            if (obj.NumberOfMonthsSpecified)
                NumberOfMonths = obj.NumberOfMonths;
            if (obj.FirstDayOfWeekSpecified)
                mFirstDayOfWeek = obj.FirstDayOfWeek;

            if (obj.Theme != null)
            {
                var calendarTheme = obj.Theme.RetailObject != null ? (CalendarTheme)obj.Theme.RetailObject : new CalendarTheme();// for supporting the ordering workflow.
                if (obj.Theme.RetailObject == null)
                    calendarTheme.LoadFromROXObject(obj.Theme, order, sessionData, tracker);
                mCalendarTheme = calendarTheme;
            }
            
            if (tracker != null)
                tracker.ObjectLoaded();
        }


        protected override void
            LoadSpecialtyPagesFromROXByPageType(PartType pageType, ROX.Order order, ROX.SessionData sessionData,
                                                ITrackLoadProgress tracker, ROX.SpecialtyPage[] roxPages)
        {
            // Do the simple thing for Duplex and Simplex, and specially handle Annual, which has only one page.
            if (CalendarType != CalendarType.Annual)
            {
                base.LoadSpecialtyPagesFromROXByPageType(pageType, order, sessionData, tracker, roxPages);
                return;
            }
            if (roxPages == null) return;
            if (roxPages.Count() != 1)
            {
                Log.LogErr(string.Format("Calendar.LoadSpecialtyPagesFromROXByPageType() => An annual calendar can only have one page. This one has {0} pages.", roxPages.Count()));
                throw new ArgumentOutOfRangeException(string.Format("Calendar.LoadSpecialtyPagesFromROXByPageType() => An annual calendar can only have one page. This one has {0} pages.", roxPages.Count()));
            }
            // Copied and trimmed from SpecialtyPagedProduct.LoadSpecialtyPagesFromROXByPageType

            var calendarsDirectory = SpecialtyPageFactoryBase.ConfiguredFolder("Calendar");

            var roxPage = roxPages[0];
            ISpecialtyPageInternal page = null;

            // For an Annual calendar, we instantiate the page class ourselves, with enough information to create
            // the CTSLayoutSelector we use for Annual.  In this case, the width an height of the pages
            // is the width and height of the calendar.

            string ctsFileName = roxPage.CTSFileName;
            CTSFile cts = SpecialtyProductPart.CtsFileReadWrite.ReadFile(ctsFileName);
            var themeWidth = double.Parse(cts.Canvas[0].Width);
            var themeHeight = double.Parse(cts.Canvas[0].Height);
            var inputWidth = Width;
            var inputHeight = Height;
            Width  = (themeWidth < themeHeight) ? Math.Min(inputWidth, inputHeight) : Math.Max(inputWidth, inputHeight);
            Height = (themeWidth < themeHeight) ? Math.Max(inputWidth, inputHeight) : Math.Min(inputWidth, inputHeight);

            // Annual calendar needs a static ProductInfo that represents the rendering size of the
            // calendar because it is entirely unique because it renders "as is" it's own design
            // SolutionMode controls whether it represents a design or a full product.
            page = new CalendarCTSPage(new ProductInfo(roxPage.PageProductIdentifier), ctsFileName, 0, calendarsDirectory, Width, Height);

            ((ILoadFromROXObject<ROX.SpecialtyPage>)page).LoadFromROXObject(roxPage, order, sessionData, tracker);
            ((ISpecialtyProductPartInternal)page).MySpecialtyProduct = this;
            Parts.Add(page);
            ((ISpecialtyProductPartInternal)page).PartType = pageType;
            SetupPageProductInfo(page);
        }


        void SetupPageProductInfo(ISpecialtyPageInternal page)
        {
            page.ProductInfo.NumberOfCopies = this.NumberOfCopies;
            page.ProductInfo.ProductDestinationTag = this.ProductDestinationTag;
            page.ProductInfo.SetAttribute("servicelevel", this.ServiceLevel);

            foreach (string attrName in ProductInfo.GetAttributeNames())
            {
                page.ProductInfo.SetAttribute(attrName, ProductInfo.GetAttribute(attrName));
            }
        }
        #endregion LoadFromROXObject (ILoadFromROXObject)
    }
}
