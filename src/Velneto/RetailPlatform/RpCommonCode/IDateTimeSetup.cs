using System;

namespace Velneto.RetailPlatform.RpCommonCode
{
    /// <summary>
    /// The machine's date and time as the date/time setup screen (154 FormSetupDateTime) sets them (DateTimeSetup).
    /// </summary>
    public interface IDateTimeSetup
    {
        DateTime DateTime { get; set; }
        void SaveDateTimeSettings();
    }
}
