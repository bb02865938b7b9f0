// Stand-in for the maker's EPPFILESNOOPERLib COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace EPPFILESNOOPERLib
{
    public class EppFileSnoopClass : global::EPPFILESNOOPERLib.IEppFileSnoop
    {
        public object GetUserImageNames(object imxChain) { return default; }
    }
    public interface IEppFileSnoop
    {
        object GetUserImageNames(object imxChain);
    }
}
