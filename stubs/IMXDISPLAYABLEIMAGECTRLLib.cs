// Stand-in for the maker's imaging engine COM library IMXDISPLAYABLEIMAGECTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXDISPLAYABLEIMAGECTRLLib
{
    public class ImxDisplayableImage
    {
        public int DisplayHeight { get; set; }
        public int DisplayWidth { get; set; }
        public void InitView(dynamic covert, int p1, int renderWidth, int renderHeight) { }
        public int OffsetX { get; set; }
        public int OffsetY { get; set; }
        public void Repaint(int p0, int p1, int p2, int renderWidth, int renderHeight) { }
    }
    public class ImxDisplayableImageClass : global::IMXDISPLAYABLEIMAGECTRLLib.ImxDisplayableImage
    {
        public int DisplayHeight { get; set; }
        public int DisplayWidth { get; set; }
        public void InitView(dynamic covert, int p1, int renderWidth, int renderHeight) { }
        public int OffsetX { get; set; }
        public int OffsetY { get; set; }
        public void Repaint(int p0, int p1, int p2, int renderWidth, int renderHeight) { }
    }
}
