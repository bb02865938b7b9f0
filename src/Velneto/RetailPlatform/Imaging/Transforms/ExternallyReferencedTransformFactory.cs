using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
	/// <summary>
	/// TransformFactory for transforms that need an explicit call to AddRef() to 
	/// prevent the stock TransformPool.CheckOut algorithm from trimming back what it
	/// thinks is an excess entry in the pool.
	/// </summary>
	public class ExternallyReferencedTransformFactory : SimpleTransformFactory
	{
		public ExternallyReferencedTransformFactory(){}
      
        
        protected override ITransform WrapTransform(object xform)
        {
            ITransform newObj = new ExternallyReferencedTransform(xform, mPrecedence, mInputColorSpaces, mOutputColorSpace);
            newObj.AddRef();
            return newObj;
        }
    }
}
