/*
 * Controller for the user-mode setup screen whose methods forward directly to the static
 * UserModeSettings.Setup API to read the categories, the modes, one category's settings and the
 * saved current mode.
 */
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;
using static Velneto.RetailPlatform.Config.UserModeSettings;

namespace Velneto.PM.Views.Setup
{
    public class FormSetupUserModesController : KioskFormController
    {
        UserModeDefinition _dispMode;

        public FormSetupUserModesController(Navigator navigator) : base(navigator) { }

        public UserModeCategory[] GetUserModeCategoryList()
        {
            return Velneto.RetailPlatform.Config.UserModeSettings.Setup.GetUserModeCategories();
        }

        public UserModeDefinition[] GetUserModeList()
        {
            return Velneto.RetailPlatform.Config.UserModeSettings.Setup.GetUserModes();
        }

        /// <summary>
        /// The category is identified by its Name string, as the view takes it from the selected
        /// UserModeCategory.
        /// </summary>
        public UserModeSetting[] GetUserModesForCategory(string cat)
        {
            return Velneto.RetailPlatform.Config.UserModeSettings.Setup.GetUserModeSettings(cat);
        }

        /// <summary>
        /// Returns the saved mode's name, which the view compares with each
        /// UserModeDefinition.Name.
        /// </summary>
        public string GetCurrentlySavedUserMode()
        {
            return Velneto.RetailPlatform.Config.UserModeSettings.Setup.GetCurrentUserMode();
        }

        public UserModeDefinition DisplayedMode
        {
            get { return _dispMode; }
            set { _dispMode = value; }
        }
    }
}
