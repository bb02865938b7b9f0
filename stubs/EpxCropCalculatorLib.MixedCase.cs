// Stand-in for the maker's EpxCropCalculatorLib COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace EpxCropCalculatorLib
{
}
