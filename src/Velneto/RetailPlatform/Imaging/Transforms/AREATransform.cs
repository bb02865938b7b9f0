/*
 * Lets a transform's underlying object be swapped at run time and tells subscribers which object
 * was replaced. Handlers attach through OnDiscardImxReference, whose accessors update the handler
 * field without a lock. SetXform then passes the previous object to those handlers so they can
 * dispose of it.
 */
using System;
using System.Threading;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
    public class AREATransform : Transform, IAREATransform
    {
        private AREATransformEventHandler AREATransformDiscard;

        public AREATransform(int precedence, string[] inColorSpaces, string outColorSpace) : base(precedence, inColorSpaces, outColorSpace)
        { }

        public event AREATransformEventHandler OnDiscardImxReference
        {
            add
            {
                AREATransformEventHandler expected;
                AREATransformEventHandler current = this.AREATransformDiscard;
                // Repeats until no other thread changed the handler list between the read and the
                // swap. CompareExchange returns the value it found, so a mismatch means the new
                // list was built from a stale copy.
                do
                {
                    expected = current;
                    AREATransformEventHandler combined = (AREATransformEventHandler)Delegate.Combine(expected, value);
                    current = Interlocked.CompareExchange<AREATransformEventHandler>(ref this.AREATransformDiscard, combined, expected);
                }
                while (current != expected);
            }
            remove
            {
                AREATransformEventHandler expected;
                AREATransformEventHandler current = this.AREATransformDiscard;
                do
                {
                    expected = current;
                    AREATransformEventHandler remaining = (AREATransformEventHandler)Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange<AREATransformEventHandler>(ref this.AREATransformDiscard, remaining, expected);
                }
                while (current != expected);
            }
        }

        public void SetXform(object xform)
        {
            object mXformCopy = mXform;
            mXform = xform;
            // Handlers run only when an old object existed, so the first call, which replaces
            // null, raises nothing. The new object is already stored before they run.
            if ((mXformCopy != null) && (this.AREATransformDiscard != null))
            {
                this.AREATransformDiscard(this, mXformCopy);
            }
        }
    }
}
