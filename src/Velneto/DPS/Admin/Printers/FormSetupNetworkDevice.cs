/*
 * A kiosk setup screen shows how the current printer is connected, lets the user search for
 * printers, pick one from a list, switch to manual configuration, save or cancel. All state and
 * decisions live in a controller reached through the nested IController interface. The form
 * forwards each button click to that controller and then redraws from the controller's properties.
 * The printer type is read from the navigator in the constructor and handed to the controller on
 * every activation, before EnteringForm is called. Search rebuilds the list rows, and each row's
 * toggle button stores its row index in Tag, which is how a click is mapped back to a printer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Logging;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.ConfigConnectPrinterDevice;
using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.Admin.Printers
{
    public class FormSetupNetworkDevice : FormSetupBase, IKioskViewTransition
    {
        public FormSetupNetworkDevice(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();

            try
            {
                // The printer type read here is later appended to the title key, so a value of "X"
                // gives the key "FormSetupNetworkDevice.TitleX"; if this throws, the field keeps
                // "" and the key is the bare prefix.
                _strPrinterType = viewSettings.Navigator.GetAttribute("PrinterName", "");
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while initializing the form. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Casts on every access, so a controller that does not implement IController raises
        /// InvalidCastException at each use rather than once.
        /// </summary>
        private IController MyController { get { return (IController)Controller; } }

        #region IKioskViewTransition Members

        public void KioskViewActivated()
        {
            // The type is assigned before EnteringForm so the controller already holds it during
            // that call.
            MyController.PrinterType = _strPrinterType;
            MyController.EnteringForm();

            try
            {
                lblTitle.DatabaseKey = "FormSetupNetworkDevice.Title" + _strPrinterType;
                // Everything is reset and hidden on each activation, so details from an earlier
                // visit stay hidden unless the connection is Ethernet again.
                txtIPAddress.Text = "";
                txtSerialNumber.Text = "";
                txtIPAddress.Visible = false;
                txtSerialNumber.Visible = false;
                txtPrinterModel.Visible = false;
                lblIPAddress.Visible = false;
                lblSerialNumber.Visible = false;
                lblPrinterModel.Visible = false;

                // Only ETHERNET reveals the address, serial and model fields; USB and any other
                // value show just the connection-type text.
                switch (MyController.GetConnectionType())
                {
                    case eConnection.ETHERNET:
                        txtConnectionType.DatabaseKey = "FormSetupNetworkDevice.NetworkConnected";
                        txtIPAddress.Visible = true;
                        txtSerialNumber.Visible = true;
                        txtPrinterModel.Visible = true;
                        lblIPAddress.Visible = true;
                        lblSerialNumber.Visible = true;
                        lblPrinterModel.Visible = true;

                        txtIPAddress.Text = MyController.LastKnownNetworkAddress;
                        txtSerialNumber.Text = MyController.LastKnownSerialNumber;
                        txtPrinterModel.Text = MyController.PrinterModel;

                        break;

                    case eConnection.USB:
                        txtConnectionType.DatabaseKey = "FormSetupNetworkDevice.USBConnected";
                        break;

                    default:
                        txtConnectionType.DatabaseKey = "FormSetupNetworkDevice.lblNotConfigured";
                        break;
                }
                
                // Rows from a previous search are dropped, so the list stays empty until the user
                // searches again.
                scrollPrinterList.ResetControlList();
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while initializing the current printer information. {0}", e.ToString());
            }

            // Called outside the try, so buttons and instructions are refreshed even when the
            // setup above failed.
            RefreshView();
        }

        #endregion

        #region Button Functions

        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                txtInstructions.DatabaseKey = "FormSetupNetworkDevice.waitWhileSearching";
                lblInstructions.DatabaseKey = "FormSetupNetworkDevice.lblSearching";
                // Forces a repaint so the "searching" texts and wait cursor appear before the
                // blocking search call below.
                Update();

                // Runs on the UI thread; the form does not respond until the controller returns.
                MyController.SearchPrintersBtnClicked();

                InitPrinterList();
            }
            catch (Exception exc)
            {
                _log.LogErr("Exception occurred while searching for network printers. {0}", exc.ToString());
            }

            // Outside the try, so the cursor is restored even after a logged exception.
            Cursor.Current = Cursors.Default;
        }

        private void btnManualConfig_Click(object sender, EventArgs e)
        {
            MyController.ManualConfigBtnClicked();

            RefreshView();
        }

        // this function determines which row was selected
        protected void radio_Click(object sender, System.EventArgs e)
        {
            Control radio = sender as Control;

            // A sender that is not a Control is ignored, leaving the selection unchanged.
            if (radio == null)
                return;

            // get the selected row
            if (MyController.SelectedPrinter >= 0)
            {
                // get a list of controls in the selected row
                List<Control> listControls = scrollPrinterList.GetControlsInRow(MyController.SelectedPrinter);

                // clear the previously selected row
                foreach (Control ctrl in listControls)
                {
                    // Only the first toggle found in the old row is unchecked; each row built by
                    // InitPrinterList holds exactly one.
                    if (ctrl is ImageToggleButton)
                    {
                        ((ImageToggleButton)ctrl).Checked = false;

                        break;
                    }
                }
            }

            // set the new selected row
            ((ImageToggleButton)sender).Checked = true;
            // Tag holds the row index set in InitPrinterList; unboxing to int fails for any other
            // tag type.
            int index = (int)radio.Tag;
            // The controller's setter runs only when the index actually changes, so clicking the
            // already-selected row does not reassign it.
            if (MyController.SelectedPrinter != index)
                MyController.SelectedPrinter = index;

            // RefreshView re-syncs every toggle with SelectedPrinter, covering rows the loop above
            // did not touch.
            RefreshView();
        }

        protected override void btnSave_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            txtInstructions.DatabaseKey = "FormSetupNetworkDevice.waitReconfig";
            lblInstructions.DatabaseKey = "FormSetupNetworkDevice.lblUpdating";
            // Repaints the updating texts before the blocking save, as the search handler does.
            Update();

            MyController.SaveBtnClicked();

            RefreshView();

            Cursor.Current = Cursors.Default;
        }

        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            // No refresh follows; what happens next is left to the controller.
            MyController.CancelBtnClicked();
        }

        #endregion

        #region Functions

        /// <summary>
        /// Pulls all visible state from the controller, so it can be called after any action
        /// without extra bookkeeping.
        /// </summary>
        private void RefreshView()
        {
            try
            {
                // update the instructions
                txtInstructions.DatabaseKey = MyController.InstructionText;

                // update the instructions title
                lblInstructions.DatabaseKey = MyController.InstructionTitle;

                // update buttons
                btnManualConfig.Enabled = MyController.EnableManualBtn;
                btnSearch.Enabled = MyController.EnableSearchBtn;
                btnSave.Enabled = MyController.EnableSaveBtn;

                // update the printer list
                if (MyController.NumberOfPrinters > 0)
                {
                    // A non-empty result list gets the normal chart background; an empty one gets
                    // the disabled variant.
                    scrollPrinterList.BackgroundImageKey = "FormSetupNetworkDevice.ChartBackground";

                    // clear all ImageToggleBoxes and then set the one for selected printer to Checked
                    Control.ControlCollection ctrlList = scrollPrinterList.Controls;
                    foreach (Control ctrl in ctrlList)
                    {
                        // The type comparison is exact, so only controls whose runtime type is
                        // ImageToggleButton are updated; each is checked only when its Tag equals
                        // SelectedPrinter.
                        if (ctrl.GetType().Equals(typeof(ImageToggleButton)))
                            ((ImageToggleButton)ctrl).Checked = ((int)ctrl.Tag == MyController.SelectedPrinter);
                    }
                }
                else
                {
                    scrollPrinterList.BackgroundImageKey = "FormSetupNetworkDevice.ChartBackgroundDis";
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while refreshing the view. {0}", e.ToString());
            }
        }

        // builds one row per found printer: radio button, name, serial number and IP address
        private void InitPrinterList()
        {
            try
            {
                // Clearing first keeps a repeated search from appending duplicate rows.
                scrollPrinterList.ResetControlList();
                string strIP = "";
                string strSerialNumber = "";
                string strName = "";

                // Printer indices run from 0 to NumberOfPrinters - 1; with zero printers no rows
                // are built.
                for (int i = 0; i < MyController.NumberOfPrinters; i++)
                {
                    strSerialNumber = MyController.GetSerialNumber(i);
                    strIP = MyController.GetIPAddress(i);
                    strName = MyController.GetPrinterName(i); 

                    ArrayList rowControls = new ArrayList();

                    //add blank label
                    TransparentLabel label1 = new TransparentLabel();
                    // Column widths are 21, 40, 40, 130, 25, 162 and 153, which add up to 571
                    // pixels per row, inside the 608-pixel list.
                    label1.Size = new System.Drawing.Size(21, 48);
                    label1.FontCategory = TextCategory.StaticListing;
                    label1.TextAlign = ContentAlignment.MiddleLeft;
                    label1.Text = "";
                    rowControls.Add(label1);

                    //add control radio image
                    ImageToggleButton imgTog = new ImageToggleButton();
                    imgTog.Size = new System.Drawing.Size(40, 40);
                    imgTog.DatabaseKey = "CommonAdminForm.RadioButton";
                    // A fresh list shows the controller's current selection checked, if it is
                    // still in range.
                    imgTog.Checked = (MyController.SelectedPrinter == i);
                    imgTog.Enabled = true;
                    // This index is what radio_Click and RefreshView compare against
                    // SelectedPrinter.
                    imgTog.Tag = i;
                    imgTog.Click += new EventHandler(radio_Click);
                    // Both events go to radio_Click, so a fast second tap still selects the row.
                    imgTog.DoubleClick += new EventHandler(radio_Click);
                    rowControls.Add(imgTog);

                    //add blank label
                    TransparentLabel blankLabel = new TransparentLabel();
                    blankLabel.Size = new System.Drawing.Size(40, 48);
                    blankLabel.FontCategory = TextCategory.StaticListing;
                    blankLabel.TextAlign = ContentAlignment.MiddleLeft;
                    blankLabel.Text = "";
                    rowControls.Add(blankLabel);

                    // add printer name
                    TransparentLabel lblName = new TransparentLabel();
                    lblName.Size = new System.Drawing.Size(130, 48);
                    lblName.FontCategory = TextCategory.StaticListing;
                    lblName.TextAlign = ContentAlignment.MiddleLeft;
                    lblName.Text = strName;
                    rowControls.Add(lblName);

                    //add a label spacer
                    TransparentLabel label2 = new TransparentLabel();
                    label2.Size = new System.Drawing.Size(25, 48);
                    label2.FontCategory = TextCategory.StaticListing;
                    label2.TextAlign = ContentAlignment.MiddleLeft;
                    label2.Text = "";
                    rowControls.Add(label2);

                    //add serial number
                    TransparentLabel label3 = new TransparentLabel();
                    label3.Size = new System.Drawing.Size(162, 48);
                    label3.FontCategory = TextCategory.StaticListing;
                    label3.TextAlign = ContentAlignment.MiddleLeft;
                    label3.Text = strSerialNumber;
                    rowControls.Add(label3);

                    //add ip address
                    TransparentLabel label4 = new TransparentLabel();
                    label4.Size = new System.Drawing.Size(153, 48);
                    label4.FontCategory = TextCategory.StaticListing;
                    label4.TextAlign = ContentAlignment.MiddleLeft;
                    label4.Text = strIP;
                    rowControls.Add(label4);

                    // The row number passed here is the same i that GetControlsInRow later
                    // receives.
                    scrollPrinterList.AddControls(rowControls, i);
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while initializing the list of printers. {0}", e.ToString());
            }


            // Runs even if building stopped partway, so whatever rows exist get their checked
            // state synced.
            RefreshView();
        }

        #endregion

        #region Original Methods

        protected override void Dispose(bool disposing)
        {
            // Releases designer components only on an explicit dispose, then lets the base class
            // clean up.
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
            this.btnManualConfig = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnSearch = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblSelectedPrinter = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblConnectionType = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblSerialNumber = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblIPAddress = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblInstructions = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.txtInstructions = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.txtIPAddress = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.txtSerialNumber = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.txtConnectionType = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblSelected = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblIPAddress2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblSerialNumber2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.scrollPrinterList = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.imgSidePanel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imgInstructions = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.lblSearchResults = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblPrinterModel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.txtPrinterModel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.borderPanel1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "FormSetupNetworkDevice.Title";
            this.lblTitle.TextDatabaseKey = "FormSetupNetworkDevice.Title";
            // 
            // btnManualConfig
            // 
            this.btnManualConfig.DatabaseKey = "Setup.Common.btnButton";
            this.btnManualConfig.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StaticListing;
            this.btnManualConfig.Hilighted = false;
            this.btnManualConfig.IdentifierForControl = null;
            this.btnManualConfig.Location = new System.Drawing.Point(162, 231);
            this.btnManualConfig.Name = "btnManualConfig";
            this.btnManualConfig.Size = new System.Drawing.Size(139, 56);
            this.btnManualConfig.StaticContentControl = true;
            this.btnManualConfig.TabIndex = 209;
            this.btnManualConfig.Text = null;
            this.btnManualConfig.TextAlignLocked = false;
            this.btnManualConfig.TextColorKey = null;
            this.btnManualConfig.TextDatabaseKey = "FormSetupNetworkDevice.btnManualConfig";
            this.btnManualConfig.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StaticListing;
            this.btnManualConfig.TextMargin = 0;
            this.btnManualConfig.TextOpacity = 255;
            this.btnManualConfig.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnManualConfig.TextUseParentText = false;
            this.btnManualConfig.Trimming = System.Drawing.StringTrimming.Word;
            this.btnManualConfig.Click += new System.EventHandler(this.btnManualConfig_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.DatabaseKey = "Setup.Common.btnButton";
            this.btnSearch.FontCategory = Velneto.RetailPlatform.Media.TextCategory.StaticListing;
            this.btnSearch.Hilighted = false;
            this.btnSearch.IdentifierForControl = null;
            this.btnSearch.Location = new System.Drawing.Point(16, 231);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(139, 56);
            this.btnSearch.StaticContentControl = true;
            this.btnSearch.TabIndex = 210;
            this.btnSearch.Text = null;
            this.btnSearch.TextAlignLocked = false;
            this.btnSearch.TextColorKey = null;
            this.btnSearch.TextDatabaseKey = "FormSetupNetworkDevice.btnSearch";
            this.btnSearch.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.StaticListing;
            this.btnSearch.TextMargin = 0;
            this.btnSearch.TextOpacity = 255;
            this.btnSearch.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnSearch.TextUseParentText = false;
            this.btnSearch.Trimming = System.Drawing.StringTrimming.Word;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // lblSelectedPrinter
            // 
            this.lblSelectedPrinter.DatabaseKey = "FormSetupNetworkDevice.lblSelectedPrinter";
            this.lblSelectedPrinter.Font = new System.Drawing.Font("Arial", 9F);
            this.lblSelectedPrinter.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblSelectedPrinter.ForeColor = System.Drawing.Color.White;
            this.lblSelectedPrinter.IdentifierForControl = null;
            this.lblSelectedPrinter.Location = new System.Drawing.Point(20, 59);
            this.lblSelectedPrinter.Name = "lblSelectedPrinter";
            this.lblSelectedPrinter.Size = new System.Drawing.Size(640, 36);
            this.lblSelectedPrinter.StaticContentControl = true;
            this.lblSelectedPrinter.TabIndex = 211;
            this.lblSelectedPrinter.Text = "lblSelectedPrinter";
            this.lblSelectedPrinter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSelectedPrinter.TextAlignLocked = false;
            this.lblSelectedPrinter.TextColorKey = null;
            this.lblSelectedPrinter.TextDatabaseKey = "FormSetupNetworkDevice.lblSelectedPrinter";
            this.lblSelectedPrinter.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblSelectedPrinter.TextMargin = 0;
            this.lblSelectedPrinter.TextOpacity = 255;
            this.lblSelectedPrinter.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblSelectedPrinter.TextUseParentText = true;
            this.lblSelectedPrinter.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblConnectionType
            // 
            this.lblConnectionType.DatabaseKey = "FormSetupNetworkDevice.lblConnectionType";
            this.lblConnectionType.Font = new System.Drawing.Font("Arial", 9F);
            this.lblConnectionType.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblConnectionType.ForeColor = System.Drawing.Color.White;
            this.lblConnectionType.IdentifierForControl = null;
            this.lblConnectionType.Location = new System.Drawing.Point(38, 106);
            this.lblConnectionType.Name = "lblConnectionType";
            this.lblConnectionType.Size = new System.Drawing.Size(237, 16);
            this.lblConnectionType.StaticContentControl = true;
            this.lblConnectionType.TabIndex = 213;
            this.lblConnectionType.Text = "lblConnectionType";
            this.lblConnectionType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblConnectionType.TextAlignLocked = false;
            this.lblConnectionType.TextColorKey = null;
            this.lblConnectionType.TextDatabaseKey = "FormSetupNetworkDevice.lblConnectionType";
            this.lblConnectionType.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblConnectionType.TextMargin = 0;
            this.lblConnectionType.TextOpacity = 255;
            this.lblConnectionType.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblConnectionType.TextUseParentText = true;
            this.lblConnectionType.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblSerialNumber
            // 
            this.lblSerialNumber.DatabaseKey = "FormSetupNetworkDevice.lblSerial";
            this.lblSerialNumber.Font = new System.Drawing.Font("Arial", 9F);
            this.lblSerialNumber.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblSerialNumber.ForeColor = System.Drawing.Color.White;
            this.lblSerialNumber.IdentifierForControl = null;
            this.lblSerialNumber.Location = new System.Drawing.Point(38, 166);
            this.lblSerialNumber.Name = "lblSerialNumber";
            this.lblSerialNumber.Size = new System.Drawing.Size(237, 16);
            this.lblSerialNumber.StaticContentControl = true;
            this.lblSerialNumber.TabIndex = 214;
            this.lblSerialNumber.Text = "lblSerialNumber";
            this.lblSerialNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSerialNumber.TextAlignLocked = false;
            this.lblSerialNumber.TextColorKey = null;
            this.lblSerialNumber.TextDatabaseKey = "FormSetupNetworkDevice.lblSerial";
            this.lblSerialNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblSerialNumber.TextMargin = 0;
            this.lblSerialNumber.TextOpacity = 255;
            this.lblSerialNumber.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblSerialNumber.TextUseParentText = true;
            this.lblSerialNumber.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblIPAddress
            // 
            this.lblIPAddress.DatabaseKey = "FormSetupManualNetworkDevice.lblIPAddress";
            this.lblIPAddress.Font = new System.Drawing.Font("Arial", 9F);
            this.lblIPAddress.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblIPAddress.ForeColor = System.Drawing.Color.White;
            this.lblIPAddress.IdentifierForControl = null;
            this.lblIPAddress.Location = new System.Drawing.Point(38, 196);
            this.lblIPAddress.Name = "lblIPAddress";
            this.lblIPAddress.Size = new System.Drawing.Size(237, 16);
            this.lblIPAddress.StaticContentControl = true;
            this.lblIPAddress.TabIndex = 215;
            this.lblIPAddress.Text = "lblIPAddress";
            this.lblIPAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblIPAddress.TextAlignLocked = false;
            this.lblIPAddress.TextColorKey = null;
            this.lblIPAddress.TextDatabaseKey = "FormSetupManualNetworkDevice.lblIPAddress";
            this.lblIPAddress.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblIPAddress.TextMargin = 0;
            this.lblIPAddress.TextOpacity = 255;
            this.lblIPAddress.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblIPAddress.TextUseParentText = true;
            this.lblIPAddress.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblInstructions
            // 
            this.lblInstructions.DatabaseKey = "FormSetupNetworkDevice.lblInstructions";
            this.lblInstructions.Font = new System.Drawing.Font("Arial", 9F);
            this.lblInstructions.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblInstructions.ForeColor = System.Drawing.Color.White;
            this.lblInstructions.IdentifierForControl = null;
            this.lblInstructions.Location = new System.Drawing.Point(674, 65);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(321, 22);
            this.lblInstructions.StaticContentControl = true;
            this.lblInstructions.TabIndex = 216;
            this.lblInstructions.Text = "lblInstructions";
            this.lblInstructions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblInstructions.TextAlignLocked = false;
            this.lblInstructions.TextColorKey = null;
            this.lblInstructions.TextDatabaseKey = "FormSetupNetworkDevice.lblInstructions";
            this.lblInstructions.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblInstructions.TextMargin = 0;
            this.lblInstructions.TextOpacity = 255;
            this.lblInstructions.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblInstructions.TextUseParentText = true;
            this.lblInstructions.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // txtInstructions
            // 
            this.txtInstructions.DatabaseKey = "";
            this.txtInstructions.Font = new System.Drawing.Font("Arial", 9F);
            this.txtInstructions.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.txtInstructions.ForeColor = System.Drawing.Color.White;
            this.txtInstructions.IdentifierForControl = null;
            this.txtInstructions.Location = new System.Drawing.Point(684, 103);
            this.txtInstructions.Name = "txtInstructions";
            this.txtInstructions.Size = new System.Drawing.Size(301, 420);
            this.txtInstructions.StaticContentControl = true;
            this.txtInstructions.TabIndex = 225;
            this.txtInstructions.Text = "txtInstructions";
            this.txtInstructions.TextAlignLocked = false;
            this.txtInstructions.TextColorKey = null;
            this.txtInstructions.TextDatabaseKey = "";
            this.txtInstructions.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.txtInstructions.TextMargin = 0;
            this.txtInstructions.TextOpacity = 255;
            this.txtInstructions.TextTrimming = System.Drawing.StringTrimming.Word;
            this.txtInstructions.TextUseParentText = true;
            this.txtInstructions.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // txtIPAddress
            // 
            this.txtIPAddress.DatabaseKey = "";
            this.txtIPAddress.Font = new System.Drawing.Font("Arial", 9F);
            this.txtIPAddress.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.txtIPAddress.ForeColor = System.Drawing.Color.White;
            this.txtIPAddress.IdentifierForControl = null;
            this.txtIPAddress.Location = new System.Drawing.Point(275, 196);
            this.txtIPAddress.Name = "txtIPAddress";
            this.txtIPAddress.Size = new System.Drawing.Size(300, 16);
            this.txtIPAddress.StaticContentControl = true;
            this.txtIPAddress.TabIndex = 226;
            this.txtIPAddress.Text = "txtIPAddress";
            this.txtIPAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtIPAddress.TextAlignLocked = false;
            this.txtIPAddress.TextColorKey = null;
            this.txtIPAddress.TextDatabaseKey = "";
            this.txtIPAddress.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.txtIPAddress.TextMargin = 0;
            this.txtIPAddress.TextOpacity = 255;
            this.txtIPAddress.TextTrimming = System.Drawing.StringTrimming.Word;
            this.txtIPAddress.TextUseParentText = true;
            this.txtIPAddress.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // txtSerialNumber
            // 
            this.txtSerialNumber.DatabaseKey = "";
            this.txtSerialNumber.Font = new System.Drawing.Font("Arial", 9F);
            this.txtSerialNumber.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.txtSerialNumber.ForeColor = System.Drawing.Color.White;
            this.txtSerialNumber.IdentifierForControl = null;
            this.txtSerialNumber.Location = new System.Drawing.Point(275, 166);
            this.txtSerialNumber.Name = "txtSerialNumber";
            this.txtSerialNumber.Size = new System.Drawing.Size(300, 16);
            this.txtSerialNumber.StaticContentControl = true;
            this.txtSerialNumber.TabIndex = 227;
            this.txtSerialNumber.Text = "txtSerialNumber";
            this.txtSerialNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtSerialNumber.TextAlignLocked = false;
            this.txtSerialNumber.TextColorKey = null;
            this.txtSerialNumber.TextDatabaseKey = "";
            this.txtSerialNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.txtSerialNumber.TextMargin = 0;
            this.txtSerialNumber.TextOpacity = 255;
            this.txtSerialNumber.TextTrimming = System.Drawing.StringTrimming.Word;
            this.txtSerialNumber.TextUseParentText = true;
            this.txtSerialNumber.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // txtConnectionType
            // 
            this.txtConnectionType.DatabaseKey = "FormSetupNetworkDevice.lblNotConfigured";
            this.txtConnectionType.Font = new System.Drawing.Font("Arial", 9F);
            this.txtConnectionType.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.txtConnectionType.ForeColor = System.Drawing.Color.White;
            this.txtConnectionType.IdentifierForControl = null;
            this.txtConnectionType.Location = new System.Drawing.Point(275, 106);
            this.txtConnectionType.Name = "txtConnectionType";
            this.txtConnectionType.Size = new System.Drawing.Size(300, 16);
            this.txtConnectionType.StaticContentControl = true;
            this.txtConnectionType.TabIndex = 228;
            this.txtConnectionType.Text = "txtConnectionType";
            this.txtConnectionType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtConnectionType.TextAlignLocked = false;
            this.txtConnectionType.TextColorKey = null;
            this.txtConnectionType.TextDatabaseKey = "FormSetupNetworkDevice.lblNotConfigured";
            this.txtConnectionType.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.txtConnectionType.TextMargin = 0;
            this.txtConnectionType.TextOpacity = 255;
            this.txtConnectionType.TextTrimming = System.Drawing.StringTrimming.Word;
            this.txtConnectionType.TextUseParentText = true;
            this.txtConnectionType.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblSelected
            // 
            this.lblSelected.DatabaseKey = "FormSetupNetworkDevice.lblSelected";
            this.lblSelected.Font = new System.Drawing.Font("Arial", 9F);
            this.lblSelected.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblSelected.ForeColor = System.Drawing.Color.White;
            this.lblSelected.IdentifierForControl = null;
            this.lblSelected.Location = new System.Drawing.Point(102, 348);
            this.lblSelected.Name = "lblSelected";
            this.lblSelected.Size = new System.Drawing.Size(115, 42);
            this.lblSelected.StaticContentControl = true;
            this.lblSelected.TabIndex = 232;
            this.lblSelected.Text = "lblDefault";
            this.lblSelected.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSelected.TextAlignLocked = false;
            this.lblSelected.TextColorKey = null;
            this.lblSelected.TextDatabaseKey = "FormSetupNetworkDevice.lblSelected";
            this.lblSelected.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblSelected.TextMargin = 0;
            this.lblSelected.TextOpacity = 255;
            this.lblSelected.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblSelected.TextUseParentText = true;
            this.lblSelected.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblIPAddress2
            // 
            this.lblIPAddress2.DatabaseKey = "FormSetupNetworkDevice.lblIPAddress";
            this.lblIPAddress2.Font = new System.Drawing.Font("Arial", 9F);
            this.lblIPAddress2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblIPAddress2.ForeColor = System.Drawing.Color.White;
            this.lblIPAddress2.IdentifierForControl = null;
            this.lblIPAddress2.Location = new System.Drawing.Point(413, 348);
            this.lblIPAddress2.Name = "lblIPAddress2";
            this.lblIPAddress2.Size = new System.Drawing.Size(130, 42);
            this.lblIPAddress2.StaticContentControl = true;
            this.lblIPAddress2.TabIndex = 231;
            this.lblIPAddress2.Text = "lblIPAddress2";
            this.lblIPAddress2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblIPAddress2.TextAlignLocked = false;
            this.lblIPAddress2.TextColorKey = null;
            this.lblIPAddress2.TextDatabaseKey = "FormSetupNetworkDevice.lblIPAddress";
            this.lblIPAddress2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblIPAddress2.TextMargin = 0;
            this.lblIPAddress2.TextOpacity = 255;
            this.lblIPAddress2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblIPAddress2.TextUseParentText = true;
            this.lblIPAddress2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblSerialNumber2
            // 
            this.lblSerialNumber2.DatabaseKey = "FormSetupNetworkDevice.lblSerialNumber";
            this.lblSerialNumber2.Font = new System.Drawing.Font("Arial", 9F);
            this.lblSerialNumber2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblSerialNumber2.ForeColor = System.Drawing.Color.White;
            this.lblSerialNumber2.IdentifierForControl = null;
            this.lblSerialNumber2.Location = new System.Drawing.Point(255, 348);
            this.lblSerialNumber2.Name = "lblSerialNumber2";
            this.lblSerialNumber2.Size = new System.Drawing.Size(105, 42);
            this.lblSerialNumber2.StaticContentControl = true;
            this.lblSerialNumber2.TabIndex = 230;
            this.lblSerialNumber2.Text = "lblSerialNumber2";
            this.lblSerialNumber2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSerialNumber2.TextAlignLocked = false;
            this.lblSerialNumber2.TextColorKey = null;
            this.lblSerialNumber2.TextDatabaseKey = "FormSetupNetworkDevice.lblSerialNumber";
            this.lblSerialNumber2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblSerialNumber2.TextMargin = 0;
            this.lblSerialNumber2.TextOpacity = 255;
            this.lblSerialNumber2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblSerialNumber2.TextUseParentText = true;
            this.lblSerialNumber2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // scrollPrinterList
            // 
            this.scrollPrinterList.AllowDeselection = true;
            this.scrollPrinterList.AllowScrollWrap = false;
            this.scrollPrinterList.AllowSlideScrolling = false;
            this.scrollPrinterList.BackgroundImageKey = "FormSetupNetworkDevice.ChartBackground";
            this.scrollPrinterList.BorderAroundScrollList = 1;
            this.scrollPrinterList.BorderBetweenControls = 0;
            this.scrollPrinterList.BorderBetweenRows = 0;
            this.scrollPrinterList.BorderSize = 1;
            this.scrollPrinterList.DownButtonImageKey = "CommonForm.btnScrollDown";
            this.scrollPrinterList.EnhanceSlideScrollingControl = 0;
            this.scrollPrinterList.HideScrollBar = false;
            this.scrollPrinterList.HorizontalBuffer = 0;
            this.scrollPrinterList.ImageKeyBackground = "FormSetupNetworkDevice.ChartBackground";
            this.scrollPrinterList.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            this.scrollPrinterList.ImageKeyDownButton = "CommonForm.btnScrollDown";
            this.scrollPrinterList.ImageKeyScrollBar = "FormLargeImageSet.Scrollbar";
            this.scrollPrinterList.ImageKeyScrollKnob = "CommonForm.btnScrollTracker";
            this.scrollPrinterList.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.scrollPrinterList.ImageKeyUpButton = "CommonForm.btnScrollUp";
            this.scrollPrinterList.LeftMargin = 0;
            this.scrollPrinterList.Location = new System.Drawing.Point(20, 396);
            this.scrollPrinterList.Name = "scrollPrinterList";
            this.scrollPrinterList.NumberOfSelectedRow = -1;
            this.scrollPrinterList.PauseLayoutRedrawing = false;
            this.scrollPrinterList.PauseUpdating = false;
            this.scrollPrinterList.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Invisible;
            this.scrollPrinterList.ScrollBarImageKey = "FormLargeImageSet.Scrollbar";
            this.scrollPrinterList.ScrollingAmount = 1;
            this.scrollPrinterList.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Invisible;
            this.scrollPrinterList.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Column;
            this.scrollPrinterList.ScrollingSpeed = 0;
            this.scrollPrinterList.ScrollingSteps = 1;
            this.scrollPrinterList.ScrollKnobImageKey = "CommonForm.btnScrollTracker";
            this.scrollPrinterList.SelectedRow = -1;
            this.scrollPrinterList.SelectionAlwaysVisible = false;
            this.scrollPrinterList.ShowSelectedRow = false;
            this.scrollPrinterList.Size = new System.Drawing.Size(608, 307);
            this.scrollPrinterList.TabIndex = 229;
            this.scrollPrinterList.TopMargin = 0;
            this.scrollPrinterList.TopRowAlwaysSelected = false;
            this.scrollPrinterList.UpButtonImageKey = "CommonForm.btnScrollUp";
            this.scrollPrinterList.UseDeselection = true;
            this.scrollPrinterList.UseDividers = false;
            this.scrollPrinterList.UseScrollWrap = false;
            this.scrollPrinterList.UseSelectedRow = false;
            this.scrollPrinterList.UseSelectionAlwaysVisible = false;
            this.scrollPrinterList.UseSlideScrolling = false;
            this.scrollPrinterList.UseTopRowAlwaysSelected = false;
            this.scrollPrinterList.UseVerticalDivider = false;
            this.scrollPrinterList.VerticalBuffer = 0;
            this.scrollPrinterList.VerticalDividerImageKey = "FormOrderSettings.ScrollboxLine";
            // 
            // imgSidePanel
            // 
            this.imgSidePanel.DatabaseKey = "FormSetupNetworkDevice.SidePanel";
            this.imgSidePanel.Location = new System.Drawing.Point(657, 49);
            this.imgSidePanel.Name = "imgSidePanel";
            this.imgSidePanel.Size = new System.Drawing.Size(367, 701);
            this.imgSidePanel.TabIndex = 233;
            // 
            // imgInstructions
            // 
            this.imgInstructions.DatabaseKey = "FormSetupNetworkDevice.Instructions";
            this.imgInstructions.Location = new System.Drawing.Point(674, 93);
            this.imgInstructions.Name = "imgInstructions";
            this.imgInstructions.Size = new System.Drawing.Size(321, 440);
            this.imgInstructions.TabIndex = 234;
            // 
            // lblSearchResults
            // 
            this.lblSearchResults.DatabaseKey = "FormSetupNetworkDevice.lblSearchResults";
            this.lblSearchResults.Font = new System.Drawing.Font("Arial", 9F);
            this.lblSearchResults.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblSearchResults.ForeColor = System.Drawing.Color.White;
            this.lblSearchResults.IdentifierForControl = null;
            this.lblSearchResults.Location = new System.Drawing.Point(20, 320);
            this.lblSearchResults.Name = "lblSearchResults";
            this.lblSearchResults.Size = new System.Drawing.Size(289, 22);
            this.lblSearchResults.StaticContentControl = true;
            this.lblSearchResults.TabIndex = 236;
            this.lblSearchResults.Text = "lblDefault";
            this.lblSearchResults.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSearchResults.TextAlignLocked = false;
            this.lblSearchResults.TextColorKey = null;
            this.lblSearchResults.TextDatabaseKey = "FormSetupNetworkDevice.lblSearchResults";
            this.lblSearchResults.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblSearchResults.TextMargin = 0;
            this.lblSearchResults.TextOpacity = 255;
            this.lblSearchResults.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblSearchResults.TextUseParentText = true;
            this.lblSearchResults.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblPrinterModel
            // 
            this.lblPrinterModel.DatabaseKey = "FormSetupNetworkDevice.lblPrinterModel";
            this.lblPrinterModel.Font = new System.Drawing.Font("Arial", 9F);
            this.lblPrinterModel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblPrinterModel.ForeColor = System.Drawing.Color.White;
            this.lblPrinterModel.IdentifierForControl = null;
            this.lblPrinterModel.Location = new System.Drawing.Point(38, 136);
            this.lblPrinterModel.Name = "lblPrinterModel";
            this.lblPrinterModel.Size = new System.Drawing.Size(237, 16);
            this.lblPrinterModel.StaticContentControl = true;
            this.lblPrinterModel.TabIndex = 237;
            this.lblPrinterModel.Text = "transparentLabel1";
            this.lblPrinterModel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPrinterModel.TextAlignLocked = false;
            this.lblPrinterModel.TextColorKey = null;
            this.lblPrinterModel.TextDatabaseKey = "FormSetupNetworkDevice.lblPrinterModel";
            this.lblPrinterModel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.lblPrinterModel.TextMargin = 0;
            this.lblPrinterModel.TextOpacity = 255;
            this.lblPrinterModel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblPrinterModel.TextUseParentText = true;
            this.lblPrinterModel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // txtPrinterModel
            // 
            this.txtPrinterModel.DatabaseKey = "";
            this.txtPrinterModel.Font = new System.Drawing.Font("Arial", 9F);
            this.txtPrinterModel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.txtPrinterModel.ForeColor = System.Drawing.Color.White;
            this.txtPrinterModel.IdentifierForControl = null;
            this.txtPrinterModel.Location = new System.Drawing.Point(275, 136);
            this.txtPrinterModel.Name = "txtPrinterModel";
            this.txtPrinterModel.Size = new System.Drawing.Size(300, 16);
            this.txtPrinterModel.StaticContentControl = true;
            this.txtPrinterModel.TabIndex = 238;
            this.txtPrinterModel.Text = "txtPrinterModel";
            this.txtPrinterModel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtPrinterModel.TextAlignLocked = false;
            this.txtPrinterModel.TextColorKey = null;
            this.txtPrinterModel.TextDatabaseKey = "";
            this.txtPrinterModel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.txtPrinterModel.TextMargin = 0;
            this.txtPrinterModel.TextOpacity = 255;
            this.txtPrinterModel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.txtPrinterModel.TextUseParentText = true;
            this.txtPrinterModel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // borderPanel1
            // 
            this.borderPanel1.DatabaseKey = "FormSetupNetworkDevice.PrinterBackground";
            this.borderPanel1.Location = new System.Drawing.Point(20, 97);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(567, 128);
            this.borderPanel1.TabIndex = 239;
            // 
            // FormSetupNetworkDevice
            // 
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.txtPrinterModel);
            this.Controls.Add(this.lblPrinterModel);
            this.Controls.Add(this.lblSearchResults);
            this.Controls.Add(this.txtInstructions);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.lblIPAddress);
            this.Controls.Add(this.lblSerialNumber);
            this.Controls.Add(this.lblConnectionType);
            this.Controls.Add(this.txtIPAddress);
            this.Controls.Add(this.txtSerialNumber);
            this.Controls.Add(this.txtConnectionType);
            this.Controls.Add(this.imgInstructions);
            this.Controls.Add(this.imgSidePanel);
            this.Controls.Add(this.lblSelected);
            this.Controls.Add(this.lblIPAddress2);
            this.Controls.Add(this.lblSerialNumber2);
            this.Controls.Add(this.scrollPrinterList);
            this.Controls.Add(this.lblSelectedPrinter);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.btnManualConfig);
            this.Controls.Add(this.borderPanel1);
            this.Name = "FormSetupNetworkDevice";
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.btnManualConfig, 0);
            this.Controls.SetChildIndex(this.btnSearch, 0);
            this.Controls.SetChildIndex(this.lblSelectedPrinter, 0);
            this.Controls.SetChildIndex(this.scrollPrinterList, 0);
            this.Controls.SetChildIndex(this.lblSerialNumber2, 0);
            this.Controls.SetChildIndex(this.lblIPAddress2, 0);
            this.Controls.SetChildIndex(this.lblSelected, 0);
            this.Controls.SetChildIndex(this.imgSidePanel, 0);
            this.Controls.SetChildIndex(this.imgInstructions, 0);
            this.Controls.SetChildIndex(this.txtConnectionType, 0);
            this.Controls.SetChildIndex(this.txtSerialNumber, 0);
            this.Controls.SetChildIndex(this.txtIPAddress, 0);
            this.Controls.SetChildIndex(this.lblConnectionType, 0);
            this.Controls.SetChildIndex(this.lblSerialNumber, 0);
            this.Controls.SetChildIndex(this.lblIPAddress, 0);
            this.Controls.SetChildIndex(this.lblInstructions, 0);
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.txtInstructions, 0);
            this.Controls.SetChildIndex(this.lblSearchResults, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.lblPrinterModel, 0);
            this.Controls.SetChildIndex(this.txtPrinterModel, 0);
            this.ResumeLayout(false);
        }

        #endregion

        #endregion

        #region Member Field Definitions..
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Every error caught in this form is logged through this helper and not rethrown.
        /// </summary>
        private LoggingHelper _log = new LoggingHelper("FormSetupNetworkDevice");
        /// <summary>
        /// Stays "" when the constructor fails to read the attribute.
        /// </summary>
        private string _strPrinterType = "";

        /// <summary>
        /// The contract a controller must satisfy to drive this form; the Get methods take a row
        /// index from 0 to NumberOfPrinters - 1.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            string PrinterType { get; set; }

            string InstructionText { get; }
            string InstructionTitle { get; }
            /// <summary>
            /// Bounds both the row-building loop and the choice of list background.
            /// </summary>
            int NumberOfPrinters { get; }

            string GetIPAddress(int nPrinter);
            string GetSerialNumber(int nPrinter);
            /// <summary>
            /// Shown only for an Ethernet connection, together with LastKnownNetworkAddress and
            /// PrinterModel.
            /// </summary>
            string LastKnownSerialNumber { get; }
            string LastKnownNetworkAddress { get; }

            eConnection GetConnectionType();

            void SearchPrintersBtnClicked();

            void ManualConfigBtnClicked();

            /// <summary>
            /// A negative value means nothing is selected; radio_Click only clears an old row when
            /// this is zero or more.
            /// </summary>
            int SelectedPrinter { get; set; }

            void SaveBtnClicked();

            void CancelBtnClicked();

            /// <summary>
            /// Read by RefreshView after each action to enable or disable the matching button.
            /// </summary>
            bool EnableSaveBtn { get; }
            bool EnableManualBtn { get; }
            bool EnableSearchBtn { get; }
            string GetPrinterName(int nPrinter);
            string PrinterModel { get; }
        }

        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnManualConfig;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnSearch;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblSelectedPrinter;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblConnectionType;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblSerialNumber;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblIPAddress;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblInstructions;
        /// <summary>
        /// Its DatabaseKey is swapped between controller-supplied and fixed keys during search and
        /// save.
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel txtInstructions;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel txtIPAddress;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel txtSerialNumber;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel txtConnectionType;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblSelected;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblIPAddress2;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblSerialNumber2;
        /// <summary>
        /// Rows are added at runtime by InitPrinterList; the designer only sets its look and scroll
        /// behaviour.
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox scrollPrinterList;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imgSidePanel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imgInstructions;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblSearchResults;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblPrinterModel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel txtPrinterModel;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel borderPanel1;
        #endregion
    }
}
