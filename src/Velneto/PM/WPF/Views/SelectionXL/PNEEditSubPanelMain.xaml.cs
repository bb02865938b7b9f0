/*
 * Code-behind for a WPF edit panel that turns button clicks into routed events for ancestor
 * elements to handle: next/previous item, a resolution-warning request, and quantity
 * increment/decrement carrying the clicked button's data. Next/previous clicks first animate the
 * crop image out, raise the event, wait briefly, then animate the image back in from the opposite
 * side. A RenderFailed change to true closes the color effects tray through the Controller.
 * EditModeEnding resets the effects tray's scroll position.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Velneto.PM.GUIComponents;


namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// Interaction logic for PNEEditSubPanelMain.xaml
    /// </summary>
    public partial class PNEEditSubPanelMain : UserControl
    {
        public PNEEditSubPanelMain()
        {
            InitializeComponent();
        }

        #region DependencyProperties

        /// <summary>
        /// Registered with a null default, so Controller is null until set.
        /// </summary>
        public static readonly DependencyProperty ControllerProperty =
            DependencyProperty.Register("Controller", typeof(IEditSubPanelMain),
                                        typeof(PNEEditSubPanelMain), new PropertyMetadata(null));

        public IEditSubPanelMain Controller
        {
            get { return (IEditSubPanelMain)GetValue(ControllerProperty); }
            set { SetValue(ControllerProperty, value); }
        }

        /// <summary>
        /// Defaults to false; only changes go through RenderFailedChanged, so the default value
        /// never triggers it.
        /// </summary>
        public static readonly DependencyProperty RenderFailedProperty =
          DependencyProperty.Register("RenderFailed", typeof(bool),
          typeof(PNEEditSubPanelMain), new PropertyMetadata(false,
          new PropertyChangedCallback(RenderFailedChanged)));

        public bool RenderFailed
        {
            get { return (bool)GetValue(RenderFailedProperty); }
            set { SetValue(RenderFailedProperty, value); }
        }

        /// <summary>
        /// Close the effects tray if the image render failed in edit mode.
        /// </summary>
        private static void RenderFailedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PNEEditSubPanelMain main = d as PNEEditSubPanelMain;
            // Only a change to true acts. This step expects Controller to be a PNEEditHelper,
            // because the cast below has no null or type check.
            if (main != null && main.RenderFailed)
            {
                ((PNEEditHelper)main.Controller).ShowColorEffectsTray = false;
            }
        }
        #endregion DependencyProperties

        protected void RaiseEditNextItemEvent()
        {
            // The event identifiers belong to EditSubPanelMain but are raised from this control,
            // so handlers must sit on this element or its ancestors.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(EditSubPanelMain.EditNextItemEvent);
            RaiseEvent(newEventArgs);
        }

        protected void RaiseEditPrevItemEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(EditSubPanelMain.EditPrevItemEvent);
            RaiseEvent(newEventArgs);
        }

        protected void RaiseShowResWarningInfoEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(EditSubPanelMain.ShowResWarningInfoEvent);
            RaiseEvent(newEventArgs);
        }

        public void EditModeEnding()
        {
            ColorEffectsTrayContent effectsContent = ColorEffectsTray.Content as ColorEffectsTrayContent;
            // Does nothing if the tray holds no content or content of another type.
            if (effectsContent != null)
            {
                effectsContent.ResetScrollPositionToBeginning();
            }
        }

        private void EditNextProductButton_Click(object sender, RoutedEventArgs e)
        {
            ChangeProductWithAnimation(true);
        }

        private void EditPrevProductButton_Click(object sender, RoutedEventArgs e)
        {
            ChangeProductWithAnimation(false);
        }

        private void ChangeProductWithAnimation(bool next)
        {
            // Phase one of the swap: over 100 ms the crop image fades to opacity 0 and slides 375
            // units left for next, or right for previous.
            Storyboard sb = new Storyboard();
            int animationDuration = 100;

            DoubleAnimation opacityAnimation = new DoubleAnimation()
            {
                To = 0,
                Duration = new Duration(TimeSpan.FromMilliseconds(animationDuration))
            };
            Storyboard.SetTarget(opacityAnimation, CropImageDisplay);
            Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath("Opacity"));
            sb.Children.Add(opacityAnimation);

            DoubleAnimation translateAnimation = new DoubleAnimation()
            {
                From = 0,
                To = (next) ? -375 : 375,
                Duration = new Duration(TimeSpan.FromMilliseconds(animationDuration))
            };
            Storyboard.SetTarget(translateAnimation, CropImageDisplay);
            // This path requires CropImageDisplay's RenderTransform to be a TranslateTransform.
            Storyboard.SetTargetProperty(translateAnimation, new PropertyPath("RenderTransform.(TranslateTransform.X)"));
            sb.Children.Add(translateAnimation);

            // Declared before assignment so the lambda can refer to itself and unsubscribe.
            EventHandler animationDoneHandler = null;

            animationDoneHandler = async (source, a) =>
            {
                // Unsubscribing makes the handler run once, even though the handler is async.
                sb.Completed -= animationDoneHandler;

                // The item change is raised while the image is invisible and off to the side.
                if (next)
                {
                    RaiseEditNextItemEvent();
                }
                else
                {
                    RaiseEditPrevItemEvent();
                }

                // Waits animationDuration (100 ms) on a pool thread. The await resumes on the WPF
                // dispatcher context, so the second storyboard below starts on the UI thread.
                System.Threading.Tasks.Task sleepTask = new System.Threading.Tasks.Task(() =>
                {
                    System.Threading.Thread.Sleep(animationDuration);
                });
                sleepTask.Start();
                await sleepTask;

                // Phase two mirrors phase one: the image starts on the opposite side (+375 for
                // next, -375 for previous) and slides to 0 while fading back to 1. For next, the
                // image leaves to the left and returns from the right.
                Storyboard sb2 = new Storyboard();

                DoubleAnimation opacityAnimation2 = new DoubleAnimation()
                {
                    To = 1,
                    Duration = new Duration(TimeSpan.FromMilliseconds(animationDuration))
                };
                Storyboard.SetTarget(opacityAnimation2, CropImageDisplay);
                Storyboard.SetTargetProperty(opacityAnimation2, new PropertyPath("Opacity"));
                sb2.Children.Add(opacityAnimation2);

                DoubleAnimation translateAnimation2 = new DoubleAnimation()
                {
                    From = (next) ? 375 : -375,
                    To = 0,
                    Duration = new Duration(TimeSpan.FromMilliseconds(animationDuration))
                };
                Storyboard.SetTarget(translateAnimation2, CropImageDisplay);
                Storyboard.SetTargetProperty(translateAnimation2, new PropertyPath("RenderTransform.(TranslateTransform.X)"));
                sb2.Children.Add(translateAnimation2);

                sb2.Begin();
            };

            sb.Completed += animationDoneHandler;

            sb.Begin();
        }

        private void ResWarningInfoButton_Click(object sender, RoutedEventArgs e)
        {
            RaiseShowResWarningInfoEvent();
        }

        private void DecrementQuantityButton_Click(object sender, RoutedEventArgs e)
        {
            // The button's DataContext becomes the event's Source, so handlers receive the bound
            // item rather than the button. Raising on the sender starts the route at the button
            // itself.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(ProductThumbnailEx.DecrementProductQuantityEvent, ((FrameworkElement)sender).DataContext);
            ((UIElement)sender).RaiseEvent(newEventArgs);
        }

        private void IncrementQuantityButton_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(ProductThumbnailEx.IncrementProductQuantityEvent, ((FrameworkElement)sender).DataContext);
            ((UIElement)sender).RaiseEvent(newEventArgs);
        }
    }
}
