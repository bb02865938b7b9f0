/*
 * Delegate signatures for screen callbacks: showing a message box model, changing the title by
 * key, resetting scrolling, selecting subcategories for an auto-selected category, and switching
 * Cytera or Lab mode.
 */
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.Views.MainScreen
{
    public delegate void ShowMessageBoxHandler(MessageBoxModel model);
    public delegate void TitleTextChangedHandler(string key);
    public delegate void ResetScrollViewerHandler();
    public delegate void ShowSubCategoryItemsOnCategoryItemAutoSelectionHandler(MenuCategoryContentItem catItem);
    public delegate void ChangeCyteraModeHandler();
    public delegate void ChangeLabModeHandler();
}
