namespace Velneto.RetailPlatform.Input
{
    /// <summary>
    /// The medium a capture device reads its sources from (implemented by InputMedia).
    /// </summary>
    public interface IInputMedia
    {
        /// <summary>The maker of the capture device.</summary>
        string CaptureDeviceManufacturer { get; }
        /// <summary>The model of the capture device.</summary>
        string CaptureDeviceModel { get; }
        /// <summary>The format of the medium.</summary>
        string MediaFormat { get; set; }
        /// <summary>The maker of the medium.</summary>
        string MediaManufacturer { get; set; }
        /// <summary>The model of the medium.</summary>
        string MediaModel { get; set; }
        /// <summary>The type of the medium (a text key such as "IDS_PICTURE_EXCHANGE_KIOSK_DEVICE").</summary>
        string MediaType { get; set; }
        /// <summary>How many pictures the medium holds.</summary>
        int TotalImages { get; set; }
        /// <summary>How many inputs the medium holds.</summary>
        int TotalInputs { get; set; }
    }
}
