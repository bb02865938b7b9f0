namespace Velneto.DPS.SimpleAlerts
{
    /// <summary>
    /// The shaded cover of the XL (1920x1080) views, shown under their simple dialogs and pop-ups (SimpleDialogHelperXL,
    /// the simple passports' country dialog): over its owner, else the whole screen.
    /// </summary>
    public class FormShadedBackgroundXL : FormShadedBackground
    {
    }
}
