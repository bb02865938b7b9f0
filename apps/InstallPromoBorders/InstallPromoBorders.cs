/*
 * Command-line tool that installs, deletes, shows or hides border items, optionally tied to a
 * promotion. Main parses the arguments into static fields and uses the second argument to pick a
 * mode: -d deletes, -show and -hide change visibility, and -i with a database path installs. The
 * install locates the border media and stops on obsolete media. It then optionally installs the
 * media's module and handles content. For old-style media it reads the border list from the media
 * databases into a collection shared through BorderInstanceObject, then writes language text,
 * copies files and registers each item, with extra EPX and Pynk passes. Whether anything was
 * installed decides the post-install actions and the updates to the platform version file and the
 * software manifest.
 */
using System;
using System.Collections;
using System.IO;
using System.Data;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

using Velneto.PM.Views.InstallBorders;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.LocalContentManager;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ModuleMgmt;
using Velneto.PM.ModuleSupport;
using Velneto.PM.ModuleSupport.BorderModule;

namespace InstallPromoBorders
{
    /// <summary>
    /// The class holds only static members. Every mode reads and writes the same static fields, so
    /// Main must finish setting flags such as verbose, _pynk, _epxOption and _update before any
    /// worker method runs.
    /// </summary>
    class InstallPromoBorders
    {
        /// <summary>
        /// These path fields are loaded from BorderInstanceObject at the start of InstallBorders
        /// and hold nothing until then.
        /// </summary>
        private static string pathString;
        private static string textDBFile;
        private static string BorderCDDbFile;
        private static string BorderCDTextDbFile;
        private static string BorderDLSCDDBFile;
        private static string BorderDLSCDTextDBFile;
        private static BorderCollection BorderCDCollection;   // all the borders in the Border CD plus the Language infor
        private static string BorderDestination;              //the string path to the user's border destination folder
        /// <summary>
        /// Main creates the accessor, and every method that finds it null creates it again, so
        /// worker methods don't depend on Main having run first.
        /// </summary>
        private static BorderCDAccessor myCDAccessor;
        /// <summary>
        /// Null when the first argument is -noPromo in any case; otherwise it is the first argument
        /// exactly as typed, later passed to the border queries and to the install of each item.
        /// </summary>
        static private string promotion;
        static private string deleteOption;
        static private string verboseOption;
        static private InstallBorderObject _BorderObject;
        static private string DBpath;
        static private string size;
        static private string application;
        static private string release;
        static private string category;
        /// <summary>
        /// Starts as a name relative to the media root and is overwritten in InstallBorders with
        /// DBpath prepended, so it holds a full path only after that point.
        /// </summary>
        static private string BorderCDFile;
        static private string BorderCDFileID;
        static bool verbose = false;
        static string CDName = "";
        static private bool _epxOption = false;
        static private bool _installHidden = false;
        /// <summary>
        /// True by default; only -noManifest in the install arguments clears it, which stops
        /// UpdateManifest from adding the software manifest entry.
        /// </summary>
        static private bool _addToManifest = true;
        static private bool _installModule = false;
        /// <summary>
        /// The {config} token is resolved by PathAccessor.Qualify in UpdateManifest.
        /// </summary>
        public static readonly String platformVerCS = "{config}\\PlatformVer.txt";
        /// <summary>
        /// Both media fields stay null unless -MediaName: or -MediaType: is given, and they are
        /// passed unchanged to the manifest entry.
        /// </summary>
        static private string _mediaName = null;
        static private string _mediaType = null;
        static private bool _pynk = false;
        static private bool _noManifest = false;
        static private bool _noModule = false;
        /// <summary>
        /// Set by -update and handed to InstallBorderObject and EPXInstallHelper as their update
        /// setting.
        /// </summary>
        static private bool _update = false;
        /// <summary>
        /// Cache filled by the first call to GetSystemSupportedLanguages; later calls return it
        /// without reading the text database again.
        /// </summary>
        static ArrayList systemLangList = null;
        private static LoggingHelper myLog = new LoggingHelper("InstallPromoBorders");

        /// <summary>
        /// Prints the accepted argument forms to the console. Main calls it for no arguments, for a
        /// lone /? or ?, and when an install call lacks -i and a path.
        /// </summary>
        private static void DisplayUsage()
        {
            Console.WriteLine(
                "Usage:  InstallPromoBorders promotionName [-d] [-v] [application OR -noApplication] [category  OR -noCategory]");
            Console.WriteLine(
                "        InstallPromoBorders -noPromo [-d] [-v] [ application OR -noApplication] [category OR -noCategory]");
            Console.WriteLine(
                "        InstallPromoBorders -noPromo [-d] [-v] [-noManifest] [-noModule] [ application OR -noApplication] [category OR -noCategory]");
            Console.WriteLine("Usage:  InstallPromoBorders promotionName [-i DBpath] [-noManifest|-MediaName:CDorPackageName -MediaType:DeliveryMechanism]");
            Console.WriteLine("Usage:  InstallPromoBorders promotionName [-i DBpath] [-pynk] [-noManifest|-MediaName:CDorPackageName -MediaType:DeliveryMechanism]");
            Console.WriteLine("        InstallPromoBorders -noPromo [-i DBpath] [-v] [-noManifest|-MediaName:CDorPackageName -MediaType:DeliveryMechanism]");
            Console.WriteLine("        InstallPromoBorders -noPromo [-i DBpath] [-v] [-noManifest|-MediaName:CDorPackageName -MediaType:DeliveryMechanism]");
            Console.WriteLine("        InstallPromoBorders -noPromo [-i DBpath] [-v] [-pynk] [-noManifest|-MediaName:CDorPackageName -MediaType:DeliveryMechanism]");
            Console.WriteLine("        InstallPromoBorders -noPromo [-i DBpath] [-v] [-installModule] [-noManifest|-MediaName:CDorPackageName -MediaType:DeliveryMechanism]");
            Console.WriteLine();
            Console.WriteLine(" default usage : InstallPromoBorders XXX");
            Console.WriteLine();
            Console.WriteLine("\tpromotionName:\tpromotion to which these borders are enabled.");
            Console.WriteLine(" -noPromo:\tNo promotion - just regular borders.");
            Console.WriteLine(" -d:\tDelete the borders associated with this promotion.");
            Console.WriteLine(" -i DBpath: Install Borders when database is not on CD ");
            Console.WriteLine("    DBpath to *.mdb file - r:\\installpath\\ ");
            Console.WriteLine(" -v: verbose logging");
            Console.WriteLine(" size: width of the border to be deleted (4.5,6.5,6,8,10,12)");
            Console.WriteLine(" application: application of the border to be deleted");
            Console.WriteLine(" releasename: Borders.txt Border CD name");
            Console.WriteLine(" application: Category of border to be deleted");
            Console.WriteLine(" -InstallHidden: to be used with install options to install as hidden");
            Console.WriteLine(" -noManifest: flag to indicate that after a successful install, there is not need to add the entry to the Software Manifest");
            Console.WriteLine(" -noManifest: flag if used after a successful DELETE, indicates there is not need to update manifest or initiate module mgr update ");
            Console.WriteLine(" -noModule: (use if calling from a Module) flag if used after a successful DELETE, indicates a desire to update manifest but NOT perform a module mgr update");
            Console.WriteLine(" -installModule: install the module on the root of the border CD like Install Borders does.");
            Console.WriteLine(" -MediaName:  name of CD or RBM Package used to install the borders");
            Console.WriteLine(" -MediaType:  Type of Install mechanism used.  Must be REMOVEABLE, RBM, INTERNET, or NETWORK");
        }

        private static string GetDesTextFromLangMessage(Hashtable _LangMessage)
        {
            foreach (DictionaryEntry _message_ in _LangMessage)
                if (_message_.Key.ToString() == Languages.Primary)
                    return _message_.Value.ToString();
            return "";
        }

        
        private static string SafeStringRead(DataRow dr, string seg, string defVal)
        {
            try
            {
                return dr[seg].ToString();
            }
            catch (Exception e)
            {
                return defVal;
            }
        }

        /// <summary>
        /// The first argument is the promotion or -noPromo, the second picks the mode (-d, -show,
        /// -hide, or -i for install), and the meaning of the rest depends on that mode. Nothing is
        /// returned; install results are reported through Environment.ExitCode.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {

            // The handler is attached first, so an exception in any later step is logged and
            // printed before the process ends.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            // && binds tighter than ||, so this reads as: no arguments, or exactly one argument
            // that is /? or ?.
            if (args.Length == 0 || (args.Length == 1 && args[0] == "/?" || args.Length == 1 && args[0] == "?"))
            {
                DisplayUsage();
                return;
            }

            Console.WriteLine(string.Format("Executing InstallPromoBorders {0}", string.Join(" ", args)));

            myCDAccessor = new BorderCDAccessor();

            // Check to see if we are deleting borders based on promotion.
            // if the first parameter is "-noPromo", have the promotion equal null.
            // All other options parameters are not affected.

            promotion = args[0];
            // Only the -noPromo check ignores case; any other first argument, even one starting
            // with a dash, is taken as a promotion name.
            if (promotion.ToLower().Equals("-nopromo"))
            {
                promotion = null;
            }
            deleteOption = "";
            verboseOption = "";

            DBpath = null;

            // With a single argument deleteOption stays empty and control reaches the install
            // branch, which then shows usage because -i is missing.
            if (args.Length >= 2)
            {
                deleteOption = args[1];
            }

            if (deleteOption.Equals("-d"))
            {
                // i counts the recognized flags so the positional application and category can be
                // found after them; the offsets assume those flags sit directly after -d. For
                // example, -noPromo -d -v Pynk -noCategory gives i = 1, application = args[3] =
                // Pynk, and category = args[4], which becomes null.
                int i = 0;

                verbose = IsArgAvailable(args, "-v");
                _pynk = IsArgAvailable(args, "-pynk");
                _noManifest = IsArgAvailable(args, "-nomanifest");
                _noModule = IsArgAvailable(args, "-nomodule");

                if(verbose)
                   i += 1;

                if(_pynk)
                   i += 1;

                if(_noManifest)
                   i += 1;

                if(_noModule)
                   i += 1;
                
                // A position past the end of the arguments leaves the field as it was. -noCategory
                // and -noApplication are matched case-sensitively, unlike the flags.
                if (args.Length > 3 + i)
                {
                    category = args[3 + i];
                    if (category.Equals("-noCategory"))
                        category = null;
                }

                if (args.Length > 2 + i)
                {
                    application = args[2 + i];
                    if (application.Equals("-noApplication"))
                        application = null;
                }

                // -epx is looked up anywhere in the arguments and triggers the EPX removal after
                // the main delete.
                _epxOption = IsArgAvailable(args, "-epx");

                if (verbose)
                {
                    Console.WriteLine("Attempting delete of borders. {0} ", application);
                }
                myLog.LogInfo("Attempting delete");
                // The manifest flag is looked up again with the same lowercase search, so it
                // equals _noManifest. DeleteBorders takes "ignore" flags and inverts them itself.
                DeleteBorders(IsArgAvailable(args, "-nomanifest"), application, category, _noModule);
            }
            else if (deleteOption.Equals("-show"))
            {
                // -show and -hide read no further arguments; they act on every installed border
                // for the promotion from the first argument.
                ShowBorders(true);
            }
            else if (deleteOption.Equals("-hide"))
            {
                ShowBorders(false);
            }
            else
            {       // Gosh - if we are getting to here, we are installing.
                // The install mode needs -i, in any case, as the second argument and a path as the
                // third; anything else prints usage and exits without changes.
                if (args.Length < 3 || args[1].ToLower() != "-i")
                {
                    DisplayUsage();
                    return;
                }

                // -pynk is searched over all arguments, so it isn't listed in the switch below,
                // where it falls to the default case and is ignored.
                _pynk = IsArgAvailable(args, "-pynk");

                if (args.Length > 2)
                {
                    DBpath = args[2];
                }
                // Options after the path may come in any order and are matched without case; an
                // unknown option is skipped silently.
                for (int i = 3; i < args.Length; ++i)
                {
                    switch (args[i].ToLower())
                    {
                        case "-v":
                            verbose = true;
                            break;
                        case "-epx":
                            _epxOption = true;
                            break;
                        case "-nomanifest":
                            _addToManifest = false;
                            break;
                        case "-installhidden":
                            _installHidden = true;
                            break;
                        case "-update":
                            _update = true;
                            break;
                        case "-installmodule":
                            _installModule = true;
                            break;
                        default:
                            // "-medianame:" and "-mediatype:" are both 11 characters long, so
                            // Substring(11) keeps the value after the colon with its original
                            // case; for example, -MediaName:Spring gives Spring.
                            if (args[i].ToLower().StartsWith("-medianame:"))
                            {
                                _mediaName = args[i].Substring(11);
                            }
                            else if (args[i].ToLower().StartsWith("-mediatype:"))
                            {
                                _mediaType = args[i].Substring(11);
                            }
                            break;
                    }
                }

                // Not sure why Install Borders went through all this to determine the DB location but I'm going to keep it.
                // This will also allow user to specify the DB in the qoutes which will do the same thing as not putting
                // them in the quotes.
                string mouseHouse = DBpath;
                // The path is cleaned in two steps. Text from the last double quote onward is
                // dropped when that quote is not the first character, and then a path naming an
                // .mdb file is cut back to its folder. For example, r:\install\Borders.mdb"
                // becomes r:\install\Borders.mdb and then r:\install.
                if (null != DBpath)
                {
                    int lastQuote = mouseHouse.LastIndexOf('\"');
                    if (0 < lastQuote)
                    {
                        mouseHouse = mouseHouse.Substring(0, lastQuote);
                    }

                    try
                    {
                        System.IO.FileInfo fi = new FileInfo(mouseHouse);
                        if (".mdb" == fi.Extension.ToLower())
                        {
                            mouseHouse = fi.Directory.FullName;
                        }
                    }
                    catch (Exception exp)
                    {
                        if (verbose)
                        {
                            Console.WriteLine("Was removing mdb file name from DBpath.{0}{1}", Environment.NewLine, exp);
                        }
                        // If FileInfo rejects the text, the raw argument is kept, quote included.
                        mouseHouse = DBpath;
                    }
                }
                DBpath = mouseHouse;
                DeleteListBorders();
                InstallBorders(_installHidden, _installModule);
            }
        }

        /// <summary>
        /// Lowercases each argument before an exact comparison, so lookingForArg must be given in
        /// lowercase to match. Returns false for a null array and stops at the first hit.
        /// </summary>
        static bool IsArgAvailable(string[] args,string lookingForArg)
        {
            bool bArgAvailable = false;
            if (args != null)
            {
                for (int i = 0; i < args.Length; ++i)
                {
                    if (args[i].ToLower().Equals(lookingForArg))
                    {
                        bArgAvailable = true;
                        break;
                    }
                }
            }
            return bArgAvailable;
        }

        /// <summary>
        /// Both branches log the exception through a new LoggingHelper and echo it to the console.
        /// On a terminating exception the handler first removes itself, so it can't run again while
        /// the process shuts down.
        /// </summary>
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (e.IsTerminating)
            {
                AppDomain.CurrentDomain.UnhandledException -= new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                LoggingHelper logger = new LoggingHelper("InstallPromoBorders");
                logger.LogErr("InstallPromoBorders has encountered a problem and will exit.{0}{1}", Environment.NewLine, e.ExceptionObject);
                Console.WriteLine("InstallPromoBorders has encountered a problem and will exit.{0}{1}", Environment.NewLine, e.ExceptionObject);
            }
            else
            {
                LoggingHelper logger = new LoggingHelper("InstallPromoBorders");
                logger.LogErr("InstallPromoBorders has encountered a problem.{0}{1}", Environment.NewLine, e.ExceptionObject);
                Console.WriteLine("InstallPromoBorders has encountered a problem.{0}{1}", Environment.NewLine, e.ExceptionObject);
            }
        }

        /// <summary>
        /// Picks one of three queries, marks every returned border for deletion and deletes them.
        /// The bool parameters say what to skip, so they are negated before being passed on. The
        /// EPX removal at the end runs after whichever branch was taken.
        /// </summary>
        static void DeleteBorders(bool ignoreManifestUpdate, string application, string category, bool ignoreModuleUpdate)
        {
            _BorderObject = new InstallBorderObject();
            // This path runs for the -pynk flag or for an application of exactly "Pynk",
            // case-sensitive. It keeps the promotion filter and calls the one-argument delete,
            // which gets only the manifest setting. It then removes the borders from the Pynk data
            // through the collection held by BorderInstanceObject.
            if ( _pynk || (!string.IsNullOrEmpty(application) && application.Equals("Pynk")))
            {
                _BorderObject.DisplayPynk = true;
                _BorderObject.GetInstalledBorders(false, promotion, "Pynk", category);
                _BorderObject.SetAllBorderCollectionForDelete();
                _BorderObject.BorderDeleteAllSelected(!ignoreManifestUpdate);
                PynkInstallHelper helper = new PynkInstallHelper();
                helper.DeleteBorderList(BorderInstanceObject.GetBorderCollections());
            }
            else if (!string.IsNullOrEmpty(application) || !string.IsNullOrEmpty(category))
            {
                if (verbose)
                {
                    Console.WriteLine("Using application or category");
                }
                // A null promotion is passed here, so any matching border is selected whatever
                // promotion it belongs to.
                _BorderObject.GetInstalledBorders(false, null, application, category);
                if (verbose)
                {
                    Console.WriteLine("Retrieved borders for deletion");
                }
                _BorderObject.SetAllBorderCollectionForDelete();
                if (verbose)
                {
                    Console.WriteLine("Selected borders for deletion");
                }
                myLog.LogInfo("Selected borders for deletion " + _BorderObject.CurrentBorderCollection.Count.ToString());
                myLog.LogInfo("Attempting BorderDeleteAllSelected - Update Manifest=" + (!ignoreManifestUpdate).ToString() + " Update ModuleMgr=" + (!ignoreModuleUpdate).ToString());
                _BorderObject.BorderDeleteAllSelected(!ignoreManifestUpdate, !ignoreModuleUpdate);
                if (verbose)
                {
                    Console.WriteLine("Deleted borders.");
                }
                myLog.LogInfo("Deleted borders.");
            }
            else
            {
                // With no application or category, the promotion alone selects the borders; after
                // -noPromo that is a null promotion.
                _BorderObject.GetInstalledBorders(false, promotion, null, null);
                _BorderObject.SetAllBorderCollectionForDelete();
                _BorderObject.BorderDeleteAllSelected(!ignoreManifestUpdate, !ignoreModuleUpdate);
            }
            if (_epxOption)
            {
                // EPX removal works on the collection currently held by BorderInstanceObject
                // rather than on _BorderObject.
                EPXInstallHelper helper = new EPXInstallHelper(_update);
                helper.DeleteBorderList(BorderInstanceObject.GetBorderCollections());
            }
        }

        /// <summary>
        /// Loads the borders installed for the current promotion, with no application or category
        /// filter, and shows or hides all of them in one call.
        /// </summary>
        static void ShowBorders(bool showMe)
        {
            _BorderObject = new InstallBorderObject();
            _BorderObject.GetInstalledBorders(false, promotion, null, null);
            _BorderObject.BorderShowOrHideAllInCollection(showMe);
        }

        /// <summary>
        /// This method will get languages installed on the system, if they were installed
        /// during the registration process
        /// </summary>
        /// <returns>the languages installed on the system, or null if none were found</returns>
        private static ArrayList GetSystemSupportedLanguages()
        {
            // The first call reads the text database path from BorderInstanceObject and lets the
            // accessor fill the cache through its out argument. Null is returned when the accessor
            // reports that no languages are installed.
            if (systemLangList == null)
            {
                textDBFile = BorderInstanceObject.getTextDBFile();
                if (myCDAccessor == null)
                {
                    myCDAccessor = new BorderCDAccessor();
                }
                bool isLanguageInstalled = myCDAccessor.GetSupportedLanguage(textDBFile, out systemLangList);
                if (!isLanguageInstalled)
                {
                    return null;
                }
            }
            else
            {
                return systemLangList;
            }

            return systemLangList;
        }

        /// <summary>
        /// Installs the one border medium found at DBpath, or at the drive the accessor detects
        /// when no path was given. The steps run in a fixed order: resolve paths; check that the
        /// medium exists and isn't obsolete; optionally install its module; clear old content;
        /// install or remove content; install old-style border items; then run post-install actions
        /// and update the manifest.
        /// </summary>
        static void InstallBorders(bool installHidden, bool installModule)
        {
            pathString = BorderInstanceObject.getPathString();
            BorderDestination = BorderInstanceObject.getBorderDestination();
            textDBFile = BorderInstanceObject.getTextDBFile();
            BorderCDDbFile = BorderInstanceObject.getBorderThermalCDDbFile();
            BorderCDTextDbFile = BorderInstanceObject.getBorderThermalCDTextDbFile();
            BorderDLSCDDBFile = BorderInstanceObject.getBorderDLSCDDbFile();
            BorderDLSCDTextDBFile = BorderInstanceObject.getBorderDLSCDTextDbFile();
            BorderCDFile = BorderInstanceObject.getBorderCDFile();
            BorderCDFileID = BorderInstanceObject.getBorderCDFileID();

            // Only ever changes from false to true, through a content install or through any
            // single border item that copies and registers. It decides whether post-install
            // actions run and whether the manifest is updated.
            bool successInstallSomething = false;

            // Stays null unless the old-style branch runs; in that case UpdateManifest creates its
            // own object.
            InstallBorderObject _borderObject = null;

            if (verbose)
            {
                Console.WriteLine("pathString = " + pathString);
                Console.WriteLine("BorderDestination = " + BorderDestination);
                Console.WriteLine("textDBFile = " + textDBFile);
                Console.WriteLine("BorderCDDbFile = " + BorderCDDbFile);
                Console.WriteLine("BorderCDTextDbFile = " + BorderCDTextDbFile);
                Console.WriteLine("BorderDLSCDDBFile = " + BorderDLSCDDBFile);
                Console.WriteLine("BorderDLSCDTextDBFile = " + BorderDLSCDTextDBFile);
            }
            if (DBpath == null)
            {
            if (myCDAccessor == null)
            {
                myCDAccessor = new BorderCDAccessor();
            }

            DBpath = myCDAccessor.FindBorderDriveLetter();
            }

            // Appending the separator lets the file names below be joined by plain concatenation;
            // for example, r:\install becomes r:\install\. If no drive was found, DBpath is still
            // null here, and C# concatenation treats null as empty, so the names become relative
            // to the working directory.
            if (DBpath != null && DBpath.EndsWith(Path.DirectorySeparatorChar.ToString()) == false)
            {
                DBpath += Path.DirectorySeparatorChar;
            }

            string mdbFile = DBpath + BorderCDDbFile;
            string mdbTextFile = DBpath + BorderCDTextDbFile;
            BorderCDFile = DBpath + BorderCDFile;
            if (verbose)
            {
                Console.WriteLine("DBpath = " + DBpath);
                Console.WriteLine("mdbFile = " + mdbFile);
                Console.WriteLine("mdbTextFile = " + mdbTextFile);
            }

            // The border CD file marks valid media. Without it the method returns before any
            // content, manifest or platform version change.
            if (!File.Exists(BorderCDFile))
            {
                if (verbose)
                {
                    Console.WriteLine("Error - couldn't find Border files");
                }
                return;
            }

            // Grab the name of the border CD
            if (myCDAccessor == null)
            {
                myCDAccessor = new BorderCDAccessor();
            }

            CDName = myCDAccessor.FindBorderName(DBpath);

            // Obsolete media is logged as a warning, and the install stops with nothing changed.
            if (myCDAccessor.IsBorderObsolete(CDName))
            {
                if (verbose)
                {
                    Console.WriteLine("Warning - obsolete border '{0}'", CDName);
                }
                myLog.LogWarn("InstallBorders found Obsolete border - '{0}'", CDName);
                return;
            }

            // The module goes in before any content or border work. DoModuleInstall logs its own
            // failures without stopping the install.
            if (installModule)
            {
                DoModuleInstall(DBpath, myCDAccessor);
            }

            // This step only warns, so a failure to remove content listed for deletion doesn't
            // block the rest of the install.
            try
            {
                //  Delete Content from old installs of Content
                InstallBorderHelper InstApp = new InstallBorderHelper();
                InstApp.DeleteContentDeleteList(DBpath);
            }
            catch (Exception e)
            {
                myLog.LogWarn("InstallBorderHelper DeleteContentDeleteList had a problem - " + e.Message);
            }

            // if this is  BorderContentStype CD, then it might have Content, so process the content
            if (myCDAccessor.IsBorderContentStyleCD(DBpath)) 
            {
                successInstallSomething = DoBorderContentInstall(DBpath, CDName);
            }
            else  // Otherwise we know it's a Border only CD,   we want to remove any existing old Content
            {
                
                try
                {
                    LocalContentHelper helper = new LocalContentHelper();
                    helper.DeleteContentDeleteList(DBpath);
                }
                catch (Exception e)
                {
                    myLog.LogWarn("LocalContentHelper DeleteContentDeleteList had a problem - " + e.Message);
                }
            }
            // The old-style check is separate from the content check, so media of both kinds get
            // content and then borders.
            if (myCDAccessor.IsBorderOldStyleCD(DBpath))
            {
                // The collection is named after the medium and registered with
                // BorderInstanceObject both before and after it is filled from the media
                // databases. The working reference is then read back from BorderInstanceObject, so
                // every later step and helper uses the stored collection.
                BorderCDCollection = new BorderCollection(CDName);
                BorderInstanceObject.SetBorderCollections(BorderCDCollection);
                myCDAccessor.GetBorderListFromDB(mdbFile, mdbTextFile, BorderCDCollection);
                BorderInstanceObject.SetBorderCollections(BorderCDCollection);

                _borderObject = new InstallBorderObject();
                _borderObject.Update = _update;
                BorderCDCollection = BorderInstanceObject.GetBorderCollections();
                // Null when no languages are registered on the system; it is passed as it is to
                // the EPX setup and to each language-text write.
                ArrayList systemLangList = GetSystemSupportedLanguages();

                // EPX universal products are configured before the per-item loop and installed
                // after it.
                if (_epxOption)
                {
                    if (verbose)
                    {
                        Console.WriteLine("EPX option enabled - Configuring extra EPX requirements");
                    }
                    EPXInstallHelper helper = new EPXInstallHelper(_update);
                    helper.ConfigureUniversalProducts(mdbFile, mdbTextFile, BorderCDCollection, CDName, myCDAccessor,
                        textDBFile, systemLangList);
                }

                // The text database is opened once for all of the language-text writes in the
                // loop.
                myCDAccessor.OpenDataBase(textDBFile);
                foreach (BorderBase _border_ in BorderCDCollection)
                {
                    foreach (BorderItem bi in _border_.SubBorders)
                    {
                        if (verbose)
                        {
                            Console.WriteLine("Adding BorderDesToDisk: textDBFile = " + textDBFile + " bi.LangMessage = " + bi.LangMessage);
                        }

                        // With -pynk, a virtual item (isVirtual == 1) takes its creative name as
                        // its group ID. A non-virtual item gets an easy-fit virtual-to-fulfilled
                        // record only when the verify call approves it.
                        if (_pynk)
                        {
                            if (bi.isVirtual == 1)
                            {
                                bi.GroupID = bi.CreativeName;
                            }
                            else
                            {
                                if (_borderObject.BorderVerifyEasyFitVirtualToFulfilledRecord(bi))
                                {
                                    _borderObject.BorderAddEasyFitVirtualToFulfilledRecord(bi);
                                }
                            }
                        }
                        // A failed language-text write doesn't skip the item; its files are still
                        // copied and it is still registered below.
                        if (!myCDAccessor.AddBorderDesToDisk(textDBFile, bi.CreativeName, bi.LangMessage, systemLangList, _update))
                        {
                            if (verbose)
                            {
                                Environment.ExitCode = 1;
                                Console.WriteLine("Install Border(" + _border_.Name + ") Language messages failed!");
                            }
                        }

                        // Files are copied before the database row is written, so a failed copy
                        // leaves no row. On success the exit code takes the object's ErrorCode, so
                        // the last item to register decides it.
                        if (_borderObject.CopyOneBorderFilesToDisk(bi))
                        {
                            if (_borderObject.BorderInstallOneBorderToDb(pathString, bi, promotion, installHidden))
                            {
                                successInstallSomething = true;
                                int errorCode = _borderObject.ErrorCode;
                                Environment.ExitCode = _borderObject.ErrorCode;
                            }
                            else
                            {
                                if (verbose)
                                {
                                    Environment.ExitCode = 1;
                                    Console.WriteLine("Install Border" + bi.CreativeID + "failed!");
                                }
                            }
                        }
                        else
                        {
                            if (verbose)
                            {
                                Environment.ExitCode = 1;
                                Console.WriteLine("Copy and Install Border" + bi.CreativeID + "failed!");
                            }
                        }
                    }
                }
                // EPX items are installed only when UpdateBorderList succeeds on the media
                // databases, while the universal-product cleanup runs in either case. epxSuccess
                // affects only the verbose message, not the exit code or successInstallSomething.
                if (_epxOption)
                {
                    if (verbose)
                    {
                        Console.WriteLine("EPX option enabled - Installing extra EPX requirements");
                    }
                    bool epxSuccess = true;
                    EPXInstallHelper helper = new EPXInstallHelper(_update);
                    if (helper.UpdateBorderList(mdbFile, mdbTextFile, BorderCDCollection))
                    {
                        foreach (BorderBase border in BorderCDCollection)
                        {
                            foreach (BorderItem item in border.SubBorders)
                            {
                                if (!helper.InstallBorderToDb(border, item))
                                {
                                    epxSuccess = false;
                                    if (verbose)
                                    {
                                        Console.WriteLine("Failed to install " + item.CreativeName);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        epxSuccess = false;
                        Console.Error.WriteLine("Creatives database is missing required EPX information.");
                    }

                    helper.UniversalProductInstallCleanup(BorderCDCollection);

                    if (verbose)
                    {
                        if (epxSuccess)
                        {
                            Console.WriteLine("Successfully installed all EPX requirements.");
                        }
                        else
                        {
                            Console.WriteLine("Failed to install all EPX requirements.");
                        }
                    }
                }

                if (_pynk)
                {
                    if (verbose)
                    {
                        Console.WriteLine("Pynk option enabled - Installing extra Pynk requirements");
                    }
                    // The result of the Pynk UpdateBorderList isn't checked. Every item is then
                    // installed, and prices are flagged as updated whatever the outcome.
                    bool pynkSuccess = true;
                    PynkInstallHelper helper = new PynkInstallHelper();
                    helper.UpdateBorderList(mdbFile, mdbTextFile, BorderCDCollection);

                    foreach (BorderBase border in BorderCDCollection)
                    {
                        foreach (BorderItem item in border.SubBorders)
                        {
                            if (!helper.InstallBorderToDb(border, item))
                            {
                                pynkSuccess = false;
                                if (verbose)
                                {
                                    Environment.ExitCode = 1;
                                    Console.WriteLine("Failed to install " + item.CreativeName);
                                }
                            }
                        }
                    }
                    PricingHelper.PricesUpdated = true;

                    if (verbose)
                    {
                        if (pynkSuccess)
                        {
                            Console.WriteLine("Successfully installed all Pynk requirements.");
                            int errorCode = _borderObject.ErrorCode;
                            Environment.ExitCode = _borderObject.ErrorCode;
                        }
                        else
                        {
                            Environment.ExitCode = 1;
                            Console.WriteLine("Failed to install all Pynk requirements.");
                        }
                    }
                }
            }
            myCDAccessor.CloseDataBase(textDBFile);

            // Post-install actions for the medium run only when at least one thing was installed.
            if (successInstallSomething)
            {
                myCDAccessor.ExecutePostBorderInstallActions(CDName);
            }

            UpdateManifest( CDName, successInstallSomething, _borderObject );
        }

        /// <summary>
        /// Returns true when all content installed or when only some items failed. Any other
        /// content-manager error returns false and sets the exit code to 1. Exceptions of other
        /// types aren't caught here and reach the caller.
        /// </summary>
        private static bool DoBorderContentInstall(string DBpath, string CDName)
        {
            bool successInstallSomething = true;
            try
            {
                LocalContentHelper helper = new LocalContentHelper();
                helper.DoInstall(DBpath, CDName, null);
            }
            catch (LocalContentManagerException lcmException)
            {
                if ( lcmException.ErrorCode == LocalContentManagerError.SOME_CONTENT_FAILED_TO_INSTALL )
                {
                    successInstallSomething = true;
                    if (verbose)
                    {
                        Console.WriteLine("Failed to install some PersonalGreetings Content.");
                    }
                }
                else 
                {
                    successInstallSomething = false;
                    Environment.ExitCode = 1;
                    if (verbose)
                    {
                        Console.WriteLine("Failed to install PersonalGreetings Content.");
                    }
                }
            }
            return successInstallSomething;
        }

        /// <summary>
        /// if the platform version CS files exist, update it to ensure all needed borders
        /// installed there, with one CD/package install, update the content of this file
        /// </summary>
        /// <param name="successInstallSomething">whether installed something successfully
        ///  for example, the last border had already been installed, then nothing was installed
        /// </param>
        /// <param name="CDName">the CD name</param>
        private static void UpdateManifest(string CDName, bool successInstallSomething, InstallBorderObject _BorderObject)
        {
            // Nothing is recorded for an empty medium name or when nothing was installed. On
            // success the medium name is appended as a new line to the platform version file, but
            // only if that file already exists. Then, unless -noManifest was given, an entry with
            // the media type and name is added to the software manifest.
            if(!CDName.Equals(""))
            {
                if (successInstallSomething)
                {
                    // Update the platformversion file with the new border information.
                    String fileName = PathAccessor.Qualify(platformVerCS);
                    if (File.Exists(fileName))
                    {
                        // Attributes are reset so that a read-only file can still be appended to.
                        File.SetAttributes(fileName, FileAttributes.Normal);   // in case was made Read Only!
                        using (StreamWriter sw = File.AppendText(fileName))
                        {
                            sw.WriteLine(CDName);
                            sw.Close();
                        }
                    }

                    if (verbose)
                    {
                        Console.WriteLine("Installed BorderCD - " + CDName);
                    }

                    if (_addToManifest)
                    {
                        // The parameter hides the static field of the same name, so the object
                        // created here stays local and the field is left unchanged.
                        if (_BorderObject == null)
                        {
                            _BorderObject = new InstallBorderObject();
                        }

                        _BorderObject.AddBorderCDToManifest(CDName, _mediaType, _mediaName);
                    }
                }
            }
        }

        /// <summary>
        /// Installs a module only when the medium carries the module data file. The module files
        /// are copied to a temporary folder under the module auto-installer path and then scheduled
        /// under the medium's border name. Exceptions are logged and not rethrown, so the border
        /// install goes on.
        /// </summary>
        private static void DoModuleInstall(string driveLetter, BorderCDAccessor installLoc)
        {
            try
            {
                // Set up module install here
                string filename = Path.Combine(driveLetter, SharedModuleStatics.MODULE_DATA_FILE_NAME);
                if (!string.IsNullOrEmpty(driveLetter) && File.Exists(filename))
                {
                    string pathString = PathAccessor.GetPath("module-auto-installer");
                    // The temporary folder name is joined with a backslash; for example, an
                    // auto-installer path of C:\mods gives C:\mods\ followed by that folder name.
                    pathString = pathString + "\\" + BorderModuleHelp.TEMP_INSTALL_DIR_NAME;
                    BorderModuleHelp.Me.CopyModuleFiles(driveLetter, pathString, true);
                    ModuleHelper.Instance.InstallASchedule(pathString, installLoc.FindBorderName(driveLetter));
                }

            }
            catch (System.Exception ex)
            {
                myLog.LogErr("Border schedule exists but exception trying to install the module. " + ex.ToString());
            }
        }

        private static void DeleteListBorders()
        {
        }


    }
}
