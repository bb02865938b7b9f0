// Stand-in for the maker's EPXPERSISTERLib COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace EPXPERSISTERLib
{
    public class EpxPersisterClass : global::EPXPERSISTERLib.IEpxPersister
    {
        public void LoadInto(object o) { }
        public void Save(object xform, bool p1) { }
    }
    public interface IEpxPersister
    {
        void LoadInto(object o);
        void Save(object xform, bool p1);
    }
}
