using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    public interface IGenerateMask : ISummarize
    /// Generates a subject mask for use by an IMask.  Implementations will specify
    /// the type of subjects they support via the GetSubjectId and GetSubjectIdSummary.
    /// Implementations may also support an IPersistMask, if an IMask supports saving to file,
    /// etc.
    {
        //-----------------------------------------------------------------------------------
        /// <summary>
        /// 
        ///        Generate a mask to use for subject detection and recognition. The renderable contains 
        ///        metadata and information that may be used by the mask generator to guide it's selection 
        ///        of a masking generation algorithm and code path.
        /// 
        ///        The returned mask file is 8 bit greyscale. Subject is generated to be 100% opaque where 
        ///        background is 100% transparent. Indeterminate areas are anti-aliased between.
        /// 
        ///        The maskFilenameWithoutExt is passed through from the client specification. The CosmosMaskGenerator will 
        ///        append an appropriate file extension.
        /// 
        ///        Some MaskGenerators, such as a multi-step chained one, will return a mask file name that is 
        ///        different than one passed in.
        ///        
        /// After usage, clients must Dispose renderable to properly clean-up resources.
        /// 
        /// </summary>
        string GenerateMask(IRenderable renderable, string maskFilenameWithoutExt, out ITrait maskGenTrait);

        //-----------------------------------------------------------------------------------
        string MaskGeneratorID
        {
            get;
        }
    }
}
