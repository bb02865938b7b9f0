using System.Windows.Controls;

namespace Velneto.PRINENOR.ManageOrders.WPF
{
    /// <summary>
    /// The PRINENOR order details page: its DataContext is the details view's controller
    /// (PRINENORFormOrderDetails.IController), told when the product contents are scrolled.
    /// </summary>
    public partial class OrderDetails : UserControl
    {
        public OrderDetails()
        {
            InitializeComponent();
        }

        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            PRINENORFormOrderDetails.IController controller = DataContext as PRINENORFormOrderDetails.IController;
            if (controller != null)
                controller.ProductContentsViewScrolled(e);
        }
    }
}
