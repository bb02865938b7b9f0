// Stand-in for the maker's imaging engine COM library IMXCOLORADJUSTOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given; the colour adjustment node joins the engine graph stand-in (stubs/ImxEngineGraph.cs) and shifts the channels of the picture passing through it.
namespace IMXCOLORADJUSTOPERATIONCTRLLib
{
    public interface IImxColorAdjustOperation
    {
        double Blue { get; set; }
        double Brightness { get; set; }
        global::IMXCOLORADJUSTOPERATIONCTRLLib.ImxColorSpace ColorSpace { get; set; }
        double Contrast { get; set; }
        double Green { get; set; }
        double Red { get; set; }
        bool RunSba { get; set; }
        void SetupDefaultsForSbaOverride();
    }
    public interface IImxColorAdjustOperation3
    {
        double Brightness { get; set; }
        global::IMXCOLORADJUSTOPERATIONCTRLLib.ImxColorSpace ColorSpace { get; set; }
        double Contrast { get; set; }
        double GreenMag { get; set; }
        double Illuminant { get; set; }
        double NeutralPoint { get; set; }
        bool RunSba { get; set; }
        global::IMXCOLORADJUSTOPERATIONCTRLLib.ImxSbaAlgorithm SbaAlgorithm { get; set; }
        double SbaEdgeOffsetConstant { get; set; }
        double SbaWeightedStripOffsetConstant { get; set; }
        void SetupDefaultsForSbaOverride();
        double SfsFactor { get; set; }
    }
    public enum ImxColorSpace { }
    public enum ImxSbaAlgorithm { }
    /// <summary>
    /// The colour adjustment node: Red, Green and Blue shift their channel and Brightness all three, by that fraction of
    /// the channel's range; Contrast stretches the channels about their middle by 1 + Contrast (0 everywhere: no change).
    /// The scene balance (RunSba) is the engine's own analysis and is not done.
    /// </summary>
    public class ImxColorAdjustOperationClass : global::IMXCOLORADJUSTOPERATIONCTRLLib.IImxColorAdjustOperation, global::IMXCOLORADJUSTOPERATIONCTRLLib.IImxColorAdjustOperation3, global::IMXCROPOPERATIONCTRLLib.IImxTransform, global::IMXTRANSFORMCOLLECTIONCTRLLib.IImxTransform, global::ImxEngineStandIn.ImxGraph.IOperation
    {
        public double Blue { get; set; }
        public double Brightness { get; set; }
        public global::IMXCOLORADJUSTOPERATIONCTRLLib.ImxColorSpace ColorSpace { get; set; }
        public double Contrast { get; set; }
        public double Green { get; set; }
        public double Red { get; set; }
        public bool RunSba { get; set; }
        public void SetupDefaultsForSbaOverride() { }
        public double GreenMag { get; set; }
        public double Illuminant { get; set; }
        public double NeutralPoint { get; set; }
        public global::IMXCOLORADJUSTOPERATIONCTRLLib.ImxSbaAlgorithm SbaAlgorithm { get; set; }
        public double SbaEdgeOffsetConstant { get; set; }
        public double SbaWeightedStripOffsetConstant { get; set; }
        public double SfsFactor { get; set; }
        public string ImageSource { get; set; }
        public string Label { get; set; }
        public string ControlName() { return global::ImxEngineStandIn.ImxGraph.NameOf(this); }
        public double GetWidth(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, true); }
        public double GetHeight(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, false); }
        public int GetHorzResolution(int p0, int res) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, true); }
        public int GetVertResolution(int p0, int res) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, false); }
        public void DumpGraph(string fileName) { }

        public System.Drawing.Size OutputSize(System.Drawing.Size input) { return input; }

        // the new value of each of the 256 values of a channel shifted by shift
        private byte[] Table(double shift)
        {
            byte[] table = new byte[256];
            for (int value = 0; value < 256; value++)
            {
                double adjusted = ((value / 255.0 + shift + Brightness) - 0.5) * (1.0 + Contrast) + 0.5;
                table[value] = (byte)System.Math.Round(255.0 * System.Math.Max(0.0, System.Math.Min(1.0, adjusted)));
            }
            return table;
        }

        public System.Drawing.Bitmap Apply(System.Drawing.Bitmap input)
        {
            if (Red == 0.0 && Green == 0.0 && Blue == 0.0 && Brightness == 0.0 && Contrast == 0.0)
                return input;
            byte[] red = Table(Red), green = Table(Green), blue = Table(Blue);
            System.Drawing.Rectangle all = new System.Drawing.Rectangle(System.Drawing.Point.Empty, input.Size);
            System.Drawing.Imaging.BitmapData data = input.LockBits(all, System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            try
            {
                byte[] row = new byte[input.Width * 4];
                for (int y = 0; y < input.Height; y++)
                {
                    System.IntPtr line = System.IntPtr.Add(data.Scan0, y * data.Stride);
                    System.Runtime.InteropServices.Marshal.Copy(line, row, 0, row.Length);
                    for (int i = 0; i < row.Length; i += 4)   // B, G, R, A
                    {
                        row[i] = blue[row[i]];
                        row[i + 1] = green[row[i + 1]];
                        row[i + 2] = red[row[i + 2]];
                    }
                    System.Runtime.InteropServices.Marshal.Copy(row, 0, line, row.Length);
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
