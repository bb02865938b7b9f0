using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml.Serialization;
using Newtonsoft.Json.Linq;
using Velneto.RetailPlatform.Instrumentation;
using OrderV2 = Velneto.RetailPlatform.SOLRERIOOrderServiceV2Ref.OrderServiceV2.Order;

namespace Velneto.RetailPlatform.SOLRERIOOrderService
{
    /// <summary>
    /// The status part of each answer of the SOLRERIO order service: code "OK" on success, else the error's code and text.
    /// </summary>
    [Serializable]
    public class SOLRERIOStatus
    {
        public string code;
        public string text;
    }

    /// <summary>
    /// The request that creates an order: the application and its version, the country (two letters), the retailer and
    /// the vendor's own order id.
    /// </summary>
    [Serializable]
    public class SOLRERIOOrderRequest
    {
        public string app;
        public string app_version;
        public string country;
        public string retailer;
        public string vendor_order_id;
    }

    /// <summary>
    /// The result of a created order: the order id the service gave it.
    /// </summary>
    [Serializable]
    public class SOLRERIOOrderResult
    {
        public string orderId;
    }

    /// <summary>
    /// The answer to the creation of an order: its status and result.
    /// </summary>
    [Serializable]
    public class SOLRERIOOrderResponse
    {
        public SOLRERIOStatus status;
        public SOLRERIOOrderResult result;
    }

    /// <summary>
    /// One asset of an order to upload: its id in the order manifest and the path of its file.
    /// </summary>
    [Serializable]
    public class SOLRERIOAssetRequest
    {
        public string id;
        public string path;
    }

    /// <summary>
    /// The calls of the SOLRERIO order service (v2, REST): create an order, upload its manifest and its assets, submit it.
    /// </summary>
    public interface IKDFSOrderService
    {
        string URL { get; set; }
        string UserId { get; set; }
        string Password { get; set; }
        string DeviceId { get; set; }

        SOLRERIOOrderResponse CreateOrder(SOLRERIOOrderRequest request);
        SOLRERIOStatus UploadOrderManifest(OrderV2 order);
        SOLRERIOStatus UploadOrderManifest(OrderV2 order, ref string orderManifest);
        SOLRERIOStatus UploadOrderAsset(string orderId, SOLRERIOAssetRequest asset);
        SOLRERIOStatus SubmitOrder(string orderId);
    }

    /// <summary>
    /// The client of the SOLRERIO order service (OrderService v2, REST) at URL (the RPZenriTia OrderService2RESTURL
    /// setting of the chosen server), signed in with UserId/Password (HTTP basic), the kiosk named by DeviceId.
    /// Each call is a POST whose JSON answer carries {"status": {"code", "text"}}.
    /// </summary>
    public class SOLRERIOOrderService : IKDFSOrderService
    {
        private const string ManifestNamespace = "http://namespace.solrerio.velneto.com/common/v2_4_1/order";

        private readonly ITraceLoggingHelper mLog;

        public SOLRERIOOrderService(ITraceLoggingHelper log)
        {
            mLog = log;
        }

        public string URL { get; set; }
        public string UserId { get; set; }
        public string Password { get; set; }
        public string DeviceId { get; set; }

        /// <summary>
        /// The body of the service's last error answer (an HTTP error status), else null.
        /// </summary>
        public string LastErrorResponseBody { get; private set; }

        /// <summary>
        /// Creates an order: POST {URL}/orders; the answer's result names the new order.
        /// </summary>
        public SOLRERIOOrderResponse CreateOrder(SOLRERIOOrderRequest request)
        {
            JObject answer = Post("orders", JObject.FromObject(request));
            SOLRERIOOrderResponse response = new SOLRERIOOrderResponse();
            response.status = StatusOf(answer);
            JObject result = answer["result"] as JObject;
            if (result != null)
            {
                response.result = new SOLRERIOOrderResult { orderId = (string)result["orderId"] };
            }
            return response;
        }

        public SOLRERIOStatus UploadOrderManifest(OrderV2 order)
        {
            string orderManifest = null;
            return UploadOrderManifest(order, ref orderManifest);
        }

        /// <summary>
        /// Uploads the order manifest (the order document as XML, given back in orderManifest) of the order the
        /// document names: POST {URL}/orders/{order.ID}/manifest.
        /// </summary>
        public SOLRERIOStatus UploadOrderManifest(OrderV2 order, ref string orderManifest)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(OrderV2), ManifestNamespace);
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, order);
                orderManifest = writer.ToString();
            }
            JObject body = new JObject();
            body["manifest"] = orderManifest;
            JObject answer = Post("orders/" + Uri.EscapeDataString(order.ID ?? "") + "/manifest", body);
            return StatusOf(answer);
        }

        /// <summary>
        /// Uploads one asset of the order, the file's content in base 64: POST {URL}/orders/{orderId}/assets.
        /// </summary>
        public SOLRERIOStatus UploadOrderAsset(string orderId, SOLRERIOAssetRequest asset)
        {
            JObject body = new JObject();
            body["id"] = asset.id;
            body["name"] = Path.GetFileName(asset.path);
            body["data"] = Convert.ToBase64String(File.ReadAllBytes(asset.path));
            JObject answer = Post("orders/" + Uri.EscapeDataString(orderId) + "/assets", body);
            return StatusOf(answer);
        }

        /// <summary>
        /// Releases the order that the service registered (its order id) for production: POST {URL}/orders/{orderId}/submit.
        /// </summary>
        public SOLRERIOStatus SubmitOrder(string orderId)
        {
            JObject answer = Post("orders/" + Uri.EscapeDataString(orderId) + "/submit", new JObject());
            return StatusOf(answer);
        }

        private static SOLRERIOStatus StatusOf(JObject answer)
        {
            JObject status = answer["status"] as JObject;
            if (status == null)
            {
                throw new InvalidDataException("The order service's answer has no status");
            }
            return new SOLRERIOStatus { code = (string)status["code"], text = (string)status["text"] };
        }

        private JObject Post(string path, JObject body)
        {
            if (String.IsNullOrEmpty(URL))
            {
                throw new InvalidOperationException("The order service's URL is not set");
            }
            string address = URL.TrimEnd('/') + "/" + path;
            if (mLog != null)
            {
                mLog.LogDebug("SOLRERIOOrderService: POST {0}", address);
            }
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(address);
            request.Method = "POST";
            request.ContentType = "application/json";
            request.Accept = "application/json";
            if (!String.IsNullOrEmpty(UserId))
            {
                request.Headers[HttpRequestHeader.Authorization] = "Basic " +
                    Convert.ToBase64String(Encoding.UTF8.GetBytes(UserId + ":" + (Password ?? "")));
            }
            if (!String.IsNullOrEmpty(DeviceId))
            {
                request.Headers["X-Device-Id"] = DeviceId;
            }
            byte[] content = Encoding.UTF8.GetBytes(body.ToString());
            request.ContentLength = content.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(content, 0, content.Length);
            }
            LastErrorResponseBody = null;
            HttpWebResponse answer;
            try
            {
                answer = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex)
            {
                if (ex.Response != null)
                {
                    using (StreamReader reader = new StreamReader(ex.Response.GetResponseStream(), Encoding.UTF8))
                    {
                        LastErrorResponseBody = reader.ReadToEnd();
                    }
                }
                throw;
            }
            using (HttpWebResponse response = answer)
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                string text = reader.ReadToEnd();
                if (mLog != null)
                {
                    mLog.LogDebug("SOLRERIOOrderService: answer {0}", text);
                }
                return JObject.Parse(text);
            }
        }
    }
}
