/*
 * Shows one choice level as a page of buttons and reports the button the user picks. The static
 * DisplayForChoiceLevel builds the page and asks the parent's transition manager to reveal it, and
 * a static flag makes clicks be ignored until that reveal finishes. When the content overflows, a
 * scroll tip slides in after a delay. Scrolling down or tapping the tip slides it away, and the
 * latch fields stop it from coming back on that page.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using Velneto.PM.AppObjects;
using Velneto.PM.DeviceControllers;
using Velneto.PM.GUIComponents;
using Velneto.PM.WPF.CommonXL;
using Velneto.RetailPlatform.Analytics;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Payment;
using static Velneto.RetailPlatform.Pricing.PricingData;

namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// Interaction logic for GenericAdditionalOptionPage.xaml
    /// </summary>
    public partial class GenericAdditionalOptionPage : AdditionalOptionsPageBase
    {
        /// <summary>
        /// Static, so one flag covers every instance. It is set before a reveal starts and cleared
        /// in the reveal callback.
        /// </summary>
        public static bool DisplayingChoiceLevelsInProgress;

        /// <summary>
        /// Latches once the tip has been hidden, so ScrollChanged never asks to show it again.
        /// </summary>
        private bool _scrollTipWasHidden;
        /// <summary>
        /// Latches once a reveal has run or been pre-empted, so the slide-in plays at most once.
        /// </summary>
        private bool _scrollTipWasShown;
        private bool _showScrollTip;

        public GenericAdditionalOptionPage()
        {
            // DataContext is set before InitializeComponent so the XAML bindings resolve against
            // this page.
            DataContext = this;
            InitializeComponent();
        }

        private void ContentButton_Click(object sender, RoutedEventArgs e)
        {
            ContentButton cb = sender as ContentButton;

            if (DisplayingChoiceLevelsInProgress)
            {
                return;
            }
            // Each button's DataContext is the ChoiceLevelItem it shows, and that item becomes the
            // selected choice before the event is raised.
            ChoiceLevelItem item = cb.DataContext as ChoiceLevelItem;
            Choices.SelectedChoice = item;
            RaiseChoiceMadeEvent();
        }

        public new static void DisplayForChoiceLevel(ChoiceLevel choiceLevel, AdditionalOptions ao, bool sizeToParent = false)
        {
            DisplayingChoiceLevelsInProgress = true;

            GenericAdditionalOptionPage gp = new GenericAdditionalOptionPage { Choices = choiceLevel };
            // These checks only ever enlarge the page. For example, a page 600 wide inside an
            // 800-wide parent becomes 800, while a 900-wide page stays 900.
            if (sizeToParent)
            {
                if (gp.Width < ao.Width)
                {
                    gp.Width = ao.Width;
                }
                if (gp.Height < ao.Height)
                {
                    gp.Height = ao.Height;
                }
            }

            ao.TransitionManager.AttemptToRevealAsync(() => gp, ao.LayoutRoot, (sender, result) =>
            {
                if (!result.TransitionOkay)
                {
                    LoggingHelper log = new LoggingHelper("GenericAdditionalOptionPage");
                    log.LogErr("Attempt to reveal GenericAdditionalOptionPage for {0} failed.", choiceLevel.TitleKey);
                }

                // Cleared whether or not the transition succeeded; a failure is only logged.
                DisplayingChoiceLevelsInProgress = false;
            });
        }

        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Any downward scroll hides the tip for good and marks it shown, so a pending reveal
            // can't start later.
            if (e.VerticalOffset > 0)
            {
                _scrollTipWasShown = true;
                HideScrollTip();
                return;
            }
            // Shows the tip only when content overflows by more than 35. A viewport of 500 with an
            // extent of 536 shows it; an extent of 530 does not.
            if ((e.ViewportHeight + 35) < e.ExtentHeight && !_scrollTipWasHidden)
            {
                ShowScrollTip = true;
            }
        }

        private void HideScrollTip()
        {
            if (!_scrollTipWasHidden)
            {
                _scrollTipWasHidden = true;
                // Slides the panel down to Y 200 at once. A reveal slides it back to 0 after a 1.5
                // s delay.
                AnimateTipPanel(TimeSpan.FromSeconds(0.0), 200.0);
            }
        }

        private void RevealScrollTip()
        {
            if (!_scrollTipWasShown)
            {
                _scrollTipWasShown = true;
                AnimateTipPanel(TimeSpan.FromSeconds(1.5), 0.0);
            }
        }

        private void AnimateTipPanel(TimeSpan? beginTime, double toValue)
        {
            Storyboard storyboard = new Storyboard();
            // Runs for twice the shared animation duration.
            DoubleAnimation doubleAnimation = new DoubleAnimation
            {
                To = toValue,
                Duration = new Duration(TimeSpan.FromTicks(AdditionalOptionsPageUtilities.GetAnimationDuration().TimeSpan.Ticks * 2L)),
                BeginTime = beginTime
            };
            doubleAnimation.EasingFunction = AdditionalOptionsPageUtilities.GetDismissEasingFunction();
            Storyboard.SetTarget(doubleAnimation, ScrollTipPanel);
            Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath("RenderTransform.Y"));
            storyboard.Children.Add(doubleAnimation);
            storyboard.Begin();
        }

        public bool ShowScrollTip
        {
            set
            {
                _showScrollTip = value;
                RaisePropertyChanged("ShowScrollTip");
                // Setting false only notifies bindings; it starts no hide animation.
                if (!_showScrollTip)
                {
                    return;
                }
                RevealScrollTip();
            }
            get { return _showScrollTip; }
        }

        private void ScrollTipPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Tapping the tip dismisses it and also blocks any later reveal.
            _scrollTipWasShown = true;
            HideScrollTip();
        }

        private void GenericAdditionalOptionPage_Unloaded(object sender, RoutedEventArgs e)
        {
            // The page disposes itself when it leaves the visual tree.
            Dispose();
        }
    }
}
