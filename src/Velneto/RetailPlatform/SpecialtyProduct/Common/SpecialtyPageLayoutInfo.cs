/*
 * Carries a layout's title together with its list of input holes. It is a plain settable data
 * holder with no logic of its own.
 */
using System.Collections.Generic;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.PerformanceLogging;
using Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.NGLU;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    public class SpecialtyPageLayoutInfo
    {
        public string Title { get; set; }
        /// <summary>
        /// The class never creates this list, so it stays null until a caller assigns one.
        /// </summary>
        public List<IProductInputHole> Holes { get; set; }
    }
}
