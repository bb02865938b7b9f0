/*
 * Wraps pooled objects in LayeredImageTransform rather than the base wrapper. On check-in it
 * releases the wrapper's input image transforms. If the object implements IImxChromaKeySettings2,
 * it also turns off tint removal and linear compositing and clears calibration and parameter-file
 * settings before handing the object back to the base check-in.
 */
using IMXDIWMASKCOMPOSEAGGLib;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
    public class LayeredImageTransformFactory : LayeredObjectTransformFactory
    {
        public LayeredImageTransformFactory() : base()
        {
        }

        protected override ITransform WrapTransform(object xform)
        {
            ITransform newXform = new LayeredImageTransform(xform, mPrecedence, mInputColorSpaces, mOutputColorSpace);
            newXform.AddRef();
            return newXform;
        }

        public override void PostCheckIn(ITransform xform)
        {
            // The cast throws unless the wrapper is a LayeredImageTransform, which holds for
            // wrappers made by WrapTransform above.
            LayeredImageTransform l_xform = (LayeredImageTransform)xform;
            l_xform.ReleaseInputImageTransforms();

            ////////////////////////////////////////////////////////
            // make sure we clean up arbitrary ck settings here so they don't
            // accidentally get carried over to the next use.
            ////////////////////////////////////////////////////////
			IImxChromaKeySettings2 l_chromaKeySettings = xform.Xform as IImxChromaKeySettings2;
			if (l_chromaKeySettings != null)
			{
				l_chromaKeySettings.EnableTintRemoval = false;
				l_chromaKeySettings.EnableLinearComposite = false;
				l_chromaKeySettings.CKeyCalibrationInfo = null;
				l_chromaKeySettings.CKeyParameterFileName = null;
			}

            base.PostCheckIn(xform);
        }
    }

}
