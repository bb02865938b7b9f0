namespace Velneto.RetailPlatform.ProductSupport
{
    /// <summary>The product support's names that the screens compare a task's settings with.</summary>
    public static class ProductSupportStrings
    {
        /// <summary>The media type of the hot pack prints (011 FormComboLayoutController shows only them).</summary>
        public const string MEDIATYPE_HOTPACK = "hotpack";
    }
}
