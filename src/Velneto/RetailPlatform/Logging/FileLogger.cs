using System;
using System.IO;
using System.Threading;

namespace Velneto.RetailPlatform.Logging
{
    /// <summary>
    /// Base of the loggers that write to a file (Destination). The file is opened on first use,
    /// appended to unless Overwrite is set, and started anew when it has grown past MaxFileSize.
    /// </summary>
    internal abstract class FileLogger : ILogger
    {
        private string mDestination;
        private bool mOverwrite;
        private bool mIncludeLogAttributes = true;
        private long mMaxFileSize;

        protected StreamWriter Writer;
        protected bool FileError;
        protected readonly Mutex TheMutex = new Mutex();

        #region ILogger Members
        public string Destination
        {
            get { return mDestination; }
            set { mDestination = value; }
        }

        public bool Overwrite
        {
            get { return mOverwrite; }
            set { mOverwrite = value; }
        }

        public bool IncludeLogAttributes
        {
            get { return mIncludeLogAttributes; }
            set { mIncludeLogAttributes = value; }
        }

        public long MaxFileSize
        {
            get { return mMaxFileSize; }
            set { mMaxFileSize = value; }
        }

        public abstract void LogEvent(string source, EventSeverity severity, short category, string message);
        #endregion

        /// <summary>
        /// Opens Destination for writing, creating its folder when needed.
        /// </summary>
        protected void SetupAndOpenFile()
        {
            string folder = Path.GetDirectoryName(mDestination);
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            bool append = !mOverwrite;
            if (append && mMaxFileSize > 0 && File.Exists(mDestination) && new FileInfo(mDestination).Length > mMaxFileSize)
            {
                append = false;
            }
            FileStream stream = new FileStream(mDestination, append ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            Writer = new StreamWriter(stream);
            Writer.AutoFlush = true;
        }
    }
}
