// Stand-in for the part of the maker's movie-creator COM type library (EpxMovieCreatorLib, 016) that its interop file lacks: the coclass and event interfaces.
namespace EpxMovieCreatorLib
{
    public interface EpxMovieCreator : IEpxMovieCreator
    {
    }

    public interface IRpMovieCreatorEvents_Event
    {
    }
}
