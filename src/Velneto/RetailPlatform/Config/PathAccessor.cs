using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Config
{
    #region PathAccessorProxy
    public class PathAccessorProxy : IPathAccessor
    {
        #region Properties
        public string SystemBase
        {
            get { return PathAccessor.SystemBase; }
        }
        public string SystemBaseRootPath
        {
            get { return PathAccessor.SystemBaseRootPath; }
        }
        #endregion Properties        

        /// <summary>
        /// path qualification removes/replaces all path keys in the string
        /// I mean ALL path keys. A path key is written in braces, e.g. {system-base-root}.
        /// 
        /// EXAMPLE -> system base => D:\PROGRAM FILES\VELNETO\DIRECT ACCESS
        /// 
        /// stringA = "{system-base-root}\TEMP\SOFTWARE"           =>  D:\TEMP\SOFTWARE
        /// 
        /// </summary>
        /// <param name="path">input string, always treated as a path</param>
        /// <returns></returns>
        public string Qualify(string path)
        {
            return PathAccessor.Qualify(path);
        }

        /// <summary>
        /// general purpose qualify method
        /// 
        /// NOTE: normally, just use Qualify(s) on paths. When isPath is false
        /// the qualified keys are simply concatenated with the rest of the
        /// input instead of being combined as paths.
        /// </summary>
        /// <param name="input">input the input string</param>
        /// <param name="isPath">is the input string just a path</param>
        /// <returns></returns>
        public string Qualify(string input, bool isPath)
        {
            return PathAccessor.Qualify(input, isPath);
        }

        /// <summary>
        /// this function simply parses the input and returns an array of 
        /// pathkeys, no pathkeys are replaced, or otherwise qualified.
        /// </summary>
        /// <param name="input">a string with some pathkeys in it</param>
        /// <returns></returns>
        public string[] GetPathKeys(string input)
        {
            return PathAccessor.GetPathKeys(input);
        }

        /// <summary>
        /// get the operative path for the pathkey (given without braces) from the set of 
        /// keyed paths. For example, "system-base-root" would return the root of the 
        /// SystemBase associated with this assembly.
        /// 
        /// if the path key doesn't exist, "!pathkey UNDEFINED!" is returned instead.
        /// 
        /// </summary>
        /// <param name="pathkey"></param>
        /// <returns></returns>
        public string GetPath(string pathkey)
        {
            return PathAccessor.GetPath(pathkey);
        }
        #region constructor
        #endregion
    }
    #endregion PathAccessorProxy
    #region PathAccessor
    /// <summary>
    /// static interface to pass-through accesses to PathAccessor implementation
    /// </summary>
    public class PathAccessor
    {
        /// <summary>The path key of the fulfillment's temporary folder (PathAccessor path fulfillment-temp).</summary>
        public const string _FULFILLMENT_TEMP = "{fulfillment-temp}";

        #region constructor
        #region Unit Testing Members
        public static IPathAccessor UnitTestingHook { get; set; }
        #endregion
        #endregion

        #region methods
        public static string SystemBase
        {
            get
            {
                string SystemBase = null;
                if (UnitTestingHook != null)
                {
                    SystemBase = UnitTestingHook.SystemBase;
                }
                if (SystemBase == null)
                {
                    return InternalPathAccessorImpl.SystemBase;
                }
                return SystemBase;
            }
        }
        public static string SystemBaseRootPath
        {
            get
            {
                string SystemBaseRootPath = null;
                if (UnitTestingHook != null)
                {
                    SystemBaseRootPath = UnitTestingHook.SystemBaseRootPath;
                }
                if (SystemBaseRootPath == null)
                {
                    return InternalPathAccessorImpl.SystemBaseRootPath;
                }
                return SystemBaseRootPath;
            }
        }

        /// <summary>
        /// path qualification removes/replaces all path keys in the string
        /// I mean ALL path keys. A path key is written in braces, e.g. {system-base-root}.
        /// 
        /// EXAMPLE -> system base => D:\PROGRAM FILES\VELNETO\DIRECT ACCESS
        /// 
        /// stringA = "{system-base-root}\TEMP\SOFTWARE"           =>  D:\TEMP\SOFTWARE
        /// 
        /// </summary>
        /// <param name="path">input string, always treated as a path</param>
        /// <returns></returns>
        public static string Qualify(string path)
        {
            string Qualify = null;
            if (UnitTestingHook != null)
            {
                Qualify = UnitTestingHook.Qualify(path);
            }
            if (Qualify == null)
            {
                return InternalPathAccessorImpl.Qualify(path);
            }
            return Qualify;
        }

        /// <summary>
        /// general purpose qualify method
        /// 
        /// NOTE: normally, just use Qualify(s) on paths. When isPath is false
        /// the qualified keys are simply concatenated with the rest of the
        /// input instead of being combined as paths.
        /// </summary>
        /// <param name="input">input the input string</param>
        /// <param name="isPath">is the input string just a path</param>
        /// <returns></returns>
        public static string Qualify(string input, bool isPath)
        {
            string Qualify = null;
            if (UnitTestingHook != null)
            {
                Qualify = UnitTestingHook.Qualify(input, isPath);
            }
            if (Qualify == null)
            {
                return InternalPathAccessorImpl.Qualify(input, isPath);
            }
            return Qualify;
        }

        /// <summary>
        /// this function simply parses the input and returns an array of 
        /// pathkeys, no pathkeys are replaced, or otherwise qualified.
        /// </summary>
        /// <param name="input">a string with some pathkeys in it</param>
        /// <returns></returns>
        public static string[] GetPathKeys(string input)
        {
            string[] GetPathKeys = null;
            if (UnitTestingHook != null)
            {
                GetPathKeys = UnitTestingHook.GetPathKeys(input);
            }
            if (GetPathKeys == null)
            {
                return InternalPathAccessorImpl.GetPathKeys(input);
            }
            return GetPathKeys;
        }

        /// <summary>
        /// get the operative path for the pathkey (given without braces) from the set of 
        /// keyed paths. For example, "system-base-root" would return the root of the 
        /// SystemBase associated with this assembly.
        /// 
        /// if the path key doesn't exist, "!pathkey UNDEFINED!" is returned instead.
        /// 
        /// </summary>
        /// <param name="pathkey"></param>
        /// <returns></returns>
        public static string GetPath(string pathkey)
        {
            string GetPath = null;
            if (UnitTestingHook != null)
            {
                GetPath = UnitTestingHook.GetPath(pathkey);
            }
            if (GetPath == null)
            {
                return InternalPathAccessorImpl.GetPath(pathkey);
            }
            return GetPath;
        }
        #endregion methods
    }
    #endregion PathAccessor
    #region InternalPathAccessorImpl
    /// <summary>
    /// A class to provide a single place to get access to paths and path keys.
    /// 
    /// The file pathaccessor.xml in the config folder of the system base defines keys
    /// and their associated paths. The values may themselves contain path keys; they are
    /// qualified after loading.
    /// 
    /// DEFAULT PATH KEYS defined before the file is loaded:
    /// 
    /// the system base key of SystemBaseFinder is the entire path that is defined to base
    /// the operations of the subsystem.
    /// 
    /// "system-base-root" (as a string) is the "drive" part of the
    /// system base path.
    /// 
    /// "system-name" - is the uppercase physical DNS host name of the machine,
    /// or "localhost" if it cannot be determined.
    /// 
    /// A path key is written in braces. An undefined key qualifies to "!key UNDEFINED!",
    /// a circular reference to "!key CIRCULAR-REF!".
    /// 
    /// "UnitTestHook" is consulted first by GetPath, so unit tests can simulate
    /// what the path file would define.
    /// 
    /// EXAMPLE (system base D:\PROGRAM FILES\VELNETO\DIRECT ACCESS):
    /// s = "{system-base-root}\Kodak"              -->  "D:\Velneto"
    /// s = "{system-name}"                         -->  "SM7777"
    /// </summary>
    public class InternalPathAccessorImpl
    {
        #region fields
        private static Hashtable m_PathTable = new Hashtable();
        private static ILogEvent m_EventLogger = GlobalEventLogger.GlobalLogger.GetEventLogger("Velneto.RetailPlatform.Config::PathAccessor", EventSeverity.Informational);
        #region Recursion Protection members
        private static Stack lookupstack = new Stack();
        private static object qualifyLock = new object();
        #endregion
        #endregion

        #region constants
        private static readonly string BASE_PATH_ROOT_KEY = "system-base-root";
        private static readonly string SYSTEM_NAME_KEY = "system-name";

        private static readonly char SUBST_LEFT = '{', SUBST_RIGHT = '}';
        private static readonly string BASE_PATH_SUBST = SUBST_LEFT + SystemBaseFinder.BASE_PATH_KEY + SUBST_RIGHT;
        private static readonly char PATH_SEPARATOR = '\\';
        private static readonly string PATH_ACCESS_XML = "pathaccessor.xml";
        #endregion

        #region static constructor
        /// <summary>
        /// The static constructor 
        /// </summary>
        static InternalPathAccessorImpl()
        {
            // set the basic factory paths for the system
            try
            {
                if (SystemBaseFinder.SystemBasePath == null
                    || SystemBaseFinder.SystemBasePath.Length == 0)
                {
                    string s = "SystemBasePath is undefined";
                    m_EventLogger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, s);
                    m_PathTable[SystemBaseFinder.BASE_PATH_KEY] = "";
                    m_PathTable[BASE_PATH_ROOT_KEY] = "";
                }
                else
                {
                    m_PathTable[SystemBaseFinder.BASE_PATH_KEY] = SystemBaseFinder.SystemBasePath;
                    m_PathTable[BASE_PATH_ROOT_KEY] = SystemBaseRootPath;

                    StringBuilder hostName = new StringBuilder(260);
                    uint sizeOfHostName = 260;
                    string hostValue = "localhost";
                    try
                    {
                    if (GetComputerNameEx(COMPUTER_NAME_FORMAT.ComputerNamePhysicalDnsHostname, hostName, ref sizeOfHostName))
                    {
                        hostValue = hostName.ToString().ToUpper();    // Uppercase hostname
                    }
                    }
                    catch (Exception) { }   // no kernel32 (Mono): the host name cannot be determined
                    m_PathTable[SYSTEM_NAME_KEY] = hostValue;
                    
                    LoadPathTable();
                }
            }
            catch (Exception ex)
            {
                string s = "SystemBasePath is \"" + SystemBaseFinder.SystemBasePath + "\" -- " + ex.Message;
                m_EventLogger.LogEvent(EventSeverity.Error, EventCategory.ControlFlow, ex.Message);
                m_PathTable[SystemBaseFinder.BASE_PATH_KEY] = "";
                m_PathTable[BASE_PATH_ROOT_KEY] = "";
            }
        }

        #region DLL Imports

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern bool GetComputerNameEx(COMPUTER_NAME_FORMAT NameType, [Out] StringBuilder lpBuffer, ref uint lpnSize);

        enum COMPUTER_NAME_FORMAT : int
        {
            ComputerNameNetBIOS,
            ComputerNameDnsHostname,
            ComputerNameDnsDomain,
            ComputerNameDnsFullyQualified,
            ComputerNamePhysicalNetBIOS,
            ComputerNamePhysicalDnsHostname,
            ComputerNamePhysicalDnsDomain,
            ComputerNamePhysicalDnsFullyQualified
        }

        #endregion

        #region Unit Testing Members
        public static IPathAccessor UnitTestHook { get; set; }
        #endregion
        #endregion

        #region methods
        /// <summary>
        /// This is the only reason this class needs to know anything about
        /// SystemBaseFinder. Be careful
        /// </summary>
        public static string SystemBase
        {
            get {return GetPath(SystemBaseFinder.BASE_PATH_KEY); }
        }

        public static string SystemBaseRootPath
        {
            get 
            { 
                string rPath = Path.GetPathRoot(SystemBase);
                return rPath; 
            }
        }

        public static string Qualify(string path)
        {
            lock (qualifyLock)
            {
                lookupstack.Clear();
                return InternalQualify(path, true);
            }
        }

        public static string Qualify(string input, bool isPath)
        {
            lock (qualifyLock)
            {
                lookupstack.Clear();
                return InternalQualify(input, isPath);
            }
        }

        private static string InternalQualify(string input, bool isPath)
        {
            StringBuilder sb = new StringBuilder();
            Stack stack = new Stack();
            for (int i = 0; i <  input.Length; i++)
            {
                char c = input[i];
                if (c == SUBST_LEFT)
                {
                    if (sb.Length > 0)
                    {
                        stack.Push(sb.ToString());
                        sb = new StringBuilder();
                    }
                }
                else if (c == SUBST_RIGHT)
                {
                    string pathkey = sb.ToString();

                    string unqualifiedpath;

                    if (lookupstack.Contains(pathkey))
                    {
                        unqualifiedpath = "!" + pathkey + " CIRCULAR-REF!";
                    }
                    else
                    {
                        lookupstack.Push(pathkey);
                        unqualifiedpath = InternalQualify(GetPath(pathkey), isPath);
                        lookupstack.Pop();
                    }

                    stack.Push(unqualifiedpath);
                    sb = new StringBuilder();
                }
                else
                {
                    sb.Append(c);
                }
            }
            string qual = sb.ToString();
            if (isPath)
            {
                while (stack.Count > 0)
                {
                    qual = Path.Combine((string)stack.Pop(), StripLeadingPathSeparator(qual));
                }
                qual = qual.Replace(PATH_SEPARATOR, Path.DirectorySeparatorChar);   // paths written with '\' on this machine
            }
            else
            {
                StringBuilder sb2 = new StringBuilder(qual);
                while (stack.Count > 0)
                {
                    sb2.Insert(0, stack.Pop());
                }
                qual = sb2.ToString();
            }

            return qual;
        }

        public static string[] GetPathKeys(string input)
        {
            ArrayList list = new ArrayList();
            string pathkey = "";
            bool reading = false;
            for (int i = 0; i <  input.Length; i++)
            {
                char c = input[i];
                if (c == SUBST_LEFT)
                {
                    reading = true;
                }
                else if (reading)
                {
                    if (c == SUBST_RIGHT)
                    {
                        if (!string.IsNullOrEmpty(pathkey) && !list.Contains(pathkey))
                        {
                            list.Add(pathkey);
                        }
                        pathkey = "";
                        reading = false;
                    }
                    else
                    {
                        pathkey += c;
                    }
                }
            }

            string[] ret = new string[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                ret[i] = (string) list[i];
            }
            return ret;
        }

        public static string GetPath(string pathkey)                
        {
            if (UnitTestHook != null)
            {
                string syspath = UnitTestHook.GetPath(pathkey);
                if (syspath != null)
                {
                    return syspath;
                }
            }
            string path = (string)m_PathTable[pathkey];
            if (path == null)
            {
                path = "!" + pathkey + " UNDEFINED!";
            }
            return path;
        }

        /// <summary>
        /// Strip a leading path separator - so that adjacent path
        /// concatenation doesn't end up with two of them.
        /// </summary>
        /// <param name="str"></param>
        /// <returns>the rest of the string</returns>
        private static string StripLeadingPathSeparator(string str)
        {
            if (str != null && str.Length > 0 && (str[0] == PATH_SEPARATOR || str[0] == Path.DirectorySeparatorChar))
            {
                return str.Substring(1);
            }
            return str;
        }

        /// <summary>
        /// Load the Path table from the path accessor XML in the config folder of the system base.
        /// </summary>
        private static void LoadPathTable()
        {
            string path = Path.Combine(BASE_PATH_SUBST, Path.Combine(SystemBaseFinder.CONFIG_FOLDER, PATH_ACCESS_XML));
            path = Qualify(path);
            m_EventLogger.LogEvent(EventSeverity.Debug, EventCategory.ControlFlow, Application.ExecutablePath + Environment.NewLine + "path table from: " + path);
            SystemBaseFinder.LoadPaths(path, m_PathTable);
            // now make some of the paths themselves possibly qualified
            ICollection col = ((Hashtable) (m_PathTable.Clone())).Keys;
            foreach(string key in col)
            {
                m_PathTable[key] = Qualify((string)m_PathTable[key]);
            }
        }
        #endregion
    }
    #endregion InternalPathAccessorImpl
}
