// Stand-in for the maker's imaging engine COM library IMXIMAGETINTOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given; the image tint node joins the engine graph stand-in (stubs/ImxEngineGraph.cs) and tints the picture passing through it in its tint colour.
namespace IMXIMAGETINTOPERATIONCTRLLib
{
    public interface IImxImageTintOperation
    {
        double BgBlue { get; set; }
        double BgGreen { get; set; }
        double BgRed { get; set; }
        double DesaturateHighlights { get; set; }
        double Opacity { get; set; }
        double SaturationExponent { get; set; }
        double TintBlue { get; set; }
        double TintGreen { get; set; }
        double TintRed { get; set; }
    }
    /// <summary>
    /// The image tint node: each pixel becomes its luminance L moved toward the tint colour (TintRed, TintGreen, TintBlue, 0 to 1)
    /// by the colour's difference from its own luminance, less in the highlights (by DesaturateHighlights times L to the
    /// power SaturationExponent), laid over the picture at Opacity. The background colour (BgRed, BgGreen, BgBlue) of
    /// the picture's transparent parts is not used.
    /// </summary>
    public class ImxImageTintOperationClass : global::IMXIMAGETINTOPERATIONCTRLLib.IImxImageTintOperation, global::IMXCROPOPERATIONCTRLLib.IImxTransform, global::IMXTRANSFORMCOLLECTIONCTRLLib.IImxTransform, global::ImxEngineStandIn.ImxGraph.IOperation
    {
        public double BgBlue { get; set; }
        public double BgGreen { get; set; }
        public double BgRed { get; set; }
        public double DesaturateHighlights { get; set; }
        public double Opacity { get; set; }
        public double SaturationExponent { get; set; }
        public double TintBlue { get; set; }
        public double TintGreen { get; set; }
        public double TintRed { get; set; }
        public string ImageSource { get; set; }
        public string Label { get; set; }
        public string ControlName() { return global::ImxEngineStandIn.ImxGraph.NameOf(this); }
        public double GetWidth(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, true); }
        public double GetHeight(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, false); }
        public void DumpGraph(string fileName) { }

        public System.Drawing.Size OutputSize(System.Drawing.Size input) { return input; }

        public System.Drawing.Bitmap Apply(System.Drawing.Bitmap input)
        {
            double[] tint = { TintBlue, TintGreen, TintRed };
            double tintGrey = 0.114 * TintBlue + 0.587 * TintGreen + 0.299 * TintRed;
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
                        double grey = (0.114 * row[i] + 0.587 * row[i + 1] + 0.299 * row[i + 2]) / 255.0;
                        double chroma = 1.0 - DesaturateHighlights * System.Math.Pow(grey, SaturationExponent);
                        for (int c = 0; c < 3; c++)
                        {
                            double tinted = 255.0 * (grey + chroma * (tint[c] - tintGrey));
                            row[i + c] = (byte)System.Math.Round(System.Math.Max(0.0, System.Math.Min(255.0, row[i + c] + Opacity * (tinted - row[i + c]))));
                        }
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
