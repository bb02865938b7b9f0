using System;
using System.IO;
using System.Messaging;
using System.Net;
using System.Text;
using System.Xml.Serialization;
using Velneto.RetailPlatform.Config;

namespace OrderStatusService
{
    /// <summary>
    /// An order's status as it waits in the order status service's message queue.
    /// </summary>
    public interface IOrderStatusMessage
    {
        string OrderId { get; set; }
        string Status { get; set; }
    }

    /// <summary>
    /// A status message that sends itself to the order status server.
    /// </summary>
    public interface IOrderStatusMessageNetwork
    {
        /// <summary>Uploads the message; true when the server took it (it leaves the queue).</summary>
        bool Upload();
    }

    /// <summary>
    /// An order's status: the XML body of a message in the order status queue (IncomingQueue reads it), posted to the
    /// order status server (the "\OrderStatusService\" settings: QueuePath, StatusURL).
    /// </summary>
    public class OrderStatusMessage : IOrderStatusMessage, IOrderStatusMessageNetwork
    {
        private const string CFG_KEY = "\\OrderStatusService\\";

        public string OrderId { get; set; }
        public string Status { get; set; }

        /// <summary>
        /// The order status queue (the QueuePath setting); createIfMissing makes it where it does not exist yet.
        /// </summary>
        public static MessageQueue GetQueue(bool createIfMissing)
        {
            string path = Cfg.GetString(CFG_KEY, "QueuePath", @".\private$\OrderStatus");
            if (createIfMissing && !MessageQueue.Exists(path))
            {
                return MessageQueue.Create(path);
            }
            return new MessageQueue(path);
        }

        // A StringWriter declares its XML utf-16; the body goes out as UTF-8 (text/xml; charset=utf-8) and says so.
        private sealed class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding
            {
                get { return Encoding.UTF8; }
            }
        }

        private string ToXml()
        {
            using (StringWriter sw = new Utf8StringWriter())
            {
                new XmlSerializer(typeof(OrderStatusMessage)).Serialize(sw, this);
                return sw.ToString();
            }
        }

        /// <summary>
        /// Posts the message's XML to the StatusURL setting. A refusal of the server comes back as its WebException.
        /// </summary>
        public bool Upload()
        {
            string url = Cfg.GetString(CFG_KEY, "StatusURL", "http://localhost:8080/OrderStatus");
            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                client.UploadData(url, "POST", Encoding.UTF8.GetBytes(ToXml()));
            }
            return true;
        }
    }
}
