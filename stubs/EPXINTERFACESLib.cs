// Stand-in for the maker's EPXINTERFACESLib COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace EPXINTERFACESLib
{
    public interface IEpxTransformPoolMonitor
    {
        void Update(string label, int lockedCount, int unlockedCount);
    }
}
