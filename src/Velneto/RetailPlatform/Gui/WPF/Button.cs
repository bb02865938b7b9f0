using System.Windows;
using System.Windows.Controls;

namespace Velneto.RetailPlatform.Gui.WPF
{
    /// <summary>
    /// Interface for controling the display of button graphics.
    /// </summary>
    public interface IRpButtonGraphics
    {
        /// <summary>
        /// Tag name used in the current Skin InterfaceElements.dll for this button's graphics.
        /// </summary>
        string RpGraphicTag
        {
            get;
            set;
        }

        /// <summary>
        /// Determines if the button's graphic should be in the current "Selected" mode.
        /// </summary>
        bool RpIsSelected
        {
            get;
            set;
        }

        /// <summary>
        /// Determines if the button's graphic should be in a "Highlighted" mode. 
        /// </summary>
        bool RpIsHilighted
        {
            get;
            set;
        }

    }
}
