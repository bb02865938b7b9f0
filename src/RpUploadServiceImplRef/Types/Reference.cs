// The client of the upload service (RpUploadServiceImpl.IUploadServiceImpl, hosted by RpUploadServiceImplHost), as a
// service reference generates it: its message contracts, its fault and the client class. The address comes from the
// endpoint of the caller's configuration, or is given.
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace RpUploadServiceImplRef.Types
{
    /// <summary>
    /// The contract name and namespace must match the service's so that fault details deserialize.
    /// EnumMember has no Value, so each member travels as its own name, and renaming one changes
    /// what is sent.
    /// </summary>
    [DataContract(Name = "ErrorClass", Namespace = "http://schemas.datacontract.org/2004/07/RpUploadServiceImpl")]
    public enum ErrorClass
    {
        [EnumMember] INTERNAL_ERROR,
        [EnumMember] RESOURCE_NOT_FOUND,
        [EnumMember] BAD_INPUT,
        [EnumMember] INVALID_OPERATION,
    }

    [DataContract(Name = "ErrorCode", Namespace = "http://schemas.datacontract.org/2004/07/RpUploadServiceImpl")]
    public enum ErrorCode
    {
        [EnumMember] INTERNAL_ERROR,
        [EnumMember] NOT_IMPLEMENTED,
        [EnumMember] INVALID_CONTENT_TYPE,
        [EnumMember] NO_DATA,
        [EnumMember] SIZE_VERIFICATION_FAILURE,
        [EnumMember] CHECKSUM_FAILURE,
        [EnumMember] UPLOAD_FAILURE,
    }

    /// <summary>
    /// The service returns this detail with a failed Upload. Because of the FaultContract on
    /// Upload, it reaches the caller as a FaultException carrying this type.
    /// </summary>
    [DataContract(Name = "UploadServiceImplFault", Namespace = "http://schemas.datacontract.org/2004/07/RpUploadServiceImpl")]
    public class UploadServiceImplFault
    {
        [DataMember] public ErrorClass ErrClass { get; set; }
        [DataMember] public ErrorCode ErrCode { get; set; }
        [DataMember] public string Message { get; set; }
        [DataMember] public string ObjectId { get; set; }
    }

    /// <summary>
    /// The ConfigurationName is the contract name that a configured endpoint must give for the
    /// parameterless and named-endpoint constructors to find it.
    /// </summary>
    [ServiceContract(ConfigurationName = "RpUploadServiceImplRef.Types.IUploadServiceImpl")]
    public interface IUploadServiceImpl
    {
        /// <summary>
        /// The Action and ReplyAction strings must equal the service's own. If they differ, the
        /// service cannot dispatch the request.
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/IUploadServiceImpl/Upload", ReplyAction = "http://tempuri.org/IUploadServiceImpl/UploadResponse")]
        [FaultContract(typeof(UploadServiceImplFault), Action = "http://tempuri.org/IUploadServiceImpl/UploadUploadServiceImplFaultFault", Name = "UploadServiceImplFault", Namespace = "http://schemas.datacontract.org/2004/07/RpUploadServiceImpl")]
        UploadResponse Upload(UploadRequest request);
    }

    /// <summary>
    /// Checksum, ContentType, IdOfResourceToReplace and SizeInBytes go as message headers. TheData
    /// is the only body member, which lets WCF send the body as a stream instead of buffering it.
    /// </summary>
    [MessageContract(WrapperName = "UploadRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class UploadRequest
    {
        [MessageHeader(Namespace = "http://tempuri.org/")] public string Checksum;
        [MessageHeader(Namespace = "http://tempuri.org/")] public string ContentType;
        [MessageHeader(Namespace = "http://tempuri.org/")] public string IdOfResourceToReplace;
        [MessageHeader(Namespace = "http://tempuri.org/")] public long SizeInBytes;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)] public Stream TheData;
    }

    /// <summary>
    /// The three results come back as body members in the order Id, ResourceType, URL.
    /// </summary>
    [MessageContract(WrapperName = "UploadResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class UploadResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)] public string Id;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)] public string ResourceType;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)] public string URL;
    }

    public class UploadServiceImplClient : ClientBase<IUploadServiceImpl>, IUploadServiceImpl
    {
        /// <summary>
        /// This constructor uses the endpoint in configuration whose contract is the
        /// ConfigurationName above, and ClientBase fails to build the channel if there is none.
        /// </summary>
        public UploadServiceImplClient() { }
        public UploadServiceImplClient(string endpointConfigurationName) : base(endpointConfigurationName) { }
        public UploadServiceImplClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }

        /// <summary>
        /// Explicit implementation: it sends the request over the channel, and a service fault
        /// comes out of this call as an exception.
        /// </summary>
        UploadResponse IUploadServiceImpl.Upload(UploadRequest request)
        {
            return Channel.Upload(request);
        }

        /// <summary>Uploads <paramref name="TheData"/>; answers the id of the resource made of it.</summary>
        public string Upload(string Checksum, string ContentType, string IdOfResourceToReplace, long SizeInBytes, Stream TheData, out string ResourceType, out string URL)
        {
            UploadRequest request = new UploadRequest { Checksum = Checksum, ContentType = ContentType, IdOfResourceToReplace = IdOfResourceToReplace, SizeInBytes = SizeInBytes, TheData = TheData };
            // The cast is needed because the explicit implementation can only be reached through
            // the interface. If it throws, the out values are never set.
            UploadResponse response = ((IUploadServiceImpl)this).Upload(request);
            ResourceType = response.ResourceType;
            URL = response.URL;
            return response.Id;
        }
    }
}
