using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Calibration
{
    /// <summary>
    /// The message box that ends a step of printer calibration (FormCalibrationPrintCalImage, FormCalibrationCalibrating, FormCalibrationScanInstruction): the outcome's message
    /// (text key DialogCalibrationDone.Result&lt;outcome&gt;) and OK. Outcomes: 0 calibrated, 1 the calibration print could not
    /// start, 2 cancelled, 3 the calibration print failed, 4 printed but the old colour table was not restored, 5 the scan
    /// failed, 6 calibration failed (detail: the error code), 7 the calibration's result (detail: the result).
    /// </summary>
    public class DialogCalibrationDone : KioskMessageBox
    {
        public DialogCalibrationDone(int outcome, string detail)
        {
            MessageDatabaseKey = "DialogCalibrationDone.Result" + outcome;
            LabelDatabaseKeys = "Common.OK";
            ButtonDatabaseKeys = "Dialog.Button.OK";
            BackgroundDatabaseKey = outcome == 0 || outcome == 7 ? "Dialog.Background.Question" : "Dialog.Background.Alert";
            if (!string.IsNullOrEmpty(detail))
                MessageText = (MessageText ?? "").TrimEnd() + " " + detail;
        }
    }
}
