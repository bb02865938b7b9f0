/*
 * Lets setup view and change the fulfillment server location, and run a connection test or kiosk
 * registration against it through the controller behind IController. Each command button copies
 * the text box into the controller, creates a status dialog and hands it to the controller, which
 * fills it. When the command returns, the form redraws the details from the controller. Activation
 * calls EnteringForm and then redraws, and the form's action saves the location before the base
 * action runs.
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.CommonForms
{
    /// <summary>
    /// The photo-gifting routing tier setup screen: the kiosk's K-number and country, the fulfillment server's location
    /// (editable), the store the server knows the kiosk as and the services it routes orders to; Test Connection and
    /// Register run through the controller with the network test dialog, Save keeps the server location.
    /// </summary>
    public class FormSetupRoutingTier : SetupKioskFormBase, IKioskViewTransition
    {
        /// <summary>What the screen asks of its controller (the PM and DPS FormSetupRoutingTierController).</summary>
        public interface IController
        {
            /// <summary>
            /// Called on each activation, before the details are read.
            /// </summary>
            void EnteringForm();
            string ServerLocation { get; set; }
            string KNumber { get; }
            string CountryCode { get; }
            bool IsRegistered { get; }
            string StoreInformation { get; }
            string RegistrationInfo { get; }
            string OrderServiceURL { get; }
            string StorageServiceURL { get; }
            bool StorageServiceURLVisible { get; }
            string ErrorTag { get; }
            bool InErrorState { get; }
            void TestConnection(FormNetworkTestConnectionDialog statusDialog);
            bool BeginRegisterKiosk(FormNetworkTestConnectionDialog statusDialog);
            bool RegisterKiosk(FormNetworkTestConnectionDialog statusDialog);
            void SaveAllData();
        }

        private readonly Label _details = new Label();
        private readonly TextBox _serverLocation = new TextBox();
        private readonly Button _testConnection = new Button();
        private readonly Button _register = new Button();

        public FormSetupRoutingTier()
        {
            Init();
        }

        public FormSetupRoutingTier(ViewSettings viewSettings)
            : base(viewSettings)
        {
            Init();
        }

        /// <summary>
        /// Null when the controller does not implement IController; every entry point returns early
        /// then, and ShowDetails is reached only after that check.
        /// </summary>
        private IController MyController
        {
            get { return Controller as IController; }
        }

        private void Init()
        {
            _serverLocation.Name = "serverLocation";
            _serverLocation.SetBounds(60, 120, 600, 30);
            _details.SetBounds(60, 160, 900, 300);
            _testConnection.Name = "testConnection";
            _testConnection.Text = "Test Connection";
            _testConnection.SetBounds(60, 480, 200, 45);
            // The test hands the dialog to TestConnection, which reports into it.
            _testConnection.Click += delegate { RunWithDialog(delegate(FormNetworkTestConnectionDialog d) { MyController.TestConnection(d); }); };
            _register.Name = "register";
            _register.Text = "Register";
            _register.SetBounds(280, 480, 200, 45);
            _register.Click += delegate
            {
                RunWithDialog(delegate(FormNetworkTestConnectionDialog d)
                {
                    // RegisterKiosk runs only when BeginRegisterKiosk returns true; the form does
                    // not use RegisterKiosk's result.
                    if (MyController.BeginRegisterKiosk(d))
                        MyController.RegisterKiosk(d);
                });
            };
            Controls.AddRange(new Control[] { _serverLocation, _details, _testConnection, _register });
        }

        private delegate void DialogCommand(FormNetworkTestConnectionDialog dialog);

        /// <summary>
        /// The text box is copied to the controller first so the command uses what was typed, and
        /// the dialog shows the controller's value. The dialog is disposed when the command
        /// returns, and the details are then redrawn whatever the command reported.
        /// </summary>
        private void RunWithDialog(DialogCommand command)
        {
            if (MyController == null)
                return;
            MyController.ServerLocation = _serverLocation.Text;
            using (FormNetworkTestConnectionDialog dialog = new FormNetworkTestConnectionDialog())
            {
                dialog.SetFulfillServerLabel("FormSetupRoutingTier.ServerLocation");
                dialog.SetFulfillServerData(MyController.ServerLocation);
                command(dialog);
            }
            ShowDetails();
        }

        private void ShowDetails()
        {
            IController c = MyController;
            _serverLocation.Text = c.ServerLocation;
            // One line each: K-number, country, store, registration, order service URL, then the
            // storage URL, or an empty line when it is hidden.
            _details.Text = string.Join("\n", new string[] {
                c.KNumber, c.CountryCode, c.StoreInformation, c.RegistrationInfo, c.OrderServiceURL,
                c.StorageServiceURLVisible ? c.StorageServiceURL : "" });
            // Red text marks the controller's error state.
            _details.ForeColor = c.InErrorState ? Color.Red : SystemColors.ControlText;
        }

        public void KioskViewActivated()
        {
            if (MyController == null)
                return;
            MyController.EnteringForm();
            ShowDetails();
        }

        /// <summary>
        /// Save path: copies the typed location into the controller before SaveAllData, then lets
        /// the base class finish the action.
        /// </summary>
        public override void HandleAction()
        {
            if (MyController != null)
            {
                MyController.ServerLocation = _serverLocation.Text;
                MyController.SaveAllData();
            }
            base.HandleAction();
        }
    }
}
