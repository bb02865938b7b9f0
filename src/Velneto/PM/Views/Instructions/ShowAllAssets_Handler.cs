/*
 * Declares a parameterless delegate for handlers that show all assets.
 */
namespace Velneto.PM.Views.Instructions
{
    public delegate void ShowAllAssets_Handler();
}
