/*
 * Hosts a popup control that a caller places into a Grid with ShowInGrid and later dismisses with
 * RemoveFromScreen, which Child_Close also calls. Dismissal fades Opacity to zero over
 * AnimationDuration using DismissEasingFunction. Only when that fade completes does the control
 * detach from a Panel parent and empty LayoutRoot.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Calendar;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    public partial class MoreSizesPopup : UserControl
    {
        internal TransitionManager _transitionManager = new TransitionManager();
        /// <summary>
        /// Static, so changing it changes the fade length for every instance.
        /// </summary>
        public static Duration AnimationDuration = new Duration(TimeSpan.FromMilliseconds(500));
        public static IEasingFunction DismissEasingFunction = new QuarticEase() { EasingMode = EasingMode.EaseOut };

        private Action FinishedAction { get; set; }

        public MoreSizesPopup()
        {
            InitializeComponent();
        }

        public void ShowInGrid(Grid parent)
        {
            if (parent == null)
            {
                throw new ArgumentException("AdditionalOptions: provided parent is null.");
            }

            Margin = new Thickness(0, 0, 0, 0);
            parent.Children.Add(this);
        }

        private void Child_Close(object sender, RoutedEventArgs args)
        {
            RemoveFromScreen();
        }

        public void RemoveFromScreen()
        {
            Storyboard sb = new Storyboard();

            DoubleAnimation da = new DoubleAnimation();
            da.To = 0;
            da.Duration = AnimationDuration;
            da.EasingFunction = DismissEasingFunction;
            Storyboard.SetTarget(da, this);
            Storyboard.SetTargetProperty(da, new PropertyPath("Opacity"));

            sb.Children.Add(da);

            // Declared before assignment so the delegate can refer to itself when unsubscribing.
            EventHandler animationDoneHandler = null;
            animationDoneHandler = delegate(object source, EventArgs a)
            {
                sb.Completed -= animationDoneHandler;
                // A parent that is not a Panel keeps the control; LayoutRoot is cleared either
                // way.
                if ((Parent != null) && Parent is Panel)
                {
                    ((Panel)Parent).Children.Remove(this);
                }
                Dispose();
            };

            sb.Completed += animationDoneHandler;
            sb.Begin();
        }


        internal void Dispose()
        {
            // Removing index 0 repeatedly empties the collection; an already empty root skips the
            // loop.
            while (LayoutRoot.Children.Count > 0)
            {
                LayoutRoot.Children.RemoveAt(0);
            }
        }
    }
}
