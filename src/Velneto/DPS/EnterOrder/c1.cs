using System;
using System.Collections;
using System.Collections.Generic;


using OLD_BusinessObjects = Velneto.RetailPlatform.BusinessObjects;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;

using Velneto.PM.AppObjects;

using Velneto.DPS.AppObjects;
using System.Linq;

namespace Velneto.DPS.EnterOrder
{
	/// <summary>
	/// This interface is implemented by the page that wants to supply the
	/// specific picture package.
	/// </summary>
	public interface IPicturePackage
	{
		/// <summary>
		/// Method to get the pakage names from configuration files.
		/// </summary>
		/// <param name="packageMapIndex">Index for the mapped package to get.
		/// Using this value as an ordinal position, search the package map for the packages index. Example:
		/// The base index for this call is 0, returned packages should be sorted based on the index found in the map file.
		/// 
		///		Expected Order   CopySetupPackageIndex	PackageMapFile
		///			1						0							0192
		///			2						1							0193
		///			3						2							0199
		///			4						3							0200
		///		
		///	Not all packages will have an entry in the map file, example packages 0194, 0195, 0196, 0197, 0198 do not
		/// 	have corresponding entries in the map file, therefor my method will not supply these lines.  It is expected
		///	that your calling program will write each returned value to a drop down UI item similiar to the one in the
		///	DPS application, so it's up to your program to decide which packages are required or not and use the
		///	methods accordingly.
		/// </param>
		/// <param name="packageName">results of call as a Picture Package name. format is:
		///    "NNNN MMMMM", where NNNN is the four digit code ("0192", for example) and MMMM is the descriptive name.
		///		For example, for PP 0192, 2.5x3.5 Prints, the string will be "0192 2.5x3.5 Prints".</param>
		/// <returns>True if method is successful in retrieving the package name</returns>
		bool GetPackageName(int packageMapIndex, out string packageName);

		/// <summary>
		/// Method to retrieve the picture package values for a given picture package.
		/// </summary>
		/// <param name="packageName">Picture Package name.
		///    format is: "NNNN MMMM", where NNNN is the four digit code ("0192", for example) and MMMM is the descriptive name.
		///		For example, for PP 0192, 2.5x3.5 Prints, the string will be: "0192 2.5x3.5 Prints".</param>
		/// <returns>Hashtable of picture package values keyed by the package value names.  Null or zero length Hashtable
		/// if method doesn't find picture package values</returns>
		Hashtable GetPicturePackageValues(string packageName);

		///<summary>
		/// Method to retrieve the picture package values for a given picture package index.
		/// The indexes are assigned to the package map file.  These values are ordinal values, therefor only
		/// the pacakges supplied in the map file are guaranteed to have a result from this method.
		/// </summary>
		/// <remarks>
		/// See map file structure in method GetPackageNameListCountAndHashTables.
		/// The indexes for the mapped packages are zero based index.
		/// </remarks>
		/// <param name="packageMapIndex">Ordinal value of the picture package to retrieve.
		///  The 1st mapped package in the package map file uses an ordinal value of zero,
		/// the index value for mapped values appear on the right-hand side of the map key value pair.</param>
		/// <returns>Hashtable of picture package values keyed by the package value names.  Null or zero length Hashtable
		/// if method doesn't find picture package values.</returns>
		Hashtable GetPicturePackageValues(int packageMapIndex);

		/// <summary>
		/// This method will return the package names for the configuration.  If the package map file is available, then 
		/// it will use this and find all the package names referenced in the package map.  If the package map file isn't 
		/// available, then it will try to find a default map of package names (DefaultPackageMap).  If a default package map 
		/// is not found, then it will throw an exception.
		/// </summary>
		/// <returns>List of package names.</returns>
		string[] PackageNames { get; }
	}

  /// <summary>
  /// This is a concrete implementation for the IPicturePackage interface specific to DPS.
  /// </summary>
  public class PicturePackageConfig : IPicturePackage
	{
    #region Members
    static bool _mapFileExists;

    Hashtable _packageValues;
    #endregion

    #region Constructors     
    public PicturePackageConfig()
    {
      _packageValues = new Hashtable();
      _mapFileExists = Cfg.KeyExists(_CFG_MAP_FILE);
    }
    #endregion

    #region Public Method

    /// <summary>
    /// Method to get the packages for this application.
    /// </summary>
    /// <param name="packageMapIndex">Index for which mapped package to returning, 0 based indexes.
    /// This is the index into the picture package map file, as shown below:
    /// Example:  The base index for this call is 0, returned packages will be:
    /// 
    /// Index to map file	Package Map File			Returned Package Names
    /// (0 based indexes)
    /// 
    /// 0									11192					1192 2.5x3.5 Prints
    /// 1									11193					1193 Print and Borderless Card
    /// 2									11199					1199 X-Large Poster
    /// 3									11200					1200 8x12 2-up 2.5x3.5 Borderless Print
    /// 7									11202					1202 Borderless Card
    /// 8									11203					1203 X-Large Poster
    /// 
    /// </param>
    /// <param name="packageName">Package name as written in the configuration folders.</param>
    /// <returns>Method returns a flag indicating if the package name was retrieved.</returns>
    public bool GetPackageName(int packageMapIndex, out string packageName)
    {
      packageName = null;
      string key;

      bool bKeyFound = GetPackageKey(packageMapIndex, out key);

      bool bPackagenameFound = false;
      if (bKeyFound)
      {
        // Verify the key found is valid.
        bPackagenameFound = Cfg.KeyExists(key);
        if (bPackagenameFound)
        {
          packageName = ExtractPackageNameFromMapKey(key);
        }
      }

      if (!bKeyFound || !bPackagenameFound)
      {
        packageName = null;
      }

      return bPackagenameFound;
    }

    /// <summary>
    /// Method to retrieve the Hashtable of picture package values for the given package name.
    /// </summary>
    /// <param name="packageName">Package name as written in configuration.</param>
    /// <returns>Hastable of key value pairs correponding to the determined picture package.</returns>
    public Hashtable GetPicturePackageValues(string packageName)
    {
      string packageKey = null;
      if (!FindPackageKeyGivenName(packageName, out packageKey))
      {
        // The package name was not found.
        return null;
      }

      return GetPicturePackageValuesUsingKey(packageKey);
    }

    /// <summary>
    /// Method to retrieve the picture package values for the given ordinal package index into the 
    /// picture package map file.
    /// 
    /// The 1st mapped package in the package map file uses an ordinal value of zero,
    /// the index value for mapped values appear on the right-hand side of the map key value pair.
    /// into the picture package value ar
    /// </summary>
    /// <param name="packageMapIndex">Package index in map file (order ordinal value).</param>
    /// <returns>Hastable of picture packages which matches the ordinal package index from the map file.</returns>
    public Hashtable GetPicturePackageValues(int packageMapIndex)
    {
      string packageKey;

      if (GetPackageKey(packageMapIndex, out packageKey))
      {
        return GetPicturePackageValuesUsingKey(packageKey);
      }
      else
      {
        return null;
      }
    }

    /// <summary>
    /// Method to retrieve a flag indicating if the picture package map file was found.
    /// </summary>
    public bool IsMapFileFound
    {
      get
      {
        return _mapFileExists;
      }
    }

    /// <summary>
    /// This method will return the package names for the configuration.  If the package map file is available, then 
    /// it will use this and find all the package names referenced in the package map.  If the package map file isn't 
    /// available, then it will try to find a default map of package names (DefaultPackageMap).  If a default package map 
    /// is not found, then it will throw an exception.
    /// </summary>
    /// <returns>List of package names.</returns>
    public string[] PackageNames
    {
      get
      {
        ArrayList pkgNames = null;

        if (IsMapFileFound)
        {
          if (Cfg.KeyExists(_CFG_MAP_KEY))
          {
            pkgNames = GetSortedPackageNames(_CFG_MAP_KEY);
          }
        }
        else if (Cfg.KeyExists(_CFG_DEFAULT_MAP_KEY))
        {
          pkgNames = GetSortedPackageNames(_CFG_DEFAULT_MAP_KEY);
        }
        else
        {
          throw new Exception("Not able to find any picture package names.");
        }

        string[] rcList = new string[pkgNames.Count];
        pkgNames.CopyTo(rcList);

        return rcList;
      }
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// This method will parse the given package map key, extract and return the 
    /// name of the package being referenced.
    /// </summary>
    /// <param name="packageMapKey">Package map key (eg: PPLibraryMap\PPLibrary\Map\0).</param>
    /// <returns>Name of the package (eg: 0192 2.5x3.5 Prints).</returns>
    private string ExtractPackageNameFromMapKey(string packageMapKey)
    {
      string[] keyParts = packageMapKey.Split('\\');
      return keyParts[keyParts.GetUpperBound(0)];
    }

    /// <summary>
    /// This method will find the config key of package information given the package name.
    /// the match is case insensitive.
    /// </summary>
    /// <param name="packageName">Name of the package to use.</param>
    /// <param name="packageKey">[out] typedef string Key path of the given package name.</param>
    /// <returns>Flag indicating whether a valid key was found or not.</returns>
    private bool FindPackageKeyGivenName(string packageName, out string packageKey)
    {
      packageKey = null;

      if (0 < _packageValues.Count)
      {
        foreach (DictionaryEntry de in _packageValues)
        {
          int iCompare = string.Compare(ExtractPackageNameFromMapKey((string)de.Key), packageName, false);
          if (iCompare == 0)
          {
            packageKey = (string)de.Key;
            return true;
          }
        }
      }

      int numberOfPackages = this.PackageNames.Length;
      string mapKey = IsMapFileFound ? _CFG_MAP_KEY : _CFG_DEFAULT_MAP_KEY;
      foreach (string mapIndex in Cfg.GetValueNames(mapKey))
      {
        string comparePackageKey = Cfg.GetString(mapKey, mapIndex);
        int iCompare = string.Compare(ExtractPackageNameFromMapKey(comparePackageKey), packageName, false);
        if (iCompare == 0)
        {
          packageKey = comparePackageKey;
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// This method will recursively search the config branch and subbranches to the
    /// given root key and return all the combined config values.
    /// </summary>
    /// <param name="rootKey">The key used to start the search.</param>
    /// <param name="ht">[inout]Hashtable containing all name/value pairs found. If name already exists it will not be overwritten.</param>
    /// <returns>True if values are found,  false if error</returns>
    private bool GetPackageValues(string rootKey, ref Hashtable values)
    {
      bool bReturn = false;

      // Get the values at the root.
      bReturn = GetValues(rootKey, ref values);

      // Get the subkeys and recursively call this method for those.
      string[] subKeys;
      if (GetSubkeys(rootKey, out subKeys))
      {
        foreach (string subKey in subKeys)
        {
          string fullKey = rootKey + @"\" + subKey;
          if (GetPackageValues(fullKey, ref values))
          {
            if (!bReturn)
            {
              bReturn = true;
            }
          }
        }
      }

      return bReturn;
    }

    /// <summary>
    /// This method will return a key path given a picture package index, which points to the picture package mapping file.
    /// 
    /// Using all zero based indexes, starting with package map index 0, the 1st key path found in the map file looks like this:
    /// "PicturePackageMap/PackageMap/#". Where # = 0, for package map file index
    /// 
    /// The picture package map file contains a list of picture package mappings for this application, example:
    /// 
    ///		Map Index			Map Key //Name			Map Key //Value
    ///		  0						  0						 PicturePackageLibrary\PPLibrary\0192 2.5x3.5 Prints
    ///		  1						  1						 PicturePackageLibrary\PPLibrary\0193 Print and Borderless Card
    ///		  2						  2						 PicturePackageLibrary\PPLibrary\0199 X-Large Poster
    /// 
    /// If the map is not found, it will attempt to find a default picture package map.  The default map will basically supply all
    /// the package indexes form the start to the end of all the packages that are known for this application (as found in the reg file)
    /// 
    /// The default is used so the application will include all the packages.
    /// 
    /// When this method is called, it will return the key to the so called mapped value, which will be a key path similar to:
    /// 
    /// Search for the map file first:
    /// ------------------------------
    ///	"PicturePackageLibrary/PPLibrary/0193 Print and Borderless Card"
    /// when the target package map index = 1
    /// 
    /// Search for the default map file:
    /// --------------------------------
    ///	"PicturePackageLibrary/PPLibrary/11193"
    /// when the target package map index = 1
    /// 
    /// </summary>
    /// <remarks>
    /// The index value is a subkey name under the key package index subkey value \PackageMap.
    /// Each subkey value is placed in the 'name' position of the key value pair.
    /// The subkey path of PPLibrary\Map is used to retrieve the 'subkey values' of the subkey \PackageMap.
    /// The 'subkey value' is put in the 'value' position of the key value pair.
    /// </remarks>
    /// <param name="packageMapIndex">Index reference to the 'PackageMap' key in the map file.</param>
    /// <param name="packageKeyPath">Typedef string subkey path to the requested picture package in the map file.</param>
    /// <returns>True on success, false on failure.</returns>
    private bool GetPackageKey(int packageMapIndex, out string packageKeyPath)
    {
      packageKeyPath = null;
      if (!GetPackageKeyFromMapFile(packageMapIndex, out packageKeyPath))
      {
        GlobalEventLogger.GlobalLogger.LogEvent(_LOGGING_SOURCE, EventSeverity.Warning, EventCategory.Undefined,
          $"PicturePackageConfig . GetPackageKey --> Picture package mapping file ({_CFG_MAP_KEY}) is missing." +
          $" Using picture packages from the default map.");

        if (!GetPackageKeyFromDefaultMap(packageMapIndex, out packageKeyPath))
        {
          GlobalEventLogger.GlobalLogger.LogEvent(_LOGGING_SOURCE, EventSeverity.Warning, EventCategory.Undefined,
            $"PicturePackageConfig . GetPackageKey --> \nNo picture package config data found.");

          return false;
        }
      }

      return true;
    }

    private bool GetPackageKeyFromDefaultMap(int packageMapIndex, out string packageKeyPath)
    {
      packageKeyPath = null;
      bool bDefaultMapKeyFound = false;
      bDefaultMapKeyFound = Cfg.ValueExists(_CFG_DEFAULT_MAP_KEY, packageMapIndex.ToString());

      if (bDefaultMapKeyFound)
      {
        // Retrieve the key path value.
        packageKeyPath = Cfg.GetString(_CFG_DEFAULT_MAP_KEY, packageMapIndex.ToString());
      }

      return bDefaultMapKeyFound;
    }
    private bool GetPackageKeyFromMapFile(int packageMapIndex, out string packageKeyPath)
    {
      packageKeyPath = null;
      // Make sure the path to the map key exists.
      bool bMapExists = false;
      bool bKeyExists = false;

      bMapExists = IsMapFileFound;
      if (bMapExists)
      {
        bKeyExists = Cfg.ValueExists(_CFG_MAP_KEY, packageMapIndex.ToString());
        if (bKeyExists)
        {
          // Retrieve the key path.
          packageKeyPath = Cfg.GetString(_CFG_MAP_KEY, packageMapIndex.ToString());
        }
      }

      if (!bMapExists || !bKeyExists)
      {
        packageKeyPath = null;
      }

      return bKeyExists;
    }

    /// <summary>
    /// This method will return all the picture package values for a given package key.
    /// </summary>
    /// <param name="packageKey">Key to use to lookup all picture package values.</param>
    /// <returns>Hashtable of all picture package values.</returns>
    private Hashtable GetPicturePackageValuesUsingKey(string packageKey)
    {
      // Check the key indexer, to see if we already have this package loaded.
      if (_packageValues.ContainsKey(packageKey))
      {
        return (Hashtable)_packageValues[packageKey];
      }

      Hashtable ht = new Hashtable();

      if (!GetPackageValues(packageKey, ref ht))
      {
        // The package value was not found.
        ht = null;
      }

      ValidateSettingsForSource(ref ht);
      ValidateSettingsForCD(ref ht);
      _packageValues.Add(packageKey, ht);

      return ht;
    }

    /// <summary>
    /// Method to get a sorted list of the package keys in the map file, and then apply those to a list of package names
    /// given by the package name map.  This method essentially returns a sorted list of the package names referenced by
    /// the package map.
    /// </summary>
    /// <param name="mapKey">Key of the map key.</param>
    /// <returns>List of package names referenced by the map.</returns>
    private ArrayList GetSortedPackageNames(string mapKey)
    {
      string[] packageKeyList = Cfg.GetValueNames(mapKey);

      ArrayList sortedMapKeyList = new ArrayList(packageKeyList.Length);
      sortedMapKeyList.AddRange(packageKeyList);
      sortedMapKeyList.Sort();

      ArrayList packageNameList = new ArrayList(packageKeyList.Length);

      foreach (string mapKeyindex in sortedMapKeyList)
      {
        string packageMapKey = Cfg.GetString(mapKey, mapKeyindex);

        if (Cfg.KeyExists(packageMapKey))
        {
          packageNameList.Add(ExtractPackageNameFromMapKey(packageMapKey));
        }
      }

      return packageNameList;
    }

		/// <summary>
		/// Package based on full pathname to package.
		/// </summary>
		/// <param name="rootKey">key name of the package</param>
		/// <param name="keys">packages found in this key</param>
		/// <returns>return true if package attributes found as expected</returns>
		private bool GetSubkeys(string rootKey, out string[] keys)
		{
			// TTP 46560 - Will crash if the key doesn't exist
            if (Cfg.KeyExists(rootKey))
            {
              keys = Cfg.GetSubKeyNames(rootKey);
              if (keys.Length == 0)
              {
                keys = null;
                return false;
              }
            }
            else
            {
              keys = null;
              return false;
            }

			return true;
		}

		/// <summary>
		/// Package based on full pathname to package.
		/// </summary>
		/// <param name="key">key name of the package</param>
		/// <param name="subkeys">packages found in this key</param>
		private bool GetValues(string key, ref Hashtable values)
		{
			if (values == null)
			{
				values = new Hashtable();
			}

			// TTP 46560 - Will crash if the key doesn't exist
			if (Cfg.KeyExists(key))
			{
                string[] valueNames = Cfg.GetValueNames(key);
				if (valueNames.Length == 0)
				{
					return false;
				}
				foreach (string valName in valueNames)
				{
                    if (!values.ContainsKey(valName))
                    {
                        values.Add(valName, Cfg.GetString(key, valName));
                    }
				}
			}
			else
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Remove settings that are invalid for a digital or CD source 
		/// </summary>
		/// <param name="values"></param>
		private void RemoveFilmOnlySettings(ref Hashtable values)
		{
			ArrayList attributes = new ArrayList();
			attributes.Add("ScanResolution");
			attributes.Add("FilmKPT");
			attributes.Add("DigitalICE");  // TTP 47018, remove DigitalICE from archive CD.

			foreach (object settingToRemove in attributes)
			{
				if (values.Contains(settingToRemove))
				{
					values.Remove(settingToRemove);
				}
			}

			return;
		}

		/// <summary>
		/// TTP 46741/TD02902: No selectable CD Index print for orders with no CDs
		/// </summary>
		/// <param name="values"></param>
		private void ValidateSettingsForCD(ref Hashtable values)
		{
			// TTP 47631 attribute may not be in package.
			if (values == null)
			{
				return;
			}

			try
			{
				string quantity = (string)values["CDQuantity"];
				int qty = Convert.ToInt32(quantity);
				if (qty <= 0)
				{
					values["CDIndexPrintQuantity"] = "0";
				}
			}
			catch
			{
				values["CDQuantity"] = "0";
				values["CDIndexPrintQuantity"] = "0";
			}
		}

		/// <summary>
		/// Check the PP settings for the input source and change if required 
		/// </summary>
		/// <param name="values"></param>
		private void ValidateSettingsForSource(ref Hashtable values)
		{
			if (values == null)
			{
				return;
			}

			string inputSource = (string)values["InputSource"];
			switch (inputSource)
			{
				case "InputSourceArchive":
					RemoveFilmOnlySettings(ref values);
					break;
				case "InputSourceDigital":
					RemoveFilmOnlySettings(ref values);
					break;
				case "InputSourceFilm":
					break;
			}

			return;
		}
        #endregion
    
        #region Enums & Constants
    /// <summary>
	/// This file name contains a mapped list of picture packages offered, the key and values are of the form:
	/// 
	///		<MapIndex key name>	<subkey name>\<subkey value>
	///			example: <0>	PPLibrary\MapOfAppPackages
	/// 
	/// Where:
	///  -example, maps the first '0' index of selectable package list, to the PPLibrary\0192 2.5x3.5 Prints
	/// </summary>
	const string _CFG_MAP_FILE = "PicturePackageMap";
	const string _CFG_MAP_KEY = _CFG_MAP_FILE + @"\PackageMap";

	/// <summary>
	/// This file contains a full picture package list for this application.
	/// </summary>
	const string _CFG_PACKAGES_FILE = "PicturePackages";
	const string _CFG_DEFAULT_MAP_KEY = _CFG_PACKAGES_FILE + @"\DefaultPackageMap";
	const string _CFG_PACKAGES_KEY = "Packages";
    const string _LOGGING_SOURCE = "DPSPicturePackageConfig";
    #endregion
  }
}
