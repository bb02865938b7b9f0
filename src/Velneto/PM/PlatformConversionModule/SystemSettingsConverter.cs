/*
 * Reads settings from the registry and writes them as an XML system configuration file, then
 * writes lab product codes to a second XML file. Initialize reads the target paths, the lab option
 * lists, the named registry paths and a tree of setting descriptors from a config XmlDocument, and
 * does this only once per instance. ConvertSystemSettings walks that tree through ParseSettings to
 * fill a hash of hashes with registry values. It then applies a series of fix-ups, each in its own
 * try block so that one failure does not stop the rest, saves the result through XmlSupport and
 * finally runs ConvertProductCodes. The instance returned by Instance is shared, so its
 * initialized state and tables last across calls.
 */
using System;
using System.Collections;
using System.Xml;
using System.IO;

namespace Velneto.PM.PlatformConversionModule
{
  /// <summary>
  /// The public constructor also allows separate instances, and each one keeps its own Initialize
  /// state and tables apart from the shared one.
  /// </summary>
  public class SystemSettingsConverter
  {
    /// <summary>
    /// Guards creation of the shared instance so that concurrent first calls to Instance produce
    /// only one object.
    /// </summary>
    private static readonly ConversionSupport.Padlock 
      padlock = new ConversionSupport.Padlock();

    /// <summary>
    /// Created lazily on the first Instance access and kept for the life of the process.
    /// </summary>
    private static SystemSettingsConverter _sysSettingsConv = null;

    /// <summary>
    /// The console messages in the catch blocks are written only when this is true, so by default
    /// failures in the fix-up steps leave no trace.
    /// </summary>
    private static bool _debug = false;
    /// <summary>
    /// Built in Initialize from TargetPath and SystemConfigFilename; ConvertSystemSettings returns
    /// an error document while it is still null.
    /// </summary>
    private string _settingsDestFilename = null;
    /// <summary>
    /// When this is null, ConvertProductCodes returns without writing anything.
    /// </summary>
    private string _productCodesFilename = null;
    /// <summary>
    /// These four arrays come from comma-separated config values. A lab option stored as a number
    /// is replaced by the entry at that index, so a stored "1" with the list "A,B,C" becomes "B".
    /// </summary>
    private string[] _typeOfService;
    private string[] _orderRelease;
    private string[] _printFinish;
    private string[] _whiteBorder;

    /// <summary>
    /// Maps the Name of each RegistryPath config entry to its registry key. PRINTCHANNELS and
    /// LABPRODUCTCODES are read from it, and InitRegistrySettingLocations resolves RegistryPath
    /// attributes against it.
    /// </summary>
    private Hashtable registryPaths = new Hashtable();
    /// <summary>
    /// Filled by InitRegistrySettingLocations as group key to a Hashtable of output name to
    /// G3setting; ParseSettings produces output with the same shape.
    /// </summary>
    private Hashtable settingNames = new Hashtable();

	    private XmlSupport xmlSupport = new XmlSupport();

    /// <summary>
    /// Set only after every step of Initialize succeeds; if a step throws, it stays false and the
    /// next call runs Initialize again from the start.
    /// </summary>
    private bool m_Initialized = false;

    /// <summary>
    /// Indexed by the numeric currency code found in the registry. ConvertSystemSettings maps index
    /// 9 ("yen") and any index of 19 or more to "dollars".
    /// </summary>
    private string[] CurrencyLUT = { "dollars",         // Old Value = 0
                               "euros",           // 1
                               "danish-kroner",   // 2
                               "norwegian-kroner",// 3
                               "swedish-kroner",  // 4
                               "swiss-francs",    // 5
                               "pounds-sterling", // 6
                               "renminbi",        // 7
                               "korean-won",      // 8
                               "yen",             // 9
                               "turkish-lira",    // 10
                               "brazilian-real",  // 11
                               "polish-zloty",    // 12
                               "ruble",           // 13
                               "baht",            // 14
                               "none-1",          // 15
                               "units",           // 16
                               "new-taiwan-dollar", // 17
                               "malaysia-ringgits"  // 18 was default in C1
    };

    public SystemSettingsConverter()
    {
    }

    /// <summary>
    /// Every access takes the lock, so checking and creating the instance cannot interleave between
    /// threads.
    /// </summary>
    public static SystemSettingsConverter Instance
    {
      get
      {
        lock (padlock)
        {
          if (_sysSettingsConv == null)
          {
            _sysSettingsConv = new SystemSettingsConverter();
          }
          return _sysSettingsConv;
        }
      }
    }

    /// <summary>
    /// registryPaths must be filled before InitRegistrySettingLocations runs, because that method
    /// resolves path names against it. If the SystemSettingsConverter or RegistryPaths element is
    /// missing, a null node is dereferenced and the exception reaches ConvertSystemSettings, which
    /// returns an error document.
    /// </summary>
    public void Initialize(System.Xml.XmlDocument configFile)
    {
      if (!m_Initialized)
      {
        // get the filepaths from the config file
        _settingsDestFilename = Path.Combine(ConversionSupport.ConfigFind(configFile, "TargetPath"),
          ConversionSupport.ConfigFind(configFile, "SystemConfigFilename"));
        // Both output files share the TargetPath directory.
        _productCodesFilename = Path.Combine(ConversionSupport.ConfigFind(configFile, "TargetPath"),
          ConversionSupport.ConfigFind(configFile, "ProductCodeFilename"));

        // Split keeps empty entries and surrounding spaces, so "A, B" yields "A" and " B", and the
        // lab option output keeps those spaces.
        _typeOfService = ConversionSupport.ConfigFind(configFile, "LabOptionTypeOfService").Split(',');
        _orderRelease = ConversionSupport.ConfigFind(configFile, "LabOptionOrderRelease").Split(',');
        _printFinish = ConversionSupport.ConfigFind(configFile, "LabOptionPrintFinish").Split(',');
        _whiteBorder = ConversionSupport.ConfigFind(configFile, "LabOptionWhiteBorder").Split(',');

        // load G3 registry locations from the config file
        XmlNode SystemSettingsConverterNode = configFile.DocumentElement.SelectSingleNode("SystemSettingsConverter");
        XmlNode RegistryPathsNode = SystemSettingsConverterNode.SelectSingleNode("RegistryPaths");
        // Only child elements named RegistryPath are stored. A later entry with the same Name
        // replaces the earlier path.
        foreach (XmlNode node in RegistryPathsNode.ChildNodes)
        {
          string name = node.Attributes["Name"].Value;
          string path = node.InnerText;
          if (node.Name.Equals("RegistryPath") && name != null && path != null)
            registryPaths[name] = path;
        }

        // This is called after registryPaths is complete, so a RegistryPath attribute can refer to
        // any named path regardless of the order the entries appear in.
        InitRegistrySettingLocations(SystemSettingsConverterNode.SelectSingleNode("G3Settings"));

        m_Initialized = true;
      }
    }


    /// <summary>
    /// Describes one registry value. Name is the value name, Path is the key it is read from and
    /// Type controls how ParseSettings converts it ("boolean", "non-zero", or anything else to keep
    /// the text). Type defaults to "string".
    /// </summary>
    public class G3setting
    {
      string m_name;
      string m_path;
      string m_type = "string";

      public G3setting() { }
      public G3setting(string name) { m_name = name; }
      public G3setting(string name, string path) { m_name = name; m_path = path; }
      public G3setting(string name, string path, string type) { m_name = name; m_path = path; m_type = type; }

      public string Name
      {
        get { return m_name; }
      }
      public string Path
      {
        get { return m_path; }
      }
      public string Type
      {
        get { return m_type; }
      }
    }

    /// <summary>
    /// Returns null on success. It returns an error document when initialization, reading the
    /// registry or saving fails. Exceptions in the fix-up steps in between are caught, so the saved
    /// file can still hold values those steps did not convert. Product codes are converted only
    /// after a successful save, and their failure does not change the result.
    /// </summary>
    public System.Xml.XmlDocument ConvertSystemSettings(System.Xml.XmlDocument configFile)
    {
      // Top-level keys are group names such as "BasicSettingsValues" or
      // "GlobalColorAdjustSettings\\8100". Each value is a Hashtable of setting name to value.
      Hashtable SysConfigHashtable = new Hashtable();

      bool smallFormatEnabled = false;
      bool largeFormatEnabled = false;
      bool labEnabled = false;

      try
      {
        // Initialize runs only once, so on later calls the configFile passed in is ignored for
        // paths and setting descriptors.
        Initialize(configFile);

        if (_settingsDestFilename == null)
        {
          return ConversionSupport.createErrorDoc("Filename Not Defined",
            "The System Settings destination filename is not defined yet");
        }

        // Registry values are read here, and only groups that produced at least one value appear
        // in SysConfigHashtable.
        ParseSettings(settingNames, SysConfigHashtable);
      }
      catch (Exception)
      {
        if (_debug)
          Console.WriteLine("Could not get initial System Settings from the registry");
        return ConversionSupport.createErrorDoc("ConvertSystemSettings", "Could not get initial System Settings from the registry");      
      }

      if (_debug)
      {
        Console.WriteLine("Populated SysConfig HashTable");
      }
      try
      {
        // If any of these checks throws, the flags keep their earlier values of false. As a
        // result, the print limit step later removes BasicSettingsValues and the PhotoID type
        // stays None.
        smallFormatEnabled = EnablerListConverter.Instance.isPrinterEnabled(EnablerListConverter.PrinterType.SmallFormat);
        largeFormatEnabled = EnablerListConverter.Instance.isPrinterEnabled(EnablerListConverter.PrinterType.LargeFormat);
        labEnabled = EnablerListConverter.Instance.isPrinterEnabled(EnablerListConverter.PrinterType.Lab);

        // Thermal settings are kept only when a small or large format printer is enabled, and lab
        // settings only when a lab printer is enabled.
        if (!smallFormatEnabled && !largeFormatEnabled && SysConfigHashtable.Contains("ThermalSettingsValues"))
          SysConfigHashtable.Remove("ThermalSettingsValues");

        if (!labEnabled && SysConfigHashtable.Contains("LabSettingsValues"))
          SysConfigHashtable.Remove("LabSettingsValues");
      }
      catch (Exception)
      {
        if (_debug)
          Console.WriteLine("Could not check whether the output devices are enabled");
      }

      //we save over the values from the registry with the values our application really uses
      try
      {
        // Overwrites any volume read from the registry with the value the mixer reports now.
        SysConfigHashtable["Volume"] = Velneto.RetailPlatform.Media.AudioMixerHelper.GetVolume();
      }
      catch (Exception)
      {
        if (_debug)
          Console.WriteLine("Could not get volume settings");
      }


      try
      {
        if (registryPaths["PRINTCHANNELS"] != null)
        {
          string[] printerList = RegistryAccessor.GetSubKeyNames((string)registryPaths["PRINTCHANNELS"]);

          if (printerList != null && printerList.Length > 0)
          {
            Hashtable glossyHT = Hashtable.Synchronized(new Hashtable());
            Hashtable matteHT = Hashtable.Synchronized(new Hashtable());
            Hashtable glossyWBHT = Hashtable.Synchronized(new Hashtable());
            Hashtable matteWBHT = Hashtable.Synchronized(new Hashtable());

            // For each product subkey, four channel values are read, and any value that is null,
            // empty or "0" is skipped. Keys are product names after ProductTranslator lookup, so
            // two products that translate to the same name keep the channel of the later one.
            foreach (string productName in printerList)
            {
              string pchannel;

              pchannel = RegistryAccessor.GetValue(Path.Combine((string)registryPaths["PRINTCHANNELS"], productName), "GLOSSY");
              if (pchannel != null && pchannel != "" && pchannel != "0")
              {
                glossyHT[ProductTranslator.Instance.ProductLookup(productName)] = pchannel;
              }

              pchannel = RegistryAccessor.GetValue(Path.Combine((string)registryPaths["PRINTCHANNELS"], productName), "MATTE");
              if (pchannel != null && pchannel != "" && pchannel != "0")
              {
                matteHT[ProductTranslator.Instance.ProductLookup(productName)] = pchannel;
              }

              pchannel = RegistryAccessor.GetValue(Path.Combine((string)registryPaths["PRINTCHANNELS"], productName), "GLOSSY_WITH_BORDER");
              if (pchannel != null && pchannel != "" && pchannel != "0")
              {
                glossyWBHT[ProductTranslator.Instance.ProductLookup(productName)] = pchannel;
              }

              pchannel = RegistryAccessor.GetValue(Path.Combine((string)registryPaths["PRINTCHANNELS"], productName), "MATTE_WITH_BORDER");
              if (pchannel != null && pchannel != "" && pchannel != "0")
              {
                matteWBHT[ProductTranslator.Instance.ProductLookup(productName)] = pchannel;
              }
            }

            // A finish group is added only when at least one product has a channel for that
            // finish, so an empty group is never written.
            if (glossyHT.Count > 0)
              SysConfigHashtable["PrintChannelValues\\Glossy"] = glossyHT;
            if (matteHT.Count > 0)
              SysConfigHashtable["PrintChannelValues\\Matte"] = matteHT;
            if (glossyWBHT.Count > 0)
              SysConfigHashtable["PrintChannelValues\\Glossy_WhiteBorder"] = glossyWBHT;
            if (matteWBHT.Count > 0)
              SysConfigHashtable["PrintChannelValues\\Matte_WhiteBorder"] = matteWBHT;
          }
        }

        if (_debug)
        {
          Console.WriteLine("Done Populating PrintChannel Values");
        }
      }
      catch (Exception)
      {
        if (_debug)
          Console.WriteLine("Could not save PrintChannel Values");
      }

      // Check for Printer enablers
      try
      {
       // With no printer enabled the basic settings are dropped; otherwise the two limits merge
       // into the larger one. For example, LabPrintLimit "50" and ThermalPrintLimit "20" give
       // PrintLimit 50, stored as an int. A missing limit counts as 0. A non-numeric limit makes
       // Int32.Parse throw and leaves both original keys in place.
       if (!smallFormatEnabled && !largeFormatEnabled && !labEnabled && SysConfigHashtable.Contains("BasicSettingsValues"))
          SysConfigHashtable.Remove("BasicSettingsValues");          
        else
        {
          System.Collections.Hashtable BasicSettingsHashtable = 
            SysConfigHashtable["BasicSettingsValues"] as System.Collections.Hashtable;
          if (BasicSettingsHashtable != null)
          {
            string labValue = BasicSettingsHashtable["LabPrintLimit"] as string;
            string msfValue = BasicSettingsHashtable["ThermalPrintLimit"] as string;

            int lab = labValue == null ? 0 : Int32.Parse(labValue);
            int msf = msfValue == null ? 0 : Int32.Parse(msfValue);

            int printLimit = lab > msf ? lab : msf;

            BasicSettingsHashtable.Remove("LabPrintLimit");
            BasicSettingsHashtable.Remove("ThermalPrintLimit");

            BasicSettingsHashtable["PrintLimit"] = printLimit;
          }
        }

        if (_debug)
        {
          Console.WriteLine("Done Populating print limits");
        }
      }
      catch (Exception)
      {
        if (_debug)
          Console.WriteLine("Could not save print limit values");
      }

      // Remove gamma settings that came through from 8XXX and 8100/8800
      try
      {
        // The 8100 group is checked first. If it exists, the 8800 group is not examined and stays
        // in the output.
        Hashtable ht = SysConfigHashtable["GlobalColorAdjustSettings\\8100"] as System.Collections.Hashtable;
        if (ht != null)
        {
          // if the converter is a MW converter it will have copied both 8100 and 8xxxlp settings,
          // in which case we remove the 8100 settings and the converter will have copied the 8xxxlp
          SysConfigHashtable.Remove("GlobalColorAdjustSettings\\8100");   // remove this setting parsed from the registry
        }
        else
        {
          // 8812/8810 converter
          ht = SysConfigHashtable["GlobalColorAdjustSettings\\8800"] as System.Collections.Hashtable;
          if (ht != null)
          {
            // the converter only copied 8100 settings for KPR, so we remove the 8800 settings
            // and insert the 8100 settings that were copied into the 8xxxlp settings
            SysConfigHashtable.Remove("GlobalColorAdjustSettings\\8800");
          }
        }

        // Whichever group was found is stored as the 8XXXLP group, replacing any 8XXXLP group read
        // from the registry. If neither group exists, 8XXXLP is left as it was.
        if (ht != null)
        {
          SysConfigHashtable["GlobalColorAdjustSettings\\8XXXLP"] = ht;
        }

        if (_debug)
        {
          Console.WriteLine("Done Populating Global Color Adjust Values");
        }
      }
      catch (Exception)
      {
        if (_debug)
          Console.WriteLine("Could not Save Global Color Adjust Values");
      }

      try
      {
        System.Collections.Hashtable LanguageHashtable = SysConfigHashtable["Localization\\Language"] as System.Collections.Hashtable;
        if (LanguageHashtable != null)
        {
          // in 1.2.5 we don't need to handle Japanese, so replace this with US English
          string value = LanguageHashtable["Primary Language"] as string;
          // Only an exact, case-sensitive match of "Japanese" is replaced; other values and
          // missing entries are left unchanged.
          if (value != null && value == "Japanese")
            LanguageHashtable["Primary Language"] = "English - US";

          value = LanguageHashtable["Secondary Language"] as string;
          if (value != null && value == "Japanese")
            LanguageHashtable["Secondary Language"] = "English - US";

          value = LanguageHashtable["Current Language"] as string;
          if (value != null && value == "Japanese")
            LanguageHashtable["Current Language"] = "English - US";
        }

        if (_debug)
        {
          Console.WriteLine("Done Populating Language Values");
        }
      }
      catch (Exception)
      {
        if (_debug)
          Console.WriteLine("Could not save language settings");
      }


      // need to convert our pricing settings to current settings
      try
      {
        System.Collections.Hashtable PricingSettingsHashtable = SysConfigHashtable["PricingSettingsValues"] as System.Collections.Hashtable;
        if (PricingSettingsHashtable != null)
        {
          string strCurrency = PricingSettingsHashtable["Currency"] as string;
          if (strCurrency != null)
          {
            // The numeric code becomes a name through CurrencyLUT. For example, "6" gives
            // "pounds-sterling", while "9" (yen) and "25" (out of range) both give "dollars".
            // UnitPriceCurrency below follows the same rule.
            if (Int32.Parse(strCurrency) >= CurrencyLUT.Length)
              strCurrency = "0"; // dollars

            if (CurrencyLUT[Int32.Parse(strCurrency)] == "yen")
              strCurrency = "0"; // dollars

            PricingSettingsHashtable["Currency"] = CurrencyLUT[Int32.Parse(strCurrency)];
          }

          strCurrency = PricingSettingsHashtable["UnitPriceCurrency"] as string;
          if (strCurrency != null)
          {
            if (Int32.Parse(strCurrency) >= CurrencyLUT.Length)
              strCurrency = "0"; // dollars

            if (CurrencyLUT[Int32.Parse(strCurrency)] == "yen")
              strCurrency = "0"; // dollars

            PricingSettingsHashtable["UnitPriceCurrency"] = CurrencyLUT[Int32.Parse(strCurrency)];
          }
        }


        if (_debug)
        {
          Console.WriteLine("Done Populating Pricing Values");
        }
      }
      catch (Exception)
      {
        if (_debug)
          Console.WriteLine("Could not Save System Pricing settings");
      }


      // need to handle PhotoID product and size settings
      try
      {
        // The PhotoID type follows the enabled printers. Small format or lab selects
        // SmallFormatThermal; otherwise large format selects LargeFormatThermal; otherwise the
        // type stays None.
        ProductTranslator.PhotoIDTypes type = ProductTranslator.PhotoIDTypes.None;
        if (smallFormatEnabled || labEnabled)
          type = ProductTranslator.PhotoIDTypes.SmallFormatThermal;
        else if (largeFormatEnabled)
          type = ProductTranslator.PhotoIDTypes.LargeFormatThermal;

        System.Collections.Hashtable ThermalSettingsHashtable = SysConfigHashtable["ThermalSettingsValues"] as System.Collections.Hashtable;
        if (ThermalSettingsHashtable != null )
        {
          // The three standard size entries are replaced by their ProductLookup names.
          string sizeValue = ThermalSettingsHashtable["PrintProductsStandardSizeDefault"] as string;
          if (sizeValue != null)
            ThermalSettingsHashtable["PrintProductsStandardSizeDefault"] = ProductTranslator.Instance.ProductLookup(sizeValue);

          sizeValue = ThermalSettingsHashtable["PrintProductsStandardSizeFavorite1"] as string;
          if (sizeValue != null)
            ThermalSettingsHashtable["PrintProductsStandardSizeFavorite1"] = ProductTranslator.Instance.ProductLookup(sizeValue);

          sizeValue = ThermalSettingsHashtable["PrintProductsStandardSizeFavorite2"] as string;
          if (sizeValue != null)
            ThermalSettingsHashtable["PrintProductsStandardSizeFavorite2"] = ProductTranslator.Instance.ProductLookup(sizeValue);

          string strPhotoIDValue = ThermalSettingsHashtable["PhotoIDDefaultSize"] as string;
          string strPhotoIDLargeValue = ThermalSettingsHashtable["PhotoIDLargeDefaultSize"] as string;

          // Only the source entry that matches the type is translated into
          // PrintProductsPhotoIDSizeDefault, and with type None neither is. Both source entries
          // are removed afterwards in every case.
          if (type == ProductTranslator.PhotoIDTypes.SmallFormatThermal)
          {
            if (strPhotoIDValue != null)
              ThermalSettingsHashtable["PrintProductsPhotoIDSizeDefault"] = ProductTranslator.Instance.PhotoIDLookup(strPhotoIDValue, type);
          }
          else if (type == ProductTranslator.PhotoIDTypes.LargeFormatThermal)
          {
            if (strPhotoIDLargeValue != null)
              ThermalSettingsHashtable["PrintProductsPhotoIDSizeDefault"] = ProductTranslator.Instance.PhotoIDLookup(strPhotoIDLargeValue, type);
          }

          if (strPhotoIDValue != null)
            ThermalSettingsHashtable.Remove("PhotoIDDefaultSize");
          if (strPhotoIDLargeValue != null)
            ThermalSettingsHashtable.Remove("PhotoIDLargeDefaultSize");

          // The head size gets a percent sign appended, so "80" becomes "80%".
          string headSize = ThermalSettingsHashtable["PrintProductsPhotoIDHeadSize"] as string;
          if (headSize != null)
            ThermalSettingsHashtable["PrintProductsPhotoIDHeadSize"] = headSize + "%";
        }

        if (_debug)
        {
          Console.WriteLine("Done Populating PhotoID Values");
        }
      }
      catch
      {
        if (_debug)
          Console.WriteLine("No PhotoID settings saved");
      }
     
      // need to handle Lab options
      System.Collections.Hashtable LabSettingsHashtable = SysConfigHashtable["LabSettingsValues"] as System.Collections.Hashtable;
      try
      {
        if (LabSettingsHashtable != null)
        {
          // get product names lookup
          string value = LabSettingsHashtable["PrintProductsStandardSizeDefault"] as string;
          if (value != null)
            LabSettingsHashtable["PrintProductsStandardSizeDefault"] = ProductTranslator.Instance.ProductLookup(value);

          value = LabSettingsHashtable["PrintProductsStandardSizeFavorite1"] as string;
          if (value != null)
            LabSettingsHashtable["PrintProductsStandardSizeFavorite1"] = ProductTranslator.Instance.ProductLookup(value);

          value = LabSettingsHashtable["PrintProductsStandardSizeFavorite2"] as string;
          if (value != null)
            LabSettingsHashtable["PrintProductsStandardSizeFavorite2"] = ProductTranslator.Instance.ProductLookup(value);

          value = LabSettingsHashtable["PrintProductsPhotoIDSizeDefault"] as string;
          // Lab PhotoID sizes are always translated with the SmallFormatThermal type, whichever
          // printers are enabled.
          if (value != null)
            LabSettingsHashtable["PrintProductsPhotoIDSizeDefault"] = ProductTranslator.Instance.PhotoIDLookup(value, ProductTranslator.PhotoIDTypes.SmallFormatThermal);

          // need to adjust batch enlargement settings from the the current vanilla values of true/false to Lab/Thermal
          value = LabSettingsHashtable["PrintProductsStandardBatchEnlargement"] as string;
          if (value != null)
          {
            // "true" in any letter case becomes "Thermal", and any other value becomes "Lab".
            if (value.ToLower().Equals("true"))
              value = "Thermal";
            else
              value = "Lab";

            LabSettingsHashtable["PrintProductsStandardBatchEnlargement"] = value;
          }

          // need to add a percentage sign to the head size number
          string headSize = LabSettingsHashtable["PrintProductsPhotoIDHeadSize"] as string;
          if (headSize != null)
            LabSettingsHashtable["PrintProductsPhotoIDHeadSize"] = headSize + "%";

          // need to look up the strings and render the vanilla numbers
          value = LabSettingsHashtable["LabOptionTypeOfService"] as string;
          if (value != null)
          {
            if (_typeOfService == null)
              LabSettingsHashtable.Remove("LabOptionTypeOfService");
            else
              LabSettingsHashtable["LabOptionTypeOfService"] = _typeOfService[Int32.Parse(value)];
          }

          value = LabSettingsHashtable["LabOptionOrderRelease"] as string;
          if (value != null)
          {
            if (_orderRelease == null)
                LabSettingsHashtable.Remove("LabOptionOrderRelease");
            else
                LabSettingsHashtable["LabOptionOrderRelease"] = _orderRelease[Int32.Parse(value)];
          }


          value = LabSettingsHashtable["LabOptionPrintFinish"] as string;
          if (value != null)
          {
            if (_printFinish == null)
                LabSettingsHashtable.Remove("LabOptionPrintFinish");
            else
                LabSettingsHashtable["LabOptionPrintFinish"] = _printFinish[Int32.Parse(value)];
          }

          value = LabSettingsHashtable["LabOptionWhiteBorder"] as string;
          if (value != null)
          {
            if (_whiteBorder == null)
                LabSettingsHashtable.Remove("LabOptionWhiteBorder");
            else
                LabSettingsHashtable["LabOptionWhiteBorder"] = _whiteBorder[Int32.Parse(value)];
          }
        }
      }
      catch (Exception)
      {
        if (_debug)
          Console.WriteLine("Lab Settings could not be saved");
      }

      // need to convert True and False settings to True and False to match the vanilla values
      try
      {
        string value = LabSettingsHashtable["CustInfoFirstNameRequired"] as string;
        if (value != null)
          LabSettingsHashtable["CustInfoFirstNameRequired"] = value.ToLower().Equals("true") ? "False" : "True";

        value = LabSettingsHashtable["CustInfoLastNameReqired"] as string;
        if (value != null)
          LabSettingsHashtable["CustInfoLastNameReqired"] = value.ToLower().Equals("true") ? "False" : "True";

        value = LabSettingsHashtable["CustInfoStreet1Required"] as string;
        if (value != null)
          LabSettingsHashtable["CustInfoStreet1Required"] = value.ToLower().Equals("true") ? "False" : "True";

        value = LabSettingsHashtable["CustInfoStreet2Required"] as string;
        if (value != null)
          LabSettingsHashtable["CustInfoStreet2Required"] = value.ToLower().Equals("true") ? "False" : "True";

        value = LabSettingsHashtable["CustInfoCityRequired"] as string;
        if (value != null)
          LabSettingsHashtable["CustInfoCityRequired"] = value.ToLower().Equals("true") ? "False" : "True";

        value = LabSettingsHashtable["CustInfoStateRequired"] as string;
        if (value != null)
          LabSettingsHashtable["CustInfoStateRequired"] = value.ToLower().Equals("true") ? "False" : "True";

        value = LabSettingsHashtable["CustInfoZipRequired"] as string;
        if (value != null)
          LabSettingsHashtable["CustInfoZipRequired"] = value.ToLower().Equals("true") ? "False" : "True";

        value = LabSettingsHashtable["CustInfoEmailRequired"] as string;
        if (value != null)
          LabSettingsHashtable["CustInfoEmailRequired"] = value.ToLower().Equals("true") ? "False" : "True";
      }
      catch
      {
        if (_debug)
          Console.WriteLine("Could not save Customer Input Settings");
      }

      // need to massage the Picture Exchange settings
      try
      {
        System.Collections.Hashtable folderDeviceHashtable = SysConfigHashtable["FileFolderCaptureDeviceValues"] as System.Collections.Hashtable;
        if (folderDeviceHashtable != null)
        {
          // Semicolons are removed and a trailing backslash is appended, so "Photos;" becomes
          // "Photos\". A drive letter such as "E;" becomes "E".
          string folderNameValue = folderDeviceHashtable["FileFolderNames"] as string;
          if (folderNameValue != null)
            folderDeviceHashtable["FileFolderNames"] = folderNameValue.Replace(";", "") + @"\";

          string driveLetterValue = folderDeviceHashtable["DriveLetter"] as string;
          if (driveLetterValue != null)
            folderDeviceHashtable["DriveLetter"] = driveLetterValue.Replace(";", "");
        }
      }
      catch
      {
        if (_debug)
          Console.WriteLine("Could not save Picture Exchange Settings");
      }

      // need to massage the settings for index prints
      try
      {
        System.Collections.Hashtable printSettings = SysConfigHashtable["PictureCDSettings\\IndexPrint"] as System.Collections.Hashtable;
        if (printSettings != null)
        {
          string value = printSettings["MakeIndexPrint"] as string;

          // The comparison ignores case: "YES" gives "Yes", "no" gives "No", and any other text
          // gives "Ask".
          if (value.ToLower().Equals("yes"))
            value = "Yes";
          else if (value.ToLower().Equals("no"))
            value = "No";
          else
            value = "Ask";

          printSettings["MakeIndexPrint"] = value;
        }
      }
      catch
      {
        if (_debug)
          Console.WriteLine("Could not save Picture CD Settings");
      }

      // need to map the ActivePaymentModes to what 1.3.5 expects
      // this will only be necessary when the G3 is set to active modes instead of all
      // and when the mode set differ in the two platforms
      try
      {
        System.Collections.Hashtable printSettings = SysConfigHashtable["PubPayProcessing\\ActivePaymentModes"] as System.Collections.Hashtable;
        // Moves the CreditCard value to the Credit key. A table without CreditCard is left
        // unchanged.
        if (printSettings != null && printSettings.ContainsKey("CreditCard"))
        {
          printSettings["Credit"] = printSettings["CreditCard"];
          printSettings.Remove("CreditCard");
        }
      }
      catch
      {
        if (_debug)
          Console.WriteLine("Could not save active payment settings");
      }

      // need to convert the Crib settings
      try
      {
        Hashtable cribHashtable = SysConfigHashtable["CribService\\Settings"] as System.Collections.Hashtable;
        if (cribHashtable != null )
        {
          string enabledSetting = cribHashtable["EnableNewOrders"] as string;
          // Only an EnableNewOrders value of "true" in any case adds the ViewImportQueue group
          // with Enabled set to "true". The Crib group itself stays in the output.
          if (enabledSetting != null && enabledSetting.ToLower().Equals("true"))
          {
            Hashtable newHashtable = new Hashtable();
            newHashtable["Enabled"] = "true";

            SysConfigHashtable["OrderManSettingsValues\\ViewImportQueue"] = newHashtable;
          }
        }
      }
      catch
      {
        if (_debug)
          Console.WriteLine("Could not save Crib settings");
      }


      // need to handle Imaging Tool settings
      try
      {
        Hashtable ImagingPrefHash = new System.Collections.Hashtable();

        string value = "None";
        // Reads the current user mode name and then the two flags under that mode's key. "Apply
        // SBA" equal to "1" gives "SBA"; otherwise "Apply SBAX" equal to "1" gives "KPT";
        // otherwise the result is "None". When both flags are set, SBA wins.
        string strMode = RegistryAccessor.GetValue(@"Setup\UserModes_Runtime", "currentMode");

        string runTimeModeKey = System.IO.Path.Combine(@"Setup\UserModes_Runtime", strMode);

        string name = RegistryAccessor.GetValue(runTimeModeKey, "Apply SBA");

        if ( name != null && name == "1" )
          value = "SBA";
        else
        {
          value = "None";

          name = RegistryAccessor.GetValue(runTimeModeKey, "Apply SBAX");

          if (name != null && name == "1")
            value = "KPT";
        }

        ImagingPrefHash["OnRampEnhanceMode"] = value;

        // This group replaces any ImagingPrefSettings read from the registry, so OnRampEnhanceMode
        // is its only entry.
        SysConfigHashtable["ImagingPrefSettings"] = ImagingPrefHash;
      }
      catch (Exception)
      {
        if (_debug)
          Console.WriteLine("Could not save Imaging Preferences");
      }


      // Save our data
      try
      {
        // A failure here is the only failure after parsing that yields an error document, and
        // product codes are then not converted.
        XmlSupport.Initialize(XmlSupport.FileTypes.SysConfig, _settingsDestFilename);
        XmlSupport.Save(SysConfigHashtable, _settingsDestFilename);
      }
      catch (Exception)
      {
        if (_debug)
          Console.WriteLine("Could not save System Configuration File");

        return ConversionSupport.createErrorDoc("Exception Thrown", "Exception Thrown in ConvertSystemSettings.  Could not complete settings conversion.");

      }


      try
      {
        ConvertProductCodes();
      }
      catch (Exception)
      {
        if (_debug)
          Console.WriteLine("Could not save out product codes");      
      }

      return null;
    }

    /// <summary>
    /// Writes the lab product codes for the first enabled lab enabler. The output has one top-level
    /// key, that enabler's destination path, which maps translated product names to codes. Nothing
    /// is written when the filename is null, no lab enabler is enabled, the destination is
    /// "MasterWorld", or no paper has a usable code.
    /// </summary>
    private void ConvertProductCodes()
    {
      Hashtable productCodeHashtable = Hashtable.Synchronized(new Hashtable());

      if (_productCodesFilename == null)
        return;

      string destinationPath = null;
      // get the first lab enabler and use the destination path for it.
      // if no lab enabler are found we return
      string[] labEnablerList= EnablerListConverter.Instance.getListOfLabEnablers();
      // Enablers are checked in list order, and the first enabled one supplies the destination.
      foreach (string enabler in labEnablerList)
      {
        if (EnablerListConverter.Instance.isEnabled(enabler))
        {
           destinationPath = EnablerListConverter.Instance.getDestination(enabler);
           break;
        }
      }

      if (destinationPath == null || destinationPath.Equals("MasterWorld"))
        return;


      Hashtable PaperHT = Hashtable.Synchronized(new Hashtable());

      string[] printArray;
      printArray = RegistryAccessor.GetSubKeyNames((string)registryPaths["LABPRODUCTCODES"]);

      if (printArray != null && printArray.Length > 0)
      {
        foreach (string paperName in printArray)
        {
          string value;

          value = RegistryAccessor.GetValue(Path.Combine((string)registryPaths["LABPRODUCTCODES"], paperName), "ENLG_SIZE_PROD_CODE");
          // A paper is kept only when it has a non-empty code and its size name translates to a
          // non-empty product name. For example, a code "123" whose size name translates to P adds
          // P mapped to "123". Papers that translate to the same name keep the later code.
          if (value != null && value != "")
          {
            string productName = RegistryAccessor.GetValue(Path.Combine((string)registryPaths["LABPRODUCTCODES"], paperName), "ENLG_SIZE_NAME");
            string newProductName = ProductTranslator.Instance.ProductLookup(productName);

            if ( productName != null && productName != "" && newProductName != null && newProductName != "" )
              PaperHT[ProductTranslator.Instance.ProductLookup(productName)] = value;
          }
        }
      }
      if (PaperHT.Count > 0)
        productCodeHashtable[destinationPath] = PaperHT;

      if (productCodeHashtable.Count > 0)
      {
        XmlSupport.Initialize(XmlSupport.FileTypes.ProductCodeList, _productCodesFilename);
        XmlSupport.Save(productCodeHashtable, _productCodesFilename);
      }
    }

    private void InitRegistrySettingLocations(System.Xml.XmlNode G3SettingsNode)
    {
      // Each SettingNames element becomes one group under its Key attribute, and a later group
      // with the same Key replaces an earlier one. Each child node maps its Value attribute to a
      // G3setting built from G3Value, the resolved RegistryPath and the optional ValueType. Groups
      // without children are not added.
      foreach (XmlNode node in G3SettingsNode.SelectNodes("SettingNames"))
      {
        Hashtable innerHash = new Hashtable();

        foreach (XmlNode node2 in node.ChildNodes)
        {
          string value = node2.Attributes["Value"].Value;
          string G3Value = node2.Attributes["G3Value"].Value;
          string registryPath = node2.Attributes["RegistryPath"].Value;
          if (registryPath != null && registryPath.Length > 0)
          {
            // A RegistryPath of "A,B" resolves each part through registryPaths, uses unknown names
            // literally and joins the two with Path.Combine. Only the first two parts are used, so
            // a third part is ignored.
            string[] pathParts = registryPath.Split(',');
            if (pathParts.Length > 1)
            {
              string path1 = (string)(registryPaths.ContainsKey(pathParts[0]) ? registryPaths[pathParts[0]] : pathParts[0]);
              string path2 = (string)(registryPaths.ContainsKey(pathParts[1]) ? registryPaths[pathParts[1]] : pathParts[1]);
              registryPath = Path.Combine(path1, path2);
            }
            else
            {
              registryPath = (string)(registryPaths.ContainsKey(pathParts[0]) ? registryPaths[pathParts[0]] : pathParts[0]);
            }
          }

          if (node2.Attributes["ValueType"] != null)
            innerHash[value] = new G3setting(G3Value, registryPath, node2.Attributes["ValueType"].Value);
          else
            innerHash[value] = new G3setting(G3Value, registryPath);
        }

        if (innerHash.Count > 0)
          settingNames[node.Attributes["Key"].Value] = innerHash;
      }

    }



    /// <summary>
    /// From a hashtable of XML name value pairs that we want, we get our settings data from the registry.
    /// Each setting has a name of the appropriately nested G3 setting name, and converted to a C1 setting name,
    /// along with a registry path the setting is present in.  We walk the ht_setting parameter passed in and extract
    /// the setting and insert it in the ht_config parameter passed in, and in the end we have converted the registry settings to
    /// vanilla xml keyvaluepair settings.
    /// </summary>
    /// <param name="ht_setting">A hashtable of key / value pairs where each key is the string name of a setting, and the
    /// each value is either another hashtable with more settings, or an instance of class G3setting.  This class has the
    /// name of how the setting is named in G3, the registry path that the setting is located in, and the type of the setting value.</param>
    /// <param name="ht_config">A hashtable of key / value pairs where each key is the names we will retrieve out of the ht_setting parameter
    /// that the setting is currently known by in G3, and the value will be a hashtable of the same making a multiple level hash of hashes.</param>
    private void ParseSettings(Hashtable ht_setting, Hashtable ht_config)
    {
      // Holding SyncRoot blocks other code that locks the same root from changing the table during
      // the walk. Nested Hashtables are walked recursively, and each produces a matching output
      // table only when it yields at least one value, so empty groups never appear.
      lock (ht_setting.SyncRoot)
      {
        foreach (object o in ht_setting.Keys)
        {
          string key = o as string;
          if (key != null)
          {
            object obj = ht_setting[key];
            if (obj is Hashtable)
            {
              // Nested output tables are synchronized wrappers, like the print channel tables.
              Hashtable ht_temp = Hashtable.Synchronized(new Hashtable());
              ParseSettings(obj as Hashtable, ht_temp);

              if (ht_temp.Count > 0)
                ht_config[key] = ht_temp;
            }
            else
            {
              G3setting setting = obj as G3setting;
              if (setting != null)
              {
                // Keys that are not strings, and values that are neither Hashtable nor G3setting,
                // are skipped. A null or empty registry value stores nothing.
                string settingValue = RegistryAccessor.GetValue(setting.Path, setting.Name);

                if (settingValue != null && settingValue != "")
                {
                  // A "boolean" value becomes "True" for "1" or "true" in any case and "False"
                  // otherwise; a "non-zero" value of "0" is dropped. For example, a boolean read
                  // as "0" is stored as "False", while a non-zero read as "0" is not stored at
                  // all.
                  if (setting.Type.Equals("boolean"))
                    settingValue = (settingValue == "1" || settingValue.ToLower() == "true") ? "True" : "False";
                  else if ( setting.Type.Equals("non-zero") && settingValue == "0")
                    settingValue = null;

                  if (settingValue != null && settingValue != "")
                    ht_config[key] = settingValue;
                }
              }
            }
          }
        }
      }
    }


  }
}
