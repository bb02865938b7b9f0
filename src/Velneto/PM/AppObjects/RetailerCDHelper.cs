using System;
using System.Collections;
using System.Xml;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The retailer's own (branded) CD beside the picture CD (SetupPictureCD): its settings (RetailerCDSettings: the
    /// pictures a CD holds, the CDs an order may have, the index print option, the texts and graphics of its app
    /// button), whether a task asked for it (its session's "retailer-cd", set by the retailer CD app and the CD type
    /// screen), the CD upsells the order summary offers and the destination its CD product goes to.
    /// </summary>
    public class RetailerCDHelper : ICDSetupHelper
    {
        private const string SettingsKey = @"RetailerCDSettings";
        private const string MaxPicturesKey = @"RetailerCDSettings\Pictures";
        private const string MaxCDsKey = @"RetailerCDSettings\CDs";
        private const string MakeIndexPrintKey = @"RetailerCDSettings\IndexPrint";
        private const string RangeMaxPicturesKey = @"RetailerCDSettingsPrivate\Pictures";
        private const string RangeMaxCDsKey = @"RetailerCDSettingsPrivate\CDs";
        private const string DefaultDestination = "LocalCD";

        public string MakeIndexPrint
        {
            get { return Cfg.GetString(MakeIndexPrintKey, "MakeIndexPrint", "no"); }
            set { Cfg.SetString(MakeIndexPrintKey, "MakeIndexPrint", value); }
        }

        public int MaxPictures
        {
            get { return Cfg.GetInt(MaxPicturesKey, "MaxPictures", 0); }
            set { Cfg.SetInt(MaxPicturesKey, "MaxPictures", value); }
        }

        public int MaxCDs
        {
            get { return Cfg.GetInt(MaxCDsKey, "MaxCDs", 0); }
            set { Cfg.SetInt(MaxCDsKey, "MaxCDs", value); }
        }

        public int Most_MaxPictures
        {
            get { return Cfg.GetInt(RangeMaxPicturesKey, "MostPictures", 0); }
            set { Cfg.SetInt(RangeMaxPicturesKey, "MostPictures", value); }
        }

        public int Least_MaxPictures
        {
            get { return Cfg.GetInt(RangeMaxPicturesKey, "LeastPictures", 0); }
            set { Cfg.SetInt(RangeMaxPicturesKey, "LeastPictures", value); }
        }

        public int Most_MaxCDs
        {
            get { return Cfg.GetInt(RangeMaxCDsKey, "MostCDs", 0); }
            set { Cfg.SetInt(RangeMaxCDsKey, "MostCDs", value); }
        }

        public int Least_MaxCDs
        {
            get { return Cfg.GetInt(RangeMaxCDsKey, "LeastCDs", 0); }
            set { Cfg.SetInt(RangeMaxCDsKey, "LeastCDs", value); }
        }

        /// <summary>The text key of the retailer CD's brand name.</summary>
        public string TextLabel
        {
            get { return Cfg.GetString(SettingsKey, "TextLabel", "RetailerCDText.Default"); }
        }

        /// <summary>The graphic key of the retailer CD app's button.</summary>
        public string AppButtonKey
        {
            get { return Cfg.GetString(SettingsKey, "AppButtonKey", "RetailerCD.AppButton"); }
        }

        /// <summary>The text key of the retailer CD app's button.</summary>
        public string AppButtonLabel
        {
            get { return Cfg.GetString(SettingsKey, "AppButtonLabel", "RetailerCD.AppButtonLabel"); }
        }

        /// <summary>The image key of the retailer CD app's button.</summary>
        public string AppGraphicKey
        {
            get { return Cfg.GetString(SettingsKey, "AppGraphicKey", "RetailerCD.AppGraphic"); }
        }

        /// <summary>True when the task's session asked for the retailer CD ("retailer-cd" is "true").</summary>
        public bool RetailerCDRequested(Guid taskId)
        {
            ISession session = SessionManager.Instance.GetTaskSession(taskId);
            Hashtable sessionState = session == null ? null : session.GetBusinessObject("session-state") as Hashtable;
            return sessionState != null && sessionState.ContainsKey("retailer-cd")
                && string.Equals(Convert.ToString(sessionState["retailer-cd"]), "true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The CD upsells the order summary offers: the picture CD when inline CD upsells and picture CD output are on;
        /// the retailer CD when its inline upsell and output are on and a retailer CD writer is enabled.
        /// </summary>
        public static void GetCDUpsellsToOffer(State state, ref bool cdUpsellEnabled, ref bool retailCDUpsellEnabled)
        {
            cdUpsellEnabled = UserModeSettings.IsEnabled("UM_INLINE_CD_UPSELL_ENABLED")
                && UserModeSettings.IsEnabled("UM_WPCD_PICTURE_CD_OUTPUT_ENABLED");
            retailCDUpsellEnabled = UserModeSettings.IsEnabled("UM_RETAILERCD_INLINE_CD_UPSELL_ENABLED")
                && UserModeSettings.IsEnabled("UM_RETAILER_CD_OUTPUT_ENABLED")
                && EnablerManager.IsDeviceEnabled("AnyRetailerCD");
        }

        /// <summary>
        /// The destination of the CD product: the view's "Destination", else the retailer CD's (RetailerCDSettings
        /// Destination), else the local CD writer.
        /// </summary>
        public static string GetCDProductDestination(string productID, State state, ViewSettings viewSettings)
        {
            XmlAttribute viewDestination = viewSettings == null ? null : viewSettings.CustomAttributes["Destination"];
            if (viewDestination != null && viewDestination.Value.Length > 0)
            {
                return viewDestination.Value;
            }
            return Cfg.GetString(SettingsKey, "Destination", DefaultDestination);
        }
    }
}
