namespace Velneto.RetailPlatform.ContentAccessor.WritableDesignsService
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The reply of the writable designs service: where the rendered design image is (a file:// URL).
    /// </summary>
    [DataContract(Name="RenderWritableDesignResponse", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.WritableDesignsService")]
    public class RenderWritableDesignResponse
    {
        [DataMember]
        public string URL { get; set; }
    }

    /// <summary>
    /// The fault detail of the writable designs service: what failed and why.
    /// </summary>
    [DataContract(Name="WritableDesignsServiceFault", Namespace="http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.WritableDesignsService")]
    public class WritableDesignsServiceFault
    {
        [DataMember]
        public WritableDesignsServiceError ErrCode { get; set; }

        [DataMember]
        public string Message { get; set; }
    }
}
