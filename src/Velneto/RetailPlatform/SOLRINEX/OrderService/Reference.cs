/*
 * Maps the service's request and response messages and the order document onto plain classes that
 * XmlSerializer reads and writes. Each client method hands one wrapper object to
 * SoapHttpClientProtocol.Invoke and casts the single result. With bare parameters the wrapper is
 * itself the body element, so its element name and namespace must match the service's schema
 * exactly. Message wrappers are qualified by the service namespace and every order document type
 * by the order namespace. Optional numbers use paired ...Specified flags that the serializer
 * consults but never writes, and the ISO code lists are enums whose member names are the exact XML
 * text.
 */
using System;
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

// The SOLRERIO order service, version 1.0 (SOAP, document/literal), as the SOLRINEX agent (097) calls it: its client
// (OrderService_v1_0: registerOrder, submitOrder) and the order document (Order: header, properties, addresses, order
// lines, assets) that ISIXml builds. Its address is the OrderServiceURL of the agent's settings (SOLRINEXConfiguration.URLs).
namespace Velneto.RetailPlatform.SOLRINEX.OrderService
{
    /// <summary>
    /// These are XML namespace names that qualify elements, not addresses that are called; changing
    /// either string stops the messages from matching the service's schema.
    /// </summary>
    internal static class Namespaces
    {
        internal const string ORDERNS = "http://namespace.solrerio.velneto.com/common/v1_0/order";
        internal const string SERVICENS = "http://namespace.solrerio.velneto.com/service/v1_0/order";
    }

    [WebServiceBinding(Name = "OrderService_v1_0SoapBinding", Namespace = Namespaces.SERVICENS)]
    public partial class OrderService_v1_0 : SoapHttpClientProtocol
    {
        /// <summary>
        /// With literal use and bare style, the registerOrder argument becomes the whole SOAP body
        /// element, named registerOrder in the service namespace, with no extra wrapper; the first
        /// string is the SOAPAction sent with the request.
        /// </summary>
        [SoapDocumentMethod("registerOrder", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("registerOrderResponse", Namespace = Namespaces.SERVICENS)]
        public registerOrderResponse registerOrder([XmlElement("registerOrder", Namespace = Namespaces.SERVICENS)] registerOrder registerOrder1)
        {
            // Invoke serializes the argument, posts it synchronously and returns the deserialized
            // response parts; with one return element the response is at index 0. SOAP faults and
            // transport failures surface as exceptions from this call.
            object[] results = Invoke("registerOrder", new object[] { registerOrder1 });
            return (registerOrderResponse)results[0];
        }

        [SoapDocumentMethod("submitOrder", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("submitOrderResponse", Namespace = Namespaces.SERVICENS)]
        public submitOrderResponse submitOrder([XmlElement("submitOrder", Namespace = Namespaces.SERVICENS)] submitOrder submitOrder1)
        {
            // Same pattern as registerOrder; the request carries nothing but an orderID string.
            object[] results = Invoke("submitOrder", new object[] { submitOrder1 });
            return (submitOrderResponse)results[0];
        }
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.SERVICENS)]
    public partial class registerOrder
    {
        /// <summary>
        /// The order document sits inside registerOrder but in the order namespace, so its element
        /// is qualified differently from its parent.
        /// </summary>
        [XmlElement(Namespace = Namespaces.ORDERNS)]
        public Order Order;
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.SERVICENS)]
    public partial class registerOrderResponse
    {
        /// <summary>
        /// Both values are plain strings; this class does not read or check the status, which is
        /// left to the caller.
        /// </summary>
        public string status;
        public string orderID;
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.SERVICENS)]
    public partial class submitOrder
    {
        public string orderID;
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.SERVICENS)]
    public partial class submitOrderResponse
    {
        public string status;
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    [XmlRoot(Namespace = Namespaces.ORDERNS, IsNullable = false)]
    public partial class Order
    {
        /// <summary>
        /// Header and Body are written as child elements, while ID, date, type and version are
        /// attributes of the Order element; field names keep the exact case used in the XML.
        /// </summary>
        public OrderHeader Header;
        public OrderBody Body;
        [XmlAttribute]
        public string ID;
        [XmlAttribute]
        public DateTime date;
        [XmlAttribute]
        public string type;
        [XmlAttribute]
        public string version;
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public partial class OrderHeader
    {
        public SourceServiceType SourceService;
        /// <summary>
        /// XmlArrayItem makes OrderHeaderDetails a container element with one Detail child per key
        /// and value pair.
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
        /// Item is typed object so the schema's choice can be held, but the mapping allows only
        /// LocaleTypeLocale3, written as a Locale3 element; assigning any other type makes
        /// serialization throw.
        /// </summary>
        [XmlElement("Locale3", typeof(LocaleTypeLocale3))]
        public object Item;
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = Namespaces.ORDERNS)]
    public partial class LocaleTypeLocale3
    {
        /// <summary>
        /// Both are enums, so their XML text is the member name, for example eng and USA.
        /// </summary>
        public Language3Type Language;
        public Country3Type Country;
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
        /// <summary>
        /// Addresses reuse the same LocaleType choice as the header's source service.
        /// </summary>
        public LocaleType Locale;
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public partial class OrderBody
    {
        /// <summary>
        /// Addresses, order lines and assets are each written as a container element holding
        /// Address, OrderLine or Asset children.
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
        /// <summary>
        /// Delivery items are wrapped the same way, as DeliveryItem children of a DeliveryDetails
        /// container.
        /// </summary>
        [XmlArrayItem("DeliveryItem", IsNullable = false)]
        public DeliveryItemType[] DeliveryDetails;
        public PaymentDetailsType PaymentDetails;
    }

    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public partial class OrderPricingType
    {
        /// <summary>
        /// SubTotal is written only when SubTotalSpecified is true; Total has no such flag and is
        /// always written, as 0 if never set.
        /// </summary>
        public decimal SubTotal;
        [XmlIgnore]
        public bool SubTotalSpecified;
        /// <summary>
        /// XmlElement rather than XmlArrayItem: each entry is a repeated Taxes element directly
        /// inside Pricing, with no container around them.
        /// </summary>
        [XmlElement("Taxes")]
        public OrderPricingTypeTaxes[] Taxes;
        public decimal Total;
        /// <summary>
        /// An attribute whose text is the enum member name; being a value type it is always
        /// written, so an unset currency goes out as the first member, AED.
        /// </summary>
        [XmlAttribute]
        public CurrencyType currency;
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = Namespaces.ORDERNS)]
    public partial class OrderPricingTypeTaxes
    {
        /// <summary>
        /// Type and Percentage are attributes and the amount is the element text; Percentage is
        /// dropped when PercentageSpecified is false. Example: Type VAT, Percentage 20 with its
        /// flag set and Value 3.40 give a Taxes element with both attributes and text 3.40.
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
        /// <summary>
        /// No Specified flag, so the date is always written, as DateTime.MinValue when it was never
        /// set.
        /// </summary>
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
        /// Quantity is a string, unlike the decimal amounts, so its number format is whatever the
        /// caller puts in.
        /// </summary>
        public string Quantity;
        public OrderLineTypeProductCode ProductCode;
        /// <summary>
        /// Unless ProductTypeSpecified is true no ProductType element is written, even though the
        /// field holds PRODUCT by default.
        /// </summary>
        public ProductTypeType ProductType;
        [XmlIgnore]
        public bool ProductTypeSpecified;
        [XmlElement("ProductAttributes")]
        public OrderLineTypeProductAttributes[] ProductAttributes;
        public PriceableType Priceable;
        /// <summary>
        /// AssetItem and ReferenceOrderLineID repeat directly inside the line, with no container
        /// element around them.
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
        /// Description is an attribute and the product code itself is the element text.
        /// </summary>
        [XmlAttribute]
        public string Description;
        [XmlText]
        public string Value;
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

    /// <summary>
    /// The member names are the XML text, PRODUCT or SERVICE.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public enum ProductTypeType
    {
        PRODUCT,
        SERVICE,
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
        /// The per-unit and line subtotal and per-unit total are each written only when their
        /// Specified flag is set, while Total is always written. Both tax lists repeat directly
        /// inside Pricing, each entry carrying its own Type and optional Percentage attributes.
        /// </summary>
        public decimal SubTotalEach;
        [XmlIgnore]
        public bool SubTotalEachSpecified;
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
        /// <summary>
        /// AssetURL repeats directly under Asset, one element per URL; AssetOriginal carries a file
        /// name and a format string.
        /// </summary>
        public string AssetID;
        public AssetTypeTypeOfAsset TypeOfAsset;
        [XmlElement("AssetURL")]
        public AssetTypeAssetURL[] AssetURL;
        public AssetOriginalType AssetOriginal;
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = Namespaces.ORDERNS)]
    public partial class AssetTypeTypeOfAsset
    {
        /// <summary>
        /// The asset type is written as the element's text only.
        /// </summary>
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

    /// <summary>ISO 639-2 language codes.</summary>
    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public enum Language3Type
    {
        /// <summary>
        /// Where two codes exist for one language both are members (fre and fra, ger and deu), so
        /// either spelling is read and written back as given. A code not in the list cannot be
        /// serialized or read.
        /// </summary>
        abk, ace, ach, ada, aar, afh, afr, afa, aka, akk, alb, sqi, ale, alg,
        tut, amh, apa, ara, arc, arp, arn, arw, arm, hye, art, asm, ast, ath,
        aus, map, ava, ave, awa, aym, aze, ban, bat, bal, bam, bai, bad, bnt,
        bas, bak, baq, eus, btk, bej, bel, bem, ben, ber, bho, bih, bik, bin,
        bis, nob, bos, bra, bre, bug, bul, bua, bur, mya, cad, car, spa, cat,
        cau, ceb, cel, cai, chg, cmc, cha, che, chr, nya, chy, chb, chi, zho,
        chn, chp, cho, zha, chu, chk, chv, cop, cor, cos, cre, mus, cpe, cpf,
        cpp, crp, scr, hrv, cus, cze, ces, dak, dan, day, del, din, div, doi,
        dgr, dra, dua, dut, nld, dum, dyu, dzo, efi, egy, eka, elx, eng, enm,
        ang, epo, est, ewe, ewo, fan, fat, fao, fij, fin, fiu, fon, fre, fra,
        frm, fro, fry, fur, ful, gaa, gla, glg, lug, gay, gba, gez, geo, kat,
        ger, deu, nds, gmh, goh, gem, kik, gil, gon, gor, got, grb, grc, gre,
        ell, grn, guj, gwi, hai, hau, haw, heb, her, hil, him, hin, hmo, hit,
        hmn, hun, hup, iba, ice, isl, ido, ibo, ijo, ilo, smn, inc, ine, ind,
        ina, ile, iku, ipk, ira, gle, mga, sga, iro, ita, jpn, jav, jrb, jpr,
        kab, kac, kal, kam, kan, kau, kaa, kar, kas, kaw, kaz, kha, khm, khi,
        kho, kmb, kin, kir, kom, kon, kok, kor, kos, kpe, kro, kum, kur, kru,
        kut, kua, lad, lah, lam, lao, lat, lav, lez, lim, lin, lit, loz, lub,
        lua, lui, smj, lun, luo, lus, ltz, mac, mkd, mad, mag, mai, mak, mlg,
        may, msa, mal, mlt, mnc, mdr, man, mni, mno, glv, mao, mri, mar, chm,
        mah, mwr, mas, myn, men, mic, min, mis, moh, mol, mkh, lol, mon, mos,
        mul, mun, nah, nau, nav, nbl, ndo, nap, nep, nia, nic, ssa, niu, non,
        nai, sme, nde, nor, nno, nub, nym, nyn, nyo, nzi, oci, oji, ori, orm,
        osa, oss, oto, pal, pau, pli, pam, pag, pan, pap, paa, per, fas, peo,
        phi, phn, pon, pol, por, pra, pro, pus, que, roh, raj, rap, rar, roa,
        rum, ron, rom, run, rus, sal, sam, smi, smo, sad, sag, san, sat, srd,
        sas, sco, sel, sem, scc, srp, srr, shn, sna, sid, sgn, bla, snd, sin,
        sit, sio, sms, den, sla, sfo, slk, slv, sog, som, son, snk, wen, nso,
        sot, sai, sma, suk, sux, sun, sus, swa, ssw, swe, syr, tgl, tah, tai,
        tgk, tmh, tam, tat, tel, ter, tet, tha, tib, bod, tig, tir, tem, tiv,
        tli, tpi, tkl, tog, ton, tsi, tso, tsn, tum, tup, tur, ota, tuk, tvl,
        tyv, twi, uga, uig, ukr, umb, und, urd, uzb, vai, ven, vie, vol, vot,
        wak, wal, wln, war, was, wel, cym, wol, xho, sah, yao, yap, yid, yor,
        ypk, znd, zap, zen, zul, zun,
        /// <summary>
        /// The @ prefix is needed because new is a C# keyword; the member is still written and read
        /// as new.
        /// </summary>
        @new,
    }

    /// <summary>ISO 3166-1 alpha-3 country codes.</summary>
    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public enum Country3Type
    {
        /// <summary>
        /// A country code in an incoming document that is not in this list makes deserialization
        /// throw.
        /// </summary>
        ABW, AFG, AGO, AIA, ALA, ALB, AND, ARE, ARG, ARM, ASM, ATA, ATF, ATG,
        AUS, AUT, AZE, BDI, BEL, BEN, BES, BFA, BGD, BGR, BHR, BHS, BIH, BLM,
        BLR, BLZ, BMU, BOL, BRA, BRB, BRN, BTN, BVT, BWA, CAF, CAN, CCK, CHE,
        CHL, CHN, CIV, CMR, COD, COG, COK, COL, COM, CPV, CRI, CUB, CUW, CXR,
        CYM, CYP, CZE, DEU, DJI, DMA, DNK, DOM, DZA, ECU, EGY, ERI, ESH, ESP,
        EST, ETH, FIN, FJI, FLK, FRA, FRO, FSM, GAB, GBR, GEO, GGY, GHA, GIB,
        GIN, GLP, GMB, GNB, GNQ, GRC, GRD, GRL, GTM, GUF, GUM, GUY, HKG, HMD,
        HND, HRV, HTI, HUN, IDN, IMN, IND, IOT, IRL, IRN, IRQ, ISL, ISR, ITA,
        JAM, JEY, JOR, JPN, KAZ, KEN, KGZ, KHM, KIR, KNA, KOR, KWT, LAO, LBN,
        LBR, LBY, LCA, LIE, LKA, LSO, LTU, LUX, LVA, MAC, MAF, MAR, MCO, MDA,
        MDG, MDV, MEX, MHL, MKD, MLI, MLT, MMR, MNE, MNG, MNP, MOZ, MRT, MSR,
        MTQ, MUS, MWI, MYS, MYT, NAM, NCL, NER, NFK, NGA, NIC, NIU, NLD, NOR,
        NPL, NRU, NZL, OMN, PAK, PAN, PCN, PER, PHL, PLW, PNG, POL, PRI, PRK,
        PRT, PRY, PSE, PYF, QAT, REU, ROU, RUS, RWA, SAU, SDN, SEN, SGP, SGS,
        SHN, SJM, SLB, SLE, SLV, SMR, SOM, SPM, SRB, SSD, STP, SUR, SVK, SVN,
        SWE, SWZ, SXM, SYC, SYR, TCA, TCD, TGO, THA, TJK, TKL, TKM, TLS, TON,
        TTO, TUN, TUR, TUV, TWN, TZA, UGA, UKR, UMI, URY, USA, UZB, VAT, VCT,
        VEN, VGB, VIR, VNM, VUT, WLF, WSM, YEM, ZAF, ZMB, ZWE,
    }

    /// <summary>ISO 4217 currency codes.</summary>
    [Serializable]
    [XmlType(Namespace = Namespaces.ORDERNS)]
    public enum CurrencyType
    {
        /// <summary>
        /// Members match by exact name, so case matters: USD is read, usd is not.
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
