// Stand-in for the parts of the maker's JalviRia imaging COM type library (058) that its interop files lack: the base transform interfaces; the advanced red-eye removal node (AREA), which joins the engine graph stand-in (stubs/ImxEngineGraph.cs) and takes the red out of the picture passing through it around the red eyes it is given.
namespace JalviRia
{
    public interface IImxTransformDisp
    {
    }

    public interface IImxTransform
    {
    }

    /// <summary>
    /// The advanced red-eye removal node (AREA): its defects are the red eyes it corrects, each a centre (normalised to the
    /// picture, 0 to 1) and a correction level; the customer's are set by touch (SetManualEyeCenter, SetManualCorrectionLevel:
    /// drawn while pending, kept by AcceptManualEyeCenter). Around each centre, within a twentieth of the picture's larger
    /// side, a pixel whose red is over one and a half times its green and its blue loses the level's share (0 to 1) of its red
    /// above them. The engine's automatic detector and its parameter file are not rebuilt: DetectDefects finds none.
    /// VectorsToBytearray and BytearrayToVectors keep the defects as bytes (x, y, level and manual, 1 or 0: four doubles each).
    /// </summary>
    public class ImxAdvRedEyeRemovalOperationClass : global::JalviRia.IImxAdvRedEyeRemovalOperation3, global::JalviRia.IImxAdvRedEyeRemovalOperationManual, global::IMXCROPOPERATIONCTRLLib.IImxTransform, global::IMXTRANSFORMCOLLECTIONCTRLLib.IImxTransform, global::ImxEngineStandIn.ImxGraph.IOperation
    {
        private readonly System.Collections.Generic.List<double[]> mDefects = new System.Collections.Generic.List<double[]>();
        private double[] mManual;

        public string ImageSource { get; set; }
        public string Label { get; set; }
        public bool Caching { get; set; }
        public bool UseManualDetection { get; set; }
        public string ParameterFilename { get; set; }
        public string ParameterRootDirName { get; set; }
        public double DefectCorrectionLevelForAll { get; set; }
        public bool RetainVectors { get; set; }
        public bool DisableAutoDetect { get; set; }
        public int NumDefects { get { return mDefects.Count; } }
        public string ControlName() { return global::ImxEngineStandIn.ImxGraph.NameOf(this); }
        public bool StatusOK() { return true; }
        public void DumpGraph(string Filename) { }
        public void SetCaching(int OutIdx, bool CachingEnabled) { Caching = CachingEnabled; }
        public bool GetCaching(int OutIdx) { return Caching; }
        public ImxColorSpace GetColorSpace(int OutIdx) { return default(ImxColorSpace); }
        public ImxSpatialUnit GetUnit(int OutIdx) { return default(ImxSpatialUnit); }
        public double GetWidth(int OutIdx) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, true); }
        public double GetHeight(int OutIdx) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, false); }
        public int GetNumResolutions(int OutIdx) { return 1; }
        public int GetHorzResolution(int OutIdx, int ResIdx) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, true); }
        public int GetVertResolution(int OutIdx, int ResIdx) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, false); }
        public int DetectDefects() { return mDefects.Count; }
        public void DetectDefectsAsync(object pCB) { }
        public void ResetControl() { mDefects.Clear(); mManual = null; }

        public short GetDefectXCenter(int defectIndex) { return (short)System.Math.Round(mDefects[defectIndex][0] * GetWidth(0)); }
        public void SetDefectXCenter(int defectIndex, short XCenter) { mDefects[defectIndex][0] = XCenter / GetWidth(0); }
        public short GetDefectYCenter(int defectIndex) { return (short)System.Math.Round(mDefects[defectIndex][1] * GetHeight(0)); }
        public void SetDefectYCenter(int defectIndex, short YCenter) { mDefects[defectIndex][1] = YCenter / GetHeight(0); }
        public short GetDefectXSize(int defectIndex) { return 0; }
        public void SetDefectXSize(int defectIndex, short XSize) { }
        public short GetDefectYSize(int defectIndex) { return 0; }
        public void SetDefectYSize(int defectIndex, short YSize) { }
        public double GetDefectLuminance(int defectIndex) { return 0.0; }
        public void SetDefectLuminance(int defectIndex, double Luminance) { }
        public double GetDefectHue(int defectIndex) { return 0.0; }
        public void SetDefectHue(int defectIndex, double Hue) { }
        public double GetDefectSaturation(int defectIndex) { return 0.0; }
        public void SetDefectSaturation(int defectIndex, double Saturation) { }
        public double GetDefectSkinLuminance(int defectIndex) { return 0.0; }
        public void SetDefectSkinLuminance(int defectIndex, double Luminance) { }
        public double GetDefectSkinHue(int defectIndex) { return 0.0; }
        public void SetDefectSkinHue(int defectIndex, double Hue) { }
        public double GetDefectSkinSaturation(int defectIndex) { return 0.0; }
        public void SetDefectSkinSaturation(int defectIndex, double Saturation) { }
        public double GetDefectInterEyeDistance(int defectIndex) { return 0.0; }
        public void SetDefectInterEyeDistance(int defectIndex, double InterEyeDistance) { }
        public double GetDefectCorrectionLevel(int defectIndex) { return mDefects[defectIndex][2]; }
        public void SetDefectCorrectionLevel(int defectIndex, double Level) { mDefects[defectIndex][2] = Level; }
        public void RemoveDefectFromList(int defectIndex) { mDefects.RemoveAt(defectIndex); }
        public void ClearDefectList() { mDefects.Clear(); }
        public void AppendDefectToList(short XCenter, short YCenter, short XSize, short YSize, double Luminance, double Hue, double Saturation, double SkinLuminance, double SkinHue, double SkinSaturation, double InterEyeDistance, double Level)
        {
            mDefects.Add(new double[] { XCenter / GetWidth(0), YCenter / GetHeight(0), Level, 0.0 });
        }
        public void GetDefectLocation(short defectIndex, out double pXCenter, out double pYCenter)
        {
            pXCenter = mDefects[defectIndex][0];
            pYCenter = mDefects[defectIndex][1];
        }

        public void SetManualEyeCenter(double XCenter, double YCenter)
        {
            double level = mManual == null ? DefectCorrectionLevelForAll : mManual[2];
            mManual = new double[] { XCenter, YCenter, level, 1.0 };
        }
        public void GetManualEyeCenter(out double pXCenter, out double pYCenter)
        {
            pXCenter = mManual == null ? -1.0 : mManual[0];
            pYCenter = mManual == null ? -1.0 : mManual[1];
        }
        public void SetManualCorrectionLevel(double correctionLevel)
        {
            if (mManual == null)
                mManual = new double[] { -1.0, -1.0, correctionLevel, 1.0 };
            mManual[2] = correctionLevel;
        }
        public void GetManualCorrectionLevel(out double pCorrectionLevel) { pCorrectionLevel = mManual == null ? DefectCorrectionLevelForAll : mManual[2]; }
        public void AcceptManualEyeCenter()
        {
            if (mManual != null && mManual[0] >= 0.0)
                mDefects.Add(mManual);
            mManual = null;
        }
        public void ClearManualEyeCenter() { mManual = null; }
        public void ClearManualDefectList() { mDefects.RemoveAll(defect => defect[3] != 0.0); }
        public void GetManualEyeRegion(out double pXOrigin, out double pYOrigin, out double pWidth, out double pHeight)
        {
            double reach = System.Math.Max(GetWidth(0), GetHeight(0)) / 20.0;
            pWidth = GetWidth(0) > 0 ? 2 * reach / GetWidth(0) : 0.0;
            pHeight = GetHeight(0) > 0 ? 2 * reach / GetHeight(0) : 0.0;
            pXOrigin = mManual == null ? 0.0 : mManual[0] - pWidth / 2;
            pYOrigin = mManual == null ? 0.0 : mManual[1] - pHeight / 2;
        }
        public void GetManualDefectCount(out short pManualDefectCount) { pManualDefectCount = (short)mDefects.FindAll(defect => defect[3] != 0.0).Count; }
        public void RemoveManualDefect(short manualDefectIndex) { mDefects.Remove(mDefects.FindAll(defect => defect[3] != 0.0)[manualDefectIndex]); }

        public void VectorsToBytearray(out object pVarPersistBytes)
        {
            byte[] bytes = new byte[mDefects.Count * 4 * sizeof(double)];
            for (int i = 0; i < mDefects.Count; i++)
                System.Buffer.BlockCopy(mDefects[i], 0, bytes, i * 4 * sizeof(double), 4 * sizeof(double));
            pVarPersistBytes = bytes;
        }
        public void BytearrayToVectors(object varPersistBytes)
        {
            mDefects.Clear();
            byte[] bytes = varPersistBytes as byte[];
            for (int at = 0; bytes != null && at + 4 * sizeof(double) <= bytes.Length; at += 4 * sizeof(double))
            {
                double[] defect = new double[4];
                System.Buffer.BlockCopy(bytes, at, defect, 0, 4 * sizeof(double));
                mDefects.Add(defect);
            }
        }

        public System.Drawing.Size OutputSize(System.Drawing.Size input) { return input; }

        public System.Drawing.Bitmap Apply(System.Drawing.Bitmap input)
        {
            System.Collections.Generic.List<double[]> eyes = new System.Collections.Generic.List<double[]>(mDefects);
            if (mManual != null && mManual[0] >= 0.0)
                eyes.Add(mManual);
            double reach = System.Math.Max(input.Width, input.Height) / 20.0;
            System.Drawing.Rectangle all = new System.Drawing.Rectangle(System.Drawing.Point.Empty, input.Size);
            System.Drawing.Imaging.BitmapData data = input.LockBits(all, System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            try
            {
                byte[] row = new byte[input.Width * 4];
                foreach (double[] eye in eyes)
                {
                    double share = System.Math.Max(0.0, System.Math.Min(1.0, eye[2]));
                    double cx = eye[0] * input.Width, cy = eye[1] * input.Height;
                    for (int y = System.Math.Max(0, (int)(cy - reach)); y < System.Math.Min(input.Height, (int)(cy + reach) + 1); y++)
                    {
                        System.IntPtr line = System.IntPtr.Add(data.Scan0, y * data.Stride);
                        System.Runtime.InteropServices.Marshal.Copy(line, row, 0, row.Length);
                        for (int x = System.Math.Max(0, (int)(cx - reach)); x < System.Math.Min(input.Width, (int)(cx + reach) + 1); x++)
                        {
                            int i = x * 4;   // B, G, R, A
                            int other = System.Math.Max(row[i], row[i + 1]);
                            if ((x - cx) * (x - cx) + (y - cy) * (y - cy) <= reach * reach && row[i + 2] > 1.5 * other)
                                row[i + 2] = (byte)System.Math.Round(row[i + 2] - share * (row[i + 2] - other));
                        }
                        System.Runtime.InteropServices.Marshal.Copy(row, 0, line, row.Length);
                    }
                }
            }
            finally
            {
                input.UnlockBits(data);
            }
            return input;
        }
    }
}
