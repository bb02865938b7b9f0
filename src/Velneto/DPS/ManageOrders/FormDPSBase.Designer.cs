using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.AppObjects;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.DPS.ManageOrders
{
    public class FormDPSBase : KioskFormBase, IKioskNavigationPanelSettings, IKioskViewTransition2, IKioskVersionLabelSettings
    {
        private System.ComponentModel.IContainer components = null;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnPCM;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnEnterOrder;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnPreview;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnManageOrders;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnAdmin;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnAlarms;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox tabPlatform;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnLanguage;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnDevices;
  
        protected DPSTask m_task = DPSTask.NoTask;
        private LoggingHelper m_log;
        protected TransparentLabel VersionLabel;
        public FormDPSBase(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            VersionLabel.Text = VersionService.ProductVersion;
            m_log = new LoggingHelper("DPSFormBase");
            Velneto.RetailPlatform.Media.Languages.Changed += Languages_Changed;
        }

        public FormDPSBase()
        {
            InitializeComponent();
            Velneto.RetailPlatform.Media.Languages.Changed += Languages_Changed;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormDPSBase));
            this.btnPCM = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnEnterOrder = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnPreview = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnManageOrders = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnAdmin = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnAlarms = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.tabPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.btnLanguage = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnDevices = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.VersionLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // btnPCM
            //
            this.btnPCM.DatabaseKey = "FormBase.btnPCM";
            this.btnPCM.Enabled = false;
            this.btnPCM.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPCM.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DpsFormBase;
            this.btnPCM.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnPCM.Hilighted = false;
            this.btnPCM.IdentifierForControl = null;
            this.btnPCM.Location = new System.Drawing.Point(496, 112);
            this.btnPCM.Name = "btnPCM";
            this.btnPCM.Size = new System.Drawing.Size(155, 44);
            this.btnPCM.StaticContentControl = true;
            this.btnPCM.TabIndex = 12;
            this.btnPCM.Text = null;
            this.btnPCM.TextAlignLocked = false;
            this.btnPCM.TextColorKey = null;
            this.btnPCM.TextDatabaseKey = "FormBase.lblPCM";
            this.btnPCM.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DpsFormBase;
            this.btnPCM.TextMargin = 9;
            this.btnPCM.TextOpacity = ((byte)(255));
            this.btnPCM.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnPCM.TextUseParentText = false;
            this.btnPCM.Trimming = System.Drawing.StringTrimming.Word;
            this.btnPCM.Visible = false;
            this.btnPCM.Click += new System.EventHandler(this.btnPCM_Click);

            // 
            // btnEnterOrder
            // 
            this.btnEnterOrder.DatabaseKey = "FormBase.tab";
            this.btnEnterOrder.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEnterOrder.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Transaction;
            this.btnEnterOrder.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnEnterOrder.Hilighted = false;
            this.btnEnterOrder.IdentifierForControl = null;
            this.btnEnterOrder.Location = new System.Drawing.Point(7, 12);
            this.btnEnterOrder.Name = "btnEnterOrder";
            this.btnEnterOrder.Size = new System.Drawing.Size(172, 47);
            this.btnEnterOrder.StaticContentControl = true;
            this.btnEnterOrder.TabIndex = 13;
            this.btnEnterOrder.Text = null;
            this.btnEnterOrder.TextAlignLocked = false;
            this.btnEnterOrder.TextColorKey = "Text.Value";
            this.btnEnterOrder.TextDatabaseKey = "FormBase.lblEnterOrder";
            this.btnEnterOrder.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Transaction;
            this.btnEnterOrder.TextMargin = 9;
            this.btnEnterOrder.TextOpacity = ((byte)(255));
            this.btnEnterOrder.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnEnterOrder.TextUseParentText = false;
            this.btnEnterOrder.Trimming = System.Drawing.StringTrimming.Word;
            this.btnEnterOrder.Click += new System.EventHandler(this.btnEnterOrder_Click);
            // 
            // btnPreview
            // 
            this.btnPreview.DatabaseKey = "FormBase.tab";
            this.btnPreview.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPreview.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Transaction;
            this.btnPreview.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnPreview.Hilighted = false;
            this.btnPreview.IdentifierForControl = null;
            this.btnPreview.Location = new System.Drawing.Point(179, 12);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(172, 47);
            this.btnPreview.StaticContentControl = true;
            this.btnPreview.TabIndex = 14;
            this.btnPreview.Text = null;
            this.btnPreview.TextAlignLocked = false;
            this.btnPreview.TextColorKey = "Text.Value";
            this.btnPreview.TextDatabaseKey = "FormBase.lblPreview";
            this.btnPreview.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Transaction;
            this.btnPreview.TextMargin = 9;
            this.btnPreview.TextOpacity = ((byte)(255));
            this.btnPreview.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnPreview.TextUseParentText = false;
            this.btnPreview.Trimming = System.Drawing.StringTrimming.Word;
            this.btnPreview.Click += new System.EventHandler(this.btnPreviewOrder_Click);
            // 
            // btnManageOrders
            // 
            this.btnManageOrders.DatabaseKey = "FormBase.tab";
            this.btnManageOrders.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnManageOrders.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Transaction;
            this.btnManageOrders.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnManageOrders.Hilighted = false;
            this.btnManageOrders.IdentifierForControl = null;
            this.btnManageOrders.Location = new System.Drawing.Point(351, 12);
            this.btnManageOrders.Name = "btnManageOrders";
            this.btnManageOrders.Size = new System.Drawing.Size(172, 47);
            this.btnManageOrders.StaticContentControl = true;
            this.btnManageOrders.TabIndex = 15;
            this.btnManageOrders.Text = null;
            this.btnManageOrders.TextAlignLocked = false;
            this.btnManageOrders.TextColorKey = "Text.Value";
            this.btnManageOrders.TextDatabaseKey = "FormBase.lblQueue";
            this.btnManageOrders.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Transaction;
            this.btnManageOrders.TextMargin = 9;
            this.btnManageOrders.TextOpacity = ((byte)(255));
            this.btnManageOrders.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnManageOrders.TextUseParentText = false;
            this.btnManageOrders.Trimming = System.Drawing.StringTrimming.Word;
            this.btnManageOrders.Click += new System.EventHandler(this.btnManageOrders_Click);
            //
            // btnAdmin
            //
            this.btnAdmin.DatabaseKey = "FormBase.btnButton";
            this.btnAdmin.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAdmin.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Transaction;
            this.btnAdmin.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnAdmin.Hilighted = false;
            this.btnAdmin.IdentifierForControl = null;
            this.btnAdmin.Location = new System.Drawing.Point(867, 12);
            this.btnAdmin.Name = "btnAdmin";
            this.btnAdmin.Size = new System.Drawing.Size(155, 41);            this.btnAdmin.StaticContentControl = true;
            this.btnAdmin.TabIndex = 16;
            this.btnAdmin.Text = null;
            this.btnAdmin.TextAlignLocked = false;
            this.btnAdmin.TextColorKey = "";
            this.btnAdmin.TextDatabaseKey = "FormBase.lblAdmin";
            this.btnAdmin.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Transaction;
            this.btnAdmin.TextMargin = 0;
            this.btnAdmin.TextOpacity = ((byte)(255));
            this.btnAdmin.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnAdmin.TextUseParentText = false;
            this.btnAdmin.Trimming = System.Drawing.StringTrimming.Word;
            this.btnAdmin.Click += new System.EventHandler(this.btnAdmin_Click);
            // 
            // btnAlarms
            // 
            this.btnAlarms.DatabaseKey = "FormBase.tab";
            this.btnAlarms.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAlarms.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Transaction;
            this.btnAlarms.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnAlarms.Hilighted = false;
            this.btnAlarms.IdentifierForControl = null;
            this.btnAlarms.Location = new System.Drawing.Point(523, 12);
            this.btnAlarms.Name = "btnAlarms";
            this.btnAlarms.Size = new System.Drawing.Size(172, 47);
            this.btnAlarms.StaticContentControl = true;
            this.btnAlarms.TabIndex = 17;
            this.btnAlarms.Text = null;
            this.btnAlarms.TextAlignLocked = false;
            this.btnAlarms.TextColorKey = "Text.Value";
            this.btnAlarms.TextDatabaseKey = "FormBase.lblAlarms";
            this.btnAlarms.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Transaction;
            this.btnAlarms.TextMargin = 9;
            this.btnAlarms.TextOpacity = ((byte)(255));
            this.btnAlarms.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnAlarms.TextUseParentText = false;
            this.btnAlarms.Trimming = System.Drawing.StringTrimming.Word;
            this.btnAlarms.Click += new System.EventHandler(this.btnAlarms_Click);
            // 
            // tabPlatform
            // 
            this.tabPlatform.DatabaseKey = "FormBase.tabBase-new";
            this.tabPlatform.Location = new System.Drawing.Point(0, 59);
            this.tabPlatform.Name = " ";
            this.tabPlatform.IdentifierForControl = null;
            this.tabPlatform.StaticContentControl = true;
            this.tabPlatform.Size = new System.Drawing.Size(1024, 691);
            this.tabPlatform.TabIndex = 18;
            //
            //btnLanguage
            //
            this.btnLanguage.DatabaseKey = "FormBase.btnButton";
            this.btnLanguage.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLanguage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Transaction;
            this.btnLanguage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnLanguage.Hilighted = false;
            this.btnLanguage.IdentifierForControl = null;
            this.btnLanguage.Location = new System.Drawing.Point(867, 49);
            this.btnLanguage.Name = "btnLanguage";
            this.btnLanguage.Size = new System.Drawing.Size(155, 41);
            this.btnLanguage.StaticContentControl = true;
            this.btnLanguage.TabIndex = 19;
            this.btnLanguage.Text = null;
            this.btnLanguage.TextAlignLocked = false;
            this.btnLanguage.TextColorKey = "";
            this.btnLanguage.TextDatabaseKey = "English";
            this.btnLanguage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Transaction;
            this.btnLanguage.TextMargin = 9;
            this.btnLanguage.TextOpacity = ((byte)(255));
            this.btnLanguage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnLanguage.TextUseParentText = false;
            this.btnLanguage.Trimming = System.Drawing.StringTrimming.Word;
            this.btnLanguage.Click += new System.EventHandler(this.btnLanguage_Click);
            // 
            // btnDevices
            //
            this.btnDevices.DatabaseKey = "FormBase.btnButton";
            this.btnDevices.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDevices.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Transaction;
            this.btnDevices.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.btnDevices.Hilighted = false;
            this.btnDevices.IdentifierForControl = null;
            this.btnDevices.Location = new System.Drawing.Point(713, 12);
            this.btnDevices.Name = "btnDevices";
            this.btnDevices.Size = new System.Drawing.Size(155, 41);            this.btnDevices.StaticContentControl = true;
            this.btnDevices.TabIndex = 20;
            this.btnDevices.Text = null;
            this.btnDevices.TextAlignLocked = false;
            this.btnDevices.TextColorKey = "";
            this.btnDevices.TextDatabaseKey = "FormBase.lblDevices";
            this.btnDevices.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Transaction;
            this.btnDevices.TextMargin = 0;
            this.btnDevices.TextOpacity = ((byte)(255));
            this.btnDevices.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnDevices.TextUseParentText = false;
            this.btnDevices.Trimming = System.Drawing.StringTrimming.Word;
            this.btnDevices.Click += new System.EventHandler(this.btnDevices_Click);
            //
            // VersionLabel
            //
            this.VersionLabel.DatabaseKey = null;
            this.VersionLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.VersionLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DpsFormBase;
            this.VersionLabel.ForeColor = System.Drawing.Color.White;
            this.VersionLabel.Location = new System.Drawing.Point(680, 750);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new System.Drawing.Size(312, 16);
            this.VersionLabel.TabIndex = 21;
            this.VersionLabel.Text = "APEX Version....";
            this.VersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.VersionLabel.TextAlignLocked = false;
            this.VersionLabel.TextColorKey = null;
            this.VersionLabel.TextDatabaseKey = null;
            this.VersionLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DpsFormBase;
            this.VersionLabel.TextMargin = 0;
            this.VersionLabel.TextOpacity = 255;
            this.VersionLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.VersionLabel.TextUseParentText = true;
            this.VersionLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormDPSBase
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.VersionLabel);
            this.Controls.Add(this.btnAdmin);
            this.Controls.Add(this.btnDevices);
            this.Controls.Add(this.btnLanguage);
            this.Controls.Add(this.tabPlatform);
            this.Controls.Add(this.btnAlarms);
            this.Controls.Add(this.btnManageOrders);
            this.Controls.Add(this.btnPreview);
            this.Controls.Add(this.btnEnterOrder);
            this.Controls.Add(this.btnPCM);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MessageVisible = false;
            this.Name = "FormDPSBase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Controls.SetChildIndex(this.btnPCM, 0);
            this.Controls.SetChildIndex(this.btnEnterOrder, 0);
            this.Controls.SetChildIndex(this.btnPreview, 0);
            this.Controls.SetChildIndex(this.btnManageOrders, 0);
            this.Controls.SetChildIndex(this.btnAlarms, 0);
            this.Controls.SetChildIndex(this.tabPlatform, 0);
            this.Controls.SetChildIndex(this.btnLanguage, 0);
            this.Controls.SetChildIndex(this.btnDevices, 0);
            this.Controls.SetChildIndex(this.btnAdmin, 0);
            this.Controls.SetChildIndex(this.VersionLabel, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region IKioskNavigationPanelSettings
        public override string PreviousTextKey
        {
            get
            {
                return null;
            }
        }
        public override string StartOverBtnKey
        {
            get
            {
                return null;
            }
        }
        public override bool PreviousVisible
        {
            get
            {
                return false;
            }
        }
        public override string PreviousBtnKey
        {
            get
            {
                return null;
            }
        }
        public override string StartOverTextKey
        {
            get
            {
                return null;
            }
        }
        public override bool StartOverVisible
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region IKioskViewTransition2
        public virtual void KioskViewReActivated()
        {
            _frontmostform = this;
            RedrawAlarmTabErrorIndicator();
            RedrawOrderEntryTabErrorIndicator();
            RedrawOrderManagementTabErrorIndicator();
            RedrawPreviewTabErrorIndicator();
            ConfigureLanguageButton();
        }
        public virtual void KioskViewSuspended()
        {
        }
        #endregion

        #region IKioskVersionLabelSettings
        public bool VersionLabelVisible
        {
            get
            {
                return false;
            }
        }
        #endregion

        public override void HandleTimeout()
        {
        }

        protected virtual void ViewActivated()
        {
            string formName = "";
            try
            {
                switch (m_task)
                {
                    case DPSTask.DPSEnterOrder:
                        formName = "FormEnterOrder.FormName";
                        this.btnEnterOrder.Hilighted = true;
                        this.btnPreview.Hilighted = false;
                        this.btnManageOrders.Hilighted = false;
                        this.btnAdmin.Hilighted = false;
                        this.btnAlarms.Hilighted = false;
                        break;
                    case DPSTask.DPSManageOrders:
                        formName = "FormManageOrders.FormName";
                        this.btnEnterOrder.Hilighted = false;
                        this.btnPreview.Hilighted = false;
                        this.btnManageOrders.Hilighted = true;
                        this.btnAdmin.Hilighted = false;
                        this.btnAlarms.Hilighted = false;
                        break;
                    case DPSTask.DPSPreviewOrder:
                        formName = "FormPreviewOrder.FormName";
                        this.btnEnterOrder.Hilighted = false;
                        this.btnPreview.Hilighted = true;
                        this.btnManageOrders.Hilighted = false;
                        this.btnAdmin.Hilighted = false;
                        this.btnAlarms.Hilighted = false;
                        break;
                    case DPSTask.DPSManageAlarms:
                        formName = "FormManageAlarms.FormName";
                        this.btnEnterOrder.Hilighted = false;
                        this.btnPreview.Hilighted = false;
                        this.btnManageOrders.Hilighted = false;
                        this.btnAdmin.Hilighted = false;
                        this.btnAlarms.Hilighted = true;
                        break;
                }

                if (Parent != null)
                {
                    this.Parent.Text = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(formName);
                    ((Form)Parent).Icon = Icon;
                }
            }
            catch (Exception error)
            {
                m_log.LogErr("An error occurred while activating the base view for form {0}. {1}", formName, error.ToString());
            }

            _frontmostform = this;
            RedrawAlarmTabErrorIndicator();
            RedrawOrderEntryTabErrorIndicator();
            RedrawOrderManagementTabErrorIndicator();
            RedrawPreviewTabErrorIndicator();
            ConfigureLanguageButton();
            InitializeColorfulText();
        }

        // this function can be used by subordinate forms
        protected FormDPSBase GetFrontMostForm()
        {
            return _frontmostform;
        }

        public void UpdateAlarmTabErrorIndicator(bool fatalerror, bool visible)
        {
            _fatalerror = fatalerror;
            _alarmtabiconvisibleflag = visible;

            RedrawAlarmTabErrorIndicator();            
        }

        public void UpdateOrderEntryTabErrorIndicator(bool fatalerror, bool visible)
        {
            _fatalorderentryerror = fatalerror;
            _orderentrytabiconvisibleflag = visible;            
            
            RedrawOrderEntryTabErrorIndicator();
        }

        public void UpdatePreviewTabErrorIndicator(bool fatalerror, bool visible)
        {
            _fatalpreviewerror = fatalerror;
            _previewtabiconvisibleflag = visible;

            RedrawPreviewTabErrorIndicator();
        }

        public void UpdateOrderManagementTabErrorIndicator(bool fatalerror, bool visible)
        {
            _fatalordermanagementerror = fatalerror;
            _ordermanagementtabiconvisibleflag = visible;

            RedrawOrderManagementTabErrorIndicator();
        }

        public bool ScannerTabEnabled
        {
            get {
                return _scannertabenabled;
            }
            set
            {
                _scannertabenabled = value;

                MyController.SetManageScannerFormEnabled(_scannertabenabled);
            }
        }

        #region Private Functions
        private void btnEnterOrder_Click(object sender, EventArgs e)
        {
            SwitchTasks(DPSTask.DPSEnterOrder);
        }

        private void btnPreviewOrder_Click(object sender, EventArgs e)
        {
            SwitchTasks(DPSTask.DPSPreviewOrder);
        }

        private void btnManageOrders_Click(object sender, EventArgs e)
        {
            SwitchTasks(DPSTask.DPSManageOrders);
        }

        private void btnAdmin_Click(object sender, EventArgs e)
        {
            SwitchTasks(DPSTask.DPSAdmin);
        }

        private void btnDevices_Click(object sender, EventArgs e)
        {
            SwitchTasks(DPSTask.DPSTools);
        }

        private void btnAlarms_Click(object sender, EventArgs e)
        {
            SwitchTasks(DPSTask.DPSManageAlarms);
        }

        private void SwitchTasks(DPSTask taskNew)
        {
            if (taskNew == m_task)
                return;
            Cursor.Current = Cursors.WaitCursor;

            MyController.SwitchTasks(taskNew);

            Cursor.Current = Cursors.Default;
        }

        private void btnPCM_Click(object sender, EventArgs e)
        {
            MyController.PCMBtnClicked();
        }

        private void btnLanguage_Click(object sender, EventArgs e)
        {
            MyController.LanguageButtonClick();
            this.Invalidate(true);


            btnLanguage.TextDatabaseKey = MyController.LanguageButtonText();
        }

        private void AlarmTabErrorIcon_Click(object sender, EventArgs e)
        {
            btnPCM_Click(sender, e);
        }


        private void Languages_Changed(object sender, EventArgs e)
        {
            this.Invalidate(true);
        }

        private void RedrawAlarmTabErrorIndicator()
        {
            if (_alarmtabiconvisibleflag)
            {
                if (_fatalerror)
                {
                    btnAlarms.DatabaseKey = "FormBase.tabwithError";
                }
                else
                {
                    btnAlarms.DatabaseKey = "FormBase.tabwithWarning";
                }

                btnAlarms.Name = "btnAlarmsError";
            }
            else
            {
                btnAlarms.DatabaseKey = "FormBase.tab";
                btnAlarms.Name = "btnAlarms";
            }
        }

        private void RedrawPreviewTabErrorIndicator()
        {
            if (_previewtabiconvisibleflag)
            {
                if (_fatalpreviewerror)
                {
                    btnPreview.DatabaseKey = "FormBase.tabwithError";
                }
                else
                {
                    btnPreview.DatabaseKey = "FormBase.tabwithWarning";
                }
                btnPreview.Name = "btnPreviewError";
            }
            else
            {
                btnPreview.DatabaseKey = "FormBase.tab";
                btnPreview.Name = "btnPreview";
            }
        }

        private void RedrawOrderEntryTabErrorIndicator()
        {
            if (_orderentrytabiconvisibleflag)
            {
                if (_fatalorderentryerror)
                {
                    btnEnterOrder.DatabaseKey = "FormBase.tabwithError";
                }
                else
                {
                    btnEnterOrder.DatabaseKey = "FormBase.tabwithWarning";
                }

                btnEnterOrder.Name = "btnEnterOrderError";
            }
            else
            {
                btnEnterOrder.DatabaseKey = "FormBase.tab";
                btnEnterOrder.Name = "btnEnterOrder";
            }
        }

        private void RedrawOrderManagementTabErrorIndicator()
        {
            if (_ordermanagementtabiconvisibleflag)
            {
                if (_fatalordermanagementerror)
                {
                    btnManageOrders.DatabaseKey = "FormBase.tabwithError";
                }
                else
                {
                    btnManageOrders.DatabaseKey = "FormBase.tabwithWarning";
                }
                btnManageOrders.Name = "btnManageOrdersError";
            }
            else
            {
                btnManageOrders.DatabaseKey = "FormBase.tab";
                btnManageOrders.Name = "btnManageOrders";
            }
        }

        public delegate void ConfigureLanguageBtnHandler();

        private void ConfigureLanguageButton()
        {
            if (InvokeRequired)
            {
                // We're not in the UI thread, so we need to call Invoke
                this.Invoke(new ConfigureLanguageBtnHandler(ConfigureLanguageButton));
                return;
            }

            String kiosklanguage = MyController.LanguageButtonText();
            if(kiosklanguage != "ICE_LANGUAGE_NONE")
            {
                btnLanguage.TextDatabaseKey = kiosklanguage;
                btnLanguage.Visible = true;
            }
            else
            {
                btnLanguage.Visible = false;
            }
        }

        private void InitializeColorfulText()
        {
            foreach (Control c in this.Controls)
            {
                ColorfulTextInput ctext = c as ColorfulTextInput;
                if (ctext != null)
                    ctext.InitializeColorfulText();
            }
        }
        #endregion

        #region Scan Queue Worker static variables
        static bool _fatalerror = false;
        static bool _alarmtabiconvisibleflag = false;
        static bool _previewtabiconvisibleflag = false;
        static bool _fatalpreviewerror = false;
        static bool _fatalorderentryerror = false;
        static bool _fatalordermanagementerror = false;
        static bool _orderentrytabiconvisibleflag = false;
        static bool _ordermanagementtabiconvisibleflag = false;
        static bool _scannertabenabled = true;

        static FormDPSBase _frontmostform = null;

        public interface IBaseController
        {
            void SwitchTasks(DPSTask taskNew);
            void PCMBtnClicked();
            void LanguageButtonClick();
            String LanguageButtonText();
            bool IsApplicationInitialized { get; }
            void SetManageScannerFormEnabled(bool bEnabled);
        }

        #endregion

        private FormDPSBase.IBaseController MyController
        {
            get
            {
                return (FormDPSBase.IBaseController)this.Controller;
            }
        }

        protected FormDPSBase.IBaseController MyBaseController
        {
            get
            {
                return (FormDPSBase.IBaseController)this.Controller;
            }
        }
    }
}
