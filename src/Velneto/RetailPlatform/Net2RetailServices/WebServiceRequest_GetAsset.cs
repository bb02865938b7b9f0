using System;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Net2RetailServices
{
	///////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Object for encapsulating web service request getAsset
	/// 
	/// Note that this object is reused each time. Before each call to MakeTheCall(), you
	/// *MUST* call each of the necessary set methods to set the parameters of the web service
	/// call. 
	/// </summary>
	///////////////////////////////////////////////////////////////////////////////
	internal class WebServiceRequest_GetAsset : WebServiceRequest
	{

		OrderServiceFS_v1_0.getAssetRequest1	mRequest;
		OrderServiceFS_v1_0.getAssetResponse		mResponse;
		string mNetId;


		///////////////////////////////////////////////////////////////////////////////
		/// <summary> Constructor for the WebServiceRequest_GetAsset object</summary>
		/// <param name="retailerId">required: retailer id from store's net2.cfg file</param>
		/// <param name="retailerStoreId">required: store id from store's net2.cfg file</param>
		/// <param name="orderId">required: The order id of the submitted order</param>
		/// <param name="assetId">required: The asset ID of the asset to retrieve</param>
		/// <param name="netId">the netId of the machine to check connectivity with. If null then just check connectivity with ds2</param>
		///////////////////////////////////////////////////////////////////////////////
		public WebServiceRequest_GetAsset(string retailerId, string retailerStoreId, string orderId,	string assetId, string netId):
			base(WebServiceRequestType.WAITABLE, "OrderServiceFS", netId,"OrderServiceFS.getAsset(\"{0}\",\"{1}\",\"{2}\",\"{3}\") [netid = \"{4}\"]", retailerId, retailerStoreId, orderId, assetId, netId)
		{
			mNetId = netId;

			// deal with orignalOrderId and redoCount if orderId is a NetOrderId:
			String originalOrderId;
			bool redoCountSpecified;
			int redoCount;
			BreakDownNetOrderId(orderId, out originalOrderId, out redoCountSpecified, out redoCount);

			// construct the request
			OrderServiceFS_v1_0.getAssetRequest req = new OrderServiceFS_v1_0.getAssetRequest();
			req.retailerId = retailerId;
			req.retailerStoreId = retailerStoreId;
			req.orderId = originalOrderId;
			req.redoCountSpecified = redoCountSpecified;
			req.redoCount = redoCount;
			req.assetId = assetId;

            // place in wrapper "request"
			mRequest = new OrderServiceFS_v1_0.getAssetRequest1();
			mRequest.getAssetRequest = req;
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
			OrderServiceFS_v1_0.getAssetResponse1 _getAssetResponse1 = wrapper.getAsset(mRequest);

			// Extract the response:
			if (_getAssetResponse1 == null)
			{
				Log.LogErr("Null getAssetResponse1 from OrderServiceFS.getAsset");
				return ResultCode.INTERNAL_ERROR;
			}

			mResponse = _getAssetResponse1.getAssetResponse;
			if (mResponse == null)
			{
				Log.LogErr("Null getAssetResponse from OrderServiceFS.getAsset");
				return ResultCode.INTERNAL_ERROR;
			}

			if (mResponse.assetData == null)
			{
				Log.LogErr("Null getAssetResponse.assetData from OrderServiceFS.getAsset");
				return ResultCode.INTERNAL_ERROR;
			}

            if (mResponse.mimeType == null)
			{
				Log.LogErr("Null getAssetResponse.mimeType from OrderServiceFS.getAsset");
				return ResultCode.INTERNAL_ERROR;
			}

			return ResultCode.SUCCESS;
		}

		///////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Get the asset data from the response (of the previous call to GetAsset.)
		/// </summary>
		/// <returns>
		/// a byte[] containing the asset
		/// </returns>
		///////////////////////////////////////////////////////////////////////////////
		public byte[] AssetData
		{
			get
			{
				if (mResponse == null)
					throw new Exception("Response from previous call to GetAsset is null");
				if (mResponse.assetData == null)
					throw new Exception("Response.assetData from previous call to GetAsset is null");

				return mResponse.assetData;
			}
		}

		///////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Get the mime type of the asset from the response (of the previous call to GetAsset.)
		/// </summary>
		/// <returns>
		/// a string containing the mime type
		/// </returns>
		///////////////////////////////////////////////////////////////////////////////
		public string MimeType
		{
			get
			{
				if (mResponse == null)
					throw new Exception("Response from previous call to GetAsset is null");
				if (mResponse.mimeType == null)
					throw new Exception("Response.mimeType from previous call to GetAsset is null");

				return mResponse.mimeType;
			}
		}

	} // class WebServiceRequest_GetAsset

} // namespace Velneto.RetailPlatform.Net2RetailServices
