/*
 * Declares the COM-visible contracts through which outside clients reach a printer configuration
 * layer. They cover loading configuration files, reading per-printer and per-model settings,
 * registering actual printers, writing configured data back, logging, and querying logical
 * printers. Most read members follow one shape: a count method gives the range for an index
 * method, and the name or model string it returns becomes the key for the other per-item getters.
 * The write-side interfaces pair a series of setters with a separate save call.
 */
using System;
using System.Runtime.InteropServices;

namespace HopXML
{
    /// <summary>
    /// The Guid is the interface ID that registered COM clients bind to, so it should stay fixed.
    /// Because the interface is dual, it is reachable both through IDispatch late binding and
    /// through the vtable. Vtable slot order follows the declaration order of the members below, so
    /// reordering or inserting members breaks early-bound clients.
    /// </summary>
    [Guid("0A90F636-97D5-4073-912F-F2D385028B78"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]                                                 //Is visible to outside world.
    public interface IHopXML
    {
        /// <summary>
        /// Takes the paths of the main, physical-printer and logical-printer XML files in one call;
        /// the bool result carries the outcome back to the COM caller.
        /// </summary>
        bool SetConfigFileNames(string configureHopXmlFile, string configuredPhysicalPrintersXmlFile, string configuredLogicalPrintersXmlFile);
        int ConfigLogLength();
        int SchedulerSelectionMethod();
        /// <summary>
        /// The count returned here is the range for the uniquePrinterIndex argument of
        /// GetUniquePrinterModel on the next line.
        /// </summary>
        int GetUniquePrinterModelCount();
        string GetUniquePrinterModel(int uniquePrinterIndex);
    }

    /// <summary>
    /// Unlike its neighbours, this interface sets no InterfaceType, so the interop default applies;
    /// its Guid still identifies it to registered clients.
    /// </summary>
    [Guid("7532FF41-38E9-424E-934E-629F087E11F0")]
    [ComVisible(true)]
    public interface ILogData
    {
        /// <summary>
        /// logType is a plain int, so any distinction between log categories rests on a numeric
        /// convention shared by caller and implementer.
        /// </summary>
        bool WriteDataToLog(string logMessage, int logType);
    }

    /// <summary>
    /// Configured printers are addressed by the name that ConfiguredPrinterName returns, and nearly
    /// every other member here takes that name as its key.
    /// </summary>
    [Guid("22AF8F59-8CA3-4732-AF94-5CA7509CEEC9"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IConfiguredPrinter
    {
        int ConfiguredPrinterCount();
        /// <summary>
        /// Returns the printer name for an index within the range of ConfiguredPrinterCount. It
        /// also hands back the user description through the out parameter, which COM exposes as an
        /// output pointer argument.
        /// </summary>
        string ConfiguredPrinterName(int configuredPrinterIndex, out string printerUserDescription);
        string ConfiguredPrinterAddress(string printerName);
        string ConfiguredPrinterModel(string printerName);
        /// <summary>
        /// Donor IDs are reached in three steps: ConfiguredDonorIdCount gives the range for the
        /// index passed to ConfiguredDonorIdSize, and the size string that call returns is then the
        /// key for ConfiguredDonorId.
        /// </summary>
        int ConfiguredDonorIdCount(string printerName);
        /// <summary>
        /// Media IDs use the same count, index-to-size and size-to-ID chain, through
        /// ConfiguredMediaIdSize and ConfiguredMediaId.
        /// </summary>
        int ConfiguredMediaIdCount(string printerName);
        bool ConfiguredConfigureOnError(string printerName);
        int ConfiguredCurrentPageLimit(string printerName);
        bool ConfiguredDebugMode(string printerName);
        int ConfiguredDefaultDonorId(string printerName);
        int ConfiguredDefaultMediaId(string printerName);
        int ConfiguredDeviceId(string printerName);
        int ConfiguredDmaChannel(string printerName);
        string ConfiguredDonorIdSize(string printerName, int donorIdIndex);
        int ConfiguredDonorId(string printerName, string donorIdSize);
        bool ConfiguredDontUse6800LP(string printerName);
        bool ConfiguredDuplexPrint(string printerName);
        int ConfiguredDuplicateErrorMessageTimeout(string printerName);
        bool ConfiguredEnableDuplicateErrorMessage(string printerName);
        bool ConfiguredEnforceDefaultDonorId(string printerName);
        bool ConfiguredEnforceDefaultMediaId(string printerName);
        bool ConfiguredIgnore9800(string printerName);
        string ConfiguredLogicalPrinterUserDescription(string printerName);
        int ConfiguredMaximumPageLimit(string printerName);
        int ConfiguredMaximumPrinterCount(string printerName);
        string ConfiguredMediaIdSize(string printerName, int mediaIdIndex);
        int ConfiguredMediaId(string printerName, string mediaIdSize);
        bool ConfiguredNoPrint(string printerName);
        int ConfiguredNoPrintSleepTime(string printerName);
        string ConfiguredPhysicalPrinterUserDescription(string printerName);
        string ConfiguredPrinterModelName(string printerName);
        int ConfiguredPrinterWaitTime(string printerName);
        int ConfiguredReclamationWaitTime(string printerName);
        bool ConfiguredRejectJobsOnNeedsAttentionState(string printerModel);
        int ConfiguredPrinterAttachOrder(string printerName);
        /// <summary>
        /// The count returned here bounds logicalPrinterIndex in ConfiguredPrinterLogicalPrinter,
        /// which lists the logical printers attached to one configured printer.
        /// </summary>
        int ConfiguredPrinterLogicalPrinterCount(string printerName);
        string ConfiguredPrinterLogicalPrinter(string printerName, int logicalPrinterIndex);

        bool ConfiguredUseExitTray(string printerName);
        string ConfiguredDefaultPaperSize(string printerName);
    }

    /// <summary>
    /// Another interface without an explicit InterfaceType; its Guid should stay stable for
    /// registered clients, just as for the others.
    /// </summary>
    [Guid("2E985155-7BEE-46b3-A5E1-9737C4ADAE02")]
    [ComVisible(true)]
    public interface IActualPrinter
    {
        /// <summary>
        /// Add an actual printer
        /// </summary>
        /// <param name="actualPrinterName">The device/driver(Windows) name of the printer</param>
        /// <returns>The outcome of the operation</returns>
        bool AddActualPrinter(String actualPrinterName);

        /// <summary>
        /// Set the printer address (IP or USB)
        /// </summary>
        /// <param name="actualPrinterName">The device/driver(Windows) name of the printer</param>
        /// <param name="actualPrinterAddress">IP or USB address</param>
        /// <returns>The outcome of the operation</returns>
        bool SetPrinterAddress(String actualPrinterName,
            String actualPrinterAddress);

        /// <summary>
        /// Set the printer model
        /// </summary>
        /// <param name="actualPrinterName">The device/driver(Windows) name of the printer</param>
        /// <param name="actualPrinterModel">HopScript type printer model</param>
        /// <returns>The outcome of the operation</returns>
        bool SetPrinterModel(String actualPrinterName,
            String actualPrinterModel);

        /// <summary>
        /// Set the printer attach order
        /// </summary>
        /// <param name="actualPrinterName">The device/driver(Windows) name of the printer</param>
        /// <param name="actualPrinterAttachOrder">Printer attach order</param>
        /// <returns>The outcome of the operation</returns>
        bool SetPrinterAttachOrder(String actualPrinterName,
            int actualPrinterAttachOrder);

        /// <summary>
        /// Set the printer configuration GUID
        /// </summary>
        /// <param name="actualPrinterName">The device/driver(Windows) name of the printer</param>
        /// <param name="actualPhysicalPrinterGuid">The GUID of the physical driver configuration</param>
        /// <returns>The outcome of the operation</returns>
        bool SetPhysicalPrinterConfigGuid(String actualPrinterName,
            String actualPhysicalPrinterGuid);


        /// <summary>
        /// Adds a Logical Printer connection
        /// </summary>
        /// <param name="actualPrinterName">The device/driver(Windows) name of the printer</param>
        /// <param name="actualPrinterLPName">The name of the logical printer</param>
        /// <param name="actualPrinterLPGuid">The GUID of the logical printer</param>
        /// <returns>The outcome of the operation</returns>
        bool AddLogicalPrinter(String actualPrinterName,
            String actualPrinterLPName, String actualPrinterLPGuid);

        /// <summary>
        /// Saves the actual printer XML file
        /// </summary>
        /// <returns>The outcome of the operation</returns>
        bool SaveActualPrinters();
    }

    /// <summary>
    /// Mirrors most getters of IConfiguredPrinter, but almost every member is keyed by a
    /// printerModel string rather than by a configured printer name.
    /// </summary>
    [Guid("7B44CBE7-8985-44b9-8D53-82527C06025D"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]                                                 //Is visible to outside world.
    public interface IGenericPrinter
    {
        /// <summary>
        /// The only member of this interface keyed by a printer name instead of a model.
        /// </summary>
        string NextPrinterName(string printerName);
        int GenericPrinterCount();
        /// <summary>
        /// GenericPrinterCount bounds this index, and the model string returned here is the key for
        /// the getters below.
        /// </summary>
        string GenericPrinterModel(int GenericPrinterIndex);
        int GenericDonorIdCount(string printerModel);
        int GenericMediaIdCount(string printerModel);
        bool ConfigureOnError(string printerModel);
        int CurrentPageLimit(string printerModel);
        bool DebugMode(string printerModel);
        int DefaultDonorId(string printerModel);
        int DefaultMediaId(string printerModel);
        int DeviceId(string printerModel);
        int DmaChannel(string printerModel);
        /// <summary>
        /// Uses the same count, index-to-size and size-to-ID chain as IConfiguredPrinter, here
        /// through GenericDonorIdCount, DonorIdSize and DonorId; MediaIdSize and MediaId follow the
        /// same pattern for media.
        /// </summary>
        string DonorIdSize(string printerModel, int donorIdIndex);
        int DonorId(string printerModel, string donorIdSize);
        bool DontUse6800LP(string printerModel);
        bool DuplexPrint(string printerModel);
        int DuplicateErrorMessageTimeout(string printerModel);
        bool EnableDuplicateErrorMessage(string printerModel);
        bool EnforceDefaultDonorId(string printerModel);
        bool EnforceDefaultMediaId(string printerModel);
        bool Ignore9800(string printerModel);
        string LogicalPrinterUserDescription(string printerModel);
        int MaximumPageLimit(string printerModel);
        int MaximumPrinterCount(string printerModel);
        string MediaIdSize(string printerModel, int mediaIdIndex);
        int MediaId(string printerModel, string mediaIdSize);
        bool NoPrint(string printerModel);
        int NoPrintSleepTime(string printerModel);
        string PhysicalPrinterUserDescription(string printerModel);
        string PrinterAddress(string printerModel);
        string PrinterModel(string printerModel);
        string PrinterModelName(string printerModel);
        int PrinterWaitTime(string printerModel);
        int ReclamationWaitTime(string printerModel);
        bool RejectJobsOnNeedsAttentionState(string printerModel);

        bool UseExitTray(string printerModel);
        string DefaultPaperSize(string printerModel);
    }

    /// <summary>
    /// Write-side counterpart of the read interfaces: printer data is passed in as whole strings
    /// and a separate method saves it.
    /// </summary>
    [Guid("7A207F7D-F711-4cbb-A29D-FD666FEE7F45"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface ISetConfiguredPrinterData
    {
        bool AddPPLPConnection(string LPName, string LPGUID);
        /// <summary>
        /// Physical and logical printer data each arrive as a single string, so their internal
        /// format is a contract between caller and implementation that these signatures do not
        /// enforce.
        /// </summary>
        bool SetPhysicalPrinterData(string physicalPrinterData);
        bool UpdatePPConfigData();
        bool SetLogicalPrinterData(string logicalPrinterData);
        bool SaveConfigurePrinterData();
    }

    /// <summary>
    /// Logical printers are addressed by the name LogicalPrinterName returns for an index within
    /// the range of LogicalPrinterCount; that name is the lpName key of the other members.
    /// </summary>
    [Guid("30EA9AC4-2A3A-4333-B1F0-5A2AC59B36BC"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface ILogicalPrinter
    {
        int LogicalPrinterCount();
        string LogicalPrinterName(int lpIndex);
        string LogicalPrinterKeyName(string lpName);
        int LogicalPrinterInterJobThreshold(string lpName);
        int LogicalPrinterComboJobTimeout(string lpName);
        bool LogicalPrinterComboJobReversePrintOrder(string lpName);
        string LogicalPrinterPaperTypeConstraint(string lpName);
        string LogicalPrinterClientRestraint1(string lpName);
        string LogicalPrinterClientRestraint2(string lpName);
        string LogicalPrinterClientRestraint3(string lpName);
        string LogicalPrinterClientRestraint4(string lpName);
        string LogicalPrinterClientRestraint5(string lpName);
        /// <summary>
        /// LogicalPrinterMediaConstraintCount bounds constraintIndex. Each media constraint comes
        /// back as an int, unlike the size strings used in the donor and media chains of the other
        /// interfaces.
        /// </summary>
        int LogicalPrinterMediaConstraintCount(string lpName);
        int LogicalPrinterMediaConstraint(string lpName, int constraintIndex);
        /// <summary>
        /// The four print width and length limits are single-precision floats, which COM marshals
        /// as 4-byte reals.
        /// </summary>
        float LogicalPrinterMinPrintWidthConstraint(string lpName);
        float LogicalPrinterMaxPrintWidthConstraint(string lpName);
        float LogicalPrinterMinPrintLengthConstraint(string lpName);
        float LogicalPrinterMaxPrintLengthConstraint(string lpName);
        bool LogicalPrinterRescheduleJobsOnInfoError(string lpName);
        int LogicalPrinterPriority(string lpName);
        int LogicalPrinterSurface(string lpName);
        /// <summary>
        /// Selects logical printers by user description rather than by lpName; the count returned
        /// here bounds specificLpIndex in SpecificLogicalPrinter.
        /// </summary>
        int SpecificLogicalPrinterCount(string logicalPrinterUserDescription);
        string SpecificLogicalPrinter(string logicalPrinterUserDescription,
            int specificLpIndex);
    }
}
