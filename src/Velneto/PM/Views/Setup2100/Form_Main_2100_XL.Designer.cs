namespace Velneto.PM.Views.Setup2100
{
    using Microsoft.ApplicationBlocks.UIProcess;
    using Velneto.PM.GUIComponents;
    using System;

    public partial class FormSetupDL2100MainXL : SetupKioskFormBaseXL
    {
        #region Private Properties

        // Note: The FormSetupDL2100Main.IController change is required because this form uses the dll version
        // From FormSetupDL2100.cs -- from Velneto.PM.Views.Setup2100.dll 

        private FormSetupDL2100Main.IController MyController
        {
            get { return Controller as FormSetupDL2100Main.IController; }
        }

        #endregion
        // Constructor
        public FormSetupDL2100MainXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            this.InitializeComponent();

            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormSetupDL2100MainXL");
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonNetworkConnection = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.buttonColorAdjust = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.buttonTestPrint = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.buttonBlankTestPrint = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.buttonGreetingCardTestPrint = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // buttonNetworkConnection
            // 
            this.buttonNetworkConnection.ButtonSize = new System.Drawing.Size(128, 128);
            this.buttonNetworkConnection.Checked = false;
            this.buttonNetworkConnection.DatabaseKey = "Setup.Configure2100NetworkPrinter";
            this.buttonNetworkConnection.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonNetworkConnection.Hilighted = false;
            this.buttonNetworkConnection.IdentifierForControl = null;
            this.buttonNetworkConnection.Location = new System.Drawing.Point(112, 251);
            this.buttonNetworkConnection.Name = "buttonNetworkConnection";
            this.buttonNetworkConnection.SecureLogging = false;
            this.buttonNetworkConnection.Size = new System.Drawing.Size(220, 174);
            this.buttonNetworkConnection.StaticContentControl = true;
            this.buttonNetworkConnection.TabIndex = 35;
            this.buttonNetworkConnection.Text = "buttonNetworkConnection";
            this.buttonNetworkConnection.TextAlignLocked = false;
            this.buttonNetworkConnection.TextColorKey = "Form.SmallButtonLabel";
			this.buttonNetworkConnection.TextDatabaseKey = "PrinterSetup.ButtonNetworkConnection";
            this.buttonNetworkConnection.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonNetworkConnection.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonNetworkConnection.TextMargin = 0;
            this.buttonNetworkConnection.TextOpacity = ((byte)(255));
            this.buttonNetworkConnection.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonNetworkConnection.TextUseParentText = false;
            this.buttonNetworkConnection.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonNetworkConnection.UseVisualStyleBackColor = true;
            this.buttonNetworkConnection.Click += new System.EventHandler(this.buttonNetworkConnection_Click);
            // 
            // buttonColorAdjust
            // 
            this.buttonColorAdjust.ButtonSize = new System.Drawing.Size(128, 128);
            this.buttonColorAdjust.Checked = false;
            this.buttonColorAdjust.DatabaseKey = "Common.PrinterColorAdjust";
            this.buttonColorAdjust.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonColorAdjust.Hilighted = false;
            this.buttonColorAdjust.IdentifierForControl = null;
            this.buttonColorAdjust.Location = new System.Drawing.Point(112, 462);
            this.buttonColorAdjust.Name = "buttonColorAdjust";
            this.buttonColorAdjust.SecureLogging = false;
            this.buttonColorAdjust.Size = new System.Drawing.Size(220, 174);
            this.buttonColorAdjust.StaticContentControl = true;
            this.buttonColorAdjust.TabIndex = 35;
            this.buttonColorAdjust.Text = "buttonColorAdjust";
            this.buttonColorAdjust.TextAlignLocked = false;
            this.buttonColorAdjust.TextColorKey = "Form.SmallButtonLabel";
            this.buttonColorAdjust.TextDatabaseKey = "PrinterSetup.ButtonColorAdjust";
            this.buttonColorAdjust.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonColorAdjust.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonColorAdjust.TextMargin = 0;
            this.buttonColorAdjust.TextOpacity = ((byte)(255));
            this.buttonColorAdjust.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonColorAdjust.TextUseParentText = false;
            this.buttonColorAdjust.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonColorAdjust.UseVisualStyleBackColor = true;
            this.buttonColorAdjust.Click += new System.EventHandler(this.buttonColorAdjust_Click);
            // 
            // buttonTestPrint
            // 
            this.buttonTestPrint.ButtonSize = new System.Drawing.Size(128, 128);
            this.buttonTestPrint.Checked = false;
            this.buttonTestPrint.DatabaseKey = "Common.MakeTestPrint";
            this.buttonTestPrint.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonTestPrint.Hilighted = false;
            this.buttonTestPrint.IdentifierForControl = null;
            this.buttonTestPrint.Location = new System.Drawing.Point(418, 251);
            this.buttonTestPrint.Name = "buttonTestPrint";
            this.buttonTestPrint.SecureLogging = false;
            this.buttonTestPrint.Size = new System.Drawing.Size(220, 174);
            this.buttonTestPrint.StaticContentControl = true;
            this.buttonTestPrint.TabIndex = 36;
            this.buttonTestPrint.Text = "buttonBlankTestPrint";
            this.buttonTestPrint.TextAlignLocked = false;
            this.buttonTestPrint.TextColorKey = "Form.SmallButtonLabel";
            this.buttonTestPrint.TextDatabaseKey = "PrinterSetup.ButtonTestPrint";
            this.buttonTestPrint.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonTestPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonTestPrint.TextMargin = 0;
            this.buttonTestPrint.TextOpacity = ((byte)(255));
            this.buttonTestPrint.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonTestPrint.TextUseParentText = false;
            this.buttonTestPrint.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonTestPrint.UseVisualStyleBackColor = true;
            this.buttonTestPrint.Click += new System.EventHandler(this.buttonTestPrint_Click);
            // 
            // buttonBlankTestPrint
            // 
            this.buttonBlankTestPrint.ButtonSize = new System.Drawing.Size(50, 50);
            this.buttonBlankTestPrint.Checked = false;
            this.buttonBlankTestPrint.DatabaseKey = "Common.MakeBlankTestPrint";
            this.buttonBlankTestPrint.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonBlankTestPrint.Hilighted = false;
            this.buttonBlankTestPrint.IdentifierForControl = null;
            this.buttonBlankTestPrint.Location = new System.Drawing.Point(418, 462);
            this.buttonBlankTestPrint.Name = "buttonBlankTestPrint";
            this.buttonBlankTestPrint.SecureLogging = false;
            this.buttonBlankTestPrint.Size = new System.Drawing.Size(220, 174);
            this.buttonBlankTestPrint.StaticContentControl = true;
            this.buttonBlankTestPrint.TabIndex = 37;
            this.buttonBlankTestPrint.Text = "imageButtonWithLabel";
            this.buttonBlankTestPrint.TextAlignLocked = false;
			this.buttonBlankTestPrint.TextColorKey = "Form.SmallButtonLabel";
            this.buttonBlankTestPrint.TextDatabaseKey = "PrinterSetup.ButtonBlankTestPrint";
            this.buttonBlankTestPrint.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonBlankTestPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonBlankTestPrint.TextMargin = 0;
            this.buttonBlankTestPrint.TextOpacity = ((byte)(255));
            this.buttonBlankTestPrint.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonBlankTestPrint.TextUseParentText = false;
            this.buttonBlankTestPrint.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonBlankTestPrint.UseVisualStyleBackColor = true;
            this.buttonBlankTestPrint.Click += new System.EventHandler(this.buttonBlankTestPrint_Click);
            // 
            // buttonGreetingCardTestPrint
            // 
            this.buttonGreetingCardTestPrint.ButtonSize = new System.Drawing.Size(128, 128);
            this.buttonGreetingCardTestPrint.Checked = false;
            this.buttonGreetingCardTestPrint.DatabaseKey = "Common.MakeTestPrint";
            this.buttonGreetingCardTestPrint.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonGreetingCardTestPrint.Hilighted = false;
            this.buttonGreetingCardTestPrint.IdentifierForControl = null;
            this.buttonGreetingCardTestPrint.Location = new System.Drawing.Point(720, 251);
            this.buttonGreetingCardTestPrint.Name = "buttonGreetingCardTestPrint";
            this.buttonGreetingCardTestPrint.SecureLogging = false;
            this.buttonGreetingCardTestPrint.Size = new System.Drawing.Size(220, 174);
            this.buttonGreetingCardTestPrint.StaticContentControl = true;
            this.buttonGreetingCardTestPrint.TabIndex = 38;
            this.buttonGreetingCardTestPrint.Text = "buttonGreetingCardTestPrint";
            this.buttonGreetingCardTestPrint.TextAlignLocked = false;
            this.buttonGreetingCardTestPrint.TextColorKey = "Form.SmallButtonLabel";
            this.buttonGreetingCardTestPrint.TextDatabaseKey = "PrinterSetup.ButtonGreetingcardTestPrint";
            this.buttonGreetingCardTestPrint.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonGreetingCardTestPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonGreetingCardTestPrint.TextMargin = 0;
            this.buttonGreetingCardTestPrint.TextOpacity = ((byte)(255));
            this.buttonGreetingCardTestPrint.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonGreetingCardTestPrint.TextUseParentText = false;
            this.buttonGreetingCardTestPrint.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonGreetingCardTestPrint.UseVisualStyleBackColor = true;
            this.buttonGreetingCardTestPrint.Click += new System.EventHandler(this.buttonGreetingCardTestPrint_Click);
            // 
            // FormSetupDL2100MainXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.buttonGreetingCardTestPrint);
            this.Controls.Add(this.buttonBlankTestPrint);
            this.Controls.Add(this.buttonTestPrint);
            this.Controls.Add(this.buttonColorAdjust);
            this.Controls.Add(this.buttonNetworkConnection);
            this.MessageTextKey = "PrinterSetup.FormMain";
            this.Name = "FormSetupDL2100MainXL";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupDL2100MainXL";
            this.Controls.SetChildIndex(this.buttonNetworkConnection, 0);
            this.Controls.SetChildIndex(this.buttonColorAdjust, 0);
            this.Controls.SetChildIndex(this.buttonTestPrint, 0);
            this.Controls.SetChildIndex(this.buttonBlankTestPrint, 0);
            this.Controls.SetChildIndex(this.buttonGreetingCardTestPrint, 0);
            this.ResumeLayout(false);
        }

        public void KioskViewActivated()
        {
            if (MyController != null)
            {
                MyController.EnteringForm();
                if (MyController.getPrinterEnabled() == true)
                {
                    this.buttonColorAdjust.Enabled = true;
                    this.buttonTestPrint.Enabled = true;
                }
                else
                {
                    this.buttonColorAdjust.Enabled = false;
                    this.buttonTestPrint.Enabled = false;
                }
            }
        }

        private void buttonColorAdjust_Click(object sender, EventArgs e)
        {
            if (this.MyController != null)
            {
                _logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", this.Name, this.buttonColorAdjust.Name);
                if (MyController.isPrintQueueBusy() == true)
                {
                    KioskMessageBoxXL theBox = new KioskMessageBoxXL();
                    theBox.TextColor = System.Drawing.Color.White;
                    theBox.LabelDatabaseKeys = "Common.OK";
                    theBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                    theBox.BackgroundDatabaseKey = "Dialog.Background.Alert"; ;
                    theBox.MessageDatabaseKey = "PrinterSetup.MessageBusy";
                    theBox.ShowDialog();
                    return;
                }

                this.MyController.doColorAdjust();
            }
        }

        private void buttonTestPrint_Click(object sender, EventArgs e)
        {
            if (this.MyController != null)
            {
                _logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", this.Name, this.buttonTestPrint.Name);
                this.MyController.doTestPrint();
            }
        }

        private void buttonNetworkConnection_Click(object sender, EventArgs e)
        {
            if (this.MyController != null)
            {
                _logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", this.Name, this.buttonNetworkConnection.Name);
                if (MyController.CanIHaveNetworkPrinters() == false)
                {
                    KioskMessageBoxXL theBox = new KioskMessageBoxXL();
                    theBox.TextColor = System.Drawing.Color.White;
                    theBox.LabelDatabaseKeys = "Common.OK";
                    theBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                    theBox.BackgroundDatabaseKey = "Dialog.Background.Alert"; ;
                    theBox.MessageDatabaseKey = "PrinterSetup.CannotSupportNetworkPrinters";
                    theBox.ShowDialog();
                    MyController.removeNetworkConnectionCapability();
                    return;
                }
                else if (MyController.isPrintQueueBusy() == true)
                {
                    KioskMessageBoxXL theBox = new KioskMessageBoxXL();
                    theBox.TextColor = System.Drawing.Color.White;
                    theBox.LabelDatabaseKeys = "Common.OK";
                    theBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                    theBox.BackgroundDatabaseKey = "Dialog.Background.Alert"; ;
                    theBox.MessageDatabaseKey = "PrinterSetup.MessageBusy";
                    theBox.ShowDialog();
                    return;
                }

                this.MyController.doNetworkConnection();
            }
        }
        #region Private Methods

        private void buttonBlankTestPrint_Click(object sender, EventArgs e)
        {
            if (this.MyController != null)
            {
                _logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", this.Name, this.buttonBlankTestPrint.Name);
                KioskMessageBoxXL theBox = new KioskMessageBoxXL();
                theBox.TextColor = System.Drawing.Color.White;
                theBox.LabelDatabaseKeys = "Common.OK";
                theBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                theBox.BackgroundDatabaseKey = "Dialog.Background.Alert"; ;
                theBox.MessageDatabaseKey = "PrinterSetup.InfoMessageBlankTestPrint";
                theBox.ShowDialog();
                this.MyController.doBlankTestPrint();
            }
        }
        private void buttonGreetingCardTestPrint_Click(object sender, EventArgs e)
        {
            if (this.MyController != null)
            {
                _logger.LogInfo("Button Pressed in Form: {0} Button: {1}.", this.Name, this.buttonGreetingCardTestPrint.Name);
                this.MyController.doGreetingCardTestPrint();
            }
        }
        #endregion
    }
}
