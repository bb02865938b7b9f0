namespace Velneto.DPS.AppObjects
{
    /// <summary>
    /// A common interface for scanner devices.
    /// Windows and dialogs implement this interface to provide a 
    /// common method for driving the actions of the device.
    /// </summary>
    public interface ScannerDeviceInterface
    {
        /// <summary>
        /// A device dependent event to be raised when the device 
        /// has had its status updated.  The frequency of these
        /// events is device dependent.
        /// </summary>
        event StatusUpdateHandler StatusUpdate;

        /// <summary>
        /// an event to be raised whenever the device wants to 
        /// navigate to another location
        /// </summary>
        event ProcessNavigationHandler ProcessNavigation;

        void ProcessNavigationCallInUIThread(string destination);

        /// <summary>
        /// Raised to determine if the Scanner Device can use
        /// a user interface control.
        /// </summary>
        /// <remarks>
        /// The Scanner Device itself will decide if the control
        /// can be displayed.  Call this method to determine if
        /// a user interface control can be shown if the device
        /// determines it can then the control will be shown.
        /// </remarks>
        bool ShowDoneScanning();

        /// <summary>
        /// Passed to indicate if a user interface control can
        /// be displayed.  Returns true if there is enough space
        /// </summary>
        bool ShowNumScanned();

        /// <summary>
        /// The UI supports the Done Scanning method being
        /// enabled/disabled.
        /// <remarks>
        /// The ScannerDevice itself will determine if the
        /// UI control is enabled or disabled.
        /// </remarks>
        /// </summary>
        /// <returns>true of false</returns>
        bool EnableDoneScanningKey();

        /// <summary>
        /// The UI supports film movement
        /// </summary>
        bool EnableFilmMovementKeys();

        /// <summary>
        /// The UI supports the Delete Order
        /// <remarks>
        ///  method being enabled/disabled.  The
        /// ScannerDevice itself will determine if the
        /// UI control is enabled or disabled.
        /// </remarks>
        /// </summary>
        /// <returns>true/false</returns>
        bool EnableDeleteOrderKey();

        /// <summary>
        /// The UI supports the Stop Film method being
        /// enabled/disabled.
        /// <remarks>
        /// The ScannerDevice itself will determine if the
        /// UI control is enabled or disabled.
        /// </remarks></summary>
        /// <returns>true of false</returns>
        bool EnableStopFilmKey();

        /// <summary>
        /// The UI supports the Retry Order method being
        /// enabled/disabled.
        /// <remarks>
        /// The ScannerDevice itself will determine if the
        /// UI control is enabled or disabled.
        /// </remarks></summary>
        /// <returns>true of false</returns>
        bool EnableRetryOrderKey();

        /// <summary>
        /// The UI supports the ReconnectScanner method being
        /// enabled/disabled.
        /// <remarks>
        /// The ScannerDevice itself will determine if the
        /// UI control is enabled or disabled.
        /// </remarks></summary>
        /// <returns>true of false</returns>
        bool EnableReconnectKey();

        /// <summary>
        /// The UI supports the Track Test method being
        /// enabled/disabled.
        /// <remarks>
        /// The ScannerDevice itself will determine if the
        /// UI control is enabled or disabled.
        /// </remarks></summary>
        /// <returns>true of false</returns>
        bool EnableTrackTestKey();

        /// <summary>
        /// The UI supports the Calibration method being
        /// enabled/disabled.
        /// <remarks>
        /// The ScannerDevice itself will determine if the
        /// UI control is enabled or disabled.
        /// </remarks></summary>
        /// <returns>true of false</returns>
        bool EnableCalibrationKey();

        void SetScanMode(bool scanmode);

        /// <summary>
        /// Gets the Scan Mode of the Device
        /// </summary>
        bool GetScanMode();

        /// <summary>
        /// The Database Key is a unique identifier to tie the device state
        /// returned via VideoStateString to the required Data on the device.
        /// The DatabaseKey MUST be unique during a power up cycle of the Storage Media.
        /// The DatabaseKey is used to tie the State Information to the Device storage information.
        /// In the interest of efficiency, any changes made to the eVideo State Information
        /// will be written to the DatabaseKey.  Therefore to eliminate possible data collision
        /// the DatabaseKey must be unique.  One of the many ways to ensure a sufficiently
        /// unique identifier is to combine the current system date/time with the physical device
        /// id i.e. ScanDate/ScanTime-SerialNumber, however, any other mechanism may be used
        /// as long as duplicate identifiers will never appear.
        /// </summary>
        string VideoDatabaseKey();

        string ImageDatabaseKey();

        /// <summary>
        /// a method to return a device dependent string of state information.
        /// </summary>
        string StateString();

        /// <summary>
        /// A way of indicating to the user a way of unique identification of this
        /// device while it is in a tabbed interface
        /// </summary>
        string TabIndictor();

        /// <summary>
        /// Retrieves the ID of an order from a device.
        /// </summary>
        /// <remarks>
        /// The ID may be valid or invalid depending on
        /// the devices state.  For example, if the device
        /// is in the middle of a scan session the ID
        /// may be valid, however, the ID derived from a
        /// barcode for example may be invalid due to an
        /// incomplete scan or device failure.
        /// </remarks>
        string OrderID();

        /// <summary>
        /// Method is called when a form wants to indicate
        /// to a device the form is active.
        /// </summary>
        void EnteringForm();

        /// <summary>
        /// Method is called to begin an indeterminant process,
        /// in which the device will sit and “think” indefinitely
        /// until it determines that it needs to raise the
        /// ProcessNavigation event, and request that the user be navigated to a different form.
        /// </summary>
        void ThinkAndNavigate();

        /// <summary>
        /// Method is called if the object or objects that use
        /// the device are leaving the parent form.
        /// </summary>
        void LeavingForm();

        /// <summary>
        /// This method will physically communitcate with the scanner device hardware / service
        /// in an attempt to query it's current state and status.  The device will fire the
        /// update status event when it is done processing the ping request, thus forcing the
        /// ui to update.
        /// </summary>
        void Ping();

        void ReverseFilm();

        void PauseFilm();

        void ForwardFilm();

        void CancelOrder();

        void RetryOrder();

        void RunTrackTest();

        void RunCorrections();

        void ReconnectScanner();
    }
}
