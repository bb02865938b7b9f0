/*
 * Tracks hosts that stop answering pings, so a caller can decide when to stop trying them.
 * PhantomKioskInfo holds one host's failure count, first failure time and last successful
 * heartbeat time, and PhantomKioskMgr keeps these in a dictionary keyed by host name. The
 * dictionary is saved to a pipe-separated text file between runs. A caller loads the file with
 * LoadData, reports each ping through UpdatePingResult and then calls SaveData. HeartbeatCheck
 * runs the same load and save around its own pings of stale entries, and an optional XML file read
 * at construction can change the enabled flag and the thresholds.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;

namespace MhuLib
{
    /// <summary>
    /// Ping-failure record for one host; only the failure count and the heartbeat date change after
    /// construction.
    /// </summary>
    public class PhantomKioskInfo
    {
        private  string _hostName;
        private int _numPingFailures;
        private DateTime _firstPingFailureDate;
        private DateTime _lastHeartbeatSuccessDate;

        /// <summary>
        /// Leaves the host name null and both dates at DateTime.MinValue, so HeartbeatCheck would
        /// treat such an entry as stale.
        /// </summary>
        public PhantomKioskInfo()
        {
        }
        public PhantomKioskInfo(string hostName, DateTime firstPingFailureDate, int numPingFailures, DateTime lastHeartbeatSuccessDate)
        {
            _hostName = hostName;
            _firstPingFailureDate = firstPingFailureDate;
            _numPingFailures = numPingFailures;
            _lastHeartbeatSuccessDate = lastHeartbeatSuccessDate;
        }

        public DateTime FirstPingFailureDate
        {
            get
            {
                return (_firstPingFailureDate);
            }
        }
        public void IncreasePingFailures()
        {
            _numPingFailures++;
        }
        public int NumberOfPingFailures
        {
            get
            {
                return (_numPingFailures);
            }
        }
        public DateTime LastHeartbeatSuccessDate
        {
            get
            {
                return (_lastHeartbeatSuccessDate);
            }
            set
            {
                _lastHeartbeatSuccessDate = value;
            }
        }

    }
    /// <summary>
    /// The dictionary is shared by the load, update, heartbeat and save paths, and every public
    /// entry point does nothing when the manager is disabled.
    /// </summary>
    public class PhantomKioskMgr
    {
        private const string CONFIG_FILE = "MHU_Phantom_Config.xml";
        const string INFO_FILENAME = "C:\\Temp\\MHU_PingFailInfo.txt";
        const char INFO_DATA_SEPARATOR = '|';

        private Dictionary<string, PhantomKioskInfo> _phantomKiosklist;
        bool _enabled = true;
        /// <summary>
        /// The give-up test in UpdatePingResult compares whole days with a strict greater-than.
        /// With the default 3, a host qualifies only after 4 full days.
        /// </summary>
        int _expireAfterDays = 3;
        int _expireAfterAttempts = 3;
        /// <summary>
        /// A host is pinged again by HeartbeatCheck only when its last success is more than this
        /// many hours old. With 6, a success at 08:00 makes the host eligible only after 14:00.
        /// </summary>
        int _heartbeatCheckAgainInHours = 6;
        private EventLoggingHelper log;

        #region APIs
        /// <summary>
        /// The logger is created first so LoadConfigSettings can use it. A parse error in the
        /// config is swallowed here, so settings read before the error keep their new values and
        /// later ones keep the defaults above.
        /// </summary>
        public PhantomKioskMgr()
        {
            try
            {
                log = new EventLoggingHelper("MHU-PhantomKioskMgr");
                _phantomKiosklist = new Dictionary<string, PhantomKioskInfo>();
                LoadConfigSettings();
            }
            catch (System.Exception)
            {
            }
        }
        public bool IsEnabled
        {
            get
            {
                return (_enabled);
            }
        }
        /// <summary>
        /// A successful ping here refreshes only the heartbeat date, not the failure count or first
        /// failure date. This keeps a host that answers now and then from reaching the day
        /// condition in UpdatePingResult.
        /// </summary>
        public void HeartbeatCheck()
        {
            try
            {
                if (_enabled)
                {
                    log.LogInfo("HeartbeatCheck");
                    LoadData();
                    PhantomKioskInfo pInfo;
                    TimeSpan howLongSinceLastCheck;

                    foreach (string hostName in _phantomKiosklist.Keys)
                    {
                        pInfo = _phantomKiosklist[hostName];
                        // DateTime.Now is local time, the same clock used when the dates are
                        // recorded and written to the file.
                        howLongSinceLastCheck = DateTime.Now.Subtract(pInfo.LastHeartbeatSuccessDate);
                        if (howLongSinceLastCheck.TotalHours > _heartbeatCheckAgainInHours)
                        {
                            if (NetUtil.Ping(hostName))
                            {
                                pInfo.LastHeartbeatSuccessDate = DateTime.Now;
                            }
                        }
                    }
                    // Saved even when no ping succeeded, so the file is rewritten on every check.
                    SaveData();
                }
            }
            catch (System.Exception ex)
            {
                log.LogErr(ex.Message);
            }
        }
        public void LoadData()
        {
            if (_enabled)
            {
                LoadInfo();
            }
        }
        public void SaveData()
        {
            if (_enabled)
            {
                SaveInfo();
            }
        }
        /// <summary>
        /// A successful ping removes the host's whole record. A first failure creates a record with
        /// count 1 and both dates set to now, and the give-up test only runs on later failures. The
        /// return value is true on every path.
        /// </summary>
        public bool UpdatePingResult(string hostName, bool pingResult, out bool giveUp)
        {
            bool result = true;
            giveUp = false;

            if (!_enabled)
                return result;

            try
            {
                if (pingResult)
                {
                    // It's alive, clean it up
                    if (_phantomKiosklist.ContainsKey(hostName))
                    {
                        _phantomKiosklist.Remove(hostName);
                    }
                }
                else
                {
                    // Ping failure
                    if (_phantomKiosklist.ContainsKey(hostName))
                    {
                        _phantomKiosklist[hostName].IncreasePingFailures();
                        // ts2 measures time since the first failure and ts time since the last
                        // success, and all three conditions must hold before giveUp is set.
                        // Example with defaults: first failure 5 days ago, last heartbeat 4 days
                        // ago and the count raised to 4 gives 5>3, 4>3 and 4>3, so the caller is
                        // told to give up.
                        TimeSpan ts2 = DateTime.Now.Subtract(_phantomKiosklist[hostName].FirstPingFailureDate);
                        TimeSpan ts = DateTime.Now.Subtract(_phantomKiosklist[hostName].LastHeartbeatSuccessDate);
                        if (ts2.Days > _expireAfterDays && ts.Days > _expireAfterDays && _phantomKiosklist[hostName].NumberOfPingFailures > _expireAfterAttempts)
                        {
                            giveUp = true;
                            log.LogWarn(string.Format("PhantomKiosk: Giving up on hostName:{0}. This machine has not had a successful ping or heartbeat in the past {1} days (total of {2} attepmts)", hostName, ts2.Days, _phantomKiosklist[hostName].NumberOfPingFailures));
                        }
                    }
                    else
                    {
                        // First ping failure
                        _phantomKiosklist.Add(hostName, new PhantomKioskInfo(hostName, DateTime.Now, 1, DateTime.Now));
                    }
                }
            }
            catch (System.Exception ex)
            {
                log.LogErr(ex.Message);
            }
            return (result);
        }
        /// <summary>
        /// Static so it can run without loading config, and any file error is ignored.
        /// </summary>
        public static void Cleanup()
        {
            try
            {
                // Remove our info file
                if (File.Exists(INFO_FILENAME))
                {
                    File.Delete(INFO_FILENAME);
                }
            }
            catch (System.Exception)
            {
            }
        }
        #endregion

        #region Internals
        /// <summary>
        /// Each line that contains the separator is read as host|first failure|count|last
        /// heartbeat, and lines without it are skipped. Entries are added without clearing the
        /// dictionary. A host name that is already present makes Add throw, and the inner catch
        /// logs this and stops reading the rest of the file.
        /// </summary>
        int LoadInfo()
        {
            int numLinesRead = 0;
            StreamReader info_file = null;
            try
            {
                if (File.Exists(INFO_FILENAME))
                {
                    try
                    {
                        info_file = new StreamReader(INFO_FILENAME);
                        string line;
                        while ((line = info_file.ReadLine()) != null)
                        {
                            if (line.Contains(INFO_DATA_SEPARATOR))
                            {
                                string[] data = line.Split(INFO_DATA_SEPARATOR);
                                // DateTime.Parse uses the current culture, matching the default
                                // formatting SaveInfo uses. A file written under another culture
                                // may fail to parse.
                                PhantomKioskInfo info = new PhantomKioskInfo(data[0], DateTime.Parse(data[1]), int.Parse(data[2]), DateTime.Parse(data[3]));
                                _phantomKiosklist.Add(data[0], info);
                                numLinesRead++;
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        log.LogErr(ex.Message);
                    }
                }
            }
            catch (System.Exception ex)
            {
                log.LogErr(ex.Message);
            }
            finally
            {
                if (info_file != null)
                {
                    info_file.Close();
                }
            }
            return (numLinesRead);
        }
        int SaveInfo()
        {
            int numLinesWritten = 0;
            List<string> lines = new List<string>();
            try
            {
                foreach (string hostName in _phantomKiosklist.Keys)
                {
                    PhantomKioskInfo pInfo = _phantomKiosklist[hostName];
                    // Field order must match the indexes LoadInfo reads: {1} host, {2} first
                    // failure, {3} count, {4} last heartbeat, joined by the separator {0}.
                    lines.Add(string.Format("{1}{0}{2}{0}{3}{0}{4}", INFO_DATA_SEPARATOR, hostName, pInfo.FirstPingFailureDate, pInfo.NumberOfPingFailures, pInfo.LastHeartbeatSuccessDate));
                }
            }
            catch (System.Exception ex)
            {
                log.LogErr(ex.Message);
            }
            // Written even when formatting failed partway, so the file then holds only the lines
            // built before the error.
            CreateTextFile(INFO_FILENAME, lines);
            return (numLinesWritten);
        }
        bool CreateTextFile(string filename, List<string> lines)
        {
            bool result = true;
            TextWriter tw = null;

            try
            {
                // StreamWriter with a path overwrites any existing file, so the file always
                // mirrors the current dictionary.
                tw = new StreamWriter(filename);
                foreach (string line in lines)
                {
                    tw.WriteLine(line);
                }
                tw.Close();
            }
            catch (System.Exception ex)
            {
                log.LogErr(ex.ToString());
                result = false;
            }
            finally
            {
                if (tw != null)
                {
                    tw.Close();
                }
            }
            return (result);

        }
        void LoadConfigSettings()
        {

            // The config is looked up next to the application base directory, not the working
            // directory.
            string CONFIG_PATH = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_FILE);

            if (File.Exists(CONFIG_PATH))
            {
                // Expects Key elements under the root whose first attribute is "Private", each
                // holding Value elements whose first attribute names a setting. An element with no
                // attributes makes FirstAttribute null and throws.
                var privateSettings = from key in XElement.Load(CONFIG_PATH).Elements("Key")
                                      where (string)key.FirstAttribute.Value == "Private"
                                      select key;

                var eVals = from val in privateSettings.Elements("Value")
                            where (string)val.FirstAttribute.Value == "PhantomCheckEnabled"
                            select val;
                // Only the first matching Value is used, and an empty value leaves the field's
                // default in place.
                if (eVals != null && eVals.Count() > 0 && eVals.ElementAt(0).Value.Length > 0)
                {
                    _enabled = bool.Parse(eVals.ElementAt(0).Value);
                }

                eVals = from val in privateSettings.Elements("Value")
                        where (string)val.FirstAttribute.Value == "PhantomCheckGiveUpAfterDays"
                        select val;
                if (eVals != null && eVals.Count() > 0 && eVals.ElementAt(0).Value.Length > 0)
                {
                    _expireAfterDays = int.Parse(eVals.ElementAt(0).Value);
                }
                eVals = from val in privateSettings.Elements("Value")
                        where (string)val.FirstAttribute.Value == "PhantomCheckGiveUpAfterAttempts"
                        select val;
                if (eVals != null && eVals.Count() > 0 && eVals.ElementAt(0).Value.Length > 0)
                {
                    _expireAfterAttempts = int.Parse(eVals.ElementAt(0).Value);
                }
                eVals = from val in privateSettings.Elements("Value")
                        where (string)val.FirstAttribute.Value == "HeartbeatCheckAgainInHours"
                        select val;
                if (eVals != null && eVals.Count() > 0 && eVals.ElementAt(0).Value.Length > 0)
                {
                    _heartbeatCheckAgainInHours = int.Parse(eVals.ElementAt(0).Value);
                }
                log.LogInfo(string.Format("LoadConfigSettings: Enabled:{0} GiveUpAfterDays:{1} GiveUpAfterAttempts:{2} HeartbeatInHours:{3}", _enabled, _expireAfterDays, _expireAfterAttempts, _heartbeatCheckAgainInHours));
            }
            else
            {
                log.LogWarn(string.Format("LoadConfigSettings: Could not find config file: {0}", CONFIG_FILE));
            }
        }
        #endregion
    }
}
