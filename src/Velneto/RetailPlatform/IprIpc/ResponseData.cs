/*
 * Serializable copy of an IInternetResponseData. The copying constructor takes over only
 * ResponseError, so Data and ResponseText stay null until set.
 */
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.InternetConnector;

namespace Velneto.RetailPlatform.IprIpc
{
    [Serializable]
    public class ResponseData : IInternetResponseData
    {
        public ResponseData()
        {
        }

        public ResponseData(IInternetResponseData source)
        {
            ResponseError = source.ResponseError;
        }

        public Dictionary<string, object> Data { get; set; }

        public Error ResponseError { get; set; }

        public string ResponseText { get; set; }
    }
}
