/*
 * Holds the shared state of a configurable grouping or sorting algorithm, along with configuration
 * key names used around it. The constructor reads everything from a key built as
 * algTypeConfigKey\algConfigSubKey. It reads a sort value and an enabled flag first, then each
 * value name under the Setup subkey into a case-insensitive dictionary. Each reading phase has its
 * own try block, so a failure in the first is logged and the second still runs; neither throws to
 * the caller.
 */
using System;
using System.IO;
using System.Collections.Specialized;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Input
{
    public abstract class GroupSortAlgBase : IGroupSortAlg
    {
        public static readonly string FILE_CAPTURE_DATASTORE_PRIVATE       = "FileCaptureDatastorePrivate";
        public static readonly string FILE_EXTENSIONS                      = "FileExtensionMappings"; 
        /// <summary>
        /// Joins the two names with a single backslash, giving
        /// FileCaptureDatastorePrivate\FileExtensionMappings; SORTERS_FULL_KEY and
        /// GROUPERS_FULL_KEY are built the same way.
        /// </summary>
        public static readonly string FILE_EXTENSIONS_MAPPINGS_KEY         = FILE_CAPTURE_DATASTORE_PRIVATE + "\\" +FILE_EXTENSIONS; 
        public static readonly string GROUPING_TIMEOUT_IN_MS               = "GroupingTimeoutInMS";
        public static readonly string SORTING_TIMEOUT_IN_MS                = "SortingTimeoutInMS";
        public static readonly string SORT_PROGRESS_CHUNK_SIZE             = "SortProgressChunkSize";
        public static readonly string FILE_TYPE                            = "File Type";
        public static readonly string GROUP_SORT_ALG_PRIVATE               = "GroupSortAlgPrivate";
        public static readonly string ALG_TYPE                             = "Type"; 
        public static readonly string ALG_ENABLED                          = "Enabled";
        public static readonly string SETUP                                = "Setup";
        public static readonly string PERCENT_WORK_FOR_FINDING_FILES       = "PercentOfFileFindingWorkDoneByAGrouper";
        public static readonly string GROUPERS                             = "Groupers";
        public static readonly string SORTERS                              = "Sorters";
        public static readonly string SORTERS_FULL_KEY                     = GROUP_SORT_ALG_PRIVATE + "\\" + SORTERS;
        public static readonly string GROUPERS_FULL_KEY                    = GROUP_SORT_ALG_PRIVATE + "\\" + GROUPERS;
        public static readonly string ALL_GROUPER_ALG_NAME                 = "GroupAll";
        public static readonly string SORT_BY_NAME_ALG_NAME                = "SortByName";
        public static readonly string COLL_ORDER_ASCENDING                 = "Ascending";
        public static readonly string COLL_ORDER_DESCENDING                = "Descending";
        public static readonly string GRANULARITY                          = "Granularity";
        public static readonly string GRANULARITY_MONTH                    = "Month";
        public static readonly string GRANULARITY_YEAR                     = "Year";
        public static readonly string MAX_LEVEL                            = "MaxLevel";
        /// <summary>
        /// One-element array holding the platform's directory separator, in the form String.Split
        /// accepts.
        /// </summary>
        public static readonly char[] DIR_DELIMETER_ARR                    = new char[] { Path.DirectorySeparatorChar };


        #region IGroupSortAlg Members
        

        protected LoggingHelper          _eventLogger;

        protected string                 _name;
        protected int                    _algSortValue;
        protected string                 _algTypeConfigKey;
        protected string                 _algConfigSubKey;
        protected bool                   _bEnabled;
        /// <summary>
        /// Passing true makes key lookups ignore case, so Setup values named "Level" and "level"
        /// count as the same key.
        /// </summary>
        protected HybridDictionary       _setupProperties = new HybridDictionary(true); 

        public GroupSortAlgBase(string algTypeConfigKey, string algConfigSubKey)
        {
            string algConfigKey = "";                
            string setupKey = "";

            try
            {      
                _eventLogger = new LoggingHelper(algConfigSubKey);

                _name                     = algConfigSubKey; 
                
                _algTypeConfigKey         = algTypeConfigKey;
                _algConfigSubKey          = algConfigSubKey;
                
                // Example: with GROUPERS_FULL_KEY and "GroupAll" this is
                // GroupSortAlgPrivate\Groupers\GroupAll, and the Setup values are then read from
                // GroupSortAlgPrivate\Groupers\GroupAll\Setup.
                algConfigKey              = algTypeConfigKey + "\\" + algConfigSubKey;
                // Cfg is handed 1 for SortValue and false for Enabled as fallback values; if a
                // read throws, the fields not yet assigned keep their type defaults of 0 and
                // false.
                _algSortValue             = Cfg.GetInt(algConfigKey, "SortValue", 1); 
                _bEnabled                 = Cfg.GetBool(algConfigKey, "Enabled", false);
            }
            catch(Exception e)
            {
                _eventLogger.LogErr("Exception caught when reading config values from \"{0}\": {1}", algConfigKey, e.ToString());
            }
                
            //Try to Setup from config    
            try
            {
                // If the first block failed before algConfigKey was built, this key becomes just
                // "\Setup".
                setupKey          = algConfigKey + "\\" + SETUP;
                string[] setupPropertyNames = Cfg.GetValueNames(setupKey);
                string setupValue;
                foreach(string setupPropertyName in setupPropertyNames)
                {
                    setupValue = Cfg.GetString(setupKey, setupPropertyName, null);
                    if (setupValue == null)
                    {
                        _eventLogger.LogWarn(setupKey + "\\" + setupPropertyName + " is using the default of the empty string. Are you missing a value?"); 
                    }
                    // A null value is still stored. Add throws on a name already present (compared
                    // without case), and the catch below then ends the loop, so later Setup values
                    // are not loaded.
                    _setupProperties.Add(setupPropertyName, setupValue);
                }
            }
            catch (Exception e)
            {
                _eventLogger.LogErr("Exception caught when reading config values from \"{0}\": {1}", setupKey, e.ToString());
            }

        }

        public string Name
        {
            get {return _name;}
        }

        public int AlgSortValue
        {
            get {return _algSortValue;}
        }

        /// <summary>
        /// Replaces the whole dictionary, so its case rules become those of the dictionary passed
        /// in; there is no getter, so the protected field is the only way to read it.
        /// </summary>
        public HybridDictionary SetupProperties 
        {
            set 
            {   
                _setupProperties = value;
            }
        }
        #endregion
    }
}
