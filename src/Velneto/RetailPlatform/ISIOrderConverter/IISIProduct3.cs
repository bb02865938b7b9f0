/*
 * Adds a nullable page numbering flag, which allows a third, unset state besides true and false.
 */
namespace Velneto.RetailPlatform.ISIOrderConverter {
    public interface IISIProduct3 : IISIProduct2 {

        bool? PageNumbersEnabled { get; }

    }

}
