/*
 * Contract for creating products. CDProductFactory implements it by returning a new CDProduct.
 */
namespace Velneto.RetailPlatform.ISIOrderConverter
{
    public interface IISIProductFactory {
        IISIProduct NewProduct();
    }
}
