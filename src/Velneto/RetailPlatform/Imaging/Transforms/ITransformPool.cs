/*
 * Pool of transforms checked out by label and checked in after use, with flushing, resetting and
 * dumping.
 */
namespace Velneto.RetailPlatform.Imaging.Transforms
{
    public interface ITransformPool
    {
        ITransform CheckOut(string label);

        void CheckIn(ITransform xform);

        void Flush();

        void ResetTransform(ITransform xform);

        void DumpPool(string dumpfile);
    }
}
