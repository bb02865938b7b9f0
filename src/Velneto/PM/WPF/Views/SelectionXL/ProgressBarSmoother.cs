/*
 * Two attached properties turn an abrupt value change into motion. Whenever the attached value is
 * set, a callback animates either a progress bar's Value or a translate transform's X from the old
 * number to the new one over 700 ms. The attached value holds the target, and the visible property
 * follows it through the animation.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    public class ProgressBarSmoother
    {
        public static readonly DependencyProperty SmoothValueProperty =
            DependencyProperty.RegisterAttached("SmoothValue",
            typeof(double), typeof(ProgressBarSmoother), new PropertyMetadata(0.0, changing));

        public static double GetSmoothValue(DependencyObject obj)
        {
            return (double)obj.GetValue(SmoothValueProperty);
        }

        public static void SetSmoothValue(DependencyObject obj, double value)
        {
            obj.SetValue(SmoothValueProperty, value);
        }

        /// <summary>
        /// Example: setting 20 then 50 animates Value from 20 to 50 over 0.7 s. The first change
        /// starts from the 0.0 default. Compose hands off from any animation already running.
        /// </summary>
        private static void changing(DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            DoubleAnimation da = new DoubleAnimation((double)e.OldValue, (double)e.NewValue, new Duration(new TimeSpan(0, 0, 0, 0, 700)));
            (d as ProgressBar).BeginAnimation(System.Windows.Controls.Primitives.RangeBase.ValueProperty, da, HandoffBehavior.Compose);
        }
    }

    public class TranslationSmoother
    {
        public static readonly DependencyProperty SmoothValueProperty =
            DependencyProperty.RegisterAttached("SmoothValue",
            typeof(double), typeof(TranslationSmoother), new PropertyMetadata(0.0, changing));

        public static double GetSmoothValue(DependencyObject obj)
        {
            return (double)obj.GetValue(SmoothValueProperty);
        }

        public static void SetSmoothValue(DependencyObject obj, double value)
        {
            obj.SetValue(SmoothValueProperty, value);
        }

        /// <summary>
        /// This uses the same scheme, but it moves the transform's horizontal offset in place of a
        /// progress value.
        /// </summary>
        private static void changing(DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            DoubleAnimation da = new DoubleAnimation((double)e.OldValue, (double)e.NewValue, new Duration(new TimeSpan(0, 0, 0, 0, 700)));
            (d as System.Windows.Media.TranslateTransform).BeginAnimation(System.Windows.Media.TranslateTransform.XProperty, da, HandoffBehavior.Compose);
        }
    }
}
