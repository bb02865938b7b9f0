/*
 * Builds a settings payload directory from a workbook of specifications saved as SpreadsheetML,
 * the XML spreadsheet format. MakePayload runs Work, which reads configuration, loads the
 * setting-groups XML, creates the business-object factory, opens the workbook and empties the
 * output directory before GeneratePayload walks every configured settings sheet row by row. Each
 * row's spec id is looked up, its value cells are normalised, and HandleSpec sends it to a file,
 * dataset or configuration handler. These handlers edit one output XML document at a time, held in
 * shared static state, and switching to another document saves the previous one first. Every error
 * goes to a log list, and any entry makes the run return 1.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

using Velneto.PM.SettingsSpecification;

using C = Velneto.RetailPlatform.Config.Cfg;
using CU = Velneto.RetailPlatform.Config.ConfigUtil;
using SaveLoadSettings = Velneto.PM.SaveLoadSettings.SaveLoadSettingsMgr;
using Velneto.RetailPlatform.BusinessObjects;

namespace LoadSettings
{
    /// <summary>
    /// All state below is static and shared by every method. mLogEntries is only created when null
    /// and never emptied, so entries logged by an earlier MakePayload call in the same process
    /// still count against a later one.
    /// </summary>
    class CreatePayload
    {
        /// <summary>
        /// True when the input-column setting is header text to search for rather than column
        /// letters. It decides how GetSpecValueFromRow reads values and whether HandleDataSpec
        /// joins them.
        /// </summary>
        private static bool mInputColumnIsAName = false;
        /// <summary>
        /// True only when the spec-number column setting is letters only; when false,
        /// mInputSpecNumberColumnNumber stays -1.
        /// </summary>
        private static bool mInputSpecNumberColumnSpecified = false;

        /// <summary>
        /// Configuration path roots; CanIgnoreSpec reads a spec's Type under CFG_SPECNUMBER_PATH
        /// plus the spec id.
        /// </summary>
        private static string CFG_BASE_PATH = "SettingsImport";
        private static string CFG_SPECNUMBER_PATH = CFG_BASE_PATH + "\\SpecificationNumber";

        /// <summary>
        /// Zero-based column positions, where -1 means not resolved; GetCell returns null for a
        /// negative index, and GeneratePayload replaces a -1 input column by searching the first
        /// row.
        /// </summary>
        private static int mInputSpecNumberColumnNumber = -1;
        private static int mInputColumnNumber = -1;

        /// <summary>
        /// Read by GetExcelConfigInfo; MakePayload writes the log here only when there are entries.
        /// </summary>
        private static string mLogFileLocation;

        /// <summary>
        /// Loaded by LoadSettingGroupsXML and walked by GetTableInfo, so it must be loaded before
        /// any dataset spec is handled.
        /// </summary>
        private static XDocument mSettingGroupsDocument = null;

        /// <summary>
        /// Built by GetExcelConfigInfo and assigned only after every read succeeds, so it stays
        /// null when that step fails.
        /// </summary>
        private static PayloadConfigSettings mSettings;
        private static ConfigItems mConfigData;

        /// <summary>
        /// Workbook element and attribute names are all qualified with this namespace; the payload
        /// documents written by this class use unqualified names.
        /// </summary>
        private static XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";

        /// <summary>
        /// The workbook root element, set by OpenSpecsFile.
        /// </summary>
        private static XElement mExcelDocument = null;

        /// <summary>
        /// The single output document being edited, with the path it is saved to, its kind and its
        /// name; mCurrentDocumentType decides in HandleCurrentXMLDocument whether the saved file
        /// gets its first line stripped.
        /// </summary>
        private static XDocument mCurrentDocument = null;
        private static string mCurrentDocumentName = null;
        private static string mCurrentDocumentType = null;
        private static string mDocumentPath = null;

        /// <summary>
        /// Null until the first LogError call; MakePayload treats any entry as failure.
        /// </summary>
        private static List<string> mLogEntries;

        /// <summary>
        /// Filled by FindColumnLetters: configured column key to zero-based position of the
        /// matching header cell.
        /// </summary>
        private static Dictionary<string, int> mColumnNameToLetter;

        /// <summary>
        /// Written into version.txt by PrepareBaseDirectory when it is not empty.
        /// </summary>
        private static string mSoftwareVersion;

        /// <summary>
        /// Created in Work; HandleDataSpec reads rows through it and LoadDataFile asks it to write
        /// table backups.
        /// </summary>
        private static IBOFactory mFactory;

        /// <summary>
        /// Root of the payload, emptied and recreated by PrepareBaseDirectory before any document
        /// is written.
        /// </summary>
        private static string mBaseDirectory;
        /// <summary>
        /// Paths of saved configuration documents whose leading XML declaration line is removed at
        /// the end of GeneratePayload; recreated on each GeneratePayload call.
        /// </summary>
        private static List<string> mDocumentsToCleanup;

        /// <summary>
        /// Returns 0 only when Work returns 0 and nothing was logged. Any log entry forces 1, even
        /// when Work itself reported success, and an exception from Work is logged so it counts the
        /// same way.
        /// </summary>
        internal static int MakePayload( ConfigItems configData )
        {
            int success = 1;
            try
            {
                success = Work( configData );
            }
            catch( Exception e )
            {
                LogError( "Exception occurred during LoadSettings from Excel doc: " + e.Message );
                success = 1;
            }
            // The log file is written only when there is something in it; a failure to write it is
            // reported on the console and leaves the return value at 1.
            if( mLogEntries != null && mLogEntries.Count > 0 )
            {
                success = 1;
                try
                {
                    System.IO.File.WriteAllLines( mLogFileLocation, mLogEntries.ToArray() );
                }
                catch( Exception e )
                {
                    Console.WriteLine( "Error writing logging info to \"" + mLogFileLocation + "\": " + e.Message );
                }
            }
            return success;
        }

        /// <summary>
        /// Runs the steps in a fixed order: configuration, setting groups, factory, input file,
        /// output directory, then payload generation. Each step returns 1 on failure before later
        /// steps run, except the configuration result, which is only checked after the factory is
        /// created.
        /// </summary>
        internal static int Work( ConfigItems configData )
        {
            int returnRes = 0;

            // A configuration failure is stored here but acted on only at the check after the
            // factory is created, so LoadSettingGroupsXML and the factory still run first.
            returnRes = GetExcelConfigInfo();
            if( !LoadSettingGroupsXML() )
            {
                returnRes = 1;
                return returnRes;
            }

            // check input file column and load id numbers
            mInputColumnIsAName = !Regex.IsMatch( configData.InputFileColumnLetter, "^[a-zA-Z]+$" );
            if( !mInputColumnIsAName )
            {
                mInputColumnNumber = ConvertExcelColumnLetterToNumber( configData.InputFileColumnLetter );
            }
            // If this setting is not letters only, the column stays -1, GetCell returns null for
            // every row, and no row yields a spec id.
            mInputSpecNumberColumnSpecified = Regex.IsMatch( configData.InputFileSpecNumberColumnLetter, "^[a-zA-Z]+$" );
            if( mInputSpecNumberColumnSpecified )
            {
                mInputSpecNumberColumnNumber = ConvertExcelColumnLetterToNumber( configData.InputFileSpecNumberColumnLetter );
            }

            try
            {
                mFactory = ( IBOFactory ) new BOFactory();
            }
            catch( Exception e )
            {
                LogError( "Error loading business factory: " + e.Message );
                returnRes = 1;
                return returnRes;
            }

            if( returnRes == 1 )
            {
                return returnRes;
            }

            // mConfigData is assigned only here, so the steps above must not read it.
            mConfigData = configData;

            if( !File.Exists( mConfigData.InputFile ) )
            {
                LogError( "Requirement document not found: " + mConfigData.InputFile );
                returnRes = 1;
                return returnRes; // filepath cannot open file
            }

            if( !OpenSpecsFile() )
            {
                LogError( "Failed to open requirements document: " + mConfigData.InputFile );
                returnRes = 1;
                return returnRes; // unable to load input file for some reason
            }

            // The output directory is emptied only after the input workbook has opened, so a
            // missing or unreadable input leaves a previous payload in place.
            PrepareBaseDirectory();

            if( !GeneratePayload() )
            {
                returnRes = 1;
                return returnRes;
            }
            return returnRes;
        }

        /// <summary>
        /// Null until a run reaches PrepareBaseDirectory.
        /// </summary>
        internal static string PayloadDirectory()
        {
            return mBaseDirectory;
        }

        /// <summary>
        /// Walks each sheet named in SettingsTabNames and each row in it, resolving the spec and
        /// its values, and calls HandleSpec for rows that are neither ignorable nor N/A. Returns
        /// false only when an exception escapes the per-spec try, which aborts the whole run.
        /// Otherwise it saves the last document and strips declarations.
        /// </summary>
        private static bool GeneratePayload()
        {
            mDocumentsToCleanup = new List<string>();
            bool success = false;

            var sheets = mExcelDocument.Elements( ss + "Worksheet" );
            foreach( XElement sheet in sheets )
            {
                try
                {
                    // Sheet names are compared exactly against SettingsTabNames, including case
                    // and spaces.
                    string name = sheet.Attribute( ss + "Name" ).Value;
                    if( mSettings.SettingsTabNames.Contains( name ) )
                    {
                        var tableRows = sheet.Element( ss + "Table" ).Elements( ss + "Row" );
                        int inputColNumber = mInputColumnNumber;
                        int columnWidth = 1;

                        // Header search: scans the first row for a cell whose Data text equals the
                        // configured header. An Index attribute is 1-based, hence the -1. Example:
                        // a matching cell with Index 5 and MergeAcross 2 gives inputColNumber 4
                        // and columnWidth 3, so values come from columns 4, 5 and 6. With no match
                        // the column stays -1 and every value reads as empty.
                        if( inputColNumber == -1 )
                        {
                            int tempColumn = 0;
                            foreach( XElement cell in tableRows.FirstOrDefault().Elements() )
                            {
                                if( cell.Attribute( ss + "Index" ) != null )
                                    tempColumn = int.Parse( cell.Attribute( ss + "Index" ).Value ) - 1;
                                string inputCellData = GetDataFromCell( cell );
                                if( inputCellData != null && inputCellData == mConfigData.InputFileColumnLetter )
                                {
                                    // determine if merged or not
                                    inputColNumber = tempColumn;
                                    if( cell.Attribute( ss + "MergeAcross" ) != null )
                                        columnWidth = int.Parse( cell.Attribute( ss + "MergeAcross" ).Value ) + 1;
                                    break;
                                }
                                tempColumn++;
                            }
                        }

                        // Every row is tried, header rows included; a row is processed only when
                        // its spec-number cell passes IsValidSpecId.
                        foreach( XElement row in tableRows )
                        {
                            var specIdCell = GetCell( row, mInputSpecNumberColumnNumber );

                            string specId = GetDataFromCell( specIdCell );

                            // A row without a spec number is skipped silently. A spec id with no
                            // loaded configuration is logged and skipped.
                            if( !string.IsNullOrEmpty( specId ) && IsValidSpecId( specId ) )
                            {
                                var spec = SpecInfo.LoadSpec( specId );
                                if( spec == null )
                                {
                                    LogError( "Spec # " + specId + " does not have Config information" );
                                    continue;
                                }

                                // Ignorable spec types are skipped without a log entry.
                                if( spec.IsIgnorableType )
                                    continue;

                                string[] specValues;
                                string specValue = null;
                                GetSpecValueFromRow( row, inputColNumber, columnWidth, out specValues, out specValue );

                                // An empty cell reads as "", which is a value and not N/A. Such a
                                // row therefore reaches HandleSpec with an empty value, and
                                // HandleDataSpec then removes the column from the row.
                                bool hasNoValues = true;
                                bool valuesAreNA = true;
                                if( specValues != null )
                                {
                                    string tempSpecValue;
                                    // In letter mode tempSpecValue is the prepared whole cell, for
                                    // example "Enabled" becomes "true"; in header mode specValue
                                    // is null, so specValue falls back to the first prepared
                                    // column value.
                                    PrepareSpecValue( specValue, out tempSpecValue );
                                    for( int j = 0; j < specValues.Length; j++ )
                                    {
                                        string prepared;
                                        PrepareSpecValue( specValues[ j ], out prepared );
                                        specValues[ j ] = prepared;
                                        if( prepared != null )
                                            hasNoValues = false;
                                        if( !IsSpecValueNA( prepared ) )
                                            valuesAreNA = false;
                                    }
                                    // When every value is N/A, specValue is left unprepared.
                                    // Nothing is handled and no error is logged.
                                    if( !valuesAreNA )
                                        specValue = tempSpecValue ?? specValues[ 0 ];
                                }

                                if( hasNoValues )
                                    LogError( "Error, Spec # " + specId + " is missing a value" );
                                else if( !valuesAreNA )
                                {
                                    // Exceptions from one spec are logged and the row loop
                                    // continues. An exception outside this try ends the whole
                                    // method at the outer catch.
                                    try
                                    {
                                        if( !HandleSpec( spec, specValue, specValues ) )
                                        {
                                            LogError( "Error during processing for  Spec # " + specId + " " );
                                        }
                                    }
                                    catch( Exception e )
                                    {
                                        LogError( "Error occurred processing Spec # " + specId + " : " + e.Message );
                                    }
                                }
                            }
                        }
                    }
                }
                catch( Exception e )
                {
                    LogError( "Error occurred: " + e.Message );
                    // Returning here skips HandleCurrentXMLDocument, so the document being edited
                    // at that moment is not saved.
                    return success;
                }
            }
            success = true;

            // Saves the last open document; every earlier one was saved when the next document was
            // loaded.
            HandleCurrentXMLDocument();

            // remove the added xml top line
            foreach( string s in mDocumentsToCleanup )
            {
                // XDocument.Save writes an XML declaration as the first line. Only that line is
                // dropped, and only when it starts with "<?xml".
                var theStuff = File.ReadAllLines( s );
                if( theStuff[ 0 ].StartsWith( "<?xml" ) )
                {
                    List<string> stuff = new List<string>( theStuff );
                    stuff.RemoveAt( 0 );
                    theStuff = stuff.ToArray();

                    File.WriteAllLines( s, theStuff );
                }
            }

            return success;
        }

        /// <summary>
        /// Dispatches on the exact SpecType text. UserMode uses the Cfgset handler with
        /// deleteExistingKey set. An unknown type is logged here, and GeneratePayload logs a
        /// second, generic error for the same spec.
        /// </summary>
        private static bool HandleSpec( SpecInfo spec, string specValue, string[] specValues )
        {
            switch( spec.SpecType )
            {
                case "Fileset":
                    return HandleFileSpec( spec, specValue, specValues );
                case "Dataset":
                    return HandleDataSpec( spec, specValue, specValues );
                case "UserMode": // this one and cfgset are very similar
                    return HandleCfgSpec( spec, specValue, specValues, true );
                case "Cfgset":
                    return HandleCfgSpec( spec, specValue, specValues );
                default:
                    break;
            }
            LogError( "Spec # " + spec.SpecNumber + " does not have a valid Type" );
            return false;
        }

        /// <summary>
        /// Writes one or more AddValue entries into configuration documents. Files, keys and value
        /// names may each hold a comma-separated list. All lists that have more than one part must
        /// have the same count, and single entries are reused for every part.
        /// </summary>
        private static bool HandleCfgSpec( SpecInfo spec, string specValue, string[] xmlValues, bool deleteExistingKey = false )
        {
            // load the xml file
            string xmlFile = spec.values[ "XMLFile" ];
            string xmlKey = spec.values[ "KeyName" ];
            string xmlValueName = spec.values[ "ValueName" ];
            if( xmlFile == null || string.IsNullOrEmpty( xmlFile.Trim() ) )
            {
                LogError( "Spec # " + spec.SpecNumber + " does not have an xml file specified" );
                return false;
            }
            if( xmlKey == null || string.IsNullOrEmpty( xmlKey.Trim() ) )
            {
                LogError( "Spec # " + spec.SpecNumber + " does not have an xml key specified" );
                return false;
            }
            if( xmlValueName == null || string.IsNullOrEmpty( xmlValueName.Trim() ) )
            {
                LogError( "Spec # " + spec.SpecNumber + " does not have an xml value name specified" );
                return false;
            }

            // load the column for which we store data
            List<object> theStuff = new List<object>();
            theStuff.Add( xmlFile );
            theStuff.Add( xmlKey );
            theStuff.Add( xmlValueName );
            // Example: XMLFile "a.xml", KeyName "K1,K2", ValueName "V1,V2" give counts {1, 2};
            // after removing 1 only 2 is left, so the loop below runs twice with file "a.xml" both
            // times.
            List<int> repeats = CountDeliminations( theStuff );
            repeats.Remove( 1 );

            // Two different list lengths, such as 2 files and 3 keys, cannot be paired, so the
            // spec is rejected.
            if( repeats.Count > 1 )
            {
                LogError( "Spec # " + spec.SpecNumber + " has a issue where more than 1 piece of information for this spec is comma delimited and the amount of pieces of information is different (example 2 files and 3 keys)" );
                return false; // cannot support how to resolve this situation yet
            }
            else if( repeats.Count == 1 )
            {
                // Where a field has fewer parts than the count, the whole original field is used
                // instead, which for a field without commas is its single value.
                string[] xmlFiles = xmlFile.Split( ',' );
                string[] xmlKeys = xmlKey.Split( ',' );
                string[] xmlValueNames = xmlValueName.Split( ',' );
                // Values are paired by position. When there are fewer non-null values than parts,
                // the first value is reused; for example, keys "K1,K2" with the single value "x"
                // set both keys to "x".
                int specValueCount = xmlValues.Count( x => x != null );
                for( int i = 0, count = repeats[ 0 ]; i < count; i++ )
                {
                    string currentFile = ( i < xmlFiles.Length ? xmlFiles[ i ] : xmlFile ).Trim();
                    string currentKey = ( i < xmlKeys.Length ? xmlKeys[ i ] : xmlKey ).Trim();
                    string currentValueName = ( i < xmlValueNames.Length ? xmlValueNames[ i ] : xmlValueName ).Trim();
                    string currentSpecValue = ( i < specValueCount ? xmlValues[ i ] : xmlValues[ 0 ] ).Trim();

                    // Each part is checked on its own, so an N/A part is skipped while the others
                    // are still written.
                    if( IsSpecValueNA( currentSpecValue ) ) // if currentSpecValue is not a valid value for this spec, move on
                        continue;

                    // load the file
                    if( !LoadCfgFile( currentFile, "Cfgset" ) )
                        return false;

                    // A DelKey is added only when no AddKey of that name is in the document yet,
                    // so a key already filled by an earlier spec is not cleared. Because it is
                    // appended before EnsureKeyExists adds the AddKey, it comes first in the saved
                    // file.
                    if( deleteExistingKey )
                    {
                        var existingKey = mCurrentDocument.Root.Elements( "AddKey" );
                        if( existingKey != null && existingKey.Count( x => x.Attribute( "Name" ).Value == currentKey ) == 0 ) // make sure we're not deleting a key from a previous spec
                        {
                            var delKey = new XElement( "DelKey" );
                            delKey.SetAttributeValue( "Name", currentKey );
                            delKey.Value = " ";
                            mCurrentDocument.Root.Add( delKey );
                        }
                    }

                    // EnsureKeyExists creates the parent key paths first, so SetValue finds the
                    // AddKey it needs.
                    EnsureKeyExists( currentKey );
                    SetValue( spec.SpecNumber, currentKey, currentValueName, currentSpecValue );
                }
            }
            else if( repeats.Count == 0 )  // no commas in the three
            {
                // load the file
                if( !LoadCfgFile( xmlFile, "Cfgset" ) )
                    return false;

                // setup the xml for it
                if( deleteExistingKey )
                {
                    // In the single-value case the whole specValue is written. In letter mode a
                    // cell holding "a,b" is stored as one value.
                    var existingKey = mCurrentDocument.Root.Elements( "AddKey" );
                    if( existingKey != null && existingKey.Count( x => x.Attribute( "Name" ).Value == xmlKey ) == 0 ) // make sure we're not deleting a key from a previous spec
                    {
                        var delKey = new XElement( "DelKey" );
                        delKey.SetAttributeValue( "Name", xmlKey );
                        delKey.Value = " ";
                        mCurrentDocument.Root.Add( delKey );
                    }
                }

                EnsureKeyExists( xmlKey );
                SetValue( spec.SpecNumber, xmlKey, xmlValueName, specValue );
            }

            return true;
        }

        /// <summary>
        /// Writes one column value into every database row that the spec's filter selects. Each row
        /// is stored in a dataset document: the row's element is found by its id fields or created
        /// from all of its fields, and then the column is set or removed.
        /// </summary>
        private static bool HandleDataSpec( SpecInfo spec, string specValue, string[] specValues )
        {
            string xmlFile = spec.values[ "XMLFile" ];
            string table = spec.values[ "Table" ];
            string column = spec.values[ "Column" ];
            string filter = spec.values[ "Filter" ];

            // add on the other values as well
            for( int i = 1; mInputColumnIsAName && i < specValues.Length; i++ )
            {
                // In header mode, all column values are joined onto specValue, which already holds
                // the first one: ["1", "2", "3"] becomes "1,2,3". In letter mode this loop does
                // not run, and specValue is already the whole cell.
                specValue = specValue + ',' + specValues[ i ];
            }

            // check for empty stuff
            if( IsStringEmpty( xmlFile ) )
            {
                // The XML file, table and column are required; the filter is not checked and is
                // passed to GetRows as it stands.
                LogError( "Spec # " + spec.SpecNumber + " is missing the xml file" );
                return false;
            }
            if( IsStringEmpty( table ) )
            {
                LogError( "Spec # " + spec.SpecNumber + " is missing the table" );
                return false;
            }
            if( IsStringEmpty( column ) )
            {
                LogError( "Spec # " + spec.SpecNumber + " is missing the column" );
                return false;
            }

            // load the bo factory
            string tableCollection = table;
            // A table named "Store" is looked up as "StoreCollection"; names already ending in
            // Collection are used unchanged.
            if( !tableCollection.EndsWith( "Collection" ) )
                tableCollection = table + "Collection";
            IRowCollection rowCollection = (IRowCollection)mFactory.GetBO( tableCollection, true );

            // get the row using the one part of the filter

            IRow[] rows = null;
            try
            {
                // A failing filter is logged with its text and fails only this spec.
                rows = rowCollection.GetRows( true, filter );
            }
            catch( Exception e )
            {
                LogError( "Spec # " + spec.SpecNumber + " encountered an error retrieving rows with filter \"" + filter + "\": " + e.Message );
                return false;
            }
            
            // A null result fails the spec without its own message; GeneratePayload then logs a
            // generic error.
            if( rows == null )
                return false;
            else if( rows.Length == 0 )
            {
                // No matching rows is not an error. The message goes only to the console, nothing
                // is written, and the run's result is unaffected.
                Console.WriteLine( "Spec # " + spec.SpecNumber + " filter \"" + filter + "\" applied to table " + table + " does not specify any rows in the database" );
                return true;
            }

            // if the rows exist
            // check for the specific xml file and load it; or create it
            GetTableInfo( xmlFile );
            // Switches the current document, saving whatever was open before.
            if( !LoadDataFile( xmlFile, table ) )
            {
                LogError( "Error loading/preparing xml file for Spec # " + spec.SpecNumber );
                return false;
            }

            foreach( IRow row in rows )
            {
                // parse the idstring and turn it into key/value pairs
                string idString = row.IdString;
                // Keeps the text between the first "(" and the last ")": "Store(StoreId=7)" gives
                // "StoreId=7".
                idString = idString.Substring( idString.IndexOf( '(' ) + 1 );
                // we need to find the last ) because some things, like familyvalues in viewtypemap, have ) in it
                idString = idString.Substring( 0, idString.LastIndexOf( ')' ) );

                // "StoreId=7" splits into ["StoreId", "7"]. Two or more key pairs, or a value
                // containing "=", give more than two parts and are rejected below.
                string[] keyValues = idString.Split( '=' );

                if( keyValues.Length > 2 ) // too difficult/unripe for us to implement this yet
                {
                    LogError( "LoadSettings cannot generate a payload for this table at this time. Spec # " + spec.SpecNumber + ", table " + table );
                    return false;
                }

                // With a single key pair, idCount is 1.
                int idCount = keyValues.Length / 2;

                // note that we don't support XML, XMLCollection, or BinaryCollection on this principle
                var specificRow = mCurrentDocument.Root.Elements( table );
                // Narrows the table elements to those with a child whose name matches the key,
                // ignoring case, and whose text equals the value exactly. Where is evaluated
                // lazily at Count/First below; keyNameLower and keyValue are declared inside the
                // loop, so each filter keeps its own pair.
                if( specificRow.Count() > 0 )
                {
                    for( int i = 0; i < idCount; i++ )
                    {
                        string keyNameLower = keyValues[ i * 2 ].ToLower();
                        string keyValue = keyValues[ ( i * 2 ) + 1 ];
                        specificRow = specificRow.Where( x => x.Elements().Where(
                            e => e.Name.LocalName.ToLower() == keyNameLower && 
                                e.Value == keyValue ).Count() > 0 );
                    }
                }

                XElement theRow = null;
                // The first matching element is reused, so a row touched by several specs collects
                // all their columns in one element.
                if( specificRow != null && specificRow.Count() > 0 )
                    theRow = specificRow.First();

                if( theRow == null )
                {
                    // no specific row exists, need to create it
                    theRow = new XElement( table );

                    // The new element copies every field of the database row. Booleans are
                    // lowercased ("True" to "true"). Fields whose text is empty, including null
                    // values, are left out.
                    int fieldCount = row.FieldCount;
                    for( int i = 0; i < fieldCount; i++ )
                    {
                        // get all values for the specific id
                        string fieldName = row.GetFieldName( i );
                        XElement theField = new XElement( fieldName );
                        object theValue = row[ fieldName ];
                        if( theValue is bool )
                            theField.Value = ( theValue + "" ).ToLower();
                        else
                            theField.Value = theValue + "";
                        if( !string.IsNullOrEmpty( theField.Value ) )
                            theRow.Add( theField );
                    }

                    // New rows are appended after the existing ones in the document.
                    mCurrentDocument.Root.Add( theRow );
                }

                // Boolean text in any case is stored lowercase, matching the copied fields: "TRUE"
                // becomes "true".
                if( specValue.ToLower() == "true" || specValue.ToLower() == "false" )
                    specValue = specValue.ToLower();

                // don't assume that it exists
                var theCellElements = theRow.Elements();
                // The column is matched ignoring case; a newly added element uses the column
                // spelling from the spec.
                var theCell = theCellElements.Where( x => x.Name.LocalName.ToString().ToLower() == column.ToLower() ).FirstOrDefault();
                if( theCell == null )
                {
                    if( !string.IsNullOrEmpty( specValue ) )
                    {
                        var theField = new XElement( column );
                        theField.Value = specValue;
                        theRow.Add( theField );
                    }
                }
                else
                {
                    // An empty value removes an existing column element, so an empty spreadsheet
                    // cell clears that column from the payload row.
                    if( string.IsNullOrEmpty( specValue ) )
                    {
                        // delete it
                        theCell.Remove();
                    }
                    else
                    {
                        theCell.Value = specValue;
                    }
                }
            }



            return true;
        }

        /// <summary>
        /// Copies files named in the spreadsheet from beside the input workbook into the payload
        /// and records each file name in a FileImportExport document. Lists are paired by position
        /// in the same way as HandleCfgSpec, but the values themselves take part in the count
        /// check.
        /// </summary>
        private static bool HandleFileSpec( SpecInfo spec, string specValue, string[] specValues )
        {
            // can be more than 1 file, must copy all files
            string xmlFile = spec.values[ "XMLFile" ];
            string xmlValueName = spec.values[ "ValueName" ];
            string xmlDefaultName = spec.values[ "DefaultName" ];
            if( xmlFile == null || string.IsNullOrEmpty( xmlFile.Trim() ) )
            {
                LogError( "Spec # " + spec.SpecNumber + " does not have an xml file specified" );
                return false;
            }
            if( xmlValueName == null || string.IsNullOrEmpty( xmlValueName.Trim() ) )
            {
                LogError( "Spec # " + spec.SpecNumber + " does not have an xml value name specified" );
                return false;
            }

            // load the column for which we store data
            List<object> theStuff = new List<object>();
            theStuff.Add( xmlFile );
            theStuff.Add( xmlValueName );
            // The value array is counted by its non-null entries. Example: XMLFile "a.xml",
            // ValueName "V1,V2" and values ["x.png", "y.png"] give counts {1, 2}, which leaves a
            // single 2 after removing 1.
            theStuff.Add( specValues );
            List<int> repeats = CountDeliminations( theStuff );
            repeats.Remove( 1 );

            // Source files are resolved relative to the folder that holds the input workbook.
            DirectoryInfo inputParent = Directory.GetParent( mConfigData.InputFile );
            string inputDir = inputParent.FullName;

            // Folder part of the XML file path, used as the target folder in the single-value
            // case.
            string newFile = GetFileDirectory( xmlFile );



            if( repeats.Count > 1 )
            {
                LogError( "Spec # " + spec.SpecNumber + " has a issue where more than 1 piece of information for this spec is comma delimited and the amount of pieces of information is different (example 2 files and 3 values)" );
                return false; // cannot support how to resolve this situation yet
            }
            else if( repeats.Count == 1 )
            {
                string[] files = xmlFile.Split( ',' );
                string[] valueNames = xmlValueName.Split( ',' );
                int specValueCount = specValues.Count( x => x != null );
                for( int i = 0, count = repeats[ 0 ]; i < count; i++ )
                {
                    string currentFile = ( i < files.Length ? files[ i ] : xmlFile ).Trim();
                    string currentValueName = ( i < valueNames.Length ? valueNames[ i ] : xmlValueName ).Trim();
                    string currentSpecValue = ( i < specValueCount ? specValues[ i ] : specValues[ 0 ] ).Trim();

                    if( !IsSpecValueNA( currentSpecValue ) )
                    {
                        // Example: file "\Images\Logos.xml" with value "logo.png" copies to
                        // "Images\logo.png" under the payload root.
                        string inputFile = Path.Combine( inputDir, currentSpecValue );
                        string outputFile = Path.Combine( mBaseDirectory, GetFileDirectory( currentFile ), currentSpecValue );

                        // A missing source is skipped only when its name equals DefaultName. Any
                        // other missing source reaches File.Copy, which throws; File.Copy also
                        // throws when the target already exists. GeneratePayload logs these
                        // exceptions per spec.
                        if( !File.Exists( inputFile ) && xmlDefaultName == currentSpecValue ) // no spec file for us, and no default to move over, move on
                            continue;

                        Directory.CreateDirectory( Path.GetDirectoryName( outputFile ) );
                        File.Copy( inputFile, outputFile );

                        // A Fileset document's root is FileImportExport, and SetValue adds a child
                        // element named after the value name.
                        if( !LoadCfgFile( currentFile, "Fileset" ) ) // since it's a fileset, it can only go to one place
                            return false;

                        SetValue( spec.SpecNumber, currentValueName, currentSpecValue );
                    }
                }
            }
            else
            {
                string inputFile = Path.Combine( inputDir, specValue );
                string outputFile = Path.Combine( mBaseDirectory, newFile, specValue );

                // Same rule as the list case: a missing default file ends the spec successfully
                // without copying or recording anything.
                if( !File.Exists( inputFile ) && xmlDefaultName == specValue )
                    return true;

                Directory.CreateDirectory( Path.GetDirectoryName( outputFile ) );
                File.Copy( inputFile, outputFile );

                if( !LoadCfgFile( xmlFile, "Fileset" ) ) // since it's a fileset, it can only go to one place
                    return false;

                SetValue( spec.SpecNumber, xmlValueName, specValue );
            }

            return true;
        }

        /// <summary>
        /// Drops one leading slash and keeps everything before the last directory separator. On
        /// Windows "\Cat\Data.xml" gives "Cat", and "Data.xml" gives "" because Math.Max turns the
        /// -1 into 0.
        /// </summary>
        private static string GetFileDirectory( string file )
        {
            if( file.StartsWith( "/" ) || file.StartsWith( "\\" ) )
                file = file.Substring( 1 );
            return file.Substring( 0, Math.Max( 0, file.LastIndexOf( Path.DirectorySeparatorChar ) ) );
        }

        /// <summary>
        /// Adds an AddKey for each prefix of a backslash path that is not yet present.
        /// "Root\Sub\Leaf" adds "Root\Sub" and "Root\Sub\Leaf", and also "Root" only when
        /// ensureBaseExists is set. addKeys is re-evaluated on each Count, so keys added in the
        /// loop are seen and not duplicated.
        /// </summary>
        private static void EnsureKeyExists( string keyName, bool ensureBaseExists = false )
        {
            var addKeys = mCurrentDocument.Root.Elements( "AddKey" );
            if( addKeys.Count( x => x.Attribute( "Name" ).Value == keyName ) > 0 )
                return;

            var keyValues = keyName.Split( '\\' );
            string currentKeyPath = keyValues[ 0 ];
            int startAt = 1;
            if( ensureBaseExists )
                startAt = 0;

            for( int i = startAt; i < keyValues.Length; i++ )
            {
                // The i > 0 guard stops the first segment from being appended to itself when
                // ensureBaseExists starts the loop at 0.
                if( i > 0 )
                    currentKeyPath = currentKeyPath + "\\" + keyValues[ i ];
                if( addKeys.Count( x => x.Attribute( "Name" ).Value == currentKeyPath ) == 0 )
                {
                    XElement addKey = new XElement( "AddKey" );
                    addKey.SetAttributeValue( "Name", currentKeyPath );
                    mCurrentDocument.Root.Add( addKey );
                }
            }
        }

        /// <summary>
        /// Adds a root element named after the value name, as Fileset documents use. A second spec
        /// with the same value name is logged and the first value kept. The name must be a valid
        /// XML name, or XElement throws.
        /// </summary>
        private static void SetValue( string specId, string valueName, string value )
        {
            var specificValueName = mCurrentDocument.Root.Elements( valueName );
            if( specificValueName.Count() > 0 )
            {
                LogError( "Spec # " + specId + " encountered an error with valueName \"" + valueName + "\" where another Spec already defined a value for this valueName" );
                return;
            }
            XElement addValue = new XElement( valueName );
            addValue.Value = value;
            mCurrentDocument.Root.Add( addValue );
        }

        /// <summary>
        /// Adds an AddValue named valueName under the single AddKey named keyName. Missing or
        /// duplicate keys and an already used value name are logged, and nothing is written in
        /// those cases.
        /// </summary>
        private static void SetValue( string specId, string keyName, string valueName, string value )
        {
            IEnumerable<XElement> specificValueName = mCurrentDocument.Root.Elements( "AddKey" ).Where
                ( x => x.Attribute( "Name" ).Value == keyName );
            if( specificValueName.Count() == 0 )
            {
                // a single (not nested) key gets created here
                if( !keyName.Contains( "\\" ) )
                    EnsureKeyExists( keyName, true );
                specificValueName = mCurrentDocument.Root.Elements( "AddKey" ).Where
                ( x => x.Attribute( "Name" ).Value == keyName );
                if( specificValueName.Count() == 0 )
                {
                    LogError( "Spec # " + specId + " encountered an error with keyName \"" + keyName + "\" not existing before trying to add a AddValue key to it" );
                    return;
                }
            }
            else if( specificValueName.Count() > 1 )
            {
                LogError( "Spec # " + specId + " encountered an error with keyName \"" + keyName + "\" existing too many times before trying to add a AddValue key to it" );
                return;
            }

            // now we need to check if valuename exists already
            XElement addKeyElement = specificValueName.First(); // since we know it's only one by the above checks

            // Every child of the AddKey is expected to carry a Name attribute, as the AddValue
            // elements written below do.
            specificValueName = addKeyElement.Elements().Where( x => x.Attribute( "Name" ).Value == valueName );
            if( specificValueName.Count() > 0 )
            {
                LogError( "Spec # " + specId + " encountered an error with keyName \"" + keyName + "\" and valueName \"" + valueName + "\" where another Spec already defined a value for this pair" );
                return;
            }

            XElement addValue = new XElement( "AddValue" );
            addValue.SetAttributeValue( "Name", valueName );
            addValue.Value = value;
            addKeyElement.Add( addValue );
        }

        /// <summary>
        /// Saves the open document to mDocumentPath and queues configuration documents for
        /// declaration removal. LoadCfgFile sets the type to Cfgset for Fileset documents too, so
        /// those are queued as well; Dataset documents keep their declaration.
        /// </summary>
        private static void HandleCurrentXMLDocument()
        {
            if( mCurrentDocument != null )
            {
                mCurrentDocument.Save( mDocumentPath );

                // for cfgsets (at least), we must clean up the first line of these files to remove the added xml encoding
                if( mCurrentDocumentType == "Cfgset" || mCurrentDocumentType == "UserMode" )
                {
                    if( !mDocumentsToCleanup.Contains( mDocumentPath ) )
                        mDocumentsToCleanup.Add( mDocumentPath );
                }

                // Clearing the reference makes a second call do nothing, so the loaders can call
                // this even when no document is open.
                mCurrentDocument = null;
            }
        }

        /// <summary>
        /// Sets mDocumentPath and creates every folder along the relative path. For "\Cat\Data.xml"
        /// this creates "Cat" under the payload root; a segment whose combined path equals
        /// mDocumentPath is not created as a folder.
        /// </summary>
        private static void HandleNewXMLDocumentPath( string newFile )
        {
            mDocumentPath = CU.PathCombine( mBaseDirectory, newFile );

            if( newFile.StartsWith( "\\" ) )
                newFile = newFile.Substring( 1 );

            // need to make folders when not existing
            string[] folders = newFile.Split( new char[] { '/', '\\' } );
            string currentPath = mBaseDirectory;
            foreach( string folder in folders )
            {
                currentPath = CU.PathCombine( currentPath, folder );
                if( currentPath != mDocumentPath && !Directory.Exists( currentPath ) )
                    Directory.CreateDirectory( currentPath );
            }
        }

        /// <summary>
        /// Opens the dataset document for newFile. Because PrepareBaseDirectory empties the payload
        /// first, an existing file here can only have been saved earlier in this run, so later
        /// specs add to it.
        /// </summary>
        private static bool LoadDataFile( string newFile, string table )
        {
            HandleCurrentXMLDocument();
            HandleNewXMLDocumentPath( newFile );

            if( File.Exists( mDocumentPath ) )
            {
                try
                {
                    mCurrentDocument = XDocument.Load( mDocumentPath );
                }
                catch( Exception e )
                {
                    LogError( "Error loading " + newFile + " from file: " + e.Message );
                    return false;
                }
            }
            else
            {
                try
                {
                    string tableCollection = table;
                    if( !tableCollection.EndsWith( "Collection" ) )
                        tableCollection = table + "Collection";
                    // After the factory's backup of the table collection, the document at
                    // mDocumentPath is loaded and all of its table elements are removed, so only
                    // rows touched by specs appear in the payload.
                    mFactory.BackupBOData( mDocumentPath, new string[] { tableCollection } );
                    mCurrentDocument = XDocument.Load( mDocumentPath );
                    mCurrentDocument.Root.Elements( table ).Remove();

                    // take the setting category and the dataset from the path
                    // and add the settings version
                    string[] splitName = newFile.Split( '\\' );
                    // The first non-empty backslash segment is the setting category and the next
                    // is the dataset: "\Stores\StoreSettings.xml" gives "Stores" and
                    // "StoreSettings". A path with fewer segments throws, which is logged here.
                    int firstGoodIndex = Array.FindIndex( splitName, x => !string.IsNullOrEmpty( x.Trim() ) );

                    string settingCategory = splitName[ firstGoodIndex ];
                    string dataset = splitName[ firstGoodIndex + 1 ];
                    if( dataset.EndsWith( ".xml" ) )
                        dataset = dataset.Substring( 0, dataset.IndexOf( ".xml" ) );
                    string settingsVersionNumber = SaveLoadSettings.Instance.GetSettingVersionNumber( settingCategory, dataset );

                    XElement versionAttrib = new XElement( "SaveSettingsVersion" );
                    versionAttrib.Value = settingsVersionNumber;
                    mCurrentDocument.Root.Add( versionAttrib );
                }
                catch( Exception e )
                {
                    LogError( "Error saving " + newFile + " from file: " + e.Message );
                    return false;
                }
            }
            mCurrentDocumentType = "Dataset";
            mCurrentDocumentName = newFile;
            return true;
        }

        /// <summary>
        /// Opens a configuration or fileset document, saving the previous one first. When the file
        /// was not written earlier in this run, a new document is made with a CfgExport or
        /// FileImportExport root and a Version element named after the dataset.
        /// </summary>
        private static bool LoadCfgFile( string newFile, string documentType )
        {
            HandleCurrentXMLDocument();

            HandleNewXMLDocumentPath( newFile );

            if( File.Exists( mDocumentPath ) )
            {
                try
                {
                    mCurrentDocument = XDocument.Load( mDocumentPath );
                }
                catch( Exception e )
                {
                    LogError( "Error loading " + newFile + " from file: " + e.Message );
                    return false;
                }
            }
            else
            {
                if( documentType == "Fileset" )
                    mCurrentDocument = new XDocument( new XElement( "FileImportExport" ) );
                else
                    mCurrentDocument = new XDocument( new XElement( "CfgExport" ) );

                // we want the folder and the one after it
                // but no assumptions here, need the files to fit the structure
                string[] splitName = newFile.Split( '\\' );
                int firstGoodIndex = Array.FindIndex( splitName, x => !string.IsNullOrEmpty( x.Trim() ) );

                // Same category and dataset split as LoadDataFile; here the version goes into a
                // Version element whose Name attribute is the dataset.
                string settingCategory = splitName[ firstGoodIndex ];
                string dataset = splitName[ firstGoodIndex + 1 ];
                if( dataset.EndsWith( ".xml" ) )
                    dataset = dataset.Substring( 0, dataset.IndexOf( ".xml" ) );
                string settingsVersionNumber = SaveLoadSettings.Instance.GetSettingVersionNumber( settingCategory, dataset );

                XElement versionAttrib = new XElement( "Version" );
                versionAttrib.SetAttributeValue( "Name", dataset );
                versionAttrib.Value = settingsVersionNumber;
                mCurrentDocument.Root.Add( versionAttrib );
            }
            // The type is Cfgset for both document kinds, so HandleCurrentXMLDocument later strips
            // the declaration from Fileset documents too.
            mCurrentDocumentType = "Cfgset";
            mCurrentDocumentName = newFile;

            return ( mCurrentDocument != null );
        }

        /// <summary>
        /// Returns the raw Data text, or null when the cell or its Data element is missing; unlike
        /// GetSpecValueFromCell, it neither trims nor converts booleans.
        /// </summary>
        private static string GetDataFromCell( XElement cell )
        {
            if( cell == null )
                return null;

            cell = cell.Element( ss + "Data" );
            if( cell == null )
                return null;

            string result = cell.Value;
            return result;
        }

        /// <summary>
        /// In header mode each of the columnWidth cells starting at startColumn gives one value. In
        /// letter mode the single cell is both specValue and, split on commas, specValues.
        /// </summary>
        private static void GetSpecValueFromRow( XElement row, int startColumn, int columnWidth, out string[] specValues, out string specValue )
        {
            specValues = null;
            specValue = null;

            if( mInputColumnIsAName )
            {
                specValues = new string[ columnWidth ];
                for( int i = 0; i < columnWidth; i++ )
                {
                    specValues[ i ] = GetSpecValueFromCell( GetCell( row, startColumn + i ) );
                }
            }
            else
            {
                specValue = GetSpecValueFromCell( GetCell( row, startColumn ) );
                // Split always returns at least one element, so specValues is never empty in
                // letter mode.
                specValues = specValue.Split( ',' );
            }
        }

        /// <summary>
        /// Returns "" for a missing cell or Data element, and otherwise the trimmed text. For
        /// Boolean cells, "true" and "false" are parsed first and integers second: "1" gives
        /// "True", and any other integer, such as "0", gives "False".
        /// </summary>
        private static string GetSpecValueFromCell( XElement cell )
        {
            XElement data = null;

            if( cell != null )
                data = cell.Element( ss + "Data" );

            if( data == null )
                return "";

            string result = data.Value;

            string type = data.Attribute( ss + "Type" ).Value;

            switch( type )
            {
                case "Boolean":
                    {
                        try
                        {
                            bool result2008 = bool.Parse( result );
                            if( result2008 )
                                result = "True";
                            else
                                result = "False";
                        }
                        catch
                        {
                            int result2003 = int.Parse( result );
                            if( result2003 == 1 )
                                result = "True";
                            else
                                result = "False";
                        }
                        break;
                    }
                default:
                    break;
            }
            result = result.Trim();
            return result;
        }

        /// <summary>
        /// Trims the value and maps "not found" and "do not manage" (any case) and "N / A"-style
        /// text to "n/a", "enabled" to "true" and "disabled" to "false". Other text is kept
        /// trimmed. Returns false with a null result only for null input, and "" stays "".
        /// </summary>
        private static bool PrepareSpecValue( string specValue, out string preparedValue )
        {
            preparedValue = null;
            if( specValue == null )
                return false;

            preparedValue = specValue.Trim();
            if( preparedValue == "" )
                return true;

            string lowerFull = preparedValue.ToLower();
            string lowerWithoutSpaces = lowerFull.Replace( " ", "" );

            if( lowerFull == "not found" || lowerFull == "do not manage" )
            {
                preparedValue = "n/a";
                return true;
            }

            if( lowerWithoutSpaces == "n/a" )
            {
                preparedValue = "n/a";
                return true;
            }

            switch( preparedValue.ToLower() )
            {
                case "enabled":
                    {
                        preparedValue = "true";
                        break;
                    }
                case "disabled":
                    {
                        preparedValue = "false";
                        break;
                    }
                default:
                    break;
            }


            return true;
        }

        /// <summary>
        /// Collapses runs of spaces before matching, so "Do   not  manage" and "N / A" count as
        /// N/A; null and "" do not.
        /// </summary>
        private static bool IsSpecValueNA( string specValue )
        {
            if( string.IsNullOrEmpty( specValue ) )
                return false;

            string lowerFull = specValue.ToLower();

            int dblSpace = lowerFull.IndexOf( "  " );
            while( dblSpace > -1 )
            {
                lowerFull = lowerFull.Replace( "  ", " " );
                dblSpace = lowerFull.IndexOf( "  " );
            }

            if( lowerFull == "do not manage" || lowerFull == "not found" )
                return true;

            string lowerWithoutSpaces = lowerFull.Replace( " ", "" );
            switch( lowerWithoutSpaces )
            {
                case "n/a":
                    return true;
                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Any exception, including a missing "Configuration Information" sheet for which GetSheet
        /// returns null, is reported on the console and leaves the result null.
        /// </summary>
        private static string GetSoftwareVersion( int columnNumber ) // finds the first instance of a specific cell value, like Software Version
        {
            string result = null;
            try
            {
                XElement sheet = GetSheet( "Configuration Information" );
                foreach( XElement row in sheet.Elements( ss + "Row" ) )
                {
                    XElement tempCell = sheet.Element( ss + "Data" );
                    if( tempCell != null )
                    {
                        string tempValue = tempCell.Value;
                        if( tempValue.ToLower().Equals( "software version" ) )
                        {
                            XElement valueCell = GetCell( row, columnNumber );
                            result = valueCell.Element( "Data" ).Value;
                            break;
                        }
                    }
                }

            }
            catch( Exception )
            {
                Console.WriteLine( "Could not find the Configuration Information tab or read the software version from file.  Check the requirements file to make sure it exists." );
            }

            return result;
        }

        /// <summary>
        /// Returns the first worksheet whose Name attribute equals sheetName exactly, or null when
        /// there is no workbook or no such sheet.
        /// </summary>
        private static XElement GetSheet( string sheetName )
        {
            if( mExcelDocument == null )
                return null;

            var sheets = mExcelDocument.Elements( ss + "Worksheet" );
            if( sheets == null || sheets.Count() == 0 )
                return null;
            foreach( XElement sheet in sheets )
            {
                var sheetAttrib = sheet.Attribute( ss + "Name" );
                if( sheetAttrib != null )
                {
                    if( sheetAttrib.Value == sheetName )
                        return sheet;
                }
            }

            return null;
        }

        /// <summary>
        /// Maps each configured column key to the position of the header cell whose text equals
        /// that key's configured column name. It stops once every configured column is found. Two
        /// header cells matching the same key make Add throw.
        /// </summary>
        private static void FindColumnLetters( XElement workSheet )
        {
            XElement row = workSheet.Element( ss + "Table" ).Element( ss + "Row" ); // just get the first row, these columns should always exist
            int rowLength = RowLength( row );
            int foundColumns = 0;
            int totalColumns = mSettings.Columns.Count;
            mColumnNameToLetter = new Dictionary<string, int>();
            for( int i = 0; i < rowLength && foundColumns < totalColumns; i++ )
            {
                XElement cell = GetCell( row, i );
                if( cell == null )
                    continue;
                cell = cell.Element( ss + "Data" );
                if( cell == null )
                    continue;
                string columnName = cell.Value;
                // FirstOrDefault on the pairs yields a default pair with a null Key when no column
                // name matches, which the check below skips.
                string key = mSettings.Columns.FirstOrDefault( x => x.Value == columnName ).Key;
                if( !string.IsNullOrEmpty( key ) )
                {
                    mColumnNameToLetter.Add( key, i );
                    foundColumns++;
                }
            }
        }

        /// <summary>
        /// Finds the cell at a zero-based column position. Index attributes are 1-based jumps, and
        /// MergeAcross makes one cell cover more columns. Example: a cell with Index 4 and
        /// MergeAcross 2 covers positions 3 to 5, so asking for 3 returns it, while asking for 4
        /// returns null because the position jumps to 6.
        /// </summary>
        private static XElement GetCell( XElement row, int index )
        {
            if( index < 0 )
                return null;

            int position = 0;
            foreach( XElement cell in row.Elements( ss + "Cell" ) )
            {
                var indexAttrib = cell.Attribute( ss + "Index" );
                if( indexAttrib != null )
                {
                    // need to set position here
                    position = int.Parse( indexAttrib.Value ) - 1; // -1 because we iterate at the bottom to fix it
                }

                if( index == position )
                {
                    return cell;
                }
                else if( position > index )
                    break;

                position++;

                var mergeAttrib = cell.Attribute( ss + "MergeAcross" );
                if( mergeAttrib != null )
                {
                    position += int.Parse( mergeAttrib.Value );
                }
            }
            return null;
        }

        /// <summary>
        /// Walks the cells with the same Index and MergeAcross rules as GetCell; FindColumnLetters
        /// uses the result as the bound for its header scan.
        /// </summary>
        private static int RowLength( XElement row )
        {
            int length = -1;
            var cells = row.Elements( ss + "Cell" );
            if( cells == null || cells.Count() == -1 )
                return length;
            foreach( XElement cell in cells )
            {
                var indexAttrib = cell.Attribute( ss + "Index" );
                if( indexAttrib != null )
                {
                    length = int.Parse( indexAttrib.Value ) - 1; // -1 because we iterate at the bottom to fix it
                }
                length++;

                var mergeAttrib = cell.Attribute( ss + "MergeAcross" );
                if( mergeAttrib != null )
                {
                    length += int.Parse( mergeAttrib.Value );
                }
            }
            return length;
        }

        /// <summary>
        /// Loads the whole workbook into memory; a file that is not XML fails here and is logged.
        /// </summary>
        private static bool OpenSpecsFile()
        {
            try
            {
                XDocument xdoc = XDocument.Load( mConfigData.InputFile );
                mExcelDocument = xdoc.Root; // the workbook
            }
            catch( Exception )
            {
                LogError( "Could not open requirements document: " + mConfigData.InputFile );
                Console.WriteLine( "Could not open requirements document: {0}", mConfigData.InputFile );
                return false;
            }

            return true;
        }

        /// <summary>
        /// The pattern is not anchored, so any text containing a digit passes: "4.2", "12" and
        /// "Spec 4.2" are all accepted.
        /// </summary>
        private static bool IsValidSpecId( string specId ) // can contain numbers and dots
        {
            Match m = Regex.Match( specId, @"\d[\d.]*" );
            if( m.Success )
                return true;
            return false;
        }

        /// <summary>
        /// Reads the spec's Type under CFG_SPECNUMBER_PATH and checks it against
        /// IgnorableSpecTypes, an exact match per entry.
        /// </summary>
        private static bool CanIgnoreSpec( string specId )
        {
            string specPath = CFG_SPECNUMBER_PATH + "\\" + specId;

            string type = C.GetString( specPath, "Type" );
            if( mSettings.IgnorableSpecTypes.Contains( type ) )
                return true;

            return false;
        }

        /// <summary>
        /// The payload directory is deleted recursively and recreated, so everything in it from a
        /// previous run is lost. The loaders can then treat any existing file as one written
        /// earlier in this run.
        /// </summary>
        private static void PrepareBaseDirectory()
        {
            mBaseDirectory = C.GetString( "SettingsImport", "SettingsFileLocation", @"C:\temp\SettingsFileLocation" );

            if( Directory.Exists( mBaseDirectory ) )
                Directory.Delete( mBaseDirectory, true );

            Directory.CreateDirectory( mBaseDirectory );

            if( !string.IsNullOrEmpty( mSoftwareVersion ) )
            {
                // version.txt holds the software version on its first line and the local time of
                // the run on its second.
                StreamWriter sw = File.CreateText( CU.PathCombine( mBaseDirectory, "version.txt" ) );
                sw.WriteLine( mSoftwareVersion );
                sw.WriteLine( System.DateTime.Now.ToString() );
                sw.Close();
            }
        }

        /// <summary>
        /// Returns 0 on success and 1 on failure. A failure is printed to the console only, because
        /// the log location may not have been read yet.
        /// </summary>
        private static int GetExcelConfigInfo()
        {
            int success = 1;
            try
            {
                mLogFileLocation = C.GetString( CFG_BASE_PATH, "LoadSettingsLogFile" );

                PayloadConfigSettings settings = new PayloadConfigSettings();
                string containerName = CFG_BASE_PATH + "\\ExcelColumnNames";
                // Comma lists are split without trimming, so "Main, Extra" yields " Extra", which
                // will not match a sheet named "Extra".
                settings.IgnorableSpecTypes = C.GetString( CFG_BASE_PATH, "IgnoreTypes" ).Split( new char[] { ',' } );
                settings.Columns = new Dictionary<string, string>();
                string[] columnCfgItems = C.GetValueNames( containerName );
                foreach( string columnCfgItem in columnCfgItems )
                    settings.Columns.Add( columnCfgItem, C.GetString( containerName, columnCfgItem ) );
                settings.ConfigurationTabName = C.GetString( CFG_BASE_PATH, "ConfigurationTabName" );
                settings.SettingsTabNames = C.GetString( CFG_BASE_PATH, "SettingsTabNames" ).Split( new char[] { ',' } );

                string containerName2 = CFG_BASE_PATH + "\\ImportTypes";
                var containerNameSubKeys = C.GetSubKeyNames( containerName2 );

                settings.Types = new Dictionary<string, string[] >();
                foreach( string type in containerNameSubKeys )
                {
                    string[] theColumns = C.GetString( containerName2 + "\\" + type, "ExcelColumns" ).Split( new char[] { ',' } );
                    settings.Types.Add( type, theColumns );
                }

                settings.SpecHeadingNumbers = C.GetValueNames( CFG_BASE_PATH + "\\SpecificationHeadingNumbers" );
                mSettings = settings;
                success = 0;
            }
            catch( Exception e )
            {
                Console.WriteLine( "Error getting Config data from SettingsImport.xml: " + e.Message );
                success = 1; // cannot find log file, cannot work
                return success;
            }
            return success;
        }

        /// <summary>
        /// Reads SettingGroups.xml from the configured folder. A missing setting or a load error is
        /// logged and returns false, which makes Work stop.
        /// </summary>
        internal static bool LoadSettingGroupsXML()
        {
            try
            {
                string xmlLocation = C.GetString( "ConfigurationCompareToolConfig", "SettingGroupXmlPath" );
                if( !string.IsNullOrEmpty( xmlLocation ) )
                {
                    string actualPath = Velneto.RetailPlatform.Config.PathAccessor.Qualify( xmlLocation );

                    mSettingGroupsDocument = XDocument.Load(
                            actualPath + "\\SettingGroups.xml" );
                    return true;
                }
                else
                    LogError( "Config file ConfigurationCompareToolConfig is not on this machine" );
            }
            catch( Exception e )
            {
                LogError( "Error loading the SettingGroups.xml: " + e.Message );
            }
            return false;
        }

        /// <summary>
        /// Walks the setting-groups document along the XML file's path. The first segment is
        /// matched against SettingsGroup elements and later segments against any child's Name
        /// attribute. Example: "\Stores\StoreSettings.xml" becomes "Stores\StoreSettings" and finds
        /// the group "Stores", then its child "StoreSettings". Any missing step returns null.
        /// </summary>
        internal static XElement GetTableInfo( string xmlFile )
        {
            XElement startLocation = mSettingGroupsDocument.Root;

            string tempLocation = xmlFile;
            if( tempLocation.StartsWith( "\\" ) )
                tempLocation = tempLocation.Substring( 1 );
            if( tempLocation.EndsWith( ".xml" ) )
                tempLocation = tempLocation.Substring( 0, tempLocation.Length - ".xml".Length );

            int index = tempLocation.IndexOf( '\\' );
            int howMany = tempLocation.Count( x => x == '\\' ) + 1;
            for( int i = 0; i < howMany; i++ )
            {
                IEnumerable<XElement> groupsOrValues = i == 0 ? startLocation.Elements( "SettingsGroup" ) : startLocation.Elements();
                string thisName = index > -1 ? tempLocation.Substring( 0, index ) : tempLocation;
                tempLocation = index > -1 ? tempLocation.Substring( index + 1 ) : null;
                index = tempLocation != null ? tempLocation.IndexOf( '\\' ) : -1;

                XElement strtLoc = null;
                foreach( var gov in groupsOrValues )
                {
                    if( gov.Attribute( "Name" ).Value == thisName )
                    {
                        strtLoc = gov;
                        break;
                    }
                }

                if( strtLoc == null )
                {
                    // element not found, not good
                    return null;
                }

                startLocation = strtLoc;
            }

            return startLocation;
        }

        /// <summary>
        /// True for null, empty or whitespace-only text.
        /// </summary>
        private static bool IsStringEmpty( string test )
        {
            if( test == null || string.IsNullOrEmpty( test.Trim() ) )
                return true;

            return false;
        }

        /// <summary>
        /// Every entry is also echoed to the console; any entry makes MakePayload return 1 and
        /// write the log file.
        /// </summary>
        private static void LogError( string errorString )
        {
            if( mLogEntries == null )
                mLogEntries = new List<string>();
            mLogEntries.Add( errorString );
            Console.WriteLine( errorString );
        }

        /// <summary>
        /// Returns the distinct part counts of the inputs in first-seen order: comma count plus one
        /// for a string, non-null entries for a string array, and -1 for anything else. Example:
        /// "a", "b,c" and "d,e" give [1, 2].
        /// </summary>
        private static List<int> CountDeliminations( List<object> inputs )
        {
            List<int> repeats = new List<int>();

            foreach( object o in inputs )
            {
                int repeatCount = -1;
                if( o is string[] )
                    repeatCount = ( ( string[] ) o ).Count( x => x != null );
                else if( o is string )
                    repeatCount = ( ( ( string ) o ).Count( x => x == ',' ) ) + 1;

                if( !repeats.Contains( repeatCount ) )
                    repeats.Add( repeatCount );
            }

            return repeats;
        }

        /// <summary>
        /// Converts column letters to a zero-based column number: "C" gives 2. For "AA" the last
        /// letter gives 0, and the first letter gives 0 + 1 = 1, multiplied by 26, for a total of
        /// 26; "AB" gives 27. Work calls it only with text of one or more letters.
        /// </summary>
        private static int ConvertExcelColumnLetterToNumber( string input )
        {
            int stringLength = input.Length;
            string lowerString = input.ToLower();
            int total = lowerString[ stringLength - 1 ] - 'a'; // - 'a' to bring it down from like 97 to 0

            for( int i = stringLength - 2; i > -1; i-- ) // -2 because last letter is already dealt with (-1 for size, -1 for don't do last one again)
            {
                char letter = lowerString[ i ];
                int letterTotal = letter - 'a';
                if( i == 0 ) // add one because at this point 'a' == 0, need 0 => 1 (and no more, don't want 'z' to be == 25 but want 'aa' to prefix that with a 1
                    letterTotal++;
                letterTotal *= ( int ) Math.Pow( 26, stringLength - i - 1 );
                total += letterTotal;
            }
            return total;
        }
    }
}
