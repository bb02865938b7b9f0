/*
 * Packs one progress report for an event: a completed count against a total, the request URL, its
 * ApiResponse and an optional extra object, all fixed by a constructor because every setter is
 * private.
 */
namespace Velneto.RetailPlatform.WebApp
{
    using System;

    public class ApiResponseProgressEventArgs : EventArgs
    {
        public ApiResponseProgressEventArgs(long numberCompleted, long numberTotal, string requestUrl, ApiResponse response)
        {
            NumberCompleted = numberCompleted;
            NumberTotal     = numberTotal;
            RequestUrl      = requestUrl;
            Response        = response;
        }

        /// <summary>
        /// Matches the four-argument constructor but also stores caller data; with the other
        /// constructor Data stays null.
        /// </summary>
        public ApiResponseProgressEventArgs(long numberCompleted, long numberTotal, string requestUrl, ApiResponse response, object data)
        {
            NumberCompleted = numberCompleted;
            NumberTotal     = numberTotal;
            RequestUrl      = requestUrl;
            Response        = response;
            Data            = data;
        }


        public long           NumberCompleted { get; private set; }

        public long           NumberTotal     { get; private set; }

        public string         RequestUrl      { get; private set; }

        public ApiResponse    Response        { get; private set; }

        public object         Data            { get; private set; }
    }
}
