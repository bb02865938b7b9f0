/*
 * Exposes the static TransformPool through the ITransformPool interface, forwarding each call and
 * its argument unchanged, so code written against the interface reaches the same static pool.
 */
namespace Velneto.RetailPlatform.Imaging.Transforms
{
    public class TransformPoolProxy : ITransformPool
    {
        public ITransform CheckOut(string label)
        {
             return TransformPool.CheckOut(label);
        }

        public void CheckIn(ITransform xform)
        {
            TransformPool.CheckIn(xform);
        }

        public void   Flush()
        {
            TransformPool.Flush();
        }

        public void   ResetTransform(ITransform xform)
        {
            TransformPool.ResetTransform(xform);
        }

        public void   DumpPool(string dumpfile)
        {
            TransformPool.DumpPool(dumpfile);
        }
    }
}
