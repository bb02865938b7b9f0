/*
 * Loads a session definition file once through a CartLoader and builds job control entries from
 * its job control definitions. Load must run before PopulateEntries, which fills a SortedList
 * keyed by label; GetEntry and NumberOfEntries then read that list. Each entry's order is the
 * one-based position of the order definition whose label the job names.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Velneto.RetailPlatform.GuiElements;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCartLoader;

namespace AutomatedOrderTester
{
   class ROXJobControlTable : IJobControlTable
   {
      /// <summary>
      /// Only stores the two paths for Load; nothing is read here.
      /// </summary>
      public ROXJobControlTable(string orderDefPath, string editDefPath)
      {
         mOrderDefFile = orderDefPath;
         mEditDefFile = editDefPath;
      }

      public ROX.SessionData SessionData
      {
         get { return mSessionData; }
      }

      public int NumberOfEntries
      {
         get { return mEntries.Count; }
      }

      /// <summary>
      /// Session data is loaded only on the first call; once mSessionData is set, later calls
      /// return true without touching the file or the loader. The edit definition path is handed to
      /// the loader before loading.
      /// </summary>
      public bool Load(string tableName, CartLoader cartLoader)
      {
         if (mOrderDefFile != null && mOrderDefFile.Length > 0)
         {
            if (mSessionData == null)
            {
               mSessionData = new ROX.SessionData();
               cartLoader.EditDefinitionFile = mEditDefFile;
               // mSessionData is passed by ref, so the loader may replace the object created just
               // above.
               return cartLoader.LoadROXSessionData(mOrderDefFile, ref mSessionData);
            }
            else
            {
               return true;
            }
         }
         else
         {
            mLog.LogErr("Error occurred while loading the ROX SessionData (while in AutomatedOrderTester.ROXJobControlTable), because the ROX XML filename was empty or null.");
            return false;
         }
      }
    
      /// <summary>
      /// SortedList returns null for an unknown label; the null check avoids the exception a null
      /// key would raise.
      /// </summary>
      public TableEntry GetEntry(string label)
      {
         try
         {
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
      /// The index is a position in label-sorted order, not the job's Order value; out-of-range
      /// indexes are logged and return null.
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
    
      public void PopulateEntries()
      {
         try
         {
            // Needs Load to have set mSessionData; otherwise nothing is added and an error is
            // logged.
            if (mSessionData != null && mSessionData.Session.JobControlDefinitions != null && mSessionData.Session.JobControlDefinitions.Length > 0)
            {
               foreach (ROX.JobControl jobControl in mSessionData.Session.JobControlDefinitions)
               {
                  // Defaults are order 1 when no order definition label matches, and 0 repetitions
                  // when Repeats is absent, which drops the entry.
                  int order = 1;
                  int repetitions = 0;
                  string label = jobControl.Label;
                  string description = jobControl.Description;
                  string orderLabel = jobControl.Order;

                  if (jobControl.RepeatsSpecified)
                  {
                     repetitions = (int)jobControl.Repeats;
                  }
                  if (mSessionData.Session.OrderDefinitions != null)
                  {
                     // Takes the first match: with definitions labelled A, B, C and an Order of
                     // "B", order becomes 2.
                     for (int count = 0; count < mSessionData.Session.OrderDefinitions.Length; count++)
                     {
                        if (mSessionData.Session.OrderDefinitions != null && mSessionData.Session.OrderDefinitions.Length > 0 && mSessionData.Session.OrderDefinitions[count].Label == orderLabel)
                        {
                           order = count + 1;
                           break;
                        }
                     }
                  }
                  
                  if (repetitions > 0 && order > 0)
                  {
                     // Duplicates keep the first entry and are only logged.
                     if (!mEntries.ContainsKey(label))
                     {
                        JobControlTableEntry entry = new JobControlTableEntry(label, order, repetitions, description);
                        mEntries.Add(label, entry);
                     }
                     else
                     {
                        mLog.LogErr("Duplicate job control entry for " + label);
                     }
                  }
               }
            }
            else
            {
                mLog.LogErr("Could not populate the job control table while in ROXJobControlTable.PopulateEntries, because the session data or JobControl data was null or empty.");
            }
         }
         catch (Exception ex)
         {
             mLog.LogErr("Error occurred while populating the job control table. {0}", ex.ToString());
         }
      }

        #region Member variables
        private ROX.SessionData mSessionData = null;
        private string mOrderDefFile = "";
        private string mEditDefFile = "";
        /// <summary>
        /// Keyed by label, so enumeration and index lookups follow label order.
        /// </summary>
        private SortedList mEntries = new SortedList();
        private LoggingHelper mLog = new LoggingHelper("AutomatedOrderTester");
        #endregion

    }

}
