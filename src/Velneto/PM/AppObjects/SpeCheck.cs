using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Detects Store Performance Engine (SPE) in the store
    /// </summary>
    public class SpeCheck
    {
        #region attributes
        private LoggingHelper logger_;
        private bool? isSpeEnabled_;

        private const string SPE_ONBOARDING_SETTINGS_PRIVATE = "SpeOnboardingSettingsPrivate";
        const int SLOT_APEX = 14;
        const int SLOT_HOST = 15;
        #endregion

        #region LazyInst
        /// <summary>
        /// Lazy thread safe creation of the singleton instance
        /// </summary>
        private class LazyInst
        {
            internal static readonly SpeCheck instance = new SpeCheck();
        }
        public static SpeCheck Instance
        {
            get { return LazyInst.instance; }
        }
        #endregion

        #region ctor
        /// <summary>
        /// The ctor.
        /// </summary>
        public SpeCheck()
        {
            logger_ = new LoggingHelper(MethodInfo.GetCurrentMethod().DeclaringType.Name);
        }
        #endregion ctor

        #region public interface
        /// <summary>
        /// Return whether SPE is enabled or not
        /// This is not KUI dependent so no need to have a KUI-specific setting
        /// </summary>
        /// <returns>True - if SPE is detected</returns>
        public bool IsStoreSpeEnabled()
        {
            if (isSpeEnabled_ == null)
            {
                // get APEX or HOST's name (which may be an IP address) for this head
                string apex_or_host = _GetApexOrHostName();

                if (!string.IsNullOrEmpty(apex_or_host))
                {
                    string url_config = "";
                    string regexAddress = "";

                    // first check for Windows 7 machine
                    if (Sysver.IsWin7)
                    {
                        url_config = "https://{0}:8868/config";
                        regexAddress = "https://.+\\:8868/config";
                    }
                    // windows 10 machine
                    else if (Sysver.IsWin10)
                    {
                        url_config = "https://{0}/vss/config";
                        regexAddress = "https://.+/vss/config";
                    }

                    if (!string.IsNullOrEmpty(url_config))
                    {
                        // see if it's valid and set the flag
                        isSpeEnabled_ = WebHelper.Instance.
                             IsWebSiteAvailable(
                                            string.Format(
                                                    url_config,
                                                    apex_or_host)
                                                        , new Regex(
                                                                regexAddress)
                                                                );
                    }
                }

                logger_.LogInfo("SPE is running in the store: {0}",
                                isSpeEnabled_ == true ? "Yes" : "No");
            }

            return isSpeEnabled_ == true;
        }

        /// <summary>
        /// Returns true if the SPE onboarding flow should be presented as a part of the install process
        /// </summary>
        /// <returns>True - if it should</returns>
        public bool IsSpeOnboardingEnabled()
        {
            return Cfg.GetBool(SPE_ONBOARDING_SETTINGS_PRIVATE, "Enabled", false);
        }

        /// <summary>
        /// Returns whether the SPE onboarding base URL is defined
        /// </summary>
        public bool IsValidSpeOnboardingBaseUrl()
        {
            bool isValid = _IsUrlSet(GetSpeOnboardingBaseUrl());
            return isValid;
        }

        /// <summary>
        /// Returns, if defined, SPE onboarding base URL
        /// </summary>
        public string GetSpeOnboardingBaseUrl()
        {
            string mode = Cfg.GetString(SPE_ONBOARDING_SETTINGS_PRIVATE, "mode", "production");
            string url = Cfg.GetString(Path.Combine(SPE_ONBOARDING_SETTINGS_PRIVATE, "request", mode), "url", "");

            if (!_IsUrlSet(url))
            {
                logger_.LogErr("The SPE onboarding screen is supposed to be shown, but no URL is defined in {0}", SPE_ONBOARDING_SETTINGS_PRIVATE);
            }

            return url;
        }

        /// <summary>
        /// Returns, if defined, SPE onboarding step value to be passed to SPE config API.
        /// Needs to be one of the Manufacturer enum values as returned by `IpConfig.SpeOnboardingManufacturer` property
        /// </summary>
        /// <param name="manufacturerChoice">e.g. "Onsite", "Onsight", "KoiosSolrerio"</param>
        /// <returns>SPE onboarding step value or null if not set or defined</returns>
        public string GetSpeOnboardingStepValue(string manufacturerChoice)
        {
            string speOnboardingStep = null;

            if (!string.IsNullOrEmpty(manufacturerChoice))
            {
                speOnboardingStep = Cfg.GetString(Path.Combine(SPE_ONBOARDING_SETTINGS_PRIVATE, "step_parameters", manufacturerChoice), "value", "");
            }

            return speOnboardingStep;
        }

        #endregion

        private bool _IsUrlSet(string url)
        {
            if (!string.IsNullOrEmpty(url) && !url.Equals("localhost"))
            {
                return true;
            }

            return false;
        }

        private string _GetApexOrHostName()
        {
            string name = MultiHeadSettingHelper.Instance.GetSlotComputerName(SLOT_APEX);

            // if apex isn't there
            if (string.IsNullOrEmpty(name))
            {
                // try host
                name = MultiHeadSettingHelper.Instance.GetSlotComputerName(SLOT_HOST);
            }

            return name;
        }
    }
}
