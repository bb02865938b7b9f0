/*
 * Declares the device layer's shared contracts: delegates for device events, status and error
 * enums, and the interfaces that device classes combine for capture, file capture, scanning, card
 * reading, barcode scanning, printers, media detection, shared locking and wireless receiving.
 * Several enums give second names to existing values, so the two spellings compare equal. Some
 * numbered interfaces extend the earlier ones (ICaptureDevice2, IFileCaptureDevice2 and 3,
 * IHopPrinter2). Others (IDevice2, IScanCaptureDevice2, IScannerClientDevice2,
 * ISharedCaptureDevice2 and 3) stand alone, so a caller has to test a device for each of them
 * separately.
 */
namespace Velneto.RetailPlatform.Device
{
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Imaging.Transforms;
    using Velneto.RetailPlatform.Input;
    using Velneto.RetailPlatform.Input.Grouping;
    using Velneto.RetailPlatform.Input.Sorting;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// The IBarcodeType argument can only name Undefined, because that enum has no other member.
    /// </summary>
    public delegate void BarCodeScannedHandler(IBarcodeType barcodeType, string code);

    /// <summary>
    /// Has the same shape as EventHandler but is a distinct delegate type, so an EventHandler
    /// instance cannot be assigned to an event of this type.
    /// </summary>
    public delegate void CheckForSourcesEventHandler(object sender, EventArgs e);

    /// <summary>
    /// The values are fixed explicitly, so a stored int maps back the same way however the members
    /// are ordered: -1 is UNKNOWN, 0 is UNLOCKED_COOKIE and 1 is LOCKED.
    /// </summary>
    public enum CookieState
    {
        LOCKED = 1,
        UNKNOWN = -1,
        UNLOCKED_COOKIE = 0
    }

    public delegate void DeviceCaptureEventHandler(object sender, EventArgs e);

    /// <summary>
    /// The values are implicit, counting from OK = 0 to ErrorMemoryError = 11. Passed is 0 and
    /// Failed is 1, so a test for Failed also matches NotFound. Which name ToString prints for such
    /// a shared value is not fixed.
    /// </summary>
    public enum DeviceStatusCode
    {
        OK,
        NotFound,
        Error,
        Undefined,
        Unknown,
        Healthy,
        Warning,
        CannotConnect,
        Disabled,
        Configure,
        Enabled,
        ErrorMemoryError,
        Passed = OK,
        Failed = NotFound
    }

    /// <summary>
    /// BadImageFormat and IMAGE_FORMAT are the same value, 6. This enum carries the error in
    /// WirelessObjectErrorHandler.
    /// </summary>
    public enum ErrorType
    {
        NO_ERROR,
        UNKNOWN_ERROR,
        FILE_TYPE_NOT_SUPPORTED,
        UNSUPPORTED_DEVICE_TYPE,
        WINDOWS_SOCKET_ERROR,
        CONNECTION_LOST,
        IMAGE_FORMAT,
        BadImageFormat = IMAGE_FORMAT
    }

    /// <summary>
    /// The five values are explicit, from 0 to 4. The aliases map as follows: Valid and Retrieving
    /// are CaptureInProgress (1); Completed and Retrieved are CaptureCompletedSuccessfully (2);
    /// Failed is CaptureFailedWithError (3). IMonitorBackgroundCapture reports the file and memory
    /// status in this enum.
    /// </summary>
    public enum HiResImageDataStatus
    {
        CaptureCancelled = 4,
        CaptureCompletedSuccessfully = 2,
        CaptureFailedWithError = 3,
        CaptureInProgress = 1,
        NoHiResCaptureInitiated = 0,
        Valid = CaptureInProgress,
        Failed = CaptureFailedWithError,
        Retrieving = CaptureInProgress, Completed = CaptureCompletedSuccessfully, Retrieved = CaptureCompletedSuccessfully
    }

    public interface IAddHealthCheckInfoForRBM
    {
        void AddHealthCheckInfo(List<string> names, List<string> values);
    }

    public interface IAddRBMAlertsAtEndOfDM
    {
        void WriteRBMOnlyAlerts();
    }

    public interface IBarcodeScannerDevice
    {
        void ArmBarcodeScanner();
        void DisarmBarcodeScanner();
        void ShutdownScanner();
        string GetCurrentBarcode();
        string GetCurrentProductCat();
        string GetCurrentProductID();
        string GetCurrentInnerProductID();
    }

    public interface IBarcodeScannerEvents
    {
        event BarCodeScannedHandler BarCodeScanned;
    }

    /// <summary>
    /// Despite its prefix, this is an enum whose only member is Undefined (0).
    /// </summary>
    public enum IBarcodeType
    {
        Undefined
    }

    /// <summary>
    /// Sources are reached by an index through GetSource, with NumberOfSources as their count;
    /// CheckForSourcesEvent has its own delegate type, declared above.
    /// </summary>
    public interface ICaptureDevice : IDevice
    {
        event CheckForSourcesEventHandler CheckForSourcesEvent;

        bool CheckForSources();
        ISource GetSource(int index);

        int NumberOfSources { get; }

        bool IsMediaLoaded { get; }

        bool ValidateMedia { get; }
    }

    /// <summary>
    /// Naming IDevice again adds nothing, because ICaptureDevice already inherits it; the same
    /// holds for the repeated bases of the file capture interfaces.
    /// </summary>
    public interface ICaptureDevice2 : ICaptureDevice, IDevice
    {
        int NumberOfSourceCopyThreads { get; }
    }

    public interface ICardGemPlus
    {
        byte[] AllBytes { get; }

        int Units { get; }

        int authenticate();
        int deductUnitsCmd(int dUnits);
        int readCard();
        void selectSlot(byte slotID);
        /// <summary>
        /// This call takes allowReEncode as an argument, while ICardReaderDevice sets it once
        /// through AllowReEncode and its WriteRID has no such argument.
        /// </summary>
        int writeRIDCmd(string RID, int initValue, bool allowReEncode);
    }

    public interface ICardMagDataParser
    {
        bool CreditCard { get; }

        string CcFormat { get; }

        string CcUserCardNumber { get; }

        string CcUserExpireMonth { get; }

        string CcUserExpireYear { get; }

        string CcUserName { get; }

        string GiftCardNumber { get; }

        int TracksFound { get; }

        void Init();
        string getTrackData(int trackNum);
        int parseCardData(string data, int cardType);
    }

    public interface ICardReaderDevice
    {
        bool GAM326Capable();
        string GetRetailerID(string smallRID_flag);
        bool IsDeviceOpen();
        bool IsSamPresent();
        bool IsSmallRetailer { get; }
        bool LockCard();
        void OpenDevice();
        void Reset();
        int UnlockSmartCard();
        bool UnlockCard();
        /// <summary>
        /// AllowNoSam and AllowReEncode are set-only, so their current values cannot be read
        /// through this interface.
        /// </summary>
        bool AllowNoSam { set; }

        bool AllowReEncode { set; }

        int CardState { get; }

        int CardType { get; set; }

        ICardMagDataParser CardMagneticDataParser { get; }

        ICardGemPlus GemPlusSmartCard { get; }

        string DeviceModelName { get; }

        string GemCardDump { get; }

        string GemCardValue { get; }

        string MagneticCardData { get; }

        int ReadMagneticCard();
        int ReadSmartCard();
        int DeductUnits(int units);
        int WriteRID(string RID, int initValue);
        void Stop();
        void CloseDevice();
        void CycleDevice();
    }

    /// <summary>
    /// The three initialization events use different delegate types that share one signature with
    /// DeviceInitEventArgs; a method can handle any of them, but a delegate instance of one type
    /// cannot be assigned to another's event.
    /// </summary>
    public interface IDevice
    {
        event InitStartEventHandler OnInitStartEvent;
        event InitDataEventHandler OnInitDataEvent;
        event InitEndEventHandler OnInitEndEvent;

        bool DeviceHealthy { get; }

        bool InitObject(string deviceName, string configKey);
        void InitDevice();
        void ResetDevice();
        void PrepForUsage();
        string DeviceManagerCookie { get; set; }
        string DeviceName { get; }

        string UIName { get; }
    }

    public interface IDevice2
    {
        void RemoveDevice();
    }

    public interface IDeviceBaseConfigConnect
    {
        bool DoInitObject_impl();
        bool DoInitDevice_impl();
        DeviceStatusCode GetDeviceStatusCode();
        string DeviceErrorCode { get; set; }

        string LastDeviceInfo { get; set; }
    }

    public interface IDeviceMultimedia
    {
        string AudioInstructionKey { get; }

        string BrowseButtonKey { get; }

        string BrowseLabelKey { get; }

        string TextInstructionKey { get; }

        string VideoInstructionKey { get; }
    }

    public interface IDirectoryCleanableCaptureDevice
    {
        void CleanUpDirectory();
    }

    public interface IFileCaptureDevice : ICaptureDevice, IDevice
    {
        string CurrentDrive { get; }

        string CurrentFolder { get; }

        string[] FileNamesToExclude { get; set; }

        string FileFilters { get; set; }

        string FileFolders { get; set; }

        ArrayList FileList { get; }

        string InputDrives { get; set; }

        int TotalFilesOnMedia { get; }

        int TotalFilesOnMediaFromCurrentFolder { get; }

        bool ValidateDrives { get; set; }

        string GetMediaType();
    }

    public interface IFileCaptureDevice2 : IFileCaptureDevice, ICaptureDevice, IDevice
    {
        /// <summary>
        /// Grouping algorithms can be reached by name, by an index into the potential or usable set
        /// (NumPotentialGroupAlgs and NumUsableGroupAlgs give the counts), or as a whole ArrayList;
        /// sort algorithms can be reached by name or as a list.
        /// </summary>
        IGroup GetGroupAlg(string name);
        IGroup GetPotentialGroupAlg(int index);
        IGroup GetUsableGroupAlg(int index);
        ISort GetSortAlg(string name);

        int GroupingTimeOutInMS { get; set; }

        IInputMedia Media { get; }

        int NumPotentialGroupAlgs { get; }

        int NumUsableGroupAlgs { get; }

        ArrayList PotentialGroupAlgs { get; }

        ArrayList SortAlgs { get; }

        ArrayList UsableGroupAlgs { get; }
    }

    public interface IFileCaptureDevice3 : IFileCaptureDevice2, IFileCaptureDevice, ICaptureDevice, IDevice
    {
        /// <summary>
        /// Cancelling a source check exists only at this level, so a caller holding an
        /// IFileCaptureDevice or IFileCaptureDevice2 has to test for this interface first.
        /// </summary>
        void CheckForSourcesCancel();
    }

    public interface IFindCustomerProjects
    {
        List<Velneto.RetailPlatform.CustomerProject.ICustomerProject> CheckForProjects();
    }

    public interface IHopPrinter
    {
        int DonorCode { get; }

        bool IsConnected { get; }

        string FirmwareVersion { get; }

        string LogicalPrinterName { get; }

        int PrintCount { get; }

        bool PrintingEnabled { get; set; }

        string PhysicalPrinterName { get; }

        string PrinterModel { get; }

        string SerialNumber { get; }

        void SetMaintenanceMode(bool on);

        void SetSinglePrinterMode(bool on);
    }

    public interface IHopPrinter2 : IHopPrinter
    {
        /// <summary>
        /// Head ids and print counts come back in two separate arrays, with a bool result.
        /// </summary>
        bool MultiplePrintCounts(out int[] arrayOfHeadIds, out int[] arrayOfPrintCounts);
    }

    public interface IHopPrinterColorSensors : IHopPrinter
    {
        void AddRBMHealthCheckInfoForColorSensors(List<string> paramElementCodes, List<string> paramElementValues);
        /// <summary>
        /// Twelve readings, red, green and blue for each of four patches in the order yellow,
        /// magenta, cyan, laminate.
        /// </summary>
        bool GetColorSensorValues(out short yellowPatchRed, out short yellowPatchGreen, out short yellowPatchBlue, out short magentaPatchRed, out short magentaPatchGreen, out short magentaPatchBlue, out short cyanPatchRed, out short cyanPatchGreen, out short cyanPatchBlue, out short laminatePatchRed, out short laminatePatchGreen, out short laminatePatchBlue);
    }

    public interface IHopPrinterEPLPConsumablesInfo : IHopPrinter
    {
        void AddRBMHealthCheckInfoForEPLPConsumables(List<string> paramElementCodes, List<string> paramElementValues);
        /// <summary>
        /// Ten remaining-life percentages as shorts (four drums, belt, fuser, four toners), then a
        /// colour print count as a long.
        /// </summary>
        bool GetEPLPConsumablesInfo(out short blackImageDrumLifePercentRemain, out short cyanImageDrumLifePercentRemain, out short magentaImageDrumLifePercentRemain, out short yellowImageDrumLifePercentRemain, out short beltLifePercentRemain, out short fuserLifePercentRemain, out short blackTonerPercentRemain, out short cyanTonerPercentRemain, out short magentaTonerPercentRemain, out short yellowTonerPercentRemain, out long colorPrintCounts);
    }

    public interface IMediaDetectEvents
    {
        /// <summary>
        /// The plain detected event carries no data; the capture variant names the detecting
        /// capture device as a string.
        /// </summary>
        event MediaDetectedEventHandler MediaDetectedEvent;
        event MediaDetectedCaptureEventHandler MediaDetectedCaptureEvent;
        event NoMediaDetectedEventHandler NoMediaDetectedEvent;
        event StoryShareEventHandler StoryShareEvent;
    }

    public interface IMediaDetectionDevice
    {
        void StartMediaDetection();
        void StartMediaDetection(string excludeDeviceFilter);
        /// <summary>
        /// The three overloads take no filter, an exclude filter, or an exclude filter and an
        /// include filter.
        /// </summary>
        void StartMediaDetection(string excludeDeviceFilter, string includeDeviceFilter);
        void StartNoMediaDetection();
        void StopMediaDetection();
        void StopNoMediaDetection();
        ArrayList GetStoryShareStories();
        void StartStoryShareDetection();
        void StopStoryShareDetection();
        bool IsMediaExist();
    }

    public interface IMonitorBackgroundCapture
    {
        void CancelBackgroundCapture();

        bool CaptureIncludesWriteToFile { get; }

        string HiResCaptureError { get; }

        HiResImageDataStatus HiResFileStatus { get; }

        HiResImageDataStatus HiResMemoryStatus { get; }
    }

    public interface IRemovableMedia
    {
        bool CheckForInputMedia();
    }

    public interface IScanCaptureDevice
    {
        event DeviceCaptureEventHandler DeviceCaptureEvent;

        int[] AvailableScanResolutions();
        IScanImageSource GetNewImage();
        bool ScanAnImage();

        double MaxOutputHoleHeight { get; set; }

        double MaxOutputHoleWidth { get; set; }

        double OutputResolution { get; set; }

        double ScanAreaHeight { get; set; }

        double ScanAreaWidth { get; set; }

        double ScanAreaXOrigin { get; set; }

        double ScanAreaYOrigin { get; set; }

        ScanIntentType ScanIntent { get; set; }

        int ScanResolution { get; set; }

        string ScannerModel { get; }

        double ScannerPlatenHeight { get; }

        double ScannerPlatenWidth { get; }

        void CancelScan();
        ITransform addICC(ITransform inputChain);
    }

    public interface IScanCaptureDevice2
    {
        bool IsCalibratingThermalPrinter { get; set; }
    }

    public interface IScannerClientDevice
    {
        void ReleaseLock();
    }

    public interface IScannerClientDevice2
    {
        void CancelScan();
    }

    public interface ISharedCaptureDevice
    {
        /// <summary>
        /// Lock returns success as a bool; the cookie and the SharedCaptureErrorCode come back
        /// through out parameters.
        /// </summary>
        bool Lock(out int cookie, out SharedCaptureErrorCode errorCode);
        bool UnLock();
        int Cookie { get; }
    }

    public interface ISharedCaptureDevice2
    {
        bool IsScannerLocal { get; }
    }

    public interface ISharedCaptureDevice3
    {
        bool LockedByMe();
    }

    public interface IVirtualDeviceAmAvailable
    {
        bool isReady();
    }

    public interface IWirelessEvents
    {
        event WirelessObjectErrorHandler WirelessObjectError;
        event WirelessObjectReceiveCompleteHandler WirelessObjectReceiveComplete;
        event WirelessObjectReceiveProgressUpdateHandler WirelessObjectReceiveProgressUpdate;
        event WirelessObjectReceiveRequestHandler WirelessObjectReceiveRequest;
    }

    public delegate void InitDataEventHandler(object sender, DeviceInitEventArgs e);

    public delegate void InitEndEventHandler(object sender, DeviceInitEventArgs e);

    public delegate void InitStartEventHandler(object sender, DeviceInitEventArgs e);

    public delegate void MediaDetectedCaptureEventHandler(string detectedCaptureDevice);

    public delegate void MediaDetectedEventHandler();

    public delegate void NoMediaDetectedEventHandler();

    /// <summary>
    /// ScanColor is 0 and ScanBandW is 1; BlackAndWhite is the same value as ScanBandW.
    /// </summary>
    public enum ScanIntentType
    {
        ScanColor,
        ScanBandW,
        BlackAndWhite = ScanBandW
    }

    /// <summary>
    /// The four values are implicit, from 0 to 3, and every alias below maps onto one of them.
    /// </summary>
    public enum SharedCaptureErrorCode
    {
        SharedCaptureErrorNone,
        SharedCaptureErrorLocked,
        SharedCaptureErrorService,
        SharedCaptureErrorDevice,
        // the spellings the devices and their screens use
        NONE = SharedCaptureErrorNone,
        DEVICE_LOCKED = SharedCaptureErrorLocked, AlreadyLocked = SharedCaptureErrorLocked,
        NOT_AVAILABLE = SharedCaptureErrorService, Unavailable = SharedCaptureErrorService,
        NoDevice = SharedCaptureErrorDevice
    }

    /// <summary>
    /// Stories come as an untyped ArrayList, the same type GetStoryShareStories returns.
    /// </summary>
    public delegate void StoryShareEventHandler(ArrayList stories);

    public enum WirelessDeviceType
    {
        Irda,
        Bluetooth
    }

    /// <summary>
    /// The error information is an untyped object next to the ErrorType code.
    /// </summary>
    public delegate void WirelessObjectErrorHandler(WirelessDeviceType deviceType, ErrorType error, object errorInformation);

    public delegate void WirelessObjectReceiveCompleteHandler(WirelessDeviceType deviceType, string ObjectName);

    /// <summary>
    /// Progress is BytesComplete out of ObjectLen; for example, 5120 of 20480 is one quarter.
    /// </summary>
    public delegate void WirelessObjectReceiveProgressUpdateHandler(WirelessDeviceType deviceType, string ObjectName, int BytesComplete, int ObjectLen);

    public delegate void WirelessObjectReceiveRequestHandler(WirelessDeviceType deviceType, string ObjectName);
}
