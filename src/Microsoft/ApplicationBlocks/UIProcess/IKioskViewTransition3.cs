/*
 * Contract for a view notified when it is removed.
 */
namespace Microsoft.ApplicationBlocks.UIProcess
{
    public interface IKioskViewTransition3
    {
        void KioskViewRemoved();
    }
}
