using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

// The SOLRERIO storage service, version 1.0 (SOAP, document/literal), as the SOLRINEX agent (097) calls it: uploadAsset
// stores one asset (a picture file) of a registered order. Its address is the StorageServiceURL of the agent's settings.
namespace Velneto.RetailPlatform.SOLRINEX.StorageService
{
    [WebServiceBinding(Name = "StorageService_v1_0SoapBinding", Namespace = StorageService_v1_0.SERVICENS)]
    public partial class StorageService_v1_0 : SoapHttpClientProtocol
    {
        internal const string SERVICENS = "http://namespace.solrerio.velneto.com/service/v1_0/storage";

        [SoapDocumentMethod("uploadAsset", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("uploadAssetResponse", Namespace = SERVICENS)]
        public uploadAssetResponse uploadAsset([XmlElement("uploadAsset", Namespace = SERVICENS)] uploadAsset uploadAsset1)
        {
            object[] results = Invoke("uploadAsset", new object[] { uploadAsset1 });
            return (uploadAssetResponse)results[0];
        }
    }

    [Serializable]
    [XmlType(Namespace = StorageService_v1_0.SERVICENS)]
    public partial class uploadAsset
    {
        public string orderID;
        public string assetID;
        [XmlElement(DataType = "base64Binary")]
        public byte[] asset;
    }

    [Serializable]
    [XmlType(Namespace = StorageService_v1_0.SERVICENS)]
    public partial class uploadAssetResponse
    {
        public string status;
    }
}
