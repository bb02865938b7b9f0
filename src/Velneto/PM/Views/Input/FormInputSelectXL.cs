/*
 * Hosts a WPF button container inside a WinForms kiosk form and drives an input-device selection
 * step through a controller reached via MyController. When the view is initialized, the controller
 * receives the view settings and can have the step bypassed. When the view is activated, the
 * container is bound to the controller and the controller's button list decides the path. A null
 * list hands straight back to the controller, an empty list shows a start-over dialog, one button
 * launches its device, and several buttons either continue through a skip-to-thumbs device or show
 * the form. A transparent label over the host forwards clicks to the controller's service action.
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
using Velneto.PM.GUIComponents;
using System.Windows.Forms.Integration;
using Velneto.MITETEC.Helpers;
using System.Windows;
using Velneto.PM.DeviceControllers;
using Velneto.PM.WPF.Models;

namespace Velneto.PM.Views.Input
{
	public class FormInputSelectXL : WpfKpkFormBaseXL, IKioskViewTransition, IKioskViewTransition3
	{
        #region Private Fields
        // <summary>
        // Required designer variable.
        // </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Placed at y 90 with size 1920 by 990, so it fills the 1920 by 1080 client area below a
        /// 90-pixel top band; its child is the button container.
        /// </summary>
        private ElementHost _elementHost;
        private WorkflowButtonSelectContainer _workflowButtonSelectContainer;
        /// <summary>
        /// Created anew on each activation that finds an empty button list, and disposed only when
        /// the dialog reports the "Action" choice.
        /// </summary>
        protected InfoDialogXL _noInputDevice = null;
        /// <summary>
        /// Created lazily by MyController the first time it is needed in debug mode, and reused
        /// afterwards.
        /// </summary>
        private DummyController _dummy;
        private RetailPlatform.Gui.WinForm.TransparentLabel serviceClickLabel;
        private ViewSettings _viewSettings;
        #endregion

        public FormInputSelectXL()
		{
			InitializeComponent();
		}

        public FormInputSelectXL(ViewSettings settings)
            : base(settings)
        {
            _viewSettings = settings;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #region IDisposable
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>


		protected override void Dispose( bool disposing )
		{
			// Managed parts are released only on explicit disposal; Cleanup goes to whatever
			// MyController yields, which in debug mode with no controller is the do-nothing dummy.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				if ( MyController != null )
				{
					MyController.Cleanup ();
				}
				// Be sure to clean up so we do not keep getting notification of changes in
				// input devices after this form is disposed.
			}
			base.Dispose( disposing );
		}

        #endregion

        #region Controller

        /// <summary>
        /// The calls this form makes on its controller; the controller must implement this
        /// interface, since MyController obtains it by a cast.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            void SetOneInput(bool onlyoneinput);
            void NavNoInputs();
            void DisplayingForm();
            void KioskViewRemoved();
            void Cleanup();
            bool HandleStartOver();
            void ServiceButtonClick();

            List<object> ButtonCollection { get;  }
            ViewSettings ViewSettings {  set; }
            bool PermissionToNavigate {  get; }
            bool ShouldShowForm();
        }
        /// <summary>
        /// Yields the real controller cast to IController, which is null if no controller is set or
        /// it does not implement the interface; the dummy is supplied only when no controller
        /// exists and DebugMode is on.
        /// </summary>
        private IController MyController
        {
            get
            {
                if (Controller == null && this.DebugMode)
                {
                    if (_dummy == null)
                        _dummy = new DummyController(null);
                    return _dummy;
                }

                return Controller as IController;
            }
        }

        /// <summary>
        /// A controller whose members do nothing: it always permits navigation, always asks for the
        /// form to be shown and returns no button list, so activation with it takes the null-list
        /// path and calls the empty SetOneInput and NavNoInputs.
        /// </summary>
        public class DummyController : KioskFormController, IController
        {
            public DummyController(Navigator navigator) : base(navigator)
            { }

            public void EnteringForm() { }
            public void SetOneInput(bool onlyoneinput) { }
            public void NavNoInputs() { }
            public bool RefreshOnShow { get { return true; }}
            public void DisplayingForm() { }
            public void KioskViewRemoved() { }

            public void Cleanup() { }

            public ViewSettings ViewSettings { set { } }

            public bool PermissionToNavigate { get { return true; } }


            public List<object> ButtonCollection { get { return null; }}

            public bool ShouldShowForm() { return true; }
            public void ServiceButtonClick() { }
        }

        #endregion

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._elementHost = new ElementHost();
            this._workflowButtonSelectContainer = new WorkflowButtonSelectContainer();
            this.serviceClickLabel = new TransparentLabel();
            this.SuspendLayout();
            // 
            // _elementHost
            // 
            this._elementHost.Location = new System.Drawing.Point(0, 90);
            this._elementHost.Name = "_elementHost";
            this._elementHost.Size = new System.Drawing.Size(1920, 990);
            this._elementHost.TabIndex = 8;
            this._elementHost.Text = "_elementHost";
            this._elementHost.Child = _workflowButtonSelectContainer;
            // 
            // serviceClickLabel
            // 
            this.serviceClickLabel.AutoSize = true;
            this.serviceClickLabel.Location = new System.Drawing.Point(1, 91);
            this.serviceClickLabel.Name = "serviceClickLabel";
            this.serviceClickLabel.MinimumSize = new System.Drawing.Size(50, 35);
            this.serviceClickLabel.TabIndex = 9;
            this.serviceClickLabel.Text = "   ";
            this.serviceClickLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.serviceClickLabel.TextOpacity = 255;
            this.serviceClickLabel.TextColorKey = null;
            this.serviceClickLabel.Click += new System.EventHandler(this.serviceButtonClick);
            // 
            // FormInputSelectXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.serviceClickLabel);
            this.Controls.Add(this._elementHost);
            this.Name = "FormInputSelectXL";
            this.Controls.SetChildIndex(this._elementHost, 0);
            this.Controls.SetChildIndex(this.serviceClickLabel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// The transparent label sits at the host's top-left corner and is moved to the front of
        /// the z-order in InitializeComponent, so clicks there reach the controller's service
        /// action.
        /// </summary>
        private void serviceButtonClick(object sender, EventArgs e)
        {
            MyController.ServiceButtonClick();
        }

        public override ViewChange InitializeKioskFormView()
        {
            // The settings are handed over before ShouldShowForm is asked, so the controller has
            // them for that decision; when it declines, Bypass is returned and the base
            // initialization is skipped.
            MyController.ViewSettings = _viewSettings;
            if (MyController.ShouldShowForm())
            {
                return base.InitializeKioskFormView();
            }
            else
            {
                return ViewChange.Bypass;
            }
        }

        public override void KioskViewRemoved()
        {
            MyController.KioskViewRemoved();
        }

        public override void KioskViewActivated()
        {
            // Binding the container to the controller lets the WPF container's bindings resolve
            // against the controller's properties.
            _workflowButtonSelectContainer.DataContext = MyController;

            MyController.EnteringForm();

            var buttons = MyController.ButtonCollection;

            // A null list means no buttons are shown: the controller is told a single input
            // applies and NavNoInputs is called.
            if (buttons == null)
            {
                MyController.SetOneInput(true);
                MyController.NavNoInputs();
                return;
            }

            if (buttons.Count == 0)
            {
                buttons = null;  //no input devices
                _noInputDevice = new InfoDialogXL();
                _noInputDevice.SetLabelText("FormInputSelect.NoInputDevicesFound");//this appears to be the '.NoInputDevices.' from the resource file.
                _noInputDevice.SetActionText("START_OVER_YES");
                _noInputDevice.ShowCancelButton(false);
                _noInputDevice.BringToFront();
                _noInputDevice.ShowDialog(this);
                // If the dialog's theAction is "Action", the dialog is disposed and the controller
                // starts over; otherwise the method ends with the form left as it is.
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
                if(buttons.Count > 1)
                {
                    // With several buttons, the first one whose controller enables skip-to-thumbs
                    // wins: for buttons A (skip off), B (skip on) and C (skip on), B is chosen,
                    // the controller is told there is one input, and B's controller continues
                    // without the form being displayed.
                    var deviceInput = FindSkipToThumbsDevice(buttons);
                    
                    if (deviceInput == null)
                    {
                        MyController.DisplayingForm();
                    }
                    else
                    {
                        MyController.SetOneInput(true); //only one input device! so run throught the conveyor quickly...
                        ((ISkipToThumbsControl)deviceInput.ButtonController).HandleSkipToThumbsContinuation();
                    }
                }
                else if (buttons.Count <= 1)  //1 input device
                {
                    // Only exactly one button reaches here, since an empty list was handled above;
                    // that button is launched directly if its controller implements ILaunchUIP,
                    // and otherwise nothing further happens.
                    MyController.SetOneInput(true); //only one input device! so run throught the conveyor quickly...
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
        /// Scans in list order, skips entries that are not WorkflowButtonViewModel, and returns
        /// null when none qualifies.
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

        protected override void DisposeElementHostControls()
        {
            try
            {
                if (_elementHost != null)
                {
                    var frameworkElement = _elementHost.Child as FrameworkElement;
                    if (frameworkElement != null)
                    {
                        // The handler is rebuilt by name as a delegate bound to the host;
                        // delegates compare equal by target and method, so the removal detaches
                        // the host's own handler from the child before the child is cleared.
                        SizeChangedEventHandler sizeChangedHandler = (SizeChangedEventHandler)Delegate.CreateDelegate(typeof(SizeChangedEventHandler), _elementHost,
                                                                                                                  "childFrameworkElement_SizeChanged");
                        frameworkElement.SizeChanged -= sizeChangedHandler;
                    }
                    // The child is detached before the host is disposed, and both fields are
                    // nulled so later calls find nothing to release.
                    _elementHost.Child = null;
                    _elementHost.Dispose();
                    _elementHost.Parent = null;
                    _elementHost = null;
                }
                _workflowButtonSelectContainer = null;
                
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, so the caller's teardown goes on.
                LoggingHelper logger = new RetailPlatform.Logging.LoggingHelper("FormInputSelectionXL");
                logger.LogErr("Error disposing ElementHost and associated controls: " + ex.Message);
            }
        }
    }
}
