/*
 * Declares an internal value type holding a name, a firmware string and a ReaderType, and a public
 * interface that maps a drive letter to a ReaderType and checks whether a given ReaderType is
 * present.
 */
using PortableDeviceApiLib;
using PortableDeviceTypesLib;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Input.Grouping;
using DEVICEINSTALLCTRLLib;
using CAMERACARDREADERLib;

namespace Velneto.RetailPlatform.FileCaptureDevice
{
    /// <summary>
    /// Has no access modifier, so it is visible only inside this assembly.
    /// </summary>
    struct DeviceCharacteristics
    {
        public string _name;
        public string _firmware;
        public ReaderType _driveType;
    }


    public interface ICameraCardCaptureDevice
    {
        ReaderType GetReaderType(char driveLetter);
        bool IsReaderTypePresent(ReaderType DesiredReaderType);
    }
}
