/*
 * Drives the kiosk screen for orders ready for pickup: it lists the controller's orders page by
 * page, shows up to three fulfillment output columns per row, and offers sort, delete, pickup,
 * print and gifting-filter actions. The constructor ties the three output header buttons to a
 * parallel array of column names. Each activation or reactivation picks the columns and button
 * visibility, then calls RefreshView. RefreshView fills the visible rows from MyController. Pickup
 * events from the shared PickupOrderHelper remove the order from the controller's list and refresh
 * on the UI thread. The TRACE define keeps the Trace.WriteLine timing call in RefreshView compiled
 * in.
 */
#define TRACE
using System;
using System.Windows.Forms;
using System.Drawing;
using Velneto.DPS.AppObjects;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Diagnostics;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.ManageOrders
{
	/// <summary>
	/// This form provides the UI to manage the orders being processed
	/// by the Digital Picture Service that are in the 'Completed
	/// Orders' section.
	/// </summary>
    public class FormManagePickupOrdersXL : FormManageOrdersBaseXL, IKioskViewTransition, IKioskViewTransition2
	{
		#region Constructor & Destructor

		/// <summary>
		/// Create the form
		/// </summary>
		/// <param name="viewSettings">Common view settings (should be ManageOrders.ViewSettings)</param>
        public FormManagePickupOrdersXL( ViewSettings viewSettings )
			:	base(viewSettings)
		{
			// Must run before the array setup below, because that array captures the btnOutput1..3
			// references this method creates.
			InitializeComponent();
            this.m_log = new LoggingHelper("DPSFormManagePickupOrders");

            // Any failure here is only logged, so construction still finishes, possibly without
            // the output arrays or the pickup subscription.
            try
            {
                // setup the array of buttons that will be used to show the output
                // locations for the completed orders
                m_arrBtnCompletedOutput = new ImageButton[3] { this.btnOutput1, this.btnOutput2, this.btnOutput3};
                // An empty name marks an unused slot; RefreshView tests Length > 0, so these
                // entries are kept non-null.
                m_arrCompletedOutputCols = new string[3] { "", "", "" };

                // PickupOrderHelper is a shared instance, so the handler can be raised off the UI
                // thread; it checks InvokeRequired for that reason.
                PickupOrderHelper.Instance.OnOrderPickedup += new OrderPickedupEventHandler(PickupOrderHelper_OnOrderPickedup);
            }
            catch (Exception e)
            {
                this.m_log.LogErr("Exception occurred while constructing the order management form. {0}", e.ToString());
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
                components.Dispose();
            base.Dispose(disposing);
        }

		#endregion

		#region Windows generated code

		/// <summary>
		/// Required method for Designer support - do not modify the contents of this method with the code editor
		/// </summary>
        private void InitializeComponent()
        {
            this.btnDelete = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblDelete = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnName = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnPhone = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnDate = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnOrderNumber = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnPriority = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnPrintLabel = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblPrintLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnOutput1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnOutput2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnOutput3 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblPrintInvoice = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnPrintInvoice = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnPickup = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblPickup = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnGiftingOnly = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.lblGiftingOnly = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // listBG
            // 
            this.listBG.DatabaseKey = "FormManageOrders.completedListBackground";
            this.listBG.IdentifierForControl = "FormManageOrders.completedListBackground";
            this.listBG.Size = new System.Drawing.Size(1760, 671);
            // 
            // btnDelete
            // 
            this.btnDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnDelete.DatabaseKey = "FormManageOrders.btnDelete";
            this.btnDelete.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MediumBlackArial;
            this.btnDelete.Hilighted = false;
            this.btnDelete.IdentifierForControl = null;
            this.btnDelete.Location = new System.Drawing.Point(71, 922);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.SecureLogging = false;
            this.btnDelete.Size = new System.Drawing.Size(48, 48);
            this.btnDelete.StaticContentControl = true;
            this.btnDelete.TabIndex = 188;
            this.btnDelete.Text = null;
            this.btnDelete.TextAlignLocked = false;
            this.btnDelete.TextColorKey = null;
            this.btnDelete.TextDatabaseKey = null;
            this.btnDelete.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MediumBlackArial;
            this.btnDelete.TextMargin = 0;
            this.btnDelete.TextOpacity = ((byte)(255));
            this.btnDelete.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnDelete.TextUseParentText = false;
            this.btnDelete.Trimming = System.Drawing.StringTrimming.Word;
            this.btnDelete.UseVisualStyleBackColor = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // lblDelete
            // 
            this.lblDelete.BackColor = System.Drawing.Color.Transparent;
            this.lblDelete.DatabaseKey = "FormManageOrders.lblDelete";
            this.lblDelete.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDelete.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBlackArial;
            this.lblDelete.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblDelete.IdentifierForControl = null;
            this.lblDelete.Location = new System.Drawing.Point(37, 980);
            this.lblDelete.Name = "lblDelete";
            this.lblDelete.Size = new System.Drawing.Size(116, 55);
			this.lblDelete.StaticContentControl = true;
            this.lblDelete.TabIndex = 192;
            this.lblDelete.Text = "label";
            this.lblDelete.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblDelete.TextAlignLocked = false;
            this.lblDelete.TextColorKey = "";
            this.lblDelete.TextDatabaseKey = "FormManageOrders.lblDelete";
            this.lblDelete.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBlackArial;
            this.lblDelete.TextMargin = 0;
            this.lblDelete.TextOpacity = ((byte)(255));
            this.lblDelete.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblDelete.TextUseParentText = true;
            this.lblDelete.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnName
            // 
            this.btnName.BackColor = System.Drawing.Color.Transparent;
            this.btnName.DatabaseKey = "FormManageOrders.btnColumn6Asc";
            this.btnName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnName.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBlackArial;
            this.btnName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnName.Hilighted = false;
            this.btnName.IdentifierForControl = null;
            this.btnName.Location = new System.Drawing.Point(461, 191);
            this.btnName.Name = "btnName";
            this.btnName.SecureLogging = false;
            this.btnName.Size = new System.Drawing.Size(589, 66);
            this.btnName.StaticContentControl = true;
            this.btnName.TabIndex = 196;
            this.btnName.Text = null;
            this.btnName.TextAlignLocked = false;
            this.btnName.TextColorKey = null;
            this.btnName.TextDatabaseKey = "FormManageOrders.lblCustomer";
            this.btnName.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBlackArial;
            this.btnName.TextMargin = 0;
            this.btnName.TextOpacity = ((byte)(255));
            this.btnName.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnName.TextUseParentText = false;
            this.btnName.Trimming = System.Drawing.StringTrimming.Word;
            this.btnName.UseVisualStyleBackColor = false;
            this.btnName.Click += new System.EventHandler(this.btnName_Click);
            // 
            // btnPhone
            // 
            this.btnPhone.BackColor = System.Drawing.Color.Transparent;
            this.btnPhone.DatabaseKey = "FormManageOrders.btnColumn7Asc";
            this.btnPhone.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPhone.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBlackArial;
            this.btnPhone.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnPhone.Hilighted = false;
            this.btnPhone.IdentifierForControl = null;
            this.btnPhone.Location = new System.Drawing.Point(1051, 191);
            this.btnPhone.Name = "btnPhone";
            this.btnPhone.SecureLogging = false;
            this.btnPhone.Size = new System.Drawing.Size(268, 66);
            this.btnPhone.StaticContentControl = true;
            this.btnPhone.TabIndex = 198;
            this.btnPhone.Text = null;
            this.btnPhone.TextAlignLocked = false;
            this.btnPhone.TextColorKey = null;
            this.btnPhone.TextDatabaseKey = "FormManageOrders.lblPhone";
            this.btnPhone.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBlackArial;
            this.btnPhone.TextMargin = 0;
            this.btnPhone.TextOpacity = ((byte)(255));
            this.btnPhone.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnPhone.TextUseParentText = false;
            this.btnPhone.Trimming = System.Drawing.StringTrimming.Word;
            this.btnPhone.UseVisualStyleBackColor = false;
            this.btnPhone.Click += new System.EventHandler(this.btnPhone_Click);
            // 
            // btnDate
            // 
            this.btnDate.BackColor = System.Drawing.Color.Transparent;
            this.btnDate.DatabaseKey = "FormManageOrders.btnColumn3Asc";
            this.btnDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBlackArial;
            this.btnDate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnDate.Hilighted = false;
            this.btnDate.IdentifierForControl = null;
            this.btnDate.Location = new System.Drawing.Point(231, 191);
            this.btnDate.Name = "btnDate";
            this.btnDate.SecureLogging = false;
            this.btnDate.Size = new System.Drawing.Size(128, 66);
            this.btnDate.StaticContentControl = true;
            this.btnDate.TabIndex = 199;
            this.btnDate.Text = null;
            this.btnDate.TextAlignLocked = false;
            this.btnDate.TextColorKey = null;
            this.btnDate.TextDatabaseKey = "FormManageOrders.lblDate";
            this.btnDate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBlackArial;
            this.btnDate.TextMargin = 0;
            this.btnDate.TextOpacity = ((byte)(255));
            this.btnDate.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnDate.TextUseParentText = false;
            this.btnDate.Trimming = System.Drawing.StringTrimming.Word;
            this.btnDate.UseVisualStyleBackColor = false;
            this.btnDate.Click += new System.EventHandler(this.btnDate_Click);
            // 
            // btnOrderNumber
            // 
            this.btnOrderNumber.BackColor = System.Drawing.Color.Transparent;
            this.btnOrderNumber.DatabaseKey = "FormManageOrders.btnColumn2Asc";
            this.btnOrderNumber.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOrderNumber.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBlackArial;
            this.btnOrderNumber.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnOrderNumber.Hilighted = false;
            this.btnOrderNumber.IdentifierForControl = null;
            this.btnOrderNumber.Location = new System.Drawing.Point(130, 191);
            this.btnOrderNumber.Name = "btnOrderNumber";
            this.btnOrderNumber.SecureLogging = false;
            this.btnOrderNumber.Size = new System.Drawing.Size(100, 66);
            this.btnOrderNumber.StaticContentControl = true;
            this.btnOrderNumber.TabIndex = 200;
            this.btnOrderNumber.Text = null;
            this.btnOrderNumber.TextAlignLocked = false;
            this.btnOrderNumber.TextColorKey = null;
            this.btnOrderNumber.TextDatabaseKey = "FormManageOrders.lblOrderNumber";
            this.btnOrderNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBlackArial;
            this.btnOrderNumber.TextMargin = 0;
            this.btnOrderNumber.TextOpacity = ((byte)(255));
            this.btnOrderNumber.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnOrderNumber.TextUseParentText = false;
            this.btnOrderNumber.Trimming = System.Drawing.StringTrimming.Word;
            this.btnOrderNumber.UseVisualStyleBackColor = false;
            this.btnOrderNumber.Click += new System.EventHandler(this.btnOrderNumber_Click);
            // 
            // btnPriority
            // 
            this.btnPriority.BackColor = System.Drawing.Color.Transparent;
            this.btnPriority.DatabaseKey = "FormManageOrders.btnColumn4Asc";
            this.btnPriority.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPriority.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBlackArial;
            this.btnPriority.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnPriority.Hilighted = false;
            this.btnPriority.IdentifierForControl = null;
            this.btnPriority.Location = new System.Drawing.Point(360, 191);
            this.btnPriority.Name = "btnPriority";
            this.btnPriority.SecureLogging = false;
            this.btnPriority.Size = new System.Drawing.Size(100, 66);
            this.btnPriority.StaticContentControl = true;
            this.btnPriority.TabIndex = 212;
            this.btnPriority.Text = null;
            this.btnPriority.TextAlignLocked = false;
            this.btnPriority.TextColorKey = null;
            this.btnPriority.TextDatabaseKey = "FormManageOrders.lblPriority";
            this.btnPriority.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBlackArial;
            this.btnPriority.TextMargin = 0;
            this.btnPriority.TextOpacity = ((byte)(255));
            this.btnPriority.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnPriority.TextUseParentText = false;
            this.btnPriority.Trimming = System.Drawing.StringTrimming.Word;
            this.btnPriority.UseVisualStyleBackColor = false;
            this.btnPriority.Click += new System.EventHandler(this.btnPriority_Click);
            // 
            // btnPrintLabel
            // 
            this.btnPrintLabel.BackColor = System.Drawing.Color.Transparent;
            this.btnPrintLabel.DatabaseKey = "FormManageOrders.btnPrintLabel";
            this.btnPrintLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MediumBlackArial;
            this.btnPrintLabel.Hilighted = false;
            this.btnPrintLabel.IdentifierForControl = null;
            this.btnPrintLabel.Location = new System.Drawing.Point(311, 922);
            this.btnPrintLabel.Name = "btnPrintLabel";
            this.btnPrintLabel.SecureLogging = false;
            this.btnPrintLabel.Size = new System.Drawing.Size(48, 48);
            this.btnPrintLabel.StaticContentControl = true;
            this.btnPrintLabel.TabIndex = 221;
            this.btnPrintLabel.Text = null;
            this.btnPrintLabel.TextAlignLocked = false;
            this.btnPrintLabel.TextColorKey = null;
            this.btnPrintLabel.TextDatabaseKey = null;
            this.btnPrintLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MediumBlackArial;
            this.btnPrintLabel.TextMargin = 0;
            this.btnPrintLabel.TextOpacity = ((byte)(255));
            this.btnPrintLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnPrintLabel.TextUseParentText = false;
            this.btnPrintLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.btnPrintLabel.UseVisualStyleBackColor = false;
            this.btnPrintLabel.Click += new System.EventHandler(this.btnPrintLabel_Click);
            // 
            // lblPrintLabel
            // 
            this.lblPrintLabel.BackColor = System.Drawing.Color.Transparent;
            this.lblPrintLabel.DatabaseKey = "FormManageOrders.lblPrintLabel";
            this.lblPrintLabel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrintLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBlackArial;
            this.lblPrintLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblPrintLabel.IdentifierForControl = null;
            this.lblPrintLabel.Location = new System.Drawing.Point(277, 980);
            this.lblPrintLabel.Name = "lblPrintLabel";
            this.lblPrintLabel.Size = new System.Drawing.Size(116, 55);
			this.lblPrintLabel.StaticContentControl = true;
            this.lblPrintLabel.TabIndex = 222;
            this.lblPrintLabel.Text = "label";
            this.lblPrintLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblPrintLabel.TextAlignLocked = false;
            this.lblPrintLabel.TextColorKey = "";
            this.lblPrintLabel.TextDatabaseKey = "FormManageOrders.lblPrintLabel";
            this.lblPrintLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBlackArial;
            this.lblPrintLabel.TextMargin = 0;
            this.lblPrintLabel.TextOpacity = ((byte)(255));
            this.lblPrintLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblPrintLabel.TextUseParentText = true;
            this.lblPrintLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnOutput1
            // 
            this.btnOutput1.BackColor = System.Drawing.Color.Transparent;
            this.btnOutput1.DatabaseKey = "FormManageOrders.btnColumn8Asc";
            this.btnOutput1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOutput1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBlackArial;
            this.btnOutput1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnOutput1.Hilighted = false;
            this.btnOutput1.IdentifierForControl = null;
            this.btnOutput1.Location = new System.Drawing.Point(1320, 191);
            this.btnOutput1.Name = "btnOutput1";
            this.btnOutput1.SecureLogging = false;
            this.btnOutput1.Size = new System.Drawing.Size(99, 66);
            this.btnOutput1.StaticContentControl = true;
            this.btnOutput1.TabIndex = 236;
            this.btnOutput1.Text = null;
            this.btnOutput1.TextAlignLocked = false;
            this.btnOutput1.TextColorKey = null;
            this.btnOutput1.TextDatabaseKey = "output1";
            this.btnOutput1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBlackArial;
            this.btnOutput1.TextMargin = 0;
            this.btnOutput1.TextOpacity = ((byte)(255));
            this.btnOutput1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnOutput1.TextUseParentText = false;
            this.btnOutput1.Trimming = System.Drawing.StringTrimming.Word;
            this.btnOutput1.UseVisualStyleBackColor = false;
            // 
            // btnOutput2
            // 
            this.btnOutput2.BackColor = System.Drawing.Color.Transparent;
            this.btnOutput2.DatabaseKey = "FormManageOrders.btnColumn8Asc";
            this.btnOutput2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOutput2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBlackArial;
            this.btnOutput2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnOutput2.Hilighted = false;
            this.btnOutput2.IdentifierForControl = null;
            this.btnOutput2.Location = new System.Drawing.Point(1420, 191);
            this.btnOutput2.Name = "btnOutput2";
            this.btnOutput2.SecureLogging = false;
            this.btnOutput2.Size = new System.Drawing.Size(99, 66);
            this.btnOutput2.StaticContentControl = true;
            this.btnOutput2.TabIndex = 237;
            this.btnOutput2.Text = null;
            this.btnOutput2.TextAlignLocked = false;
            this.btnOutput2.TextColorKey = null;
            this.btnOutput2.TextDatabaseKey = "output2";
            this.btnOutput2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBlackArial;
            this.btnOutput2.TextMargin = 0;
            this.btnOutput2.TextOpacity = ((byte)(255));
            this.btnOutput2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnOutput2.TextUseParentText = false;
            this.btnOutput2.Trimming = System.Drawing.StringTrimming.Word;
            this.btnOutput2.UseVisualStyleBackColor = false;
            // 
            // btnOutput3
            // 
            this.btnOutput3.BackColor = System.Drawing.Color.Transparent;
            this.btnOutput3.DatabaseKey = "FormManageOrders.btnColumn8Asc";
            this.btnOutput3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOutput3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBlackArial;
            this.btnOutput3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnOutput3.Hilighted = false;
            this.btnOutput3.IdentifierForControl = null;
            this.btnOutput3.Location = new System.Drawing.Point(1520, 191);
            this.btnOutput3.Name = "btnOutput3";
            this.btnOutput3.SecureLogging = false;
            this.btnOutput3.Size = new System.Drawing.Size(99, 66);
            this.btnOutput3.StaticContentControl = true;
            this.btnOutput3.TabIndex = 238;
            this.btnOutput3.Text = null;
            this.btnOutput3.TextAlignLocked = false;
            this.btnOutput3.TextColorKey = null;
            this.btnOutput3.TextDatabaseKey = "output3";
            this.btnOutput3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBlackArial;
            this.btnOutput3.TextMargin = 0;
            this.btnOutput3.TextOpacity = ((byte)(255));
            this.btnOutput3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnOutput3.TextUseParentText = false;
            this.btnOutput3.Trimming = System.Drawing.StringTrimming.Word;
            this.btnOutput3.UseVisualStyleBackColor = false;
            // 
            // lblPrintInvoice
            // 
            this.lblPrintInvoice.BackColor = System.Drawing.Color.Transparent;
            this.lblPrintInvoice.DatabaseKey = "FormManageOrders.lblPrintInvoice";
            this.lblPrintInvoice.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrintInvoice.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBlackArial;
            this.lblPrintInvoice.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblPrintInvoice.IdentifierForControl = null;
            this.lblPrintInvoice.Location = new System.Drawing.Point(397, 980);
            this.lblPrintInvoice.Name = "lblPrintInvoice";
            this.lblPrintInvoice.Size = new System.Drawing.Size(116, 55);
			this.lblPrintInvoice.StaticContentControl = true;
            this.lblPrintInvoice.TabIndex = 240;
            this.lblPrintInvoice.Text = "label";
            this.lblPrintInvoice.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblPrintInvoice.TextAlignLocked = false;
            this.lblPrintInvoice.TextColorKey = "";
            this.lblPrintInvoice.TextDatabaseKey = "FormManageOrders.lblPrintInvoice";
            this.lblPrintInvoice.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBlackArial;
            this.lblPrintInvoice.TextMargin = 0;
            this.lblPrintInvoice.TextOpacity = ((byte)(255));
            this.lblPrintInvoice.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblPrintInvoice.TextUseParentText = true;
            this.lblPrintInvoice.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnPrintInvoice
            // 
            this.btnPrintInvoice.BackColor = System.Drawing.Color.Transparent;
            this.btnPrintInvoice.DatabaseKey = "FormManageOrders.btnPrintInvoice";
            this.btnPrintInvoice.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MediumBlackArial;
            this.btnPrintInvoice.Hilighted = false;
            this.btnPrintInvoice.IdentifierForControl = null;
            this.btnPrintInvoice.Location = new System.Drawing.Point(431, 922);
            this.btnPrintInvoice.Name = "btnPrintInvoice";
            this.btnPrintInvoice.SecureLogging = false;
            this.btnPrintInvoice.Size = new System.Drawing.Size(48, 48);
            this.btnPrintInvoice.StaticContentControl = true;
            this.btnPrintInvoice.TabIndex = 239;
            this.btnPrintInvoice.Text = null;
            this.btnPrintInvoice.TextAlignLocked = false;
            this.btnPrintInvoice.TextColorKey = null;
            this.btnPrintInvoice.TextDatabaseKey = null;
            this.btnPrintInvoice.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MediumBlackArial;
            this.btnPrintInvoice.TextMargin = 0;
            this.btnPrintInvoice.TextOpacity = ((byte)(255));
            this.btnPrintInvoice.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnPrintInvoice.TextUseParentText = false;
            this.btnPrintInvoice.Trimming = System.Drawing.StringTrimming.Word;
            this.btnPrintInvoice.UseVisualStyleBackColor = false;
            this.btnPrintInvoice.Click += new System.EventHandler(this.btnPrintInvoice_Click);
            // 
            // btnPickup
            // 
            this.btnPickup.BackColor = System.Drawing.Color.Transparent;
            this.btnPickup.DatabaseKey = "FormManageOrders.btnPickup";
            this.btnPickup.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MediumBlackArial;
            this.btnPickup.Hilighted = false;
            this.btnPickup.IdentifierForControl = null;
            this.btnPickup.Location = new System.Drawing.Point(191, 922);
            this.btnPickup.Name = "btnPickup";
            this.btnPickup.SecureLogging = false;
            this.btnPickup.Size = new System.Drawing.Size(48, 48);
            this.btnPickup.StaticContentControl = true;
            this.btnPickup.TabIndex = 242;
            this.btnPickup.Text = null;
            this.btnPickup.TextAlignLocked = false;
            this.btnPickup.TextColorKey = null;
            this.btnPickup.TextDatabaseKey = null;
            this.btnPickup.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MediumBlackArial;
            this.btnPickup.TextMargin = 0;
            this.btnPickup.TextOpacity = ((byte)(255));
            this.btnPickup.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnPickup.TextUseParentText = false;
            this.btnPickup.Trimming = System.Drawing.StringTrimming.Word;
            this.btnPickup.UseVisualStyleBackColor = false;
            this.btnPickup.Click += new System.EventHandler(this.btnPickup_Click);
            // 
            // lblPickup
            // 
            this.lblPickup.BackColor = System.Drawing.Color.Transparent;
            this.lblPickup.DatabaseKey = "FormManageOrders.lblPickup";
            this.lblPickup.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPickup.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBlackArial;
            this.lblPickup.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblPickup.IdentifierForControl = null;
            this.lblPickup.Location = new System.Drawing.Point(157, 980);
            this.lblPickup.Name = "lblPickup";
            this.lblPickup.Size = new System.Drawing.Size(116, 55);
			this.lblPickup.StaticContentControl = true;
            this.lblPickup.TabIndex = 244;
            this.lblPickup.Text = "label";
            this.lblPickup.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblPickup.TextAlignLocked = false;
            this.lblPickup.TextColorKey = "";
            this.lblPickup.TextDatabaseKey = "FormManageOrders.lblPickup";
            this.lblPickup.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBlackArial;
            this.lblPickup.TextMargin = 0;
            this.lblPickup.TextOpacity = ((byte)(255));
            this.lblPickup.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblPickup.TextUseParentText = true;
            this.lblPickup.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnGiftingOnly
            // 
            this.btnGiftingOnly.Checked = false;
            this.btnGiftingOnly.DatabaseKey = "CommonForm.checkbox";
            this.btnGiftingOnly.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MediumBlackArial;
            this.btnGiftingOnly.Hilighted = false;
            this.btnGiftingOnly.IdentifierForControl = null;
            this.btnGiftingOnly.Location = new System.Drawing.Point(551, 922);
            this.btnGiftingOnly.Name = "btnGiftingOnly";
            this.btnGiftingOnly.SecureLogging = false;
            this.btnGiftingOnly.Size = new System.Drawing.Size(48, 48);
            this.btnGiftingOnly.StaticContentControl = true;
            this.btnGiftingOnly.TabIndex = 277;
            this.btnGiftingOnly.Text = null;
            this.btnGiftingOnly.TextAlignLocked = false;
            this.btnGiftingOnly.TextColorKey = null;
            this.btnGiftingOnly.TextDatabaseKey = null;
            this.btnGiftingOnly.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MediumBlackArial;
            this.btnGiftingOnly.TextMargin = 0;
            this.btnGiftingOnly.TextOpacity = ((byte)(255));
            this.btnGiftingOnly.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnGiftingOnly.TextUseParentText = false;
            this.btnGiftingOnly.Trimming = System.Drawing.StringTrimming.Word;
            this.btnGiftingOnly.Click += new System.EventHandler(this.btnGiftingOnly_Click);
            // 
            // lblGiftingOnly
            // 
            this.lblGiftingOnly.BackColor = System.Drawing.Color.Transparent;
            this.lblGiftingOnly.DatabaseKey = "FormManageOrders.lblGiftingOnly";
            this.lblGiftingOnly.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGiftingOnly.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBlackArial;
            this.lblGiftingOnly.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblGiftingOnly.IdentifierForControl = null;
            this.lblGiftingOnly.Location = new System.Drawing.Point(517, 980);
            this.lblGiftingOnly.Name = "lblGiftingOnly";
            this.lblGiftingOnly.Size = new System.Drawing.Size(116, 55);
			this.lblGiftingOnly.StaticContentControl = true;
            this.lblGiftingOnly.TabIndex = 276;
            this.lblGiftingOnly.Text = "label";
            this.lblGiftingOnly.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblGiftingOnly.TextAlignLocked = false;
            this.lblGiftingOnly.TextColorKey = "";
            this.lblGiftingOnly.TextDatabaseKey = "FormManageOrders.lblGiftingOnly";
            this.lblGiftingOnly.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BoldBlackArial;
            this.lblGiftingOnly.TextMargin = 0;
            this.lblGiftingOnly.TextOpacity = ((byte)(255));
            this.lblGiftingOnly.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblGiftingOnly.TextUseParentText = true;
            this.lblGiftingOnly.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormManagePickupOrdersXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.btnGiftingOnly);
            this.Controls.Add(this.lblGiftingOnly);
            this.Controls.Add(this.lblPickup);
            this.Controls.Add(this.btnPickup);
            this.Controls.Add(this.lblPrintInvoice);
            this.Controls.Add(this.btnPrintInvoice);
            this.Controls.Add(this.btnOutput3);
            this.Controls.Add(this.btnOutput2);
            this.Controls.Add(this.btnOutput1);
            this.Controls.Add(this.lblPrintLabel);
            this.Controls.Add(this.btnPrintLabel);
            this.Controls.Add(this.btnPriority);
            this.Controls.Add(this.lblDelete);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnOrderNumber);
            this.Controls.Add(this.btnDate);
            this.Controls.Add(this.btnPhone);
            this.Controls.Add(this.btnName);
            this.Name = "FormManagePickupOrdersXL";
            this.Controls.SetChildIndex(this.listBG, 0);
            this.Controls.SetChildIndex(this.btnName, 0);
            this.Controls.SetChildIndex(this.btnPhone, 0);
            this.Controls.SetChildIndex(this.btnDate, 0);
            this.Controls.SetChildIndex(this.btnOrderNumber, 0);
            this.Controls.SetChildIndex(this.btnDelete, 0);
            this.Controls.SetChildIndex(this.lblDelete, 0);
            this.Controls.SetChildIndex(this.btnPriority, 0);
            this.Controls.SetChildIndex(this.btnPrintLabel, 0);
            this.Controls.SetChildIndex(this.lblPrintLabel, 0);
            this.Controls.SetChildIndex(this.btnOutput1, 0);
            this.Controls.SetChildIndex(this.btnOutput2, 0);
            this.Controls.SetChildIndex(this.btnOutput3, 0);
            this.Controls.SetChildIndex(this.btnPrintInvoice, 0);
            this.Controls.SetChildIndex(this.lblPrintInvoice, 0);
            this.Controls.SetChildIndex(this.btnPickup, 0);
            this.Controls.SetChildIndex(this.lblPickup, 0);
            this.Controls.SetChildIndex(this.dpsOrderListItemCtrl1, 0);
            this.Controls.SetChildIndex(this.dpsOrderListItemCtrl2, 0);
            this.Controls.SetChildIndex(this.dpsOrderListItemCtrl3, 0);
            this.Controls.SetChildIndex(this.dpsOrderListItemCtrl4, 0);
            this.Controls.SetChildIndex(this.dpsOrderListItemCtrl5, 0);
            this.Controls.SetChildIndex(this.dpsOrderListItemCtrl6, 0);
            this.Controls.SetChildIndex(this.dpsOrderListItemCtrl7, 0);
            this.Controls.SetChildIndex(this.dpsOrderListItemCtrl8, 0);
            this.Controls.SetChildIndex(this.dpsOrderListItemCtrl9, 0);
            this.Controls.SetChildIndex(this.scrollBar, 0);
            this.Controls.SetChildIndex(this.btnActive, 0);
            this.Controls.SetChildIndex(this.btnCompleteQ, 0);
            this.Controls.SetChildIndex(this.scrollTracker, 0);
            this.Controls.SetChildIndex(this.btnScrollUp, 0);
            this.Controls.SetChildIndex(this.btnScrollDown, 0);
            this.Controls.SetChildIndex(this.lblQueue, 0);
            this.Controls.SetChildIndex(this.btnNetworkQ, 0);
            this.Controls.SetChildIndex(this.btnPickupQ, 0);
            this.Controls.SetChildIndex(this.lblTime, 0);
            this.Controls.SetChildIndex(this.lblNextDeliveryTime, 0);
            this.Controls.SetChildIndex(this.fieldTime, 0);
            this.Controls.SetChildIndex(this.fieldNextTime, 0);
            this.Controls.SetChildIndex(this.txtNextTime, 0);
            this.Controls.SetChildIndex(this.txtCurrentTime, 0);
            this.Controls.SetChildIndex(this.lblGiftingOnly, 0);
            this.Controls.SetChildIndex(this.btnGiftingOnly, 0);
            this.ResumeLayout(false);

        }
		#endregion

		#region IKioskViewTransition Members

		/// <summary>
		/// This method is called by the core framework when the form 
		/// is added to the framework.
		/// </summary>
		public override void KioskViewActivated()
		{
			// The order view is set before the base call, so base activation already works against
			// the pickup queue view.
			MyController.OrderView = DPSOrderView.ReadyForPickupQueue;
			base.KioskViewActivated ();
            // The form-specific setup runs after the base activation has finished.
            this.ActivateView();
		}

        /// <summary>
        /// Configure the form for display
        /// </summary>
        private void ActivateView()
        {
             try
             {
                // setup the display for the items
                for (int i = 0; i < m_nDisplayItems; i++)
                {
                    // Every row starts hidden; RefreshView shows only rows that have an order
                    // behind them.
                    this.m_arrListItems[i].Visible = false;
                    this.m_arrListItems[i].OrderView = DPSOrderView.Completed;
                }

                // setup various buttons/columns, pickup related stuff
                this.btnPrintLabel.Visible = this.MyController.ShowPrintLabelBtn();
                this.lblPrintLabel.Visible = this.MyController.ShowPrintLabelBtn();
                // The label's text key comes from the controller, so the print-label wording
                // depends on its configuration.
                this.lblPrintLabel.DatabaseKey = this.MyController.PrintLabelBtnLabel();
                this.btnPrintInvoice.Visible = this.MyController.ShowPrintInvoiceBtn();
                this.lblPrintInvoice.Visible = this.MyController.ShowPrintInvoiceBtn();
                this.btnGiftingOnly.Visible = this.MyController.ShowGiftingBtn();
                this.lblGiftingOnly.Visible = this.MyController.ShowGiftingBtn();
                 
                // The promised-time setting picks both the date header's label and the time field
                // the controller uses.
                if (SetupPCMHelper.EnablePromisedTime)
                 {
                     this.btnDate.TextDatabaseKey = "FormManageOrders.lblPromisedTime";
                     MyController.TimeField = DPSTimeFields.Promised;
                 }
                 else
                 {
                     this.btnDate.TextDatabaseKey = "FormManageOrders.lblCompletionTime";
                     MyController.TimeField = DPSTimeFields.Completion;
                 }

                // setup the output column for the various destinations
                int nIndex = 0;
                // Keeps the first three columns that are non-null, enabled and flagged
                // DisplayOnCompleted, in column order; nIndex counts the slots filled. With
                // columns A (shown), B (disabled), C, D, E (shown), the slots get A, C, D and the
                // loop stops before E.
                for (int i = 0; i < this.m_FulfillmentHelper.NumberOfColumns; i++)
                {
                    if (nIndex >= 3)
                    {
                        break;
                    }

                    ColumnInfo info = m_FulfillmentHelper.GetColumnInfo(i);
                    if (info != null && info.DisplayOnCompleted && info.Enabled)
                    {
                        // The name is stored, not the ColumnInfo, because RefreshView looks each
                        // column up again by name.
                        this.m_arrCompletedOutputCols[nIndex] = info.Name;

                        // setup the filter button text
                        this.m_arrBtnCompletedOutput[nIndex].TextDatabaseKey = info.LabelKey;
                        this.m_arrBtnCompletedOutput[nIndex].Visible = true;

                        ++nIndex;
                    }
                }

                // Hides the buttons for unfilled slots; with one matching column, buttons 2 and 3
                // are hidden.
                for (int i = nIndex; i < 3; i++)
                {
                    this.m_arrBtnCompletedOutput[i].Visible = false;
                }

                // refresh the view to show the orders
                RefreshView();
            }
            catch( Exception e )
            {
                // Errors are logged and activation goes on, so the form may show with a partial
                // setup.
                this.m_log.LogErr("Exception occurred setting up the form for display. {0}", e.ToString());
            }
        }

        /// <summary>
        /// This method is called by the core framework when the form 
        /// is dislayed after calls on top of it are removed.
        /// </summary>
		public override void KioskViewReActivated()
		{
			// Same order as first activation: view first, base next, then the form setup and
			// refresh.
			MyController.OrderView = DPSOrderView.ReadyForPickupQueue;
			base.KioskViewReActivated ();
            this.ActivateView();
		}
		#endregion

		#region Events

		/// <summary>
		/// Each header button passes its field to the base SortCollection; RefreshView then
		/// highlights the header that matches the controller's SortField.
		/// </summary>
		private void btnOrderNumber_Click(object sender, System.EventArgs e)
		{
			SortCollection( DPSSortFields.OrderNumber );
		}

		private void btnName_Click(object sender, System.EventArgs e)
		{
			SortCollection( DPSSortFields.CustomerName );
		}

		private void btnPhone_Click(object sender, System.EventArgs e)
		{
			SortCollection( DPSSortFields.HomePhone );
		}

		private void btnDate_Click(object sender, System.EventArgs e)
		{
			SortCollection( DPSSortFields.CompletionTimeActual );
		}

		private void btnPriority_Click(object sender, System.EventArgs e)
		{
			SortCollection( DPSSortFields.Priority );
		}

		private void btnStatus_Click(object sender, System.EventArgs e)
		{
			SortCollection( DPSSortFields.OrderStatus );
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			// Delete, print and pickup actions are carried out by the base form; these handlers
			// only forward the click.
			DeleteButtonClicked();
		}

		private void btnPrintLabel_Click(object sender, System.EventArgs e)
		{
			PrintLabelButtonClicked();
		}

		private void btnPrintInvoice_Click(object sender, System.EventArgs e)
		{
			PrintInvoiceButtonClicked();
		}

        private void btnPickup_Click(object sender, System.EventArgs e)
        {
            PickupBtnClicked();
        }

        /// <summary>
        /// Event handler for the giftng button.
        /// </summary>
        private void btnGiftingOnly_Click( object sender, EventArgs e)
        {
            // The toggle's Checked state picks the filter: Gifting when checked, None otherwise.
            DPSDisplayFilter nFilter = this.btnGiftingOnly.Checked ? DPSDisplayFilter.Gifting : DPSDisplayFilter.None;
            this.ApplyDisplayFilter(nFilter);
        }

        /// <summary>
        /// Event handler for when an order is picked up; the order is
        /// removed from the displayed list.
        /// </summary>
        /// <param name="nOrderID">The order ID of the order that was pickedup</param>
        private void PickupOrderHelper_OnOrderPickedup(int nOrderID)
        {
            if (this.InvokeRequired == true)
            {
                // Re-posts the same handler with the same order ID to the UI thread; that call
                // then takes the else branch.
                this.BeginInvoke(new OrderPickedupEventHandler(this.PickupOrderHelper_OnOrderPickedup), new object[1] { nOrderID });
            }
            else
            {
                try
                {
                    // A linear search that removes only the first order with a matching ID. If
                    // none matches, nothing is removed but the view is still refreshed.
                    for (int i = 0; i < this.MyController.GetOrderCount(); i++)
                    {
                        if (nOrderID == this.MyController.GetOrders()[i].OrderID)
                        {
                            this.MyController.GetOrders().RemoveAt(i);
                            break;
                        }
                    }

                    // The refresh comes after the removal, so the picked-up order's row is gone
                    // from the redraw.
                    this.RefreshView();
                }
                catch (Exception e)
                {
                    this.m_log.LogErr("Exception occurred while handling the order picked up event for order with ID = {0}. {1}", 
                        nOrderID.ToString(), e.ToString());
                }
            }
        }
		#endregion

		#region Overrides

		/// <summary>
		/// Override the invalidate method so we can control when the 
		/// order list is refreshed.
		/// </summary>
		/// <param name="e"></param>
		private bool m_bRefreshingOnInvalidate; // Mono invalidates the form when the refresh hides a row

		/// <summary>
		/// RefreshView can invalidate the form again, so the flag stops re-entry; finally clears it
		/// even when the refresh throws. base.OnInvalidated runs on every call.
		/// </summary>
		protected override void OnInvalidated(InvalidateEventArgs e)
		{
			if (!m_bRefreshingOnInvalidate)
			{
				m_bRefreshingOnInvalidate = true;
				try { RefreshView(); }
				finally { m_bRefreshingOnInvalidate = false; }
			}
			base.OnInvalidated(e);
		}
        
        /// <summary>
        /// Convenience to cast the controller to a better data type
        /// </summary>
        private new FormManageOrdersBase.IController MyController
        {
            get
            {
                // Re-types the base controller as the interface whose methods this form calls.
                return (FormManageOrdersBase.IController) base.Controller;
   			}
        }

        /// <summary>
        /// Update the information displayed on the form.
        /// </summary>
        protected override void RefreshView()
        {
            // When the display is inactive, nothing is refreshed and no timing is traced.
            if (this.DisplayActive == false)
            {
                return;
            }

            DateTime tsStart = DateTime.Now;
            // The base refresh runs first; the steps below adjust buttons and rows on top of it.
            base.RefreshView();

            try
            {
                // Delete and pickup need at least one selected order; the print buttons instead
                // ask the controller about the single selected order.
                this.btnDelete.Enabled = m_cSelected.CountSelected > 0;
                this.btnPickup.Enabled = m_cSelected.CountSelected > 0;

                int nSelectedOrder = this.m_cSelected.GetSingleSelectedOrder();
                // Enabled is updated only for visible print buttons; a hidden one keeps its
                // earlier state.
                if (this.btnPrintLabel.Visible == true)
                {
                    this.btnPrintLabel.Enabled = this.MyController.EnablePrintLabelBtn(nSelectedOrder);
                }
                if (this.btnPrintInvoice.Visible == true)
                {
                    this.btnPrintInvoice.Enabled = this.MyController.EnablePrintInvoiceBtn(nSelectedOrder);
                }

			    // turn off all buttons
			    btnOrderNumber.Hilighted=false;
			    // All headers are cleared first so that at most one is highlighted; a sort field
			    // not listed in the switch leaves none highlighted.
			    btnName.Hilighted=false;
			    btnDate.Hilighted=false;
			    btnPriority.Hilighted=false;
			    btnPhone.Hilighted=false;

			    DPSSortFields field = MyController.SortField;
			    switch( field )
			    {
				    case DPSSortFields.OrderNumber:
					    HilightButton( btnOrderNumber );
					    break;

				    case DPSSortFields.Priority:
					    HilightButton( btnPriority );
					    break;

				    case DPSSortFields.CustomerName:
					    HilightButton( btnName );
					    break;

				    case DPSSortFields.HomePhone:
					    HilightButton( btnPhone );
					    break;

                    case DPSSortFields.CompletionTimeActual:
                        HilightButton(btnDate);
                        break;
			    }


                // draw the order information
                for( int nIndex = 0; nIndex < m_nDisplayItems; nIndex++ )
                {
                    // Row nIndex shows order nIndex + m_nFirstItem. With m_nFirstItem 9 and 12
                    // orders, rows 0 to 2 show orders 9 to 11 and the later rows are left as they
                    // were.
                    if (nIndex + m_nFirstItem < MyController.GetOrderCount())
                    {
                        DPSOrderInfo info = null;

					    try
					    {
						    info = MyController.GetOrderInfo( nIndex + m_nFirstItem );
						    if (info == null)
						    {
                                m_log.LogWarn("Couldn't get order information for order number = {0}.", nIndex + m_nFirstItem);
							    // Skipping here also skips the Visible = true below, so that row
							    // keeps its earlier visibility.
							    continue;  // should never happen, but just in case
						    }

                            // show any output location information
    				        for (int i = 0; i < 3; i++)
    				        {
    					        // Each slot is cleared before filling, so a row never keeps output
    					        // text from the order it showed earlier; slot i matches output
    					        // button i.
    					        m_arrListItems[nIndex].SetOutputText(i, "");
    					        if (this.m_arrCompletedOutputCols[i].Length > 0)
    					        {
                                    ColumnInfo cInfo = m_FulfillmentHelper.GetColumnInfo(this.m_arrCompletedOutputCols[i]);
    						        if (cInfo != null)
    						        {
    							        m_arrListItems[nIndex].SetOutputText(i, MyController.GetOutputLocation(info, cInfo));
    						        }
						        }
					        }
					    }
					    catch (Exception e)
					    {
                            // Logs the order number when the info was fetched, or the list index
                            // otherwise.
                            m_log.LogErr("An error occurred while getting the data for an order list item,  order id = {0}. {1}", (info != null ? (object)info.OrderNumber : nIndex + m_nFirstItem), e.ToString());
					    }
					    // The row is shown even when filling its output text threw.
					    m_arrListItems[nIndex].Visible = true;
					}
                }
            }
            catch (Exception e)
            {
                this.m_log.LogErr("An error occurred while refreshing the manage orders form. {0}", e.ToString());
            }

            // Elapsed time covers the base refresh and this method's work.
            TimeSpan toRuntime = DateTime.Now - tsStart;
            Trace.WriteLine(String.Format("Ready for Pickup Orders: RefreshView took {0} seconds.", toRuntime.TotalSeconds));
        }
		#endregion
		
        #region Private fields

        /// <summary>
        /// Components that are used to show the completed orders outputs
        /// </summary>
		private ImageButton[] m_arrBtnCompletedOutput;

		/// <summary>
		/// Dispose checks this for null before disposing it.
		/// </summary>
		private System.ComponentModel.IContainer components;

        private ImageButton btnDelete;
        private TransparentLabel lblDelete;
        private ImageButton btnPickup;
        private TransparentLabel lblPickup;
        private ImageButton btnName;
        private ImageButton btnPhone;
        private ImageButton btnDate;
        private ImageButton btnOrderNumber;
        private ImageButton btnPriority;
        private ImageButton btnPrintLabel;
        private TransparentLabel lblPrintLabel;
        private TransparentLabel lblPrintInvoice;
        private ImageButton btnPrintInvoice;
        private ImageButton btnOutput1;
        private ImageButton btnOutput2;
        private ImageButton btnOutput3;
		
		// instance of log to use.
		private readonly LoggingHelper	m_log;

        #endregion

        #region Private Members

        /// <summary>
        /// How many fulfillment columns will be displayed on the completed
        /// orders button
        /// </summary>
        private const int m_nCompletedOutputCols = 3;

        /// <summary>
        /// The columns to be shown on the completed orders button as definited by
        /// the settings files
        /// </summary>
        private string[] m_arrCompletedOutputCols;

        #endregion

        /// <summary>
        /// A control that is used to filter the gifting orders.
        /// </summary>
        private ImageToggleButton btnGiftingOnly;

        /// <summary>
        /// A control that is used to indicate to the user what the gifting
        /// filter button is for.
        /// </summary>
        private TransparentLabel lblGiftingOnly;
	}
}
