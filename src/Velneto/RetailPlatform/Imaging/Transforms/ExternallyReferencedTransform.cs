/*
 * Wraps AddRef and Release in a per-instance lock so that reference-count changes on one transform
 * do not interleave.
 */
namespace Velneto.RetailPlatform.Imaging.Transforms
{
	public class ExternallyReferencedTransform : Transform
	{
		protected object mLock = new object();

            public ExternallyReferencedTransform( object xform, int precedence, string[] inColorSpaces, string outColorSpace )
                : base( xform, precedence, inColorSpaces, outColorSpace )
            {
            }

		public override int AddRef()
		{
			lock( mLock )
			{
				return base.AddRef();
			}
		}

		public override int Release()
		{
			lock( mLock )
			{
				// When the count is two, the source is cleared before the base release runs.
				if ( ReferenceCount == 2 )
				{
					SetSource( null );
				}
				return base.Release();
			}
		}
	}
}
