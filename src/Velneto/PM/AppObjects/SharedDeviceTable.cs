using System;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// The kiosk database's shared device table (SharedDevice: DeviceOrDestination, IsLocal, IsShared): whether a
    /// device or destination is this kiosk's own (IsLocal) and whether the other kiosks of its multi-head group may
    /// use it (IsShared). An entry the table lacks is neither; setting a value adds its row. Dispose saves.
    /// </summary>
    public class SharedDeviceTable : IDisposable
    {
        private IRowCollection _rows;

        public SharedDeviceTable()
        {
            _rows = (IRowCollection)new BOFactory().GetBO("SharedDeviceCollection", true);
        }

        /// <summary>The entry of the device or destination of that name.</summary>
        public Entry this[string deviceOrDestination]
        {
            get { return new Entry(this, deviceOrDestination); }
        }

        public void Dispose()
        {
            if (_rows == null)
                return;
            ((IBusinessObj)_rows).Update(true);
            _rows.Dispose();
            _rows = null;
        }

        private IRow Find(string name, bool add)
        {
            IRow[] rows = _rows.FindRows(string.Format("[DeviceOrDestination] = '{0}'", (name ?? string.Empty).Replace("'", "''")));
            if (rows.Length > 0)
                return rows[0];
            if (!add)
                return null;
            IRow row = _rows.AddRow();
            row["DeviceOrDestination"] = name;
            row["IsLocal"] = false;
            row["IsShared"] = false;
            return row;
        }

        /// <summary>One device or destination of the table.</summary>
        public class Entry
        {
            private readonly SharedDeviceTable _table;
            private readonly string _name;

            internal Entry(SharedDeviceTable table, string name)
            {
                _table = table;
                _name = name;
            }

            public bool IsLocal
            {
                get { return Get("IsLocal"); }
                set { _table.Find(_name, true)["IsLocal"] = value; }
            }

            public bool IsShared
            {
                get { return Get("IsShared"); }
                set { _table.Find(_name, true)["IsShared"] = value; }
            }

            private bool Get(string column)
            {
                IRow row = _table.Find(_name, false);
                return row != null && row[column] is bool && (bool)row[column];
            }
        }
    }
}
