/*
 * Builds this entry's content-service search filters, one filter array per inherited product ID,
 * all added to the inherited _filterArrays.
 */
using System;
using Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class CalendarThemeAppController : CreativeContentApplicationController
    {
        #region Constructor
        public CalendarThemeAppController() : base() { }
        #endregion

        #region Overrides

        protected override void SetupSearchFilters()
        {
            foreach (string id in _productIDs)
            {
                // Unlike the FlatCard entries, the same value serves as both the device filter and
                // the theme filter here.
                this._filterArrays.Add(new Filter[] { new Filter() { Grouping = GroupingType.Device, Id = "CalendarTheme" }, new Filter() { Grouping = GroupingType.Theme, Id = "CalendarTheme" }, new Filter() { Grouping = GroupingType.Product, Id = id } });
            }
        }

        #endregion

    }
}
