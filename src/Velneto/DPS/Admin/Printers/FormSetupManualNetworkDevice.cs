/*
 * Shows a kiosk setup screen where a printer's network address is typed in, tested and saved, with
 * an optional choice between two manufacturers. The form keeps almost no state of its own. Each
 * edit or click is passed to an IController, obtained by casting the base Controller. RefreshView
 * then reads back the instruction text keys, which buttons are enabled and whether the
 * manufacturer choice is shown. The printer type is read from the navigator once, at construction.
 * On every activation it is handed to the controller before EnteringForm runs, and it also picks
 * the title key.
 */
namespace Velneto.DPS.Admin.Printers
{
    using Velneto.RetailPlatform.Gui.WinForm;
    using Microsoft.ApplicationBlocks.UIProcess;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class FormSetupManualNetworkDevice : FormSetupBase, IKioskViewTransition
    {
        private IContainer components;
        private TransparentLabel txtInstructions;
        private TransparentLabel lblInstructions;
        private ImageBox imgInstructions;
        private ImageBox imgSidePanel;
        private ImageButton btnTestConnection;
        private TransparentLabel lblIPAddress;
        private TextBox editIPAddress;
        private ImageBox fieldIPAddress;
        private TransparentLabel lblCanon;
        private TransparentLabel lblEpson;
        private ImageToggleButton btnCanon;
        private ImageToggleButton btnEpson;
        private TransparentLabel lblPrinterManufacturer;
        private ImageBox imgBgPrinterManu;

        private Velneto.RetailPlatform.Logging.LoggingHelper _log = new Velneto.RetailPlatform.Logging.LoggingHelper("FormSetupManualNetworkDevice");
        /// <summary>
        /// Starts empty, so if reading the attribute fails the title key is the bare
        /// "FormSetupManualNetworkDevice.Title" with nothing appended.
        /// </summary>
        private string _strPrinterType = "";

        #region CONSTRUCTOR 

        public FormSetupManualNetworkDevice(ViewSettings viewSettings) : base(viewSettings)
        {                        
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();

            try
            {
                _strPrinterType = viewSettings.Navigator.GetAttribute("PrinterName", "");
            }
            catch (Exception ex)
            {
                // The exception is only logged, so the form is still built, with an empty printer
                // type.
                this._log.LogErr("Exception occurred while initializing the form. {0}", ex.ToString());
            }
        }

        #endregion

        #region PROPERTIES 

        #region GUI PROPERTIES

        // gets the controller cast as the right interface
        private IController MyController
        {
            // If the controller does not implement this nested interface, the cast throws.
            // RefreshView and KioskViewActivated catch and log that, but the click handlers do not
            // catch it.
            get { return (IController) Controller; }
        }
        #endregion

        #region INTERFACE IKioskViewTransition

        public void KioskViewActivated()
        {
            try
            {
                // The type is assigned before EnteringForm, and NetworkAddress is read after it,
                // so the text box shows whatever address the controller holds once entering is
                // done.
                MyController.PrinterType = _strPrinterType;
                MyController.EnteringForm();
                // For example, a printer type of "Receipt" gives the key
                // "FormSetupManualNetworkDevice.TitleReceipt".
                lblTitle.DatabaseKey = "FormSetupManualNetworkDevice.Title" + _strPrinterType;
                // When the text actually changes, this raises editIPAddress_TextChanged, which
                // writes the same value back to the controller and refreshes the view.
                editIPAddress.Text = MyController.NetworkAddress;
            }
            catch (Exception ex)
            {
                this._log.LogErr("Exception occurred while initializing the form. {0}", ex.ToString());
            }

            // Sits outside the try block, so the view is still refreshed from the controller even
            // if activation threw part way.
            RefreshView();
        }

        #endregion

        #endregion

        #region METHODS 

        #region GUI EVENT HANDLERS

        protected override void btnSave_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // update the gui so that it shows that we are saving the settings
            txtInstructions.DatabaseKey = "FormSetupNetworkDevice.waitReconfig";
            lblInstructions.DatabaseKey = "FormSetupNetworkDevice.lblUpdating";
            // Forces an immediate repaint so the "updating" text is visible during the blocking
            // save call. Otherwise RefreshView would replace these keys before they were ever
            // painted.
            this.Update();

            MyController.SaveBtnClicked();
            // Replaces the interim keys with the controller's own instruction keys and button
            // states once the save returns.
            RefreshView();
            Cursor.Current = Cursors.Default;
        } 

        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            MyController.CancelBtnClicked();
        }

        private void editIPAddress_TextChanged(object sender, EventArgs e)
        {
            // Runs on every keystroke, so whether the test and save buttons are enabled follows
            // the address as it is typed.
            MyController.NetworkAddress = editIPAddress.Text;
            RefreshView();
        }

        private void btnTestConnection_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // update the gui so that it shows that we are testing the connection
            txtInstructions.DatabaseKey = "FormSetupManualNetworkDevice.waitTestConnection";
            lblInstructions.DatabaseKey = "FormSetupNetworkDevice.lblTestInProgress";
            this.Update();

            MyController.TestConnectionBtnClicked();
            RefreshView();
            Cursor.Current = Cursors.Default;
        }

        private void btnManufacturer_Click(object sender, EventArgs e)
        {            
            btnCanon.Checked = false;
            btnEpson.Checked = false;
            ((ImageToggleButton)sender).Checked = true;
            // The choice reaches the controller only while manufacturers are displayed. The Tag
            // values "EPSON" and "CANON" are set in InitializeComponent.
            if (MyController.DisplayPrinterManufacturers)
            {
                if (btnEpson.Checked)
                {
                    MyController.PrinterManufacturer = btnEpson.Tag.ToString();
                }
                else
                {
                    MyController.PrinterManufacturer = btnCanon.Tag.ToString();
                }
            }       
        }
      
        #endregion

        private void RefreshView()
        {
            try
            {
                txtInstructions.DatabaseKey = MyController.InstructionText;
                lblInstructions.DatabaseKey = MyController.InstructionTitle;

                btnTestConnection.Enabled = MyController.EnableTestConnectionBtn;
                btnSave.Enabled = MyController.EnableSaveBtn;       

                // Besides changing visibility, this re-syncs the checked toggle from the
                // controller on every refresh.
                DisplayPrinterManufacturer(MyController.DisplayPrinterManufacturers);
            }
            catch (Exception ex)
            {
                this._log.LogErr("Exception occurred while refreshing the view. {0}", ex.ToString());
            }
        }

        private void DisplayPrinterManufacturer(bool display)
        {
            btnEpson.Visible = display;
            btnCanon.Visible = display;
            
            lblEpson.Visible = display;
            lblCanon.Visible = display;

            lblPrinterManufacturer.Visible = display;
            imgBgPrinterManu.Visible = display;
            
            btnEpson.Checked = false;
            btnCanon.Checked = false;
            // Any value other than the Epson tag checks Canon, so exactly one toggle is checked,
            // even while both are hidden.
            if (MyController.PrinterManufacturer.Equals(btnEpson.Tag.ToString()))
            {
                btnEpson.Checked = true;
            }
            else
            {
                btnCanon.Checked = true;
            }
        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtInstructions = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblInstructions = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imgInstructions = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imgSidePanel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.btnTestConnection = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblIPAddress = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.editIPAddress = new System.Windows.Forms.TextBox();
            this.fieldIPAddress = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.lblCanon = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblEpson = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnCanon = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.btnEpson = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblPrinterManufacturer = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imgBgPrinterManu = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "FormSetupManualNetworkDevice.Title";
            this.lblTitle.TextDatabaseKey = "FormSetupManualNetworkDevice.Title";
            // 
            // txtInstructions
            // 
            this.txtInstructions.DatabaseKey = "";
            this.txtInstructions.Font = new System.Drawing.Font("Arial", 9F);
            this.txtInstructions.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.txtInstructions.ForeColor = System.Drawing.Color.White;
            this.txtInstructions.IdentifierForControl = null;
            this.txtInstructions.Location = new System.Drawing.Point(684, 103);
            this.txtInstructions.Name = "txtInstructions";
            this.txtInstructions.Size = new System.Drawing.Size(301, 420);
            this.txtInstructions.StaticContentControl = true;
            this.txtInstructions.TabIndex = 236;
            this.txtInstructions.Text = "txtInstructions";
            this.txtInstructions.TextAlignLocked = false;
            this.txtInstructions.TextColorKey = null;
            this.txtInstructions.TextDatabaseKey = "";
            this.txtInstructions.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.txtInstructions.TextMargin = 0;
            this.txtInstructions.TextOpacity = ((byte)(255));
            this.txtInstructions.TextTrimming = System.Drawing.StringTrimming.Word;
            this.txtInstructions.TextUseParentText = true;
            this.txtInstructions.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblInstructions
            // 
            this.lblInstructions.DatabaseKey = "FormSetupNetworkDevice.lblInstructions";
            this.lblInstructions.Font = new System.Drawing.Font("Arial", 9F);
            this.lblInstructions.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.lblInstructions.ForeColor = System.Drawing.Color.White;
            this.lblInstructions.IdentifierForControl = null;
            this.lblInstructions.Location = new System.Drawing.Point(674, 65);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(321, 22);
            this.lblInstructions.StaticContentControl = true;
            this.lblInstructions.TabIndex = 235;
            this.lblInstructions.Text = "lblInstructions";
            this.lblInstructions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblInstructions.TextAlignLocked = false;
            this.lblInstructions.TextColorKey = null;
            this.lblInstructions.TextDatabaseKey = "FormSetupNetworkDevice.lblInstructions";
            this.lblInstructions.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.lblInstructions.TextMargin = 0;
            this.lblInstructions.TextOpacity = ((byte)(255));
            this.lblInstructions.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblInstructions.TextUseParentText = true;
            this.lblInstructions.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imgInstructions
            // 
            this.imgInstructions.DatabaseKey = "FormSetupNetworkDevice.Instructions";
            this.imgInstructions.Location = new System.Drawing.Point(674, 93);
            this.imgInstructions.Name = "imgInstructions";
            this.imgInstructions.Size = new System.Drawing.Size(321, 440);
            this.imgInstructions.TabIndex = 238;
            // 
            // imgSidePanel
            // 
            this.imgSidePanel.DatabaseKey = "FormSetupNetworkDevice.SidePanel";
            this.imgSidePanel.Location = new System.Drawing.Point(657, 49);
            this.imgSidePanel.Name = "imgSidePanel";
            this.imgSidePanel.Size = new System.Drawing.Size(367, 701);
            this.imgSidePanel.TabIndex = 237;
            // 
            // btnTestConnection
            // 
            this.btnTestConnection.DatabaseKey = "Setup.Common.btnButton";
            this.btnTestConnection.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnTestConnection.Hilighted = false;
            this.btnTestConnection.IdentifierForControl = null;
            this.btnTestConnection.Location = new System.Drawing.Point(381, 81);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Size = new System.Drawing.Size(139, 56);
            this.btnTestConnection.StaticContentControl = true;
            this.btnTestConnection.TabIndex = 239;
            this.btnTestConnection.Text = null;
            this.btnTestConnection.TextAlignLocked = false;
            this.btnTestConnection.TextColorKey = null;
            this.btnTestConnection.TextDatabaseKey = "FormSetupManualNetworkDevice.btnTest";
            this.btnTestConnection.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnTestConnection.TextMargin = 0;
            this.btnTestConnection.TextOpacity = ((byte)(255));
            this.btnTestConnection.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnTestConnection.TextUseParentText = false;
            this.btnTestConnection.Trimming = System.Drawing.StringTrimming.Word;
            this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
            // 
            // lblIPAddress
            // 
            this.lblIPAddress.DatabaseKey = "FormSetupManualNetworkDevice.lblIPAddress";
            this.lblIPAddress.Font = new System.Drawing.Font("Arial", 9F);
            this.lblIPAddress.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.lblIPAddress.ForeColor = System.Drawing.Color.White;
            this.lblIPAddress.IdentifierForControl = null;
            this.lblIPAddress.Location = new System.Drawing.Point(71, 76);
            this.lblIPAddress.Name = "lblIPAddress";
            this.lblIPAddress.Size = new System.Drawing.Size(261, 24);
            this.lblIPAddress.StaticContentControl = true;
            this.lblIPAddress.TabIndex = 240;
            this.lblIPAddress.Text = "lblIPAddress";
            this.lblIPAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblIPAddress.TextAlignLocked = false;
            this.lblIPAddress.TextColorKey = null;
            this.lblIPAddress.TextDatabaseKey = "FormSetupManualNetworkDevice.lblIPAddress";
            this.lblIPAddress.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.lblIPAddress.TextMargin = 0;
            this.lblIPAddress.TextOpacity = ((byte)(255));
            this.lblIPAddress.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblIPAddress.TextUseParentText = true;
            this.lblIPAddress.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // editIPAddress
            // 
            this.editIPAddress.BackColor = System.Drawing.Color.Black;
            this.editIPAddress.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.editIPAddress.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.editIPAddress.ForeColor = System.Drawing.Color.White;
            this.editIPAddress.Location = new System.Drawing.Point(66, 111);
            this.editIPAddress.MaxLength = 256;
            this.editIPAddress.Name = "editIPAddress";
            this.editIPAddress.Size = new System.Drawing.Size(265, 20);
            this.editIPAddress.TabIndex = 242;
            this.editIPAddress.TextChanged += new System.EventHandler(this.editIPAddress_TextChanged);
            // 
            // fieldIPAddress
            // 
            this.fieldIPAddress.DatabaseKey = "FormRBMAutoLicense.txtEditBoxImage";
            this.fieldIPAddress.Location = new System.Drawing.Point(61, 106);
            this.fieldIPAddress.Name = "fieldIPAddress";
            this.fieldIPAddress.Size = new System.Drawing.Size(271, 29);
            this.fieldIPAddress.TabIndex = 241;
            this.fieldIPAddress.TabStop = false;
            // 
            // lblCanon
            // 
            this.lblCanon.DatabaseKey = "FormSetupManualNetworkDevice.lblCanon";
            this.lblCanon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCanon.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.lblCanon.ForeColor = System.Drawing.Color.White;
            this.lblCanon.IdentifierForControl = null;
            this.lblCanon.Location = new System.Drawing.Point(146, 325);
            this.lblCanon.Name = "lblCanon";
            this.lblCanon.Size = new System.Drawing.Size(199, 23);
            this.lblCanon.StaticContentControl = true;
            this.lblCanon.TabIndex = 327;
            this.lblCanon.Text = "label";
            this.lblCanon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCanon.TextAlignLocked = false;
            this.lblCanon.TextColorKey = null;
            this.lblCanon.TextDatabaseKey = "FormSetupManualNetworkDevice.lblCanon";
            this.lblCanon.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.lblCanon.TextMargin = 0;
            this.lblCanon.TextOpacity = ((byte)(255));
            this.lblCanon.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblCanon.TextUseParentText = true;
            this.lblCanon.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblEpson
            // 
            this.lblEpson.DatabaseKey = "FormSetupManualNetworkDevice.lblEpson";
            this.lblEpson.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEpson.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.lblEpson.ForeColor = System.Drawing.Color.White;
            this.lblEpson.IdentifierForControl = null;
            this.lblEpson.Location = new System.Drawing.Point(146, 246);
            this.lblEpson.Name = "lblEpson";
            this.lblEpson.Size = new System.Drawing.Size(199, 23);
            this.lblEpson.StaticContentControl = true;
            this.lblEpson.TabIndex = 326;
            this.lblEpson.Text = "label";
            this.lblEpson.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblEpson.TextAlignLocked = false;
            this.lblEpson.TextColorKey = null;
            this.lblEpson.TextDatabaseKey = "FormSetupManualNetworkDevice.lblEpson";
            this.lblEpson.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.lblEpson.TextMargin = 0;
            this.lblEpson.TextOpacity = ((byte)(255));
            this.lblEpson.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblEpson.TextUseParentText = true;
            this.lblEpson.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnCanon
            // 
            this.btnCanon.Checked = false;
            this.btnCanon.DatabaseKey = "CommonAdminForm.RadioButton";
            this.btnCanon.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.btnCanon.Hilighted = false;
            this.btnCanon.IdentifierForControl = null;
            this.btnCanon.Location = new System.Drawing.Point(84, 317);
            this.btnCanon.Name = "btnCanon";
            this.btnCanon.Size = new System.Drawing.Size(40, 52);
            this.btnCanon.StaticContentControl = true;
            this.btnCanon.TabIndex = 325;
            this.btnCanon.Tag = "CANON";
            this.btnCanon.Text = "imageToggleButton1";
            this.btnCanon.TextAlignLocked = false;
            this.btnCanon.TextColorKey = null;
            this.btnCanon.TextDatabaseKey = null;
            this.btnCanon.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.btnCanon.TextMargin = 0;
            this.btnCanon.TextOpacity = ((byte)(255));
            this.btnCanon.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnCanon.TextUseParentText = false;
            this.btnCanon.Trimming = System.Drawing.StringTrimming.Word;
            this.btnCanon.UseVisualStyleBackColor = true;
            this.btnCanon.Click += new System.EventHandler(this.btnManufacturer_Click);
            // 
            // btnEpson
            // 
            this.btnEpson.Checked = false;
            this.btnEpson.DatabaseKey = "CommonAdminForm.RadioButton";
            this.btnEpson.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.btnEpson.Hilighted = false;
            this.btnEpson.IdentifierForControl = null;
            this.btnEpson.Location = new System.Drawing.Point(84, 237);
            this.btnEpson.Name = "btnEpson";
            this.btnEpson.Size = new System.Drawing.Size(40, 52);
            this.btnEpson.StaticContentControl = true;
            this.btnEpson.TabIndex = 324;
            this.btnEpson.Tag = "EPSON";
            this.btnEpson.Text = "imageToggleButton1";
            this.btnEpson.TextAlignLocked = false;
            this.btnEpson.TextColorKey = null;
            this.btnEpson.TextDatabaseKey = null;
            this.btnEpson.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.btnEpson.TextMargin = 0;
            this.btnEpson.TextOpacity = ((byte)(255));
            this.btnEpson.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnEpson.TextUseParentText = false;
            this.btnEpson.Trimming = System.Drawing.StringTrimming.Word;
            this.btnEpson.UseVisualStyleBackColor = true;
            this.btnEpson.Click += new System.EventHandler(this.btnManufacturer_Click);
            // 
            // lblPrinterManufacturer
            // 
            this.lblPrinterManufacturer.DatabaseKey = "FormSetupManualNetworkDevice.lblManufacturer";
            this.lblPrinterManufacturer.Font = new System.Drawing.Font("Arial", 10F);
            this.lblPrinterManufacturer.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblPrinterManufacturer.ForeColor = System.Drawing.Color.White;
            this.lblPrinterManufacturer.IdentifierForControl = null;
            this.lblPrinterManufacturer.Location = new System.Drawing.Point(71, 177);
            this.lblPrinterManufacturer.Name = "lblPrinterManufacturer";
            this.lblPrinterManufacturer.Size = new System.Drawing.Size(250, 24);
            this.lblPrinterManufacturer.StaticContentControl = true;
            this.lblPrinterManufacturer.TabIndex = 323;
            this.lblPrinterManufacturer.Text = "transparentLabel5";
            this.lblPrinterManufacturer.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblPrinterManufacturer.TextAlignLocked = false;
            this.lblPrinterManufacturer.TextColorKey = null;
            this.lblPrinterManufacturer.TextDatabaseKey = "FormSetupManualNetworkDevice.lblManufacturer";
            this.lblPrinterManufacturer.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblPrinterManufacturer.TextMargin = 0;
            this.lblPrinterManufacturer.TextOpacity = ((byte)(255));
            this.lblPrinterManufacturer.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblPrinterManufacturer.TextUseParentText = true;
            this.lblPrinterManufacturer.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imgBgPrinterManu
            // 
            this.imgBgPrinterManu.DatabaseKey = "CommonAdminForm.SetupPlatform2";
            this.imgBgPrinterManu.Location = new System.Drawing.Point(61, 207);
            this.imgBgPrinterManu.Name = "imgBgPrinterManu";
            this.imgBgPrinterManu.Size = new System.Drawing.Size(307, 198);
            this.imgBgPrinterManu.TabIndex = 322;
            this.imgBgPrinterManu.TabStop = false;
            // 
            // FormSetupManualNetworkDevice
            // 
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.lblCanon);
            this.Controls.Add(this.lblEpson);
            this.Controls.Add(this.btnCanon);
            this.Controls.Add(this.btnEpson);
            this.Controls.Add(this.lblPrinterManufacturer);
            this.Controls.Add(this.imgBgPrinterManu);
            this.Controls.Add(this.editIPAddress);
            this.Controls.Add(this.fieldIPAddress);
            this.Controls.Add(this.lblIPAddress);
            this.Controls.Add(this.btnTestConnection);
            this.Controls.Add(this.txtInstructions);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.imgInstructions);
            this.Controls.Add(this.imgSidePanel);
            this.Name = "FormSetupManualNetworkDevice";
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.imgSidePanel, 0);
            this.Controls.SetChildIndex(this.imgInstructions, 0);
            this.Controls.SetChildIndex(this.lblInstructions, 0);
            this.Controls.SetChildIndex(this.txtInstructions, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.btnTestConnection, 0);
            this.Controls.SetChildIndex(this.lblIPAddress, 0);
            this.Controls.SetChildIndex(this.fieldIPAddress, 0);
            this.Controls.SetChildIndex(this.editIPAddress, 0);
            this.Controls.SetChildIndex(this.imgBgPrinterManu, 0);
            this.Controls.SetChildIndex(this.lblPrinterManufacturer, 0);
            this.Controls.SetChildIndex(this.btnEpson, 0);
            this.Controls.SetChildIndex(this.btnCanon, 0);
            this.Controls.SetChildIndex(this.lblEpson, 0);
            this.Controls.SetChildIndex(this.lblCanon, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region INTERFACES 

        /// <summary>
        /// The only controller members the form calls. Its handlers use the setters, the click
        /// methods and EnteringForm, and RefreshView reads the getters after each action.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            string PrinterType { get; set; }
            string InstructionText { get; }
            string InstructionTitle { get; }
            string NetworkAddress {  get; set;  }
            void TestConnectionBtnClicked();
            bool EnableTestConnectionBtn { get; }
            bool EnableSaveBtn { get; }
            void SaveBtnClicked();
            void CancelBtnClicked();
            bool DisplayPrinterManufacturers { get; }
            string PrinterManufacturer { get; set; }
        }

        #endregion 
    }
}
