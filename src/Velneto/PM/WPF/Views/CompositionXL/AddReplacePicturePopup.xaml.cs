/*
 * Turns three button clicks into three bubbling routed events, so an ancestor element can handle
 * adding a picture, replacing one or closing the popup without holding a reference to this
 * control. Three string dependency properties carry the title and button text tags, each with a
 * dotted default, and can be set from XAML or by binding. Each click handler only raises its
 * matching event; the control keeps no other state.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.PM.WPF.CommonXL;
namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// Interaction logic for AddReplacePicturePopup.xaml
    /// </summary>
    public partial class AddReplacePicturePopup : UserControl
    {
        /// <summary>
        /// Bubbling sends the event from this control up the element tree, so any ancestor can
        /// attach a handler by the registered name.
        /// </summary>
        public static readonly RoutedEvent ReplacePictureEvent = EventManager.RegisterRoutedEvent("ReplacePicture", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AddReplacePicturePopup));
        public static readonly RoutedEvent AddPictureEvent = EventManager.RegisterRoutedEvent("AddPicture", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AddReplacePicturePopup));
        public static readonly RoutedEvent CloseAddReplacePopupEvent = EventManager.RegisterRoutedEvent("CloseAddReplacePopup", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AddReplacePicturePopup));

        /// <summary>
        /// The default holds until a local value, style or binding sets one; the string is stored
        /// as is and not resolved here.
        /// </summary>
        public static readonly DependencyProperty AddReplaceTitleTextTagProperty = DependencyProperty.Register("AddReplaceTitleTextTag", typeof(string), typeof(AddReplacePicturePopup), new PropertyMetadata("FormPhotoBookCompositionXL.AddReplaceDialogText"));
        public static readonly DependencyProperty AddPictureTextTagProperty = DependencyProperty.Register("AddPictureTextTag", typeof(string), typeof(AddReplacePicturePopup), new PropertyMetadata("FormCollageCompositionXL.AddPicture"));
        public static readonly DependencyProperty ReplacePictureTextTagProperty = DependencyProperty.Register("ReplacePictureTextTag", typeof(string), typeof(AddReplacePicturePopup), new PropertyMetadata("FormCollageCompositionXL.ReplacePicture"));
        
        public event RoutedEventHandler ReplacePicture
        {
            // Handlers go into the element's routed-event store rather than a delegate field, so
            // += and XAML attributes both work.
            add { AddHandler(ReplacePictureEvent, value); }
            remove { RemoveHandler(ReplacePictureEvent, value); }
        }

        protected void RaiseReplacePictureEvent()
        {
            // RaiseEvent sets Source to this control; a handler that marks the args Handled stops
            // further bubbling.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(AddReplacePicturePopup.ReplacePictureEvent);
            RaiseEvent(newEventArgs);
        }

        public event RoutedEventHandler AddPicture
        {
            add { AddHandler(AddPictureEvent, value); }
            remove { RemoveHandler(AddPictureEvent, value); }
        }

        protected void RaiseAddPictureEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(AddReplacePicturePopup.AddPictureEvent);
            RaiseEvent(newEventArgs);
        }

        public event RoutedEventHandler CloseAddReplacePopup
        {
            add { AddHandler(CloseAddReplacePopupEvent, value); }
            remove { RemoveHandler(CloseAddReplacePopupEvent, value); }
        }

        protected void RaiseCloseAddReplacePopupEvent()
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(AddReplacePicturePopup.CloseAddReplacePopupEvent);
            RaiseEvent(newEventArgs);
        }

        public string AddReplaceTitleTextTag
        {
            // Bindings and XAML set the dependency property directly and skip this accessor, so it
            // must do nothing beyond GetValue and SetValue.
            get { return (string)GetValue(AddReplaceTitleTextTagProperty); }
            set { SetValue(AddReplaceTitleTextTagProperty, value); }
        }

        public string AddPictureTextTag
        {
            get { return (string)GetValue(AddPictureTextTagProperty); }
            set { SetValue(AddPictureTextTagProperty, value); }
        }

        public string ReplacePictureTextTag
        {
            get { return (string)GetValue(ReplacePictureTextTagProperty); }
            set { SetValue(ReplacePictureTextTagProperty, value); }
        }

        public AddReplacePicturePopup()
        {
            // Loads the XAML and wires the click handlers below; without it the buttons raise
            // nothing.
            InitializeComponent();
        }
        private void ReplacePictureButton_Click(object sender, RoutedEventArgs e)
        {
            RaiseReplacePictureEvent();
        }

        private void AddPictureButton_Click(object sender, RoutedEventArgs e)
        {
            RaiseAddPictureEvent();
        }

        private void CloseAddReplacePopup_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is hidden here; the popup stays visible unless a handler up the tree closes
            // it.
            RaiseCloseAddReplacePopupEvent();
        }
    }
}
