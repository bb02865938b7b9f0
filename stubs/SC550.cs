// Stand-in for the parts of the maker's SC550 PIN-pad COM type library (091_Bindings) that its interop files lack: the
// enumerations its interfaces name (their values are not in the tree; no code names one) and the coclass interface.
// No PIN pad is driven.
namespace SC550
{
    public enum GPSAccType { }
    public enum GPSTransCode { }
    public enum GPSTransID { }
    public enum GPSRespCode { }
    public enum GPSLangCode { }
    public enum GPSRespStatus { }
    public enum GPSPinPadAction { }

    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("5C9A2E0B-3C1D-4F8E-9B6A-2D7E4F1A0C55"), System.Runtime.InteropServices.CoClass(typeof(clsInteracReqClass))]
    public interface clsInteracReq : _clsInteracReq
    {
    }
}
