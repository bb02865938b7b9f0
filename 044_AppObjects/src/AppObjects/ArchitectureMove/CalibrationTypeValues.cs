namespace Velneto.PM.AppObjects
{
    public enum CalibrationTypeValue : int
    {
        CalTypeUnknown = 0,
        CalTypeFactory,
        CalTypeVisual,
        CalTypeScanner,
        CalTypeInstrumented
    }
}
