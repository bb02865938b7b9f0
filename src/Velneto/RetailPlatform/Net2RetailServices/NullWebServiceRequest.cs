using System.Runtime.Serialization;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    /// <summary>
    /// Subclass of WebServicerRequest that does nothing when it's WebServiceRequestWorker
    /// is executed.  Useful for unit testing etc.
    /// </summary>
    [DataContract]
    internal class NullWebServiceRequest : WebServiceRequest
    {
        public NullWebServiceRequest(WebServiceRequestType type, string serviceName, string netid, string description) : base(type, serviceName, netid, description)
        {
        }

        //Derived classes must override this to perform their web service call
        protected override ResultCode MakeTheCall()
        {
            return ResultCode.SUCCESS;
        }
    }
}
