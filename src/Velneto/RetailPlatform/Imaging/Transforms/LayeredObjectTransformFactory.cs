/*
 * Wraps pooled objects in LayeredObjectTransform and, before each checkout, runs the base
 * preparation and then has the wrapper load its defaults; the cast in PreCheckOut relies on
 * WrapTransform having made the wrapper.
 */
namespace Velneto.RetailPlatform.Imaging.Transforms
{
    public class LayeredObjectTransformFactory : SimpleTransformFactory
    {
        public LayeredObjectTransformFactory() : base()
        {
        }

        protected override ITransform WrapTransform(object xform)
        {
            ITransform newXform = new LayeredObjectTransform(xform, mPrecedence, mInputColorSpaces, mOutputColorSpace);
            newXform.AddRef();
            return newXform;
        }

        public override void PreCheckOut(ITransform xform)
        {
            base.PreCheckOut(xform);
            LayeredObjectTransform l_xform = (LayeredObjectTransform)xform;
            l_xform.LoadDefaults();
        }

    }
}
