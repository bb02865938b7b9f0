/*
 * Exports stored orders to remote order services, choosing one of several export state machines
 * per order. The exporter builds SOAP proxies for the v1 order and storage services, and a WCF
 * client for the v2 order service when its URL is set. Each ExportOrder call picks a state machine
 * from the order's fulfiller type and the configuration, runs ProcessOrder synchronously, and then
 * drops it. The v1 state machine registers the order, uploads its assets one per call and submits
 * it, recording progress and calling SaveState after each successful step. Status changes reach
 * subscribers through SendOrderStatusChange.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Specialized;
using System.Threading;
using System.Security.Cryptography;
using System.Text;
using System.Web.Services.Protocols;
using System.ServiceModel;

using Velneto.RetailPlatform.PersistentDataStructures;
using Velneto.RetailPlatform.Instrumentation;
using Velneto.RetailPlatform.ExternalInterfaceAgent;
using Velneto.RetailPlatform.SOLRINEX.StorageService;
using Velneto.RetailPlatform.SOLRINEX.OrderService;
using Velneto.RetailPlatform.SOLRERIOOrderServiceV2Ref.OrderServiceV2;

namespace Velneto.RetailPlatform.SOLRINEX
{
/// <summary>
/// The service clients are NonSerialized, so they are left out of whatever SaveState persists, and
/// a restored instance does not carry them.
/// </summary>
[Serializable]
internal class OrderExportStateMachine : OrderExportStateMachineBase 
{
	[NonSerialized]
	private OrderService_v1_0 mOrderService;
	[NonSerialized]
	private StorageService_v1_0 mStorageService;
 
    internal OrderExportStateMachine(SOLRINEXOrderExporter exporter, OrderService_v1_0 orderService, StorageService_v1_0 storageService, IOrder order) : base(exporter, order)
    {
        mOrderService = orderService;
        mStorageService = storageService;
    }

    /// <summary>
    /// A false result from the base check skips the remote call. On a good status the returned id
    /// is kept and the state moves to UPLOADING_ASSETS. A bad status leaves the state unchanged but
    /// still returns true. Only an exception returns false, after CheckForRetriableError has
    /// inspected it.
    /// </summary>
    protected override bool RegisterTheOrder()
    {
        if (!base.RegisterTheOrder())
        {
            return false;
        }

        registerOrder lRequest = new registerOrder();
        // The order is sent as the XML structures built by ISIXml, not as the IOrder object.
        lRequest.Order = ISIXml.GetXMLOrderStructures(mOrder);
        
        try
        {
        registerOrderResponse lResponse = mOrderService.registerOrder(lRequest); 

        if (NoError("registerOrder()", lResponse.status))
        {
            this.mSOLRINEXOrderId = lResponse.orderID;
            this.mExportOrderState = ExportOrderState.UPLOADING_ASSETS;
            SaveState();
        }
        }
        catch(Exception e)
        {
            CheckForRetriableError("registerOrder()", e);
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
        
        submitOrder lRequest = new submitOrder();
        // The id comes from the one stored by RegisterTheOrder, so registration must have
        // succeeded first.
        lRequest.orderID = this.mSOLRINEXOrderId;
        
        try
        {
            submitOrderResponse lResponse = this.mOrderService.submitOrder(lRequest); 

            if (NoError("submitOrder()", lResponse.status))
            {
                this.mExportOrderState = ExportOrderState.ORDER_SUBMITTED;
                // Subscribers get the Velneto order id with EXPORTED before the saved metadata for
                // this order is deleted.
                mExporter.SendOrderStatusChange(this.mVelnetoOrderId.ToString(), ExportOrderStatus.EXPORTED, null);
                OrderExportStateMachineBase.DeleteMetaData(this);
            }
        }
        catch(Exception e)
        {
            CheckForRetriableError("submitOrder()", e);
            return false;
        }
 
        return true;
    }

    /// <summary>
    /// Uploads one asset per call, chosen by mUploadedAssetCount. The count only advances on a good
    /// status, so a failed call sends the same asset again next time. Example: after two uploads
    /// the count is 2, so the next call reads asset 2 and sends the id "Asset_2".
    /// </summary>
    protected override bool UploadAsset()
    {
        if (!base.UploadAsset()) return false;
        try
        {
            uploadAsset lRequest = new uploadAsset();
            
            // The whole file is read into a byte array sized to the stream length.
            FileStream lStream = new FileStream(mOrder.GetAsset(mUploadedAssetCount).FullPathName, FileMode.Open, FileAccess.Read);
            lRequest.asset = new byte[lStream.Length];
            lStream.Read(lRequest.asset, 0, Convert.ToInt32(lStream.Length));
            lStream.Close();
            
            lRequest.assetID = "Asset_" + mUploadedAssetCount;
            lRequest.orderID = mSOLRINEXOrderId;
            
            // The config value is in seconds and the proxy timeout in milliseconds. For example,
            // 120 becomes 120000. It is set again before every upload.
            mStorageService.Timeout = mConfig.UploadAssetTimeoutInSeconds * 1000;

            uploadAssetResponse lResponse = mStorageService.uploadAsset(lRequest);
            if (NoError("uploadAsset()", lResponse.status))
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
}

/// <summary>
/// Derives from MarshalByRefObject so it can be used across application domains through a proxy.
/// </summary>
internal class SOLRINEXOrderExporter : MarshalByRefObject, Velneto.RetailPlatform.ExternalInterfaceAgent.IOrderExporter
{
	private const ExportOrderSupportedFeatures SUPPORTED_FEATURES = ExportOrderSupportedFeatures.ONLY_SUBMIT_VALIDATED_ORDERS | ExportOrderSupportedFeatures.TRACKS_EXPORTED_STATUS;
 
	public event ExportStatusHandler ExportOrderStatusChange;
	SOLRINEXConfiguration m_config;

	OrderService_v1_0 m_OrderService;
	StorageService_v1_0 m_StorageService;

	/// <summary>
	/// Stays null unless OrderService2URL is configured and non-empty.
	/// </summary>
	OrderService_v2_0Client m_OrderService2;	

	/// <summary>
	/// Holds only the state machine of the export in progress; it is reset to null after
	/// ProcessOrder returns.
	/// </summary>
	IOrderExportStateMachine m_stateMachine;
	
	public SOLRINEXOrderExporter()
	{    
	    m_config			= SOLRINEXConfiguration.Instance;
	    HybridDictionary lUrls		= m_config.URLs;
	    string lUrl;
	    
	    m_OrderService			= new OrderService_v1_0();
	    lUrl				= (string)lUrls[ "OrderServiceURL" ];
	    // An empty string keeps the proxy's built-in default URL.
	    if(lUrl != "")
	    {
		m_OrderService.Url		= lUrl;
	    }
	    m_OrderService.UseDefaultCredentials = true;

	    m_StorageService			= new StorageService_v1_0();
		lUrl					= (string)lUrls[ "StorageServiceURL" ];
		if (lUrl != "")
		{
		    m_StorageService.Url	= lUrl;
		}
	    m_StorageService.UseDefaultCredentials = true;
	    
	    lUrl = (string)lUrls["OrderService2URL"];
	    // Unlike the v1 URLs, this one is checked for both null and empty.
	    if (lUrl != null && lUrl.Length > 0)
	    {
	    	// The scheme decides security. An https URL gets transport security with Basic
	    	// credentials taken from the configuration. Any other URL gets no security and no
	    	// credentials.
	    	bool isHTTPS = lUrl.ToLower().StartsWith("https:");
			EndpointAddress address = new EndpointAddress(lUrl);
			BasicHttpBinding binding = new BasicHttpBinding();
			binding.MessageEncoding = WSMessageEncoding.Text;
			binding.TextEncoding = Encoding.UTF8;
			if (isHTTPS)
			{
				binding.Security.Mode = BasicHttpSecurityMode.Transport;
				binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;
			}
			else
			{
				binding.Security.Mode = BasicHttpSecurityMode.None;
			}
			m_OrderService2 = new OrderService_v2_0Client(binding, address);
			if (isHTTPS)
			{
				m_OrderService2.ClientCredentials.UserName.UserName = m_config.OrderService2Username;
				m_OrderService2.ClientCredentials.UserName.Password = m_config.OrderService2Password;
			}
	    }
	}

	/// <summary>
	/// Loads the order from the persistent store by its handle, then routes it. "net2retail" goes
	/// to the v2 machine and "hub" to the REST machine. Any other type uses REST only if
	/// UseOrderService2REST is set, else the v1 machine. Failures while loading or choosing are
	/// reported as ERROR with the exception under "EIAException". Exceptions from ProcessOrder are
	/// not caught here.
	/// </summary>
	public void ExportOrder(object persistentOrderHandle)
	{
         Logger.S_LogInfo("ExportOrder(" + (string)persistentOrderHandle + ")", true);
         try
         {
             IPersistentDataStore pds = PersistentDataStoreFactory.Instance;
             IOrder order = (IOrder)pds.ReadFromStore(persistentOrderHandle);
              switch (FulfillerType(order))
              {
                  case "net2retail": m_stateMachine = new OrderExportStateMachine2(this, m_OrderService2, order); break;
                  case "hub": m_stateMachine = new OrderExportStateMachineREST(this, order); break;
                  default:
                      if (m_config.UseOrderService2REST)
                      {
                          m_stateMachine = new OrderExportStateMachineREST(this, order);
                      }
                      else
                      {
                          m_stateMachine = new OrderExportStateMachine(this, m_OrderService, m_StorageService, order);
                      }
                      break;
              }
         }
         catch (Exception ex)
         {
             EIAException eia = new EIAException(EIAError.Undefined, "Failed to initiate order export!", ex);

             Logger.S_LogException(eia);
             HybridDictionary details = new HybridDictionary();
             details.Add("EIAException", eia);
             SendOrderStatusChange(persistentOrderHandle.ToString(), ExportOrderStatus.ERROR, details);
             return;
         }
         m_stateMachine.ProcessOrder();
	 	m_stateMachine = null;
	}

	/// <summary>
	/// Same routing as the handle overload, but the order is already in memory and must be castable
	/// to IOrder. The error report uses VelnetoOrderId, while the log line uses
	/// VelnetoExportOrderId.
	/// </summary>
	public void ExportOrder(IOrderToExport order)
	{
         Logger.S_LogInfo("ExportOrder(" + order.VelnetoExportOrderId + ")", true);
         try
         {
             switch (FulfillerType(order))
             {
                  case "net2retail": m_stateMachine = new OrderExportStateMachine2(this, m_OrderService2, (IOrder)order); break;
                  case "hub": m_stateMachine = new OrderExportStateMachineREST(this, (IOrder)order); break;
                  default:
				      if (m_config.UseOrderService2REST)
				      {
				          m_stateMachine = new OrderExportStateMachineREST(this, (IOrder)order);
				      }
				      else
				      {
				          m_stateMachine = new OrderExportStateMachine(this, m_OrderService, m_StorageService, (IOrder)order);
				      }
				      break;
				}
         }
         catch (Exception ex)
         {
             EIAException eia = new EIAException(EIAError.Undefined, "Failed to initiate order export!", ex);

             Logger.S_LogException(eia);
             HybridDictionary details = new HybridDictionary();
             details.Add("EIAException", eia);
             SendOrderStatusChange(order.VelnetoOrderId.ToString(), ExportOrderStatus.ERROR, details);
             return;
         }

		m_stateMachine.ProcessOrder();
		m_stateMachine = null;
	}

	public ExportOrderStatus GetOrderStatus(string velnetoExportOrderId)
	{
		throw (new Exception("The method or operation is not implemented."));
	}

	public ExportOrderSupportedFeatures SupportedFeatures
	{
		get
		{
			return SUPPORTED_FEATURES;
		}
	}

	/// <summary>
	/// Lower-cases the fulfiller type, so "Hub" gives "hub". It returns "unknown" when the order is
	/// not an IOrder2 or its fulfiller or type is null, which leads ExportOrder to its default
	/// branch.
	/// </summary>
	internal string FulfillerType<T>(T order) where T : class  // Note: it must be T so that it can be boxed
	{
		var o2 = order as IOrder2;
		if (o2 == null || o2.Fulfiller == null || o2.Fulfiller.type == null) return "unknown";
		return o2.Fulfiller.type.ToLower();
	}

	/// <summary>
	/// Packs the arguments in the order the handlers expect: id, status, details. Each subscriber
	/// is called separately through DynamicInvoke, so one that throws is logged and the rest still
	/// run.
	/// </summary>
	internal void SendOrderStatusChange(string velnetoOrderId, ExportOrderStatus status, HybridDictionary d)
	{
		// The event is null when nobody has subscribed, and then nothing is sent.
		if (ExportOrderStatusChange != null)
		{
			object[] lArgs = new object[3];
			lArgs[0] = velnetoOrderId;
			lArgs[1] = status;
			lArgs[2] = d;
			
			Delegate[] lDelegates = ExportOrderStatusChange.GetInvocationList();
			foreach (Delegate lDelegate in lDelegates)
			{
				try
				{
					lDelegate.DynamicInvoke(lArgs);
				}
				catch(Exception ex)
				{
					Logger.S_LogException(new Exception("Call to ExportStatusHandler delegate failed!", ex));
				}
			}		
		}
	}
	
	/// <summary>
	/// Like SendOrderStatusChange, but the caller supplies the argument array. It must match the
	/// handler parameters, or each invocation throws and is logged.
	/// </summary>
	internal void SendProgress(object[] args)
	{
		if (ExportOrderStatusChange != null)
		{
			Delegate[] lDelegates = ExportOrderStatusChange.GetInvocationList();
			foreach (Delegate lDelegate in lDelegates)
			{
				try
				{
					lDelegate.DynamicInvoke(args);
				}
				catch(Exception ex)
				{
					Logger.S_LogException(new Exception("Call to ExportStatusHandler delegate failed!", ex));
				}
			}		
		}
	}
	
	/// <summary>
	/// Only the v1 proxies are repointed; the v2 client keeps its address.
	/// </summary>
	internal void UpdateEndpointUrls(string orderServiceEndpoint, string storageServiceEndpoint)
	{
	    m_OrderService.Url = orderServiceEndpoint;
		m_StorageService.Url = storageServiceEndpoint;
    }
    
    /// <summary>
    /// A null lease means a remoting proxy to this object never expires.
    /// </summary>
    public override object InitializeLifetimeService()
    {
        return null;
    }
}
}
