using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.SelroTor
{
    /// <summary>
    /// What the kiosk's main menus share: whether the Setup button is hidden (user mode setting
    /// UM_HIDE_SETUP_BUTTOM_ENABLED, as the classic main menu reads it).
    /// </summary>
    public class MainMenuHelper
    {
        private static readonly MainMenuHelper _instance = new MainMenuHelper();

        public static MainMenuHelper Instance
        {
            get { return _instance; }
        }

        public bool SetupHidden
        {
            get { return UserModeSettings.IsEnabled("UM_HIDE_SETUP_BUTTOM_ENABLED"); }
        }
    }
}
