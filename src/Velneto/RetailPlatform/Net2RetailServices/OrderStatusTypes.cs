using System;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;

namespace Velneto.RetailPlatform.Net2RetailServices
{
    /// <summary>
    /// The order statuses the device reports to the order tracking services (the codes of the Net2Retail architecture guide).
    /// </summary>
    [DataContract]
    public enum OrderStatusCode
    {
        [EnumMember] DOWNLOAD_NOTIFY,
        [EnumMember] COMMITTED_TO_DOWNLOAD,
        [EnumMember] TRANSFER_STARTED,
        [EnumMember] TRANSFER_COMPLETE,
        [EnumMember] COMMITTED_TO_PRINT,
        [EnumMember] PREP_NOTIFY,
        [EnumMember] VALIDATED,
        [EnumMember] PICKUP_TIME_ESTIMATED,
        [EnumMember] FULFILLMENT_NOTIFY,
        [EnumMember] PRINTED,
        [EnumMember] PRINTED_WITH_FAILURES,
        [EnumMember] MAKE_OVER,
        [EnumMember] PACKAGED,
        [EnumMember] PICKED_UP,
        [EnumMember] PICKED_UP_FOR_SHIPMENT,
        [EnumMember] DELETED,
        [EnumMember] CANCELED,
        [EnumMember] COMPLETED_BUT_WAS_CANCELED,
        [EnumMember] REJECTED
    }

    /// <summary>
    /// The part of the device a status comes from; its first three letters start the status's detail code.
    /// </summary>
    [DataContract]
    public enum OrderStatusComponent
    {
        [EnumMember] CRB_CRIB,
        [EnumMember] FUL_FULFILLMENT,
        [EnumMember] OIS_ORDER_IMPORT_SOURCE
    }

    /// <summary>
    /// A named value sent with an order status; dates and numbers go as invariant (XML) strings.
    /// </summary>
    [DataContract]
    public class OrderStatusData
    {
        public OrderStatusData(string name, string value) { Name = name; Value = value; }
        public OrderStatusData(string name, DateTime value) : this(name, System.Xml.XmlConvert.ToString(value, System.Xml.XmlDateTimeSerializationMode.Local)) { }
        public OrderStatusData(string name, int value) : this(name, value.ToString(CultureInfo.InvariantCulture)) { }
        public OrderStatusData(string name, short value) : this(name, value.ToString(CultureInfo.InvariantCulture)) { }
        public OrderStatusData(string name, float value) : this(name, value.ToString(CultureInfo.InvariantCulture)) { }
        public OrderStatusData(string name, double value) : this(name, value.ToString(CultureInfo.InvariantCulture)) { }
        public OrderStatusData(string name, decimal value) : this(name, value.ToString(CultureInfo.InvariantCulture)) { }

        [DataMember]
        public string Name { get; private set; }

        [DataMember]
        public string Value { get; private set; }
    }

    /// <summary>
    /// A file sent with an order status. A status that must be delivered keeps its own copy of the file until it is sent.
    /// </summary>
    [DataContract]
    public class OrderStatusAttachment
    {
        public OrderStatusAttachment(string name, string path, string mimeType)
        {
            Name = name;
            Path = path;
            MimeType = mimeType;
        }

        /// <summary>
        /// A copy of the attachment in the file tempFileName.
        /// </summary>
        public OrderStatusAttachment(OrderStatusAttachment original, string tempFileName)
            : this(original.Name, tempFileName, original.MimeType)
        {
            File.Copy(Config.PathAccessor.Qualify(original.Path, true), tempFileName, true);
        }

        [DataMember]
        public string Name { get; private set; }

        [DataMember]
        public string Path { get; private set; }

        [DataMember]
        public string MimeType { get; private set; }

        [DataMember]
        public bool PathDeleted { get; private set; }

        public void DeletePath()
        {
            if (File.Exists(Path))
                File.Delete(Path);
            PathDeleted = true;
        }
    }

    /// <summary>
    /// What became of one order line: ordered and fulfilled quantities, where it went, the pages printed.
    /// </summary>
    [DataContract]
    public class ProductCompletionData
    {
        public ProductCompletionData(string orderLineId, string productCode, int qtyOrdered, int qtyFulfilled, string destination, bool includePagesPrinted, int pagesPrinted)
        {
            OrderLineId = orderLineId;
            ProductCode = productCode;
            QtyOrdered = qtyOrdered;
            QtyFulfilled = qtyFulfilled;
            Destination = destination;
            IncludePagesPrinted = includePagesPrinted;
            PagesPrinted = pagesPrinted;
        }

        [DataMember] public string OrderLineId { get; private set; }
        [DataMember] public string ProductCode { get; private set; }
        [DataMember] public int QtyOrdered { get; private set; }
        [DataMember] public int QtyFulfilled { get; private set; }
        [DataMember] public string Destination { get; private set; }
        [DataMember] public bool IncludePagesPrinted { get; private set; }
        [DataMember] public int PagesPrinted { get; private set; }
    }
}
