namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// This enum defines the set of known printer types.
    /// </summary>
    public enum PrinterTypeValue
    {
        RegularFormat = 0,
        SmallFormat,
        SmallRollFedFormat,
        Format8800,
        Format4000
    }
}
