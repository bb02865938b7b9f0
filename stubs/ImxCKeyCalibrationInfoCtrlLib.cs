// Stand-in for the maker's imaging engine COM library ImxCKeyCalibrationInfoCtrlLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace ImxCKeyCalibrationInfoCtrlLib
{
    public interface IImxCKeyCalibrationInfo
    {
        int BgChromaLengthHi { get; set; }
        int BgChromaLengthLo { get; set; }
        int BgHueHi { get; set; }
        int BgHueLo { get; set; }
        int BgRgbLengthHi { get; set; }
        int BgRgbLengthLo { get; set; }
        int BgSaturationHi { get; set; }
        int BgSaturationLo { get; set; }
        void LoadFromBinaryFile(string value0);
    }
    public class ImxCKeyCalibrationInfoClass : global::ImxCKeyCalibrationInfoCtrlLib.IImxCKeyCalibrationInfo
    {
        public int BgChromaLengthHi { get; set; }
        public int BgChromaLengthLo { get; set; }
        public int BgHueHi { get; set; }
        public int BgHueLo { get; set; }
        public int BgRgbLengthHi { get; set; }
        public int BgRgbLengthLo { get; set; }
        public int BgSaturationHi { get; set; }
        public int BgSaturationLo { get; set; }
        public void LoadFromBinaryFile(string value0) { }
    }
}
