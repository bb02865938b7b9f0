using System.Collections.Generic;
using Velneto.RetailPlatform.ContentAccessor;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// One filter of a My Greetings tab or detail definition (MyGreetingsHelper): the content query a tab of the
    /// greetings screens runs. FilterID names it (UIName, when set, is what the screen shows instead), FilterValue is
    /// the content type it asks for, Filter its filter text, FilterList its filter conditions (combined with the
    /// screen's own), FilterContentGroup the content grouping types (comma separated) the query groups by, and
    /// ItemsToReturnCount how many items it asks for.
    /// </summary>
    public class FilterData
    {
        private List<IFilterCondition> _filterList = new List<IFilterCondition>();

        public string FilterID { get; set; }

        public string UIName { get; set; }

        public string FilterValue { get; set; }

        public string Filter { get; set; }

        public List<IFilterCondition> FilterList
        {
            get { return _filterList; }
            set { _filterList = value; }
        }

        public string FilterContentGroup { get; set; }

        public int ItemsToReturnCount { get; set; }
    }
}
