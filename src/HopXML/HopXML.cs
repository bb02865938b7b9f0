using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Diagnostics;

namespace HopXML
{
    /// <summary>
    /// ClassInterfaceType.None exposes no generated class interface, so COM clients reach this
    /// object only through the interfaces listed on the class; the fixed Guid is the COM class
    /// identity that registration records.
    /// </summary>
    [ComVisible(true)]
    [Guid("7DE8779E-7015-4f47-9D6B-163E90234DD5")]
    [ClassInterface(ClassInterfaceType.None)]
    public class HopXML : ISetConfiguredPrinterData, IGenericPrinter, IConfiguredPrinter, ILogicalPrinter, IActualPrinter, IHopXML, ILogData
    {

        #region Definitions

        // Constants
        private const string XML_Configuration = "Configuration";
        /// <summary>
        /// Key and Value are the element names of the nested layout in the configured-printers and
        /// logical-printers files: a Key groups children, a Value holds text, and both are
        /// identified by their Name attribute, which findKeyNode, findValueNode and
        /// findLPsAttachedTo read as the element's first attribute.
        /// </summary>
        private const string XML_KeyNode = "Key";
        private const string XML_NameAttribute = "Name";
        private const string XML_ValueNode = "Value";
        private const string XML_Printer = "Printer";
        /// <summary>
        /// isWindowsPrinter compares a model with these five strings, ignoring case; a printer with
        /// any of them is resolved through m_windowsPrinters by address, while every other model is
        /// resolved through m_genericPrinters by model.
        /// </summary>
        private const string XML_WindowsModel = "Windows";
        private const string XML_HPModel = "HPPoster";
        private const string XML_CanonModel = "CanonPoster";
        private const string XML_78XXModel = "78XX";
        private const string XML_DL2100Model = "DL2100";
        private const string XML_PhysicalPrinterCounts = "PhysicalPrinterCounts";
        /// <summary>
        /// SpecificPrinters and PreviousPrinters name the two top-level Key sections of the
        /// configured-printers file; SaveActualPrinters empties and refills both, and
        /// getConfiguredPrinters reads both back into m_configuredPrinters.
        /// </summary>
        private const string XML_SpecificPrinters = "SpecificPrinters";
        private const string XML_PreviousPrinters = "PreviousPrinters";
        /// <summary>
        /// In the logical-printers file the LPBlocks Key holds priority-group Keys, each group
        /// holds LP block Keys, and each block holds a SpecificLPs Key listing the specific logical
        /// printers built from that block.
        /// </summary>
        private const string XML_LPBlocks = "LPBlocks";
        private const string XML_SpecificLPs = "SpecificLPs";
        /// <summary>
        /// Both are direct child elements of the root of the printer-definitions file, found with
        /// findNode rather than as Value nodes.
        /// </summary>
        private const string XML_ConfigLogLength = "ConfigLogLength";
        private const string XML_SchedulerSelectionMethod = "SchedulerSelectionMethod";

        // Physical printer
        private const string XML_PrinterModel = "Model";
        /// <summary>
        /// Most names below are child element names of a Printer element in the printer-definitions
        /// file, matched without regard to case; PhysicalPrinterAddress, AttachOrder,
        /// LPsAttachedTo, PhysicalPrinterConfigGuid and PhysicalPrinterUserDescription also serve
        /// as Value or Key names in the configured-printers file.
        /// </summary>
        private const string XML_PhysicalPrinterAddress = "PhysicalPrinterAddress";
        private const string XML_PhysicalPrinterUserDescription = "PhysicalPrinterUserDescription";
        private const string XML_PrinterModelName = "PrinterModelName";
        private const string XML_LogicalPrinterUserDescription = "LogicalPrinterUserDescription";
        private const string XML_MaximumPageLimit = "MaximumPageLimit";
        private const string XML_CurrentPageLimit = "CurrentPageLimit";
        private const string XML_EnableDuplicateErrorMessage = "EnableDuplicateErrorMessage";
        private const string XML_DuplicateErrorMessageTimeout = "DuplicateErrorMessageTimeout";
        private const string XML_EnforceDefaultDonorID = "EnforceDefaultDonorID";
        private const string XML_EnforceDefaultMediaID = "EnforceDefaultMediaID";
        private const string XML_DefaultDonorID = "DefaultDonorID";
        private const string XML_DefaultMediaID = "DefaultMediaID";
        /// <summary>
        /// DonorID and MediaID elements may repeat under a Printer; each must carry Size as its
        /// first attribute, whose text becomes the key in the printer's donorIds or mediaIds table.
        /// </summary>
        private const string XML_DonorID = "DonorID";
        private const string XML_MediaID = "MediaID";
        private const string XML_Size = "Size";
        private const string XML_Ignore9800 = "Ignore9800";
        private const string XML_DMAChannel = "DMAChannel";
        private const string XML_DeviceID = "DeviceID";
        private const string XML_NoPrintSleepTime = "NoPrintSleepTime";
        private const string XML_MaximumPrinterCount = "MaximumPrinterCount";
        private const string XML_NoPrint = "NoPrint";
        private const string XML_PrinterWaitTime = "PrinterWaitTime";
        private const string XML_Debug = "Debug";
        private const string XML_ConfigureOnError = "ConfigureOnError";
        /// <summary>
        /// Read into printerAddress for every model, but only Windows-type models depend on it: it
        /// becomes their key in m_windowsPrinters and m_configuredPrinters, and an empty value
        /// makes getGenericPrinters skip the definition.
        /// </summary>
        private const string XML_WindowsPrinterName = "WindowsPrinterName";
        private const string XML_ReclamationWaitTime = "ReclamationWaitTime";
        private const string XML_DuplexPrint = "DuplexPrint";
        private const string XML_DontUse6800LP = "DontUse6800LP";
        private const string XML_RejectJobsOnNeedsAttentionState = "RejectJobsOnNeedsAttentionState";
        private const string XML_AttachOrder = "AttachOrder";
        private const string XML_LPsAttachedTo = "LPsAttachedTo";
        /// <summary>
        /// writeActualPrintersToXmlDoc stores the GUID given through SetPhysicalPrinterConfigGuid;
        /// buildPreviousPrinterList clears it, so previous printers are written with an empty GUID.
        /// </summary>
        private const string XML_PhysicalPrinterConfigGuid = "PhysicalPrinterConfigGuid";
        private const string XML_LogicalPrinterConfigGuids = "LogicalPrinterConfigGuids";
        private const string XML_UseExitTray = "UseExitTray";
        private const string XML_DefaultPaperSize = "DefaultPaperSize";

        // Logical printer
        private const string XML_InterJobThreshold = "InterJobThreshold";
        /// <summary>
        /// Value names read from an LP block Key, so every specific LP of that block gets the same
        /// values; Priority and Surface are the exceptions and are read from each specific LP Key.
        /// </summary>
        private const string XML_ComboJobTimeout = "ComboJobTimeout";
        private const string XML_ComboJobReversePrintOrder = "ComboJobReversePrintOrder";
        private const string XML_RescheduleJobsOnInfoError = "RescheduleJobsOnInfoError";
        private const string XML_PaperTypeConstraint = "PaperTypeConstraint";
        private const string XML_ClientStr1Constraint = "ClientStr1Constraint";
        private const string XML_ClientStr2Constraint = "ClientStr2Constraint";
        private const string XML_ClientStr3Constraint = "ClientStr3Constraint";
        private const string XML_ClientStr4Constraint = "ClientStr4Constraint";
        private const string XML_ClientStr5Constraint = "ClientStr5Constraint";
        private const string XML_MediaConstraints = "MediaConstraint";
        private const string XML_MinPrintWidthConstraint = "MinPrintWidthConstraint";
        private const string XML_MinPrintLengthConstraint = "MinPrintLengthConstraint";
        private const string XML_MaxPrintWidthConstraint = "MaxPrintWidthConstraint";
        private const string XML_MaxPrintLengthConstraint = "MaxPrintLengthConstraint";
        private const string XML_LogicalPrinterPriority = "Priority";
        /// <summary>
        /// Written into each saved printer entry from m_logicalPrinterGroups, i.e. the name of the
        /// priority group whose Key encloses the printer's LP block.
        /// </summary>
        private const string XML_LPPriorityGroup = "LPPriorityGroup";
        private const string XML_PriorityText = "PriorityText";
        private const string XML_LogicalPrinterSurface = "Surface";

        // Network prefix strings
        private const string IPAddressPrefix = "ZFRQIP:";
        private const string SerialNumberPrefix = "ZFRQSN:";

        // Configure files from ConfigureHop
        private string m_configureHopXmlFile;           // Holds the name of the file containing the printer definitions
        private string m_configuredHopPPsXmlFile;       // Holds the name of the file containing configured (attached to) printer definitions
        private string m_configureHopLPsXmlFile;        // Holds the name of the file containing the logical printer definitions

        // Debug settings
        private int m_configLogLength;
        private int m_schedulerSelectionMethod;

        // Hashtables
        private Hashtable m_genericPrinters;            // Hashtable with models as Key containing CPhysicalPrinter objects
        /// <summary>
        /// Keys come from three places: the Name of a SpecificPrinters entry (its description), the
        /// Name of a PreviousPrinters entry (the address it was saved under), and the address of a
        /// Windows-type definition not yet present; each record's logicalPrinterList holds LP names
        /// as strings.
        /// </summary>
        private Hashtable m_configuredPrinters;         // Hashtable with user description or windows printer name as Key containing CConfiguredPhysicalPrinter objects
        private Hashtable m_logicalPrinters;            // Hashtable with user description or windows printer name as Key containing CLogicalPrinter objects
        private Hashtable m_windowsPrinters;            // Hashtable with address (windowsPrinterName) of distributed printer as Key containing CPhysicalPrinter objects with the address used in configureHop.xml to indicate distributed printer
        /// <summary>
        /// Its records' logicalPrinterList holds CAttachedLogicalPrinter objects added by
        /// AddLogicalPrinter, unlike the string lists in m_configuredPrinters, and each write path
        /// casts list items to the type it expects.
        /// </summary>
        private Hashtable m_actualPrinters;             // Hashtable with address of actual printer as Key containing CActualPhysicalPrinter objects the actual printers that are being configured
        /// <summary>
        /// Filled by buildPreviousPrinterList during SaveActualPrinters with configured printers
        /// that no actual printer matches.
        /// </summary>
        private ArrayList m_previousPrinters;           // ArayList of CActualPhysicalPrinter the printers that were previously configured, but not available now for configuration
        /// <summary>
        /// Filled by getLogicalPrinters for every LP block and read by
        /// getLogicalPrinterPriorityGroup; a description with no block yields null.
        /// </summary>
        private Hashtable m_logicalPrinterGroups;       // Hashtable with logicalPrinterName as Key containing value of LPPriorityGroup

        // Used to calculate copies
        private ArrayList m_printerModelList;           // List of printer models as string
        /// <summary>
        /// NextPrinterName keys this table by a generic model's physicalPrinterUserDescription and
        /// stores the last number handed out; models that share a description share one counter.
        /// </summary>
        private Hashtable m_printerModelCounts;         // Hashtable of printer models and counts

        // Log file
        private StreamWriter m_logFile;

        // Configuration (output file)
        private Configuration m_configuration;          // Configuration class based on primary constructor, contains definitions for physical and logical printers
        /// <summary>
        /// A staging object: created lazily by SetPhysicalPrinterData or AddPPLPConnection, which
        /// both fill the same instance, then moved into m_configuration and reset to null by
        /// UpdatePPConfigData.
        /// </summary>
        private PhysicalPrinter m_PP;                   // Defines a physical printer and includes a list of the LPs it is attached to
        /// <summary>
        /// Created lazily by SetLogicalPrinterData and reset to null once the parsed record has
        /// been appended to m_configuration.
        /// </summary>
        private LogicalPrinter m_LP;                    // Defines a logical printer

        /// <summary>
        /// Set by CreateEventLogSource and by each WriteDataToLog call; WriteDataToLog disposes it
        /// and sets it to null in its finally block.
        /// </summary>
        private EventLog myEventLog;                    // Define the MyEventLog to record all event log
        private string strSourceName = "ConfigureHop";  // Define the strSourceName to use for Writing Data to Event Log
        private string strLogName = "Application";      // Define the strLogName to use for Writing Data to Event Log

        #endregion

        #region HopXML Constructor
        /// <summary>
        /// Prepares logging and empty tables only; no configuration is read until
        /// SetConfigFileNames is called.
        /// </summary>
        public HopXML()
        {
            if (!Directory.Exists("C:\\HopTemp"))
            {
                Directory.CreateDirectory("C:\\HopTemp");
            }

            // StreamWriter given only a path truncates an existing file, so each new instance
            // starts a fresh log; AutoFlush writes every line through at once, so the log stays
            // complete if the process ends abruptly.
            m_logFile = new System.IO.StreamWriter(@"C:\HopTemp\Log.txt");
            m_logFile.AutoFlush = true;

            // Initialize
            m_genericPrinters = new Hashtable(new CaseInsensitiveHashCodeProvider(), new CaseInsensitiveComparer());
            m_configuredPrinters = new Hashtable(new CaseInsensitiveHashCodeProvider(), new CaseInsensitiveComparer());
            m_logicalPrinters = new Hashtable(new CaseInsensitiveHashCodeProvider(), new CaseInsensitiveComparer());
            m_windowsPrinters = new Hashtable(new CaseInsensitiveHashCodeProvider(), new CaseInsensitiveComparer());
            m_actualPrinters = new Hashtable(new CaseInsensitiveHashCodeProvider(), new CaseInsensitiveComparer());
            m_previousPrinters = new ArrayList();
            m_printerModelList = new ArrayList();
            m_logicalPrinterGroups = new Hashtable(new CaseInsensitiveHashCodeProvider(), new CaseInsensitiveComparer());
            m_printerModelCounts = new Hashtable(new CaseInsensitiveHashCodeProvider(), new CaseInsensitiveComparer());

            // Configuration output
            m_configuration = new Configuration();
            // m_PP and m_LP stay null until the first ISetConfiguredPrinterData call creates them.
            m_PP = null;
            m_LP = null;

            // Check whether the logging source exist or not
            if (!(EventLog.SourceExists(strSourceName)))
            {
                // Only runs when the source is missing; CreateEventLogSource logs its own failures
                // instead of throwing.
                CreateEventLogSource();
                // Create the event Log source, if the source is not in the event log.
            }
        }

        #endregion

        #region ISetConfigurePrinterFileNames

        /// <summary>
        /// Records the three paths and loads them in a fixed order, stopping at the first loader
        /// that returns false; anything a loader lets escape is logged and reported as false.
        /// </summary>
        public bool SetConfigFileNames(string configureHopXmlFile, string configuredHopPPsXmlFile, string configureHopLPsXmlFile)
        {
            bool success = false;

            try
            {
                // Make a record of the configure files
                m_configureHopXmlFile = configureHopXmlFile;
                m_configuredHopPPsXmlFile = configuredHopPPsXmlFile;
                m_configureHopLPsXmlFile = configureHopLPsXmlFile;

                // Fill all the global data from the input XML files
                success = getConfiguredPrinters(m_configuredHopPPsXmlFile);
                // getConfiguredPrinters keeps its result true even when its file cannot be read,
                // so the chain goes on to the logical printers regardless.
                if (success)
                {
                    success = getLogicalPrinters(m_configureHopLPsXmlFile);
                }
                if (success)
                {
                    // Printer definitions must load last: Windows-type definitions build their LP
                    // lists from m_logicalPrinters and check m_configuredPrinters before adding
                    // themselves.
                    success = getGenericPrinters(m_configureHopXmlFile);
                }
            }
            catch (Exception e)
            {
                m_logFile.WriteLine("Error encountered reading configuration " + e.Message);
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Valid only after SetConfigFileNames has loaded the printer-definitions file.
        /// </summary>
        public int ConfigLogLength()
        {
            return m_configLogLength;
        }

        public int SchedulerSelectionMethod()
        {
            return m_schedulerSelectionMethod;
        }

        #endregion

        #region IConfiguredPrinter

        /// <summary>
        /// Counts distinct lowercase models from the printer-definitions file, generic and
        /// Windows-type alike; Windows-type definitions skipped for a missing or prefix-only
        /// address are not counted.
        /// </summary>
        public int GetUniquePrinterModelCount()
        {
            return m_printerModelList.Count;
        }

        /// <summary>
        /// An index outside 0 to count minus 1 throws ArgumentOutOfRangeException from ArrayList.
        /// </summary>
        public string GetUniquePrinterModel(int uniquePrinterIndex)
        {
            return (string)m_printerModelList[uniquePrinterIndex];
        }

        public int ConfiguredPrinterCount()
        {
            return m_configuredPrinters.Count;
        }

        /// <summary>
        /// Maps an index to a key of m_configuredPrinters and returns it with the description to
        /// show; an index at or beyond the count returns two empty strings, while a negative index
        /// throws.
        /// </summary>
        public string ConfiguredPrinterName(int configuredPrinterIndex, out string printerUserDescription)
        {
            string printerName = String.Empty;
            printerUserDescription = string.Empty;

            if (configuredPrinterIndex < m_configuredPrinters.Count)
            {
                // Hashtable key order is unspecified but stays the same while the table is
                // unchanged, so an index taken after ConfiguredPrinterCount is valid only until
                // the table changes; the key list is rebuilt on every call.
                ArrayList printerKeys = new ArrayList(m_configuredPrinters.Keys);
                printerName = (string)printerKeys[configuredPrinterIndex];
                // Windows-type records may be keyed by address, so their stored description is
                // returned; for other printers the key itself serves as the description, which for
                // a PreviousPrinters entry is the address it was saved under.
                if (isWindowsPrinter(((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel.ToLower()))
                {
                    printerUserDescription = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerUserDescription;
                }
                else
                {
                    printerUserDescription = printerName;
                }
            }

            return printerName;
        }


        /// <summary>
        /// An unknown name gives a null record and the field access throws NullReferenceException;
        /// most Configured getters behave the same way.
        /// </summary>
        public string ConfiguredPrinterAddress(string printerName)
        {
            return ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
        }

        public string ConfiguredPrinterModel(string printerName)
        {
            return ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
        }

        /// <summary>
        /// Each Configured setting getter follows this shape: find the configured record by name;
        /// if its model is Windows-type, map its address to the longest contained Windows
        /// definition address and read that definition, otherwise read the generic definition for
        /// its model.
        /// </summary>
        public bool ConfiguredConfigureOnError(string printerName)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                // In this branch the variable holds the printer's address, not a model.
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                // If no defined Windows address occurs in the printer's address, the mapping
                // returns an empty string, the lookup yields null and the field access throws.
                return ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).configureOnError;
            }
            else
                return ((CPhysicalPrinter)m_genericPrinters[printerModel]).configureOnError;
        }

        /// <summary>
        /// A definition without CurrentPageLimit reads as 0.
        /// </summary>
        public int ConfiguredCurrentPageLimit(string printerName)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                return ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).currentPageLimit;
            }
            else
                return ((CPhysicalPrinter)m_genericPrinters[printerModel]).currentPageLimit;
        }

        /// <summary>
        /// True only when the definition's Debug element text is true, in any case.
        /// </summary>
        public bool ConfiguredDebugMode(string printerName)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                return ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).debugMode;
            }
            else
                return ((CPhysicalPrinter)m_genericPrinters[printerModel]).debugMode;
        }

        /// <summary>
        /// The definition's DefaultDonorID, 0 when the element is absent.
        /// </summary>
        public int ConfiguredDefaultDonorId(string printerName)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                return ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).defaultDonorId;
            }
            else
                return ((CPhysicalPrinter)m_genericPrinters[printerModel]).defaultDonorId;
        }

        /// <summary>
        /// The definition's DefaultMediaID, 0 when absent.
        /// </summary>
        public int ConfiguredDefaultMediaId(string printerName)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                return ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).defaultMediaId;
            }
            else
                return ((CPhysicalPrinter)m_genericPrinters[printerModel]).defaultMediaId;
        }

        /// <summary>
        /// DeviceID element value, 0 by default.
        /// </summary>
        public int ConfiguredDeviceId(string printerName)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                return ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).deviceId;
            }
            else
                return ((CPhysicalPrinter)m_genericPrinters[printerModel]).deviceId;
        }

        /// <summary>
        /// DMAChannel element value, 0 by default.
        /// </summary>
        public int ConfiguredDmaChannel(string printerName)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                return ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).dmaChannel;
            }
            else
                return ((CPhysicalPrinter)m_genericPrinters[printerModel]).dmaChannel;
        }

        /// <summary>
        /// Counts the definition's donorIds entries, one per distinct Size attribute.
        /// </summary>
        public int ConfiguredDonorIdCount(string printerName)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                return ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).donorIds.Count;
            }
            else
                return ((CPhysicalPrinter)m_genericPrinters[printerModel]).donorIds.Count;
        }

        /// <summary>
        /// Index into the donorIds keys in Hashtable enumeration order; pair it with
        /// ConfiguredDonorIdCount and pass the returned size to ConfiguredDonorId. An index outside
        /// the key list throws.
        /// </summary>
        public string ConfiguredDonorIdSize(string printerName, int donorIdIndex)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                ArrayList donorIdKeys = new ArrayList(((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).donorIds.Keys);
                return (string)donorIdKeys[donorIdIndex];
            }
            else
            {
                ArrayList donorIdKeys = new ArrayList(((CPhysicalPrinter)m_genericPrinters[printerModel]).donorIds.Keys);
                return (string)donorIdKeys[donorIdIndex];
            }
        }

        /// <summary>
        /// The stored ID is text; Convert.ToInt32 turns a missing size (null) into 0 and throws
        /// FormatException for text that is not an integer, which is not caught here.
        /// </summary>
        public int ConfiguredDonorId(string printerName, string donorIdSize)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                return Convert.ToInt32(((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).donorIds[donorIdSize]);
            }
            else
                return Convert.ToInt32(((CPhysicalPrinter)m_genericPrinters[printerModel]).donorIds[donorIdSize]);
        }

        /// <summary>
        /// False unless the DontUse6800LP element text is true.
        /// </summary>
        public bool ConfiguredDontUse6800LP(string printerName)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                return ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).dontUse6800LP;
            }
            else
                return ((CPhysicalPrinter)m_genericPrinters[printerModel]).dontUse6800LP;
        }

        /// <summary>
        /// DuplexPrint element, false by default.
        /// </summary>
        public bool ConfiguredDuplexPrint(string printerName)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                return ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).duplexPrint;
            }
            else
                return ((CPhysicalPrinter)m_genericPrinters[printerModel]).duplexPrint;
        }

        /// <summary>
        /// 0 when the definition has no DuplicateErrorMessageTimeout element.
        /// </summary>
        public int ConfiguredDuplicateErrorMessageTimeout(string printerName)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                return ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).duplicateErrorMessageTimeout;
            }
            else
                return ((CPhysicalPrinter)m_genericPrinters[printerModel]).duplicateErrorMessageTimeout;
        }

        /// <summary>
        /// EnableDuplicateErrorMessage element, false by default.
        /// </summary>
        public bool ConfiguredEnableDuplicateErrorMessage(string printerName)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                return ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).enableDuplicateErrorMessage;
            }
            else
                return ((CPhysicalPrinter)m_genericPrinters[printerModel]).enableDuplicateErrorMessage;
        }

        /// <summary>
        /// EnforceDefaultDonorID element, false by default.
        /// </summary>
        public bool ConfiguredEnforceDefaultDonorId(string printerName)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                return ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).enforceDefaultDonorId;
            }
            else
                return ((CPhysicalPrinter)m_genericPrinters[printerModel]).enforceDefaultDonorId;
        }

        /// <summary>
        /// EnforceDefaultMediaID element, false by default.
        /// </summary>
        public bool ConfiguredEnforceDefaultMediaId(string printerName)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                return ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).enforceDefaultMediaId;
            }
            else
                return ((CPhysicalPrinter)m_genericPrinters[printerModel]).enforceDefaultMediaId;
        }

        /// <summary>
        /// Ignore9800 element, false by default.
        /// </summary>
        public bool ConfiguredIgnore9800(string printerName)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                return ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).ignore9800;
            }
            else
                return ((CPhysicalPrinter)m_genericPrinters[printerModel]).ignore9800;
        }

        /// <summary>
        /// Read from the configured record itself, not from a definition, so it is the
        /// LogicalPrinterUserDescription saved in the configured-printers file or copied from a
        /// Windows-type definition.
        /// </summary>
        public string ConfiguredLogicalPrinterUserDescription(string printerName)
        {
            return ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).logicalPrinterUserDescription;
        }

        /// <summary>
        /// MaximumPageLimit element, 0 by default.
        /// </summary>
        public int ConfiguredMaximumPageLimit(string printerName)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                return ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).maximumPageLimit;
            }
            else
                return ((CPhysicalPrinter)m_genericPrinters[printerModel]).maximumPageLimit;
        }

        /// <summary>
        /// A definition without MaximumPrinterCount yields 999, the default set in
        /// getGenericPrinters.
        /// </summary>
        public int ConfiguredMaximumPrinterCount(string printerName)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                return ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).maximumPrinterCount;
            }
            else
                return ((CPhysicalPrinter)m_genericPrinters[printerModel]).maximumPrinterCount;
        }

        /// <summary>
        /// Counts distinct Size keys in the definition's mediaIds.
        /// </summary>
        public int ConfiguredMediaIdCount(string printerName)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                return ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).mediaIds.Count;
            }
            else
                return ((CPhysicalPrinter)m_genericPrinters[printerModel]).mediaIds.Count;
        }

        /// <summary>
        /// Same index-to-key scheme as ConfiguredDonorIdSize, over mediaIds.
        /// </summary>
        public string ConfiguredMediaIdSize(string printerName, int mediaIdIndex)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                ArrayList mediaIdKeys = new ArrayList(((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).mediaIds.Keys);
                return (string)mediaIdKeys[mediaIdIndex];
            }
            else
            {
                ArrayList mediaIdKeys = new ArrayList(((CPhysicalPrinter)m_genericPrinters[printerModel]).mediaIds.Keys);
                return (string)mediaIdKeys[mediaIdIndex];
            }
        }

        /// <summary>
        /// A size not in the table converts from null to 0.
        /// </summary>
        public int ConfiguredMediaId(string printerName, string mediaIdSize)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                return Convert.ToInt32(((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).mediaIds[mediaIdSize]);
            }
            else
                return Convert.ToInt32(((CPhysicalPrinter)m_genericPrinters[printerModel]).mediaIds[mediaIdSize]);
        }

        /// <summary>
        /// NoPrint element, false by default.
        /// </summary>
        public bool ConfiguredNoPrint(string printerName)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                return ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).noPrint;
            }
            else
                return ((CPhysicalPrinter)m_genericPrinters[printerModel]).noPrint;
        }

        /// <summary>
        /// RejectJobsOnNeedsAttentionState element, false by default.
        /// </summary>
        public bool ConfiguredRejectJobsOnNeedsAttentionState(string printerName)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                return ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).rejectJobsOnNeedsAttentionState;
            }
            else
                return ((CPhysicalPrinter)m_genericPrinters[printerModel]).rejectJobsOnNeedsAttentionState;
        }

        /// <summary>
        /// Unlike most getters here, any failure, such as an unknown name or an unmatched Windows
        /// address, is logged and returns -1 instead of throwing.
        /// </summary>
        public int ConfiguredNoPrintSleepTime(string printerName)
        {
            try
            {
                string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
                if (isWindowsPrinter(printerModel.ToLower()))
                {
                    printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                    return ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).noPrintSleepTime;
                }
                else
                    return ((CPhysicalPrinter)m_genericPrinters[printerModel]).noPrintSleepTime;
            }
            catch (Exception e)
            {
                m_logFile.WriteLine("ConfiguredNoPrintSleepTime: " + e.Message);
                return -1;
            }
        }

        /// <summary>
        /// A failed lookup returns an empty string after logging.
        /// </summary>
        public string ConfiguredPhysicalPrinterUserDescription(string printerName)
        {
            try
            {
                return ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerUserDescription;
            }
            catch (Exception e)
            {
                m_logFile.WriteLine("ConfiguredPhysicalPrinterUserDescription: " + e.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Starts empty so that a failed lookup, which is only logged, still returns an empty
        /// string.
        /// </summary>
        public string ConfiguredPrinterModelName(string printerName)
        {
            string printerModelName = string.Empty;
            try
            {
                string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
                if (isWindowsPrinter(printerModel.ToLower()))
                {
                    printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                    printerModelName = ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).printerModelName;
                }
                else
                {
                    printerModelName = ((CPhysicalPrinter)m_genericPrinters[printerModel]).printerModelName;
                }
            }
            catch (Exception e)
            {
                m_logFile.WriteLine("ConfiguredPrinterModelName: " + e.Message);
            }

            return printerModelName;
        }

        /// <summary>
        /// PrinterWaitTime element, 0 when absent.
        /// </summary>
        public int ConfiguredPrinterWaitTime(string printerName)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                return ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).printerWaitTime;
            }
            else
                return ((CPhysicalPrinter)m_genericPrinters[printerModel]).printerWaitTime;
        }

        /// <summary>
        /// ReclamationWaitTime element, 0 when absent.
        /// </summary>
        public int ConfiguredReclamationWaitTime(string printerName)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                return ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).reclamationWaitTime;
            }
            else
                return ((CPhysicalPrinter)m_genericPrinters[printerModel]).reclamationWaitTime;
        }

        /// <summary>
        /// Read from the configured record, not from a definition.
        /// </summary>
        public int ConfiguredPrinterAttachOrder(string printerName)
        {
            return ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).attachOrder;
        }

        /// <summary>
        /// For a Windows-type record built from a definition this list holds the specific LPs whose
        /// block matches its LogicalPrinterUserDescription; otherwise it holds the LPsAttachedTo
        /// names from the file.
        /// </summary>
        public int ConfiguredPrinterLogicalPrinterCount(string printerName)
        {
            return ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).logicalPrinterList.Count;
        }

        /// <summary>
        /// Returns an LP name string; the index must lie within
        /// ConfiguredPrinterLogicalPrinterCount or ArrayList throws.
        /// </summary>
        public string ConfiguredPrinterLogicalPrinter(string printerName, int logicalPrinterIndex)
        {
            return (string)((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).logicalPrinterList[logicalPrinterIndex];
        }

        /// <summary>
        /// UseExitTray element, false by default.
        /// </summary>
        public bool ConfiguredUseExitTray(string printerName)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                return ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).useExitTray;
            }
            else
                return ((CPhysicalPrinter)m_genericPrinters[printerModel]).useExitTray;
        }

        /// <summary>
        /// DefaultPaperSize element text, empty when absent.
        /// </summary>
        public string ConfiguredDefaultPaperSize(string printerName)
        {
            string printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerModel;
            if (isWindowsPrinter(printerModel.ToLower()))
            {
                printerModel = ((CConfiguredPhysicalPrinter)m_configuredPrinters[printerName]).printerAddress;
                return ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerModel)]).defaultPaperSize;
            }
            else
                return ((CPhysicalPrinter)m_genericPrinters[printerModel]).defaultPaperSize;
        }
        #endregion


        #region ILogicalPrinter

        public int LogicalPrinterCount()
        {
            return m_logicalPrinters.Count;
        }

        /// <summary>
        /// Same index-over-keys scheme as ConfiguredPrinterName: an index at or past the count
        /// gives an empty string, a negative one throws, and the order holds only while
        /// m_logicalPrinters is unchanged.
        /// </summary>
        public string LogicalPrinterName(int lpIndex)
        {
            string lpName = string.Empty;
            if (lpIndex < m_logicalPrinters.Count)
            {
                ArrayList lpKeys = new ArrayList(m_logicalPrinters.Keys);
                lpName = (string)lpKeys[lpIndex];
            }

            return lpName;
        }

        /// <summary>
        /// Returns the LP block description the specific LP was read from, the value
        /// SpecificLogicalPrinterCount matches against.
        /// </summary>
        public string LogicalPrinterKeyName(string lpName)
        {
            return ((CLogicalPrinter)m_logicalPrinters[lpName]).logicalPrinterKeyName;
        }

        /// <summary>
        /// 60 when the block has no InterJobThreshold value.
        /// </summary>
        public int LogicalPrinterInterJobThreshold(string lpName)
        {
            return ((CLogicalPrinter)m_logicalPrinters[lpName]).interJobThreshold;
        }

        /// <summary>
        /// 30 when the block has no ComboJobTimeout value.
        /// </summary>
        public int LogicalPrinterComboJobTimeout(string lpName)
        {
            return ((CLogicalPrinter)m_logicalPrinters[lpName]).comboJobTimeout;
        }

        /// <summary>
        /// False unless the block's Value text is true.
        /// </summary>
        public bool LogicalPrinterComboJobReversePrintOrder(string lpName)
        {
            return ((CLogicalPrinter)m_logicalPrinters[lpName]).comboJobReversePrintOrder;
        }

        /// <summary>
        /// Empty string when the block omits PaperTypeConstraint.
        /// </summary>
        public string LogicalPrinterPaperTypeConstraint(string lpName)
        {
            return ((CLogicalPrinter)m_logicalPrinters[lpName]).paperTypeConstraint;
        }

        /// <summary>
        /// The five client restraints come from the block's ClientStr1Constraint to
        /// ClientStr5Constraint Values, empty when absent.
        /// </summary>
        public string LogicalPrinterClientRestraint1(string lpName)
        {
            return ((CLogicalPrinter)m_logicalPrinters[lpName]).clientRestraint1;
        }

        public string LogicalPrinterClientRestraint2(string lpName)
        {
            return ((CLogicalPrinter)m_logicalPrinters[lpName]).clientRestraint2;
        }

        public string LogicalPrinterClientRestraint3(string lpName)
        {
            return ((CLogicalPrinter)m_logicalPrinters[lpName]).clientRestraint3;
        }

        public string LogicalPrinterClientRestraint4(string lpName)
        {
            return ((CLogicalPrinter)m_logicalPrinters[lpName]).clientRestraint4;
        }

        public string LogicalPrinterClientRestraint5(string lpName)
        {
            return ((CLogicalPrinter)m_logicalPrinters[lpName]).clientRestraint5;
        }

        public int LogicalPrinterMediaConstraintCount(string lpName)
        {
            return ((CLogicalPrinter)m_logicalPrinters[lpName]).mediaConstraints.Count;
        }

        /// <summary>
        /// Constraints are stored as text; Convert.ToInt16 throws OverflowException for values
        /// outside -32768 to 32767 and FormatException for non-numeric text, before the result
        /// widens to int.
        /// </summary>
        public int LogicalPrinterMediaConstraint(string lpName, int constraintIndex)
        {
            return Convert.ToInt16(((CLogicalPrinter)m_logicalPrinters[lpName]).mediaConstraints[constraintIndex]);
        }

        /// <summary>
        /// Width and length constraints default to 0 when the LP block omits them.
        /// </summary>
        public float LogicalPrinterMinPrintWidthConstraint(string lpName)
        {
            return ((CLogicalPrinter)m_logicalPrinters[lpName]).minPrintWidthConstraint;
        }

        public float LogicalPrinterMaxPrintWidthConstraint(string lpName)
        {
            return ((CLogicalPrinter)m_logicalPrinters[lpName]).maxPrintWidthConstraint;
        }

        public float LogicalPrinterMinPrintLengthConstraint(string lpName)
        {
            return ((CLogicalPrinter)m_logicalPrinters[lpName]).minPrintLengthConstraint;
        }

        public float LogicalPrinterMaxPrintLengthConstraint(string lpName)
        {
            return ((CLogicalPrinter)m_logicalPrinters[lpName]).maxPrintLengthConstraint;
        }

        public bool LogicalPrinterRescheduleJobsOnInfoError(string lpName)
        {
            return ((CLogicalPrinter)m_logicalPrinters[lpName]).rescheduleJobsOnInfoError;
        }

        /// <summary>
        /// Read from the specific LP Key, 0 when absent.
        /// </summary>
        public int LogicalPrinterPriority(string lpName)
        {
            return ((CLogicalPrinter)m_logicalPrinters[lpName]).logicalPrinterPriority;
        }

        /// <summary>
        /// Read from the specific LP Key, 1 when absent.
        /// </summary>
        public int LogicalPrinterSurface(string lpName)
        {
            return ((CLogicalPrinter)m_logicalPrinters[lpName]).logicalPrinterSurface;
        }

        #endregion


        #region ISpecificLogicalPrinter

        /// <summary>
        /// Counts specific LPs whose block description equals the argument, ignoring case; a null
        /// argument throws on ToLower.
        /// </summary>
        public int SpecificLogicalPrinterCount(string logicalPrinterUserDescription)
        {
            int specificLpCount = 0;

            foreach (CLogicalPrinter lp in m_logicalPrinters.Values)
            {
                if (lp.logicalPrinterKeyName.ToLower() == logicalPrinterUserDescription.ToLower())
                    specificLpCount++;
            }

            return specificLpCount;
        }

        /// <summary>
        /// Walks m_logicalPrinters.Values in the same order as SpecificLogicalPrinterCount and
        /// returns the name of the match at specificLpIndex, counting from 0; an index with no
        /// match returns an empty string. Example: blocks A, B, A in enumeration order with index 1
        /// and description A returns the second A entry's name.
        /// </summary>
        public string SpecificLogicalPrinter(string logicalPrinterUserDescription, int specificLpIndex)
        {
            string lpName = string.Empty;
            int i = 0;
            foreach (CLogicalPrinter lp in m_logicalPrinters.Values)
            {
                if (lp.logicalPrinterKeyName.ToLower() == logicalPrinterUserDescription.ToLower())
                {
                    if (specificLpIndex == i)
                    {
                        lpName = lp.logicalPrinterName;
                        break;
                    }

                    i++;
                }
            }

            return lpName;
        }
        #endregion

        #region IGenericPrinter

        /// <summary>
        /// Builds a display name for a new printer of the given model. Windows-type models return
        /// the description of the first matching Windows definition, or an empty string, without
        /// counting; generic models append a running number kept per description.
        /// </summary>
        public string NextPrinterName(string printerModel)
        {
            string nextPrinterName = string.Empty;
            string printerMake = string.Empty;
            int printerModelCounter = 0;

            if (isWindowsPrinter(printerModel.ToLower()))
            {
                // Several Windows definitions may share a model; the first in hashtable order
                // wins.
                foreach (CPhysicalPrinter windowsPrinter in m_windowsPrinters.Values)
                {
                    if (windowsPrinter.printerModel.ToLower() == printerModel.ToLower())
                    {
                        printerMake = windowsPrinter.physicalPrinterUserDescription;
                        break;
                    }
                }
                nextPrinterName = printerMake;
            }
            else
            {
                // An unknown generic model gives a null definition and throws here.
                printerMake = ((CPhysicalPrinter)m_genericPrinters[printerModel]).physicalPrinterUserDescription;
                // Example: with description Poster the first call stores 1 and returns Poster1,
                // the next stores 2 and returns Poster2; the counters live as long as this object
                // and are never reset.
                if (m_printerModelCounts.ContainsKey(printerMake))
                {
                    printerModelCounter = (int)m_printerModelCounts[printerMake];
                    printerModelCounter++;
                    m_printerModelCounts[printerMake] = printerModelCounter;
                }
                else
                {
                    m_printerModelCounts[printerMake] = 1;
                    printerModelCounter = 1;
                }

                nextPrinterName = printerMake + printerModelCounter.ToString().Trim();
            }

            return nextPrinterName;
        }

        public int GenericPrinterCount()
        {
            return m_genericPrinters.Count;
        }

        /// <summary>
        /// An index at or past the count returns an empty string and a negative one throws; keys
        /// are the lowercased models.
        /// </summary>
        public string GenericPrinterModel(int genericPrinterIndex)
        {
            string printerModel = string.Empty;
            if (genericPrinterIndex < m_genericPrinters.Count)
            {
                ArrayList printerKeys = new ArrayList(m_genericPrinters.Keys);
                printerModel = (string)printerKeys[genericPrinterIndex];
            }

            return printerModel;
        }

        /// <summary>
        /// The generic getters below take a model, not a configured printer name, and read
        /// m_genericPrinters directly; an unknown model throws NullReferenceException, and
        /// Windows-type models are never in this table.
        /// </summary>
        public bool ConfigureOnError(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).configureOnError;
        }

        public int CurrentPageLimit(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).currentPageLimit;
        }

        public bool DebugMode(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).debugMode;
        }

        public int DefaultDonorId(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).defaultDonorId;
        }

        public int DefaultMediaId(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).defaultMediaId;
        }

        public int DeviceId(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).deviceId;
        }

        public int DmaChannel(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).dmaChannel;
        }

        public int GenericDonorIdCount(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).donorIds.Count;
        }

        /// <summary>
        /// Uses donorIds key enumeration order, as ConfiguredDonorIdSize does.
        /// </summary>
        public string DonorIdSize(string printerName, int donorIdIndex)
        {
            ArrayList donorIdKeys = new ArrayList(((CPhysicalPrinter)m_genericPrinters[printerName]).donorIds.Keys);
            return (string)donorIdKeys[donorIdIndex];
        }

        /// <summary>
        /// A size not in the table converts from null to 0.
        /// </summary>
        public int DonorId(string printerName, string donorIdSize)
        {
            return Convert.ToInt32(((CPhysicalPrinter)m_genericPrinters[printerName]).donorIds[donorIdSize]);
        }

        public bool DontUse6800LP(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).dontUse6800LP;
        }

        public bool DuplexPrint(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).duplexPrint;
        }

        public int DuplicateErrorMessageTimeout(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).duplicateErrorMessageTimeout;
        }

        public bool EnableDuplicateErrorMessage(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).enableDuplicateErrorMessage;
        }

        public bool EnforceDefaultDonorId(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).enforceDefaultDonorId;
        }

        public bool EnforceDefaultMediaId(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).enforceDefaultMediaId;
        }

        public bool Ignore9800(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).ignore9800;
        }

        public string LogicalPrinterUserDescription(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).logicalPrinterUserDescription;
        }

        public int MaximumPageLimit(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).maximumPageLimit;
        }

        /// <summary>
        /// 999 when the definition omits MaximumPrinterCount.
        /// </summary>
        public int MaximumPrinterCount(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).maximumPrinterCount;
        }

        public int GenericMediaIdCount(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).mediaIds.Count;
        }

        public string MediaIdSize(string printerName, int mediaIdIndex)
        {
            ArrayList mediaIdKeys = new ArrayList(((CPhysicalPrinter)m_genericPrinters[printerName]).mediaIds.Keys);
            return (string)mediaIdKeys[mediaIdIndex];
        }

        public int MediaId(string printerName, string mediaIdSize)
        {
            return Convert.ToInt32(((CPhysicalPrinter)m_genericPrinters[printerName]).mediaIds[mediaIdSize]);
        }

        public bool NoPrint(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).noPrint;
        }

        public int NoPrintSleepTime(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).noPrintSleepTime;
        }

        public string PhysicalPrinterUserDescription(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).physicalPrinterUserDescription;
        }

        /// <summary>
        /// For a generic definition this is its WindowsPrinterName text, empty when absent.
        /// </summary>
        public string PrinterAddress(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).printerAddress;
        }

        /// <summary>
        /// Returns the model lowercased as read.
        /// </summary>
        public string PrinterModel(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).printerModel;
        }

        public string PrinterModelName(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).printerModelName;
        }

        public int PrinterWaitTime(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).printerWaitTime;
        }

        public int ReclamationWaitTime(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).reclamationWaitTime;
        }

        public bool RejectJobsOnNeedsAttentionState(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).rejectJobsOnNeedsAttentionState;
        }

        public bool UseExitTray(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).useExitTray;
        }

        public string DefaultPaperSize(string printerName)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerName]).defaultPaperSize;
        }
        #endregion

        #region IActualPrinter

        /// <summary>
        /// Creates or replaces the record under this name, so calling it again for the same name
        /// discards any address, model, GUID and LPs already set; it always returns true.
        /// </summary>
        public bool AddActualPrinter(string actualPrinterName)
        {
            bool success = true;

            m_logFile.WriteLine("Adding Actual Printer: " + actualPrinterName);
            CActualPhysicalPrinter actualPrinter = new CActualPhysicalPrinter();
            actualPrinter.printerUserDescription = actualPrinterName;
            m_actualPrinters[actualPrinterName] = actualPrinter;

            return success;
        }

        /// <summary>
        /// This and the following setters only update a record added by AddActualPrinter and return
        /// false for an unknown name.
        /// </summary>
        public bool SetPrinterAddress(string actualPrinterName, string actualPrinterAddress)
        {
            bool success = true;

            if (m_actualPrinters.ContainsKey(actualPrinterName))
                ((CActualPhysicalPrinter)m_actualPrinters[actualPrinterName]).printerAddress = actualPrinterAddress;
            else
                success = false;

            return success;
        }

        public bool SetPrinterModel(string actualPrinterName, string actualPrinterModel)
        {
            bool success = true;

            if (m_actualPrinters.ContainsKey(actualPrinterName))
                ((CActualPhysicalPrinter)m_actualPrinters[actualPrinterName]).printerModel = actualPrinterModel;
            else
                success = false;

            return success;
        }

        public bool SetPrinterAttachOrder(string actualPrinterName, int actualPrinterAttachOrder)
        {
            bool success = true;

            if (m_actualPrinters.ContainsKey(actualPrinterName))
                ((CActualPhysicalPrinter)m_actualPrinters[actualPrinterName]).attachOrder = actualPrinterAttachOrder;
            else
                success = false;

            return success;
        }

        public bool SetPhysicalPrinterConfigGuid(string actualPrinterName, string actualPhysicalPrinterGuid)
        {
            bool success = true;

            if (m_actualPrinters.ContainsKey(actualPrinterName))
                ((CActualPhysicalPrinter)m_actualPrinters[actualPrinterName]).printerGuid = actualPhysicalPrinterGuid;
            else
                success = false;

            return success;
        }

        /// <summary>
        /// Appends; adding the same LP twice writes it twice.
        /// </summary>
        public bool AddLogicalPrinter(string actualPrinterName, string actualPrinterLPName, string actualPrinterLPGuid)
        {
            bool success = true;

            if (m_actualPrinters.ContainsKey(actualPrinterName))
            {
                CAttachedLogicalPrinter alp = new CAttachedLogicalPrinter();
                alp.logicalPrinterName = actualPrinterLPName;
                alp.logicalPrinterGuid = actualPrinterLPGuid;
                ((CActualPhysicalPrinter)m_actualPrinters[actualPrinterName]).logicalPrinterList.Add(alp);
            }
            else
            {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Rewrites the configured-printers file with the current actual printers under
        /// SpecificPrinters and, under PreviousPrinters, configured printers no actual printer
        /// matches; other keys in an existing file are kept as they are.
        /// </summary>
        public bool SaveActualPrinters()
        {
            bool success = true;

            m_logFile.WriteLine();
            m_logFile.WriteLine("Writing actual printers to " + m_configuredHopPPsXmlFile);

            try
            {
                XmlDocument preExistingXmlDoc = new XmlDocument();
                XmlNode xmlDocElement;

                // if the pre-existing config file exists then load it...
                if (System.IO.File.Exists(m_configuredHopPPsXmlFile))
                {
                    // An existing file is loaded so that content outside the two rewritten
                    // sections survives.
                    XmlTextReader xmlReader = new XmlTextReader(m_configuredHopPPsXmlFile);
                    preExistingXmlDoc.Load(xmlReader);
                    xmlReader.Close();
                }
                // ...otherwise build a configHop configuration file from scratch
                else
                {
                    // Create the XmlDocument with a Configuration root element
                    preExistingXmlDoc.CreateXmlDeclaration("1.0", "utf-8", string.Empty);
                    // A new document gets only an empty Configuration root element.
                    xmlDocElement = preExistingXmlDoc.CreateElement(XML_Configuration);
                    preExistingXmlDoc.AppendChild(xmlDocElement);
                }

                xmlDocElement = preExistingXmlDoc.DocumentElement;

                // An existing file whose root is not Configuration is left untouched and the call
                // fails.
                if (XML_Configuration.ToLower() == xmlDocElement.LocalName.ToLower())
                {
                    // Actual printers are written first; the previous-printer list is built and
                    // written only if that succeeds, and the file is saved only after both.
                    success = writeActualPrintersToXmlDoc(preExistingXmlDoc, xmlDocElement);
                    if (success)
                    {
                        buildPreviousPrinterList();
                        success = writePreviousPrintersToXmlDoc(preExistingXmlDoc, xmlDocElement);
                        if (success)
                        {
                            writeConfiguredFile(preExistingXmlDoc);
                        }
                    }
                }
                else
                {
                    m_logFile.WriteLine("SaveActualPrinters: could not find the Configuration node");
                    success = false;
                }
            }
            catch (Exception e)
            {
                // Exceptions, including the lookup for a Windows-type actual printer whose address
                // matches no definition, end here and report false.
                m_logFile.WriteLine("Error while trying to re-write the configured file (" + m_configuredHopPPsXmlFile + ")  Exception: " + e.Message);
                success = false;
            }

            return success;
        }

        #endregion

        #region ISetConfiguredPrinterData
        /// <summary>
        /// Parses one comma-separated logical printer record and appends it to m_configuration.
        /// Token order: description, GUID, paper type, five client strings, media count N, N media
        /// constraints, inter-job threshold, combo timeout, priority, min width, min length, max
        /// width, max length, reverse-order flag, reschedule flag, so 18 + N tokens; N = 2 needs
        /// 20.
        /// </summary>
        public bool SetLogicalPrinterData(string logicalPrinterData)
        {
            bool success = true;

            try
            {
                if (m_LP == null)
                {
                    m_LP = new LogicalPrinter();
                    m_LP.mediaConstraints.Clear();
                }

                // Parse Logical Printer values
                string[] tokens = logicalPrinterData.Split(',');
                // count advances past each token read; tokens after the last flag are ignored,
                // while too few raise IndexOutOfRangeException, which is logged and returns false.
                int count = 0;
                m_LP.LogicalPrinterUserDescription = tokens[count++];
                m_LP.LogicalPrinterGuid = tokens[count++];
                m_LP.paperTypeConstraint = tokens[count++];
                m_LP.clientRestraint1 = tokens[count++];
                m_LP.clientRestraint2 = tokens[count++];
                m_LP.clientRestraint3 = tokens[count++];
                m_LP.clientRestraint4 = tokens[count++];
                m_LP.clientRestraint5 = tokens[count++];
                // The media count decides how many following tokens are constraints, so a wrong
                // count shifts every later field.
                int mediaContrainCount = Convert.ToInt32(tokens[count++]);
                for (int i = 0; i < mediaContrainCount; i++)
                {
                    m_LP.mediaConstraints.Add(tokens[count++]);
                }
                m_LP.interJobThreshold = Convert.ToInt32(tokens[count++]);
                m_LP.comboJobTimeout = Convert.ToInt32(tokens[count++]);
                m_LP.logicalPrinterPriority = Convert.ToInt32(tokens[count++]);
                // Convert.ToSingle parses with the current culture's decimal separator.
                m_LP.minPrintWidthConstraint = Convert.ToSingle(tokens[count++]);
                m_LP.minPrintLengthConstraint = Convert.ToSingle(tokens[count++]);
                m_LP.maxPrintWidthConstraint = Convert.ToSingle(tokens[count++]);
                m_LP.maxPrintLengthConstraint = Convert.ToSingle(tokens[count++]);
                // Flag tokens are integers: 0 is false and any other integer true; non-numeric
                // text throws.
                m_LP.comboJobReversePrintOrder = (Convert.ToInt32(tokens[count++]) == 0) ? false : true;
                m_LP.rescheduleJobsOnInfoError = (Convert.ToInt32(tokens[count++]) == 0) ? false : true;

                // Add the current Logical Printer to the configuration's logical printer list
                m_configuration.logicalPrinter.Add(m_LP);

                // Clear temp LP storage
                m_LP = null;

            }
            catch (Exception e)
            {
                m_logFile.WriteLine("SetLogicalPrinterData: " + e.Message);
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Attaches an LP name and GUID to the physical printer staged in m_PP; it may run before
        /// or after SetPhysicalPrinterData for the same printer, since both fill one object until
        /// UpdatePPConfigData.
        /// </summary>
        public bool AddPPLPConnection(string LPName, string LPGUID)
        {
            bool success = true;

            try
            {
                if (m_PP == null)
                {
                    m_PP = new PhysicalPrinter();
                    m_PP.logicalPrinters.Clear();
                }

                m_PP.logicalPrinters.Add(new LPData(LPName, LPGUID));
            }
            catch (Exception e)
            {
                m_logFile.WriteLine("AddPPLPConnection: " + e.Message);
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Parses one comma-separated physical printer record into m_PP. Token order: GUID,
        /// description, address, model, model name, default paper size, eleven integers, eight 0 or
        /// non-0 flags, then a donor count D followed by D token pairs and a media count M followed
        /// by M pairs, 27 + 2D + 2M tokens in all; D = 1 and M = 2 need 33.
        /// </summary>
        public bool SetPhysicalPrinterData(string physicalPrinterData)
        {
            bool success = true;

            try
            {
                if (m_PP == null)
                {
                    m_PP = new PhysicalPrinter();
                    m_PP.logicalPrinters.Clear();
                }

                // Parse Physical Printer values
                string[] tokens = physicalPrinterData.Split(',');
                // Nothing here commits the record; it stays in m_PP until UpdatePPConfigData.
                int count = 0;
                m_PP.physicalPrinterGuid = tokens[count++];
                m_PP.physicalPrinterUserDescription = tokens[count++];
                m_PP.printerAddress = tokens[count++];
                m_PP.printerModel = tokens[count++];
                m_PP.printerModelName = tokens[count++];
                m_PP.defaultPaperSize = tokens[count++];
                // Integers in order: maximum page limit, current page limit, duplicate-message
                // timeout, default donor ID, default media ID, DMA channel, device ID, no-print
                // sleep time, maximum printer count, printer wait time, reclamation wait time.
                m_PP.maximumPageLimit = Convert.ToInt32(tokens[count++]);
                m_PP.currentPageLimit = Convert.ToInt32(tokens[count++]);
                m_PP.duplicateErrorMessageTimeout = Convert.ToInt32(tokens[count++]);
                m_PP.defaultDonorId = Convert.ToInt32(tokens[count++]);
                m_PP.defaultMediaId = Convert.ToInt32(tokens[count++]);
                m_PP.dmaChannel = Convert.ToInt32(tokens[count++]);
                m_PP.deviceId = Convert.ToInt32(tokens[count++]);
                m_PP.noPrintSleepTime = Convert.ToInt32(tokens[count++]);
                m_PP.maximumPrinterCount = Convert.ToInt32(tokens[count++]);
                m_PP.printerWaitTime = Convert.ToInt32(tokens[count++]);
                m_PP.reclamationWaitTime = Convert.ToInt32(tokens[count++]);
                // Eight flags follow, each 0 for false and any other integer for true.
                m_PP.enableDuplicateErrorMessage = (Convert.ToInt32(tokens[count++]) == 0) ? false : true;
                m_PP.enforceDefaultDonorId = (Convert.ToInt32(tokens[count++]) == 0) ? false : true;
                m_PP.enforceDefaultMediaId = (Convert.ToInt32(tokens[count++]) == 0) ? false : true;
                m_PP.rejectJobsOnNeedsAttentionState = (Convert.ToInt32(tokens[count++]) == 0) ? false : true;
                m_PP.ignore9800 = (Convert.ToInt32(tokens[count++]) == 0) ? false : true;
                m_PP.noPrint = (Convert.ToInt32(tokens[count++]) == 0) ? false : true;
                m_PP.duplexPrint = (Convert.ToInt32(tokens[count++]) == 0) ? false : true;
                m_PP.dontUse6800LP = (Convert.ToInt32(tokens[count++]) == 0) ? false : true;

                // Parse the Donor ID list and add them to the Physical Printer donorID list
                int donorIdCount = Convert.ToInt32(tokens[count++]);
                // Each donor entry takes two consecutive tokens, passed to IDData in that order,
                // so count moves on by 2 per entry.
                for (int i = 0; i < donorIdCount; i++)
                {
                    m_PP.donorIds.Add(new IDData(tokens[count], tokens[count + 1]));
                    count += 2;
                }

                // Parse the Media ID list and add them to the Physical Printer mediaID list
                int mediaIdCount = Convert.ToInt32(tokens[count++]);
                // The media count token sits directly after the last donor pair.
                for (int i = 0; i < mediaIdCount; i++)
                {
                    m_PP.mediaIds.Add(new IDData(tokens[count], tokens[count + 1]));
                    count += 2;
                }
            }
            catch (Exception e)
            {
                m_logFile.WriteLine("SetPhysicalPrinterData: " + e.Message);
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Commits the staged physical printer to m_configuration and clears m_PP so the next
        /// printer starts fresh; with nothing staged it commits an empty PhysicalPrinter.
        /// </summary>
        public bool UpdatePPConfigData()
        {
            bool success = true;

            try
            {
                if (m_PP == null)
                {
                    m_PP = new PhysicalPrinter();
                    m_PP.logicalPrinters.Clear();
                }

                m_configuration.physicalPrinter.Add(m_PP);

                // Clear temp PP storage
                m_PP = null;
            }
            catch (Exception e)
            {
                m_logFile.WriteLine("UpdatePPConfigData: " + e.Message);
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Serializes everything committed to m_configuration with XmlSerializer into
        /// ConfiguredPPLP.xml; it needs SetConfigFileNames first, otherwise the null path throws
        /// and the call returns false.
        /// </summary>
        public bool SaveConfigurePrinterData()
        {
            bool success = true;

            try
            {
                string configPPLPFile;

                // Save ConfiguredPPLP.xml in the same folder as the printer definitions file
                int lastSlash = m_configureHopXmlFile.LastIndexOf('\\');
                // Only a backslash counts as a folder separator; a path with none, such as one
                // using only forward slashes, falls back to the fixed file.
                if (lastSlash == -1)
                {
                    configPPLPFile = @"c:\HopConfig\ConfiguredPPLP.xml";
                }
                else
                {
                    // Example: for dir\configureHop.xml the last backslash is kept, giving
                    // dir\ConfiguredPPLP.xml.
                    configPPLPFile = m_configureHopXmlFile.Substring(0, lastSlash + 1) + "ConfiguredPPLP.xml";
                }

                XmlSerializer serializer = new XmlSerializer(typeof(Configuration));
                // The StreamWriter replaces any existing file.
                TextWriter writer = new StreamWriter(configPPLPFile);
                serializer.Serialize(writer, m_configuration);
                writer.Close();
            }
            catch (Exception e)
            {
                m_logFile.WriteLine("SaveConfigurePrinterData: " + e.Message);
                success = false;
            }

            return success;
        }
        #endregion

        #region ILogData

        /// <summary>
        /// Writes a message to the Application event log under the ConfigureHop source and echoes
        /// it to the text log; it returns true in every case except when the source is missing,
        /// where it only creates the source and returns false without recording the message.
        /// </summary>
        public bool WriteDataToLog(string logMessage, int logType)
        {
            try
            {
                // Check whether the logging source is exist or not
                if (!(EventLog.SourceExists(strSourceName)))
                {
                    CreateEventLogSource();
                    m_logFile.WriteLine("WriteDataToLog-->Source does not exist, will create it...");
                    return false;
                }

                // A new EventLog is opened on the local machine for every call and disposed in
                // finally.
                myEventLog = new EventLog(strLogName, (".") /*Hostname*/, strSourceName);

                // Create it's type in a string format for logging
                string strType = null;

                // logType 1 to 5 selects the entry type and doubles as the event ID; any other
                // value writes no event, prints to the console and is logged as Unknown.
                switch (logType)
                {
                    case 1: // Error
                        myEventLog.WriteEntry(logMessage, EventLogEntryType.Error, logType);
                        strType = "Error";
                        break;
                    case 2: // Warning
                        myEventLog.WriteEntry(logMessage, EventLogEntryType.Warning, logType);
                        strType = "Warning";
                        break;
                    case 3: // Information
                        myEventLog.WriteEntry(logMessage, EventLogEntryType.Information, logType);
                        strType = "Information";
                        break;
                    case 4: // Failure Audit
                        myEventLog.WriteEntry(logMessage, EventLogEntryType.FailureAudit, logType);
                        strType = "FailureAudit";
                        break;
                    case 5: // Success Audit
                        myEventLog.WriteEntry(logMessage, EventLogEntryType.SuccessAudit, logType);
                        strType = "SuccessAudit";
                        break;
                    default:
                        Console.WriteLine("Error: Failed to create an event in event log.");
                        strType = "Unknown";
                        break;
                }

                // Write to the local ConfigureHop Log file
                string strDateFormat = "M/d/yyyy hh:mm:ss tt";
                // The text log line is written for every logType, including unknown ones, with a
                // 12-hour time and AM/PM marker.
                m_logFile.WriteLine("WriteDataToLog-->{0} - LogType( {1} ), Message( {2} )",
                    System.DateTime.Now.ToString(strDateFormat),   // current date and time as {0}
                    strType,                                    // Event log type as {1}
                    logMessage);                                // Log message as {2}
            }
            catch (Exception e)
            {
                m_logFile.WriteLine("WriteDataToLog Failed -->" + e.Message);
            }
            finally
            {
                // Also disposes the instance CreateEventLogSource left in myEventLog when the
                // source was just created.
                if (myEventLog != null)
                {
                    myEventLog.Dispose();
                }
                myEventLog = null;
            }

            return true;
        }
        #endregion

        #region Local Functions

        /// <summary>
        /// Tells whether any actual printer has the given address. For a Windows-type model the
        /// actual address is reduced to its longest contained Windows definition address and
        /// compared exactly with printerAddress; otherwise, or when that does not match, the full
        /// addresses are compared ignoring case.
        /// </summary>
        private bool printerFoundInActualPrinterList(string printerAddress, string printerModel)
        {
            bool printerFound = false;

            foreach (CActualPhysicalPrinter actualPrinter in m_actualPrinters.Values)
            {
                // The exact, case-sensitive comparison works because configured Windows-type
                // addresses are stored as definition addresses, which the mapping returns in their
                // stored case.
                if (isWindowsPrinter(printerModel) && mapWindowsPrinterAddressToSubstring(actualPrinter.printerAddress.ToLower()) == printerAddress)
                {
                    printerFound = true;
                    break;
                }
                else if (actualPrinter.printerAddress.ToLower() == printerAddress.ToLower())
                {
                    printerFound = true;
                    break;
                }
            }

            return printerFound;
        }

        /// <summary>
        /// Collects configured printers that no actual printer matches into new records for the
        /// PreviousPrinters section; records created from Windows-type definitions carry
        /// unconfiguredWindowsPrinter and are left out.
        /// </summary>
        private void buildPreviousPrinterList()
        {
            foreach (CConfiguredPhysicalPrinter configuredPrinter in m_configuredPrinters.Values)
            {
                if (!printerFoundInActualPrinterList(configuredPrinter.printerAddress, configuredPrinter.printerModel) && !configuredPrinter.unconfiguredWindowsPrinter)
                {
                    CActualPhysicalPrinter actualPrinter = new CActualPhysicalPrinter();
                    actualPrinter.attachOrder = configuredPrinter.attachOrder;
                    // The list object is shared with the configured record and holds LP name
                    // strings, which writePreviousPrintersToXmlDoc reads as strings.
                    actualPrinter.logicalPrinterList = configuredPrinter.logicalPrinterList;
                    actualPrinter.logicalPrinterPriorityGroup = configuredPrinter.logicalPrinterPriorityGroup;
                    actualPrinter.logicalPrinterUserDescription = configuredPrinter.logicalPrinterUserDescription;
                    actualPrinter.printerUserDescription = configuredPrinter.printerUserDescription;
                    // Windows-type addresses are stored reduced to the definition address so the
                    // entry matches again after it is read back.
                    if (isWindowsPrinter(configuredPrinter.printerModel))
                    {
                        actualPrinter.printerAddress = mapWindowsPrinterAddressToSubstring(configuredPrinter.printerAddress);
                    }
                    else
                    {
                        actualPrinter.printerAddress = configuredPrinter.printerAddress;
                    }
                    // Previous printers carry no GUID.
                    actualPrinter.printerGuid = string.Empty;
                    actualPrinter.printerModel = configuredPrinter.printerModel;
                    m_previousPrinters.Add(actualPrinter);
                }
            }
        }

        /// <summary>
        /// Replaces the SpecificPrinters key with one Key per actual printer, named by its
        /// description and holding address, model, attach order, LP description, GUID, priority
        /// group and an LPsAttachedTo key of LP-name-to-GUID Values.
        /// </summary>
        private bool writeActualPrintersToXmlDoc(XmlDocument xmlDoc, XmlNode configNode)
        {
            bool success = true;

            XmlNode specificPrintersNode = findKeyNode(configNode, XML_SpecificPrinters.ToLower());
            if (null != specificPrintersNode)
            {
                // RemoveAll drops the Name attribute along with the children, so it is added back
                // to keep the node findable by findKeyNode.
                specificPrintersNode.RemoveAll();
                XmlAttribute xmlAttribute = xmlDoc.CreateAttribute(XML_NameAttribute);
                xmlAttribute.InnerText = XML_SpecificPrinters;
                specificPrintersNode.Attributes.Append(xmlAttribute);
            }
            else
            {
                specificPrintersNode = addKey(xmlDoc, configNode, XML_SpecificPrinters);
            }

            if (null != specificPrintersNode)
            {
                foreach (string printerKey in m_actualPrinters.Keys)
                {
                    string printerUserDescription;
                    CActualPhysicalPrinter actualPrinter = (CActualPhysicalPrinter)m_actualPrinters[printerKey];
                    // A Windows-type printer is named by its definition's description, found
                    // through its address, so the name passed to AddActualPrinter is not used for
                    // it.
                    if (isWindowsPrinter(actualPrinter.printerModel.ToLower()))
                        printerUserDescription = ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(actualPrinter.printerAddress)]).physicalPrinterUserDescription;
                    else
                        printerUserDescription = actualPrinter.printerUserDescription;
                    // An empty description is logged and that printer is left out of the file.
                    if (string.Empty == printerUserDescription)
                    {
                        // This should not happen because this printer was never configured
                        m_logFile.WriteLine("No specific printer key found");
                    }
                    else
                    {
                        XmlNode printerNode = addKey(xmlDoc, specificPrintersNode, printerUserDescription);
                        if (null != printerNode)
                        {
                            // The LP description comes from the definition, by address for
                            // Windows-type printers and by model otherwise, and is stored back on
                            // the actual record before it is written.
                            if (isWindowsPrinter(actualPrinter.printerModel.ToLower()))
                                actualPrinter.logicalPrinterUserDescription = getLogicalPrinterUserDescriptionForAddress(actualPrinter.printerAddress);
                            else
                                actualPrinter.logicalPrinterUserDescription = getLogicalPrinterUserDescriptionForModel(actualPrinter.printerModel);
                            // getLogicalPrinterPriorityGroup gives null when the description
                            // belongs to no LP block; the value is written as given.
                            actualPrinter.logicalPrinterPriorityGroup = getLogicalPrinterPriorityGroup(actualPrinter.logicalPrinterUserDescription);
                            // Windows-type addresses are written reduced to the definition
                            // address, matching what getConfiguredPrinters and
                            // printerFoundInActualPrinterList later compare against.
                            if (isWindowsPrinter(actualPrinter.printerModel.ToLower()))
                                addValue(xmlDoc, printerNode, XML_PhysicalPrinterAddress, mapWindowsPrinterAddressToSubstring(actualPrinter.printerAddress));
                            else
                                addValue(xmlDoc, printerNode, XML_PhysicalPrinterAddress, actualPrinter.printerAddress);
                            addValue(xmlDoc, printerNode, XML_PrinterModel, actualPrinter.printerModel);
                            addValue(xmlDoc, printerNode, XML_AttachOrder, actualPrinter.attachOrder.ToString());
                            addValue(xmlDoc, printerNode, XML_LogicalPrinterUserDescription, actualPrinter.logicalPrinterUserDescription);
                            addValue(xmlDoc, printerNode, XML_PhysicalPrinterConfigGuid, actualPrinter.printerGuid);
                            addValue(xmlDoc, printerNode, XML_LPPriorityGroup, actualPrinter.logicalPrinterPriorityGroup);
                            XmlNode lpsAttachedToNode = addKey(xmlDoc, printerNode, XML_LPsAttachedTo);
                            foreach (CAttachedLogicalPrinter logicalPrinter in actualPrinter.logicalPrinterList)
                            {
                                // Each attached LP becomes a Value named by the LP with its GUID
                                // as text; findLPsAttachedTo reads back only the names.
                                addValue(xmlDoc, lpsAttachedToNode, logicalPrinter.logicalPrinterName, logicalPrinter.logicalPrinterGuid);
                            }
                        }
                    }
                }
            }
            else
            {
                m_logFile.WriteLine("writeActualPrintersToXmlDoc: Could not create SpecificPrinters node.");
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Replaces the PreviousPrinters key the same way, naming each entry by its address;
        /// getConfiguredPrinters later keys these entries by that name and restores the description
        /// from the PhysicalPrinterUserDescription value.
        /// </summary>
        private bool writePreviousPrintersToXmlDoc(XmlDocument xmlDoc, XmlNode configNode)
        {
            bool success = true;

            XmlNode prevPrintersNode = findKeyNode(configNode, XML_PreviousPrinters.ToLower());
            if (null != prevPrintersNode)
            {
                prevPrintersNode.RemoveAll();
                XmlAttribute xmlAttribute = xmlDoc.CreateAttribute(XML_NameAttribute);
                xmlAttribute.InnerText = XML_PreviousPrinters;
                prevPrintersNode.Attributes.Append(xmlAttribute);
            }
            else
            {
                prevPrintersNode = addKey(xmlDoc, configNode, XML_PreviousPrinters);
            }

            if (null != prevPrintersNode)
            {
                foreach (CActualPhysicalPrinter prevPrinter in m_previousPrinters)
                {
                    // The address becomes the Key name, so two previous printers with one address
                    // give two Keys with the same Name.
                    XmlNode printerNode = addKey(xmlDoc, prevPrintersNode, prevPrinter.printerAddress);
                    if (null != printerNode)
                    {
                        addValue(xmlDoc, printerNode, XML_LPPriorityGroup, prevPrinter.logicalPrinterPriorityGroup);
                        addValue(xmlDoc, printerNode, XML_PhysicalPrinterAddress, prevPrinter.printerAddress);
                        addValue(xmlDoc, printerNode, XML_PrinterModel, prevPrinter.printerModel);
                        addValue(xmlDoc, printerNode, XML_AttachOrder, prevPrinter.attachOrder.ToString());
                        addValue(xmlDoc, printerNode, XML_LogicalPrinterUserDescription, prevPrinter.logicalPrinterUserDescription);
                        addValue(xmlDoc, printerNode, XML_PhysicalPrinterConfigGuid, prevPrinter.printerGuid);
                        addValue(xmlDoc, printerNode, XML_LPPriorityGroup, prevPrinter.logicalPrinterPriorityGroup);
                        // This value restores the printer's description when the file is read
                        // back.
                        addValue(xmlDoc, printerNode, XML_PhysicalPrinterUserDescription, prevPrinter.printerUserDescription);
                        XmlNode lpsAttachedToNode = addKey(xmlDoc, printerNode, XML_LPsAttachedTo);
                        foreach (string logicalPrinter in prevPrinter.logicalPrinterList)
                        {
                            // Previous printers keep LP names only; their Values are written with
                            // empty text.
                            addValue(xmlDoc, lpsAttachedToNode, logicalPrinter, string.Empty);
                        }
                    }
                }
            }
            else
            {
                m_logFile.WriteLine("writeActualPrintersToXmlDoc: Could not create SpecificPrinters node.");
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Returns the first direct child whose local name matches, ignoring case, or null; only
        /// one level is searched.
        /// </summary>
        private XmlNode findNode(XmlNode parent, string nodeName)
        {
            foreach (XmlNode child in parent)
            {
                if (nodeName.ToLower() == child.LocalName.ToLower())
                    return child;
            }

            return null;
        }

        /// <summary>
        /// Returns the first direct Key child whose first attribute text matches keyName, ignoring
        /// case, or null. The name test comes first, so comment and text nodes, whose Attributes is
        /// null, are never indexed.
        /// </summary>
        private XmlNode findKeyNode(XmlNode parent, string keyName)
        {
            foreach (XmlNode child in parent)
            {
                if ((XML_KeyNode.ToLower() == child.LocalName.ToLower()) && (keyName.ToLower() == child.Attributes[0].InnerText.ToLower()))
                    return child;
            }

            return null;
        }

        /// <summary>
        /// Same search over Value children; when two Values share a name, the first one wins.
        /// </summary>
        private XmlNode findValueNode(XmlNode parent, string valueName)
        {
            foreach (XmlNode child in parent)
            {
                if ((XML_ValueNode.ToLower() == child.LocalName.ToLower()) && (valueName.ToLower() == child.Attributes[0].InnerText.ToLower()))
                    return child;
            }

            return null;
        }

        /// <summary>
        /// Appends a new Key element with a Name attribute to parent and returns it; it does not
        /// check for an existing key of that name.
        /// </summary>
        private XmlNode addKey(XmlDocument doc, XmlNode parent, string newKeyName)
        {
            XmlElement newKeyNode = doc.CreateElement(XML_KeyNode);
            parent.AppendChild(newKeyNode);
            XmlAttribute newKeyAttrib = doc.CreateAttribute(XML_NameAttribute);
            newKeyAttrib.InnerText = newKeyName;
            newKeyNode.Attributes.Append(newKeyAttrib);

            return newKeyNode;
        }

        /// <summary>
        /// Appends a Value element whose Name attribute is newValueName and whose text is newValue
        /// and returns it, or returns null after logging if creation fails.
        /// </summary>
        private XmlNode addValue(XmlDocument doc, XmlNode parent, string newValueName, string newValue)
        {
            try
            {
                // Define a new XmlNode name "valueNode"
                XmlNode valueNode = doc.CreateElement(XML_ValueNode);

                // Store the name as an XmlAttribute named "Name"
                XmlAttribute newValueAttrib = doc.CreateAttribute(XML_NameAttribute);
                newValueAttrib.InnerText = newValueName;

                XmlText valueText = doc.CreateTextNode(newValue);

                // Append the valueText to valueNode
                valueNode.AppendChild(valueText);

                // then append the attribute to valueNode
                valueNode.Attributes.Append(newValueAttrib);

                // Finally, append the valueNode to the parent node
                parent.AppendChild(valueNode);

                return valueNode;
            }
            catch (Exception e)
            {
                m_logFile.WriteLine("Exception thrown trying to addValue(): " + e.ToString());
            }
            return null;
        }

        /// <summary>
        /// Saves the whole document to the configured-printers path as UTF-8 with four-space
        /// indentation, replacing the file; a failed write is logged and returns false.
        /// </summary>
        private bool writeConfiguredFile(XmlDocument doc)
        {
            bool success = false;

            try
            {
                XmlTextWriter xmlWriter = new XmlTextWriter(m_configuredHopPPsXmlFile, System.Text.Encoding.UTF8);
                xmlWriter.Formatting = System.Xml.Formatting.Indented;
                xmlWriter.Indentation = 4;
                doc.Save(xmlWriter);
                xmlWriter.Flush();
                xmlWriter.Close();
                success = true;
            }
            catch (Exception e)
            {
                m_logFile.WriteLine("Exception thrown trying to writeConfiguredFile(): " + e.ToString());
            }

            return success;
        }

        /// <summary>
        /// Builds a case-insensitive table from DonorID children, mapping Size attribute text to
        /// element text. A DonorID whose first attribute is not Size is skipped, and a repeated
        /// size keeps the last element's text.
        /// </summary>
        private Hashtable findDonorIds(XmlNode parent)
        {
            Hashtable donorIds = new Hashtable(new CaseInsensitiveHashCodeProvider(), new CaseInsensitiveComparer());

            foreach (XmlNode child in parent)
            {
                if (XML_DonorID.ToLower() == child.LocalName.ToLower())
                {
                    if (XML_Size.ToLower() == child.Attributes[0].LocalName.ToLower())
                    {
                        donorIds[child.Attributes[0].InnerText] = child.InnerText;
                    }
                }
            }

            return donorIds;
        }

        /// <summary>
        /// Same as findDonorIds, for MediaID elements.
        /// </summary>
        private Hashtable findMediaIds(XmlNode parent)
        {
            Hashtable mediaIds = new Hashtable(new CaseInsensitiveHashCodeProvider(), new CaseInsensitiveComparer());

            foreach (XmlNode child in parent)
            {
                if (XML_MediaID.ToLower() == child.LocalName.ToLower())
                {
                    if (XML_Size.ToLower() == child.Attributes[0].LocalName.ToLower())
                    {
                        mediaIds[child.Attributes[0].InnerText] = child.InnerText;
                    }
                }
            }

            return mediaIds;
        }

        /// <summary>
        /// These helpers return the default when the node is null and otherwise parse its text;
        /// parse errors are not caught here and reach the caller's catch.
        /// </summary>
        private string getInnerTextAsString(XmlNode node, string defaultValue)
        {
            return (null == node) ? defaultValue : node.InnerText;
        }

        /// <summary>
        /// Convert.ToInt32 on text: empty or non-numeric text throws FormatException and
        /// out-of-range numbers OverflowException.
        /// </summary>
        private int getInnerTextAsInt(XmlNode node, int defaultValue)
        {
            return (null == node) ? defaultValue : Convert.ToInt32(node.InnerText);
        }

        private float getInnerTextAsFloat(XmlNode node, float defaultValue)
        {
            return (null == node) ? defaultValue : Convert.ToSingle(node.InnerText);
        }

        /// <summary>
        /// Only the text true, in any case, gives true; any other text, including 1 or yes, gives
        /// false rather than the default.
        /// </summary>
        private bool getInnerTextAsBool(XmlNode node, bool defaultValue)
        {
            return (null == node) ? defaultValue : ("true" == node.InnerText.ToLower()) ? true : false;
        }

        /// <summary>
        /// The getValueAs helpers find a Value child by name and parse its text, falling back to
        /// the default when no such Value exists.
        /// </summary>
        private string getValueAsText(XmlNode node, string valueName, string defaultValue)
        {
            XmlNode valueNode = findValueNode(node, valueName);
            return (null == valueNode) ? defaultValue : getInnerTextAsString(valueNode, defaultValue);
        }

        private int getValueAsInt(XmlNode node, string valueName, int defaultValue)
        {
            XmlNode valueNode = findValueNode(node, valueName);
            return (null == valueNode) ? defaultValue : getInnerTextAsInt(valueNode, defaultValue);
        }

        private float getValueAsFloat(XmlNode node, string valueName, float defaultValue)
        {
            XmlNode valueNode = findValueNode(node, valueName);
            return (null == valueNode) ? defaultValue : getInnerTextAsFloat(valueNode, defaultValue);
        }

        private bool getValueAsBool(XmlNode node, string valueName, bool defaultValue)
        {
            XmlNode valueNode = findValueNode(node, valueName);
            return (null == valueNode) ? defaultValue : getInnerTextAsBool(valueNode, defaultValue);
        }

        /// <summary>
        /// Reads the logical-printers file: for each LP block under each priority group it records
        /// the group in m_logicalPrinterGroups and creates one CLogicalPrinter per specific LP,
        /// combining the block's shared Values with the specific LP's Priority and Surface.
        /// </summary>
        private bool getLogicalPrinters(string configureHopLPsXmlFile)
        {
            bool success = true;
            m_logFile.WriteLine();
            m_logFile.WriteLine("Searching " + configureHopLPsXmlFile + " for defined logical printers");

            try
            {
                // The file must exist and be well-formed XML; otherwise the exception is logged
                // and the result is false.
                XmlTextReader xmlReader = new XmlTextReader(configureHopLPsXmlFile);
                XmlDocument doc = new XmlDocument();
                doc.Load(xmlReader);
                xmlReader.Close();

                XmlNode docNode = doc.DocumentElement;

                // A root other than Configuration, or no LPBlocks key, loads nothing and still
                // returns true.
                if (XML_Configuration.ToLower() == docNode.LocalName.ToLower())
                {
                    XmlNode lpBlocksNode = findKeyNode(docNode, XML_LPBlocks.ToLower());
                    if (null != lpBlocksNode)
                    {
                        foreach (XmlNode priorityGroupNode in lpBlocksNode.ChildNodes)
                        {
                            if (XML_KeyNode.ToLower() == priorityGroupNode.LocalName.ToLower())
                            {
                                // The group's Name, read as the first attribute.
                                string priorityGroupName = priorityGroupNode.Attributes[0].InnerText;
                                foreach (XmlNode priorityLPBlockNode in priorityGroupNode)
                                {
                                    if (XML_KeyNode.ToLower() == priorityLPBlockNode.LocalName.ToLower())
                                    {
                                        string logicalPrinterUserDescription = priorityLPBlockNode.Attributes[0].InnerText;
                                        // A block description that appears in two groups keeps the
                                        // later group.
                                        m_logicalPrinterGroups[logicalPrinterUserDescription] = priorityGroupName;

                                        XmlNode specLpListNode = findKeyNode(priorityLPBlockNode, XML_SpecificLPs.ToLower());
                                        if (null != specLpListNode)
                                        {
                                            foreach (XmlNode specLpNode in specLpListNode)
                                            {
                                                if (XML_KeyNode.ToLower() == specLpNode.LocalName.ToLower())
                                                {
                                                    // These fields are read from the block node, so the
                                                    // block's settings apply alike to each of its
                                                    // specific LPs.
                                                    CLogicalPrinter logicalPrinter = new CLogicalPrinter();
                                                    logicalPrinter.logicalPrinterKeyName = logicalPrinterUserDescription;
                                                    logicalPrinter.logicalPrinterName = specLpNode.Attributes[0].InnerText;
                                                    m_logFile.WriteLine("Found logical printer:  " + logicalPrinter.logicalPrinterName + " (key = " + logicalPrinterUserDescription + ")");
                                                    logicalPrinter.clientRestraint1 = getValueAsText(priorityLPBlockNode, XML_ClientStr1Constraint.ToLower(), string.Empty);
                                                    logicalPrinter.clientRestraint2 = getValueAsText(priorityLPBlockNode, XML_ClientStr2Constraint.ToLower(), string.Empty);
                                                    logicalPrinter.clientRestraint3 = getValueAsText(priorityLPBlockNode, XML_ClientStr3Constraint.ToLower(), string.Empty);
                                                    logicalPrinter.clientRestraint4 = getValueAsText(priorityLPBlockNode, XML_ClientStr4Constraint.ToLower(), string.Empty);
                                                    logicalPrinter.clientRestraint5 = getValueAsText(priorityLPBlockNode, XML_ClientStr5Constraint.ToLower(), string.Empty);
                                                    logicalPrinter.comboJobReversePrintOrder = getValueAsBool(priorityLPBlockNode, XML_ComboJobReversePrintOrder.ToLower(), false);
                                                    // Defaults when absent: combo timeout 30, inter-job
                                                    // threshold 60, size limits 0, flags false, strings
                                                    // empty.
                                                    logicalPrinter.comboJobTimeout = getValueAsInt(priorityLPBlockNode, XML_ComboJobTimeout.ToLower(), 30);
                                                    logicalPrinter.interJobThreshold = getValueAsInt(priorityLPBlockNode, XML_InterJobThreshold.ToLower(), 60);
                                                    logicalPrinter.maxPrintLengthConstraint = getValueAsFloat(priorityLPBlockNode, XML_MaxPrintLengthConstraint.ToLower(), 0f);
                                                    logicalPrinter.maxPrintWidthConstraint = getValueAsFloat(priorityLPBlockNode, XML_MaxPrintWidthConstraint.ToLower(), 0f);
                                                    logicalPrinter.minPrintLengthConstraint = getValueAsFloat(priorityLPBlockNode, XML_MinPrintLengthConstraint.ToLower(), 0f);
                                                    logicalPrinter.minPrintWidthConstraint = getValueAsFloat(priorityLPBlockNode, XML_MinPrintWidthConstraint.ToLower(), 0f);
                                                    logicalPrinter.paperTypeConstraint = getValueAsText(priorityLPBlockNode, XML_PaperTypeConstraint.ToLower(), string.Empty);
                                                    logicalPrinter.rescheduleJobsOnInfoError = getValueAsBool(priorityLPBlockNode, XML_RescheduleJobsOnInfoError.ToLower(), false);
                                                    logicalPrinter.mediaConstraints = findMediaConstraints(priorityLPBlockNode);
                                                    // Priority defaults to 0 and Surface to 1.
                                                    logicalPrinter.logicalPrinterPriority = getValueAsInt(specLpNode, XML_LogicalPrinterPriority.ToLower(), 0);
                                                    logicalPrinter.logicalPrinterSurface = getValueAsInt(specLpNode, XML_LogicalPrinterSurface.ToLower(), 1);
                                                    // Keyed by the specific LP name, so the same name in
                                                    // two blocks keeps the later block's settings.
                                                    m_logicalPrinters[logicalPrinter.logicalPrinterName] = logicalPrinter;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A block without SpecificLPs marks the load as
                                            // failed, but the remaining blocks are still read;
                                            // SetConfigFileNames then stops before the printer
                                            // definitions.
                                            m_logFile.WriteLine("Did not find any specific LPs in this block");
                                            success = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_logFile.WriteLine("Error encountered while reading " + configureHopLPsXmlFile + " (" + e.Message + ")");
                success = false;
            }

            return success;
        }
        /// <summary>
        /// Reads the exception's HResult through reflection, binding only non-public instance
        /// properties.
        /// </summary>
        private int GetHresult(Exception ex)
        {
            //get a handle to the ExceptionHResult property
            System.Reflection.PropertyInfo pi = ex.GetType().GetProperty("HResult",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

            //return the HResult value of the exception
            return (int)(pi.GetValue(ex, null));
        }
        /// <summary>
        /// Reads the configured-printers file into m_configuredPrinters: non-Windows-type
        /// SpecificPrinters entries keyed by description and every PreviousPrinters entry keyed by
        /// its Key name. The result stays true in every path; a read failure is only logged, and
        /// one carrying the XmlException HResult deletes the file.
        /// </summary>
        private bool getConfiguredPrinters(string configureHopPPsXmlFile)
        {
            bool success = true;
            m_logFile.WriteLine();
            m_logFile.WriteLine("Searching " + configureHopPPsXmlFile + " for configured printers");

            int comOperationNotComplete = unchecked((int)0x80131940);    // HResult of an XmlException
            int comStatus = 0;
            try
            {
                XmlTextReader xmlReader;
                XmlDocument doc;
                using (xmlReader = new XmlTextReader(configureHopPPsXmlFile))
                {
                    doc = new XmlDocument();
                    doc.Load(xmlReader);
                    xmlReader.Close();
                }

                XmlNode docNode = doc.DocumentElement;

                if (XML_Configuration.ToLower() == docNode.LocalName.ToLower())
                {
                    // SpecificPrinters must exist: a null node makes the foreach throw, which also
                    // skips PreviousPrinters.
                    XmlNode specificPrintersNode = findKeyNode(docNode, XML_SpecificPrinters.ToLower());
                    foreach (XmlNode printerNode in specificPrintersNode.ChildNodes)
                    {
                        if (XML_KeyNode.ToLower() == printerNode.LocalName.ToLower())
                        {
                            CConfiguredPhysicalPrinter configuredPrinter = new CConfiguredPhysicalPrinter();
                            // The Key's Name is the printer's description and becomes its table
                            // key.
                            string printerUserDescription = printerNode.Attributes[0].InnerText;
                            configuredPrinter.printerUserDescription = printerUserDescription;
                            XmlNode printerAddressNode = findValueNode(printerNode, XML_PhysicalPrinterAddress.ToLower());
                            if (null != printerAddressNode)
                                configuredPrinter.printerAddress = getInnerTextAsString(printerAddressNode, string.Empty);
                            this.m_logFile.WriteLine("Found a configured entry for printer " + printerUserDescription + " with address " + configuredPrinter.printerAddress);
                            printerAddressNode = findValueNode(printerNode, XML_AttachOrder.ToLower());
                            if (null != printerAddressNode)
                                configuredPrinter.attachOrder = getInnerTextAsInt(printerAddressNode, 0);
                            printerAddressNode = findValueNode(printerNode, XML_PrinterModel.ToLower());
                            if (null != printerAddressNode)
                                configuredPrinter.printerModel = getInnerTextAsString(printerAddressNode, string.Empty);
                            printerAddressNode = findValueNode(printerNode, XML_LogicalPrinterUserDescription.ToLower());
                            if (null != printerAddressNode)
                                configuredPrinter.logicalPrinterUserDescription = getInnerTextAsString(printerAddressNode, string.Empty);
                            printerAddressNode = findValueNode(printerNode, XML_LPPriorityGroup.ToLower());
                            if (null != printerAddressNode)
                                configuredPrinter.logicalPrinterPriorityGroup = getInnerTextAsString(printerAddressNode, string.Empty);
                            configuredPrinter.logicalPrinterList = findLPsAttachedTo(printerNode);
                            // Windows printers are not stored here
                            if (!isWindowsPrinter(configuredPrinter.printerModel.ToLower()))
                            {
                                // Windows-type SpecificPrinters entries are not kept, since
                                // getGenericPrinters recreates them from definitions; Add throws
                                // on a key already present, ignoring case, which ends the read at
                                // that entry.
                                m_configuredPrinters.Add(printerUserDescription, configuredPrinter);
                                m_logFile.WriteLine("Adding Configured Printer (userDescription=" + printerUserDescription + ") to the configured printers array");
                            }
                        }
                    }

                    XmlNode prevPrintersNode = findKeyNode(docNode, XML_PreviousPrinters.ToLower());
                    // The PreviousPrinters section is optional.
                    if (null != prevPrintersNode)
                    {
                        foreach (XmlNode prevPrinterNode in prevPrintersNode.ChildNodes)
                        {
                            if (XML_KeyNode.ToLower() == prevPrinterNode.LocalName.ToLower())
                            {
                                CConfiguredPhysicalPrinter configuredPrinter = new CConfiguredPhysicalPrinter();
                                // Here the Name is the address the entry was saved under and stays
                                // the table key, while the description read below replaces the
                                // record's printerUserDescription.
                                string printerUserDescription = prevPrinterNode.Attributes[0].InnerText;
                                configuredPrinter.printerUserDescription = printerUserDescription;
                                XmlNode printerAddressNode = findValueNode(prevPrinterNode, XML_PhysicalPrinterAddress.ToLower());
                                if (null != printerAddressNode)
                                    configuredPrinter.printerAddress = getInnerTextAsString(printerAddressNode, string.Empty);
                                this.m_logFile.WriteLine("Found a previous entry for printer " + printerUserDescription + " with address " + configuredPrinter.printerAddress);
                                printerAddressNode = findValueNode(prevPrinterNode, XML_PhysicalPrinterUserDescription.ToLower());
                                if (null != printerAddressNode)
                                    configuredPrinter.printerUserDescription = getInnerTextAsString(printerAddressNode, string.Empty);
                                printerAddressNode = findValueNode(prevPrinterNode, XML_AttachOrder.ToLower());
                                if (null != printerAddressNode)
                                    configuredPrinter.attachOrder = getInnerTextAsInt(printerAddressNode, 0);
                                printerAddressNode = findValueNode(prevPrinterNode, XML_PrinterModel.ToLower());
                                if (null != printerAddressNode)
                                    configuredPrinter.printerModel = getInnerTextAsString(printerAddressNode, string.Empty);
                                printerAddressNode = findValueNode(prevPrinterNode, XML_LogicalPrinterUserDescription.ToLower());
                                if (null != printerAddressNode)
                                    configuredPrinter.logicalPrinterUserDescription = getInnerTextAsString(printerAddressNode, string.Empty);
                                printerAddressNode = findValueNode(prevPrinterNode, XML_LPPriorityGroup.ToLower());
                                if (null != printerAddressNode)
                                    configuredPrinter.logicalPrinterPriorityGroup = getInnerTextAsString(printerAddressNode, string.Empty);
                                configuredPrinter.logicalPrinterList = findLPsAttachedTo(prevPrinterNode);
                                // Both branches add the entry the same way and differ only in the
                                // log text, so previous Windows-type printers are kept, unlike
                                // Windows-type SpecificPrinters entries.
                                if (isWindowsPrinter(configuredPrinter.printerModel.ToLower()))
                                {
                                    m_configuredPrinters.Add(printerUserDescription, configuredPrinter);
                                    m_logFile.WriteLine("Adding Previous Configured Windows Printer (userDescription=" + printerUserDescription + ") to the configured printers array");
                                }
                                else
                                {
                                    m_configuredPrinters.Add(printerUserDescription, configuredPrinter);
                                    m_logFile.WriteLine("Adding Previous Configured Printer (userDescription=" + printerUserDescription + ") to the configured printers array");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                System.Exception e1 = e;
                m_logFile.WriteLine("Error encountered while reading " + configureHopPPsXmlFile + " (" + e1.Message + ")");
                // comStatus keeps the exception's HResult so the delete step below runs outside
                // the failed try.
                comStatus = GetHresult(e1);
                
            }
            try
            {
                // Only a failure with that HResult deletes the file, so the next
                // SaveActualPrinters starts from a new Configuration document; other failures
                // leave it in place.
                if (comStatus == comOperationNotComplete)
                {
                    // Deletes the path in m_configuredHopPPsXmlFile, which SetConfigFileNames set
                    // to the same value as the parameter.
                    System.IO.File.Delete(m_configuredHopPPsXmlFile);
                }
            }
            catch (Exception e1)
            {
                m_logFile.WriteLine("Error encountered while attempting to delete a PPS file with no root element " + configureHopPPsXmlFile + " (" + e1.Message + ")");
            }
            
            return success;
        }

        /// <summary>
        /// Reads the printer-definitions file: root settings first, then each Printer element.
        /// Generic models go into m_genericPrinters keyed by model; Windows-type models go into
        /// m_windowsPrinters keyed by WindowsPrinterName and, when no configured key already
        /// contains that address, also into m_configuredPrinters as an unconfigured printer.
        /// </summary>
        private bool getGenericPrinters(string configureHopXmlFile)
        {
            bool success = true;
            m_logFile.WriteLine();
            m_logFile.WriteLine("Searching " + configureHopXmlFile);
            try
            {
                {

                    XmlTextReader xmlReader = new XmlTextReader(configureHopXmlFile);
                    XmlDocument doc = new XmlDocument();
                    doc.Load(xmlReader);

                    XmlNode docNode = doc.DocumentElement;

                    // A root other than Configuration is logged and returns false.
                    if (XML_Configuration.ToLower() == docNode.LocalName.ToLower())
                    {
                        // Check for ConfigureHop Log file log length setting (param1)
                        m_configLogLength = getInnerTextAsInt(findNode(docNode, XML_ConfigLogLength.ToLower()), 1000000);

                        // Check for Scheduler Selection Method setting (param2)
                        m_schedulerSelectionMethod = getInnerTextAsInt(findNode(docNode, XML_SchedulerSelectionMethod.ToLower()), 1);

                        // Locate all printer nodes
                        foreach (XmlNode printerNode in docNode.ChildNodes)
                        {
                            // Find the printer node
                            if (XML_Printer.ToLower() == printerNode.LocalName.ToLower())
                            {
                                string printerModel;
                                CPhysicalPrinter physicalPrinter = new CPhysicalPrinter();

                                // The printer node should have an attribute of "model"
                                if (XML_PrinterModel.ToLower() == printerNode.Attributes[0].LocalName.ToLower())
                                {
                                    // The model must be the Printer's first attribute and is
                                    // lowercased, so every later key and list entry for it is
                                    // lowercase.
                                    printerModel = printerNode.Attributes[0].InnerText.ToLower();
                                    m_logFile.WriteLine("Found an entry for printer model " + printerModel);
                                }
                                else
                                {
                                    // A Printer whose first attribute is not Model is skipped, not
                                    // fatal.
                                    m_logFile.WriteLine("Invalid XML format");
                                    continue;
                                }

                                // Locate Values for this printer
                                physicalPrinter.configureOnError = getInnerTextAsBool(findNode(printerNode, XML_ConfigureOnError.ToLower()), false);
                                // Each setting is a direct child element; when absent, numbers
                                // default to 0, flags to false and strings to empty, except
                                // MaximumPrinterCount, which defaults to 999.
                                physicalPrinter.currentPageLimit = getInnerTextAsInt(findNode(printerNode, XML_CurrentPageLimit.ToLower()), 0);
                                physicalPrinter.debugMode = getInnerTextAsBool(findNode(printerNode, XML_Debug.ToLower()), false);
                                physicalPrinter.defaultDonorId = getInnerTextAsInt(findNode(printerNode, XML_DefaultDonorID.ToLower()), 0);
                                physicalPrinter.defaultMediaId = getInnerTextAsInt(findNode(printerNode, XML_DefaultMediaID.ToLower()), 0);
                                physicalPrinter.deviceId = getInnerTextAsInt(findNode(printerNode, XML_DeviceID.ToLower()), 0);
                                physicalPrinter.dmaChannel = getInnerTextAsInt(findNode(printerNode, XML_DMAChannel.ToLower()), 0);
                                physicalPrinter.donorIds = findDonorIds(printerNode);
                                physicalPrinter.dontUse6800LP = getInnerTextAsBool(findNode(printerNode, XML_DontUse6800LP.ToLower()), false);
                                physicalPrinter.duplexPrint = getInnerTextAsBool(findNode(printerNode, XML_DuplexPrint.ToLower()), false);
                                physicalPrinter.duplicateErrorMessageTimeout = getInnerTextAsInt(findNode(printerNode, XML_DuplicateErrorMessageTimeout.ToLower()), 0);
                                physicalPrinter.enableDuplicateErrorMessage = getInnerTextAsBool(findNode(printerNode, XML_EnableDuplicateErrorMessage.ToLower()), false);
                                physicalPrinter.enforceDefaultDonorId = getInnerTextAsBool(findNode(printerNode, XML_EnforceDefaultDonorID.ToLower()), false);
                                physicalPrinter.enforceDefaultMediaId = getInnerTextAsBool(findNode(printerNode, XML_EnforceDefaultMediaID.ToLower()), false);
                                physicalPrinter.ignore9800 = getInnerTextAsBool(findNode(printerNode, XML_Ignore9800.ToLower()), false);
                                physicalPrinter.logicalPrinterUserDescription = getInnerTextAsString(findNode(printerNode, XML_LogicalPrinterUserDescription.ToLower()), "");
                                physicalPrinter.maximumPageLimit = getInnerTextAsInt(findNode(printerNode, XML_MaximumPageLimit.ToLower()), 0);
                                physicalPrinter.maximumPrinterCount = getInnerTextAsInt(findNode(printerNode, XML_MaximumPrinterCount.ToLower()), 999);
                                physicalPrinter.mediaIds = findMediaIds(printerNode);
                                physicalPrinter.noPrint = getInnerTextAsBool(findNode(printerNode, XML_NoPrint.ToLower()), false);
                                physicalPrinter.noPrintSleepTime = getInnerTextAsInt(findNode(printerNode, XML_NoPrintSleepTime.ToLower()), 0);
                                physicalPrinter.physicalPrinterUserDescription = getInnerTextAsString(findNode(printerNode, XML_PhysicalPrinterUserDescription.ToLower()), "");
                                // WindowsPrinterName is the only source of printerAddress for a
                                // definition.
                                physicalPrinter.printerAddress = getInnerTextAsString(findNode(printerNode, XML_WindowsPrinterName.ToLower()), "");
                                physicalPrinter.printerModel = printerModel;
                                physicalPrinter.printerModelName = getInnerTextAsString(findNode(printerNode, XML_PrinterModelName.ToLower()), "");
                                physicalPrinter.printerWaitTime = getInnerTextAsInt(findNode(printerNode, XML_PrinterWaitTime.ToLower()), 0);
                                physicalPrinter.reclamationWaitTime = getInnerTextAsInt(findNode(printerNode, XML_ReclamationWaitTime.ToLower()), 0);
                                physicalPrinter.rejectJobsOnNeedsAttentionState = getInnerTextAsBool(findNode(printerNode, XML_RejectJobsOnNeedsAttentionState.ToLower()), false);
                                physicalPrinter.useExitTray = getInnerTextAsBool(findNode(printerNode, XML_UseExitTray.ToLower()), false);
                                physicalPrinter.defaultPaperSize = getInnerTextAsString(findNode(printerNode, XML_DefaultPaperSize.ToLower()), "");

                                // If Windows printer, add to windows printer array
                                if (isWindowsPrinter(printerModel.ToLower()))
                                {
                                    // Check whether the printer address has been defined
                                    if (string.IsNullOrEmpty(physicalPrinter.printerAddress))
                                    {
                                        // The windows printer address is not known
                                        // No way to distinguish attached printers
                                        m_logFile.WriteLine("Ignoring model " + physicalPrinter.printerModel + " because it has no printer name");
                                        // Without an address a Windows-type definition cannot be
                                        // matched, so it is skipped and not added to
                                        // m_printerModelList.
                                        continue;
                                    }

                                    // Check whether the printer is a network printer but no ip address is present
                                    if (physicalPrinter.printerAddress.Length == SerialNumberPrefix.Length)
                                    {
                                        // The windows printer address is a network printer but doesn't actually contain an ip address
                                        if (IPAddressPrefix.ToLower() == physicalPrinter.printerAddress.ToLower() || SerialNumberPrefix.ToLower() == physicalPrinter.printerAddress.ToLower())
                                        {
                                            // An address that is exactly one of the two prefixes,
                                            // ignoring case, carries nothing after it and is
                                            // skipped.
                                            m_logFile.WriteLine("Ignoring model " + physicalPrinter.printerModel + " because it only has a prefix");
                                            continue;
                                        }
                                    }

                                    // Make a configured windows printer and add him to configured array
                                    CConfiguredPhysicalPrinter configuredPrinter = new CConfiguredPhysicalPrinter();
                                    configuredPrinter.printerAddress = physicalPrinter.printerAddress;
                                    configuredPrinter.printerModel = physicalPrinter.printerModel;
                                    configuredPrinter.printerUserDescription = physicalPrinter.physicalPrinterUserDescription;
                                    configuredPrinter.logicalPrinterUserDescription = physicalPrinter.logicalPrinterUserDescription;
                                    // A fresh list of LP name strings, filled from every specific
                                    // LP whose block matches the definition's
                                    // LogicalPrinterUserDescription; m_logicalPrinters must
                                    // already be loaded.
                                    configuredPrinter.logicalPrinterList = new ArrayList();

                                    // Add all logical printers as previously configured
                                    int specificLPCount = SpecificLogicalPrinterCount(configuredPrinter.logicalPrinterUserDescription);
                                    for (int j = 0; j < specificLPCount; j++)
                                    {
                                        string lpKeyName = SpecificLogicalPrinter(configuredPrinter.logicalPrinterUserDescription, j);
                                        configuredPrinter.logicalPrinterList.Add(lpKeyName);
                                    }

                                    // If the a configured windows printer doesn't already exist, make him and add to configured as unconfigured
                                    if (!windowsPrinterIsAlreadyConfigured(configuredPrinter.printerAddress))
                                    {
                                        // The flag keeps this record out of
                                        // buildPreviousPrinterList, so a definition no actual
                                        // printer matches is not written as a previous printer.
                                        configuredPrinter.unconfiguredWindowsPrinter = true;
                                        // Keyed by address and added only when no configured key
                                        // contains the address, so a previous entry saved under
                                        // the same address takes its place.
                                        m_configuredPrinters.Add(configuredPrinter.printerAddress, configuredPrinter);
                                        m_logFile.WriteLine("Adding windows printer (printerAddress=" + configuredPrinter.printerAddress + ") to configured array");
                                    }

                                    // Add the windows physical printer to the windows array
                                    m_windowsPrinters.Add(configuredPrinter.printerAddress, physicalPrinter);
                                    // A second definition with the same address, ignoring case,
                                    // makes the m_windowsPrinters.Add just before this log call
                                    // throw, and the load ends with false.
                                    m_logFile.WriteLine("Adding windows printer (printerAddress=" + configuredPrinter.printerAddress + ") to windows array");
                                }


                                // Else a generic printer... add to the generic physical printer array
                                else
                                {
                                    // The first definition of a generic model wins; later ones are
                                    // ignored.
                                    if (!m_genericPrinters.ContainsKey(physicalPrinter.printerModel))
                                    {
                                        m_genericPrinters.Add(physicalPrinter.printerModel, physicalPrinter);
                                        m_logFile.WriteLine("Adding generic printer (printerModel=" + physicalPrinter.printerModel + ") to generic array");
                                    }
                                }
                                // Each model is listed once, for both kinds, in first-seen order.
                                if (!m_printerModelList.Contains(physicalPrinter.printerModel))
                                    m_printerModelList.Add(physicalPrinter.printerModel);
                            }
                        }
                    }
                    else
                    {
                        m_logFile.WriteLine("File invalid: Did not find the root \"configuration\" node");
                        success = false;
                    }
                }
            }
            catch (Exception e)
            {
                m_logFile.WriteLine("Error processing ConfigureHop file (" + configureHopXmlFile + ") : " + e.ToString());
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Returns LP names from the Value children of the node's LPsAttachedTo key, or an empty
        /// list, with an error logged, when that key is absent.
        /// </summary>
        private ArrayList findLPsAttachedTo(XmlNode node)
        {
            ArrayList lpsAttachedTo = new ArrayList();
            XmlNode lpsAttachedToNode = findKeyNode(node, XML_LPsAttachedTo.ToLower());
            if (null != lpsAttachedToNode)
            {
                foreach (XmlNode lpNode in lpsAttachedToNode.ChildNodes)
                {
                    if (XML_ValueNode.ToLower() == lpNode.LocalName.ToLower())
                    {
                        // Only the Name is kept; the Value's text, the GUID in a SpecificPrinters
                        // entry, is dropped.
                        lpsAttachedTo.Add(lpNode.Attributes[0].InnerText);
                        m_logFile.WriteLine("  Physical printer is attached to logical printer: " + lpNode.Attributes[0].InnerText);
                    }
                }
            }
            else
            {
                m_logFile.WriteLine("  Error: Physical printer is not attached to any logical printers");
            }

            return lpsAttachedTo;
        }

        /// <summary>
        /// Returns the Name attributes of the Values under the block's MediaConstraint key as
        /// strings, or an empty list when the key is absent.
        /// </summary>
        private ArrayList findMediaConstraints(XmlNode lpNode)
        {
            ArrayList mediaConstraint = new ArrayList();
            XmlNode mediaConstraintNode = findKeyNode(lpNode, XML_MediaConstraints.ToLower());
            if (null != mediaConstraintNode)
            {
                foreach (XmlNode innerMediaConstraintNode in mediaConstraintNode)
                {
                    if (XML_ValueNode.ToLower() == innerMediaConstraintNode.LocalName.ToLower())
                        mediaConstraint.Add(innerMediaConstraintNode.Attributes[0].InnerText);
                }
            }

            return mediaConstraint;
        }

        /// <summary>
        /// An unknown model throws NullReferenceException.
        /// </summary>
        private string getLogicalPrinterUserDescriptionForModel(string printerModel)
        {
            return ((CPhysicalPrinter)m_genericPrinters[printerModel]).logicalPrinterUserDescription;
        }

        /// <summary>
        /// The address is mapped to its definition first, so any address that contains a definition
        /// address resolves.
        /// </summary>
        private string getLogicalPrinterUserDescriptionForAddress(string printerAddress)
        {
            return ((CPhysicalPrinter)m_windowsPrinters[mapWindowsPrinterAddressToSubstring(printerAddress)]).logicalPrinterUserDescription;
        }

        /// <summary>
        /// Returns null for a description no LP block defined.
        /// </summary>
        private string getLogicalPrinterPriorityGroup(string lpUserDescription)
        {
            return (string)m_logicalPrinterGroups[lpUserDescription];
        }

        /// <summary>
        /// True when any configured key contains the address as a substring, case-sensitively; for
        /// example a key Lab2 contains the address Lab. This is how a PreviousPrinters entry saved
        /// under the address keeps a second record from being added.
        /// </summary>
        private bool windowsPrinterIsAlreadyConfigured(string printerAddress)
        {
            foreach (string index in m_configuredPrinters.Keys)
            {
                if (index.IndexOf(printerAddress) != -1)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the longest defined Windows address that occurs in printerAddress, ignoring
        /// case, in its stored case, or an empty string when none does. Example: with definitions
        /// Lab and Lab2, input lab2-north matches both and returns Lab2; equal lengths keep the
        /// first one met.
        /// </summary>
        private string mapWindowsPrinterAddressToSubstring(string printerAddress)
        {
            string key = string.Empty;
            foreach (CPhysicalPrinter windowsPrinter in m_windowsPrinters.Values)
            {
                // Definitions with empty addresses are never stored, so an empty result always
                // means no match.
                if (printerAddress.ToLower().IndexOf(windowsPrinter.printerAddress.ToLower()) != -1 && windowsPrinter.printerAddress.Length > key.Length)
                {
                    key = windowsPrinter.printerAddress;
                }
            }

            return key;
        }

        /// <summary>
        /// True when the model equals any of the five Windows-type model names, ignoring case; the
        /// negated chain of inequalities is the same as an OR of equalities. A null model throws.
        /// </summary>
        private bool isWindowsPrinter(string printerModel)
        {
            bool windowsPrinter = false;
            if (!(XML_WindowsModel.ToLower() != printerModel.ToLower() && XML_78XXModel.ToLower() != printerModel.ToLower() && XML_CanonModel.ToLower() != printerModel.ToLower() && XML_HPModel.ToLower() != printerModel.ToLower() && XML_DL2100Model.ToLower() != printerModel.ToLower()))
            {
                windowsPrinter = true;
            }

            return windowsPrinter;
        }
        #endregion

        #region Creating initial EventLog

        /// <summary>
        /// Registers the ConfigureHop source in the Application log and writes one information
        /// entry through it; any failure, such as the source already existing or missing rights, is
        /// logged instead of thrown.
        /// </summary>
        private void CreateEventLogSource()
        {
            try
            {
                // Create an array of event logs on the local machine.
                EventLog[] eventLogs = EventLog.GetEventLogs();

                // Look up the log the event source belongs to.
                string logName = EventLog.LogNameFromSourceName(strSourceName, ".");

                // Create the event source.
                EventLog.CreateEventSource(strSourceName, strLogName);

                // Create an instance of a EventLog
                myEventLog = new EventLog();

                myEventLog.Source = strSourceName;
                myEventLog.Log = strLogName;
                // Write an informational entry to the event log.  
                myEventLog.WriteEntry("The " + strSourceName + " was successfully initialize.", EventLogEntryType.Information);

            }
            catch (Exception e)
            {
                m_logFile.WriteLine("Failed to initialize event log( " + e.Message + " )");
            }
        }
        #endregion
    }
}
