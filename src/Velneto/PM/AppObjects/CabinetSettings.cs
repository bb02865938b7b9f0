using System;
using System.Collections.Generic;
using System.Drawing;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The printer cabinet (tower) of a multi-head kiosk: which standard cabinet it is (BaseCabinetID, chosen on the tower
    /// select screen), which physical printer stands in which slot of the cabinet's grid (column X, row Y; located on the
    /// tower locate screen), and which physical printers each logical printer prints on.
    /// Kept in the CabinetSettings set: Values (BaseCabinetID, ShowSerialNumbers), Cabinets\(id) (ImageKey, TextKey,
    /// Columns, Rows), Printers\(physical printer) (DeviceType, SerialNumber, Location "x,y"; the printers the kiosk
    /// found) and Connections\(logical printer) (PhysicalPrinters, comma separated). Locations change in memory until
    /// SaveDevices; Reset forgets the changes.
    /// </summary>
    public class CabinetSettings
    {
        private const string ValuesKey = @"CabinetSettings\Values";
        private const string CabinetsKey = @"CabinetSettings\Cabinets";
        private const string PrintersKey = @"CabinetSettings\Printers";
        private const string ConnectionsKey = @"CabinetSettings\Connections";

        private static CabinetSettings _instance;
        private static readonly object _lock = new object();

        private Dictionary<string, DeviceInfo> _devices;
        private Dictionary<string, List<DeviceInfo>> _unlocated = new Dictionary<string, List<DeviceInfo>>();

        /// <summary>A physical printer of the kiosk and its slot in the cabinet (Location.X &lt; 0: not located).</summary>
        public class DeviceInfo
        {
            public string PhysicalPrinter;
            public string DeviceType;
            public string SerialNumber;
            public Point Location = new Point(-1, -1);

            public bool IsLocated
            {
                get { return Location.X >= 0 && Location.Y >= 0; }
            }
        }

        private CabinetSettings()
        {
            Reset();
        }

        public static CabinetSettings Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_instance == null)
                        _instance = new CabinetSettings();
                    return _instance;
                }
            }
        }

        public string BaseCabinetID
        {
            get { return Cfg.GetString(ValuesKey, "BaseCabinetID", string.Empty); }
            set { Cfg.SetString(ValuesKey, "BaseCabinetID", value ?? string.Empty); }
        }

        public bool ShowSerialNumbers
        {
            get { return Cfg.GetBool(ValuesKey, "ShowSerialNumbers", false); }
        }

        public string[] StandardCabinetIDs
        {
            get { return Cfg.GetSubKeyNames(CabinetsKey); }
        }

        public string GetImageKey(string cabinetID)
        {
            return Cfg.GetString(CabinetsKey + "\\" + cabinetID, "ImageKey", string.Empty);
        }

        public string GetTextKey(string cabinetID)
        {
            return Cfg.GetString(CabinetsKey + "\\" + cabinetID, "TextKey", cabinetID);
        }

        private int Columns
        {
            get { return Math.Max(0, Cfg.GetInt(CabinetsKey + "\\" + BaseCabinetID, "Columns", 0)); }
        }

        private int Rows
        {
            get { return Math.Max(0, Cfg.GetInt(CabinetsKey + "\\" + BaseCabinetID, "Rows", 0)); }
        }

        /// <summary>The physical printer in each slot of the base cabinet ([column][row]; null: empty slot).</summary>
        public string[][] Devices
        {
            get { return Grid(delegate(DeviceInfo info) { return info.PhysicalPrinter; }); }
            set
            {
                foreach (DeviceInfo info in _devices.Values)
                    info.Location = new Point(-1, -1);
                for (int x = 0; value != null && x < value.Length; x++)
                    for (int y = 0; value[x] != null && y < value[x].Length; y++)
                        if (value[x][y] != null && _devices.ContainsKey(value[x][y]))
                            _devices[value[x][y]].Location = new Point(x, y);
            }
        }

        /// <summary>The serial number of the printer in each slot ([column][row]).</summary>
        public string[][] SerialNumbers
        {
            get { return Grid(delegate(DeviceInfo info) { return info.SerialNumber; }); }
        }

        /// <summary>The kiosk's printers that have no slot in the cabinet yet, by device type (after Audit).</summary>
        public Dictionary<string, List<DeviceInfo>> UnlocatedDevices
        {
            get { return _unlocated; }
        }

        /// <summary>
        /// Checks the printers against the base cabinet: a printer whose slot lies outside the cabinet's grid, or shares
        /// its slot with another, loses it; the printers without a slot are collected by device type.
        /// </summary>
        public void Audit()
        {
            int columns = Columns, rows = Rows;
            HashSet<Point> taken = new HashSet<Point>();
            _unlocated = new Dictionary<string, List<DeviceInfo>>();
            foreach (DeviceInfo info in _devices.Values)
            {
                if (info.IsLocated && (info.Location.X >= columns || info.Location.Y >= rows || !taken.Add(info.Location)))
                    info.Location = new Point(-1, -1);
                if (!info.IsLocated)
                {
                    string type = info.DeviceType ?? string.Empty;
                    if (!_unlocated.ContainsKey(type))
                        _unlocated[type] = new List<DeviceInfo>();
                    _unlocated[type].Add(info);
                }
            }
        }

        public void LocateDevice(string physicalPrinter, Point location)
        {
            foreach (DeviceInfo info in _devices.Values)
                if (info.Location == location)
                    info.Location = new Point(-1, -1);
            _devices[physicalPrinter].Location = location;
        }

        public void ForgetLocations()
        {
            foreach (DeviceInfo info in _devices.Values)
                info.Location = new Point(-1, -1);
        }

        /// <summary>Reads the printers and their slots from the settings again (unsaved locations are lost).</summary>
        public void Reset()
        {
            _devices = new Dictionary<string, DeviceInfo>(StringComparer.OrdinalIgnoreCase);
            foreach (string name in Cfg.GetSubKeyNames(PrintersKey))
            {
                string key = PrintersKey + "\\" + name;
                DeviceInfo info = new DeviceInfo();
                info.PhysicalPrinter = name;
                info.DeviceType = Cfg.GetString(key, "DeviceType", string.Empty);
                info.SerialNumber = Cfg.GetString(key, "SerialNumber", string.Empty);
                string[] xy = Cfg.GetString(key, "Location", string.Empty).Split(',');
                int x, y;
                if (xy.Length == 2 && int.TryParse(xy[0], out x) && int.TryParse(xy[1], out y))
                    info.Location = new Point(x, y);
                _devices[name] = info;
            }
        }

        public void SaveDevices()
        {
            foreach (DeviceInfo info in _devices.Values)
                Cfg.SetString(PrintersKey + "\\" + info.PhysicalPrinter, "Location",
                    info.IsLocated ? info.Location.X + "," + info.Location.Y : string.Empty);
        }

        /// <summary>
        /// Connects each located printer to the logical printer of its device type (DeviceType + "LP") and disconnects
        /// the printers that lost their slot; true when a connection changed.
        /// </summary>
        public bool MakeConnections()
        {
            bool changed = false;
            foreach (DeviceInfo info in _devices.Values)
            {
                string logical = info.DeviceType + "LP";
                bool connected = Array.IndexOf(GetPhysicalPrintersForLogicalPrinter(logical), info.PhysicalPrinter) >= 0;
                if (info.IsLocated && !connected)
                {
                    ConnectPPToLP(info.PhysicalPrinter, logical);
                    changed = true;
                }
                else if (!info.IsLocated && connected)
                {
                    DisconnectPPFromLP(info.PhysicalPrinter, logical);
                    changed = true;
                }
            }
            return changed;
        }

        public DeviceInfo GetDeviceInfoForPhysicalPrinter(string physicalPrinter)
        {
            DeviceInfo info;
            return _devices.TryGetValue(physicalPrinter, out info) ? info : null;
        }

        /// <summary>The printer in a slot; KeyNotFoundException when the slot is empty.</summary>
        public DeviceInfo GetDeviceInfoForLocation(Point location)
        {
            foreach (DeviceInfo info in _devices.Values)
                if (info.Location == location)
                    return info;
            throw new KeyNotFoundException("No printer at " + location);
        }

        public string[] GetPhysicalPrintersForLogicalPrinter(string logicalPrinter)
        {
            string list = Cfg.GetString(ConnectionsKey + "\\" + logicalPrinter, "PhysicalPrinters", string.Empty);
            return list.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public void ConnectPPToLP(string physicalPrinter, string logicalPrinter)
        {
            List<string> printers = new List<string>(GetPhysicalPrintersForLogicalPrinter(logicalPrinter));
            if (!printers.Contains(physicalPrinter))
                printers.Add(physicalPrinter);
            Cfg.SetString(ConnectionsKey + "\\" + logicalPrinter, "PhysicalPrinters", string.Join(",", printers.ToArray()));
        }

        public void DisconnectPPFromLP(string physicalPrinter, string logicalPrinter)
        {
            List<string> printers = new List<string>(GetPhysicalPrintersForLogicalPrinter(logicalPrinter));
            printers.Remove(physicalPrinter);
            Cfg.SetString(ConnectionsKey + "\\" + logicalPrinter, "PhysicalPrinters", string.Join(",", printers.ToArray()));
        }

        private string[][] Grid(Converter<DeviceInfo, string> value)
        {
            int columns = Columns, rows = Rows;
            string[][] grid = new string[columns][];
            for (int x = 0; x < columns; x++)
                grid[x] = new string[rows];
            foreach (DeviceInfo info in _devices.Values)
                if (info.IsLocated && info.Location.X < columns && info.Location.Y < rows)
                    grid[info.Location.X][info.Location.Y] = value(info);
            return grid;
        }
    }
}
