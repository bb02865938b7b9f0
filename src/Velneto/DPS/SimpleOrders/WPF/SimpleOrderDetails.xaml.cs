/*
 * WPF user control for order details that exposes a bindable flag and the product version, and
 * passes scroll changes on to the controller set as its DataContext.
 */
using System.Windows;
using System.Windows.Controls;


namespace Velneto.DPS.SimpleOrders.WPF
{
  /// <summary>
  /// Interaction logic for SimpleOrderDetails.xaml
  /// </summary>
  public partial class SimpleOrderDetails : System.Windows.Controls.UserControl
  {
    /// <summary>
    /// Defaults to false until a binding or setter changes it.
    /// </summary>
    public static readonly DependencyProperty ReadWriteModeProperty = DependencyProperty.Register("ReadWriteMode", typeof(bool), typeof(SimpleOrderDetails), new PropertyMetadata(false));

    public SimpleOrderDetails()
    {
      InitializeComponent();
    }

    public bool ReadWriteMode
    {
      get { return (bool)GetValue(ReadWriteModeProperty); }
      set { SetValue(ReadWriteModeProperty, value); }
    }

    public string AppVersion
    {
      get { return Velneto.PM.AppObjects.VersionService.ProductVersion; }
    }


    public void Dispose()
    {
      // Queues shutdown of the thread's dispatcher and returns at once, not waiting.
      Dispatcher.BeginInvokeShutdown(System.Windows.Threading.DispatcherPriority.Normal);
    }

    private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
    {
      // Scroll events are ignored when DataContext is null or another type.
      if (DataContext is FormSimpleOrderDetails.IController)
      {
        ((FormSimpleOrderDetails.IController)DataContext).ProductContentsViewScrolled(e);
      }
    }

  }
}
