// Stand-in for the maker's imaging engine COM library IMXPRODUCTCTSCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing; the CTS document (ImxProductCtsClass) answers its file's canvas and image holes; as a node of the engine graph stand-in (stubs/ImxEngineGraph.cs) it renders its canvas blank (white): the layout's artwork and the pictures in its holes are not composed.
namespace IMXPRODUCTCTSCTRLLib
{
    public interface IImxCtsCalendarInfo
    {
        void SetCalendarDaysOfWeekNamesById(int index, string p1);
        void SetCalendarDaysOfWeekNamesByName(string name, string p1);
        void SetCalendarFirstDayInWeekById(int index, int p1);
        void SetCalendarFirstDayInWeekByName(string name, int p1);
        void SetCalendarMonthById(int index, int p1);
        void SetCalendarMonthByName(string name, int p1);
        void SetCalendarMonthNameById(int index, string p1);
        void SetCalendarMonthNameByName(string name, string p1);
        void SetCalendarYearById(int index, int p1);
        void SetCalendarYearByName(string name, int p1);
    }
    public interface IImxProductCts
    {
        string Filename { get; set; }
        double GetHeight(int p0);
        string GetTextInHoleByName(string textHoleName);
        double GetWidth(int p0);
        int NumImageHoles { get; set; }
        int NumTextHoles { get; set; }
        void SetTextInHoleByName(string textHoleName, string textHoleValue);
        int get_CompositionGroup(int i);
        double get_CompositionHeight(int imageIndex);
        double get_CompositionWidth(int imageIndex);
        bool get_ForcePrintBorder();
        char get_PrintPropertyV();
        double get_XLocation(int imageIndex);
        double get_YLocation(int imageIndex);
    }
    public interface IImxProductCts2
    {
        void SetImageInHoleById(int nIndex, string name);
        void SetXmlAttributeInImageHoleById(int nIndex, string p1, string p2, bool p3);
    }
    public interface IImxProductCts4
    {
        int NumQRCodeImageHoles { get; set; }
        void SetQRCodeImageInHoleById(int nID, string controlName);
        void SetQRCodeImageInHoleByName(string holeName, string controlName);
    }
    public interface IImxTransform
    {
        string ControlName();
        double GetHeight(int p0);
        double GetWidth(int p0);
    }
    // The layout of its CTS file (Filename, a name the path accessor qualifies), read as the product definitions read it:
    // the canvas' size in its units, and each image hole's place and size as fractions of the canvas.
    public class ImxProductCtsClass : global::IMXPRODUCTCTSCTRLLib.IImxProductCts, global::IMXTRANSFORMCOLLECTIONCTRLLib.IImxTransform, global::IMXCROPOPERATIONCTRLLib.IImxTransform, global::ImxEngineStandIn.ImxGraph.ISource
    {
        public string ControlName() { return global::ImxEngineStandIn.ImxGraph.NameOf(this); }
        public string Label { get; set; }
        public void DumpGraph(string fileName) { }
        // the canvas, 1000 pixels on its long side
        public global::System.Drawing.Bitmap Picture()
        {
            double width = GetWidth(0), height = GetHeight(0);
            if (width <= 0 || height <= 0)
                return null;
            double scale = 1000.0 / global::System.Math.Max(width, height);
            global::System.Drawing.Bitmap canvas = new global::System.Drawing.Bitmap(global::System.Math.Max(1, (int)global::System.Math.Round(width * scale)), global::System.Math.Max(1, (int)global::System.Math.Round(height * scale)));
            using (global::System.Drawing.Graphics g = global::System.Drawing.Graphics.FromImage(canvas))
                g.Clear(global::System.Drawing.Color.White);
            return canvas;
        }
        private global::Velneto.RetailPlatform.ProductDefinitions.ProductDefinitions.ProductDefinition _layout;
        private string _filename;
        public string Filename
        {
            get { return _filename; }
            set { _filename = value; _layout = new global::Velneto.RetailPlatform.ProductDefinitions.ProductDefinitions.ProductDefinition((string)null, value); }
        }
        public double GetHeight(int p0) { return _layout == null ? 0.0 : _layout.CanvasHeight; }
        public string GetTextInHoleByName(string textHoleName) { return default; }
        public double GetWidth(int p0) { return _layout == null ? 0.0 : _layout.CanvasWidth; }
        public int NumImageHoles { get; set; }
        public int NumTextHoles { get; set; }
        public void SetTextInHoleByName(string textHoleName, string textHoleValue) { }
        public int get_CompositionGroup(int i) { return default; }
        public double get_CompositionHeight(int imageIndex) { return HasHole(imageIndex) ? _layout.GetImageHoleCompositionHeight(imageIndex) / _layout.CanvasHeight : 0.0; }
        public double get_CompositionWidth(int imageIndex) { return HasHole(imageIndex) ? _layout.GetImageHoleCompositionWidth(imageIndex) / _layout.CanvasWidth : 0.0; }
        public bool get_ForcePrintBorder() { return default; }
        public char get_PrintPropertyV() { return default; }
        public double get_XLocation(int imageIndex) { return HasHole(imageIndex) ? _layout.GetImageHoleXLocation(imageIndex) / _layout.CanvasWidth : 0.0; }
        public double get_YLocation(int imageIndex) { return HasHole(imageIndex) ? _layout.GetImageHoleYLocation(imageIndex) / _layout.CanvasHeight : 0.0; }
        private bool HasHole(int imageIndex) { return _layout != null && _layout.HasImageHoleInformation && imageIndex >= 0 && imageIndex < _layout.InputCount; }
    }
}
