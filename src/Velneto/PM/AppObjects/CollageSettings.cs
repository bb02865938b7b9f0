using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    public class CollageSettings
    {
        private const string CollageSettingsValuesKey = @"CollageSettingsValues\";
        private const string CollageStartOptionsValuesKey = @"CollageSettingsValues\StartOptions\";
        private const string expressCollageEnabled = "MakeItForMeEnabled";
        private const string guideMeCollageEnabled = "MakeItMyselfEnabled";
        private const string FloatingFrameCollageKey = @"CollageSettingsValues\FloatingFrameCollage\";
        private const string trimAmount = "TrimAmount";
        /// <summary>
        /// The getter returns this value when no TrimAmount is stored. The setter accepts any
        /// double.
        /// </summary>
        private const double floatingFrameCollageTrimAmountDefault = 0.25;

        static CollageSettings()
        {
        }

        public static bool ExpressCollageEnabled
        {
            get
            {
#pragma warning disable 0612, 0618
                // A missing value reads as true, so this option is on unless configuration turns
                // it off.
                return Cfg.GetBool(CollageStartOptionsValuesKey, expressCollageEnabled, true);
#pragma warning restore 0612, 0618
            }

            set
            {
#pragma warning disable 0612, 0618
                Cfg.SetBool(CollageStartOptionsValuesKey, expressCollageEnabled, value);
#pragma warning restore 0612, 0618
            }
        }

        public static bool GuideMeCollageEnabled
        {
            get
            {
#pragma warning disable 0612, 0618
                // Uses the same StartOptions key and the same true default as the express flag,
                // but reads a separate value name.
                return Cfg.GetBool(CollageStartOptionsValuesKey, guideMeCollageEnabled, true);
#pragma warning restore 0612, 0618
            }
            set
            {
#pragma warning disable 0612, 0618
                Cfg.SetBool(CollageStartOptionsValuesKey, guideMeCollageEnabled, value);
#pragma warning restore 0612, 0618
            }
        }

        public static double FloatingFrameCollageTrimAmount
        {
            get
            {
#pragma warning disable 0612, 0618
                return Cfg.GetDouble(FloatingFrameCollageKey, trimAmount, floatingFrameCollageTrimAmountDefault);
#pragma warning restore 0612, 0618
            }

            set
            {
#pragma warning disable 0612, 0618
                Cfg.SetDouble(FloatingFrameCollageKey, trimAmount, value);
#pragma warning restore 0612, 0618
            }
        }
    }
}
