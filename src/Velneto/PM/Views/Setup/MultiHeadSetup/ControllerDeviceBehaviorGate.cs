/*
 * Keeps a per-destination gating flag as a row in the product destination property collection,
 * where a row with PropertyName TaskSuffix and PropertyValue Gate marks that destination as gated.
 * IsEnabled reads that row, and Enable adds or deletes it and writes the collection back, then
 * passes an on/off key to the common gate helper. Save runs the base save and then sends a
 * RefreshConfigData work message to the print gate worker's queue, whose name is read from
 * configuration.
 */
using System;
using System.Data;


using Microsoft.ApplicationBlocks.UIProcess ; 

using Velneto.RetailPlatform.BusinessObjects;

using System.Runtime.InteropServices;
using EPXCONFIGLib;
using EPXWORKMSGLib;
namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
	public class ControllerDeviceBehaviorGate : ControllerDeviceBehaviorHold
	{
        private IBOFactory ifactory;
        /// <summary>
        /// Loaded once in the constructor and shared by IsEnabled and Enable, so both filter the
        /// same row set and Enable's Update writes back the changes made through it.
        /// </summary>
        private IRowCollection productDestinationPropertyCollection;

        public ControllerDeviceBehaviorGate(Navigator navigator)
            : base(navigator)
		{
            ControllerName = "ControllerDeviceBehaviorGate";

            destinationsSection = "Gating";

            EnablerPrefix = "PrintGate";

            ifactory = new BOFactory();
            productDestinationPropertyCollection = (IRowCollection)ifactory.GetBO("ProductDestinationPropertyCollection", true);
        }

        private static string EscapeFilterValue(string value)
        {
            // Doubles single quotes so a destination containing an apostrophe stays inside the
            // quoted literal of the row filter; for example O'Neil becomes O''Neil, while null
            // passes through unchanged.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Reports the destination as gated when at least one matching row exists, so duplicate
        /// rows still read as enabled.
        /// </summary>
        protected override bool IsEnabled(string dest)
        {
            IRow[] results = productDestinationPropertyCollection.GetRows(true,
                String.Format("Destination='{0}' and PropertyName='TaskSuffix' and PropertyValue='Gate'", EscapeFilterValue(dest)));
            if (results.Length > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        protected override string ConfigSection
        {
            get { return destinationsSection; }
        }

        public override void Save(Velneto.PM.CommonForms.FormOptions.IOption[] options)
        {
            base.Save(options);
            EpxConfig config = new EpxConfigClass();
            EpxWorkMsg work = new EpxWorkMsgClass();
            work.AsyncOpCookie = 1;
            work.OrderId = 0;

            // The queue is looked up on every save from the configured path for the print gate
            // worker.
            work.TargetQueue = (string)config.GetValue(@"\COMPONENTS\OTHER_WORKERS\RpPrintGateWorker\WorkQueue");
            work.TaskName = "RefreshConfigData";
            work.TaskInfo = "";
            work.NotifyTaskInfo();
            System.Runtime.InteropServices.Marshal.ReleaseComObject(work);
			
        }


        protected override void Enable(HoldOption option)
        {
            string select = String.Format("Destination='{0}' and PropertyName='TaskSuffix' and PropertyValue='Gate'", EscapeFilterValue(option.Destination));
            IRow[] results = productDestinationPropertyCollection.GetRows(true, select);
            // Enabling keeps an existing row so repeated enables leave a single row, while
            // disabling deletes every match, which also clears any duplicates.
            if ( option.Enabled )
            {
                // Only add if they don't already exist
                if (results.Length == 0)
                {
                    IRow row = productDestinationPropertyCollection.AddRow();
                    row["Destination"] = option.Destination;
                    row["PropertyName"] = "TaskSuffix";
                    row["PropertyValue"] = "Gate";
                }
            }
            else
            {
                // Delete all the rows since there should only be one.
                foreach (IRow row in results)
                {
                    productDestinationPropertyCollection.DeleteRow(row);
                }
            }
            // Update runs in both branches, even when no row was added or deleted.
            productDestinationPropertyCollection.Update();

            // * Handle any off enable/disable requirements
            string key = String.Format("{0}{1}{2}",
                option.Enabled ? "" : "Dont",
                EnablerPrefix,
                option.Destination);

            Velneto.PM.SaveLoadSettings.CommonGateHelperClass.HandleAdditionalRequirements(key);

        }
    }
}
