/*
 * Contract for a settable action-enabled flag and a hook to update the view.
 */
namespace Microsoft.ApplicationBlocks.UIProcess
{
    public interface IKioskActionSettings2
    {
        bool ActionEnabled { get; set; }
        void KioskViewUpdateActionEnabled();
    }
}
