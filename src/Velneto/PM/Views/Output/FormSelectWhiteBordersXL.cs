/*
 * Decides which print finishes, no border or white border, a lab order may use, and records the
 * customer's choice. The constructor reads the task state and the shared "session-state" table. It
 * works out whether the choice must also be stored as a session-wide "global-white-border" value,
 * then builds the option list from the lab settings. ShouldShowForm skips the screen for non-lab
 * media or when only one option exists, and in the second case it selects that option itself.
 * EnteringForm marks the form as displayed so later calls refresh it instead, and HandlePrevious
 * clears that mark.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.Common.Session;

namespace Velneto.PM.Views.Output
{
	/// <summary>
	/// Summary description for FormSelectWhiteBorders.
	/// </summary>
	public class FormSelectWhiteBordersControllerXL : KioskFormController, FormSelectWhiteBordersXL.IController
	{
		protected LoggingHelper _logger;
		protected List<string> _currentProductList;
        private string _whiteBorder;
        private bool _whiteBorderEnabled;
        private Hashtable _sessionState;
        private bool _premPrints;
        private bool _storeGlobalWhiteBorder;
        private bool _useWhiteBorder;

		public FormSelectWhiteBordersControllerXL(Navigator navigator)
			: base(navigator)
		{
			_logger  = new LoggingHelper("FormSelectWhiteBordersControllerXL");
			ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
		    string output = "";
		    string btcDestination = null;
            _sessionState = session.GetBusinessObject("session-state") as Hashtable;
            if (this.State.Contains("output-immediacy"))
            {
                output = (string)this.State["output-immediacy"];
            }

            if (output.Equals("btc") && this.State.Contains("btc-destination"))
            {
                btcDestination = (string) this.State["btc-destination"];
            }
		    // && binds tighter than ||, so storing applies when output is "hours", or when it is
		    // "btc" with destination "btcLab". A missing output-immediacy leaves output as "", and
		    // both tests are false.
		    _storeGlobalWhiteBorder = output.Equals("hours") || btcDestination != null && btcDestination.Equals("btcLab");
            InitializeCurrentProductList();
		}
		
		protected virtual void InitializeCurrentProductList()
		{
            _whiteBorder = LabSettings.Instance.LabOptionWhiteBorder;
		    // White borders are off if this task is marked to bypass them, if the state has no
		    // allows-white-border entry, or if that entry is "false". Only otherwise do the lab
		    // settings decide.
		    if (_sessionState.Contains("bypass-white-border") && _sessionState["bypass-white-border"].Equals(State.TaskId)
		        || !State.Contains("allows-white-border") || (State.Contains("allows-white-border") && "false".Equals((string)State["allows-white-border"])))
		    {
                _whiteBorderEnabled = false;
            } else
		    {
                _whiteBorderEnabled = LabSettings.Instance.LabOptionWhiteBorderEnabled;
            }

		    _currentProductList = new List<string> { };

            if (_whiteBorderEnabled)
            {
                // The setting "AskCustomer" adds both options, NoBorder first, which gives two
                // buttons. "No" or "Yes" adds just one. When white borders are disabled, NoBorder
                // is the only option.
                if (_whiteBorder.Equals("No") || _whiteBorder.Equals("AskCustomer"))
                {
                    _currentProductList.Add("PrintFinish.NoBorder");
                }
                if (_whiteBorder.Equals("Yes") || _whiteBorder.Equals("AskCustomer"))
                {
                    _currentProductList.Add("PrintFinish.WhiteBorder");
                }
            }
            else
            {
                _currentProductList.Add("PrintFinish.NoBorder");
            }
		}
		#region IController Members

        public virtual void EnteringForm()
        {
            State["FormSelectPrintFinish-displayed"] = "true";
            if (_sessionState.Contains("lab-print-option"))
            {
                _premPrints = ((string)_sessionState["lab-print-option"]).Equals("Processing-KPT Premium");
            }
            else
            {
                _premPrints = false;
            }

            // Removes a value left from an earlier pass, so the session holds a white-border
            // choice only after ButtonSelected runs again.
            if (_storeGlobalWhiteBorder && _sessionState.Contains("global-white-border"))
            {
                _sessionState.Remove("global-white-border");
            }
        }

        public override void HandlePrevious()
        {
            State.Remove("FormSelectPrintFinish-displayed");
            base.HandlePrevious();
        }

		public virtual ViewChange ShouldShowForm()
		{
            // Once EnteringForm has run, the form is shown rather than skipped on later calls.
            // HandlePrevious clears this mark, so going back re-runs the checks below.
            if (State.Contains("FormSelectPrintFinish-displayed"))
            {
                return ViewChange.Refresh;
            }

		    string mediaType = (string) State["media-type"];
            if (mediaType == null || !mediaType.Contains("lab"))
            {
                this.Redirect("continue");
                return ViewChange.Renavigate;
            }

            if (_currentProductList.Count > 1)
            {
                return ViewChange.Refresh;
            }
            // A single option needs no choice, so it is selected as index 0 and the flow continues
            // past the form.
            ButtonSelected(0);
            this.Redirect("continue");
            return ViewChange.Renavigate;
		}
	
		public virtual void ButtonSelected(int Index)
		{
		    string printFinish;
		    switch (_currentProductList[Index])
		    {
                case "PrintFinish.NoBorder":
                    printFinish = "NoBorder";
                    _useWhiteBorder = false;
                    break;
                case "PrintFinish.WhiteBorder":
                    printFinish = "WhiteBorder";
                    _useWhiteBorder = true;
                    break;
                default:
                    printFinish = "";
                    _useWhiteBorder = false;
                    break;
            }

			_logger.LogDebug("Print finish = " + printFinish);

            // The flag goes into the session only in the cases worked out in the constructor;
            // otherwise the choice is just logged.
            if (_sessionState != null && _storeGlobalWhiteBorder)
            {
                _sessionState["global-white-border"] = _useWhiteBorder;
            }
            
		}

        /// <summary>
        /// Label and button read the same list entry, and an index at or past the end gives null.
        /// </summary>
        public virtual string LabelDatabaseKey(int index)
        {
            if (index >= _currentProductList.Count)
            {
                return null;
            }

            return _currentProductList[index];
        }

        public virtual String ButtonDatabaseKey(int index)
        {
            if (index >= _currentProductList.Count)
            {
                return null;
            }

            return _currentProductList[index];
        }

        public virtual int ButtonCount
        {
            get
            {
                return _currentProductList.Count;
            }
        }
		#endregion
        protected override string ActionNavigateValue
        {
            get
            {
                return "continue";
            }
        }
	}
}
