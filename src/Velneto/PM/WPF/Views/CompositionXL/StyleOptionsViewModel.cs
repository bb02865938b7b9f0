namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// A layout style option of the composition screens' layout tray (ILayoutStyleSelection.LayoutStyleSelected).
    /// The screens only hand it on; it gets members when a caller uses them.
    /// </summary>
    public class StyleOptionsViewModel
    {
    }
}
