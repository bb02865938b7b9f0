namespace Velneto.PM.AppObjects
{
    public enum CalibrationTypeValue : int
    {
        CalTypeUnknown = 0,
        CalTypeFactory,
        CalTypeVisual,
        CalTypeScanner,
        CalTypeInstrumented,
        // the spellings of the calibration screen (185 FormCalibrationCalibratingController): open loop = the visual patch, close loop = scanned
        OpenLoopOnly = CalTypeVisual, CloseLoopUsed = CalTypeScanner,
        // and of the DPS calibration screens (152)
        closed_loop = CalTypeScanner, Unknown = CalTypeUnknown, Factory = CalTypeFactory,
        CALIBRATION_TYPE_VISUAL = CalTypeVisual, CALIBRATION_TYPE_CLOSE_LOOP = CalTypeScanner
    }
}
