/*
 * Marks a part as on no spread, a full spread, or its left or right side.
 */
namespace Velneto.RetailPlatform.SpecialtyProduct.Common
{
    public enum PartSpreadType
    {
        None = 0,
        FullSpread = 1,
        PartLeft = 2,
        PartRight = 3

    }
}
