// Stand-in for the maker's imaging engine COM library IMXCHANNELSELECTOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given; the channel select node joins the engine graph stand-in (stubs/ImxEngineGraph.cs) and makes the picture passing through it grey when it selects the luminance.
namespace IMXCHANNELSELECTOPERATIONCTRLLib
{
    public interface IImxChannelSelectOperation
    {
        object OutputColorSpace { get; set; }
        void SelectChannels(int[] p0);
    }
    public enum ImxColorSpace { omronCS_RGB, omronCS_Luminance }
    /// <summary>The channel select node: with the luminance as its output colour space each pixel becomes its luminance.</summary>
    public class ImxChannelSelectOperationClass : global::IMXCHANNELSELECTOPERATIONCTRLLib.IImxChannelSelectOperation, global::IMXCROPOPERATIONCTRLLib.IImxTransform, global::IMXTRANSFORMCOLLECTIONCTRLLib.IImxTransform, global::ImxEngineStandIn.ImxGraph.IOperation
    {
        public object OutputColorSpace { get; set; }
        public void SelectChannels(int[] p0) { }
        public string ImageSource { get; set; }
        public string Label { get; set; }
        public string ControlName() { return global::ImxEngineStandIn.ImxGraph.NameOf(this); }
        public double GetWidth(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, true); }
        public double GetHeight(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, false); }
        public void DumpGraph(string fileName) { }

        public System.Drawing.Size OutputSize(System.Drawing.Size input) { return input; }

        public System.Drawing.Bitmap Apply(System.Drawing.Bitmap input)
        {
            if (!ImxColorSpace.omronCS_Luminance.Equals(OutputColorSpace))
                return input;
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
                        row[i] = row[i + 1] = row[i + 2] = (byte)System.Math.Round(0.114 * row[i] + 0.587 * row[i + 1] + 0.299 * row[i + 2]);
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
