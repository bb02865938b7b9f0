using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The kiosk's touchless start: the customer's phone starts the session from the launch information the kiosk
    /// shows (SPE launch info, configuration Touchless\SpeLaunchInfoEnabled). An order that such a session makes is
    /// filled in for the customer with the kiosk's print password (Touchless\AutoFillPrintPassword), as the operator
    /// would type it; the setup passwords screen calls UpdateAutoFillOfOrder once it has saved new passwords.
    /// </summary>
    public class TouchlessHelper
    {
        private const string Key = "Touchless";
        private static readonly TouchlessHelper _instance = new TouchlessHelper();

        private TouchlessHelper()
        {
        }

        public static TouchlessHelper Instance
        {
            get { return _instance; }
        }

        public bool SpeLaunchInfoEnabled
        {
            get { return Cfg.GetBool(Key, "SpeLaunchInfoEnabled", false); }
        }

        /// <summary>The print password that touchless orders are filled in with; empty while no print password is asked.</summary>
        public string AutoFillPrintPassword
        {
            get { return Cfg.GetString(Key, "AutoFillPrintPassword", string.Empty); }
        }

        /// <summary>Takes the kiosk's print password, as the passwords settings now hold it, for touchless orders.</summary>
        public void UpdateAutoFillOfOrder()
        {
            Cfg.SetString(Key, "AutoFillPrintPassword", PasswordSettings.PrintPasswordEnabled ? PasswordSettings.PrintPassword ?? string.Empty : string.Empty);
        }
    }
}
