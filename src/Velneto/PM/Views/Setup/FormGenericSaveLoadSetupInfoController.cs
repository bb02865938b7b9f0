/*
 * Drives a setup kiosk form that either saves selected settings groups to a working folder or
 * loads them from a source folder. The mode is fixed each time the form is entered. EnteringForm
 * reads navigator attributes through the view settings to pick the mode and to resolve save_dir or
 * load_dir. The group list, text keys, validation and save/load calls then branch on that mode and
 * use that folder. GetAvailableSettingsGroups must run before SaveSettings, because the checklist
 * indexes into the groups it caches. Results and media choices are passed on to later forms
 * through the shared State.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using System.IO;
using System.Xml;
using System.Threading;
using Velneto.PM.CommonForms;
using Velneto.PM.SaveLoadSettings;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Setup
{
    public class FormGenericSaveLoadSetupInfoController : SetupKioskFormController, FormGenericSaveLoadSetupInfo.IController
    {
        #region Member variables
        LoggingHelper _logger;
        ViewSettings mViewSettings = null;
        bool _saveInEffect;
        /// <summary>
        /// Cached by GetAvailableSettingsGroups; createSelectedGroupList maps checklist positions
        /// onto it, so the form's check boxes must follow the same order.
        /// </summary>
        string[] _availableGroups;
        /// <summary>
        /// Fallbacks used when the navigator's TempArea or Source attribute is empty.
        /// </summary>
        readonly string defaultSaveDir = "c:\\temp\\work\\SaveSettings";
        readonly string defaultLoadDir = "c:\\temp\\work\\LoadSettings";
        string save_dir;
        string load_dir;
        #endregion Member variables

        #region Constructor
        public FormGenericSaveLoadSetupInfoController(Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper("FormGenericSaveLoadSetupInfoController");
        }

        /// <summary>
        /// Requires vs to be set first, since it reads attributes through mViewSettings.Navigator.
        /// Only an attribute value of exactly "Load" selects load mode; any other value, including
        /// the empty default, selects save.
        /// </summary>
        public void EnteringForm()
        {
            string us = mViewSettings.Navigator.GetAttribute("SettingsMode", "");
            if (us.Equals("Load")) 
            {
                _saveInEffect = false; //load in effect
            }
            else
            {
                _saveInEffect = true;
            }
            //
            // Entering on save - set up folder to save settings
            //
            if (IsSaveInEffect)
            {
                // In save mode only save_dir is set, and the method returns before load_dir is
                // touched.
                us = mViewSettings.Navigator.GetAttribute("TempArea", "");
                if (us != null && us.Length > 0) save_dir = us;
                else save_dir = defaultSaveDir;
                return;
            }
            // else
            // Entering on load - set up folder where settings are located
            us = mViewSettings.Navigator.GetAttribute("Source", "");
            // Example: Source "E:" with LoadMedia "USB" (compared case-insensitively) gives
            // "E:\Settings"; the same Source with any other or no LoadMedia stays "E:".
            if (us != null && us.Length > 0) 
            {
                // USB settings are located under an extra 'Settings' folder.
                if (State["LoadMedia"] != null && State["LoadMedia"].ToString().ToLower() == "usb")
                {
                    load_dir = us + "\\Settings";
                }
                else
                {
                    load_dir = us;
                }
            }
            else load_dir = defaultLoadDir;
            load_dir = Path.GetFullPath(Velneto.RetailPlatform.Config.PathAccessor.Qualify(load_dir));   // where the settings search copied them (whole: XmlDocument reads a relative "c:/..." as a drive)
        }
        #endregion Constructor

        #region IController Interface Implementation

        public virtual ViewSettings vs
        {
            get { return mViewSettings; }
            set { mViewSettings = value; }
        }

        public virtual bool IsSaveInEffect
        {
            get { return _saveInEffect; }
        }

        /// <summary>
        /// Deletes and recreates save_dir so that a save starts from an empty folder; in load mode
        /// it does nothing, so the source folder is left alone.
        /// </summary>
        public void ClearWorkingFolder()
        {
            if (IsSaveInEffect) CleanFolder(save_dir);
        }

        /// <summary>
        /// Replaces the cached group list on every call, taking it from the settings manager in
        /// save mode or from what is found under load_dir in load mode.
        /// </summary>
        public string[] GetAvailableSettingsGroups()
        {
            if (IsSaveInEffect)
            {
                _availableGroups = SaveLoadSettingsMgr.Instance.GetAvailableSettingsGroupsToSave();
                return _availableGroups;
            }
            // else
            _availableGroups = SaveLoadSettingsMgr.Instance.GetAvailableSettingsGroupsToLoad(load_dir);
            return _availableGroups;
        }

        /// <summary>
        /// returns a string that corresponds to the from based on if the save or load codepath is in effect
        /// </summary>
        public string GetMessageTextKey()
        {
            if (IsSaveInEffect) return "FormGenericSaveLoadSetupInfo.SaveMessage";
            return "FormGenericSaveLoadSetupInfo.LoadMessage";
        }

        public string GetActionTextKey()
        {
            if (IsSaveInEffect) return "FormGenericSaveLoadSetupInfo.SaveActionLabel";
            return "FormGenericSaveLoadSetupInfo.LoadActionLabel";
        }

        public string GetNoneAvailableKey()
        {
            if (IsSaveInEffect) return "FormGenericSaveLoadSetupInfo.NoneAvailableSave";
            return "FormGenericSaveLoadSetupInfo.NoneAvailableLoad";
        }

        public string GetUIName(string grpName)
        {
            return SaveLoadSettingsMgr.Instance.GetUIName(grpName);
        }

        public bool ShowLoadPersonalityButton()
        {
            if (IsSaveInEffect) return false;
            return true;
        }

        /// <summary>
        /// A null result is treated as success: only then are SaveFolder and, if unset, a default
        /// CD destination stored for later forms, or the manifest notified after a load. A non-null
        /// document is returned to the caller unchanged. An empty selection is logged and returns
        /// null.
        /// </summary>
        public XmlDocument SaveSettings(bool[] checklist, bool lpsOnly)
        {
            XmlDocument _XMLResults = null;

            string[] _desiredGroups = createSelectedGroupList(checklist);
            if (_desiredGroups != null)
            {
                if (IsSaveInEffect)
                {
                    _XMLResults = SaveLoadSettingsMgr.Instance.SaveSettings(save_dir, _desiredGroups);
                    if (_XMLResults == null)
                    {
                        State["SaveFolder"] = save_dir;
                        if (!State.Contains("WriteFolderTo"))
                        {
                            // An existing WriteFolderTo, such as one set by
                            // SetDestinationMediaChoiceUSB, is kept.
                            State["WriteFolderTo"] = WriteFolderDest.DestinationMedia_CDROM;
                        }
                    }
                }
                else
                {
                    // The wait dialog stays up through the load and the fixed two-second pauses,
                    // then is hidden and disposed.
                    PleaseWaitDialog pd = new PleaseWaitDialog();
                    pd.Visible = true;
                    pd.BringToFront();
                    pd.SetLabelText("FormGenericSaveLoadSetupInfo.LoadProgress");
                    pd.Update();

                    _XMLResults = SaveLoadSettingsMgr.Instance.LoadSettings(load_dir, _desiredGroups, lpsOnly);

                    // The settings manifest is updated as each settings group is applied, so here
                    // it is only notified that the settings were loaded.
                    Thread.Sleep(2000);
                    if (_XMLResults == null)
                    {
                        (new Velneto.PM.SettingsManifestManager.SettingsManifestMgr()).SettingsWereLoaded();
                        Thread.Sleep(2000);
                    }

                    pd.Visible = false;
                    pd.Dispose();
                    pd = null;
                }
            }
            else
            {
                _logger.LogInfo("No settings groups to save or load?");
            }
            return _XMLResults;
        }

		/// <summary>
		/// Checks a single group inside load_dir, so it relies on EnteringForm having run in load
		/// mode.
		/// </summary>
		public SaveLoadSettingsMgr.Verification ValidateGroup(string grpName)
		{
			return SaveLoadSettingsMgr.Instance.Verify(load_dir, grpName);
		}

        // 03/07/06 - Request fix... Added both.
        public void SetDestinationMediaChoiceCD()
        {
            State["WriteFolderTo"] = WriteFolderDest.DestinationMedia_CDROM;
            State["Media"] = "CD";
        }
        public void SetDestinationMediaChoiceUSB()
        {
            State["WriteFolderTo"] = WriteFolderDest.DestinationMedia_USB;
            State["Media"] = "USB";
        }

        /// <summary>
        /// Leaves the form through the "continue" navigation without saving or loading anything.
        /// </summary>
        public void Cancel()
        {
            Navigate("continue");
        }

        #endregion IController Interface Implementation


        #region Utility Methods
        /// <summary>
        /// create a filtered array of the selected Groups based on the check box list
        /// </summary>
        /// <param name="checklist"></param>
        /// <returns></returns>
        private string[] createSelectedGroupList(bool[] checklist)
        {
            // Counts the checked boxes first so the result array has the exact size, then copies
            // the matching groups in order and stops once all of them are found. Example:
            // checklist {true,false,true} over groups {A,B,C} gives {A,C}; with no box checked it
            // returns null.
            int i, desired;
            int cnt = 0;
            for (i = 0; i < checklist.Length; i++) { if (checklist[i]) cnt++; }
            if (cnt > 0)
            {
                string[] groups = new string[cnt];
                desired = 0;
                for (i = 0; i < checklist.Length && desired < cnt; i++)
                {
                    if (checklist[i])
                    {
                        groups[desired] = _availableGroups[i];
                        desired++;
                    }
                }
                return groups;
            }
            return null;
        }


        /// <summary>
        /// destroy and re-create a folder
        /// </summary>
        /// <param name="dir"></param>
        private bool CleanFolder(string dir)
        {
            // If the delete fails, the error is logged and false is returned without recreating
            // the folder. The second catch covers thrown objects that are not System.Exception.
            try
            {
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
            catch (System.Exception ex)
            {
                _logger.LogErr("Exception caught while deleting temp folder \"{0}\"\n\n{1}", dir, ex.ToString());
                return false;
            }
            catch
            {
                _logger.LogErr("Exception caught while deleting temp folder \"{0}\"", dir);
                return false;
            }
            // Runs outside the try, so a failure to create the folder is not caught here and
            // reaches the caller.
            Directory.CreateDirectory(dir);
            return true;
        }
        #endregion Utility Methods
    }
}
