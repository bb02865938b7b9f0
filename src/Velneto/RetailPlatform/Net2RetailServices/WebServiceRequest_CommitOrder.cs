using System;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Net2RetailServices
{
	///////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Object for encapsulating web service request commitOrder
	/// 
	/// Note that this object is reused each time. Before each call to MakeTheCall(), you
	/// *MUST* call each of the necessary set methods to set the parameters of the web service
	/// call. 
	/// </summary>
	///////////////////////////////////////////////////////////////////////////////
	internal class WebServiceRequest_CommitOrder : WebServiceRequest
	{

		OrderServiceFS_v1_0.commitOrderRequest1	mRequest;
		OrderServiceFS_v1_0.commitOrderResponse		mResponse;
		string mNetId;


		///////////////////////////////////////////////////////////////////////////////
		/// <summary> Constructor for the WebServiceRequest_CommitOrder object</summary>
		/// <param name="retailerId">required: retailer id from store's net2.cfg file</param>
		/// <param name="retailerStoreId">required: store id from store's net2.cfg file</param>
		/// <param name="orderId">required: UUID order id for the submitted order</param>
		/// <param name="commitType">required: The commit type; CANCEL or SKIP</param>
		/// <param name="token">required: The token returned from the last insertOrder, replaceOrder, or uploadOrderData API call</param>
		/// <param name="netId">the netId of the machine to check connectivity with. If null then just check connectivity with ds2</param>
		///////////////////////////////////////////////////////////////////////////////
		public WebServiceRequest_CommitOrder(string retailerId, string retailerStoreId, string orderId,	string commitType, string token, string netId):
			base(WebServiceRequestType.WAITABLE, "OrderServiceFS", netId, "OrderServiceFS.commitOrder(\"{0}\",\"{1}\",\"{2}\",\"{3}\",\"{4}\") [netid = \"{5}\"]", retailerId, retailerStoreId, orderId, commitType, token, netId)
		{
			mNetId = netId;

			// deal with orignalOrderId and redoCount if orderId is a NetOrderId:
			String originalOrderId;
			bool redoCountSpecified;
			int redoCount;
			BreakDownNetOrderId(orderId, out originalOrderId, out redoCountSpecified, out redoCount);

			// construct the commitOrderRequest
			OrderServiceFS_v1_0.commitOrderRequest req = new OrderServiceFS_v1_0.commitOrderRequest();
			req.retailerId = retailerId;
			req.retailerStoreId = retailerStoreId;
			req.orderId = originalOrderId;
			req.redoCountSpecified = redoCountSpecified;
			req.redoCount = redoCount;
			req.commitType = commitType;
			req.token = token;

            // place in wrapper "request"
			mRequest = new OrderServiceFS_v1_0.commitOrderRequest1();
			mRequest.commitOrderRequest = req;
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
			OrderServiceFS_v1_0.commitOrderResponse1 _commitOrderResponse1 = wrapper.commitOrder(mRequest);

			// Extract the response:
			if (_commitOrderResponse1 == null)
			{
				Log.LogErr("Null commitOrderResponse1 from OrderServiceFS.commitOrder");
				return ResultCode.INTERNAL_ERROR;
			}

			mResponse = _commitOrderResponse1.commitOrderResponse;
			if (mResponse == null)
			{
				Log.LogErr("Null commitOrderResponse from OrderServiceFS.commitOrder");
				return ResultCode.INTERNAL_ERROR;
			}

            if (mResponse.token == null)
			{
                // if we don't have a returned token, use the requested token.
				string token = mRequest.commitOrderRequest.token;
				if ((token != null) && (token.Length > 0))
				{
					mResponse.token = token;
				}
				else
				{
					// the requested token was invalid
					Log.LogErr("Null commitOrderResponse.token from OrderServiceFS.commitOrder");
					return ResultCode.INTERNAL_ERROR;
				}
			}
			

			return ResultCode.SUCCESS;
		}

		public override IWebServiceRequest CommunicationCheckRequest(string netId)
		{
			return new WebServiceRequest_CheckServiceStatus_OrderServiceFS(netId);
		}

		///////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Get the token from the response (of the previous call to CommitOrder.)
		/// Note that the token always comes back, even for commitType CANCEL. 
		/// </summary>
		/// <returns>
		/// a string containing the token
		/// </returns>
		///////////////////////////////////////////////////////////////////////////////
		public string Token
		{
			get
			{
				if (mResponse == null)
					throw new Exception("Response from previous call to CommitOrder is null");
				if (mResponse.token == null)
					throw new Exception("Response.token from previous call to CommitOrder is null");

				return mResponse.token;
			}
		}

	} // class WebServiceRequest_CommitOrder

} // namespace Velneto.RetailPlatform.Net2RetailServices
