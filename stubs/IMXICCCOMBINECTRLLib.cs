// Stand-in for the maker's imaging engine COM library IMXICCCOMBINECTRLLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace IMXICCCOMBINECTRLLib
{
    public interface IImxICCCombineAgg
    {
        bool CacheProfiles { get; set; }
        global::IMXICCCOMBINECTRLLib.ImxColorSpace ColorSpace { get; set; }
        global::IMXICCCOMBINECTRLLib.ImxDataType DataType { get; set; }
        global::IMXICCCOMBINECTRLLib.ImxIccProfileIntent ProfileIntent0 { get; set; }
        global::IMXICCCOMBINECTRLLib.ImxIccProfileIntent ProfileIntent1 { get; set; }
        global::IMXICCCOMBINECTRLLib.ImxIccProfileIntent ProfileIntent2 { get; set; }
        global::IMXICCCOMBINECTRLLib.ImxIccProfileIntent ProfileIntent3 { get; set; }
        string ProfilePath0 { get; set; }
        string ProfilePath1 { get; set; }
        string ProfilePath2 { get; set; }
        string ProfilePath3 { get; set; }
        global::IMXICCCOMBINECTRLLib.ImxIccProfileType ProfileType0 { get; set; }
        global::IMXICCCOMBINECTRLLib.ImxIccProfileType ProfileType1 { get; set; }
        global::IMXICCCOMBINECTRLLib.ImxIccProfileType ProfileType2 { get; set; }
        global::IMXICCCOMBINECTRLLib.ImxIccProfileType ProfileType3 { get; set; }
    }
    public interface IImxICCCombineAgg3
    {
        bool IgnoreBadProfiles { get; set; }
    }
    public enum ImxColorSpace { }
    public enum ImxDataType { }
    public enum ImxIccProfileIntent { }
    public enum ImxIccProfileType { }
}
