/*
 * Turns rows from the constructor's loader into job control entries keyed by label.
 * PopulateEntries reads rows until GetNextRow returns null and stores each valid row in the
 * inherited sorted list, so Load must run first.
 */
using System;
using System.Windows.Forms;
using Velneto.RetailPlatform.GuiElements;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCartLoader;

namespace AutomatedOrderTester
{
    #region Class JobControlTable

   public class JobControlTable : Table, IJobControlTable
   {
      private LoggingHelper mLog = new LoggingHelper("AutomatedOrderTester");

      public JobControlTable(ILoadTable tableLoader) : base(tableLoader)
      {
      }

      public override void PopulateEntries()
      {
         // Starts at 1 so the catch below can report roughly where reading stopped.
         int rowCount = 1;
         try
         {
            object[] row = null;
            row = GetNextRow();
            while (row != null)
            {
               // The first four cells are label, order, repetitions and description; shorter rows
               // are skipped without a message.
               if (row.Length >= 4)
               {
                  string label = row[0].ToString();
                  string order = row[1].ToString();
                  string reps = row[2].ToString();
                  string description = row[3].ToString();

                  if (label != null && label.Length > 0)
                  {
                     int tmpOrder = 1;
                     int tmpReps = 0;
                     // If either conversion throws, tmpReps stays 0 and the row is dropped by the
                     // check below; order "2" with reps "x" gives 2 and 0.
                     try
                     {
                        tmpOrder = Convert.ToInt32(order);
                        tmpReps = Convert.ToInt32(reps);
                     }
                     catch (Exception ex)
                     {
                         mLog.LogErr("Exception while trying to convert {0} to an integer.", reps, ex.ToString());
                     }
                     // A zero or negative value in either column also drops the row.
                     if (tmpReps > 0 && tmpOrder > 0)
                     {
                        JobControlTableEntry jceEntry = new JobControlTableEntry(label, tmpOrder, tmpReps, description);
                        // The first row with a given label wins; later duplicates go to the shared
                        // error log file.
                        if (!mEntries.ContainsKey(label))
                        {
                           mEntries.Add(label, jceEntry);
                        }
                        else
                        {
                           LogError(TableName + "(JobControlTable): duplicate entry for " + label);
                        }
                     }
                  }
               }
               row = GetNextRow();
               rowCount++;
            }
         }
         catch (Exception ex)
         {
             mLog.LogErr("Error occurred while populating the job control table. Row count = {0}. {1}", rowCount, ex.ToString());
         }
      }

        /// <summary>
        /// Passes the base Load result straight through.
        /// </summary>
        public bool Load(string tableName, CartLoader cartLoader)
      {
          if (!Load(tableName))
         {
            return (false);
         }
         else 
         {
            return true;
         }
      }
    }
    #endregion
}
