using System;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Net2RetailServices
{
	///////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Object for encapsulating web service request GetCommands
	/// 
	/// Note that this object is reused each time. Before each call to MakeTheCall(), you
	/// *MUST* call each of the necessary set methods to set the parameters of the web service
	/// call. 
	/// </summary>
	///////////////////////////////////////////////////////////////////////////////
	internal class WebServiceRequest_GetCommands : WebServiceRequest
	{

		RepositoryService_v1_0.getCommandsRequest1  mRequest;
		RepositoryService_v1_0.getCommandsResponse	mResponse;


		///////////////////////////////////////////////////////////////////////////////
		/// <summary> Constructor for the WebServiceRequest_GetCommands object</summary>
		/// <param name="submitterId">required: The submitter ID (MAC address) sent</param>
		/// <param name="country">required: The country where this kiosk is located. Format:  ISO 3166 three letter country code format.</param>
		///////////////////////////////////////////////////////////////////////////////
		public WebServiceRequest_GetCommands(string submitterId,
			string country):
			base(WebServiceRequestType.WAITABLE, "RepositoryService", null, 
			"RepositoryService.getCommands(\"{0}\",\"{1}\")", submitterId, country)
		{
			RepositoryService_v1_0.getCommandsRequest req = new RepositoryService_v1_0.getCommandsRequest();
			mRequest = new RepositoryService_v1_0.getCommandsRequest1();

			req.submitterId = submitterId;
			req.country = country;
			mRequest.getCommandsRequest = req;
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
			mResponse = wrapper.getCommands( mRequest );

			// Extract the response:
			if (mResponse == null)
			{
				Log.LogErr("Null getCommandsResponse from RepositoryService.getCommands");
				return ResultCode.INTERNAL_ERROR;
			}

			if (mResponse.getCommandsResponse1 == null)
			{
				Log.LogErr("Null getCommandsResponse.getCommandsResponse1 (command list) from RepositoryService.getCommands");
				return ResultCode.INTERNAL_ERROR;
			}

			return ResultCode.SUCCESS;
		}


		///////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// Get the command list from the response (of the previous call to GetCommands.) Note that this property does a copy which might
		/// be time consuming if the command list is large.
		/// </summary>
		/// <returns>
		/// an array of Command objects
		/// </returns>
		///////////////////////////////////////////////////////////////////////////////
		public virtual Command[] Commands
		{
			get
			{
				if (mResponse == null)
					throw new Exception("Response from previous call to GetCommands is null");
				if (mResponse.getCommandsResponse1 == null)
					throw new Exception("Response.getCommandsResponse1 (command list) from previous call to GetCommands is null");
				
				// copy the Repository array to the code command array:
				RepositoryService_v1_0.commandType[] webCommands = mResponse.getCommandsResponse1;
				Command[] commands = new Command[webCommands.Length];
				
				for( int i = 0; i < webCommands.Length; i++ )
				{
					commands[i] = new Command();

					commands[i].CommandName = webCommands[i].command;
					commands[i].CommandDetails = webCommands[i].commandDetails;
					commands[i].CommandId = webCommands[i].commandId;
					commands[i].NotifyResult = webCommands[i].notifyResult;
					commands[i].NotifyResultSpecified = webCommands[i].notifyResultSpecified;
					commands[i].Schedule = webCommands[i].schedule;
				}
				
				return commands;
			}

            internal set
			{
				//Do Nothing
			}
		}
	} // class WebServiceRequest_GetCommands

} // namespace Velneto.RetailPlatform.Net2RetailServices
