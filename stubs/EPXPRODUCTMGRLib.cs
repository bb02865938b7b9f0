// Stand-in for the maker's EPXPRODUCTMGRLib COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace EPXPRODUCTMGRLib
{
    public enum EpxProductFamily { EpxProductFamilyInternalSpec = 28 }   // the borders' family, as 085 BorderModule and 112 ProductSupportMgr read it
}
