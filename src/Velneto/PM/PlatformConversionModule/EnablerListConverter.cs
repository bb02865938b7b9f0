/*
 * Builds a REGEDIT4 export of enabler settings by merging enablers found under the Enablers
 * registry key with those that FileAccessor.FindString reports in the platform version file. The
 * lookup tables that steer the merge are read from the config XML by Initialize.
 * SaveListOfEnablers calls Initialize itself, but getDestination reads the destination table
 * filled there, so it returns nothing until Initialize has run once. isEnabled and
 * isPrinterEnabled read the live registry directly and do not need Initialize.
 */
using System;
using System.Collections;
using Microsoft.Win32;
using System.Xml;
using System.IO;

namespace Velneto.PM.PlatformConversionModule
{
    public class EnablerListConverter
    {
	    /// <summary>
	    /// Set once Initialize has filled the tables. Any later Initialize call does nothing, so a
	    /// different config document passed afterwards is ignored.
	    /// </summary>
	    bool m_Initialized = false;
	    public static readonly string ENABLERPATH = "Enablers";

	    private Hashtable EnablerNameRegLUT = new Hashtable();
	    private Hashtable EnablerNamePlatVerLUT = new Hashtable();
	    private Hashtable EnablerArgs = new Hashtable();
	    /// <summary>
	    /// This table is static while the other tables are per instance, so destinations loaded by
	    /// any instance are visible through getDestination on every instance.
	    /// </summary>
	    private static Hashtable destinationLUT = new Hashtable();
	    private Hashtable NewEnablerName = new Hashtable();

	    private string _enablerDestFilename = null;
        private string PlatformVerPath = null;

	    public enum PrinterType
	    {
		    SmallFormat,
		    LargeFormat,
		    Lab
	    }

        private static readonly ConversionSupport.Padlock padlock = new ConversionSupport.Padlock();
        private static EnablerListConverter _enablerConv = null;
        static string[] labEnablers = { "DLS", "CT", "CIS", "MasterWorld", "MFD", "Frontier DIC" };
        static string[] smallFormatThermalEnablers = { "6400", "6800", "SFR" };
        static string[] largeFormatThermalEnablers = { "LFT", "8800" };

        /// <summary>
        /// Creates one shared converter lazily under the lock. The constructor is still public, so
        /// separate instances with their own tables can also exist.
        /// </summary>
        public static EnablerListConverter Instance
        {
            get
            {
                lock (padlock)
                {
                    if (_enablerConv == null)
                    {
                        _enablerConv = new EnablerListConverter();
                    }
                    return _enablerConv;
                }
            }
        }

        public EnablerListConverter()
	    {
	    }

        public string [] getListOfLabEnablers()
	    {
		    return labEnablers;
	    }

	    public string [] getListOfSmallFormalThermalEnablers()
	    {
		    return smallFormatThermalEnablers;
	    }

	    public string [] getListOfLargeFormatThermalEnablers()
	    {
		    return largeFormatThermalEnablers;
	    }

	    /// <summary>
	    /// Returns null when the enabler has no DestinationLUT entry or no instance has run
	    /// Initialize yet.
	    /// </summary>
	    public string getDestination(string enabler)
	    {
		    string dest = (string)destinationLUT[enabler];
		    return dest;
	    }

        /// <summary>
        /// Returns null on success, including when no enablers were found and no file is written.
        /// Any exception becomes a generic error document rather than propagating.
        /// </summary>
        public XmlDocument SaveListOfEnablers(XmlDocument configFile)
	    {
		    try
		    {
			    Initialize(configFile);
			    if (_enablerDestFilename == null)
			    {
				    XmlDocument doc = ConversionSupport.createErrorDoc("Filename Not Defined", "The enabler destination filename is not defined yet");
				    return doc;
			    }

			    XmlSupport.Initialize(XmlSupport.FileTypes.EnablerList, _enablerDestFilename);

			    Hashtable EnablerList = new Hashtable();
			    GetListOfEnablersFromRegistry(ref EnablerList);
			    // Platform version entries run second, so one that maps to the same Enablers path
			    // as a registry entry replaces that entry.
			    GetListOfEnablersFromPlatformVer(ref EnablerList);

			    if (EnablerList.Count > 0)
			    {
				    RegistryAccessor.Save(EnablerList, _enablerDestFilename);
			    }
			    return null;
		    }
		    catch (Exception ex)
		    {
			    XmlDocument doc = ConversionSupport.createErrorDoc("Exception Thrown", "Exception Thrown in EnablerList.  Could not Save List of Enablers.");
			    return doc;
		    }

	    }


	    /// <summary>
	    /// The match is a case-insensitive substring test, so "CT" matches any subkey whose name
	    /// contains "ct".
	    /// </summary>
	    public bool isEnabled(string enablerName)
	    {
		    string [] list = RegistryAccessor.GetSubKeyNames(ENABLERPATH);
		    foreach (string keyname in list)
		    {
			    if (keyname.ToLower().IndexOf(enablerName.ToLower()) > -1)
			    {
				    return true;
			    }
		    }

		    return false;
	    }

	    /// <summary>
	    /// Returns true as soon as any enabler in the category's list matches. The check goes
	    /// through the shared Instance, not this object.
	    /// </summary>
	    public bool isPrinterEnabled(PrinterType printerType)
	    {
		    string [] list = null;
		    switch (printerType)
		    {
		    case PrinterType.SmallFormat:
			    list = getListOfSmallFormalThermalEnablers();
			    break;
		    case PrinterType.LargeFormat:
			    list = getListOfLargeFormatThermalEnablers();
			    break;
		    case PrinterType.Lab:
			    list = getListOfLabEnablers();
			    break;
		    }

		    if (list != null)
		    {
			    foreach (string enabler in list)
			    {
				    if (EnablerListConverter.Instance.isEnabled(enabler))
				    {
					    return true;
				    }
			    }
		    }

		    return false;
	    }

	    /// <summary>
	    /// Needs an EnablerListConverter element with all four child sections. Entries whose
	    /// element name does not match the expected one, or that lack From or To, are skipped. A
	    /// repeated From replaces the earlier value.
	    /// </summary>
	    public void Initialize(XmlDocument configFile)
	    {
		    if (m_Initialized == false)
		    {
			    _enablerDestFilename = Path.Combine(ConversionSupport.ConfigFind(configFile, "TargetPath"),
				    ConversionSupport.ConfigFind(configFile, "EnablerListFilename"));

                PlatformVerPath = ConversionSupport.ConfigFind(configFile, "PlatformVerPath");

			    XmlNode converterNode = configFile.DocumentElement.SelectSingleNode("EnablerListConverter");

			    // Enabler Name Lookup table.  This takes a registry path to the old enabler and where
			    // it maps to in the new Enabler list
			    XmlNode lut = converterNode.SelectSingleNode("EnablerNameLUT");
			    foreach (XmlNode node in lut.ChildNodes)
			    {
				    string val = GetAttributeValue(node, "From");
				    string newval = GetAttributeValue(node, "To");
				    if (node.Name.Equals("RegistryPath") && val != null && newval != null)
				    {
					    EnablerNameRegLUT[val] = newval;
				    }
                    else if (node.Name.Equals("PlatformVer") && val != null && newval != null)
                    {
                        EnablerNamePlatVerLUT[val] = newval;
                    }
			    }

			    // Grab the Enabler Args.  This is so we know the arguments should be if we couldn't
			    // read them from the platform
			    XmlNode args = converterNode.SelectSingleNode("EnablerArgs");
			    foreach (XmlNode node in args.ChildNodes)
			    {
				    string key = GetAttributeValue(node, "From");
				    string val = GetAttributeValue(node, "To");
				    if (node.Name.Equals("EnablerName") && key != null && val != null)
				    {
					    EnablerArgs[key] = val;
				    }
			    }

			    // Destination lookup table. It is indexed by Enabler names.
			    XmlNode destNode = converterNode.SelectSingleNode("DestinationLUT");
			    foreach (XmlNode node in destNode.ChildNodes)
			    {
				    string key = GetAttributeValue(node, "From");
				    string val = GetAttributeValue(node, "To");

				    if (node.Name.Equals("destination") && key != null && val != null)
				    {
					    destinationLUT[key] = val;
				    }
			    }

			    // The new Enabler based on the old location.
			    XmlNode newEnablerNode = converterNode.SelectSingleNode("NewEnablerName");
			    foreach (XmlNode node in newEnablerNode.ChildNodes)
			    {
				    string key = GetAttributeValue(node, "From");
				    string val = GetAttributeValue(node, "To");
				    if (node.Name.Equals("BatchFile") && key != null && val != null)
				    {
					    NewEnablerName[key] = val;
				    }
			    }
			    m_Initialized = true;
		    }
	    }


	    /// <summary>
	    /// For each PlatformVer key found, adds Enabled as the integer 1 and Enabler as the key
	    /// mapped through NewEnablerName. The entry is filed under Enablers plus the mapped To
	    /// name.
	    /// </summary>
	    void GetListOfEnablersFromPlatformVer(ref Hashtable EnablerList)
	    {
            if (PlatformVerPath == null)
		    {
                return;
		    }

		    string filename;
		    string pathname;
		    foreach (object key in EnablerNamePlatVerLUT.Keys)
		    {
			    filename = key.ToString();
                if (FileAccessor.FindString(PlatformVerPath, filename))
			    {
				    Hashtable enablerVals = new Hashtable();

				    enablerVals["Enabled"] = 1;
				    enablerVals["Enabler"] = LookupNewEnabler(filename);
				    pathname = Path.Combine(ENABLERPATH, EnablerNamePlatVerLUT[filename].ToString());
				    EnablerList[pathname] = enablerVals;
			    }
		    }
	    }

	    /// <summary>
	    /// Only registry subkeys that have a RegistryPath mapping are carried over; other subkeys
	    /// are ignored.
	    /// </summary>
	    void GetListOfEnablersFromRegistry(ref Hashtable EnablerList)
	    {
		    string [] ListOfOldEnabled = RegistryAccessor.GetSubKeyNames(ENABLERPATH);
		    foreach(string enablerOldName in ListOfOldEnabled)
		    {
			    string enablerNewName = (string)EnablerNameRegLUT[enablerOldName];
			    if (enablerNewName != null)
			    {
				    bool fromLookup = false;
				    // A leading '*' in the mapped name means the arguments come from the config
				    // EnablerArgs table rather than the registry. For example, To="*Foo" gives the
				    // name "Foo" and the args EnablerArgs["Foo"].
				    if (enablerNewName[0] == '*')
				    {
					    fromLookup = true ;
					    enablerNewName = enablerNewName.Substring(1, enablerNewName.Length - 1);
				    }

				    string keyname = Path.Combine(ENABLERPATH, enablerOldName);
				    int val;
				    
				    Hashtable enablerVals = new Hashtable();

				    // Grab the Enabled value.
				    val = RegistryAccessor.GetInt(keyname, "Enabled");
				    // GetInt returns -1 for a missing or non-numeric Enabled value, and such an
				    // enabler is dropped entirely.
				    if (val != -1)
				    {
					    enablerVals["Enabled"] = val;
				    }
				    else
				    {
					    continue;
				    }

				    // Look to see if we can find a Path that belongs to the enabler.   If not, we'll have to look this value up
				    if (fromLookup == false)
				    {
					    string stringval;
					    if ( (stringval = RegistryAccessor.GetValue(keyname, "Enabler")) != null)
					    {
						    enablerVals["Enabler"] = LookupNewEnabler(stringval);
						    if ((stringval = RegistryAccessor.GetValue(keyname, "EnablerArgs")) != null)
						    {
							    enablerVals["EnablerArgs"] = stringval;
						    }
					    }
				    }
				    else
				    {
					    enablerVals["EnablerArgs"] = EnablerArgs[enablerNewName]; 
				    }

				    // Keyed by the new name, so when two old subkeys map to the same new name, the
				    // later one wins.
				    EnablerList[Path.Combine(ENABLERPATH,enablerNewName)] = enablerVals;
				    
			    }



		    }
	    }

	    /// <summary>
	    /// Returns null for nodes without attributes, such as text or comment nodes, and for nodes
	    /// that lack the named attribute.
	    /// </summary>
	    private static string GetAttributeValue(XmlNode node, string name)
	    {
		    if (node.Attributes == null)
		    {
			    return null;
		    }
		    XmlAttribute attr = node.Attributes[name];
		    return attr == null ? null : attr.Value;
	    }

	    /// <summary>
	    /// Falls back to the old name unchanged when no BatchFile mapping exists for it.
	    /// </summary>
	    string LookupNewEnabler(string oldName)
	    {
		    if (NewEnablerName.Count > 0)
		    {
			    if (NewEnablerName[oldName] != null)
			    {
				    return NewEnablerName[oldName] as string;
			    }
		    }

		    return oldName;
	    }
    };
}
