/*
 * Creative-content controller that searches the Ornament category instead of Banner. It keeps the
 * base product lookup and caching unchanged.
 */
using System;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ContentService.ServiceRef;

namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class OrnamentApplicationController : CreativeContentApplicationController
    {
        public OrnamentApplicationController()
            : base()
        {
        }

        protected override void SetupSearchFilters()
        {

            // Builds one filter set per product ID: the Ornament category, FlatCard media and that
            // product.
            foreach (string productID in _productIDs)
            {
                Filter[] filters = new Filter[] 
                    {new Filter(){ Grouping = GroupingType.CategoryId, Id = "Ornament" },
                     new Filter(){ Grouping = GroupingType.MediaTypeId, Id = "FlatCard" },
                     new Filter(){ Grouping = GroupingType.ProductId, Id = productID }};

                _filterArrays.Add(filters);
            }
        }
    }
}
