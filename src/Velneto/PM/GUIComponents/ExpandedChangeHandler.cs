/*
 * Handler signature that reports the new expanded state as a bool and returns nothing.
 */
namespace Velneto.PM.GUIComponents
{
    public delegate void ExpandedChangedHandler(bool isExpanded);
}
