/*
 * Fetches a URL with an HTTP GET, asking for JSON when the request is HTTP, and returns the whole
 * response body as one string.
 */
using System;
using System.IO;
using System.Net;

namespace TorvaDor
{
   class MyWebClient: IDisposable
   {
      public string DownloadString(string url)
      {
         var request = System.Net.WebRequest.Create(url);
         request.Method = "GET";
         if (request is HttpWebRequest)
         {
            ((HttpWebRequest)request).Accept = "application/json";
         }

         using (var response = request.GetResponse())
         {
            using (var strm = response.GetResponseStream())
            {
               using (var reader = new System.IO.StreamReader(strm))
               {
                  return reader.ReadToEnd();
               }
            }
         }
      }

      /// <summary>
      /// Holds no resources, so there is nothing to release; each request is disposed inside
      /// DownloadString.
      /// </summary>
      public void Dispose()
      {
      }
   }
}
