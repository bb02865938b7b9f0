using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Config;

namespace Velneto.DPS.AppObjects
{
    /// <summary>
    /// The DPS "simple mode" (a reduced order station with simple alerts): whether the station is set up for it
    /// (Cfg DPSSimpleMode Enabled) and whether the views show it now (SimpleModeOn, which a view may switch for a while).
    /// </summary>
    public class SimpleModeHelper
    {
        private static SimpleModeHelper _instance;
        private bool _simpleModeOn;

        private SimpleModeHelper()
        {
            _simpleModeOn = SimpleModeEnabled;
        }

        public static SimpleModeHelper Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new SimpleModeHelper();
                return _instance;
            }
        }

        public bool SimpleModeEnabled
        {
            get { return Cfg.GetBool("DPSSimpleMode", "Enabled", false); }
        }

        public bool SimpleModeOn
        {
            get { return _simpleModeOn; }
            set { _simpleModeOn = value; }
        }

        // the set's keys of the columns and views (the enums' names have other spellings: these are the keys)
        private const string ColumnsKey = "DPSSimpleMode\\Columns";
        private const string ViewsKey = "DPSSimpleMode\\Views";
        private static readonly string[] ColumnKeys = { "None", "OrderNumber", "NetworkID", "CustomerInfo", "TimeDate", "Priority", "Source", "Status" };
        private static readonly string[] ViewKeys = { "None", "ActiveOrders", "NetworkOrders", "CompletedOrders" };

        /// <summary>
        /// Whether the order list shows the column: always, unless the column can be disabled and the user switched it
        /// off (DPSSimpleMode\Columns\name: CanBeDisabled, Enabled).
        /// </summary>
        public bool GetColumnEnabled(SimpleColumns eCol)
        {
            string path = ColumnsKey + "\\" + ColumnKeys[(int)eCol];
            return !Cfg.GetBool(path, "CanBeDisabled", false) || Cfg.GetBool(path, "Enabled", true);
        }

        /// <summary>
        /// The columns of a view's order list in the order they are shown (DPSSimpleMode\Views\name Columns), each with
        /// the names of its header button and of its field in the list rows (DPSSimpleMode\Columns\name).
        /// </summary>
        public List<SimpleColumnInfo> GetColumnInfo(SimpleOrderView eView)
        {
            List<SimpleColumnInfo> columns = new List<SimpleColumnInfo>();
            string names = Cfg.GetString(ViewsKey + "\\" + ViewKeys[(int)eView], "Columns", "");
            foreach (string name in names.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                SimpleColumns eCol = (SimpleColumns)Enum.Parse(typeof(SimpleColumns), name.Trim());
                string path = ColumnsKey + "\\" + ColumnKeys[(int)eCol];
                SimpleColumnInfo info = new SimpleColumnInfo(eCol);
                info.CanBeDisabled = Cfg.GetBool(path, "CanBeDisabled", false);
                info.Enabled = GetColumnEnabled(eCol);
                info.ButtonName = Cfg.GetString(path, "ButtonName", "");
                info.ListControlName = Cfg.GetString(path, "ListControlName", "");
                columns.Add(info);
            }
            return columns;
        }
    }
}
