using System.Windows;
using System.Windows.Controls;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Checkout
{
	/// <summary>
	/// The thanks screen of the single-app (LittlePix) kiosk, a WPF view on FormThanksXL: the thank-you text, the
	/// prints requested and made so far, and the button that starts a new order.
	/// </summary>
	public class ThankYouVideo : UserControl
	{
		/// <summary>The customer pressed the start-new-order button.</summary>
		public event FormThanks.DatalessEventHandler StartNewOrder;

		private readonly TextBlock _printsRequested = new TextBlock();
		private readonly TextBlock _printsCompleted = new TextBlock();
		private readonly string _printsRequestedLabel;
		private readonly string _printsCompletedLabel;

		public ThankYouVideo()
		{
			_printsRequestedLabel = MediaSupport.Instance.GetTextString("FormThanks.PrintsRequested");
			_printsCompletedLabel = MediaSupport.Instance.GetTextString("FormThanks.PrintsCompleted");

			StackPanel panel = new StackPanel();
			panel.HorizontalAlignment = HorizontalAlignment.Center;
			panel.VerticalAlignment = VerticalAlignment.Center;

			TextBlock thankYou = new TextBlock();
			thankYou.Text = MediaSupport.Instance.GetTextString("FormThanks.ThankYouText");
			thankYou.FontSize = 48;
			panel.Children.Add(thankYou);

			_printsRequested.FontSize = 32;
			_printsCompleted.FontSize = 32;
			panel.Children.Add(_printsRequested);
			panel.Children.Add(_printsCompleted);

			Button startNewOrder = new Button();
			startNewOrder.Content = MediaSupport.Instance.GetTextString("FormThanks.StartNewOrder");
			startNewOrder.FontSize = 32;
			startNewOrder.Margin = new Thickness(0, 40, 0, 0);
			startNewOrder.Click += delegate
			{
				if (StartNewOrder != null)
				{
					StartNewOrder();
				}
			};
			panel.Children.Add(startNewOrder);

			Content = panel;
			OnPrintsRequestedChanged(0);
			OnPrintsCompletedChanged(0);
		}

		public void OnPrintsRequestedChanged(int nprints)
		{
			_printsRequested.Text = _printsRequestedLabel + " " + nprints;
		}

		public void OnPrintsCompletedChanged(int nprints)
		{
			_printsCompleted.Text = _printsCompletedLabel + " " + nprints;
		}
	}
}
