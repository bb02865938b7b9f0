// Stand-in for the maker's lab-manager COM service (older name): types that send nothing.
namespace LAB_MANAGER_SERVICELib
{
}
