// Stand-in for the maker's imaging engine COM library IMXREORIENTOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXREORIENTOPERATIONCTRLLib
{
    public interface IImxReorientOperation
    {
        global::IMXREORIENTOPERATIONCTRLLib.ImxOrientation Orientation { get; set; }
    }
    public interface IImxTrampData
    {
        void ClearTrampDataKey(string p0);
        void SetTrampData(string p0, string p1);
    }
    public enum ImxOrientation { IMX_ORIENTATION_NORMAL, IMX_NO_REORIENTATION, IMX_REFLECT_VERT, IMX_ROTATE_180, IMX_REFLECT_HORZ, IMX_ROTATE_270_REFLECT_HORZ, IMX_ROTATE_270, IMX_ROTATE_270_REFLECT_VERT, IMX_ROTATE_90, kNormalOrientation, kRotateOrientation90, kRotateOrientation180, kRotateOrientation270, kFlipOrientation270, kFlipOrientation180, kFlipOrientation90, kFlipOrientation0, ImxRotateRight, ImxRotateRight90, IMX_ORIENT_NOP, IMX_ORIENT_RCW, IMX_ORIENT_R180, IMX_ORIENT_RCCW, imxOrientNormal, imxOrientRot90, imxOrientRot270, imxOrientRot180, imxOrientMirrorHorizontal, imxOrientTranspose, imxOrientMirrorVertical, imxOrientTransverse }
    public enum ImxYccToRgbConversionOverride { ImxYccToRgbConversionCCIR709d }
}
