#pragma warning disable 1591

namespace Velneto.PM.Views.OrderManagement
{
	partial class FormOmOrderQueueBaseXL
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        private Velneto.RetailPlatform.Gui.WinForm.ImageBox _queueListBox;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _ordersRangeLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _ordersSelectedLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _tasksHeadingLabel;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _queueListColumn1Label;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _queueListColumn2Label;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _queueListColumn3Label;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _queueListColumn4Label;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _queueListColumn5Label;
        private OmJobGroupCtrlXL omJobGroupCtrl1;
        private OmJobGroupCtrlXL omJobGroupCtrl2;
        private OmJobGroupCtrlXL omJobGroupCtrl3;
        private OmJobGroupCtrlXL omJobGroupCtrl4;
        private OmJobGroupCtrlXL omJobGroupCtrl5;
        private OmJobGroupCtrlXL omJobGroupCtrl6;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox _horizLine_imageBox;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel _selectAll_button;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel _deselectAll_Button;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel _tasksButton2Button;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel _tasksButton3Button;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel _tasksButton4Button;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton PagePrevButton;
        private Velneto.RetailPlatform.Gui.WinForm.KioskTrackBarEx trackBar;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton PageNextButton;
        private OmJobGroupCtrlXL omJobGroupCtrl7;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox QueueBackgroundImageBox;
        public Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel _tasksButton1Button;

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>		
		private void InitializeComponent()
		{
            this._queueListBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this._ordersRangeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._ordersSelectedLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._tasksHeadingLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._queueListColumn1Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._queueListColumn2Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._queueListColumn3Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._queueListColumn4Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._queueListColumn5Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._horizLine_imageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this._selectAll_button = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this._deselectAll_Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this._tasksButton1Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this._tasksButton2Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this._tasksButton3Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this._tasksButton4Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.PagePrevButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.trackBar = new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBarEx();
            this.PageNextButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.QueueBackgroundImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.omJobGroupCtrl7 = new Velneto.PM.Views.OrderManagement.OmJobGroupCtrlXL();
            this.omJobGroupCtrl6 = new Velneto.PM.Views.OrderManagement.OmJobGroupCtrlXL();
            this.omJobGroupCtrl5 = new Velneto.PM.Views.OrderManagement.OmJobGroupCtrlXL();
            this.omJobGroupCtrl4 = new Velneto.PM.Views.OrderManagement.OmJobGroupCtrlXL();
            this.omJobGroupCtrl3 = new Velneto.PM.Views.OrderManagement.OmJobGroupCtrlXL();
            this.omJobGroupCtrl2 = new Velneto.PM.Views.OrderManagement.OmJobGroupCtrlXL();
            this.omJobGroupCtrl1 = new Velneto.PM.Views.OrderManagement.OmJobGroupCtrlXL();
            this.SuspendLayout();
            // 
            // _queueListBox
            // 
            this._queueListBox.DatabaseKey = "Setup.PanelWide";
            this._queueListBox.IdentifierForControl = "Setup.PanelWide";
            this._queueListBox.Location = new System.Drawing.Point(2, 82);
            this._queueListBox.Name = "_queueListBox";
            this._queueListBox.Size = new System.Drawing.Size(2, 2);
            this._queueListBox.StaticContentControl = false;
            this._queueListBox.TabIndex = 9;
            // 
            // _ordersRangeLabel
            // 
            this._ordersRangeLabel.DatabaseKey = null;
            this._ordersRangeLabel.Font = new System.Drawing.Font("Arial", 10F);
            this._ordersRangeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this._ordersRangeLabel.ForeColor = System.Drawing.Color.White;
            this._ordersRangeLabel.IdentifierForControl = null;
            this._ordersRangeLabel.Location = new System.Drawing.Point(488, 993);
            this._ordersRangeLabel.Name = "_ordersRangeLabel";
            this._ordersRangeLabel.Size = new System.Drawing.Size(465, 31);
            this._ordersRangeLabel.StaticContentControl = true;
            this._ordersRangeLabel.TabIndex = 28;
            this._ordersRangeLabel.Text = "_ordersRangeLabel";
            this._ordersRangeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._ordersRangeLabel.TextAlignLocked = false;
            this._ordersRangeLabel.TextColorKey = "Dialog.ButtonText";
            this._ordersRangeLabel.TextDatabaseKey = null;
            this._ordersRangeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this._ordersRangeLabel.TextMargin = 0;
            this._ordersRangeLabel.TextOpacity = ((byte)(255));
            this._ordersRangeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._ordersRangeLabel.TextUseParentText = true;
            this._ordersRangeLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _ordersSelectedLabel
            // 
            this._ordersSelectedLabel.DatabaseKey = null;
            this._ordersSelectedLabel.Font = new System.Drawing.Font("Arial", 10F);
            this._ordersSelectedLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this._ordersSelectedLabel.ForeColor = System.Drawing.Color.White;
            this._ordersSelectedLabel.IdentifierForControl = null;
            this._ordersSelectedLabel.Location = new System.Drawing.Point(488, 1028);
            this._ordersSelectedLabel.Name = "_ordersSelectedLabel";
            this._ordersSelectedLabel.Size = new System.Drawing.Size(465, 31);
            this._ordersSelectedLabel.StaticContentControl = true;
            this._ordersSelectedLabel.TabIndex = 29;
            this._ordersSelectedLabel.Text = "_ordersSelectedLabel";
            this._ordersSelectedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._ordersSelectedLabel.TextAlignLocked = false;
            this._ordersSelectedLabel.TextColorKey = "Dialog.ButtonText";
            this._ordersSelectedLabel.TextDatabaseKey = null;
            this._ordersSelectedLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this._ordersSelectedLabel.TextMargin = 0;
            this._ordersSelectedLabel.TextOpacity = ((byte)(255));
            this._ordersSelectedLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._ordersSelectedLabel.TextUseParentText = true;
            this._ordersSelectedLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _tasksHeadingLabel
            // 
            this._tasksHeadingLabel.DatabaseKey = null;
            this._tasksHeadingLabel.Font = new System.Drawing.Font("Arial", 10F);
            this._tasksHeadingLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this._tasksHeadingLabel.ForeColor = System.Drawing.Color.White;
            this._tasksHeadingLabel.IdentifierForControl = null;
            this._tasksHeadingLabel.Location = new System.Drawing.Point(1520, 439);
            this._tasksHeadingLabel.Name = "_tasksHeadingLabel";
            this._tasksHeadingLabel.Size = new System.Drawing.Size(365, 30);
            this._tasksHeadingLabel.StaticContentControl = true;
            this._tasksHeadingLabel.TabIndex = 30;
            this._tasksHeadingLabel.Text = "_tasksHeadingLabel";
            this._tasksHeadingLabel.TextAlignLocked = false;
            this._tasksHeadingLabel.TextColorKey = "Dialog.ButtonText";
            this._tasksHeadingLabel.TextDatabaseKey = null;
            this._tasksHeadingLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body;
            this._tasksHeadingLabel.TextMargin = 0;
            this._tasksHeadingLabel.TextOpacity = ((byte)(255));
            this._tasksHeadingLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this._tasksHeadingLabel.TextUseParentText = true;
            this._tasksHeadingLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _queueListColumn1Label
            // 
            this._queueListColumn1Label.DatabaseKey = null;
            this._queueListColumn1Label.Font = new System.Drawing.Font("Arial", 10F);
            this._queueListColumn1Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Margin;
            this._queueListColumn1Label.ForeColor = System.Drawing.Color.White;
            this._queueListColumn1Label.IdentifierForControl = null;
            this._queueListColumn1Label.Location = new System.Drawing.Point(112, 112);
            this._queueListColumn1Label.Name = "_queueListColumn1Label";
            this._queueListColumn1Label.Size = new System.Drawing.Size(144, 60);
            this._queueListColumn1Label.StaticContentControl = true;
            this._queueListColumn1Label.TabIndex = 31;
            this._queueListColumn1Label.Text = "_queueListColumn1Label";
            this._queueListColumn1Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._queueListColumn1Label.TextAlignLocked = false;
            this._queueListColumn1Label.TextColorKey = "Dialog.ButtonText";
            this._queueListColumn1Label.TextDatabaseKey = null;
            this._queueListColumn1Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Margin;
            this._queueListColumn1Label.TextMargin = 0;
            this._queueListColumn1Label.TextOpacity = ((byte)(255));
            this._queueListColumn1Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this._queueListColumn1Label.TextUseParentText = true;
            this._queueListColumn1Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _queueListColumn2Label
            // 
            this._queueListColumn2Label.DatabaseKey = null;
            this._queueListColumn2Label.Font = new System.Drawing.Font("Arial", 10F);
            this._queueListColumn2Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Margin;
            this._queueListColumn2Label.ForeColor = System.Drawing.Color.White;
            this._queueListColumn2Label.IdentifierForControl = null;
            this._queueListColumn2Label.Location = new System.Drawing.Point(266, 112);
            this._queueListColumn2Label.Name = "_queueListColumn2Label";
            this._queueListColumn2Label.Size = new System.Drawing.Size(294, 60);
            this._queueListColumn2Label.StaticContentControl = true;
            this._queueListColumn2Label.TabIndex = 32;
            this._queueListColumn2Label.Text = "_queueListColumn2Label";
            this._queueListColumn2Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._queueListColumn2Label.TextAlignLocked = false;
            this._queueListColumn2Label.TextColorKey = "Dialog.ButtonText";
            this._queueListColumn2Label.TextDatabaseKey = null;
            this._queueListColumn2Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Margin;
            this._queueListColumn2Label.TextMargin = 0;
            this._queueListColumn2Label.TextOpacity = ((byte)(255));
            this._queueListColumn2Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this._queueListColumn2Label.TextUseParentText = true;
            this._queueListColumn2Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _queueListColumn3Label
            // 
            this._queueListColumn3Label.DatabaseKey = null;
            this._queueListColumn3Label.Font = new System.Drawing.Font("Arial", 10F);
            this._queueListColumn3Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Margin;
            this._queueListColumn3Label.ForeColor = System.Drawing.Color.White;
            this._queueListColumn3Label.IdentifierForControl = null;
            this._queueListColumn3Label.Location = new System.Drawing.Point(613, 112);
            this._queueListColumn3Label.Name = "_queueListColumn3Label";
            this._queueListColumn3Label.Size = new System.Drawing.Size(233, 60);
            this._queueListColumn3Label.StaticContentControl = true;
            this._queueListColumn3Label.TabIndex = 33;
            this._queueListColumn3Label.Text = "_queueListColumn3Label";
            this._queueListColumn3Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._queueListColumn3Label.TextAlignLocked = false;
            this._queueListColumn3Label.TextColorKey = "Dialog.ButtonText";
            this._queueListColumn3Label.TextDatabaseKey = null;
            this._queueListColumn3Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Margin;
            this._queueListColumn3Label.TextMargin = 0;
            this._queueListColumn3Label.TextOpacity = ((byte)(255));
            this._queueListColumn3Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this._queueListColumn3Label.TextUseParentText = true;
            this._queueListColumn3Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _queueListColumn4Label
            // 
            this._queueListColumn4Label.DatabaseKey = null;
            this._queueListColumn4Label.Font = new System.Drawing.Font("Arial", 10F);
            this._queueListColumn4Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Margin;
            this._queueListColumn4Label.ForeColor = System.Drawing.Color.White;
            this._queueListColumn4Label.IdentifierForControl = null;
            this._queueListColumn4Label.Location = new System.Drawing.Point(854, 112);
            this._queueListColumn4Label.Name = "_queueListColumn4Label";
            this._queueListColumn4Label.Size = new System.Drawing.Size(233, 60);
            this._queueListColumn4Label.StaticContentControl = true;
            this._queueListColumn4Label.TabIndex = 34;
            this._queueListColumn4Label.Text = "_queueListColumn4Label";
            this._queueListColumn4Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._queueListColumn4Label.TextAlignLocked = false;
            this._queueListColumn4Label.TextColorKey = "Dialog.ButtonText";
            this._queueListColumn4Label.TextDatabaseKey = null;
            this._queueListColumn4Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Margin;
            this._queueListColumn4Label.TextMargin = 0;
            this._queueListColumn4Label.TextOpacity = ((byte)(255));
            this._queueListColumn4Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this._queueListColumn4Label.TextUseParentText = true;
            this._queueListColumn4Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _queueListColumn5Label
            // 
            this._queueListColumn5Label.DatabaseKey = null;
            this._queueListColumn5Label.Font = new System.Drawing.Font("Arial", 10F);
            this._queueListColumn5Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Margin;
            this._queueListColumn5Label.ForeColor = System.Drawing.Color.White;
            this._queueListColumn5Label.IdentifierForControl = null;
            this._queueListColumn5Label.Location = new System.Drawing.Point(1073, 112);
            this._queueListColumn5Label.Name = "_queueListColumn5Label";
            this._queueListColumn5Label.Size = new System.Drawing.Size(233, 60);
            this._queueListColumn5Label.StaticContentControl = true;
            this._queueListColumn5Label.TabIndex = 35;
            this._queueListColumn5Label.Text = "_queueListColumn5Label";
            this._queueListColumn5Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._queueListColumn5Label.TextAlignLocked = false;
            this._queueListColumn5Label.TextColorKey = "Dialog.ButtonText";
            this._queueListColumn5Label.TextDatabaseKey = null;
            this._queueListColumn5Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Margin;
            this._queueListColumn5Label.TextMargin = 0;
            this._queueListColumn5Label.TextOpacity = ((byte)(255));
            this._queueListColumn5Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this._queueListColumn5Label.TextUseParentText = true;
            this._queueListColumn5Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _horizLine_imageBox
            // 
            this._horizLine_imageBox.DatabaseKey = "Setup.HorizontalLine";
            this._horizLine_imageBox.IdentifierForControl = "Setup.HorizontalLine";
            this._horizLine_imageBox.Location = new System.Drawing.Point(1523, 428);
            this._horizLine_imageBox.Name = "_horizLine_imageBox";
            this._horizLine_imageBox.Size = new System.Drawing.Size(360, 3);
            this._horizLine_imageBox.StaticContentControl = false;
            this._horizLine_imageBox.TabIndex = 50;
            // 
            // _selectAll_button
            // 
            this._selectAll_button.ButtonSize = new System.Drawing.Size(111, 91);
            this._selectAll_button.Checked = false;
            this._selectAll_button.DatabaseKey = "FormBatchSelectTN.SelectAll";
            this._selectAll_button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Margin;
            this._selectAll_button.Hilighted = false;
            this._selectAll_button.IdentifierForControl = null;
            this._selectAll_button.Location = new System.Drawing.Point(1512, 241);
            this._selectAll_button.Name = "_selectAll_button";
            this._selectAll_button.SecureLogging = false;
            this._selectAll_button.Size = new System.Drawing.Size(171, 165);
            this._selectAll_button.StaticContentControl = true;
            this._selectAll_button.TabIndex = 51;
            this._selectAll_button.Text = "imageButtonWithLabel1";
            this._selectAll_button.TextAlignLocked = false;
            this._selectAll_button.TextColorKey = "Dialog.ButtonText";
            this._selectAll_button.TextDatabaseKey = "Common.SelectAll";
            this._selectAll_button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Margin;
            this._selectAll_button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._selectAll_button.TextMargin = 0;
            this._selectAll_button.TextOpacity = ((byte)(255));
            this._selectAll_button.TextTrimming = System.Drawing.StringTrimming.Word;
            this._selectAll_button.TextUseParentText = false;
            this._selectAll_button.Trimming = System.Drawing.StringTrimming.Word;
            this._selectAll_button.UseVisualStyleBackColor = true;
            this._selectAll_button.Click += new System.EventHandler(this._selectAll_button_Click);
            // 
            // _deselectAll_Button
            // 
            this._deselectAll_Button.ButtonSize = new System.Drawing.Size(111, 91);
            this._deselectAll_Button.Checked = false;
            this._deselectAll_Button.DatabaseKey = "FormBatchSelectTN.deSelectAll";
            this._deselectAll_Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Margin;
            this._deselectAll_Button.Hilighted = false;
            this._deselectAll_Button.IdentifierForControl = null;
            this._deselectAll_Button.Location = new System.Drawing.Point(1721, 241);
            this._deselectAll_Button.Name = "_deselectAll_Button";
            this._deselectAll_Button.SecureLogging = false;
            this._deselectAll_Button.Size = new System.Drawing.Size(171, 165);
            this._deselectAll_Button.StaticContentControl = true;
            this._deselectAll_Button.TabIndex = 52;
            this._deselectAll_Button.Text = "imageButtonWithLabel1";
            this._deselectAll_Button.TextAlignLocked = false;
            this._deselectAll_Button.TextColorKey = "Dialog.ButtonText";
            this._deselectAll_Button.TextDatabaseKey = "Common.DeselectAll";
            this._deselectAll_Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Margin;
            this._deselectAll_Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._deselectAll_Button.TextMargin = 0;
            this._deselectAll_Button.TextOpacity = ((byte)(255));
            this._deselectAll_Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this._deselectAll_Button.TextUseParentText = false;
            this._deselectAll_Button.Trimming = System.Drawing.StringTrimming.Word;
            this._deselectAll_Button.UseVisualStyleBackColor = true;
            this._deselectAll_Button.Click += new System.EventHandler(this._deselectAll_Button_Click);
            // 
            // _tasksButton1Button
            // 
            this._tasksButton1Button.ButtonSize = new System.Drawing.Size(111, 91);
            this._tasksButton1Button.Checked = false;
            this._tasksButton1Button.DatabaseKey = "FormOmOrderQueueBase.Release";
            this._tasksButton1Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Margin;
            this._tasksButton1Button.Hilighted = false;
            this._tasksButton1Button.IdentifierForControl = null;
            this._tasksButton1Button.Location = new System.Drawing.Point(1512, 490);
            this._tasksButton1Button.Name = "_tasksButton1Button";
            this._tasksButton1Button.SecureLogging = false;
            this._tasksButton1Button.Size = new System.Drawing.Size(171, 165);
            this._tasksButton1Button.StaticContentControl = true;
            this._tasksButton1Button.TabIndex = 53;
            this._tasksButton1Button.Text = "_tasksButton1Label";
            this._tasksButton1Button.TextAlignLocked = false;
            this._tasksButton1Button.TextColorKey = "Dialog.ButtonText";
            this._tasksButton1Button.TextDatabaseKey = "";
            this._tasksButton1Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Margin;
            this._tasksButton1Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._tasksButton1Button.TextMargin = 0;
            this._tasksButton1Button.TextOpacity = ((byte)(255));
            this._tasksButton1Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this._tasksButton1Button.TextUseParentText = false;
            this._tasksButton1Button.Trimming = System.Drawing.StringTrimming.Word;
            this._tasksButton1Button.UseVisualStyleBackColor = true;
            this._tasksButton1Button.Click += new System.EventHandler(this._tasksButton1Button_Click);
            // 
            // _tasksButton2Button
            // 
            this._tasksButton2Button.ButtonSize = new System.Drawing.Size(111, 91);
            this._tasksButton2Button.Checked = false;
            this._tasksButton2Button.DatabaseKey = "FormOmOrderQueueBase.Delete";
            this._tasksButton2Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Margin;
            this._tasksButton2Button.Hilighted = false;
            this._tasksButton2Button.IdentifierForControl = null;
            this._tasksButton2Button.Location = new System.Drawing.Point(1721, 490);
            this._tasksButton2Button.Name = "_tasksButton2Button";
            this._tasksButton2Button.SecureLogging = false;
            this._tasksButton2Button.Size = new System.Drawing.Size(171, 165);
            this._tasksButton2Button.StaticContentControl = true;
            this._tasksButton2Button.TabIndex = 54;
            this._tasksButton2Button.Text = "_tasksButton2Label";
            this._tasksButton2Button.TextAlignLocked = false;
            this._tasksButton2Button.TextColorKey = "Dialog.ButtonText";
            this._tasksButton2Button.TextDatabaseKey = null;
            this._tasksButton2Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Margin;
            this._tasksButton2Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._tasksButton2Button.TextMargin = 0;
            this._tasksButton2Button.TextOpacity = ((byte)(255));
            this._tasksButton2Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this._tasksButton2Button.TextUseParentText = false;
            this._tasksButton2Button.Trimming = System.Drawing.StringTrimming.Word;
            this._tasksButton2Button.UseVisualStyleBackColor = true;
            this._tasksButton2Button.Click += new System.EventHandler(this._tasksButton2Button_Click);
            // 
            // _tasksButton3Button
            // 
            this._tasksButton3Button.ButtonSize = new System.Drawing.Size(111, 91);
            this._tasksButton3Button.Checked = false;
            this._tasksButton3Button.DatabaseKey = "FormOmOrderQueueBase.Hold";
            this._tasksButton3Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Margin;
            this._tasksButton3Button.Hilighted = false;
            this._tasksButton3Button.IdentifierForControl = null;
            this._tasksButton3Button.Location = new System.Drawing.Point(1512, 670);
            this._tasksButton3Button.Name = "_tasksButton3Button";
            this._tasksButton3Button.SecureLogging = false;
            this._tasksButton3Button.Size = new System.Drawing.Size(171, 165);
            this._tasksButton3Button.StaticContentControl = true;
            this._tasksButton3Button.TabIndex = 55;
            this._tasksButton3Button.Text = "_tasksButton3Label";
            this._tasksButton3Button.TextAlignLocked = false;
            this._tasksButton3Button.TextColorKey = "Dialog.ButtonText";
            this._tasksButton3Button.TextDatabaseKey = "";
            this._tasksButton3Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Margin;
            this._tasksButton3Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._tasksButton3Button.TextMargin = 0;
            this._tasksButton3Button.TextOpacity = ((byte)(255));
            this._tasksButton3Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this._tasksButton3Button.TextUseParentText = false;
            this._tasksButton3Button.Trimming = System.Drawing.StringTrimming.Word;
            this._tasksButton3Button.UseVisualStyleBackColor = true;
            this._tasksButton3Button.Click += new System.EventHandler(this._tasksButton3Button_Click);
            // 
            // _tasksButton4Button
            // 
            this._tasksButton4Button.ButtonSize = new System.Drawing.Size(111, 91);
            this._tasksButton4Button.Checked = false;
            this._tasksButton4Button.DatabaseKey = "FormOmOrderQueueBase.TimedRelease";
            this._tasksButton4Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Margin;
            this._tasksButton4Button.Hilighted = false;
            this._tasksButton4Button.IdentifierForControl = null;
            this._tasksButton4Button.Location = new System.Drawing.Point(1721, 670);
            this._tasksButton4Button.Name = "_tasksButton4Button";
            this._tasksButton4Button.SecureLogging = false;
            this._tasksButton4Button.Size = new System.Drawing.Size(171, 165);
            this._tasksButton4Button.StaticContentControl = true;
            this._tasksButton4Button.TabIndex = 56;
            this._tasksButton4Button.Text = "_tasksButton4Label";
            this._tasksButton4Button.TextAlignLocked = false;
            this._tasksButton4Button.TextColorKey = "Dialog.ButtonText";
            this._tasksButton4Button.TextDatabaseKey = null;
            this._tasksButton4Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Margin;
            this._tasksButton4Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._tasksButton4Button.TextMargin = 0;
            this._tasksButton4Button.TextOpacity = ((byte)(255));
            this._tasksButton4Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this._tasksButton4Button.TextUseParentText = false;
            this._tasksButton4Button.Trimming = System.Drawing.StringTrimming.Word;
            this._tasksButton4Button.UseVisualStyleBackColor = true;
            this._tasksButton4Button.Click += new System.EventHandler(this._tasksButton4Button_Click);
            // 
            // PagePrevButton
            // 
            this.PagePrevButton.DatabaseKey = "Common.ScrollArrowUp";
            this.PagePrevButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Megascule;
            this.PagePrevButton.Hilighted = false;
            this.PagePrevButton.IdentifierForControl = null;
            this.PagePrevButton.Location = new System.Drawing.Point(1389, 118);
            this.PagePrevButton.Name = "PagePrevButton";
            this.PagePrevButton.SecureLogging = false;
            this.PagePrevButton.Size = new System.Drawing.Size(44, 44);
            this.PagePrevButton.StaticContentControl = true;
            this.PagePrevButton.TabIndex = 74;
            this.PagePrevButton.Text = null;
            this.PagePrevButton.TextAlignLocked = false;
            this.PagePrevButton.TextColorKey = null;
            this.PagePrevButton.TextDatabaseKey = null;
            this.PagePrevButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Megascule;
            this.PagePrevButton.TextMargin = 0;
            this.PagePrevButton.TextOpacity = ((byte)(255));
            this.PagePrevButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.PagePrevButton.TextUseParentText = false;
            this.PagePrevButton.Trimming = System.Drawing.StringTrimming.Word;
            this.PagePrevButton.Click += new System.EventHandler(this.PagePrevButton_Click);
            // 
            // trackBar
            // 
            this.trackBar.BarKey = "FormSelectInputsByGroup.VerticalScrollBar2";
            this.trackBar.DrawBarToLength = true;
            this.trackBar.FireMouseEvents = false;
            this.trackBar.HideKnob = false;
            this.trackBar.IdentifierForControl = null;
            this.trackBar.KnobKey = "FormBorderComposition.VertTrackKnob";
            this.trackBar.LocalizedCoordsLanguage = "";
            this.trackBar.Location = new System.Drawing.Point(1389, 159);
            this.trackBar.Maximum = 100;
            this.trackBar.Minimum = 0;
            this.trackBar.Name = "trackBar";
            this.trackBar.OverlapsPeers = true;
            this.trackBar.PositionTextBackgroundVisible = true;
            this.trackBar.PositionTextBorderVisible = true;
            this.trackBar.Size = new System.Drawing.Size(44, 783);
            this.trackBar.StaticContentControl = true;
            this.trackBar.TabIndex = 75;
            this.trackBar.Value = 1;
            this.trackBar.ValueModified += new System.EventHandler(this.trackBar_ValueModified);
            this.trackBar.Click += new System.EventHandler(this.trackBar_Click);
            // 
            // PageNextButton
            // 
            this.PageNextButton.DatabaseKey = "Common.ScrollArrowDown";
            this.PageNextButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Megascule;
            this.PageNextButton.Hilighted = false;
            this.PageNextButton.IdentifierForControl = null;
            this.PageNextButton.Location = new System.Drawing.Point(1389, 957);
            this.PageNextButton.Name = "PageNextButton";
            this.PageNextButton.SecureLogging = false;
            this.PageNextButton.Size = new System.Drawing.Size(44, 44);
            this.PageNextButton.StaticContentControl = true;
            this.PageNextButton.TabIndex = 76;
            this.PageNextButton.Text = null;
            this.PageNextButton.TextAlignLocked = false;
            this.PageNextButton.TextColorKey = null;
            this.PageNextButton.TextDatabaseKey = null;
            this.PageNextButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Megascule;
            this.PageNextButton.TextMargin = 0;
            this.PageNextButton.TextOpacity = ((byte)(255));
            this.PageNextButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.PageNextButton.TextUseParentText = false;
            this.PageNextButton.Trimming = System.Drawing.StringTrimming.Word;
            this.PageNextButton.Click += new System.EventHandler(this.PageNextButton_Click);
            // 
            // QueueBackgroundImageBox
            // 
            this.QueueBackgroundImageBox.DatabaseKey = "OrderManagement.OrderQueueBackground";
            this.QueueBackgroundImageBox.IdentifierForControl = "OrderManagement.OrderQueueBackground";
            this.QueueBackgroundImageBox.Location = new System.Drawing.Point(108, 182);
            this.QueueBackgroundImageBox.Name = "QueueBackgroundImageBox";
            this.QueueBackgroundImageBox.Size = new System.Drawing.Size(1226, 781);
            this.QueueBackgroundImageBox.StaticContentControl = false;
            this.QueueBackgroundImageBox.TabIndex = 78;
            // 
            // omJobGroupCtrl7
            // 
            this.omJobGroupCtrl7.BackColor = System.Drawing.SystemColors.Control;
            this.omJobGroupCtrl7.BackgroundBitmapKey = "OmJobGroup1.Background.NotSelected";
            this.omJobGroupCtrl7.CustomerIDLabelText = "";
            this.omJobGroupCtrl7.CustomerIDLabelVisible = true;
            this.omJobGroupCtrl7.ErrorDetailsButtonVisible = false;
            this.omJobGroupCtrl7.IdentifierForControl = null;
            this.omJobGroupCtrl7.IsSelected = false;
            this.omJobGroupCtrl7.LabelColorMapKey = "OmJobGroup.TextColor.NotSelected";
            this.omJobGroupCtrl7.LocalizedCoordsLanguage = "";
            this.omJobGroupCtrl7.Location = new System.Drawing.Point(110, 850);
            this.omJobGroupCtrl7.Name = "omJobGroupCtrl7";
            this.omJobGroupCtrl7.OrderDateLabelText = null;
            this.omJobGroupCtrl7.OrderDateLabelVisible = true;
            this.omJobGroupCtrl7.OrderDetailsButtonVisible = false;
            this.omJobGroupCtrl7.OrderIDLabelText = null;
            this.omJobGroupCtrl7.OrderIDLabelVisible = true;
            this.omJobGroupCtrl7.OrderNumberLabelText = "";
            this.omJobGroupCtrl7.OrderNumberLabelVisible = true;
            this.omJobGroupCtrl7.OrderOutput1IconVisible = false;
            this.omJobGroupCtrl7.OrderOutput2IconVisible = false;
            this.omJobGroupCtrl7.OrderOutput3IconVisible = false;
            this.omJobGroupCtrl7.OrderOutput4IconVisible = false;
            this.omJobGroupCtrl7.OrderOutput5IconVisible = false;
            this.omJobGroupCtrl7.OrderOutput6IconVisible = false;
            this.omJobGroupCtrl7.OrderOutput7IconVisible = false;
            this.omJobGroupCtrl7.OrderOutput8IconVisible = false;
            this.omJobGroupCtrl7.OrderOutput9IconVisible = false;
            this.omJobGroupCtrl7.OrderOutputDetailsLabelText = null;
            this.omJobGroupCtrl7.OrderOutputDetailsLabelVisible = true;
            this.omJobGroupCtrl7.OrderStatusLabelTag = null;
            this.omJobGroupCtrl7.OrderStatusLabelVisible = true;
            this.omJobGroupCtrl7.Size = new System.Drawing.Size(1222, 111);
            this.omJobGroupCtrl7.StaticContentControl = true;
            this.omJobGroupCtrl7.TabIndex = 77;
            this.omJobGroupCtrl7.ThumbnailViewerVisible = false;
            this.omJobGroupCtrl7.OmJobGroupTouched += new System.EventHandler(this._omJobGroupCtrl7_Touched);
            this.omJobGroupCtrl7.OmJobGroupDetailsTouched += new System.EventHandler(this._omJobGroupCtrlDetails7_Touched);
            this.omJobGroupCtrl7.OmJobGroupErrorTouched += new System.EventHandler(this._omJobGroupCtrlError7_Touched);
            this.omJobGroupCtrl7.OmJobDelete += new System.EventHandler(this._omJobGroubCtrlDelete);            
            this.omJobGroupCtrl7.OmJobPrivacyChanged += new System.EventHandler(this._omJobGroubCtrlSetPrivacy);
            // 
            // omJobGroupCtrl6
            // 
            this.omJobGroupCtrl6.BackColor = System.Drawing.SystemColors.Control;
            this.omJobGroupCtrl6.BackgroundBitmapKey = "OmJobGroup1.Background.NotSelected";
            this.omJobGroupCtrl6.CustomerIDLabelText = "";
            this.omJobGroupCtrl6.CustomerIDLabelVisible = true;
            this.omJobGroupCtrl6.ErrorDetailsButtonVisible = false;
            this.omJobGroupCtrl6.IdentifierForControl = null;
            this.omJobGroupCtrl6.IsSelected = false;
            this.omJobGroupCtrl6.LabelColorMapKey = "OmJobGroup.TextColor.NotSelected";
            this.omJobGroupCtrl6.LocalizedCoordsLanguage = "";
            this.omJobGroupCtrl6.Location = new System.Drawing.Point(110, 739);
            this.omJobGroupCtrl6.Name = "omJobGroupCtrl6";
            this.omJobGroupCtrl6.OrderDateLabelText = null;
            this.omJobGroupCtrl6.OrderDateLabelVisible = true;
            this.omJobGroupCtrl6.OrderDetailsButtonVisible = false;
            this.omJobGroupCtrl6.OrderIDLabelText = null;
            this.omJobGroupCtrl6.OrderIDLabelVisible = true;
            this.omJobGroupCtrl6.OrderNumberLabelText = "";
            this.omJobGroupCtrl6.OrderNumberLabelVisible = true;
            this.omJobGroupCtrl6.OrderOutput1IconVisible = false;
            this.omJobGroupCtrl6.OrderOutput2IconVisible = false;
            this.omJobGroupCtrl6.OrderOutput3IconVisible = false;
            this.omJobGroupCtrl6.OrderOutput4IconVisible = false;
            this.omJobGroupCtrl6.OrderOutput5IconVisible = false;
            this.omJobGroupCtrl6.OrderOutput6IconVisible = false;
            this.omJobGroupCtrl6.OrderOutput7IconVisible = false;
            this.omJobGroupCtrl6.OrderOutput8IconVisible = false;
            this.omJobGroupCtrl6.OrderOutput9IconVisible = false;
            this.omJobGroupCtrl6.OrderOutputDetailsLabelText = null;
            this.omJobGroupCtrl6.OrderOutputDetailsLabelVisible = true;
            this.omJobGroupCtrl6.OrderStatusLabelTag = null;
            this.omJobGroupCtrl6.OrderStatusLabelVisible = true;
            this.omJobGroupCtrl6.Size = new System.Drawing.Size(1222, 111);
            this.omJobGroupCtrl6.StaticContentControl = true;
            this.omJobGroupCtrl6.TabIndex = 43;
            this.omJobGroupCtrl6.ThumbnailViewerVisible = false;
            this.omJobGroupCtrl6.OmJobGroupTouched += new System.EventHandler(this._omJobGroupCtrl6_Touched);
            this.omJobGroupCtrl6.OmJobGroupDetailsTouched += new System.EventHandler(this._omJobGroupCtrlDetails6_Touched);
            this.omJobGroupCtrl6.OmJobGroupErrorTouched += new System.EventHandler(this._omJobGroupCtrlError6_Touched);
            this.omJobGroupCtrl6.OmJobDelete += new System.EventHandler(this._omJobGroubCtrlDelete);
            this.omJobGroupCtrl6.OmJobPrivacyChanged += new System.EventHandler(this._omJobGroubCtrlSetPrivacy);
            // 
            // omJobGroupCtrl5
            // 
            this.omJobGroupCtrl5.BackColor = System.Drawing.SystemColors.Control;
            this.omJobGroupCtrl5.BackgroundBitmapKey = "OmJobGroup1.Background.NotSelected";
            this.omJobGroupCtrl5.CustomerIDLabelText = "";
            this.omJobGroupCtrl5.CustomerIDLabelVisible = true;
            this.omJobGroupCtrl5.ErrorDetailsButtonVisible = false;
            this.omJobGroupCtrl5.IdentifierForControl = null;
            this.omJobGroupCtrl5.IsSelected = false;
            this.omJobGroupCtrl5.LabelColorMapKey = "OmJobGroup.TextColor.NotSelected";
            this.omJobGroupCtrl5.LocalizedCoordsLanguage = "";
            this.omJobGroupCtrl5.Location = new System.Drawing.Point(110, 628);
            this.omJobGroupCtrl5.Name = "omJobGroupCtrl5";
            this.omJobGroupCtrl5.OrderDateLabelText = null;
            this.omJobGroupCtrl5.OrderDateLabelVisible = true;
            this.omJobGroupCtrl5.OrderDetailsButtonVisible = false;
            this.omJobGroupCtrl5.OrderIDLabelText = null;
            this.omJobGroupCtrl5.OrderIDLabelVisible = true;
            this.omJobGroupCtrl5.OrderNumberLabelText = "";
            this.omJobGroupCtrl5.OrderNumberLabelVisible = true;
            this.omJobGroupCtrl5.OrderOutput1IconVisible = false;
            this.omJobGroupCtrl5.OrderOutput2IconVisible = false;
            this.omJobGroupCtrl5.OrderOutput3IconVisible = false;
            this.omJobGroupCtrl5.OrderOutput4IconVisible = false;
            this.omJobGroupCtrl5.OrderOutput5IconVisible = false;
            this.omJobGroupCtrl5.OrderOutput6IconVisible = false;
            this.omJobGroupCtrl5.OrderOutput7IconVisible = false;
            this.omJobGroupCtrl5.OrderOutput8IconVisible = false;
            this.omJobGroupCtrl5.OrderOutput9IconVisible = false;
            this.omJobGroupCtrl5.OrderOutputDetailsLabelText = null;
            this.omJobGroupCtrl5.OrderOutputDetailsLabelVisible = true;
            this.omJobGroupCtrl5.OrderStatusLabelTag = null;
            this.omJobGroupCtrl5.OrderStatusLabelVisible = true;
            this.omJobGroupCtrl5.Size = new System.Drawing.Size(1222, 111);
            this.omJobGroupCtrl5.StaticContentControl = true;
            this.omJobGroupCtrl5.TabIndex = 42;
            this.omJobGroupCtrl5.ThumbnailViewerVisible = false;
            this.omJobGroupCtrl5.OmJobGroupTouched += new System.EventHandler(this._omJobGroupCtrl5_Touched);
            this.omJobGroupCtrl5.OmJobGroupDetailsTouched += new System.EventHandler(this._omJobGroupCtrlDetails5_Touched);
            this.omJobGroupCtrl5.OmJobGroupErrorTouched += new System.EventHandler(this._omJobGroupCtrlError5_Touched);
            this.omJobGroupCtrl5.OmJobDelete += new System.EventHandler(this._omJobGroubCtrlDelete);
            this.omJobGroupCtrl5.OmJobPrivacyChanged += new System.EventHandler(this._omJobGroubCtrlSetPrivacy);
            // 
            // omJobGroupCtrl4
            // 
            this.omJobGroupCtrl4.BackColor = System.Drawing.SystemColors.Control;
            this.omJobGroupCtrl4.BackgroundBitmapKey = "OmJobGroup1.Background.NotSelected";
            this.omJobGroupCtrl4.CustomerIDLabelText = "";
            this.omJobGroupCtrl4.CustomerIDLabelVisible = true;
            this.omJobGroupCtrl4.ErrorDetailsButtonVisible = false;
            this.omJobGroupCtrl4.IdentifierForControl = null;
            this.omJobGroupCtrl4.IsSelected = false;
            this.omJobGroupCtrl4.LabelColorMapKey = "OmJobGroup.TextColor.NotSelected";
            this.omJobGroupCtrl4.LocalizedCoordsLanguage = "";
            this.omJobGroupCtrl4.Location = new System.Drawing.Point(110, 517);
            this.omJobGroupCtrl4.Name = "omJobGroupCtrl4";
            this.omJobGroupCtrl4.OrderDateLabelText = null;
            this.omJobGroupCtrl4.OrderDateLabelVisible = true;
            this.omJobGroupCtrl4.OrderDetailsButtonVisible = false;
            this.omJobGroupCtrl4.OrderIDLabelText = null;
            this.omJobGroupCtrl4.OrderIDLabelVisible = true;
            this.omJobGroupCtrl4.OrderNumberLabelText = "";
            this.omJobGroupCtrl4.OrderNumberLabelVisible = true;
            this.omJobGroupCtrl4.OrderOutput1IconVisible = false;
            this.omJobGroupCtrl4.OrderOutput2IconVisible = false;
            this.omJobGroupCtrl4.OrderOutput3IconVisible = false;
            this.omJobGroupCtrl4.OrderOutput4IconVisible = false;
            this.omJobGroupCtrl4.OrderOutput5IconVisible = false;
            this.omJobGroupCtrl4.OrderOutput6IconVisible = false;
            this.omJobGroupCtrl4.OrderOutput7IconVisible = false;
            this.omJobGroupCtrl4.OrderOutput8IconVisible = false;
            this.omJobGroupCtrl4.OrderOutput9IconVisible = false;
            this.omJobGroupCtrl4.OrderOutputDetailsLabelText = null;
            this.omJobGroupCtrl4.OrderOutputDetailsLabelVisible = true;
            this.omJobGroupCtrl4.OrderStatusLabelTag = null;
            this.omJobGroupCtrl4.OrderStatusLabelVisible = true;
            this.omJobGroupCtrl4.Size = new System.Drawing.Size(1222, 111);
            this.omJobGroupCtrl4.StaticContentControl = true;
            this.omJobGroupCtrl4.TabIndex = 41;
            this.omJobGroupCtrl4.ThumbnailViewerVisible = false;
            this.omJobGroupCtrl4.OmJobGroupTouched += new System.EventHandler(this._omJobGroupCtrl4_Touched);
            this.omJobGroupCtrl4.OmJobGroupDetailsTouched += new System.EventHandler(this._omJobGroupCtrlDetails4_Touched);
            this.omJobGroupCtrl4.OmJobGroupErrorTouched += new System.EventHandler(this._omJobGroupCtrlError4_Touched);
            this.omJobGroupCtrl4.OmJobDelete += new System.EventHandler(this._omJobGroubCtrlDelete);
            this.omJobGroupCtrl4.OmJobPrivacyChanged += new System.EventHandler(this._omJobGroubCtrlSetPrivacy);
            // 
            // omJobGroupCtrl3
            // 
            this.omJobGroupCtrl3.BackColor = System.Drawing.SystemColors.Control;
            this.omJobGroupCtrl3.BackgroundBitmapKey = "OmJobGroup1.Background.NotSelected";
            this.omJobGroupCtrl3.CustomerIDLabelText = "";
            this.omJobGroupCtrl3.CustomerIDLabelVisible = true;
            this.omJobGroupCtrl3.ErrorDetailsButtonVisible = false;
            this.omJobGroupCtrl3.IdentifierForControl = null;
            this.omJobGroupCtrl3.IsSelected = false;
            this.omJobGroupCtrl3.LabelColorMapKey = "OmJobGroup.TextColor.NotSelected";
            this.omJobGroupCtrl3.LocalizedCoordsLanguage = "";
            this.omJobGroupCtrl3.Location = new System.Drawing.Point(110, 406);
            this.omJobGroupCtrl3.Name = "omJobGroupCtrl3";
            this.omJobGroupCtrl3.OrderDateLabelText = null;
            this.omJobGroupCtrl3.OrderDateLabelVisible = true;
            this.omJobGroupCtrl3.OrderDetailsButtonVisible = false;
            this.omJobGroupCtrl3.OrderIDLabelText = null;
            this.omJobGroupCtrl3.OrderIDLabelVisible = true;
            this.omJobGroupCtrl3.OrderNumberLabelText = "";
            this.omJobGroupCtrl3.OrderNumberLabelVisible = true;
            this.omJobGroupCtrl3.OrderOutput1IconVisible = false;
            this.omJobGroupCtrl3.OrderOutput2IconVisible = false;
            this.omJobGroupCtrl3.OrderOutput3IconVisible = false;
            this.omJobGroupCtrl3.OrderOutput4IconVisible = false;
            this.omJobGroupCtrl3.OrderOutput5IconVisible = false;
            this.omJobGroupCtrl3.OrderOutput6IconVisible = false;
            this.omJobGroupCtrl3.OrderOutput7IconVisible = false;
            this.omJobGroupCtrl3.OrderOutput8IconVisible = false;
            this.omJobGroupCtrl3.OrderOutput9IconVisible = false;
            this.omJobGroupCtrl3.OrderOutputDetailsLabelText = null;
            this.omJobGroupCtrl3.OrderOutputDetailsLabelVisible = true;
            this.omJobGroupCtrl3.OrderStatusLabelTag = null;
            this.omJobGroupCtrl3.OrderStatusLabelVisible = true;
            this.omJobGroupCtrl3.Size = new System.Drawing.Size(1222, 111);
            this.omJobGroupCtrl3.StaticContentControl = true;
            this.omJobGroupCtrl3.TabIndex = 40;
            this.omJobGroupCtrl3.ThumbnailViewerVisible = false;
            this.omJobGroupCtrl3.OmJobGroupTouched += new System.EventHandler(this._omJobGroupCtrl3_Touched);
            this.omJobGroupCtrl3.OmJobGroupDetailsTouched += new System.EventHandler(this._omJobGroupCtrlDetails3_Touched);
            this.omJobGroupCtrl3.OmJobGroupErrorTouched += new System.EventHandler(this._omJobGroupCtrlError3_Touched);
            this.omJobGroupCtrl3.OmJobDelete += new System.EventHandler(this._omJobGroubCtrlDelete);
            this.omJobGroupCtrl3.OmJobPrivacyChanged += new System.EventHandler(this._omJobGroubCtrlSetPrivacy);
            // 
            // omJobGroupCtrl2
            // 
            this.omJobGroupCtrl2.BackColor = System.Drawing.SystemColors.Control;
            this.omJobGroupCtrl2.BackgroundBitmapKey = "OmJobGroup1.Background.NotSelected";
            this.omJobGroupCtrl2.CustomerIDLabelText = "";
            this.omJobGroupCtrl2.CustomerIDLabelVisible = true;
            this.omJobGroupCtrl2.ErrorDetailsButtonVisible = false;
            this.omJobGroupCtrl2.IdentifierForControl = null;
            this.omJobGroupCtrl2.IsSelected = false;
            this.omJobGroupCtrl2.LabelColorMapKey = "OmJobGroup.TextColor.NotSelected";
            this.omJobGroupCtrl2.LocalizedCoordsLanguage = "";
            this.omJobGroupCtrl2.Location = new System.Drawing.Point(110, 295);
            this.omJobGroupCtrl2.Name = "omJobGroupCtrl2";
            this.omJobGroupCtrl2.OrderDateLabelText = null;
            this.omJobGroupCtrl2.OrderDateLabelVisible = true;
            this.omJobGroupCtrl2.OrderDetailsButtonVisible = false;
            this.omJobGroupCtrl2.OrderIDLabelText = null;
            this.omJobGroupCtrl2.OrderIDLabelVisible = true;
            this.omJobGroupCtrl2.OrderNumberLabelText = "";
            this.omJobGroupCtrl2.OrderNumberLabelVisible = true;
            this.omJobGroupCtrl2.OrderOutput1IconVisible = false;
            this.omJobGroupCtrl2.OrderOutput2IconVisible = false;
            this.omJobGroupCtrl2.OrderOutput3IconVisible = false;
            this.omJobGroupCtrl2.OrderOutput4IconVisible = false;
            this.omJobGroupCtrl2.OrderOutput5IconVisible = false;
            this.omJobGroupCtrl2.OrderOutput6IconVisible = false;
            this.omJobGroupCtrl2.OrderOutput7IconVisible = false;
            this.omJobGroupCtrl2.OrderOutput8IconVisible = false;
            this.omJobGroupCtrl2.OrderOutput9IconVisible = false;
            this.omJobGroupCtrl2.OrderOutputDetailsLabelText = null;
            this.omJobGroupCtrl2.OrderOutputDetailsLabelVisible = true;
            this.omJobGroupCtrl2.OrderStatusLabelTag = null;
            this.omJobGroupCtrl2.OrderStatusLabelVisible = true;
            this.omJobGroupCtrl2.Size = new System.Drawing.Size(1222, 111);
            this.omJobGroupCtrl2.StaticContentControl = true;
            this.omJobGroupCtrl2.TabIndex = 39;
            this.omJobGroupCtrl2.ThumbnailViewerVisible = false;
            this.omJobGroupCtrl2.OmJobGroupTouched += new System.EventHandler(this._omJobGroupCtrl2_Touched);
            this.omJobGroupCtrl2.OmJobGroupDetailsTouched += new System.EventHandler(this._omJobGroupCtrlDetails2_Touched);
            this.omJobGroupCtrl2.OmJobGroupErrorTouched += new System.EventHandler(this._omJobGroupCtrlError2_Touched);
            this.omJobGroupCtrl2.OmJobDelete += new System.EventHandler(this._omJobGroubCtrlDelete);
            this.omJobGroupCtrl2.OmJobPrivacyChanged += new System.EventHandler(this._omJobGroubCtrlSetPrivacy);
            // 
            // omJobGroupCtrl1
            // 
            this.omJobGroupCtrl1.BackColor = System.Drawing.SystemColors.Control;
            this.omJobGroupCtrl1.BackgroundBitmapKey = "OmJobGroup1.Background.NotSelected";
            this.omJobGroupCtrl1.CustomerIDLabelText = "";
            this.omJobGroupCtrl1.CustomerIDLabelVisible = true;
            this.omJobGroupCtrl1.ErrorDetailsButtonVisible = false;
            this.omJobGroupCtrl1.IdentifierForControl = null;
            this.omJobGroupCtrl1.IsSelected = false;
            this.omJobGroupCtrl1.LabelColorMapKey = "OmJobGroup.TextColor.NotSelected";
            this.omJobGroupCtrl1.LocalizedCoordsLanguage = "";
            this.omJobGroupCtrl1.Location = new System.Drawing.Point(110, 185);
            this.omJobGroupCtrl1.Name = "omJobGroupCtrl1";
            this.omJobGroupCtrl1.OrderDateLabelText = null;
            this.omJobGroupCtrl1.OrderDateLabelVisible = true;
            this.omJobGroupCtrl1.OrderDetailsButtonVisible = false;
            this.omJobGroupCtrl1.OrderIDLabelText = null;
            this.omJobGroupCtrl1.OrderIDLabelVisible = true;
            this.omJobGroupCtrl1.OrderNumberLabelText = "";
            this.omJobGroupCtrl1.OrderNumberLabelVisible = true;
            this.omJobGroupCtrl1.OrderOutput1IconVisible = false;
            this.omJobGroupCtrl1.OrderOutput2IconVisible = false;
            this.omJobGroupCtrl1.OrderOutput3IconVisible = false;
            this.omJobGroupCtrl1.OrderOutput4IconVisible = false;
            this.omJobGroupCtrl1.OrderOutput5IconVisible = false;
            this.omJobGroupCtrl1.OrderOutput6IconVisible = false;
            this.omJobGroupCtrl1.OrderOutput7IconVisible = false;
            this.omJobGroupCtrl1.OrderOutput8IconVisible = false;
            this.omJobGroupCtrl1.OrderOutput9IconVisible = false;
            this.omJobGroupCtrl1.OrderOutputDetailsLabelText = null;
            this.omJobGroupCtrl1.OrderOutputDetailsLabelVisible = true;
            this.omJobGroupCtrl1.OrderStatusLabelTag = null;
            this.omJobGroupCtrl1.OrderStatusLabelVisible = true;
            this.omJobGroupCtrl1.Size = new System.Drawing.Size(1222, 111);
            this.omJobGroupCtrl1.StaticContentControl = true;
            this.omJobGroupCtrl1.TabIndex = 38;
            this.omJobGroupCtrl1.ThumbnailViewerVisible = false;
            this.omJobGroupCtrl1.OmJobGroupTouched += new System.EventHandler(this._omJobGroupCtrl1_Touched);
            this.omJobGroupCtrl1.OmJobGroupDetailsTouched += new System.EventHandler(this._omJobGroupCtrlDetails1_Touched);
            this.omJobGroupCtrl1.OmJobGroupErrorTouched += new System.EventHandler(this._omJobGroupCtrlError1_Touched);
            this.omJobGroupCtrl1.OmJobDelete += new System.EventHandler(this._omJobGroubCtrlDelete);
            this.omJobGroupCtrl1.OmJobPrivacyChanged += new System.EventHandler(this._omJobGroubCtrlSetPrivacy);
            // 
            // FormOmOrderQueueBaseXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.omJobGroupCtrl7);
            this.Controls.Add(this._queueListColumn5Label);
            this.Controls.Add(this._queueListColumn4Label);
            this.Controls.Add(this._queueListColumn3Label);
            this.Controls.Add(this._queueListColumn2Label);
            this.Controls.Add(this._queueListColumn1Label);
            this.Controls.Add(this.omJobGroupCtrl6);
            this.Controls.Add(this.omJobGroupCtrl5);
            this.Controls.Add(this.omJobGroupCtrl4);
            this.Controls.Add(this.omJobGroupCtrl3);
            this.Controls.Add(this.omJobGroupCtrl2);
            this.Controls.Add(this.omJobGroupCtrl1);
            this.Controls.Add(this.QueueBackgroundImageBox);
            this.Controls.Add(this.PageNextButton);
            this.Controls.Add(this.trackBar);
            this.Controls.Add(this.PagePrevButton);
            this.Controls.Add(this._tasksButton4Button);
            this.Controls.Add(this._tasksButton3Button);
            this.Controls.Add(this._tasksButton2Button);
            this.Controls.Add(this._tasksButton1Button);
            this.Controls.Add(this._deselectAll_Button);
            this.Controls.Add(this._selectAll_button);
            this.Controls.Add(this._horizLine_imageBox);
            this.Controls.Add(this._ordersRangeLabel);
            this.Controls.Add(this._tasksHeadingLabel);
            this.Controls.Add(this._ordersSelectedLabel);
            this.Controls.Add(this._queueListBox);
            this.Name = this.Text;
            this.ShowInTaskbar = false;
            this.Text = "FormOmOrderQueueBaseXL";
            this.Controls.SetChildIndex(this._queueListBox, 0);
            this.Controls.SetChildIndex(this._ordersSelectedLabel, 0);
            this.Controls.SetChildIndex(this._tasksHeadingLabel, 0);
            this.Controls.SetChildIndex(this._ordersRangeLabel, 0);
            this.Controls.SetChildIndex(this._horizLine_imageBox, 0);
            this.Controls.SetChildIndex(this._selectAll_button, 0);
            this.Controls.SetChildIndex(this._deselectAll_Button, 0);
            this.Controls.SetChildIndex(this._tasksButton1Button, 0);
            this.Controls.SetChildIndex(this._tasksButton2Button, 0);
            this.Controls.SetChildIndex(this._tasksButton3Button, 0);
            this.Controls.SetChildIndex(this._tasksButton4Button, 0);
            this.Controls.SetChildIndex(this.PagePrevButton, 0);
            this.Controls.SetChildIndex(this.trackBar, 0);
            this.Controls.SetChildIndex(this.PageNextButton, 0);
            this.Controls.SetChildIndex(this.QueueBackgroundImageBox, 0);
            this.Controls.SetChildIndex(this.omJobGroupCtrl1, 0);
            this.Controls.SetChildIndex(this.omJobGroupCtrl2, 0);
            this.Controls.SetChildIndex(this.omJobGroupCtrl3, 0);
            this.Controls.SetChildIndex(this.omJobGroupCtrl4, 0);
            this.Controls.SetChildIndex(this.omJobGroupCtrl5, 0);
            this.Controls.SetChildIndex(this.omJobGroupCtrl6, 0);
            this.Controls.SetChildIndex(this._queueListColumn1Label, 0);
            this.Controls.SetChildIndex(this._queueListColumn2Label, 0);
            this.Controls.SetChildIndex(this._queueListColumn3Label, 0);
            this.Controls.SetChildIndex(this._queueListColumn4Label, 0);
            this.Controls.SetChildIndex(this._queueListColumn5Label, 0);
            this.Controls.SetChildIndex(this.omJobGroupCtrl7, 0);            
            this.ResumeLayout(false);

		}
		#endregion

#pragma warning restore 1591
	}
}
