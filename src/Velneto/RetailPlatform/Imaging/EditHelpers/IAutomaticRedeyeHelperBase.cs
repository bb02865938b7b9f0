using System;

namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
    /// <summary>
    /// Red eye removal automatic correction functionality (needed by RedeyeHelperBase and AutomaticRedeyeHelper.
    /// </summary>
    [System.CLSCompliant(false)]
    public interface IAutomaticRedeyeHelperBase : 
        ImageObjects.IImageEditHelper,          // base interface
        ICloneable,                             // needed for using in a callback list
        ImageObjects.IImageEditHelper3,         // version is now 3
        ImageObjects.IImageEditHelper6,         // needed for ROX conversion LoggableModification, Loggability
        Common.IEditFormHelper2,                // automatic redeye handles processing for displaying itself on the form
        Common.IEditFormHelper4,
        Common.IEditFormHelper,
        Transforms.IInitTransforms,             // Called when someone else but this edit helper instance creates the transform list
        ShoppingCart.Conversion.IConvertObject,
        ShoppingCart.Conversion.IConvertToROXObject,
        ImageObjects.ISetParameter,             // for setting
        ImageObjects.ISetParameterDuringROXLoad,
        ImageObjects.IDoNotAllowThumbnailRes,
        IDisposable
    {
        /// <summary>
        /// Do we need to apply a redeye operation
        /// </summary>
        bool ApplyingRedeyeRemoval
        {
            get;
        }
    }
}
