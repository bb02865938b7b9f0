namespace Velneto.RetailPlatform.FileCaptureDevice
{
	public interface IThumbDriveCaptureDevice
	{
        //Turns auto configuration on
        void EnableAutoConfigure();

        //Turns auto configuration off
        void DisableAutoConfigure();

        ThumbDriveAvailabilityCode IsDeviceAvailable(bool retry);
    }

    public enum ReaderType
    {
        UNKNOWN_PhysicalDriveType,
        CompactFlash_PhysicalDriveType,
        SecureDigital_MMC_PhysicalDriveType,
        MemoryStick_PhysicalDriveType,
        xD_PhysicalDriveType,
        SmartMedia_PhysicalDriveType,
        MemoryStickDuo_PhysicalDriveType,
        MiniSD_PhysicalDriveType,
        SecureDigital_MMC_RSMMC_PhysicalDriveType,
        MemoryStick_MSPRO_MSDUO_MSDUOPRO_PhysicalDriveType,
        MicroSD_PhysicalDriveType,
        SecureDigital_PhysicalDriveType,
        xD_MemoryStick_PhysicalDriveType,
        MCR200_CF_PhysicalDriveType,
        MCR200_microSD_PhysicalDriveType,
        MCR200_MS_PhysicalDriveType,
        MCR200_SD_PhysicalDriveType,

        // the reader types as the kiosk's Flash screens ask for them: the xD (PC card) reader, the Memory Stick Duo readers
        FCD_READERTYPE_PCCARD = xD_PhysicalDriveType,
        FCD_READERTYPE_BOMB = MemoryStickDuo_PhysicalDriveType,
        FCD_READERTYPE_MICROBOMB = MemoryStick_MSPRO_MSDUO_MSDUOPRO_PhysicalDriveType
    }

    public enum ThumbDriveAvailabilityCode
    {
        VALID_USB_MSD_AVAILABLE,
        USB_NON_MSD_AVAILABLE,
        USB_RO_NTFS_MSD_AVAILABLE,
        USB_DEVICE_NOT_AVAILABLE,
        Unknown,    // the availability could not be told (042 FileInputUSBDeviceInstructionsController)
        Available = VALID_USB_MSD_AVAILABLE,
        OK = VALID_USB_MSD_AVAILABLE,
        // the USB instructions' names for the codes above (042 FileInputUSBDeviceInstructionsController)
        NoDrive = USB_DEVICE_NOT_AVAILABLE, InvalidFileSystem = USB_NON_MSD_AVAILABLE, NotNTFS = USB_RO_NTFS_MSD_AVAILABLE
    }
}
