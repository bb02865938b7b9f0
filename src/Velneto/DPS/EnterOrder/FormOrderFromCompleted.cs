/*
 * Shows completed orders as a kiosk view from which one order is picked to start a new order.
 * Activation marks the controller's view as Completed, records the controller's capturing order id
 * in m_nCurrentOrder, maps up to three enabled fulfillment columns onto the output header slots,
 * and then redraws the list through RefreshView. Done hands the single selected order to the
 * controller's StartOrderFromCompleted. Cancel first asks the co-worker queue helper to cancel the
 * flow for m_nCurrentOrder and then tells the controller. Queue messages arrive in NewMessage and
 * are matched against m_nCurrentOrder, with -1 meaning no order; a Cancel_Order event for that
 * order runs the same path as the Cancel button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.EnterOrder
{
    public class FormOrderFromCompleted : Velneto.DPS.ManageOrders.FormManageOrdersBase, IKioskViewTransition, IKioskViewTransition2, Velneto.DPS.AppObjects.CoWorkerQueueHelper.ICoWorker
    {
        private IContainer components;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelDoneButtonTitle;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel labelCancelTitle;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnCancel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnDone;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnOrderNumber;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnDate;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnName;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnPriority;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnPhone;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnOutput2;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnOutput1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnOutput3;
        /// <summary>
        /// Header buttons for the output columns, indexed by slot; slot i names its column in
        /// m_arrCompletedOutputCols[i].
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton [] m_arrBtnCompletedOutput;
        private Velneto.RetailPlatform.Logging.LoggingHelper m_log;
        /// <summary>
        /// Sizes both slot arrays, so at most three output columns ever appear on this screen.
        /// </summary>
        private const int m_nCompletedOutputCols=3;
        /// <summary>
        /// Order being captured, copied from the controller on each activation. It is -1 when no
        /// order applies; Done and Cancel reset it to -1, and NewMessage ignores messages for any
        /// other order.
        /// </summary>
        private int m_nCurrentOrder;
        /// <summary>
        /// Built with this form as its co-worker, so queue messages reach NewMessage.
        /// </summary>
        private Velneto.DPS.AppObjects.CoWorkerQueueHelper m_msgQHelper;
        /// <summary>
        /// Fulfillment column name per output slot; an empty string marks the slot unused, and
        /// RefreshView skips the lookup for it.
        /// </summary>
        private string[] m_arrCompletedOutputCols;


        /// <summary>
        /// m_nCurrentOrder is set to -1 before any other setup, so no order is tracked until
        /// activation. Any exception in the try block is logged rather than thrown.
        /// </summary>
        public FormOrderFromCompleted(ViewSettings viewSettings) : base(viewSettings)
        {
            m_nCurrentOrder=-1;
            InitializeComponent();
            m_log = new LoggingHelper("DPSFormManageOrders");
            this.m_task = Velneto.DPS.ManageOrders.DPSTask.Unknown;
            
            try
            {
                lblQueue.DatabaseKey = "FormManageOrders.lblComplete";
                // Slot order 0..2 follows the buttons' left-to-right placement at x = 744, 816 and
                // 889.
                m_arrBtnCompletedOutput = new Velneto.RetailPlatform.Gui.WinForm.ImageButton[m_nCompletedOutputCols] {btnOutput1, btnOutput2, btnOutput3};
                // All slots start empty until ActivateView fills them.
                m_arrCompletedOutputCols = new string [m_nCompletedOutputCols] {"", "", ""};
                m_msgQHelper = new Velneto.DPS.AppObjects.CoWorkerQueueHelper(this);
                // Connects only after the arrays exist, since NewMessage and RefreshView use this
                // state.
                m_msgQHelper.ConnectToWorkerQueues();
            }
            catch(Exception e)
            {
                m_log.LogErr("Exception occurred while contructing the form. {0}", e.ToString());
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Windows Form Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnDone = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.labelDoneButtonTitle = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnCancel = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.labelCancelTitle = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnOrderNumber = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnDate = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnName = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnPriority = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnPhone = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnOutput2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnOutput1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnOutput3 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SuspendLayout();
            // 
            // btnDone
            // 
            this.btnDone.DatabaseKey = "CommonForm.btnDone";
            this.btnDone.FontCategory = Velneto.RetailPlatform.Media.TextCategory.primaryForm;
            this.btnDone.Hilighted = false;
            this.btnDone.IdentifierForControl = null;
            this.btnDone.Location = new System.Drawing.Point(848, 624);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(85, 85);
            this.btnDone.StaticContentControl = true;
            this.btnDone.TabIndex = 16;
            this.btnDone.Text = null;
            this.btnDone.TextAlignLocked = false;
            this.btnDone.TextColorKey = null;
            this.btnDone.TextDatabaseKey = null;
            this.btnDone.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.primaryForm;
            this.btnDone.TextMargin = 0;
            this.btnDone.TextOpacity = 255;
            this.btnDone.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnDone.TextUseParentText = false;
            this.btnDone.Trimming = System.Drawing.StringTrimming.Word;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // labelDoneButtonTitle
            // 
            this.labelDoneButtonTitle.DatabaseKey = "Common.Continue";
            this.labelDoneButtonTitle.Font = new System.Drawing.Font("Arial", 10F);
            this.labelDoneButtonTitle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.buttonCaption;
            this.labelDoneButtonTitle.ForeColor = System.Drawing.Color.White;
            this.labelDoneButtonTitle.IdentifierForControl = null;
            this.labelDoneButtonTitle.Location = new System.Drawing.Point(830, 712);
            this.labelDoneButtonTitle.Name = "labelDoneButtonTitle";
            this.labelDoneButtonTitle.Size = new System.Drawing.Size(122, 22);
            this.labelDoneButtonTitle.StaticContentControl = true;
            this.labelDoneButtonTitle.TabIndex = 239;
            this.labelDoneButtonTitle.Text = "labelDoneButtonTitle";
            this.labelDoneButtonTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelDoneButtonTitle.TextAlignLocked = false;
            this.labelDoneButtonTitle.TextColorKey = null;
            this.labelDoneButtonTitle.TextDatabaseKey = "Common.Continue";
            this.labelDoneButtonTitle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.buttonCaption;
            this.labelDoneButtonTitle.TextMargin = 0;
            this.labelDoneButtonTitle.TextOpacity = 255;
            this.labelDoneButtonTitle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelDoneButtonTitle.TextUseParentText = true;
            this.labelDoneButtonTitle.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnCancel
            // 
            this.btnCancel.DatabaseKey = "CommonForm.CancelSmallGold";
            this.btnCancel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.primaryForm;
            this.btnCancel.Hilighted = false;
            this.btnCancel.IdentifierForControl = null;
            this.btnCancel.Location = new System.Drawing.Point(744, 640);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(56, 56);
            this.btnCancel.StaticContentControl = true;
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = null;
            this.btnCancel.TextAlignLocked = false;
            this.btnCancel.TextColorKey = null;
            this.btnCancel.TextDatabaseKey = null;
            this.btnCancel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.primaryForm;
            this.btnCancel.TextMargin = 0;
            this.btnCancel.TextOpacity = 255;
            this.btnCancel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnCancel.TextUseParentText = false;
            this.btnCancel.Trimming = System.Drawing.StringTrimming.Word;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // labelCancelTitle
            // 
            this.labelCancelTitle.DatabaseKey = "Common.Cancel";
            this.labelCancelTitle.Font = new System.Drawing.Font("Arial", 10F);
            this.labelCancelTitle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.buttonCaption;
            this.labelCancelTitle.ForeColor = System.Drawing.Color.White;
            this.labelCancelTitle.IdentifierForControl = null;
            this.labelCancelTitle.Location = new System.Drawing.Point(725, 704);
            this.labelCancelTitle.Name = "labelCancelTitle";
            this.labelCancelTitle.Size = new System.Drawing.Size(94, 32);
            this.labelCancelTitle.StaticContentControl = true;
            this.labelCancelTitle.TabIndex = 241;
            this.labelCancelTitle.Text = "labelCancelTitle";
            this.labelCancelTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelCancelTitle.TextAlignLocked = false;
            this.labelCancelTitle.TextColorKey = null;
            this.labelCancelTitle.TextDatabaseKey = "Common.Cancel";
            this.labelCancelTitle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.buttonCaption;
            this.labelCancelTitle.TextMargin = 0;
            this.labelCancelTitle.TextOpacity = 255;
            this.labelCancelTitle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelCancelTitle.TextUseParentText = true;
            this.labelCancelTitle.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnOrderNumber
            // 
            this.btnOrderNumber.DatabaseKey = "FormManageOrders.btnColumn4Asc";
            this.btnOrderNumber.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOrderNumber.FontCategory = Velneto.RetailPlatform.Media.TextCategory.buttonCaption;
            this.btnOrderNumber.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnOrderNumber.Hilighted = false;
            this.btnOrderNumber.IdentifierForControl = null;
            this.btnOrderNumber.Location = new System.Drawing.Point(64, 144);
            this.btnOrderNumber.Name = "btnOrderNumber";
            this.btnOrderNumber.Size = new System.Drawing.Size(62, 41);
            this.btnOrderNumber.StaticContentControl = true;
            this.btnOrderNumber.TabIndex = 242;
            this.btnOrderNumber.Text = null;
            this.btnOrderNumber.TextAlignLocked = false;
            this.btnOrderNumber.TextColorKey = null;
            this.btnOrderNumber.TextDatabaseKey = "FormManageOrders.lblOrderNumber";
            this.btnOrderNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.buttonCaption;
            this.btnOrderNumber.TextMargin = 0;
            this.btnOrderNumber.TextOpacity = 255;
            this.btnOrderNumber.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnOrderNumber.TextUseParentText = false;
            this.btnOrderNumber.Trimming = System.Drawing.StringTrimming.Word;
            this.btnOrderNumber.Click += new System.EventHandler(this.btnOrderNumber_Click);
            // 
            // btnDate
            // 
            this.btnDate.DatabaseKey = "FormManageOrders.btnColumn5Asc";
            this.btnDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.buttonCaption;
            this.btnDate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnDate.Hilighted = false;
            this.btnDate.IdentifierForControl = null;
            this.btnDate.Location = new System.Drawing.Point(130, 144);
            this.btnDate.Name = "btnDate";
            this.btnDate.Size = new System.Drawing.Size(93, 41);
            this.btnDate.StaticContentControl = true;
            this.btnDate.TabIndex = 243;
            this.btnDate.Text = null;
            this.btnDate.TextAlignLocked = false;
            this.btnDate.TextColorKey = null;
            this.btnDate.TextDatabaseKey = "FormManageOrders.lblDate";
            this.btnDate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.buttonCaption;
            this.btnDate.TextMargin = 0;
            this.btnDate.TextOpacity = 255;
            this.btnDate.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnDate.TextUseParentText = false;
            this.btnDate.Trimming = System.Drawing.StringTrimming.Word;
            this.btnDate.Click += new System.EventHandler(this.btnDate_Click);
            // 
            // btnName
            // 
            this.btnName.DatabaseKey = "FormManageOrders.btnColumn3Asc";
            this.btnName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnName.FontCategory = Velneto.RetailPlatform.Media.TextCategory.buttonCaption;
            this.btnName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnName.Hilighted = false;
            this.btnName.IdentifierForControl = null;
            this.btnName.Location = new System.Drawing.Point(302, 144);
            this.btnName.Name = "btnName";
            this.btnName.Size = new System.Drawing.Size(218, 41);
            this.btnName.StaticContentControl = true;
            this.btnName.TabIndex = 244;
            this.btnName.Text = null;
            this.btnName.TextAlignLocked = false;
            this.btnName.TextColorKey = null;
            this.btnName.TextDatabaseKey = "FormManageOrders.lblCustomer";
            this.btnName.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.buttonCaption;
            this.btnName.TextMargin = 0;
            this.btnName.TextOpacity = 255;
            this.btnName.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnName.TextUseParentText = false;
            this.btnName.Trimming = System.Drawing.StringTrimming.Word;
            this.btnName.Click += new System.EventHandler(this.btnName_Click);
            // 
            // btnPriority
            // 
            this.btnPriority.DatabaseKey = "FormManageOrders.btnColumn6Asc";
            this.btnPriority.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPriority.FontCategory = Velneto.RetailPlatform.Media.TextCategory.buttonCaption;
            this.btnPriority.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnPriority.Hilighted = false;
            this.btnPriority.IdentifierForControl = null;
            this.btnPriority.Location = new System.Drawing.Point(226, 144);
            this.btnPriority.Name = "btnPriority";
            this.btnPriority.Size = new System.Drawing.Size(73, 41);
            this.btnPriority.StaticContentControl = true;
            this.btnPriority.TabIndex = 245;
            this.btnPriority.Text = null;
            this.btnPriority.TextAlignLocked = false;
            this.btnPriority.TextColorKey = null;
            this.btnPriority.TextDatabaseKey = "FormManageOrders.lblPriority";
            this.btnPriority.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.buttonCaption;
            this.btnPriority.TextMargin = 0;
            this.btnPriority.TextOpacity = 255;
            this.btnPriority.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnPriority.TextUseParentText = false;
            this.btnPriority.Trimming = System.Drawing.StringTrimming.Word;
            this.btnPriority.Click += new System.EventHandler(this.btnPriority_Click);
            // 
            // btnPhone
            // 
            this.btnPhone.DatabaseKey = "FormManageOrders.btnColumn3Asc";
            this.btnPhone.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPhone.FontCategory = Velneto.RetailPlatform.Media.TextCategory.buttonCaption;
            this.btnPhone.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnPhone.Hilighted = false;
            this.btnPhone.IdentifierForControl = null;
            this.btnPhone.Location = new System.Drawing.Point(523, 144);
            this.btnPhone.Name = "btnPhone";
            this.btnPhone.Size = new System.Drawing.Size(218, 41);
            this.btnPhone.StaticContentControl = true;
            this.btnPhone.TabIndex = 246;
            this.btnPhone.Text = null;
            this.btnPhone.TextAlignLocked = false;
            this.btnPhone.TextColorKey = null;
            this.btnPhone.TextDatabaseKey = "FormManageOrders.lblPhone";
            this.btnPhone.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.buttonCaption;
            this.btnPhone.TextMargin = 0;
            this.btnPhone.TextOpacity = 255;
            this.btnPhone.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnPhone.TextUseParentText = false;
            this.btnPhone.Trimming = System.Drawing.StringTrimming.Word;
            this.btnPhone.Click += new System.EventHandler(this.btnPhone_Click);
            // 
            // btnOutput2
            // 
            this.btnOutput2.BackColor = System.Drawing.Color.Transparent;
            this.btnOutput2.DatabaseKey = "FormManageOrders.btnColumn8Asc";
            this.btnOutput2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOutput2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.buttonCaption;
            this.btnOutput2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnOutput2.Hilighted = false;
            this.btnOutput2.IdentifierForControl = null;
            this.btnOutput2.Location = new System.Drawing.Point(816, 144);
            this.btnOutput2.Name = "btnOutput2";
            this.btnOutput2.Size = new System.Drawing.Size(70, 41);
            this.btnOutput2.StaticContentControl = true;
            this.btnOutput2.TabIndex = 248;
            this.btnOutput2.Text = null;
            this.btnOutput2.TextAlignLocked = false;
            this.btnOutput2.TextColorKey = null;
            this.btnOutput2.TextDatabaseKey = "output2";
            this.btnOutput2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.buttonCaption;
            this.btnOutput2.TextMargin = 0;
            this.btnOutput2.TextOpacity = 255;
            this.btnOutput2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnOutput2.TextUseParentText = false;
            this.btnOutput2.Trimming = System.Drawing.StringTrimming.Word;
            this.btnOutput2.UseVisualStyleBackColor = false;
            // 
            // btnOutput1
            // 
            this.btnOutput1.BackColor = System.Drawing.Color.Transparent;
            this.btnOutput1.DatabaseKey = "FormManageOrders.btnColumn8Asc";
            this.btnOutput1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOutput1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.buttonCaption;
            this.btnOutput1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnOutput1.Hilighted = false;
            this.btnOutput1.IdentifierForControl = null;
            this.btnOutput1.Location = new System.Drawing.Point(744, 144);
            this.btnOutput1.Name = "btnOutput1";
            this.btnOutput1.Size = new System.Drawing.Size(70, 41);
            this.btnOutput1.StaticContentControl = true;
            this.btnOutput1.TabIndex = 247;
            this.btnOutput1.Text = null;
            this.btnOutput1.TextAlignLocked = false;
            this.btnOutput1.TextColorKey = null;
            this.btnOutput1.TextDatabaseKey = "output1";
            this.btnOutput1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.buttonCaption;
            this.btnOutput1.TextMargin = 0;
            this.btnOutput1.TextOpacity = 255;
            this.btnOutput1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnOutput1.TextUseParentText = false;
            this.btnOutput1.Trimming = System.Drawing.StringTrimming.Word;
            this.btnOutput1.UseVisualStyleBackColor = false;
            // 
            // btnOutput3
            // 
            this.btnOutput3.BackColor = System.Drawing.Color.Transparent;
            this.btnOutput3.DatabaseKey = "FormManageOrders.btnColumn8Asc";
            this.btnOutput3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOutput3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.buttonCaption;
            this.btnOutput3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnOutput3.Hilighted = false;
            this.btnOutput3.IdentifierForControl = null;
            this.btnOutput3.Location = new System.Drawing.Point(889, 144);
            this.btnOutput3.Name = "btnOutput3";
            this.btnOutput3.Size = new System.Drawing.Size(70, 41);
            this.btnOutput3.StaticContentControl = true;
            this.btnOutput3.TabIndex = 249;
            this.btnOutput3.Text = null;
            this.btnOutput3.TextAlignLocked = false;
            this.btnOutput3.TextColorKey = null;
            this.btnOutput3.TextDatabaseKey = "output3";
            this.btnOutput3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.buttonCaption;
            this.btnOutput3.TextMargin = 0;
            this.btnOutput3.TextOpacity = 255;
            this.btnOutput3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnOutput3.TextUseParentText = false;
            this.btnOutput3.Trimming = System.Drawing.StringTrimming.Word;
            this.btnOutput3.UseVisualStyleBackColor = false;
            // 
            // FormOrderFromCompleted
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.btnOutput3);
            this.Controls.Add(this.btnOutput2);
            this.Controls.Add(this.btnOutput1);
            this.Controls.Add(this.btnPhone);
            this.Controls.Add(this.btnPriority);
            this.Controls.Add(this.btnName);
            this.Controls.Add(this.btnDate);
            this.Controls.Add(this.btnOrderNumber);
            this.Controls.Add(this.lblQueue);
            this.Controls.Add(this.labelCancelTitle);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.labelDoneButtonTitle);
            this.Controls.Add(this.btnDone);
            this.Name = "FormOrderFromCompleted";
            this.Controls.SetChildIndex(this.btnDone, 0);
            this.Controls.SetChildIndex(this.labelDoneButtonTitle, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.labelCancelTitle, 0);
            this.Controls.SetChildIndex(this.lblQueue, 0);
            this.Controls.SetChildIndex(this.btnOrderNumber, 0);
            this.Controls.SetChildIndex(this.btnDate, 0);
            this.Controls.SetChildIndex(this.btnName, 0);
            this.Controls.SetChildIndex(this.btnPriority, 0);
            this.Controls.SetChildIndex(this.btnPhone, 0);
            this.Controls.SetChildIndex(this.btnOutput1, 0);
            this.Controls.SetChildIndex(this.btnOutput2, 0);
            this.Controls.SetChildIndex(this.btnOutput3, 0);
            this.ResumeLayout(false);

		}
		#endregion


        /// <summary>
        /// OrderView is set before the base activation runs, so the base code already sees the
        /// Completed view.
        /// </summary>
        public override void KioskViewActivated()
        {
            this.MyController.OrderView = Velneto.DPS.ManageOrders.DPSOrderView.Completed;
            base.KioskViewActivated();
            ActivateView();
        }

        private void ActivateView()
        {
            try
            {
                // The queue-switch buttons are hidden because this screen lists only completed
                // orders.
                this.btnActive.Visible = false;
                this.btnCompleteQ.Visible = false;
                this.btnNetworkQ.Visible = false;
                this.btnPickupQ.Visible = false;
                m_nCurrentOrder = MyController.CapturingOrderID;

                // Every row is hidden and set to the Completed view; RefreshView later shows only
                // the rows that have an order.
                for (int i = 0; i < this.m_nDisplayItems; i++)
                {
                    this.m_arrListItems[i].Visible = false;
                    this.m_arrListItems[i].OrderView = Velneto.DPS.ManageOrders.DPSOrderView.Completed;
                }
                // The setup flag chooses both the header caption and the time field the controller
                // supplies.
                if (Velneto.DPS.AppObjects.SetupPCMHelper.EnablePromisedTime)
                {
                    btnDate.TextDatabaseKey = "FormManageOrders.lblPromisedTime";
                    this.MyController.TimeField = Velneto.DPS.ManageOrders.DPSTimeFields.PromisedTime;
                }
                else
                {
                    btnDate.TextDatabaseKey = "FormManageOrders.lblCompletionTime";
                    this.MyController.TimeField = Velneto.DPS.ManageOrders.DPSTimeFields.CompletionTime;
                }
                // Next free output slot. For example, if columns 1 and 3 are the only ones both
                // enabled and marked DisplayOnCompleted, slot 0 gets column 1, slot 1 gets column
                // 3, and slot 2 is hidden by the loop below.
                int nColumnsSlotNumber = 0;

                for (int i=0; i<m_FulfillmentHelper.NumberOfColumns; i++)
                {
                    // Once three slots are filled, any further eligible columns are not shown.
                    if (nColumnsSlotNumber >= m_nCompletedOutputCols)
                    {
                        break;
                    }

                    Velneto.DPS.AppObjects.ColumnInfo colInfo = m_FulfillmentHelper.GetColumnInfo(i);
                    if (null != colInfo)
                    {
                        if (colInfo.DisplayOnCompleted && colInfo.Enabled)
                        {
                            m_arrCompletedOutputCols[nColumnsSlotNumber] = colInfo.Name;
                            m_arrBtnCompletedOutput[nColumnsSlotNumber].TextDatabaseKey = colInfo.LabelKey;
                            m_arrBtnCompletedOutput[nColumnsSlotNumber].Visible = true;

                            nColumnsSlotNumber++;
                        }
                    }
                }

                // Hides the header buttons of slots the scan left unfilled.
                for (int i=nColumnsSlotNumber; i<m_nCompletedOutputCols; i++)
                {
                    m_arrBtnCompletedOutput[i].Visible = false;
                }

            }
            catch(Exception e)
            {
                m_log.LogErr("Exception occurred while preparing the view to be displayed. {0}", e.ToString());
            }
            // Runs even if the preparation above threw, so the list is still redrawn.
            RefreshView();
        }

        public override void KioskViewReActivated()
        {
            this.MyController.OrderView = Velneto.DPS.ManageOrders.DPSOrderView.Completed;
            base.KioskViewReActivated();
            ActivateView();
        }

	    /// <summary>
	    /// The flow cancel must run before m_nCurrentOrder is reset to -1, since it sends that id.
	    /// </summary>
	    private void btnCancel_Click(object sender, System.EventArgs e)
		{
            CancelOrderOnFlow();
            MyController.CancelOrderFromCompleted();
            m_cSelected.ClearSelection();
            m_nCurrentOrder=-1;
        }

        /// <summary>
        /// GetSingleSelectedOrder returns a negative value when no single order is selected; in
        /// that case the click does nothing. The wait cursor is cleared after the try block, so it
        /// is also reset when an exception is logged.
        /// </summary>
        private void btnDone_Click(object sender, System.EventArgs e)
        {
            try
            {
                int nOrderNumber = m_cSelected.GetSingleSelectedOrder();
                if (0 > nOrderNumber)
                {
                    return ;
                }

                // Do the workflow process
                Cursor.Current = Cursors.WaitCursor;
                MyController.StartOrderFromCompleted(nOrderNumber);
                m_cSelected.ClearSelection();
                m_nCurrentOrder=-1;
            }
            catch(Exception exp)
            {
                m_log.LogErr("Exception occurred while processing the Done button click. {0}", exp.ToString());
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Each header click passes a sort field to the base SortCollection; RefreshView then
        /// highlights the header that matches the controller's SortField.
        /// </summary>
        private void btnOrderNumber_Click(object sender, System.EventArgs e)
        {
            base.SortCollection(Velneto.DPS.ManageOrders.DPSSortFields.OrderNumber);
        }

        /// <summary>
        /// Sorts by PromisedTime whichever time the header caption shows.
        /// </summary>
        private void btnDate_Click(object sender, System.EventArgs e)
        {
            base.SortCollection(Velneto.DPS.ManageOrders.DPSSortFields.PromisedTime);
        }

        private void btnPriority_Click(object sender, System.EventArgs e)
        {
            base.SortCollection(Velneto.DPS.ManageOrders.DPSSortFields.PriorityColumn);
        }

        private void btnName_Click(object sender, System.EventArgs e)
        {
            base.SortCollection(Velneto.DPS.ManageOrders.DPSSortFields.Customer);
        }

        private void btnPhone_Click(object sender, System.EventArgs e)
        {
            base.SortCollection(Velneto.DPS.ManageOrders.DPSSortFields.PhoneNumber);
        }

        /// <summary>
        /// A direct cast, so a Controller that does not implement IController throws
        /// InvalidCastException.
        /// </summary>
        private Velneto.DPS.ManageOrders.FormManageOrdersBase.IController MyController
        {
            get { return (Velneto.DPS.ManageOrders.FormManageOrdersBase.IController)this.Controller; }
        }

        /// <summary>
        /// The base refresh runs first, and this override then hides the time fields and fills the
        /// output columns.
        /// </summary>
        protected override  void RefreshView()
        {
            base.RefreshView();

            try
            {
                this.txtCurrentTime.Visible=false;
                this.txtNextTime.Visible=false;
                this.lblNextDeliveryTime.Visible=false;
                this.lblTime.Visible=false;
                this.fieldNextTime.Visible=false;
                this.fieldTime.Visible=false;

                // All headers are cleared first, so at most one stays highlighted.
                btnOrderNumber.Hilighted = false;
                btnName.Hilighted = false;
                btnDate.Hilighted = false;
                btnPriority.Hilighted = false;
                btnPhone.Hilighted = false;

                Velneto.DPS.ManageOrders.DPSSortFields field = MyController.SortField;

                // A sort field with no case here leaves every header unhighlighted.
                switch (field)
                {
                    case Velneto.DPS.ManageOrders.DPSSortFields.OrderNumber :
                        base.HilightButton(btnOrderNumber);
                        break;

                    case Velneto.DPS.ManageOrders.DPSSortFields.PriorityColumn:
                        base.HilightButton(btnPriority);
                        break;

                    case Velneto.DPS.ManageOrders.DPSSortFields.Customer:
                        base.HilightButton(btnName);
                        break;

                    case Velneto.DPS.ManageOrders.DPSSortFields.PhoneNumber:
                        // When the controller's view is Active, a phone sort highlights the name
                        // header instead of the phone header.
                        if (Velneto.DPS.ManageOrders.DPSOrderView.Active == this.MyController.OrderView)
                        {
                            base.HilightButton(btnName);
                        }
                        else
                        {
                            base.HilightButton(btnPhone);
                        }
                        break;

                    case Velneto.DPS.ManageOrders.DPSSortFields.PromisedTime:
                        base.HilightButton(btnDate);
                        break;
                }

                // Matches the check in btnDone_Click, so Done is enabled only when exactly one
                // order resolves.
                btnDone.Enabled = m_cSelected.GetSingleSelectedOrder() >= 0;

                // Rows are a window onto the order list starting at m_nFirstItem. For example,
                // with m_nFirstItem = 10, row 2 shows order index 12. Rows past GetOrderCount stay
                // hidden.
                for (int iRow=0; iRow<m_nDisplayItems; iRow++)
                {
                    if ((iRow + m_nFirstItem) < MyController.GetOrderCount())
                    {
                        // error in a single refresh shouldn't skip all of the other refreshes.
                        Velneto.DPS.ManageOrders.DPSOrderInfo info = null;
                        try 
                        {
                            info = MyController.GetOrderInfo(iRow + m_nFirstItem); 
                            if(null == info)
                            {
                                m_log.LogWarn("Couldn't get order information for order number = {0}.", 
                                                iRow + m_nFirstItem);
                                // Skipping here leaves the row hidden, as ActivateView set it.
                                continue;
                            }
                            // Each cell is blanked first, so an empty slot or a failed column
                            // lookup shows no stale text.
                            for (int col=0; col<m_nCompletedOutputCols; col++)
                            {
                                m_arrListItems[iRow].SetOutputText(col, "");
                                if (m_arrCompletedOutputCols[col].Length > 0)
                                {
                                    Velneto.DPS.AppObjects.ColumnInfo colInfo = m_FulfillmentHelper.GetColumnInfo(m_arrCompletedOutputCols[col]);
                                    if (null != colInfo)
                                    {
                                        m_arrListItems[iRow].SetOutputText(col, MyController.GetOutputLocation(info, colInfo));
                                    }
                                }
                            }
                        } 
                        catch(Exception e)
                        {
                            m_log.LogErr("An error occurred while getting the data for an order list item,  order id = {0}. {1}",
                                            (null != info) ? (object)info.OrderNumber : (object)"unknown", e.ToString());
                        }
                        // The row is shown even when filling it threw, so it keeps whatever text
                        // was set before the failure.
                        m_arrListItems[iRow].Visible = true;
                    }
                }
            }
            catch(Exception e)
            {
                m_log.LogErr("An error occurred while refreshing the form. {0}", e.ToString());
            }


        }

        /// <summary>
        /// Does nothing when no order is tracked. Errors are logged and not rethrown, so
        /// btnCancel_Click still goes on to the controller cancel.
        /// </summary>
        private void CancelOrderOnFlow()
        {
            try
            {
                if (-1 == m_nCurrentOrder)
                {
                    return;
                }
                m_msgQHelper.CancelOrderOnFlow(m_nCurrentOrder);
            }
            catch(Exception e)
            {
                m_log.LogErr("An error occurred while cancelling order from Flow Controller. {0}", e.ToString());
            }
        }

        // Co-worker queue message
        public void NewMessage(Velneto.RetailPlatform.RPMonitorWorker.MessagingHelper msgHelper, 
                        Velneto.RetailPlatform.RPMonitorWorker.MessageReceivedEventArgs args)
        {
            // The casts assume the message payload types; a different type throws and is logged.
            try
            {
                Velneto.RetailPlatform.RPMonitorWorker.QueueHelperMessage queueHelperMessage = (Velneto.RetailPlatform.RPMonitorWorker.QueueHelperMessage)args._message;
                string msgId = queueHelperMessage._msgId;
                Velneto.RetailPlatform.RPMonitorWorker.EventForCoWorkers message = (Velneto.RetailPlatform.RPMonitorWorker.EventForCoWorkers)queueHelperMessage._msg;

                Velneto.RetailPlatform.RPMonitorWorker.RPMonitorWorker.CoWorkerEvent evt = (Velneto.RetailPlatform.RPMonitorWorker.RPMonitorWorker.CoWorkerEvent)message.Event;
                int nOrderId = message.OrderID;

                // A message for no current order or for another order is not removed; the 100 ms
                // sleep runs on whichever thread the helper calls this on.
                if ((-1 == m_nCurrentOrder) || (nOrderId != m_nCurrentOrder))
                {
                    System.Threading.Thread.Sleep(100);
                    return;
                }

                // A matching message is removed before it is handled, so an event other than
                // Cancel_Order is removed and ignored.
                m_msgQHelper.RemoveMessage(msgId);
                if (Velneto.RetailPlatform.RPMonitorWorker.RPMonitorWorker.CoWorkerEvent.Cancel_Order == evt)
                {
                    // Cancel this order as if the user clicked the cancel button
                    this.btnCancel_Click(this, new EventArgs());
                }
            }
            catch(Exception e)
            {
                m_log.LogErr("An error occureed while processing a new message. {0}", e.ToString());
            }
        }

    }
}
