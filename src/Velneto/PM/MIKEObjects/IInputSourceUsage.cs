/*
 * One read-only flag for whether the source is used in any selected product.
 */
namespace Velneto.PM.MIKEObjects
{
    public interface IInputSourceUsage
    {
        bool SourceUsedInAnySelectedProduct { get; }
    }
}
