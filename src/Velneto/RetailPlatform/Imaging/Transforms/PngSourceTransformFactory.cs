/*
 * Builds PngSourceTransform wrappers from the factory's precedence and color-space settings,
 * adding one reference to each before returning it.
 */
namespace Velneto.RetailPlatform.Imaging.Transforms
{
	public class PngSourceTransformFactory : SimpleTransformFactory
	{
		public PngSourceTransformFactory()
		{
		}

		protected override ITransform WrapTransform( object xform )
		{

			ITransform retTransform = new PngSourceTransform( xform, mPrecedence, mInputColorSpaces, mOutputColorSpace );
			retTransform.AddRef();
			return retTransform;
		}
	}
}
