/*
 * Builds search filters for this creative-content entry, appending one device, theme and product
 * filter array to _filterArrays for each inherited product ID.
 */
using System;
using Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class SnowGlobeApplicationController : CreativeContentApplicationController
    {

        public SnowGlobeApplicationController() : base() { }

        protected override void SetupSearchFilters()
        {
            foreach (string id in _productIDs)
            {
                // The device and theme values are fixed; the product filter carries the loop's ID.
                this._filterArrays.Add(new Filter[] { new Filter() { Grouping = GroupingType.Device, Id = "SnowGlobe" }, new Filter() { Grouping = GroupingType.Theme, Id = "FlatCard" }, new Filter() { Grouping = GroupingType.Product, Id = id } });
            }
        }
    }
}
