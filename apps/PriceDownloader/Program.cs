/*
 * Downloads a device's price list from the pricing service, imports it through the price importer
 * helper, and then refreshes the price database, records the download in the software manifest and
 * sends a confirmation back, depending on the switches given. Main first turns the command-line
 * switches into static flags. It then creates the three loggers, reads the device identity from
 * configuration, and takes one path: connection test, confirmation test, cache purge, or
 * download-and-import. The flags, the shared pricing client and the import helper are static
 * fields that Main and the helper methods all read. Log tolerates loggers that do not exist yet,
 * so messages written before they are created reach only the console.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Solrerio;
using Velneto.RetailPlatform.Instrumentation;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.SoftwareManifest;

namespace PriceDownloader
{
    class Program
    {
        // Exit codes
        enum EXITCODE
        {
            /// <summary>
            /// Main returns the numeric value of one of these codes; the test switches instead
            /// return the literal 1, which has the same value as ERR_USAGE.
            /// </summary>
            SUCCESS = 0,
            ERR_USAGE = 1,                  // incorrect command line usage
            ERR_KNUMBER_NOT_SET = 2,        // knumber not configured
            ERR_PRICE_DOWNLOAD = 3,         // error requesting price
            ERR_PRICE_IMPORT = 4,           // error processing price
            ERR_FATAL_UNKNOWN = 5
        }

        /// <summary>
        /// Set by default and cleared by /nc; it is read only after a successful import that
        /// downloaded at least one price.
        /// </summary>
        static private bool _sendImportResponse = true;
        /// <summary>
        /// Set by /test:kdfsconfirm and /test:kdfscheck; once either is set, parsing stops and Main
        /// returns after running that test alone.
        /// </summary>
        static private bool _testSendImportResponse = false;
        static private bool _testConnection = false;

        /// <summary>
        /// With /d the download still happens and only the import is skipped; this also wins over
        /// /e.
        /// </summary>
        static private bool _downloadOnly = false;
        /// <summary>
        /// With /f the stored ETag is cleared before the request is built, so the server cannot
        /// match it against an earlier download.
        /// </summary>
        static private bool _downloadForce = false;
        static private bool _dbRefresh = false;
        /// <summary>
        /// Passed straight through as the second argument of GetPricingInfo.
        /// </summary>
        static private bool _checkIsCurrent = false;
        /// <summary>
        /// With /e the import is attempted from the existing price file even when the download
        /// status is not OK.
        /// </summary>
        static private bool _importEvenIfDownloadError = false;
        static private bool _purgeCache = false;
        static private bool _updateManifest = true;

        /// <summary>
        /// Combined with the output folder both when importing, as the helper's merge file, and
        /// when purging, so both paths act on the same file.
        /// </summary>
        static private string _importHelperWorkFile = "ImportPriceMerge.xml";

        /// <summary>
        /// All three loggers stay null until Main has parsed the switches without error; Log checks
        /// each one for null before writing to it.
        /// </summary>
        static private Velneto.RetailPlatform.Logging.LoggingHelper _eventLogger;
        static private StreamWriter _streamLogger;
        static private TraceLoggingHelper _traceLogger;

        /// <summary>
        /// Created at the start of Main, before the switches are parsed, because Usage reads its
        /// OutputFolder.
        /// </summary>
        static SolrerioPricing _solrerio = null;
        /// <summary>
        /// Replaced by a new instance on every call to SendPriceImportStatus.
        /// </summary>
        static SolrerioPricingResponder _solrerioResponder = null;
        static Velneto.PM.PriceImporterHelper.PriceImporterHelper _pih = null;

        /// <summary>
        /// Used as the name of both the event logger and the trace logger.
        /// </summary>
        const string TRACELOG_NAME = "PriceDownloader";

        /// <summary>
        /// Returns the exit code as an int; the value falls through the branches below, and any
        /// exception sets ERR_FATAL_UNKNOWN.
        /// </summary>
        static int Main(string[] args)
        {
            EXITCODE exitCode = EXITCODE.SUCCESS;

            try
            {
                _solrerio = new SolrerioPricing();
                _pih = new Velneto.PM.PriceImporterHelper.PriceImporterHelper();

                // Parse command line option
                if (args.Length > 0)
                {
                    for (int i = 0; i < args.Length; i++)
                    {
                        // Stops at the first switch that set a usage error, so any switches after
                        // /? or after an unknown switch are never read.
                        if (exitCode != EXITCODE.SUCCESS)
                        {
                            break;
                        }
                        // Switches are compared in lower case, so /F and /f mean the same.
                        switch (args[i].ToLower())
                        {
                            case "/f":
                                _downloadForce = true;
                                break;

                            case "/d":
                                _downloadOnly = true;
                                break;

                            case "/r":
                                _dbRefresh = true;
                                break;

                            case "/c":
                                _checkIsCurrent = true;
                                break;

                            case "/e":
                                _importEvenIfDownloadError = true;
                                break;

                            case "/p":
                                _purgeCache = true;
                                break;

                            case "/m":
                                _updateManifest = false;
                                break;                            

                            case "/nc":
                                _sendImportResponse = false;
                                break;                            

                            //----------------------------------------
                            // invoke with the /test:manifest option to test manifest update
                            case "/test:manifest":
                                // The etag always comes from args[1], whatever position the switch
                                // is in: "/test:manifest abc" writes an entry with etag abc and a
                                // count of 999. This returns before the loggers exist, so
                                // UpdateManifest's messages go to the console only.
                                String etagStr = (args.Length > 1) ? args[1] : "TEST-05E43A16fC31f2783A203655E3B-gzip"; // optional second parameter is the etag to use
                                UpdateManifest(etagStr, 999);
                                return 1;

                            case "/test:kdfsconfirm":
                                _testSendImportResponse = true;
                                break;

                            case "/test:kdfscheck":
                                _testConnection = true;
                                break;

                            case "/?":
                                Usage();
                                exitCode = EXITCODE.ERR_USAGE;
                                break;

                            default:
                                Usage("ERROR: Invalid option: " + args[i]);
                                exitCode = EXITCODE.ERR_USAGE;
                                break;
                        }
                        //----------------------------------------
                        if (_testSendImportResponse || _testConnection)
                        {
                            break;
                        }
                    }
                }

                //----------------------------------------
                if (exitCode == EXITCODE.SUCCESS)
                {
                    _eventLogger = new Velneto.RetailPlatform.Logging.LoggingHelper(TRACELOG_NAME);
                    // This StreamWriter constructor creates or overwrites the file, so the text
                    // log holds only the latest run.
                    _streamLogger = new StreamWriter(System.IO.Path.Combine(_solrerio.OutputFolder, "LogPriceDownloader.txt"));

                    // the trace keeps 7 files of 5000 KB each
                    _traceLogger = new TraceLoggingHelper(TRACELOG_NAME, _solrerio.OutputFolder, MsgPrio.DEFAULT, LogMode.FILE_ONLY, 7, 5000);

                    //----------------------------------------
                    string knumber = GetKNumber();
                    string countryCode = GetCountry();
                    string retailerId = GetRetailerID();
                    string storeId = GetStoreID();

                    Log(String.Format("PriceDownloader - Config Data: knumber={0} countryCode={1} retailerId={2} storeID={3}", knumber, countryCode, retailerId, storeId));

                    //----------------------------------------
                    if (_testConnection)
                    {
                        // The connection test runs even when knumber or countryCode is null.
                        SendTestConnection(knumber, countryCode);
                        return 1; // test only - do not invoke any other options
                    }

                    if (_testSendImportResponse)
                    {
                        // Uses an explicit etag from the second argument if one was given;
                        // otherwise it sends the ETag stored from the last download.
                        string etag = (args.Length > 1) ? args[1] : _solrerio.ETag;
                        SendPriceImportStatus(knumber, etag, retailerId, storeId);
                        return 1; // test only - do not invoke any other options
                    }

                    // A purge takes precedence over every download switch: with /p nothing is
                    // downloaded or imported, and the exit code stays SUCCESS.
                    if (_purgeCache)
                    {
                        Log("PriceDownloader - Purge Cache");
                        PurgeCache();
                    }
                    else
                    {
                        // The switch summary is logged only when at least one of these five
                        // switches is set.
                        if (_downloadForce || _downloadOnly || _dbRefresh || _checkIsCurrent || _importEvenIfDownloadError)
                        {
                            Log(String.Format("PriceDownloader - CMD LINE OPTIONS: {0}{1}{2}{3}{4}",
                                            (_downloadForce ? "ForceDownload " : String.Empty),
                                            (_downloadOnly ? "NoImport " : String.Empty),
                                            (_dbRefresh ? "DbRefresh " : String.Empty),
                                            (_checkIsCurrent ? "CheckIsCurrent " : String.Empty),
                                            (_importEvenIfDownloadError ? "ImportEvenIfDownloadError" : String.Empty)));
                        }

                        // Both values are passed unchanged to ImportPrices as its last two
                        // arguments.
                        bool overWriteControlList = false;
                        int maxAttempts = 5;

                        // Without a usable knumber nothing is requested and the run ends with
                        // ERR_KNUMBER_NOT_SET.
                        if (!String.IsNullOrEmpty(knumber))
                        {
                            _solrerio.DeviceID = knumber;
                            _solrerio.CountryCode = countryCode;
                            _solrerio.RetailerID = retailerId;
                            _solrerio.StoreID = storeId;

                            if (_downloadForce)
                            {
                                Log("PriceDownloader - Force Download ENABLED - clear the ETag");
                                // The ETag is cleared before the Url is logged and before the
                                // request is made, so the cleared value is what the request uses.
                                _solrerio.ETag = "";
                            }

                            Log("PriceDownloader - Download Prices ...");
                            Log(String.Format("PriceDownloader - Url:{0}", _solrerio.Url));

                            int numPricesDownloaded = 0;
                            System.Xml.XmlDocument responseXml = new XmlDocument();
                            // responseXml is passed by reference and filled by the call; the
                            // connection status it returns decides whether the import may run.
                            SolrerioDevice.ConnectionStatus status = _solrerio.GetPricingInfo(ref responseXml, _checkIsCurrent);

                            // handle IsCurrent response 
                            string statusAttr = "";
                            // When no XML was loaded, DocumentElement is null, so statusAttr stays
                            // empty and the price count stays 0.
                            if (responseXml.DocumentElement != null)
                            {
                                System.Xml.XmlAttribute attr = responseXml.DocumentElement.Attributes["Status"];
                                if (attr != null)
                                {
                                    statusAttr = attr.Value;
                                }
                                // Counts PriceableItem children of a PriceableItems root element;
                                // for example, a response holding three such items gives 3.
                                numPricesDownloaded = responseXml.SelectNodes("PriceableItems/PriceableItem").Count;
                            }

                            Log(String.Format("PriceDownloader - ETag:{0}", _solrerio.ETag));
                            // The Http field shows the number and then the enum name, for example
                            // 304-NotModified, or stays empty when there is no HTTP status.
                            Log(String.Format("PriceDownloader - Web:{0} Http:{1} Status:{2} Prices:{3}", status.WebStatus, (!status.HttpStatus.HasValue ? "" : (Int32)status.HttpStatus.Value + "-" + status.HttpStatus), statusAttr, numPricesDownloaded));
                             
                            if ((status.WebStatus == SolrerioBase.WebStatusCodes.OK) && (numPricesDownloaded == 0))
                            {
                                Log("PriceDownloader - No prices defined at the server for this device");
                            }

                            // The import may run in three cases: an OK status with at least one
                            // price, an HTTP 304 (the cached file is used), or /e. An OK status
                            // with zero prices and no 304 or /e takes the else branch and gives
                            // ERR_PRICE_DOWNLOAD.
                            if (((status.WebStatus == SolrerioBase.WebStatusCodes.OK) && (numPricesDownloaded > 0 )) ||
                                (status.HttpStatus.HasValue && (status.HttpStatus.Value == System.Net.HttpStatusCode.NotModified)) ||
                                _importEvenIfDownloadError)
                            {
                                if (_downloadOnly)
                                {
                                    Log("PriceDownloader - Download Only is ENABLED so Import skipped");
                                }
                                else if (File.Exists(_solrerio.PriceFile))
                                {
                                    // Reached only when the price file exists; if it does not,
                                    // nothing is imported and the exit code stays SUCCESS.
                                    Log("PriceDownloader - Import Prices ...");
                                    // The merge file must be set before ImportPrices runs, because
                                    // the helper uses it during the import.
                                    _pih.PriceCollectionMergeFilename = System.IO.Path.Combine(_solrerio.OutputFolder, _importHelperWorkFile);
                                    // A false result from ImportPrices gives ERR_PRICE_IMPORT and
                                    // skips the refresh, the manifest update and the confirmation.
                                    if (_pih.ImportPrices(_solrerio.PriceFile, _streamLogger, maxAttempts, overWriteControlList))
                                    {
                                        if (_dbRefresh)
                                        {
                                            Log("PriceDownloader - Refresh Price Database ...");
                                            _pih.RefreshPrices();
                                        }

                                        // After a 304 or a /e import, no prices were counted in
                                        // this run, so the manifest update and the confirmation
                                        // are skipped even though the import ran.
                                        if (numPricesDownloaded > 0)
                                        {
                                            if (_updateManifest)
                                            {
                                                Log("PriceDownloader - Update Manifest ...");
                                                UpdateManifest(_solrerio.ETag, numPricesDownloaded);
                                            }

                                            if (_sendImportResponse)
                                            {
                                                // DeviceID holds the knumber assigned above, so this
                                                // sends the same identity that was used for the
                                                // download.
                                                SendPriceImportStatus(_solrerio.DeviceID, _solrerio.ETag, retailerId, storeId);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        exitCode = EXITCODE.ERR_PRICE_IMPORT;
                                    }
                                }
                            }
                            else
                            {
                                exitCode = EXITCODE.ERR_PRICE_DOWNLOAD;
                            }
                        }
                        else
                        {
                            exitCode = EXITCODE.ERR_KNUMBER_NOT_SET;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This catches failures anywhere in Main, including logger creation; Log still
                // writes to whichever loggers already exist.
                Log(String.Format("PriceDownloader - Exception: {0}", ex));

                exitCode = EXITCODE.ERR_FATAL_UNKNOWN;
            }

            Log(String.Format("PriceDownloader - Done.  Exit Code: {0}", exitCode));

            // Closing flushes the buffered text log; it is skipped when the writer was never
            // created.
            if (_streamLogger != null)
            {
                _streamLogger.Close();
                _streamLogger = null;
            }

            return (int)exitCode;
        }

        /// <summary>
        /// The default empty message prints a blank line before the banner; reading OutputFolder
        /// requires that _solrerio was already created.
        /// </summary>
        static private void Usage(String msg = "")
        {
            Console.Out.WriteLine(msg);
            Console.Out.WriteLine("=====================================================");
            Console.Out.WriteLine("USAGE: PriceDownloader [ /d | /f | /c |/r | /e | /p | /m | /nc ]");
            Console.Out.WriteLine("  /d  - Download prices only. Do not import the prices.");
            Console.Out.WriteLine("  /f  - Force price download (i.e. don't use ETag).");
            Console.Out.WriteLine("  /c  - Check config data (i.e IsCurrent) before download.");
            Console.Out.WriteLine("  /r  - Refresh Pricing Data, Barcode Overrides, and enable Pricing Managed Dialog");
            Console.Out.WriteLine("  /e  - Import even if download error (if cached file exists) - overridden by /d");
            Console.Out.WriteLine("  /p  - Purge cached price files and ETag. Also disable Managed Remotely dialog");
            Console.Out.WriteLine("  /m  - do NOT update the manifest");
            Console.Out.WriteLine("  /nc - do NOT send SOLRERIO a confirmation response");
            Console.Out.WriteLine("  /test:manifest [etag] - Add a test manifest entry");
            Console.Out.WriteLine("  /test:kdfsconfirm [etag] - Send a test confirm msg to SOLRERIO");
            Console.Out.WriteLine("  /test:kdfscheck - Call SolrerioDevice.GetConnectionStatus()");
            Console.Out.WriteLine();
            Console.Out.WriteLine("This tool downloads and imports prices from the SOLRERIO Cloud Pricing server.");
            Console.Out.WriteLine("Results from this tool can be found in this folder: {0}", _solrerio.OutputFolder);
            Console.Out.WriteLine();
        }
        
        /// <summary>
        /// Always writes to the console; each other logger is written only once it has been
        /// created. Text log lines are prefixed with the local time.
        /// </summary>
        static private void Log(String msg)
        {
            // Commandline
            Console.Out.WriteLine(msg);

            // Eventlog
            if (_eventLogger != null) _eventLogger.LogInfo(msg);
            
            // Stream write
            if (_streamLogger != null) _streamLogger.WriteLine(String.Format("{0} - {1}", DateTime.Now.ToString(), msg));
            
            // Trace write
            if (_traceLogger != null) _traceLogger.LogInfo(msg);
        }

        /// <summary>
        /// Clearing the ETag means the next run with an OK response replaces the cache. The cached
        /// price file and the merge work file are deleted only if they exist, so a purge also
        /// succeeds when they are already gone.
        /// </summary>
        static private void PurgeCache()
        {
            // clear the ETag
            _solrerio.ETag = "";

            // delete the file if it exists
            if (File.Exists(_solrerio.PriceFile))
            {
                File.Delete(_solrerio.PriceFile);
            }

            string workFile = System.IO.Path.Combine(_solrerio.OutputFolder, _importHelperWorkFile);

            if (File.Exists(workFile))
            {
                File.Delete(workFile);
            }

            // clear the "managed remotely" setting
            Cfg.SetBool("PricingSettingsPrivate", "ManagedRemotely", false);
        }

        //===================================================================
        // update the manifest to reflect the current ETag
        //===================================================================
        static private void UpdateManifest(String etag, Int32 numPricesLoaded)
        {
            // Every exception is caught and logged here, so a manifest failure never changes
            // Main's exit code.
            try
            {
                String name = "Cloud Product Pricing";

                Log(String.Format("PriceDownloader - UpdateManifest [{0}] [{1}]", name, etag));

                SoftwareManifestManager manifestMgr = new SoftwareManifestManager();
                // Looks up the entry by its fixed name and creates a new one when none exists, so
                // repeated runs update a single entry.
                IManifestEntry entry = manifestMgr.GetEntry(ManifestType.INSTALLED_SOFTWARE, name);
                if (entry == null)
                {
                    entry = new ManifestEntry(new SoftwareID(name));
                }

                entry.Category = ManifestEntry.GetCategoryType("CMS_SETTINGS");

                // The version date is set to the local time of this update and the version string
                // to the etag, so the manifest shows when the download was imported and which
                // download it was.
                DateTime now = DateTime.Now;
                entry.ISoftwareID.Version = now;
                entry.ISoftwareID.VersionStr = etag;
                entry.InstallMechanism = ManifestEntry.GetInstallMechanismType("INTERNET");
                entry.RetainOnUpgrade = true;
                // The associated data is replaced as a whole with just these two keys.
                Dictionary<String, String> assocData = new Dictionary<String, String>();
                assocData.Add("ETag", etag);
                assocData.Add("NumPrices", numPricesLoaded.ToString());
                entry.AssociatedData = assocData;

                manifestMgr.UpdateEntry(entry);
            }
            catch (Exception ex)
            {
                Log("PriceDownloader - EXCEPTION in UpdateManifest() - " + ex.Message);
            }

        }

        //===================================================================
        // Send a confirmation message to SOLRERIO telling success/failure of price load
        //===================================================================
        static private void SendPriceImportStatus(String knumber, String etag, String retailerId, String storeId)
        {
            // Exceptions are only logged, so a failed confirmation leaves the exit code unchanged.
            try
            {
                _solrerioResponder = new SolrerioPricingResponder(knumber, etag, retailerId, storeId);

                Log("PriceDownloader - Send SOLRERIO a confirmation ...");
                Log(String.Format("PriceDownloader - Url:{0}", _solrerioResponder.Url));

                // Always reports true; Main calls this only after a successful import, or from the
                // confirmation test.
                SolrerioPricingResponder.ConnectionStatus priceImportStatus = _solrerioResponder.SendPriceImportStatus(true);

                Log(String.Format("PriceDownloader - Web:{0} Http:{1}", priceImportStatus.WebStatus, (!priceImportStatus.HttpStatus.HasValue ? "" : (Int32)priceImportStatus.HttpStatus.Value + "-" + priceImportStatus.HttpStatus)));
            }
            catch (Exception ex)
            {
                Log("PriceDownloader - EXCEPTION in SendPriceImportStatus() - " + ex.Message);
            }
        }

        //------------------------------------------------------
        // Test the connection to SOLRERIO
        static private void SendTestConnection(String knumber, String countryCode)
        {
            // No exception handling here, so a failure ends up in Main's catch and gives
            // ERR_FATAL_UNKNOWN instead of the test's 1.
            SolrerioDevice solrerioDevice = new SolrerioDevice(knumber, countryCode);

            Log("TestConnection - Call SolrerioDevice.GetConnectionStatus() ...");
            Log(String.Format("Url:{0}", solrerioDevice.Url));

            SolrerioDevice.ConnectionStatus status = solrerioDevice.GetConnectionStatus();

            Log(String.Format("TestConnection - Web:{0} Http:{1}", status.WebStatus, (!status.HttpStatus.HasValue ? "" : (Int32)status.HttpStatus.Value + "-" + status.HttpStatus)));
        }

        //------------------------------------------------------
        static private string GetRetailerID() 
        {
            // Returned as read from configuration, with no fallback.
            return Cfg.GetString("DeviceClientInfo", "RetailerId");
        }

        //------------------------------------------------------
        static private string GetStoreID()
        {
            string storeID = Cfg.GetString("DeviceClientInfo", "StoreId");

            if (String.IsNullOrEmpty(storeID))
            {
                // Falls back to the retailer settings only when the device client info has no
                // store ID.
                storeID = Cfg.GetString(@"RetailerSettingsValues\RetailerInfo", "StoreID");
            }

            return storeID;
        }

        //------------------------------------------------------
        // The Kiosk knumber is read from the RetailerSettingsValues.xml file.
        static private string GetKNumber()
        {
            // The bare prefix "K" is treated the same as an unset value.
            string knumber = Cfg.GetString(@"RetailerSettingsValues\Kiosk", "Knumber");
            if (String.IsNullOrEmpty(knumber) || (knumber == "K"))
            {
                Log("KNumber not in Retailer Settings.");
                return null;
            }

            // keep only the digits, filtering out any other characters (such as the prefix or dashes)
            String knumberstripped = new String(knumber.Where(c => Char.IsNumber(c)).ToArray());
            // Keeps only the characters that Char.IsNumber accepts: "K-12345" becomes "12345",
            // while "K-" leaves nothing and returns null.
            if (String.IsNullOrEmpty(knumberstripped))
            {
                Log("Retailer Settings KNumber value '" + knumber + "' is not a valid KNumber.");
                return null;
            }

            return knumberstripped;
        }

        //------------------------------------------------------
        // Grab the 2-char iso country code
        static private string GetCountry()
        {
            string country = Cfg.GetString(@"RetailerSettingsValues\RetailerInfo", "CountryCode");
            // Only codes of two or three characters are accepted; for example, a four-character
            // value returns null.
            if (String.IsNullOrEmpty(country) || ((country.Length != 2) && (country.Length != 3)))
            {
                return null;
            }

            // if 3 char, need to convert to 2-char
            String newCountry = country;
            if (country.Length == 3)
            {
                // A three-letter code is used as the key in the CountryCodeMap section; a
                // two-letter code passes through unchanged.
                newCountry = Cfg.GetString("CountryCodeMap", country);
            }

            // Returns null if the mapping is missing or does not give exactly two characters.
            if (String.IsNullOrEmpty(newCountry) || (newCountry.Length != 2))
            {
                return null;
            }
            return newCountry;
        }
    }
}
