namespace Velneto.DPS.LabelPrinter
{
    /// <summary>
    /// Enumeration of where the order must be fulfilled to print this label type.
    /// </summary>
    public enum FulfilledOn
    {
        APEX_ONLY,
        KIOSK_ONLY
    }
}
