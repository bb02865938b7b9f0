/*
 * Loads, holds and stores a service password and an order-tracker username and password through
 * Cfg's password storage, all under the "ServicePC\" path. Each entry keeps its live value under
 * "CurrentValue" and a fallback under "Default". The constructor first reads the defaults, then
 * the current values. SaveAllSettings writes the three fields back, and RestoreDefaults copies the
 * defaults in and saves at once. The order-tracker password path adds the configured mode, so each
 * mode keeps its own stored password.
 */
using Velneto.RetailPlatform.Config;


namespace Velneto.PM.AppObjects
{
    public class PasswordEncryptor
    {
        /// <summary>
        /// These are value names within a settings path, not paths themselves.
        /// </summary>
        const string _currentValue = "CurrentValue";
        const string _defaultValue = "Default";
        
        const string _passwordSettingsPath = @"ServicePC\";
        const string _svcPasswordKey = "SVP";
        string _svcPassword = null;

        const string _orderTrackerSettingsPath = @"OrderTrackerPrivate\";
        const string _otUserKey = "OTU\\";
        const string _otPasswordKey = "OTP\\";
        string _otUsername = null;
        string _otPassword = null;

        /// <summary>
        /// These initial values are always replaced in the constructor by values read from Cfg.
        /// </summary>
        string _defaultOTUsername = @"com-example-ordertracker-device";
        string _defaultOTPassword = @"<OT_PASSWORD>";

        public PasswordEncryptor()
        {
            _defaultOTUsername = Cfg.GetPassword(_passwordSettingsPath + _otUserKey, _defaultValue);
            // Only the password's default is looked up per order-tracker mode; the username
            // default is shared by all modes.
            _defaultOTPassword = Cfg.GetPassword(_passwordSettingsPath + _otPasswordKey + OrderTrackerMode(), _defaultValue);
            
            RestoreCurrentSettings();
        }

        string OrderTrackerMode()
        {
            // This reads the "mode" value under the order-tracker path; the trailing backslash
            // returned lets it be appended as a path segment.
            string otMode = Cfg.GetString(_orderTrackerSettingsPath + "\\", "mode");
            return otMode + @"\";
        }

        public string SvcPassword
        {
            get { return _svcPassword; }
            set { _svcPassword = value; }
        }

        public string OTUsername
        {
            get { return _otUsername; }
        }

        public string OTPassword
        {
            get { return _otPassword; }
        }

        public void SaveAllSettings ()
        {
            Cfg.SetPassword(_passwordSettingsPath +
                _svcPasswordKey, _currentValue, _svcPassword);
            
            Cfg.SetPassword(_passwordSettingsPath +
                _otUserKey, _currentValue, _otUsername);
            
            Cfg.SetPassword(_passwordSettingsPath +
                _otPasswordKey + OrderTrackerMode(), _currentValue, _otPassword);
        }

        public void RestoreDefaults()
        {
            _otUsername = _defaultOTUsername;
            _otPassword = _defaultOTPassword;

            // Saving also writes the current SvcPassword unchanged, since only the order-tracker
            // fields are reset.
            SaveAllSettings();
        }

        public void RestoreCurrentSettings()
        {
            // This reloads the stored values and discards any unsaved change to SvcPassword.
            _svcPassword = Cfg.GetPassword(_passwordSettingsPath +
                _svcPasswordKey, _currentValue);
            
            _otUsername = Cfg.GetPassword(_passwordSettingsPath +
                _otUserKey, _currentValue);
            
            _otPassword = Cfg.GetPassword(_passwordSettingsPath +
                _otPasswordKey + OrderTrackerMode(), _currentValue);
        }
    }
}
