/*
 * Contract that checks a loyalty card barcode string and returns a bool result.
 */
namespace Velneto.PM.AppObjects
{
  public interface IValidateLoyaltyCard
  {
    bool Validate(string barcode);
  }
}
