using System.Windows;
using System.Windows.Controls;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// A print's thumbnail of the "Ex" prints and enlargements screen: its quantity buttons raise these events,
    /// bubbling with the print (ProductViewModel) as their source, for the screen to change its quantity.
    /// </summary>
    public class ProductThumbnailEx : UserControl
    {
        public static readonly RoutedEvent IncrementProductQuantityEvent =
            EventManager.RegisterRoutedEvent("IncrementProductQuantity", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ProductThumbnailEx));

        public static readonly RoutedEvent DecrementProductQuantityEvent =
            EventManager.RegisterRoutedEvent("DecrementProductQuantity", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ProductThumbnailEx));
    }
}
