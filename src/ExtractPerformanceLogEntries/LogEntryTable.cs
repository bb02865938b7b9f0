/*
 * Turns a list of log entries into a DataTable with one row per entry, numbered from 1. While
 * loading, each "Start" entry is paired with the first later "End" entry that has the same
 * identifying fields, and the elapsed time goes into that end entry's ElapsedTime. TimeInterval
 * values are then rewritten as offsets from the first row. ColumnHeadings must be set and
 * CreateDataTable called before LoadDataTable.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

namespace ExtractPerformanceLogEntries
{
    public class LogEntryTable
    {
        protected String mTableName = "";

        public String TheTableName
        {
            get { return mTableName; }
            set { mTableName = value; }
        }

        protected String[] mColumnHeadings;

        public String[] ColumnHeadings
        {
            get { return mColumnHeadings; }
            set { mColumnHeadings = value; }
        }

        protected DataTable mDataTable = new DataTable();

        public DataTable TheDataTable
        {
            get { return mDataTable; }
        }

        /// <summary>
        /// Removes the rows only, so the columns from CreateDataTable stay in place for another
        /// LoadDataTable.
        /// </summary>
        public void ClearDataTable()
        {
            mDataTable.Clear();
        }

        /// <summary>
        /// Replaces any earlier table, so rows and columns from a previous load are lost.
        /// </summary>
        public void CreateDataTable()
        {
            mDataTable = new DataTable(mTableName);
            DataColumn dataColumn = null;

            //append numeric sequence number from 1..n
            dataColumn = new DataColumn();
            dataColumn.DataType = System.Type.GetType("System.Int32");
            dataColumn.ColumnName = "SeqNo";
            dataColumn.ReadOnly = true;
            dataColumn.Unique = true;
            mDataTable.Columns.Add(dataColumn);

            // Heading columns are string typed and read-only. LoadDataTable can still fill them
            // because values set on a new row before it is added are allowed.
            foreach (String theColHeading in mColumnHeadings)
            {
                dataColumn = new DataColumn();
                dataColumn.DataType =
                    System.Type.GetType("System.String");
                dataColumn.ColumnName = theColHeading;
                dataColumn.ReadOnly = true;
                dataColumn.DefaultValue = "";
                mDataTable.Columns.Add(dataColumn);
            }
        }

        /// <summary>
        /// The start/end pairing writes into the LogEntry objects themselves. An end entry comes
        /// after its start, so its ElapsedTime is already set by the time the loop builds that end
        /// entry's row.
        /// </summary>
        public void LoadDataTable(List<LogEntry> logEntries)
        {
            int                  seqNo = 0;
            

            // fill in ElapsedTime
            foreach (LogEntry theLogEntry in logEntries)
            {
                if (theLogEntry.EventType == "Start")
                {
                    LogEntry endEntry = FindMatchingEndEntry(theLogEntry, logEntries);
                    if(endEntry != null)
                    {
                        TimeSpan elapsedTime = CalcElapsedTime(theLogEntry, endEntry);
                        endEntry.ElapsedTime = elapsedTime.ToString();
                    }
                }

                //append numeric sequence number from 1..n
                seqNo++;

                DataRow tableRow = mDataTable.NewRow();

                tableRow["SeqNo"] = seqNo;

                int k = 0;
                foreach (String theColHeading in mColumnHeadings)
                {
                    // GetField supplies the text for each heading. The heading names must match
                    // the column names from CreateDataTable.
                    tableRow[mColumnHeadings[k]] = theLogEntry.GetField(theColHeading);
                    k++;
                }

                mDataTable.Rows.Add(tableRow);
            }

            //calc timestamp offsets from first timestamp - normalization
            CalcTimeStampOffsets();
        }

        protected void CalcTimeStampOffsets()
        {
            // The column was created read-only, so it has to be unlocked before rows are
            // rewritten.
            mDataTable.Columns["TimeInterval"].ReadOnly = false;

            DataRowCollection rows          = mDataTable.Rows;
            if (rows.Count == 0) return;
            DataRow           firstRow      = rows[0];

            String theTimeInterval = (String)firstRow["TimeInterval"];
            long firstTimeInterval = long.Parse(theTimeInterval);

            int total = rows.Count;

            // put the calculations into c# which knows how to do this
            foreach (DataRow row in rows)
            {
                theTimeInterval = (String)row["TimeInterval"];
                long rowTimeInterval = long.Parse(theTimeInterval);

                long delta = rowTimeInterval - firstTimeInterval;

                // The delta is taken as ticks. For example, a first value of 10000000 and a row
                // value of 25000000 give 15000000 ticks, shown as "00:00:01.5000000". The first
                // row always becomes "00:00:00".
                TimeSpan ts = new TimeSpan(delta);

                row["TimeInterval"] = ts.ToString();
            }
            
            mDataTable.Columns["TimeInterval"].ReadOnly = false;
        }

        private LogEntry FindMatchingEndEntry(LogEntry entryToMatch, List<LogEntry> logEntries)
        {
            LogEntry foundEntry = null;

            // The search starts at the start entry's own index. That entry is a "Start", so it
            // never matches itself, and only that entry and later ones are checked. It returns
            // null if no later end matches.
            for (int k = logEntries.IndexOf(entryToMatch); k < logEntries.Count; k++)
            {
                LogEntry curEntry = logEntries[k];
                if (curEntry.EventType == "End" &&
                    curEntry.Component == entryToMatch.Component &&
                    curEntry.OrderID   == entryToMatch.OrderID &&
                    curEntry.ProdID    == entryToMatch.ProdID &&
                    curEntry.MiscID    == entryToMatch.MiscID &&
                    curEntry.Task      == entryToMatch.Task)
                {
                    foundEntry = curEntry;
                    break;
                }
            }
            return foundEntry;
        }


        private TimeSpan CalcElapsedTime(LogEntry startEntry, LogEntry endEntry)
        {
            String timeStampStr  = startEntry.TimeInterval;
            long   beginTimestamp = long.Parse(timeStampStr);

            timeStampStr  = endEntry.TimeInterval;
            long endTimestamp = long.Parse(timeStampStr);

            // As in CalcTimeStampOffsets, the difference is read as ticks. Start 1000 and end 6000
            // give 5000 ticks, which is 0.5 ms.
            long delta = endTimestamp - beginTimestamp;
            if(delta < 0) 
            {
                MessageBox.Show("huh?");
            }
            TimeSpan elapsedTime = new TimeSpan(delta);

            return elapsedTime;
        }
    }
}
