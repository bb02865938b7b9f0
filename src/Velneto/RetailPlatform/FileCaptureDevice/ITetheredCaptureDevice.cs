using System;

namespace Velneto.RetailPlatform.FileCaptureDevice
{
	public interface ITetheredCaptureDevice
	{
        //Retrieves the name of the capture device for the file system
        string TetheredDeviceName { get; }

        //Retrieves whether or not the presence of a tethered device should be checked
        bool CheckForTetheredDevice { get; }

        //Retrieves whether or not the presence of a tethered device was checked during the previous device detection
        bool CheckForPreviouslyConnectedTetheredDevice { get; }

        //Fetches the capture device's information from the XML file, and relieves the program from needing to know
        //exactly what that file is or where that file is stored
        void FetchDeviceInformation();

        //Gets the number of images from the device by deligating the call to get this information to the concrete object
        int DeviceImageCount { get; }

        //Gets or sets the number of images to be transferred. If the number of images on the iOS device is greater than this number, the most recent images are used.
        int MostRecentTransferCount { get; set; }

        //Indicates whether the device is in a state where it can begin to be initialized
        bool InitTetheringDevice { get; }

        //Gets the date of the Xth image, where X=imageIndex and if possible, returns a date that contains images
        DateTime GetXMostRecentImageDate(int imageIndex);

        //Indicates whether the connected device is an iOS device
        bool iOS();

        //Indicates whether the iOS App that was last transferred from the connected device (if it is an iOS device)
        //is the Velneto EasyShare App
        bool IsDeviceAppSupported{ get; set; }

        //Indicates whether the iOS App supports the most recent photos option
        bool MostRecentImagesDialogEnabled { get; }

        //True if the connection is in progress; false if not
        bool ConnectionInProgress { get; set; }

        //Indicates that the TetheredCaptureService is (still) looking for a Phone to hook up to
        bool LookingForPhone { get; set; }

        //True if the phone/camera is connected
        bool Connected { get; set; }

        //Event that is raised when the Tethered Device is done being connected to
        event EventHandler FinishedConnection;

        //Event that is raised when a file is found on the device
        event EventHandler FileFoundOnDevice;

        void FinishedPTPConnection();

        //Figures out if video settings should be enabled for the device
        //Needed to make sure video settings aren't enabled for cameras that can't do video
        //The information in DeviceXAttributes.xml ultimately dictates whether or not this is allowed
        bool IncludeVideo { get; set; }

        //Gets the number of images and video from the device by deligating the call to get this information to the concrete object
        int DeviceImageAndVideoCount { get; }

        //Gets the number of documents from the device by deligating the call to get this information to the concrete object
        int DeviceDocumentCount { get; }

        //Indicates if the device is using its JIT download API
        bool AnyJitDownloadsEnabled { get; }

        //Sets any JIT download API flags to false that may be enabled
        void DisableJitDownloads();
        event EventHandler Disconnected;
    }

    public enum PTPDeviceAvailabilityCode
    {
        VALID_USB_MSD_AVAILABLE,
        USB_NON_MSD_AVAILABLE,
        USB_RO_NTFS_MSD_AVAILABLE,
        USB_DEVICE_NOT_AVAILABLE,
        USB_DEVICE_REMOVED,
        // the PTP device is busy (or more than one is connected): ask again
        MULTIPLE_DEVICES_AVAILABLE,
        // the names the tethered instructions read
        DEVICE_AVAILABLE = VALID_USB_MSD_AVAILABLE,
        SURPRISE_REMOVE = USB_DEVICE_REMOVED
    }
}
