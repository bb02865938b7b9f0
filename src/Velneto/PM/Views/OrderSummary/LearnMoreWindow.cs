using System.Windows;
using System.Windows.Controls;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.OrderSummary
{
    /// <summary>
    /// The XL order summary's "learn more" window: the texts of the order's discounts (their LearnMore text keys,
    /// FormOrderSummary.IController3.LearnMoreList) one under the other, and a button that closes it.
    /// </summary>
    public class LearnMoreWindow : Window
    {
        public LearnMoreWindow(string[] learnMoreKeys)
        {
            WindowStyle = WindowStyle.None;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            SizeToContent = SizeToContent.WidthAndHeight;

            StackPanel panel = new StackPanel { Margin = new Thickness(40) };
            if (learnMoreKeys != null)
            {
                foreach (string key in learnMoreKeys)
                {
                    panel.Children.Add(new TextBlock
                    {
                        Text = MediaSupport.Instance.GetTextString(key),
                        TextWrapping = TextWrapping.Wrap,
                        MaxWidth = 1200,
                        Margin = new Thickness(0, 0, 0, 20)
                    });
                }
            }

            Button close = new Button { Content = MediaSupport.Instance.GetTextString("Common.OK"), HorizontalAlignment = HorizontalAlignment.Right };
            close.Click += (sender, e) => Close();
            panel.Children.Add(close);
            Content = panel;
        }
    }
}
