/*
 * Decides whether the calendar-type picker is shown and which choices it offers. ShouldShowForm
 * puts the current and next year into the button labels. It redirects away when the application
 * name lacks "calendar", then removes disabled choices from four parallel arrays (_SaveValues,
 * _ButtonGraphics, _ButtonLabels, _Navigations) based on config flags read by the bIs…Enabled
 * methods. The surviving count is stored in nEnabled, which MenuItemCount, LabelDatabaseKey and
 * ButtonDatabaseKey use as their bound; with exactly one survivor the form redirects straight to
 * it. GoNavigate and GoRedirect record the chosen save value in State["SelectionValue"] before
 * moving on, and two helpers flatten category product lists into enabled items.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;


namespace Velneto.PM.Views.Products
{
    /// <summary>
    /// Controller for the calendar type selection form.
    /// </summary>
	public class FormSelectCalendarTypeController : FormKiosk4UpSelectionController, FormKiosk4UpSelection.IController
	{
        #region constants

        /// <summary>
        /// Config section prefix shared by all three enabler lookups; the three constants below are
        /// the value names read under it.
        /// </summary>
        protected const string MakeCoverSheetKey = "BasicSettingsValues\\";
        protected const string EnforceMonthsVal = "EnforceMonths";
        protected const string WholeYearVal = "WholeYear";
        protected const string FreeFormVal = "FreeFormYear";
        /// <summary>
        /// Count of calendar choices left after ShouldShowForm has pruned the arrays; it is zero
        /// until then, so MenuItemCount is 0 and both key lookups return "" for every index.
        /// </summary>
        protected int nEnabled;

        #endregion //constants

        #region constructors

		public FormSelectCalendarTypeController(Navigator navigator) : base(navigator)
		{
            #region logging inits
                _logger = new LoggingHelper("SelectCalendarTypeController");
            #endregion
		}
        #endregion

        #region public overrides



        public override void EnteringForm()
        {
            base.EnteringForm();
            return;
        }
        /// <summary>
        /// takes care of State and stops
        /// </summary>
        public override ViewChange ShouldShowForm()
        {
            #region try exhaust;

            try
            {
                // The base result is discarded; only this method's own returns decide the view
                // change.
                base.ShouldShowForm();

                string ErrorString = null;
                // If the state entry is absent this is null, and the ToLower call further down
                // throws; the outer catch logs that and rethrows it.
                string ApplicationName = (string)State["application-name"];
                //get soft enablers
                bool bFreeFormCalEnabled = this.bIsFreeFormCalEnabled();
                bool b12MonthCalEnabled = this.bIs12MonthCalEnabled();
                bool bYearlyCalEnabled = this.bIsYearlyCalEnabled();
                // A copy of the whole-year flag, so the ThisYear and NextYear entries are kept or
                // removed together.
                bool bYearlyCalItem = bYearlyCalEnabled;

                // This year and Next year
                try
                {
                    // If now.Year is Y, labels holding the ThisYear token get Y substituted and
                    // those holding NextYear get Y+1.
                    DateTime now = DateTime.Now;
                    int thisYear = now.Year;
                    string ThisYear = thisYear.ToString();
                    thisYear++;
                    string NextYear = thisYear.ToString();

                    for (int itemNum = 0; itemNum < this._ButtonLabels.Length; itemNum++)
                    {
                        // ThisYear is tested first, so a label containing both tokens receives
                        // only the current year.
                        if (_ButtonLabels[itemNum].Contains("ThisYear"))
                        {
                            _ButtonLabels[itemNum] = MediaSupport.Instance.GetTextStringSubst(_ButtonLabels[itemNum], ThisYear);
                        }
                        else if (_ButtonLabels[itemNum].Contains("NextYear"))
                        {
                            _ButtonLabels[itemNum] = MediaSupport.Instance.GetTextStringSubst(_ButtonLabels[itemNum], NextYear);
                        }
                    }
                }
                catch (Exception e)
                {
                    _logger.LogInfo("getting _ButtonLabels from State " + e.ToString());
                    // ErrorString is never assigned, so any failure during substitution clears
                    // _ButtonLabels.
                    if (ErrorString == null)
                    {
                        this._ButtonLabels = null;
                    }
                }


                // Case-insensitive test; applications without "calendar" in their name skip this
                // form and go to the first entry's navigation.
                if (!(ApplicationName.ToLower().Contains("calendar")))
                {
                    GoRedirect(0);
                    return ViewChange.Stop;
                }
    
                // recalculate list of available calendars
                nEnabled = 0;
                // Walks from the end so that removing entry i only shifts entries already visited;
                // a forward walk would skip the entry moved into the removed slot.
                for (int itemNum = this._SaveValues.Length - 1; itemNum >= 0; itemNum--)
                {
                    bool UnZap = false;
                    // Save values other than these four leave UnZap false and are always kept.
                    switch (this._SaveValues[itemNum])
                    {
                        case "ThisYear":
                            // UnZap means remove. For gifting applications ThisYear, NextYear and
                            // 12Month are kept whatever their flags say, while FreeForm is always
                            // removed.
                            UnZap = ((bYearlyCalEnabled == false) && (false == ApplicationName.ToLower().Contains("gifting")));
                            break;
                        case "NextYear":
                            UnZap = ((bYearlyCalItem == false) && (false == ApplicationName.ToLower().Contains("gifting")));
                            break;
                        case "FreeForm":
                            UnZap = ((bFreeFormCalEnabled == false) || (true == ApplicationName.ToLower().Contains("gifting")));
                            break;
                        case "12Month":
                            UnZap = ((b12MonthCalEnabled == false) && (false == ApplicationName.ToLower().Contains("gifting")));
                            break;
                    }
                    if (UnZap == true)
                    {
                        this.MoveCalEntriesDown(itemNum);
                        // Stops once nothing is left; nEnabled then becomes 0, which is not 1, so
                        // the method falls through to Replace with no entries.
                        if (this._SaveValues.Length == 0)
                        {
                            break;
                        }
                    }
                }
                nEnabled = this._SaveValues.Length;
                // With a single choice there is nothing to ask, so the user is redirected to it
                // directly.
                if (1 == nEnabled)
                {
                    GoRedirect(0);
                    return ViewChange.Stop;
                }
            }
            catch (Exception ex)
            {
                // The failure is logged, then propagated to the caller rather than being turned
                // into a view change.
                _logger.LogWarn("ShouldShowForm: exception: {0}", ex.ToString());
                throw ex;
            }
			#endregion//try exhaust
            // If at lease one is enabled, spit back success.
            return ViewChange.Replace;
		
		}

        /// <summary>
		/// Returns the label name for the label databasing key (ie. i18N).
		/// </summary>
		/// <param name="index"> tile number </param>
		/// <returns> db key </returns>
        public string LabelDatabaseKey(int index)
		{
			// Bounded by nEnabled, not by the array length, so indexes beyond the pruned count
			// return "".
			if (MenuItemCount>index)
			{
				return this._ButtonLabels[index];
			}
			return "";
		}

		/// <summary>
		/// Returns the softwareconfig.xml db key for the button.
		/// </summary>
		/// <param name="index">index</param>
		/// <returns>db key</returns>
		public string ButtonDatabaseKey(int index)
		{
			if (MenuItemCount>index)
			{
				return this._ButtonGraphics[index];
			}
			return "";
		}

		/// <summary>
		/// This is a mini-abstraction to setup tiles
		/// containing structural based information instead
		/// of being data driven.
		/// </summary>
		public int MenuItemCount
		{
            get
            {
                return nEnabled;
            }
		}

        /// <summary>
        /// GoNavigate overriden for go by index
        /// </summary>
        public override bool GoNavigate(int index)
        {
            // The index must be valid for both arrays; the method returns false whether or not it
            // navigated.
            if ((this._SaveValues != null) &&
				(this._SaveValues.Length > index) &&
				(this._Navigations != null) &&
				(this._Navigations.Length > index))
			{
                // The selection is stored before navigating, so the next view can read which
                // calendar type was chosen.
                base.State["SelectionValue"] = this._SaveValues[index];
                Navigate(this._Navigations[index]);
            }
			return false;
        }
        /// <summary>
        /// GoRedirect overriden for go by index
        /// </summary>
        public override bool GoRedirect(int index)
        {
            if ((this._SaveValues != null) &&
				(this._SaveValues.Length > index) &&
				(this._Navigations != null) &&
				(this._Navigations.Length > index))
			{
                // The same as GoNavigate, but uses Redirect; ShouldShowForm uses it to bypass the
                // form.
                base.State["SelectionValue"] = this._SaveValues[index];
                Redirect(this._Navigations[index]);
            }
			return false;
        }

        #endregion public overrides

        #region protected overrides
        /// <summary>
        /// Removes entry zap from all four parallel arrays by shifting later entries one slot left,
        /// then shrinking each array by one. Example: ["A","B","C"] with zap 1 becomes
        /// ["A","C","C"], then ["A","C"]. Calling it on an empty _SaveValues gives a size of -1,
        /// which Array.Resize rejects with an exception.
        /// </summary>
        protected void MoveCalEntriesDown(int zap)
        {
            int ii;
            // The last entry needs no shifting; the resize alone drops it.
            if (zap < (this._SaveValues.Length - 1)) // is not the last entry
            {
                for (ii = zap; ii < (this._SaveValues.Length - 1); ii++)
                {
                    this._SaveValues[ii] = this._SaveValues[ii + 1];
                    this._ButtonGraphics[ii] = this._ButtonGraphics[ii + 1];
                    this._ButtonLabels[ii] = this._ButtonLabels[ii + 1];
                    this._Navigations[ii] = this._Navigations[ii + 1];
                }
            }
            int newSize = this._SaveValues.Length-1;
            Array.Resize<string>(ref this._SaveValues, newSize);
            Array.Resize<string>(ref this._ButtonGraphics, newSize);
            Array.Resize<string>(ref this._ButtonLabels, newSize);
            Array.Resize<string>(ref this._Navigations, newSize);
        }

        /// <summary>
        /// Defaults to "Yes", so a missing setting or a lookup exception leaves free-form enabled;
        /// any value other than exactly "Yes" (the comparison is ordinal and case-sensitive)
        /// disables it.
        /// </summary>
        protected virtual bool bIsFreeFormCalEnabled()
        {
            bool bIsEnabled = true; 
            try
            {
                if ("Yes" == Cfg.GetString(MakeCoverSheetKey, FreeFormVal, "Yes"))
                {
                    return bIsEnabled;
                }
            }
            catch
            {
                return bIsEnabled;
            }
            bIsEnabled = false;
            return bIsEnabled;
        }

        /// <summary>
        /// Enabled only when EnforceMonths reads exactly "Yes"; a missing value or an exception
        /// gives false.
        /// </summary>
        protected virtual bool bIs12MonthCalEnabled()
        {
            bool bIsEnabled = false;

            try
            {
                if ("Yes" == Cfg.GetString(MakeCoverSheetKey, EnforceMonthsVal, "No"))
                {
                    bIsEnabled = true;
                }
                return bIsEnabled;
            }
            catch
            {
                return bIsEnabled;
            }
        }
        /// <summary>
        /// Enabled only when WholeYear reads exactly "Yes"; a missing value or an exception gives
        /// false.
        /// </summary>
        protected virtual bool bIsYearlyCalEnabled()
        {
            bool bIsEnabled = false; 

            try
            {
                if ("Yes" == Cfg.GetString(MakeCoverSheetKey, WholeYearVal, "No"))
                {
                    bIsEnabled = true;
                }
                return bIsEnabled;
            }
            catch
            {
                return bIsEnabled;
            }
        }
        /// <summary>
        /// Filters curProd in place: each ProductSelectionList under the named categories is
        /// replaced by a new list holding only its enabled items, and lists left empty are removed.
        /// Every name in cat must be a key in curProd, or the indexer throws.
        /// </summary>
        protected virtual void PareDisabledBorders(ArrayList cat, ref Dictionary<string, ArrayList> curProd)
        {

            if (cat.Count == 0 || curProd.Count == 0)
                return;
            //"Collapse" the native "Categories/ProductList" structure into 
            //1 ProductSelectionList
            foreach (string cName in cat)
            {
                ArrayList cats = curProd[cName];
                for (int i=0; i < cats.Count;i++ )
                {
                    ProductSelectionList p = new ProductSelectionList();
                    ProductSelectionList xp = cats[i] as ProductSelectionList;
                    foreach (ProductSelectionItem xps in xp)
                    {
                        if (xps.Enabled)
                        {
                            p.Add(xps);
                        }
                    }
                    // An entry with at least one enabled item is swapped for the filtered list;
                    // the original list object is not modified.
                    if (p.Count > 0)
                        cats[i] = p; 
                    else
                    {
                        cats.RemoveAt(i);
                        // After RemoveAt the next entry has moved into slot i, so i is stepped
                        // back to examine it.
                        i--;
                    }
                }


            }
        }


        /// <summary>
        /// Utility for CalenderDateView
        /// </summary>
        /// <param name="cat"></param>
        /// <param name="curProd"></param>
        protected ProductSelectionList CollapsedProdSelList(ArrayList cat, Dictionary<string, ArrayList> curProd)
        {
            // Builds one flat list without modifying the inputs, ordered by category order in cat
            // and then by list order; an empty cat returns an empty list.
            ProductSelectionList CollapseProdSelList = new ProductSelectionList();
            //"Collapse" the native "Categories/ProductList" structure into 
            //1 ProductSelectionList
            foreach (string cName in cat)
            {
                ArrayList cats = curProd[cName];
                for (int i=0; i < cats.Count;i++ )
                {
                    ProductSelectionList xp = cats[i] as ProductSelectionList;
                    foreach (ProductSelectionItem xps in xp)
                    {
                        if (xps.Enabled)
                        {
                            CollapseProdSelList.Add(xps);
                        }
                    }
                }
            }
            return CollapseProdSelList;
        }
        #endregion
    }
}
