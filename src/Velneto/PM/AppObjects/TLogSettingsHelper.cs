/*
 * Exposes the TLog settings as static properties over the "TLogSettingsValues" config section:
 * on/off switches, an FTP transfer time, server connection details, log file details and the job
 * to run. Every getter reads Cfg on each access and supplies a default when the key is missing,
 * and every setter writes through at once. Nothing is cached and no value is checked, so a change
 * made by one caller shows up on the next read anywhere. Hours, minutes and the port are kept as
 * strings and are left for callers to parse.
 */
using System;
using System.Text;

using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    public class TLogSettingsHelper
    {
        /// <summary>
        /// Config section shared by every property; renaming it would leave the values already
        /// stored under the old name unread.
        /// </summary>
        private const string TLogConfigSettingsKey = "TLogSettingsValues";

        // Tags
        private const string TLogEnabledTag = "Enabled";
        /// <summary>
        /// These tags are the keys stored in config, and several differ from their property names:
        /// FTPXferEnabled uses "FTPEnabled", ServerPort uses "ServerPortNum", TLogFilename uses
        /// "Filename", TLogFileDir uses "FileDir" and TLogFileVersion uses "Version".
        /// </summary>
        private const string FTPXferEnabledTag = "FTPEnabled";
        private const string FTPHourTag = "FTPHour";
        private const string FTPMinuteTag = "FTPMinute";
        private const string ServerAddressTag = "ServerAddress";
        private const string ServerPortNumTag = "ServerPortNum";
        private const string ServerUserNameTag = "ServerUserName";
        private const string ServerPasswordTag = "ServerPassword";
        private const string TLogFilenameTag = "Filename";
        private const string TLogFileDirTag = "FileDir";
        private const string TLogFileVersionTag = "Version";
        private const string TLogXferJobIDTag = "JobID";
        private const string TLogXferJobDllTag = "JobDll";
        private const string TLogXferJobClassTag = "JobClass";

        /// <summary>
        /// All members are static, so callers use them without creating an instance.
        /// </summary>
        public TLogSettingsHelper() { }

        /// <summary>
        /// Defaults to true, so TLog stays on unless it has been switched off in config.
        /// </summary>
        public static bool TLogEnabled
        {
            get { return Velneto.RetailPlatform.Config.Cfg.GetBool(TLogConfigSettingsKey, TLogEnabledTag, true); }
            set { Velneto.RetailPlatform.Config.Cfg.SetBool(TLogConfigSettingsKey, TLogEnabledTag, value); }
        }

        /// <summary>
        /// Also defaults to true when no value has been stored.
        /// </summary>
        public static bool FTPXferEnabled
        {
            get { return Velneto.RetailPlatform.Config.Cfg.GetBool(TLogConfigSettingsKey, FTPXferEnabledTag, true); }
            set { Velneto.RetailPlatform.Config.Cfg.SetBool(TLogConfigSettingsKey, FTPXferEnabledTag, value); }
        }

        /// <summary>
        /// An empty string means no server address has been stored.
        /// </summary>
        public static string ServerAddress
        {
            get { return Velneto.RetailPlatform.Config.Cfg.GetString(TLogConfigSettingsKey, ServerAddressTag, ""); }
            set { Velneto.RetailPlatform.Config.Cfg.SetString(TLogConfigSettingsKey, ServerAddressTag, value); }
        }
        /// <summary>
        /// Kept as text; nothing here parses it, so a non-numeric value is stored and returned
        /// unchanged.
        /// </summary>
        public static string ServerPort
        {
            get { return Velneto.RetailPlatform.Config.Cfg.GetString(TLogConfigSettingsKey, ServerPortNumTag, ""); }
            set { Velneto.RetailPlatform.Config.Cfg.SetString(TLogConfigSettingsKey, ServerPortNumTag, value); }
        }
        public static string ServerUserName
        {
            get { return Velneto.RetailPlatform.Config.Cfg.GetString(TLogConfigSettingsKey, ServerUserNameTag, ""); }
            set { Velneto.RetailPlatform.Config.Cfg.SetString(TLogConfigSettingsKey, ServerUserNameTag, value); }
        }
        /// <summary>
        /// Passes through GetString and SetString like the other settings, with no change made to
        /// the value in this class.
        /// </summary>
        public static string ServerPassword
        {
            get { return Velneto.RetailPlatform.Config.Cfg.GetString(TLogConfigSettingsKey, ServerPasswordTag, ""); }
            set { Velneto.RetailPlatform.Config.Cfg.SetString(TLogConfigSettingsKey, ServerPasswordTag, value); }
        }
        /// <summary>
        /// Stored as text with a default of "0" and no range check: with both keys unset, FTPHour
        /// and FTPMinute read "0" and "0", and a value such as "25" is accepted as given.
        /// </summary>
        public static string FTPHour
        {
            get { return Velneto.RetailPlatform.Config.Cfg.GetString(TLogConfigSettingsKey, FTPHourTag, "0"); }
            set { Velneto.RetailPlatform.Config.Cfg.SetString(TLogConfigSettingsKey, FTPHourTag, value); }
        }
        public static string FTPMinute
        {
            get { return Velneto.RetailPlatform.Config.Cfg.GetString(TLogConfigSettingsKey, FTPMinuteTag, "0"); }
            set { Velneto.RetailPlatform.Config.Cfg.SetString(TLogConfigSettingsKey, FTPMinuteTag, value); }
        }

        /// <summary>
        /// Defaults to empty when no file name has been stored.
        /// </summary>
        public static string TLogFilename
        {
            get { return Velneto.RetailPlatform.Config.Cfg.GetString(TLogConfigSettingsKey, TLogFilenameTag, ""); }
            set { Velneto.RetailPlatform.Config.Cfg.SetString(TLogConfigSettingsKey, TLogFilenameTag, value); }
        }

        /// <summary>
        /// Version text for the TLog file, empty when unset.
        /// </summary>
        public static string TLogFileVersion
        {
            get { return Velneto.RetailPlatform.Config.Cfg.GetString(TLogConfigSettingsKey, TLogFileVersionTag, ""); }
            set { Velneto.RetailPlatform.Config.Cfg.SetString(TLogConfigSettingsKey, TLogFileVersionTag, value); }
        }
        public static string TLogFileDir
        {
            get { return Velneto.RetailPlatform.Config.Cfg.GetString(TLogConfigSettingsKey, TLogFileDirTag, ""); }
            set { Velneto.RetailPlatform.Config.Cfg.SetString(TLogConfigSettingsKey, TLogFileDirTag, value); }
        }

        /// <summary>
        /// JobDll, JobClass and JobID all default to empty, so a missing job setting reads as an
        /// empty string rather than null.
        /// </summary>
        public static string JobDll
        {
            get { return Velneto.RetailPlatform.Config.Cfg.GetString(TLogConfigSettingsKey, TLogXferJobDllTag, ""); }
            set { Velneto.RetailPlatform.Config.Cfg.SetString(TLogConfigSettingsKey, TLogXferJobDllTag, value); }
        }
        public static string JobClass
        {
            get { return Velneto.RetailPlatform.Config.Cfg.GetString(TLogConfigSettingsKey, TLogXferJobClassTag, ""); }
            set { Velneto.RetailPlatform.Config.Cfg.SetString(TLogConfigSettingsKey, TLogXferJobClassTag, value); }
        }

        public static string JobID
        {
            get { return Velneto.RetailPlatform.Config.Cfg.GetString(TLogConfigSettingsKey, TLogXferJobIDTag, ""); }
            set { Velneto.RetailPlatform.Config.Cfg.SetString(TLogConfigSettingsKey, TLogXferJobIDTag, value); }
        }
    }
}
