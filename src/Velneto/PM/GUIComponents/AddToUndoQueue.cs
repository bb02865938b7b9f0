/*
 * Delegate type for a callback with an optional force flag, false by default, returning a bool.
 */
namespace Velneto.PM.GUIComponents
{
    public delegate bool AddToUndoQueue(bool bForce = false);
}
