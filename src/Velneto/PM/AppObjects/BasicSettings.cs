using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The kiosk's basic settings: the print limits of an order (prints, photo tiles, wide format) with the
    /// range setup may choose them from, and the ID photo colour adjustment. Values are kept under
    /// BasicSettingsValues, their ranges under BasicSettings\&lt;setting&gt; (MinNumber, MaxNumber).
    /// </summary>
    public class BasicSettings
    {
        private const string ValuesKey = @"BasicSettingsValues\";
        private const string RangesKey = @"BasicSettings\";
        private const string IDPhotoColorKey = @"BasicSettingsValues\IDPhotoColorAdjust\";
        private const string MinNumber = "MinNumber";
        private const string MaxNumber = "MaxNumber";

        public BasicSettings()
        {
        }

        /// <summary>The most prints an order may hold.</summary>
        public int PrintLimit
        {
            get { return Cfg.GetInt(ValuesKey, "PrintLimit", 999); }
            set { Cfg.SetInt(ValuesKey, "PrintLimit", value); }
        }

        public int MinNumberPrintLimit
        {
            get { return Cfg.GetInt(RangesKey + "PrintLimit", MinNumber, 1); }
        }

        public int MaxNumberPrintLimit
        {
            get { return Cfg.GetInt(RangesKey + "PrintLimit", MaxNumber, 999); }
        }

        /// <summary>The most photo tiles an order may hold.</summary>
        public int PhotoTilePrintLimit
        {
            get { return Cfg.GetInt(ValuesKey, "PhotoTilePrintLimit", 99); }
            set { Cfg.SetInt(ValuesKey, "PhotoTilePrintLimit", value); }
        }

        public int MinPhotoTilePrintLimit
        {
            get { return Cfg.GetInt(RangesKey + "PhotoTilePrintLimit", MinNumber, 1); }
        }

        public int MaxNumberPhotoTilePrintLimit
        {
            get { return Cfg.GetInt(RangesKey + "PhotoTilePrintLimit", MaxNumber, 99); }
        }

        /// <summary>The most wide-format prints an order may hold.</summary>
        public int WideFormatPrintLimit
        {
            get { return Cfg.GetInt(ValuesKey, "WideFormatPrintLimit", 99); }
            set { Cfg.SetInt(ValuesKey, "WideFormatPrintLimit", value); }
        }

        /// <summary>Whether the ID photo colour adjustment is applied.</summary>
        public bool IDPhotoColorEnable
        {
            get { return Cfg.GetBool(IDPhotoColorKey, "Enabled", false); }
            set { Cfg.SetBool(IDPhotoColorKey, "Enabled", value); }
        }

        public int MinNumberIDPhotoColorAdjust
        {
            get { return Cfg.GetInt(RangesKey + "IDPhotoColorAdjust", MinNumber, -10); }
        }

        public int MaxNumberIDPhotoColorAdjust
        {
            get { return Cfg.GetInt(RangesKey + "IDPhotoColorAdjust", MaxNumber, 10); }
        }

        public int Red
        {
            get { return Cfg.GetInt(IDPhotoColorKey, "Red", 0); }
            set { Cfg.SetInt(IDPhotoColorKey, "Red", value); }
        }

        public int Green
        {
            get { return Cfg.GetInt(IDPhotoColorKey, "Green", 0); }
            set { Cfg.SetInt(IDPhotoColorKey, "Green", value); }
        }

        public int Blue
        {
            get { return Cfg.GetInt(IDPhotoColorKey, "Blue", 0); }
            set { Cfg.SetInt(IDPhotoColorKey, "Blue", value); }
        }

        public int Brightness
        {
            get { return Cfg.GetInt(IDPhotoColorKey, "Brightness", 0); }
            set { Cfg.SetInt(IDPhotoColorKey, "Brightness", value); }
        }

        public int Contrast
        {
            get { return Cfg.GetInt(IDPhotoColorKey, "Contrast", 0); }
            set { Cfg.SetInt(IDPhotoColorKey, "Contrast", value); }
        }
    }
}
