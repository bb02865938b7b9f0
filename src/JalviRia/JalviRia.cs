namespace JalviRia
{
    
    
    /// <summary>
    ///Enumeration defining supported colorimetric colorspaces.
    ///</summary>
    public enum ImxColorSpace
    {
        
        /// <summary>
        ///Unknown or unspecified colorimetric colorpspace.
        ///</summary>
        IMX_UNKNOWN = 0,
        
        /// <summary>
        ///CIE XYZ colorimetric colorspace under the D65 illuminant.
        ///</summary>
        IMX_CIEXYZD65 = 1,
        
        /// <summary>
        ///CMY colorspace.
        ///</summary>
        IMX_CMY = 2,
        
        /// <summary>
        ///CMYK colorspace.
        ///</summary>
        IMX_CMYK = 3,
        
        /// <summary>
        ///Generic monochromatic colorimetric colorspace.
        ///</summary>
        IMX_GENERIC1 = 4,
        
        /// <summary>
        ///Generic 3-component colorimetric colorspace.
        ///</summary>
        IMX_GENERIC3 = 5,
        
        /// <summary>
        ///Generic 4-component colorimetric colorspace.
        ///</summary>
        IMX_GENERIC4 = 6,
        
        /// <summary>
        ///Generic n-component colorimetric colorspace.
        ///</summary>
        IMX_GENERICN = 7,
        
        /// <summary>
        ///LUM colorimetric colorspace, which is a linear quantity relating to luminance, defined in ISO 12640-1:1997.
        ///</summary>
        IMX_LUM = 8,
        
        /// <summary>
        ///LUMA colorimetric colorspace, which is a gamma adjusted quantity relating to luminance, defined in ISO 12640-1:1997.
        ///</summary>
        IMX_LUMA = 9,
        
        /// <summary>
        ///NIF RGB linear colorimetric colorspace.
        ///</summary>
        IMX_NIF8 = 10,
        
        /// <summary>
        ///NIF RGB linear colorspace.
        ///</summary>
        IMX_NIFLINEAR = 11,
        
        /// <summary>
        ///Non-linear NIF RGB colorimetric colorspace.
        ///</summary>
        IMX_NIFPRIME = 12,
        
        /// <summary>
        ///Luminance part of PhotoCD colorimetric colorspace.
        ///</summary>
        IMX_PCDLUM = 13,
        
        /// <summary>
        ///RGB part of PhotoCD colorimetric colorspace.
        ///</summary>
        IMX_PCDRGB = 14,
        
        /// <summary>
        ///Luminance-Chrominance part of PhotoCD colorimetric colorspace.
        ///</summary>
        IMX_PCDYCC = 15,
        
        /// <summary>
        ///Luminance-Chrominance part of PhotoCD colorimetric colorspace, when there's a corresponding alpha partner present.
        ///</summary>
        IMX_PCDYCCA = 16,
        
        /// <summary>
        ///CIXYZ colorimetric colorspace (also used in ICC profiles as Profile Connection Space XYZ).
        ///</summary>
        IMX_PCSXYZ = 17,
        
        /// <summary>
        ///RGB colorimetric colorspace.
        ///</summary>
        IMX_RGB = 18,
        
        /// <summary>
        ///RGBA colorimetric colorspace.
        ///</summary>
        IMX_RGBA = 19,
        
        /// <summary>
        ///RIMM (defined in ISO 2012-1) compliant RGB colorimetric color space.
        ///</summary>
        IMX_RIMRGB = 20,
        
        /// <summary>
        ///T(red constant) or chrominance(red) colorimetric colorspace, part of CIE 1967 uniform color space.
        ///</summary>
        IMX_TSPACE = 21,
        
        /// <summary>
        ///U(blue/green constant) or chrominance(blue) colorimetric colorspace, part of CIE 1967 uniform color space.
        ///</summary>
        IMX_USPACE = 22,
        
        /// <summary>
        ///ITU-R BT.601-5 component digital format.
        ///</summary>
        IMX_YCbCr = 23,
        
        /// <summary>
        ///ITU-R BT.601-5 component digital format with alpha.
        ///</summary>
        IMX_YCbCrA = 24,
        
        /// <summary>
        ///ERIMM (defined in ISO 2012 specification) compliant RGB colorimetric color space, a superset of sRGB/ROMM-RGB.
        ///</summary>
        IMX_ERIMM = 25,
        
        /// <summary>
        ///RIMM (defined in ISO 2012-1) compliant RGB colorimetric color space.
        ///</summary>
        IMX_RIMM = 26,
        
        /// <summary>
        ///ROMM (defined in ISO 2012) compliant RGB colorimetric color space.
        ///</summary>
        IMX_ROMM = 27,
        
        /// <summary>
        ///RPD (Raw Pixel Data) CIE Lab colorimetric colorspace.
        ///</summary>
        IMX_RPD = 28,
        
        /// <summary>
        ///CIELAB colorimetric colorspace (also used in ICC profiles as Profile Connection Space LAB).
        ///</summary>
        IMX_PCSCIELAB = 29,
        
        /// <summary>
        ///Adobe RGB colorspace.
        ///</summary>
        IMX_ADOBESRGB = 30,
    }
    
    /// <summary>
    ///Defines spatial units for geometric operations.
    ///</summary>
    public enum ImxSpatialUnit
    {
        
        /// <summary>
        ///Used to indicate that size cannot be specified in regular means.
        ///</summary>
        IMX_ARBITRARY = 0,
        
        /// <summary>
        ///pixel.
        ///</summary>
        IMX_PIXEL = 1,
        
        /// <summary>
        ///width of the reference object.
        ///</summary>
        IMX_WIDTH = 2,
        
        /// <summary>
        ///height of the reference object.
        ///</summary>
        IMX_HEIGHT = 3,
        
        /// <summary>
        ///normalized size.
        ///</summary>
        IMX_NORMALIZED = 4,
        
        /// <summary>
        ///meter (SI).
        ///</summary>
        IMX_METER = 5,
        
        /// <summary>
        ///micron/micrometer (SI).
        ///</summary>
        IMX_MICRON = 6,
        
        /// <summary>
        ///milimeter (SI).
        ///</summary>
        IMX_MM = 7,
        
        /// <summary>
        ///centimeter (SI).
        ///</summary>
        IMX_CM = 8,
        
        /// <summary>
        ///decimeter (SI).
        ///</summary>
        IMX_DM = 9,
        
        /// <summary>
        ///mil (English).
        ///</summary>
        IMX_MIL = 10,
        
        /// <summary>
        ///point (typography).
        ///</summary>
        IMX_PT = 11,
        
        /// <summary>
        ///pica (typography).
        ///</summary>
        IMX_PICA = 12,
        
        /// <summary>
        ///inch (English).
        ///</summary>
        IMX_INCH = 13,
        
        /// <summary>
        ///Undefined unit.
        ///</summary>
        IMX_UNDEFINED = 999,
    }
}
