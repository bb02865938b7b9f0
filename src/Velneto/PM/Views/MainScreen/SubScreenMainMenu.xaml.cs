/*
 * Implements the kiosk main menu sub-screen: a horizontal category tile menu, a hamburger menu, a
 * swipe hint, and a grid that holds the contents of the chosen category or sub-category. Opacity
 * dependency properties are animated by lazily built storyboards when the view model raises
 * mode-change events. Each fade-out's completion switches the categories while the menu is
 * invisible, then fades it back in. Category choices go through CategorySelectedCommand and the
 * view model's SelectedCategory change notification, which reveal content screens into
 * CategoryContentsGrid through the TransitionManager. View-model events are attached on Loaded and
 * detached on Unloaded, PropertyChanged is attached on DataContextChanged and detached at
 * dismissal, and the transition overrides keep the header and swipe hint in step with child
 * screens.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.CommonXL;
using Velneto.MITETEC.Helpers;
using Velneto.RetailPlatform.Gui.WPF;


namespace Velneto.PM.Views.MainScreen
{
    public partial class SubScreenMainMenu : TransitioningUserControl
    {
        /// <summary>
        /// Assigned to Identifier in the constructor, so the transition framework can tell this
        /// screen apart from its children.
        /// </summary>
        public static readonly String TransitionID = "main-menu";
        /// <summary>
        /// The registered name must match the PropertyPath string used by the Cytera storyboard, or
        /// the animation cannot resolve its target; the default of 1.0 means fully visible until a
        /// fade runs.
        /// </summary>
        public static readonly DependencyProperty CyteraOpacityProperty =
                DependencyProperty.Register("CyteraOpacity", typeof(double), typeof(SubScreenMainMenu), new UIPropertyMetadata(1.0));

        /// <summary>
        /// Animated together with either the Cytera or the lab-mode fade, always with the same From
        /// and To values as that fade.
        /// </summary>
        public static readonly DependencyProperty MenuOpacityProperty =
                DependencyProperty.Register("MenuOpacity", typeof(double), typeof(SubScreenMainMenu), new UIPropertyMetadata(1.0));

        /// <summary>
        /// Target of the lab-mode storyboard through the "LabModeOpacity" property path.
        /// </summary>
        public static readonly DependencyProperty LabModeOpacityProperty =
                DependencyProperty.Register("LabModeOpacity", typeof(double), typeof(SubScreenMainMenu), new UIPropertyMetadata(1.0));
        /// <summary>
        /// CreateTileUI and CategorySelectedCommand are assigned before InitializeComponent, so
        /// they already hold values when the XAML loads. The command's can-execute predicate reads
        /// ViewModel, so it expects the DataContext to be a FormKioskNewMainMenuController; it
        /// enables the command only while no category is selected.
        /// </summary>
        public SubScreenMainMenu()
        {
            this.SuppressSwipeTip = false;

            this.CreateTileUI = this.DoCreateTileUI;

            this.CategorySelectedCommand = new Velneto.PM.WPF.CommonXL.DelegateCommand(
                (o) => this.DoCategorySelected(o),
                (o) => ViewModel.SelectedCategory == null
            );

            this.Identifier = SubScreenMainMenu.TransitionID;

            InitializeComponent();

            // Keeps this screen at the base of the Z order within its panel.
            Panel.SetZIndex(this, 0); 

        }
        /// <summary>
        /// Handler for the view model's ChangeCyteraMode event: fades from 1 to 0 over 400 ms, and
        /// FadeOutComplete then switches categories and fades back from 0 to 1.
        /// </summary>
        public void OnChangeCyteraMode()
        {
            this.AnimateChangeCyteraModeFade(400, 1, 0);
        }
        /// <summary>
        /// Handler for ChangeLabMode: the same 400 ms fade-out and fade-in cycle, but
        /// LabFadeOutComplete also rebuilds the side menu items before switching.
        /// </summary>
        public void OnChangeLabMode()
        {
            this.AnimateChangeLabModeFade(400, 1, 0);
        }

        /// <summary>
        /// Factory that turns a tile's data context, its index and a selection callback into a tile
        /// element; the constructor sets it to DoCreateTileUI.
        /// </summary>
        public Func<object, int, Action<object>, FrameworkElement> CreateTileUI { get; set; }

        public Velneto.PM.WPF.CommonXL.DelegateCommand CategorySelectedCommand { get; set; }

        public string CyteraBackground
        {
            get
            {
                return "MainMenu.CyteraBackground";
            }
        }
        public string LabModeBackground
        {
            get
            {
                return "MainMenu.ShopFromLabBackground";
            }
        }
        public string CyteraTopBar
        {
            get
            {
                return "MainMenu.CyteraTopBar";
            }
        }
        public double LabModeOpacity
        {
            get { return (double)this.GetValue(LabModeOpacityProperty); }
            set { this.SetValue(LabModeOpacityProperty, value); }
        }
        public double MenuOpacity
        {
            get { return (double)this.GetValue(MenuOpacityProperty); }
            set { this.SetValue(MenuOpacityProperty, value); }
        }
        public double CyteraOpacity
        {
            get { return (double)this.GetValue(CyteraOpacityProperty); }
            set { this.SetValue(CyteraOpacityProperty, value); }
        }

        //  cytera anim crap
        bool detectionDialogShown = false;
        /// <summary>
        /// Each animation and storyboard pair is built on first use and then reused; only From and
        /// To change between runs.
        /// </summary>
        DoubleAnimation _cyteraOpacityAnimation;
        Storyboard _cyteraOpacityStoryboard;
        DoubleAnimation _menuOpacityAnimation;
        Storyboard _menuOpacityStoryboard;
        DoubleAnimation _labModeOpacityAnimation;
        Storyboard _labModeOpacityStoryboard;
        EasingMode easeMode = EasingMode.EaseInOut;

        public void CategoryMenuScrollToOffset(double offset)
        {
            this.CategorySelectionMenu.ScrollToOffset(offset);
        }

        public double GetCategoryMenuHorizontalOffset()
        {
            return this.CategorySelectionMenu.CurrentOffset();
        }
        /// <summary>
        /// Builds the menu opacity animation only once, so the time argument matters only on the
        /// first call; later calls keep the first duration. HoldEnd keeps MenuOpacity at its final
        /// value after the storyboard ends.
        /// </summary>
        private void SetupMenuOpacity(double time)
        {
            if (_menuOpacityAnimation == null)
            {
                DoubleAnimation a = new DoubleAnimation();
                Storyboard sb = new Storyboard();
                a.FillBehavior = FillBehavior.HoldEnd;
                a.EasingFunction = new SineEase() { EasingMode = easeMode };
                a.Duration = TimeSpan.FromMilliseconds(time);
                _menuOpacityAnimation = a;
                sb.Children.Add(a);
                Storyboard.SetTarget(a, this);
                Storyboard.SetTargetProperty(a, new PropertyPath("MenuOpacity"));
                _menuOpacityStoryboard = sb;
            }
        }
        /// <summary>
        /// Runs its work through Dispatcher.Invoke so the animations are built and started on the
        /// UI thread. For example, OnChangeLabMode passes 400, 1, 0: both the lab-mode and menu
        /// opacities fall from 1 to 0. The completion handler is attached only when from &gt; to,
        /// so the following 0 to 1 fade-in ends without starting another cycle.
        /// </summary>
        private void AnimateChangeLabModeFade(double time, double from, double to)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                SetupMenuOpacity(time);
                if (_labModeOpacityAnimation == null)
                {
                    DoubleAnimation a = new DoubleAnimation();
                    Storyboard sb = new Storyboard();
                    a.FillBehavior = FillBehavior.HoldEnd;
                    a.EasingFunction = new SineEase() { EasingMode = easeMode };
                    a.Duration = TimeSpan.FromMilliseconds(time);
                    _labModeOpacityAnimation = a;
                    sb.Children.Add(a);
                    Storyboard.SetTarget(a, this);
                    Storyboard.SetTargetProperty(a, new PropertyPath("LabModeOpacity"));
                    _labModeOpacityStoryboard = sb;
                }
                _labModeOpacityAnimation.From = from;
                _labModeOpacityAnimation.To = to;
                _menuOpacityAnimation.From = from;
                _menuOpacityAnimation.To = to;
                if (from > to)
                    _labModeOpacityAnimation.Completed += LabFadeOutComplete;
                _labModeOpacityStoryboard.Begin();
                _menuOpacityStoryboard.Begin();
            }));
        }
        /// <summary>
        /// Order matters: the side menu and categories are rebuilt while the screen is invisible.
        /// The handler is detached before the fade-in starts; otherwise the next fade-out would
        /// attach it a second time and the switch would run twice.
        /// </summary>
        private void LabFadeOutComplete(object sender, EventArgs e)
        {
            ViewModel.SetupSideMenuItems();
            ViewModel.SwitchCategories();
            _labModeOpacityAnimation.Completed -= LabFadeOutComplete;
            AnimateChangeLabModeFade(400, 0, 1);
        }
        /// <summary>
        /// Same cycle as the lab-mode fade, driving CyteraOpacity instead; the menu animation is
        /// prepared before entering the dispatcher call.
        /// </summary>
        private void AnimateChangeCyteraModeFade(double time, double from, double to)
        {
            SetupMenuOpacity(time);
            Dispatcher.Invoke(new Action(() =>
            {
                if (_cyteraOpacityAnimation == null)
                {
                    DoubleAnimation a = new DoubleAnimation();
                    Storyboard sb = new Storyboard();
                    a.FillBehavior = FillBehavior.HoldEnd;
                    a.EasingFunction = new SineEase() { EasingMode = easeMode };
                    a.Duration = TimeSpan.FromMilliseconds(time);
                    _cyteraOpacityAnimation = a;
                    sb.Children.Add(a);
                    Storyboard.SetTarget(a, this);
                    Storyboard.SetTargetProperty(a, new PropertyPath("CyteraOpacity"));
                    _cyteraOpacityStoryboard = sb;
                }
                _cyteraOpacityAnimation.From = from;
                _cyteraOpacityAnimation.To = to;
                _menuOpacityAnimation.From = from;
                _menuOpacityAnimation.To = to;
                if (from > to)
                    _cyteraOpacityAnimation.Completed += FadeOutComplete;
                _cyteraOpacityStoryboard.Begin();
                _menuOpacityStoryboard.Begin();
            }));
        }
        /// <summary>
        /// Unlike LabFadeOutComplete, this only switches categories and leaves the side menu items
        /// as they are.
        /// </summary>
        private void FadeOutComplete(object sender, EventArgs e)
        {
            ViewModel.SwitchCategories();
            _cyteraOpacityAnimation.Completed -= FadeOutComplete;
            AnimateChangeCyteraModeFade(400, 0, 1);
        }

        /// <summary>
        /// The category menu plays its reveal animation only when no category is already selected.
        /// Each handler is removed before it is added, so a repeated Loaded never subscribes twice.
        /// </summary>
        private void SubScreenMainMenu_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.ViewModel.SelectedCategory == null)
            {
                this.CategorySelectionMenu.DoRevealAnimation(true, 200);
            }
            ViewModel.ChangeCyteraMode -= this.OnChangeCyteraMode;
            ViewModel.ChangeCyteraMode += this.OnChangeCyteraMode;
            ViewModel.ChangeLabMode -= this.OnChangeLabMode;
            ViewModel.ChangeLabMode += this.OnChangeLabMode;
            ViewModel.ShowSubCategoryItemsOnCategoryItemAutoSelection -= this.ProcessCategoryItemSelection;
            ViewModel.ShowSubCategoryItemsOnCategoryItemAutoSelection += this.ProcessCategoryItemSelection;
        }

        /// <summary>
        /// Detaches the same three handlers so the view model no longer calls into an unloaded
        /// screen; the null check covers an Unloaded that occurs after the DataContext has been
        /// cleared.
        /// </summary>
        private void SubScreenMainMenu_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.ChangeCyteraMode -= this.OnChangeCyteraMode;
                ViewModel.ChangeLabMode -= this.OnChangeLabMode;
                ViewModel.ShowSubCategoryItemsOnCategoryItemAutoSelection -= this.ProcessCategoryItemSelection;
            }
        }

        /// <summary>
        /// Acts only while tethering progress is shown and minimized: an expanded menu hides the
        /// minimized progress indicator, and a collapsed menu shows it again. In any other state
        /// nothing changes.
        /// </summary>
        private void HamburgerMenu_ExpandedChanged(bool isExpanded)
        {          
            if (TetheringProgressHelper.Instance.ShowingProgress && TetheringProgressHelper.Instance.IsMinimized)
            {
                if (isExpanded)
                    TetheringProgressHelper.Instance.HideMinimized();
                else
                    TetheringProgressHelper.Instance.ShowMinimized();
            }
        }

        /// <summary>
        /// Builds a new storyboard on each call. SwipeTip fades to full opacity from 2.0 s to 2.5
        /// s, stays visible, then fades to 0 from 7.0 s to 7.2 s.
        /// </summary>
        private void StartSwipeTipAnimation()
        {
            Storyboard sb = new Storyboard();

            DoubleAnimation fadeIn = new DoubleAnimation() { To = 1, Duration = new System.Windows.Duration(TimeSpan.FromSeconds(0.5)) };
            Storyboard.SetTarget(fadeIn, this.SwipeTip);
            Storyboard.SetTargetProperty(fadeIn, new PropertyPath(ContentControl.OpacityProperty));
            fadeIn.BeginTime = TimeSpan.FromSeconds(2);
            sb.Children.Add(fadeIn);

            DoubleAnimation fadeOut = new DoubleAnimation() { To = 0, Duration = new System.Windows.Duration(TimeSpan.FromSeconds(0.2)) };
            Storyboard.SetTarget(fadeOut, this.SwipeTip);
            Storyboard.SetTargetProperty(fadeOut, new PropertyPath(ContentControl.OpacityProperty));
            fadeOut.BeginTime = TimeSpan.FromSeconds(7);
            sb.Children.Add(fadeOut);

            sb.Begin();
        }

        /// <summary>
        /// Fades SwipeTip out in 0.1 s, then collapses it so it no longer takes up layout space or
        /// receives input.
        /// </summary>
        private void HideSwipeTip()
        {
            Storyboard sb = new Storyboard();

            DoubleAnimation fadeOut = new DoubleAnimation() { To = 0, Duration = new System.Windows.Duration(TimeSpan.FromSeconds(0.1)) };
            Storyboard.SetTarget(fadeOut, this.SwipeTip);
            Storyboard.SetTargetProperty(fadeOut, new PropertyPath(ContentControl.OpacityProperty));
            sb.Children.Add(fadeOut);

            sb.Completed += (sender, args) =>
            {
                this.SwipeTip.Visibility = System.Windows.Visibility.Collapsed;
            };

            sb.Begin();
        }

        /// <summary>
        /// Moves the PropertyChanged subscription to the new view model. The cast assumes any
        /// previous DataContext was a FormKioskNewMainMenuController; ViewModel returns null for
        /// other types, and then nothing is attached.
        /// </summary>
        private void SubScreenMainMenu_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != null)
            {
                ((FormKioskNewMainMenuController)e.OldValue).PropertyChanged -= this.ViewModel_PropertyChanged;
            }

            if (this.ViewModel != null)
            {
                this.ViewModel.PropertyChanged += this.ViewModel_PropertyChanged;
            }
        }

        /// <summary>
        /// On a SelectedCategory change, refreshes the command's enabled state. When a category is
        /// now set, executes the command with null, which makes DoCategorySelected keep the current
        /// selection and reveal its contents.
        /// </summary>
        void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedCategory")
            {
                this.CategorySelectedCommand.RaiseCanExecuteChanged();

                if (this.ViewModel.SelectedCategory != null)
                {
                    this.CategorySelectedCommand.Execute(null);
                }
            }
        }


        /// <summary>
        /// Stops listening for selection changes so they no longer trigger reveals while the screen
        /// leaves. Disables both menus and collapses the hamburger menu, restoring the minimized
        /// tethering progress, before the base class adds its animations.
        /// </summary>
        public override void ChildAddDismissAnimations(Storyboard sb)
        {
            this.ViewModel.PropertyChanged -= this.ViewModel_PropertyChanged;

            this.HeaderMenuItems.IsEnabled = false;
            this.CategorySelectionMenu.IsEnabled = false;


            this.HamburgerMenu.IsExpanded = false;

            HamburgerMenu_ExpandedChanged(false);

            base.ChildAddDismissAnimations(sb);
        }

        /// <summary>
        /// In more-shopping or hybrid mode, the whole control fades from 0 to 1 over 1 s. A
        /// previously selected category, and then sub-category, is restored into
        /// CategoryContentsGrid without a transition, but only when it has items. Restoring also
        /// suppresses the swipe tip.
        /// </summary>
        public override void ChildAddRevealAnimations(Storyboard sb, Panel intoContainer)
        {
            // Fade the screen in when in Hybrid Order mode or in more shopping
            if (ViewModel.IsMoreShopping() || ViewModel.IsHybridMode)
            {   
                DoubleAnimation fadeInMenu = new DoubleAnimation() { From = 0, To = 1, Duration = TimeSpan.FromSeconds(1) };
                Storyboard.SetTarget(fadeInMenu, this);
                Storyboard.SetTargetProperty(fadeInMenu, new PropertyPath(FrameworkElement.OpacityProperty));
                sb.Children.Add(fadeInMenu);
            }
            if (ViewModel.SelectedCategory != null && ViewModel.CategoryItems != null && ViewModel.CategoryItems.Count > 0)
            {
                this.SuppressSwipeTip = true;
                this.TransitionManager.RevealWithoutTransition(() =>
                {
                    SubScreenCategoryContents menu = new SubScreenCategoryContents();
                    menu.DataContext = this.DataContext;
                    return menu;
                },
                this.CategoryContentsGrid,
                false);
            }

            if (ViewModel.SelectedSubCategory != null && ViewModel.SubCategoryItems != null && ViewModel.SubCategoryItems.Count > 0)
            {
                this.SuppressSwipeTip = true;
                this.TransitionManager.RevealWithoutTransition(() =>
                {
                    SubScreenSubCategoryContents menu = new SubScreenSubCategoryContents();
                    menu.DataContext = this.DataContext;
                    return menu;
                },
                this.CategoryContentsGrid,
                false);
            }
        }

        /// <summary>
        /// While a child screen is revealed, the header menu items fade from 1 to 0 over 1 s;
        /// ParentAddChildDismissAnimations reverses this.
        /// </summary>
        public override void ParentAddChildRevealAnimations(Storyboard sb, string childIdentifier)
        {
            DoubleAnimation fadeInMenu = new DoubleAnimation() { From = 1, To = 0, Duration = TimeSpan.FromSeconds(1) };
            Storyboard.SetTarget(fadeInMenu, this.HeaderMenuItems);
            Storyboard.SetTargetProperty(fadeInMenu, new PropertyPath(FrameworkElement.OpacityProperty));
            sb.Children.Add(fadeInMenu);
        }
        /// <summary>
        /// Rebuilds the visible state for an already selected category: its tile is scrolled into
        /// view, the swipe tip and hamburger menu are closed, and the command is refreshed. The
        /// category contents are placed in the grid, and, when a sub-category is also selected, its
        /// tile is brought into view and its contents placed in the same grid. With no selected
        /// category nothing is done.
        /// </summary>
        public override void ChildSetupNoTransitionReveal(Panel intoContainer)
        {
            //No Animations, just set everything up
            
            if (this.ViewModel.SelectedCategory != null)
            {
                this.CategorySelectionMenu.MakeTileForItemVisible(this.ViewModel.SelectedCategory);

                this.HideSwipeTip();

                this.HamburgerMenu.IsExpanded = false;

                HamburgerMenu_ExpandedChanged(false);

                this.CategorySelectedCommand.RaiseCanExecuteChanged();

                if (ViewModel.CategoryItems != null && ViewModel.CategoryItems.Count > 0)
                {
                    this.SuppressSwipeTip = true;
                    this.TransitionManager.RevealWithoutTransition(() =>
                    {
                        SubScreenCategoryContents menu = new SubScreenCategoryContents();
                        menu.DataContext = this.DataContext;
                        return menu;
                    },
                    this.CategoryContentsGrid,
                    true);
                }

                if (this.ViewModel.SelectedSubCategory != null)
                {
                    this.CategorySelectionMenu.MakeTileForItemVisible(this.ViewModel.SelectedSubCategory);
                                            
                    if (ViewModel.SubCategoryItems != null && ViewModel.SubCategoryItems.Count > 0)
                    {
                        this.TransitionManager.RevealWithoutTransition(() =>
                        {
                            SubScreenSubCategoryContents menu = new SubScreenSubCategoryContents();
                            menu.DataContext = this.DataContext;
                            return menu;
                        },
                        this.CategoryContentsGrid,
                        true);
                    }
                }
            }

        }
        /// <summary>
        /// Sets directly the value that ParentAddChildRevealAnimations would otherwise animate
        /// toward.
        /// </summary>
        public override void ParentSetupChildNoTransitionReveal(string Identifier)
        {
            this.HeaderMenuItems.Opacity = 0;
        }

        /// <summary>
        /// Returns the header menu items from 0 to full opacity over 1 s as a child screen is
        /// dismissed.
        /// </summary>
        public override void ParentAddChildDismissAnimations(Storyboard sb, string childIdentifier)
        {
            DoubleAnimation fadeInMenu = new DoubleAnimation() { From = 0, To = 1, Duration = TimeSpan.FromSeconds(1) };
            Storyboard.SetTarget(fadeInMenu, this.HeaderMenuItems);
            Storyboard.SetTargetProperty(fadeInMenu, new PropertyPath(FrameworkElement.OpacityProperty));
            sb.Children.Add(fadeInMenu);
        }

        /// <summary>
        /// Ignored when there is no TransitionManager or a transition is already running. A null
        /// argument, as passed from ViewModel_PropertyChanged, keeps the current selection. Nothing
        /// is revealed when the chosen category has no items.
        /// </summary>
        private void DoCategorySelected(Object o)
        {
            if (this.TransitionManager != null && !this.TransitionManager.TransitionInProgress)
            {
                //Ok to initiate a switch
                this.HideSwipeTip();

              

                this.HamburgerMenu.IsExpanded = false;

                HamburgerMenu_ExpandedChanged(false);

                if(o != null)
                {
                    this.ViewModel.SelectedCategory = o;
                }

                this.CategorySelectedCommand.RaiseCanExecuteChanged();

                if (ViewModel.CategoryItems != null && ViewModel.CategoryItems.Count > 0)
                {
                    SubScreenCategoryContents menu = null;

                    // The factory saves the new screen in the captured local, so the completion
                    // callback can pass the reveal arguments to that same instance; the null check
                    // covers a completion for which the factory never ran.
                    this.TransitionManager.AttemptToRevealAsync(() =>
                    {
                        menu = new SubScreenCategoryContents();
                        menu.DataContext = this.DataContext;
                        return menu;
                    },
                    this.CategoryContentsGrid,
                    (sender, args) =>
                    {
                        if (menu != null)
                        {
                            menu.RevealComplete(args);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Routed handler for a clicked content item; OriginalSource becomes null when it is not a
        /// MenuCategoryContentItem, and ProcessCategoryItemSelection then ignores it.
        /// </summary>
        private void DoCategoryItemSelected(System.Object eventSender, RoutedEventArgs e)
        {
            MenuCategoryContentItem menuCatContentItem = e.OriginalSource as MenuCategoryContentItem;
            this.ProcessCategoryItemSelection(menuCatContentItem);
        }

        /// <summary>
        /// Also called by the view model's auto-selection event. Only items that are themselves
        /// categories open a sub-category screen, and only when no transition is running and the
        /// sub-category has items.
        /// </summary>
        private void ProcessCategoryItemSelection(MenuCategoryContentItem catItem)
        {
            if (catItem != null && catItem.IsCategory && this.TransitionManager != null && !this.TransitionManager.TransitionInProgress)
            {
                this.ViewModel.SelectedSubCategory = catItem;

                if (ViewModel.SubCategoryItems != null && ViewModel.SubCategoryItems.Count > 0)
                {
                    SubScreenSubCategoryContents menu = null;

                    this.TransitionManager.AttemptToRevealAsync(() =>
                    {
                        menu = new SubScreenSubCategoryContents();
                        menu.DataContext = this.DataContext;
                        return menu;
                    },
                    this.CategoryContentsGrid,
                    (sender, args) =>
                    {
                        if (menu != null)
                        {
                            menu.RevealComplete(args);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Offers the swipe tip once the reveal finishes, subject to the checks in DisplaySwipeTip.
        /// </summary>
        public override void ChildRevealComplete()
        {
            // Suppress swipe tip if the detection dialog has just shown
            if (!this.detectionDialogShown)
            {
                this.DisplaySwipeTip();
            }
        }

        /// <summary>
        /// Detection is stopped before being started again, so a dismissal restarts it rather than
        /// adding a second detection run.
        /// </summary>
        public override void ChildDismissComplete()
        {
            // Restart PTPDEVICE detection when dismissing this page, unless the view is suspended
            if (!ViewModel.ViewSuspended)
            {
                ViewModel.StopPTPDEVICEDetection();
                ViewModel.StartPTPDEVICEDetection();
            }

            // Call the base subScreen method
            base.ChildDismissComplete();
        }

        /// <summary>
        /// The tip appears only when the category tiles overflow the viewport and it has not been
        /// suppressed, for example after previous contents were restored.
        /// </summary>
        private void DisplaySwipeTip()
        {
            if (!this.CategorySelectionMenu.AllChildrenFitInViewport && !this.SuppressSwipeTip)
            {
                this.StartSwipeTipAnimation();
            }
        }

        /// <summary>
        /// Null whenever the DataContext is not a FormKioskNewMainMenuController; most members here
        /// dereference it without checking.
        /// </summary>
        public FormKioskNewMainMenuController ViewModel
        {
            get
            {
                FormKioskNewMainMenuController result = this.DataContext as FormKioskNewMainMenuController;
                return result;
            }
        }

        /// <summary>
        /// Each tile is a ContentButton whose always-enabled command passes the tile's data context
        /// to selectedCallback. The identity ScaleTransform, centered at (0.5, 0.5), gives scale
        /// animations a transform to target that grows and shrinks around the tile's middle.
        /// </summary>
        public FrameworkElement DoCreateTileUI(object tileContext, int tileIndex, Action<object> selectedCallback)
        {
            ContentButton result = new ContentButton()
            {
                DataContext = tileContext,
                Content = new MainMenuTileButtonContent(),
                Command = new Velneto.PM.WPF.CommonXL.DelegateCommand(selectedCallback, (o) => true),
                CommandParameter = tileContext

            };

            // The category ID of a main menu tile is used as the automation name of its button
            if (tileContext is MenuCategory)
            {
                result.AutomationName = ((MenuCategory)tileContext).CategoryID;
            }

            result.RenderTransform = new ScaleTransform();
            result.RenderTransformOrigin = new Point(0.5, 0.5);

            return result;
        }

        /// <summary>
        /// Starts false in the constructor and is set true whenever saved category or sub-category
        /// contents are restored; DisplaySwipeTip checks it.
        /// </summary>
        public bool SuppressSwipeTip
        {
            get;
            set;
        }

        /// <summary>
        /// When the user starts dragging the category menu, an open hamburger menu is collapsed,
        /// with the tethering indicator updated to match, and the swipe tip is hidden because the
        /// user already knows the menu can scroll.
        /// </summary>
        private void CategorySelectionMenu_PanelManipulationStarted(object sender, EventArgs e)
        {
            if (this.HamburgerMenu.IsExpanded)
            {
                this.HamburgerMenu.IsExpanded = false;
                HamburgerMenu_ExpandedChanged(false);
            }

            this.HideSwipeTip();
        }

        /// <summary>
        /// Resource key of the graphic shown in the swipe tip.
        /// </summary>
        public string SwipeTipGraphicKey
        {
            get
            {
                return "icon_tip_leftrightscroll.xaml";
            }
        }

        /// <summary>
        /// Fixed screen name for analytics, independent of the selected category.
        /// </summary>
        public override string AnalyticsViewText
        {
            get
            {
                String result = "MainMenu";
                return result;
            }
        }
    }
}
