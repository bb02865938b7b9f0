// Stand-in for the maker's EpxCoCreator COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace EpxCoCreator
{
    public interface IEpxCoCreator
    {
        object CreateObj(string progid);
    }
}
