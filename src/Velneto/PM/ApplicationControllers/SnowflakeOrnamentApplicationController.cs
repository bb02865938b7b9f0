/*
 * Creative-content controller that searches the SnowflakeOrnament category and inherits all other
 * product and caching steps unchanged.
 */
using System;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ContentService.ServiceRef;

using Velneto.PM.MIKEObjects;
using Velneto.PM.KioskMenuManagement;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;

namespace Velneto.PM.ApplicationControllers
{
    [CLSCompliant(false)]
    public class SnowflakeOrnamentApplicationController : CreativeContentApplicationController
    {
        public SnowflakeOrnamentApplicationController()
            : base()
        {
        }
        protected override void SetupSearchFilters()
        {

            foreach (string productID in _productIDs)
            {
                // One filter set is built per product ID: the SnowflakeOrnament category, FlatCard
                // media and that product. LoadContent stops at the first set that returns a
                // design.
                Filter[] filters = new Filter[]                
                {new Filter(){ Grouping = GroupingType.CategoryId, Id = "SnowflakeOrnament" },
                 new Filter(){ Grouping = GroupingType.MediaTypeId, Id = "FlatCard" },
                 new Filter(){ Grouping = GroupingType.ProductId, Id = productID }};

                _filterArrays.Add(filters);
            }
        }
    }
}
