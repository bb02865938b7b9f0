using System;

namespace Velneto.RetailPlatform.AntiVirusMonitorDevice
{
    /// <summary>
    /// An interface that represents a log entry.
    /// </summary>
    public interface ILogEntry
    {
        string Source { get; }
        string Message { get; }
        DateTime Timestamp { get; }
        int Severity { get; }
        int EventId { get; }
    }

    /// <summary>
    /// Interface for the Anti Virus Log Object.
    /// </summary>
    interface IAntiVirusLogSource
    {
        ILogEntry GetNextLogEntry();
        int GetEntryCount();
        bool Initialize(string logName);
    }
}
