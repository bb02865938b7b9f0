/*
 * Contract for a view notified when it becomes the active view.
 */
namespace Microsoft.ApplicationBlocks.UIProcess
{
    public interface IKioskViewTransition
    {
        void KioskViewActivated();
    }
}
