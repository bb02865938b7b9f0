/*
 * Plain settable holder for one design background category: its display label, its group filters
 * and the category value it stands for.
 */
using System.Collections.Generic;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    public class DesignBackgroundCategoryConfig : IDesignBackgroundCategoryConfig
    {
        #region IDesignBackgroundCategoryConfig Implementation

        public string Label { get; set; }

        public List<Filter> Filters { get; set; }

        public DesignBackgroundCategory DesignBackgroundCategory { get; set; }
        #endregion
    }
}
