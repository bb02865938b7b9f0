/*
 * Exposes title, date and location text as read-only strings.
 */
namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    public interface IHaveSpecialText
    {
        string Title { get; }
        string Date { get; }
        string Location { get; }
    }
}
