using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
    /// <summary>
    /// This is a transform factory for creating ScreenResCacheMemSourceTransforms.  It needs
    /// nothing beyond the base class SimpleTransformFactory except wrapping the created
    /// transform, so this class is minimal.
    /// </summary>
    public class ScreenResCacheMemSourceFactory : SimpleTransformFactory
    {
        public ScreenResCacheMemSourceFactory()
            : base()
        {
        }

        protected override ITransform WrapTransform(object xform)
        {
            ITransform itrans = new ScreenResCacheMemSourceTransform(xform, mPrecedence,
                mInputColorSpaces, mOutputColorSpace);
            itrans.AddRef();
            return itrans;
        }
    }
}
