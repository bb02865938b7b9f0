using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The kiosk's operator passwords and where they are asked for, kept in the
    /// configuration under Passwords (set by the setup screen FormSetupPasswords).
    /// PwdDelay: seconds after the main menu first shows during which the setup password is not asked (unless the
    /// DataPrivacy enabler is on; then only an open service backdoor skips it).
    /// </summary>
    public class PasswordSettings
    {
        private const string Key = "Passwords";

        public static string SetupPassword
        {
            get { return Cfg.GetString(Key, "SetupPassword", null); }
            set { Cfg.SetString(Key, "SetupPassword", value); }
        }

        public static bool SetupPasswordEnabled
        {
            get { return Cfg.GetBool(Key, "SetupPasswordEnabled", false); }
            set { Cfg.SetBool(Key, "SetupPasswordEnabled", value); }
        }

        public static string PrintPassword
        {
            get { return Cfg.GetString(Key, "PrintPassword", null); }
            set { Cfg.SetString(Key, "PrintPassword", value); }
        }

        public static bool PrintPasswordEnabled
        {
            get { return Cfg.GetBool(Key, "PrintPasswordEnabled", false); }
            set { Cfg.SetBool(Key, "PrintPasswordEnabled", value); }
        }

        public static bool PrintLabPasswordEnabled
        {
            get { return Cfg.GetBool(Key, "PrintLabPasswordEnabled", false); }
            set { Cfg.SetBool(Key, "PrintLabPasswordEnabled", value); }
        }

        public static bool PrintKioskPasswordEnabled
        {
            get { return Cfg.GetBool(Key, "PrintKioskPasswordEnabled", false); }
            set { Cfg.SetBool(Key, "PrintKioskPasswordEnabled", value); }
        }

        public static bool PrintQueueMgrPasswordEnabled
        {
            get { return Cfg.GetBool(Key, "PrintQueueMgrPasswordEnabled", false); }
            set { Cfg.SetBool(Key, "PrintQueueMgrPasswordEnabled", value); }
        }

        public static bool PrintThresholdBySLPasswordEnabled
        {
            get { return Cfg.GetBool(Key, "PrintThresholdBySLPasswordEnabled", false); }
            set { Cfg.SetBool(Key, "PrintThresholdBySLPasswordEnabled", value); }
        }

        public static int PwdDelay
        {
            get { return Cfg.GetInt(Key, "PwdDelay", 300); }
        }
    }
}
