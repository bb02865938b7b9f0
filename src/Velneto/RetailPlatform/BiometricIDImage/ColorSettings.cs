/*
 * Exposes biometric photo color adjustment settings as typed properties over Cfg, deriving its key
 * names from the key given to the constructor. Red, Green, Blue, Brightness, Contrast, Enable and
 * the MinNumber and MaxNumber bounds live in a color subkey, while BioOnRampEnhanceMode lives
 * under the base key. Nothing is cached: each get reads Cfg and each set writes it at once. The
 * five adjustment setters also set the Refresh flag in the color subkey, which this class never
 * reads or clears.
 */
using System.Text;
using Velneto.RetailPlatform.Config;


namespace Velneto.RetailPlatform.BiometricIDImage
{
    internal class ColorSettings
    {
        #region Constants
        /// <summary>
        /// Appended directly to the base key, so a base key "Cam" gives the color subkey
        /// "Cam\BioPhotoColorAdjust".
        /// </summary>
        private const string BIO_COLOR_SUBKEY = @"\BioPhotoColorAdjust";

        // -- settings names: declarations
        private const string strColorAdjustEnable = "Enable";
        private const string strBioOnRampEnhanceMode = "BioOnRampEnhanceMode";
        private const string strBlue = "Blue";
        private const string strRed = "Red";
        private const string strGreen = "Green";
        private const string strBrightness = "Brightness";
        private const string strContrast = "Contrast";
        private const string strRefresh = "Refresh";
        private const string nameMinNumberString = "MinNumber";
        private const string nameMaxNumberString = "MaxNumber";
        /// <summary>
        /// Passed to Cfg.GetInt as the defaults for MinNumber and MaxNumber, giving a range of -10
        /// to 10; the five adjustment getters pass 0 instead.
        /// </summary>
        private const int defMinNumberColorAdjust = -10;
        private const int defMaxNumberColorAdjust = 10;
        #endregion

        #region Class Members
        private string settingsKeyBase_;
        private string settingsKeyColor_;
        #endregion

        #region Constructors and Destructors
        public ColorSettings( string settingsKey )
        {
            // Both keys are set only here, so they stay fixed for the object's lifetime.
            settingsKeyBase_ = settingsKey;
            settingsKeyColor_ = settingsKey + BIO_COLOR_SUBKEY;
        }
        #endregion

        #region Public Methods
        public int Red
        {
            get
            {
                return Cfg.GetInt(settingsKeyColor_, strRed, 0);
            }
            set
            {
                // The value is stored without checking it against MinNumberColorAdjust or
                // MaxNumberColorAdjust, then Refresh is set; the other four adjustment setters use
                // the same two writes in the same order.
                Cfg.SetInt(settingsKeyColor_, strRed, value);
                Cfg.SetBool(settingsKeyColor_, strRefresh, true);
            }
        }

        public int Green
        {
            get
            {
                return Cfg.GetInt(settingsKeyColor_, strGreen, 0);
            }
            set
            {
                Cfg.SetInt(settingsKeyColor_, strGreen, value);
                Cfg.SetBool(settingsKeyColor_, strRefresh, true);
            }
        }

        public int Blue
        {
            get
            {
                return Cfg.GetInt(settingsKeyColor_, strBlue, 0);
            }
            set
            {
                Cfg.SetInt(settingsKeyColor_, strBlue, value);
                Cfg.SetBool(settingsKeyColor_, strRefresh, true);
            }
        }

        public int Brightness
        {
            get
            {
                return Cfg.GetInt(settingsKeyColor_, strBrightness, 0);
            }
            set
            {
                Cfg.SetInt(settingsKeyColor_, strBrightness, value);
                Cfg.SetBool(settingsKeyColor_, strRefresh, true);
            }
        }

        public int Contrast
        {
            get
            {
                return Cfg.GetInt(settingsKeyColor_, strContrast, 0);
            }
            set
            {
                Cfg.SetInt(settingsKeyColor_, strContrast, value);
                Cfg.SetBool(settingsKeyColor_, strRefresh, true);
            }
        }

        public bool ColorAdjustEnable
        {
            get
            {
                // Defaults to false, so adjustment is off until Enable is written; unlike the
                // adjustment setters, writing it leaves Refresh alone.
                return Cfg.GetBool(settingsKeyColor_, strColorAdjustEnable, false);
            }
            set
            {
                Cfg.SetBool(settingsKeyColor_, strColorAdjustEnable, value);
            }
        }

        public string BioOnRampEnhanceMode
        {
            get
            {
                // Read from the base key, not the color subkey, with an empty string as default.
                return Cfg.GetString(settingsKeyBase_, strBioOnRampEnhanceMode, "");
            }
            set
            {
                Cfg.SetString(settingsKeyBase_, strBioOnRampEnhanceMode, value);
            }
        }

        public int MinNumberColorAdjust
        {
            get
            {
                return Cfg.GetInt(settingsKeyColor_, nameMinNumberString, defMinNumberColorAdjust);
            }
            set
            {
                // Writing a bound leaves Refresh untouched, and nothing here keeps MinNumber at or
                // below MaxNumber.
                Cfg.SetInt(settingsKeyColor_, nameMinNumberString, value);

            }
        }

        public int MaxNumberColorAdjust
        {
            get
            {
                return Cfg.GetInt(settingsKeyColor_, nameMaxNumberString, defMaxNumberColorAdjust);
            }
            set
            {
                Cfg.SetInt(settingsKeyColor_, nameMaxNumberString, value);

            }
        }
        #endregion
    }
}
