/*
 * Names the kinds of product as fixed integer values.
 */
namespace Velneto.PM.AppObjects
{
    public enum TypeOfProduct
    {
        /// <summary>
        /// Zero is the default for any unassigned value of this enum.
        /// </summary>
        Unknown = 0,
        Print = 1,
        CD = 2
    };
}
