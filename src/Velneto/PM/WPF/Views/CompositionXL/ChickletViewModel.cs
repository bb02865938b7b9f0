namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// A layout tile ("chicklet") of the composition screens' layout tray (ILayoutStyleSelection.LayoutSelected).
    /// The screens only hand it on; it gets members when a caller uses them.
    /// </summary>
    public class ChickletViewModel
    {
    }
}
