namespace Velneto.RetailPlatform.ShoppingCart
{
    /// <summary>
    /// The names under which a task's state keeps the shopping cart's data of the task's products: the media type of
    /// the products (as the menu item's State media-type sets it) and their destination (State Destination).
    /// </summary>
    public static class ShoppingCartDataIDs
    {
        public const string DEVICE_MEDIA_TYPE = "media-type";
        public const string EXPORT_DESTINATION = "Destination";
    }
}
