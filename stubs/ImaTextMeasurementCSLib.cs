// Stand-in for the maker's text-measurement library (ImaTextMeasurement, ImaTextMeasurementCSLib): measures nothing.
namespace ImaTextMeasurement
{
}
namespace ImaTextMeasurementCSLib
{
    public class ImaTextMeasurement
    {
        public bool AutoFitMargin(int mCanvasId, int mTextBoxId, int p2) { return default; }
        public bool Bold(int mCanvasId, int mTextBoxId, bool p2) { return default; }
        public int CreateCanvas(double p0, double p1) { return default; }
        public int CreateTextBox(int mCanvasId, double p1, double p2, double p3, double p4) { return default; }
        public void DeleteCanvas(int mCanvasId) { }
        public bool FontName(int mCanvasId, int mTextBoxId, string p2) { return default; }
        public bool FontSize(int mCanvasId, int mTextBoxId, float p2) { return default; }
        public bool Italic(int mCanvasId, int mTextBoxId, bool p2) { return default; }
        public void MaxFontSizeInTextBox(int mCanvasId, int mTextBoxId, ref double maxFontSize) { }
        public bool MeasureText(int mCanvasId, int mTextBoxId, ref int numCharsThatFit, ref int numLinesThatFit) { return default; }
        public void MinTextBoxHeight(int mCanvasId, int mTextBoxId, ref double minHeightInInches) { }
        public bool NewCanvasSize(int mCanvasId, double widthInInches, double heightInInches) { return default; }
        public bool NewTextBoxSize(int mCanvasId, int mTextBoxId, double p2, double p3, double widthInInches, double heightInInches) { return default; }
        public bool StrikeThrough(int mCanvasId, int mTextBoxId, bool p2) { return default; }
        public bool Text(int mCanvasId, int mTextBoxId, string theText) { return default; }
        public bool UnderScore(int mCanvasId, int mTextBoxId, bool p2) { return default; }
        public bool WordWrap(int mCanvasId, int mTextBoxId, bool wordWrap) { return default; }
    }
}
