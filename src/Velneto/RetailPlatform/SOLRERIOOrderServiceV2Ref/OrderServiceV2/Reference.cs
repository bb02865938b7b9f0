/*
 * Tells WCF how to call the SOAP order service and describes the order document it carries.
 * [XmlSerializerFormat] on the interface makes WCF serialize parameters and answers with
 * XmlSerializer, so the Xml* attributes on the classes below decide the XML on the wire. The
 * client adds no logic of its own: it forwards each call to the channel that ClientBase builds
 * from the binding and address given to its constructor. The order classes nest from Order through
 * Header and Body down to properties, lines and assets. The REST client in SOLRERIOOrderService
 * serializes the same Order class as its manifest.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Serialization;

// The SOLRERIO order service, version 2 (SOAP over basic HTTP, WCF), as the SOLRINEX agent (097) and the web app's
// order (275) call it: its client (OrderService_v2_0Client: registerOrder, uploadAsset, submitOrder; faults carry a
// FaultMessage) and the order document, version 2.4.1 (Order), that ISIXmlV2 and the web app build. Its address is the
// OrderService2URL of the agent's settings (SOLRINEXConfiguration.URLs).
namespace Velneto.RetailPlatform.SOLRERIOOrderServiceV2Ref.OrderServiceV2
{
    /// <summary>
    /// ORDERNS qualifies the order document's types, and SERVICENS qualifies the contract, its
    /// answer and its fault detail.
    /// </summary>
    internal static class Namespaces
    {
        /// <summary>
        /// The REST client's ManifestNamespace holds this same string.
        /// </summary>
        internal const string ORDERNS = "http://namespace.solrerio.velneto.com/common/v2_4_1/order";
        internal const string SERVICENS = "http://namespace.solrerio.velneto.com/service/v2_0/order";
    }

    /// <summary>
    /// ConfigurationName is the name an endpoint in a configuration file would use for this
    /// contract, but the shown constructor takes the binding and address directly.
    /// [XmlSerializerFormat] is what lets the Xml* attributes below shape the messages.
    /// </summary>
    [ServiceContract(Namespace = Namespaces.SERVICENS, ConfigurationName = "OrderServiceV2.IOrderService_v2_0")]
    [XmlSerializerFormat]
    public interface IOrderService_v2_0
    {
        /// <summary>Registers the order document; the answer's orderID names the order in the calls that follow.</summary>
        [OperationContract(Action = "registerOrder", ReplyAction = "*")]
        [FaultContract(typeof(FaultMessage), Action = "registerOrder", Name = "fault")]
        OrderServiceResponse registerOrder(Order Order);

        /// <summary>Stores one asset (a picture file) of a registered order.</summary>
        [OperationContract(Action = "uploadAsset", ReplyAction = "*")]
        [FaultContract(typeof(FaultMessage), Action = "uploadAsset", Name = "fault")]
        OrderServiceResponse uploadAsset(string orderID, string assetID, byte[] asset);

        /// <summary>Releases a registered order, its assets uploaded, for production.</summary>
        [OperationContract(Action = "submitOrder", ReplyAction = "*")]
        [FaultContract(typeof(FaultMessage), Action = "submitOrder", Name = "fault")]
        OrderServiceResponse submitOrder(string orderID);
    }

    public partial class OrderService_v2_0Client : ClientBase<IOrderService_v2_0>, IOrderService_v2_0
    {
        /// <summary>
        /// The caller supplies the binding and the address. ClientBase opens the channel on the
        /// first call, and the caller owns closing or aborting it.
        /// </summary>
        public OrderService_v2_0Client(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// A fault that the service sends with a FaultMessage detail reaches the caller as
        /// FaultException&lt;FaultMessage&gt;. Transport failures arrive as CommunicationException
        /// or TimeoutException.
        /// </summary>
        public OrderServiceResponse registerOrder(Order Order)
        {
            return Channel.registerOrder(Order);
        }

        /// <summary>
        /// The whole file goes as one byte[] parameter, which XmlSerializer writes as base64 text.
        /// The file therefore sits in memory in full and grows by about a third on the wire: a 3 MB
        /// picture becomes about 4 MB of text.
        /// </summary>
        public OrderServiceResponse uploadAsset(string orderID, string assetID, byte[] asset)
        {
            return Channel.uploadAsset(orderID, assetID, asset);
        }

        /// <summary>
        /// Takes the orderID from registerOrder's answer. Nothing here checks that the order's
        /// assets were uploaded first.
        /// </summary>
        public OrderServiceResponse submitOrder(string orderID)
        {
            return Channel.submitOrder(orderID);
        }
    }

    /// <summary>The answer of each call: status "OK" on success; registerOrder's orderID.</summary>
    [Serializable]
    [XmlType(Namespace = Namespaces.SERVICENS)]
    public partial class OrderServiceResponse
    {
        public string status;
        public string orderID;
    }

    /// <summary>The detail of the service's faults: DetailCode names the error (INTERNAL_ERROR may be retried).</summary>
    [Serializable]
    [XmlType(Namespace = Namespaces.SERVICENS)]
    public partial class FaultMessage
    {
        public string DetailCode;
        public string Description;
    }

    /// <summary>
    /// XmlSerializer writes an enum member's name as its XML value, so renaming or re-casing a
    /// member changes what the service receives. Unset, a type is written as Retail, the first
    /// member.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public enum OrderType
    {
        Retail,
        Hub,
        Lab,
        Kiosk,
        Production,
        Submitted,
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    [XmlRoot(Namespace = Namespaces.ORDERNS, IsNullable = false)]
    public partial class Order
    {
        /// <summary>
        /// Header and Body are written as child elements in this field order, and a null one is
        /// left out.
        /// </summary>
        public OrderHeader Header;
        public OrderBody Body;
        /// <summary>
        /// ID, date, type and version become attributes of the root Order element. The REST client
        /// also puts the URI-escaped ID into the manifest's address, where a null ID gives
        /// "orders//manifest".
        /// </summary>
        [XmlAttribute]
        public string ID;
        /// <summary>
        /// DateTime has no Specified flag, so date is always written as xs:dateTime; unset, it is
        /// DateTime.MinValue.
        /// </summary>
        [XmlAttribute]
        public DateTime date;
        [XmlAttribute]
        public OrderType type;
        [XmlAttribute]
        public string version;
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public partial class OrderHeader
    {
        public SourceServiceType SourceService;
        /// <summary>
        /// XmlArrayItem writes a wrapper &lt;OrderHeaderDetails&gt; holding one &lt;Detail&gt; per
        /// entry. A null array leaves out the wrapper, and IsNullable = false writes no element for
        /// a null entry.
        /// </summary>
        [XmlArrayItem("Detail", IsNullable = false)]
        public ExtensibleDataType[] OrderHeaderDetails;
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public partial class SourceServiceType
    {
        public ApplicationType Application;
        public LocaleType Locale;
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public partial class ApplicationType
    {
        public string Name;
        public string Version;
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public partial class ExtensibleDataType
    {
        public string Key;
        public string Value;
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public partial class LocaleType
    {
        /// <summary>
        /// country and language have no Specified flag, so both attributes are always written. An
        /// unset LocaleType writes country="AW" and language="aa", the first member of each enum.
        /// </summary>
        [XmlAttribute]
        public Country2Type country;
        [XmlAttribute]
        public Language2Type language;
        [XmlAttribute]
        public string locale;
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public partial class AddressType
    {
        public string AddressID;
        public string FirstName;
        public string Initial;
        public string Name;
        public string Address1;
        public string Address2;
        public string Address3;
        public string Area;
        public string City;
        public string State;
        public string ZipCode;
        public string Phone;
        public string Email;
        public LocaleType Locale;
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public partial class OrderBody
    {
        /// <summary>
        /// Each of the three lists gets a wrapper element with one named child per entry. For
        /// example, two addresses write
        /// &lt;AddressList&gt;&lt;Address&gt;…&lt;/Address&gt;&lt;Address&gt;…&lt;/Address&gt;&lt;/AddressList&gt;.
        /// </summary>
        public OrderPropertiesType OrderProperties;
        [XmlArrayItem("Address", IsNullable = false)]
        public AddressType[] AddressList;
        [XmlArrayItem("OrderLine", IsNullable = false)]
        public OrderLineType[] OrderLineList;
        [XmlArrayItem("Asset", IsNullable = false)]
        public AssetType[] AssetList;
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public partial class OrderPropertiesType
    {
        public OrderPricingType Pricing;
        public VendorDetailsType VendorDetails;
        public ConsumerDetailsType ConsumerDetails;
        [XmlArrayItem("DeliveryItem", IsNullable = false)]
        public DeliveryItemType[] DeliveryDetails;
        public PaymentDetailsType PaymentDetails;
        [XmlArrayItem("Detail", IsNullable = false)]
        public ExtensibleDataType[] OrderPropertiesDetails;
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public partial class OrderPricingType
    {
        /// <summary>
        /// XmlSerializer writes SubTotal only while SubTotalSpecified is true, so a SubTotal that
        /// is set while its flag stays false is dropped. Total has no flag and is always written,
        /// as 0 when unset, and currency is written as AED when unset.
        /// </summary>
        public decimal SubTotal;
        [XmlIgnore]
        public bool SubTotalSpecified;
        /// <summary>
        /// XmlElement on an array writes one &lt;Taxes&gt; element per entry straight under the
        /// pricing element, with no wrapper.
        /// </summary>
        [XmlElement("Taxes")]
        public OrderPricingTypeTaxes[] Taxes;
        public decimal Total;
        [XmlAttribute]
        public CurrencyType currency;
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = Namespaces.ORDERNS)]
    public partial class OrderPricingTypeTaxes
    {
        /// <summary>
        /// Type and Percentage become attributes and Value becomes the element's text. Type "VAT",
        /// Percentage 20 with PercentageSpecified true and Value 3.5 write &lt;Taxes Type="VAT"
        /// Percentage="20"&gt;3.5&lt;/Taxes&gt;. With the flag false, the Percentage attribute is
        /// left out.
        /// </summary>
        [XmlAttribute]
        public string Type;
        [XmlAttribute]
        public decimal Percentage;
        [XmlIgnore]
        public bool PercentageSpecified;
        [XmlText]
        public decimal Value;
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public partial class VendorDetailsType
    {
        public string VendorID;
        public string VendorOrderID;
        public VendorDetailsTypeVendorOutlet VendorOutlet;
        public string VendorUnitID;
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = Namespaces.ORDERNS)]
    public partial class VendorDetailsTypeVendorOutlet
    {
        public string OutletID;
        public string AddressID;
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public partial class ConsumerDetailsType
    {
        public string ConsumerID;
        public string ConsumerAddressID;
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public partial class DeliveryItemType
    {
        public string DeliveryItemID;
        public string DeliveryMethod;
        public DateTime CommittedDeliveryDate;
        public string DeliveryAddressID;
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public partial class PaymentDetailsType
    {
        public string PaymentMethod;
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public partial class OrderLineType
    {
        public string OrderLineID;
        /// <summary>
        /// Quantity is a string, so the XML carries whatever text is set, with no number check
        /// here.
        /// </summary>
        public string Quantity;
        public OrderLineTypeProductCode ProductCode;
        [XmlElement("AdditionalProductCode")]
        public OrderLineTypeAdditionalProductCode[] AdditionalProductCode;
        /// <summary>
        /// ProductType is written only while ProductTypeSpecified is true. Without the flag the
        /// line has no ProductType element, even when it is set explicitly.
        /// </summary>
        public ProductTypeType ProductType;
        [XmlIgnore]
        public bool ProductTypeSpecified;
        [XmlElement("ProductAttributes")]
        public OrderLineTypeProductAttributes[] ProductAttributes;
        public PriceableType Priceable;
        /// <summary>
        /// Each entry is written as its own
        /// &lt;AssetItem&gt;&lt;AssetID&gt;…&lt;/AssetID&gt;&lt;/AssetItem&gt;, with no wrapper.
        /// Body's AssetList, by contrast, has one.
        /// </summary>
        [XmlElement("AssetItem")]
        public AssetIDType[] AssetItem;
        [XmlElement("ReferenceOrderLineID")]
        public string[] ReferenceOrderLineID;
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = Namespaces.ORDERNS)]
    public partial class OrderLineTypeProductCode
    {
        /// <summary>
        /// Description becomes an attribute and Value becomes the text, as in &lt;ProductCode
        /// Description="…"&gt;code&lt;/ProductCode&gt;.
        /// </summary>
        [XmlAttribute]
        public string Description;
        [XmlText]
        public string Value;
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = Namespaces.ORDERNS)]
    public partial class OrderLineTypeAdditionalProductCode
    {
        [XmlAttribute]
        public string Type;
        [XmlText]
        public string ProductCode;
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = Namespaces.ORDERNS)]
    public partial class OrderLineTypeProductAttributes
    {
        public string Key;
        public string Value;
        public string ExtendedValue;
        public string Description;
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public enum ProductTypeType
    {
        Product,
        Service,
        Shipping,
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public partial class PriceableType
    {
        public PricingType Pricing;
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public partial class PricingType
    {
        /// <summary>
        /// SubTotalEach, TotalEach and SubTotal are written only while their Specified flags are
        /// true. Total has no flag and is always written.
        /// </summary>
        public decimal SubTotalEach;
        [XmlIgnore]
        public bool SubTotalEachSpecified;
        /// <summary>
        /// AdditionalTaxesEach and AdditionalTaxesTotal repeat without wrappers and are shaped like
        /// the order-level Taxes: the type and percentage are attributes and the amount is the
        /// text.
        /// </summary>
        [XmlElement("AdditionalTaxesEach")]
        public PricingTypeAdditionalTaxesEach[] AdditionalTaxesEach;
        public decimal TotalEach;
        [XmlIgnore]
        public bool TotalEachSpecified;
        public decimal SubTotal;
        [XmlIgnore]
        public bool SubTotalSpecified;
        [XmlElement("AdditionalTaxesTotal")]
        public PricingTypeAdditionalTaxesTotal[] AdditionalTaxesTotal;
        public decimal Total;
        [XmlAttribute]
        public CurrencyType currency;
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = Namespaces.ORDERNS)]
    public partial class PricingTypeAdditionalTaxesEach
    {
        [XmlAttribute]
        public string Type;
        [XmlAttribute]
        public decimal Percentage;
        [XmlIgnore]
        public bool PercentageSpecified;
        [XmlText]
        public decimal Value;
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = Namespaces.ORDERNS)]
    public partial class PricingTypeAdditionalTaxesTotal
    {
        [XmlAttribute]
        public string Type;
        [XmlAttribute]
        public decimal Percentage;
        [XmlIgnore]
        public bool PercentageSpecified;
        [XmlText]
        public decimal Value;
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public partial class AssetIDType
    {
        public string AssetID;
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public partial class AssetType
    {
        public string AssetID;
        public AssetTypeTypeOfAsset TypeOfAsset;
        /// <summary>
        /// Each AssetURL entry becomes its own element holding a &lt;URL&gt; child, with no
        /// wrapper.
        /// </summary>
        [XmlElement("AssetURL")]
        public AssetTypeAssetURL[] AssetURL;
        public AssetOriginalType AssetOriginal;
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = Namespaces.ORDERNS)]
    public partial class AssetTypeTypeOfAsset
    {
        [XmlText]
        public string Value;
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = Namespaces.ORDERNS)]
    public partial class AssetTypeAssetURL
    {
        public string URL;
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public partial class AssetOriginalType
    {
        public string FileName;
        public string FileFormat;
    }

    /// <summary>ISO 3166-1 alpha-2 country codes.</summary>
    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public enum Country2Type
    {
        /// <summary>
        /// Only these members can be written into LocaleType.country. Their names are the values on
        /// the wire, so the member order matters only for the numeric values, which the XML never
        /// shows.
        /// </summary>
        AW, AF, AO, AI, AX, AL, AD, AE, AR, AM, AS, AQ, TF, AG,
        AU, AT, AZ, BI, BE, BJ, BQ, BF, BD, BG, BH, BS, BA, BL,
        BY, BZ, BM, BO, BR, BB, BN, BT, BV, BW, CF, CA, CC, CH,
        CL, CN, CI, CM, CD, CG, CK, CO, KM, CV, CR, CU, CW, CX,
        KY, CY, CZ, DE, DJ, DM, DK, DO, DZ, EC, EG, ER, EH, ES,
        EE, ET, FI, FJ, FK, FR, FO, FM, GA, GB, GE, GG, GH, GI,
        GN, GP, GM, GW, GQ, GR, GD, GL, GT, GF, GU, GY, HK, HM,
        HN, HR, HT, HU, ID, IM, IN, IO, IE, IR, IQ, IS, IL, IT,
        JM, JE, JO, JP, KZ, KE, KG, KH, KI, KN, KR, KW, LA, LB,
        LR, LY, LC, LI, LK, LS, LT, LU, LV, MO, MF, MA, MC, MD,
        MG, MV, MX, MH, MK, ML, MT, MM, ME, MN, MP, MZ, MR, MS,
        MQ, MU, MW, MY, YT, NA, NC, NE, NF, NG, NI, NU, NL, NO,
        NP, NR, NZ, OM, PK, PA, PN, PE, PH, PW, PG, PL, PR, KP,
        PT, PY, PS, PF, QA, RE, RO, RU, RW, SA, SD, SN, SG, GS,
        SH, SJ, SB, SL, SV, SM, SO, PM, RS, SS, ST, SR, SK, SI,
        SE, SZ, SX, SC, SY, TC, TD, TG, TH, TJ, TK, TM, TL, TO,
        TT, TN, TR, TV, TW, TZ, UG, UA, UM, UY, US, UZ, VA, VC,
        VE, VG, VI, VN, VU, WF, WS, YE, ZA, ZM, ZW,
    }

    /// <summary>ISO 639-1 language codes (lower and upper case).</summary>
    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public enum Language2Type
    {
        aa, ab, ae, af, ak, am, an, ar, @as, av, ay, az, ba, be,
        bg, bh, bi, bm, bn, bo, br, bs, ca, ce, ch, co, cr, cs,
        cu, cv, cy, da, de, dv, dz, ee, el, en, eo, es, et, eu,
        fa, ff, fi, fj, fo, fr, fy, ga, gd, gl, gn, gu, gv, ha,
        he, hi, ho, hr, ht, hu, hy, hz, ia, id, ie, ig, ii, ik,
        io, @is, it, iu, ja, jv, ka, kg, ki, kj, kk, kl, km, kn,
        ko, kr, ks, ku, kv, kw, ky, la, lb, lg, li, ln, lo, lt,
        lu, lv, mg, mh, mi, mk, ml, mn, mr, ms, mt, my, na, nb,
        nd, ne, ng, nl, nn, no, nr, nv, ny, oc, oj, om, or, os,
        pa, pi, pl, ps, pt, qu, rm, rn, ro, ru, rw, sa, sc, sd,
        se, sg, si, sk, sl, sm, sn, so, sq, sr, ss, st, su, sv,
        sw, ta, te, tg, th, ti, tk, tl, tn, to, tr, ts, tt, tw,
        ty, ug, uk, ur, uz, ve, vi, vo, wa, wo, xh, yi, yo, za,
        zh, zu, AA, AB, AE, AF, AK, AM, AN, AR, AS, AV, AY, AZ,
        BA, BE, BG, BH, BI, BM, BN, BO, BR, BS, CA, CE, CH, CO,
        CR, CS, CU, CV, CY, DA, DE, DV, DZ, EE, EL, EN, EO, ES,
        ET, EU, FA, FF, FI, FJ, FO, FR, FY, GA, GD, GL, GN, GU,
        GV, HA, HE, HI, HO, HR, HT, HU, HY, HZ, IA, ID, IE, IG,
        II, IK, IO, IS, IT, IU, JA, JV, KA, KG, KI, KJ, KK, KL,
        KM, KN, KO, KR, KS, KU, KV, KW, KY, LA, LB, LG, LI, LN,
        LO, LT, LU, LV, MG, MH, MI, MK, ML, MN, MR, MS, MT, MY,
        NA, NB, ND, NE, NG, NL, NN, NO, NR, NV, NY, OC, OJ, OM,
        OR, OS, PA, PI, PL, PS, PT, QU, RM, RN, RO, RU, RW, SA,
        SC, SD, SE, SG, SI, SK, SL, SM, SN, SO, SQ, SR, SS, ST,
        SU, SV, SW, TA, TE, TG, TH, TI, TK, TL, TN, TO, TR, TS,
        TT, TW, TY, UG, UK, UR, UZ, VE, VI, VO, WA, WO, XH, YI,
        YO, ZA, ZH, ZU,
    }

    /// <summary>ISO 4217 currency codes.</summary>
    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public enum CurrencyType
    {
        /// <summary>
        /// Each name is the three-letter text written in a currency attribute. A currency not named
        /// here can't be written.
        /// </summary>
        AED, AFA, ALL, AMD, ANG, AOA, ARS, AUD, AWG, AZM, BAM, BBD, BDT, BGL,
        BHD, BIF, BMD, BND, BOB, BRL, BSD, BTN, BWP, BYR, BZD, CAD, CDF, CHF,
        CLP, CNY, COP, CRC, CUP, CVE, CYP, CZK, DJF, DKK, DOP, DZD, EEK, EGP,
        ERN, ETB, EUR, FJD, FKP, GBP, GEL, GGP, GHC, GIP, GMD, GNF, GTQ, GYD,
        HKD, HNL, HRK, HTG, HUF, IDR, ILS, IMP, INR, IQD, IRR, ISK, JEP, JMD,
        JOD, JPY, KES, KGS, KHR, KMF, KPW, KRW, KWD, KYD, KZT, LAK, LBP, LKR,
        LRD, LSL, LTL, LVL, LYD, MAD, MDL, MGF, MKD, MMK, MNT, MOP, MRO, MTL,
        MUR, MVR, MWK, MXN, MYR, MZM, NAD, NGN, NIO, NOK, NPR, NZD, OMR, PAB,
        PEN, PGK, PHP, PKR, PLN, PYG, QAR, ROL, RUR, RWF, SAR, SBD, SCR, SDD,
        SEK, SGD, SHP, SIT, SKK, SLL, SOS, SPL, SRG, STD, SVC, SYP, SZL, THB,
        TJR, TMM, TND, TOP, TRL, TTD, TVD, TWD, TZS, UAH, UGX, USD, UYU, UZS,
        VEB, VND, VUV, WST, XAF, XAG, XAU, XCD, XDR, XOF, XPD, XPF, XPT, YER,
        YUM, ZAR, ZMK, ZWD,
    }
}
