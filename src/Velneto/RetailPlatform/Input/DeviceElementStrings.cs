namespace Velneto.RetailPlatform.Input
{
    /// <summary>
    /// The names of the input devices an input medium came from (InputMedia.MediaType, the item's "inputdevice").
    /// </summary>
    public static class DeviceElementStrings
    {
        public const string Video = "Video";
    }
}
