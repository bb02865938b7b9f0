/*
 * Declares MethodHandler, a parameterless void delegate usable only inside this assembly, and
 * CardAspect, the card orientations Portrait and Landscape.
 */
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Velneto.RetailPlatform.Logging;
using VelnetoMediaCommon = Velneto.RetailPlatform.Media;

#pragma warning disable 1591 // Disable xml comment warnings

namespace Velneto.RetailPlatform.Gui.WPF
{
    internal delegate void MethodHandler();
    public enum CardAspect
    {
        Portrait,
        Landscape
    };
}
#pragma warning restore 1591
