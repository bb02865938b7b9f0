using System;

namespace Velneto.DPS.Main.FormRBMDelay
{
    /// <summary>
    /// What the remote business monitor delay view (FormRBMDelayXL) asks of its controller: whether a delay of the
    /// remote alerts is set, until when (text "yyyy/MM/dd HH:mm:ss"), the time being chosen and how it is shown.
    /// </summary>
    public interface IController
    {
        void EnteringForm();
        bool IsEnabled();
        bool Is3Hour();
        string GetExpTime();
        void SaveDelay(bool enabled, bool threeHour, string expirationTime);
        void BlankTime();
        void ChangeHour(int hours);
        void ChangeMinute(int minutes);
        DateTime DateTime { get; set; }
        bool IsTwelveHour { get; set; }
    }
}
