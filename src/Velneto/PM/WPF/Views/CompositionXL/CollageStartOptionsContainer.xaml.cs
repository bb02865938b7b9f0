using System.Windows;
using System.Windows.Controls;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// The page of the collage start screen (FormCollageStartOptionsXL): a button a start option of its controller
    /// (StartOptions); a tapped one goes to the controller (StartOptionTapped).
    /// </summary>
    public partial class CollageStartOptionsContainer : UserControl
    {
        public CollageStartOptionsContainer()
        {
            InitializeComponent();
        }

        private FormCollageStartOptionsXL.IController MyController
        {
            get { return DataContext as FormCollageStartOptionsXL.IController; }
        }

        /// <summary>An option's text: the skin's text of the key the text block carries (Tag).</summary>
        private void OptionText_Loaded(object sender, RoutedEventArgs e)
        {
            RpTextBlock text = (RpTextBlock)sender;
            text.RpTextTag = text.Tag as string;
        }

        private void StartOption_Click(object sender, RoutedEventArgs e)
        {
            CollageStartOptionViewModel option = ((FrameworkElement)sender).DataContext as CollageStartOptionViewModel;
            if (option != null && MyController != null)
            {
                MyController.StartOptionTapped(option.CollageStartOption);
            }
        }
    }
}
