using System.Globalization;
using System.Windows.Controls;
using System.Windows;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Input.Grouping;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Calendar = System.Windows.Controls.Calendar;
using Point = System.Windows.Point;
using System.Windows.Controls.Primitives;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// Control that is displayed in the left panel selected thumbnail area.
    /// </summary>
    public partial class SelectedSetThumbnail
    {
        /// <summary>
        /// The DeselectImageEvent is used to notify when the client user wants to deselect an image on the form.
        /// </summary>
        public static readonly RoutedEvent DeselectImageEvent =
            EventManager.RegisterRoutedEvent("DeselectImage", RoutingStrategy.Bubble, typeof(RoutedEventHandler),
                                             typeof(SelectedSetThumbnail));

        /// <summary>
        /// Initializes a new instance of the SelectedSetThumbnail class.
        /// </summary>
        public SelectedSetThumbnail()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Occurs when the control's image has been deselected.
        /// </summary>
        public event RoutedEventHandler DeselectImage
        {
            add { AddHandler(DeselectImageEvent, value); }
            remove { RemoveHandler(DeselectImageEvent, value); }
        }

        /// <summary>
        /// Raises the DeselectImage event.
        /// </summary>
        protected void RaiseDeselectImageEvent()
        {
            var newEventArgs = new RoutedEventArgs(DeselectImageEvent);
            RaiseEvent(newEventArgs);
        }

        private void DeselectImage_Click(object sender, RoutedEventArgs e)
        {
            RaiseDeselectImageEvent();
        }
    }
}
