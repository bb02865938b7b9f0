/*
 * Starts a new trace file on each call, named by its local start time to the second, and deletes
 * old files with the same TraceName on a separate thread. StartFile launches the cleanup before
 * creating the new file. The event is reset when the cleanup starts and set when it ends, so
 * WaitForCleanupComplete lets a caller block until old files are gone. A file is deleted once its
 * last write is at least RetentionTime in the past.
 */
using System;
using System.IO;
using System.Threading;

namespace Velneto.RetailPlatform.Instrumentation
{
    public class TraceFileSupplierByTime: TraceFileSupplierBase, ITraceFileSupplierByTime
    {
        #region Properties

        /// <summary>
        /// Starts unset, so waiting before any StartFile call times out and returns false.
        /// </summary>
        private ManualResetEvent CleanupComplete { get; set; }
        #endregion

        #region Constructor
        public TraceFileSupplierByTime(string destinationDirectory)
            : base(destinationDirectory)
        {
            CleanupComplete = new ManualResetEvent(false);
            RetentionTime = TimeSpan.FromDays(2);
        }
        #endregion

        #region ITraceFileSupplierByTime functions
        public TimeSpan RetentionTime { get; set; }
        
        protected override bool ReachedFileLimit(string[] traceLogFiles, int nOldestFileIndex)
        {
            // Files are named by time and removed by age, so there is no file limit.
            return false;
        }

        /// <summary>
        /// Returns true if the current cleanup pass finished within the timeout, false otherwise.
        /// </summary>
        public bool WaitForCleanupComplete(int millisecondsTimeout)
        {
            return CleanupComplete.WaitOne(millisecondsTimeout);
        }

        public override StreamWriter StartFile()
        {
            CreateDestinationDirectory();

            string filePrefix = "_tracelog_" + TraceName + "_";
            DeleteOldLogFiles(filePrefix);

            DateTime now = DateTime.Now;
            // The name has one-second resolution: two calls in the same second produce the same
            // name, and the second writer overwrites the first file.
            string fileName = filePrefix + now.ToString("yyyy-MM-dd_HH-mm-ss") + ".htm";

            var streamWriter = new StreamWriter(DestinationDirectory + "\\" + fileName);
            WriteLogHeader(streamWriter, now);
            return streamWriter;
        }
        #endregion

        #region Utility functions
        private void DeleteOldLogFiles(string prefix)
        {
            // this call is here and not in finally{} statement because we don't want
            // to check every time before starting file.
            CleanupComplete.Reset();

            // A new Thread is a foreground thread by default, so the process does not exit until
            // the cleanup finishes.
            var cleanForOldFilesThread = new Thread(delegate()
                {
                    // we want to make it safely, because this is a main function for this Thread
                    try
                    {
                        // Example: with the default of two days, a file last written three days
                        // ago is deleted.
                        DateTime oldestAllowed = DateTime.Now - RetentionTime;
                        string[] files = Directory.GetFiles(DestinationDirectory, prefix + "*.htm");
                        foreach (var file in files)
                        {
                            if (File.GetLastWriteTime(file) <= oldestAllowed)
                            {
                                DeleteFile(file);
                            }
                        }
                    }
                    catch
                    {
                    }

                    // The catch above swallows errors, so this line is reached even if listing
                    // fails and waiters are always released.
                    CleanupComplete.Set();
                });
            cleanForOldFilesThread.Start();
        }

        private void DeleteFile(string path)
        {
            try
            {
                FileAttributes attributes = File.GetAttributes(path);

                if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    // File.Delete throws for read-only files, so the flag is cleared first; XOR
                    // removes it because it is known to be set.
                    File.SetAttributes(path, attributes ^ FileAttributes.ReadOnly);
                }

                // Errors are swallowed per file, so one failed deletion does not stop the loop
                // over the other files.
                File.Delete(path);
            }
            catch
            {
            }
        }
        #endregion
    }
}
