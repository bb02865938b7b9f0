/*
 * Opens the user-mode settings screen on the retailer-preferences category in modeless mode. It
 * remembers the user mode active on entry and puts it back just before saving, so the save runs
 * under that mode rather than the temporary one.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using FormOptions = Velneto.PM.CommonForms.FormOptions;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.Setup
{
    public class ControllerRetailerPreferences : ControllerUserModeSettings
    {
        private string _currentMode;

        public ControllerRetailerPreferences(Navigator navigator)
            : base(navigator)
        {
            ControllerName = "ControllerRetailerPreferences";

        }

        public override void EnteringForm()
        {
            // Read before base.EnteringForm and before Mode is overwritten below, so Save can
            // restore it.
            _currentMode = Velneto.RetailPlatform.Config.UserModeSettings.Setup.GetCurrentUserMode();
            base.EnteringForm();
            Mode = "Modeless";
            Category = "retailer_pref";
        }

        public override void Save(FormOptions.IOption[] options)
        {
            Mode = _currentMode;
            base.Save(options);
        }
    }
}
