/*
 * Draws a ring of ellipses and spins it while the control is visible. On load each ellipse is
 * placed on a circle, and a dispatcher timer then turns the ring in fixed steps through the
 * SpinnerRotate transform. Visibility changes call Start and Stop, which also set and clear a wait
 * cursor that overrides the cursor for the whole application. Unloading calls Stop as well.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Velneto.PM.WPF.Views.ProductsXL
{
    /// <summary>
    /// A Circular Progress bar
    /// </summary>
    public partial class CircularProgressBar : UserControl
    {
        private readonly System.Windows.Threading.DispatcherTimer animationTimer;

        public CircularProgressBar()
        {
            InitializeComponent();
            // Ticks on the control's own dispatcher every 50 ms, so the tick handler can change
            // SpinnerRotate directly; nothing ticks until Start runs.
            animationTimer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.Normal, Dispatcher) { Interval = new TimeSpan(0, 0, 0, 0, 50) };
        }

        private void Start() {

            // Retailing07 [Bug-16995: Left hand clicking on buttons/screen to immediately restart.]
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

            // Stop removes this subscription again, so the handler is attached only while the ring
            // is spinning.
            animationTimer.Tick += HandleAnimationTick;
            animationTimer.Start();
        }

        private void Stop() {
            
            animationTimer.Stop();

            // Retailing07 [Bug-16995: Left hand clicking on buttons/screen to immediately restart.]
            System.Windows.Input.Mouse.OverrideCursor = null;

            animationTimer.Tick -= HandleAnimationTick;
        }

        private void HandleAnimationTick(object sender, EventArgs e)
        {
            // Adds 20 degrees per 50 ms tick, so a full turn takes 18 ticks, about 0.9 s; the
            // modulo keeps Angle between 0 and 340.
            SpinnerRotate.Angle = (SpinnerRotate.Angle + 20) % 360;
        }

        private void HandleLoaded(object sender, RoutedEventArgs e)
        {
            const double offset = Math.PI;
            // Spaces the ellipses 2π/14 apart, and the start angle of π puts C0 at the top of the
            // ring.
            const double step = Math.PI * 2 / 14.0;

            SetPosition(C0, offset, 0, step);
            SetPosition(C1, offset, 1, step);
            SetPosition(C2, offset, 2, step);
            SetPosition(C3, offset, 3, step);
            SetPosition(C4, offset, 4, step);
            SetPosition(C5, offset, 5, step);
            SetPosition(C6, offset, 6, step);
            SetPosition(C7, offset, 7, step);
            SetPosition(C8, offset, 8, step);
            SetPosition(C9, offset, 9, step);
            SetPosition(C10, offset, 10, step);
            SetPosition(C11, offset, 11, step);
            SetPosition(C12, offset, 12, step);
            SetPosition(C13, offset, 13, step);
            SetPosition(C14, offset, 14, step);

        }

        private void SetPosition(Ellipse ellipse, double offset, double posOffSet, double step)
        {
            // Places the ellipse on a circle of radius 65.5 centred at (65.5, 65.5): for index 7
            // the angle is π + 7·2π/14 = 2π, which gives Left 65.5 and Top 131, the bottom of the
            // ring.
            ellipse.SetValue(Canvas.LeftProperty, 65.5 + Math.Sin(offset + posOffSet * step) * 65.5);
            ellipse.SetValue(Canvas.TopProperty, 65.5 + Math.Cos(offset + posOffSet * step) * 65.5);
        }
        

        private void HandleUnloaded(object sender, RoutedEventArgs e)
        {
            Stop();
        }

        private void HandleVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The IsVisible value arrives boxed, so it is unboxed to bool to choose between Start
            // and Stop.
            var newValue = (Boolean)e.NewValue;
            if (newValue)
            {
                Start();

            }
            else
            {
                Stop();
            }
        }
    }
}
