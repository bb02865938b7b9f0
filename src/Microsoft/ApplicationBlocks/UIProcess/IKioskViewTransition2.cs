/*
 * Contract for a view notified when it is suspended and later reactivated.
 */
namespace Microsoft.ApplicationBlocks.UIProcess
{
    public interface IKioskViewTransition2
    {
        void KioskViewSuspended();
        void KioskViewReActivated();
    }
}
