/*
 * Runs order-massaging tasks for a host that calls it through COM: for each order and named task
 * it reads the task's settings under a path built from the task name, gets a massager of the
 * configured type, gives it the language if it asks for one, loads its configuration and runs it
 * synchronously. InitComponent must run first, since it creates the massager cache and sets the
 * flag DoTask checks. The asynchronous and notification calls only log an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using RpWorkerWrapper;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace RpOrderMassagerWorker
{
    [Guid("5FC6B385-87D1-4D78-B1FC-688E5DA45E72")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class RpOrderMassagerWorker : IWorkerComponent
    {
        private bool Initialized { get; set; }
        private ILoggingHelper Logger { get; set; }
        /// <summary>
        /// Keyed by massager type, so each configured type is created once and then reused for
        /// later tasks and orders; calling InitComponent again replaces the cache with an empty
        /// one.
        /// </summary>
        private Dictionary<Type, IMassageOrders> OrderMassagers { get; set; }

        public RpOrderMassagerWorker()
        {
            Initialized = false;
            Logger = new LoggingHelper("RpOrderMassagerWorker");
        }

        /// <summary>
        /// Gets the primary language of the RP machine installed.
        /// </summary>
        /// <returns>A string containing the Primary Language key.</returns>
        public string Language
        {
            get
            {
                // Found in two steps: these settings give the key path and value name, defaulting
                // to Localization\Language and Primary Language, and that value is then read,
                // defaulting to English - US. Configuration is read again on every access.
                string langKeyPath = Cfg.GetString(@"FulfillmentLanguageKey\Language", "KeyPath", @"Localization\Language");
                string langValueName = Cfg.GetString(@"FulfillmentLanguageKey\Language", "ValueName", "Primary Language");
                return Cfg.GetString(langKeyPath, langValueName, "English - US");
            }
        }

        #region IWorkerComponent Members

        public void InitComponent(string initString)
        {
            Initialized = true;
            OrderMassagers = new Dictionary<Type, IMassageOrders>();
        }

        public void DoTask(int orderId, string taskName, out bool workingAsync, out bool success, out int reason)
        {
            workingAsync = false;
            success = false;
            // Outputs start as failure with iERROR; only reaching the end of the method sets
            // success.
            reason = (int)WorkerStatus.iERROR;

            Logger.LogInfo("DoTask --> Order '{0}', task '{1}' received.", orderId, taskName);

            if (!Initialized)
            {
                Logger.LogErr("DoTask --> {0} is not initialized.", "RpOrderMassagerWorker");
                reason = (int)WorkerStatus.iNOTINITIALIZED;
                return;
            }

            try
            {
                string taskKeyPath = @"RpOrderMassagerWorker\Tasks\" + taskName;
                // A task with no Enabled value runs; only an explicit false skips it, and a
                // skipped task still reports success.
                bool taskEnabled = true;
                if (Cfg.ValueExists(taskKeyPath, "Enabled"))
                {
                    taskEnabled = Cfg.GetBool(taskKeyPath, "Enabled");
                }

                if (taskEnabled)
                {
                    //get an instance of the order massager to perform the task
                    IMassageOrders massager = null;
                    // If the configured name does not resolve, Type.GetType returns null and
                    // ContainsKey throws ArgumentNullException, which the catch below turns into a
                    // failed task.
                    Type massagerType = Type.GetType(Cfg.GetString(taskKeyPath, "Type"));
                    if (OrderMassagers.ContainsKey(massagerType))
                    {
                        massager = OrderMassagers[massagerType];
                    }
                    else
                    {
                        // The massager type needs a constructor that takes the logger; every
                        // massager shares this worker's logger.
                        massager = (IMassageOrders)Activator.CreateInstance(massagerType, Logger);
                        OrderMassagers.Add(massagerType, massager);
                    }

                    // If the massager requires the language, set it.
                    if (massager is IRequireLanguage)
                    { 
                        ((IRequireLanguage)massager).Language = Language; 
                    }


                    //let the task load the parameters from the registry
                    massager.LoadTaskConfiguration(taskKeyPath);

                    massager.DoWork(orderId);
                }
            }
            catch (Exception exc)
            {
                // Any failure from configuration, creation or the work itself ends here, leaving
                // success false and reason iERROR.
                Logger.LogErr("DoTask --> Exception caught while attempting to massage the Order '{0}'. {1}", orderId, exc.ToString());
                return;
            }

            success = true;
        }

        public void ChangeOrderPriority(int orderId, int newPriority)
        {
            Logger.LogErr("ChangeOrderPriority({0},{1}) called, but this class does not implement asynchronous tasks",
                            orderId, newPriority);
        }

        public void NotifyTaskInfo(int orderId, string taskName, string taskInfo)
        {
            Logger.LogErr("NotifyTaskInfo({0},\"{1}\",\"{2}\") called, but this class does not expect task information messages",
                            orderId, taskName, taskInfo);
        }

        public void QuitTask(int orderId, string taskName, bool stopImmediately)
        {
            Logger.LogErr("QuitTask({0},\"{1}\",{2}) called, but this class does not implement asynchronous tasks",
                            orderId, taskName, stopImmediately);
        }

        public object WorkerWrapperCallback { get; set; }

        #endregion
    }
}
