/*
 * Pairs an order id with one of five order lifecycle events; the enum carries data contract
 * attributes so that its members can be serialized by name.
 */
using System.Runtime.Serialization;

namespace Velneto.RetailPlatform.MessageServices
{
    /// <summary>
    /// This structure is just used to send notifications between the flowevents and the fulfillment tracker
    /// </summary>
    public class FlowNotification
    {

        #region enumerations
        [DataContract]
        public enum Event
        {
            [EnumMember]
            ORDER_STARTED,
            [EnumMember]
            PACKAGING_STARTED,
            [EnumMember]
            PACKAGING_COMPLETE,
            [EnumMember]
            ORDER_CANCELLING,
            [EnumMember]
            ORDER_COMPLETE
        }
	#endregion
        #region properties
        public Event EventType { get; set; }
    
        public int OrderId { get; set; }
        #endregion

        /// <summary>
        /// Both values are stored exactly as given, with no check on orderId, so zero or negative
        /// ids pass through unchanged.
        /// </summary>
        public FlowNotification(Event eventType, int orderId)
        {
            this.EventType = eventType;
            this.OrderId   = orderId;
        }
    }
}
