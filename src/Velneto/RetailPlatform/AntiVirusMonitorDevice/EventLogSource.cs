/*
 * Wraps a Windows event log named in Initialize and hands its entries out one at a time through a
 * cursor, adapting each to ILogEntry. Initialize must run first; it also resets the cursor to the
 * oldest entry.
 */
using System;
using Velneto.RetailPlatform.Logging;


namespace Velneto.RetailPlatform.AntiVirusMonitorDevice
{
    /// <summary>
    /// Class wrapper around windows event log directly. Currently doesnt buffer any events.
    /// </summary>
    public class EventLogSource : IAntiVirusLogSource
    {
        private class EventLogSourceEntry : ILogEntry
        {
            System.Diagnostics.EventLogEntry _entry;
            public EventLogSourceEntry(System.Diagnostics.EventLogEntry entry)
            {
                _entry = entry;
            }
            public string Source { get { return _entry.Source; } }
            public string Message { get { return _entry.Message; } }
            public DateTime Timestamp { get { return _entry.TimeGenerated; } }
            /// <summary>
            /// Keeps only the low 14 bits of InstanceId, so 0x40001234 yields 0x1234.
            /// </summary>
            public int EventId { get { return (int)(_entry.InstanceId & 0x3fffL); } }
            public int Severity
            {
                get
                {
                    // Error and Warning map to their own severities; every other entry type, audit
                    // types included, reports as Informational.
                    if (_entry.EntryType.Equals(System.Diagnostics.EventLogEntryType.Error))
                        return (int)EventSeverity.Error;
                    if (_entry.EntryType.Equals(System.Diagnostics.EventLogEntryType.Warning))
                        return (int)EventSeverity.Warning;
                    else
                        return (int)EventSeverity.Informational;
                }
            }
        }
        private bool _initialized = false;
        private System.Diagnostics.EventLog _log;
        private int _index = 0;
        public EventLogSource()
        {
        }

        public bool Initialize(string source)
        {
            _log = new System.Diagnostics.EventLog(source);
            _initialized = (null != _log);
            _index = 0;
            return _initialized;
        }

        public ILogEntry GetNextLogEntry()
        {
            // only continue iteration if initialized.
            EventLogSourceEntry entry = null;
            // Returns null both before Initialize and once the cursor passes the last entry.
            if (!_initialized)
                return null;
            // are we at the end?
            if (_index >= _log.Entries.Count)
                return null;
            // attempt to retrieve the next; iteration may fail.
            try
            {
                // If reading an entry throws, null is returned, but the index below still
                // advances, so a null can appear mid-log; GetEntryCount tells callers whether
                // entries remain.
                entry = new EventLogSourceEntry(_log.Entries[_index]);
            }
            catch
            { }
            ++_index;
            return entry;
        }

        public int GetEntryCount()
        {
            return _log.Entries.Count;
        }
    }
}
