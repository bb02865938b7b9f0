using System;
using System.Linq;
using System.Threading;
using System.Diagnostics; // this is needed to wrire to the system log

namespace MhuLib
{
    public class EventLoggingHelper
    {
        // Method:     constructor

        // Description: Sets the eventlogging source.

        // Additional information: The mySource variable is just pertinent tagging that can be
        //                         used to make the log messages as descriptive as possible.
        //                         The info we add to the Application eventlog comes from the .Net framework.
        //                         So, if you were writing a .Net Windows app in VS 20nn, you would look
        //                         for data written to the eventlog under Management -> Event Viewer -> Application
        //                         The mySource string, just adds some oversight to the log entry, 
        //                         specifically labeling it as something you understand.  

        // *****************************************************************
        public EventLoggingHelper(string source)
        {
            try 
            {
            mySource = source;

            if (EventLog.SourceExists(mySource) == false  )
            {
                EventLog.CreateEventSource(mySource , "Application");
                Thread.Sleep(100);
            }
                myLog = new EventLog();
                myLog.Source = mySource;
            }
            catch (Exception)
            {
            }
        }


        // Method:      LogInfo

        // Description:   Simple log event to the app eventlog in Windows

        // *****************************************************************
        public void LogInfo(string message)
        {
            try
            {
                myLog.WriteEntry(message, EventLogEntryType.Information);
            }
            catch (Exception)
            {
            }
        }

        // Method:      LogErr

        // Description: Simple log event to the app eventlog in Windows

        // *****************************************************************
        public void LogErr(string message)
        {
            try {
            myLog.WriteEntry(message, EventLogEntryType.Error);
            }
            catch (Exception)
            {
            }
    }

        // Method:      LogWarning

        // Description: Simple log event to the app eventlog in Windows

        // *****************************************************************
        public void LogWarn(string message)
        {
            try {
            myLog.WriteEntry(message, EventLogEntryType.Warning);
            }
            catch (Exception)
            {
            }
        }
        #region Members
        private string mySource;

        private EventLog myLog;
        #endregion Members
    }
}
