/*
 * Internal contract for handing a transform back to its pool, returning an integer.
 */
namespace Velneto.RetailPlatform.Imaging.Transforms
{
    internal interface ITransformInternal
    {
        int ReturnToPool();
    }
}
