// Stand-in for the maker's imaging engine COM library IMXCOLORADJUSTOPERATIONCTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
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
}
