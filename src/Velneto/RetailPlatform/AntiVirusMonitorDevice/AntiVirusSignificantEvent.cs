using System;
using System.Linq;

namespace Velneto.RetailPlatform.AntiVirusMonitorDevice
{
    public enum AntiVirusEventType
    {
        /// <summary>
        /// Anti-virus scanned file and could not clean it
        /// </summary>
        VirusNotCleaned = 0,
        /// <summary>
        /// Anti-virus scanned a file, detected a virus, and quarantined it
        /// </summary>
        VirusQuarantined = 1,
        /// <summary>
        /// Anti-virus scanned a file, detected it as a virus, then cleaned the file
        /// </summary>
        VirusCleaned = 2
    }

    /// <summary>
    /// Used to get Anti-Virus significant events for update.
    /// </summary>
    public class AntiVirusSignificantEvent
    {
        /// <summary>
        /// The event type. (VirusNotCleaned, VirusQuarantined, VirusCleaned)
        /// </summary>
        public AntiVirusEventType virusEvent {get; set;}
        /// <summary>
        /// The Date stamp for the event
        /// </summary>
        public DateTime eventDateStamp { get; set; }
        /// <summary>
        /// The Event text snippet from the anti virus software.
        /// </summary>
        public string EventMessageText { get; set; }
        /// <summary>
        /// The virus that was scanned
        /// </summary>
        public string virusDetected { get; set; }

        /// <summary>
        /// public constructor
        /// </summary>
        /// <param name="type"></param>
        /// <param name="date"></param>
        /// <param name="msgText"></param>
        /// <param name="virusName"></param>
        public AntiVirusSignificantEvent(AntiVirusEventType type, DateTime date, string msgText, string virusName)
        {
            virusEvent = type;
            eventDateStamp = date;
            EventMessageText = msgText;
            virusDetected = virusName;
        }
    }
}
