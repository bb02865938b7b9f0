/*
 * Base welcome screen for the kiosk, shared by the two XAML layouts that derive from it. Its
 * commands either start the single-kaas flow or reveal a SubScreenMainMenu on the same DataContext
 * through the TransitionManager, animated or instant. The transition overrides fade this screen in
 * when it appears and slide it off to the left while the main menu is revealed over it. Slide-show
 * property changes drive the action button's opacity and visibility and set DisplayedSlide, which
 * the slide action command reads. Derived constructors must call Initialize, because the
 * transition and slide-show handlers dereference the controls it stores.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Velneto.PM.GUIComponents;
using Velneto.PM.GUIComponents.Interfaces;
using Velneto.PM.WPF.CommonXL;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.MITETEC.Helpers;

namespace Velneto.PM.Views.MainScreen
{
    public class SubScreenWelcomeBase : TransitioningUserControl
    {
        /// <summary>
        /// Assigned to Identifier in the constructor, so transition hooks that compare child
        /// identifiers can recognise this screen.
        /// </summary>
        public static readonly string TransitionID = "welcome-screen";

        /// <summary>
        /// Backing field for DisplayedSlide; it is null whenever the slide show's displayed item is
        /// not a TopScreenSlide.
        /// </summary>
        private TopScreenSlide _displayedSlide;
        public DelegateCommand SlideActionButtonCommand { get; set; }
        public DelegateCommand AllProductsButtonCommand { get; set; }
        public DelegateCommand ShowAllProductsCommand { get; set; }
        /// <summary>
        /// Passes userInitiated false, so it logs nothing and reveals the menu with no animation.
        /// </summary>
        public DelegateCommand ShowAllProductsFastCommand { get; set; }
        public DelegateCommand SingleKassButtonCommand { get; set; }
        private SidePanelDrawer TheHamburgerMenu { get; set; }
        private MerchandiserSlideShowControl TheSlideShow { get; set; }
        private ContentButton TheSlideActionButton { get; set; }
        /// <summary>
        /// Every command is created with an enabled predicate that always returns true, so the
        /// buttons are never disabled.
        /// </summary>
        public SubScreenWelcomeBase()
        {
            Identifier = TransitionID;

            // The command parameter is ignored; the action uses whichever slide is currently
            // displayed.
            SlideActionButtonCommand = new DelegateCommand(o =>
            {
                DoSlideAction(DisplayedSlide);

            }, enabled => true);

            AllProductsButtonCommand = new DelegateCommand(o =>
            {
                DoAllProducts(o, true, true);

            }, enabled => true);

            ShowAllProductsCommand = new DelegateCommand(o =>
            {
                DoAllProducts(o, true, false);

            }, enabled => true);

            ShowAllProductsFastCommand = new DelegateCommand(o =>
            {
                DoAllProducts(o, false, false);

            }, enabled => true);

            SingleKassButtonCommand = new DelegateCommand(o =>
            {
                DoSingleKaas(o, false, false);

            }, enabled => true);

            // Z-index 10 draws this screen above siblings in the same panel that have a lower
            // z-index.
            Panel.SetZIndex(this, 10);
        }

        /// <summary>
        /// Derived classes call this after InitializeComponent, because the named XAML elements
        /// exist only after that call.
        /// </summary>
        protected void Initialize(SidePanelDrawer hamburgerMenu, MerchandiserSlideShowControl slideShow, ContentButton slideActionButton)
        {
            TheHamburgerMenu = hamburgerMenu;
            TheSlideShow = slideShow;
            TheSlideActionButton = slideActionButton;
        }

        /// <summary>
        /// Both flags and o are unused. StopMovie runs first so a subclass can halt playback before
        /// the view model starts single-kaas.
        /// </summary>
        protected void DoSingleKaas(object o, bool userInitiated, bool logTrackView)
        {
            //call stop
            StopMovie();
            ViewModel.StartSingleKaas();
        }

        /// <summary>
        /// Empty by default; it is a hook for subclasses.
        /// </summary>
        protected virtual void StopMovie()
        {
        }

        /// <summary>
        /// Tracing the three callers: AllProductsButtonCommand (true, true) with no selected
        /// category logs "Open", then "ViewAllProductsButton", then animates.
        /// ShowAllProductsCommand (true, false) logs only "Open" and animates.
        /// ShowAllProductsFastCommand (false, false) logs nothing and reveals instantly.
        /// </summary>
        private void DoAllProducts(object o, bool userInitiated, bool logTrackView)
        {
            if ((ViewModel != null) && userInitiated && (ViewModel.SelectedCategory == null))
            {
                ViewModel.LogMainMenuAnalytics("Open");
            }
            // Nothing is revealed when there is no view model or the view model reports the action
            // as already handled.
            if (ViewModel != null && !ViewModel.ActionHandled)
            {
                if (userInitiated)
                {
                    if (ViewModel != null && logTrackView)
                    {
                        ViewModel.LogTrackView("ViewAllProductsButton");
                    }

                    // Do transition
                    TransitionManager.AttemptToRevealAsync(() =>
                    {
                        // The new menu shares this DataContext, so it works on the same view model
                        // instance.
                        var vc = new SubScreenMainMenu { DataContext = DataContext };
                        return vc;
                    }, Parent as Panel, null);
                    // Returning here keeps the instant-reveal block below from also running after
                    // an animated reveal.
                    return;
                }
                {
                    // For example, a selected category with zero CategoryItems makes hasCategory
                    // false, so true is passed as the third argument.
                    bool hasCategory = ViewModel.SelectedCategory != null && ViewModel.CategoryItems != null && ViewModel.CategoryItems.Count > 0;

                    TransitionManager.RevealWithoutTransition(() =>
                    {
                        var vc = new SubScreenMainMenu { DataContext = DataContext };
                        return vc;
                    }, Parent as Panel, !hasCategory);
                }

            }
        }

        /// <summary>
        /// Does nothing unless o is a TopScreenSlide and the view model, its SlideTappedCommand and
        /// the TransitionManager all exist.
        /// </summary>
        private void DoSlideAction(object o)
        {
            var slide = o as TopScreenSlide;
            if ((slide != null) && (ViewModel != null) && ViewModel.SlideTappedCommand != null && TransitionManager != null)
            {
                ViewModel.LogTrackView("WelcomeSlide:" + slide.AnalyticsID);
                // SelectCategory slides run the tapped command and then reveal the main menu; any
                // other touch action only runs the command.
                if (slide.TouchAction == TopScreenSlide.SlideTouchAction.SelectCategory)
                {
                    ViewModel.SlideTappedCommand.Execute(o);
                    if (TransitionManager != null)
                    {
                        SubScreenMainMenu menu = null;
                        // The completion callback runs the tapped command a second time only if
                        // the view model has set CheckForSubScreenSubCategoryContents. Clearing
                        // the flag afterwards keeps later reveals from repeating it.
                        TransitionManager.AttemptToRevealAsync(() =>
                        {
                            menu = new SubScreenMainMenu();
                            menu.DataContext = DataContext;
                            return menu;
                        }, Parent as Panel, (sender, args) =>
                        {
                            if (ViewModel.CheckForSubScreenSubCategoryContents)
                            {
                                ViewModel.SlideTappedCommand.Execute(o);
                                ViewModel.CheckForSubScreenSubCategoryContents = false;
                            }
                        });
                        return;
                    }
                }
                else
                {
                    ViewModel.SlideTappedCommand.Execute(o);
                }
            }
        }

        public TopScreenSlide DisplayedSlide
        {
            get { return _displayedSlide; }
            set
            {
                _displayedSlide = value;
                // Raises change notification so bindings to DisplayedSlide refresh.
                RaisePropertyChanged("DisplayedSlide");
            }
        }

        public FormKioskNewMainMenuController ViewModel
        {
            // Null when the DataContext is not a FormKioskNewMainMenuController.
            get { return DataContext as FormKioskNewMainMenuController; }
        }

        #region ScreenTransitioning

        // Transition from another screen to here
        public override void ChildAddRevealAnimations(Storyboard sb, Panel intoContainer)
        {
            // Fades the screen from transparent to opaque over one second.
            DoubleAnimation slideAnimation = new DoubleAnimation()
            {
                From = 0,
                To = 1,
                Duration = TimeSpan.FromSeconds(1.0)
            };
            Storyboard.SetTarget(slideAnimation, this);
            Storyboard.SetTargetProperty(slideAnimation, new PropertyPath(Control.OpacityProperty));
            sb.Children.Add(slideAnimation);

        }

        public override void ChildSetupNoTransitionReveal(Panel intoContainer)
        {
            // Jumps straight to the end state of the fade-in.
            Opacity = 1;
        }

        // Transitions to sub-screen
        public override void ParentAddChildRevealAnimations(Storyboard sb, string childIdentifier)
        {
            // Only the main menu's reveal moves this screen; other children leave it in place.
            if (childIdentifier == SubScreenMainMenu.TransitionID)
            {
                // Collapses the hamburger menu before this screen slides away.
                TheHamburgerMenu.IsExpanded = false;

                ((TranslateTransform)RenderTransform).X = 0;
                // Slides the screen left to minus the parent's width minus 10. For example, a
                // parent 1080 wide ends at -1090, fully off the left edge. This requires
                // RenderTransform to be a TranslateTransform and Parent to be a Panel, because
                // both are cast.
                DoubleAnimation slideAnimation = new DoubleAnimation()
                {
                    To = -(((Panel)Parent).ActualWidth + 10),
                    Duration = new Duration(TimeSpan.FromSeconds(1.0))
                };
                QuarticEase easing = new QuarticEase();
                easing.EasingMode = EasingMode.EaseInOut;
                slideAnimation.EasingFunction = easing;
                Storyboard.SetTarget(slideAnimation, this);
                Storyboard.SetTargetProperty(slideAnimation, new PropertyPath("RenderTransform.(TranslateTransform.X)"));
                sb.Children.Add(slideAnimation);
            }
        }

        public override void ParentSetupChildNoTransitionReveal(string childIdentifier)
        {
            if (childIdentifier == SubScreenMainMenu.TransitionID)
            {
                // The instant version of the reveal sets the final off-screen offset directly,
                // with no animation.
                TheHamburgerMenu.IsExpanded = false;

                ((TranslateTransform)RenderTransform).X = -(((Panel)Parent).ActualWidth + 10);
            }
        }
        // In return from sub-Screen
        public override void ParentAddChildDismissAnimations(Storyboard sb, string childIdentifier)
        {
            if (childIdentifier == SubScreenMainMenu.TransitionID)
            {
                // Slides back from -(own width + 10) to 0. It uses this control's ActualWidth,
                // whereas the reveal used the parent's width.
                DoubleAnimation slideAnimation = new DoubleAnimation()
                {
                    To = 0,
                    From = -(ActualWidth + 10),
                    Duration = new Duration(TimeSpan.FromSeconds(1.0))
                };
                QuarticEase easing = new QuarticEase();
                easing.EasingMode = EasingMode.EaseInOut;
                slideAnimation.EasingFunction = easing;
                Storyboard.SetTarget(slideAnimation, this);
                Storyboard.SetTargetProperty(slideAnimation, new PropertyPath("RenderTransform.(TranslateTransform.X)"));
                sb.Children.Add(slideAnimation);

            }
        }

        public override void ChildAddToParent(Panel intoContainer)
        {
            intoContainer.Children.Add(this);
        }

        public override void ChildRevealComplete()
        {
            // Unless the view model has MoreShopping set, it closes the tethering progress window
            // if it is showing and starts PTP device detection.
            if (!ViewModel.MoreShopping)
            {
                if (TetheringProgressHelper.Instance.ShowingProgress)
                {
                    TetheringProgressHelper.Instance.CloseWindow();
                }
                ViewModel.StartPTPDEVICEDetection();
            }
        }
        #endregion ScreenTransitioning

        protected void SlideShow_PropertyChanged(object sender, PropertyChangedEventArgs e)

        {
            // For example, with two slides and the advance timer stopped, show is false and the
            // button fades out; a single slide keeps it visible.
            if (e.PropertyName == "SlideAdvanceTimerRunning" || e.PropertyName == "SlideCollection")
            {
                bool show = TheSlideShow.SlideAdvanceTimerRunning || TheSlideShow.SlideCollection.Count == 1;
                FadeSlideActionButton(show ? 1.0 : 0.0);
            }
            if (e.PropertyName == "DisplayedItem")
            {
                // Visibility is decided per slide: the button is hidden when the slide has neither
                // a title nor a subtitle.
                TheSlideActionButton.Visibility = ShowSlideActionButtonForSlide(TheSlideShow.DisplayedItem) ? Visibility.Visible : Visibility.Hidden;
                DisplayedSlide = TheSlideShow.DisplayedItem as TopScreenSlide;
            }
        }

        private bool ShowSlideActionButtonForSlide(object o)
        {
            // Uses dynamic so any slide type with Title or Subtitle members works. A missing
            // member, or a value that cannot be cast to string, throws, the catch swallows it, and
            // the local stays null.
            dynamic slide = o;
            string title = null;
            string subtitle = null;

            //  Wrapped in try/catch so a non-existent member doesn't cause a crash
            try
            {
                title = (string)slide.Title;
            }
            catch { }
            try
            {
                subtitle = (string)slide.Subtitle;
            }
            catch { }

            // For example, an empty title with subtitle "Sale" returns true, while a slide with
            // neither member returns false.
            return !String.IsNullOrEmpty(title) || !String.IsNullOrEmpty(subtitle);
        }

        private void FadeSlideActionButton(double targetOpacity)
        {
            Storyboard sb = new Storyboard();
            // Treats any target below 0.001 as a fade-out, which runs for 0.2 s immediately. A
            // fade-in waits 0.5 s and then runs for 0.5 s.
            DoubleAnimation analImation = new DoubleAnimation()
            {
                To = targetOpacity,
                Duration = new Duration(TimeSpan.FromSeconds(targetOpacity < 0.001 ? 0.2 : 0.5)),
                BeginTime = TimeSpan.FromSeconds(targetOpacity < 0.001 ? 0.0 : 0.5)
            };
            Storyboard.SetTarget(analImation, TheSlideActionButton);
            Storyboard.SetTargetProperty(analImation, new PropertyPath(Control.OpacityProperty));
            sb.Children.Add(analImation);
            sb.Begin();
        }

        ///  <summary>
        /// implement abstract method defined in the base class
        /// </summary>
        public override string AnalyticsViewText
        {
            get
            {
                // Fixed analytics name reported for this screen, whichever layout is in use.
                string text = "Welcome";
                return text;
            }
        }
    }
}
