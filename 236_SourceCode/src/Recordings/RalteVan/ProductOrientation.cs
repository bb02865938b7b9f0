namespace Velneto.RetailPlatform.RalteVan
{
    /// <summary>
    /// How the pages of a product of a RalteVan order lie.
    /// </summary>
    public enum ProductOrientation
    {
        OrientationPortrait,
        OrientationLandscape,
        // the spellings of the order's readers (242 GreetingCard, 011 CreateAtHomeProgressController, 301 ZaldanoProductInformationHelper)
        Portrait = OrientationPortrait,
        Landscape = OrientationLandscape
    }
}
