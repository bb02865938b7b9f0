using System;
using System.Collections.Generic;

namespace Velneto.RetailPlatform.AntiVirusMonitorDevice
{
    /// <summary>
    /// Interface defined for the anti virus incase we decide to used a different anti virus software.
    /// </summary>
    interface IMonitorAntiVirus
    {
        /// <summary>
        /// Returns the date of the current virus definitions.
        /// </summary>
        /// <returns></returns>
        string getLastDefinitionDate();

        //Takes a date time and returns all significant anti virus events for that device.
        List<AntiVirusSignificantEvent> getSignificantEvents(DateTime lastDateScanned);

        bool MonitorInitialized { get; set; }

        string getSoftwareVersion();


    }
}
