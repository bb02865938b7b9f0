// The client of the biometric ID service (RpBiometricIDServiceImpl.IBiometricIDServiceImpl, hosted by
// RpBiometricIDServiceImplHost), as a service reference generates it: its contract (collections as arrays), the
// document type and the fault of the service's data contracts, and the client class; the ID image is the schema's
// (BiometricIDServiceSchema.BiometricIDImage). The address comes from the endpoint of the caller's configuration.
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using BiometricIDServiceSchema;

namespace RpBiometricIDServiceImplRef.Types
{
    // The service's error classes; the REST layer names them by what they mean.
    [DataContract(Name = "BiometricIDErrorClass", Namespace = "http://schemas.datacontract.org/2004/07/RpBiometricIDServiceImpl")]
    public enum BiometricIDErrorClass
    {
        /// <summary>
        /// Numbered from 0 in order, so RESOURCE_NOT_FOUND is 1, BAD_INPUT 2 and INVALID_OPERATION
        /// 3; only these [EnumMember] names belong to the data contract.
        /// </summary>
        [EnumMember] INTERNAL_ERROR = 0,
        [EnumMember] RESOURCE_NOT_FOUND,
        [EnumMember] BAD_INPUT,
        [EnumMember] INVALID_OPERATION,
        /// <summary>
        /// Each alias has the same value as the member it names, so either name compares equal; for
        /// example ErrClassInvalid is 2, like BAD_INPUT. The aliases carry no [EnumMember], so they
        /// are not names in the contract.
        /// </summary>
        ErrClassInternal = INTERNAL_ERROR,
        ErrClassNotFound = RESOURCE_NOT_FOUND,
        ErrClassInvalid = BAD_INPUT,
        ErrClassInvalidDocument = INVALID_OPERATION,
    }

    [DataContract(Name = "BiometricIDImplError", Namespace = "http://schemas.datacontract.org/2004/07/RpBiometricIDServiceImpl")]
    public enum BiometricIDImplError
    {
        /// <summary>
        /// Counted on from 0, so INVALID_DOCUMENT_TYPE is 9 and INVALID_ROI is 14.
        /// </summary>
        [EnumMember] INTERNAL_ERROR = 0,
        [EnumMember] OFFLINE,
        [EnumMember] INVALID_BIOMETRICIDIMAGE_ID,
        [EnumMember] NOT_AUTHORIZED,
        [EnumMember] INVALID_COUNTRY_CODE,
        [EnumMember] INVALID_CONTENT_TYPE,
        [EnumMember] NO_DATA,
        [EnumMember] SIZE_VERIFICATION_FAILURE,
        [EnumMember] UPLOAD_FAILURE,
        [EnumMember] INVALID_DOCUMENT_TYPE,
        [EnumMember] INVALID_AGE_BRACKET_INDEX,
        [EnumMember] BIOMETRICIDIMAGE_NOT_FOUND,
        [EnumMember] UNRECOGNIZED_BIOMETRICIDIMAGE_ID,
        [EnumMember] UNACCEPTABLE_BIOMETRICIDIMAGE,
        [EnumMember] INVALID_ROI,
        /// <summary>
        /// ErrUnknown (-1) has no [EnumMember], so it is not a member of the data contract.
        /// </summary>
        ErrUnknown = -1,
    }

    /// <summary>
    /// Each operation declares this type in its FaultContract, so a fault the service sends reaches
    /// the caller as a FaultException&lt;BiometricIDImplFault&gt; whose Detail holds these four
    /// fields.
    /// </summary>
    [DataContract(Name = "BiometricIDImplFault", Namespace = "http://schemas.datacontract.org/2004/07/RpBiometricIDServiceImpl")]
    public class BiometricIDImplFault
    {
        [DataMember] public BiometricIDErrorClass ErrClass { get; set; }
        [DataMember] public BiometricIDImplError ErrCode { get; set; }
        [DataMember] public string Message { get; set; }
        [DataMember] public string ObjectId { get; set; }
    }

    /// <summary>
    /// The contract name and namespace are how the serializer matches this class to the service's
    /// document type; changing either breaks that mapping.
    /// </summary>
    [DataContract(Name = "BiometricIDDocumentType", Namespace = "http://schemas.datacontract.org/2004/07/Velneto.RetailPlatform.BiometricIDImage")]
    public class BiometricIDDocumentType
    {
        [DataMember] public string[] AgeBrackets { get; set; }
        [DataMember] public string CountryCode { get; set; }
        [DataMember] public string DocumentType { get; set; }
        [DataMember] public string LocalizedCountryName { get; set; }
        [DataMember] public string LocalizedDocumentName { get; set; }
    }

    /// <summary>
    /// ConfigurationName is the contract name that an endpoint in the caller's configuration must
    /// give, so that the constructors which read configuration can find that endpoint.
    /// </summary>
    [ServiceContract(Name = "IBiometricIDServiceImpl", Namespace = "http://tempuri.org/", ConfigurationName = "RpBiometricIDServiceImplRef.Types.IBiometricIDServiceImpl")]
    public interface IBiometricIDServiceImpl
    {
        [OperationContract]
        [FaultContract(typeof(BiometricIDImplFault))]
        Dictionary<string, BiometricIDDocumentType[]> AvailableDocumentTypes(string countryCode, string language);

        [OperationContract]
        [FaultContract(typeof(BiometricIDImplFault))]
        BiometricIDImage Create(string documentType, string countryCode, int ageBracketIndex, string resourceId);

        [OperationContract]
        [FaultContract(typeof(BiometricIDImplFault))]
        BiometricIDImage Update(string id, string documentType, string countryCode, int ageBracketIndex, string resourceId);

        /// <summary>
        /// maxWidth and maxHeight are unsigned, so a negative size cannot be passed; the bytes are
        /// returned as the service sends them.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(BiometricIDImplFault))]
        byte[] Preview(string id, uint maxWidth, uint maxHeight);

        [OperationContract]
        [FaultContract(typeof(BiometricIDImplFault))]
        string OrderBiometricID(string Id, int quantity, bool doOverride, string claimId);

        [OperationContract]
        [FaultContract(typeof(BiometricIDImplFault))]
        BiometricIDImage GetBiometricIDImage(string resourceId);
    }

    /// <summary>
    /// Each method forwards its arguments unchanged over the ClientBase channel and returns the
    /// service's answer. Communication errors and service faults come out of the call as
    /// exceptions. The client is IDisposable and should be closed when done.
    /// </summary>
    public class BiometricIDServiceImplClient : ClientBase<IBiometricIDServiceImpl>, IBiometricIDServiceImpl
    {
        /// <summary>
        /// Uses the one endpoint in configuration whose contract matches ConfigurationName; it
        /// throws if none match or if several do.
        /// </summary>
        public BiometricIDServiceImplClient() { }
        /// <summary>
        /// Uses the configured endpoint with this name.
        /// </summary>
        public BiometricIDServiceImplClient(string endpointConfigurationName) : base(endpointConfigurationName) { }
        /// <summary>
        /// Needs no configuration: the binding and address given are used as they are.
        /// </summary>
        public BiometricIDServiceImplClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }

        public Dictionary<string, BiometricIDDocumentType[]> AvailableDocumentTypes(string countryCode, string language)
        {
            return Channel.AvailableDocumentTypes(countryCode, language);
        }

        public BiometricIDImage Create(string documentType, string countryCode, int ageBracketIndex, string resourceId)
        {
            return Channel.Create(documentType, countryCode, ageBracketIndex, resourceId);
        }

        public BiometricIDImage Update(string id, string documentType, string countryCode, int ageBracketIndex, string resourceId)
        {
            return Channel.Update(id, documentType, countryCode, ageBracketIndex, resourceId);
        }

        public byte[] Preview(string id, uint maxWidth, uint maxHeight)
        {
            return Channel.Preview(id, maxWidth, maxHeight);
        }

        public string OrderBiometricID(string Id, int quantity, bool doOverride, string claimId)
        {
            return Channel.OrderBiometricID(Id, quantity, doOverride, claimId);
        }

        public BiometricIDImage GetBiometricIDImage(string resourceId)
        {
            return Channel.GetBiometricIDImage(resourceId);
        }
    }
}
