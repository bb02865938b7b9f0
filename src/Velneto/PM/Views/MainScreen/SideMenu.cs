/*
 * Builds one touch button per object in the controller's Categories each time the data context
 * changes. A touch stores that category as the controller's SelectedCategory, then runs the
 * enclosing welcome screen's all-products command if the category's item is a menu.
 */
using System.Windows;
using System.Windows.Controls;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// The complex welcome screen's on-screen menu: a button for each category of its data context (the
    /// FormKioskNewMainMenuController); a touch selects the category and opens the main menu at its contents.
    /// </summary>
    public class SideMenu : UserControl
    {
        private readonly StackPanel _buttons = new StackPanel();

        public SideMenu()
        {
            Content = _buttons;
            // Buttons are rebuilt only on a data-context change, not when the Categories list
            // itself changes.
            DataContextChanged += (sender, args) => MakeButtons();
        }

        private void MakeButtons()
        {
            // Clearing first keeps a new context's buttons from adding to the old ones; a context
            // of another type leaves the menu empty.
            _buttons.Children.Clear();
            FormKioskNewMainMenuController viewModel = DataContext as FormKioskNewMainMenuController;
            if (viewModel == null)
            {
                return;
            }
            foreach (object category in viewModel.Categories)
            {
                // Any object that is not a MenuCategory throws an invalid cast here.
                MenuCategory menuCategory = (MenuCategory)category;
                ContentButton button = new ContentButton
                {
                    Content = new RpTextBlock { RpTextTag = menuCategory.TextKey },
                    AutomationName = menuCategory.CategoryID
                };
                button.Click += (sender, args) => CategoryClicked(viewModel, menuCategory);
                _buttons.Children.Add(button);
            }
        }

        private void CategoryClicked(FormKioskNewMainMenuController viewModel, MenuCategory category)
        {
            SubScreenWelcomeBase welcome = WpfGuiUtils.FindParentOfType<SubScreenWelcomeBase>(this);
            viewModel.SelectedCategory = category;
            // The selection is kept even when no welcome screen encloses the menu or the item is
            // no menu; only the command is skipped then.
            if (welcome != null && category.MenuItem.IsMenu)
            {
                welcome.AllProductsButtonCommand.Execute(null);
            }
        }
    }
}
