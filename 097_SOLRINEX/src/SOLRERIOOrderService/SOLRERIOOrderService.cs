using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using Velneto.RetailPlatform.Instrumentation;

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
    /// The client of the SOLRERIO order service (OrderService v2, REST) at URL (the RPZenriTia OrderService2RESTURL
    /// setting of the chosen server), signed in with UserId/Password (HTTP basic), the kiosk named by DeviceId.
    /// Each call is a POST whose JSON answer carries {"status": {"code", "text"}}.
    /// </summary>
    public class SOLRERIOOrderService
    {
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
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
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
