/*
 * Backs the save/load-settings setup form by turning its button clicks into named navigation
 * outcomes for backup, restore and their safe-area variants, while Save and Cancel both just
 * return to the previous view through HandlePrevious. SettingsToRestoreFromSafeAreaExist reports
 * whether the safe location holds any settings groups that can be loaded.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Config;
using Velneto.PM.SaveLoadSettings;

namespace Velneto.DPS.Admin.SystemConfig
{	
    public class FormSetupSaveLoadSettingsController
			: Velneto.PM.GUIComponents.SetupKioskFormController, FormSetupSaveLoadSettings.IController
	{
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        /// <summary>
        /// The braced token is resolved through PathAccessor.Qualify before use, so it is never
        /// treated as a literal path.
        /// </summary>
        private string SAFE_SETTINGS_LOCATION = "{SettingsSafeLocation}";

		//----------------------------------------------------------
		// Constructor
		//----------------------------------------------------------
		public FormSetupSaveLoadSettingsController(Navigator navigator)
			: base(navigator)
		{
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper ("FormSetupSaveLoadSettingsController");
		}

  		public virtual void EnteringForm()
		{
		}

		public void SaveBtnClicked()
		{
            // Nothing is stored here, so Save behaves exactly like Cancel.
            HandlePrevious();
		}

		public void CancelBtnClicked()
		{
            HandlePrevious();
		}

        public void BackupButtonClicked()
        {
            Navigate("backup");
        }
        public void BackupToSafeAreaButtonClicked()
        {
            Navigate("backupToSafeArea");
        }

        public void RestoreButtonClicked(bool personalityCD)
        {
            // True selects the "restore-personality" outcome, false the plain "restore" one.
            if (personalityCD)
                Navigate("restore-personality");
            else
                Navigate("restore");
        }

        public void RestoreFromSafeAreaButtonClicked()
        {
            Navigate("restoreFromSafeArea");
        }

        public bool SettingsToRestoreFromSafeAreaExist()
        {
            bool result = false;
            try
            {
                string safeLocation = PathAccessor.Qualify(SAFE_SETTINGS_LOCATION);

                string[] availableSettings = SaveLoadSettingsMgr.Instance.GetAvailableSettingsGroupsToLoad(safeLocation, true);
                // A null result and an empty array both count as nothing to restore.
                if ((availableSettings != null) && (availableSettings.Length > 0))
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including path resolution, is logged and reported as false, so
                // callers never see the exception.
                _logger.LogErr("SettingsToRestoreFromSafeAreaExist - exception during processing, message = " + ex);
                result = false;
            }
            return result;
        }

        public virtual ViewChange ShouldShowForm()
        {
            return ViewChange.ShowForm;
        }
    }
}
