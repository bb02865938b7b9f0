using System;

namespace Velneto.RetailPlatform.Logging
{
    /// <summary>
    /// Text logger class which inherits the FileLogger class.
    /// Provides implementation to log strings to the text file.
    /// </summary>
    internal class TextLogger : FileLogger
    {
        /// <summary>
        /// Constructor for the TextLogger class.
        /// </summary>
        public TextLogger()
        {
            // do nothing
        }

        #region ILogger Members
        /// <summary>
        /// Overriden logger function implementation called by the
        /// client. Opens the log file on first use and appends the
        /// message, optionally with its severity, source and category.
        /// </summary>
        /// <param name="source">Source name written with the message.</param>
        /// <param name="severity">Severity level specifying the importance of the event being logged.</param>
        /// <param name="category">Category of the event being logged.</param>
        /// <param name="message">The string message to be logged.</param>
        /// <exception cref="System.Exception">Thrown when the log file could not be opened or written.
        /// Logging to the file is then disabled.</exception>
        public override void LogEvent(String source, EventSeverity severity, short category, string message)
        {
            try
            {
                TheMutex.WaitOne();

                if (Writer == null)
                {
                    if (!FileError)
                    {
                        SetupAndOpenFile();
                    }
                    else
                    {
                        // don't try opening the file again.
                        return;
                    }
                }

                if (IncludeLogAttributes)
                {
                    Writer.WriteLine("{0}: {1} Source={2}, Category={3}", Enum.GetName(typeof(EventSeverity), severity), message, source, category);
                }
                else
                {
                    Writer.WriteLine(message);
                }
            }
            catch (Exception ex)
            {
                // the file could not be opened. Disable logging to this file.
                FileError = true;
                Exception newException = new Exception(String.Format("Failed to open log file: {0}", Destination), ex);
                throw newException;
            }
            finally
            {
                TheMutex.ReleaseMutex();
            }
        }
        #endregion
    }
}
