using System;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.RetailPlatform.OrderConverterInterfaces
{
    /// <summary>
    /// Reads an order file of an outside format (e.g. ISI XML) and turns it into a shopping cart or an order of business objects.
    /// </summary>
    public interface IOrderConverter
    {
        bool Init();
        long GetFileData(String pathname);
        long ValidateOrder();
        String OrderFilePath { get; }
        bool IsVendorIdModifier { get; set; }
        IShoppingCart CreateShoppingCart();
        bool AddToShoppingCart(IShoppingCart existingShoppingCart);
        int CreateOrder();
        int CreateOrderAndNotifyPCM();
        bool AddToOrder(IBusinessObj orderObject);
        bool PopulateOrder(int orderId);
        bool PreConvert(int orderID, IShoppingCart cart);
        void PostConvert(int orderID, IShoppingCart cart);
        String GetCustomData(String stringKey);
        void SetCustomData(String stringKey, String stringValue);
        bool GetPropertyValue(PROPERTY_KEYS propertyKey, out object propertyValue);
        bool SetPropertyValue(PROPERTY_KEYS propertyKey, object propertyValue);
        bool GetAttributeValue(string attributeKey, out object attributeValue);
        bool SetAttributeValue(string attributeKey, object attributeValue);
        string GetOnRampEnhanceMode();
        void SetOnRampEnhanceMode(String enhanceMode);
    }

    /// <summary>The later versions of <see cref="IOrderConverter"/> a converter supports; they add nothing its callers use.</summary>
    public interface IOrderConverter2 : IOrderConverter { }

    public interface IOrderConverter3 : IOrderConverter2 { }

    public interface IOrderConverter4 : IOrderConverter3 { }

    public interface IOrderConverter5 : IOrderConverter4 { }

    public interface IOrderConverter6 : IOrderConverter5 { }

    public interface IOrderConverter7 : IOrderConverter6 { }

    public interface IOrderConverter8 : IOrderConverter7 { }

    public interface IOrderConverter99 : IOrderConverter8 { }

    /// <summary>Checks that an order file belongs to the expected net and order.</summary>
    public interface IOrderValidator
    {
        bool Validate(String netId, String netOrderId);
    }
}
