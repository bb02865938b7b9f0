/*
 * A sliding side panel that shows subcategory tiles over a darkened backdrop and hands the chosen
 * tile to the view model taken from DataContext. Tiles are built through CreateTileUI, and both
 * their size and their content variant are picked from the subcategory count. Choosing a tile
 * either opens an AdditionalOptions popup, which runs the view model command later, or runs that
 * command at once; both paths turn off closing. Closing comes from the close button or a click on
 * the backdrop and asks TransitionManager to dismiss the panel. The backdrop grid is created on
 * reveal and torn down when dismissal completes, and the selections are cleared at the same point.
 */
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.CommonXL;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using MessageBox = System.Windows.MessageBox;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Input;

namespace Velneto.PM.Views.MainScreen
{
    public partial class SubScreenSubCategoryContents : TransitioningUserControl
    {
        /// <summary>
        /// Assigned to Identifier in the constructor, so this string is the key this panel carries
        /// during transitions.
        /// </summary>
        static public readonly string TransitionID = "category-menu";
        public DelegateCommand CloseCommand { get; set; }
        public DelegateCommand CategoryItemSelectedCommand { get; set; }
        /// <summary>
        /// Defaults to DoCreateTileUI; it takes the tile's data item, its index and the selection
        /// callback, and returns the element to display.
        /// </summary>
        public Func<Object, int, Action<Object>, FrameworkElement> CreateTileUI { get; set; }

        /// <summary>
        /// Holds at most one open popup, because CategoryItemSelected removes any existing one
        /// before it opens another.
        /// </summary>
        private AdditionalOptions _currentOptionMenu = null;  // track if we are showing the (category and item) popup level

        /// <summary>
        /// Read and written through OkayToClose so that every change also refreshes the close
        /// command's enabled state.
        /// </summary>
        private Boolean _okayToClose = true;
        /// <summary>
        /// Darkening grid behind the panel, created by either reveal method and removed and nulled
        /// in ChildDismissComplete.
        /// </summary>
        private Grid _smoke;

        public SubScreenSubCategoryContents()
        {
            // Assigned before InitializeComponent so these members already hold values when the
            // XAML is loaded.
            this.CreateTileUI = DoCreateTileUI;

            // The command's CanExecute reads OkayToClose, and the OkayToClose setter raises
            // CanExecuteChanged so the button re-evaluates it.
            this.CloseCommand = new DelegateCommand(CloseClicked, o => OkayToClose);
            this.CategoryItemSelectedCommand = new DelegateCommand(o => CategoryItemSelected(o), o => true);

            Identifier = TransitionID;

            InitializeComponent();

            // Z-index 20 keeps the panel above the backdrop grid, which both reveal methods put at
            // 19.
            Panel.SetZIndex(this, 20);
        }

        private void SubScreenSubCategoryContents_Loaded(Object sender, RoutedEventArgs e)
        {
            if (ViewModel.CategoryItemCount == 0)
            {  // changing text for special case where only one item
                if (this.BackButton.Content is BackButtonContent backButtonContent)
                {
                    // The string is a text key passed to the button content, not literal display
                    // text.
                    backButtonContent.ButtonText = "FormKioskMainMenu.GoToMainMenu";
                }
            }
            // TitleMargin reads tile offsets from CategorySelectionMenu, so it is re-raised once
            // the layout exists.
            this.RaisePropertyChanged("TitleMargin");
        }
        private void SubScreenSubCategoryContents_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // TileSize is computed from the view model, which is the DataContext, so a new
            // DataContext must re-notify it.
            this.RaisePropertyChanged("TileSize");
        }

        
        // ****************** Tiled Selection Menu Maintenance *************************
        private void CategoryItemSelected(object obj)
        {
            // A selection made while a transition is running or without a view model is ignored.
            if (TransitionManager != null && 
                !TransitionManager.TransitionInProgress &&
                ViewModel != null)
            {  // can't double-click

                if (_currentOptionMenu != null)
                {
                    _currentOptionMenu.RemoveFromScreen();
                    _currentOptionMenu = null;
                }

                // A context that is not a MenuCategoryContentItem, or one with no
                // AdditionalOptions, takes the direct else path.
                var selectedCat_AdditionalOptions = obj as MenuCategoryContentItem;
                if (selectedCat_AdditionalOptions != null &&
                    selectedCat_AdditionalOptions.AdditionalOptions != null)
                {
                    // The popup is anchored on the selected tile's UI inside the menu's layout
                    // grid; the delegate repeats the else branch's steps and leaves it to
                    // AdditionalOptions when they run.
                    _currentOptionMenu = AdditionalOptions.DisplayChoiceLevelForGridElement(selectedCat_AdditionalOptions.AdditionalOptions, CategorySelectionMenu.GetTileUIForItem(obj), CategorySelectionMenu.LayoutGrid, delegate ()
                    {
                        OkayToClose = false;  // disable dialog close button
                        ViewModel.CategoryContentItemSelectedCommand.Execute(obj);
                    });
                }
                else
                {
                    // Closing is turned off before the command runs so the panel can't be
                    // dismissed while the selection is being handled.
                    OkayToClose = false;  // disable dialog close button
                    ViewModel.CategoryContentItemSelectedCommand.Execute(obj);
                }
            }

        }

        public void RevealComplete(TransitionAttemptEventArgs args)
        {  // override, called by TransitionManager when the transition completes
            if (args.TransitionOkay)
            {
                // Only the first subcategory is checked, and the cast requires it to be a
                // MenuCategoryContentItem; a value such as "True" matches after ToLower.
                string cat_currentChoice = ((MenuCategoryContentItem)ViewModel.SubCategoryItems[0]).CategoryItem["GUI\\AutoOpenAdditionalOptions"];
                if(cat_currentChoice != null && 
                    cat_currentChoice.ToLower() == "true" && 
                    ViewModel.SubCategoryItemCount == 1)
                { // go straight to AdditionalOptions
                    // Going through CategoryItemSelected keeps its transition guard and its popup
                    // handling for this automatic open.
                    CategoryItemSelected(ViewModel.SubCategoryItems[0]);
                }
            }
        }

        private void AdditionalOptionsSelected(object obj)
        {  
        }
        // ***** VM and UI Setup Stuff *********
        public FormKioskNewMainMenuController ViewModel
        {
            get
            {
                // Null when DataContext is missing or of another type, which is why callers test
                // ViewModel for null.
                var viewModel = this.DataContext as FormKioskNewMainMenuController;
                return viewModel;
            }
        }


        // **************  Close Dialog Button Maintenance  ***********
        private void CloseClicked(object arg)
        {
            // The flag is cleared before the transition check so that a second click arriving
            // during dismissal finds it false.
            if (OkayToClose)        // careful of double-clicking
            {
                OkayToClose = false;
                if (TransitionManager != null && !TransitionManager.TransitionInProgress)  // do not allow double-clicking
                {
                    if (ViewModel != null)
                    {
                        ViewModel.LogSubCategoryActivityAnalytics("Close"); 
                    }
                    // The returned task is not awaited; the flag stays false, keeping close
                    // disabled while the dismissal runs.
                    TransitionManager.AttemptToDismissAsync(this, null);
                }
                else
                {
                    // Dismissal could not start, so closing is allowed again.
                    OkayToClose = true;
                }
            }
        }

        public bool OkayToClose
        {
            get { return _okayToClose; }
            set
            {
                _okayToClose = value;
                // update close button
                if (CloseCommand != null)
                {
                    // Without this the close button would keep its old enabled state, because
                    // CanExecute is only re-queried when this event is raised.
                    CloseCommand.RaiseCanExecuteChanged();
                }
            }
        }

        // -------------  click thru maintenance ------------
        public Thickness TitleMargin
        {
            get
            {
                // Example: with FirstTileRowOffset 50 the bottom margin is -50 + 10 = -40, pulling
                // the content below the title up by 40.
                Thickness margin = new Thickness { Left = CategorySelectionMenu.FirstTileColumnOffset, Top = 0, Bottom = -CategorySelectionMenu.FirstTileRowOffset + 10 }; //bottom margin set to neg. to make Title overlay strips
                return margin;
            }
        }
        // ***********   Tile maintenance *************
        public Size TileSize
        {
            get
            {
                // 1×1 is returned only when there is no view model.
                Size sz = new Size(1, 1);
                if (ViewModel != null)
                {

                    // Example: 6 subcategories give 405×335, 3 give 405×688, and 1 or 0 give
                    // 1635×688.
                    if (ViewModel.SubCategoryItemCount > 4)
                    {
                        sz = new Size(405, 335);
                    }
                    else if (ViewModel.SubCategoryItemCount > 1)
                    {
                        sz = new Size(405, 688);
                    }
                    else
                    {
                        sz = new Size(1635, 688);
                    }
                }
                return sz;
            }
        }


        public object MakeTileButtonContent()
        {
            // various versions, depending on context
            CategoryItemTileButtonContentBase tileButtonContent = null;
            if (ViewModel != null)
            {
                // Uses the same count thresholds as TileSize, so the content variant matches the
                // tile dimensions.
                if (ViewModel.SubCategoryItemCount > 4)
                {
                    // small tile, with category strips
                    tileButtonContent = new CategoryItemTileButtonContent_Small();
                }
                else if (ViewModel.SubCategoryItemCount > 1)
                {
                    // medium tile, with category strips
                    tileButtonContent = new CategoryItemTileButtonContent_Medium();
                }
                else
                {
                    // large tile, with category strips
                    tileButtonContent = new CategoryItemTileButtonContent_Large();
                }
            }
            if(ViewModel.CategoryItemCount > 0)
            { // increase business value by making %Size% stand out more
                tileButtonContent.CallToActionTextKey = "XL.NewMainScreen.SizePrompt";
                tileButtonContent.TileButtonColorKey = "TopScreenSubCategoryTileBackground";
            }

            return tileButtonContent;
        }

        public FrameworkElement DoCreateTileUI(Object tileContext, int tileIndex, Action<Object> selectedCallback)
        {
            // The button's command calls selectedCallback with tileContext as its parameter, and
            // its CanExecute is fixed to true.
            ContentButton button = new ContentButton()
            {
                DataContext = tileContext,
                Content = MakeTileButtonContent(),
                Command = new DelegateCommand(selectedCallback, o => true),
                CommandParameter = tileContext,
            };
            if (tileContext is MenuCategoryContentItem)
            {
                // The automation name is the item's text key rather than translated text.
                button.AutomationName = ((MenuCategoryContentItem)tileContext).CategoryItemTextKey;
            }

            return button;
        }


        // anim help
        public override void ChildAddRevealAnimations(Storyboard sb, Panel intoContainer)
        {

            // add darkener first, then fade & move this container (it will be in front of darkener)
            _smoke = new Grid
            {
                Opacity = 0,
                Background = Brushes.Black,
            };
            // Unhooked in ChildDismissComplete before the grid is removed.
            _smoke.MouseUp += _smoke_MouseUp;  // click outside of menu closes menu
            // 19 places the backdrop just beneath this panel's 20.
            Panel.SetZIndex(_smoke, 19);
            intoContainer.Children.Add(_smoke);

            var fadeDarkener = new DoubleAnimation
            {
                To = 0.4,
                Duration = new TimeSpan(0, 0, 0, 0, 500),
            };
            Storyboard.SetTarget(fadeDarkener, _smoke);
            Storyboard.SetTargetProperty(fadeDarkener, new PropertyPath(Grid.OpacityProperty));
            // The fade runs from 0.4 s to 0.9 s, starting after the slide, which runs from 0.15 s
            // to 0.65 s.
            fadeDarkener.BeginTime = TimeSpan.FromSeconds(0.4);          
            sb.Children.Add(fadeDarkener);

            ((TranslateTransform)RenderTransform).X = intoContainer.ActualWidth;  // move me offscreen right
            var moveMe = new DoubleAnimation()
            {
                From = intoContainer.ActualWidth,
                To = intoContainer.ActualWidth - Width,
                Duration = new TimeSpan(0, 0, 0, 0, 500),
                EasingFunction = new QuarticEase { EasingMode = EasingMode.EaseInOut },
            };
            moveMe.BeginTime = TimeSpan.FromSeconds(.15);  
            Storyboard.SetTarget(moveMe, this);
            Storyboard.SetTargetProperty(moveMe, new PropertyPath("RenderTransform.(TranslateTransform.X)"));
            sb.Children.Add(moveMe);

        }
        public override void ChildSetupNoTransitionReveal(Panel intoContainer)
        { // add darkener (fade & move already taken care of by a regular panel)
            _smoke = new Grid
            {
                Opacity = 0.4,
                Background = Brushes.Black,
            };
            _smoke.MouseUp += _smoke_MouseUp;  // click outside of menu closes menu
            Panel.SetZIndex(_smoke, 19);
            intoContainer.Children.Add(_smoke);
            ((TranslateTransform)RenderTransform).X = SystemParameters.PrimaryScreenWidth - Width;  // place me at the right edge of the screen
        }

        private void _smoke_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (TransitionManager != null && !TransitionManager.TransitionInProgress)  // do not allow double-clicking
            {
                // The event args become CloseClicked's argument, which it does not read, so
                // OkayToClose still guards the click.
                CloseClicked(e);          // pretend that close button was clicked
            }
        }

        public override void ChildAddDismissAnimations(Storyboard sb)
        {
            // Disabling the menu stops tile input while the panel slides out.
            this.CategorySelectionMenu.IsEnabled = false;  // stop mouse on those unclean UI's
            // add darkener fade, add move off right before super
            var fadeDarkener = new DoubleAnimation
            {
                To = 0,
                Duration = new TimeSpan(0, 0, 0, 0, 500),
            };
            Storyboard.SetTarget(fadeDarkener, _smoke);
            Storyboard.SetTargetProperty(fadeDarkener, new PropertyPath(Grid.OpacityProperty));
            sb.Children.Add(fadeDarkener);

            // The cast requires the parent to be a Panel; the animated path ends with the panel
            // fully off its right edge.
            var parent = (Panel)Parent;  // parent should be a full screen grid
            var moveMe = new DoubleAnimation()
            {
                To = parent.ActualWidth,
                Duration = new TimeSpan(0, 0, 0, 0, 500),
                EasingFunction = new QuarticEase { EasingMode = EasingMode.EaseInOut },

            };
            Storyboard.SetTarget(moveMe, this);
            Storyboard.SetTargetProperty(moveMe, new PropertyPath("RenderTransform.(TranslateTransform.X)"));
            sb.Children.Add(moveMe);

        }

        public override void ChildDismissComplete()
        {
            if (_smoke != null)
            {
                var parent = (Panel)Parent;
                // Detaching the handler before removal keeps the discarded grid from holding a
                // reference to this control.
                _smoke.MouseUp -= _smoke_MouseUp; 
                parent.Children.Remove(_smoke);
                _smoke = null;
            }

            // blank out the values used to populate this screen, so next time it can't be confused as being the same.
            ViewModel.SelectedSubCategory = null;
            if (ViewModel.CategoryItemCount == 0)
            {  // for special case where only one item that goes straight to detail
                ViewModel.SelectedCategory = null;
            }
            // The base completion runs after the backdrop removal and the view model reset.
            base.ChildDismissComplete();
        }

        public override string AnalyticsViewText
        {
            get
            {
                // Example: with no selected subcategory the text stays "SubCategory:", otherwise
                // the item name is appended directly after the colon.
                String text = "SubCategory:";
                var controller = ViewModel;
                if (controller != null)
                {
                    MenuCategoryContentItem currentMenuContents = controller.SelectedSubCategory as MenuCategoryContentItem;
                    if(currentMenuContents != null)
                    {
                        text = text + currentMenuContents.CategoryItem.ItemName;
                    }                    
                }
                return text;
            }
        }
     }
}
