/*
 * Probes the database by querying product rows for record id 1, retrying up to five times with
 * three-second pauses, and returns 1 if a query succeeds or 0 if all attempts throw.
 */
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using System;

namespace DatabaseStartup
{
    class DatabaseStartup
    {
        static int Main(string[] args)
        {
            ILoggingHelper loggingHelper = new LoggingHelper("DatabaseStartup");
            int maxAttempts = 5;
            
            int iDBCheck = 0;
            for (int i = 0; i < maxAttempts; ++i)
            {
                try
                {
                    ((IRowCollectionBase)new BOFactory().GetBO("ProductInfoCollection", false)).FindRows("RecordID='1'");
                    // Success returns 1 as the exit code, and break skips the sleep below.
                    iDBCheck = 1;
                    break;
                }
                catch (Exception)
                {
                    // Attempt is one-based for the log, so i=4 logs "Attempt: 5 of 5" and adds the
                    // final error line.
                    int attempt = i + 1;
                    loggingHelper.LogWarn("The was an issue while attempting to connect to or query the database: Attempt: " + attempt.ToString() + " of " + maxAttempts.ToString());
                    if (attempt == maxAttempts) {
                        loggingHelper.LogWarn("DatabaseStartup.exe returned with error.");
                    }
                    iDBCheck = 0;
                }
                // This line is reached only after a failure, including the last one.
                System.Threading.Thread.Sleep(3000);
            }

            return iDBCheck;
        }


        
    }
}
