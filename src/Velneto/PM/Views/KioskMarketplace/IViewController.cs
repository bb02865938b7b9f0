/*
 * Lets a controller report through one flag whether its view should be shown.
 */
namespace Velneto.PM.Views.KioskMarketplace
{
    public interface IViewController
    {
        bool ShowThisView { get; }
    }
}
