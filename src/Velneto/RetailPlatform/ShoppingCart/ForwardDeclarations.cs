/*
 * Enumerates how calendar day names are formatted: full, single letter, abbreviated.
 */
namespace Velneto.RetailPlatform.ShoppingCart
{
  public enum CalendarDayNamesFormat
  {
    Full = 0,
    SingleLetter,
    Abbreviation
  }
}
