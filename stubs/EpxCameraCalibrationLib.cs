// Stand-in for the parts of the maker's camera-calibration COM type library (EpxCameraCalibrationLib, 067) that its interop file lacks: the coclass and event interfaces.
namespace EpxCameraCalibrationLib
{
    public interface EpxCameraCalibration : IEpxCameraCalibration
    {
    }

    public interface _IEpxCameraCalibrationEvents
    {
    }

    public interface _IEpxCameraCalibrationEvents_Event
    {
    }
}
