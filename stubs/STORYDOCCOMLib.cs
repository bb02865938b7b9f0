// Stand-in for the maker's story-document COM library (upper-case name): types that keep what they are given.
namespace STORYDOCCOMLib
{
}
