/*
 * Declares nine integer constants, 0 through 8, one for each listed interface name, as an
 * enumeration that carries its own COM GUID attribute.
 */
namespace TLXLib
{
    using System.Runtime.InteropServices;

    [Guid("D348A941-DE37-44DE-B8A1-80B7D9864244")]
    public enum INT_IID_000
    {
        INT_IID_ITLAMain = 0,
        INT_IID_IScanPictures = 1,
        INT_IID_ISavePictures = 2,
        INT_IID_ICalibrationWizard = 3,
        INT_IID_ITLXMain = 4,
        INT_IID_ISavePictures1 = 5,
        INT_IID_IScanPictures2 = 6,
        INT_IID_ISavePictures2 = 7,
        INT_IID_ISavePictures3 = 8,
    }
}
