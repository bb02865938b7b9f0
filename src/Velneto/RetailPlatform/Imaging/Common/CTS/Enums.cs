namespace Velneto.RetailPlatform.Imaging.Common.CTS
{
    /// <summary>
    /// CTSConstants Enum  for ICC a8 Imaging.
    /// </summary>
    public enum ICCCombineAggColorSpace
    {
        ImaSRGBColorSpace = 0,
        ImaROMMColorSpace = 1,
        ImaRPDColorSpace = 2,
        ImaRIMRGBColorSpace = 3,
        ImaLumColorSpace = 4,
        ImaNIF8BitColorSpace = 5,
        ImaNIFPColorSpace = 6,
        ImaNIFColorSpace = 7,
        ImaCIEXYZColorSpace = 8,
        ImaPCSXYZColorSpace = 9,
        ImaTSpaceColorSpace = 10,
        ImaUSpaceColorSpace = 11,
        ImaCMYColorSpace = 12,
        ImaCMYKColorSpace = 13,
        ImaRIMMColorSpace = 14,
        ImaERIMMColorSpace = 15,
        ImaPCSCIELABColorSpace = 16,
        ImaRGBColorSpace = 17,
        ImaRGBAColorSpace = 18,
        ImaGenericColorSpace = 19,
        ImaNormalizedColorSpace = 20,
        ImaFpxYCCColorSpace = 21,
        ImaFpxYCCAColorSpace = 22,
        ImaFpxLumColorSpace = 23,
        ImaFpxLumAColorSpace = 24,
        ImaFpxRGBColorSpace = 25,
        ImaFpxRGBAColorSpace = 26,
        ImaFpxYCbCrColorSpace = 27,
        ImaFpxYCbCrAColorSpace = 28,
        ImaPCDYCCColorSpace = 29,
        ImaPCDLumColorSpace = 30,
        ImaPCDRGBColorSpace = 31,
        ImaYCbCrColorSpace = 32,
        Null = 33
    };
    /// <summary>
    /// CTSConstants Enum  for ICC a8 Imaging.
    /// </summary>
    public enum ICCProfileColorSpace
    {
        ImaSRGBColorSpace = 0,
        ImaROMMColorSpace = 1,
        ImaRPDColorSpace = 2,
        ImaRIMRGBColorSpace = 3,
        ImaLumColorSpace = 4,
        ImaNIF8BitColorSpace = 5,
        ImaNIFPColorSpace = 6,
        ImaNIFColorSpace = 7,
        ImaCIEXYZColorSpace = 8,
        ImaPCSXYZColorSpace = 9,
        ImaTSpaceColorSpace = 10,
        ImaUSpaceColorSpace = 11,
        ImaCMYColorSpace = 12,
        ImaCMYKColorSpace = 13,
        ImaRIMMColorSpace = 14,
        ImaERIMMColorSpace = 15,
        ImaPCSCIELABColorSpace = 16,
        ImaRGBColorSpace = 17,
        ImaRGBAColorSpace = 18,
        ImaGenericColorSpace = 19,
        ImaNormalizedColorSpace = 20,
        ImaFpxYCCColorSpace = 21,
        ImaFpxYCCAColorSpace = 22,
        ImaFpxLumColorSpace = 23,
        ImaFpxLumAColorSpace = 24,
        ImaFpxRGBColorSpace = 25,
        ImaFpxRGBAColorSpace = 26,
        ImaFpxYCbCrColorSpace = 27,
        ImaFpxYCbCrAColorSpace = 28,
        ImaPCDYCCColorSpace = 29,
        ImaPCDLumColorSpace = 30,
        ImaPCDRGBColorSpace = 31,
        ImaYCbCrColorSpace = 32,
        Null = 33
    };
    /// <summary>
    /// CTSConstants Enum  for Image Source  Imaging.
    /// </summary>
    public enum ImageInputColorSpace
    {
        ImaSRGBColorSpace = 0,
        ImaROMMColorSpace = 1,
        ImaRPDColorSpace = 2,
        ImaRIMRGBColorSpace = 3,
        ImaLumColorSpace = 4,
        ImaNIF8BitColorSpace = 5,
        ImaNIFPColorSpace = 6,
        ImaNIFColorSpace = 7,
        ImaCIEXYZColorSpace = 8,
        ImaPCSXYZColorSpace = 9,
        ImaTSpaceColorSpace = 10,
        ImaUSpaceColorSpace = 11,
        ImaCMYColorSpace = 12,
        ImaCMYKColorSpace = 13,
        ImaRIMMColorSpace = 14,
        ImaERIMMColorSpace = 15,
        ImaPCSCIELABColorSpace = 16,
        ImaRGBColorSpace = 17,
        ImaRGBAColorSpace = 18,
        ImaGenericColorSpace = 19,
        ImaNormalizedColorSpace = 20,
        ImaFpxYCCColorSpace = 21,
        ImaFpxYCCAColorSpace = 22,
        ImaFpxLumColorSpace = 23,
        ImaFpxLumAColorSpace = 24,
        ImaFpxRGBColorSpace = 25,
        ImaFpxRGBAColorSpace = 26,
        ImaFpxYCbCrColorSpace = 27,
        ImaFpxYCbCrAColorSpace = 28,
        ImaPCDYCCColorSpace = 29,
        ImaPCDLumColorSpace = 30,
        ImaPCDRGBColorSpace = 31,
        ImaYCbCrColorSpace = 32,
        Null = 33
    }
    /// <summary>
    /// CTSConstants Enum  for Image Source  Imaging.
    /// </summary>
    public enum ImageSourceAutoConvertColor
    {
        Yes,
        No
    };
    /// <summary>
    /// CTSConstants Enum  for Image Source  Imaging.
    /// </summary>
    public enum ImageSourceAutoConvertSharpen
    {
        Yes,
        No
    };
    /// <summary>
    /// CTSConstants Enum  for Image Source  Imaging.
    /// </summary>
  public  enum ImageSourceInputColorSpace
    {
        ImaSRGBColorSpace = 0,
        ImaROMMColorSpace = 1,
        ImaRPDColorSpace = 2,
        ImaRIMRGBColorSpace = 3,
        ImaLumColorSpace = 4,
        ImaNIF8BitColorSpace = 5,
        ImaNIFPColorSpace = 6,
        ImaNIFColorSpace = 7,
        ImaCIEXYZColorSpace = 8,
        ImaPCSXYZColorSpace = 9,
        ImaTSpaceColorSpace = 10,
        ImaUSpaceColorSpace = 11,
        ImaCMYColorSpace = 12,
        ImaCMYKColorSpace = 13,
        ImaRIMMColorSpace = 14,
        ImaERIMMColorSpace = 15,
        ImaPCSCIELABColorSpace = 16,
        ImaRGBColorSpace = 17,
        ImaRGBAColorSpace = 18,
        ImaGenericColorSpace = 19,
        ImaNormalizedColorSpace = 20,
        ImaFpxYCCColorSpace = 21,
        ImaFpxYCCAColorSpace = 22,
        ImaFpxLumColorSpace = 23,
        ImaFpxLumAColorSpace = 24,
        ImaFpxRGBColorSpace = 25,
        ImaFpxRGBAColorSpace = 26,
        ImaFpxYCbCrColorSpace = 27,
        ImaFpxYCbCrAColorSpace = 28,
        ImaPCDYCCColorSpace = 29,
        ImaPCDLumColorSpace = 30,
        ImaPCDRGBColorSpace = 31,
        ImaYCbCrColorSpace = 32,
        Null = 33
    }
    /// <summary>
    /// CTSConstants Enum  for Image Source  Imaging.
    /// </summary>
    public enum InvertMode
    {
        Yes,
        No
    }
    /// <summary>
    /// CTSConstants Enum  for Tone Map  Imaging.
    /// </summary>
    public enum LUTColorSpace
    {
        ImaSRGBColorSpace = 0,
        ImaROMMColorSpace = 1,
        ImaRPDColorSpace = 2,
        ImaRIMRGBColorSpace = 3,
        ImaLumColorSpace = 4,
        ImaNIF8BitColorSpace = 5,
        ImaNIFPColorSpace = 6,
        ImaNIFColorSpace = 7,
        ImaCIEXYZColorSpace = 8,
        ImaPCSXYZColorSpace = 9,
        ImaTSpaceColorSpace = 10,
        ImaUSpaceColorSpace = 11,
        ImaCMYColorSpace = 12,
        ImaCMYKColorSpace = 13,
        ImaRIMMColorSpace = 14,
        ImaERIMMColorSpace = 15,
        ImaPCSCIELABColorSpace = 16,
        ImaRGBColorSpace = 17,
        ImaRGBAColorSpace = 18,
        ImaGenericColorSpace = 19,
        ImaNormalizedColorSpace = 20,
        ImaFpxYCCColorSpace = 21,
        ImaFpxYCCAColorSpace = 22,
        ImaFpxLumColorSpace = 23,
        ImaFpxLumAColorSpace = 24,
        ImaFpxRGBColorSpace = 25,
        ImaFpxRGBAColorSpace = 26,
        ImaFpxYCbCrColorSpace = 27,
        ImaFpxYCbCrAColorSpace = 28,
        ImaPCDYCCColorSpace = 29,
        ImaPCDLumColorSpace = 30,
        ImaPCDRGBColorSpace = 31,
        ImaYCbCrColorSpace = 32,
        Null = 33
    }
    /// <summary>
    /// CTSConstants Enum  for Tone Map  Imaging.
    /// </summary>
    public enum LUTUShortUCharColorSpace
    {
        ImaSRGBColorSpace = 0,
        ImaROMMColorSpace = 1,
        ImaRPDColorSpace = 2,
        ImaRIMRGBColorSpace = 3,
        ImaLumColorSpace = 4,
        ImaNIF8BitColorSpace = 5,
        ImaNIFPColorSpace = 6,
        ImaNIFColorSpace = 7,
        ImaCIEXYZColorSpace = 8,
        ImaPCSXYZColorSpace = 9,
        ImaTSpaceColorSpace = 10,
        ImaUSpaceColorSpace = 11,
        ImaCMYColorSpace = 12,
        ImaCMYKColorSpace = 13,
        ImaRIMMColorSpace = 14,
        ImaERIMMColorSpace = 15,
        ImaPCSCIELABColorSpace = 16,
        ImaRGBColorSpace = 17,
        ImaRGBAColorSpace = 18,
        ImaGenericColorSpace = 19,
        ImaNormalizedColorSpace = 20,
        ImaFpxYCCColorSpace = 21,
        ImaFpxYCCAColorSpace = 22,
        ImaFpxLumColorSpace = 23,
        ImaFpxLumAColorSpace = 24,
        ImaFpxRGBColorSpace = 25,
        ImaFpxRGBAColorSpace = 26,
        ImaFpxYCbCrColorSpace = 27,
        ImaFpxYCbCrAColorSpace = 28,
        ImaPCDYCCColorSpace = 29,
        ImaPCDLumColorSpace = 30,
        ImaPCDRGBColorSpace = 31,
        ImaYCbCrColorSpace = 32,
        Null = 33
    }
    /// <summary>
    /// CTSConstants Enum  for Layers.
    /// </summary>
    public enum LayerAdjustOffsetForFit
    {
        Center,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    };
    /// <summary>
    /// CTSConstants Enum  for Layers.
    /// </summary>
    public enum LayerAutoCropValue
    {
        C,
        F,
        /// <summary>As the canvas preview (011) writes its CTS file.</summary>
        Back
    };
    /// <summary>
    /// CTSConstants Enum  for Layers.
    /// </summary>
    public enum LayerGainAutoCalculate{
        Yes,
        No
    };
    /// <summary>
    /// CTSConstants Enum  for Layers.
    /// </summary>
    public enum LayerResizeAlgorithm
    {
        Nearest = 0,
        Bilinear,
        Bicubic,
        /// <summary>As the canvas preview (011) writes its CTS file.</summary>
        CCPS
    };
    /// <summary>
    /// CTSConstants Enum  for Layers.
    /// </summary>
    public enum LayerUnits
    {
        A,
        N
    };
    /// <summary>
    /// CTSConstants Enum  for Masks.
    /// </summary>
    public enum MaskInputColorSpace
    {
        ImaSRGBColorSpace = 0,
        ImaROMMColorSpace = 1,
        ImaRPDColorSpace = 2,
        ImaRIMRGBColorSpace = 3,
        ImaLumColorSpace = 4,
        ImaNIF8BitColorSpace = 5,
        ImaNIFPColorSpace = 6,
        ImaNIFColorSpace = 7,
        ImaCIEXYZColorSpace = 8,
        ImaPCSXYZColorSpace = 9,
        ImaTSpaceColorSpace = 10,
        ImaUSpaceColorSpace = 11,
        ImaCMYColorSpace = 12,
        ImaCMYKColorSpace = 13,
        ImaRIMMColorSpace = 14,
        ImaERIMMColorSpace = 15,
        ImaPCSCIELABColorSpace = 16,
        ImaRGBColorSpace = 17,
        ImaRGBAColorSpace = 18,
        ImaGenericColorSpace = 19,
        ImaNormalizedColorSpace = 20,
        ImaFpxYCCColorSpace = 21,
        ImaFpxYCCAColorSpace = 22,
        ImaFpxLumColorSpace = 23,
        ImaFpxLumAColorSpace = 24,
        ImaFpxRGBColorSpace = 25,
        ImaFpxRGBAColorSpace = 26,
        ImaFpxYCbCrColorSpace = 27,
        ImaFpxYCbCrAColorSpace = 28,
        ImaPCDYCCColorSpace = 29,
        ImaPCDLumColorSpace = 30,
        ImaPCDRGBColorSpace = 31,
        ImaYCbCrColorSpace = 32,
        Null = 33,
        /// <summary>As the canvas preview (011) writes its CTS file.</summary>
        sRGB = 34
    }
    /// <summary>
    /// CTSConstants Enum  for Masks.
    /// </summary>
    public enum MaskInvertMask
    {
        Yes,
        No
    };
    /// <summary>
    /// CTSConstants Enum  for Masks.
    /// </summary>
    public enum MaskMakeHardMask
    {
        Yes,
        No
    };
    /// <summary>
    /// CTSConstants Enum  for Matrix.
    /// </summary>
    public enum MatrixClipping
    {
        Yes, No
    };
    /// <summary>
    /// CTSConstants Enum  for Matrix.
    /// </summary>
    public enum MatrixOutColorSpace
    {
        ImaSRGBColorSpace = 0,
        ImaROMMColorSpace = 1,
        ImaRPDColorSpace = 2,
        ImaRIMRGBColorSpace = 3,
        ImaLumColorSpace = 4,
        ImaNIF8BitColorSpace = 5,
        ImaNIFPColorSpace = 6,
        ImaNIFColorSpace = 7,
        ImaCIEXYZColorSpace = 8,
        ImaPCSXYZColorSpace = 9,
        ImaTSpaceColorSpace = 10,
        ImaUSpaceColorSpace = 11,
        ImaCMYColorSpace = 12,
        ImaCMYKColorSpace = 13,
        ImaRIMMColorSpace = 14,
        ImaERIMMColorSpace = 15,
        ImaPCSCIELABColorSpace = 16,
        ImaRGBColorSpace = 17,
        ImaRGBAColorSpace = 18,
        ImaGenericColorSpace = 19,
        ImaNormalizedColorSpace = 20,
        ImaFpxYCCColorSpace = 21,
        ImaFpxYCCAColorSpace = 22,
        ImaFpxLumColorSpace = 23,
        ImaFpxLumAColorSpace = 24,
        ImaFpxRGBColorSpace = 25,
        ImaFpxRGBAColorSpace = 26,
        ImaFpxYCbCrColorSpace = 27,
        ImaFpxYCbCrAColorSpace = 28,
        ImaPCDYCCColorSpace = 29,
        ImaPCDLumColorSpace = 30,
        ImaPCDRGBColorSpace = 31,
        ImaYCbCrColorSpace = 32,
        Null = 33
    };
    /// <summary>
    /// CTSConstants Enum  for Red Eye.
    /// </summary>
    public enum RedeyeRestrictedColor
    {
        Yes,
        No
    }
    /// <summary>
    /// CTSConstants Enum  for Reorient.
    /// </summary>
    public enum ReorientOrientation
    {
        NOP,
        RCW,
        RCCW,
        R180,
        FHOR,
        FVER,
        FULLR,
        FURLL
    };
    /// <summary>
    /// CTSConstants Enum  for Rotate.
    /// </summary>
    public enum RotateKeepSameSize
    {
        Yes,
        No
    };

    /// <summary>
    /// CTSConstants Enum  for Rotate.
    /// </summary>
    public enum RotateNewSize
    {
        SAME_SIZE,
        OUTER_SIZE,
        INNER_SIZE
    };
    /// <summary>
    /// CTSConstants Enum  for Rotate.
    /// </summary>
    public enum RotateResamplingType
    {
        Nearest = 0,
        Bilinear,
        Bicubic
    };
    /// <summary>
    /// CTSConstants Enum  for Scratch Removal.
    /// </summary>
    public enum ScratchRemovalRestrictedColor
    {
        Yes,
        No
    }
    /// <summary>
    /// Psuedo-enum for the imatext text bold properties
    /// </summary>
    public enum TextBold
    {
        Yes,
        No,
        Unspecified
    };
    /// <summary>
    /// Psuedo-enum for the imatext text horzalignment properties
    /// </summary>
    public enum TextHorzAlignment
    {
        LEFT,
        MIDDLE,
        RIGHT,
        NONE
    };
    /// <summary>
    /// Psuedo-enum for the imatext text italic properties
    /// </summary>
    public enum TextItalic
    {
        Yes,
        No,
        Unspecified
    };
    /// <summary>
    /// Psuedo-enum for the imatext textjustification properties
    /// </summary>
    public enum TextJustification
    {
        LEFT,
        CENTER,
        RIGHT
    };
    /// <summary>
    /// Psuedo-enum for the imatext text normal properties
    /// </summary>
    public enum TextNormal
    {
        Yes,
        No
    };
    /// <summary>
    /// Psuedo-enum for the imatext text overscore properties
    /// </summary>
    public enum TextOverscore
    {
        Yes,
        No
    };
    /// <summary>
    /// Psuedo-enum for the imatext shadows properties
    /// </summary>
    public enum TextShadows
    {
        Yes,
        No
    };
    /// <summary>
    /// Psuedo-enum for the imatext text strike through properties
    /// </summary>
    public enum TextStrikeThrough
    {
        Yes,
        No,
        Unspecified
    };
    /// <summary>
    /// Psuedo-enum for the imatext text texture mode properties
    /// </summary>
    public enum TextTextureMode
    {
        CHARACTER,
        BLOCK
    };
    /// <summary>
    /// Psuedo-enum for the imatext text underscore properties
    /// </summary>
    public enum TextUnderscore
    {
        Yes,
        No,
        Unspecified
    };
    /// <summary>
    /// Psuedo-enum for the imatext text underscore double properties
    /// </summary>
    public enum TextUnderscoreDouble
    {
        Yes,
        No
    };
    /// <summary>
    /// Psuedo-enum for the imatext text vert alignment properties
    /// </summary>
    public enum TextVertAlignment
    {
        ABOVE,
        MIDDLE,
        BELOW,
        NONE
    };
    /// <summary>
    /// Psuedo-enum for the imatext text wordwrap properties
    /// </summary>
    public enum TextWordWrap
    {
        Yes,
        No,
        Unspecified
    };
}
