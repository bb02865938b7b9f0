namespace Velneto.PM.WPF.Models
{
    /// <summary>
    /// A controller whose background tray (BottomBackgroundTrayContent) hands it the tapped background style or
    /// design: the selection XL background selection (BackgroundStyleTapped, BackgroundTapped) under the name the
    /// XL composition controllers give it.
    /// </summary>
    public interface IBackgroundSelection : Velneto.PM.WPF.Views.SelectionXL.IBackgroundSelection
    {
    }
}
