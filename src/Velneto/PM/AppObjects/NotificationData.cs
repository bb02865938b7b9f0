/*
 * Field-only classes whose public fields become JSON keys under their exact names and casing when
 * serialized. Every event request carries the four fields of EventRequestBaseData. The event kinds
 * add a Message and one nested payload object. That payload is created with the instance, so it is
 * never null on a new object and always appears as a nested JSON object.
 */
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The following classes define the JSON format of the clerk notification requests
    /// (events sent to the clerk app through the cloud, and the kiosk's registration info).
    /// </summary>
    public class NotificationData
    {
        public class EventRequestBaseData
        {
            public string KNumber;
            public string StoreId;
            public string Type;
            public string KPEXId;
        }

        public class EventBaseData : EventRequestBaseData
        {
            public string Message;
        }

        /// <summary>
        /// Adds nothing, so its JSON holds only the four base fields and no Message.
        /// </summary>
        public class ClearAllEventsData : EventRequestBaseData
        {
        }

        public class HelpData_t
        {
            public string HelpValue;
        }

        public class HelpEventData : EventBaseData
        {
            public HelpData_t HelpData = new HelpData_t();
        }

        public class ErrorData_t
        {
            public string ErrorCode;
            public string ErrorDeviceType;
            public string ErrorDeviceNum;
            public string ErrorSerialNum;
            public string ErrorDeviceDisplayText;
        }

        public class ErrorEventData : EventBaseData
        {
            public ErrorData_t ErrorData = new ErrorData_t();
        }

        public class AssembleData_t
        {
            public string Product;
            public string ProductIdentifier;
        }

        public class AssembleEventData : EventBaseData
        {
            public AssembleData_t AssembleData = new AssembleData_t();
        }

        public class ClerkActionData_t
        {
            public string Action;
            public string ActionItem;
            /// <summary>
            /// Created empty, so with no parameters it serializes as an empty JSON object rather
            /// than null.
            /// </summary>
            public Dictionary<string, string> ActionParameters = new Dictionary<string, string>();
        }

        public class ClerkActionEventData : EventBaseData
        {
            public ClerkActionData_t ClerkActionData = new ClerkActionData_t();
        }

        public class KioskInfo
        {
            public string storeName;
            public string storeAddr1;
            public string storeAddr2;
            public string storeCity;
            public string storeState;
            public string storePostalCode;
            public string storeId;
            public string storePhone;
            public string countryCode;
            public string kNumber;

            /// <summary>
            /// JavaScriptSerializer writes the public fields by name, so renaming a field here
            /// changes the key the receiving side sees. Unset fields are written as null rather
            /// than left out.
            /// </summary>
            public string ToJson()
            {
                return new JavaScriptSerializer().Serialize(this);
            }
        }
    }
}
