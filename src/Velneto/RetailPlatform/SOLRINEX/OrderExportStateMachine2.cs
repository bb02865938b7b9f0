/*
 * Drives the three remote steps of an order export against the v2 order service client: register
 * the order document, upload its assets one index at a time, then submit. Each step first runs the
 * base class's step and returns false when that refuses. Otherwise it calls the service, and when
 * NoError accepts the returned status it records the progress (order id and state, asset count, or
 * submitted state) and persists it. An exception from any call goes to CheckForRetriableError,
 * which either sleeps before the next attempt or ends the order through OrderError, and the step
 * returns false.
 */
using System;
using System.IO;
using System.Threading;
using Velneto.RetailPlatform.ExternalInterfaceAgent;
using Velneto.RetailPlatform.SOLRERIOOrderServiceV2Ref.OrderServiceV2;
using Order = Velneto.RetailPlatform.SOLRERIOOrderServiceV2Ref.OrderServiceV2.Order;

namespace Velneto.RetailPlatform.SOLRINEX
{
    /// <summary>
    /// Exports an order of a Net2Retail fulfiller through the SOLRERIO order service v2 (SOAP): registers the order
    /// document that ISIXmlV2 builds, uploads its assets, then submits it.
    /// </summary>
    [Serializable]
    internal class OrderExportStateMachine2 : OrderExportStateMachineBase
    {
        /// <summary>
        /// NonSerialized, so an instance restored from serialized state holds null here; only the
        /// constructor shown assigns it.
        /// </summary>
        [NonSerialized]
        private OrderService_v2_0Client mOrderService;

        internal OrderExportStateMachine2(SOLRINEXOrderExporter exporter, OrderService_v2_0Client orderService, IOrder order)
            : base(exporter, order)
        {
            mOrderService = orderService;
        }

        protected override bool RegisterTheOrder()
        {
            if (!base.RegisterTheOrder())
            {
                return false;
            }

            try
            {
                // The document is built from the order and the export id, but the later upload and
                // submit calls use the orderID the service returns here, not the export id.
                Order order = ISIXmlV2.GetXMLOrderStructures(mOrder, mVelnetoExportOrderId);
                OrderServiceResponse response = mOrderService.registerOrder(order);
                if (NoError("registerOrder()", response.status))
                {
                    mSOLRINEXOrderId = response.orderID;
                    // The id and the new state are both set before SaveState, so they are
                    // persisted together.
                    mExportOrderState = ExportOrderState.UPLOADING_ASSETS;
                    SaveState();
                }
            }
            catch (Exception e)
            {
                CheckForRetriableError("registerOrder()", e);
                return false;
            }
            return true;
        }

        protected override bool UploadAsset()
        {
            if (!base.UploadAsset())
            {
                return false;
            }

            try
            {
                // mUploadedAssetCount is the index of the next asset to send; the whole file is
                // read into memory and sent under the id ISIXmlV2.AssetId gives for that index.
                byte[] asset = File.ReadAllBytes(mOrder.GetAsset(mUploadedAssetCount).FullPathName);
                OrderServiceResponse response = mOrderService.uploadAsset(mSOLRINEXOrderId, ISIXmlV2.AssetId(mUploadedAssetCount, mOrder), asset);
                if (NoError("uploadAsset()", response.status))
                {
                    // The index advances only on an accepted status; after a retriable exception
                    // it stays put, so the same asset is sent again on the next call.
                    mUploadedAssetCount++;
                    SaveState();
                }
            }
            catch (Exception e)
            {
                CheckForRetriableError("uploadAsset()", e);
                return false;
            }
            return true;
        }

        protected override bool SubmitTheOrder()
        {
            if (!base.SubmitTheOrder())
            {
                return false;
            }

            try
            {
                OrderServiceResponse response = mOrderService.submitOrder(mSOLRINEXOrderId);
                if (NoError("submitOrder()", response.status))
                {
                    mExportOrderState = ExportOrderState.ORDER_SUBMITTED;
                    // Once a submit is accepted, the exporter is told the order is EXPORTED and
                    // the saved meta data is deleted, so no state is left to resume from.
                    mExporter.SendOrderStatusChange(mVelnetoOrderId.ToString(), ExportOrderStatus.EXPORTED, null);
                    DeleteMetaData(this);
                }
            }
            catch (Exception e)
            {
                CheckForRetriableError("submitOrder()", e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A fault of the service or of its transport that SOLRINEXExceptionHelper deems retriable is retried
        /// (ExportOrderRetryCount times, DelayInSecondsBeforeRetry apart); any other error fails the order.
        /// </summary>
        protected override void CheckForRetriableError(string serverMethodCalled, Exception ex)
        {
            if (!SOLRINEXExceptionHelper.ExceptionIsRetriable(ex))
            {
                Logger.S_LogException(ex);
                OrderError(new EIAException(EIAError.EIA_NO_ERROR, String.Format("{0} - Fatal Exception! {1}", serverMethodCalled, OrderIds), ex));
                return;
            }

            Logger.S_LogException(ex);
            // Worked example: with mRetriesLeft at 3, the first two retriable failures leave 2 and
            // then 1 and sleep; the third brings it to 0 and fails the order.
            mRetriesLeft--;
            if (mRetriesLeft > 0)
            {
                Logger.S_LogInfo(String.Format("Retry delay for {0} OrderIds:  {1}", serverMethodCalled, OrderIds), true);
                // The configured seconds are turned into milliseconds, and the sleep blocks the
                // calling thread for that time.
                Thread.Sleep(mConfig.DelayInSecondsBeforeRetry * 1000);
                return;
            }
            OrderError(new EIAException(EIAError.EIA_HOST_FATAL_ERROR, string.Format("{0} exceeded retry count for {1}", serverMethodCalled, OrderIds), ex));
        }
    }
}
