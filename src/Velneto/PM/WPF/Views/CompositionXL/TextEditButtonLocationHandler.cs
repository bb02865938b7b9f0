/*
 * Declares a void delegate that passes two double values, x and y, to each subscriber.
 */
namespace Velneto.PM.WPF.Views.CompositionXL
{
    public delegate void TextEditButtonLocationHandler(double x, double y);
}
