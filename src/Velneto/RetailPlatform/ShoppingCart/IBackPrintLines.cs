/*
 * Contract for objects that build back-print lines from a shopping cart.
 */
namespace Velneto.RetailPlatform.ShoppingCart
{
  public interface IBackPrintLines
  {
    void CreateLines( IShoppingCart sc );
  }
}
