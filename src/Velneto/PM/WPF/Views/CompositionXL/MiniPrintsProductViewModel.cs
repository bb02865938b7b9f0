namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// A print of the mini prints sheet as the mini prints composition hands it on (PrintChangedHandler, PrintTapped).
    /// The screens only hand it on; it gets members when a caller uses them.
    /// </summary>
    public class MiniPrintsProductViewModel
    {
    }
}
