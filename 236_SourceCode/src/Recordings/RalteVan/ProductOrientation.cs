namespace Velneto.RetailPlatform.RalteVan
{
    /// <summary>
    /// How the pages of a product of a RalteVan order lie.
    /// </summary>
    public enum ProductOrientation
    {
        OrientationPortrait,
        OrientationLandscape
    }
}
