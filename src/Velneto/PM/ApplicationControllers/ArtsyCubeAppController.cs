/*
 * Supplies the search filters for this creative-content menu entry by adding one filter array to
 * the inherited _filterArrays for each ID in the inherited _productIDs.
 */
using System;
using Velneto.RetailPlatform.ContentService.ServiceRef;
namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class ArtsyCubeAppController : CreativeContentApplicationController
    {
        #region Constructor
        public ArtsyCubeAppController() : base() { }
        #endregion

        #region Overrides

        protected override void SetupSearchFilters()
        {
            foreach (string id in _productIDs)
            {
                // Each array combines the fixed device and theme values with that product's ID.
                this._filterArrays.Add(new Filter[] { new Filter() { Grouping = GroupingType.Device, Id = "Desk Cube" }, new Filter() { Grouping = GroupingType.Theme, Id = "FlatCard" }, new Filter() { Grouping = GroupingType.Product, Id = id } });
            }
        }

        #endregion

    }
}
