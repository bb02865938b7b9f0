#region Usings

using System.Windows;
using System.Windows.Controls;

using Velneto.PM.WPF.Views.ProductsXL;

#endregion Usings

namespace Velneto.PM.WPF.Views.ProductsXL
{
    /// <summary>
    /// Code Behind for xaml PaperSelectionXLContainer.
    /// </summary>
    public partial class PaperSelectionXLContainer
    {
        /// <summary>
        /// Instantiate the PaperSelectionXLContainer.
        /// </summary>
        public PaperSelectionXLContainer()
        {
            InitializeComponent();
            DataContextChanged += PaperSelectionXLContainer_DataContextChanged;
        }

        /// <summary>
        /// Destructor for PaperSelectionXLContainer.
        /// </summary>
        ~PaperSelectionXLContainer()
        {
            DataContextChanged -= PaperSelectionXLContainer_DataContextChanged;
        }


        /// <summary>
        /// Handling the DataContextChanged event, set the paperselectorcontrol.content as generic paper selcetion control.
        /// This function is used to fix out of memory issue when user doing lots of transions in paper selection page.
        /// it will remove several out of memory issue that come from paper selection page. will keep the out of memory issue in other pages in future phase.
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event args</param>
	    private void PaperSelectionXLContainer_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            _paperSelectorControl.Content = GetPaperSelectorControl();
            if (_paperSelectorControl.Content != null)
            {
                DataContextChanged -= PaperSelectionXLContainer_DataContextChanged;
            }
        }

        private object GetPaperSelectorControl()
        {
            if (DataContext is FormPaperSelectionXLController)
            {
                return new LocalProductSelectorControl();
            }
            return null;
        }
    }
}
