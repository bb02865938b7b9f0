using System;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Net2RetailServices
{
	///////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Object for encapsulating web service request none other than CheckServiceStatus,
	/// for OrderServiceFS.
	/// 
	/// Note that this object is reused each time. Before each call to MakeTheCall(), you
	/// *MUST* call each of the necessary set methods to set the parameters of the web service
	/// call. 
	/// </summary>
	///////////////////////////////////////////////////////////////////////////////
	internal class WebServiceRequest_CheckServiceStatus_OrderServiceFS : WebServiceRequest
	{
		OrderServiceFS_v1_0.checkServiceStatusRequest mRequest;
		OrderServiceFS_v1_0.checkServiceStatusResponse mResponse;
		string mNetId;

		///////////////////////////////////////////////////////////////////////////////
		/// <summary> Constructor for the WebServiceRequest_CheckServiceStatus_OrderServiceFS object</summary>
		/// <param name="netId"> the netId of the machine to check connectivity with. If null then just check connectivity with ds2</param>
		///////////////////////////////////////////////////////////////////////////////
		public WebServiceRequest_CheckServiceStatus_OrderServiceFS(string netId):
			base (WebServiceRequestType.WAITABLE, "OrderServiceFS", netId, "OrderServiceFS.checkServiceStatus([netid = \"{0}\"]", netId)
		{
			mNetId = netId;
			mRequest = new OrderServiceFS_v1_0.checkServiceStatusRequest();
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
			OrderServiceFS_v1_0.checkServiceStatusResponse1 _checkServiceStatusResponse1 = new OrderServiceFS_v1_0.checkServiceStatusResponse1();
			_checkServiceStatusResponse1 = wrapper.checkServiceStatus(mRequest);

			// Extract the response:
			if (_checkServiceStatusResponse1 == null)
			{
				Log.LogErr("Null checkServiceStatusResponse1 from OrderServiceFS.checkServiceStatus");
				return ResultCode.INTERNAL_ERROR;
			}

			mResponse = _checkServiceStatusResponse1.checkServiceStatusResponse;
            if (mResponse == null)
			{
				Log.LogErr("Null checkServiceStatusResponse from OrderServiceFS.checkServiceStatus");
				return ResultCode.INTERNAL_ERROR;
			}

			return ResultCode.SUCCESS;
		}


	} // class WebServiceRequest_CheckServiceStatus_OrderServiceFS

} // namespace Velneto.RetailPlatform.Net2RetailServices
