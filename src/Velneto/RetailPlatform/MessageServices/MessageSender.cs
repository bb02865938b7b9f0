/*
 * Sends customer messages: e-mail over SMTP and text messages as a form POST to an SMS gateway.
 * Callers get the one shared instance through Instance and then call a send method. Each send
 * reads its settings again from Cfg under the same key, so changed settings apply to the next
 * message. Failures never escape as exceptions: missing settings and any thrown exception are
 * logged and returned as FAILURE.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Net.Mail;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.MessageServices
{
    /// <summary>
    /// The result of handing a message to the message sender.
    /// </summary>
    public enum StatusCode
    {
        SUCCESS,
        FAILURE
    }

    /// <summary>
    /// Sends a customer's messages: an e-mail through the SMTP server, a text message through the SMS
    /// gateway, both named in the settings under MessageServices\MessageSender.
    /// </summary>
    public class MessageSender
    {
        const string SETTINGS_KEY = @"MessageServices\MessageSender";

        /// <summary>
        /// Created lazily on first access to Instance, under mInstanceLock, so concurrent first
        /// callers share one instance.
        /// </summary>
        private static MessageSender mInstance = null;
        private static readonly object mInstanceLock = new object();
        private readonly LoggingHelper mLog = new LoggingHelper("MessageSender");

        private MessageSender()
        {
        }

        public static MessageSender Instance
        {
            get
            {
                // Every access takes the lock, not just the first one.
                lock (mInstanceLock)
                {
                    if (mInstance == null)
                    {
                        mInstance = new MessageSender();
                    }
                    return mInstance;
                }
            }
        }

        /// <summary>
        /// Posts the text message (fields "to" and "message") to the SMS gateway's URL.
        /// </summary>
        public StatusCode SendTextMsg(string phoneNumber, string message)
        {
            try
            {
                string gatewayUrl = Cfg.GetString(SETTINGS_KEY, "SmsGatewayUrl");
                // Without a gateway URL the method fails before any network call.
                if (string.IsNullOrEmpty(gatewayUrl))
                {
                    mLog.LogErr("SendTextMsg: no SmsGatewayUrl in {0}", SETTINGS_KEY);
                    return StatusCode.FAILURE;
                }
                using (WebClient client = new WebClient())
                {
                    NameValueCollection fields = new NameValueCollection();
                    fields["to"] = phoneNumber;
                    fields["message"] = message;
                    // UploadValues sends the fields form-urlencoded and ignores the response body;
                    // an HTTP error status throws, and that ends in FAILURE.
                    client.UploadValues(gatewayUrl, "POST", fields);
                }
                mLog.LogInfo("SendTextMsg: sent to {0}", phoneNumber);
                return StatusCode.SUCCESS;
            }
            catch (Exception ex)
            {
                mLog.LogErr("SendTextMsg to {0} failed: {1}", phoneNumber, ex.Message);
                return StatusCode.FAILURE;
            }
        }

        /// <summary>
        /// Sends the e-mail through the SMTP server, from the sender address of the settings.
        /// </summary>
        public StatusCode SendEmailMsg(string emailAddress, string subject, string message)
        {
            try
            {
                string server = Cfg.GetString(SETTINGS_KEY, "SmtpServer");
                if (string.IsNullOrEmpty(server))
                {
                    mLog.LogErr("SendEmailMsg: no SmtpServer in {0}", SETTINGS_KEY);
                    return StatusCode.FAILURE;
                }
                // Port 25 and a local sender address are used when the settings leave them out.
                int port = Cfg.GetInt(SETTINGS_KEY, "SmtpPort", 25);
                string from = Cfg.GetString(SETTINGS_KEY, "FromAddress", "kiosk@localhost");
                using (SmtpClient client = new SmtpClient(server, port))
                {
                    // A malformed address makes the MailMessage constructor throw, which is caught
                    // below as FAILURE.
                    client.Send(new MailMessage(from, emailAddress, subject, message));
                }
                mLog.LogInfo("SendEmailMsg: sent to {0}", emailAddress);
                return StatusCode.SUCCESS;
            }
            catch (Exception ex)
            {
                mLog.LogErr("SendEmailMsg to {0} failed: {1}", emailAddress, ex.Message);
                return StatusCode.FAILURE;
            }
        }
    }
}
