/*
 * Defines two display modes, numbered by declaration order: SinglePagePair 0 and MultiPagePair 1.
 */
namespace Velneto.PM.WPF.Views.CompositionXL
{
    public enum ThemeSelectDisplayMode
    {
        SinglePagePair,
        MultiPagePair,
    }
}
