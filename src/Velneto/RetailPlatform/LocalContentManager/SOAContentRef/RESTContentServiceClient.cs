/*
 * Builds the WCF channel to the REST content service and passes the two package calls straight to
 * it. The parameterless constructor reads the address from the settings, and BindingFor turns that
 * address into the binding. BindingFor is shared with the authorization client, so both services
 * get the same size limits and the same https rule.
 */
using System;
using System.ServiceModel;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.RetailPlatform.LocalContentManager.SOAContentRef
{
    /// <summary>
    /// WCF client of the REST content service (the service the search starter packages come from). Its address comes
    /// from the settings (ContentService\RESTServices ContentServiceAddress); a binding over https is secured by transport.
    /// </summary>
    public class RESTContentServiceClient : ClientBase<IRESTContentService>
    {
        public const string CFG_KEY = @"ContentService\RESTServices";

        public RESTContentServiceClient()
            : this(Cfg.GetString(CFG_KEY, "ContentServiceAddress"))
        {
        }

        public RESTContentServiceClient(string remoteAddress)
            : base(BindingFor(remoteAddress, CFG_KEY + " ContentServiceAddress"), new EndpointAddress(remoteAddress))
        {
        }

        internal static BasicHttpBinding BindingFor(string address, string setting)
        {
            // An empty address fails here, when the client is constructed, rather than at its
            // first call. The message names the setting, e.g. "ContentService\RESTServices
            // ContentServiceAddress".
            if (string.IsNullOrEmpty(address))
                throw new InvalidOperationException("No service address in the settings (" + setting + ")");
            BasicHttpBinding binding = new BasicHttpBinding(address.StartsWith("https:", StringComparison.OrdinalIgnoreCase) ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None);
            // These limits are raised to int.MaxValue so that a large search starters package is
            // not rejected by the binding's much smaller default limits on message, array and
            // string size.
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            return binding;
        }

        public ContentServiceResponse GetCategorizedContentSearchStartersPkg(string submitterId, string countryCode, string ifModifiedSince)
        {
            return Channel.GetCategorizedContentSearchStartersPkg(submitterId, countryCode, ifModifiedSince);
        }

        public ContentServiceResponse GetCategorizedContentSearchStartersPkg2(string deviceId, string storeId, string retailerId, string applicationId, string countryCode, string lastUpdateToken)
        {
            return Channel.GetCategorizedContentSearchStartersPkg2(deviceId, storeId, retailerId, applicationId, countryCode, lastUpdateToken);
        }
    }
}
