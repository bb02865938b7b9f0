using System;
using System.IO;
using System.Collections;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace Velneto.DPS.AppObjects
{
    /// <summary>
    /// Reads and selects the lab system profiles held in configuration.
    /// </summary>
    public class SystemProfileHelper
    {
        public class ProfileInfo : IComparable<ProfileInfo>
        {
            private string _profile = "";
            private string _profileHint = "";
            private string _profileUIName = "";

            private int _profileNumber;

            public string Name
            {
                get
                {
                    return _profile;
                }
                set
                {
                    _profile = value;
                }
            }

            public string Hint
            {
                get
                {
                    return _profileHint;
                }
                set
                {
                    _profileHint = value;
                }
            }

            public string UIName
            {
                get
                {
                    return _profileUIName;
                }
                set
                {
                    _profileUIName = value;
                }
            }

            public int ProfileNumber
            {
                get
                {
                    return _profileNumber;
                }
                set
                {
                    _profileNumber = value;
                }
            }

            public override string ToString()
            {
                return _profile;
            }

            public int CompareTo(ProfileInfo other)
            {
                return other == null ? 1 : String.Compare(_profile, other._profile);
            }
        }

        private static string pathLMSystemProfiles = "LMSystemProfiles";
        private static string pathLabMgrTaskTimes = "LabMgrTaskTimes";
        private static string pathLabMgrAPEXTaskTimes = "LabMgrAPEXTaskTimes";

        private static string keyDLSProfiles = "DLSProfiles";
        private static string keyAPEXProfiles = "APEXProfiles";
        private static string keyProfile = "Profile";

        private static string valueHint = "Hint";
        private static string valueUIName = "UIName";
        private static string valueSelectedProfile = "SelectedProfile";
		private static string valueSystemList = "SystemList";

        private static ArrayList _arrDLSProfiles = null;
        private static ArrayList _arrAPEXProfiles = null;
        
        private static LoggingHelper _logger;

        public SystemProfileHelper()
        {
            InitProfileInfo();
        }

        private static LoggingHelper Logger
        {
            get
            {
                if (_logger == null)
                {
                    _logger = new LoggingHelper("SystemProfileHelper");
                }
                return _logger;
            }
        }

        /// <summary>
        /// Populate the list of Profiles from configuration.
        /// </summary>
        private static void InitProfileInfo()
        {
			// Initialize the DLS and APEX profile lists.
            try
            {
                if (_arrDLSProfiles == null)
                {
                    _arrDLSProfiles = new ArrayList();
                }

                if (_arrAPEXProfiles == null)
                {
                    _arrAPEXProfiles = new ArrayList();
                }

                _arrDLSProfiles.Clear();
                _arrAPEXProfiles.Clear();

                string profile = pathLMSystemProfiles + "\\" + keyDLSProfiles;
                string apexProfile = pathLMSystemProfiles + "\\" + keyAPEXProfiles;

                string[] names = Cfg.GetSubKeyNames(profile);

                foreach (string name in names)
                {
                    string subkey = profile + "\\" + name;

                    ProfileInfo ProfileInfoItem = new ProfileInfo();
                    ProfileInfoItem.Name = name;
                    ProfileInfoItem.Hint = Cfg.GetString(subkey, valueHint);
                    ProfileInfoItem.UIName = Cfg.GetString(subkey, valueUIName);

                    _arrDLSProfiles.Add(ProfileInfoItem);
                }

                names = Cfg.GetSubKeyNames(apexProfile);

                foreach (string name in names)
                {
                    string subkey = apexProfile + "\\" + name;

                    ProfileInfo ProfileInfoItem = new ProfileInfo();
                    ProfileInfoItem.Name = name;
                    ProfileInfoItem.Hint = Cfg.GetString(subkey, valueHint);
                    ProfileInfoItem.UIName = Cfg.GetString(subkey, valueUIName);

                    _arrAPEXProfiles.Add(ProfileInfoItem);
                }
            }
            catch (Exception ex)
            {
                Logger.LogErr("Exception occurred while initializing the list of Profiles. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Copy the specified Profile over the file withing the specified destination.
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="dest"></param>
        private static string _pathConfig = "{platform-config}\\LabMgr";

        private static void CopyProfile(string profile,
            string dest)
        {
            string pathConfig = PathAccessor.Qualify(_pathConfig);

            profile = profile.Trim();

            if (profile.IndexOf(".xml") < 0)
            {
                profile = profile + ".xml";
            }

            string source = pathConfig + "\\" + profile;

            string destination = ConfigManager.Instance.GetCfgSetLocation(dest);
            
            destination = PathAccessor.Qualify(destination);

            try
            {
                System.IO.File.Copy(source, destination, true);
                Logger.LogInfo("File {0} copied successfully to {1}.", source, destination);
            }

            catch (Exception ex)
            {
                Logger.LogErr("File: {0}, could not be copied to dest: {1}. {2}", source, destination, ex.ToString());
            }
        }

        /// <summary>
        /// Force an initialization of the Profile info from the 
        /// Cfg service.  Useful if the state of the system is known
        /// to have changed after an update of some kind.
        /// </summary>
        public static void Initialize()
        {
            InitProfileInfo();
        }

        /// <summary>
        /// Retrieve the name of the selected Profile.
        /// </summary>
        public static string SelectedProfile
        {
            get
            {
                string profile = "";
                try
                {
                    string subkey = pathLMSystemProfiles + "\\" + keyDLSProfiles;

                    profile = Cfg.GetString(subkey, valueSelectedProfile);

                    if (profile == null)
                    {
                        Logger.LogErr("Config value: {0}, does not exist.", valueSelectedProfile);
                        profile = "";
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogErr("Exception in SelectedProfile.Get: {0}", ex.ToString());
                }
                return profile;
            }
            set
            {
                bool bRes = false;
                try
                {
                    string subkey = pathLMSystemProfiles + "\\" + keyDLSProfiles;

                    bRes = Cfg.SetString(subkey, valueSelectedProfile, value);

                    if (!bRes)
                    {
                        Logger.LogErr("Problem in setting SelectedProfile value.");
                    }
                    else
                    {
                        CopyProfile(value, pathLabMgrTaskTimes);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogErr("Exception in SelectedProfile.Set: {0}", ex.ToString());
                }
            }
        }

        /// <summary>
        /// Retrieve the name of the selected APEX Profile.
        /// </summary>
        public static string SelectedAPEXProfile
        {
            get
            {
                string profile = "";
                try
                {
                    string subkey = pathLMSystemProfiles + "\\" + keyAPEXProfiles;

                    profile = Cfg.GetString(subkey, valueSelectedProfile);

                    if (profile == null)
                    {
                        Logger.LogErr("Config value: {0}, does not exist.", valueSelectedProfile);
                        profile = "";
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogErr("Exception in SelectedAPEXProfile.Get: {0}", ex.ToString());
                }
                return profile;
            }
            set
            {
                bool bRes = false;
                try
                {
                    string subkey = pathLMSystemProfiles + "\\" + keyAPEXProfiles;

                    bRes = Cfg.SetString(subkey, valueSelectedProfile, value);

                    if (!bRes)
                    {
                        Logger.LogErr("Problem in setting SelectedAPEXProfile value.");
                    }
                    else
                    {
                        CopyProfile(value, pathLabMgrAPEXTaskTimes);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogErr("Exception in SelectedAPEXProfile.Set: {0}", ex.ToString());
                }
            }
        }

        /// <summary>
        /// Get a DLS profile class at the given index.  Null is returned if
        /// the passed index is out of range.
        /// </summary>
        /// <param name="index">The index of the wanted ProfileClass</param>
        /// <returns>Reference to the given ProfileClass</returns>
        public static ProfileInfo GetProfileInfo(int index)
        {
            // Make sure profile info list is initialized.
            if (_arrDLSProfiles == null)
            {
                InitProfileInfo();
            }

            if ((0 <= index) && (_arrDLSProfiles.Count > index))
            {
                return (ProfileInfo)_arrDLSProfiles[index];
            }

            return null;
        }

        /// <summary>
        /// Get a DLS profile class by name.  Null is returned if
        /// the given profile isn't found.
        /// </summary>
        /// <param name="name">Name of the profile</param>
        /// <returns>Reference to the given ProfileClass</returns>
        public static ProfileInfo GetProfileInfo(string name)
        {
            // Make sure profile info list is initialized.
            if (_arrDLSProfiles == null)
            {
                // Initialize the Profile info.
                InitProfileInfo();
            }

            for (int index = 0; index < _arrDLSProfiles.Count; index++)
            {
                if (((ProfileInfo)_arrDLSProfiles[index]).Name.Equals(name))
                {
                    return (ProfileInfo)_arrDLSProfiles[index];
                }
            }
            return null;
        }

        /// <summary>
        /// Get the number of DLS profiles.
        /// </summary>
        public static int NumProfiles
        {
            get
            {
                return Cfg.GetSubKeyNames(pathLMSystemProfiles + "\\" + keyDLSProfiles).Length;
            }
        }

        /// <summary>
		/// Check whether the current system support the profile or not.
        /// </summary>
		public static bool IsAPEXSystemSupported(string profile, string osImageVersion)
		{
			bool bRet = false;
			string strOSImageVersion = "";

            try
			{
                string subkey = pathLMSystemProfiles + "\\" + keyAPEXProfiles + "\\" + profile;
				strOSImageVersion = Cfg.GetString(subkey, valueSystemList);

				if (strOSImageVersion == null)
				{
                    Logger.LogErr("Config value: {0}, does not exist.", valueSystemList);
					strOSImageVersion = "";
				}
				else
				{
					string[] arySystems = strOSImageVersion.Split(new char[]{','});

					foreach (string system in arySystems)
					{
						if (osImageVersion.Contains(system))
						{
                            Logger.LogInfo("System version is {0}, supported by {1}.", osImageVersion, profile);
							bRet = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Logger.LogErr("Exception in IsAPEXSystemSupported: {0}", ex.ToString());
			}
			return bRet;
		}

		/// <summary>
		/// Select the compatible APEX Profile based on the OSImageVersion configuration
		/// </summary>
		public static void SelectAPEXProfile(string osImageVersion)
		{
			// Initialize the Profile info.
			if (_arrAPEXProfiles == null)
			{
				InitProfileInfo();
			}

			if (!IsAPEXSystemSupported(SelectedAPEXProfile, osImageVersion))
			{
                foreach (ProfileInfo profileInfo in _arrAPEXProfiles)
				{
                    string profile = profileInfo.Name;

                    if (SelectedAPEXProfile != profile && IsAPEXSystemSupported(profile, osImageVersion))
					{
                        SelectedAPEXProfile = profile;
					}
                }
			}
		}
		
        /// <summary>
        /// Get a APEX profile class at the given index.  Null is returned if
        /// the passed index is out of range.
        /// </summary>
        /// <param name="index">The index of the wanted ProfileClass</param>
        /// <returns>Reference to the given ProfileClass</returns>
        public static ProfileInfo GetAPEXProfileInfo(int index)
        {
            // Make sure profile info list is initialized.
            if (_arrAPEXProfiles == null)
            {
                InitProfileInfo();
            }

            if ((0 <= index) && (_arrAPEXProfiles.Count > index))
            {
                return (ProfileInfo)_arrAPEXProfiles[index];
            }

            return null;
        }

        /// <summary>
        /// Get a APEX profile class by name.  Null is returned if
        /// the given profile isn't found.
        /// </summary>
        /// <param name="name">Name of the profile</param>
        /// <returns>Reference to the given ProfileClass</returns>
        public static ProfileInfo GetAPEXProfileInfo(string name)
        {
            // Make sure profile info list is initialized.
            if (_arrAPEXProfiles == null)
            {
                // Initialize the Profile info.
                InitProfileInfo();
            }

            for (int index = 0; index < _arrAPEXProfiles.Count; index++)
            {
                if (((ProfileInfo)_arrAPEXProfiles[index]).Name.Equals(name))
                {
                    return (ProfileInfo)_arrAPEXProfiles[index];
                }
            }
            return null;
        }

        /// <summary>
        /// Get the number of APEX profiles.
        /// </summary>
        public static int NumAPEXProfiles
        {
            get
            {
                return Cfg.GetSubKeyNames(pathLMSystemProfiles + "\\" + keyAPEXProfiles).Length;
            }
        }
    }
}
