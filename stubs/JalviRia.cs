// Stand-in for the parts of the maker's JalviRia imaging COM type library (058) that its interop files lack: the base transform interfaces.
namespace JalviRia
{
    public interface IImxTransformDisp
    {
    }

    public interface IImxTransform
    {
    }
}
