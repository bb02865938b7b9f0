/*
 * Marks a device file as an image without adding any state; the constructor only moves
 * parentFolder to the last slot for the base call.
 */
using System;

namespace Velneto.RetailPlatform.FileCaptureDevice
{
    public class TetheredDeviceImage : TetheredDeviceFile
    {
        public TetheredDeviceImage(string uid, string filename, string parentFolder, DateTime createdDateTime, Int64 fileSize) : base(uid, filename, createdDateTime, fileSize, parentFolder)
        {
        }
    }
}
