/*
 * A kiosk setup screen for a printer, with buttons for network connection, test print, greeting
 * card test print, colour adjust and blank test print, each of which forwards to a controller
 * through IController. MyController returns the navigator-assigned Controller. When Controller is
 * null and DebugMode is set, it returns a lazily created DummyController instead. On activation,
 * KioskViewActivated calls EnteringForm and then enables or disables two buttons according to
 * getPrinterEnabled. Each click handler logs the press, and some put the controller call behind
 * capability or busy-queue checks that show a modal KioskMessageBox. Every click handler does
 * nothing when no controller resolves.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Setup2100
{
	public class FormSetupDL2100Main : SetupKioskFormBase, IKioskViewTransition
	{
        /// <summary>
        /// Operations the form calls on its controller. Controller is cast to this type with "as",
        /// so a controller that does not implement it resolves to null and leaves every button
        /// inert.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            void doTestPrint();
            void doBlankTestPrint();
            void doGreetingCardTestPrint();
           void doColorAdjust();
            void doNetworkConnection();
            bool CanIHaveNetworkPrinters();
            void removeNetworkConnectionCapability();
            bool getPrinterEnabled();
            bool isPrintQueueBusy();
            bool isOnlyHealthy();
        }

        /// <summary>
        /// Implements IController with empty bodies and fixed results: every bool query returns
        /// true and every string getter returns an empty string. Because isPrintQueueBusy returns
        /// true, colour adjust and network connection in debug mode always show the busy message
        /// instead of acting.
        /// </summary>
        public class DummyController : KioskFormController, IController
        {

            #region DummyController
            public DummyController(Navigator navigator)
                : base(navigator)
            { }
            #endregion


            public void EnteringForm() { }
            public void doColorAdjust() { }
            public void doTestPrint() { }
            public void doBlankTestPrint() { }
            public void doGreetingCardTestPrint() { }
            public void doNetworkConnection() { }
            public void doResetCalibration() { }
            public void doCalibration() { }
            public bool doDisablePrinter() { return true; }
            public bool getPrinterEnabled() { return true; }
            public string getRibbonRemain() { return ""; }
            public string getRibbonSize() { return ""; }
            public string getCalibrationStateType() { return ""; }
            public string getCalibrationState() { return ""; }
            public string getCalibrationTime() { return ""; }
            public bool isPrintQueueBusy() { return true; }
            public bool isOnlyHealthy() { return true; }
            public bool CanIHaveNetworkPrinters() { return true; }
            public void removeNetworkConnectionCapability() { }
            
        }

        #region Private Properties

        /// <summary>
        /// Resolution order: a real Controller wins. Without one, DebugMode yields the cached
        /// dummy, and otherwise the result is null, which callers check before use.
        /// </summary>
        private IController MyController
		{
			get
			{
				if(this.Controller == null && this.DebugMode)
				{
					// Created once and kept in _dummy, so repeated reads return the same instance.
					// It gets a null navigator.
					if(this._dummy==null)
						this._dummy = new DummyController(null);

					return this._dummy;
				}

				return this.Controller as IController;
			}
		}
		
		#endregion
		#region Constructors / Destructors
		
		/// <summary>
		/// Builds the controls, hides the platform buttons and creates the logger that every click
		/// handler writes to.
		/// </summary>
		public FormSetupDL2100Main(ViewSettings viewSettings) : base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Don't want the platform buttons visible in this form.
			base.ButtonPlatformVisible = false;
			_logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormSetupDL2100Main");
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not during
			// finalization.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Each 128x128 ImageButton has a 190x68 TransparentLabel below it, and DatabaseKey and
		/// TextDatabaseKey select their content. The greeting card button uses the same DatabaseKey
		/// as the test print button. The closing SetChildIndex(x, 0) calls each move a control to
		/// the front in turn, so panelMain, moved first, ends up behind all buttons and labels.
		/// </summary>
		private void InitializeComponent()
		{
            this.panelMain = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.buttonColorAdjust = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonTestPrint = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.labelColorAdjust = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelTestPrint = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonNetworkConnection = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.labelNetworkConnection = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonBlankTestPrint = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.labelBlankTestPrint = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelGreetingCardTestPrint = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonGreetingCardTestPrint = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.DatabaseKey = "Common.WidePlatform";
            this.panelMain.Location = new System.Drawing.Point(5, 82);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(818, 677);
            this.panelMain.TabIndex = 1;
            // 
            // buttonColorAdjust
            // 
            this.buttonColorAdjust.DatabaseKey = "Common.PrinterColorAdjust";
            this.buttonColorAdjust.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonColorAdjust.Hilighted = false;
            this.buttonColorAdjust.IdentifierForControl = null;
            this.buttonColorAdjust.Location = new System.Drawing.Point(50, 356);
            this.buttonColorAdjust.Name = "buttonColorAdjust";
            this.buttonColorAdjust.SecureLogging = false;
            this.buttonColorAdjust.Size = new System.Drawing.Size(128, 128);
            this.buttonColorAdjust.StaticContentControl = true;
            this.buttonColorAdjust.TabIndex = 3;
            this.buttonColorAdjust.Text = "buttonColorAdjust";
            this.buttonColorAdjust.TextAlignLocked = false;
            this.buttonColorAdjust.TextColorKey = null;
            this.buttonColorAdjust.TextDatabaseKey = null;
            this.buttonColorAdjust.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonColorAdjust.TextMargin = 0;
            this.buttonColorAdjust.TextOpacity = ((byte)(255));
            this.buttonColorAdjust.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonColorAdjust.TextUseParentText = false;
            this.buttonColorAdjust.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonColorAdjust.Click += new System.EventHandler(this.buttonColorAdjust_Click);
            // 
            // buttonTestPrint
            // 
            this.buttonTestPrint.DatabaseKey = "Common.MakeTestPrint";
            this.buttonTestPrint.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonTestPrint.Hilighted = false;
            this.buttonTestPrint.IdentifierForControl = null;
            this.buttonTestPrint.Location = new System.Drawing.Point(251, 100);
            this.buttonTestPrint.Name = "buttonTestPrint";
            this.buttonTestPrint.SecureLogging = false;
            this.buttonTestPrint.Size = new System.Drawing.Size(128, 128);
            this.buttonTestPrint.StaticContentControl = true;
            this.buttonTestPrint.TabIndex = 4;
            this.buttonTestPrint.Text = "buttonTestPrint";
            this.buttonTestPrint.TextAlignLocked = false;
            this.buttonTestPrint.TextColorKey = null;
            this.buttonTestPrint.TextDatabaseKey = null;
            this.buttonTestPrint.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonTestPrint.TextMargin = 0;
            this.buttonTestPrint.TextOpacity = ((byte)(255));
            this.buttonTestPrint.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonTestPrint.TextUseParentText = false;
            this.buttonTestPrint.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonTestPrint.Click += new System.EventHandler(this.buttonTestPrint_Click);
            // 
            // labelColorAdjust
            // 
            this.labelColorAdjust.DatabaseKey = "PrinterSetup.ButtonColorAdjust";
            this.labelColorAdjust.Font = new System.Drawing.Font("Arial", 10F);
            this.labelColorAdjust.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.labelColorAdjust.ForeColor = System.Drawing.Color.White;
            this.labelColorAdjust.IdentifierForControl = null;
            this.labelColorAdjust.Location = new System.Drawing.Point(23, 487);
            this.labelColorAdjust.Name = "labelColorAdjust";
            this.labelColorAdjust.Size = new System.Drawing.Size(190, 68);
            this.labelColorAdjust.StaticContentControl = true;
            this.labelColorAdjust.TabIndex = 7;
            this.labelColorAdjust.Text = "labelColorAdjust";
            this.labelColorAdjust.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelColorAdjust.TextAlignLocked = false;
            this.labelColorAdjust.TextColorKey = null;
            this.labelColorAdjust.TextDatabaseKey = "PrinterSetup.ButtonColorAdjust";
            this.labelColorAdjust.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.labelColorAdjust.TextMargin = 0;
            this.labelColorAdjust.TextOpacity = ((byte)(255));
            this.labelColorAdjust.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelColorAdjust.TextUseParentText = true;
            this.labelColorAdjust.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelTestPrint
            // 
            this.labelTestPrint.DatabaseKey = "PrinterSetup.ButtonTestPrint";
            this.labelTestPrint.Font = new System.Drawing.Font("Arial", 10F);
            this.labelTestPrint.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.labelTestPrint.ForeColor = System.Drawing.Color.White;
            this.labelTestPrint.IdentifierForControl = null;
            this.labelTestPrint.Location = new System.Drawing.Point(219, 232);
            this.labelTestPrint.Name = "labelTestPrint";
            this.labelTestPrint.Size = new System.Drawing.Size(190, 68);
            this.labelTestPrint.StaticContentControl = true;
            this.labelTestPrint.TabIndex = 8;
            this.labelTestPrint.Text = "labelTestPrint";
            this.labelTestPrint.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelTestPrint.TextAlignLocked = false;
            this.labelTestPrint.TextColorKey = null;
            this.labelTestPrint.TextDatabaseKey = "PrinterSetup.ButtonTestPrint";
            this.labelTestPrint.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.labelTestPrint.TextMargin = 0;
            this.labelTestPrint.TextOpacity = ((byte)(255));
            this.labelTestPrint.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelTestPrint.TextUseParentText = true;
            this.labelTestPrint.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonNetworkConnection
            // 
            this.buttonNetworkConnection.DatabaseKey = "Setup.Configure2100NetworkPrinter";
            this.buttonNetworkConnection.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonNetworkConnection.Hilighted = false;
            this.buttonNetworkConnection.IdentifierForControl = null;
            this.buttonNetworkConnection.Location = new System.Drawing.Point(50, 100);
            this.buttonNetworkConnection.Name = "buttonNetworkConnection";
            this.buttonNetworkConnection.SecureLogging = false;
            this.buttonNetworkConnection.Size = new System.Drawing.Size(128, 128);
            this.buttonNetworkConnection.StaticContentControl = true;
            this.buttonNetworkConnection.TabIndex = 16;
            this.buttonNetworkConnection.Text = "buttonNetworkConnection";
            this.buttonNetworkConnection.TextAlignLocked = false;
            this.buttonNetworkConnection.TextColorKey = null;
            this.buttonNetworkConnection.TextDatabaseKey = null;
            this.buttonNetworkConnection.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonNetworkConnection.TextMargin = 0;
            this.buttonNetworkConnection.TextOpacity = ((byte)(255));
            this.buttonNetworkConnection.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonNetworkConnection.TextUseParentText = false;
            this.buttonNetworkConnection.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonNetworkConnection.Click += new System.EventHandler(this.buttonNetworkConnection_Click);
            // 
            // labelNetworkConnection
            // 
            this.labelNetworkConnection.DatabaseKey = "PrinterSetup.ButtonNetworkConnection";
            this.labelNetworkConnection.Font = new System.Drawing.Font("Arial", 10F);
            this.labelNetworkConnection.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.labelNetworkConnection.ForeColor = System.Drawing.Color.White;
            this.labelNetworkConnection.IdentifierForControl = null;
            this.labelNetworkConnection.Location = new System.Drawing.Point(23, 232);
            this.labelNetworkConnection.Name = "labelNetworkConnection";
            this.labelNetworkConnection.Size = new System.Drawing.Size(190, 68);
            this.labelNetworkConnection.StaticContentControl = true;
            this.labelNetworkConnection.TabIndex = 17;
            this.labelNetworkConnection.Text = "transparentLabel1";
            this.labelNetworkConnection.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelNetworkConnection.TextAlignLocked = false;
            this.labelNetworkConnection.TextColorKey = null;
            this.labelNetworkConnection.TextDatabaseKey = "PrinterSetup.ButtonNetworkConnection";
            this.labelNetworkConnection.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.labelNetworkConnection.TextMargin = 0;
            this.labelNetworkConnection.TextOpacity = ((byte)(255));
            this.labelNetworkConnection.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelNetworkConnection.TextUseParentText = true;
            this.labelNetworkConnection.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonBlankTestPrint
            // 
            this.buttonBlankTestPrint.DatabaseKey = "Common.MakeBlankTestPrint";
            this.buttonBlankTestPrint.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonBlankTestPrint.Hilighted = false;
            this.buttonBlankTestPrint.IdentifierForControl = null;
            this.buttonBlankTestPrint.Location = new System.Drawing.Point(251, 356);
            this.buttonBlankTestPrint.Name = "buttonBlankTestPrint";
            this.buttonBlankTestPrint.SecureLogging = false;
            this.buttonBlankTestPrint.Size = new System.Drawing.Size(128, 128);
            this.buttonBlankTestPrint.StaticContentControl = true;
            this.buttonBlankTestPrint.TabIndex = 19;
            this.buttonBlankTestPrint.Text = "imageButton1";
            this.buttonBlankTestPrint.TextAlignLocked = false;
            this.buttonBlankTestPrint.TextColorKey = null;
            this.buttonBlankTestPrint.TextDatabaseKey = null;
            this.buttonBlankTestPrint.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonBlankTestPrint.TextMargin = 0;
            this.buttonBlankTestPrint.TextOpacity = ((byte)(255));
            this.buttonBlankTestPrint.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonBlankTestPrint.TextUseParentText = false;
            this.buttonBlankTestPrint.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonBlankTestPrint.Click += new System.EventHandler(this.buttonBlankTestPrint_Click);
            // 
            // labelBlankTestPrint
            // 
            this.labelBlankTestPrint.DatabaseKey = "PrinterSetup.ButtonBlankTestPrint";
            this.labelBlankTestPrint.Font = new System.Drawing.Font("Arial", 10F);
            this.labelBlankTestPrint.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.labelBlankTestPrint.ForeColor = System.Drawing.Color.White;
            this.labelBlankTestPrint.IdentifierForControl = null;
            this.labelBlankTestPrint.Location = new System.Drawing.Point(219, 487);
            this.labelBlankTestPrint.Name = "labelBlankTestPrint";
            this.labelBlankTestPrint.Size = new System.Drawing.Size(190, 68);
            this.labelBlankTestPrint.StaticContentControl = true;
            this.labelBlankTestPrint.TabIndex = 20;
            this.labelBlankTestPrint.Text = "Make Blank Test Print";
            this.labelBlankTestPrint.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelBlankTestPrint.TextAlignLocked = false;
            this.labelBlankTestPrint.TextColorKey = null;
            this.labelBlankTestPrint.TextDatabaseKey = "PrinterSetup.ButtonBlankTestPrint";
            this.labelBlankTestPrint.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.labelBlankTestPrint.TextMargin = 0;
            this.labelBlankTestPrint.TextOpacity = ((byte)(255));
            this.labelBlankTestPrint.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelBlankTestPrint.TextUseParentText = true;
            this.labelBlankTestPrint.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelGreetingCardTestPrint
            // 
            this.labelGreetingCardTestPrint.DatabaseKey = "PrinterSetup.ButtonGreetingcardTestPrint";
            this.labelGreetingCardTestPrint.Font = new System.Drawing.Font("Arial", 10F);
            this.labelGreetingCardTestPrint.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.labelGreetingCardTestPrint.ForeColor = System.Drawing.Color.White;
            this.labelGreetingCardTestPrint.IdentifierForControl = null;
            this.labelGreetingCardTestPrint.Location = new System.Drawing.Point(431, 232);
            this.labelGreetingCardTestPrint.Name = "labelGreetingCardTestPrint";
            this.labelGreetingCardTestPrint.Size = new System.Drawing.Size(190, 68);
            this.labelGreetingCardTestPrint.StaticContentControl = true;
            this.labelGreetingCardTestPrint.TabIndex = 22;
            this.labelGreetingCardTestPrint.Text = "Make Greeting Card Test Print";
            this.labelGreetingCardTestPrint.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelGreetingCardTestPrint.TextAlignLocked = false;
            this.labelGreetingCardTestPrint.TextColorKey = null;
            this.labelGreetingCardTestPrint.TextDatabaseKey = "PrinterSetup.ButtonGreetingcardTestPrint";
            this.labelGreetingCardTestPrint.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.labelGreetingCardTestPrint.TextMargin = 0;
            this.labelGreetingCardTestPrint.TextOpacity = ((byte)(255));
            this.labelGreetingCardTestPrint.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelGreetingCardTestPrint.TextUseParentText = true;
            this.labelGreetingCardTestPrint.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonGreetingCardTestPrint
            // 
            this.buttonGreetingCardTestPrint.DatabaseKey = "Common.MakeTestPrint";
            this.buttonGreetingCardTestPrint.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonGreetingCardTestPrint.Hilighted = false;
            this.buttonGreetingCardTestPrint.IdentifierForControl = null;
            this.buttonGreetingCardTestPrint.Location = new System.Drawing.Point(463, 100);
            this.buttonGreetingCardTestPrint.Name = "buttonGreetingCardTestPrint";
            this.buttonGreetingCardTestPrint.SecureLogging = false;
            this.buttonGreetingCardTestPrint.Size = new System.Drawing.Size(128, 128);
            this.buttonGreetingCardTestPrint.StaticContentControl = true;
            this.buttonGreetingCardTestPrint.TabIndex = 21;
            this.buttonGreetingCardTestPrint.Text = "imageButton1";
            this.buttonGreetingCardTestPrint.TextAlignLocked = false;
            this.buttonGreetingCardTestPrint.TextColorKey = null;
            this.buttonGreetingCardTestPrint.TextDatabaseKey = null;
            this.buttonGreetingCardTestPrint.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonGreetingCardTestPrint.TextMargin = 0;
            this.buttonGreetingCardTestPrint.TextOpacity = ((byte)(255));
            this.buttonGreetingCardTestPrint.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonGreetingCardTestPrint.TextUseParentText = false;
            this.buttonGreetingCardTestPrint.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonGreetingCardTestPrint.Click += new System.EventHandler(this.buttonGreetingCardTestPrint_Click);
            // 
            // FormSetupDL2100Main
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.labelGreetingCardTestPrint);
            this.Controls.Add(this.buttonGreetingCardTestPrint);
            this.Controls.Add(this.labelBlankTestPrint);
            this.Controls.Add(this.buttonBlankTestPrint);
            this.Controls.Add(this.labelNetworkConnection);
            this.Controls.Add(this.buttonNetworkConnection);
            this.Controls.Add(this.labelTestPrint);
            this.Controls.Add(this.labelColorAdjust);
            this.Controls.Add(this.buttonTestPrint);
            this.Controls.Add(this.buttonColorAdjust);
            this.Controls.Add(this.panelMain);
            this.MessageTextKey = "PrinterSetup.FormMain";
            this.Name = "FormSetupDL2100Main";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupDL2100Main";
            this.Load += new System.EventHandler(this.FormSetupDL2100Main_Load);
            this.Controls.SetChildIndex(this.panelMain, 0);
            this.Controls.SetChildIndex(this.buttonColorAdjust, 0);
            this.Controls.SetChildIndex(this.buttonTestPrint, 0);
            this.Controls.SetChildIndex(this.labelColorAdjust, 0);
            this.Controls.SetChildIndex(this.labelTestPrint, 0);
            this.Controls.SetChildIndex(this.buttonNetworkConnection, 0);
            this.Controls.SetChildIndex(this.labelNetworkConnection, 0);
            this.Controls.SetChildIndex(this.buttonBlankTestPrint, 0);
            this.Controls.SetChildIndex(this.labelBlankTestPrint, 0);
            this.Controls.SetChildIndex(this.buttonGreetingCardTestPrint, 0);
            this.Controls.SetChildIndex(this.labelGreetingCardTestPrint, 0);
            this.ResumeLayout(false);
        }
		#endregion
        #endregion

		#region IKioskViewTransition Members

		/// <summary>
		/// EnteringForm runs before getPrinterEnabled is read, so the enabled state reflects
		/// whatever the controller does on entry. Only colour adjust and test print are toggled;
		/// the other three buttons keep their state regardless of the printer.
		/// </summary>
		public void KioskViewActivated()
		{
			if(this.MyController != null)
			{
				this.MyController.EnteringForm();
                if (MyController.getPrinterEnabled())
                {
                    buttonColorAdjust.Enabled = true;
                    buttonTestPrint.Enabled = true;
                }
                else
                {
                    buttonColorAdjust.Enabled = false;
                    buttonTestPrint.Enabled = false;
                }
            }
		}

		#endregion

		#region Private Members
		/// <summary>
		/// A busy print queue shows the busy message and returns without calling doColorAdjust. The
		/// adjustment starts only when the queue is idle.
		/// </summary>
		private void buttonColorAdjust_Click(object sender, System.EventArgs e)
		{
			if(this.MyController != null)
			{
                _logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", Name, buttonColorAdjust.Name);
                if (MyController.isPrintQueueBusy())
                {
                    KioskMessageBox messageBox = new KioskMessageBox();
                    messageBox.TextColor = Color.White;
                    messageBox.LabelDatabaseKeys = "Common.OK";
                    messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                    messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    messageBox.MessageDatabaseKey = "PrinterSetup.MessageBusy";
                    messageBox.ShowDialog();
                    return;
                }
                else
                {
                    MyController.doColorAdjust();
                }
			}
		}

		/// <summary>
		/// Goes straight to the controller, with no busy-queue check.
		/// </summary>
		private void buttonTestPrint_Click(object sender, System.EventArgs e)
		{
			if(this.MyController != null)
			{
                _logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", Name, buttonTestPrint.Name);
				this.MyController.doTestPrint();
			}
		}
                
        /// <summary>
        /// Checks are ordered: capability first, then busy queue, then the action. The busy check
        /// is reached only when network printers are allowed.
        /// </summary>
        private void buttonNetworkConnection_Click(object sender, System.EventArgs e)
        {
            if (this.MyController != null)
            {
                _logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", this.Name, this.buttonNetworkConnection.Name);
                if (!MyController.CanIHaveNetworkPrinters())
                {
                    KioskMessageBox messageBox = new KioskMessageBox();
                    messageBox.TextColor = Color.White;
                    messageBox.LabelDatabaseKeys = "Common.OK";
                    messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                    messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    messageBox.MessageDatabaseKey = "PrinterSetup.CannotSupportNetworkPrinters";
                    messageBox.ShowDialog();
                    // Runs only after the modal dialog is dismissed, because ShowDialog blocks
                    // until then.
                    MyController.removeNetworkConnectionCapability();
                }
                else if (MyController.isPrintQueueBusy())
                {
                    KioskMessageBox messageBox = new KioskMessageBox();
                    messageBox.TextColor = Color.White;
                    messageBox.LabelDatabaseKeys = "Common.OK";
                    messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                    messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    messageBox.MessageDatabaseKey = "PrinterSetup.MessageBusy";
                    messageBox.ShowDialog();
                }
                else
                {
                    MyController.doNetworkConnection();
                }
            }
        }     

        /// <summary>
        /// The informational dialog is always shown, and because ShowDialog is modal the blank
        /// print starts only after the user closes it. There is no busy-queue check.
        /// </summary>
        private void buttonBlankTestPrint_Click(object sender, System.EventArgs e)
        {
            if (this.MyController != null)
            {
                _logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", Name, buttonBlankTestPrint.Name);
                KioskMessageBox messageBox = new KioskMessageBox();
                messageBox.TextColor = Color.White;
                messageBox.LabelDatabaseKeys = "Common.OK";
                messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                messageBox.MessageDatabaseKey = "PrinterSetup.InfoMessageBlankTestPrint";
                messageBox.ShowDialog();
                this.MyController.doBlankTestPrint();
            }
        }

        /// <summary>
        /// Subscribed to Load in InitializeComponent, so removing this method requires removing
        /// that subscription too.
        /// </summary>
        private void FormSetupDL2100Main_Load(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Like the test print handler, this calls the controller directly without checking the
        /// print queue.
        /// </summary>
        private void buttonGreetingCardTestPrint_Click(object sender, System.EventArgs e)
        {
            if (this.MyController != null)
            {
                _logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", Name, buttonGreetingCardTestPrint.Name);
                this.MyController.doGreetingCardTestPrint();
            }
        }
        #endregion

        #region Private Members

        Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonColorAdjust;
		Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonTestPrint;
		private System.ComponentModel.Container components = null;
		#endregion

        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel panelMain;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelColorAdjust;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelTestPrint;

        /// <summary>
        /// Holds the lazily created dummy controller so MyController hands back one instance across
        /// calls.
        /// </summary>
        private DummyController _dummy;
        /// <summary>
        /// Named after this form. Click handlers log the form and button names through it.
        /// </summary>
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonNetworkConnection;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelNetworkConnection;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonBlankTestPrint;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelBlankTestPrint;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelGreetingCardTestPrint;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonGreetingCardTestPrint;


    }
}
