// Stand-in for the maker's imaging engine COM library IMXVIBRANCYOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given; the vibrancy node joins the engine graph stand-in (stubs/ImxEngineGraph.cs) and makes the colours of the picture passing through it stronger.
namespace IMXVIBRANCYOPERATIONCTRLLib
{
    public interface IImxVibrancyOperation
    {
        short Button { get; set; }
        string LutFilename { get; set; }
    }
    /// <summary>
    /// The vibrancy (colour restore) node: each level of Button moves every channel a tenth further from the pixel's
    /// grey (its luminance); 0 leaves the picture. The engine's vibrancy table (LutFilename) is not read.
    /// </summary>
    public class ImxVibrancyOperationClass : global::IMXVIBRANCYOPERATIONCTRLLib.IImxVibrancyOperation, global::IMXCROPOPERATIONCTRLLib.IImxTransform, global::IMXTRANSFORMCOLLECTIONCTRLLib.IImxTransform, global::ImxEngineStandIn.ImxGraph.IOperation
    {
        public short Button { get; set; }
        public string LutFilename { get; set; }
        public string ImageSource { get; set; }
        public string Label { get; set; }
        public string ControlName() { return global::ImxEngineStandIn.ImxGraph.NameOf(this); }
        public double GetWidth(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, true); }
        public double GetHeight(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, false); }
        public void DumpGraph(string fileName) { }

        public System.Drawing.Size OutputSize(System.Drawing.Size input) { return input; }

        public System.Drawing.Bitmap Apply(System.Drawing.Bitmap input)
        {
            if (Button == 0)
                return input;
            double gain = 1.0 + Button / 10.0;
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
                        double grey = 0.114 * row[i] + 0.587 * row[i + 1] + 0.299 * row[i + 2];
                        for (int c = 0; c < 3; c++)
                            row[i + c] = (byte)System.Math.Round(System.Math.Max(0.0, System.Math.Min(255.0, grey + (row[i + c] - grey) * gain)));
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
