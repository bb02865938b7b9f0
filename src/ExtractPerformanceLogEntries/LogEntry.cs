/*
 * Reads a tab-separated event log export, keeps only the lines that mention a given event source,
 * and parses each matching record into a LogEntry. Each LogEntry stores its values in a Hashtable
 * keyed by field name. ReadLogEntries joins a matching line with the lines that follow until the
 * text contains "pid", then appends one more line and hands the result to ParseEntry.
 * ReadLogEntries also sets the static LogOSType from the first line of the file, and ParseEntry
 * relies on it for the date and time layout, so ParseEntry called on its own uses whatever layout
 * the last read left, or WXP if no file has been read. The list is returned in reverse file order.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;

namespace ExtractPerformanceLogEntries
{
    public class LogEntry
    {
        private enum LogOSTypeEnum {WXP, W7 };

        /// <summary>
        /// Static, so it is shared by every call and instance, and reading another file overwrites
        /// it.
        /// </summary>
        static private LogOSTypeEnum LogOSType {get; set;}

        public LogEntry() { }

        /// <summary>
        /// Each property casts the Hashtable value, so reading one that was never set returns null,
        /// whereas GetField returns "".
        /// </summary>
        public String Date
        {
            get { return (String)mFields["Date"]; }
            set { mFields["Date"] = value; }
        }

        public String Time
        {
            get { return (String)mFields["Time"]; }
            set { mFields["Time"] = value; }
        }

        public String TimeInterval
        {
            get { return (String)mFields["TimeInterval"]; }
            set { mFields["TimeInterval"] = value; }
        }

        public String EventType
        {
            get { return (String)mFields["EventType"]; }
            set { mFields["EventType"] = value; }
        }

        public String Component
        {
            get { return (String)mFields["Component"]; }
            set { mFields["Component"] = value; }
        }

        public String OrderID
        {
            get { return (String)mFields["OrderID"]; }
            set { mFields["OrderID"] = value; }
        }

        public String ProdID
        {
            get { return (String)mFields["ProdID"]; }
            set { mFields["ProdID"] = value; }
        }

        public String MiscID
        {
            get { return (String)mFields["MiscID"]; }
            set { mFields["MiscID"] = value; }
        }

        public String Task
        {
            get { return (String)mFields["Task"]; }
            set { mFields["Task"] = value; }
        }

        public String Comments
        {
            get { return (String)mFields["Comments"]; }
            set { mFields["Comments"] = value; }
        }

        public String ElapsedTime
        {
            get { return (String)mFields["Elapsed Time"]; }
            set { mFields["Elapsed Time"] = value; }
        }

        /// <summary>
        /// Keys match the property names, except ElapsedTime, which is stored under "Elapsed Time"
        /// with a space.
        /// </summary>
        public String GetField(String fieldName)
        {
            if (mFields.ContainsKey(fieldName)) return (String)mFields[fieldName];
            return "";
        }

        Hashtable mFields = new Hashtable();
        static private char[]     separator = {'\t'};

        static public List<LogEntry> ReadLogEntries(String eventSource, String eventLogFile)
        {
            List<LogEntry> logEntries  = new List<LogEntry>();
            StreamReader   sr          = new StreamReader(eventLogFile);
            String         inputLine   = sr.ReadLine();

            //determine OS type, skip column heading line if present...
            if(inputLine.StartsWith("Level")) 
            {
                LogOSType = LogOSTypeEnum.W7;
                inputLine  = sr.ReadLine();
            }
            else 
            {
                LogOSType = LogOSTypeEnum.WXP;
            }

            String         logEntry           = null;

            while (inputLine != null)
            {
                // A match is any case-sensitive occurrence of the source text anywhere in the
                // line.
                if (inputLine.IndexOf(eventSource) >= 0)
                {
                    logEntry = inputLine;

                    // Continuation lines are joined with no separator until "pid" appears; if the
                    // file ends first, the loop stops with whatever text was gathered.
                    while (! logEntry.Contains("pid"))
                    {
                        inputLine = sr.ReadLine();
                        if (inputLine == null) break;
                        logEntry += inputLine;
                    }

                    // The line after the "pid" line is attached as one more tab-separated part. If
                    // the file has ended, the concatenated null adds nothing.
                    logEntry += "\t";

                    inputLine = sr.ReadLine();
                    logEntry += inputLine;
                    
                    LogEntry newEntry = ParseEntry(eventSource, logEntry);

                    logEntries.Add(newEntry);
                }
                // The line consumed at step 127 is never itself tested for the event source.
                inputLine = sr.ReadLine();
            }
            sr.Close();
            // For example, matches A, B, C in the file come back as C, B, A.
            logEntries.Reverse();

            return logEntries;
        }


        static public LogEntry ParseEntry(String eventSource, String entry)
        {
            // The header is the text before the event source, and the data is the text after the
            // first "~". Everything in between is dropped.
            int         startPos = entry.IndexOf(eventSource);
            String      hdrStr   = entry.Substring(0, startPos);

            startPos             = entry.IndexOf("~");
            startPos++;
            String logDataStr    = entry.Substring(startPos);

            // replace '~' with '\t' in data portion
            logDataStr           = logDataStr.Replace("~", "\t");
            // The "-1" forms must be removed before the bare prefixes, or "orderId=-1" would leave
            // "-1". For example, "Comp~orderId=42~productId=-1~miscId=7~Task~note" becomes
            // "Comp\t42\t\t7\tTask\tnote".
            logDataStr           = logDataStr.Replace("orderId=-1", "");
            logDataStr           = logDataStr.Replace("orderId=", "");
            logDataStr           = logDataStr.Replace("productId=-1", "");
            logDataStr           = logDataStr.Replace("productId=", "");
            logDataStr           = logDataStr.Replace("miscId=-1", "");
            logDataStr           = logDataStr.Replace("miscId=", "");
            logDataStr           = logDataStr.Replace("\"", "");          // remove all double quotes

            String      inputStr = hdrStr + logDataStr;
            // The count of 10 caps the split, so the last token keeps any remaining tabs. Tokens 0
            // to 8 are read directly, and only Comments is optional.
            String[]    tokens   = inputStr.Split(separator, 10);

            LogEntry    newEntry = new LogEntry();

            if(LogOSType == LogOSTypeEnum.WXP)
            {
                newEntry.Date        = tokens[0];
                newEntry.Time        = tokens[1];
            }
            else
            {
                // In the W7 layout, token 0 is ignored and token 1 holds the date, a space, then
                // the time. For example, "1/2/2010 10:00:00" gives Date "1/2/2010" and Time
                // "10:00:00".
                String[]    subtokens   = tokens[1].Split(' ');
                newEntry.Date           = subtokens[0];
                newEntry.Time           = subtokens[1];
            }

            // An empty interval is stored as "0".
            if(tokens[2]=="") 
                newEntry.TimeInterval    = "0";
            else
                newEntry.TimeInterval    = tokens[2];

            newEntry.EventType       = tokens[3];
            newEntry.Component       = tokens[4];
            newEntry.OrderID         = tokens[5];
            newEntry.ProdID          = tokens[6];
            newEntry.MiscID          = tokens[7];
            newEntry.Task            = tokens[8];
            if(tokens.Length >= 10)
                newEntry.Comments    = tokens[9];
            else
                newEntry.Comments    = "";
            newEntry.ElapsedTime  = "";          // compute elapsed time later

            return newEntry;
        }
    }
}
