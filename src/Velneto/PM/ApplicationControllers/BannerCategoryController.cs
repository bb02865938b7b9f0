using System;
using System.Text;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

using Velneto.PM.KioskMenuManagement;

namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class BannerCategoryController : ApplicationControllerBase
    {
        public BannerCategoryController() : base()
        {

        }

        public override Availability GetAvailability(ISettingsSource settings)
        {
            Availability BannerAvailability = Availability.Disabled;
            string[] KeyArry = Cfg.GetString("MenuManager\\Menus\\", settings["CategoryKey"]).Split(',');
            string[] HeightChartAppKeys = null;
            string[] BannerAppKeys = null;
            string mediaType = settings["MediaType"];
            bool BannersOnly = System.Convert.ToBoolean(settings["BannersOnly"]);
            bool HeightChartsOnly = System.Convert.ToBoolean(settings["HeightChartsOnly"]);
            bool aplEnabled = Velneto.PM.EnablerManagement.EnablerManager.IsDeviceEnabled("AnyPosterLP");
            bool BannerAppKeysExist = false;
            bool HeightChartAppKeysExist = false;

            //If the AnyPoster LP is enabled, there is no reason to show any item from this category in thermal mode
            if (aplEnabled && mediaType.Equals("thermal"))
            {
                //Spec is "Disabled"
                return BannerAvailability;
            }

            foreach (string item in KeyArry)
            {
                if (item.Contains("height-charts"))
                {
                    //Get all height chart app keys 
                    HeightChartAppKeys = Cfg.GetString("MenuManager\\Menus\\", item).Split(',');
                }
                if (item.Contains("banner"))
                {
                    //Get all banner app keys 
                    BannerAppKeys = Cfg.GetString("MenuManager\\Menus\\", item).Split(',');
                }
            }
            //if there are height chart keys and we are not showing only banners, process the keys
            if (HeightChartAppKeys != null && !BannersOnly)
            {
                foreach (string Key in HeightChartAppKeys)
                {
                    if (KioskMenuManager.Mgr.GetMenuItemAvailability(Key) == Availability.Enabled)
                    {
                        BannerAvailability = Availability.Enabled;
                        HeightChartAppKeysExist = true;
                        break;
                    }
                }
                //if this is height charts only, don't process banners
                if (HeightChartsOnly)
                {
                    return BannerAvailability;
                }
            }

            //if there are banner keys and we are not showing only height charts, process the keys
            if (BannerAppKeys != null && !HeightChartsOnly)
            {
                foreach (string Key in BannerAppKeys)
                {
                    if (KioskMenuManager.Mgr.GetMenuItemAvailability(Key) == Availability.Enabled)
                    {
                        BannerAvailability = Availability.Enabled;
                        BannerAppKeysExist = true;
                        break;
                    }
                }
                //if this is banners only, no not return height charts
                if (BannersOnly)
                {
                    return BannerAvailability;
                }

            }
            if (!BannerAppKeysExist || !HeightChartAppKeysExist)
            {
                BannerAvailability = Availability.Disabled;
            }
            return BannerAvailability;
        }
    }
}
