using System;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Net2RetailServices
{
	///////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Object for encapsulating web service request ConfirmRegistration
	/// 
	/// Note that this object is reused each time. Before each call to MakeTheCall(), you
	/// *MUST* call each of the necessary set methods to set the parameters of the web service
	/// call. 
	/// </summary>
	///////////////////////////////////////////////////////////////////////////////
	internal class WebServiceRequest_ConfirmRegistration : WebServiceRequest
	{

		RepositoryService_v1_0.confirmRegistrationRequest1  mRequest;
		RepositoryService_v1_0.confirmRegistrationResponse	mResponse;


		///////////////////////////////////////////////////////////////////////////////
		/// <summary> Constructor for the WebServiceRequest_ConfirmRegistration object</summary>
		/// <param name="submitterId">The submitter ID (MAC address) sent</param>
		/// <param name="country">The country where this kiosk is located. Format:  ISO 3166 three letter country code format.</param>
		/// <param name="confirmationToken">The confirmation token sent</param>
		///////////////////////////////////////////////////////////////////////////////
		public WebServiceRequest_ConfirmRegistration(string submitterId, string country, 
													 string confirmationToken):
			base(WebServiceRequestType.WAITABLE, "RepositoryService", null, 
				"RepositoryService.confirmRegistration(\"{0}\",\"{1}\",\"{2}\")", submitterId, country, confirmationToken)
		{
			RepositoryService_v1_0.confirmRegistrationRequest req = new RepositoryService_v1_0.confirmRegistrationRequest();
			mRequest = new RepositoryService_v1_0.confirmRegistrationRequest1();

			req.submitterId = submitterId;
			req.country = country;
            req.confirmationToken = confirmationToken;
			mRequest.confirmRegistrationRequest = req;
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
			return new WebServiceRequest_CheckServiceStatus_Repository();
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
				"RepositoryService", null, out wrapperObject, out version);
			if (resultCode != ResultCode.SUCCESS)
				return resultCode;

			/////////////////////////
			/// Make the proper call based on version
			/// v1_0 so far
			if (version != "v1_0")
			{
				throw new  Exception("Unsupported version of RepositoryService web API");
			}

			RepositoryService_v1_0.RepositoryService_v1_0 wrapper = (RepositoryService_v1_0.RepositoryService_v1_0) wrapperObject;

			/////////////////////////
			// Make the call
			mResponse = wrapper.confirmRegistration( mRequest );

			// Extract the response:
			if (mResponse == null)
			{
				Log.LogErr("Null confirmRegistrationResponse from RepositoryService.confirmRegistration");
				return ResultCode.INTERNAL_ERROR;
			}

			return ResultCode.SUCCESS;
		}



	} // class WebServiceRequest_ConfirmRegistration

} // namespace Velneto.RetailPlatform.Net2RetailServices
