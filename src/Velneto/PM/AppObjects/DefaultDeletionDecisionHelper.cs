using System;

using Microsoft.ApplicationBlocks.UIProcess;

using RPLoggingHelper = Velneto.RetailPlatform.Logging.LoggingHelper;

namespace Velneto.PM.AppObjects
{
    public class DefaultDeletionDecisionHelper : IDeleteDecisionSupport
    {
        public DefaultDeletionDecisionHelper()
        {
            this.Logger = new RPLoggingHelper(typeof(DefaultDeletionDecisionHelper).Name);
        }

        /// <summary>
        /// Reuses logic from _ProcessComplete_Init in firms_print, with minor changes since it is intended to be used here for crash recovery and not for a batch clump process.
        /// </summary>
        /// <param name="navigateEventArgs"></param>
        /// <returns></returns>
        public bool DeleteCrashRecoveryData(NavigateEventArgs navigateEventArgs)
        {
            bool retVal = false;

            try
            {
                this.Logger.LogDebug("DeleteCrashRecoveryData: navigation event is off of the {0} view", navigateEventArgs.State.CurrentView);
                Velneto.PM.Common.Session.ISession session = Velneto.PM.Common.Session.SessionManager.Instance.GetTaskSession(navigateEventArgs.State.TaskId);
                System.Collections.Hashtable ht = (System.Collections.Hashtable)session.GetBusinessObject("session-state");
                int orderid = (int)ht["CURRENTORDERID"];
                this.Logger.LogDebug("DeleteCrashRecoveryData: order ID = {0}", orderid);

                // Figure out how many Show Progress products there are in the order
                ProductTally tally = new ProductTally();
                tally.TallyOrder(orderid);
                int spCount = tally.GetCount(ProductTally.ProductType.ShowProgressForm, ProductTally.CountType.Unfulfilled);
                this.Logger.LogDebug("DeleteCrashRecoveryData: ShowProgressForm product count {0}", spCount);
                // If there are no ShowProgressForm products, delete checkpointing data
                if (spCount == 0)
                {
                    retVal = true;  // delete checkpointing data
                }
            }
            catch (Exception e)
            {
                this.Logger.LogErr("DeleteCrashRecoveryData: exception during processing, exception = {0}", e);
                retVal = false;  // not as sure what to do in this case, but let's leave the data in place for now
            }

            this.Logger.LogDebug("DeleteCrashRecoveryData: returning a value = {0}", retVal);
            return retVal;
        }

        private RPLoggingHelper Logger { get; set; }
    }
}
