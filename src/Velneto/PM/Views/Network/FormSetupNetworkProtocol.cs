/*
 * When the kiosk view is activated, the form notifies its controller and then starts the Windows
 * network connections control panel. It then looks for that panel's window under either of two
 * titles and brings it to the front, restoring it first if it is minimized. The controller is the
 * base class's Controller, or a lazily created DummyController that does nothing when there is
 * none in debug mode. The form shows only a large database-keyed picture box and hides the
 * platform button.
 */
namespace Velneto.PM.Views.Network
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Velneto.PM.AppObjects;
    using Velneto.PM.GUIComponents;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Logging;
    using Microsoft.ApplicationBlocks.UIProcess;

    /// <summary>
    /// Summary description for FormSetupNetworkProtocol.
    /// </summary>
    public class FormSetupNetworkProtocol : SetupKioskFormBase, IKioskViewTransition
    {
        // Constants.
        private const int SW_RESTORE = 9;

        // Window To Nonmodally Control
        #region FormEvents

        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName); 

        /// <summary>
        /// IsIconic reports whether the found window is minimized, which decides whether it must be
        /// restored before it is raised.
        /// </summary>
        [DllImport("user32.dll")] 
        private static extern bool IsIconic(IntPtr hWnd); 
        /// <summary>
        /// ShowWindowAsync posts the show command without waiting for the target window's thread,
        /// so a slow control panel does not hold up the kiosk UI thread.
        /// </summary>
        [DllImport("user32.dll")] 
        private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow); 
        [DllImport("user32.dll")] 
        private static extern bool SetForegroundWindow(IntPtr hWnd); 

        #endregion

        #region Private Members
        private LoggingHelper _logger;
        /// <summary>
        /// Cached so that repeated activations in debug mode reuse one dummy instead of creating a
        /// new one each time.
        /// </summary>
        private DummyController _dummy;
       
                 
        private TextPictureBox widePlatform;
        private System.ComponentModel.Container components = null;

       
        /// <summary>
        /// The controller this form talks to: a DummyController only when there is no real
        /// controller and DebugMode is on, otherwise the base Controller.
        /// </summary>
        private IController MyController
        {
            get
            {
                if ( (Controller == null) && (DebugMode) )
                {
                    if ( _dummy == null )
                    {
                        _dummy = new DummyController( null );
                    }
                    return _dummy as IController;
                }
                else
                {
                    // The assigned controller must implement this form's nested IController, since
                    // the as cast yields null otherwise and KioskViewActivated then has nothing to
                    // call.
                    return Controller as IController;
                }
            }
        }
        #endregion


        #region Constructor
        public FormSetupNetworkProtocol( ViewSettings viewSettings ) : base( viewSettings )
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Created after InitializeComponent, so designer setup runs before the logger exists.
            _logger = new LoggingHelper("FormSetupNetworkProtocol");
           
        }
        #endregion

       

       

        #region Cleanup

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then always lets the base
        /// class release its own resources.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region private method
        /// <summary>
        /// Opens the network connections panel and tries to raise its window; any exception from
        /// starting the process or from the Win32 calls is dropped, so activation carries on
        /// regardless.
        /// </summary>
        private void PopupNetworkPropertyPage()
        {
            try
            {
                // Process.Start returns without waiting for the panel to open, so the window may
                // not exist yet when FindWindow runs just below; in that case the handle stays
                // zero and nothing is raised.
                System.Diagnostics.Process.Start("c:\\winnt\\system32\\control.exe", "C:\\WINNT\\system32\\ncpa.cpl");
                System.IntPtr hwnd; 

                // With a null class name, FindWindow matches any top-level window whose title is
                // exactly this text; the second title is tried only when the first finds nothing.
                hwnd = FindWindow(null, "Network and Dial-up Connections");

                if (hwnd == IntPtr.Zero)
                {
                    hwnd = FindWindow(null, "Network Connections");
                }

                // The restore and foreground steps run only when one of the two titles matched a
                // window.
                if (hwnd != IntPtr.Zero) 
                { 
                    if (IsIconic(hwnd)) 
                    { 
                        // Restore window if minimized. 
                        // SW_RESTORE is defined as 0x09 in winuser.h. 
                        ShowWindowAsync(hwnd, SW_RESTORE); 
                    } 

                    // Set our application as the foreground window. 
                    SetForegroundWindow(hwnd); 
                }
            }
            catch (Exception)
            {

            }


        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.widePlatform = new Velneto.RetailPlatform.Gui.WinForm.TextPictureBox();
            this.SuspendLayout();
            // 
            // widePlatform
            // 
            this.widePlatform.DatabaseKey = "Common.WidePlatform";
            this.widePlatform.Location = new System.Drawing.Point(5, 82);
            this.widePlatform.Name = "widePlatform";
            this.widePlatform.Size = new System.Drawing.Size(818, 677);
            this.widePlatform.TabIndex = 0;
            this.widePlatform.TabStop = false;
            this.components = new System.ComponentModel.Container();
            // 
            // FormSetupNetworkProtocol
            // 
            this.Controls.Add(this.widePlatform);
            this.MessageTextKey = "FormSetupNetworkProtocol.Message";
            this.Controls.SetChildIndex(this.widePlatform, 0);
            this.Name = "FormSetupNetworkProtocol";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupNetworkProtocol";
            this.ButtonPlatformVisible = false;
            this.ResumeLayout(false);
        }
        #endregion

        #region HandleAction()
        public override void HandleAction()
        {
            base.HandleAction();
        }
        #endregion

        #region VerifyStartOver()
        /// <summary>
        /// Always returns true, so any start-over check in the base class passes for this form.
        /// </summary>
        protected override bool VerifyStartOver()
        {
            return true;
        }
        #endregion

        #region IController
        /// <summary>
        /// Contract the real controller must meet: only an entry notification is required here.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
        }
        #endregion


        #region class DummyController

        /// <summary>
        /// Built with a null navigator; EnteringForm does nothing and ShouldShowForm always accepts
        /// the view.
        /// </summary>
        public class DummyController : KioskFormController, IController
        {
            public DummyController (Navigator navigator): base(navigator)
            {
            }

            public void EnteringForm()
            {
            }

            public ViewChange ShouldShowForm()
            {
                return ViewChange.AcceptShow;                        // default action.
            }


        }
        #endregion

        #region Events
        /// <summary>
        /// The controller is notified first and only then is the network panel opened, each time
        /// the view becomes active.
        /// </summary>
        public void KioskViewActivated()
        {
            MyController.EnteringForm();
            PopupNetworkPropertyPage();
        }
        #endregion
    }
}
