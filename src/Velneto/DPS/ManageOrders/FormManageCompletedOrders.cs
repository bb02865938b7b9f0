/*
 * Shows the completed-orders queue as one kiosk view, with sortable column headers, action buttons
 * and up to three output-location columns. Activation, on first display or on return, points the
 * controller at the completed queue and picks the date-column label. It also shows or hides the
 * print, gifting and output-column buttons, then calls RefreshView. RefreshView fills the visible
 * list rows from the controller, highlights the current sort header and enables buttons for the
 * current selection. ActivateView writes the output-column slot names that RefreshView reads, so
 * activation must run before a refresh can show output text.
 */
using System;
using System.Diagnostics; 
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.ManageOrders
{
   /// <summary>
   /// Most list state and behaviour, such as the rows, scroll position, selection and sorting,
   /// comes from FormManageOrdersBase; this class adds the completed-queue controls.
   /// </summary>
   public class FormManageCompletedOrders : FormManageOrdersBase, IKioskViewTransition, IKioskViewTransition2 
	{
      /// <summary>
      /// Number of output-column slots, one for each of the three header buttons btnOutput1 to
      /// btnOutput3.
      /// </summary>
      private const int m_nCompletedOutputCols = 3;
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

      /// <summary>
      /// Index-aligned with m_arrCompletedOutputCols: the button in slot j carries the label of the
      /// column named in slot j.
      /// </summary>
      private ImageButton[] m_arrBtnCompletedOutput;
      private LoggingHelper m_log;
      /// <summary>
      /// Column name per output slot; an empty string marks a slot that RefreshView leaves blank in
      /// every row.
      /// </summary>
      private string[] m_arrCompletedOutputCols;
      public FormManageCompletedOrders(ViewSettings viewSettings) : base(viewSettings) 
		{
			// This call is required by the Win Forms Designer.
			InitializeComponent();

         // Created before the try so that the catch below can log.
         m_log = new LoggingHelper("DPSFormManageCompletedOrders");

         // Collect the column header buttons for the queue outputs.
         
         try
         {
            // Built after InitializeComponent, because the button fields are null until it runs.
            m_arrBtnCompletedOutput = new ImageButton[] {btnOutput1, btnOutput2, btnOutput3};

            // Starts with empty strings rather than nulls, so the Length check in RefreshView is
            // valid before any activation.
            m_arrCompletedOutputCols = new string[] { "", "", "" };

         }
         catch (Exception exc)
         {
            m_log.LogErr("Exception occurred while constructing the order management form. {0}", exc.ToString());
         }

      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         // Only managed components are released here, and only on an explicit dispose; the base
         // class is always given its turn.
         if( disposing )
         {
            if(components != null)
            {
               components.Dispose();
            }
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
         this.SuspendLayout();
         // 
         // btnMakeOver
         // 
         this.btnMakeOver.BackColor = System.Drawing.Color.Transparent;
         this.btnMakeOver.DatabaseKey = "FormManageOrders.btnMakeOver";
         this.btnMakeOver.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle2;
         this.btnMakeOver.Hilighted = false;
         this.btnMakeOver.IdentifierForControl = null;
         this.btnMakeOver.Location = new System.Drawing.Point(148, 630);
         this.btnMakeOver.Name = "btnMakeOver";
         this.btnMakeOver.Size = new System.Drawing.Size(56, 56);
         this.btnMakeOver.StaticContentControl = true;
         this.btnMakeOver.TabIndex = 185;
         this.btnMakeOver.Text = null;
         this.btnMakeOver.TextAlignLocked = false;
         this.btnMakeOver.TextColorKey = null;
         this.btnMakeOver.TextDatabaseKey = null;
         this.btnMakeOver.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle2;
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
         this.btnDelete.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle2;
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
         this.btnDelete.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle2;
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
         this.lblMakeOver.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
         this.lblMakeOver.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
         this.lblMakeOver.IdentifierForControl = null;
         this.lblMakeOver.Location = new System.Drawing.Point(126, 689);
         this.lblMakeOver.Name = "lblMakeOver";
         this.lblMakeOver.Size = new System.Drawing.Size(100, 45);
         this.lblMakeOver.StaticContentControl = true;
         this.lblMakeOver.TabIndex = 189;
         this.lblMakeOver.Text = "label";
         this.lblMakeOver.TextAlign = System.Drawing.ContentAlignment.TopCenter;
         this.lblMakeOver.TextAlignLocked = false;
         this.lblMakeOver.TextColorKey = "";
         this.lblMakeOver.TextDatabaseKey = "FormManageOrders.lblMakeOver";
         this.lblMakeOver.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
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
         this.lblDelete.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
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
         this.lblDelete.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
         this.lblDelete.TextMargin = 0;
         this.lblDelete.TextOpacity = 255;
         this.lblDelete.TextTrimming = System.Drawing.StringTrimming.Word;
         this.lblDelete.TextUseParentText = true;
         this.lblDelete.Trimming = System.Drawing.StringTrimming.Word;
         // 
         // btnName
         // 
         this.btnName.BackColor = System.Drawing.Color.Transparent;
         this.btnName.DatabaseKey = "FormManageOrders.btnColumn3Asc";
         this.btnName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.btnName.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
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
         this.btnName.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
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
         this.btnPhone.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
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
         this.btnPhone.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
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
         this.btnDate.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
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
         this.btnDate.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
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
         this.btnOrderNumber.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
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
         this.btnOrderNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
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
         this.btnPriority.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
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
         this.btnPriority.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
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
         this.btnPrintLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle2;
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
         this.btnPrintLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle2;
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
         this.lblPrintLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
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
         this.lblPrintLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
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
         this.btnOutput1.FontCategory =Velneto.RetailPlatform.Media.TextCategory.Subtitle;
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
         this.btnOutput1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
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
         this.btnOutput2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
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
         this.btnOutput2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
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
         this.btnOutput3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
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
         this.btnOutput3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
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
         this.lblPrintInvoice.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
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
         this.lblPrintInvoice.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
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
         this.btnPrintInvoice.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle2;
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
         this.btnPrintInvoice.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle2;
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
         this.lblGiftingOnly.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
         this.lblGiftingOnly.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
         this.lblGiftingOnly.IdentifierForControl = null;
         this.lblGiftingOnly.Location = new System.Drawing.Point(456, 689);
         this.lblGiftingOnly.Name = "lblGiftingOnly";
         this.lblGiftingOnly.Size = new System.Drawing.Size(100, 45);
         this.lblGiftingOnly.StaticContentControl = true;
         this.lblGiftingOnly.TabIndex = 274;
         this.lblGiftingOnly.Text = "label";
         this.lblGiftingOnly.TextAlign = System.Drawing.ContentAlignment.TopCenter;
         this.lblGiftingOnly.TextAlignLocked = false;
         this.lblGiftingOnly.TextColorKey = "";
         this.lblGiftingOnly.TextDatabaseKey = "FormManageOrders.lblGiftingOnly";
         this.lblGiftingOnly.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle;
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
         this.btnGiftingOnly.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle2;
         this.btnGiftingOnly.Hilighted = false;
         this.btnGiftingOnly.IdentifierForControl = null;
         this.btnGiftingOnly.Location = new System.Drawing.Point(476, 630);
         this.btnGiftingOnly.Name = "btnGiftingOnly";
         this.btnGiftingOnly.Size = new System.Drawing.Size(50, 50);
         this.btnGiftingOnly.StaticContentControl = true;
         this.btnGiftingOnly.TabIndex = 275;
         this.btnGiftingOnly.Text = null;
         this.btnGiftingOnly.TextAlignLocked = false;
         this.btnGiftingOnly.TextColorKey = null;
         this.btnGiftingOnly.TextDatabaseKey = null;
         this.btnGiftingOnly.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle2;
         this.btnGiftingOnly.TextMargin = 0;
         this.btnGiftingOnly.TextOpacity = 255;
         this.btnGiftingOnly.TextTrimming = System.Drawing.StringTrimming.Word;
         this.btnGiftingOnly.TextUseParentText = false;
         this.btnGiftingOnly.Trimming = System.Drawing.StringTrimming.Word;
         this.btnGiftingOnly.Click += new System.EventHandler(this.btnGiftingOnly_Click);
         // 
         // FormManageCompletedOrders
         // 
         this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
         this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
         this.ClientSize = new System.Drawing.Size(1024, 768);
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
         this.Name = "FormManageCompletedOrders";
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
         this.ResumeLayout(false);

      }
      #endregion
      /// <summary>
      /// When this view is brought to the front, set it up for display.
      /// </summary>
      public override void KioskViewActivated()
      {
         // Set first, so the controller already reports the completed queue when the base
         // activation and ActivateView run.
         MyController.OrderView = DPSOrderView.CompleteQ;

         base.KioskViewActivated();

         ActivateView();
      }

      private void ActivateView()
      {
         try
         {
            // Set up the list items.
            for (int i = 0; i < m_nDisplayItems; i++)
            {
               // Every row starts hidden; RefreshView makes a row visible only when an order
               // exists for it.
               m_arrListItems[i].Visible = false;
               m_arrListItems[i].OrderView = DPSOrderView.CompleteQ;
            }


            // The header label and the controller's time field are switched together, so the
            // column shown matches what is displayed and sorted.
            if (SetupPCMHelper.EnablePromisedTime)
            {
               btnDate.TextDatabaseKey = "FormManageOrders.lblPromisedTime";
               MyController.TimeField = DPSTimeFields.TimePickup;
            }
            else
            {
               btnDate.TextDatabaseKey = "FormManageOrders.lblCompletionTime";
               MyController.TimeField = DPSTimeFields.TimeCompletion;
            }

            // Put up the print label and print invoice buttons, if needed.
            btnPrintLabel.Visible = MyController.ShowPrintLabelBtn();
            lblPrintLabel.Visible = MyController.ShowPrintLabelBtn();

            // The label's text key comes from the controller rather than the designer value.
            lblPrintLabel.DatabaseKey = MyController.PrintLabelBtnLabel();

            btnPrintInvoice.Visible = MyController.ShowPrintInvoiceBtn();
            lblPrintInvoice.Visible = MyController.ShowPrintInvoiceBtn();

            // Show the gifting-only toggle button, if needed.
            btnGiftingOnly.Visible = MyController.ShowGiftingBtn();
            lblGiftingOnly.Visible = MyController.ShowGiftingBtn();

            // Hide all the output columns, and only show the ones needed.
            int nDispCols = 0;
            // Fills slots in column order and skips columns not marked for this queue or not
            // enabled. For example, if columns 1, 3 and 4 qualify, they fill slots 0, 1 and 2. If
            // a fifth column also qualifies, the loop breaks before it.
            for (int i = 0; i < m_FulfillmentHelper.NumberOfColumns; i++)
            {
               if (nDispCols >= m_nCompletedOutputCols)
               {
                  // No room for more columns.
                  break;
               }

               ColumnInfo col = m_FulfillmentHelper.GetColumnInfo(i);

               if (col != null && col.DisplayOnCompleted && col.Enabled)
               {
                  m_arrCompletedOutputCols[nDispCols] = col.Name;
                  m_arrBtnCompletedOutput[nDispCols].TextDatabaseKey = col.LabelKey;
                  m_arrBtnCompletedOutput[nDispCols].Visible = true;
                  nDispCols++;
               }
            }

            // Hides the header buttons of any slots left unfilled.
            for (int j = nDispCols; j < m_nCompletedOutputCols; j++)
            {
               m_arrBtnCompletedOutput[j].Visible = false;
            }

            RefreshView();
         }
         catch (Exception exc)
         {
            // A failure part way through is only logged, so some controls may keep their earlier
            // state.
            m_log.LogErr("Exception occurred setting up the form for display. {0}", exc.ToString());
         }
      }

      
      /// <summary>
      /// Sets up controls after this view is redisplayed; usually after a diagnostic view is closed.
      /// </summary>
      public override void KioskViewReActivated()
      {
         // Redisplay repeats the full activation so settings changed elsewhere take effect.
         MyController.OrderView = DPSOrderView.CompleteQ;
         base.KioskViewReActivated();
         ActivateView();
      }

      /// <summary>
      /// Every header click sorts through the base class; RefreshView then moves the highlight to
      /// the matching header.
      /// </summary>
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
         // Sort the queue by the priority field.
         SortCollection(DPSSortFields.SortPriority);
      }

      private void btnDelete_Click(object sender, System.EventArgs e)
      {
         DeleteButtonClicked();
      }

      private void btnMakeOver_Click(object sender, System.EventArgs e)
      {
         MakeOverButtonClicked();
      }

      private void btnPrintLabel_Click(object sender, System.EventArgs e)
      {
         PrintLabelButtonClicked();
      }

      private void btnPrintInvoice_Click(object sender, System.EventArgs e)
      {
         PrintInvoiceButtonClicked();
      }

      private void btnGiftingOnly_Click(object sender, System.EventArgs e)
      {
         // Reads the toggle's state as it stands when the click is handled: checked selects
         // gift-only orders, unchecked selects regular ones.
         DPSDisplayFilter filter = (btnGiftingOnly.Checked ? DPSDisplayFilter.GiftOnly : DPSDisplayFilter.Regular);
         ApplyDisplayFilter(filter);
      }

      /// <summary>
      /// Set while a refresh started from OnInvalidated is running.
      /// </summary>
      private bool m_bRefreshingOnInvalidate; // Mono invalidates the form when the refresh hides a row

      protected override void OnInvalidated(InvalidateEventArgs e)
      {
         // Blocks recursion when the refresh itself invalidates the form; the finally clears the
         // flag even if RefreshView throws.
         if (!m_bRefreshingOnInvalidate)
         {
             m_bRefreshingOnInvalidate = true;
             try { RefreshView(); }
             finally { m_bRefreshingOnInvalidate = false; }
         }
         base.OnInvalidated (e);
      }

      /// <summary>
      /// Casts on every access, so a controller that lacks this interface throws
      /// InvalidCastException.
      /// </summary>
      private FormManageOrdersBase.IController MyController
      {
         get { return (FormManageOrdersBase.IController) Controller; }
      }

      protected override void RefreshView()
      {
         // While the display is inactive, nothing is refreshed and no timing is traced.
         if (!m_bDisplayActive)
         {
            return;
         }

         DateTime t1 = DateTime.Now;

         // The base refresh runs first; the steps below then adjust this form's own controls.
         base.RefreshView();

         try
         {
            // Disable the delete button if no orders are selected.
            btnDelete.Enabled = (m_cSelected.CountSelected > 0);

            // If only 1 order is selected in the list, then display the make-over
            // button if the order was originally from a kiosk, and enable or disable it according
            // to whether the originating kiosk was what the workflow page expects.
            int nSelectedOrder = m_cSelected.GetSingleSelectedOrder();

            // The label's visibility always follows the button's.
            btnMakeOver.Visible = lblMakeOver.Visible = MyController.ShowMakeoverBtn(nSelectedOrder);

            // Enablement is asked for only when the button is shown; a hidden button keeps its
            // last enabled state.
            if (btnMakeOver.Visible)
            {
               btnMakeOver.Enabled = MyController.EnableMakeoverBtn(nSelectedOrder);
            }

            // Enable the print label and print invoice buttons according to the selection.
            if (btnPrintLabel.Visible)
            {
               btnPrintLabel.Enabled = MyController.EnablePrintLabelBtn(nSelectedOrder);
            }

            if (btnPrintInvoice.Visible)
            {
               btnPrintInvoice.Enabled = MyController.EnablePrintInvoiceBtn(nSelectedOrder);
            }

            // Symbolize each button to indicate the sort order.
            btnOrderNumber.Hilighted = false;
            btnName.Hilighted = false;
            btnDate.Hilighted = false;
            btnPriority.Hilighted = false;
            btnPhone.Hilighted = false;

            // All five headers were cleared above, so at most one ends up highlighted; a sort
            // field not listed here leaves none highlighted.
            switch (MyController.SortField)
            {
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


            // Set up the list items.
            for (int i = 0; i < m_nDisplayItems; i++)
            {
               // Row i shows order i + m_nFirstItem. For example, with m_nFirstItem = 10, nine
               // rows and 15 orders, rows 0 to 4 show orders 10 to 14, and rows 5 to 8 are not
               // touched here.
               if (i + m_nFirstItem < MyController.GetOrderCount())
               {
                  DPSOrderInfo orderInfo = null;
                  try
                  {
                     orderInfo = MyController.GetOrderInfo(i + m_nFirstItem);

                     if (orderInfo == null)
                     {
                        m_log.LogWarn("Couldn't get order information for order number = {0}.", i + m_nFirstItem);
                        // Skips the Visible assignment below, so a row whose order can't be read
                        // is not shown by this refresh.
                        continue;
                     }

                     // Set the output text for this order.
                     for (int j = 0; j < m_nCompletedOutputCols; j++)
                     {
                        // Cleared first, so a blank slot or an unknown column name never shows
                        // text left over from an earlier order.
                        m_arrListItems[i].SetOutputText(j, "");

                        if (m_arrCompletedOutputCols[j].Length > 0)
                        {
                           ColumnInfo col = m_FulfillmentHelper.GetColumnInfo(m_arrCompletedOutputCols[j]);

                           if (col != null)
                           {
                              m_arrListItems[i].SetOutputText(j, MyController.GetOutputLocation(orderInfo, col));
                           }
                        }
                     }
                  }
                  catch (Exception exc)
                  {
                     // Logs the order number when it was fetched and the list index otherwise; the
                     // row is still shown after the error.
                     m_log.LogErr("An error occurred while getting the data for an order list item, " +
                                   " order id = {0}. {1}", (orderInfo != null ? (object)orderInfo.OrderNumber : i + m_nFirstItem), exc.ToString());
                  }

                  // Show the order.
                  m_arrListItems[i].Visible = true;
               }
            }
         }
         catch (Exception exc)
         {
            m_log.LogErr("An error occurred while refreshing the manage orders form. {0}", exc.ToString());
         }

         // Refresh duration goes to the trace listeners, covering the base refresh as well.
         TimeSpan tsElapsed = (DateTime.Now - t1);
         Trace.WriteLine(string.Format("Completed orders: RefreshView took {0} seconds.", tsElapsed.TotalSeconds));
      }
	}
}
