using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;


namespace Velneto.RetailPlatform.Imaging.Transforms
{
	/// <summary>
	/// Transform factory for transform collections.
	/// </summary>
	public class TransformCollectionFactory : SimpleTransformFactory
	{
		public TransformCollectionFactory() : base()
		{
		}

		override public ITransform New()
		{
			ITransform xform = new TransformCollection(mLabel, mPrecedence, mInputColorSpaces);
			xform.AddRef();
			return xform;
		}

		override public void PreCheckOut(ITransform xform)
		{
			// this method overrides common chunk of PreCheckOut processing because the
			// vector transform will be resetted in the xf manager ui control, and the addition
			// processing will conflict with that
		}
	}
}
