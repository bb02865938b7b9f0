/*
 * Subclasses Transform so that Release atomically decrements the inherited reference count and
 * disposes the base transform once that count reaches zero.
 */
using System;
using System.Threading;
using Velneto.RetailPlatform.Imaging.Common;

using Velneto.RetailPlatform.Imaging.Transforms;

namespace Velneto.PRINENOR.ManageOrders
{
	public class OmTransform : Transform
    {
        public OmTransform(object xform, int precedence, String[] inColorSpaces, String outColorSpace)
            : base(xform, precedence, inColorSpaces, outColorSpace)
        {
        }

        public override int Release()
        {
            int count = 0;
            // With the count already at zero nothing is decremented, count stays 0, and Dispose
            // still runs.
            if (mReferenceCount > 0)
            {
                count = Interlocked.Decrement(ref mReferenceCount);
            }
            if (count == 0)
            {
                base.Dispose();
            }
            return count;
        }
    }
}
