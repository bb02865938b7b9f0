/*
 * Fetches a store's details, its retailer ids and address fields, from the repository web service
 * for a submitter and country. The constructor builds the v1_0 request, MakeTheCall sends it
 * through the cached RepositoryService wrapper and keeps the inner response, and the StoreInfo
 * property flattens that response into a StoreInfo object. StoreInfo throws if no response has
 * been stored, so it is meant to be read after MakeTheCall succeeds. GetCountryCode supplies the
 * one field whose source can take more than one shape.
 */
using System;
using System.Linq;

using Velneto.RetailPlatform.Net2RetailServices.RepositoryService_v1_0;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    internal class WebServiceRequest_GetStoreInfo : WebServiceRequest
    {
        public WebServiceRequest_GetStoreInfo(string submitterId, string country)
            : base(WebServiceRequestType.WAITABLE, // This is a waitable request, not an updateable request
                    "RepositoryService",
                        null, // This request is not associated with any particular network, so no NetId
                        "RepositoryService.getStoreInfo(\"{0}\",\"{1}\")", submitterId, country)
        {
            // Create the base request structure
            RepositoryService_v1_0.getStoreInfoRequest req = new RepositoryService_v1_0.getStoreInfoRequest();

            // Wrap it in the version specific container
            mRequest = new RepositoryService_v1_0.getStoreInfoRequest1();

            req.submitterId = submitterId;
            req.country     = country;

            mRequest.getStoreInfoRequest = req;
        }

        public override IWebServiceRequest CommunicationCheckRequest(string netId)
        {
            // Connectivity is checked against the repository service; netId plays no part because
            // this request has no network.
            return new WebServiceRequest_CheckServiceStatus_Repository();
        }

        protected override ResultCode MakeTheCall()
        {
            string versionString;
            object theWrapper;
            ResultCode wcResult = WebServiceWrapperCache.GetWrapper("RepositoryService", null, out theWrapper, out versionString);
            if (wcResult != ResultCode.SUCCESS)
            {
                return wcResult;
            }

            switch (versionString)
            {
                case "v1_0":
                    RepositoryService_v1_0.RepositoryService_v1_0 theService = theWrapper as RepositoryService_v1_0.RepositoryService_v1_0;

                    // Here the service returns an outer wrapper, and the stored response is the
                    // object inside it; both levels are checked for null before SUCCESS is
                    // returned.
                    RepositoryService_v1_0.getStoreInfoResponse1 innerResponse = theService.getStoreInfo(mRequest);

                    if (innerResponse == null)
                    {
                        Log.LogErr("Null getStoreInfoResponse1 from RepositoryService.getStoreInfo");
                        return ResultCode.INTERNAL_ERROR;
                    }

                    mResponse = innerResponse.getStoreInfoResponse;

                    if (mResponse == null)
                    {
                        Log.LogErr("Null getStoreInfoResponse from RepositoryService.getStoreInfo");
                        return ResultCode.INTERNAL_ERROR;
                    }
                    break;

                default:
                    throw new Exception("Unsupported version of RepositoryService web API");
            }

            return ResultCode.SUCCESS;
        }

        public StoreInfo StoreInfo
        {
            get 
            {
                if (mResponse == null)
                    throw new Exception("Response from previous call to GetStoreInfo is null");

                // A new StoreInfo object is built on each read from the stored response values.
                StoreInfo result = new StoreInfo();

                result.RetailerId      = mResponse.retailerId;
                result.RetailerStoreId = mResponse.retailerStoreId;
                
                // The address fields are read directly from storeAddress.Address with no null
                // fallback, while the country code goes through GetCountryCode, which does guard
                // each level.
                result.Address1   = mResponse.storeAddress.Address.Address1;           
                result.Address2   = mResponse.storeAddress.Address.Address2;          
                result.Address3   = mResponse.storeAddress.Address.Address3;          
                result.Area       = mResponse.storeAddress.Address.Area;          
                result.City       = mResponse.storeAddress.Address.City;          
                result.Company    = mResponse.storeAddress.Address.Company;          
                result.CountryCode = GetCountryCode(mResponse.storeAddress);          
                result.Email      = mResponse.storeAddress.Address.Email;          
                result.FirstName  = mResponse.storeAddress.Address.FirstName;          
                result.Initial    = mResponse.storeAddress.Address.Initial;          
                result.LastName   = mResponse.storeAddress.Address.LastName;          
                result.Phone      = mResponse.storeAddress.Address.Phone;        
                result.Salutation = mResponse.storeAddress.Address.Salutation;          
                result.State      = mResponse.storeAddress.Address.State;          
                result.Title      = mResponse.storeAddress.Address.Title;          
                result.ZipCode    = mResponse.storeAddress.Address.ZipCode;

                return result;
            }
        }

        /// <summary>
        /// Returns the country from whichever locale class the address holds, or an empty string
        /// when any link in the chain is null or the item is of neither class.
        /// </summary>
        string GetCountryCode(AddressType address)
        {
            // Unknown values did not exist in this web service prior to 1.3, so they are handled here:
            if (address            == null) return ""; 
            if (address.Address    == null) return ""; 
            if (address.Address.Locale == null) return "";
            if (address.Address.Locale.Item == null) return "";

            // Each known locale class is tried with an as cast; a failed cast gives null and falls
            // through to the next test.
            LocaleLocale3 oneType = address.Address.Locale.Item as LocaleLocale3;
            if (oneType != null)
                return oneType.Country.ToString();

            LocaleLocale2 otherType = address.Address.Locale.Item as LocaleLocale2;
            if (otherType != null)
                return otherType.Country.ToString();

            return "";
        }

        //
        // Instance data
        //
        private RepositoryService_v1_0.getStoreInfoRequest1   mRequest;
        /// <summary>
        /// Holds the inner response unwrapped by MakeTheCall; it stays null until a call receives a
        /// non-null inner response.
        /// </summary>
        private RepositoryService_v1_0.getStoreInfoResponse   mResponse;
    }
}
