/*
 * Declares the tint settings that TintRenderable reads when it configures a tint transform: color
 * channels, opacity, highlight desaturation, saturation exponent and a background flag.
 */
namespace Velneto.PM.GUIComponents
{
    /// <summary>
    ///  Interface to provide tint settings
    /// </summary>
    public interface ISupplyTint
    {
        /// <summary>
        /// TintRenderable divides R, G and B by 255, so they are read on a 0–255 scale.
        /// </summary>
        double R
        {
            get;
            set;
        }
        double G
        {
            get;
            set;
        }
        double B
        {
            get;
            set;
        }
        double Opacity
        {
            get;
            set;
        }

        double DesaturateHighlights
        {
            get;
            set;
        }
        double SaturationExponent
        {
            get;
            set;
        }
        bool UseTintColorAsBackground
        {
            get;
            set;
        }

    }
}
