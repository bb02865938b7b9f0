/*
 * Calls the device service through ASMX's SoapHttpClientProtocol. Each method hands its single
 * request object to Invoke, which serializes it with XmlSerializer as the whole SOAP body, posts
 * it to the Url the caller sets on the proxy and returns the deserialized answer. Request and
 * answer classes pair by name, and every answer has a status string beside its payload.
 * AddressType and LocaleType here are types of their own, in the device namespace, distinct from
 * the order service's types of the same names.
 */
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

// The SOLRERIO device service, version 1.0 (SOAP, document/literal), as the SOLRINEX device manager (097) calls it:
// registerDevice (the kiosk's credentials: the endpoints of the device, order and storage services), getDeviceInfo (the
// kiosk's vendor, outlet and address), getDeviceConfig (the agent's parameters). Its address is the agent's
// InitialContactURL setting.
namespace Velneto.RetailPlatform.SOLRINEX.DeviceService
{
    [WebServiceBinding(Name = "DeviceService_v1_0SoapBinding", Namespace = DeviceService_v1_0.SERVICENS)]
    public partial class DeviceService_v1_0 : SoapHttpClientProtocol
    {
        /// <summary>
        /// Used by the binding, by every method's element names and by every class below, so all
        /// messages share one namespace.
        /// </summary>
        internal const string SERVICENS = "http://namespace.solrerio.velneto.com/service/v1_0/device";

        /// <summary>
        /// The first argument is the SOAPAction header. ParameterStyle.Bare makes the parameter
        /// itself the body element, named by its XmlElement attribute, with no extra wrapper.
        /// </summary>
        [SoapDocumentMethod("registerDevice", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("registerDeviceResponse", Namespace = SERVICENS)]
        public registerDeviceResponse registerDevice([XmlElement("registerDevice", Namespace = SERVICENS)] registerDevice registerDevice1)
        {
            // results[0] is the one deserialized answer. A SOAP fault from the service is thrown
            // as SoapException and never reaches this line.
            object[] results = Invoke("registerDevice", new object[] { registerDevice1 });
            return (registerDeviceResponse)results[0];
        }

        [SoapDocumentMethod("getDeviceInfo", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("getDeviceInfoResponse", Namespace = SERVICENS)]
        public getDeviceInfoResponse getDeviceInfo([XmlElement("getDeviceInfo", Namespace = SERVICENS)] getDeviceInfo getDeviceInfo1)
        {
            object[] results = Invoke("getDeviceInfo", new object[] { getDeviceInfo1 });
            return (getDeviceInfoResponse)results[0];
        }

        [SoapDocumentMethod("getDeviceConfig", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("getDeviceConfigResponse", Namespace = SERVICENS)]
        public getDeviceConfigResponse getDeviceConfig([XmlElement("getDeviceConfig", Namespace = SERVICENS)] getDeviceConfig getDeviceConfig1)
        {
            object[] results = Invoke("getDeviceConfig", new object[] { getDeviceConfig1 });
            return (getDeviceConfigResponse)results[0];
        }
    }

    [Serializable]
    [XmlType(Namespace = DeviceService_v1_0.SERVICENS)]
    public partial class registerDevice
    {
        public string countryCode;
        public string deviceID;
        /// <summary>
        /// A bool has no Specified flag, so reRegister is always sent, as false by default.
        /// </summary>
        public bool reRegister;
    }

    [Serializable]
    [XmlType(Namespace = DeviceService_v1_0.SERVICENS)]
    public partial class registerDeviceResponse
    {
        public string status;
        public DeviceCredentials DeviceCredentials;
    }

    [Serializable]
    [XmlType(Namespace = DeviceService_v1_0.SERVICENS)]
    public partial class DeviceCredentials
    {
        public string DeviceServiceEndpoint;
        public string OrderServiceEndpoint;
        public string StorageServiceEndpoint;
    }

    [Serializable]
    [XmlType(Namespace = DeviceService_v1_0.SERVICENS)]
    public partial class getDeviceInfo
    {
        public string countryCode;
        public string deviceID;
    }

    [Serializable]
    [XmlType(Namespace = DeviceService_v1_0.SERVICENS)]
    public partial class getDeviceInfoResponse
    {
        public string status;
        public DeviceInfo DeviceInfo;
    }

    [Serializable]
    [XmlType(Namespace = DeviceService_v1_0.SERVICENS)]
    public partial class DeviceInfo
    {
        public string VendorID;
        public string VendorDescription;
        public string OutletID;
        public string OutletDescription;
        public AddressType Address;
    }

    [Serializable]
    [XmlType(Namespace = DeviceService_v1_0.SERVICENS)]
    public partial class AddressType
    {
        public string Address1;
        public string Address2;
        public string Address3;
        public string Area;
        public string City;
        public string State;
        public string ZipCode;
        public LocaleType Locale;
    }

    [Serializable]
    [XmlType(Namespace = DeviceService_v1_0.SERVICENS)]
    public partial class LocaleType
    {
        /// <summary>
        /// XmlElement with a type makes Item a typed choice. Only a LocaleLocale3 is written, as
        /// &lt;Locale3&gt;, and an object of any other type makes serialization fail.
        /// </summary>
        [XmlElement("Locale3", typeof(LocaleLocale3))]
        public object Item;
    }

    /// <summary>A locale by its ISO 639-2 language and ISO 3166-1 alpha-3 country codes.</summary>
    [Serializable]
    [XmlType(Namespace = DeviceService_v1_0.SERVICENS)]
    public partial class LocaleLocale3
    {
        public string Language;
        public string Country;
    }

    [Serializable]
    [XmlType(Namespace = DeviceService_v1_0.SERVICENS)]
    public partial class getDeviceConfig
    {
        public string countryCode;
        public string deviceID;
    }

    [Serializable]
    [XmlType(Namespace = DeviceService_v1_0.SERVICENS)]
    public partial class getDeviceConfigResponse
    {
        public string status;
        [XmlArrayItem("parameter", IsNullable = false)]
        public DeviceConfigParameter[] DeviceConfig;
    }

    [Serializable]
    [XmlType(Namespace = DeviceService_v1_0.SERVICENS)]
    public partial class DeviceConfigParameter
    {
        public string key;
        public string value;
    }
}
