/*
 * Reads named output profiles from the private config area, each of which points at a folder. It
 * applies the profile named in the settings area by running every file in that folder through a
 * configurable command with silent arguments. CustomOutputProfileHelper builds its profile
 * dictionary lazily on first ProfileData access, and that load also picks up any override for the
 * command. CustomOutputProfileInfo holds each profile's name, text tag and qualified folder path.
 * After a successful apply, a boolean under the Tasha security-control key is updated from the
 * selected name, but only when that value already exists.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    public class CustomOutputProfileHelper
    {
        #region Constants
        /// <summary>
        /// Keys ending in a backslash are joined to sub-key names, e.g. CFG_PRIVATE_PROFILE_KEY +
        /// "Blue" gives "CustomOutputProfilePrivate\CustomOutputProfileData\Blue".
        /// </summary>
        private const string CFG_PROFILE_DATA_KEY = "CustomOutputProfileData\\";
        private const string CFG_SETTINGS_ROOT_KEY = "CustomOutputProfileSettings\\";
        private const string CFG_SETTING_SELECTED_VALUE_NAME = "CurrentlySelected";

        private const string CFG_PRIVATE_ROOT_KEY = "CustomOutputProfilePrivate\\";
        private const string CFG_SETTINGS_PROFILE_KEY = CFG_SETTINGS_ROOT_KEY + CFG_PROFILE_DATA_KEY;
        private const string CFG_PRIVATE_PROFILE_KEY = CFG_PRIVATE_ROOT_KEY + CFG_PROFILE_DATA_KEY;
        private const string CFG_PRIVATE_REGEDIT_VALUE_NAME = "REGEDIT_CMD";
        private const string FACTORY_DEFAULT_NAME = "FactoryDefault";

        private const string CFG_TASHA_SC_KEY = "Tasha\\SecurityControl";
        private const string CFG_TASHA_SC_VAL = "DisableSecurity";
        #endregion 

        #region Attributes        
        private LoggingHelper _log;
        private Dictionary<string, CustomOutputProfileInfo> _customOutputProfileData;
        /// <summary>
        /// Defaults to regedit.exe and is replaced only inside LoadConfig, so a REGEDIT_CMD
        /// override takes effect once ProfileData has been read.
        /// </summary>
        private string _regeditCommand = "regedit.exe";
        /// <summary>
        /// Leading and trailing spaces make the concatenation in ApplyProfile come out as " /s "
        /// followed by the quoted file path.
        /// </summary>
        private string _regeditArgs = " /s ";
        #endregion

        #region Constructors
        public CustomOutputProfileHelper()
        {
            _log = new LoggingHelper("CustomOutputProfileHelper");
        }
        #endregion

        #region Properties                
        public Dictionary<string, CustomOutputProfileInfo> ProfileData
        {
            get
            {
                // The dictionary is assigned before LoadConfig runs because LoadConfig adds
                // straight into the field; it is never reloaded, so config changes after the first
                // access are not seen.
                if (_customOutputProfileData == null)
                {
                    _customOutputProfileData = new Dictionary<string, CustomOutputProfileInfo>();
                    LoadConfig();
                }
                return(_customOutputProfileData);
            }
        }
        #endregion 

        #region Methods       
        /// <summary>
        /// Returns true only if a selected name is set, that name is a key in ProfileData (the
        /// default string comparer is case-sensitive), and ApplyProfile reports that every file ran
        /// without an exception.
        /// </summary>
        public bool ApplyCurrentlySelectedProfileData()
        {
            bool rtrn = false;

            CustomOutputProfileInfo selectedProfile;
            string selectedName = CurrentlySelectedProfileName;
            if (selectedName != null && ProfileData.TryGetValue(selectedName, out selectedProfile))
            {
                rtrn = ApplyProfile(selectedProfile.FolderPath);
            }

            // The security-control value is only updated, never created, and only after a
            // successful apply.
            if (rtrn && Cfg.KeyExists(CFG_TASHA_SC_KEY) &&
                Cfg.ValueExists(CFG_TASHA_SC_KEY, CFG_TASHA_SC_VAL))
            {
                // False for FactoryDefault in any letter case and true for every other name, e.g.
                // "factorydefault" gives false and "Blue" gives true.
                bool ds = 
                    !CurrentlySelectedProfileName.Equals(FACTORY_DEFAULT_NAME, StringComparison.OrdinalIgnoreCase);
                Cfg.SetBool(CFG_TASHA_SC_KEY, CFG_TASHA_SC_VAL, ds);
                _log.LogInfo("ApplyCurrentlySelectedProfileData: {0} DS{1}",
                    CurrentlySelectedProfileName, ds ? "y" : "n");
            }

            return (rtrn);
        }

        /// <summary>
        /// Not cached: every get and set goes straight to config, so each read above fetches the
        /// value again.
        /// </summary>
        public string CurrentlySelectedProfileName 
        {
            get
            {
                return Velneto.RetailPlatform.Config.Cfg.GetString(CFG_SETTINGS_PROFILE_KEY, CFG_SETTING_SELECTED_VALUE_NAME);
            }
            set
            {
                Velneto.RetailPlatform.Config.Cfg.SetString(CFG_SETTINGS_PROFILE_KEY, CFG_SETTING_SELECTED_VALUE_NAME, value);
            }
        }
        #endregion 

        #region Internal Helper Methods
        /// <summary>
        /// Each sub-key under the private profile key becomes one profile keyed by its sub-key
        /// name. Always returns true, and ProfileData ignores the result.
        /// </summary>
        private bool LoadConfig()
        {
            // Return Value
            bool rtrn = true;
            
            if (Cfg.KeyExists(CFG_PRIVATE_PROFILE_KEY))
            {
                foreach (string name in Cfg.GetSubKeyNames(CFG_PRIVATE_PROFILE_KEY))
                {
                    CustomOutputProfileInfo profile = new CustomOutputProfileInfo(name);
                    profile.LoadConfig(CFG_PRIVATE_PROFILE_KEY + name);
                    _customOutputProfileData.Add(name, profile);
                }
            }
            if (Cfg.ValueExists(CFG_PRIVATE_ROOT_KEY, CFG_PRIVATE_REGEDIT_VALUE_NAME))
            {
                _regeditCommand = Cfg.GetString(CFG_PRIVATE_ROOT_KEY, CFG_PRIVATE_REGEDIT_VALUE_NAME);
            }

            return (rtrn);
        }

        /// <summary>
        /// Runs the command once per file directly in folderPath, not in sub-folders, and waits for
        /// each run to exit before starting the next. A failure on one file is logged and the loop
        /// goes on. The result is false if the folder is missing, listing it throws, or any launch
        /// throws. Exit codes are not read.
        /// </summary>
        private bool ApplyProfile(string folderPath)
        {
            bool rtrn = true;
            System.Diagnostics.Process regeditProcess;

            try
            {
                if (System.IO.Directory.Exists(folderPath))
                {
                    string[] files = System.IO.Directory.GetFiles(folderPath, "*.*");
                    foreach (string file in files)
                    {
                        try
                        {
                            regeditProcess = System.Diagnostics.Process.Start(_regeditCommand, _regeditArgs + "\"" + file + "\"");
                            regeditProcess.WaitForExit();
                            regeditProcess.Close();
                        }
                        catch (Exception e)
                        {
                            _log.LogErr("ApplyProfile: Problem loading file [{0}] from path [{1}] Exception: {2}", file, folderPath, e.Message);
                            rtrn = false;
                        }
                    }
                }
                else
                {
                    _log.LogErr("ApplyProfile: Directory does not exist [{0}]", folderPath);
                    rtrn = false;
                }
            }
            catch (Exception e)
            {
                _log.LogErr("ApplyProfile: Exception: {0}", e.Message);
                rtrn = false;
            }
            return (rtrn);
        }
        #endregion
    }

    /// <summary>
    /// Holds one profile's config values; TextTag and FolderPath stay null when their config values
    /// are absent.
    /// </summary>
    public class CustomOutputProfileInfo
    {
        #region Attributes
        private string _nameID;
        private string _textTag;
        private string _folderPath;
        #endregion 

        #region Constructors
        public CustomOutputProfileInfo(string name)
        {
            _nameID = name;
        }
        #endregion 

        #region Methods
        /// <summary>
        /// Stores FolderPath only after passing it through PathAccessor.Qualify. Always returns
        /// true.
        /// </summary>
        public bool LoadConfig(string cfgKey)
        {
            // Return Value
            bool rtrn = true;

            // Set value in item keys if they exist  
            if (Cfg.ValueExists(cfgKey, "TextDBKey"))
                _textTag = Cfg.GetString(cfgKey, "TextDBKey");
            if (Cfg.ValueExists(cfgKey, "FolderPath"))
                _folderPath = PathAccessor.Qualify(Cfg.GetString(cfgKey, "FolderPath"));

            return rtrn;
        }
        #endregion

        #region Properties

        public string NameID
        {
            get
            {
                return _nameID;
            }
        }       
        
        public string TextTag
        {
            get
            {
                return _textTag;
            }
        }

        public string FolderPath
        {
            get
            {
                return _folderPath;
            }
        }
#endregion 
    }


}
