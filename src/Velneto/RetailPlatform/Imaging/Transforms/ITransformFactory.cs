/*
 * Factory contracts: one initializes with a label, creates managed transforms and has hooks around
 * check-out, check-in and deletion; the other creates unmanaged transform objects by label.
 */
namespace Velneto.RetailPlatform.Imaging.Transforms
{
    public interface ITransformFactory
    {
        void Init(string label);

        ITransform New();

        void PreCheckOut(ITransform xform);

        void PostCheckIn(ITransform xform);

        void PreDelete(ITransform xform);
    }

    public interface ITransformFactoryUnmanaged
    {
        object CreateNewUnmanagedXform(string label);
    }
}
