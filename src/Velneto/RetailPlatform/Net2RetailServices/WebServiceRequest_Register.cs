/*
 * Registers a device with the repository service and exposes what comes back: retailer and store
 * ids, a confirmation token and the store address. MakeTheCall gets its wrapper from the cache
 * under the BootstrapRepositoryService key rather than RepositoryService. It unwraps the reply,
 * rejects any reply that lacks a store address, and passes any returned credentials to
 * WebServiceWrapperCache. The read-only properties read the stored reply, so they are only
 * meaningful after MakeTheCall has returned SUCCESS. A communication check for this request is a
 * repository service-status request.
 */
using System;
using System.ServiceModel;
using Velneto.RetailPlatform.Net2RetailServices.RepositoryService_v1_0;

namespace Velneto.RetailPlatform.Net2RetailServices
{
   class WebServiceRequest_Register : WebServiceRequest
   {
      // members ...................................................................
      registerRequest1 mRequest;
      /// <summary>
      /// The unwrapped inner reply, set by MakeTheCall; every property below reads from it.
      /// </summary>
      registerResponse mResponse;

      // constructors ..............................................................

      public WebServiceRequest_Register( string submitterId,
                                         string country,
                                         string deviceType,
                                         bool   reRegister)
         : base(WebServiceRequestType.WAITABLE,
                "RepositoryService",
                null,
                "RepositoryService.register(\"{0}\",\"{1}\",\"{2}\",{3})",
                submitterId,
                country,
                deviceType,
                reRegister)
      {
         // The submitter, country, device type and reRegister flag are copied straight into the
         // request; reRegister also shows up unquoted in the base description.
         registerRequest r = new registerRequest();
         mRequest           = new registerRequest1();
         r.submitterId     = submitterId;
         r.country         = country;
         r.deviceType      = deviceType;
         r.reRegister      = reRegister;
         mRequest.registerRequest     = r;
      }

      #region Props

      /// <summary>
      /// These getters dereference mResponse with no null check, so reading them before a call, or
      /// after a null reply, throws a NullReferenceException.
      /// </summary>
      public string RetailerId        { get { return mResponse.retailerId; } }
      public string StoreId           { get { return mResponse.retailerStoreId; } }
      public string ConfirmationToken { get { return mResponse.confirmationToken; } }
      /// <summary>
      /// The address getters rely on MakeTheCall having checked that storeAddress and its Address
      /// are non-null before it returned SUCCESS.
      /// </summary>
      public string Address1          { get { return mResponse.storeAddress.Address.Address1; } }
      public string Address2          { get { return mResponse.storeAddress.Address.Address2; } }
      public string Address3          { get { return mResponse.storeAddress.Address.Address3; } }
      public string City              { get { return mResponse.storeAddress.Address.City; } }
      public string StateProvince     { get { return mResponse.storeAddress.Address.State; } }
      public string PostalCode        { get { return mResponse.storeAddress.Address.ZipCode; } }
      /// <summary>
      /// Country is the only property that does not throw when parts are missing; GetCountryCode
      /// returns an empty string instead.
      /// </summary>
      public string Country           { get { return GetCountryCode(mResponse); } }

      #endregion

      // main entry point ..........................................................

      public override IWebServiceRequest CommunicationCheckRequest(string netId)
      {
         // The netId argument is ignored, because this request does not use a net id.
         return new WebServiceRequest_CheckServiceStatus_Repository();
      }

      // helper methods .............................................................

      protected override ResultCode MakeTheCall()
      {
         // Get Wrapper
         string wrapperVersion;
         object wrapper;
         // The wrapper key differs from the RepositoryService key used by the other repository
         // requests, while the version check and client type below are the same.
         ResultCode rc = WebServiceWrapperCache.GetWrapper("BootstrapRepositoryService", null, out wrapper, out wrapperVersion);
         if (rc != ResultCode.SUCCESS)
            return rc;

         // Check wrapper version
         if (wrapperVersion != "v1_0")
            throw new System.Exception("Unsupported version of RepositoryService web API");

         // make the call
         RepositoryService_v1_0.RepositoryService_v1_0 repositoryService = (RepositoryService_v1_0.RepositoryService_v1_0)wrapper;
         // The reply comes in an outer wrapper, so both the wrapper and its inner reply must be
         // checked for null.
         RepositoryService_v1_0.registerResponse1 registerResponse1 = repositoryService.register(mRequest);
         if (registerResponse1 == null)
         {
            Log.LogErr("null registerResponse1 from RepositoryService.register");
            return ResultCode.INTERNAL_ERROR;
         }

         // validate results
         mResponse = registerResponse1.registerResponse;
         // mResponse has already been assigned when this check runs, so after a failure it can
         // hold a partial reply.
         if (mResponse == null)
         {
            Log.LogErr("null registerResponse from RepositoryService.register");
            return ResultCode.INTERNAL_ERROR;
         }

         // An address is required here so that the address properties can read it without null
         // checks.
         if (mResponse.storeAddress == null || mResponse.storeAddress.Address == null)
         {
            Log.LogErr("null storeAddress information in response from RepositoryService.register");
            return ResultCode.INTERNAL_ERROR;
         }

         // Credentials are optional in the reply; when present, the username and security key go
         // to the wrapper cache, with null for the third argument.
         if (mResponse.credentials != null)
         {
            WebServiceWrapperCache.UpdateRepositoryServiceCredentials(mResponse.credentials.username,
                                                                      mResponse.credentials.securityKey,
                                                                      null);
         }

         return ResultCode.SUCCESS;
      }

      /// <summary>
      /// Walks the reply's address chain and returns an empty string as soon as any link is null.
      /// </summary>
      private string GetCountryCode(registerResponse response)
      {
         if (response == null)
            return "";
         if (response.storeAddress == null)
            return "";
         if (response.storeAddress.Address == null)
            return "";
         if (response.storeAddress.Address.Locale == null)
            return "";
         if (response.storeAddress.Address.Locale.Item == null)
            return "";
         // The locale item is tried as LocaleLocale3 first and then as LocaleLocale2; both expose
         // a Country value.
         LocaleLocale3 l3 = response.storeAddress.Address.Locale.Item as LocaleLocale3;
         if (l3 != null)
         {
            return l3.Country.ToString();
         }
         else
         {
            LocaleLocale2 l2 = response.storeAddress.Address.Locale.Item as LocaleLocale2;
            if (l2 != null)
            {
               return l2.Country.ToString();
            }
         }
         // Reached when the item is of any other type, so an unknown locale shape gives "" rather
         // than an exception.
         return "";

      }

   }
}
