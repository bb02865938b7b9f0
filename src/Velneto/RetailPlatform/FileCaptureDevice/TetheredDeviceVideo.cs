/*
 * Marks a device file as a video without adding any state; like the image type, it moves
 * parentFolder to the base constructor's last slot.
 */
using System;

namespace Velneto.RetailPlatform.FileCaptureDevice
{
    public class TetheredDeviceVideo : TetheredDeviceFile
    {
        public TetheredDeviceVideo(string uid, string filename, string parentFolder, DateTime createdDateTime, Int64 fileSize) : base(uid, filename, createdDateTime, fileSize, parentFolder)
        {
        }
    }
}
