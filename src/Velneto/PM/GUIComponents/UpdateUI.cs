/*
 * Callback taking an array of product IDs and returning a bool, like the array passed to
 * ResetEdits.
 */
namespace Velneto.PM.GUIComponents
{
    public delegate bool UpdateUI(string[] productIds);
}
