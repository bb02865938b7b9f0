using System;
using System.Text;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;


using Velneto.PM.KioskMenuManagement;

namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class KidsCornerCategoryController : ApplicationControllerBase
    {
        public KidsCornerCategoryController()
            : base()
        {

        }

        public override Availability GetAvailability(ISettingsSource settings)
        {
            Availability KidsCornerAvailability = Availability.Hidden;

            string[] KeyArry = Cfg.GetString("MenuManager\\Menus\\", settings.ToString()).Split(',');
            string KeyStr = "";

            //Remove the height charts keys so it doesn't get evaluated
            foreach (string item in KeyArry)
            {
                if (!item.Contains("height-charts"))
                {
                    KeyStr += Cfg.GetString("MenuManager\\Menus\\", item) + ",";
                }
            }

            KeyArry = KeyStr.TrimEnd(',').Split(',');

            //Check to see if any of these keys are enabled (this is what takes the changes in the configuation file into account)
            foreach (string item in KeyArry)
            {
                if (KioskMenuManager.Mgr.GetMenuItemAvailability(item) == Availability.Enabled)
                {
                    KidsCornerAvailability = Availability.Enabled;
                    break;
                }

            }
            return KidsCornerAvailability;
        }
    }
}
