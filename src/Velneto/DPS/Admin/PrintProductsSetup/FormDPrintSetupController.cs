/*
 * Loads, edits and saves the DPrint product settings for a kiosk setup form. EnteringForm fills
 * three flags: enabled from whether the DPrints category lists any products, include-date from the
 * DPrintSettings config, and border side from which spec path is stored. The properties let the
 * form change the flags, and SaveClicked writes them back. Until EnteringForm runs, all three
 * flags are false. Cancel writes nothing.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.DPS.AppObjects;
using Velneto.DPS.CommonForms;
using Velneto.PM.EnablerManagement;
using Velneto.PM.GUIComponents;
using Velneto.PM.SaveLoadSettings;
using static Velneto.DPS.Admin.PrintProductsSetup.FormDPrintSetup;

namespace Velneto.DPS.Admin.PrintProductsSetup
{
    class FormDPrintSetupController : SetupKioskFormController, IController
    {
        const string DPrintConfigFile = "DPrintSettings";
        const string DPrintEnableDate = "EnableDate";
        const string DPrintCTSFile = "SpecFileName";
        /// <summary>
        /// The stored spec path itself records the border side, so these two strings are compared
        /// by exact match.
        /// </summary>
        const string BorderOnRight = "{content-root}\\CTS\\4x\\s_DPrint1.xml";
        const string BorderOnLeft = "{content-root}\\CTS\\4x\\s_DPrint2.xml";

        private LoggingHelper _log;
        private ProductSetupHelper _helper;
        private bool _includedate;
        private bool _borderonleft;
        private bool _enabled;

        public FormDPrintSetupController(Navigator navigator)
            : base(navigator) 
        {
            _helper = ProductSetupHelper.Instance;
            _log = new LoggingHelper("FormIDPhotoSetupController");
        }

        public bool EnableDPrints
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
            }
        }

        public bool IncludeDate
        {
            get
            {
                return _includedate;
            }
            set
            {
                _includedate = value;
            }
        }

        public bool BorderonLeft
        {
            get
            {
                return _borderonleft;
            }
            set
            {
                _borderonleft = value;
            }
        }

        public void EnteringForm()
        {
            List<string> dps = _helper.GetProductsByCategory(ProductSetupHelper.CAT_DPrints, true);

            // Any listed product marks the whole group enabled, and a null or empty list reads as
            // disabled.
            if (dps != null && dps.Count > 0)
            {
                _enabled = true;
            }
            else
            {
                _enabled = false;
            }

            // A missing setting defaults to true, so a fresh config shows the date as included.
            _includedate = Cfg.GetBool(DPrintConfigFile, DPrintEnableDate, true);

            string spec = Cfg.GetString(DPrintConfigFile, DPrintCTSFile);
            // Only an exact match selects left. A missing or different path, such as a custom
            // spec, reads as right, and saving then replaces it with the right-border path.
            if (spec == BorderOnLeft)
            {
                _borderonleft = true;
            }
            else
            {
                _borderonleft = false;
            }
        }

        public void SaveClicked()
        {
            List<string> dps = _helper.GetProductsByCategory(ProductSetupHelper.CAT_DPrints);
            // Every product gets the same flag, so a mix of enabled and disabled products becomes
            // uniform on save.
            foreach (string s in dps)
            {
                _helper.SetProductEnabled(s, _enabled);
            }

            Cfg.SetBool(DPrintConfigFile, DPrintEnableDate, _includedate);
            if (_borderonleft)
            {
                Cfg.SetString(DPrintConfigFile, DPrintCTSFile, BorderOnLeft);
            }
            else
            {
                Cfg.SetString(DPrintConfigFile, DPrintCTSFile, BorderOnRight);
            }
 
            HandlePrevious();
        }

        public void CancelClicked()
        {
            HandlePrevious();
        }
    }
}
