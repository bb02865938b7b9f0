/*
 * Hosts a product preview in a WPF user control. ViewModel reads the controller from DataContext
 * on its first use and caches it. The Window_Loaded handler makes the preview visible.
 */
using System.Windows;
using System.Windows.Controls;

using Velneto.RetailPlatform.Logging;


namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// Interaction logic for ReviewMultipanelProductContainer.xaml
	/// </summary>
	public partial class ReviewMultipanelProductContainer : UserControl
	{
		protected LoggingHelper _logger;
		private FormReviewMultiPanelProductXL.IController _viewModel;

        public ReviewMultipanelProductContainer()
		{
			this.InitializeComponent();
			_logger = new LoggingHelper("ReviewMultipanelProductContainer");
		}

        public FormReviewMultiPanelProductXL.IController ViewModel
        {
            get
            {
                if (_viewModel == null)
                {
                    // A cast of the wrong type throws here. A null DataContext is not cached, so
                    // it is read again next time. Once a value is cached, later DataContext
                    // changes are ignored.
                    _viewModel = (FormReviewMultiPanelProductXL.IController)this.DataContext;
                }
                return _viewModel;
            }
		}

		void Window_Loaded(object sender, RoutedEventArgs e)
		{
			_productPreview.Visibility = Visibility.Visible;
		}
	}
}
