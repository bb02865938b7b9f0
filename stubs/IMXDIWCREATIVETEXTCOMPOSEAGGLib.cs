// Stand-in for the maker's imaging engine COM library IMXDIWCREATIVETEXTCOMPOSEAGGLib: the transform, source and sink types the code names; they keep the properties they are given; the creative text node joins the engine graph stand-in (stubs/ImxEngineGraph.cs) and writes its caption on the picture passing through it.
namespace IMXDIWCREATIVETEXTCOMPOSEAGGLib
{
    public interface IEKCKioskEditComposedPosition
    {
        double ReferenceAspectRatio { get; set; }
        double XLocation { get; set; }
        double YLocation { get; set; }
    }
    public interface IEKCKioskEditComposite
    {
        double ComposedHeight { get; set; }
        double ComposedWidth { get; set; }
        double XLocation { get; set; }
        double YLocation { get; set; }
    }
    public interface IEKCKioskEditRotation
    {
        double RotationAngle { get; set; }
    }
    public interface IImxCreativeTextComposeAgg
    {
        double Blue { get; set; }
        string Caption { get; set; }
        string FontName { get; set; }
        double Green { get; set; }
        string Label { get; set; }
        double Red { get; set; }
    }
    public interface IImxCreativeTextComposeAgg2
    {
        global::IMXDIWCREATIVETEXTCOMPOSEAGGLib.ImxTextJustification Justification { get; set; }
    }
    public interface IImxCreativeTextComposeAgg3
    {
        dynamic Blue { get; set; }
        bool Bold { get; set; }
        string Caption { get; set; }
        string FontName { get; set; }
        dynamic Green { get; set; }
        bool Italic { get; set; }
        dynamic Justification { get; set; }
        dynamic Red { get; set; }
        bool Underline { get; set; }
    }
    public interface IImxCreativeTextComposeAgg4
    {
        dynamic BgFillBlue { get; set; }
        dynamic BgFillGreen { get; set; }
        double BgFillOpacity { get; set; }
        dynamic BgFillRed { get; set; }
        object Justification { get; set; }
    }
    public interface IImxDIWCreativeTextCompose
    {
    }
    public interface IImxTrampData
    {
        void ContainsKey(string p0, ref bool trampDataFound);
        void GetTrampData(string p0, out object roxTextBoxRP);
        void GetTrampDataKeyNames(ref object tmp);
        void SetTrampData(string p0, dynamic mWidth);
    }
    public interface IImxTransform
    {
        void StatusOK();
    }
    public enum ImxTextJustification { }
    /// <summary>
    /// The creative text node (the text edit's TC_TextAnnotation): writes Caption, its lines split at "\n", in FontName
    /// and the colour Red, Green, Blue (0-255), at its tramp data TextSize (a fraction of the picture's longer side) or, with
    /// none, as large as fits its box, ComposedWidth x ComposedHeight (fractions of the
    /// picture) turned by RotationAngle and placed at XLocation, YLocation; a box filled BgFill* at BgFillOpacity (0-1)
    /// under it; Justification 2 right, 3 centred, else left (TextJustification's values, as TextHelper's preview).
    /// </summary>
    public class ImxCreativeTextComposeAggClass : global::IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxCreativeTextComposeAgg, global::IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxCreativeTextComposeAgg2, global::IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxCreativeTextComposeAgg4, global::IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditRotation, global::IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditComposite, global::IMXDIWCREATIVETEXTCOMPOSEAGGLib.IEKCKioskEditComposedPosition, global::IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxTrampData, global::IMXRESSELECTOPERATIONCTRLLib.IImxTransform, global::IMXCROPOPERATIONCTRLLib.IImxTransform, global::IMXTRANSFORMCOLLECTIONCTRLLib.IImxTransform, global::ImxEngineStandIn.ImxGraph.IOperation
    {
        public double Blue { get; set; }
        public string Caption { get; set; }
        public string FontName { get; set; }
        public double Green { get; set; }
        public string Label { get; set; }
        public double Red { get; set; }
        public global::IMXDIWCREATIVETEXTCOMPOSEAGGLib.ImxTextJustification Justification { get; set; }
        object global::IMXDIWCREATIVETEXTCOMPOSEAGGLib.IImxCreativeTextComposeAgg4.Justification { get { return Justification; } set { Justification = (global::IMXDIWCREATIVETEXTCOMPOSEAGGLib.ImxTextJustification)value; } }
        public dynamic BgFillBlue { get; set; }
        public dynamic BgFillGreen { get; set; }
        public double BgFillOpacity { get; set; }
        public dynamic BgFillRed { get; set; }
        public double RotationAngle { get; set; }
        public double ComposedHeight { get; set; }
        public double ComposedWidth { get; set; }
        public double XLocation { get; set; }
        public double YLocation { get; set; }
        public double ReferenceAspectRatio { get; set; }
        public string ImageSource { get; set; }
        private readonly System.Collections.Generic.Dictionary<string, object> mTrampData = new System.Collections.Generic.Dictionary<string, object>();
        public void ContainsKey(string p0, ref bool trampDataFound) { trampDataFound = mTrampData.ContainsKey(p0); }
        public void GetTrampData(string p0, out object roxTextBoxRP) { mTrampData.TryGetValue(p0, out roxTextBoxRP); }
        public void GetTrampDataKeyNames(ref object tmp) { tmp = new System.Collections.Generic.List<string>(mTrampData.Keys).ToArray(); }
        public void SetTrampData(string p0, dynamic mWidth) { mTrampData[p0] = mWidth; }
        public string ControlName() { return global::ImxEngineStandIn.ImxGraph.NameOf(this); }
        public double GetWidth(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, true); }
        public double GetHeight(int p0) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, false); }
        public int GetHorzResolution(int p0, int nCount) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, true); }
        public int GetVertResolution(int p0, int nCount) { return global::ImxEngineStandIn.ImxGraph.SizeOf(this, false); }
        public int GetNumResolutions(int p0) { return 1; }
        public void StatusOK() { }
        public void DumpGraph(string fileName) { }

        public System.Drawing.Size OutputSize(System.Drawing.Size input) { return input; }

        public System.Drawing.Bitmap Apply(System.Drawing.Bitmap input)
        {
            if (string.IsNullOrEmpty(Caption) || ComposedWidth <= 0.0 || ComposedHeight <= 0.0)
                return input;
            bool turned = RotationAngle == 90.0 || RotationAngle == 270.0;
            float boxWidth = (float)(ComposedWidth * input.Width), boxHeight = (float)(ComposedHeight * input.Height);
            System.Drawing.RectangleF box = new System.Drawing.RectangleF(-boxWidth / 2, -boxHeight / 2, boxWidth, boxHeight);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(input))
            using (System.Drawing.StringFormat format = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic))
            using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb((int)Red, (int)Green, (int)Blue)))
            {
                // the box's middle on the picture: the box is turned about it
                g.TranslateTransform((float)(XLocation * input.Width) + (turned ? boxHeight : boxWidth) / 2, (float)(YLocation * input.Height) + (turned ? boxWidth : boxHeight) / 2);
                g.RotateTransform((float)RotationAngle);
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                if (BgFillOpacity > 0.0)
                    using (System.Drawing.SolidBrush fill = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb((int)(255 * BgFillOpacity), (int)BgFillRed, (int)BgFillGreen, (int)BgFillBlue)))
                        g.FillRectangle(fill, box);
                format.Alignment = (int)Justification == 2 ? System.Drawing.StringAlignment.Far : (int)Justification == 3 ? System.Drawing.StringAlignment.Center : System.Drawing.StringAlignment.Near;
                format.LineAlignment = System.Drawing.StringAlignment.Center;
                System.Drawing.SizeF size;
                using (System.Drawing.Font measured = new System.Drawing.Font(FontName ?? "Arial", 100f, System.Drawing.GraphicsUnit.Pixel))
                    size = g.MeasureString(Caption, measured, System.Drawing.PointF.Empty, format);
                object textSize;
                float fitted = mTrampData.TryGetValue("TextSize", out textSize) && (double)textSize > 0.0 ? (float)((double)textSize * System.Math.Max(input.Width, input.Height))
                    : 100f * System.Math.Min(boxWidth / size.Width, boxHeight / size.Height);
                using (System.Drawing.Font font = new System.Drawing.Font(FontName ?? "Arial", System.Math.Max(1f, fitted), System.Drawing.GraphicsUnit.Pixel))
                    g.DrawString(Caption, font, brush, box, format);
            }
            return input;
        }
    }
}
