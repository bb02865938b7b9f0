/*
 * Abstract base for tables that read rows through an ILoadTable and keep entries in a SortedList
 * keyed by label. Subclasses implement PopulateEntries with GetNextRow, MoveBack and MoveForward,
 * which, like Load, FindTable and Reset, forward to the loader. Callers Load a table, populate it,
 * then look entries up by label or index or enumerate them. A static writer shared by all tables
 * collects messages passed to LogError.
 */
using System;
using System.Collections;
using System.IO;
using Velneto.RetailPlatform.Logging;

namespace AutomatedOrderTester
{
    /// <summary>
    /// Implements an abstract class for different Table type classes.
    /// </summary>
    #region Class Table

    public abstract class Table : IEnumerable
    {
        /// <summary>
        /// Static, so one error log file is shared by every table; the writer is created during
        /// type initialization.
        /// </summary>
        protected static string mErrorLogFile = "C:\\temp\\AutomatedOrderTester-TableErrors.log";
        protected static TextWriter mErrorLog = new StreamWriter(mErrorLogFile);

        private ILoadTable mLoader = null;

        /// <summary>
        /// Setting a new name flushes and closes the current writer and opens a new one on that
        /// file; messages already written stay in the old file.
        /// </summary>
        public static string ErrorLogFileName
        {
            get { return mErrorLogFile; }
            set
            {
                mErrorLogFile = value;
                mErrorLog.Flush();
                mErrorLog.Close();
                mErrorLog = new StreamWriter(mErrorLogFile);
            }
        }

        public string TableName
        {
            // Comes from the loader, so it follows whatever name the loader last recorded.
            get { return mLoader.TableName; }
        }

        public int NumberOfEntries
        {
            get { return mEntries.Count; }
        }

        public abstract void PopulateEntries();

        /// <summary>
        /// SortedList keeps keys in sorted order, which fixes the index order used by GetEntry(int)
        /// and by the enumerator.
        /// </summary>
        protected SortedList mEntries = new SortedList();

        private LoggingHelper mLog = new LoggingHelper("ShoppingCartLoader");


        public Table(ILoadTable tableLoader)
        {
            mLoader = tableLoader;
        }

        public TableEntry GetEntry(string label)
        {
            try
            {
                // A null key would make the SortedList indexer throw; a missing label simply
                // yields null.
                if (label != null)
                {
                    return (TableEntry)mEntries[label];

                }
            }
            catch (Exception ex)
            {
                mLog.LogErr("Error while getting a table entry with label {0}. {1}", label, ex.ToString());
            }
            return null;
        }


        /// <summary>
        /// Index 0 is the entry with the lowest label; out-of-range indexes are logged and return
        /// null.
        /// </summary>
        public TableEntry GetEntry(int index)
        {
            try
            {
                if (index < 0 || index >= mEntries.Count)
                {
                    mLog.LogErr("The table entry index {0} is out of range.", index);
                    return null;
                }
                return (TableEntry)mEntries.GetByIndex(index);
            }
            catch (Exception ex)
            {
                mLog.LogErr("Error while getting a table entry with index {0}. {1}", index, ex.ToString());
            }
            return null;
        }

        public bool Load(string tableName)
        {
            return mLoader.Load(tableName);
        }

        public bool FindTable(string tableName)
        {
            return mLoader.FindTable(tableName);
        }

        public void Reset()
        {
            mLoader.Reset();
        }

        //
        // Provide data from one row
        //
        protected object[] GetNextRow()
        {
            return mLoader.GetNextRow();
        }

        //
        // Move back in the current data set by nRows.
        // When finding header rows, this method should be called.
        // This may stop the process of reading a row of header from
        // the same row in which the first row of TableEntry values were
        // found.
        //

        protected void MoveBack(int nRows)
        {
            mLoader.MoveBack(nRows);
        }

        //
        // Move forward in the current data set by nRows.
        //

        protected void MoveForward(int nRows)
        {
            mLoader.MoveForward(nRows);
        }

        /// <summary>
        /// Each message is flushed at once, so the file is current even if the writer is never
        /// closed.
        /// </summary>
        protected static void LogError(string msg)
        {
            if (mErrorLog != null)
            {
                mErrorLog.WriteLine(msg);
                mErrorLog.Flush();
            }
        }


        public IEnumerator GetEnumerator()
        {
            return new TableEnumerator(this);
        }

        /// <summary>
        /// Wraps the SortedList enumerator so Current yields the stored TableEntry instead of the
        /// key/value pair.
        /// </summary>
        private class TableEnumerator : IEnumerator
        {
            private IEnumerator tableEnumerator;

            public TableEnumerator(Table tbl)
            {
                this.tableEnumerator = tbl.mEntries.GetEnumerator();
            }

            public void Reset()
            {
                tableEnumerator.Reset();
            }

            public object Current
            {
                get { return ((DictionaryEntry)tableEnumerator.Current).Value; }
            }
            public bool MoveNext()
            {
                return tableEnumerator.MoveNext();
            }
        }

    }
    #endregion

    #region class TableEntry
    public abstract class TableEntry
    {
        private string mLabel = null;

        public String Label
        {
            get { return mLabel; }
            set { mLabel = value; }
        }

        public TableEntry(string label)
        {
            mLabel = label;
        }
    }
    #endregion

}
