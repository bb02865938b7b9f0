/*
 * Hosts WPF content in a Windows Forms kiosk form through an ElementHost placed below a 90 px
 * strip of the 1920×1080 form. The content is a grid with two list boxes: all pictures on the left
 * and the picked ones in a 400 px column on the right, both bound by name to the controller's
 * Pictures and SelectedSet. On activation the controller becomes the grid's data context, the
 * warning handler is attached and EnteringForm fills both collections. On removal the handler is
 * detached. A tap in the left list is passed to SelectPicture.
 */
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Forms.Integration;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary>
    /// The XL common image selection screen: the pictures of the current input source collection, and beside them the
    /// ones picked (the selected set). Touching a picture picks it or takes it back; Continue goes on with the picked ones.
    /// Its controller (FormCommonImageSelectionController) is the data context of the hosted WPF content.
    /// </summary>
    public class FormCommonImageSelection : WpfKpkFormBaseXL, IKioskViewTransition
    {
        /// <summary>
        /// The controller of the screen, as the view drives it
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            void SelectPicture(IInputSource picture);
            event ShowNoPictureSelectedWarningEventHandler ShowNoPictureSelectedWarning;
        }

        private ElementHost _elementHost;
        private ListBox _pictures;
        private ListBox _selectedSet;
        private Grid _container;

        public FormCommonImageSelection(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
        }

        private IController MyController
        {
            get { return Controller as IController; }
        }

        private void InitializeComponent()
        {
            _pictures = new ListBox();
            _pictures.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Pictures"));
            _pictures.DisplayMemberPath = "Source.OriginalFileName";
            _pictures.SelectionChanged += Pictures_SelectionChanged;
            _selectedSet = new ListBox();
            _selectedSet.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("SelectedSet"));
            _selectedSet.DisplayMemberPath = "Source.OriginalFileName";
            _container = new Grid();
            _container.ColumnDefinitions.Add(new ColumnDefinition());
            _container.ColumnDefinitions.Add(new ColumnDefinition { Width = new System.Windows.GridLength(400) });
            Grid.SetColumn(_selectedSet, 1);
            _container.Children.Add(_pictures);
            _container.Children.Add(_selectedSet);

            _elementHost = new ElementHost();
            _elementHost.Location = new System.Drawing.Point(0, 90);
            _elementHost.Size = new System.Drawing.Size(1920, 990);
            _elementHost.Child = _container;
            SuspendLayout();
            ClientSize = new System.Drawing.Size(1920, 1080);
            Controls.Add(_elementHost);
            Name = "FormCommonImageSelection";
            ResumeLayout(false);
        }

        public override void KioskViewActivated()
        {
            IController controller = MyController;
            // The "Pictures" and "SelectedSet" bindings resolve against this data context, so both
            // lists stay empty until it is set here.
            _container.DataContext = controller;
            controller.ShowNoPictureSelectedWarning += Controller_ShowNoPictureSelectedWarning;
            controller.EnteringForm();
            base.KioskViewActivated();
        }

        public override void KioskViewRemoved()
        {
            IController controller = MyController;
            // Removal checks for a controller that is not an IController, where the cast yields
            // null.
            if (controller != null)
            {
                controller.ShowNoPictureSelectedWarning -= Controller_ShowNoPictureSelectedWarning;
            }
            base.KioskViewRemoved();
        }

        // a touched picture is picked, or taken back when it was picked
        private void Pictures_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            IInputSource picture = _pictures.SelectedItem as IInputSource;
            if (picture != null)
            {
                MyController.SelectPicture(picture);
                // Clearing the selection lets the same picture be tapped again to take it back.
                // The clear raises SelectionChanged once more with no selected item, and the null
                // check above skips that call.
                _pictures.SelectedItem = null;
            }
        }

        private void Controller_ShowNoPictureSelectedWarning()
        {
            KioskMessageWindowXL msg = new KioskMessageWindowXL();
            msg.DataContext = new MessageBoxModel
            {
                ContentText = MediaSupport.Instance.GetTextString("FormBatchSelectTN.NoPicturesWarning"),
                Type = MessageWindowType.Ok
            };
            // Blocks until the customer closes the message.
            msg.ShowDialog();
        }

        protected override void DisposeElementHostControls()
        {
            if (_elementHost != null)
            {
                // The WPF content is detached before the host is disposed. Nulling the field makes
                // a second call do nothing.
                _elementHost.Child = null;
                _elementHost.Dispose();
                _elementHost = null;
            }
        }
    }
}
