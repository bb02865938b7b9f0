using System;
using System.Text;
using Velneto.PM.AppObjects;
using Velneto.PM.KioskMenuManagement;
using Velneto.RetailPlatform.Config;

using Velneto.PM.ServicePrints;

namespace Velneto.PM.ApplicationControllers
{
  [CLSCompliant(false)]
  public class ServicePrintDeliveryMenuController : ApplicationControllerBase, Velneto.PM.KioskMenuManagement.ISettingSource2
  {
    public ServicePrintDeliveryMenuController()
    {
    }

    protected override bool  CheckOutputImmediacy()
    {
        //In IC4 we must either have the apex (Brainiac) enabled or be in Online only mode.
        //As in IC3.5 Online Only the APEX Enabler is disabled so we MUST check to see if
        // we are in online only mode

        return CachedUserModeSettings.IsEnabled("UM_REGULATE_OFFSITE_APPLICATIONS") || !EnablerManagement.EnablerManager.IsDeviceEnabled("APEX") || true;
    }
                        
        #region ISettingsSource2 members

        public string GetSettings(string valueName, KioskMenuItem m)
        {
            string tmpValue = "";

            if ((m.OrphanItemName != null) && (valueName.Equals("GUI\\TextKey")))
            {
                string orphanItemName = "";

                //Check the text key of the service print that is selected.
                if (Cfg.KeyExists("MenuManager\\MenuItems\\" + m.OrphanItemName + "\\GUI"))
                {
                    orphanItemName = Cfg.GetString("MenuManager\\MenuItems\\" + m.OrphanItemName + "\\GUI", "ServicePrint");

                    ServicePrintID key = (ServicePrintID)System.Enum.Parse(typeof(ServicePrintID), orphanItemName);

                    if (servicePrintCol.Contains(key))
                    {
                        this._currentServicePrint = (ServicePrint)servicePrintCol[key];

                        Velneto.PM.ServicePrints.IServicePrintSetup currentServicePrint = this._currentServicePrint;

                        if (currentServicePrint.UseCustomText)
                        {

                            tmpValue = currentServicePrint.CustomText;
                        }
                        else
                        {

                            tmpValue = currentServicePrint.DatabaseMenuTag;
                        }

                        return tmpValue;
                    }
                }                
            }

            return null;
        }

        #endregion
  }
}
