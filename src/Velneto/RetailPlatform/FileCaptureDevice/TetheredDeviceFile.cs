/*
 * Describes a file on a tethered device: the base type holds the uid and name, and this adds
 * creation time, size and parent folder as settable properties.
 */
using System;

namespace Velneto.RetailPlatform.FileCaptureDevice
{
    public class TetheredDeviceFile : TetheredDeviceObject
    {
        /// <summary>
        /// Takes parentFolder last, while the image and video subclasses take it third.
        /// </summary>
        public TetheredDeviceFile(string uid, string filename, DateTime createdDateTime, Int64 fileSize, string parentFolder) : base(uid, filename)
        {
            this.CreatedDateTime = createdDateTime;
            this.FileSize = fileSize;
            this.ParentFolder = parentFolder;
        }

        public DateTime CreatedDateTime { get; set; }
        public Int64 FileSize { get; set; }
        public string ParentFolder { get; set; }
    }
}
