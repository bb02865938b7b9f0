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
    public class FormBtcSetupPrintLimitController : SetupKioskFormController, FormSetupPrintLimit.IController 
    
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
        public virtual void EnteringForm()
        {
            printLimit = helperClass.WideFormatPrintLimit;
            maxPrintLimit = helperClass.WideFormatPrintLimitMaximum;
        }

        public virtual int getPrintLimit()
        {
            return helperClass.WideFormatPrintLimit;
        }

        public virtual int getMaxPrintLimit()
        {
            return maxPrintLimit;
        }

        public virtual void setPrintLimit(int newLimit)
        {
            helperClass.WideFormatPrintLimit = newLimit;
        }

        #endregion
    }
}
