/*
 * Gathers the order-wide details that sit beside the order lines: consumer, delivery, fulfillment,
 * messages, payment, pricing, promotions, vendor, and free key-value data.
 */
using System;

namespace Velneto.RetailPlatform.ISIXML
{
    /// <summary>
    /// An ISI XML order's OrderPropertiesType.
    /// </summary>
    [Serializable]
    public class OrderPropertiesType
    {
        public ConsumerDetailsType ConsumerDetails { get; set; }
        public DeliveryItemType[] DeliveryDetails { get; set; }
        public FulfillmentOptionsType FulfillmentOptions { get; set; }
        public MessageDetailType[] MessageDetailList { get; set; }
        /// <summary>
        /// Each entry is a pair of Key and Value strings.
        /// </summary>
        public ExtensibleDataType[] OrderPropertiesDetails { get; set; }
        public PaymentDetailsType PaymentDetails { get; set; }
        public OrderPricingType Pricing { get; set; }
        public PromotionType[] PromotionList { get; set; }
        public VendorDetailsType VendorDetails { get; set; }
    }
}
