/*
 * Declares a parameterless delegate for handlers that hide all assets.
 */
namespace Velneto.PM.Views.Instructions
{
    public delegate void HideAllAssets_Handler();
}
