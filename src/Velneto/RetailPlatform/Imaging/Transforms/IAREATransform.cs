/*
 * Extends ITransform with disposal, replacement of the wrapped object, and an event carrying an
 * imx object.
 */
namespace Velneto.RetailPlatform.Imaging.Transforms
{
    public delegate void AREATransformEventHandler(object sender, object imx);

    public interface IAREATransform : ITransform, System.IDisposable
    {
        event AREATransformEventHandler OnDiscardImxReference;

	    void SetXform(object xform);
    }
}
