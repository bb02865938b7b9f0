using System.Windows;
using System.Windows.Controls;

namespace Velneto.PM.GUIComponents
{
    /// <summary>
    /// The main sub panel of an edit panel (its model an IEditSubPanelMain): the events it raises for the screen,
    /// bubbling from its buttons: edit the next item, edit the previous item, tell about the low resolution warning.
    /// </summary>
    public class EditSubPanelMain : UserControl
    {
        public static readonly RoutedEvent EditNextItemEvent =
            EventManager.RegisterRoutedEvent("EditNextItem", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(EditSubPanelMain));

        public static readonly RoutedEvent EditPrevItemEvent =
            EventManager.RegisterRoutedEvent("EditPrevItem", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(EditSubPanelMain));

        public static readonly RoutedEvent ShowResWarningInfoEvent =
            EventManager.RegisterRoutedEvent("ShowResWarningInfo", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(EditSubPanelMain));
    }
}
