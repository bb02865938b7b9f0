// Stand-in for the parts of the maker's crop-viewer COM type library (IMXCROPVIEWERCTRLLib, 024) that its interop files lack: the coclass and event interfaces and the spatial-unit enum.
namespace IMXCROPVIEWERCTRLLib
{
    public interface ImxCropViewer
    {
    }

    public interface IImxCropViewerEvent_Event
    {
    }

    public enum ImxSpatialUnit { ImxSpatialUnitPixel, ImxMeasuredUnits, ImxScaleFactor }
}
