using System;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.BusinessObjects;

using Velneto.PM.KioskMenuManagement;

namespace Velneto.PM.ApplicationControllers
{
    [System.CLSCompliant(false)]
    public class EasyFitAppController : ApplicationControllerBase
    {
        const string PYNK = "Pynk";

        public EasyFitAppController()
            : base()
        {
        }//public EasyFitAppController

        /// <summary>
        /// determines whether or not the requisite PYNK content is
        /// available on the kiosk's content disk.
        /// </summary>
        /// <returns>true if the requisite PYNK content is available,
        /// otherwise false</returns>
        protected override bool CheckContent()
        {
            IBOFactory boFactory = new BOFactory();
            IRowCollection rows = (IRowCollection)boFactory.GetBO("ProductInfoCollection");
            string filter = "ProductUsage = '" + PYNK + "'";
            IRow[] results = rows.GetRows(false, filter);

            if ((null != results) && (0 < results.Length))
            {
                _log.LogInfo("PYNK Content found!  {0} rows returned.",
                    results.Length.ToString());
                return base.CheckContent();
            }
            else
                _log.LogWarn("PYNK Content NOT found!");
            //else block

            return false;
        }//protected override bool CheckContent

        #region protected base class property overrides
/// <summary>
/// indication of which enhancement mode (ENHANCE, LOOKS, PYNK, KPT, 0000) to use
/// for the purpose of displaying a preview.
/// </summary>
protected override string OnRampEnhanceMode
        {
            get
            {
                return "KPT";
            }

        }//protected string OnRampEnhanceMode

        #endregion protected base class property overrides
    }//class EasyFitAppController
}
