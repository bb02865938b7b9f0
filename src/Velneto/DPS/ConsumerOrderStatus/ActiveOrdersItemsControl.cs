using System.Windows;
using System.Windows.Controls;

namespace Velneto.DPS.ConsumerOrderStatus
{
    /// <summary>
    /// The list of the active orders on the assembly order status display: each order (ActiveOrderViewModel) shows
    /// in its own AssemblyOrderControl.
    /// </summary>
    public class ActiveOrdersItemsControl : ItemsControl
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new AssemblyOrderControl();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is AssemblyOrderControl;
        }
    }
}
