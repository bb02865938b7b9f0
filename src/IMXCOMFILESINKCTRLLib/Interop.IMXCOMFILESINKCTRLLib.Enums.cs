/*
 * Declares three enumerations for this library, metadata traversal hints, spatial units and JPEG
 * subsampling options, each member with an explicit number.
 */
namespace IMXCOMFILESINKCTRLLib
{
    
    public enum ImxMetadataTraversalHint
    {
        
        IMX_TRAV_NONE = 0,
        
        IMX_TRAV_BCKGND_IMG = 1,
        
        IMX_TRAV_ALL = 2,
    }
    
    public enum ImxSpatialUnit
    {
        
        IMX_ARBITRARY = 0,
        
        IMX_PIXEL = 1,
        
        IMX_WIDTH = 2,
        
        IMX_HEIGHT = 3,
        
        IMX_NORMALIZED = 4,
        
        IMX_METER = 5,
        
        IMX_MICRON = 6,
        
        IMX_MM = 7,
        
        IMX_CM = 8,
        
        IMX_DM = 9,
        
        IMX_MIL = 10,
        
        IMX_PT = 11,
        
        IMX_PICA = 12,
        
        IMX_INCH = 13,
        
        /// <summary>
        /// Sits at 999, apart from the contiguous 0 to 13 run, so a range check over those units
        /// leaves it out.
        /// </summary>
        IMX_UNDEFINED = 999,
    }
    
    public enum JpegSubSamplingOption
    {
        
        /// <summary>
        /// Being zero, this is the default value, so an unset field of this enum holds this option.
        /// </summary>
        TALNORIO_JPEG_SUBSAMPLE_420 = 0,
        
        TALNORIO_JPEG_SUBSAMPLE_422 = 1,
        
        TALNORIO_JPEG_SUBSAMPLE_410 = 2,
        
        TALNORIO_JPEG_SUBSAMPLE_411 = 3,
        
        TALNORIO_JPEG_SUBSAMPLE_444 = 4,
    }
}
