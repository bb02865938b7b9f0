/*
 * Runs the base settings import for a pricing file, then recomputes the label-maker worker's
 * PrintInvoiceLabel setting from the pricing and barcode-print state read after that import.
 */
using System.Xml;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.SaveLoadSettings
{ 
	public class APEXPricingImportExport : CfgImportExport
 	{
        private string pathRpLabelMakerWorker = "RpLabelMakerWorker";
        private string valuePrintInvoiceLabel = "PrintInvoiceLabel";

        public APEXPricingImportExport()
        {
        }

        /// <summary>
        /// Creates the logger on first use and reuses it for later calls.
        /// </summary>
        private ILoggingHelper Log
        {
            get
            {
                if ( _log == null )
                {
                    _log = new LoggingHelper("APEXPricingImportExport", EventSeverity.Informational);
                }
                return _log;
            }
        } 
          
        public override XmlDocument ImportConfig(string filename, SettingType setting)
        {
            // A null or empty name is logged and returns null without running the base import or
            // touching the label setting.
            if (filename == null || filename.Length < 1)
            {
                Log.LogErr("APEXPricingImportExport.ImportConfig -> Import file name is null or empty.");
                return null;
            }            

            XmlDocument xmlDoc = base.ImportConfig(filename, setting);

            bool bPromptManualEntry = Velneto.PM.AppObjects.PricingHelper.PricingEnabled;
            // Stores true when either pricing or barcode printing is enabled; for example, pricing
            // off and barcode printing on still stores true.
            Velneto.RetailPlatform.Config.Cfg.SetBool(
                pathRpLabelMakerWorker,
                valuePrintInvoiceLabel,
                bPromptManualEntry || Velneto.PM.AppObjects.ReceiptSettingHelper.BarcodePrintEnabled
                );

            return xmlDoc;
        }

	}


}
