namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// The names of the metadata items that go into the order with a product's images (IHaveMetadataOnImageItems).
    /// </summary>
    public static class MetadataKeyNames
    {
        /// <summary>
        /// The full path name the product's export writes its file under, in place of the name the export would give it.
        /// </summary>
        public const string EXPORT_OVERRIDE_FILENAME = "ExportOverrideFilename";
    }
}
