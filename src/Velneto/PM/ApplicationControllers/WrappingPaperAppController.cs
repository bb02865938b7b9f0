/*
 * Sets up a creative-content controller for a wrapping-paper tile product. GetProductIds adds one
 * product id to _productIDs, and SetupSearchFilters builds one filter array for each id in that
 * list. The filters therefore depend on the ids being in the list first.
 */
using System;
using Velneto.PM.Common.Session;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.KioskMenuManagement;
using Velneto.RetailPlatform.Analytics;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class WrappingPaperAppController : CreativeContentApplicationController
    {
        public WrappingPaperAppController()
        {
            
        }

        protected override void GetProductIds()
        {
            // One id is added here, so this method supplies a single product.
            _productIDs.Add("6x6_WrappingPaperTile");
        }
        protected override void SetupSearchFilters()
        {
            foreach (var prodItem in _productIDs)
            {
                // Each array holds three filters together: personalization type, the "FlatCard"
                // OER index and the product id. If the list holds only the id added above, exactly
                // one array is added.
                _filterArrays.Add(new Filter[]
                        {
                            new Filter() { Grouping = GroupingType.PersonalizationType, 
                                Id = "Wrapping Paper Tile" },
                            new Filter() { Grouping = GroupingType.OerIndex, 
                                Id = "FlatCard" },
                            new Filter() { Grouping = GroupingType.ProductId, 
                                Id = prodItem}
                        });
            }
        }
    }
}
