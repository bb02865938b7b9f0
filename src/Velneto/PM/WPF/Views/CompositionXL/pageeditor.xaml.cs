/*
 * Hosts a photo book page editor and turns any press on its layout or composition editor into a
 * bubbling PageTapped routed event, and a delete click into a bubbling DeletePage event, so
 * ancestor elements can react without holding a reference to the page. Mouse handlers are attached
 * in the constructor, removed and attached again on every Loaded, and detached on Unloaded. Loaded
 * also shifts the text cutout offset to suit the view model's product size.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using System.Windows.Threading;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Interaction logic for PageEditor.xaml
    /// </summary>
    public partial class PageEditor : UserControl
    {
        // Declare the events
        public static readonly RoutedEvent PageTappedEvent =
            EventManager.RegisterRoutedEvent("PageTapped", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PageEditor));

        /// <summary>
        /// Bubbles like PageTapped, so a container of several pages can handle one DeletePage
        /// handler and use the event source to see which page asked.
        /// </summary>
        public static readonly RoutedEvent DeletePageEvent =
            EventManager.RegisterRoutedEvent("DeletePage", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PageEditor));

        public PageEditor()
        {
            InitializeComponent();

            // PreviewMouseDown tunnels from the outside in, so this handler runs before the child
            // controls and still fires if a child marks the press handled.
            WPFVisualLayout.PreviewMouseDown += WPFVisualLayout_PreviewMouseDown;// - For touch screen input.

            WPFImaCompositionEditor.PreviewMouseDown += WPFVisualLayout_PreviewMouseDown;

            this.Loaded += PageEditor_Loaded;
            this.Unloaded += PageEditor_Unloaded;
        }


        /// <summary>
        /// Loaded can fire again after each Unloaded, so the handlers are restored here.
        /// </summary>
        void PageEditor_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing before adding leaves exactly one subscription per element, whether or not
            // the constructor's subscription is still attached, so one press raises PageTapped
            // only once.
            WPFVisualLayout.PreviewMouseDown -= WPFVisualLayout_PreviewMouseDown;
            WPFVisualLayout.PreviewMouseDown += WPFVisualLayout_PreviewMouseDown; // - For touch screen input.
            WPFImaCompositionEditor.PreviewMouseDown -= WPFVisualLayout_PreviewMouseDown;
            WPFImaCompositionEditor.PreviewMouseDown += WPFVisualLayout_PreviewMouseDown;

            // Offsets are set only for the listed sizes; any other size, or a DataContext of
            // another type, leaves the translate as it was.
            if (this.DataContext is IPhotoBookPageViewModel)
            {
                IPhotoBookPageViewModel vm = this.DataContext as IPhotoBookPageViewModel;
                // Must align the bottom edge of the text cutout to the number panels on each of these page sizes
                if (vm.ProductSize.Width == 6 && vm.ProductSize.Height == 8)
                {
                    // For a 6x8 product the cutout is moved 75 units up, since a negative Y
                    // translate moves content upward.
                    this.CutoutTextTranslate.Y = -75;
                }
                else if (vm.ProductSize.Width == 8 && vm.ProductSize.Height == 10)
                {
                    this.CutoutTextTranslate.Y = 10;
                }
                else if (vm.ProductSize.Width == 8 && vm.ProductSize.Height == 12)
                {
                    this.CutoutTextTranslate.Y = -110;
                }
                else if (vm.ProductSize.Width == 12 && vm.ProductSize.Height == 8)
                {
                    // Realign the text cutout position for duplex 12x8 photobook
                    if (vm.IsDuplex)
                    {
                        this.CutoutTextTranslate.X = -12;
                        this.CutoutTextTranslate.Y = 5;
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors Loaded so a detached editor stops raising PageTapped.
        /// </summary>
        void PageEditor_Unloaded(object sender, RoutedEventArgs e)
        {
            WPFVisualLayout.PreviewMouseDown -= WPFVisualLayout_PreviewMouseDown; // - For touch screen input.

            WPFVisualLayout.PreviewTouchDown -= WPFVisualLayout_PreviewTouchDown;

            WPFImaCompositionEditor.PreviewMouseDown -= WPFVisualLayout_PreviewMouseDown; // - For touch screen input.
            WPFImaCompositionEditor.PreviewTouchDown -= WPFVisualLayout_PreviewTouchDown;
        }

        private void WPFVisualLayout_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            RaisePageTappedEvent();
        }

        void WPFVisualLayout_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            RaisePageTappedEvent();
        }

        private void DeletePage_Click(object sender, RoutedEventArgs e)
        {
            RaiseDeletePageEvent();
        }

        /// <summary>
        /// Uses the routed event store instead of a delegate field, so handlers can also be
        /// attached on any ancestor element.
        /// </summary>
        public event RoutedEventHandler PageTapped
        {
            add { AddHandler(PageTappedEvent, value); }
            remove { RemoveHandler(PageTappedEvent, value); }
        }

        /// <summary>
        /// The args carry no data beyond the source element, which is this editor.
        /// </summary>
        protected void RaisePageTappedEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(PageTappedEvent);
            RaiseEvent(newEventArgs);
        }

        public event RoutedEventHandler DeletePage
        {
            add { AddHandler(DeletePageEvent, value); }
            remove { RemoveHandler(DeletePageEvent, value); }
        }

        /// <summary>
        /// Raised from the delete click handler.
        /// </summary>
        protected void RaiseDeletePageEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(DeletePageEvent);
            RaiseEvent(newEventArgs);
        }
    }
}
