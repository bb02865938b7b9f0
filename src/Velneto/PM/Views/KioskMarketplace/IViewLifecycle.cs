/*
 * Declares three view lifecycle callbacks: initialization, activation and removal.
 */
namespace Velneto.PM.Views.KioskMarketplace
{
    public interface IViewLifecycle
    {
        void ViewInitialize();

        void ViewActivated();
        void ViewRemoved();
    }
}
