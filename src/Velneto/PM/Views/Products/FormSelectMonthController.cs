/*
 * Drives a kiosk form where the customer picks the first and then the last month of a calendar
 * product. The choice is kept in the task State as six-character year-and-month strings under
 * CALENDARFIRSTMONTH and CALENDARLASTMONTH. Months are handled as indices counted from _baseYear
 * (index = (year - _baseYear) * 12 + month - 1) and shown twelve to a page, so a radio position
 * plus 12 * _curPage gives the global index. CheckCalType reads the selection mode and may fix
 * both ends, EnteringForm restores or defaults the indices for the current step, and doRadioClick,
 * HandleAction and HandlePrevious write or clear the stored range. Stored months are turned back
 * into indices with whatever _baseYear holds at the time, and CheckCalType and getAllMonths both
 * overwrite it, so the order of these calls matters.
 */
using System;
using System.Collections;
using System.Text;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;

using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;

using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.Products
{
    /// <summary>
    /// One instance serves both steps of the form; FirstMonth tells which end of the range the
    /// radios set.
    /// </summary>
    public class FormSelectMonthController : Microsoft.ApplicationBlocks.UIProcess.KioskFormController, Views.Products.FormSelectMonth.IController
	{    
        /// <summary>
        /// Selected year as an index from _baseYear in whole-year mode; -1 until a year is chosen.
        /// </summary>
        private int _yearInd = -1;
        /// <summary>
        /// Selected month as a global index from _baseYear (0 is the first month of _baseYear), not
        /// a position on the page.
        /// </summary>
        private int _monthInd;
        /// <summary>
        /// Count of years found by getAllYears; EnteringForm clamps _yearInd to it.
        /// </summary>
        private int _numYears;

        private int _curPage;

        /// <summary>
        /// True while the customer picks the first month, false while picking the last.
        /// </summary>
        private bool _firstMonth;

        private const string CalendarAppPrivateKey = @"CalendarAppPrivate\";
        private const string WholeYearBreakMonthVal = @"WholeYearBreakMonth";
        private bool enforceMonths = false;
        private bool wholeYear = false;
        private string wholeYearBreakMonth;
        private bool exactly12Months = false;
        private int _baseYear = 2000;
        /// <summary>
        /// Global indices of the range's ends; getMonthInd yields -1 for an absent or malformed
        /// stored value.
        /// </summary>
        private int _monthIndFirst;
        private int _monthIndLast;
        /// <summary>
        /// Slots in the month list, null padding included; ClearDates resets it to 24.
        /// </summary>
        private int _numMonths = 24;
        private Velneto.PM.AppObjects.PricingHelper _pricingHelper;
        private Velneto.PM.MIKEObjects.MIKE _mike;
        private Velneto.PM.MIKEObjects.IMultiPageProductInstance _mp;
        /// <summary>
        /// First and last indices backed by a real product page, set by getAllMonths; used to keep
        /// a duplex bundle inside real months.
        /// </summary>
        private int _firstRealMonth;
        /// <summary>
        /// Cache for isDuplex: -1 not yet checked, 0 no, 1 yes.
        /// </summary>
        private int _isDuplex = -1;
        /// <summary>
        /// Filled by isDuplex; while -1, every check on _bundleSizeInMonths &gt; 0 stays off.
        /// </summary>
        private int _bundleSizeInMonths = -1;
        private int _bundleSizeInPages = -1;
        private int _lastRealMonth = 23;

        public FormSelectMonthController( Navigator navigator ) : base( navigator )
		{
		}

        /// <summary>
        /// Set by CheckCalType for ThisYear and NextYear, where both ends are already fixed and
        /// ShouldShowForm can move on without showing the form.
        /// </summary>
        private bool _skipForm = false;
        public bool SkipForm()
        {
            return _skipForm;
        }


        /// <summary>
        /// Resets the mode flags from State's SelectionValue. _baseYear is set to the current year
        /// first, so getMonthInd reads the stored first month relative to it. 12Month fixes the
        /// last month eleven after the first; ThisYear and NextYear drop any built product and
        /// store months 0-11 or 12-23 as both ends. Freeform and unknown values leave every flag
        /// false.
        /// </summary>
        public void CheckCalType()
        {
            DateTime now = DateTime.Now;
            string selectionValue = (string)base.State["SelectionValue"];
            int frontYear = now.Year;
            _baseYear = now.Year;
            enforceMonths = wholeYear = exactly12Months = _skipForm = false;
            if (!FirstMonth)
            {
                this._monthIndFirst = getMonthInd("CALENDARFIRSTMONTH");
            }
            switch (selectionValue)
            {
                // Only on the last-month step: a first index of 3 (month 04) gives a last index of
                // 14, stored as month 03 of the following year.
                case "12Month":
                    enforceMonths = true;
                    exactly12Months = true;
                    if (FirstMonth == false)
                    {
                        this._monthIndLast = this._monthIndFirst + 11;
                        storeDate(false);
                    }
                    break;
                case "ThisYear":
                    undoMPProduct();
                    wholeYear = true;
                    _skipForm = true;
                    // _baseYear equals now.Year at this point, so this is always 0 and the range
                    // is months 0-11.
                    _yearInd = now.Year - _baseYear;
                    _monthInd = _yearInd * 12;
                    this._monthIndFirst = _monthInd;
                    this._monthIndLast = _monthInd + 11;
                    storeDate(false);
                    storeDate(true);
                    break;
                case "NextYear":
                    undoMPProduct();
                    wholeYear = true;
                    frontYear++;
                    _skipForm = true;
                    // Always 1 here, giving months 12-23.
                    _yearInd = now.Year - _baseYear + 1;
                    _monthInd = _yearInd * 12;
                    this._monthIndFirst = _monthInd;
                    this._monthIndLast = _monthInd + 11;
                    storeDate(false);
                    storeDate(true);
                    break;
                case "Freeform":
                    break;
            }
        }

        /// <summary>
        /// Reads the MonthRangeBeforeProductSelection config flag once per controller, default
        /// false, and caches it in the nullable field.
        /// </summary>
        public bool bStaticMonths
        {
            get
            {
                if (MonthRangeBeforeProductSelection == null)
                {
                    MonthRangeBeforeProductSelection = Cfg.GetBool(CalendarAppPrivateKey, MonthRangeBeforeProductSelectionVal, false);
                }
                return (bool)MonthRangeBeforeProductSelection;
            }
        }
        bool? MonthRangeBeforeProductSelection = null;
        private const string MonthRangeBeforeProductSelectionVal = @"MonthRangeBeforeProductSelection";

        /// <summary>
        /// Sets the indices and page for the step about to be shown. isDuplex runs first so the
        /// bundle sizes are loaded before they are tested. With no stored first month a default
        /// comes from the clock, is clamped into the list and, for duplex bundles, is shifted so
        /// the whole bundle ends by _lastRealMonth.
        /// </summary>
        public void EnteringForm()
        {
            DateTime now = DateTime.Now;

            isDuplex();
            undoMPProduct();
            this._monthIndFirst = this._monthInd = getMonthInd("CALENDARFIRSTMONTH");
            this._monthIndLast = getMonthInd("CALENDARLASTMONTH");
            if (this._monthInd < 0)
            {
                if (!this.WholeYear)
                {
                    // With the base year equal to the current year and the current month 3, the
                    // index is 3, the label for month 04.
                    this._monthInd = (now.Year - this._baseYear) * 12 + now.Month;
                }
                else
                {
                    _yearInd = now.Year - _baseYear;
                    // From the configured break month on (7 when unset), the default whole year is
                    // the following one.
                    if (now.Month >= WholeYearBreakMonth)
                    {
                        _yearInd++;
                    }
                    if (_yearInd < 0)
                    {
                        _yearInd = 0;
                    }
                    else if (_yearInd >= _numYears)
                    {
                        _yearInd = _numYears - 1;
                    }
                    this._monthInd = _yearInd * 12;
                    this._monthIndFirst = this._monthInd;
                    this._monthIndLast = this._monthInd + 11;
                }
                if (this._monthInd < 0)
                {
                    this._monthInd = 0;
                }
                else if (this._monthInd > this._numMonths - 1)
                {
                    this._monthInd = this._numMonths - 1;
                }
                if (isDuplex() && _bundleSizeInMonths > 0)
                {
                    // Example: bundle of 12, last real month 23, start 15: 15 + 11 >= 23, so start
                    // moves to 23 - 11 = 12, but never below _firstRealMonth.
                    if (this._monthInd + _bundleSizeInMonths - 1 >= _lastRealMonth)
                    {
                        this._monthInd = _lastRealMonth - (_bundleSizeInMonths - 1);
                        if (this._monthInd < this._firstRealMonth)
                        {
                            this._monthInd = this._firstRealMonth;
                        }
                    }
                }
                this._monthIndFirst = this._monthInd;
            }
            if (isDuplex() && _bundleSizeInMonths > 0)
            {
                // A missing or earlier last month becomes the end of one bundle from the first,
                // capped at _lastRealMonth.
                if (_monthIndLast < 0 || _monthIndLast < _monthInd)
                {
                    _monthIndLast = _monthIndFirst + (_bundleSizeInMonths - 1);
                    if (_monthIndLast > _lastRealMonth)
                    {
                        _monthIndLast = _lastRealMonth;
                    }
                }
            }
            if (!_firstMonth)
            {
                if (isDuplex() && _bundleSizeInMonths > 0)
                {
                    _monthInd = _monthIndLast;
                }
                else if (_monthIndLast == -1 || _monthIndLast < this._monthInd)
                {
                    // Without a usable last month the default is the twelfth month of the first
                    // month's year: index 14 gives 11 + 12 = 23.
                    this._monthIndLast = this._monthInd = (11 + (this._monthInd / 12) * 12);
                }
                else
                {
                    _monthInd = _monthIndLast;
                }
            }

            // Whole-year mode pages through years twelve at a time, so its page comes from
            // _yearInd.
            if (!this.WholeYear)
            {
                this._curPage = this._monthInd / 12;
            }
            else
            {
                this._curPage = this._yearInd / 12;
            }
        }

        /// <summary>
        /// Builds month labels starting at calendar month startMonth of _baseYear. 24 are made,
        /// except on the freeform last-month step, where the count grows with the first month's
        /// year: first index 14 gives 36 + 12 = 48. MonthGeneration throws
        /// ArgumentOutOfRangeException when startMonth is outside 1-12 or _baseYear is not after
        /// 2000.
        /// </summary>
        public ArrayList GetGeneratedMonths(int startMonth)
        {
            int generate = 24;
            ArrayList list = new ArrayList();

            if (!FirstMonth && !WholeYear && !Exactly12Months)
            {
                generate = 36 + (_monthIndFirst / 12) * 12;
            }
            MonthGeneration monthGeneration = new MonthGeneration(startMonth, _baseYear, generate);

            base.State["first-month-index"] = 1;
            if (0 >= generate)
            {
                _numMonths = 0;
            }
            else
            {
                foreach (string month in monthGeneration)
                {
                    list.Add(month);
                }
            }

            return list;
        }

        /// <summary>
        /// Builds the month list from State's product-selection-list: nulls before the first real
        /// month, one label (localized month name plus year) per month, then nulls to fill the last
        /// year to twelve. It resets _baseYear, _firstRealMonth, _lastRealMonth and _numMonths, so
        /// indices read before and after it refer to different base years. Without a list it
        /// returns an empty list and sets _numMonths to 0.
        /// </summary>
        public ArrayList getAllMonths()
        {
            ArrayList result = new ArrayList();

            Velneto.RetailPlatform.ProductSupport.ProductSelectionList productSelectionList = base.State["product-selection-list"] as Velneto.RetailPlatform.ProductSupport.ProductSelectionList;
            if (productSelectionList != null)
            {
                // Each duplex SortOrder is read as year * 1000 plus a three-digit part whose upper
                // digits give the page, used as the month number; only parts ending in 1 and up to
                // 130 become labels, and a part above 130 ends the months.
                if (isDuplex())
                {
                    _baseYear = 0;
                    _numMonths = 0;
                    for (int ix = 0; ix < productSelectionList.Count; ix++)
                    {
                        int sortorder = productSelectionList.Item(ix).SortOrder;
                        int month = sortorder % 1000;
                        int pageno = month / 10;
                        // The first month item fixes the base year and prepends page - 1 nulls:
                        // part 31 gives page 3, two nulls, then the label for month 03.
                        if (_baseYear == 0 && month >= 10 && month % 10 == 1)
                        {
                            _baseYear = sortorder / 1000;
                            _firstRealMonth = pageno - 1;
                            base.State["first-month-index"] = ix - 1;
                            for (int i = 0; i < (month / 10) - 1; i++)
                            {
                                result.Add(null);
                            }
                        }
                        if (month % 10 == 1 && month <= 130)
                        {
                            string monthstr = pageno.ToString();
                            if (monthstr.Length == 1)
                            {
                                monthstr = "0" + monthstr;
                            }
                            int year = sortorder / 1000;
                            string monthyear = MediaSupport.Instance.GetTextString("Common.Month" + monthstr) + " " + year.ToString();
                            result.Add(monthyear);
                        }
                        else if (month > 130)
                        {
                            // Check last item in result list
                            _lastRealMonth = result.Count - 1;
                            // Pads to a whole year: with 14 entries, 13 % 12 + 1 = 2, so 10 nulls
                            // make 24; with 12 entries none are added.
                            int yearmod12 = 12 - ((result.Count - 1) % 12 + 1);
                            for (int i = 0; i < yearmod12; i++)
                            {
                                result.Add(null);
                            }
                            _numMonths = result.Count;
                            break;
                        }
                    }
                    // Reached when no part above 130 stopped the loop; the same padding then
                    // applies.
                    if (_numMonths == 0)
                    {
                        // Check last item in result list
                        _lastRealMonth = result.Count - 1;
                        int yearmod12 = 12 - ((result.Count - 1) % 12 + 1);
                        for (int i = 0; i < yearmod12; i++)
                        {
                            result.Add(null);
                        }
                        _numMonths = result.Count;
                    }
                }
                else
                {
                    // The second item's SortOrder is read as year * 100 + month, so month 3
                    // prepends two nulls; each item after the first then gives one month, counting
                    // on across year ends.
                    int firstDuration = productSelectionList.Item(1).SortOrder;
                    _baseYear = firstDuration / 100;
                    int monthsdiff = firstDuration - _baseYear * 100;
                    _firstRealMonth = monthsdiff - 1;
                    int count = productSelectionList.Count - 1;
                    for (int i = 0; i < monthsdiff - 1; i++)
                    {
                        result.Add(null);
                    }
                    for (int i = monthsdiff - 1; i < count + monthsdiff - 1; i++)
                    {
                        int month = i % 12 + 1;
                        string monthstr = month.ToString();
                        if (monthstr.Length == 1)
                        {
                            monthstr = "0" + monthstr;
                        }
                        // i runs on from the start slot, so i = 14 is month 03 of _baseYear + 1.
                        int year = _baseYear + i / 12;
                        string monthyear = MediaSupport.Instance.GetTextString("Common.Month" + monthstr) + " " + year.ToString();
                        result.Add(monthyear);
                    }
                    // Check last item in result list
                    _lastRealMonth = result.Count - 1;
                    int yearmod12 = 12 - ((result.Count - 1) % 12 + 1);
                    for (int i = 0; i < yearmod12; i++)
                    {
                        result.Add(null);
                    }
                    _numMonths = result.Count;
                }
            }
            else
            {
                _numMonths = 0;
            }
            return result;
        }

        /// <summary>
        /// Lists each year with at least eleven counted months in a row and sets _numYears. The
        /// counter starts at 0 for the first year's run but at 1 for later runs, so a full year
        /// reaches 11 in the first case and 12 afterwards; the threshold of 11 accepts both. Null
        /// slots give an empty year string and form runs of their own.
        /// </summary>
        public ArrayList getAllYears(ArrayList months)
        {
            ArrayList result = new ArrayList();
            bool first = false;
            string yearval = "2000";
            int something = 0;

            foreach (String m in months)
            {
                string year = GetYearFromMonth(m);
                if (year == yearval)
                {
                    something++;
                }
                else if (first)
                {
                    if (something >= 11)
                    {
                        result.Add(yearval);
                        yearval = year;
                        something = 1;
                    }
                    else
                    {
                        yearval = year;
                        something = 1;
                    }
                }
                else
                {
                    yearval = year;
                    first = true;
                }
            }
            if (something >= 11)
            {
                result.Add(yearval);
            }

            _numYears = result.Count;
            return result;
        }

        /// <summary>
        /// Takes the four characters after the last space; null or too-short input falls to the
        /// empty catch and yields an empty string.
        /// </summary>
        private string GetYearFromMonth(string month)
        {
            string year = "";
            try
            {
                year = month.Substring(month.LastIndexOf(' ') + 1, 4);
            }
            catch
            {
            }
            return year;
        }

        /// <summary>
        /// Moves the selection to radio position newPos on the current page and returns the old
        /// selection's position on that page, outside 0-11 when it was on another page: page 1, old
        /// index 15, click 2 returns 3 and selects 14. Whole-year mode works on years and stores
        /// both ends; otherwise only the end this step picks is stored.
        /// </summary>
        public int doRadioClick(int newPos)
        {
            int result = 0;
            if (this.WholeYear)
            {
                result = (this._yearInd - 12 * this._curPage);
                this._yearInd = newPos + 12 * this._curPage;
                this._monthIndFirst = this._yearInd * 12;
                this._monthIndLast = this._monthIndFirst + 11;
                storeDate(true);
                storeDate(false);
                return result;
            }

            result = (this._monthInd - 12 * this._curPage);
            this._monthInd = newPos + 12 * this._curPage;
            if (this._firstMonth)
            {
                this._monthIndFirst = _monthInd;
            }
            else
            {
                this._monthIndLast = _monthInd;
            }
            storeDate();

            return result;
        }

        public int CurrentPage
        {
            get
            {
                return _curPage;
            }
            set
            {
                _curPage = value;
            }
        }

        public bool FirstMonth
        {
            get
            {
                return _firstMonth;
            }
            set
            {
                _firstMonth = value;
            }
        }

        /// <summary>
        /// Position 5 on page 2 is global index 29.
        /// </summary>
        public int toGlobalInd(int ind)
        {
            return ind + _curPage * 12;
        }

        public bool isChecked(int ind)
        {
            int global = toGlobalInd(ind);

            if (!this.WholeYear)
            {
                return global == this._monthInd;
            }
            else
            {
                return global == this._yearInd;
            }
        }

        /// <summary>
        /// Everything is open on the first-month step and in whole-year or 12-month mode; otherwise
        /// the last month must lie within 24 months starting at the first, so first 14 allows
        /// 14-37.
        /// </summary>
        public bool isEnabled(int ind)
        {
            if (_firstMonth) return true;

            if (this.WholeYear || this.Exactly12Months)
            {
                return true;
            }
            int global = toGlobalInd(ind);
            return (global >= _monthIndFirst && global < _monthIndFirst + 24);
        }

        /// <summary>
        /// Checks once per controller and caches the answer. Bundle sizes are read for any product
        /// in State, but only an ID containing duplex in any case counts as duplex; if
        /// CURRENTPRODUCTID is absent on the first call the answer stays false for this instance. A
        /// 26-page bundle gives (26 - 2) / 2 = 12 months.
        /// </summary>
        private bool isDuplex()
        {
            if (_isDuplex == -1)
            {
                _isDuplex = 0;

                if (base.State.Contains("CURRENTPRODUCTID"))
                {
                    string currentproductid = (string)base.State["CURRENTPRODUCTID"];
                    _bundleSizeInPages = PhotoBookHelper.Instance.Current_PagesPerDuplexProduct(currentproductid);
                    _bundleSizeInMonths = (_bundleSizeInPages - 2) / 2;
                    if (currentproductid.ToLower().IndexOf(@"duplex") >= 0)
                    {
                        _isDuplex = 1;
                    }
                }
            }
            return (_isDuplex == 1);
        }

        public bool WholeYear
        {
            get
            {
                return this.wholeYear;
            }
        }
        public bool Exactly12Months
        {
            get
            {
                return this.exactly12Months;
            }
        }

        /// <summary>
        /// Read from config on every access, default 7; int.Parse throws on a non-numeric value.
        /// </summary>
        public int WholeYearBreakMonth
        {
            get
            {
                this.wholeYearBreakMonth = Velneto.RetailPlatform.Config.Cfg.GetString(CalendarAppPrivateKey, WholeYearBreakMonthVal, "7");
                return int.Parse(wholeYearBreakMonth);
            }
        }

        /// <summary>
        /// The first access fetches the pricing-helper business object from the task session; later
        /// accesses call Refresh before Total is read.
        /// </summary>
        public string FormattedOrderTotal
        {
            get
            {
                if (_pricingHelper == null)
                {
                    ISession taskSession = SessionManager.Instance.GetTaskSession(base.State.TaskId);

                    _pricingHelper = (PricingHelper)taskSession.GetBusinessObject("pricing-helper");
                }
                else
                {
                    _pricingHelper.Refresh();
                }

                decimal orderTotal = _pricingHelper.Total;

                return PricingHelper.FormatAmount(orderTotal);
            }
        }

        /// <summary>
        /// Going back from the first-month step clears both stored months; a built product is
        /// dropped in every case before the base navigation.
        /// </summary>
        public override void HandlePrevious()
        {
            if (_firstMonth)
            {
                ClearDates();
            }
            undoMPProduct();
            base.HandlePrevious();
        }

        /// <summary>
        /// Stores this step's end of the range, or both ends in whole-year mode, before moving on;
        /// the product is dropped only on the first-month step.
        /// </summary>
        public override void HandleAction()
        {
            if (_firstMonth)
            {
                undoMPProduct();
            }
            if (!WholeYear)
            {
                storeDate();
            }
            else
            {
                storeDate(false);
                storeDate(true);
            }
            base.HandleAction();
        }

        /// <summary>
        /// Leaves via continue when the application name lacks calendar in any case, and when
        /// whole-year or 12-month mode has its range fixed, either on the last-month step or
        /// because CheckCalType set the skip flag. For duplex the indices are reloaded from State
        /// first. Otherwise the form is shown.
        /// </summary>
        public virtual Microsoft.ApplicationBlocks.UIProcess.ViewChange ShouldShowForm()
        {
            string appname = (string)(object)base.State["application-name"];
            if (!appname.ToLower().Contains(@"calendar"))
            {
                // This is the exit back to the woz stuff
                Redirect(@"continue");
                return Microsoft.ApplicationBlocks.UIProcess.ViewChange.RedirectToReferral;
            }
            if ((WholeYear || Exactly12Months) && (!FirstMonth || SkipForm()))
            {
                if (isDuplex())
                {
                    this._monthIndFirst = this._monthInd = getMonthInd("CALENDARFIRSTMONTH");
                    this._monthIndLast = getMonthInd("CALENDARLASTMONTH");
                }
                base.Navigator.Redirect(@"continue");
                return Microsoft.ApplicationBlocks.UIProcess.ViewChange.RedirectToReferral;
            }
            return Microsoft.ApplicationBlocks.UIProcess.ViewChange.None;
        }
        public bool ShowOrderTotal
        {
            get
            {
                return isDuplex() && Velneto.PM.AppObjects.PricingHelper.PricingEnabled;
            }
        }
        /// <summary>
        /// Without a built product nothing happens; otherwise the mike object is fetched if needed,
        /// the product is removed and then deleted with each failure ignored on its own, and the
        /// reference is cleared.
        /// </summary>
        private void undoMPProduct()
        {
            if (_mp == null)
            {
                return;
            }

            if (_mike == null)
            {
                ISession taskSession = SessionManager.Instance.GetTaskSession(base.State.TaskId);

                _mike = (taskSession.GetBusinessObject("mike") as MIKE);
            }

            try
            {
                _mike.RemoveProduct(_mp);
            }
            catch (Exception)
            {
            }

            try
            {
                _mike.DeleteProduct(_mp);
            }
            catch (Exception)
            {
            }
            _mp = null;
        }
        /// <summary>
        /// Creates a product for CURRENTPRODUCTID in the session's MIKE object with quantity 1,
        /// adds it and puts it in State as current-product-instance, then adds one page per
        /// selection item that falls in the chosen range. On the first-month step with a bundle it
        /// first fills in a missing or earlier last month, writing it to State only if one was
        /// already stored.
        /// </summary>
        private void makeMPProduct()
        {
            if (_mike == null)
            {
                ISession taskSession = SessionManager.Instance.GetTaskSession(base.State.TaskId);
                _mike = (taskSession.GetBusinessObject("mike") as MIKE);
            }
            string currentproductid = (string)base.State["CURRENTPRODUCTID"];
            string mediatype = (string)base.State["media-type"];
            string appname = (string)base.State["application-name"];
            int oldfirst;
            if (_firstMonth)
            {
                // oldfirst receives the stored last month index, -1 when none.
                oldfirst = getMonthInd("CALENDARLASTMONTH");
                // needed for service (non-static) calendar
                if (_bundleSizeInMonths > 0)
                {
                    if (oldfirst < 0 || oldfirst < _monthInd)
                    {
                        _monthIndLast = _monthIndFirst + (_bundleSizeInMonths - 1);
                        if (_monthIndLast > _lastRealMonth)
                        {
                            _monthIndLast = _lastRealMonth;
                        }
                        if (oldfirst >= 0)
                        {
                            storeDate(false);
                        }
                    }
                }
            }


            string dest = "";
            string[] destsAvailable;

            // A missing Destination makes the cast give null and Equals throw, which the empty
            // catch turns into false.
            bool forturbo = false;
            try
            {
                string destination = (string)base.State["Destination"];
                if (destination.Equals(@"BehindTheCounterThermal"))
                {
                    forturbo = true;
                }
            }
            catch
            {
            }
            ProductSupportMgr.Mgr.GetProductDestinationsAvailable(currentproductid, mediatype, forturbo, out destsAvailable);

            // The first available destination is used; with none, dest stays empty.
            if (destsAvailable != null && destsAvailable.Length > 0)
            {
                dest = destsAvailable[0];
            }

            IProductInstance currentProductInstance = this._mike.CreateProduct(currentproductid, dest, mediatype, appname);
            // Default quantity to 1 until spec'ed
            currentProductInstance.Quantity = 1;
            this._mike.AddProduct(currentProductInstance);

            // since we now have a PI allow some products to get more info
            base.State["current-product-instance"] = currentProductInstance;

            // Now copy the product selection list to the page list for the PI
            _mp = currentProductInstance as IMultiPageProductInstance;
            ProductSelectionList list = base.State["product-selection-list"] as ProductSelectionList;
            if (list != null)
            {
                // 7pg + X + 7pg = n
                // 7pg+ 7pg = 14
                int num = 0;
                // Example: first 0, last 13, a 12-month bundle of 26 pages: 14 months, 2 padded,
                // 28 pages.
                int numMonths = _monthIndLast - _monthIndFirst + 1; // i believe this is the number chosen - might include pre/paddd
                int paddedMonths = _bundleSizeInMonths > numMonths ? 0 : numMonths - _bundleSizeInMonths;
                int numpages = _bundleSizeInPages + paddedMonths;
                foreach (ProductSelectionItem psi in list)
                {
                    // Set defaults if null data for pagenumber and monthyear
                    int pagenumber = 0;
                    int monthyear = 0;

                    try 
                    { 
                        int temp = psi.SortOrder;
                        pagenumber = temp % 1000;
                        // pagenumber / 10 is the month counted from 1, so monthyear is the month
                        // index plus one.
                        monthyear = (temp / 1000 - _baseYear) * 12 + pagenumber / 10;
                    }
                    catch(Exception) { continue;}

                    
                    // Month pages (parts 10-130) are skipped unless monthyear - 1 lies between
                    // first and last: with first 0 and last 11, monthyear 1-12 are kept. Other
                    // pages are always kept.
                    if (pagenumber >= 10 && pagenumber <= 130 && (monthyear <= _monthIndFirst || monthyear > _monthIndLast + 1))
                    {
                        continue;
                    }
                    // The flag is true for the first numpages pages added and false after them.
                    _mp.AddPage(psi.ProductID, num < numpages);
                    _mp.CurrentPageIndex = num;
                    IProductInfo5 productinfo = (IProductInfo5)_mp.GetPage();
                    _mp.AddProductInfoToCart(num);

                    num++;
                }
            }
        }
        private void storeDate()
        {
            storeDate(_firstMonth);
        }
        /// <summary>
        /// Writes the first or last index to State as a four-digit year and two-digit month: with
        /// base year Y, index 14 becomes Y + 1 followed by 03. It expects a non-negative index.
        /// </summary>
        private void storeDate(bool firstMonth)
        {
            int ind = _monthIndLast;

            if (firstMonth)
            {
                ind = _monthIndFirst;
            }

            int yearval = _baseYear + (ind / 12);
            int month = (ind % 12) + 1;

            string monthstring = month.ToString();
            if (monthstring.Length == 1)
            {
                monthstring = "0" + monthstring;
            }
            string idstring = yearval.ToString() + monthstring;
            if (firstMonth)
            {
                base.State["CALENDARFIRSTMONTH"] = idstring;
            }
            else
            {
                base.State["CALENDARLASTMONTH"] = idstring;
            }
        }
        private void ClearDates()
        {
            base.State.Remove("CALENDARFIRSTMONTH");
            base.State.Remove("CALENDARLASTMONTH");
            _numMonths = 24;
        }
        /// <summary>
        /// Turns a stored six-character value back into an index relative to the current _baseYear;
        /// a missing, wrong-length or unparsable value gives -1. Month 05 one year after the base
        /// gives 12 + 4 = 16.
        /// </summary>
        private int getMonthInd(string which)
        {
            int result = -1;

            string val = base.State[which] as string;
            if (val != null && val.Length == 6)
            {
                try
                {
                    int year = Int32.Parse(val.Substring(0, 4));
                    int month = Int32.Parse(val.Substring(4));

                    result = (year - _baseYear) * 12 + month - 1;
                }
                catch (Exception)
                {
                }
            }

            return result;
        }
        /// <summary>
        /// Enumerable of localized month labels from a start month and year. Arguments are checked
        /// in the constructor, so bad values throw on creation, not when enumerated.
        /// </summary>
        public class MonthGeneration : IEnumerable
        {
            private int myMonthsToGenerate;
            private int myMonthStart;
            private int myYearStart;
            public MonthGeneration(int monthStart, int yearStart, int monthsToGenerate)
            {
                myMonthStart = monthStart;
                myYearStart = yearStart;
                myMonthsToGenerate = monthsToGenerate;

                if (monthStart <= 0 || monthStart > 12)
                {
                    throw new ArgumentOutOfRangeException(@"monthStart", monthStart, (@"monthStart needs to be between 1 and 12"));
                }

                if (yearStart <= 2000)
                {
                    throw new ArgumentOutOfRangeException(@"yearStart", yearStart, (@"yearStart needs to be greater than 1999"));
                }

                if (monthsToGenerate < 0)
                {
                    throw new ArgumentOutOfRangeException(@"monthsToGenerate", monthsToGenerate, (@"monthsToGenerate needs to be greater than -1"));
                }
            }
            /// <summary>
            /// After month 12 the month wraps to 1 and the year advances: starting at 11 with 3
            /// months yields months 11, 12 and 01 of the next year.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                for (int monthsLeftToGenerate = myMonthsToGenerate,
                        month = myMonthStart,
                        year = myYearStart;
                    monthsLeftToGenerate > 0;
                    monthsLeftToGenerate--,
                        month++)
                {
                    if (month > 12)
                    {
                        year++;
                        month = 1; // loop back to start
                    }

                    string monthstring = month.ToString();
                    if (monthstring.Length == 1)
                    {
                        monthstring = "0" + monthstring;
                    }

                    string complete = MediaSupport.Instance.GetTextString("Common.Month" + monthstring) + " " + year.ToString();

                    yield return complete;
                }

                yield break;
            }
        }
    }
}
