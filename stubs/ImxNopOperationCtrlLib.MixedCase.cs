// Stand-in for the maker's imaging engine COM library ImxNopOperationCtrlLib: the transform, source and sink types the code names; they keep the properties they are given and render nothing.
namespace ImxNopOperationCtrlLib
{
}
