namespace Velneto.PM.Views.OrderManagement
{
	partial class OmJobGroupCtrl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._customerIDLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this._orderStatusLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this._orderDateLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this._orderDetailsButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this._errorDetailsButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this._thumbnailViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
			this._orderOutputDetailsLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this._orderOutput1Icon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this._orderOutput2Icon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this._orderOutput3Icon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this._orderIDLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this._orderNumberLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this._background = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this._orderOutput4Icon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this._orderOutput5Icon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this._orderOutput6Icon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this._orderOutput7Icon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this._orderOutput8Icon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.SuspendLayout();
			// 
			// _customerIDLabel
			// 
			this._customerIDLabel.DatabaseKey = "";
			this._customerIDLabel.Font = new System.Drawing.Font("Arial", 10F);
			this._customerIDLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OrderManagement;
			this._customerIDLabel.ForeColor = System.Drawing.Color.White;
			this._customerIDLabel.IdentifierForControl = null;
			this._customerIDLabel.Location = new System.Drawing.Point(180, 4);
			this._customerIDLabel.Name = "_customerIDLabel";
			this._customerIDLabel.Size = new System.Drawing.Size(128, 36);
			this._customerIDLabel.StaticContentControl = true;
			this._customerIDLabel.TabIndex = 0;
			this._customerIDLabel.Text = "_customerIDLabel";
			this._customerIDLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._customerIDLabel.TextAlignLocked = false;
			this._customerIDLabel.TextColorKey = "OmJobGroup.TextColor.NotSelected";
			this._customerIDLabel.TextDatabaseKey = "";
			this._customerIDLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OrderManagement;
			this._customerIDLabel.TextMargin = 0;
			this._customerIDLabel.TextOpacity = 255;
			this._customerIDLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this._customerIDLabel.TextUseParentText = true;
			this._customerIDLabel.Trimming = System.Drawing.StringTrimming.Word;
			this._customerIDLabel.Click += new System.EventHandler(this._someControl_Click);
			// 
			// _orderStatusLabel
			// 
			this._orderStatusLabel.DatabaseKey = null;
			this._orderStatusLabel.Font = new System.Drawing.Font("Arial", 10F);
			this._orderStatusLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OrderManagement;
			this._orderStatusLabel.ForeColor = System.Drawing.Color.White;
			this._orderStatusLabel.IdentifierForControl = null;
			this._orderStatusLabel.Location = new System.Drawing.Point(320, 4);
			this._orderStatusLabel.Name = "_orderStatusLabel";
			this._orderStatusLabel.Size = new System.Drawing.Size(83, 30);
			this._orderStatusLabel.StaticContentControl = true;
			this._orderStatusLabel.TabIndex = 3;
			this._orderStatusLabel.Text = "_orderStatus";
			this._orderStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._orderStatusLabel.TextAlignLocked = false;
			this._orderStatusLabel.TextColorKey = "OmJobGroup.TextColor.NotSelected";
			this._orderStatusLabel.TextDatabaseKey = null;
			this._orderStatusLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OrderManagement;
			this._orderStatusLabel.TextMargin = 0;
			this._orderStatusLabel.TextOpacity = 255;
			this._orderStatusLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this._orderStatusLabel.TextUseParentText = true;
			this._orderStatusLabel.Trimming = System.Drawing.StringTrimming.Word;
			this._orderStatusLabel.Click += new System.EventHandler(this._someControl_Click);
			// 
			// _orderDateLabel
			// 
			this._orderDateLabel.DatabaseKey = null;
			this._orderDateLabel.Font = new System.Drawing.Font("Arial", 10F);
			this._orderDateLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OrderManagement;
			this._orderDateLabel.ForeColor = System.Drawing.Color.White;
			this._orderDateLabel.IdentifierForControl = null;
			this._orderDateLabel.Location = new System.Drawing.Point(478, 8);
			this._orderDateLabel.Name = "_orderDateLabel";
			this._orderDateLabel.Size = new System.Drawing.Size(96, 64);
			this._orderDateLabel.StaticContentControl = true;
			this._orderDateLabel.TabIndex = 4;
			this._orderDateLabel.Text = "_orderDate";
			this._orderDateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._orderDateLabel.TextAlignLocked = false;
			this._orderDateLabel.TextColorKey = "OmJobGroup.TextColor.NotSelected";
			this._orderDateLabel.TextDatabaseKey = null;
			this._orderDateLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OrderManagement;
			this._orderDateLabel.TextMargin = 0;
			this._orderDateLabel.TextOpacity = 255;
			this._orderDateLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this._orderDateLabel.TextUseParentText = true;
			this._orderDateLabel.Trimming = System.Drawing.StringTrimming.Word;
			this._orderDateLabel.Click += new System.EventHandler(this._someControl_Click);
			// 
			// _orderDetailsButton
			// 
			this._orderDetailsButton.DatabaseKey = "OmJobGroup.OrderDetails";
			this._orderDetailsButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this._orderDetailsButton.Hilighted = false;
			this._orderDetailsButton.IdentifierForControl = null;
			this._orderDetailsButton.Location = new System.Drawing.Point(8, 8);
			this._orderDetailsButton.Name = "_orderDetailsButton";
			this._orderDetailsButton.SecureLogging = false;
			this._orderDetailsButton.Size = new System.Drawing.Size(66, 66);
			this._orderDetailsButton.StaticContentControl = true;
			this._orderDetailsButton.TabIndex = 5;
			this._orderDetailsButton.Text = null;
			this._orderDetailsButton.TextAlignLocked = false;
			this._orderDetailsButton.TextColorKey = null;
			this._orderDetailsButton.TextDatabaseKey = null;
			this._orderDetailsButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this._orderDetailsButton.TextMargin = 0;
			this._orderDetailsButton.TextOpacity = 255;
			this._orderDetailsButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this._orderDetailsButton.TextUseParentText = false;
			this._orderDetailsButton.Trimming = System.Drawing.StringTrimming.Word;
			this._orderDetailsButton.Click += new System.EventHandler(this._orderDetailsButton_Click);
			// 
			// _errorDetailsButton
			// 
			this._errorDetailsButton.DatabaseKey = "OmJobGroup.OrderError";
			this._errorDetailsButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this._errorDetailsButton.Hilighted = false;
			this._errorDetailsButton.IdentifierForControl = null;
			this._errorDetailsButton.Location = new System.Drawing.Point(407, 8);
			this._errorDetailsButton.Name = "_errorDetailsButton";
			this._errorDetailsButton.SecureLogging = false;
			this._errorDetailsButton.Size = new System.Drawing.Size(66, 66);
			this._errorDetailsButton.StaticContentControl = true;
			this._errorDetailsButton.TabIndex = 7;
			this._errorDetailsButton.Text = null;
			this._errorDetailsButton.TextAlignLocked = false;
			this._errorDetailsButton.TextColorKey = null;
			this._errorDetailsButton.TextDatabaseKey = null;
			this._errorDetailsButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
			this._errorDetailsButton.TextMargin = 0;
			this._errorDetailsButton.TextOpacity = 255;
			this._errorDetailsButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this._errorDetailsButton.TextUseParentText = false;
			this._errorDetailsButton.Trimming = System.Drawing.StringTrimming.Word;
			this._errorDetailsButton.Click += new System.EventHandler(this._errorDetailsButton_Click);
			// 
			// _thumbnailViewer
			// 
			this._thumbnailViewer.BackColor = System.Drawing.Color.LightGray;
			this._thumbnailViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._thumbnailViewer.ForeColor = System.Drawing.Color.LightGray;
			this._thumbnailViewer.Location = new System.Drawing.Point(117, 8);
			this._thumbnailViewer.Name = "_thumbnailViewer";
			this._thumbnailViewer.Size = new System.Drawing.Size(60, 60);
			this._thumbnailViewer.TabIndex = 8;
			this._thumbnailViewer.Click += new System.EventHandler(this._someControl_Click);
			// 
			// _orderOutputDetailsLabel
			// 
			this._orderOutputDetailsLabel.DatabaseKey = null;
			this._orderOutputDetailsLabel.Font = new System.Drawing.Font("Arial", 10F);
			this._orderOutputDetailsLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OrderManagement;
			this._orderOutputDetailsLabel.ForeColor = System.Drawing.Color.White;
			this._orderOutputDetailsLabel.IdentifierForControl = null;
			this._orderOutputDetailsLabel.Location = new System.Drawing.Point(609, 8);
			this._orderOutputDetailsLabel.Name = "_orderOutputDetailsLabel";
			this._orderOutputDetailsLabel.Size = new System.Drawing.Size(160, 39);
			this._orderOutputDetailsLabel.StaticContentControl = true;
			this._orderOutputDetailsLabel.TabIndex = 16;
			this._orderOutputDetailsLabel.Text = "_orderOutputDetailsLabel";
			this._orderOutputDetailsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this._orderOutputDetailsLabel.TextAlignLocked = false;
			this._orderOutputDetailsLabel.TextColorKey = "OmJobGroup.TextColor.NotSelected";
			this._orderOutputDetailsLabel.TextDatabaseKey = null;
			this._orderOutputDetailsLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OrderManagement;
			this._orderOutputDetailsLabel.TextMargin = 0;
			this._orderOutputDetailsLabel.TextOpacity = 255;
			this._orderOutputDetailsLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this._orderOutputDetailsLabel.TextUseParentText = true;
			this._orderOutputDetailsLabel.Trimming = System.Drawing.StringTrimming.Word;
			this._orderOutputDetailsLabel.Click += new System.EventHandler(this._someControl_Click);
			// 
			// _orderOutput1Icon
			// 
			this._orderOutput1Icon.DatabaseKey = "OmJobGroup.OutputIcon.Thermal";
			this._orderOutput1Icon.IdentifierForControl = "OmJobGroup.OutputIcon.Thermal";
			this._orderOutput1Icon.Location = new System.Drawing.Point(606, 49);
			this._orderOutput1Icon.Name = "_orderOutput1Icon";
			this._orderOutput1Icon.Size = new System.Drawing.Size(20, 20);
			this._orderOutput1Icon.StaticContentControl = false;
			this._orderOutput1Icon.TabIndex = 9;
			// 
			// _orderOutput2Icon
			// 
			this._orderOutput2Icon.DatabaseKey = "OmJobGroup.OutputIcon.Lab";
			this._orderOutput2Icon.IdentifierForControl = "OmJobGroup.OutputIcon.Lab";
			this._orderOutput2Icon.Location = new System.Drawing.Point(629, 49);
			this._orderOutput2Icon.Name = "_orderOutput2Icon";
			this._orderOutput2Icon.Size = new System.Drawing.Size(20, 20);
			this._orderOutput2Icon.StaticContentControl = false;
			this._orderOutput2Icon.TabIndex = 11;
			// 
			// _orderOutput3Icon
			// 
			this._orderOutput3Icon.DatabaseKey = "OmJobGroup.OutputIcon.CD";
			this._orderOutput3Icon.IdentifierForControl = "OmJobGroup.OutputIcon.CD";
			this._orderOutput3Icon.Location = new System.Drawing.Point(652, 49);
			this._orderOutput3Icon.Name = "_orderOutput3Icon";
			this._orderOutput3Icon.Size = new System.Drawing.Size(20, 20);
			this._orderOutput3Icon.StaticContentControl = false;
			this._orderOutput3Icon.TabIndex = 15;
			// 
			// _orderIDLabel
			// 
			this._orderIDLabel.DatabaseKey = null;
			this._orderIDLabel.Font = new System.Drawing.Font("Arial", 10F);
			this._orderIDLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OrderManagement;
			this._orderIDLabel.ForeColor = System.Drawing.Color.White;
			this._orderIDLabel.IdentifierForControl = null;
			this._orderIDLabel.Location = new System.Drawing.Point(320, 44);
			this._orderIDLabel.Name = "_orderIDLabel";
			this._orderIDLabel.Size = new System.Drawing.Size(83, 30);
			this._orderIDLabel.StaticContentControl = true;
			this._orderIDLabel.TabIndex = 13;
			this._orderIDLabel.Text = "_orderIDLabel";
			this._orderIDLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._orderIDLabel.TextAlignLocked = false;
			this._orderIDLabel.TextColorKey = "OmJobGroup.TextColor.NotSelected";
			this._orderIDLabel.TextDatabaseKey = null;
			this._orderIDLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OrderManagement;
			this._orderIDLabel.TextMargin = 0;
			this._orderIDLabel.TextOpacity = 255;
			this._orderIDLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this._orderIDLabel.TextUseParentText = true;
			this._orderIDLabel.Trimming = System.Drawing.StringTrimming.Word;
			this._orderIDLabel.Click += new System.EventHandler(this._someControl_Click);
			// 
			// _orderNumberLabel
			// 
			this._orderNumberLabel.DatabaseKey = "";
			this._orderNumberLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._orderNumberLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.OrderManagement;
			this._orderNumberLabel.ForeColor = System.Drawing.Color.LightGray;
			this._orderNumberLabel.IdentifierForControl = null;
			this._orderNumberLabel.Location = new System.Drawing.Point(180, 45);
			this._orderNumberLabel.Name = "_orderNumberLabel";
			this._orderNumberLabel.Size = new System.Drawing.Size(128, 30);
			this._orderNumberLabel.StaticContentControl = true;
			this._orderNumberLabel.TabIndex = 14;
			this._orderNumberLabel.Text = "_orderNumberLabel";
			this._orderNumberLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this._orderNumberLabel.TextAlignLocked = false;
			this._orderNumberLabel.TextColorKey = "OmJobGroup.TextColor.NotSelected";
			this._orderNumberLabel.TextDatabaseKey = "";
			this._orderNumberLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.OrderManagement;
			this._orderNumberLabel.TextMargin = 0;
			this._orderNumberLabel.TextOpacity = 255;
			this._orderNumberLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this._orderNumberLabel.TextUseParentText = true;
			this._orderNumberLabel.Trimming = System.Drawing.StringTrimming.Word;
			this._orderNumberLabel.Click += new System.EventHandler(this._someControl_Click);
			// 
			// _background
			// 
			this._background.BackColor = System.Drawing.SystemColors.Control;
			this._background.DatabaseKey = "OmJobGroup1.Background.NotSelected";
			this._background.Dock = System.Windows.Forms.DockStyle.Fill;
			this._background.IdentifierForControl = "OmJobGroup1.Background.NotSelected";
			this._background.Location = new System.Drawing.Point(0, 0);
			this._background.Name = "_background";
			this._background.Size = new System.Drawing.Size(777, 82);
			this._background.StaticContentControl = false;
			this._background.TabIndex = 17;
			this._background.Click += new System.EventHandler(this._someControl_Click);
			// 
			// _orderOutput4Icon
			// 
			this._orderOutput4Icon.DatabaseKey = "OmJobGroup.OutputIcon.Floppy";
			this._orderOutput4Icon.IdentifierForControl = "OmJobGroup.OutputIcon.Floppy";
			this._orderOutput4Icon.Location = new System.Drawing.Point(583, 49);
			this._orderOutput4Icon.Name = "_orderOutput4Icon";
			this._orderOutput4Icon.Size = new System.Drawing.Size(20, 20);
			this._orderOutput4Icon.StaticContentControl = false;
			this._orderOutput4Icon.TabIndex = 18;
			// 
			// _orderOutput5Icon
			// 
			this._orderOutput5Icon.DatabaseKey = "OmJobGroup.OutputIcon.HD";
			this._orderOutput5Icon.IdentifierForControl = "OmJobGroup.OutputIcon.HD";
			this._orderOutput5Icon.Location = new System.Drawing.Point(675, 49);
			this._orderOutput5Icon.Name = "_orderOutput5Icon";
			this._orderOutput5Icon.Size = new System.Drawing.Size(20, 20);
			this._orderOutput5Icon.StaticContentControl = false;
			this._orderOutput5Icon.TabIndex = 19;
			// 
			// _orderOutput6Icon
			// 
			this._orderOutput6Icon.DatabaseKey = "OmJobGroup.OutputIcon.DVD";
			this._orderOutput6Icon.IdentifierForControl = "OmJobGroup.OutputIcon.DVD";
			this._orderOutput6Icon.Location = new System.Drawing.Point(699, 49);
			this._orderOutput6Icon.Name = "_orderOutput6Icon";
			this._orderOutput6Icon.Size = new System.Drawing.Size(20, 20);
			this._orderOutput6Icon.StaticContentControl = false;
			this._orderOutput6Icon.TabIndex = 20;
			// 
			// _orderOutput7Icon
			// 
			this._orderOutput7Icon.DatabaseKey = "OmJobGroup.OutputIcon.APEX";
			this._orderOutput7Icon.IdentifierForControl = "OmJobGroup.OutputIcon.APEX";
			this._orderOutput7Icon.Location = new System.Drawing.Point(723, 49);
			this._orderOutput7Icon.Name = "_orderOutput7Icon";
			this._orderOutput7Icon.Size = new System.Drawing.Size(20, 20);
			this._orderOutput7Icon.StaticContentControl = false;
			this._orderOutput7Icon.TabIndex = 21;
			// 
			// _orderOutput8Icon
			// 
			this._orderOutput8Icon.DatabaseKey = "OmJobGroup.OutputIcon.Hub";
			this._orderOutput8Icon.IdentifierForControl = "OmJobGroup.OutputIcon.Hub";
			this._orderOutput8Icon.Location = new System.Drawing.Point(746, 49);
			this._orderOutput8Icon.Name = "_orderOutput8Icon";
			this._orderOutput8Icon.Size = new System.Drawing.Size(20, 20);
			this._orderOutput8Icon.StaticContentControl = false;
			this._orderOutput8Icon.TabIndex = 22;
			// 
			// OmJobGroupCtrl
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this._orderOutput8Icon);
			this.Controls.Add(this._orderOutput7Icon);
			this.Controls.Add(this._orderOutput6Icon);
			this.Controls.Add(this._orderOutput5Icon);
			this.Controls.Add(this._customerIDLabel);
			this.Controls.Add(this._orderDateLabel);
			this.Controls.Add(this._orderOutput4Icon);
			this.Controls.Add(this._orderNumberLabel);
			this.Controls.Add(this._orderIDLabel);
			this.Controls.Add(this._orderOutput3Icon);
			this.Controls.Add(this._orderOutput2Icon);
			this.Controls.Add(this._orderOutput1Icon);
			this.Controls.Add(this._orderOutputDetailsLabel);
			this.Controls.Add(this._thumbnailViewer);
			this.Controls.Add(this._errorDetailsButton);
			this.Controls.Add(this._orderDetailsButton);
			this.Controls.Add(this._orderStatusLabel);
			this.Controls.Add(this._background);
			this.Name = "OmJobGroupCtrl";
			this.Size = new System.Drawing.Size(777, 82);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
