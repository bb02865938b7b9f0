using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.Transforms;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// Implemented by image sources that can have their ImageInfoImg.OnRampMode replaced, 
    /// thus overriding the edits applied by the device model and/or the country
    /// This allows 1-off requests to get special on-ramp to be applied.
    /// </summary>
    public interface IImageSource3
    {
        /// <summary>
        /// set to a specific value to override the on-ramp/enhance mode in the ImageInfoImg
        /// </summary>
        string OnRampEnhanceModeOverride { get; set; }
    }
}
