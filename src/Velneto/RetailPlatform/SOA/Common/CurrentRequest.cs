using System;
using System.ServiceModel.Web;

namespace Velneto.RetailPlatform.SOA.Common
{
    /// <summary>
    /// The REST request that the service is answering (its error responses name it).
    /// </summary>
    public static class CurrentRequest
    {
        /// <summary>The URI of the current request; null outside a request.</summary>
        public static Uri URI
        {
            get
            {
                WebOperationContext context = WebOperationContext.Current;
                UriTemplateMatch match = context == null ? null : context.IncomingRequest.UriTemplateMatch;
                return match == null ? null : match.RequestUri;
            }
        }
    }
}
