/*
 * Task-queue button kinds are numbered from one, so zero names no button.
 */
namespace Velneto.PM.Views.OrderManagement
{
    public enum EnumOmTaskButtons
    {
        Release = 1,
        Delete = 2,
        Hold = 3,
        TimesRelease = 4
    }
}
