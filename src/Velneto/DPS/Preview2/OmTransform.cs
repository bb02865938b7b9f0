/*
 * Wraps the imaging Transform so that releasing the last reference disposes it; the constructor
 * passes every argument straight to the base.
 */
using Velneto.RetailPlatform.Imaging.Transforms;

namespace Velneto.DPS.Preview2
{
    public class OmTransform : Transform
    {
        public OmTransform(object xform, int precedence, string[] inColorSpaces, string outColorSpace)
            : base(xform, precedence, inColorSpaces, outColorSpace)
        {
        }

        public override int Release()
        {
            int cnt = 0;

            // With the count already zero, cnt stays 0, so Dispose still runs.
            if (this.mReferenceCount > 0)
            {
                // Decrement returns the new count: from 2 it gives 1.
                cnt = System.Threading.Interlocked.Decrement(ref (this.mReferenceCount));
            }
            if (cnt == 0)   // cnt is the number of references left minus 1
            {
                Dispose();
            }

            return cnt;
        }
    }
}
