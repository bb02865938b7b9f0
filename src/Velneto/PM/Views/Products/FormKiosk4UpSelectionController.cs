/*
 * Drives a kiosk selection screen whose buttons each pair a label, a graphic, a navigation target
 * and a value to save. ShouldShowForm reads four comma-separated attributes through the navigator
 * in m_vs into parallel arrays, so SetViewSettings must run before it. The label, graphic and
 * count members then read those arrays by button index. GoNavigate or GoRedirect stores the chosen
 * value in State under "SelectionValue" before moving to the matching target. The lists line up
 * only by position: entry i of each belongs to the same button.
 */
using System;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;


namespace Velneto.PM.Views.Products
{
    public class FormKiosk4UpSelectionController : Microsoft.ApplicationBlocks.UIProcess.KioskFormController , FormKiosk4UpSelection.IController
    {
        protected LoggingHelper _logger = null;

        /// <summary>
        /// Set by SetViewSettings and read by ShouldShowForm to reach the navigator attributes.
        /// </summary>
        public ViewSettings m_vs;

        /// <summary>
        /// Filled by ShouldShowForm from comma-separated attributes and set to null when an
        /// attribute is empty; index i in every array describes the same button.
        /// </summary>
        protected string[] _ButtonGraphics;
        protected string[] _ButtonLabels;

        /// <summary>
        /// The length of _Navigations sets MenuItemCount, so it decides how many buttons exist.
        /// </summary>
        protected string[] _Navigations;
        protected string[] _SaveValues;

		public FormKiosk4UpSelectionController(Navigator navigator) :
			base(navigator)
		{
			_logger = new LoggingHelper("FormKiosk4UpSelectionController");
		}

        #region IController
        public virtual void EnteringForm()
        {
        }

        public virtual void SetViewSettings(Microsoft.ApplicationBlocks.UIProcess.ViewSettings vs)
        {
            m_vs = vs;
        }

        public virtual ViewChange ShouldShowForm()
        {
            // Each list is split on commas with empty entries kept, so "A,,C" gives three entries
            // with an empty middle one.
            string sValue = null;
            // Get the Text
            try
            {
                sValue = m_vs.Navigator.GetAttribute("SelectionTextKey", "");
                if (sValue.Equals(""))
                {
                    _ButtonLabels = null;
                }
                else
                {
                    _ButtonLabels = sValue.Split(',');
                }
            }
            catch (Exception ex)
            {
                _logger.LogInfo("getting _ButtonLabels from State " + ex.ToString());
                if (sValue == null)
                {
                    _ButtonLabels = null;
                }
            }

            // Get the graphic
            try
            {
                sValue = m_vs.Navigator.GetAttribute("SelectionGraphicKey", "");
                if (sValue.Equals(""))
                {
                    _ButtonGraphics = null;
                }
                else
                {
                    _ButtonGraphics = sValue.Split(',');
                }
            }
            catch (Exception ex)
            {
                _logger.LogInfo("getting _ButtonGraphics from State " + ex.ToString());
                if (sValue == null)
                {
                    _ButtonGraphics = null;
                }
            }


            //get the navs 
            try
            {
                sValue = m_vs.Navigator.GetAttribute("SelectionNavigations", "");
                if (sValue.Equals(""))
                {
                    _Navigations = null;
                }
                else
                {
                    _Navigations = sValue.Split(',');
                }
            }
            catch (Exception ex)
            {
                _logger.LogInfo("getting _Navigations from State " + ex.ToString());
                if (sValue == null)
                {
                    _Navigations = null;
                }
            }



            //get the values
            try
            {
                sValue = m_vs.Navigator.GetAttribute("SelectionValues", "");
                // When no values are configured, an array of nulls sized to _Navigations gives
                // every button a slot, so GoNavigate stores null for it.
                if (sValue == null || sValue.Equals(""))
                {
                    _SaveValues = new string[_Navigations.Length];
                }
                else
                {
                    _SaveValues = sValue.Split(',');
                }
            }
            catch (Exception ex)
            {
                _logger.LogInfo("getting _SaveValues from State " + ex.ToString());
                if (sValue == null)
                {
                    _SaveValues = null;
                }
            }

            // Always returns ViewChange.None; the call's only effect is loading the arrays.
            return ViewChange.None;
        }


        public virtual  bool GoNavigate(int index)
        {
            // Both the value and navigation lists must reach the index. With three navigations and
            // two values, index 2 neither stores nor navigates.
            if (_SaveValues != null && _SaveValues.Length > index  &&
                _Navigations != null && _Navigations.Length > index)
            {
                State["SelectionValue"] = _SaveValues[index];
                Navigate(_Navigations[index]);
            }
            // Always returns false, whether or not navigation happened.
            return false;                                                     
        }

        /// <summary>
        /// Same checks and State update as GoNavigate, but moves on with Redirect instead of
        /// Navigate.
        /// </summary>
        public virtual bool GoRedirect(int index)
        {
            if (_SaveValues != null && _SaveValues.Length > index &&
                _Navigations != null && _Navigations.Length > index)
            {
                State["SelectionValue"] = _SaveValues[index];
                Redirect(_Navigations[index]);
            }
            return false;
        }

        public String LabelDatabaseKey(int index)
        {
            // The index must be below both the menu count and the label count; otherwise an empty
            // string is returned.
            if (_Navigations != null && MenuItemCount > index && _ButtonLabels != null && _ButtonLabels.Length > index)
            {
                return _ButtonLabels[index];
            }
            return "";
        }

        public String ButtonDatabaseKey(int index)
        {
            // Reads the same graphics entry as ImageDatabaseKey, guarded by the count from
            // _Navigations.
            if (_Navigations != null && MenuItemCount > index && _ButtonGraphics != null)
            {
                return _ButtonGraphics[index];
            }
            return "";
        }

        public String ImageDatabaseKey(int index)
        {
            if (_Navigations != null && MenuItemCount > index && _ButtonGraphics != null)
            {
                return _ButtonGraphics[index];
            }
            return "";
        }

        /// <summary>
        /// Zero until ShouldShowForm has loaded navigations, or when none are configured.
        /// </summary>
        public virtual  int MenuItemCount
        {
            get
            {
                if (_Navigations != null)
                    return _Navigations.Length;
                return 0;
            }
        }
        #endregion
    }
}
