/*
 * A kiosk WinForms screen for the network order queue, built on a shared manage-orders base form.
 * Activation and reactivation set the controller's order view to the network queue before calling
 * the base class. ActivateView then hides every list row, resets its seven icons, switches the
 * time column to submission time and refreshes. RefreshView enables Delete, Release and Claim from
 * the selection count, highlights the header for the controller's sort field and reveals rows that
 * have an order behind them. Header clicks re-sort the list, action buttons call
 * DeleteButtonClicked, ReleaseButtonClicked and ClaimButtonClicked, and any invalidation also
 * triggers a refresh that is guarded against re-entry.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Logging;
using System;
using System.Drawing;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using EPXORDERSTATUSLib;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.DPS.ManageOrders
{
	/// <summary>
	/// Summary description for FormManageNetworkOrders.
	/// </summary>
	public class FormManageNetworkOrders : Velneto.DPS.ManageOrders.FormManageOrdersBase, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition2
	{
		#region Private Data
		private System.ComponentModel.IContainer components;
		#endregion
		private ImageButton btnDelete;
		private ImageButton btnClaim;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblRelease;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblClaim;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblDelete;
    private ImageButton btnReleaseNetwork;
		private ImageButton btnName;
		private ImageButton btnPhone;
		private ImageButton btnDate;
		private ImageButton btnOrderNumber;
		private ImageButton btnPriority;
		private ImageButton btnStatus;
    /// <summary>
    /// Logger created in the constructor; ActivateView and RefreshView write caught exceptions to
    /// it.
    /// </summary>
    LoggingHelper m_log;

		#region Public Methods
		/// <summary>
		/// Construct a new instance ... whatever.
		/// </summary>
		public FormManageNetworkOrders(ViewSettings viewSettings)
			: base(viewSettings)
		{
			// Must be called first - initializes VS6 form designer stuff
    		InitializeComponent();
    		m_log = new LoggingHelper("DPSFormManageNetworkOrders");
    	
      // Points the inherited list background at a network-specific database key; this runs after
      // InitializeComponent.
      listBG.DatabaseKey = "FormManageOrders.networkListBackground";
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if( components != null )
          components.Dispose();
      }
      base.Dispose( disposing );
    }
		#endregion

		#region Private Methods
		/// <summary>
		/// Lays out a 1024x768 client area with sort header buttons at y=144, action buttons at
		/// y=630 and their labels at y=689. Each SetChildIndex(x, 0) moves a control to the front
		/// of the z-order, so the last call (btnStatus) ends frontmost.
		/// </summary>
		private void InitializeComponent()
		{
      this.btnReleaseNetwork = new ImageButton();
      this.btnDelete = new ImageButton();
      this.lblRelease = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.lblDelete = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.lblClaim = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.btnClaim = new ImageButton();

      this.btnName = new ImageButton();
      this.btnPhone = new ImageButton();
      this.btnDate = new ImageButton();
      this.btnOrderNumber = new ImageButton();
      this.btnPriority = new ImageButton();
      this.btnStatus = new ImageButton();
			this.SuspendLayout();
			// 
			// btnReleaseNetwork
			// 
			this.btnReleaseNetwork.BackColor = System.Drawing.Color.Transparent;
			this.btnReleaseNetwork.DatabaseKey = "FormManageOrders.btnReleaseNetwork";
			this.btnReleaseNetwork.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnReleaseNetwork.Hilighted = false;
			this.btnReleaseNetwork.IdentifierForControl = null;
			this.btnReleaseNetwork.Location = new System.Drawing.Point(255, 630);
			this.btnReleaseNetwork.Name = "btnReleaseNetwork";
			this.btnReleaseNetwork.SecureLogging = false;
			this.btnReleaseNetwork.Size = new System.Drawing.Size(56, 56);
			this.btnReleaseNetwork.StaticContentControl = true;
			this.btnReleaseNetwork.TabIndex = 187;
			this.btnReleaseNetwork.Text = null;
			this.btnReleaseNetwork.TextAlignLocked = false;
			this.btnReleaseNetwork.TextColorKey = null;
			this.btnReleaseNetwork.TextDatabaseKey = null;
			this.btnReleaseNetwork.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnReleaseNetwork.TextMargin = 0;
			this.btnReleaseNetwork.TextOpacity = ((byte)(255));
			this.btnReleaseNetwork.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnReleaseNetwork.TextUseParentText = false;
			this.btnReleaseNetwork.Trimming = System.Drawing.StringTrimming.Word;
			this.btnReleaseNetwork.UseVisualStyleBackColor = false;
			this.btnReleaseNetwork.Click += new System.EventHandler(this.btnRelease_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.BackColor = System.Drawing.Color.Transparent;
			this.btnDelete.DatabaseKey = "FormManageOrders.btnDelete";
			this.btnDelete.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnDelete.Hilighted = false;
			this.btnDelete.IdentifierForControl = null;
			this.btnDelete.Location = new System.Drawing.Point(41, 630);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.SecureLogging = false;
			this.btnDelete.Size = new System.Drawing.Size(56, 56);
			this.btnDelete.StaticContentControl = true;
			this.btnDelete.TabIndex = 188;
			this.btnDelete.Text = null;
			this.btnDelete.TextAlignLocked = false;
			this.btnDelete.TextColorKey = null;
			this.btnDelete.TextDatabaseKey = null;
			this.btnDelete.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnDelete.TextMargin = 0;
			this.btnDelete.TextOpacity = ((byte)(255));
			this.btnDelete.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnDelete.TextUseParentText = false;
			this.btnDelete.Trimming = System.Drawing.StringTrimming.Word;
			this.btnDelete.UseVisualStyleBackColor = false;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// lblRelease
			// 
			this.lblRelease.BackColor = System.Drawing.Color.Transparent;
			this.lblRelease.DatabaseKey = "FormManageOrders.lblReleaseNetwork";
			this.lblRelease.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblRelease.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.lblRelease.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
			this.lblRelease.IdentifierForControl = null;
			this.lblRelease.Location = new System.Drawing.Point(233, 689);
			this.lblRelease.Name = "lblRelease";
			this.lblRelease.Size = new System.Drawing.Size(100, 45);
			this.lblRelease.StaticContentControl = true;
			this.lblRelease.TabIndex = 191;
			this.lblRelease.Text = "label";
			this.lblRelease.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblRelease.TextAlignLocked = false;
			this.lblRelease.TextColorKey = null;
			this.lblRelease.TextDatabaseKey = "FormManageOrders.lblReleaseNetwork";
			this.lblRelease.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.lblRelease.TextMargin = 0;
			this.lblRelease.TextOpacity = ((byte)(255));
			this.lblRelease.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblRelease.TextUseParentText = true;
			this.lblRelease.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblDelete
			// 
			this.lblDelete.BackColor = System.Drawing.Color.Transparent;
			this.lblDelete.DatabaseKey = "FormManageOrders.lblDelete";
			this.lblDelete.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDelete.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.lblDelete.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
			this.lblDelete.IdentifierForControl = null;
			this.lblDelete.Location = new System.Drawing.Point(19, 689);
			this.lblDelete.Name = "lblDelete";
			this.lblDelete.Size = new System.Drawing.Size(100, 45);
			this.lblDelete.StaticContentControl = true;
			this.lblDelete.TabIndex = 192;
			this.lblDelete.Text = "label";
			this.lblDelete.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblDelete.TextAlignLocked = false;
			this.lblDelete.TextColorKey = "";
			this.lblDelete.TextDatabaseKey = "FormManageOrders.lblDelete";
			this.lblDelete.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.lblDelete.TextMargin = 0;
			this.lblDelete.TextOpacity = ((byte)(255));
			this.lblDelete.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblDelete.TextUseParentText = true;
			this.lblDelete.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblClaim
			// 
			this.lblClaim.BackColor = System.Drawing.Color.Transparent;
			this.lblClaim.DatabaseKey = "FormManageOrders.lblClaim";
			this.lblClaim.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblClaim.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.lblClaim.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
			this.lblClaim.IdentifierForControl = null;
			this.lblClaim.Location = new System.Drawing.Point(126, 689);
			this.lblClaim.Name = "lblClaim";
			this.lblClaim.Size = new System.Drawing.Size(100, 45);
			this.lblClaim.StaticContentControl = true;
			this.lblClaim.TabIndex = 194;
			this.lblClaim.Text = "label";
			this.lblClaim.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblClaim.TextAlignLocked = false;
			this.lblClaim.TextColorKey = null;
			this.lblClaim.TextDatabaseKey = "FormManageOrders.lblClaim";
			this.lblClaim.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.lblClaim.TextMargin = 0;
			this.lblClaim.TextOpacity = ((byte)(255));
			this.lblClaim.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblClaim.TextUseParentText = true;
			this.lblClaim.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// btnClaim
			// 
			this.btnClaim.BackColor = System.Drawing.Color.Transparent;
			this.btnClaim.DatabaseKey = "FormManageOrders.btnClaim";
			this.btnClaim.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnClaim.Hilighted = false;
			this.btnClaim.IdentifierForControl = null;
			this.btnClaim.Location = new System.Drawing.Point(148, 630);
			this.btnClaim.Name = "btnClaim";
			this.btnClaim.SecureLogging = false;
			this.btnClaim.Size = new System.Drawing.Size(56, 56);
			this.btnClaim.StaticContentControl = true;
			this.btnClaim.TabIndex = 193;
			this.btnClaim.Text = null;
			this.btnClaim.TextAlignLocked = false;
			this.btnClaim.TextColorKey = null;
			this.btnClaim.TextDatabaseKey = null;
			this.btnClaim.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this.btnClaim.TextMargin = 0;
			this.btnClaim.TextOpacity = ((byte)(255));
			this.btnClaim.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnClaim.TextUseParentText = false;
			this.btnClaim.Trimming = System.Drawing.StringTrimming.Word;
			this.btnClaim.UseVisualStyleBackColor = false;
			this.btnClaim.Click += new System.EventHandler(this.btnClaim_Click);
			// 
			// btnName
			// 
			this.btnName.BackColor = System.Drawing.Color.Transparent;
			this.btnName.DatabaseKey = "FormManageOrders.btnColumn2Asc";
			this.btnName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnName.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.btnName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
			this.btnName.Hilighted = false;
			this.btnName.IdentifierForControl = null;
			this.btnName.Location = new System.Drawing.Point(465, 144);
			this.btnName.Name = "btnName";
			this.btnName.SecureLogging = false;
			this.btnName.Size = new System.Drawing.Size(177, 41);
			this.btnName.StaticContentControl = true;
			this.btnName.TabIndex = 196;
			this.btnName.Text = null;
			this.btnName.TextAlignLocked = false;
			this.btnName.TextColorKey = null;
			this.btnName.TextDatabaseKey = "FormManageOrders.lblCustomer";
			this.btnName.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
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
			this.btnPhone.DatabaseKey = "FormManageOrders.btnColumn2Asc";
			this.btnPhone.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnPhone.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.btnPhone.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
			this.btnPhone.Hilighted = false;
			this.btnPhone.IdentifierForControl = null;
			this.btnPhone.Location = new System.Drawing.Point(648, 144);
			this.btnPhone.Name = "btnPhone";
			this.btnPhone.SecureLogging = false;
			this.btnPhone.Size = new System.Drawing.Size(177, 41);
			this.btnPhone.StaticContentControl = true;
			this.btnPhone.TabIndex = 198;
			this.btnPhone.Text = null;
			this.btnPhone.TextAlignLocked = false;
			this.btnPhone.TextColorKey = null;
			this.btnPhone.TextDatabaseKey = "FormManageOrders.lblPhone";
			this.btnPhone.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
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
			this.btnDate.DatabaseKey = "FormManageOrders.btnColumn1Asc";
			this.btnDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnDate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.btnDate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
			this.btnDate.Hilighted = false;
			this.btnDate.IdentifierForControl = null;
			this.btnDate.Location = new System.Drawing.Point(199, 144);
			this.btnDate.Name = "btnDate";
			this.btnDate.SecureLogging = false;
			this.btnDate.Size = new System.Drawing.Size(129, 41);
			this.btnDate.StaticContentControl = true;
			this.btnDate.TabIndex = 199;
			this.btnDate.Text = null;
			this.btnDate.TextAlignLocked = false;
			this.btnDate.TextColorKey = null;
			this.btnDate.TextDatabaseKey = "FormManageOrders.lblDate";
			this.btnDate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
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
			this.btnOrderNumber.DatabaseKey = "FormManageOrders.btnColumn1Asc";
			this.btnOrderNumber.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnOrderNumber.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.btnOrderNumber.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
			this.btnOrderNumber.Hilighted = false;
			this.btnOrderNumber.IdentifierForControl = null;
			this.btnOrderNumber.Location = new System.Drawing.Point(65, 144);
			this.btnOrderNumber.Name = "btnOrderNumber";
			this.btnOrderNumber.SecureLogging = false;
			this.btnOrderNumber.Size = new System.Drawing.Size(129, 41);
			this.btnOrderNumber.StaticContentControl = true;
			this.btnOrderNumber.TabIndex = 200;
			this.btnOrderNumber.Text = null;
			this.btnOrderNumber.TextAlignLocked = false;
			this.btnOrderNumber.TextColorKey = null;
			this.btnOrderNumber.TextDatabaseKey = "FormManageOrders.lblOrderNumber";
			this.btnOrderNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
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
			this.btnPriority.DatabaseKey = "FormManageOrders.btnColumn1Asc";
			this.btnPriority.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnPriority.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.btnPriority.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
			this.btnPriority.Hilighted = false;
			this.btnPriority.IdentifierForControl = null;
			this.btnPriority.Location = new System.Drawing.Point(333, 144);
			this.btnPriority.Name = "btnPriority";
			this.btnPriority.SecureLogging = false;
			this.btnPriority.Size = new System.Drawing.Size(129, 41);
			this.btnPriority.StaticContentControl = true;
			this.btnPriority.TabIndex = 212;
			this.btnPriority.Text = null;
			this.btnPriority.TextAlignLocked = false;
			this.btnPriority.TextColorKey = null;
			this.btnPriority.TextDatabaseKey = "FormManageOrders.lblPriority";
			this.btnPriority.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.btnPriority.TextMargin = 0;
			this.btnPriority.TextOpacity = ((byte)(255));
			this.btnPriority.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnPriority.TextUseParentText = false;
			this.btnPriority.Trimming = System.Drawing.StringTrimming.Word;
			this.btnPriority.UseVisualStyleBackColor = false;
			this.btnPriority.Click += new System.EventHandler(this.btnPriority_Click);
			// 
			// btnStatus
			// 
			this.btnStatus.BackColor = System.Drawing.Color.Transparent;
			this.btnStatus.DatabaseKey = "FormManageOrders.btnColumn1Asc";
			this.btnStatus.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnStatus.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.btnStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
			this.btnStatus.Hilighted = false;
			this.btnStatus.IdentifierForControl = null;
			this.btnStatus.Location = new System.Drawing.Point(832, 144);
			this.btnStatus.Name = "btnStatus";
			this.btnStatus.SecureLogging = false;
			this.btnStatus.Size = new System.Drawing.Size(129, 41);
			this.btnStatus.StaticContentControl = true;
			this.btnStatus.TabIndex = 213;
			this.btnStatus.Text = null;
			this.btnStatus.TextAlignLocked = false;
			this.btnStatus.TextColorKey = null;
			this.btnStatus.TextDatabaseKey = "FormManageOrders.lblStatus";
			this.btnStatus.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.btnStatus.TextMargin = 0;
			this.btnStatus.TextOpacity = ((byte)(255));
			this.btnStatus.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnStatus.TextUseParentText = false;
			this.btnStatus.Trimming = System.Drawing.StringTrimming.Word;
			this.btnStatus.UseVisualStyleBackColor = false;
			this.btnStatus.Click += new System.EventHandler(this.btnStatus_Click);
			// 
			// FormManageNetworkOrders
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.btnStatus);
			this.Controls.Add(this.btnPriority);
			this.Controls.Add(this.btnPhone);
			this.Controls.Add(this.btnOrderNumber);
			this.Controls.Add(this.btnName);
			this.Controls.Add(this.btnDate);
			this.Controls.Add(this.lblClaim);
			this.Controls.Add(this.lblDelete);
			this.Controls.Add(this.lblRelease);
			this.Controls.Add(this.btnReleaseNetwork);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnClaim);
			this.Name = "FormManageNetworkOrders";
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
			this.Controls.SetChildIndex(this.lblTime, 0);
			this.Controls.SetChildIndex(this.lblNextDeliveryTime, 0);
			this.Controls.SetChildIndex(this.fieldNextTime, 0);
			this.Controls.SetChildIndex(this.fieldTime, 0);
			this.Controls.SetChildIndex(this.txtNextTime, 0);
			this.Controls.SetChildIndex(this.txtCurrentTime, 0);
			this.Controls.SetChildIndex(this.btnQuietAlarm, 0);
			this.Controls.SetChildIndex(this.lblQuietAlarm, 0);
			this.Controls.SetChildIndex(this.btnClaim, 0);
			this.Controls.SetChildIndex(this.btnDelete, 0);
			this.Controls.SetChildIndex(this.btnReleaseNetwork, 0);
			this.Controls.SetChildIndex(this.lblRelease, 0);
			this.Controls.SetChildIndex(this.lblDelete, 0);
			this.Controls.SetChildIndex(this.lblClaim, 0);
			this.Controls.SetChildIndex(this.btnDate, 0);
			this.Controls.SetChildIndex(this.btnName, 0);
			this.Controls.SetChildIndex(this.btnOrderNumber, 0);
			this.Controls.SetChildIndex(this.btnPhone, 0);
			this.Controls.SetChildIndex(this.btnPriority, 0);
			this.Controls.SetChildIndex(this.btnStatus, 0);
			this.ResumeLayout(false);		
		}

		/// <summary>
		/// OrderView is set before the base call, so anything the base does on activation already
		/// runs with the network queue selected.
		/// </summary>
		public override void KioskViewActivated()
		{
			MyController.OrderView = DPSOrderView.NetworkQ;

			base.KioskViewActivated();
			ActivateView();
		}

		private void ActivateView()
		{
			try
			{
				// Reset all items, sets OrderView on all of them
				for (int iItem = 0; iItem < m_nDisplayItems; iItem++)
				{
					// Rows stay hidden until RefreshView makes the ones backed by an order visible
					// again.
					m_arrListItems[iItem].Visible = false;	// Stop annoying flicker during processing ... will re-enable at the end

					m_arrListItems[iItem].OrderView = DPSOrderView.NetworkQ;

					// Reset icon states: statuses will reset when Populate fields occurs
					for (int iIndex = 0; iIndex < 7; iIndex++)
					{
						// Each row has seven icon slots; each one is reset to ICON_RESET with
						// OrderOK, and its label is cleared.
						m_arrListItems[iItem].SetIconState(iIndex, Velneto.DPS.AppObjects.DPSFulfillmentIconStates.ICON_RESET, DPSExceptionStatus.OrderOK);
						m_arrListItems[iItem].SetIconLabel(iIndex, "");
					}
				}

        // Set before RefreshView so the refresh uses the submission time.
        MyController.TimeField = DPSTimeFields.TimeSubmitted;

				RefreshView();

			}
			catch (Exception caughtException)
			{
				// The exception is logged and not rethrown; if it happens before RefreshView, the
				// rows stay hidden.
				m_log.LogErr("Exception occurred setting up the form for display. {0}", caughtException.ToString());
      }
		}

		public override void KioskViewReActivated()
		{
			MyController.OrderView = DPSOrderView.NetworkQ;

			base.KioskViewReActivated();
			ActivateView();
		}

		// event handling methods
		private void btnOrderNumber_Click(object sender, System.EventArgs e)
		{
			SortCollection(DPSSortFields.SortOrderNumber);
		}

		private void btnName_Click(object sender, System.EventArgs e)
		{
			SortCollection(DPSSortFields.SortName);
		}

		private void btnPhone_Click(object sender, System.EventArgs e)
		{
			SortCollection(DPSSortFields.SortPhoneNumber);
		}

		private void btnDate_Click(object sender, System.EventArgs e)
		{
			SortCollection(DPSSortFields.SortTime);		
		}

		private void btnPriority_Click(object sender, System.EventArgs e)
		{
			SortCollection(DPSSortFields.SortPriority);
		}

		private void btnStatus_Click(object sender, System.EventArgs e)
		{
			SortCollection(DPSSortFields.SortStatus);
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
      DeleteButtonClicked();
    }

		private void btnRelease_Click(object sender, System.EventArgs e)
		{
			ReleaseButtonClicked();
    }

		private void btnClaim_Click(object sender, System.EventArgs e)
		{
      ClaimButtonClicked();
		}

		#region Overrides

    private bool m_bRefreshingOnInvalidate; // Mono invalidates the form when the refresh hides a row

    /// <summary>
    /// The flag breaks the loop in which RefreshView causes an invalidate that calls RefreshView
    /// again. The finally block clears the flag even if the refresh throws.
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
    /// Throws InvalidCastException if the base controller does not implement IController.
    /// </summary>
    private IController MyController{ get{ return (IController)base.Controller; } }

		protected override void RefreshView()
		{
      DateTime start = DateTime.Now;

      // When the display is inactive, it returns before the base refresh and before the timing
      // trace.
      if (!m_bDisplayActive)
        return;

			base.RefreshView();

      try
      {
        // turn on Delete enabled
        btnDelete.Enabled = m_cSelected.CountSelected > 0;

        m_cSelected.GetSingleSelectedOrder();
        if (btnReleaseNetwork.Visible)
        {
          // Release needs exactly one selected order; the button is not touched while it is
          // hidden.
          btnReleaseNetwork.Enabled = m_cSelected.CountSelected == 1;
        }
        if (btnClaim.Visible)
        {
          if (m_cSelected.CountSelected == 1)
          {
            // Claim is enabled only for a single selected order whose Net2Retail flag is false;
            // two or more selections disable it.
            DPSOrderInfo OrderInfo = MyController.GetOrderInfo(m_cSelected.GetSingleSelectedOrder());

            btnClaim.Enabled = !OrderInfo.Net2Retail;
          }
          else
          {
            btnClaim.Enabled = false;
          }
        }

        // All headers are cleared first, so at most one is highlighted; a sort field without a
        // matching case leaves none highlighted.
        btnOrderNumber.Hilighted = false;
        btnName.Hilighted = false;
        btnDate.Hilighted = false;
        btnPriority.Hilighted = false;
        btnPhone.Hilighted = false;
        btnStatus.Hilighted = false;

        switch (MyController.SortField)
        {
          case DPSSortFields.SortOrderNumber:
            HilightButton(btnOrderNumber);
            break;
          case DPSSortFields.SortPriority:
            HilightButton(btnPriority);
            break;
          case DPSSortFields.SortStatus:
            HilightButton(btnStatus);
            break;
          case DPSSortFields.SortName:
            HilightButton(btnName);
            break;
          case DPSSortFields.SortPhoneNumber:
            HilightButton(btnPhone);
            break;
          case DPSSortFields.SortTime:
            HilightButton(btnDate);
            break;

        }

        int iItem;
        for (iItem = 0; iItem < m_nDisplayItems; iItem++)
        {
          // Example: with m_nFirstItem=5, 12 orders and 9 display rows, rows 0–6 (orders 5–11) are
          // shown. Rows 7 and 8 are not changed here, so they keep whatever visibility they had.
          if (iItem + m_nFirstItem < MyController.GetOrderCount())
          {
            m_arrListItems[iItem].Visible = true;
          }
        }

      }
      catch (Exception exc)
      {
        m_log.LogErr("An error occurred while refreshing the manage orders form. {0}", exc.ToString());
      }
      
      // Elapsed wall-clock time is written to Trace output.
      TimeSpan ts = DateTime.Now - start;
      Trace.WriteLine(String.Format("Network Orders: RefreshView took {0} seconds.", ts.TotalSeconds));
    }
    #endregion Overrides
    #endregion Private Methods
  }
}
