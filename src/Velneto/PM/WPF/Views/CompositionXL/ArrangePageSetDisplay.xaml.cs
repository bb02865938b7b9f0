/*
 * A user control that shows two highlight overlays whose visibility is driven by the bindable
 * doubles LeftHighlightOpacity and RightHighlightOpacity. Each property's change callback copies
 * the new value onto the Opacity of its matching grid, LeftHighlightGrid or RightHighlightGrid.
 * The callback does not run for the 0.0 default, so each grid keeps the opacity set in its markup
 * until a different value is assigned.
 */
using System.Windows;
using System.Windows.Controls;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Interaction logic for ArrangePageSetDisplay.xaml
    /// </summary>
    public partial class ArrangePageSetDisplay : UserControl
    {
        /// <summary>
        /// The default must be written as the double 0.0; WPF rejects a default whose type differs
        /// from the registered type, such as an int 0.
        /// </summary>
        public static readonly DependencyProperty LeftHighlightOpacityProperty = DependencyProperty.Register(
                        "LeftHighlightOpacity", typeof(double), typeof(ArrangePageSetDisplay), new PropertyMetadata(0.0, LeftHighlightOpacityChanged));

        public static readonly DependencyProperty RightHighlightOpacityProperty = DependencyProperty.Register(
                        "RightHighlightOpacity", typeof(double), typeof(ArrangePageSetDisplay), new PropertyMetadata(0.0, RightHighlightOpacityChanged));

        public ArrangePageSetDisplay()
        {
            InitializeComponent();
        }

        public double LeftHighlightOpacity
        {
            get { return (double)GetValue(LeftHighlightOpacityProperty); }
            set { SetValue(LeftHighlightOpacityProperty, value); }
        }

        private static void LeftHighlightOpacityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and shared by every instance, so the cast recovers which
            // control changed.
            var control = d as ArrangePageSetDisplay;
            if (control != null)
            {
                // Reading the property back gives the same value as e.NewValue once the change has
                // been applied.
                control.LeftHighlightGrid.Opacity = control.LeftHighlightOpacity;
            }
        }

        public double RightHighlightOpacity
        {
            get { return (double)GetValue(RightHighlightOpacityProperty); }
            set { SetValue(RightHighlightOpacityProperty, value); }
        }

        private static void RightHighlightOpacityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as ArrangePageSetDisplay;
            if (control != null)
            {
                control.RightHighlightGrid.Opacity = control.RightHighlightOpacity;
            }
        }
    }    
}
