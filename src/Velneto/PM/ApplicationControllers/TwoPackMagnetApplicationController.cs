/*
 * Builds this creative-content entry's search filters, one filter array per inherited product ID,
 * appended to the inherited _filterArrays.
 */
using System;
using Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class TwoPackMagnetApplicationController : CreativeContentApplicationController
    {

        public TwoPackMagnetApplicationController() : base() { }

        protected override void SetupSearchFilters()
        {
            foreach (string id in _productIDs)
            {
                // The theme filter here is FlatDuplexCard, rather than the FlatCard value that
                // most sibling controllers use.
                this._filterArrays.Add(new Filter[] { new Filter() { Grouping = GroupingType.Device, Id = "TwoPackMagnet" }, new Filter() { Grouping = GroupingType.Theme, Id = "FlatDuplexCard" }, new Filter() { Grouping = GroupingType.Product, Id = id } });
            }
        }
    }
}
