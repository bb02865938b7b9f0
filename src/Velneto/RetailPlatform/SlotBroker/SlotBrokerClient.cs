/*
 * Forwards each ISlotBroker request, and each add or remove of the two events, to a remoting proxy
 * of the server on _computerName. The proxy is built lazily from configuration. Every request runs
 * inside a try block. On any exception it logs, drops the cached proxy so the next request builds
 * a fresh one, and returns a fallback instead of throwing: Error_ComputerConnect for results of
 * type SlotBrokerEventType, and an empty array, an empty string or -1 for the plain getters. Out
 * parameters come from locals preset to those same fallbacks, so a failed request still hands back
 * non-null values. SetServer changes the target computer and probes it at once.
 */
using System;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.SlotBroker.Events;

namespace Velneto.RetailPlatform.SlotBroker
{
    /// <summary>
    /// Sends the slot broker's requests to the SlotBrokerServer of one computer (this one until SetServer
    /// names another) through .NET remoting: tcp://computer:RemotingServerPort/RemotingEndPoint from the
    /// \SlotBrokerSettings keys. A request that can't reach the server answers Error_ComputerConnect.
    /// </summary>
    public class SlotBrokerClient : ISlotBroker, ISlotBrokerEvents
    {
        private const string SETTINGS_KEY = "\\SlotBrokerSettings";
        private static readonly LoggingHelper _logger = new LoggingHelper("SlotBroker");

        /// <summary>
        /// Host part of the remoting URL; SetServer maps a null or empty name back to "localhost".
        /// </summary>
        private string _computerName = "localhost";
        /// <summary>
        /// Cached proxy; null means the next use of Server builds a new one, and every failure path
        /// sets it back to null.
        /// </summary>
        private ISlotBroker _server;

        /// <summary>
        /// Points the client at the slot broker of the named computer; true when it answers.
        /// </summary>
        public bool SetServer(string computerName)
        {
            _computerName = string.IsNullOrEmpty(computerName) ? "localhost" : computerName;
            // Clearing the cache is what makes the new computer take effect, since Server only
            // builds a URL while _server is null.
            _server = null;
            // Probes the new server right away, so false means the first remote call already
            // failed; the new name stays set either way.
            return SlotBrokerIsLaunched;
        }

        /// <summary>
        /// Whether the slot broker of the current computer answers.
        /// </summary>
        public bool SlotBrokerIsLaunched
        {
            get
            {
                try
                {
                    // The value is unused: reading MyGroup is a cheap remote call whose only job
                    // is to throw when the server can't be reached.
                    string group = Server.MyGroup;
                    return true;
                }
                catch (Exception e)
                {
                    _logger.LogWarn("SlotBrokerClient: the slot broker on \"{0}\" does not answer: {1}", _computerName, e.Message);
                    _server = null;
                    return false;
                }
            }
        }

        private ISlotBroker Server
        {
            get
            {
                if (_server == null)
                {
                    int port = Config.Cfg.GetInt(SETTINGS_KEY, "RemotingServerPort");
                    string endPoint = Config.Cfg.GetString(SETTINGS_KEY, "RemotingEndPoint");
                    string url = string.Format("tcp://{0}:{1}/{2}", _computerName, port, endPoint);
                    // Activator.GetObject only makes a proxy for the URL; the server is first
                    // contacted by the first member call on it, which is where connection errors
                    // surface.
                    _server = (ISlotBroker)Activator.GetObject(typeof(ISlotBroker), url);
                }
                return _server;
            }
        }

        /// <summary>
        /// Shared wrapper for every request that returns a SlotBrokerEventType; request is only the
        /// name written in the log line.
        /// </summary>
        private SlotBrokerEventType Call(string request, Func<ISlotBroker, SlotBrokerEventType> call)
        {
            try
            {
                return call(Server);
            }
            catch (Exception e)
            {
                _logger.LogErr("SlotBrokerClient.{0} on \"{1}\" failed: {2}", request, _computerName, e.Message);
                // Forget the proxy so the next request reconnects rather than reusing this one.
                _server = null;
                return SlotBrokerEventType.Error_ComputerConnect;
            }
        }

        public string[] Groups
        {
            get
            {
                try { return Server.Groups; }
                catch (Exception e)
                {
                    _logger.LogErr("SlotBrokerClient.Groups on \"{0}\" failed: {1}", _computerName, e.Message);
                    _server = null;
                    return new string[0];
                }
            }
        }

        public string MyGroup
        {
            get
            {
                try { return Server.MyGroup; }
                catch (Exception e)
                {
                    _logger.LogErr("SlotBrokerClient.MyGroup on \"{0}\" failed: {1}", _computerName, e.Message);
                    _server = null;
                    return "";
                }
            }
        }

        public SlotBrokerEventType GetGroups(out string[] groups, out string[] computerNames)
        {
            // Lambdas can't assign the method's own out parameters, so the call writes into
            // captured locals; their empty starting values are what the caller gets if the call
            // throws.
            string[] g = new string[0], c = new string[0];
            SlotBrokerEventType result = Call("GetGroups", s => s.GetGroups(out g, out c));
            groups = g; computerNames = c;
            return result;
        }

        public SlotBrokerEventType GetGroups2(out string[] groups, out string[] masterComputerNames, out int[] masterComputerSlots)
        {
            string[] g = new string[0], c = new string[0];
            int[] n = new int[0];
            SlotBrokerEventType result = Call("GetGroups2", s => s.GetGroups2(out g, out c, out n));
            groups = g; masterComputerNames = c; masterComputerSlots = n;
            return result;
        }

        public SlotBrokerEventType AddGroup(string group, string computerName, int slot)
        {
            return Call("AddGroup", s => s.AddGroup(group, computerName, slot));
        }

        public SlotBrokerEventType RemoveGroup(string group)
        {
            return Call("RemoveGroup", s => s.RemoveGroup(group));
        }

        public SlotBrokerEventType ChangeMyGroup(string newGroup)
        {
            return Call("ChangeMyGroup", s => s.ChangeMyGroup(newGroup));
        }

        public SlotBrokerEventType Rename(string currName, string newName)
        {
            return Call("Rename", s => s.Rename(currName, newName));
        }

        public SlotBrokerEventType InsertSlot(int slot, string computerName, string group)
        {
            return Call("InsertSlot", s => s.InsertSlot(slot, computerName, group));
        }

        public int GetSlot(string computerName)
        {
            try { return Server.GetSlot(computerName); }
            catch (Exception e)
            {
                _logger.LogErr("SlotBrokerClient.GetSlot on \"{0}\" failed: {1}", _computerName, e.Message);
                _server = null;
                return -1;
            }
        }

        public string GetComputerName(int slot)
        {
            try { return Server.GetComputerName(slot); }
            catch (Exception e)
            {
                _logger.LogErr("SlotBrokerClient.GetComputerName on \"{0}\" failed: {1}", _computerName, e.Message);
                _server = null;
                return "";
            }
        }

        public SlotBrokerEventType GetSlotData(string computerName, out int slot, out string group)
        {
            // These are the values returned through slot and group when the server can't be
            // reached, matching the fallbacks of GetSlot and GetComputerName.
            int n = -1;
            string g = "";
            SlotBrokerEventType result = Call("GetSlotData", s => s.GetSlotData(computerName, out n, out g));
            slot = n; group = g;
            return result;
        }

        public SlotBrokerEventType SetSlot(int slot, string computerName, string group)
        {
            return Call("SetSlot", s => s.SetSlot(slot, computerName, group));
        }

        public SlotBrokerEventType RemoveSlot(int slot, string group)
        {
            return Call("RemoveSlot", s => s.RemoveSlot(slot, group));
        }

        public SlotBrokerEventType RemoveSlot(string computerName, string group)
        {
            return Call("RemoveSlot", s => s.RemoveSlot(computerName, group));
        }

        public SlotBrokerEventType RemoveSlot_NoNotify(string computerName, string group)
        {
            return Call("RemoveSlot_NoNotify", s => s.RemoveSlot_NoNotify(computerName, group));
        }

        public SlotBrokerEventType RemoveSlots(string group)
        {
            return Call("RemoveSlots", s => s.RemoveSlots(group));
        }

        public SlotBrokerEventType GetSlotTable(string group, out string table)
        {
            string t = "";
            SlotBrokerEventType result = Call("GetSlotTable", s => s.GetSlotTable(group, out t));
            table = t;
            return result;
        }

        public SlotBrokerEventType GetSlotTableData(string xmlSlotTable, out int[] slots, out string[] computerNames, out string[] groups)
        {
            int[] n = new int[0];
            string[] c = new string[0], g = new string[0];
            SlotBrokerEventType result = Call("GetSlotTableData", s => s.GetSlotTableData(xmlSlotTable, out n, out c, out g));
            slots = n; computerNames = c; groups = g;
            return result;
        }

        public SlotBrokerEventType SetSlotTable(string xmlSlotTable, bool append)
        {
            return Call("SetSlotTable", s => s.SetSlotTable(xmlSlotTable, append));
        }

        /// <summary>
        /// Each += or -= is passed on to the server's event of the same kind; no handler list is
        /// kept here.
        /// </summary>
        public event SlotBrokerDelegate InfoEvent
        {
            add { Subscribe(value, true, true); }
            remove { Subscribe(value, true, false); }
        }

        public event SlotBrokerDelegate ErrorEvent
        {
            add { Subscribe(value, false, true); }
            remove { Subscribe(value, false, false); }
        }

        private void Subscribe(SlotBrokerDelegate handler, bool info, bool add)
        {
            try
            {
                // When the server object isn't an ISlotBrokerEvents, the change is skipped without
                // a log entry.
                ISlotBrokerEvents events = Server as ISlotBrokerEvents;
                if (events == null)
                    return;
                // info picks InfoEvent or ErrorEvent, and add picks += or -=.
                if (info && add) events.InfoEvent += handler;
                else if (info) events.InfoEvent -= handler;
                else if (add) events.ErrorEvent += handler;
                else events.ErrorEvent -= handler;
            }
            catch (Exception e)
            {
                // Failures are only logged as a warning and the caller's += or -= returns
                // normally, so the handler may be left unsubscribed.
                _logger.LogWarn("SlotBrokerClient: could not change the event subscription on \"{0}\": {1}", _computerName, e.Message);
                _server = null;
            }
        }
    }
}
