namespace Velneto.RetailPlatform.OrderConverterInterfaces
{
    /// <summary>
    /// The properties an order converter can be given or asked for (see IOrderConverter.Get/SetPropertyValue).
    /// </summary>
    public enum PROPERTY_KEYS
    {
        MEDIA_TYPE,
        MEDIA_TYPE_ADDITIONAL_LIST,
        STRICT_INCOMING_PRODUCT_MAPPING,
        CLIENT_SPECIFIED_ORIGINATOR_FOR_LOOKING_UP_INCOMING_PRODUCT_VALUE
    }
}
