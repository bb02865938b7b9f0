/*
 * Loads a resource dictionary's markup and provides a handler that suppresses touch-manipulation
 * boundary feedback.
 */
using System.Windows;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Interaction logic for Resources.xaml
    /// </summary>
    public partial class Resources : ResourceDictionary
    {
        public Resources() : base()
        {
            InitializeComponent();
        }

        private void ManipulationBoundaryFeedback_Handler(object sender, System.Windows.Input.ManipulationBoundaryFeedbackEventArgs e)
        {
            // Marking it handled stops WPF's default feedback, which shifts the window when a
            // touch pan overruns its limit.
            e.Handled = true;
        }
    }
}
