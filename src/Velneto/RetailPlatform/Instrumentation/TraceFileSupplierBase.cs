/*
 * Opens the next HTML trace log in a rotating series of files named
 * `_tracelog_<TraceName>_<n>.htm` inside DestinationDirectory. StartFile ensures the directory
 * exists and lists the series. It finds the newest and oldest files by last write time, then asks
 * the subclass hook ReachedFileLimit whether to add the next index or overwrite the oldest file.
 * The chosen file is deleted, reopened, given an HTML header and returned; the caller owns the
 * writer and must dispose it. TraceName must be set before StartFile, because it is used in the
 * search pattern, the file name and the header.
 */
using System;
using System.IO;

namespace Velneto.RetailPlatform.Instrumentation
{
    public abstract class TraceFileSupplierBase: ITraceFileSupplier
    {
        #region Properties
        private const string Version = "0.3";

        /// <summary>
        /// CreateDestinationDirectory replaces a null value here with a fallback path.
        /// </summary>
        public string DestinationDirectory { get; set; }
        /// <summary>
        /// Only subclasses can read it. It defaults to empty rather than null because it is joined
        /// into every file name and header.
        /// </summary>
        public string TraceName { protected get; set; }
        #endregion

        #region Constructor
        public TraceFileSupplierBase(string destinationDirectory)
        {
            DestinationDirectory = destinationDirectory;
            TraceName = "";
        }
        #endregion

        #region ITraceFileSupplier functions
        public virtual StreamWriter StartFile()
        {
            CreateDestinationDirectory();

            StreamWriter fileOut;

            // 1. Check if TraceLog files/folders exist. If they don't, start TraceLogs one, in Log folder.
            string[] traceLogFiles = null;
            // The wildcard matches every index for this TraceName.
            traceLogFiles = Directory.GetFiles(DestinationDirectory, "_tracelog_" + TraceName + "_*.htm");

            if (traceLogFiles.Length == 0)
            {
                // With no files yet, the series always starts at index 1.
                fileOut = new StreamWriter(DestinationDirectory + "\\_tracelog_" + TraceName + "_1.htm");
            }
            else
            {
                // 2. Check Index of newest (most recently saved) tracelog file
                string fileIndex, newestOrTheOnlyTLFileName;
                int nNewestFileIndex = 0, nOldestFileIndex = 0;
                // Indices come from the file names, but which files count as newest and oldest is
                // decided by their last write times.
                GetNewestAndOldestTraceLogFileIndex(traceLogFiles, out nNewestFileIndex, out nOldestFileIndex);

                // A true result means another file may be added; the count-based subclass returns
                // true while fewer than MaxFilesCount files exist. Example with a limit of 2: if
                // only _1 exists, the new file is _2. If _1 and _2 exist and _1 is older, _1 is
                // overwritten.
                if (ReachedFileLimit(traceLogFiles, nOldestFileIndex))
                {
                    //If the file limit has not been reached yet
                    //we should create a next file in the series

                    //start new trace log file
                    nNewestFileIndex++;
                    fileIndex = nNewestFileIndex.ToString();
                    newestOrTheOnlyTLFileName = DestinationDirectory + "\\_tracelog_" + TraceName + "_" + fileIndex + ".htm";
                }
                else
                {
                    //If the file limit has been already reached
                    //we just should reuse oldest file from the series

                    fileIndex = nOldestFileIndex.ToString();
                    newestOrTheOnlyTLFileName = DestinationDirectory + "\\_tracelog_" + TraceName + "_" + fileIndex + ".htm";
                }

                // File.Delete does not throw for a missing file, so this is harmless when a new
                // index is chosen.
                File.Delete(newestOrTheOnlyTLFileName);

                fileOut = new StreamWriter(newestOrTheOnlyTLFileName);
            }

            WriteLogHeader(fileOut);
            return fileOut;
        }
        #endregion


        protected abstract bool ReachedFileLimit(string[] traceLogFiles, int nOldestFileIndex);


        /// <summary>
        /// Only a strictly earlier or later time replaces the current pick, so ties keep the first
        /// listed file. An empty array leaves both indices at 0.
        /// </summary>
        private void GetNewestAndOldestTraceLogFileIndex(string[] traceLogFiles, out int nNewestFileIndex, out int nOldestFileIndex)
        {
            nNewestFileIndex = 0;
            nOldestFileIndex = 0;
            if (traceLogFiles.Length > 0)
            {
                string nFirst = traceLogFiles[0];

                DateTime MaxTime = File.GetLastWriteTime(nFirst);
                DateTime MinTime = File.GetLastWriteTime(nFirst);
                string nNewest = nFirst;
                string nOldest = nFirst;

                foreach (string fileName in traceLogFiles)
                {
                    DateTime tmpTime = File.GetLastWriteTime(fileName);
                    if (DateTime.Compare(tmpTime, MinTime) < 0) { nOldest = fileName; MinTime = tmpTime; }
                    if (DateTime.Compare(tmpTime, MaxTime) > 0) { nNewest = fileName; MaxTime = tmpTime; }
                }

                nNewestFileIndex = GetTraceFileIndex(nNewest);
                nOldestFileIndex = GetTraceFileIndex(nOldest);
            }
        }

        private int GetTraceFileIndex(string traceLogFileName)
        {
            int nResult = 0;

            try
            {
                // For a name ending in `_12.htm`, the last underscore and `.htm` bracket the text
                // "12". Any failure, such as a non-numeric suffix, yields 0, so a new file would
                // then get index 1.
                int nLast = traceLogFileName.LastIndexOf(".htm") - 1;
                int nFirst = traceLogFileName.LastIndexOf("_") + 1;
                string sIndex = traceLogFileName.Substring(nFirst, nLast - nFirst + 1);
                nResult = Convert.ToInt32(sIndex);
            }
            catch { }

            return nResult;
        }

        protected void WriteLogHeader(StreamWriter fileOut)
        {
            DateTime d = DateTime.UtcNow.ToLocalTime();
            WriteLogHeader(fileOut, d);
        }

        protected void WriteLogHeader(StreamWriter fileOut, DateTime dt)
        {
            fileOut.WriteLine("<html>");
            fileOut.WriteLine("<BODY BGCOLOR=\"#333344\" TEXT=\"#AAAAAA\">");
            fileOut.WriteLine("<font size=\"2\" style=\"font-family:courier\">");
            fileOut.WriteLine("<b>---------------------------------------</b><br>");
            fileOut.WriteLine("<b>TraceLog version: v" + Version + "</b><br>");
            // The timestamp uses the current culture's default format.
            fileOut.WriteLine("<b>Logging started : " + dt.ToString() + "</b><br>");
            fileOut.WriteLine("<b>  component     : " + TraceName + "</b><br>");
            fileOut.WriteLine("<b>---------------------------------------</b><br><br>");
            try
            {
                // Flushing puts the header on disk even if nothing else is written; flush errors
                // are ignored.
                fileOut.Flush();
            }
            catch { }
        }

        protected void CreateDestinationDirectory()
        {
            // Only null triggers the fallback path.
            if (DestinationDirectory == null)
            {
                DestinationDirectory = @"C:\Temp";
            }

            if (!Directory.Exists(DestinationDirectory))
            {
                Directory.CreateDirectory(DestinationDirectory);
            }
        }
    }
}
