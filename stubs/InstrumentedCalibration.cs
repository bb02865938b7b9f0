// Stand-in for the maker's instrumented calibration library (Velneto.RetailPlatform.InstrumentedCalibration: the printer
// calibration measured with the X-Rite i1 spectrophotometer, and the reset of a printer to its factory calibration,
// through the printer's driver). No spectrophotometer and no printer are attached here: each step fails with the
// library's error text ("nnnn: description"), which the calibration screens turn into their messages.
using System;

namespace Velneto.RetailPlatform.InstrumentedCalibration
{
    public class CalibrationManager
    {
        // the LUT a calibration starts from
        public enum LutUsed
        {
            defaultLut,
            currentLut,
            Factory
        }

        // the library's error numbers (the first four characters of its error texts)
        public enum Errors
        {
            XriteInitializationFailed = 1001,
            XriteMeasurementFailed = 1002,
            XriteCalibrationFailed = 1003,
            PrinterNotAvailable = 1004
        }

        private static readonly CalibrationManager _instance = new CalibrationManager();

        public static CalibrationManager Instance
        {
            get { return _instance; }
        }

        public void InitializeCalibration(string printerType, string printerSerialNumber, LutUsed lutUsed)
        {
            Fail(Errors.PrinterNotAvailable, "no printer " + printerType + " " + printerSerialNumber + " is attached");
        }

        public void StartCalibration() { Fail(Errors.XriteInitializationFailed, "no X-Rite i1 is attached"); }

        public void ContinueCalibration() { Fail(Errors.XriteMeasurementFailed, "no X-Rite i1 is attached"); }

        public void FinalizeCalibration() { Fail(Errors.XriteCalibrationFailed, "no calibration was measured"); }

        public void ResetCalibration() { Fail(Errors.PrinterNotAvailable, "no printer is attached"); }

        public void CancelCalibration() { }

        private static void Fail(Errors error, string text)
        {
            throw new InvalidOperationException(((int)error).ToString() + ": " + text);
        }
    }
}
