using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.DPS.AppObjects
{
    #region Event Delegates

    /// <summary>
    /// A delegate signature used to handle completion or exceptions while converting 
    /// shopping carts.
    /// </summary>
    public delegate void ConversionCompleteHandler(ShoppingCartConversionHelper helper, 
                                              ShoppingCartConversionHelper.ConversionResult result);

    #endregion

}
