/*
 * Factory whose wrapping step builds a ProductCtsTransform from the raw object, the factory's
 * precedence and input color spaces, and takes one reference on it before returning.
 */
namespace Velneto.RetailPlatform.Imaging.Transforms
{
    public class ProductCtsTransformFactory : SimpleTransformFactory
    {
        public ProductCtsTransformFactory()
        {
        }

        protected override ITransform WrapTransform(object xform)
        {
            ITransform transform = new ProductCtsTransform(xform, mPrecedence, mInputColorSpaces);
            transform.AddRef();
            return transform;
        }
    }
}
