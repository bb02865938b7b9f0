/*
 * Narrows the mug controller's search filters for this entry. The override does not call
 * MugAppController's version, and it adds one filter array per inherited product ID.
 */
using Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.PM.ApplicationControllers
{
    class TravelMugAppController : MugAppController
    {
        public TravelMugAppController() : base() { }

        protected override void SetupSearchFilters()
        {
            foreach (string id in _productIDs)
            {
                this._filterArrays.Add(new Filter[] { new Filter() { Grouping = GroupingType.Device, Id = "Travel Mugs" }, new Filter() { Grouping = GroupingType.Theme, Id = "FlatCard" }, new Filter() { Grouping = GroupingType.Product, Id = id } });
            }
        }
    }
}
