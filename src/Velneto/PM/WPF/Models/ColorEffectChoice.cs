namespace Velneto.PM.WPF.Models
{
    /// <summary>
    /// A colour effect offered in an edit panel's colour effects tray (IEditSubPanelMain.ColorEffectChoices, and the
    /// one chosen, CurrentColorEffectChoice).
    /// </summary>
    public class ColorEffectChoice
    {
    }
}
