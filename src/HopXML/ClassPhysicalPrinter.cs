/*
 * Defines the printer configuration model. The public types are built for XmlSerializer:
 * Configuration is the document root and holds lists of PhysicalPrinter and LogicalPrinter. Their
 * constructors fill in defaults before any XML is read, so an element missing from the input keeps
 * its constructor value. The internal C-prefixed classes carry no serialization attributes and
 * hold the same kinds of settings as plain in-memory records; the physical-printer record keeps
 * donor and media ids in Hashtables rather than lists.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Collections;

#pragma warning disable 3021 
namespace HopXML
{
  /// <summary>
  /// The document element is named Configuration. Both lists are created empty, so a file without a
  /// PhysicalPrinters or LogicalPrinters wrapper gives an empty list rather than null.
  /// </summary>
  [XmlRoot("Configuration")]
  public class Configuration
  {
    /// <summary>
    /// Each printer is written inside the PhysicalPrinters wrapper under its type's default element
    /// name, PhysicalPrinter, because no XmlArrayItem overrides it.
    /// </summary>
    [XmlArray("PhysicalPrinters")]
    public System.Collections.Generic.List<PhysicalPrinter> physicalPrinter = new System.Collections.Generic.List<PhysicalPrinter>();

    [XmlArray("LogicalPrinters")]
    public System.Collections.Generic.List<LogicalPrinter> logicalPrinter = new System.Collections.Generic.List<LogicalPrinter>();
  }

  /// <summary>
  /// Holds a logical printer's name and GUID, both kept as attributes of one LogicalPrinter item
  /// inside a physical printer's LogicalPrinters array.
  /// </summary>
  public class LPData
  {
    /// <summary>
    /// XmlSerializer needs this parameterless constructor to create the object before it assigns
    /// attributes, and any attribute absent from the XML stays null.
    /// </summary>
    public LPData()
    {
    }

    public LPData(string LogicalPrinterName, string LogicalPrinterGuid)
    {
      logicalPrinterName = LogicalPrinterName;
      logicalPrinterGuid = LogicalPrinterGuid;
    }

    [XmlAttribute("LogicalPrinterName")]
    public string logicalPrinterName = null;

    [XmlAttribute("LogicalPrinterGuid")]
    public string logicalPrinterGuid = null;
  }

  /// <summary>
  /// Holds a size and id pair used for both donor and media entries, written as attributes such as
  /// Size="..." ID="...". Both stay strings and are never parsed as numbers here.
  /// </summary>
  public class IDData
  {
    public IDData()
    {
    }

    public IDData(string Size, string ID)
    {
      size = Size;
      id = ID;
    }

    [XmlAttribute("Size")]
    public string size = null;

    [XmlAttribute("ID")]
    public string id = null;
  }

  /// <summary>
  /// One physical printer's settings. Every field except physicalPrinterGuid gets a value in the
  /// constructor, and mostly bools and ints map to child elements of the same PascalCase name.
  /// </summary>
  public class PhysicalPrinter
  {
    public PhysicalPrinter()
    {
      printerModel = "6800";									// Default the printer model
      physicalPrinterUserDescription = "6800PP";							//Default to the physical printer model
      // These three entries are already in the list when the object is created, before any XML
      // content is applied to it.
      logicalPrinters.Add(new LPData("6800LP1", "{E6E0F84A-3DB7-48cb-802F-46A580FE6131}"));		// Default to the logical printer name and guid
      logicalPrinters.Add(new LPData("6800LP2", "{EF9E60AB-4B1C-486d-AE12-B08F25441416}"));		// Default to the logical printer name and guid
      logicalPrinters.Add(new LPData("6800LP3", "{238C3656-FFBC-4491-92BD-48A3CEA04BF4}"));		// Default to the logical printer name and guid
      printerModelName = "6800";								// Default the printer model displayed
      maximumPageLimit = 0;									// Default to 0
      currentPageLimit = 0;									// Default to 0
      enableDuplicateErrorMessage = false;							// Disable duplicate error message
      duplicateErrorMessageTimeout = 0;								// Timeout for duplicate Error Message
      enforceDefaultDonorId = true;								// Default to true
      enforceDefaultMediaId = false;								// Default to false
      defaultDonorId = 0;									// Default to the first donor id available
      defaultMediaId = 0;									// Default to the first media id available
      rejectJobsOnNeedsAttentionState = true;							// Default to the true
      ignore9800 = false;									// Default to false
      dmaChannel = 0;										// Default to 0
      deviceId = 0;										// Default to 0
      noPrint = false;										// Default to false
      noPrintSleepTime = 0;									// Default to 0
      maximumPrinterCount = 0;									// Default to 0
      printerWaitTime = 60;									// Default to 60 seconds
      debugMode = false;									// Default to false
      configureOnError = false;									// Default to false
      // Default address string, kept as given.
      printerAddress = "P000000";
      reclamationWaitTime = 15;									// Default to 15 seconds
      duplexPrint = false;										// Default to false
      dontUse6800LP = true;									// Default to true
      useExitTray = false;									// Default to false
      // Default paper size for the printer, given as a name string.
      defaultPaperSize = "Letter";
    }

    [XmlElement("PrinterModel")]
    public string printerModel;

    /// <summary>
    /// Unlike the other string settings, the GUID gets no constructor default and stays null unless
    /// the XML supplies it.
    /// </summary>
    [XmlElement("PhysicalPrinterGuid")]
    public string physicalPrinterGuid = null;

    [XmlElement("PhysicalPrinterUserDescription")]
    public string physicalPrinterUserDescription;

    [XmlElement("PrinterAddress")]
    public string printerAddress;

    /// <summary>
    /// Serialized as a LogicalPrinters wrapper with one LogicalPrinter element per LPData, so it
    /// shares the wrapper name used by the root's LogicalPrinter list.
    /// </summary>
    [XmlArray("LogicalPrinters")]
    [XmlArrayItem("LogicalPrinter", typeof(LPData))]
    public System.Collections.Generic.List<LPData> logicalPrinters = new System.Collections.Generic.List<LPData>();

    [XmlElement("PrinterModelName")]
    public string printerModelName;

    [XmlElement("MaximumPageLimit")]
    public int maximumPageLimit;

    [XmlElement("CurrentPageLimit")]
    public int currentPageLimit;

    [XmlElement("EnableDuplicateErrorMessage")]
    public bool enableDuplicateErrorMessage;

    [XmlElement("DuplicateErrorMessageTimeout")]
    public int duplicateErrorMessageTimeout;

    [XmlElement("EnforceDefaultDonorId")]
    public bool enforceDefaultDonorId;

    [XmlElement("EnforceDefaultMediaId")]
    public bool enforceDefaultMediaId;

    [XmlElement("DefaultDonorId")]
    public int defaultDonorId;

    [XmlElement("DefaultMediaId")]
    public int defaultMediaId;

    [XmlElement("RejectJobsOnNeedsAttentionState")]
    public bool rejectJobsOnNeedsAttentionState;

    [XmlElement("ReclamationWaitTime")]
    public int reclamationWaitTime;

    [XmlElement("PrinterWaitTime")]
    public int printerWaitTime;

    [XmlElement("DuplexPrint")]
    public bool duplexPrint;

    [XmlElement("Ignore9800")]
    public bool ignore9800;

    [XmlElement("DontUse6800LP")]
    public bool dontUse6800LP;

    [XmlElement("DMAChannel")]
    public int dmaChannel;

    [XmlElement("DeviceId")]
    public int deviceId;

    [XmlElement("NoPrint")]
    public bool noPrint;

    [XmlElement("NoPrintSleepTime")]
    public int noPrintSleepTime;

    [XmlElement("MaximumPrinterCount")]
    public int maximumPrinterCount;

    /// <summary>
    /// debugMode, configureOnError and useExitTray are XmlIgnore, so they are never written to or
    /// read from the XML. After deserialization they keep their constructor value, false, until
    /// code sets them.
    /// </summary>
    [XmlIgnore]
    public bool debugMode;

    [XmlIgnore]
    public bool configureOnError;

    [XmlIgnore]
    public bool useExitTray;

    /// <summary>
    /// DonorIDs and MediaIDs each start as empty lists with no default entries, unlike
    /// logicalPrinters.
    /// </summary>
    [XmlArray("DonorIDs")]
    [XmlArrayItem("DonorID", typeof(IDData))]
    public System.Collections.Generic.List<IDData> donorIds = new System.Collections.Generic.List<IDData>();

    [XmlArray("MediaIDs")]
    [XmlArrayItem("MediaID", typeof(IDData))]
    public System.Collections.Generic.List<IDData> mediaIds = new System.Collections.Generic.List<IDData>();

    /// <summary>
    /// With no attribute, XmlSerializer uses the field name itself, giving a lower-case element
    /// named defaultPaperSize next to the PascalCase ones.
    /// </summary>
    public string defaultPaperSize;
  }

  /// <summary>
  /// One logical printer's settings as stored in the root's LogicalPrinters list. The constructor
  /// sets every field, so a partial element keeps the remaining defaults.
  /// </summary>
  public class LogicalPrinter
  {
    public LogicalPrinter()
    {
      LogicalPrinterUserDescription = "LogicalPrinter1"; 							// Default the logical printer user description
      LogicalPrinterGuid = "7000LP1";
      interJobThreshold = 10;
      comboJobTimeout = 20;
      comboJobReversePrintOrder = true;									// Default to reverse print order
      paperTypeConstraint = "Gloss";									// Default to gloss paper
      clientRestraint1 = "ClientRestraint Gloss1";							// Default to gloss client restraint 1
      clientRestraint2 = "ClientRestraint Gloss2";							// Default to gloss client restraint 2
      clientRestraint3 = "ClientRestraint Gloss3";							// Default to gloss client restraint 3
      clientRestraint4 = "ClientRestraint Gloss4";							// Default to gloss client restraint 4
      clientRestraint5 = "ClientRestraint Gloss5";							// Default to gloss client restraint 5
      // Populate the default media constraint values
      mediaConstraints = new ArrayList();
      mediaConstraints.Add("Media Constraints1");
      mediaConstraints.Add("Media Constraints2");
      // All four size limits start at 0.0.
      minPrintWidthConstraint = (float)0.0;								// Default to the minimum print width constraint
      maxPrintWidthConstraint = (float)0.0;								// Default to the maximum print width constraint
      minPrintLengthConstraint = (float)0.0;								// Default to the minimum print length constraint
      maxPrintLengthConstraint = (float)0.0;								// Default to the maximum print length constraint
      rescheduleJobsOnInfoError = false;								// Default to never reschedule on info error
      // Priority and surface both start at 0.
      logicalPrinterPriority = 0;
      logicalPrinterSurface = 0;
    }

    /// <summary>
    /// LogicalPrinterUserDescription and LogicalPrinterGuid carry no attribute, so their element
    /// names are the field names exactly as written.
    /// </summary>
    public string LogicalPrinterUserDescription;

    public string LogicalPrinterGuid = null;

    /// <summary>
    /// The field name differs from the element name: it is stored as Priority.
    /// </summary>
    [XmlElement("Priority")]
    public int logicalPrinterPriority;

    [XmlElement("RescheduleJobsOnInfoError")]
    public bool rescheduleJobsOnInfoError;

    [XmlElement("InterJobThreshold")]
    public int interJobThreshold;

    [XmlElement("ComboJobTimeout")]
    public int comboJobTimeout;

    [XmlElement("ComboJobReversePrintOrder")]
    public bool comboJobReversePrintOrder;

    [XmlElement("MinPrintWidthConstraint")]
    public float minPrintWidthConstraint;

    [XmlElement("MaxPrintWidthConstraint")]
    public float maxPrintWidthConstraint;

    [XmlElement("MinPrintLengthConstraint")]
    public float minPrintLengthConstraint;

    [XmlElement("MaxPrintLengthConstraint")]
    public float maxPrintLengthConstraint;

    [XmlElement("LogicalPrinterSurface")]
    public int logicalPrinterSurface;

    [XmlElement("PaperTypeConstraint")]
    public System.String paperTypeConstraint;

    /// <summary>
    /// The five clientRestraint fields are stored under elements named ClientStr1Constraint through
    /// ClientStr5Constraint.
    /// </summary>
    [XmlElement("ClientStr1Constraint")]
    public System.String clientRestraint1;

    [XmlElement("ClientStr2Constraint")]
    public System.String clientRestraint2;

    [XmlElement("ClientStr3Constraint")]
    public System.String clientRestraint3;

    [XmlElement("ClientStr4Constraint")]
    public System.String clientRestraint4;

    [XmlElement("ClientStr5Constraint")]
    public System.String clientRestraint5;

    /// <summary>
    /// XmlElement on a collection drops the wrapper, so each item appears as its own
    /// MediaConstraint element directly inside LogicalPrinter.
    /// </summary>
    [XmlElement("MediaConstraint")]
    public System.Collections.ArrayList mediaConstraints;

  }

  /// <summary>
  /// Plain record of a configured physical printer with no XML mapping. logicalPrinterList is not
  /// created here and stays null until a caller assigns it.
  /// </summary>
  internal class CConfiguredPhysicalPrinter
  {
    public string printerModel;
    public string printerAddress;
    public string printerUserDescription;
    public int attachOrder;
    public string logicalPrinterUserDescription;
    public string logicalPrinterPriorityGroup;
    public System.Collections.ArrayList logicalPrinterList;
    public bool unconfiguredWindowsPrinter;

    /// <summary>
    /// Sets unconfiguredWindowsPrinter to false explicitly, the same value a bool field already
    /// starts with.
    /// </summary>
    public CConfiguredPhysicalPrinter()
    {
      unconfiguredWindowsPrinter = false;
    }
  }

  /// <summary>
  /// Plain record of an actual physical printer, including its GUID and attach order.
  /// </summary>
  internal class CActualPhysicalPrinter
  {
    public CActualPhysicalPrinter()
    {
      // Creating the list here means callers can add logical printers at once without checking for
      // null.
      logicalPrinterList = new System.Collections.ArrayList();
    }

    public string printerModel;
    public string printerAddress;
    public string printerUserDescription;
    public int attachOrder;

    // Printer GUID
    public string printerGuid;
    public string logicalPrinterUserDescription;
    public string logicalPrinterPriorityGroup;
    public System.Collections.ArrayList logicalPrinterList;

  }

  /// <summary>
  /// Name and GUID pair like LPData, but without XML attributes or constructors.
  /// </summary>
  internal class CAttachedLogicalPrinter
  {
    public string logicalPrinterName;
    public string logicalPrinterGuid;
  }

  /// <summary>
  /// Holds the same constraint and job settings as LogicalPrinter, plus a logicalPrinterKeyName. It
  /// has no constructor, so mediaConstraints is null and numbers and bools are zero or false until
  /// set.
  /// </summary>
  internal class CLogicalPrinter
  {
    public string logicalPrinterKeyName;
    public string logicalPrinterName;
    public int interJobThreshold;
    public int comboJobTimeout;
    public bool comboJobReversePrintOrder;
    public string paperTypeConstraint;
    public string clientRestraint1;
    public string clientRestraint2;
    public string clientRestraint3;
    public string clientRestraint4;
    public string clientRestraint5;
    public System.Collections.ArrayList mediaConstraints;
    public float minPrintWidthConstraint;
    public float maxPrintWidthConstraint;
    public float minPrintLengthConstraint;
    public float maxPrintLengthConstraint;
    public bool rescheduleJobsOnInfoError;
    public int logicalPrinterPriority;
    public int logicalPrinterSurface;

  }

  /// <summary>
  /// Holds the PhysicalPrinter settings, including the three XmlIgnore flags, but keeps donorIds
  /// and mediaIds as Hashtables instead of lists. It has no constructor, so both tables are null
  /// until assigned.
  /// </summary>
  internal class CPhysicalPrinter
  {
    public string printerModel;
    public string physicalPrinterUserDescription;
    public string logicalPrinterUserDescription;
    public string printerModelName;
    public int maximumPageLimit;
    public int currentPageLimit;
    public bool enableDuplicateErrorMessage;
    public int duplicateErrorMessageTimeout;
    public bool enforceDefaultDonorId;
    public bool enforceDefaultMediaId;
    public int defaultDonorId;
    public int defaultMediaId;
    public System.Collections.Hashtable donorIds;
    public System.Collections.Hashtable mediaIds;
    public bool rejectJobsOnNeedsAttentionState;
    public bool ignore9800;
    public int dmaChannel;
    public int deviceId;
    public bool noPrint;
    public int noPrintSleepTime;
    public int maximumPrinterCount;
    public int printerWaitTime;
    public bool debugMode;
    public bool configureOnError;
    public string printerAddress;
    public int reclamationWaitTime;
    public bool duplexPrint;
    public bool dontUse6800LP;
    public bool useExitTray;
    public string defaultPaperSize;
  }
}
