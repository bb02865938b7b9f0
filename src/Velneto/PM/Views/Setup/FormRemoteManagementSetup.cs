/*
 * Kiosk setup screen that lays out fields and image buttons for a server ID, a port number and a
 * store location, with label texts looked up by database keys. When the view is activated it calls
 * EnteringForm on its controller, reached through MyController. If no controller is attached and
 * DebugMode is on, MyController falls back to a DummyController it creates once. The form also
 * tells the host to show the action button with a done graphic and a save text key. Previous,
 * timeout and start-over handling are passed straight to the base form.
 */
using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.Views.Setup;
using System.Drawing;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Setup
{
    /// <summary>
    /// This form allow user to change Remote Management Information.
    /// </summary>
    public class FormRemoteManagementSetup : SetupKioskFormBase, 
                                             IKioskViewTransition,
                                             IKioskActionSettings
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Logger named after this form, created in the constructor.
        /// </summary>
        private LoggingHelper _logger;
        private TransparentLabel serverIDlabel;
        private TextField serverIDfield;
        private TextField portNumberfield;
        private TransparentLabel portNumberlabel;
        private TextField storeLocationfield;
        private TransparentLabel storeLocationlabel;
        private ImageButton changeServerIDbutton;
        private ImageButton changePortNumberbutton;
        private ImageButton verifyLocationbutton;
        private ImageButton testServerbutton;
        private ImageButton licenseKioskbutton;
        private TransparentLabel testServerlabel;
        private TransparentLabel licenseKiosklabel;
        private TransparentLabel verifyLocationlabel;
        private ImageButton Savebutton;


        /// <summary>
        /// Filled by MyController on first use in debug mode and then reused, so EnteringForm
        /// always goes to the same object.
        /// </summary>
        private DummyController _dummy = null;

        /// <summary>
        /// Every controller call from this form goes through this property, not through Controller
        /// directly.
        /// </summary>
        private IController MyController
        {
            get
            {
                // The fallback is used only when both conditions hold: no controller is attached
                // and DebugMode is on.
                if ((this.Controller == null) && DebugMode)
                {
                    if (this._dummy == null)
                    {
                        // The navigator is null because this controller is never used for
                        // navigation here.
                        this._dummy = new DummyController(null);
                    }
                    return this._dummy;
                }
                // The "as" cast gives null when Controller does not implement IController, and
                // also when Controller is null outside debug mode.
                return (this.Controller as IController);
            }
        }

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public FormRemoteManagementSetup(ViewSettings viewSettings)
            : base(viewSettings)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Set after InitializeComponent, so no designer code can use the logger.
            _logger = new LoggingHelper("FormRemoteManagementSetup");
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on the explicit disposing path, not from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Always runs, so the base form cleans up on both paths.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.serverIDlabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.serverIDfield = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.portNumberfield = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.portNumberlabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.storeLocationfield = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.storeLocationlabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.changeServerIDbutton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.changePortNumberbutton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.verifyLocationbutton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.testServerbutton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.licenseKioskbutton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.testServerlabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.licenseKiosklabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.verifyLocationlabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.Savebutton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SuspendLayout();
            // 
            // serverIDlabel
            // 
            this.serverIDlabel.DatabaseKey = "FormRemoteManagementSetup.serverID";
            this.serverIDlabel.Font = new System.Drawing.Font("Arial", 10F);
            this.serverIDlabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Content;
            this.serverIDlabel.ForeColor = System.Drawing.Color.Black;
            this.serverIDlabel.Location = new System.Drawing.Point(32, 104);
            this.serverIDlabel.Name = "serverIDlabel";
            this.serverIDlabel.Size = new System.Drawing.Size(160, 24);
            this.serverIDlabel.TabIndex = 7;
            this.serverIDlabel.Text = "transparentLabel1";
            this.serverIDlabel.TextAlignLocked = false;
            this.serverIDlabel.TextDatabaseKey = "FormRemoteManagementSetup.serverID";
            this.serverIDlabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Content;
            this.serverIDlabel.TextMargin = 0;
            this.serverIDlabel.TextOpacity = 255;
            this.serverIDlabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.serverIDlabel.TextUseParentText = true;
            this.serverIDlabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // serverIDfield
            // 
            this.serverIDfield.DatabaseKey = "BORDER_PANEL_FRIENDLY";
            this.serverIDfield.ForeColor = System.Drawing.Color.Black;
            this.serverIDfield.Location = new System.Drawing.Point(32, 128);
            this.serverIDfield.Name = "serverIDfield";
            this.serverIDfield.Size = new System.Drawing.Size(176, 40);
            this.serverIDfield.TabIndex = 0;
            this.serverIDfield.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.serverIDfield.TextAlignLocked = false;
            this.serverIDfield.TextDatabaseKey = "test";
            this.serverIDfield.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.serverIDfield.TextMargin = 5;
            this.serverIDfield.TextOpacity = 255;
            this.serverIDfield.TextTrimming = System.Drawing.StringTrimming.Word;
            this.serverIDfield.TextUseParentText = true;
            // 
            // portNumberfield
            // 
            this.portNumberfield.DatabaseKey = "BORDER_PANEL_FRIENDLY";
            this.portNumberfield.ForeColor = System.Drawing.Color.Black;
            this.portNumberfield.Location = new System.Drawing.Point(40, 216);
            this.portNumberfield.Name = "portNumberfield";
            this.portNumberfield.Size = new System.Drawing.Size(176, 40);
            this.portNumberfield.TabIndex = 2;
            this.portNumberfield.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.portNumberfield.TextAlignLocked = false;
            this.portNumberfield.TextDatabaseKey = "test";
            this.portNumberfield.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.portNumberfield.TextMargin = 5;
            this.portNumberfield.TextOpacity = 255;
            this.portNumberfield.TextTrimming = System.Drawing.StringTrimming.Word;
            this.portNumberfield.TextUseParentText = true;
            // 
            // portNumberlabel
            // 
            this.portNumberlabel.DatabaseKey = "formRemoteManagementSetupPortNumber";
            this.portNumberlabel.Font = new System.Drawing.Font("Arial", 10F);
            this.portNumberlabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Content;
            this.portNumberlabel.ForeColor = System.Drawing.Color.Black;
            this.portNumberlabel.Location = new System.Drawing.Point(40, 184);
            this.portNumberlabel.Name = "portNumberlabel";
            this.portNumberlabel.Size = new System.Drawing.Size(160, 24);
            this.portNumberlabel.TabIndex = 9;
            this.portNumberlabel.Text = "transparentLabel1";
            this.portNumberlabel.TextAlignLocked = false;
            this.portNumberlabel.TextDatabaseKey = "formRemoteManagementSetupPortNumber";
            this.portNumberlabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Content;
            this.portNumberlabel.TextMargin = 0;
            this.portNumberlabel.TextOpacity = 255;
            this.portNumberlabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.portNumberlabel.TextUseParentText = true;
            this.portNumberlabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // storeLocationfield
            // 
            this.storeLocationfield.DatabaseKey = "BORDER_PANEL_FRIENDLY";
            this.storeLocationfield.Enabled = false;
            this.storeLocationfield.ForeColor = System.Drawing.Color.Black;
            this.storeLocationfield.Location = new System.Drawing.Point(48, 352);
            this.storeLocationfield.Name = "storeLocationfield";
            this.storeLocationfield.Size = new System.Drawing.Size(176, 40);
            this.storeLocationfield.TabIndex = 4;
            this.storeLocationfield.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.storeLocationfield.TextAlignLocked = false;
            this.storeLocationfield.TextDatabaseKey = "test";
            this.storeLocationfield.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            this.storeLocationfield.TextMargin = 5;
            this.storeLocationfield.TextOpacity = 255;
            this.storeLocationfield.TextTrimming = System.Drawing.StringTrimming.Word;
            this.storeLocationfield.TextUseParentText = true;
            // 
            // storeLocationlabel
            // 
            this.storeLocationlabel.DatabaseKey = "FormRemoteManagementSetup.storeLocation";
            this.storeLocationlabel.Font = new System.Drawing.Font("Arial", 10F);
            this.storeLocationlabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Content;
            this.storeLocationlabel.ForeColor = System.Drawing.Color.Black;
            this.storeLocationlabel.Location = new System.Drawing.Point(48, 320);
            this.storeLocationlabel.Name = "storeLocationlabel";
            this.storeLocationlabel.Size = new System.Drawing.Size(160, 24);
            this.storeLocationlabel.TabIndex = 11;
            this.storeLocationlabel.Text = "transparentLabel1";
            this.storeLocationlabel.TextAlignLocked = false;
            this.storeLocationlabel.TextDatabaseKey = "FormRemoteManagementSetup.storeLocation";
            this.storeLocationlabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Content;
            this.storeLocationlabel.TextMargin = 0;
            this.storeLocationlabel.TextOpacity = 255;
            this.storeLocationlabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.storeLocationlabel.TextUseParentText = true;
            this.storeLocationlabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // changeServerIDbutton
            // 
            this.changeServerIDbutton.DatabaseKey = "Common.SmallContinue";
            this.changeServerIDbutton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.changeServerIDbutton.Hilighted = false;
            this.changeServerIDbutton.Location = new System.Drawing.Point(288, 120);
            this.changeServerIDbutton.Name = "changeServerIDbutton";
            this.changeServerIDbutton.Size = new System.Drawing.Size(80, 72);
            this.changeServerIDbutton.TabIndex = 1;
            this.changeServerIDbutton.Text = "imageButton1";
            this.changeServerIDbutton.TextAlignLocked = false;
            this.changeServerIDbutton.TextDatabaseKey = null;
            this.changeServerIDbutton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.changeServerIDbutton.TextMargin = 0;
            this.changeServerIDbutton.TextOpacity = 255;
            this.changeServerIDbutton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.changeServerIDbutton.TextUseParentText = false;
            this.changeServerIDbutton.Trimming = System.Drawing.StringTrimming.Word;
            this.changeServerIDbutton.Click += new System.EventHandler(this.changeServerIDbutton_Click);
            // 
            // changePortNumberbutton
            // 
            this.changePortNumberbutton.DatabaseKey = "Common.SmallContinue";
            this.changePortNumberbutton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.changePortNumberbutton.Hilighted = false;
            this.changePortNumberbutton.Location = new System.Drawing.Point(288, 200);
            this.changePortNumberbutton.Name = "changePortNumberbutton";
            this.changePortNumberbutton.Size = new System.Drawing.Size(80, 72);
            this.changePortNumberbutton.TabIndex = 3;
            this.changePortNumberbutton.Text = "imageButton1";
            this.changePortNumberbutton.TextAlignLocked = false;
            this.changePortNumberbutton.TextDatabaseKey = null;
            this.changePortNumberbutton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.changePortNumberbutton.TextMargin = 0;
            this.changePortNumberbutton.TextOpacity = 255;
            this.changePortNumberbutton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.changePortNumberbutton.TextUseParentText = false;
            this.changePortNumberbutton.Trimming = System.Drawing.StringTrimming.Word;
            this.changePortNumberbutton.Click += new System.EventHandler(this.changePortNumberbutton_Click);
            // 
            // verifyLocationbutton
            // 
            this.verifyLocationbutton.DatabaseKey = "Common.SmallContinue";
            this.verifyLocationbutton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.verifyLocationbutton.Hilighted = false;
            this.verifyLocationbutton.Location = new System.Drawing.Point(296, 328);
            this.verifyLocationbutton.Name = "verifyLocationbutton";
            this.verifyLocationbutton.Size = new System.Drawing.Size(80, 72);
            this.verifyLocationbutton.TabIndex = 5;
            this.verifyLocationbutton.Text = "imageButton1";
            this.verifyLocationbutton.TextAlignLocked = false;
            this.verifyLocationbutton.TextDatabaseKey = null;
            this.verifyLocationbutton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.verifyLocationbutton.TextMargin = 0;
            this.verifyLocationbutton.TextOpacity = 255;
            this.verifyLocationbutton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.verifyLocationbutton.TextUseParentText = false;
            this.verifyLocationbutton.Trimming = System.Drawing.StringTrimming.Word;
            this.verifyLocationbutton.Click += new System.EventHandler(this.verifyLocationbutton_Click);
            // 
            // testServerbutton
            // 
            this.testServerbutton.DatabaseKey = "Common.SmallContinue";
            this.testServerbutton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.testServerbutton.Hilighted = false;
            this.testServerbutton.Location = new System.Drawing.Point(448, 128);
            this.testServerbutton.Name = "testServerbutton";
            this.testServerbutton.Size = new System.Drawing.Size(80, 72);
            this.testServerbutton.TabIndex = 6;
            this.testServerbutton.Text = "imageButton1";
            this.testServerbutton.TextAlignLocked = false;
            this.testServerbutton.TextDatabaseKey = null;
            this.testServerbutton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.testServerbutton.TextMargin = 0;
            this.testServerbutton.TextOpacity = 255;
            this.testServerbutton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.testServerbutton.TextUseParentText = false;
            this.testServerbutton.Trimming = System.Drawing.StringTrimming.Word;
            this.testServerbutton.Click += new System.EventHandler(this.testServerbutton_Click);
            // 
            // licenseKioskbutton
            // 
            this.licenseKioskbutton.DatabaseKey = "Common.SmallContinue";
            this.licenseKioskbutton.Enabled = false;
            this.licenseKioskbutton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.licenseKioskbutton.Hilighted = false;
            this.licenseKioskbutton.Location = new System.Drawing.Point(464, 320);
            this.licenseKioskbutton.Name = "licenseKioskbutton";
            this.licenseKioskbutton.Size = new System.Drawing.Size(80, 72);
            this.licenseKioskbutton.TabIndex = 7;
            this.licenseKioskbutton.Text = "imageButton1";
            this.licenseKioskbutton.TextAlignLocked = false;
            this.licenseKioskbutton.TextDatabaseKey = null;
            this.licenseKioskbutton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.licenseKioskbutton.TextMargin = 0;
            this.licenseKioskbutton.TextOpacity = 255;
            this.licenseKioskbutton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.licenseKioskbutton.TextUseParentText = false;
            this.licenseKioskbutton.Trimming = System.Drawing.StringTrimming.Word;
            this.licenseKioskbutton.Click += new System.EventHandler(this.licenseKioskbutton_Click);
            // 
            // testServerlabel
            // 
            this.testServerlabel.DatabaseKey = "FormRemoteManagementSetup.testServer";
            this.testServerlabel.Font = new System.Drawing.Font("Arial", 10F);
            this.testServerlabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Graphic;
            this.testServerlabel.ForeColor = System.Drawing.Color.Black;
            this.testServerlabel.Location = new System.Drawing.Point(416, 208);
            this.testServerlabel.Name = "testServerlabel";
            this.testServerlabel.Size = new System.Drawing.Size(160, 32);
            this.testServerlabel.TabIndex = 18;
            this.testServerlabel.Text = "transparentLabel1";
            this.testServerlabel.TextAlignLocked = false;
            this.testServerlabel.TextDatabaseKey = "FormRemoteManagementSetup.testServer";
            this.testServerlabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Graphic;
            this.testServerlabel.TextMargin = 0;
            this.testServerlabel.TextOpacity = 255;
            this.testServerlabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.testServerlabel.TextUseParentText = true;
            this.testServerlabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // licenseKiosklabel
            // 
            this.licenseKiosklabel.DatabaseKey = "FormRemoteManagementSetup.licenseKiosk";
            this.licenseKiosklabel.Font = new System.Drawing.Font("Arial", 10F);
            this.licenseKiosklabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Graphic;
            this.licenseKiosklabel.ForeColor = System.Drawing.Color.Black;
            this.licenseKiosklabel.Location = new System.Drawing.Point(440, 400);
            this.licenseKiosklabel.Name = "licenseKiosklabel";
            this.licenseKiosklabel.Size = new System.Drawing.Size(160, 32);
            this.licenseKiosklabel.TabIndex = 19;
            this.licenseKiosklabel.Text = "transparentLabel1";
            this.licenseKiosklabel.TextAlignLocked = false;
            this.licenseKiosklabel.TextDatabaseKey = "FormRemoteManagementSetup.licenseKiosk";
            this.licenseKiosklabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Graphic;
            this.licenseKiosklabel.TextMargin = 0;
            this.licenseKiosklabel.TextOpacity = 255;
            this.licenseKiosklabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.licenseKiosklabel.TextUseParentText = true;
            this.licenseKiosklabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // verifyLocationlabel
            // 
            this.verifyLocationlabel.DatabaseKey = "FormRemoteManagementSetup.verifyLocation";
            this.verifyLocationlabel.Font = new System.Drawing.Font("Arial", 10F);
            this.verifyLocationlabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Graphic;
            this.verifyLocationlabel.ForeColor = System.Drawing.Color.Black;
            this.verifyLocationlabel.Location = new System.Drawing.Point(256, 400);
            this.verifyLocationlabel.Name = "verifyLocationlabel";
            this.verifyLocationlabel.Size = new System.Drawing.Size(160, 32);
            this.verifyLocationlabel.TabIndex = 20;
            this.verifyLocationlabel.Text = "transparentLabel1";
            this.verifyLocationlabel.TextAlignLocked = false;
            this.verifyLocationlabel.TextDatabaseKey = "FormRemoteManagementSetup.verifyLocation";
            this.verifyLocationlabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Graphic;
            this.verifyLocationlabel.TextMargin = 0;
            this.verifyLocationlabel.TextOpacity = 255;
            this.verifyLocationlabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.verifyLocationlabel.TextUseParentText = true;
            this.verifyLocationlabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // Savebutton
            // 
            this.Savebutton.DatabaseKey = "Common.SmallContinue";
            this.Savebutton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.Savebutton.Hilighted = false;
            this.Savebutton.Location = new System.Drawing.Point(616, 128);
            this.Savebutton.Name = "Savebutton";
            this.Savebutton.Size = new System.Drawing.Size(80, 72);
            this.Savebutton.TabIndex = 8;
            this.Savebutton.Text = "imageButton1";
            this.Savebutton.TextAlignLocked = false;
            this.Savebutton.TextDatabaseKey = null;
            this.Savebutton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Navigation;
            this.Savebutton.TextMargin = 0;
            this.Savebutton.TextOpacity = 255;
            this.Savebutton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Savebutton.TextUseParentText = false;
            this.Savebutton.Trimming = System.Drawing.StringTrimming.Word;
            this.Savebutton.Click += new System.EventHandler(this.Savebutton_Click);
            // 
            // FormRemoteManagementSetup
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.Savebutton);
            this.Controls.Add(this.verifyLocationlabel);
            this.Controls.Add(this.licenseKiosklabel);
            this.Controls.Add(this.testServerlabel);
            this.Controls.Add(this.licenseKioskbutton);
            this.Controls.Add(this.testServerbutton);
            this.Controls.Add(this.verifyLocationbutton);
            this.Controls.Add(this.changePortNumberbutton);
            this.Controls.Add(this.changeServerIDbutton);
            this.Controls.Add(this.storeLocationfield);
            this.Controls.Add(this.storeLocationlabel);
            this.Controls.Add(this.portNumberfield);
            this.Controls.Add(this.portNumberlabel);
            this.Controls.Add(this.serverIDfield);
            this.Controls.Add(this.serverIDlabel);
            this.MessageTextKey = "FormRemoteManagementSetup.Message";
            this.Name = "FormRemoteManagementSetup";
            this.ShowInTaskbar = false;
            this.Text = "FormRemoteManagementSetup";
            this.Controls.SetChildIndex(this.serverIDlabel, 0);
            this.Controls.SetChildIndex(this.serverIDfield, 0);
            this.Controls.SetChildIndex(this.portNumberlabel, 0);
            this.Controls.SetChildIndex(this.portNumberfield, 0);
            this.Controls.SetChildIndex(this.storeLocationlabel, 0);
            this.Controls.SetChildIndex(this.storeLocationfield, 0);
            this.Controls.SetChildIndex(this.changeServerIDbutton, 0);
            this.Controls.SetChildIndex(this.changePortNumberbutton, 0);
            this.Controls.SetChildIndex(this.verifyLocationbutton, 0);
            this.Controls.SetChildIndex(this.testServerbutton, 0);
            this.Controls.SetChildIndex(this.licenseKioskbutton, 0);
            this.Controls.SetChildIndex(this.testServerlabel, 0);
            this.Controls.SetChildIndex(this.licenseKiosklabel, 0);
            this.Controls.SetChildIndex(this.verifyLocationlabel, 0);
            this.Controls.SetChildIndex(this.Savebutton, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region IKioskViewTransition Methods

        /// <summary>
        /// The view was activated
        /// </summary>
        public void KioskViewActivated()
        {
            // Needs MyController to be non-null: either a controller implementing IController is
            // attached, or DebugMode is on.
            MyController.EnteringForm();
        }

        #endregion

        #region IKioskActionSettings Members

        /// <summary>
        /// Indicate whether the action button should be visible.
        /// </summary>
        public bool ActionVisible
        {
            // The action button is always shown for this screen.
            get { return true; }
        }

        /// <summary>
        /// Gets the Graphics key for the action button
        /// </summary>
        public string ActionGraphicKey
        {
            // Graphic key the host uses to draw the action button.
            get { return "Navigate.Action.Done"; }
        }

        /// <summary>
        /// Gets the text key for the action button.
        /// </summary>
        public string ActionTextKey
        {
            // Text key looked up for the action button's caption.
            get { return "ICE_SAVE"; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Handle the operation when the previous button is pushed.
        /// </summary>
        public override void HandlePrevious()
        {
            // Adds nothing here; behaviour is that of SetupKioskFormBase.
            base.HandlePrevious();
        }

        /// <summary>
        /// Verify if we can go back to previous page.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            // The base class alone decides whether going back is allowed.
            return base.VerifyPrevious();
        }

        /// <summary>
        /// Handle the operation for timing out
        /// </summary>
        public override void HandleTimeout()
        {
            // On timeout the base form's handling runs unchanged.
            base.HandleTimeout();
        }

        #endregion

        #region IKioskFormController

        /// <summary>
        /// Handle the Start Over button
        /// return true if this form support Start Over
        /// </summary>
        public override bool HandleStartOver()
        {
            // Whether start over is supported is left to the base class.
            return base.HandleStartOver();
        }

        /// <summary>
        /// Verify if the kiosk can proceed.
        /// </summary>
        protected override bool VerifyStartOver()
        {
            // Adds no checks beyond the base form's own.
            return base.VerifyStartOver();
        }

        #endregion

        #region IController

        /// <summary>
        /// IController
        /// </summary>
        public interface IController
        {
            #region Public Methods
            /// <summary>
            /// Entering Form
            /// </summary>
            void EnteringForm();
            #endregion

            #region Public Properties

            /// <summary>Server ID</summary>
            string ServerID { get; set; }

            #endregion
        }
        #endregion

        #region DummyController

        /// <summary>
        /// DummyController.
        /// </summary>
        public class DummyController : KioskFormController, IController
        {
            //-------------------------------------------------------------------------------------
            // Construction
            //-------------------------------------------------------------------------------------
            #region Public Methods
            /// <summary>
            /// DummyController
            /// </summary>
            public DummyController(Navigator navigator)
                : base(navigator)
            {
            }

            /// <summary>
            /// Entering Form
            /// </summary>
            public void EnteringForm()
            {
                //do nothing, since this is a dummy
            }

            /// <summary>
            /// Always answers Unknown, leaving the decision open.
            /// </summary>
            public ViewChange ShouldShowForm()
            {
                return ViewChange.Unknown;
            }
            #endregion

            #region Public Properties

            /// <summary>
            /// Server ID
            /// </summary>
            public string ServerID
            {
                // Always returns the fixed "test".
                get
                {
                    return "test";
                }
                // Values written here are discarded.
                set { }
            }

            #endregion
        }

        #endregion

        private void changeServerIDbutton_Click(object sender, EventArgs e)
        {
        }

        private void testServerbutton_Click(object sender, EventArgs e)
        {

        }

        private void licenseKioskbutton_Click(object sender, EventArgs e)
        {

        }

        private void changePortNumberbutton_Click(object sender, EventArgs e)
        {

        }

        private void Savebutton_Click(object sender, EventArgs e)
        {

        }

        private void verifyLocationbutton_Click(object sender, EventArgs e)
        {

        }
    }
}
