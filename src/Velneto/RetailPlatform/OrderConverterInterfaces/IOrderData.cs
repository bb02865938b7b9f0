using System;

namespace Velneto.RetailPlatform.OrderConverterInterfaces
{
    /// <summary>
    /// What an order file says about its consumer, its products and its vendor.
    /// </summary>
    public interface IOrderData
    {
        String ConsumerAddress { get; }
        String ConsumerCity { get; }
        String ConsumerCountryCode { get; }
        String ConsumerDayPhone { get; }
        String ConsumerEmail { get; }
        String ConsumerFirstName { get; }
        String ConsumerID { get; }
        String ConsumerLastName { get; }
        String ConsumerNightPhone { get; }
        String ConsumerPostalCode { get; }
        String ConsumerState { get; }
        String[] ImageList { get; }
        int ProductCount(String productName);
        String[] ProductList { get; }
        String VendorOrder { get; }
    }

    /// <summary>More of what an order file says: where it comes from and how it is delivered.</summary>
    public interface IOrderDataEx : IOrderData
    {
        bool IsSOLVIVANOrder { get; }
        String NetBrand { get; }
        String DeliveryMethod { get; }
    }
}
