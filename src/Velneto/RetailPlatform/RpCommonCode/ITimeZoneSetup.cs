namespace Velneto.RetailPlatform.RpCommonCode
{
    /// <summary>
    /// The time-zone settings as the date/time setup screen (154 FormSetupDateTime) reads and changes them (TimeZoneSetup).
    /// </summary>
    public interface ITimeZoneSetup
    {
        string[] GetTimeZoneList();
        string GetCurrentTimeZone();
        bool CurrentTimeZoneUsesDST();
        bool TimeZoneAllowsDST(string tz);
        void UpdateTZSelected(string tz, bool enable);
        void UpdateDSTEnabled(bool enable);
        bool ChangesMade { get; }
        void SaveTimeZoneSettings();
        void ResetTimeZoneSettings();
    }
}
