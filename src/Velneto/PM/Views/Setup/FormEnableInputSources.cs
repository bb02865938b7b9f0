/*
 * A setup form whose nested IController declares the user-mode lookups available to it: the
 * category list, the mode list, settings for one category, one category by name, and the currently
 * saved mode.
 */
using Velneto.PM.CommonForms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Device;
using static Velneto.RetailPlatform.Config.UserModeSettings;

namespace Velneto.PM.Views.Setup
{
    public class FormEnableInputSources: Velneto.PM.GUIComponents.SetupKioskFormBase
    {
        private FormEnableInputSources.IController MyController
        {
            get 
            { 
                // The `as` cast yields null when the assigned controller is not a
                // FormEnableInputSourcesController.
                return Controller as FormEnableInputSourcesController;
            }
        }
        public FormEnableInputSources ()
        {
        }
        public interface IController
        {
            UserModeCategory[] GetUserModeCategoryList();
            UserModeDefinition[] GetUserModeList();
            UserModeSetting[] GetUserModesForCategory(string cat);
            UserModeCategory GetCategory(string cat);
            string GetCurrentlySavedUserMode();
        }
    }
}
