/*
 * Key, value, extended value and description of one EIA order-line product attribute; the
 * collection's string indexer matches Key case-insensitively.
 */
using System.ComponentModel;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.ShoppingCart
{
    public interface IEIAOrderLineProdAttribute
  {
    string Description    { get; set; }
    string Key            { get; set; }
    string Value          { get; set; }
    string ExtendedValue  { get; set; }
  }
}
