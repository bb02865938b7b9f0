/*
 * Counts the pages to fulfil, with or without the duplex filler.
 */
namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    public interface ISpecialtyPagedProductWithDuplexFiller
    {
        int GetNumberOfPagesToBeFulfilled(bool includeDuplexFiller);
    }
}
