/*
 * Defines the content-service search filters for this creative-content entry. Every inherited
 * product ID becomes one filter array in the inherited _filterArrays list.
 */
using System;
using Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class ArtsyOrnamentCubeAppController : CreativeContentApplicationController
    {
        #region Constructor
        public ArtsyOrnamentCubeAppController() : base() { }
        #endregion

        #region Overrides

        protected override void SetupSearchFilters()
        {
            foreach (string id in _productIDs)
            {
                // The device and theme filters are the same for all products; only the product
                // filter changes.
                this._filterArrays.Add(new Filter[] { new Filter() { Grouping = GroupingType.Device, Id = "Ornament Cube" }, new Filter() { Grouping = GroupingType.Theme, Id = "FlatCard" }, new Filter() { Grouping = GroupingType.Product, Id = id } });
            }
        }

        #endregion
    }
}
