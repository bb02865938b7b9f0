/*
 * Implements the stages of the base state machine against an order service client whose URL and
 * credentials come from configuration. Registration creates a remote order, uploads a manifest
 * built from the local order and stores the remote order id. Assets are then uploaded one per pass
 * of the loop, and submission finishes the order and deletes its saved state. State is saved after
 * registration and after each asset, so a restart resumes at the next asset. Device registration
 * is waived when the order carries complete fulfiller details, and those details take precedence
 * over configured values in the create request.
 */
using System;
using System.Runtime.Serialization.Formatters.Soap;
using System.Web.Services.Protocols;
using Velneto.RetailPlatform.ExternalInterfaceAgent;
using Velneto.RetailPlatform.Instrumentation;
using Velneto.RetailPlatform.SOLRERIOOrderService;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.PersistentDataStructures;


namespace Velneto.RetailPlatform.SOLRINEX
{
    [Serializable]
    internal class OrderExportStateMachineREST : OrderExportStateMachineBase
    {
        /// <summary>
        /// Not persisted; each instance builds a new client in its constructor.
        /// </summary>
        [NonSerialized]
        private IKDFSOrderService mOrderService;

        internal OrderExportStateMachineREST(SOLRINEXOrderExporter exporter, IOrder order)
            : base(exporter, order)
        {
            // The URL is looked up under a key built from the configured server name. The URL,
            // user and password are applied only when non-empty; otherwise the client keeps its
            // own settings.
            string server = mConfig.OrderService2RESTServer;
            string serverURLKey = "OrderService2RESTURL." + server;
            String url = null;
            if (mConfig.URLs.Contains(serverURLKey))
            {
                url = (string)mConfig.URLs[serverURLKey];
            }

            string username = mConfig.OrderService2UsernameForServer;
            string password = mConfig.OrderService2PasswordForServer;
 
            mOrderService = new SOLRERIOOrderService.SOLRERIOOrderService((ITraceLoggingHelper)null);
            mOrderService.DeviceId = mConfig.DeviceHardwareId;
            if (!String.IsNullOrEmpty(url))
            {
                mOrderService.URL = url;
            }
            if (!String.IsNullOrEmpty(username))
            {
                mOrderService.UserId = username;
            }
            if (!String.IsNullOrEmpty(password))
            {
                mOrderService.Password = password;
            }
        }

        public override void ProcessOrder()
        {
            base.ProcessOrder();
        }

        /// <summary>
        /// Runs three steps in one stage: the base device check, CreateOrder, then the manifest
        /// upload. A failed or throwing CreateOrder fails the order without a retry. A throwing
        /// manifest upload goes to CheckForRetriableError while the state is still
        /// REGISTERRING_ORDER, so a retry repeats the whole stage, CreateOrder included.
        /// </summary>
        protected override bool RegisterTheOrder()
        {
            if (!base.RegisterTheOrder())
            {
                return false;
            }

            // Create request
            SOLRERIOOrderRequest request = NewSOLRERIOOrderRequest();

            // Register the order virtually
            SOLRERIOOrderResponse response;
            try
            {
                response = mOrderService.CreateOrder(request);
                if (null == response || response.status.code != "OK")
                {
                    string errText =
                        "statuscode=" + response.status.code +
                        " details=" + (response.status.text ?? "none");
                    EIAException ex = new EIAException(EIAError.EIA_ORDER_INVALID, String.Format("Unable to register/create the order. {0} {1}", OrderIds, errText));
                    OrderError(ex);
                    return false;
                }
            }
            catch (Exception e)
            {
                EIAException ex = new EIAException(EIAError.EIA_ORDER_INVALID, String.Format("Unable to register/create the order. {0} exception={1}", OrderIds, e.ToString()));
                OrderError(ex);
                return false;
            }

            // Upload our Custom OrderManifest Report
            Logger.S_LogInfo("Upload Order Manifest for" + OrderIds, true);
            try
            {
                // The manifest is built from the local order and the id that CreateOrder just
                // returned.
                SOLRERIOOrderServiceV2Ref.OrderServiceV2.Order orderToExport = ISIXmlV2.GetXMLOrderStructures(this.mOrder, response.result.orderId );

                string orderManifest = null;
                SOLRERIOStatus solrerioStatus = mOrderService.UploadOrderManifest(orderToExport, ref orderManifest);
                // On a non-OK status NoError has already failed the order, so nothing is stored or
                // saved.
                if (NoError("registerOrder()", solrerioStatus.code))
                {
                    // The manifest text is logged only when the log file level is eDebug3.
                    if (mConfig.LogFileLevel == MsgPrio.eDebug3)
                    {
                        // Upload created a Custom.Report xml string, write it to the log.
                        if (orderManifest != null && orderManifest.Length > 0)
                        {
                            Logger.S_LogXmlInfo(orderManifest);
                        }
                    }

                    // Let's remember the new Velneto Order Id, for subsequent API calls.
                    mSOLRINEXOrderId = response.result.orderId;
                   
                    // The remote id and the new stage are saved together, so uploads and
                    // submission after a restart use the same remote order.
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

        /// <summary>
        /// Submits the remote order by its stored id. On OK the state becomes ORDER_SUBMITTED,
        /// which ends the ProcessOrder loop, the exporter is told
        /// TEXPORTORDER_CONFIRM_OUTPUT_CREATED, and the saved state is removed. Exceptions go
        /// through CheckForRetriableError.
        /// </summary>
        protected override bool SubmitTheOrder()
        {
            if (!base.SubmitTheOrder())
            {
                return false;
            }
            try
            {
                SOLRERIOStatus solrerioStatus = mOrderService.SubmitOrder(mSOLRINEXOrderId);
                if (NoError("submitOrder()", solrerioStatus.code))
                {
                    mExportOrderState = ExportOrderState.ORDER_SUBMITTED;
                    
                    // Notifiy the Order Manager that it has been submitted.
                    mExporter.SendOrderStatusChange( mVelnetoOrderId.ToString(), 
                        ExportOrderStatus.TEXPORTORDER_CONFIRM_OUTPUT_CREATED, null);

                    // We no longer need our meta-data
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
        /// Uploads the asset at index mUploadedAssetCount, counting up only on OK and saving right
        /// after. For example, with 3 assets the passes upload indexes 0, 1 and 2; on the fourth
        /// pass the count equals 3 and the base moves on to SUBMITTING_ORDER instead.
        /// </summary>
        protected override bool UploadAsset()
        {
            if (!base.UploadAsset())
            {
                return false;
            }
            try
            {
                // Create request
                SOLRERIOAssetRequest request = new SOLRERIOAssetRequest();
                request.id = ISIXmlV2.AssetId(mUploadedAssetCount);
                request.path = ISIXmlV2.AssetPathName(mUploadedAssetCount, mOrder);

                // Upload the Asset
                SOLRERIOStatus solrerioStatus = mOrderService.UploadOrderAsset(mSOLRINEXOrderId, request);
                if (NoError("uploadAsset()", solrerioStatus.code))
                {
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

        /// <summary>
        /// Registration is needed unless the order is an IOrder2 whose fulfiller has an application
        /// name, a version, a retailer id and an address with a country code; any missing piece
        /// requires it.
        /// </summary>
        protected override bool DeviceMustBeRegistered
        {
            get
            {
                // We must be registered if we do not know where the 
                // order is coming from.
                if (null == this.mOrder)
                {
                    return true;
                }

                // Orders are sent from either SOLRINEX clients versus external sources.
                // If it is the SOLRINEX software, then a registeration is not needed, 
                // as the SOLRINEX will have persisted the device attributes already in memory.
                IOrder2 fulfiller = this.mOrder as IOrder2;
                if (null == fulfiller)
                {
                    return true;
                }

                Fulfiller who = fulfiller.Fulfiller;
                if (null == who)
                {
                    return true;
                }

                // All these attributes of the Fulfiller class are needed.
                if (string.IsNullOrEmpty(who.ApplicationName))
                {
                    return true;
                }
                if (string.IsNullOrEmpty(who.ApplicationVersion))
                {
                    return true;
                }
                if (string.IsNullOrEmpty(who.RetailerId))
                {
                    return true;
                }
                if (null == who.Address )
                {
                    return true;
                }
                if (string.IsNullOrEmpty(who.Address.Country2Code))
                {
                    return true;
                }


                 return false;
            }
        }

        /// <summary>
        /// Each field comes from the fulfiller when it has that value and from configuration
        /// otherwise, so one request can mix both sources.
        /// </summary>
        private SOLRERIOOrderRequest NewSOLRERIOOrderRequest()
        {
            Fulfiller who = (this.mOrder is IOrder2) ? ((IOrder2)this.mOrder).Fulfiller : null;

            SOLRERIOOrderRequest request = new SOLRERIOOrderRequest();
            request.app = ApplicationName(who);
            request.app_version = ApplicationVersion(who);
            request.country = CountryCode(who);
            request.retailer = RetailerId(who);
           
            return request;
        }

        private string ApplicationName( Fulfiller fulfiller ){
            if(  null != fulfiller && ! string.IsNullOrEmpty(fulfiller.ApplicationName) )  {
                // Favor the fulfiller info
                return fulfiller.ApplicationName;
            }
            
            // Use what was registered with us
            return mConfig.ApplicationName;
        }

       
        private string ApplicationVersion(Fulfiller fulfiller)
        {
            if(  null != fulfiller && !string.IsNullOrEmpty(fulfiller.ApplicationVersion) ){
                // Favor the fulfiller info
                return fulfiller.ApplicationVersion;
            }

            // Use what was registered with us
            return mConfig.ApplicationVersion;
        }

        /// <summary>
        /// The fallback is the vendor id of the configured device location.
        /// </summary>
        private string RetailerId(Fulfiller fulfiller)
        {
             // Favor the fulfiller info
            if( null != fulfiller && ! string.IsNullOrEmpty( fulfiller.RetailerId) ){
                return fulfiller.RetailerId;
            }

            // Use what was registered with us
            return mConfig.DeviceLocation.VendorId;
         }

        /// <summary>
        /// The fulfiller's country is used only when both its address and its code are present.
        /// </summary>
        private string CountryCode(Fulfiller fulfiller)
        {
            // Favor the fulfiller info
            if (null != fulfiller && null != fulfiller.Address && !string.IsNullOrEmpty(fulfiller.Address.Country2Code))
            {
                return fulfiller.Address.Country2Code;
            }

            // Use what was registered with us
            return mConfig.DeviceLocation.DeviceAddress.Country2Code;
        }
    }

}
