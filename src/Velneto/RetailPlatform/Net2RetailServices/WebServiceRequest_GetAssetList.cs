using System;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Net2RetailServices
{
	///////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Object for encapsulating web service request getAssetList
	/// 
	/// Note that this object is reused each time. Before each call to MakeTheCall(), you
	/// *MUST* call each of the necessary set methods to set the parameters of the web service
	/// call. 
	/// </summary>
	///////////////////////////////////////////////////////////////////////////////
	internal class WebServiceRequest_GetAssetList : WebServiceRequest
	{

		OrderServiceFS_v1_0.getAssetListRequest1	mRequest;
		OrderServiceFS_v1_0.getAssetListResponse	mResponse;
		string mNetId;


		///////////////////////////////////////////////////////////////////////////////
		/// <summary> Constructor for the WebServiceRequest_GetAssetList object</summary>
		/// <param name="retailerId">required: retailer id from store's net2.cfg file</param>
		/// <param name="retailerStoreId">required: store id from store's net2.cfg file</param>
		/// <param name="orderId">required: The order id of the submitted order</param>
		/// <param name="netId">the netId of the machine to check connectivity with. If null then just check connectivity with ds2</param>
		///////////////////////////////////////////////////////////////////////////////
		public WebServiceRequest_GetAssetList(string retailerId, string retailerStoreId, string orderId, string netId):
			base(WebServiceRequestType.WAITABLE, "OrderServiceFS", netId, "OrderServiceFS.getAssetList(\"{0}\",\"{1}\",\"{2}\") [netid = \"{3}\"]", retailerId, retailerStoreId, orderId, netId)
		{
			mNetId = netId;

			// deal with orignalOrderId and redoCount if orderId is a NetOrderId:
			String originalOrderId;
			bool redoCountSpecified;
			int redoCount;
			BreakDownNetOrderId(orderId, out originalOrderId, out redoCountSpecified, out redoCount);

			// construct the request
			OrderServiceFS_v1_0.getAssetListRequest req = new OrderServiceFS_v1_0.getAssetListRequest();
			req.netId = netId;
			req.retailerId = retailerId;
			req.retailerStoreId = retailerStoreId;
			req.orderId = originalOrderId;
			req.redoCountSpecified = redoCountSpecified;
			req.redoCount = redoCount;

            // place in wrapper "request"
			mRequest = new OrderServiceFS_v1_0.getAssetListRequest1();
			mRequest.getAssetListRequest = req;
		}


		///////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// overload to support the async method from the base WebServiceRequest class
		/// </summary>
		/// <param name="netId">identifies the machine to check the connectivity with</param>
		/// <returns>IWebServiceRequest object</returns>
		///////////////////////////////////////////////////////////////////////////////
		public override IWebServiceRequest CommunicationCheckRequest(string netId)
		{
			return new WebServiceRequest_CheckServiceStatus_OrderServiceFS(netId);
		}


		///////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// This is an abstract method of the base class WebServiceRequest.  
		/// This method actually *makes* the call to the web service.  
		/// You *must* call all of the necessary set...() methods to set up the 
		/// parameters of the call before calling this method.
		/// This method will return the result set by the service. 
		/// </summary>
		/// <returns>
		/// Returns the result of the call.  NO_SERVICE: the web services could not be reached or returned 
		/// an exception. ERROR:  the services was reached but possibly it did not like the 
		/// call parameters - check the WebServiceRequest for result info (e.g. status, message). 
		/// SUCCESS: the service returned successfully - check WebServiceRequest for results (e.g. status, message). 
		/// INTERNAL_ERROR, WRONG_SERVICE_MODE will not be returned.
		/// </returns>
		///////////////////////////////////////////////////////////////////////////////
		protected override ResultCode MakeTheCall()
		{
			//////////////////////////////////////////
			// get the wrapper
			string version;
			object wrapperObject;
			ResultCode resultCode = WebServiceWrapperCache.GetWrapper(
				"OrderServiceFS", mNetId, out wrapperObject, out version);
			if (resultCode != ResultCode.SUCCESS)
				return resultCode;

			/////////////////////////
			/// Make the proper call based on version
			/// v1_0 so far
			if (version != "v1_0")
			{
				throw new  Exception("Unsupported version of OrderServiceFS web API");
            }

			OrderServiceFS_v1_0.OrderServiceFS_v1_0 wrapper = (OrderServiceFS_v1_0.OrderServiceFS_v1_0) wrapperObject;

			/////////////////////////
			// Make the call
			mResponse = wrapper.getAssetList(mRequest);

			// Extract the response:
			if (mResponse == null)
			{
				Log.LogErr("Null getAssetListResponse from OrderServiceFS.getAssetList");
				return ResultCode.INTERNAL_ERROR;
			}

			if (mResponse.getAssetListResponse1 == null)
			{
				Log.LogErr("Null Response.getAssetListResponse1 (asset list) from OrderServiceFS.getAssetList");
				return ResultCode.INTERNAL_ERROR;
			}

			return ResultCode.SUCCESS;
		}

		///////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Get the asset list from the response (of the previous call to GetAssetList.)
		/// </summary>
		/// <returns>
		/// an array of Asset objects
		/// </returns>
		///////////////////////////////////////////////////////////////////////////////
		public Asset[] AssetList
		{
			get
			{
				if (mResponse == null)
					throw new Exception("Response from previous call to GetAssetList is null");
				if (mResponse.getAssetListResponse1 == null)
					throw new Exception("Response.AssetList from previous call to GetAssetList is null");
				
				// convert the element of an array from responseAsset objects to wrapper Asset objects:
				OrderServiceFS_v1_0.getAssetListResponseAsset[] responseAssets = mResponse.getAssetListResponse1;
				Asset[] assets = new Asset[responseAssets.Length];
				
				for( int i = 0; i < responseAssets.Length; i++ )
				{
					assets[i] = new Asset();

					assets[i].AssetId = responseAssets[i].assetId;
					assets[i].Checksum = responseAssets[i].checksum;
					assets[i].ChecksumType = responseAssets[i].checksumType;
					assets[i].AssetTypeString = responseAssets[i].type == null ? "null" : responseAssets[i].type;
					assets[i].Type = Convert2AssetType(responseAssets[i].type);
					assets[i].Url = responseAssets[i].url;
				}
				
				return assets;
			}
		}

		///////////////////////////////////////////////////////////////////////////////
		/// <summary> convert the given assetType string response into enum AssetType</summary>
		///////////////////////////////////////////////////////////////////////////////
		private AssetType Convert2AssetType(string assetTypeStr)
		{
			try
			{
				// special case:  the response uses ORDER_XML for ORDER_MANIFEST type, but rdr follows emieis schema which uses the other string:
				if( assetTypeStr == "ORDER_XML" )
					return AssetType.ORDER_MANIFEST;
			
				// this conversion has worked for all other asset types
				return (AssetType) Enum.Parse(typeof(AssetType), assetTypeStr);
			}
			catch(Exception exception)
			{
				Log.LogException( exception, "Error converting asset type string \"{0}\" to AssetType", assetTypeStr == null ? "null" : assetTypeStr );
			}

			return AssetType.UNKNOWN;
		}
		

	} // class WebServiceRequest_GetAssetList

} // namespace Velneto.RetailPlatform.Net2RetailServices
