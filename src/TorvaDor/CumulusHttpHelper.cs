/*
 * Reads the HTTP request property of the WCF message being handled on the current thread, and that
 * request's Authorization header. Both return null when there is no current call or no HTTP
 * request property, and the header read also returns null when the request is null.
 */
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace TorvaDor
{
   /// <summary>
   /// The HTTP request of the current WCF call and its headers.
   /// </summary>
   public static class CumulusHttpHelper
   {
      public static HttpRequestMessageProperty GetHttpRequest()
      {
         OperationContext context = OperationContext.Current;
         if ((context == null) || !context.IncomingMessageProperties.ContainsKey(HttpRequestMessageProperty.Name))
         {
            return null;
         }
         return context.IncomingMessageProperties[HttpRequestMessageProperty.Name] as HttpRequestMessageProperty;
      }

      public static string GetAuthorizationHeader(HttpRequestMessageProperty request)
      {
         return (request == null) ? null : request.Headers[HttpRequestHeader.Authorization];
      }
   }
}
