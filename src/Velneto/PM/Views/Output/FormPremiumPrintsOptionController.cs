using System;
using System.Collections;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Output
{
    public class FormPremiumPrintsOptionController : KioskFormController, FormPremiumPrintsOption.IController
    {
        #region Private member properties

        Hashtable       sessionState;                               // hashtable to store session state, for later retrieval

        string _PremLabelKey = "PrintOption.Premium";               // message database key for the premium label
        string _BasicLabelKey = "PrintOption.Basic";                // message database key for the basic label

        string _PremButtonKey = "PrintOption.Premium";              // message database key for the premium button
        string _BasicButtonKey = "PrintOption.Basic";               // message database key for the basic button

        bool enabledKPTBranding;                                    // flags for which types of options are enabled
        bool enabledPremiumPrints;
        bool enabledPremiumService;

        string _defSize;                                            // default print size (either metric or english)
        string _defProd;
        private LoggingHelper _logger;

        #endregion Private member properties

        #region Construction

        public FormPremiumPrintsOptionController(Navigator navigator)
            : base(navigator)
        {
            // get book keeping items...
            _logger = new LoggingHelper("FormPremiumPrintsOptionController");

            ISession lSession = SessionManager.Instance.GetTaskSession(State.TaskId);
            sessionState = lSession.GetBusinessObject("session-state") as Hashtable;


            _defSize = MediaSupport.Instance.GetMetricOrEnglishKey(_defProd);

            enabledKPTBranding = LabSettings.Instance.PremiumPrintsTouchBrandingEnabled;
            enabledPremiumPrints = LabSettings.Instance.PremiumPrintsEnabled;
            enabledPremiumService = LabSettings.Instance.PremiumServiceOptionEnabled;
        }

        #endregion Construction

        #region IController

        public virtual void EnteringForm()
        {
            // see if velneto premium is enabled
            if (enabledPremiumPrints)
            {
                _PremLabelKey = LabSettings.Instance.ServiceLevel2DatabaseKey;
                _BasicLabelKey = LabSettings.Instance.ServiceLevel1DatabaseKey;
            }

            // see if KPT branding is enabled
            if (enabledKPTBranding)
            {
                _PremButtonKey = "PrintOption.KPT";
                _BasicButtonKey = "PrintOption.Basic";
            }

            State["FormPremiumPrintsOption-displayed"] = "true";

            // clear any previous print option selection
            sessionState.Remove("bypass-premium-option");
            sessionState.Remove("lab-print-option");

        }

        public string ScreenLabelDatabaseText()
        {
            string retVal = MediaSupport.Instance.GetTextString(_defSize);

            string msgKey = MediaSupport.Instance.GetTextStringSubst(
                                "FormPremiumPrintsOption.PrintOptions",
                                new string[] { retVal });

            return msgKey;
        }

        public string LabelDatabaseText(bool prem)
        {
            string msgKey;

            string _sizeKey = MediaSupport.Instance.GetTextString(_defSize);

            if (prem)
            {
                msgKey = MediaSupport.Instance.GetTextStringSubst(
                            _PremLabelKey,
                            new string[] { _sizeKey });
            }
            else
            {
                msgKey = MediaSupport.Instance.GetTextStringSubst(
                            _BasicLabelKey,
                            new string[] { _sizeKey });
            }

            return msgKey;
        }

        public string ButtonDatabaseKey(bool prem)
        {
            if (prem)
                return _PremButtonKey;

            return _BasicButtonKey;
        }

        public void PrintOptionSelected(bool prem)
        {
            string strPO;

            if (prem)
                strPO = "Processing-KPT Premium";
            else
                strPO = "Processing-Basic";

            if (sessionState != null)
            {
                sessionState["bypass-premium-option"] = State.TaskId;
                sessionState["lab-print-option"] = strPO;
            }
        }

        public override void HandlePrevious()
        {
            // clear displayed state so when we come back we show form even if bypassing (edge case - tech mode)
            State.Remove("FormPremiumPrintsOption-displayed");

            // call inherited previous to allow subclass to handle previous workflow
            base.HandlePrevious();
        }

        public virtual ViewChange ShouldShowForm()
        {
            // check for coming back from other form - don't check bypass or settings anymore
            if (State.Contains("FormPremiumPrintsOption-displayed"))
            {
                return ViewChange.Yes;
            }

            // bypass if already set to bypass for this order
            if (State.Contains("bypass-premium-option"))
            {
                PrintOptionSelected(false);
                Navigator.Redirect("continue");
                return ViewChange.No;
            }

            // bypass if not lab order, cannot determine premium printing override
            string _media = (string)State["media-type"];
            if (_media == null || _media.Contains("lab") == false)
            {
                Navigator.Redirect("notLab");
                return ViewChange.No;
            }


            // bypass if global print option is already set
            if (sessionState["lab-print-option"] != null &&
                sessionState["bypass-premium-option"] != null &&
                sessionState["bypass-premium-option"].Equals(State.TaskId) == false)
            {
                Navigator.Redirect("continue");
                return ViewChange.No;
            }

            // bypass if default has changed
            _defProd = null;
            string lCurrentProd = null;
            try
            {
                lCurrentProd = (string)State["CURRENTPRODUCTID"];
            }
            catch (Exception)
            {
            }

            _defProd = (string)State["default-product"];
            if (lCurrentProd != null &&
                lCurrentProd != _defProd)
            {
                PrintOptionSelected(false);
                Navigator.Redirect("continue");
                return ViewChange.No;
            }


            // show only if enabled premium prints *or* enabled premium service
            if (enabledPremiumPrints || enabledPremiumService)
            {
                return ViewChange.Yes;
            }
            else
            {
                _logger.LogDebug("Print Option = Processing-Basic");
                PrintOptionSelected(false);
                Navigator.Redirect("continue");
                return ViewChange.No;
            }
        }

        #endregion IController
    }
}
