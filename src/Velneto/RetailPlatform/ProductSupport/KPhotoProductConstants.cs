namespace Velneto.RetailPlatform.ProductSupport
{
    /// <summary>
    /// Product constants of the kiosk: the destination of the kiosk's own thermal printer's products (DLX ProductDestination
    /// 'Local').
    /// </summary>
    public static class KPhotoProductConstants
    {
        public const string kThermalDestination = "Local";
    }
}
