using System;
using System.ServiceModel.Web;

namespace Velneto.RetailPlatform.SOA.Common
{
    /// <summary>
    /// The base URI of a resource of a REST service: the service's address (of the current request), the resource
    /// collection and the resource's id, e.g. http://host:port/BiometricIDs/12.
    /// </summary>
    public static class BaseURI
    {
        public static string Get(string collection, string id)
        {
            WebOperationContext context = WebOperationContext.Current;
            UriTemplateMatch match = context == null ? null : context.IncomingRequest.UriTemplateMatch;
            string serviceAddress = match == null ? "" : match.BaseUri.ToString().TrimEnd('/');
            return serviceAddress + "/" + collection + "/" + Uri.EscapeDataString(id ?? "");
        }
    }
}
