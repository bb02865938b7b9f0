/*
 * A device storage object that holds only the uid and name kept by the base type.
 */
namespace Velneto.RetailPlatform.FileCaptureDevice
{
    public class TetheredDeviceStorageObject : TetheredDeviceObject
    {
        public TetheredDeviceStorageObject(string uid, string name) : base(uid, name)
        {
        }
    }
}
