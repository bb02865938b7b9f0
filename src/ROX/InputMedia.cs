/*
 * Describes input media as a labeled ROX object: capture device and media makers and models,
 * format, type, and image and input counts. Neither count has a Specified flag, so both are always
 * written, as 0 when unset.
 */
using System;

namespace ROX
{
    /// <summary>
    /// A ROX (retail order XML) InputMedia.
    /// </summary>
    [Serializable]
    public class InputMedia : LabeledObject<InputMedia>
    {
        public string CaptureDeviceManufacturer { get; set; }
        public string CaptureDeviceModel { get; set; }
        public string MediaFormat { get; set; }
        public string MediaManufacturer { get; set; }
        public string MediaModel { get; set; }
        public string MediaType { get; set; }
        public int TotalImages { get; set; }
        public int TotalInputs { get; set; }
    }
}
