/*
 * Holds tint settings. The color channels come from the constructor, and the other settings are
 * read from configuration under the given path, or taken from built-in defaults when no path is
 * given.
 */
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.GUIComponents
{
    public class TintSupplier : ISupplyTint
    {
        private const double DEFAULT_OPACITY = 1.0;
        private const double DEFAULT_DESATURATE_HIGHLIGHTS = 1.0;
        private const double DEFAULT_SATURATION_EXPONENT = 42.0;
        private const bool DEFAULT_USE_TINT_COLOR_AS_BACKGROUND = false;

        public TintSupplier(double red, double green, double blue, string configurationPath)
        {
            R = red;
            G = green;
            B = blue;
            // A null or empty path skips configuration entirely. With a path, each lookup is given
            // the same constant that the no-path branch uses, e.g. 42 for SaturationExponent.
            if (string.IsNullOrEmpty(configurationPath))
            {
                Opacity = DEFAULT_OPACITY;
                SaturationExponent = DEFAULT_SATURATION_EXPONENT;
                DesaturateHighlights = DEFAULT_DESATURATE_HIGHLIGHTS;
                UseTintColorAsBackground = DEFAULT_USE_TINT_COLOR_AS_BACKGROUND;
            }
            else
            {
                Opacity = Cfg.GetDouble(configurationPath, "Opacity", DEFAULT_OPACITY);
                SaturationExponent = Cfg.GetDouble(configurationPath, "SaturationExponent", DEFAULT_SATURATION_EXPONENT);
                DesaturateHighlights = Cfg.GetDouble(configurationPath, "DesaturateHighlights", DEFAULT_DESATURATE_HIGHLIGHTS);
                UseTintColorAsBackground = Cfg.GetBool(configurationPath, "UseTintColorAsBackground", DEFAULT_USE_TINT_COLOR_AS_BACKGROUND);
            }
        }
        /// <summary>
        /// These properties stay settable after construction, and TintRenderable reads them each
        /// time it builds a chain.
        /// </summary>
        public double R { get; set; }

        public double G { get; set; }

        public double B { get; set; }

        public double Opacity { get; set; }

        public double DesaturateHighlights { get; set; }

        public double SaturationExponent { get; set; }

        public bool UseTintColorAsBackground { get; set; }
    }
}
