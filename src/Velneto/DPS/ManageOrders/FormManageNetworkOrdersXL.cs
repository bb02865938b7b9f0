/*
 * Shows the network-orders list on a kiosk screen, built on the shared manage-orders base form.
 * Activation points the controller at the network-order view, clears every list row's icons and
 * redraws. Column header buttons pass a sort field to the base class, and each refresh highlights
 * the header that matches the controller's current sort field. Delete, claim and release forward
 * to base-class handlers, and their enabled state is recomputed from the selection on every
 * refresh. Invalidation also triggers a refresh, with a flag that stops it from re-entering
 * itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.DPS.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.DPS.AppObjects;

namespace Velneto.DPS.ManageOrders
{
    /// <summary>
    /// Implements both kiosk view-transition interfaces, so it can be activated fresh or
    /// reactivated; both paths end in ActivateView.
    /// </summary>
    public class FormManageNetworkOrdersXL : FormManageOrdersBaseXL, IKioskViewTransition, IKioskViewTransition2
    {
        private System.ComponentModel.IContainer components;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnDelete;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnClaim;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblRelease;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblClaim;
        private TransparentLabel lblDelete;
        private ImageButton btnName;
        private ImageButton btnPhone;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnDate;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnOrderNumber;
        private ImageButton btnPriority;
        private ImageButton btnStatus;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnReleaseNetwork;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnN2RSource;
        LoggingHelper m_log;

        public FormManageNetworkOrdersXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // The logger is created after InitializeComponent, so nothing that runs inside
            // InitializeComponent can use m_log.
            m_log = new LoggingHelper("DPSFormManageNetworkOrders");
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The designer component container is disposed only on an explicit Dispose, not when
            // called from a finalizer.
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnReleaseNetwork = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnDelete = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblRelease = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblDelete = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblClaim = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnClaim = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnName = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnPhone = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnDate = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnOrderNumber = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnPriority = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnStatus = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnN2RSource = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // listBG
            // 
            this.listBG.DatabaseKey = "FormManageOrders.networkListBackground";
            this.listBG.IdentifierForControl = "FormManageOrders.networkListBackground";
            this.listBG.Size = new System.Drawing.Size(1760, 671);
            // 
            // btnReleaseNetwork
            // 
            this.btnReleaseNetwork.BackColor = System.Drawing.Color.Transparent;
            this.btnReleaseNetwork.BorderColor = System.Drawing.Color.Red;
            this.btnReleaseNetwork.BorderVisible = false;
            this.btnReleaseNetwork.BorderWidth = 1;
            this.btnReleaseNetwork.DatabaseKey = "FormManageOrders.btnReleaseNetwork";
            this.btnReleaseNetwork.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyBoldDarkGrey;
            this.btnReleaseNetwork.Hilighted = false;
            this.btnReleaseNetwork.IdentifierForControl = null;
            this.btnReleaseNetwork.Location = new System.Drawing.Point(311, 922);
            this.btnReleaseNetwork.Name = "btnReleaseNetwork";
            this.btnReleaseNetwork.SecureLogging = false;
            this.btnReleaseNetwork.Size = new System.Drawing.Size(48, 48);
            this.btnReleaseNetwork.StaticContentControl = true;
            this.btnReleaseNetwork.TabIndex = 187;
            this.btnReleaseNetwork.Text = null;
            this.btnReleaseNetwork.TextAlignLocked = false;
            this.btnReleaseNetwork.TextColorKey = null;
            this.btnReleaseNetwork.TextDatabaseKey = null;
            this.btnReleaseNetwork.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyBoldDarkGrey;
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
            this.btnDelete.BorderColor = System.Drawing.Color.Red;
            this.btnDelete.BorderVisible = false;
            this.btnDelete.BorderWidth = 1;
            this.btnDelete.DatabaseKey = "FormManageOrders.btnDelete";
            this.btnDelete.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyBoldDarkGrey;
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
            this.btnDelete.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyBoldDarkGrey;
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
            this.lblRelease.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodySubCopyDGSmall;
            this.lblRelease.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblRelease.IdentifierForControl = null;
            this.lblRelease.Location = new System.Drawing.Point(277, 980);
            this.lblRelease.Name = "lblRelease";
            this.lblRelease.Size = new System.Drawing.Size(116, 55);
            this.lblRelease.StaticContentControl = true;
            this.lblRelease.TabIndex = 191;
            this.lblRelease.Text = "label";
            this.lblRelease.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblRelease.TextAlignLocked = false;
            this.lblRelease.TextColorKey = null;
            this.lblRelease.TextDatabaseKey = "FormManageOrders.lblReleaseNetwork";
            this.lblRelease.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodySubCopyDGSmall;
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
            this.lblDelete.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodySubCopyDGSmall;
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
            this.lblDelete.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodySubCopyDGSmall;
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
            this.lblClaim.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodySubCopyDGSmall;
            this.lblClaim.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblClaim.IdentifierForControl = null;
            this.lblClaim.Location = new System.Drawing.Point(157, 980);
            this.lblClaim.Name = "lblClaim";
            this.lblClaim.Size = new System.Drawing.Size(116, 55);
            this.lblClaim.StaticContentControl = true;
            this.lblClaim.TabIndex = 194;
            this.lblClaim.Text = "label";
            this.lblClaim.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblClaim.TextAlignLocked = false;
            this.lblClaim.TextColorKey = null;
            this.lblClaim.TextDatabaseKey = "FormManageOrders.lblClaim";
            this.lblClaim.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodySubCopyDGSmall;
            this.lblClaim.TextMargin = 0;
            this.lblClaim.TextOpacity = ((byte)(255));
            this.lblClaim.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblClaim.TextUseParentText = true;
            this.lblClaim.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnClaim
            // 
            this.btnClaim.BackColor = System.Drawing.Color.Transparent;
            this.btnClaim.BorderColor = System.Drawing.Color.Red;
            this.btnClaim.BorderVisible = false;
            this.btnClaim.BorderWidth = 1;
            this.btnClaim.DatabaseKey = "FormManageOrders.btnClaim";
            this.btnClaim.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyBoldDarkGrey;
            this.btnClaim.Hilighted = false;
            this.btnClaim.IdentifierForControl = null;
            this.btnClaim.Location = new System.Drawing.Point(191, 922);
            this.btnClaim.Name = "btnClaim";
            this.btnClaim.SecureLogging = false;
            this.btnClaim.Size = new System.Drawing.Size(48, 48);
            this.btnClaim.StaticContentControl = true;
            this.btnClaim.TabIndex = 193;
            this.btnClaim.Text = null;
            this.btnClaim.TextAlignLocked = false;
            this.btnClaim.TextColorKey = null;
            this.btnClaim.TextDatabaseKey = null;
            this.btnClaim.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyBoldDarkGrey;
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
            this.btnName.BorderColor = System.Drawing.Color.Red;
            this.btnName.BorderVisible = false;
            this.btnName.BorderWidth = 1;
            this.btnName.DatabaseKey = "FormManageOrders.btnColumn6Asc";
            this.btnName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnName.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodySubCopyDGSmall;
            this.btnName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnName.Hilighted = false;
            this.btnName.IdentifierForControl = null;
            this.btnName.Location = new System.Drawing.Point(732, 191);
            this.btnName.Name = "btnName";
            this.btnName.SecureLogging = false;
            this.btnName.Size = new System.Drawing.Size(589, 66);
            this.btnName.StaticContentControl = true;
            this.btnName.TabIndex = 196;
            this.btnName.Text = null;
            this.btnName.TextAlignLocked = false;
            this.btnName.TextColorKey = null;
            this.btnName.TextDatabaseKey = "FormManageOrders.lblCustomer";
            this.btnName.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodySubCopyDGSmall;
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
            this.btnPhone.BorderColor = System.Drawing.Color.Red;
            this.btnPhone.BorderVisible = false;
            this.btnPhone.BorderWidth = 1;
            this.btnPhone.DatabaseKey = "FormManageOrders.btnColumn7Asc";
            this.btnPhone.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPhone.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodySubCopyDGSmall;
            this.btnPhone.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnPhone.Hilighted = false;
            this.btnPhone.IdentifierForControl = null;
            this.btnPhone.Location = new System.Drawing.Point(1322, 191);
            this.btnPhone.Name = "btnPhone";
            this.btnPhone.SecureLogging = false;
            this.btnPhone.Size = new System.Drawing.Size(268, 66);
            this.btnPhone.StaticContentControl = true;
            this.btnPhone.TabIndex = 198;
            this.btnPhone.Text = null;
            this.btnPhone.TextAlignLocked = false;
            this.btnPhone.TextColorKey = null;
            this.btnPhone.TextDatabaseKey = "FormManageOrders.lblPhone";
            this.btnPhone.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodySubCopyDGSmall;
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
            this.btnDate.BorderColor = System.Drawing.Color.Red;
            this.btnDate.BorderVisible = false;
            this.btnDate.BorderWidth = 1;
            this.btnDate.DatabaseKey = "FormManageOrders.btnColumn3Asc";
            this.btnDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodySubCopyDGSmall;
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
            this.btnDate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodySubCopyDGSmall;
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
            this.btnOrderNumber.BorderColor = System.Drawing.Color.Red;
            this.btnOrderNumber.BorderVisible = false;
            this.btnOrderNumber.BorderWidth = 1;
            this.btnOrderNumber.DatabaseKey = "FormManageOrders.btnColumn2Asc";
            this.btnOrderNumber.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOrderNumber.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodySubCopyDGSmall;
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
            this.btnOrderNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodySubCopyDGSmall;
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
            this.btnPriority.BorderColor = System.Drawing.Color.Red;
            this.btnPriority.BorderVisible = false;
            this.btnPriority.BorderWidth = 1;
            this.btnPriority.DatabaseKey = "FormManageOrders.btnColumn4Asc";
            this.btnPriority.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPriority.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodySubCopyDGSmall;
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
            this.btnPriority.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodySubCopyDGSmall;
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
            this.btnStatus.BorderColor = System.Drawing.Color.Red;
            this.btnStatus.BorderVisible = false;
            this.btnStatus.BorderWidth = 1;
            this.btnStatus.DatabaseKey = "FormManageOrders.btnColumn5Asc";
            this.btnStatus.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStatus.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodySubCopyDGSmall;
            this.btnStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnStatus.Hilighted = false;
            this.btnStatus.IdentifierForControl = null;
            this.btnStatus.Location = new System.Drawing.Point(1591, 191);
            this.btnStatus.Name = "btnStatus";
            this.btnStatus.SecureLogging = false;
            this.btnStatus.Size = new System.Drawing.Size(189, 66);
            this.btnStatus.StaticContentControl = true;
            this.btnStatus.TabIndex = 213;
            this.btnStatus.Text = null;
            this.btnStatus.TextAlignLocked = false;
            this.btnStatus.TextColorKey = null;
            this.btnStatus.TextDatabaseKey = "FormManageOrders.lblStatus";
            this.btnStatus.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodySubCopyDGSmall;
            this.btnStatus.TextMargin = 0;
            this.btnStatus.TextOpacity = ((byte)(255));
            this.btnStatus.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnStatus.TextUseParentText = false;
            this.btnStatus.Trimming = System.Drawing.StringTrimming.Word;
            this.btnStatus.UseVisualStyleBackColor = false;
            this.btnStatus.Click += new System.EventHandler(this.btnStatus_Click);
            // 
            // btnN2RSource
            // 
            this.btnN2RSource.BackColor = System.Drawing.Color.Transparent;
            this.btnN2RSource.BorderColor = System.Drawing.Color.Red;
            this.btnN2RSource.BorderVisible = false;
            this.btnN2RSource.BorderWidth = 1;
            this.btnN2RSource.DatabaseKey = "FormManageOrders.btnColumn7Asc";
            this.btnN2RSource.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnN2RSource.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodySubCopyDGSmall;
            this.btnN2RSource.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnN2RSource.Hilighted = false;
            this.btnN2RSource.IdentifierForControl = null;
            this.btnN2RSource.Location = new System.Drawing.Point(462, 191);
            this.btnN2RSource.Name = "btnN2RSource";
            this.btnN2RSource.SecureLogging = false;
            this.btnN2RSource.Size = new System.Drawing.Size(268, 66);
            this.btnN2RSource.StaticContentControl = true;
            this.btnN2RSource.TabIndex = 307;
            this.btnN2RSource.Text = null;
            this.btnN2RSource.TextAlignLocked = false;
            this.btnN2RSource.TextColorKey = null;
            this.btnN2RSource.TextDatabaseKey = "FormManageOrders.lblNet2RetailSource";
            this.btnN2RSource.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodySubCopyDGSmall;
            this.btnN2RSource.TextMargin = 0;
            this.btnN2RSource.TextOpacity = ((byte)(255));
            this.btnN2RSource.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnN2RSource.TextUseParentText = false;
            this.btnN2RSource.Trimming = System.Drawing.StringTrimming.Word;
            this.btnN2RSource.UseVisualStyleBackColor = false;
            this.btnN2RSource.Click += new System.EventHandler(this.btnN2RSource_Click);
            // 
            // FormManageNetworkOrdersXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.btnN2RSource);
            this.Controls.Add(this.btnStatus);
            this.Controls.Add(this.btnPriority);
            this.Controls.Add(this.btnPhone);
            this.Controls.Add(this.btnOrderNumber);
            this.Controls.Add(this.btnName);
            this.Controls.Add(this.btnDate);
            this.Controls.Add(this.lblClaim);
            this.Controls.Add(this.btnClaim);
            this.Controls.Add(this.btnReleaseNetwork);
            this.Controls.Add(this.lblDelete);
            this.Controls.Add(this.lblRelease);
            this.Controls.Add(this.btnDelete);
            this.Name = "FormManageNetworkOrdersXL";
            this.Controls.SetChildIndex(this.backgroundPanel, 0);
            this.Controls.SetChildIndex(this.btnDelete, 0);
            this.Controls.SetChildIndex(this.lblRelease, 0);
            this.Controls.SetChildIndex(this.lblDelete, 0);
            this.Controls.SetChildIndex(this.btnReleaseNetwork, 0);
            this.Controls.SetChildIndex(this.btnClaim, 0);
            this.Controls.SetChildIndex(this.lblClaim, 0);
            this.Controls.SetChildIndex(this.btnAdmin, 0);
            this.Controls.SetChildIndex(this.btnDevices, 0);
            this.Controls.SetChildIndex(this.btnAlarms, 0);
            this.Controls.SetChildIndex(this.btnLanguage, 0);
            this.Controls.SetChildIndex(this.btnPreview, 0);
            this.Controls.SetChildIndex(this.btnManageOrders, 0);
            this.Controls.SetChildIndex(this.btnEnterOrder, 0);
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
            this.Controls.SetChildIndex(this.btnDate, 0);
            this.Controls.SetChildIndex(this.btnName, 0);
            this.Controls.SetChildIndex(this.btnOrderNumber, 0);
            this.Controls.SetChildIndex(this.btnPhone, 0);
            this.Controls.SetChildIndex(this.btnPriority, 0);
            this.Controls.SetChildIndex(this.btnStatus, 0);
            this.Controls.SetChildIndex(this.btnN2RSource, 0);
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        public override void KioskViewActivated()
        {
            // The view is set before the base activation runs, so any base code that reads
            // OrderView already sees network orders.
            MyController.OrderView = DPSOrderView.eNetworkOrders;
            base.KioskViewActivated();
            ActivateView();
        }
        /// <summary>
        /// Hides every display row, tags it with the network view and clears icon slots 0 through 6
        /// to no icon, no error and an empty label. It then selects submit time as the time column
        /// and refreshes, and that refresh shows again only the rows that have an order. Any
        /// exception is logged and not rethrown.
        /// </summary>
        private void ActivateView()
        {
            try
            {
                //Reset Icon states
                for (int i = 0; i < m_nDisplayItems; ++i)
                {
                    m_arrListItems[i].Visible = false;
                    m_arrListItems[i].OrderView = DPSOrderView.eNetworkOrders;
                    for (int j = 0; j < 7; ++j)
                    {
                        m_arrListItems[i].SetIconState(j, DPSFulfillmentIconStates.eNoIcon, DPSExceptionStatus.eNoError);
                        m_arrListItems[i].SetIconLabel(j, "");
                    }
                }
                MyController.TimeField = DPSTimeFields.eSubmitTime;
                RefreshView();
            }
            catch (Exception ex)
            {
                m_log.LogErr("Exception occurred setting up the form for display. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Reactivation repeats the activation steps, so rows are reset again rather than kept from
        /// the last visit.
        /// </summary>
        public override void KioskViewReActivated()
        {
            MyController.OrderView = DPSOrderView.eNetworkOrders;
            base.KioskViewReActivated();
            ActivateView();
        }

        /// <summary>
        /// Each header handler only passes its field to the base SortCollection; the highlight
        /// changes later, in RefreshView.
        /// </summary>
        private void btnOrderNumber_Click(object sender, EventArgs e)
        {
            SortCollection(DPSSortFields.eOrderNumber);
        }

        private void btnName_Click(object sender, EventArgs e)
        {
            SortCollection(DPSSortFields.eCustomerLstName);
        }

        private void btnPhone_Click(object sender, EventArgs e)
        {
            SortCollection(DPSSortFields.ePhoneNumber);
        }

        private void btnDate_Click(object sender, EventArgs e)
        {
            SortCollection(DPSSortFields.eOrderDate);
        }

        private void btnPriority_Click(object sender, EventArgs e)
        {
            SortCollection(DPSSortFields.eOrderPriority);
        }

        private void btnStatus_Click(object sender, EventArgs e)
        {
            SortCollection(DPSSortFields.eOrderStatus);
        }

        private void btnN2RSource_Click(object sender, EventArgs e)
        {
            SortCollection(DPSSortFields.eNet2Retail);
        }

        /// <summary>
        /// The delete, release and claim handlers hold no logic of their own and call the matching
        /// base-class action.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            DeleteButtonClicked();
        }

        private void btnRelease_Click(object sender, EventArgs e)
        {
            ReleaseButtonClicked();
        }

        private void btnClaim_Click(object sender, System.EventArgs e)
        {
            ClaimButtonClicked();
        }

        /// <summary>
        /// Set only while OnInvalidated is running RefreshView, so an invalidation raised by that
        /// refresh does not start another refresh.
        /// </summary>
        private bool m_bRefreshingOnInvalidate; // Mono invalidates the form when the refresh hides a row

        /// <summary>
        /// Resetting the flag in finally keeps later invalidations refreshing even if RefreshView
        /// throws. The base handler is called whether or not a refresh ran.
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

        private FormManageOrdersBase.IController MyController
        {
            get
            {
                // A direct cast, so a controller of any other type throws InvalidCastException
                // here.
                return (FormManageOrdersBase.IController)this.Controller;
            }
        }

        /// <summary>
        /// Does nothing while the display is inactive. Otherwise it runs the base refresh first,
        /// then sets button states, the sort highlight and row visibility, and writes the elapsed
        /// time to Trace.
        /// </summary>
        protected override void RefreshView()
        {
            if (!DisplayActive) return;

            DateTime startTime = DateTime.Now;

            base.RefreshView();

            //First, set active states for the buttons.
            try
            {
                // Delete allows multi-select; release and claim need exactly one selected order.
                btnDelete.Enabled = m_cSelected.CountSelected > 0;
                m_cSelected.GetSingleSelectedOrder();
                // The enabled state of release and claim changes only while they are visible, so a
                // hidden button keeps its last state.
                if (btnReleaseNetwork.Visible)
                {
                    this.btnReleaseNetwork.Enabled = m_cSelected.CountSelected == 1;
                }
                DPSOrderInfo orderInfo;
                if (btnClaim.Visible)
                {
                    if (m_cSelected.CountSelected == 1)
                    {
                        orderInfo = MyController.GetOrderInfo(m_cSelected.GetSingleSelectedOrder());
                        // A single selected order can be claimed only when it is not a Net2Retail
                        // order.
                        btnClaim.Enabled = !orderInfo.Net2Retail;
                    }
                    else
                    {
                        btnClaim.Enabled = false;
                    }
                }
                // All seven headers are cleared before one is highlighted; a sort field missing
                // from the switch leaves none highlighted.
                this.btnOrderNumber.Hilighted = false;
                this.btnName.Hilighted = false;
                this.btnDate.Hilighted = false;
                this.btnPriority.Hilighted = false;
                this.btnN2RSource.Hilighted = false;
                this.btnPhone.Hilighted = false;
                this.btnStatus.Hilighted = false;
                //Hilight correct sort button
                DPSSortFields oSortField = MyController.SortField;
                switch (oSortField)
                {
                    case DPSSortFields.eOrderNumber:
                        HilightButton(btnOrderNumber);
                        break;
                    case DPSSortFields.eOrderPriority:
                        HilightButton(btnPriority);
                        break;
                    case DPSSortFields.eOrderStatus:
                        HilightButton(btnStatus);
                        break;
                    case DPSSortFields.eCustomerLstName:
                        HilightButton(btnName);
                        break;
                    case DPSSortFields.ePhoneNumber:
                        HilightButton(btnPhone);
                        break;
                    case DPSSortFields.eOrderDate:
                        HilightButton(btnDate);
                        break;
                    case DPSSortFields.eNet2Retail:
                        HilightButton(btnN2RSource);
                        break;
                }
                //Make the order items visible
                for (int i = 0; i < m_nDisplayItems; ++i)
                {
                    // A row is shown when its position past m_nFirstItem is below the order count.
                    // With first item 5, 12 orders and 9 rows, rows 0 to 6 show orders 5 to 11.
                    // Rows 7 and 8 are not changed here.
                    if ((i + m_nFirstItem) < MyController.GetOrderCount())
                    {
                        m_arrListItems[i].Visible = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // An error is logged, and the timing line below is still written.
                m_log.LogErr("An error occurred while refreshing the manage orders form. {0}", ex.ToString());
            }

            TimeSpan duration = DateTime.Now - startTime;
            System.Diagnostics.Trace.WriteLine(string.Format("Network Orders: RefreshView took {0} seconds.", duration.TotalSeconds));
        }
    }
}
