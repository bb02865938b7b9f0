using System;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.SoftwareManifest
{
    /// <summary>
    /// This is an implementation of the IManifestEntryDifference interface which is used for the reporting of
    /// the details of two inequivalent ManifestEntry objects.
    /// </summary>
    internal class ManifestEntryDifference : IManifestEntryDifference
    {
        private LoggingHelper mLog;

        /// <summary>
        /// A valid constructor which will will create ManifestEntryDifference object.
        /// </summary>
        /// <param name="entryA"></param>
        /// <param name="entryB"></param>
        public ManifestEntryDifference(IManifestEntry entryA, IManifestEntry entryB)
        {
            if (entryA == null)
            {
                string message = "IManifestEntry parameter \"entryA\" must not be null.";
                LoggingHelper.LogErr(message);
                throw new ArgumentNullException(message);
            }

            if (entryB == null)
            {
                string message = "IManifestEntry parameter \"entryB\" must not be null.";
                LoggingHelper.LogErr(message);
                throw new ArgumentNullException(message);
            }

            EntryA = entryA;
            EntryB = entryB;

            EntryAIsNewer = ((SoftwareID)entryA.ISoftwareID).Compare(entryA.ISoftwareID, entryB.ISoftwareID) > 0;
        }

        public IManifestEntry EntryA { get; private set; }
        public IManifestEntry EntryB { get; private set; }

        public bool EntryAIsNewer { get; private set; }

        /// <summary>
        /// A private property designed to return the logging helper object for use within this class.
        /// </summary>
        private LoggingHelper LoggingHelper
        {
            get
            {
                if (mLog == null)
                {
                    mLog = new LoggingHelper(SoftwareManifestManager.LoggingSourceNameConst);
                }

                return mLog;

            }
        }
    }
}
