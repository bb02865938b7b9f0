/*
 * Drives the export of one order through its register, upload-assets and submit stages, and saves
 * progress per order so that a restarted process resumes where it stopped. A static constructor
 * first repairs half-written temporary files in the meta-data directory. It then loads every saved
 * state into a shared dictionary keyed by the Velneto order id and drops entries past the
 * retention period. Each new instance resumes any state found there, and ProcessOrder calls the
 * virtual stage methods in a loop until the state is ORDER_SUBMITTED or ERROR. Subclasses do the
 * remote work and report through NoError, CheckForRetriableError and OrderError, which advance,
 * retry or fail the order.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Threading;
using System.Web.Services.Protocols;
using Velneto.RetailPlatform.ExternalInterfaceAgent;
using Velneto.RetailPlatform.Logging;


namespace Velneto.RetailPlatform.SOLRINEX
{

    [Serializable]
    internal class OrderExportStateMachineBase : IOrderExportStateMachine
    {
        /// <summary>
        /// Suffix of the temporary file that SaveState writes first; a file still carrying it at
        /// startup marks a save that did not finish.
        /// </summary>
        private const string tmpExt = ".NEW";

        /// <summary>
        /// Shared by all instances: maps a Velneto order id to the state recovered from disk, or to
        /// the first instance created for that order.
        /// </summary>
        [NonSerialized]
        protected static HybridDictionary sMetaData = new HybridDictionary();

        [NonSerialized]
        protected SOLRINEXOrderExporter mExporter;

        [NonSerialized]
        protected SOLRINEXConfiguration mConfig;

        [NonSerialized]
	    protected IOrder mOrder;
        /// <summary>
        /// Attempts left for the current remote call. NoError resets it and CheckForRetriableError
        /// decrements it; it is not persisted, so a resumed order starts with a full budget.
        /// </summary>
        [NonSerialized]
        protected uint mRetriesLeft;

        /// <summary>
        /// The fields from here on are the ones SaveState persists and GetMetaData restores.
        /// </summary>
        protected ExportOrderState mExportOrderState;
        protected ExportOrderState mStatePriorToError;
        protected uint mUploadedAssetCount;
        protected string mVelnetoExportOrderId;
        protected object mVelnetoOrderId;  
        protected string mSOLRINEXOrderId;
        protected DateTime mOrderDateTime;
        protected string mMetaDataFileSpec;

        /// <summary>
        /// GetMetaData runs before PurgeOldMetaData so that the purge also sees the entries just
        /// recovered from disk.
        /// </summary>
        static OrderExportStateMachineBase()
        {
            GetMetaData();
            PurgeOldMetaData();
        }

        internal OrderExportStateMachineBase(SOLRINEXOrderExporter exporter, IOrder order)
        {
            mConfig = SOLRINEXConfiguration.Instance;
            mExporter = exporter;
            mOrder = order;
            mVelnetoOrderId = mOrder.VelnetoOrderId;
            mVelnetoExportOrderId = mOrder.VelnetoExportOrderId;
            mOrderDateTime = mOrder.OrderDateTime;
            // The directory is concatenated directly, so it must already end with a path
            // separator.
            mMetaDataFileSpec = mConfig.MetaDataDirectory + "RPOrderId_" + mVelnetoOrderId + ".xml";
            // For example, a configured retry count of 2 gives 3: the first attempt plus two
            // retries.
            mRetriesLeft = (uint)(mConfig.ExportOrderRetryCount + 1);

            // A saved entry means this order was processed before, so its stage, upload count and
            // remote id are copied and finished work is not repeated; a new order starts at
            // UPLOAD_PENDING and is itself added to the dictionary.
            OrderExportStateMachineBase metaData = (OrderExportStateMachineBase)sMetaData[mVelnetoOrderId];
            if (metaData == null)
            {
                mExportOrderState = ExportOrderState.UPLOAD_PENDING;
                mUploadedAssetCount = 0;
                sMetaData.Add(mVelnetoOrderId, this);
            }
            else
            {
                // reset to previous state (before error state)
                if (metaData.mExportOrderState == ExportOrderState.ERROR)
                {
                    // An order that failed resumes from the stage it failed in; staying in ERROR
                    // would make ProcessOrder return at once.
                    mExportOrderState = metaData.mStatePriorToError;
                }
                else
                {
                    mExportOrderState = metaData.mExportOrderState;
                }
                mUploadedAssetCount = metaData.mUploadedAssetCount;
                mSOLRINEXOrderId = metaData.mSOLRINEXOrderId;
            }
            mStatePriorToError = mExportOrderState;
        }

        /// <summary>
        /// A retriable failure leaves the state unchanged, so the next pass runs the same stage
        /// again after CheckForRetriableError has slept. The loop ends only in ORDER_SUBMITTED or
        /// ERROR, and an unknown state is turned into ERROR.
        /// </summary>
        public virtual void ProcessOrder()
        {
            while (true)
            {
                switch (mExportOrderState)
                {
                    case ExportOrderState.UPLOAD_PENDING:
                    case ExportOrderState.REGISTERRING_ORDER:
                        RegisterTheOrder();
                        break;
                    case ExportOrderState.UPLOADING_ASSETS:
                        UploadAsset();
                        break;
                    case ExportOrderState.SUBMITTING_ORDER:
                        SubmitTheOrder();
                        break;
                    case ExportOrderState.ORDER_SUBMITTED:
                    case ExportOrderState.ERROR:
                        return;
                    default:
                        string msg = "Invalid Order State! (" + mExportOrderState + ")" + OrderIds;
                        EIAException ex = new EIAException(EIAError.EIA_NO_ERROR, msg);
                        OrderError(ex);
                        return;
                }
            }
        }

        /// <summary>
        /// A SOAP fault whose detail names one of the listed faults fails the order at once. Any
        /// other SoapException, or a WebException, uses one attempt: it sleeps and returns with the
        /// state unchanged. With 3 attempts left, the first and second failures sleep and the third
        /// fails the order with EIA_HOST_FATAL_ERROR. Any other exception is fatal.
        /// </summary>
        protected virtual void CheckForRetriableError(string serverMethodCalled, Exception ex)
        {
            // assuem error not retriable, unless proven otherwise

            Logger.S_LogException(ex);
            SoapException soapEx = ex as SoapException;
            if (soapEx != null)
            {
                if (soapEx.Detail != null && soapEx.Detail.HasChildNodes)
                {
                    // The fault type is the element name of the detail's first child, matched
                    // case-insensitively.
                    string errType = soapEx.Detail.FirstChild.LocalName;
                    if (errType != null && errType.Length > 0)
                    {

                        switch (errType.ToLower())
                        {
                            case "cancellationfailedfault":
                            case "incompleteorderfault":
                            case "internalfault":
                            case "invalidassetfault":
                            case "invalidassetidfault":
                            case "invalidassettypefault":
                            case "invalidnetidfault":
                            case "invalidorderfault":
                            case "invalidorderidfault":
                            case "invalidretaileridfault":
                            case "invalidsubmitterorderidfault":
                            case "invalidxmlfault":
                            case "missingassetsfault":
                            case "missingxmlfault":
                            case "noassetuploadedfault":
                                // not a retryable error
                                OrderError(new EIAException(EIAError.EIA_NO_ERROR, String.Format("{0} - Fatal Exception - {1}! {2}", serverMethodCalled, errType, OrderIds), ex));
                                return;
                        }
                    }
                }
            }

            // treat all other errors as retryable

            if (soapEx != null || ex is WebException)
            {
                mRetriesLeft--;
                if (mRetriesLeft > 0)
                {
                    Logger.S_LogInfo(String.Format("Retry delay for {0} OrderIds:  {1}", serverMethodCalled, OrderIds), true);
                    Thread.Sleep(mConfig.DelayInSecondsBeforeRetry * 1000);
                    return;
                }

                // we are all out of retries, fail the order
                OrderError(new EIAException(EIAError.EIA_HOST_FATAL_ERROR, string.Format("{0} exceeded retry count for {1}", serverMethodCalled, OrderIds), ex));
                return;
            }

            OrderError(new EIAException(EIAError.EIA_NO_ERROR, string.Format("{0} - Fatal Exception! {1}", serverMethodCalled, OrderIds), ex));
        }

        /// <summary>
        /// Removes the order from the shared dictionary and deletes its file; a failed delete is
        /// only logged, so the file is loaded again at the next start.
        /// </summary>
        protected static void DeleteMetaData(OrderExportStateMachineBase sm)
        {
            sMetaData.Remove(sm.mVelnetoOrderId);
            try
            {
                File.Delete(sm.mMetaDataFileSpec);
            }
            catch (Exception e)
            {
                Logger.S_LogException(e, "Failed to delete meta data file(" + sm.mMetaDataFileSpec + ")!");
            }
        }

        /// <summary>
        /// SaveState deletes the old file before moving the new one into place. So a leftover
        /// temporary file is discarded when the permanent file exists, and otherwise renamed into
        /// place. If that cleanup throws, the permanent name goes into IgnoreFiles so that the
        /// second pass skips it.
        /// </summary>
        internal static void GetMetaData()
        {
            ArrayList IgnoreFiles = new ArrayList();
            SOLRINEXConfiguration config = SOLRINEXConfiguration.Instance;
            string metaDataDirectory = config.MetaDataDirectory;


            // In case we crashed in the middle of saving a meta-data file
            // we will fix tmp files first
             string[] MetaDataNeedingFixFileSpecs = Directory.GetFiles(metaDataDirectory, "*" + tmpExt);
            foreach (string metaDataFileSpec in MetaDataNeedingFixFileSpecs)
            {
                Logger.S_LogWarning("Detected update failure on restart! meta-data file(" + metaDataFileSpec + ")", true);
                string permFileSpec = metaDataFileSpec.Remove(metaDataFileSpec.Length - tmpExt.Length, tmpExt.Length);
                try
                {
                    if (File.Exists(permFileSpec))
                    {
                        File.Delete(metaDataFileSpec);
                    }
                    else
                    {
                        File.Move(metaDataFileSpec, permFileSpec);
                    }
                }
                catch (Exception e)
                {
                    IgnoreFiles.Add(permFileSpec);
                    string text = "Failed to cleanup temporary order meta-data file(" + metaDataFileSpec + ")!";
                    Logger.S_LogException(e, text);
                }
            }

            // The directory is listed again after the renames, so recovered temporary files are
            // read under their permanent names.
            string[] metaDataFileSpecs = Directory.GetFiles(metaDataDirectory);
            if (metaDataFileSpecs.Length < 1)
            {
                return;
            }
            IFormatter formatter = new SoapFormatter();

            foreach (string metaDataFileSpec in metaDataFileSpecs)
            {
                try
                {
                    // skip tmp files and files that could not be cleaned up
                    if (!metaDataFileSpec.EndsWith(tmpExt) && !IgnoreFiles.Contains(metaDataFileSpec))
                    {
                        Stream s = new FileStream(metaDataFileSpec, FileMode.Open, FileAccess.Read);
                        OrderExportStateMachineBase meta;
                        using (s)
                        {
                            meta = (OrderExportStateMachineBase)formatter.Deserialize(s);
                        }
                        Logger.S_LogDebug("Recovered meta data file(" + metaDataFileSpec + ")");

                        // Add throws on a duplicate order id; the catch below logs it and moves on
                        // to the next file.
                        sMetaData.Add(meta.mVelnetoOrderId, meta);
                    }
                }
                catch (Exception e)
                {
                    string text = "Failed to recover order meta-data file(" + metaDataFileSpec + ")!";
                    Logger.S_LogException(e, text);

                    // let's not abandon all meta-data recovery, just to a few bad files.
                    continue;
                }
            }
        }

        /// <summary>
        /// Only the exact status "OK" counts as success, and it restores the full retry budget so
        /// that each remote call gets its own retries; any other status fails the order without
        /// retrying.
        /// </summary>
        protected virtual bool NoError(string eventId, string status)
        {
            if (status == "OK")
            {
                mRetriesLeft = (uint)(mConfig.ExportOrderRetryCount + 1);
                return true;
            }

            string msg = eventId + " - Got return status that was not 'OK' for" + OrderIds;
            EIAException ex = new EIAException(EIAError.EIA_NO_ERROR, msg);
            OrderError(ex);

            return false;
        }

        /// <summary>
        /// Records the stage that failed so that a later instance can resume it, persists the ERROR
        /// state, and reports TEXPORTORDER_ERROR_HOST_FATAL to the exporter with the exception
        /// under the key "EIAException".
        /// </summary>
        protected virtual void OrderError(EIAException e)
        {
            mStatePriorToError = mExportOrderState;
            mExportOrderState = ExportOrderState.ERROR;
            SaveState();

            Logger.S_LogException(e, OrderIds);

            HybridDictionary hackMessage = new HybridDictionary();
            hackMessage.Add("EIAException", e);

            mExporter.SendOrderStatusChange( mVelnetoOrderId.ToString(), 
                ExportOrderStatus.TEXPORTORDER_ERROR_HOST_FATAL, 
                hackMessage);
        }

        /// <summary>
        /// Starts with a space; the remote order id is appended only after registration has stored
        /// it.
        /// </summary>
        protected virtual string OrderIds
        {
            get
            {
                string ids = " VelnetoOrderId=" + mVelnetoOrderId +
                    " VelnetoExportOrderId=" + mVelnetoExportOrderId;
                if( mSOLRINEXOrderId != null )
                {
                    ids += " RTOrderId=" + mSOLRINEXOrderId;
                }
                return ids;
            }
        }

        /// <summary>
        /// Expired entries are collected first and deleted afterwards, because removing them while
        /// enumerating sMetaData would break the enumeration. For example, with a 30-day period an
        /// order dated 31 days ago is purged.
        /// </summary>
        private static void PurgeOldMetaData()
        {
            ArrayList purgeList = new ArrayList();

            // purge old meta-data
            TimeSpan metaDataAge = new TimeSpan(SOLRINEXConfiguration.Instance.MetaDataRetentionPeriodInDays, 0, 0, 0);
            foreach (DictionaryEntry de in sMetaData)
            {
                OrderExportStateMachineBase meta = (OrderExportStateMachineBase)de.Value;
                if (DateTime.Now - meta.mOrderDateTime > metaDataAge)
                {
                    purgeList.Add(meta);
                }
            }

            // delete expired entries
            foreach (OrderExportStateMachineBase sm in purgeList)
            {
                DeleteMetaData(sm);
            }
        }

        /// <summary>
        /// Fails the order with EIA_UNREGISTERED_DEVICE when registration is required but the
        /// device has none. Otherwise it only marks the REGISTERRING_ORDER stage and returns true
        /// so that an override can do the remote registration and move on to UPLOADING_ASSETS.
        /// </summary>
        protected virtual bool RegisterTheOrder()
        {
            
            if (DeviceMustBeRegistered && ! mConfig.DeviceRegistered)
            {
                EIAException ex = new EIAException(EIAError.EIA_UNREGISTERED_DEVICE,"Order recieved for unregistered device!" + OrderIds);
                OrderError(ex);
                return false;
            }

            mExportOrderState = ExportOrderState.REGISTERRING_ORDER;
            Logger.S_LogInfo("Creating order for" + OrderIds, true);

            return true;
        }

        protected virtual bool DeviceMustBeRegistered
        {
            get { return true; }
        }

        /// <summary>
        /// Writes to a temporary file and then replaces the permanent file, so a crash leaves
        /// something GetMetaData can recover. FileMode.CreateNew fails if an old temporary file is
        /// present, and every failure here is only logged.
        /// </summary>
        protected virtual void SaveState()
        {
            try
            {
                IFormatter formatter = new SoapFormatter();
                string mTmpMetaDataFileSpec = mMetaDataFileSpec + tmpExt;
                Stream s = new FileStream(mTmpMetaDataFileSpec, FileMode.CreateNew, FileAccess.Write);
                using (s)
                {
                    formatter.Serialize(s, this);
                }

                // Delete before Move:  MSWin32 Move() does not overwite.
                // The reason Delete before Move and not the reverse, is
                // that Move is atomic, and leaving the destination unavailable
                // could impact the system more.

                File.Delete(mMetaDataFileSpec);
                File.Move(mTmpMetaDataFileSpec, mMetaDataFileSpec);
            }
            catch (Exception e)
            {
                string text = "Failed to save meta data file(" + mMetaDataFileSpec + ")";
                Logger.S_LogException(e, text);
            }
        }

        protected virtual bool SubmitTheOrder()
        {
            Logger.S_LogInfo("Submitting" + OrderIds, true);
            return true;
        }

        /// <summary>
        /// Once the count reaches the order's asset count, this moves on to SUBMITTING_ORDER and
        /// returns false so that the override skips its upload; an order with zero assets goes
        /// straight to submission.
        /// </summary>
        protected virtual bool UploadAsset()
        {
            if (mUploadedAssetCount == mOrder.AssetCount)
            {
                mExportOrderState = ExportOrderState.SUBMITTING_ORDER;
                return false;
            }
            Logger.S_LogInfo("Uploading asset index=" + mUploadedAssetCount + " for" + OrderIds, true);
            return true;
        }
    }
}
