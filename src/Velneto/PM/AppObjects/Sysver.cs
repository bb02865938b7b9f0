#region Summary
/// <summary>
///     Sysver provides access to system image information as parsed from the sysver file
/// </summary>
#endregion Summary

using System;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Exposes image, OS and hardware details that are read lazily from two text files. Every
    /// public property calls parse first, so the first property access does the file reading and
    /// later accesses return the cached static values.
    /// </summary>
    public class Sysver
    {
        /// <summary>
        /// Created on first use by the Logger property.
        /// </summary>
        private static LoggingHelper _logger;

        #region Protected Static Fields (8) 

        /// <summary>
        /// These keep their empty defaults when the sysver file has no matching line or is missing.
        /// </summary>
        protected static string _ImageID = "";
        protected static string _ImageReleaseDate = "";
        protected static string _ImageReleaseVersion = "";
        protected static string _OSVersion = "";
        protected static string _PCModel = "";
        /// <summary>
        /// Console starts as "Monty", so IsMonty is true and the other console checks are false
        /// unless the sysver file supplies a Console line.
        /// </summary>
        protected static string _Console = "Monty";
        protected static string _SysManufacturer = "";
        protected static string _SysModel = "";
        #endregion Protected Static Fields 

        #region Protected Static Fields (3) 

        /// <summary>
        /// Both paths are resolved once, when the type is initialized. The summary path comes from
        /// configuration and defaults to an empty string.
        /// </summary>
        protected static string SYSVER_FILE = PathAccessor.Qualify("{sysver-loc}");
        protected static string SYSTEMSUMMARY_FILE = PathAccessor.Qualify(Cfg.GetString("SetupDiagnosticsPrivate",
            "SysSummaryPathName", ""));
        /// <summary>
        /// Holds the value of the Config line. It stays empty when no such line exists, and then
        /// HasSmartMedia and HasParallelPort both report true.
        /// </summary>
        protected static string _Components = "";
        #endregion Protected Static Fields 

        #region Protected Static Fields (2) 

        /// <summary>
        /// Each file has its own flag, so each is read at most once. After an unexpected read error
        /// the exception propagates before the flag is set, so the next property access tries
        /// again.
        /// </summary>
        protected static bool ParsedYet = false;
        protected static bool ParsedSummaryYet = false;
        #endregion Protected Static Fields 

        #region Constructors (1) 

        /// <summary>
        /// Instances hold no state; all data lives in static fields.
        /// </summary>
        public Sysver()
        {
        }

        #endregion Constructors 

        #region Public Static Properties 

        public static string Console { get { parse(); return _Console; } }

        public static string ImageID { get { parse(); return _ImageID; } }

        public static string ImageReleaseDate { get { parse(); return _ImageReleaseDate; } }

        public static string ImageReleaseVersion { get { parse(); return _ImageReleaseVersion; } }

        public static string OSVersion { get { parse(); return _OSVersion; } }

        public static string PCModel { get { parse(); return _PCModel; } }

        public static string SysManufacturer { get { parse(); return _SysManufacturer; } }

        public static string SysModel { get { parse(); return _SysModel; } }

        /// <summary>
        /// The console checks are plain substring tests, so a value containing several names makes
        /// each matching property true.
        /// </summary>
        public static bool IsSlim { get { parse(); return _Console.IndexOf("Slim") >= 0; } }
        /// <summary>
        /// Also true when the Console line was present but its value was empty.
        /// </summary>
        public static bool IsMonty { get { parse(); return _Console.Length == 0 || _Console.IndexOf("Monty") >= 0; } }
        public static bool IsCashew { get { parse(); Logger.LogDebug("IsCashew returning " + (_Console.IndexOf("Cashew") >= 0));  return _Console.IndexOf("Cashew") >= 0; } }
        public static bool IsAcorn { get { parse(); bool acorn = _Console.IndexOf("Acorn") >= 0; Logger.LogDebug("IsAcorn returning {0}", acorn); return acorn; } }
        public static bool IsJedi { get { parse(); bool jedi = _Console.IndexOf("Jedi") >= 0; Logger.LogDebug("IsJedi returning {0}", jedi); return jedi; } }

        /// <summary>
        /// A value containing "Cashew3" also makes IsCashew true, because that check looks for
        /// "Cashew".
        /// </summary>
        public static bool IsCashew3 { get { parse(); Logger.LogDebug("IsCashew3 returning " + (_Console.IndexOf("Cashew3") >= 0)); return _Console.IndexOf("Cashew3") >= 0; } }

        /// <summary>
        /// Is Ziggy console type
        /// </summary>
        public static bool IsZiggy
        {
            get { parse(); bool ziggy = _Console.IndexOf("Ziggy") >= 0; Logger.LogDebug("IsZiggy returning {0}", ziggy); return ziggy; }
        }

        /// <summary>
        /// Is Iggy console type
        /// </summary>
        public static bool IsIggy
        {
            get { parse(); bool iggy = _Console.IndexOf("Iggy1") >= 0; Logger.LogDebug("IsIggy returning {0}", iggy); return iggy; }
        }

        /// <summary>
        /// The release checks search the Image Release Ver value; when that line was absent, every
        /// one of them is false.
        /// </summary>
        public static bool IsA61 { get { parse(); bool a61 = _ImageReleaseVersion.IndexOf("S.A2XPe") >= 0; Logger.LogDebug("IsA61 returning {0}", a61); return a61; } }

        public static bool IsA62 { get { parse(); bool a62 = _ImageReleaseVersion.IndexOf("S.A3XPe") >= 0; Logger.LogDebug("IsA62 returning {0}", a62); return a62; } }

        public static bool IsM55 { get { parse(); bool m55 = _ImageReleaseVersion.IndexOf("S.5XPeSP2") >= 0; Logger.LogDebug("IsM55 returning {0}", m55); return m55; } }


        public static bool IsM57 { get { parse(); bool m57 = _ImageReleaseVersion.IndexOf("S.6XPeSP2") >= 0; Logger.LogDebug("IsM57 returning {0}", m57); return m57; } }

        public static bool IsWin7 { get { parse(); bool win7 = _ImageReleaseVersion.IndexOf("Win7") >= 0; Logger.LogDebug("IsWin7 returning {0}", win7); return win7; } }

        public static bool IsWin10 { get { parse(); bool win10 = _ImageReleaseVersion.IndexOf("Win10") >= 0; Logger.LogDebug("IsWin10 returning {0}", win10); return win10; } }

        public static bool IsM58 { get { parse(); bool m58 = _ImageReleaseVersion.IndexOf("S.7XPeSP2") >= 0; Logger.LogDebug("IsM58 returning {0}", m58); return m58; } }

        public static bool IsGSCompact { get { parse(); bool compact = _Console.IndexOf("GSCompact") >= 0; Logger.LogDebug("IsGSCompact returning {0}", compact); return compact; } }

        /// <summary>
        /// Has Smart Media Input
        /// </summary>
        public static bool HasSmartMedia
        {
            get { parse(); 
                // True unless the Config value contains "-SM", so a missing Config line reports
                // the input as present.
                bool smartMedia = _Components.IndexOf("-SM") == -1;
                Logger.LogInfo("Has Smart Media Input {0}", smartMedia ); 
                return smartMedia; 
            }
        }

        /// <summary>
        /// Has Parallell Port
        /// </summary>
        public static bool HasParallelPort
        {
            get
            {
                parse();
                // Same rule as HasSmartMedia, using the "-PP" token.
                bool Pport = _Components.IndexOf("-PP") == -1;
                Logger.LogInfo("Has Parallel Port {0}", Pport);
                return Pport;
            }
        }

        /// <summary>
        /// Is 64 bit Operating system
        /// </summary>
        public static bool is64Bit
        {
            get
            {
                parse();
                // Searches the Image ID value, not the OS line.
                bool is64Bit = _ImageID.IndexOf("64bit") >= 0;
                Logger.LogInfo("is64Bit returning {0}", is64Bit);
                return is64Bit;
            }
        }
        #endregion Public Static Properties 

        #region Protected Static Methods (3) 

        /// <summary>
        /// Fills the static fields, first from the sysver file and then from the system summary
        /// file. Each file is guarded by its own parsed flag.
        /// </summary>
        protected static void parse()
        {
            // look in the sysver file first
            if ( !ParsedYet )  {
                // parse sysver file into strings
                try {
                    Logger.LogInfo("parsing " + SYSVER_FILE);
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(SYSVER_FILE)) {
                        String line;
                        // Read lines from the file until the end of the
                        // file is reached.
                        while ((line = sr.ReadLine()) != null) {
                            // The first matching test wins, and a later line with the same key
                            // overwrites an earlier value. The "OS" test is a plain substring
                            // check that comes before the Console and Config tests, so any
                            // remaining line containing "OS" is stored as the OS version.
                            if (line.IndexOf("Image ID") >= 0) {
                                _ImageID = extract(line);
                            } else if (line.IndexOf("Image Release Date") >= 0) {
                                _ImageReleaseDate = extract(line);
                            } else if (line.IndexOf("Image Release Ver") >= 0) {
                                _ImageReleaseVersion = extract(line);
                            } else if (line.IndexOf("PC Model") >= 0) {
                                _PCModel = extract(line);
                            } else if (line.IndexOf("OS") >= 0) {
                                _OSVersion = extract(line);
                            } else if (line.IndexOf("Console") >= 0) {
                                _Console = extract(line);
                                Logger.LogInfo("Console=" + _Console);
                            } else if (line.IndexOf("Config") >= 0) {
                                _Components = extract(line);
                                Logger.LogInfo("Config=" + _Components);
                            }
                        }
                    }
                } catch (System.IO.FileNotFoundException) {
                    // A missing sysver file is not treated as an error. The fields keep their
                    // defaults, PCModel gets a fixed value, and ParsedYet is still set, so the
                    // file is not tried again.
                    _PCModel = "74U";
                } catch (Exception e) {
                    // Any other failure is wrapped and rethrown before ParsedYet is set.
                    throw new Exception("Failed reading Sysver.txt", e);
                }
                ParsedYet = true;
            }
            if (!ParsedSummaryYet) {
                // parse system summary file into strings
                try {
                    Logger.LogInfo("parsing " + SYSTEMSUMMARY_FILE);
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(SYSTEMSUMMARY_FILE)) {
                        String line;
                        // Read lines from the file until the end of the
                        // file is reached.
                        while ((line = sr.ReadLine()) != null) {
                            if (line.IndexOf("System Manufacturer") >= 0) {
                                // Summary lines use the field-name variant of extract, which cuts
                                // the text after the field name and removes tabs instead of
                                // splitting at a colon.
                                _SysManufacturer = extract(line, "System Manufacturer");
                            } else if (line.IndexOf("System Model") >= 0) {
                                _SysModel = extract(line, "System Model");
                                Logger.LogInfo("System Model=" + _SysModel);
                            } 
                        }
                    }
                } catch (System.IO.FileNotFoundException) {
                } catch (System.IO.DirectoryNotFoundException) {
                } catch (ArgumentException) {
                } catch (Exception e) {
                    throw new Exception("Failed reading SystemSummary.txt", e);
                }
                // A missing file or directory is swallowed. So is an invalid path such as the
                // empty default, which the StreamReader constructor rejects with
                // ArgumentException. In these cases manufacturer and model stay empty and the
                // summary is still marked parsed.
                ParsedSummaryYet = true;
            }
        }

        /// <summary>
        /// Returns the text after the first colon, trimmed: "Image ID: AB12 " gives "AB12". With no
        /// colon, IndexOf returns -1, Substring(0) keeps the whole line, and the result is the
        /// trimmed line.
        /// </summary>
        protected static string extract(string line)
        {
            string result = line;
            int colon = line.IndexOf(":");
            result = line.Substring(colon + 1).Trim();

            return result;
        }

        /// <summary>
        /// Returns the text after the first occurrence of field, with tabs removed but spaces kept:
        /// "System Model\t\tXY 100" gives "XY 100". Callers pass only a field they have already
        /// found in the line.
        /// </summary>
        protected static string extract(string line, string field)
        {
            int index;
            string result = line;
            index = line.IndexOf(field);
            result = line.Substring(index + field.Length);
            result = result.Replace("\t", "");
            return result;
        }
        /// <summary>
        /// Creates the shared logger on first access.
        /// </summary>
        protected static LoggingHelper Logger
        {
            get {
                if (_logger == null) {
                    _logger = new LoggingHelper("Sysver");
                }
                return _logger;
            }
        }
        #endregion Protected Static Methods 
    }
} // Velneto.PM.AppObjects
