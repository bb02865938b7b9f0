using System;
using System.Text;
using Velneto.RetailPlatform.Config;


namespace Velneto.PM.AppObjects
{
    internal class NotificationCommon
    {
        // ------------------------------------
        // ---------- PUBLIC METHODS ----------
        // ------------------------------------

        public static string GetStoreId()
        {
            string storeId = Cfg.GetString("DeviceClientInfo", "StoreId", ""); // DT27496 -- Set default value to empty string; no store ID indicates that the kiosk was not configured at a store yet.
            return storeId;
        }

        public static string BuildErrorResponse(int errorCode, string message)
        {
            string errorResponse = string.Format("{{\"Error\":{0},\"Message\":\"{1}\"}}", errorCode, message);
            return errorResponse;
        }

        public static string MakeCloudServicesAuthorizationString(string user, string pass)
        {
            return "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + pass));
        }

        public static string GetMode()
        {
            return Cfg.GetString("ClerkNotificationService", "mode");
        }
    }
}
