/*
 * Adapts the generic print limit setup form to the BTC wide format print limit, which it reads and
 * writes through the shared BtcSettings object.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.PM.EnablerManagement;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.PM.Views.Setup;


namespace Velneto.PM.Views.Btc
{
    public class FormBtcSetupPrintLimitController : FormSetupPrintLimitController, FormSetupPrintLimit.IController 
    
    {

        private LoggingHelper _logger;
        private int printLimit ;
        private int maxPrintLimit ;
        private BtcSettings helperClass;


        public FormBtcSetupPrintLimitController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormBtcSetupPrintLimitController");
            helperClass = BtcSettings.Instance;
        }
        #region IController Members
        public override void EnteringForm()
        {
            base.EnteringForm();
            // Caches both values on entry, but only the maximum is served from this cache, so
            // GetMaxPrintLimit returns 0 until EnteringForm has run.
            printLimit = helperClass.WideFormatPrintLimit;
            maxPrintLimit = helperClass.WideFormatPrintLimitMaximum;
        }

        public override int GetPrintLimit()
        {
            // Reads the live setting rather than the cached copy, so a value stored through
            // SetPrintLimit shows up at once.
            return helperClass.WideFormatPrintLimit;
        }

        public override int GetMaxPrintLimit()
        {
            return maxPrintLimit;
        }

        public override void SetPrintLimit(int newLimit)
        {
            helperClass.WideFormatPrintLimit = newLimit;
        }

        #endregion
    }
}
