/*
 * Drives the pickup-queue screen of the order management station. It sorts, filters, refreshes and
 * acts on orders through the controller cast to IController. Each activation rebuilds the screen:
 * it hides every list row, shows or hides the optional buttons, and maps up to three fulfillment
 * columns onto the output header buttons. It then calls RefreshView, which fills the visible rows
 * from the controller's order list starting at m_nFirstItem. A pickup event from
 * PickupOrderHelper, possibly raised on another thread, is marshalled to the UI thread, removes
 * that order from the list and refreshes the screen.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Velneto.DPS.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.DPS.ManageOrders
{
    /// <summary>
    /// This class is a form that implements the Pickup Queue view of the order management station.
    /// </summary>
    public class FormManagePickupOrders : FormManageOrdersBase, IKioskViewTransition, IKioskViewTransition2
    {
        #region Constructors and destructors

        public FormManagePickupOrders(ViewSettings viewSettings)
            : base(viewSettings)
        {
            // InitializeComponent runs outside the try block, so a layout failure propagates to
            // the caller. Everything after it is logged rather than thrown, because m_log only
            // exists from this point on.
            InitializeComponent();
            m_log = new LoggingHelper("DPSFormManagePickupOrders");
            try {
                // Both arrays are indexed by output slot. Slot n pairs header button n with the
                // column name shown under it, and an empty name marks the slot as unused until
                // ActivateView fills it.
                m_arrBtnCompletedOutput = new ImageButton[m_nCompletedOutputCols] { btnOutput1, btnOutput2, btnOutput3 };
                m_arrCompletedOutputCols = new string[m_nCompletedOutputCols] { "", "", "" };
                // Subscribing here means pickups are reported to this form for its whole lifetime,
                // not only while it is displayed.
                PickupOrderHelper.Instance.OnOrderPickedup += PickupOrderHelper_OnOrderPickedup;
            } catch (Exception e) {
                m_log.LogErr("Exception occurred while constructing the order management form. {0}", e.ToString());
            }
        }

        /// <summary>
        /// Disposes the designer container first and then lets the base form release its own
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Header buttons sit in a row at y=144, and the action buttons at y=630 have their
        /// captions at y=689. The three output headers get no Click handler, so they cannot sort.
        /// Each SetChildIndex(x, 0) brings x to the front, so the control listed last ends up on
        /// top.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnDelete = new ImageButton();
            this.lblDelete = new TransparentLabel();
            this.btnName = new ImageButton();
            this.btnPhone = new ImageButton();
            this.btnDate = new ImageButton();
            this.btnOrderNumber = new ImageButton();
            this.btnPriority = new ImageButton();
            this.btnPrintLabel = new ImageButton();
            this.lblPrintLabel = new TransparentLabel();
            this.btnOutput1 = new ImageButton();
            this.btnOutput2 = new ImageButton();
            this.btnOutput3 = new ImageButton();
            this.lblPrintInvoice = new TransparentLabel();
            this.btnPrintInvoice = new ImageButton();
            this.btnPickup = new ImageButton();
            this.lblPickup = new TransparentLabel();
            this.btnGiftingOnly = new ImageToggleButton();
            this.lblGiftingOnly = new TransparentLabel();
            this.SuspendLayout();
            //
            // btnDelete
            //
            this.btnDelete.BackColor = System.Drawing.Color.Transparent;
            this.btnDelete.DatabaseKey = "FormManageOrders.btnDelete";
            this.btnDelete.FontCategory = TextCategory.Button;
            this.btnDelete.Hilighted = false;
            this.btnDelete.IdentifierForControl = null;
            this.btnDelete.Location = new System.Drawing.Point(41, 630);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(56, 56);
            this.btnDelete.StaticContentControl = true;
            this.btnDelete.TabIndex = 188;
            this.btnDelete.Text = null;
            this.btnDelete.TextAlignLocked = false;
            this.btnDelete.TextColorKey = null;
            this.btnDelete.TextDatabaseKey = null;
            this.btnDelete.TextFontCategory = TextCategory.Button;
            this.btnDelete.TextMargin = 0;
            this.btnDelete.TextOpacity = 0xff;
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
            this.lblDelete.FontCategory = TextCategory.Label;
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
            this.lblDelete.TextFontCategory = TextCategory.Label;
            this.lblDelete.TextMargin = 0;
            this.lblDelete.TextOpacity = 0xff;
            this.lblDelete.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblDelete.TextUseParentText = true;
            this.lblDelete.Trimming = System.Drawing.StringTrimming.Word;
            //
            // btnName
            //
            this.btnName.BackColor = System.Drawing.Color.Transparent;
            this.btnName.DatabaseKey = "FormManageOrders.btnColumn3Asc";
            this.btnName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnName.FontCategory = TextCategory.Label;
            this.btnName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnName.Hilighted = false;
            this.btnName.IdentifierForControl = null;
            this.btnName.Location = new System.Drawing.Point(302, 144);
            this.btnName.Name = "btnName";
            this.btnName.Size = new System.Drawing.Size(218, 41);
            this.btnName.StaticContentControl = true;
            this.btnName.TabIndex = 196;
            this.btnName.Text = null;
            this.btnName.TextAlignLocked = false;
            this.btnName.TextColorKey = null;
            this.btnName.TextDatabaseKey = "FormManageOrders.lblCustomer";
            this.btnName.TextFontCategory = TextCategory.Label;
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
            this.btnPhone.DatabaseKey = "FormManageOrders.btnColumn3Asc";
            this.btnPhone.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPhone.FontCategory = TextCategory.Label;
            this.btnPhone.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnPhone.Hilighted = false;
            this.btnPhone.IdentifierForControl = null;
            this.btnPhone.Location = new System.Drawing.Point(523, 144);
            this.btnPhone.Name = "btnPhone";
            this.btnPhone.Size = new System.Drawing.Size(218, 41);
            this.btnPhone.StaticContentControl = true;
            this.btnPhone.TabIndex = 198;
            this.btnPhone.Text = null;
            this.btnPhone.TextAlignLocked = false;
            this.btnPhone.TextColorKey = null;
            this.btnPhone.TextDatabaseKey = "FormManageOrders.lblPhone";
            this.btnPhone.TextFontCategory = TextCategory.Label;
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
            this.btnDate.DatabaseKey = "FormManageOrders.btnColumn5Asc";
            this.btnDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDate.FontCategory = TextCategory.Label;
            this.btnDate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnDate.Hilighted = false;
            this.btnDate.IdentifierForControl = null;
            this.btnDate.Location = new System.Drawing.Point(130, 144);
            this.btnDate.Name = "btnDate";
            this.btnDate.Size = new System.Drawing.Size(93, 41);
            this.btnDate.StaticContentControl = true;
            this.btnDate.TabIndex = 199;
            this.btnDate.Text = null;
            this.btnDate.TextAlignLocked = false;
            this.btnDate.TextColorKey = null;
            this.btnDate.TextDatabaseKey = "FormManageOrders.lblDate";
            this.btnDate.TextFontCategory = TextCategory.Label;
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
            this.btnOrderNumber.DatabaseKey = "FormManageOrders.btnColumn4Asc";
            this.btnOrderNumber.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOrderNumber.FontCategory = TextCategory.Label;
            this.btnOrderNumber.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnOrderNumber.Hilighted = false;
            this.btnOrderNumber.IdentifierForControl = null;
            this.btnOrderNumber.Location = new System.Drawing.Point(64, 144);
            this.btnOrderNumber.Name = "btnOrderNumber";
            this.btnOrderNumber.Size = new System.Drawing.Size(62, 41);
            this.btnOrderNumber.StaticContentControl = true;
            this.btnOrderNumber.TabIndex = 200;
            this.btnOrderNumber.Text = null;
            this.btnOrderNumber.TextAlignLocked = false;
            this.btnOrderNumber.TextColorKey = null;
            this.btnOrderNumber.TextDatabaseKey = "FormManageOrders.lblOrderNumber";
            this.btnOrderNumber.TextFontCategory = TextCategory.Label;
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
            this.btnPriority.DatabaseKey = "FormManageOrders.btnColumn6Asc";
            this.btnPriority.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPriority.FontCategory = TextCategory.Label;
            this.btnPriority.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnPriority.Hilighted = false;
            this.btnPriority.IdentifierForControl = null;
            this.btnPriority.Location = new System.Drawing.Point(226, 144);
            this.btnPriority.Name = "btnPriority";
            this.btnPriority.Size = new System.Drawing.Size(73, 41);
            this.btnPriority.StaticContentControl = true;
            this.btnPriority.TabIndex = 212;
            this.btnPriority.Text = null;
            this.btnPriority.TextAlignLocked = false;
            this.btnPriority.TextColorKey = null;
            this.btnPriority.TextDatabaseKey = "FormManageOrders.lblPriority";
            this.btnPriority.TextFontCategory = TextCategory.Label;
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
            this.btnPrintLabel.FontCategory = TextCategory.Button;
            this.btnPrintLabel.Hilighted = false;
            this.btnPrintLabel.IdentifierForControl = null;
            this.btnPrintLabel.Location = new System.Drawing.Point(255, 630);
            this.btnPrintLabel.Name = "btnPrintLabel";
            this.btnPrintLabel.Size = new System.Drawing.Size(56, 56);
            this.btnPrintLabel.StaticContentControl = true;
            this.btnPrintLabel.TabIndex = 221;
            this.btnPrintLabel.Text = null;
            this.btnPrintLabel.TextAlignLocked = false;
            this.btnPrintLabel.TextColorKey = null;
            this.btnPrintLabel.TextDatabaseKey = null;
            this.btnPrintLabel.TextFontCategory = TextCategory.Button;
            this.btnPrintLabel.TextMargin = 0;
            this.btnPrintLabel.TextOpacity = 0xff;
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
            this.lblPrintLabel.FontCategory = TextCategory.Label;
            this.lblPrintLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblPrintLabel.IdentifierForControl = null;
            this.lblPrintLabel.Location = new System.Drawing.Point(233, 689);
            this.lblPrintLabel.Name = "lblPrintLabel";
            this.lblPrintLabel.Size = new System.Drawing.Size(100, 45);
            this.lblPrintLabel.StaticContentControl = true;
            this.lblPrintLabel.TabIndex = 222;
            this.lblPrintLabel.Text = "label";
            this.lblPrintLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblPrintLabel.TextAlignLocked = false;
            this.lblPrintLabel.TextColorKey = "";
            this.lblPrintLabel.TextDatabaseKey = "FormManageOrders.lblPrintLabel";
            this.lblPrintLabel.TextFontCategory = TextCategory.Label;
            this.lblPrintLabel.TextMargin = 0;
            this.lblPrintLabel.TextOpacity = 0xff;
            this.lblPrintLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblPrintLabel.TextUseParentText = true;
            this.lblPrintLabel.Trimming = System.Drawing.StringTrimming.Word;
            //
            // btnOutput1
            //
            this.btnOutput1.BackColor = System.Drawing.Color.Transparent;
            this.btnOutput1.DatabaseKey = "FormManageOrders.btnColumn8Asc";
            this.btnOutput1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOutput1.FontCategory = TextCategory.Label;
            this.btnOutput1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnOutput1.Hilighted = false;
            this.btnOutput1.IdentifierForControl = null;
            this.btnOutput1.Location = new System.Drawing.Point(744, 144);
            this.btnOutput1.Name = "btnOutput1";
            this.btnOutput1.Size = new System.Drawing.Size(70, 41);
            this.btnOutput1.StaticContentControl = true;
            this.btnOutput1.TabIndex = 236;
            this.btnOutput1.Text = null;
            this.btnOutput1.TextAlignLocked = false;
            this.btnOutput1.TextColorKey = null;
            this.btnOutput1.TextDatabaseKey = "output1";
            this.btnOutput1.TextFontCategory = TextCategory.Label;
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
            this.btnOutput2.FontCategory = TextCategory.Label;
            this.btnOutput2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnOutput2.Hilighted = false;
            this.btnOutput2.IdentifierForControl = null;
            this.btnOutput2.Location = new System.Drawing.Point(816, 144);
            this.btnOutput2.Name = "btnOutput2";
            this.btnOutput2.Size = new System.Drawing.Size(70, 41);
            this.btnOutput2.StaticContentControl = true;
            this.btnOutput2.TabIndex = 237;
            this.btnOutput2.Text = null;
            this.btnOutput2.TextAlignLocked = false;
            this.btnOutput2.TextColorKey = null;
            this.btnOutput2.TextDatabaseKey = "output2";
            this.btnOutput2.TextFontCategory = TextCategory.Label;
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
            this.btnOutput3.FontCategory = TextCategory.Label;
            this.btnOutput3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnOutput3.Hilighted = false;
            this.btnOutput3.IdentifierForControl = null;
            this.btnOutput3.Location = new System.Drawing.Point(889, 144);
            this.btnOutput3.Name = "btnOutput3";
            this.btnOutput3.Size = new System.Drawing.Size(70, 41);
            this.btnOutput3.StaticContentControl = true;
            this.btnOutput3.TabIndex = 238;
            this.btnOutput3.Text = null;
            this.btnOutput3.TextAlignLocked = false;
            this.btnOutput3.TextColorKey = null;
            this.btnOutput3.TextDatabaseKey = "output3";
            this.btnOutput3.TextFontCategory = TextCategory.Label;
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
            this.lblPrintInvoice.FontCategory = TextCategory.Label;
            this.lblPrintInvoice.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblPrintInvoice.IdentifierForControl = null;
            this.lblPrintInvoice.Location = new System.Drawing.Point(340, 689);
            this.lblPrintInvoice.Name = "lblPrintInvoice";
            this.lblPrintInvoice.Size = new System.Drawing.Size(100, 45);
            this.lblPrintInvoice.StaticContentControl = true;
            this.lblPrintInvoice.TabIndex = 240;
            this.lblPrintInvoice.Text = "label";
            this.lblPrintInvoice.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblPrintInvoice.TextAlignLocked = false;
            this.lblPrintInvoice.TextColorKey = "";
            this.lblPrintInvoice.TextDatabaseKey = "FormManageOrders.lblPrintInvoice";
            this.lblPrintInvoice.TextFontCategory = TextCategory.Label;
            this.lblPrintInvoice.TextMargin = 0;
            this.lblPrintInvoice.TextOpacity = 0xff;
            this.lblPrintInvoice.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblPrintInvoice.TextUseParentText = true;
            this.lblPrintInvoice.Trimming = System.Drawing.StringTrimming.Word;
            //
            // btnPrintInvoice
            //
            this.btnPrintInvoice.BackColor = System.Drawing.Color.Transparent;
            this.btnPrintInvoice.DatabaseKey = "FormManageOrders.btnPrintInvoice";
            this.btnPrintInvoice.FontCategory = TextCategory.Button;
            this.btnPrintInvoice.Hilighted = false;
            this.btnPrintInvoice.IdentifierForControl = null;
            this.btnPrintInvoice.Location = new System.Drawing.Point(362, 630);
            this.btnPrintInvoice.Name = "btnPrintInvoice";
            this.btnPrintInvoice.Size = new System.Drawing.Size(56, 56);
            this.btnPrintInvoice.StaticContentControl = true;
            this.btnPrintInvoice.TabIndex = 239;
            this.btnPrintInvoice.Text = null;
            this.btnPrintInvoice.TextAlignLocked = false;
            this.btnPrintInvoice.TextColorKey = null;
            this.btnPrintInvoice.TextDatabaseKey = null;
            this.btnPrintInvoice.TextFontCategory = TextCategory.Button;
            this.btnPrintInvoice.TextMargin = 0;
            this.btnPrintInvoice.TextOpacity = 0xff;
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
            this.btnPickup.FontCategory = TextCategory.Button;
            this.btnPickup.Hilighted = false;
            this.btnPickup.IdentifierForControl = null;
            this.btnPickup.Location = new System.Drawing.Point(148, 630);
            this.btnPickup.Name = "btnPickup";
            this.btnPickup.Size = new System.Drawing.Size(56, 56);
            this.btnPickup.StaticContentControl = true;
            this.btnPickup.TabIndex = 242;
            this.btnPickup.Text = null;
            this.btnPickup.TextAlignLocked = false;
            this.btnPickup.TextColorKey = null;
            this.btnPickup.TextDatabaseKey = null;
            this.btnPickup.TextFontCategory = TextCategory.Button;
            this.btnPickup.TextMargin = 0;
            this.btnPickup.TextOpacity = 0xff;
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
            this.lblPickup.FontCategory = TextCategory.Label;
            this.lblPickup.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblPickup.IdentifierForControl = null;
            this.lblPickup.Location = new System.Drawing.Point(126, 689);
            this.lblPickup.Name = "lblPickup";
            this.lblPickup.Size = new System.Drawing.Size(100, 45);
            this.lblPickup.StaticContentControl = true;
            this.lblPickup.TabIndex = 244;
            this.lblPickup.Text = "label";
            this.lblPickup.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblPickup.TextAlignLocked = false;
            this.lblPickup.TextColorKey = "";
            this.lblPickup.TextDatabaseKey = "FormManageOrders.lblPickup";
            this.lblPickup.TextFontCategory = TextCategory.Label;
            this.lblPickup.TextMargin = 0;
            this.lblPickup.TextOpacity = 0xff;
            this.lblPickup.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblPickup.TextUseParentText = true;
            this.lblPickup.Trimming = System.Drawing.StringTrimming.Word;
            //
            // btnGiftingOnly
            //
            this.btnGiftingOnly.Checked = false;
            this.btnGiftingOnly.DatabaseKey = "CommonForm.checkbox";
            this.btnGiftingOnly.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnGiftingOnly.Hilighted = false;
            this.btnGiftingOnly.IdentifierForControl = null;
            this.btnGiftingOnly.Location = new System.Drawing.Point(476, 630);
            this.btnGiftingOnly.Name = "btnGiftingOnly";
            this.btnGiftingOnly.Size = new System.Drawing.Size(50, 50);
            this.btnGiftingOnly.StaticContentControl = true;
            this.btnGiftingOnly.TabIndex = 277;
            this.btnGiftingOnly.Text = null;
            this.btnGiftingOnly.TextAlignLocked = false;
            this.btnGiftingOnly.TextColorKey = null;
            this.btnGiftingOnly.TextDatabaseKey = null;
            this.btnGiftingOnly.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.btnGiftingOnly.TextMargin = 0;
            this.btnGiftingOnly.TextOpacity = 0xff;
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
            this.lblGiftingOnly.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblGiftingOnly.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblGiftingOnly.IdentifierForControl = null;
            this.lblGiftingOnly.Location = new System.Drawing.Point(456, 689);
            this.lblGiftingOnly.Name = "lblGiftingOnly";
            this.lblGiftingOnly.Size = new System.Drawing.Size(100, 45);
            this.lblGiftingOnly.StaticContentControl = true;
            this.lblGiftingOnly.TabIndex = 276;
            this.lblGiftingOnly.Text = "label";
            this.lblGiftingOnly.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblGiftingOnly.TextAlignLocked = false;
            this.lblGiftingOnly.TextColorKey = "";
            this.lblGiftingOnly.TextDatabaseKey = "FormManageOrders.lblGiftingOnly";
            this.lblGiftingOnly.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.lblGiftingOnly.TextMargin = 0;
            this.lblGiftingOnly.TextOpacity = 0xff;
            this.lblGiftingOnly.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblGiftingOnly.TextUseParentText = true;
            this.lblGiftingOnly.Trimming = System.Drawing.StringTrimming.Word;
            //
            // FormManagePickupOrders
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.ClientSize = new System.Drawing.Size(1024, 768);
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
            this.Name = "FormManagePickupOrders";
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

        /// <summary>
        /// This event handler is called when the view is transitioned between screens.  We use it to refresh the 
        /// order lists.
        /// </summary>
        public override void KioskViewActivated()
        {
            // The view mode is set before the base activation runs, so the controller is already
            // in pickup-queue mode for anything that happens there.
            MyController.OrderView = DPSOrderView.PickupQ;
            base.KioskViewActivated();
            ActivateView();
        }

        /// <summary>
        /// Shared by first activation and reactivation. It resets row visibility, button visibility
        /// and the output column mapping, then repaints through RefreshView.
        /// </summary>
        private void ActivateView()
        {
            try {
                // We have to make the OrderListItems invisible here because the common method, RefreshView() will
                // only make them visible and won't make them invisible.
                for (int i = 0; i < m_nDisplayItems; ++i) {
                    m_arrListItems[i].Visible = false;
                    m_arrListItems[i].OrderView = DPSOrderView.PickupQ;
                }
                btnPrintLabel.Visible = MyController.ShowPrintLabelBtn();
                lblPrintLabel.Visible = MyController.ShowPrintLabelBtn();
                // The print-label caption key comes from the controller, so its text can change
                // per configuration, not just its visibility.
                lblPrintLabel.DatabaseKey = MyController.PrintLabelBtnLabel();
                btnPrintInvoice.Visible = MyController.ShowPrintInvoiceBtn();
                lblPrintInvoice.Visible = MyController.ShowPrintInvoiceBtn();
                btnGiftingOnly.Visible = MyController.ShowGiftingBtn();
                lblGiftingOnly.Visible = MyController.ShowGiftingBtn();

                // The time header and the controller's time field are switched together, so the
                // column heading always names the time that is shown and sorted on.
                if (SetupPCMHelper.EnablePromisedTime) {
                    btnDate.TextDatabaseKey = "FormManageOrders.lblPromisedTime";
                    MyController.TimeField = DPSTimeFields.TimePickup;
                } else {
                    btnDate.TextDatabaseKey = "FormManageOrders.lblCompletionTime";
                    MyController.TimeField = DPSTimeFields.TimeCompletion;
                }

                // nCols counts the slots filled so far. Example: with five fulfillment columns of
                // which only 0 and 3 are enabled and shown on completed orders, slot 0 gets column
                // 0 and slot 1 gets column 3. Slot 2 is then hidden by the loop below.
                int nCols = 0;
                for (int i = 0; i < m_FulfillmentHelper.NumberOfColumns; ++i) {
                    // Stops once all three slots are filled, even if more columns qualify.
                    if (nCols >= m_nCompletedOutputCols) {
                        break;
                    }
                    Velneto.DPS.AppObjects.ColumnInfo colInfo = m_FulfillmentHelper.GetColumnInfo(i);
                    if ((null != colInfo) && colInfo.DisplayOnCompleted && colInfo.Enabled) {
                        m_arrCompletedOutputCols[nCols] = colInfo.Name;
                        m_arrBtnCompletedOutput[nCols].TextDatabaseKey = colInfo.LabelKey;
                        m_arrBtnCompletedOutput[nCols].Visible = true;
                        ++nCols;
                    }
                }
                for (int i = nCols; i < m_nCompletedOutputCols; ++i) {
                    m_arrBtnCompletedOutput[i].Visible = false;
                }
                // Runs after the rows are hidden and the columns mapped, so only rows RefreshView
                // marks visible reappear.
                RefreshView();
            } catch (System.Exception e) {
                m_log.LogErr("Exception occurred setting up the form for display. {0}", e.ToString());
            }
        }

        /// <summary>
        /// This event handler is called when the view is returned to from the help screens.  We use it to setup the
        /// output column headings and refresh the view.
        /// </summary>
        public override void KioskViewReActivated()
        {
            MyController.OrderView = DPSOrderView.PickupQ;
            base.KioskViewReActivated();
            ActivateView();
        }

        #region Event handlers

        /// <summary>
        /// This event handler is called when the user clicks on the order number label to sort the list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOrderNumber_Click(object sender, EventArgs e)
        {
            // Each header click passes its sort field to the shared SortCollection. RefreshView
            // later highlights the header whose field matches the controller's current sort.
            SortCollection(DPSSortFields.SortOrderNumber);
        }

        /// <summary>
        /// This event handler is called when the user clicks on the Name label to sort the list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnName_Click(object sender, EventArgs e)
        {
            SortCollection(DPSSortFields.SortName);
        }

        /// <summary>
        /// This event handler is called when the user clicks on the Phone Number label to sort the list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPhone_Click(object sender, EventArgs e)
        {
            SortCollection(DPSSortFields.SortPhoneNumber);
        }

        /// <summary>
        /// This event handler is called when the user clicks on the Date label to sort the list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDate_Click(object sender, EventArgs e)
        {
            SortCollection(DPSSortFields.SortTime);
        }

        /// <summary>
        /// This event handler is called when the user clicks on the Priority label to sort the list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPriority_Click(object sender, EventArgs e)
        {
            SortCollection(DPSSortFields.SortPriority);
        }

        /// <summary>
        /// This event handler is called when the user clicks on the status label to sort the list.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStatus_Click(object sender, EventArgs e)
        {
            SortCollection(DPSSortFields.SortStatus);
        }

        /// <summary>
        /// This event handler is called when the user clicks on the delete order button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            DeleteButtonClicked();
        }

        /// <summary>
        /// This event handler is called when the user clicks on the print label button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrintLabel_Click(object sender, EventArgs e)
        {
            PrintLabelButtonClicked();
        }

        /// <summary>
        /// This event handler is called when the user clicks on the print invoice button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrintInvoice_Click(object sender, EventArgs e)
        {
            PrintInvoiceButtonClicked();
        }

        private void btnPickup_Click(object sender, EventArgs e)
        {
            PickupBtnClicked();
        }

        /// <summary>
        /// This event handler is called when the user toggles the gifting only button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGiftingOnly_Click(object sender, EventArgs e)
        {
            // A checked toggle narrows the list to gifting orders, and an unchecked one restores
            // all orders.
            DPSDisplayFilter df = (btnGiftingOnly.Checked) ? DPSDisplayFilter.DisplayGifting : DPSDisplayFilter.DisplayAll;
            ApplyDisplayFilter(df);
        }

        /// <summary>
        /// This event handler is called when a given order is picked up.
        /// </summary>
        /// <param name="nOrderID"></param>
        void PickupOrderHelper_OnOrderPickedup(int nOrderID)
        {
            // The event can be raised off the UI thread. BeginInvoke queues the same method on the
            // form's thread and returns without waiting.
            if (InvokeRequired) {
                BeginInvoke(new OrderPickedupEventHandler(PickupOrderHelper_OnOrderPickedup), nOrderID);
                return;
            }

            try {
                int i;
                // Only the first order with a matching ID is removed. If none matches, the list is
                // unchanged, but the view is still refreshed.
                for (i = 0; i < MyController.GetOrderCount(); ++i) {
                    if (nOrderID == MyController.GetOrders()[i].OrderID) {
                        MyController.GetOrders().RemoveAt(i);
                        break;
                    }
                }
                RefreshView();
            } catch (System.Exception e) {
                m_log.LogErr("Exception occurred while handling the order picked up event for order with ID = {0}. {1}", nOrderID.ToString(), e.ToString());
            }
        }

        /// <summary>
        /// Overridden to get the order lists updated and control initialization.
        /// </summary>
        /// <param name="e"></param>
        private bool m_bRefreshingOnInvalidate; // Mono invalidates the form when the refresh hides a row

        /// <summary>
        /// Invalidation triggers a full refresh. The flag makes any invalidation raised during that
        /// refresh skip a nested refresh, and finally clears it even when RefreshView throws.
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

        #endregion

        #region Properties

        /// <summary>
        /// This accessor returns the controller cast to the controller type for this class.
        /// </summary>
        private IController MyController
        {
            // This is a hard cast, so a controller that does not implement IController raises
            // InvalidCastException on first use.
            get { return (IController) base.Controller; }
        }

        #endregion

        /// <summary>
        /// Update the button disablement based on the selection state.
        /// </summary>
        protected override void RefreshView()
        {
            // When the display is inactive, the refresh is skipped entirely, including the base
            // refresh and the timing trace.
            if (!m_bDisplayActive) {
                return;
            }

            DateTime dtStart = DateTime.Now;
            base.RefreshView();

            try {
                // Delete and pickup need at least one selected order. The print buttons instead
                // depend on the single selected order as judged by the controller.
                btnDelete.Enabled = m_cSelected.CountSelected > 0;
                btnPickup.Enabled = m_cSelected.CountSelected > 0;
                int nSelectedOrder = m_cSelected.GetSingleSelectedOrder();
                // The enable state of a print button is only recomputed while ActivateView has it
                // visible.
                if (btnPrintLabel.Visible) {
                    btnPrintLabel.Enabled = MyController.EnablePrintLabelBtn(nSelectedOrder);
                }
                if (btnPrintInvoice.Visible) {
                    btnPrintInvoice.Enabled = MyController.EnablePrintInvoiceBtn(nSelectedOrder);
                }

                // All headers are cleared first so at most one stays highlighted. A sort field
                // missing from the switch, such as SortStatus, leaves none highlighted.
                btnOrderNumber.Hilighted = false;
                btnName.Hilighted = false;
                btnDate.Hilighted = false;
                btnPriority.Hilighted = false;
                btnPhone.Hilighted = false;
                switch (MyController.SortField) {
                    case DPSSortFields.SortOrderNumber:
                        HilightButton(btnOrderNumber);
                        break;
                    case DPSSortFields.SortPriority:
                        HilightButton(btnPriority);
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

                // Row i shows order i + m_nFirstItem. Example: with m_nFirstItem = 9 and 12
                // orders, rows 0–2 show orders 9–11. Later rows are not touched here and keep the
                // hidden state set in ActivateView.
                for (int i = 0; i < m_nDisplayItems; ++i) {
                    if (i + m_nFirstItem < MyController.GetOrderCount()) {
                        DPSOrderInfo info = null;
                        try {
                            info = MyController.GetOrderInfo(i + m_nFirstItem);
                            if (null == info) {
                                m_log.LogWarn("Couldn't get order information for order number = {0}.", i + m_nFirstItem);
                                // A missing order info skips the row without making it visible.
                                continue;
                            } else {
                                for (int j = 0; j < m_nCompletedOutputCols; ++j) {
                                    // Each output cell is blanked first, so an unused slot, or a
                                    // column the fulfillment helper no longer knows, shows empty
                                    // text instead of a previous order's value.
                                    m_arrListItems[i].SetOutputText(j, "");
                                    if (m_arrCompletedOutputCols[j].Length > 0) {
                                        ColumnInfo colInfo = m_FulfillmentHelper.GetColumnInfo(m_arrCompletedOutputCols[j]);
                                        if (null != colInfo) {
                                            m_arrListItems[i].SetOutputText(j, MyController.GetOutputLocation(info, colInfo));
                                        }
                                    }
                                }
                            }
                        } catch (System.Exception e) {
                            // The log names the order number when info was obtained, otherwise the
                            // list index. The row is still made visible after the error.
                            m_log.LogErr("An error occurred while getting the data for an order list item,  order id = {0}. {1}", (info != null ? (object)info.OrderNumber : i + m_nFirstItem), e.ToString());
                        }
                        m_arrListItems[i].Visible = true;
                    }
                }
            } catch (System.Exception e) {
                m_log.LogErr("An error occurred while refreshing the manage orders form. {0}", e.ToString());
            }

            // Elapsed wall-clock time for the whole refresh, including the base refresh, written
            // to the trace listeners.
            TimeSpan ts = DateTime.Now - dtStart;
            Trace.WriteLine(string.Format("Ready for Pickup Orders: RefreshView took {0} seconds.", ts.TotalSeconds));
        }

        #region Member variables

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
        private ImageToggleButton btnGiftingOnly;
        private TransparentLabel lblGiftingOnly;

        /// <summary>
        /// The array initializers in the constructor list exactly three elements, so this size and
        /// the number of output buttons must change together.
        /// </summary>
        private const int m_nCompletedOutputCols = 3;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Header buttons for the output slots, in slot order, shown or hidden by ActivateView.
        /// </summary>
        private ImageButton[] m_arrBtnCompletedOutput;
        private Velneto.RetailPlatform.Logging.LoggingHelper m_log;
        /// <summary>
        /// Fulfillment column name per output slot. RefreshView uses it to look up each row's
        /// output location, and an empty string means the slot has no column.
        /// </summary>
        private string[] m_arrCompletedOutputCols;
        #endregion
    }
}
