/*
 * Works out which print finish choices (matte or glossy, with or without a white border) a lab
 * print order offers, and records the customer's choice in the task's shared session-state table.
 * The constructor reads lab settings and task state, then builds the list of option keys.
 * ShouldShowForm shows the form only when more than one option exists. With a single option it
 * selects that option itself and redirects to "continue". ButtonSelected turns a chosen key into a
 * finish name and stores it under lab-print-finish, with the task id under bypass-print-finish, so
 * later checks skip the form. EnteringForm removes both entries so a new choice replaces the old
 * one.
 */
using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Output
{
    public class FormSelectPrintFinishController : KioskFormController, FormSelectPrintFinish.IController
    {
        #region Private member properties

        protected LoggingHelper _logger;

        /// <summary>
        /// Option keys shown on the form, used both as label and button keys; a button's index here
        /// is the index that ButtonSelected receives.
        /// </summary>
        protected Array _currentProductList;
        /// <summary>
        /// Compared below against "Matte", "Glossy", "AskCustomer" and "No"; task state flags can
        /// override the lab setting.
        /// </summary>
        protected string _printFinish;

        /// <summary>
        /// Compared against "AskCustomer" and "Yes"; any other value leads to lists without a white
        /// border.
        /// </summary>
        private string _whiteBorder;

        /// <summary>
        /// When false, every branch falls back to the list without a white border, whatever
        /// _whiteBorder says.
        /// </summary>
        bool     _whiteBorderEnabled;
        /// <summary>
        /// Task-wide table shared with other forms of the same task; the chosen finish and the
        /// bypass marker are kept here.
        /// </summary>
        Hashtable     sessionState;

        /// <summary>
        /// Set in EnteringForm from the earlier print option; feeds ShowWarning and GetWarningText.
        /// </summary>
        bool _premPrints = false;
        bool _limited = false;

        /// <summary>
        /// True only for "hours" immediacy or a "btc" order sent to "btcLab"; only then is
        /// global-white-border written and cleared.
        /// </summary>
        private bool _storeGlobalWhiteBorder;
        private bool _useWhiteBorder = false;

        #endregion Private member properties

        #region Construction

        public FormSelectPrintFinishController(Navigator navigator)
            : base(navigator)
        {
            // get book keeping items...
            _logger = new LoggingHelper("FormSelectPrintFinishController");

            // The session-state table is fetched once here and reused by every method below.
            ISession lSession = SessionManager.Instance.GetTaskSession(State.TaskId);
            sessionState = lSession.GetBusinessObject("session-state") as Hashtable;

            _limited = LabSettings.Instance.LabOptionDisplayFinishMessage;
            // A "true" disable-finish-warning entry turns the limited message off even when the
            // lab setting asks for it.
            if (State.Contains("disable-finish-warning") && State["disable-finish-warning"].Equals("true"))
                _limited = false;

            _printFinish = LabSettings.Instance.LabOptionPrintFinish;

            // Starts empty rather than null so the Equals calls below still work when
            // output-immediacy is absent.
            string immed = "";
            if (State.Contains("output-immediacy"))
                immed = (string)State["output-immediacy"];

            string btci = null;
            if (immed.Equals("btc") && State.Contains("btc-destination"))
                btci = (string)State["btc-destination"];

            // Example: immediacy "btc" with destination "btcLab" gives true; "btc" with any other
            // destination, or no destination, gives false.
            _storeGlobalWhiteBorder = (immed.Equals("hours") || ((btci != null) && btci.Equals("btcLab")));

            // Must run last, because it reads _printFinish and sessionState, which are set above.
            InitializeCurrentProductList();
        }

        #endregion Construction

        /// <summary>
        /// Virtual so a subclass can build its own list; the result drives ButtonCount, the keys
        /// and ShouldShowForm.
        /// </summary>
        protected virtual void InitializeCurrentProductList()
        {
            if (State.Contains("bypass-print-finish"))
                _printFinish = "No";

            // Runs after the bypass check, so when both flags are present AskCustomer wins.
            if (State.Contains("ask-customer-print-finish"))
                _printFinish = "AskCustomer";

            _whiteBorder = LabSettings.Instance.LabOptionWhiteBorder;

            // The white border is off if it was already bypassed for this task, or if
            // allows-white-border is missing or "false"; only otherwise does the lab setting
            // decide.
            if ((sessionState.Contains("bypass-white-border") && sessionState["bypass-white-border"].Equals(State.TaskId)) ||
                (!State.Contains("allows-white-border")) ||
                 (State.Contains("allows-white-border") && "false".Equals((string)State["allows-white-border"])))
            {
                _whiteBorderEnabled = false;
            }
            else
            {
                _whiteBorderEnabled = LabSettings.Instance.LabOptionWhiteBorderEnabled;
            }

            // All four options stay in place when _printFinish matches none of the four values
            // checked below.
            _currentProductList = new string[] { "PrintFinish.Matte", "PrintFinish.Glossy", "PrintFinish.MatteWhiteBorder", "PrintFinish.GlossyWhiteBorder" };
            // Example: Matte with white border "AskCustomer" and enabled gives two keys, so the
            // form is shown; with "Yes" it gives one key, which is auto-selected.
            if (_printFinish.Equals("Matte"))
            {
                if (_whiteBorder.Equals("AskCustomer") && _whiteBorderEnabled)
                    _currentProductList = new string[] { "PrintFinish.Matte", "PrintFinish.MatteWhiteBorder" };
                else if (_whiteBorder.Equals("Yes") && _whiteBorderEnabled)
                    _currentProductList = new string[] { "PrintFinish.MatteWhiteBorder" };
                else
                    _currentProductList = new string[] { "PrintFinish.Matte" };
            }
            else if (_printFinish.Equals("Glossy"))
            {
                if (_whiteBorder.Equals("AskCustomer") && _whiteBorderEnabled)
                    _currentProductList = new string[] { "PrintFinish.Glossy", "PrintFinish.GlossyWhiteBorder" };
                else if (_whiteBorder.Equals("Yes") && _whiteBorderEnabled)
                    _currentProductList = new string[] { "PrintFinish.GlossyWhiteBorder" };
                else
                    _currentProductList = new string[] { "PrintFinish.Glossy" };
            }
            else if (_printFinish.Equals("AskCustomer"))
            {
                if (_whiteBorder.Equals("AskCustomer") && _whiteBorderEnabled)
                    _currentProductList = new string[] { "PrintFinish.Matte", "PrintFinish.Glossy", "PrintFinish.MatteWhiteBorder", "PrintFinish.GlossyWhiteBorder" };
                else if (_whiteBorder.Equals("Yes") && _whiteBorderEnabled)
                    _currentProductList = new string[] { "PrintFinish.MatteWhiteBorder", "PrintFinish.GlossyWhiteBorder" };
                else
                    _currentProductList = new string[] { "PrintFinish.Matte", "PrintFinish.Glossy" };
            }
            else if (_printFinish.Equals("No"))
            {
                // With no finish choice only the border is asked about; NoBorder and WhiteBorder
                // map to Glossy and GlossyWhiteBorder in ButtonSelected.
                if (_whiteBorder.Equals("AskCustomer") && _whiteBorderEnabled)
                    _currentProductList = new string[] { "PrintFinish.NoBorder", "PrintFinish.WhiteBorder" };
                else if (_whiteBorder.Equals("Yes") && _whiteBorderEnabled)
                    _currentProductList = new string[] { "PrintFinish.GlossyWhiteBorder" };
                else
                    _currentProductList = new string[] { "PrintFinish.Glossy" };
            }
        }

        #region IController
        /// <summary>
        /// The displayed flag makes ShouldShowForm show the form again on a later visit instead of
        /// bypassing it.
        /// </summary>
        public virtual void EnteringForm()
        {
            State["FormSelectPrintFinish-displayed"] = "true";

            // see if premium prints from previous direction
            if (sessionState.Contains("lab-print-option"))
            {
                // Premium is set only when the stored option equals the premium processing value
                // exactly; any other value clears it.
                _premPrints = ((string)sessionState["lab-print-option"]).Equals("Processing-KPT Premium");
            }
            else
            {
                _premPrints = false;
            }

            // clear any previous print finish selection
            sessionState.Remove("bypass-print-finish");
            sessionState.Remove("lab-print-finish");
            // Cleared only in the same case where ButtonSelected writes it.
            if (_storeGlobalWhiteBorder)
            {
                sessionState.Remove("global-white-border");
            }
        }

        public override void HandlePrevious()
        {
            // clear displayed state so when we come back we show form even if bypassing (edge case - tech mode)
            State.Remove("FormSelectPrintFinish-displayed");

            // call inherited previous to allow subclass to handle previous workflow
            base.HandlePrevious();
        }

        /// <summary>
        /// Checks run in order: an earlier display, a non-lab medium, an existing choice, then the
        /// number of options.
        /// </summary>
        public virtual ViewChange ShouldShowForm()
        {
            // check for coming back from other form
            if (State.Contains("FormSelectPrintFinish-displayed"))
            {
                return ViewChange.Yes;
            }

            // bypass if not lab order, cannot determine premium printing override
            string _media = (string)State["media-type"];
            // A missing media-type, or one without "lab", skips the form.
            if (_media == null || _media.Contains("lab") == false)
            {
                this.Redirect("continue");
                return ViewChange.No;
            }


            // bypass if global print option is already set
            if (sessionState["lab-print-finish"] != null ||
                (sessionState["bypass-print-finish"] != null &&
                 sessionState["bypass-print-finish"].Equals(State.TaskId)))
            {
                this.Redirect("continue");
                return ViewChange.No;
            }

            // determine which confirmation dialog to check
            if (_currentProductList.Length > 1)
            {
                return ViewChange.Yes;
            }
            else
            {
                // With a single option, index 0 is chosen so a finish is still recorded without
                // input.
                ButtonSelected(0); // set only choice as proper finish
                this.Redirect("continue");
                return ViewChange.No;
            }
        }

        /// <summary>
        /// Index must be below ButtonCount, since GetValue throws on an index outside the array.
        /// </summary>
        public virtual void ButtonSelected(int Index)
        {
            string sze;
            _useWhiteBorder = false;

            switch (_currentProductList.GetValue(Index).ToString())
            {
                case "PrintFinish.GlossyWhiteBorder":
                    sze = "GlossyWhiteBorder";
                    _useWhiteBorder = true;
                    break;
                case "PrintFinish.Glossy":
                    sze = "Glossy";
                    break;
                case "PrintFinish.MatteWhiteBorder":
                    sze = "MatteWhiteBorder";
                    _useWhiteBorder = true;
                    break;
                case "PrintFinish.Matte":
                    sze = "Matte";
                    break;
                // NoBorder and WhiteBorder store glossy finish names, so the "No" finish case
                // still records a finish.
                case "PrintFinish.NoBorder":
                    sze = "Glossy";
                    break;
                case "PrintFinish.WhiteBorder":
                    sze = "GlossyWhiteBorder";
                    _useWhiteBorder = true;
                    break;
                default:
                    // An unknown key stores an empty finish string.
                    sze = "";
                    break;
            }

            _logger.LogDebug("Print finish = " + sze);

            if (sessionState != null)
            {
                // Storing the task id is what makes ShouldShowForm bypass the form for this task.
                sessionState["bypass-print-finish"] = State.TaskId;
                sessionState["lab-print-finish"] = sze;
                if (_storeGlobalWhiteBorder)
                {
                    sessionState["global-white-border"] = _useWhiteBorder;
                }
            }
        }

        /// <summary>
        /// An index at or past the end returns null; otherwise the option key itself is the
        /// database key.
        /// </summary>
        public virtual string LabelDatabaseKey(int index)
        {
            if (index >= _currentProductList.Length)
                return null;
            string prod = _currentProductList.GetValue(index).ToString();
            return prod;
        }

        public virtual string ButtonDatabaseKey(int index)
        {
            if (index >= _currentProductList.Length)
                return null;
            string prod = _currentProductList.GetValue(index).ToString();
            return prod;
        }

        public virtual int ButtonCount
        {
            get { return _currentProductList.Length; }
        }

        /// <summary>
        /// True if either the premium notice or the limited message applies.
        /// </summary>
        public virtual bool ShowWarning()
        {
            return _premPrints || _limited;
        }

        /// <summary>
        /// Joins the limited text (using its metric or English key form) and then the premium
        /// notice; returns empty when neither applies.
        /// </summary>
        public virtual string GetWarningText()
        {
            IMediaSupport lMs = MediaSupport.Instance;
            string ret = "";

            if (_limited)
            {
                string _key = "PrintFinish.Limited-Updated";
                _key = lMs.GetMetricOrEnglishKey(_key);
                ret += MediaSupport.Instance.GetTextString(_key);
            }

            if (_premPrints)
                ret += lMs.GetTextString("PrintFinish.Notice");

            return ret;
        }

        protected override string ActionNavigateValue
        {
            get { return "TODO: action nav value"; }
        }

        #endregion IController
    }
}
