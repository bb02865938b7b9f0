using System;
using System.IO;
using WIA;

namespace Velneto.RetailPlatform.FileCaptureDevice
{
    /// <summary>
    /// The camera side of the PTP capture device: whether a camera is connected through WIA, the list of its
    /// pictures (PTPFile: "folder,item id" and the picture's time) and the transfer of one picture into the staging folder.
    /// </summary>
    public partial class PTPCaptureDevice
    {
        private const string WIA_FORMAT_JPEG = "{B96B3CAE-0728-11D3-9D7B-0000F81EF32E}";
        private const int WIA_ITEM_FLAG_FOLDER = 0x4;

        /// <summary>Whether a camera is connected now.</summary>
        public PTPDeviceAvailabilityCode IsDeviceConnected2
        {
            get { return IsDeviceAvailable2(); }
        }

        /// <summary>Whether WIA gave a camera device the last time the device connected.</summary>
        public bool PTPDeviceDetected
        {
            get { return _wdev != null; }
        }

        protected PTPDeviceAvailabilityCode IsDeviceAvailable2()
        {
            if (_wdev == null && !ConnectToDevice())
                return PTPDeviceAvailabilityCode.USB_DEVICE_NOT_AVAILABLE;
            return PTPDeviceAvailabilityCode.VALID_USB_MSD_AVAILABLE;
        }

        /// <summary>Adds the pictures of the items (looking into the folders of the white list) to the camera's file list.</summary>
        private void RecursiveGetImages(string folder, Items items, bool iOS)
        {
            if (items == null)
                return;
            foreach (Item item in items)
            {
                int flags = Convert.ToInt32(item.Properties.get_Item(ref PropItemFlags).get_Value());
                string name = Convert.ToString(item.Properties.get_Item(ref PropItemName).get_Value());
                if ((flags & WIA_ITEM_FLAG_FOLDER) != 0)
                {
                    if (iOS || folderWhiteList == null || folderWhiteList.Contains(name))
                        RecursiveGetImages(folder.Length == 0 ? name : folder, item.Items, iOS);
                }
                else
                {
                    object stamp = item.Properties.get_Item(ref PropTimeStamp).get_Value();
                    ptpFiles.Add(new PTPFile(folder + "," + item.ItemID, stamp is DateTime ? (DateTime)stamp : DateTime.MinValue));
                }
            }
        }

        /// <summary>Copies one picture of the camera into its folder of the staging area and adds it to the sources.</summary>
        private void TransferImages(string folder, Item item, Input.Grouping.FindSourcesEventArgs arg)
        {
            GenerateFolder(folder);
            string name = Convert.ToString(item.Properties.get_Item(ref PropItemName).get_Value());
            string ext = Convert.ToString(item.Properties.get_Item(ref PropFilenameExtension).get_Value());
            string fileName = Path.Combine(Path.Combine(_stage, folder), name + "." + (ext.Length > 0 ? ext : "jpg"));
            ImageFile image = (ImageFile)item.Transfer(WIA_FORMAT_JPEG);
            SaveImage(image, fileName, arg);
        }
    }
}
