/*
 * User control holding a loading flag, false by default, and a message, "Loading..." by default,
 * as dependency properties that bindings or callers set.
 */
using System.Windows;
using System.Windows.Controls;

namespace Velneto.PM.WPF.Views.ProductsXL
{
    public partial class LoadingPanel : UserControl
    {
        /// <summary>
        /// Registered as a dependency property so XAML can bind or style it.
        /// </summary>
        public static readonly DependencyProperty IsLoadingProperty =
            DependencyProperty.Register("IsLoading", typeof(bool), typeof(LoadingPanel), new UIPropertyMetadata(false));

        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register("Message", typeof(string), typeof(LoadingPanel), new UIPropertyMetadata("Loading..."));

        public LoadingPanel()
        {
            InitializeComponent();
        }

        public bool IsLoading
        {
            // Bindings bypass these wrappers and call GetValue and SetValue directly, so extra
            // logic added here will not always run.
            get { return (bool)GetValue(IsLoadingProperty); }
            set { SetValue(IsLoadingProperty, value); }
        }

        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }
    }
}
