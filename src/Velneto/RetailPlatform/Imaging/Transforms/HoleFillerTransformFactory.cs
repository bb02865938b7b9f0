/*
 * Wraps each new operation in a HoleFillerTransform with precedence and input color spaces but no
 * output color space, adding one reference. Check-out and check-in handling is inherited from
 * TransientTransformFactory.
 */
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
	/// <summary>
	/// Summary description for HoleFillerTransformFactory.
	/// </summary>
	public class HoleFillerTransformFactory : TransientTransformFactory
	{
		public HoleFillerTransformFactory(){}
      
        
        protected override ITransform WrapTransform(object xform)
        {
			ITransform newObj = new HoleFillerTransform(xform, mPrecedence, mInputColorSpaces);
            newObj.AddRef();
            return newObj;
        }
    }
}
