/*
 * A category panel that slides in from the right over a dimming overlay, shows one tile per
 * category item, and routes tile taps to the main menu view model or to an additional-options
 * popup anchored to the tapped tile. The view model is whatever controller sits in DataContext.
 * Its item count decides both the tile size and which tile content control is built. OkayToClose
 * gates the close command and is turned off whenever a selection should keep the panel open.
 * Tapping the overlay closes the panel like the close button does. The overlay is created on
 * reveal and removed when dismissal completes.
 */
namespace Velneto.PM.Views.MainScreen
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using Velneto.PM.GUIComponents;
    using Velneto.PM.KioskMenuManagement;
    using Velneto.PM.WPF.CommonXL;
    using Velneto.RetailPlatform.Gui.WPF;
    using Point = System.Windows.Point;
    using Size = System.Windows.Size;
    using TransitioningUserControl = Velneto.PM.GUIComponents.TransitioningUserControl;

    public partial class SubScreenCategoryContents : TransitioningUserControl
    {
        /// <summary>
        /// Assigned to Identifier in the constructor, so every instance carries this same
        /// transition key.
        /// </summary>
        public static readonly string TransitionID = "category-menu";

        /// <summary>
        /// Options popup currently on screen, if any. CategoryItemSelected removes it before
        /// handling a new tap, so this code keeps at most one open.
        /// </summary>
        private AdditionalOptions _currentOptionMenu;

        /// <summary>
        /// Dimming overlay added to the container at z-index 19, just below this control at 20. It
        /// is created by either reveal path and removed in ChildDismissComplete.
        /// </summary>
        private Grid _smoke = null;

        public SubScreenCategoryContents()
        {
            // Assigned before InitializeComponent, so the tile factory already exists when the
            // XAML content is built.
            this.CreateTileUI = this.DoCreateTileUI;

            // Can-execute reads OkayToClose, and the OkayToClose setter raises CanExecuteChanged,
            // so a bound close button follows that flag.
            this.CloseCommand = new DelegateCommand(this.CloseClicked,
                                                    (object o) => { return this.OkayToClose; });
            // Always executable; the transition and view model checks are done inside
            // CategoryItemSelected.
            this.CategoryItemSelectedCommand = new DelegateCommand(o => this.CategoryItemSelected(o),
                                                                           (object o) => {return true;});

            this.Identifier = TransitionID;

            InitializeComponent();

            Panel.SetZIndex(this, 20);
        }

        private void SubScreenCategoryContents_Loaded(object sender, RoutedEventArgs e)
        {
            // TitleMargin is computed from the tile menu's first-tile offsets, so bindings are
            // told to re-read it once the control has loaded.
            this.RaisePropertyChanged("TitleMargin");
        }

        private void SubScreenCategoryContents_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // TileSize depends on the view model's item count, which only becomes available
            // through the new DataContext.
            this.RaisePropertyChanged("TileSize");
        }

        public DelegateCommand CloseCommand { get; set; }

        public DelegateCommand CategoryItemSelectedCommand { get; set; }

        private void CategoryItemSelected(object obj)
        {
            // Taps are ignored while any transition runs or while no view model is attached.
            if (this.TransitionManager != null && !this.TransitionManager.TransitionInProgress && this.ViewModel != null)
            {
                if (this._currentOptionMenu != null)
                {
                    this._currentOptionMenu.RemoveFromScreen();
                    this._currentOptionMenu = null;
                }

                // Stays true on every handled tap except the single-item shortcut below, which
                // skips the ItemSelected event.
                bool raiseItemSelected = true;
                MenuCategoryContentItem menuCatItem = obj as MenuCategoryContentItem;
                // An item with its own options shows a popup anchored to its tile instead. The
                // view model command runs only from the popup's callback, which also disables
                // closing.
                if (menuCatItem != null && menuCatItem.AdditionalOptions != null)
                {
                    this._currentOptionMenu = AdditionalOptions.DisplayChoiceLevelForGridElement(
                        menuCatItem.AdditionalOptions,
                        this.CategorySelectionMenu.GetTileUIForItem(obj),
                        this.CategorySelectionMenu.LayoutGrid,
                        () =>
                        {
                            this.OkayToClose = false;
                            this.ViewModel.CategoryContentItemSelectedCommand.Execute(obj);
                        });
                }
                else
                {
                    // Choosing a category leaves the panel closable. Any other item, including an
                    // object that is not a MenuCategoryContentItem, disables close.
                    if (menuCatItem != null && menuCatItem.IsCategory)
                    {
                        this.OkayToClose = true;
                    }
                    else
                    {
                        this.OkayToClose = false;
                    }

                    if (menuCatItem != null && menuCatItem.IsCategory)
                    {
                        // Builds the kiosk menu for the category's name, only to count how many
                        // entries it holds.
                        KioskMenu options = KioskMenuManager.Mgr.MakeMenu(menuCatItem.CategoryItem.ItemName);
                        if (options.Count == 1)
                        {
                            // ProcessSingleItem is read from LaunchItem when present. bool.Parse
                            // accepts only "true" or "false" in any case and throws on other
                            // non-empty text.
                            string processSingleItem = null;
                            if (menuCatItem.CategoryItem.LaunchItem != null)
                            {
                                processSingleItem = menuCatItem.CategoryItem.LaunchItem["ProcessSingleItem"];
                            }

                            if (!string.IsNullOrEmpty(processSingleItem) && bool.Parse(processSingleItem))
                            {
                                raiseItemSelected = false;

                                // The first SubCategoryItems entry is read right after
                                // SelectedSubCategory is set. The sub item's popup is anchored to
                                // the tapped category tile. The selection and list are then reset,
                                // so the command later runs with the sub item, not the category.
                                this.ViewModel.SelectedSubCategory = menuCatItem;
                                MenuCategoryContentItem subCategoryItem = this.ViewModel.SubCategoryItems[0] as MenuCategoryContentItem;
                                if (subCategoryItem != null)
                                {
                                    this._currentOptionMenu =
                                        AdditionalOptions.DisplayChoiceLevelForGridElement(
                                            subCategoryItem.AdditionalOptions,
                                            this.CategorySelectionMenu.GetTileUIForItem(obj),
                                            this.CategorySelectionMenu.LayoutGrid,
                                            () =>
                                                {
                                                    this.OkayToClose = false;
                                                    this.ViewModel.CategoryContentItemSelectedCommand.Execute(subCategoryItem);
                                                });
                                    this.ViewModel.SelectedSubCategory = null;
                                    this.ViewModel.SubCategoryItems.Clear();
                                }
                            }
                            else
                            {
                                // A single-entry category without the ProcessSingleItem flag is
                                // handled like any other tap.
                                this.ViewModel.CategoryContentItemSelectedCommand.Execute(obj);
                            }
                        }
                        else
                        {
                            this.ViewModel.CategoryContentItemSelectedCommand.Execute(obj);
                        }
                    }
                    else
                    {
                        this.ViewModel.CategoryContentItemSelectedCommand.Execute(obj);
                    }
                }

                // Raised even when an options popup was just shown and the view model command has
                // not run yet.
                if (raiseItemSelected)
                {
                    this.RaiseItemSelectedEvent(obj);
                }
            }
        }

        /// <summary>
        /// After a successful reveal, a lone item whose category sets GUI\AutoOpenAdditionalOptions
        /// to "true" (any case) is tapped automatically. If the reveal failed, or the list is null
        /// or empty, an empty list without MoreShopping starts over instead.
        /// </summary>
        public void RevealComplete(TransitionAttemptEventArgs args)
        {
            if (args.TransitionOkay && this.ViewModel.CategoryItems != null && this.ViewModel.CategoryItems.Count > 0)
            {
                MenuCategoryContentItem menuCatItem = this.ViewModel.CategoryItems[0] as MenuCategoryContentItem;
                string autoOpenAdditionalOptions = menuCatItem.CategoryItem["GUI\\AutoOpenAdditionalOptions"];
                if (autoOpenAdditionalOptions != null && autoOpenAdditionalOptions.ToLower() == "true" && this.ViewModel.CategoryItemCount == 1)
                {
                    this.CategoryItemSelected(this.ViewModel.CategoryItems[0]);
                }
            }

            else if (this.ViewModel.CategoryItems != null && this.ViewModel.CategoryItems.Count == 0 && !this.ViewModel.MoreShopping)
            {
                this.ViewModel.StartOverClicked();
            }
        }

        private void AdditionalOptionsSelected(object obj)
        {
        }

        /// <summary>
        /// Null when DataContext is unset or holds another type.
        /// </summary>
        public FormKioskNewMainMenuController ViewModel
        {
            get
            {
                FormKioskNewMainMenuController viewModel = this.DataContext as FormKioskNewMainMenuController;
                return viewModel;
            }
        }

        /// <summary>
        /// OkayToClose is cleared first, so repeated taps during the dismiss cannot start a second
        /// one. It is restored when a transition is running or another screen is on top, so close
        /// can be tried again.
        /// </summary>
        private void CloseClicked(object arg)
        {
            if (this.OkayToClose)
            {
                this.OkayToClose = false;
                if (this.TransitionManager != null)
                {
                    if (!this.TransitionManager.TransitionInProgress && this.TransitionManager.TopScreenIs<SubScreenCategoryContents>())
                    {
                        if (this.ViewModel != null)
                        {
                            this.ViewModel.LogCategoryActivityAnalytics("Close");
                        }

                        this.TransitionManager.AttemptToDismissAsync(this, null);
                    }
                    else
                    {
                        this.OkayToClose = true;
                    }
                }
            }
        }

        // Left it as private field and Set Property to protect setting back to true during close transition
        private bool _okayToClose = true;

        /// <summary>
        /// Every assignment refreshes CloseCommand's can-execute. The null check covers assignments
        /// made before the constructor creates the command.
        /// </summary>
        public bool OkayToClose
        {
            get { return this._okayToClose; }
            set
            {
                this._okayToClose = value;
                if (this.CloseCommand != null)
                {
                    this.CloseCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public Thickness TitleMargin
        {
            get
            {
                // Lines the title up with the first tile column. The bottom margin is the negated
                // row offset plus 10, so an offset of 40 gives -30.
                Thickness margins = new Thickness(this.CategorySelectionMenu.FirstTileColumnOffset,
                                                  0,
                                                  0,
                                                  -this.CategorySelectionMenu.FirstTileRowOffset + 10);
                return margins;
            }
        }

        public Size TileSize
        {
            get
            {
                // Used when no view model is attached, so layout never receives a zero size.
                Size tileSize = new Size(1, 1); // to avoid exceptions downstream
                if (this.ViewModel != null)
                {
                    // More than 4 items gives small 405x335 tiles, 2 to 4 gives tall 405x688
                    // tiles, and 1 or 0 gives one wide 1635x688 tile. These thresholds match
                    // MakeTileButtonContent.
                    if (this.ViewModel.CategoryItemCount > 4)
                    {
                        tileSize = new Size(405, 335);
                    }
                    else if (this.ViewModel.CategoryItemCount > 1)
                    {
                        tileSize = new Size(405, 688);
                    }
                    else
                    {
                        tileSize = new Size(1635, 688);
                    }
                }
                return tileSize;
            }
        }

        /// <summary>
        /// Same count thresholds as TileSize, picking small, medium or large content. Returns null
        /// when no view model is attached.
        /// </summary>
        public object MakeTileButtonContent()
        {
            object result = null;
            if (this.ViewModel != null)
            {
                if (this.ViewModel.CategoryItemCount > 4)
                {
                    result = new CategoryItemTileButtonContent_Small();
                }
                else if (this.ViewModel.CategoryItemCount > 1)
                {
                    result = new CategoryItemTileButtonContent_Medium();
                }
                else
                {
                    result = new CategoryItemTileButtonContent_Large();
                }
            }

            return result;
        }

        public Func<object, int, Action<object>, FrameworkElement> CreateTileUI { get; set; }

        /// <summary>
        /// Each tile is a ContentButton whose command passes the tile context to selectedCallback.
        /// Its automation name is the item's text key when the context is a
        /// MenuCategoryContentItem.
        /// </summary>
        public FrameworkElement DoCreateTileUI(object tileContext, int tileIndex, Action<object> selectedCallback)
        {
            ContentButton button = new ContentButton()
                {
                    DataContext = tileContext,
                    Content = this.MakeTileButtonContent(),
                    Command = new DelegateCommand(selectedCallback,(o) => true),
                    CommandParameter = tileContext,
                };

            MenuCategoryContentItem contentItem = tileContext as MenuCategoryContentItem;
            if (contentItem != null)
            {
                button.AutomationName = contentItem.CategoryItemTextKey;
            }

            return button;
        }

        /// <summary>
        /// The overlay starts transparent and fades to 0.4 opacity over 0.5 s, starting at 0.4 s.
        /// The panel starts just off the container's right edge and eases in from 0.15 s. A
        /// 1920-wide container and Width 1700 move X from 1920 to 220. RenderTransform must be a
        /// TranslateTransform or the cast throws.
        /// </summary>
        public override void ChildAddRevealAnimations(Storyboard sb, Panel intoContainer)
        {
            this._smoke = new Grid();
            this._smoke.Opacity = 0;
            this._smoke.Background = System.Windows.Media.Brushes.Black;
            this._smoke.MouseUp += this._smoke_MouseUp;

            Panel.SetZIndex(this._smoke, 19);

            intoContainer.Children.Add(this._smoke);
            DoubleAnimation fadeIn = new DoubleAnimation()
                                         {
                                             To = 0.4,
                                             Duration = new Duration(TimeSpan.FromSeconds(0.5))
                                         };
            Storyboard.SetTarget(fadeIn, this._smoke);
            Storyboard.SetTargetProperty(fadeIn, new PropertyPath("Opacity"));
            fadeIn.BeginTime = TimeSpan.FromSeconds(0.4);
            sb.Children.Add(fadeIn);

            ((TranslateTransform) this.RenderTransform).X = intoContainer.ActualWidth;
            DoubleAnimation passiveCoverTo = new DoubleAnimation()
                                                 {
                                                     From = intoContainer.ActualWidth,
                                                     To = intoContainer.ActualWidth - this.Width,
                                                     Duration = new Duration(TimeSpan.FromSeconds(0.5)),
                                                     EasingFunction = new QuarticEase() {EasingMode = EasingMode.EaseInOut}
                                                 };
            passiveCoverTo.BeginTime = TimeSpan.FromSeconds(0.15);
            Storyboard.SetTarget(passiveCoverTo, this);
            Storyboard.SetTargetProperty(passiveCoverTo, new PropertyPath("RenderTransform.(TranslateTransform.X)"));
            sb.Children.Add(passiveCoverTo);
        }

        /// <summary>
        /// Sets the final state of the animated reveal at once. The position here uses the primary
        /// screen width rather than the container width.
        /// </summary>
        public override void ChildSetupNoTransitionReveal(Panel intoContainer)
        {
            this._smoke = new Grid();
            this._smoke.Opacity = 0.4;
            this._smoke.Background = System.Windows.Media.Brushes.Black;
            this._smoke.MouseUp += this._smoke_MouseUp;

            Panel.SetZIndex(this._smoke, 19);

            intoContainer.Children.Add(this._smoke);
            ((TranslateTransform)this.RenderTransform).X = (SystemParameters.PrimaryScreenWidth) - this.Width;
        }

        /// <summary>
        /// Overlay taps go through CloseClicked, so they are ignored during transitions and still
        /// need OkayToClose.
        /// </summary>
        private void _smoke_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.TransitionManager != null && !this.TransitionManager.TransitionInProgress)
            {
                this.CloseClicked(e);
            }
        }

        /// <summary>
        /// The tile menu is disabled so no tap lands mid-dismiss. With no BeginTime set, the
        /// overlay fade and the slide to the parent's width both start at once and last 0.5 s.
        /// </summary>
        public override void ChildAddDismissAnimations(Storyboard sb)
        {
            this.CategorySelectionMenu.IsEnabled = false;
            DoubleAnimation fadeOut = new DoubleAnimation()
            {
                To = 0,
                Duration = new Duration(TimeSpan.FromSeconds(0.5)),
            };
            Storyboard.SetTarget(fadeOut, this._smoke);
            Storyboard.SetTargetProperty(fadeOut, new PropertyPath("Opacity"));
            sb.Children.Add(fadeOut);

            Panel parent = (Panel)Parent;
            DoubleAnimation dismissTo = new DoubleAnimation()
                                 {
                                    To = parent.ActualWidth,
                                    Duration = new Duration(TimeSpan.FromSeconds(0.5)),
                                    EasingFunction = new QuarticEase() {EasingMode = EasingMode.EaseInOut}
                                 };
            Storyboard.SetTarget(dismissTo, this);
            Storyboard.SetTargetProperty(dismissTo, new PropertyPath("RenderTransform.(TranslateTransform.X)"));
            sb.Children.Add(dismissTo);
        }

        /// <summary>
        /// The handler is detached before the overlay leaves the parent, and the field is cleared
        /// so a repeated call skips this block. SelectedCategory is reset before the base
        /// completion runs.
        /// </summary>
        public override void ChildDismissComplete()
        {
            if (this._smoke != null)
            {
                Panel parent = (Panel) this.Parent;
                this._smoke.MouseUp -= this._smoke_MouseUp;
                parent.Children.Remove(this._smoke);
                this._smoke = null;
            }

            this.ViewModel.SelectedCategory = null;
            base.ChildDismissComplete();
        }

        /// <summary>
        /// Gives "Category:" followed by the category ID. It is just "Category:" when there is no
        /// view model or the selection is not a MenuCategory.
        /// </summary>
        public override string AnalyticsViewText
        {
            get
            {
                string viewText = "Category:";
                if (this.ViewModel != null)
                {
                    MenuCategory menuCat = this.ViewModel.SelectedCategory as MenuCategory;
                    if (menuCat != null)
                    {
                        viewText += menuCat.CategoryID;
                    }
                }

                return viewText;
            }
        }

        /// <summary>
        /// Bubbles, so ancestor elements can react to a tile selection without a reference to this
        /// panel.
        /// </summary>
        public static readonly RoutedEvent ItemSelectedEvent = EventManager.RegisterRoutedEvent(
            "ItemSelected",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(SubScreenCategoryContents));

        public event RoutedEventHandler ItemSelected
        {
            add { this.AddHandler(ItemSelectedEvent, value); }
            remove { this.RemoveHandler(ItemSelectedEvent, value); }
        }

        /// <summary>
        /// The selected item is passed as the event source, so handlers read it from the event's
        /// Source.
        /// </summary>
        protected void RaiseItemSelectedEvent(object item)
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(ItemSelectedEvent, item);
            this.RaiseEvent(newEventArgs);
        }
    }
}
