/*
 * Shows the completed-orders queue on a kiosk screen, built on the shared order-management base
 * form. When the view is activated or reactivated, it sets the controller's order view to
 * Completed and calls the base. ActivateView then picks the time column, slides the bottom print
 * buttons left over any hidden ones, and maps up to three configured output columns onto header
 * buttons. RefreshView sets button enable states, highlights the current sort header and fills
 * each visible row's output text, and it also runs when the form is invalidated. Header and action
 * button clicks go to base-class sorting, printing, deletion and filtering.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Config;
using Velneto.PM.EnablerManagement;
using Velneto.PM.AppObjects;

namespace Velneto.DPS.ManageOrders
{
	/// <summary>
	/// Order management form for the completed orders queue.
	/// </summary>
	public class FormManageCompletedOrdersXL : FormManageOrdersBaseXL, IKioskViewTransition, IKioskViewTransition2
	{
		private System.ComponentModel.IContainer components;

		private ImageButton btnMakeOver;
		private ImageButton btnDelete;
		private TransparentLabel lblMakeOver;
		private TransparentLabel lblDelete;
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
		private TransparentLabel lblGiftingOnly;
		private ImageToggleButton btnGiftingOnly;

		private ImageButton[] m_arrBtnCompletedOutput;//keep order so output col 0 relates to m_arrBtnCompletedOutput[0] for getting text and hiding

		private Velneto.RetailPlatform.Logging.LoggingHelper m_log;
		/// <summary>
		/// Holds the fulfillment column name for each output slot, in the same order as
		/// m_arrBtnCompletedOutput. ActivateView fills it and RefreshView reads it, and an empty
		/// string marks a slot with nothing to show.
		/// </summary>
		private string[] m_arrCompletedOutputCols;
		private TransparentLabel lblPrintReceipt;
		private ImageButton btnPrintReceipt;

		/// <summary>
		/// Both output arrays are built with this many entries, so the loops in ActivateView and
		/// RefreshView index them without bounds checks.
		/// </summary>
		private const int m_nCompletedOutputCols = 3;//hard coded in POP.XML and kiosk ui files

		public FormManageCompletedOrdersXL(ViewSettings viewSettings)
			: base(viewSettings)
		{

			// Required for Windows Form Designer support


			InitializeComponent();
			// The logger is created before the try block so that the catch can use it.
			m_log = new LoggingHelper("DPSFormManageCompletedOrders");
			try {
				//setup output controls
				m_arrBtnCompletedOutput = new ImageButton[] {  btnOutput1, btnOutput2, btnOutput3 };
				m_arrCompletedOutputCols = new string[] { "", "", "" };//initialize to be empty string

			} catch( Exception e ) {
				m_log.LogErr( "Exception occurred while constructing the order management form. {0}", e.ToString() );
			}
		}


		// Clean up any resources being used.
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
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
			this.btnMakeOver = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnDelete = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.lblMakeOver = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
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
			this.lblGiftingOnly = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.btnGiftingOnly = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
			this.lblPrintReceipt = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.btnPrintReceipt = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).BeginInit();
			this.SuspendLayout();
			// 
			// listBG
			// 
			this.listBG.DatabaseKey = "FormManageOrders.completedListBackground";
			this.listBG.IdentifierForControl = "FormManageOrders.completedListBackground";
			this.listBG.Size = new System.Drawing.Size(1760, 671);
			// 
			// btnMakeOver
			// 
			this.btnMakeOver.BackColor = System.Drawing.Color.Transparent;
			this.btnMakeOver.DatabaseKey = "FormManageOrders.btnMakeOver";
			this.btnMakeOver.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
			this.btnMakeOver.Hilighted = false;
			this.btnMakeOver.IdentifierForControl = null;
			this.btnMakeOver.Location = new System.Drawing.Point(191, 922);
			this.btnMakeOver.Name = "btnMakeOver";
			this.btnMakeOver.SecureLogging = false;
			this.btnMakeOver.Size = new System.Drawing.Size(48, 48);
			this.btnMakeOver.StaticContentControl = true;
			this.btnMakeOver.TabIndex = 185;
			this.btnMakeOver.Text = null;
			this.btnMakeOver.TextAlignLocked = false;
			this.btnMakeOver.TextColorKey = null;
			this.btnMakeOver.TextDatabaseKey = null;
			this.btnMakeOver.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
			this.btnMakeOver.TextMargin = 0;
			this.btnMakeOver.TextOpacity = 255;
			this.btnMakeOver.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnMakeOver.TextUseParentText = false;
			this.btnMakeOver.Trimming = System.Drawing.StringTrimming.Word;
			this.btnMakeOver.UseVisualStyleBackColor = false;
			this.btnMakeOver.Click += new System.EventHandler(this.btnMakeOver_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.BackColor = System.Drawing.Color.Transparent;
			this.btnDelete.DatabaseKey = "FormManageOrders.btnDelete";
			this.btnDelete.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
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
			this.btnDelete.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
			this.btnDelete.TextMargin = 0;
			this.btnDelete.TextOpacity = 255;
			this.btnDelete.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnDelete.TextUseParentText = false;
			this.btnDelete.Trimming = System.Drawing.StringTrimming.Word;
			this.btnDelete.UseVisualStyleBackColor = false;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// lblMakeOver
			// 
			this.lblMakeOver.BackColor = System.Drawing.Color.Transparent;
			this.lblMakeOver.DatabaseKey = "FormManageOrders.lblMakeOver";
			this.lblMakeOver.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblMakeOver.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
			this.lblMakeOver.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
			this.lblMakeOver.IdentifierForControl = null;
			this.lblMakeOver.Location = new System.Drawing.Point(157, 980);
			this.lblMakeOver.Name = "lblMakeOver";
			this.lblMakeOver.Size = new System.Drawing.Size(116, 55);
			this.lblMakeOver.StaticContentControl = true;
			this.lblMakeOver.TabIndex = 189;
			this.lblMakeOver.Text = "label";
			this.lblMakeOver.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblMakeOver.TextAlignLocked = false;
			this.lblMakeOver.TextColorKey = "";
			this.lblMakeOver.TextDatabaseKey = "FormManageOrders.lblMakeOver";
			this.lblMakeOver.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
			this.lblMakeOver.TextMargin = 0;
			this.lblMakeOver.TextOpacity = 255;
			this.lblMakeOver.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblMakeOver.TextUseParentText = true;
			this.lblMakeOver.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblDelete
			// 
			this.lblDelete.BackColor = System.Drawing.Color.Transparent;
			this.lblDelete.DatabaseKey = "FormManageOrders.lblDelete";
			this.lblDelete.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDelete.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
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
			this.lblDelete.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
			this.lblDelete.TextMargin = 0;
			this.lblDelete.TextOpacity = 255;
			this.lblDelete.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblDelete.TextUseParentText = true;
			this.lblDelete.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// btnName
			// 
			this.btnName.BackColor = System.Drawing.Color.Transparent;
			this.btnName.DatabaseKey = "FormManageOrders.btnColumn6Asc";
			this.btnName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnName.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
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
			this.btnName.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
			this.btnName.TextMargin = 0;
			this.btnName.TextOpacity = 255;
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
			this.btnPhone.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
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
			this.btnPhone.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
			this.btnPhone.TextMargin = 0;
			this.btnPhone.TextOpacity = 255;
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
			this.btnDate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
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
			this.btnDate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
			this.btnDate.TextMargin = 0;
			this.btnDate.TextOpacity = 255;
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
			this.btnOrderNumber.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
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
			this.btnOrderNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
			this.btnOrderNumber.TextMargin = 0;
			this.btnOrderNumber.TextOpacity = 255;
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
			this.btnPriority.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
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
			this.btnPriority.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
			this.btnPriority.TextMargin = 0;
			this.btnPriority.TextOpacity = 255;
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
			this.btnPrintLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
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
			this.btnPrintLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
			this.btnPrintLabel.TextMargin = 0;
			this.btnPrintLabel.TextOpacity = 255;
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
			this.lblPrintLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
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
			this.lblPrintLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
			this.lblPrintLabel.TextMargin = 0;
			this.lblPrintLabel.TextOpacity = 255;
			this.lblPrintLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblPrintLabel.TextUseParentText = true;
			this.lblPrintLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// btnOutput1
			// 
			this.btnOutput1.BackColor = System.Drawing.Color.Transparent;
			this.btnOutput1.DatabaseKey = "FormManageOrders.btnColumn8Asc";
			this.btnOutput1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnOutput1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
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
			this.btnOutput1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
			this.btnOutput1.TextMargin = 0;
			this.btnOutput1.TextOpacity = 255;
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
			this.btnOutput2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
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
			this.btnOutput2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
			this.btnOutput2.TextMargin = 0;
			this.btnOutput2.TextOpacity = 255;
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
			this.btnOutput3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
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
			this.btnOutput3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
			this.btnOutput3.TextMargin = 0;
			this.btnOutput3.TextOpacity = 255;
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
			this.lblPrintInvoice.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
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
			this.lblPrintInvoice.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
			this.lblPrintInvoice.TextMargin = 0;
			this.lblPrintInvoice.TextOpacity = 255;
			this.lblPrintInvoice.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblPrintInvoice.TextUseParentText = true;
			this.lblPrintInvoice.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// btnPrintInvoice
			// 
			this.btnPrintInvoice.BackColor = System.Drawing.Color.Transparent;
			this.btnPrintInvoice.DatabaseKey = "FormManageOrders.btnPrintInvoice";
			this.btnPrintInvoice.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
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
			this.btnPrintInvoice.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
			this.btnPrintInvoice.TextMargin = 0;
			this.btnPrintInvoice.TextOpacity = 255;
			this.btnPrintInvoice.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnPrintInvoice.TextUseParentText = false;
			this.btnPrintInvoice.Trimming = System.Drawing.StringTrimming.Word;
			this.btnPrintInvoice.UseVisualStyleBackColor = false;
			this.btnPrintInvoice.Click += new System.EventHandler(this.btnPrintInvoice_Click);
			// 
			// lblGiftingOnly
			// 
			this.lblGiftingOnly.BackColor = System.Drawing.Color.Transparent;
			this.lblGiftingOnly.DatabaseKey = "FormManageOrders.lblGiftingOnly";
			this.lblGiftingOnly.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblGiftingOnly.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
			this.lblGiftingOnly.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
			this.lblGiftingOnly.IdentifierForControl = null;
			this.lblGiftingOnly.Location = new System.Drawing.Point(637, 980);
			this.lblGiftingOnly.Name = "lblGiftingOnly";
			this.lblGiftingOnly.Size = new System.Drawing.Size(116, 55);
			this.lblGiftingOnly.StaticContentControl = true;
			this.lblGiftingOnly.TabIndex = 274;
			this.lblGiftingOnly.Text = "label";
			this.lblGiftingOnly.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblGiftingOnly.TextAlignLocked = false;
			this.lblGiftingOnly.TextColorKey = "";
			this.lblGiftingOnly.TextDatabaseKey = "FormManageOrders.lblGiftingOnly";
			this.lblGiftingOnly.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
			this.lblGiftingOnly.TextMargin = 0;
			this.lblGiftingOnly.TextOpacity = 255;
			this.lblGiftingOnly.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblGiftingOnly.TextUseParentText = true;
			this.lblGiftingOnly.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// btnGiftingOnly
			// 
			this.btnGiftingOnly.Checked = false;
			this.btnGiftingOnly.DatabaseKey = "CommonForm.checkbox";
			this.btnGiftingOnly.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
			this.btnGiftingOnly.Hilighted = false;
			this.btnGiftingOnly.IdentifierForControl = null;
			this.btnGiftingOnly.Location = new System.Drawing.Point(671, 922);
			this.btnGiftingOnly.Name = "btnGiftingOnly";
			this.btnGiftingOnly.SecureLogging = false;
			this.btnGiftingOnly.Size = new System.Drawing.Size(48, 48);
			this.btnGiftingOnly.StaticContentControl = true;
			this.btnGiftingOnly.TabIndex = 275;
			this.btnGiftingOnly.Text = null;
			this.btnGiftingOnly.TextAlignLocked = false;
			this.btnGiftingOnly.TextColorKey = null;
			this.btnGiftingOnly.TextDatabaseKey = null;
			this.btnGiftingOnly.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
			this.btnGiftingOnly.TextMargin = 0;
			this.btnGiftingOnly.TextOpacity = 255;
			this.btnGiftingOnly.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnGiftingOnly.TextUseParentText = false;
			this.btnGiftingOnly.Trimming = System.Drawing.StringTrimming.Word;
			this.btnGiftingOnly.Click += new System.EventHandler(this.btnGiftingOnly_Click);
			// 
			// lblPrintReceipt
			// 
			this.lblPrintReceipt.BackColor = System.Drawing.Color.Transparent;
			this.lblPrintReceipt.DatabaseKey = "FormManageOrders.lblPrintReceipt";
			this.lblPrintReceipt.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblPrintReceipt.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
			this.lblPrintReceipt.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
			this.lblPrintReceipt.IdentifierForControl = null;
			this.lblPrintReceipt.Location = new System.Drawing.Point(517, 980);
			this.lblPrintReceipt.Name = "lblPrintReceipt";
			this.lblPrintReceipt.Size = new System.Drawing.Size(116, 55);
			this.lblPrintReceipt.StaticContentControl = true;
			this.lblPrintReceipt.TabIndex = 308;
			this.lblPrintReceipt.Text = "label";
			this.lblPrintReceipt.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblPrintReceipt.TextAlignLocked = false;
			this.lblPrintReceipt.TextColorKey = "";
			this.lblPrintReceipt.TextDatabaseKey = "FormManageOrders.lblPrintReceipt";
			this.lblPrintReceipt.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
			this.lblPrintReceipt.TextMargin = 0;
			this.lblPrintReceipt.TextOpacity = 255;
			this.lblPrintReceipt.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblPrintReceipt.TextUseParentText = true;
			this.lblPrintReceipt.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// btnPrintReceipt
			// 
			this.btnPrintReceipt.BackColor = System.Drawing.Color.Transparent;
			this.btnPrintReceipt.DatabaseKey = "FormManageOrders.btnPrintInvoice";
			this.btnPrintReceipt.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
			this.btnPrintReceipt.Hilighted = false;
			this.btnPrintReceipt.IdentifierForControl = null;
			this.btnPrintReceipt.Location = new System.Drawing.Point(551, 922);
			this.btnPrintReceipt.Name = "btnPrintReceipt";
			this.btnPrintReceipt.SecureLogging = false;
			this.btnPrintReceipt.Size = new System.Drawing.Size(48, 48);
			this.btnPrintReceipt.StaticContentControl = true;
			this.btnPrintReceipt.TabIndex = 307;
			this.btnPrintReceipt.Text = null;
			this.btnPrintReceipt.TextAlignLocked = false;
			this.btnPrintReceipt.TextColorKey = null;
			this.btnPrintReceipt.TextDatabaseKey = null;
			this.btnPrintReceipt.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
			this.btnPrintReceipt.TextMargin = 0;
			this.btnPrintReceipt.TextOpacity = 255;
			this.btnPrintReceipt.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnPrintReceipt.TextUseParentText = false;
			this.btnPrintReceipt.Trimming = System.Drawing.StringTrimming.Word;
			this.btnPrintReceipt.UseVisualStyleBackColor = false;
			this.btnPrintReceipt.Click += new System.EventHandler(this.btnPrintReceipt_Click);
			// 
			// FormManageCompletedOrdersXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.lblPrintReceipt);
			this.Controls.Add(this.btnPrintReceipt);
			this.Controls.Add(this.btnGiftingOnly);
			this.Controls.Add(this.lblGiftingOnly);
			this.Controls.Add(this.lblPrintInvoice);
			this.Controls.Add(this.btnPrintInvoice);
			this.Controls.Add(this.btnOutput3);
			this.Controls.Add(this.btnOutput2);
			this.Controls.Add(this.btnOutput1);
			this.Controls.Add(this.lblPrintLabel);
			this.Controls.Add(this.btnPrintLabel);
			this.Controls.Add(this.btnPriority);
			this.Controls.Add(this.btnMakeOver);
			this.Controls.Add(this.lblMakeOver);
			this.Controls.Add(this.lblDelete);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnOrderNumber);
			this.Controls.Add(this.btnDate);
			this.Controls.Add(this.btnPhone);
			this.Controls.Add(this.btnName);
			this.Name = "FormManageCompletedOrdersXL";
			this.Controls.SetChildIndex(this.backgroundPanel, 0);
			this.Controls.SetChildIndex(this.btnAdmin, 0);
			this.Controls.SetChildIndex(this.btnDevices, 0);
			this.Controls.SetChildIndex(this.btnAlarms, 0);
			this.Controls.SetChildIndex(this.btnLanguage, 0);
			this.Controls.SetChildIndex(this.btnPreview, 0);
			this.Controls.SetChildIndex(this.btnManageOrders, 0);
			this.Controls.SetChildIndex(this.btnEnterOrder, 0);
			this.Controls.SetChildIndex(this.btnQuietAlarm, 0);
			this.Controls.SetChildIndex(this.lblQuietAlarm, 0);
			this.Controls.SetChildIndex(this.listBG, 0);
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
			this.Controls.SetChildIndex(this.btnName, 0);
			this.Controls.SetChildIndex(this.btnPhone, 0);
			this.Controls.SetChildIndex(this.btnDate, 0);
			this.Controls.SetChildIndex(this.btnOrderNumber, 0);
			this.Controls.SetChildIndex(this.btnDelete, 0);
			this.Controls.SetChildIndex(this.lblDelete, 0);
			this.Controls.SetChildIndex(this.lblMakeOver, 0);
			this.Controls.SetChildIndex(this.btnMakeOver, 0);
			this.Controls.SetChildIndex(this.btnPriority, 0);
			this.Controls.SetChildIndex(this.btnPrintLabel, 0);
			this.Controls.SetChildIndex(this.lblPrintLabel, 0);
			this.Controls.SetChildIndex(this.btnOutput1, 0);
			this.Controls.SetChildIndex(this.btnOutput2, 0);
			this.Controls.SetChildIndex(this.btnOutput3, 0);
			this.Controls.SetChildIndex(this.btnPrintInvoice, 0);
			this.Controls.SetChildIndex(this.lblPrintInvoice, 0);
			this.Controls.SetChildIndex(this.fieldNextTime, 0);
			this.Controls.SetChildIndex(this.fieldTime, 0);
			this.Controls.SetChildIndex(this.txtNextTime, 0);
			this.Controls.SetChildIndex(this.txtCurrentTime, 0);
			this.Controls.SetChildIndex(this.lblTime, 0);
			this.Controls.SetChildIndex(this.lblNextDeliveryTime, 0);
			this.Controls.SetChildIndex(this.lblGiftingOnly, 0);
			this.Controls.SetChildIndex(this.btnGiftingOnly, 0);
			this.Controls.SetChildIndex(this.btnPrintReceipt, 0);
			this.Controls.SetChildIndex(this.lblPrintReceipt, 0);
			((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public override void KioskViewActivated()
		{
			MyController.OrderView = DPSOrderView.Completed;//must be before call to base since base calls RefreshView.

			base.KioskViewActivated();
			// The layout and column mapping are worked out again on every activation. ActivateView
			// ends with its own RefreshView, so the rows are filled after the layout is in place.
			ActivateView();
		}

		/// <summary>
		/// Hides every row, sets the time column and controller time field, lays out the bottom
		/// buttons and output headers, and then refreshes. Any exception is logged, and whatever
		/// layout was already applied stays as it is.
		/// </summary>
		private void ActivateView()
		{
			try {
				// Every row starts hidden, and RefreshView makes visible only the rows that have
				// an order to show.
				for( int nCount = 0; nCount < m_nDisplayItems; nCount++ ) {
					m_arrListItems[nCount].Visible = false;
					m_arrListItems[nCount].OrderView = DPSOrderView.Completed;
				}

				// The header text and the controller's time field are set together, so the date
				// column's label matches the time the controller uses.
				if( SetupPCMHelper.EnablePromisedTime ) {
					btnDate.TextDatabaseKey = "FormManageOrders.lblPromisedTime";
					MyController.TimeField = DPSTimeFields.PromisedTime;
				} else {
					btnDate.TextDatabaseKey = "FormManageOrders.lblCompletionTime";
					MyController.TimeField = DPSTimeFields.CompletedTime;
				}

				//set up all the buttons

				btnGiftingOnly.Visible = MyController.ShowGiftingBtn();
				lblGiftingOnly.Visible = MyController.ShowGiftingBtn();

#region setup the buttons along bottom of screen
	//BUTTONS USE A LOCATION RULE. They slide over when buttons are hidden.
	//Starting at left and show each control if required and increment the locations after each button shown.
	//Can't just rely on each button's visible/display status because buttons may not show since they don't apply and in such a case the other butts should move into that space.
				int newBtnLoc = btnPrintLabel.Location.X;
				int newLblLoc = lblPrintLabel.Location.X;
				// The step is the designer spacing between neighbouring buttons: 311 - 191 = 120
				// for buttons and 277 - 157 = 120 for labels. If print label is hidden, invoice
				// moves to 311 and receipt to 431. If all three show, they sit at 311, 431 and
				// 551, which are their designer positions.
				int locInc = btnPrintLabel.Location.X-btnMakeOver.Location.X;
				int locLetterInc = lblPrintLabel.Location.X-lblMakeOver.Location.X;

				//if showing this btn
				if( MyController.ShowPrintLabelBtn() ) {//show only regular btn and know other is hidden already
					btnPrintLabel.Visible		= true;
					lblPrintLabel.Visible = true;
					// The label's text key comes from the controller, so the caption can differ
					// from the designer default.
					lblPrintLabel.DatabaseKey = MyController.PrintLabelBtnLabel();
					//increment locations
					newBtnLoc += locInc;
					newLblLoc += locLetterInc;
				} else {
					btnPrintLabel.Visible = false;
					lblPrintLabel.Visible = false;
				}//no need to move the other buttons until those are shown

				if( MyController.ShowPrintInvoiceBtn() ) {
					btnPrintInvoice.Location = new Point(newBtnLoc, btnPrintInvoice.Location.Y);
					lblPrintInvoice.Location = new Point(newLblLoc, lblPrintInvoice.Location.Y);
					btnPrintInvoice.Visible		= true;
					lblPrintInvoice.Visible = true;
					//increment locations
					newBtnLoc += locInc;
					newLblLoc += locLetterInc;
				} else {
					btnPrintInvoice.Visible = false;
					lblPrintInvoice.Visible = false;
				}

				// Receipt is the last button that slides, so the positions are not advanced after
				// it.
				if( MyController.ShowPrintReceiptBtn() ) {
					btnPrintReceipt.Location = new Point(newBtnLoc, btnPrintReceipt.Location.Y);
					lblPrintReceipt.Location = new Point(newLblLoc, lblPrintReceipt.Location.Y);
					btnPrintReceipt.Visible		= true;
					lblPrintReceipt.Visible = true;
				} else {
					btnPrintReceipt.Visible = false;
					lblPrintReceipt.Visible = false;
				}

				//setup all the output columns
				int nShownColumns = 0;//counter for the visible output fields that were setup
				// Scans the fulfillment columns in order and takes the first three that are both
				// shown on completed and enabled. For example, if only columns 1 and 3 qualify,
				// slot 0 gets column 1, slot 1 gets column 3, and slot 2 is hidden.
				for( int nCols = 0; nCols < m_FulfillmentHelper.NumberOfColumns; nCols++ ) {
					if( nShownColumns >= m_nCompletedOutputCols ) {
						break;
					}

					ColumnInfo oColInfo = m_FulfillmentHelper.GetColumnInfo( nCols );
					if( oColInfo != null ) {
						if( oColInfo.DisplayOnCompleted && oColInfo.Enabled ) {//show only output columns. who cares about order, time
							// The name is stored rather than the index because RefreshView looks
							// the column up again by name.
							m_arrCompletedOutputCols[nShownColumns] = oColInfo.Name;
							m_arrBtnCompletedOutput[nShownColumns].TextDatabaseKey = oColInfo.LabelKey;
							m_arrBtnCompletedOutput[nShownColumns].Visible = true;
							nShownColumns++;//next one to display.
						}
					}
				}

				//the rest hide
				for( int nCols = nShownColumns; nCols < m_nCompletedOutputCols; nCols++ ) {
					m_arrBtnCompletedOutput[nCols].Visible = false;
				}

#endregion
				RefreshView();

			}//end try
			catch( Exception e ) {
				m_log.LogErr( "Exception occurred setting up the form for display. {0}", e.ToString() );
			}
		}

		public override void KioskViewReActivated()
		{
			MyController.OrderView = DPSOrderView.Completed;//must be before call to base since base calls RefreshView.

			base.KioskViewReActivated();
			ActivateView();
		}

		private void btnOrderNumber_Click(object sender, System.EventArgs e)
		{
			SortCollection( DPSSortFields.OrderNumber );
		}

		private void btnName_Click(object sender, System.EventArgs e)
		{
			SortCollection( DPSSortFields.LastName );
		}

		private void btnPhone_Click(object sender, System.EventArgs e)
		{
			SortCollection( DPSSortFields.Phone );
		}

		private void btnDate_Click(object sender, System.EventArgs e)
		{
			SortCollection( DPSSortFields.Time );
		}

		private void btnPriority_Click(object sender, System.EventArgs e)
		{
			SortCollection( DPSSortFields.Priority );
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			DeleteButtonClicked();
		}

		private void btnMakeOver_Click(object sender, System.EventArgs e)
		{
			if (CanAccessOrder())
			{
				// The flag is set only when CanAccessOrder passes, and it is set before the base
				// makeover handler runs.
				_saveUnlockedOrders = true;
				MakeOverButtonClicked();
			}
		}

		private void btnPrintLabel_Click(object sender, System.EventArgs e)
		{
			PrintLabelButtonClicked();
		}

		private void btnPrintInvoice_Click(object sender, System.EventArgs e)
		{
			PrintInvoiceButtonClicked();
		}
		private void btnPrintReceipt_Click(object sender, System.EventArgs e)
		{
			PrintReceiptButtonClicked();
		}

		private void btnGiftingOnly_Click(object sender, System.EventArgs e)
		{
			// Maps the toggle's Checked state to the gifting-only filter, or to the all-orders
			// filter when it is unchecked.
			DPSDisplayFilter filterToApply = btnGiftingOnly.Checked ? DPSDisplayFilter.GiftingOnly : DPSDisplayFilter.All;

			ApplyDisplayFilter(filterToApply);
		}

		private bool m_bRefreshingOnInvalidate; // Mono invalidates the form when the refresh hides a row

		/// <summary>
		/// The flag stops recursion when RefreshView itself invalidates the form. The base handler
		/// runs on every call, whether or not a refresh happened.
		/// </summary>
		protected override void OnInvalidated(InvalidateEventArgs e)
		{
			if (!m_bRefreshingOnInvalidate)
			{
				m_bRefreshingOnInvalidate = true;
				// The finally block clears the flag even if RefreshView throws, so later
				// invalidations can still refresh.
				try { RefreshView(); }
				finally { m_bRefreshingOnInvalidate = false; }
			}

			base.OnInvalidated (e);
		}

		/// <summary>
		/// Casts the base Controller on each access, which throws InvalidCastException if the
		/// controller does not implement this interface.
		/// </summary>
		private FormManageOrdersBase.IController MyController
		{
			get{ return (FormManageOrdersBase.IController)Controller; }
		}

		protected override void RefreshView()
		{
			// Returns at once when the display is inactive, so invalidations while hidden cause no
			// work or trace output.
			if (!DisplayActive) return;

			DateTime StartTime = DateTime.Now;

			base.RefreshView ();

			try {
				// Delete works on any non-empty selection, while makeover and the print buttons
				// are judged against the single selected order.
				btnDelete.Enabled = m_cSelected.CountSelected > 0;
				int nSingleOrderSelected = m_cSelected.GetSingleSelectedOrder();

				btnMakeOver.Visible = lblMakeOver.Visible = MyController.ShowMakeoverBtn( nSingleOrderSelected );
				if( btnMakeOver.Visible ) {
					btnMakeOver.Enabled = MyController.EnableMakeoverBtn( nSingleOrderSelected );
				}

				// Enable states are updated only for print buttons that ActivateView made visible.
				if( btnPrintLabel.Visible ) {
					btnPrintLabel.Enabled = MyController.EnablePrintLabelBtn( nSingleOrderSelected );
				}

				if( btnPrintInvoice.Visible ) {
					btnPrintInvoice.Enabled = MyController.EnablePrintInvoiceBtn( nSingleOrderSelected );
				}
				if( btnPrintReceipt.Visible ) {
					btnPrintReceipt.Enabled = MyController.EnablePrintReceiptBtn( nSingleOrderSelected );
				}

				// All headers are cleared first, so exactly one is highlighted for the five listed
				// sort fields and none for any other value.
				btnOrderNumber.Hilighted = false;
				btnName.Hilighted = false;
				btnDate.Hilighted = false;
				btnPriority.Hilighted = false;
				btnPhone.Hilighted = false;

				DPSSortFields sortField = MyController.SortField;
				switch( sortField ) {
					case DPSSortFields.OrderNumber:
						HilightButton( btnOrderNumber );
						break;

					case DPSSortFields.Priority:
						HilightButton( btnPriority );
						break;

					case DPSSortFields.LastName:
						HilightButton( btnName );
						break;

					case DPSSortFields.Phone:
						HilightButton( btnPhone );
						break;

					case DPSSortFields.Time:
						HilightButton( btnDate );
						break;
				} //end switch

				// Row nCount shows order nCount + m_nFirstItem. For example, with m_nFirstItem at
				// 5, row 0 shows order 5. This loop does not change rows past the last order.
				for( int nCount = 0; nCount < m_nDisplayItems; nCount++ ) {
					//Check to be sure there are this many orders remaining.
					if( (nCount + m_nFirstItem) < ( MyController.GetOrderCount() ) ) {
						DPSOrderInfo oOrderInfo = null;
						try {
							oOrderInfo = MyController.GetOrderInfo( nCount + m_nFirstItem );
							if( oOrderInfo == null ) {
								m_log.LogWarn( "Couldn't get order information for order number = {0}.", nCount + m_nFirstItem );
								// Skipping here also skips the Visible assignment below, so the
								// row keeps whatever visibility it had.
								continue;//skip this item
							}

							//Update the output 
							for( int nOutputCols = 0; nOutputCols < m_nCompletedOutputCols; nOutputCols++ ) {
								//initialize the text label to be blank
								m_arrListItems[nCount].SetOutputText( nOutputCols, "" );//initialize to be empty string

								// A slot with an empty column name stays blank.
								if( m_arrCompletedOutputCols[nOutputCols].Length > 0 ) {//there is something to display in this output col
									ColumnInfo oColInfo = m_FulfillmentHelper.GetColumnInfo( m_arrCompletedOutputCols[nOutputCols] );
									if( oColInfo != null ) {
										m_arrListItems[nCount].SetOutputText( nOutputCols, MyController.GetOutputLocation( oOrderInfo, oColInfo ) );
									}
								}
							}

						} catch( Exception e ) {
							// Logs the order number if the order was fetched, otherwise the list
							// index. The row is still made visible afterwards.
							m_log.LogErr( "An error occurred while getting the data for an order list item,  order id = {0}. {1}", oOrderInfo != null ? (object)oOrderInfo.OrderNumber : (object)(nCount + m_nFirstItem), e.ToString() );
						}

						m_arrListItems[nCount].Visible = true;
					}//end if displaying this many items
				}//end of for loop

			}//end try
			catch( Exception e ) {
				m_log.LogErr( "An error occurred while refreshing the manage orders form. {0}", e.ToString() );
			}

			// The elapsed time is written to the trace output even if an exception was logged
			// above.
			TimeSpan TimeTaken = DateTime.Now - StartTime;
			Trace.WriteLine( String.Format( "Completed orders: RefreshView took {0} seconds.", TimeTaken.TotalSeconds ) );
		}
	}
}
