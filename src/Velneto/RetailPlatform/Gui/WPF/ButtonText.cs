using System.Windows;
using System.Windows.Media;

namespace Velneto.RetailPlatform.Gui.WPF
{
    /// <summary>
    /// Interface for controling the display of the button's text.
    /// </summary>
    public interface IRpButtonText
    {
        /// <summary>
        /// Location of the text vertically.
        /// </summary>
        VerticalAlignment RpVerticalTextLocation
        {
            get;
            set;
        }

        /// <summary>
        /// Location of the text horizontally.
        /// </summary>
        HorizontalAlignment RpHorizontalTextLocation
        {
            get;
            set;
        }

        /// <summary>
        /// Margins to use when displaying text.
        /// </summary>
        Thickness RpTextMargin
        {
            get;
            set;
        }

        /// <summary>
        /// Brush for down state text.
        /// </summary>
        Brush RpTextDownBrush
        {
            get;
            set;
        }


        /// <summary>
        /// Brush for disabled state text.
        /// </summary>
        Brush RpTextDisabledBrush
        {
            get;
            set;
        }
    }
}
