/*
 * Declares a void delegate that hands each subscriber one PhotoBookPageSetViewModel argument.
 */
namespace Velneto.PM.WPF.Views.CompositionXL
{
    public delegate void PageSetChangedHandler(
      PhotoBookPageSetViewModel pageSet);
}
