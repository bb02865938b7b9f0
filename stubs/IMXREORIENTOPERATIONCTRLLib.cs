// Stand-in for the maker's imaging engine COM library IMXREORIENTOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given; the reorient node joins the engine graph stand-in (stubs/ImxEngineGraph.cs) and turns or mirrors the picture passing through it.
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
    /// <summary>The reorient node: its Orientation turns the picture a quarter, half or three quarters clockwise, or mirrors it.</summary>
    public class ImxReorientOperationClass : global::IMXREORIENTOPERATIONCTRLLib.IImxReorientOperation, global::IMXCROPOPERATIONCTRLLib.IImxTransform, global::IMXTRANSFORMCOLLECTIONCTRLLib.IImxTransform, global::ImxEngineStandIn.ImxGraph.IOperation
    {
        public global::IMXREORIENTOPERATIONCTRLLib.ImxOrientation Orientation { get; set; }
        public string ImageSource { get; set; }
        public string Label { get; set; }
        public string ControlName() { return global::ImxEngineStandIn.ImxGraph.NameOf(this); }
        public double GetWidth(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, true); }
        public double GetHeight(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, false); }
        public void DumpGraph(string fileName) { }

        private System.Drawing.RotateFlipType Turn
        {
            get
            {
                switch (Orientation)
                {
                    case ImxOrientation.imxOrientRot90: case ImxOrientation.IMX_ROTATE_90: return System.Drawing.RotateFlipType.Rotate90FlipNone;
                    case ImxOrientation.imxOrientRot180: case ImxOrientation.IMX_ROTATE_180: return System.Drawing.RotateFlipType.Rotate180FlipNone;
                    case ImxOrientation.imxOrientRot270: case ImxOrientation.IMX_ROTATE_270: return System.Drawing.RotateFlipType.Rotate270FlipNone;
                    case ImxOrientation.imxOrientMirrorHorizontal: return System.Drawing.RotateFlipType.RotateNoneFlipX;
                    case ImxOrientation.imxOrientMirrorVertical: return System.Drawing.RotateFlipType.RotateNoneFlipY;
                    case ImxOrientation.imxOrientTranspose: return System.Drawing.RotateFlipType.Rotate90FlipX;
                    case ImxOrientation.imxOrientTransverse: return System.Drawing.RotateFlipType.Rotate90FlipY;
                    default: return System.Drawing.RotateFlipType.RotateNoneFlipNone;
                }
            }
        }

        public System.Drawing.Size OutputSize(System.Drawing.Size input)
        {
            System.Drawing.RotateFlipType turn = Turn;
            bool quarter = turn == System.Drawing.RotateFlipType.Rotate90FlipNone || turn == System.Drawing.RotateFlipType.Rotate270FlipNone
                || turn == System.Drawing.RotateFlipType.Rotate90FlipX || turn == System.Drawing.RotateFlipType.Rotate90FlipY;
            return quarter ? new System.Drawing.Size(input.Height, input.Width) : input;
        }

        public System.Drawing.Bitmap Apply(System.Drawing.Bitmap input)
        {
            input.RotateFlip(Turn);
            return input;
        }
    }
    public enum ImxOrientation { IMX_ORIENTATION_NORMAL, IMX_NO_REORIENTATION, IMX_REFLECT_VERT, IMX_ROTATE_180, IMX_REFLECT_HORZ, IMX_ROTATE_270_REFLECT_HORZ, IMX_ROTATE_270, IMX_ROTATE_270_REFLECT_VERT, IMX_ROTATE_90, kNormalOrientation, kRotateOrientation90, kRotateOrientation180, kRotateOrientation270, kFlipOrientation270, kFlipOrientation180, kFlipOrientation90, kFlipOrientation0, ImxRotateRight, ImxRotateRight90, IMX_ORIENT_NOP, IMX_ORIENT_RCW, IMX_ORIENT_R180, IMX_ORIENT_RCCW, imxOrientNormal, imxOrientRot90, imxOrientRot270, imxOrientRot180, imxOrientMirrorHorizontal, imxOrientTranspose, imxOrientMirrorVertical, imxOrientTransverse }
    public enum ImxYccToRgbConversionOverride { ImxYccToRgbConversionCCIR709d }
}
