/*
 * Declares a contract exposing a gettable and settable WPF Image, the graphic a button displays.
 */
using System.Windows;
using System.Windows.Controls;

namespace Velneto.RetailPlatform.Gui.WPF
{
    public interface IRpButtonGraphics2
    {
        Image RpGraphic
        {
            get;
            set;
        }

    }

}
