using System;
using System.Collections;
using Velneto.RetailPlatform.Logging;
using System.Xml;
using System.IO;
using Velneto.RetailPlatform.Config;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.MultiheadHelper;

using Velneto.PM.Views.Setup;
using Velneto.PM.EnablerManagement;
using Velneto.PM.CMSSupport;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.SaveLoadSettings
{
    public class CustomerInfoSettings : CfgImportExport
    {
        public CustomerInfoSettings()
        {
        }

        private ILoggingHelper Log
        {
            get
            {
                if (_log == null)
                {
                    _log = new LoggingHelper("CustomerInfoSettings", EventSeverity.Informational);
                }
                return _log;
            }
        }

        // overriding import config (user setting) file
        // if any destination needs customer information, set flag to true so PM will ask to
        // input customer information before a user is allow to take an order of a destination.
        // setting NeedsCustomerInfo to "true" if any of the service level require that.
        public override XmlDocument ImportConfig(string filename, SettingType setting)
        {
            if (filename == null || filename.Length < 1)
            {
                Log.LogErr("CustomerInfoSettings.ImportConfig -> Import file name is null or empty.");
                return null;
            }

            // call base to import the CfgImportExport file
            XmlDocument doc = base.ImportConfig(filename, setting);

            // after import, go thru and see if any of the service
            // level require customer information.
            Hashtable ht = new Hashtable();
            ht.Add("NeedsCustomerInfo", false);

            string[] destList = Cfg.GetSubKeyNames(setting.Key);
            foreach (string destName in destList)
            {
                if (destName.ToLower().Equals("privacynotice")) continue;
                if (destName.ToLower().Equals("privacynoticebutton")) continue;

                string destPath = Path.Combine(setting.Key, destName);
                if (Cfg.ValueExists(destPath, "enabled") && (Cfg.GetBool(destPath, "enabled") == true))
                {
                    ht["NeedsCustomerInfo"] = true;
                    continue;
                }
            }
            // enable/disable based on service level requirement
            // if ANY of the service level requires customer information, set NeedsCustomerInfo to true.

            uint slotNumber = MultiheadHelper.SlotNumber;

            foreach (eMediaType mt in Enum.GetValues(typeof(eMediaType)))
            {
                switch (mt)
                {
                    case eMediaType.MEDIA_TYPE_AUDIO_VCD:   // audio VCD doesn't exist in user setting
                    case eMediaType.MEDIA_TYPE_WEBGATE:		// No webgate destination options in user setting
                    case eMediaType.MEDIA_TYPE_VELNETO_KIOSK_APP: // No kiosk destination options in user setting.
                    case eMediaType.MEDIA_TYPE_MEDIA_CARD_COPY: // No media card copy destination options
                    case eMediaType.MEDIA_TYPE_IMAGE_EXCHANGE: // No Image Change destination options in User setting.
                        continue;
                    default:
                        DestinationMgr.Mgr.UpdateServiceLevel(slotNumber, mt, ht);
                        break;
                }
            }


            return doc;
        }
    }
}
