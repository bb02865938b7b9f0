namespace Velneto.DPS.AppObjects
{
    public class SimpleColumnInfo
    {
        public SimpleColumnInfo(SimpleColumns eCol)
        {
            Column = eCol;
        }

        public SimpleColumns Column { get; set; }  // The column
        public bool CanBeDisabled { get; set; } // Can be disabled by the user via UI
        public bool Enabled { get; set; } // Whether the column is currently displayed base on what user's settings compared to column's ability
        public int ColumnWidth { get; set; } // The width of the column - this is dynamically updated in the UI
        public string ButtonName { get; set; } // The name of the control that enables/disables this column
        public string ListControlName { get; set; } // The name of the list within the control
    }
}
