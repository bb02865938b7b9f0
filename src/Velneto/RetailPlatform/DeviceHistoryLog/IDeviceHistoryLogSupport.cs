namespace Velneto.RetailPlatform.DeviceHistoryLog
{
    public interface IDeviceHistoryLogSupport
    {

        /// <summary>
        /// Adds an entry to the log file
        /// </summary>
        /// <param name="entry">The contents of the entry</param>
        void AddEntry(IDeviceHistoryLogEntry entry);


        /// <summary>
        /// Determines if this feature is enabled
        /// </summary>
        bool Enabled
        {
            set;
            get;
        }

        /// <summary>
        /// Removes all entries in the log file
        /// </summary>
        void Flush();
    }
}
