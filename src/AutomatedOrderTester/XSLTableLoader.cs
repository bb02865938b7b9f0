/*
 * Reads worksheets from an Excel file through OLE DB and hands them out row by row. DataSource
 * sets the workbook on a static connection shared by every instance. Load fills a DataSet from one
 * sheet, resets the cursor and closes the connection; after that, GetNextRow, MoveBack and
 * MoveForward move over the cached rows without touching the file.
 */
using System;
using System.Data;
using System.Data.OleDb;
using Velneto.RetailPlatform.Logging;

namespace AutomatedOrderTester
{
    #region Class XLSTableLoader
   public class XLSTableLoader : ILoadTable
   {
      private static OleDbConnection mConnection = new OleDbConnection();
      private OleDbDataAdapter mAdapter = null;
      private DataSet mDataSet = null;
      private DataTable mDataTable = null;
      private DataRowCollection mDataRows = null;
    
      private int mCurrRow = 0;
    
      protected string mWorksheetLabel = null;
    
      private static string mDataSource = null;
    
      public static string DataSource
      {
         get { return mDataSource; }
         set
         {
             try
             {
                 mDataSource = value;
                 // Builds a Jet OLE DB connection string that treats the file as an Excel
                 // workbook.
                 mConnection.ConnectionString = "provider=Microsoft.Jet.OLEDB.4.0; data source=" + mDataSource + "; Extended Properties=Excel 8.0;";
             }
             catch (Exception ex)
             {
                 System.Data.ConnectionState threadstate = mConnection.State;
                 LoggingHelper log = new LoggingHelper("AutomatedOrderTester");
                 log.LogErr("Error while setting the data source to {0}. {1}", value, ex.ToString());
             }
         }
        }
    
      public string TableName
      {
         get { return mWorksheetLabel; }
      }
    
      private LoggingHelper mLog = new LoggingHelper("AutomatedOrderTester");
    
      public XLSTableLoader()
      {
      }

      //
      // Worksheet names cannot contain brackets, so they are stripped
      // to keep the name from escaping the quoted identifier.
      //
      private static string BuildSelectCommand(string worksheetLabel)
      {
         // A null label becomes an empty name; "Jobs" yields select * from [Jobs$], where the
         // trailing $ marks a worksheet.
         string sheet = (worksheetLabel ?? "").Replace("[", "").Replace("]", "");
         return "select * from [" + sheet + "$]";
      }
    
      public bool Load(string tableName)
      {
         mWorksheetLabel = tableName;
         bool success = true;

         try
         {
            // Opened only when closed, and closed again after the fill whether or not it
            // succeeded.
            if (mConnection.State == System.Data.ConnectionState.Closed)
               mConnection.Open();
            string cmdString = BuildSelectCommand(mWorksheetLabel);

            mAdapter = new OleDbDataAdapter(cmdString, mConnection);
            mDataSet = new DataSet();
            // The filled DataTable is named after the worksheet; since the DataSet is new,
            // Tables[0] is that table.
            mAdapter.Fill(mDataSet, mWorksheetLabel);
            mDataTable = mDataSet.Tables[0];
            mDataRows = mDataTable.Rows;

            mCurrRow = 0;
         }
         catch (Exception e)
         {
             success = false;
             mLog.LogErr("Error occurred while loading the table {0}. {1}", tableName, e.ToString());
         }
         mConnection.Close();
         return success;
      }
    
      /// <summary>
      /// Checks that the sheet can be read and returns false on failure without logging. It records
      /// the name and replaces mDataSet but leaves the rows from the last Load in place for
      /// GetNextRow.
      /// </summary>
      public bool FindTable(string tableName)
      {
         mWorksheetLabel = tableName;
         bool success = true;

         try
         {
            if (mConnection.State == System.Data.ConnectionState.Closed)
               mConnection.Open();
            string cmdString = BuildSelectCommand(mWorksheetLabel);

            mAdapter = new OleDbDataAdapter(cmdString, mConnection);
            mDataSet = new DataSet();
            mAdapter.Fill(mDataSet, mWorksheetLabel);
         }
         catch (Exception )
         {
            success = false;
         }
         mConnection.Close();
         return success;
      }

      public int NumRows
      {
         // mDataRows is null until a successful Load, so this property and GetNextRow need Load
         // first.
         get { return mDataRows.Count; }
      }

      public object[] GetNextRow()
      {
         if (mCurrRow >= mDataRows.Count) return null;
         // Returns the row's cells and advances the cursor; returns null once past the last row.
         return (mDataRows[mCurrRow++].ItemArray);
      }

      public void Reset()
      {
         mCurrRow = 0;
      }

      //
      // Move back in the current data set by nRows.
      // When finding header rows, this method should be called.
      // This may stop the process of reading a row of header from
      // the same row in which the first row of TableEntry values were
      // found.
      //

      public void MoveBack(int nRows)
      {
         // Clamps at the start: at row 3, moving back 5 gives 0 and moving back 2 gives 1.
         if (nRows > mCurrRow) 
         {
            mCurrRow = 0;
         }
         else
         {
         mCurrRow -= nRows;
      }
      }

      //
      // Move forward in the current data set by nRows.
      //

      public void MoveForward(int nRows)
      {
         // Clamps at the end: with 10 rows at row 8, moving forward 2 gives 10, so the next
         // GetNextRow returns null.
         if (mCurrRow + nRows >= mDataRows.Count) 
         {
            mCurrRow = mDataRows.Count;
         }
         else
         {
         mCurrRow += nRows;
      }
      }
   }
    #endregion
}
