/*
 * Shows a WPF mobile-input button container inside a WinForms kiosk form and routes the choice
 * through a controller cast from Controller. Initialization passes the view settings to the
 * controller and always defers to the base view. On activation the container is bound to the
 * controller and the screen title is taken from it. An already tethered session stops there, a
 * null or empty button list shows a start-over dialog, a single button is launched directly, and
 * several buttons either continue through a skip-to-thumbs device or show the form. The host is
 * released in Dispose rather than in DisposeElementHostControls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using Velneto.PM.AppObjects;
using Velneto.MITETEC.Helpers;
using Velneto.PM.WPF.Models;
using Velneto.PM.GUIComponents;
using Velneto.PM.DeviceControllers;

namespace Velneto.PM.Views.Input
{
    public class FormMobileInputSelectXL : WpfKpkFormBaseXL, IKioskViewTransition, IKioskViewTransition3
    {
        /// <summary>
        /// Built anew whenever activation finds no buttons, and disposed only when the dialog's
        /// theAction is "Action".
        /// </summary>
        protected InfoDialogXL _noInputDevice = null;

        #region Declarations
        // <summary>
        // Required designer variable.
        // </summary>

        private System.ComponentModel.Container components = null;

        public FormMobileInputSelectXL()
        {
            InitializeComponent();
        }

        public FormMobileInputSelectXL(ViewSettings settings)
            : base(settings)
        {
            _viewSettings = settings;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        #endregion

        #region Dispose Logic
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // There is no dummy controller here, so with no controller set, or one not
                // implementing IController, Cleanup is skipped.
                if (MyController != null)
                {
                    MyController.Cleanup();
                }
                // Be sure to clean up so we do not keep getting notification of changes in
                // input devices after this form is disposed.
                if (_elementHost != null)
                {
                    // The host is disposed here because DisposeElementHostControls does nothing in
                    // this form; clearing both fields drops the references to the WPF content.
                    _elementHost.Dispose();
                    _elementHost = null;
                    _mobileInputButtonSelectContainer = null;
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Controller

        public interface IController
        {
            void EnteringForm();
            void SetOneInput(bool onlyoneinput);
            void DisplayingForm();
            void KioskViewRemoved();
            void Cleanup();
            bool HandleStartOver();

            List<object> ButtonCollection { get; }
            ViewSettings ViewSettings { set; }
            bool PermissionToNavigate { get; }
            string ScreenTitleTextKey { get; }
            bool AlreadyTethered { get; set; }
        }

        /// <summary>
        /// Null when no controller is set or when it does not implement IController.
        /// </summary>
        private IController MyController
        {
            get
            {
                return Controller as IController;
            }
        }

        /// <summary>
        /// Same placement as the selection form: 1920 by 990 below a 90-pixel top band, holding the
        /// mobile button container.
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.RpElementHost _elementHost;
        private MobileInputButtonSelectContainer _mobileInputButtonSelectContainer;
        private ViewSettings _viewSettings;

        #endregion
        #region Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            _elementHost = new RetailPlatform.Gui.WinForm.RpElementHost();
            _mobileInputButtonSelectContainer = new MobileInputButtonSelectContainer();
            this.SuspendLayout();
            // 
            // _elementHost
            // 
            this._elementHost.Location = new System.Drawing.Point(0, 90);
            this._elementHost.Name = "_elementHost";
            this._elementHost.Size = new System.Drawing.Size(1920, 990);
            this._elementHost.TabIndex = 8;
            this._elementHost.Text = "_elementHost";
            this._elementHost.Child = this._mobileInputButtonSelectContainer; 
            // 
            // FormInputSelectXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = true;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this._elementHost);
            this.Name = "FormInputSelectXL";
            this.Controls.SetChildIndex(this._elementHost, 0);
            this.ResumeLayout(false);

        }
        #endregion

        public override ViewChange InitializeKioskFormView()
        {
            // Settings go to the controller before the base view initializes; unlike the selection
            // form, this step is never bypassed.
            MyController.ViewSettings = _viewSettings;
            ViewChange retValue = base.InitializeKioskFormView();
            return (retValue);
        }

        public override void KioskViewRemoved()
        {
            MyController.KioskViewRemoved();
        }

        public override void KioskViewActivated()
        {
            _mobileInputButtonSelectContainer.DataContext = MyController;

            MyController.EnteringForm();

            // The title key is read before the tether check, so it is applied even when activation
            // stops early.
            ScreenTitleTextKey = MyController.ScreenTitleTextKey;
            List<object> buttons = MyController.ButtonCollection;
            // When the controller reports an existing tether, no dialog, skip-ahead or launch
            // happens and the bound container is left as it stands.
            if (MyController.AlreadyTethered)
            {
                return;
            }
            // A null list is treated here like an empty one and leads to the start-over dialog.
            if (buttons == null || buttons.Count == 0)
            {
                buttons = null;  //no input devices
                _noInputDevice = new InfoDialogXL();
                _noInputDevice.SetLabelText("FormInputSelect.NoInputDevicesFound");//this appears to be the '.NoInputDevices.' from the resource file.
                _noInputDevice.SetActionText("START_OVER_YES");
                _noInputDevice.ShowCancelButton(false);
                _noInputDevice.BringToFront();
                _noInputDevice.ShowDialog(this);
                if (_noInputDevice != null && _noInputDevice.theAction.Equals("Action"))
                {
                    _noInputDevice.SendToBack();
                    _noInputDevice.Dispose();
                    MyController.HandleStartOver();
                    return;
                }
            }
            else
            {
                // Handle SkipToThumbs
                if (buttons.Count > 1)
                {
                    // Picks the first button whose controller has skip-to-thumbs enabled; if there
                    // is none, the form is displayed so the user can choose.
                    var deviceInput = FindSkipToThumbsDevice(buttons);

                    if (deviceInput == null)
                    {
                        MyController.DisplayingForm();
                    }
                    else
                    {
                        MyController.SetOneInput(true);
                        ((ISkipToThumbsControl)deviceInput.ButtonController).HandleSkipToThumbsContinuation();
                    }
                }
                else if (buttons.Count <= 1)  //1 input device
                {
                    MyController.SetOneInput(true); //only one input device! so run throught the conveyor quickly...
                    // Only a single button reaches here, since null and empty lists were handled
                    // above.
                    WorkflowButtonViewModel button = buttons[0] as WorkflowButtonViewModel;
                    if (button != null)
                    {
                        if (button.ButtonController is ILaunchUIP)
                        {
                            ((ILaunchUIP)button.ButtonController).LaunchUIP();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first WorkflowButtonViewModel in list order with skip-to-thumbs enabled, or
        /// null; entries of other types are skipped.
        /// </summary>
        private WorkflowButtonViewModel FindSkipToThumbsDevice(List<object> buttons)
        {
            WorkflowButtonViewModel found = null;
            foreach (var buttonTag in buttons)
            {
                WorkflowButtonViewModel button = buttonTag as WorkflowButtonViewModel;
                if (button != null)
                {
                    if (button.ButtonController is ISkipToThumbsControl && ((ISkipToThumbsControl)button.ButtonController).SkipToThumbsEnabled)
                    {
                        found = button;
                        break;
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Left empty so the base teardown step does nothing here; the element host is disposed in
        /// Dispose instead.
        /// </summary>
        protected override void DisposeElementHostControls()
        {
        }
    }
}
