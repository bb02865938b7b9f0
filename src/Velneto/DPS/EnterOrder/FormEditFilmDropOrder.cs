/*
 * Edits a customer's first name, last name, phone and email, plus the order's on/off settings, all
 * held by the controller. Each text edit is written straight into the controller, and Save is
 * enabled from the controller's ChangeMade flag. RefreshView builds one scroll-box row per
 * settings list: a header, then a toggle button and a label for each setting. Both controls are
 * tagged from the setting's OtherName, so RefreshCheckboxes can find them again by tag. A toggle
 * click passes its tag to the controller, re-syncs every toggle and label, and puts focus back on
 * the text box held in _lastTextBox.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.AppObjects;

namespace Velneto.DPS.EnterOrder
{
	public class FormEditFilmDropOrder : FormGenericOrderSettings, IKioskLanguageChangeHandler
	{
		#region IController
		// ReSharper disable once InconsistentNaming
		public new interface IController : FormGenericOrderSettings.IController
		{
			/// <summary>
			/// Each text box's TextChanged handler writes into the matching property below.
			/// </summary>
			String FirstName { get; set; }
			String LastName { get; set; }
			String PhoneNumber { get; set; }
			String EmailAddress { get; set; }
			bool ChangeMade { get;}
		}
		#endregion

		public FormEditFilmDropOrder(ViewSettings viewSettings): base(viewSettings)
		{
			InitializeComponent();

			// Reset Localized text/images
			btnSave.DatabaseKey = "CommonAdminForm.btnSave";
			lblSave.DatabaseKey = "FormEnterOrder.lblStart";
			// Starts on the first name box, so a toggle click has a focus target even before any
			// text box has been entered.
			_lastTextBox = txtFirstName;
			// Limit paths here to only allow Attendant or Kiosk to use the page
			m_task = Velneto.DPS.ManageOrders.DPSTask.UserLogOn;

			// Adjust for missing radio buttons
			var offset = 247 - smoothScrollBox1.Location.Y;
			// Shifts both labels and the scroll box down so the box top lands at Y 247. For
			// example, if the box starts at Y 200, offset is 47, and the height shrinks by 47 + 19
			// = 66, leaving the bottom 19 pixels higher than before.
			lblSettings.Location = new System.Drawing.Point(lblSettings.Location.X, lblSettings.Location.Y + offset);
			lblOptions.Location = new System.Drawing.Point(lblOptions.Location.X, lblOptions.Location.Y + offset);
			smoothScrollBox1.Height = smoothScrollBox1.Height - (offset + 19);
			smoothScrollBox1.Location = new System.Drawing.Point(smoothScrollBox1.Location.X, smoothScrollBox1.Location.Y + offset);
		}

		/// <summary>
		/// Casts the base Controller with as, so this is null when the controller does not
		/// implement this form's IController.
		/// </summary>
		private IController MyController { get { return Controller as IController; } }

		#region  Event Handlers
		
		/// <summary>
		/// After each keystroke the field is pushed to the controller and Save is re-enabled or
		/// disabled from ChangeMade.
		/// </summary>
		private void txtFirstName_TextChanged(object sender, EventArgs e)
		{
			MyController.FirstName = txtFirstName.Text;
			btnSave.Enabled = MyController.ChangeMade;
		}
		private void txtLastName_TextChanged(object sender, EventArgs e)
		{
			MyController.LastName = txtLastName.Text;
			btnSave.Enabled = MyController.ChangeMade;
		}
		private void txtPhone1_TextChanged(object sender, EventArgs e)
		{
			MyController.PhoneNumber = txtPhone1.Text;
			btnSave.Enabled = MyController.ChangeMade;
		}
		private void txtEmail_TextChanged(object sender, EventArgs e)
		{
			MyController.EmailAddress = txtEmail.Text;
			btnSave.Enabled = MyController.ChangeMade;
		}

		protected override void RefreshView()
		{
			try
			{
				// Cleared first so that repeated refreshes do not stack duplicate rows.
				smoothScrollBox1.RemoveAllRows();

				var settingsList = MyController.SettingsList;

				for (var i = 0; i < settingsList.Count; i++)
				{
					var list = settingsList[i];
					if (list != null)
					{
						// A null list adds no row, so its index i is never passed to AddControls.
						// Entries that are not Setting are likewise skipped.
						var controlList = new System.Collections.ArrayList();

						// Set header
						var tl = new TransparentLabel {Size = new System.Drawing.Size(227, 40), FontCategory = TextCategory.Body2, TextAlign = System.Drawing.ContentAlignment.MiddleLeft, DatabaseKey = list.Header};
						controlList.Add(tl);

						for (var j = 0; j < list.Settings.Count; j++)
						{
							var setting = list.Settings[j] as Setting;
							if (setting != null)
							{
								// Add button
								var ip = new ImageToggleButton { Size = new System.Drawing.Size(40,40), DatabaseKey = "CommonAdminForm.RadioButton", Checked = setting.Checked, Enabled = setting.Enabled, Tag = setting.OtherName, TabStop = false };
								// The toggle's Tag is the setting's OtherName, which
								// checkbox_Click sends to the controller and RefreshCheckboxes
								// searches for.
								ip.Click += checkbox_Click;
								controlList.Add(ip);

								// Add label
								var tl2 = new TransparentLabel { TextColorKey = "Text.Value", Size = new System.Drawing.Size(177, 40), TextAlign = System.Drawing.ContentAlignment.MiddleLeft, FontCategory = TextCategory.Value, DatabaseKey = setting.Name, Tag = setting.OtherName + ".label"};
								// Its label carries the same tag plus ".label", so
								// FindControlByTag can tell it apart from its toggle.
								controlList.Add(tl2);
							}
						}
						// Add controls from the control list to the scrollbar
						smoothScrollBox1.AddControls(controlList, i);
					}
				}
			}
			catch (Exception e)
			{
				// The exception is only logged, so the text boxes, Save state and tab order below
				// are still set.
				_log.LogErr("Exception caught trying to fill in order settings. " + e.Message + e.StackTrace);
			}

			// Populate textboxes
			txtFirstName.Text = MyController.FirstName;
			txtLastName.Text = MyController.LastName;
			txtPhone1.Text = MyController.PhoneNumber;
			txtEmail.Text = MyController.EmailAddress;

			// Assigning Text above fires the TextChanged handlers, which push the same values back
			// to the controller.
			btnSave.Enabled = MyController.ChangeMade;

			 // Turn off TAB stop on all items in the taborder except the first four text boxes
			TurnTabStopOff(this);
			 // Jump over the Filmprocessing Buttons & the Title label
			txtFirstName.TabStop = true;
			// TurnTabStopOff cleared every control, so these four are the only tab stops, visited
			// first name, last name, phone, email.
			txtLastName.TabStop = true;
			txtPhone1.TabStop = true;
			txtEmail.TabStop = true;
			//Reinit tab index
			txtFirstName.TabIndex = 1;
			txtLastName.TabIndex = 2;
			txtPhone1.TabIndex = 3;
			txtEmail.TabIndex = 4;

		}

		/// <summary>
		/// Recurses depth-first into every descendant, including the buttons and labels inside the
		/// scroll box rows.
		/// </summary>
		private void TurnTabStopOff(Control control)
		{
			for (int i = 0; i < control.Controls.Count; i++)
			{
				control.Controls[i].TabStop = false;
				TurnTabStopOff(control.Controls[i]);
			}
		}

		protected override void checkbox_Click(object sender, EventArgs e)
		{
			var clickedControl = sender as Control;
			if (clickedControl != null)
			{
				// The tag is the setting's OtherName assigned in RefreshView. The controller gets
				// an empty string as its first argument.
				var controlTag = clickedControl.Tag.ToString();
				MyController.ControlClicked("", controlTag);
			}

			// Every setting's toggle and label is re-read from the controller, not just the
			// clicked one.
			RefreshCheckboxes();

			if (_lastTextBox != null)
			{
				_lastTextBox.Focus();
			}
		}

		/// <summary>
		/// The search covers only the scroll box subtree, where RefreshView places the tagged
		/// controls.
		/// </summary>
		private Control FindControlByTag(string tagString)
		{
			return RecursivelyFindContolByTag(tagString, smoothScrollBox1);
		}
		/// <summary>
		/// Returns the first control, depth-first, whose Tag equals the given string, or null if
		/// none matches.
		/// </summary>
		private Control RecursivelyFindContolByTag(string tag, Control control)
		{
			Control foundControl = null;
			var collection = control.Controls;
			for (var i = 0; i < collection.Count; i++)
			{
				_checkedControls.Add(control.Name);
				if (collection[i].Tag != null && collection[i].Tag.Equals(tag))
				{
					foundControl = collection[i];
					break;
				}
				if (collection[i].Controls.Count > 0)
				{
					foundControl = RecursivelyFindContolByTag(tag, collection[i]);
					if (foundControl != null)
					{
						break;
					}
				}
			}
			return foundControl;
		}

		private List<string> _checkedControls = new List<string>(); 

		private void RefreshCheckboxes()
		{
			var settingsList = MyController.SettingsList;

			for (var i = 0; i < settingsList.Count; i++)
			{
				var list = settingsList[i];
				if (list != null)
				{
					for (var j = 0; j < list.Settings.Count; j++)
					{
						var setting = list.Settings[j] as Setting;
						if (setting != null)
						{
							// Find controls
							var tag = setting.OtherName;

							// Control
							var c = FindControlByTag(tag);
							// The type check also covers a null result when no control carries the
							// tag.
							if (c is ImageToggleButton)
							{
								((ImageToggleButton)c).Checked = setting.Checked;
								((ImageToggleButton)c).Enabled = setting.Enabled;
							}

							// label
							c = FindControlByTag(tag + ".label");
							// Updates the text key; RefreshView set DatabaseKey when it created
							// the label.
							if (c is TransparentLabel)
							{
								((TransparentLabel)c).TextDatabaseKey = setting.Name;
							}
						}
					}
				}
			}

			btnSave.Enabled = MyController.ChangeMade;
		}

		public void LanguageChanged()
		{
			// Only the title key is re-read here, from the controller's FormTitle.
			lblTitle.DatabaseKey = MyController.FormTitle;
		}

		#endregion

		private void textBox_Enter(object sender, EventArgs e)
		{
			// In InitializeComponent this handler is wired only to txtFirstName's Enter event.
			_lastTextBox = sender as Control;
		}
		private Control _lastTextBox;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Each text box sits inside an ImageBox frame under a label. Their TextChanged events are
		/// wired to the handlers above in InitializeComponent.
		/// </summary>
		private AppObjects.ColorfulTextInput txtPhone1;
		private System.ComponentModel.IContainer components;
		private ImageBox editPhone;
		private AppObjects.ColorfulTextInput txtEmail;
		private ImageBox editEmail;
		private AppObjects.ColorfulTextInput txtLastName;
		private ImageBox editLastname;
		private AppObjects.ColorfulTextInput txtFirstName;
		private ImageBox editFirstname;
		private TransparentLabel lblEmail;
		private TransparentLabel lblPhone;
		private TransparentLabel lblLastName;
		private TransparentLabel lblFirstName;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtPhone1 = new Velneto.DPS.AppObjects.ColorfulTextInput();
            this.editPhone = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.txtEmail = new Velneto.DPS.AppObjects.ColorfulTextInput();
            this.editEmail = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.txtLastName = new Velneto.DPS.AppObjects.ColorfulTextInput();
            this.editLastname = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.txtFirstName = new Velneto.DPS.AppObjects.ColorfulTextInput();
            this.editFirstname = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.lblEmail = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblPhone = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblLastName = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblFirstName = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // txtPhone1
            // 
            this.txtPhone1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtPhone1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPhone1.Location = new System.Drawing.Point(26, 177);
            this.txtPhone1.MaxLength = 13;
            this.txtPhone1.Name = "txtPhone1";
            this.txtPhone1.Size = new System.Drawing.Size(149, 19);
            this.txtPhone1.TabIndex = 259;
            this.txtPhone1.Text = "1234567890123";
            this.txtPhone1.TextChanged += new System.EventHandler(this.txtPhone1_TextChanged);
            // 
            // editPhone
            // 
            this.editPhone.DatabaseKey = "FormEnterOrder.EditPhone3";
            this.editPhone.Location = new System.Drawing.Point(19, 172);
            this.editPhone.Name = "editPhone";
            this.editPhone.Size = new System.Drawing.Size(163, 29);
            this.editPhone.TabIndex = 265;
            // 
            // txtEmail
            // 
            this.txtEmail.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtEmail.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEmail.Location = new System.Drawing.Point(210, 177);
            this.txtEmail.MaxLength = 100;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(314, 19);
            this.txtEmail.TabIndex = 261;
            this.txtEmail.TextChanged += new System.EventHandler(this.txtEmail_TextChanged);
            // 
            // editEmail
            // 
            this.editEmail.DatabaseKey = "FormEnterOrder.EditEmail3";
            this.editEmail.Location = new System.Drawing.Point(202, 172);
            this.editEmail.Name = "editEmail";
            this.editEmail.Size = new System.Drawing.Size(330, 29);
            this.editEmail.TabIndex = 264;
            // 
            // txtLastName
            // 
            this.txtLastName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtLastName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLastName.Location = new System.Drawing.Point(251, 122);
            this.txtLastName.MaxLength = 64;
            this.txtLastName.Name = "txtLastName";
            this.txtLastName.Size = new System.Drawing.Size(396, 19);
            this.txtLastName.TabIndex = 257;
            this.txtLastName.TextChanged += new System.EventHandler(this.txtLastName_TextChanged);
            // 
            // editLastname
            // 
            this.editLastname.DatabaseKey = "FormEnterOrder.editLastname";
            this.editLastname.Location = new System.Drawing.Point(245, 117);
            this.editLastname.Name = "editLastname";
            this.editLastname.Size = new System.Drawing.Size(408, 29);
            this.editLastname.TabIndex = 263;
            // 
            // txtFirstName
            // 
            this.txtFirstName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtFirstName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFirstName.Location = new System.Drawing.Point(25, 122);
            this.txtFirstName.MaxLength = 64;
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.Size = new System.Drawing.Size(195, 19);
            this.txtFirstName.TabIndex = 255;
            this.txtFirstName.TextChanged += new System.EventHandler(this.txtFirstName_TextChanged);
            this.txtFirstName.Enter += new System.EventHandler(this.textBox_Enter);
            // 
            // editFirstname
            // 
            this.editFirstname.DatabaseKey = "FormEnterOrder.editFirstname";
            this.editFirstname.Location = new System.Drawing.Point(19, 117);
            this.editFirstname.Name = "editFirstname";
            this.editFirstname.Size = new System.Drawing.Size(206, 29);
            this.editFirstname.TabIndex = 262;
            // 
            // lblEmail
            // 
            this.lblEmail.DatabaseKey = "FormEnterOrder.lblEmail";
            this.lblEmail.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEmail.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body1;
            this.lblEmail.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblEmail.IdentifierForControl = null;
            this.lblEmail.Location = new System.Drawing.Point(207, 149);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(317, 20);
            this.lblEmail.StaticContentControl = true;
            this.lblEmail.TabIndex = 260;
            this.lblEmail.Text = "label";
            this.lblEmail.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblEmail.TextAlignLocked = false;
            this.lblEmail.TextColorKey = null;
            this.lblEmail.TextDatabaseKey = "FormEnterOrder.lblEmail";
            this.lblEmail.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body1;
            this.lblEmail.TextMargin = 0;
            this.lblEmail.TextOpacity = ((byte)(255));
            this.lblEmail.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblEmail.TextUseParentText = true;
            this.lblEmail.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblPhone
            // 
            this.lblPhone.DatabaseKey = "FormEnterOrder.lblPhone";
            this.lblPhone.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPhone.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body1;
            this.lblPhone.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblPhone.IdentifierForControl = null;
            this.lblPhone.Location = new System.Drawing.Point(24, 149);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Size = new System.Drawing.Size(155, 20);
            this.lblPhone.StaticContentControl = true;
            this.lblPhone.TabIndex = 258;
            this.lblPhone.Text = "label";
            this.lblPhone.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblPhone.TextAlignLocked = false;
            this.lblPhone.TextColorKey = null;
            this.lblPhone.TextDatabaseKey = "FormEnterOrder.lblPhone";
            this.lblPhone.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body1;
            this.lblPhone.TextMargin = 0;
            this.lblPhone.TextOpacity = ((byte)(255));
            this.lblPhone.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblPhone.TextUseParentText = true;
            this.lblPhone.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblLastName
            // 
            this.lblLastName.DatabaseKey = "FormEnterOrder.lblLastName";
            this.lblLastName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLastName.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body1;
            this.lblLastName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblLastName.IdentifierForControl = null;
            this.lblLastName.Location = new System.Drawing.Point(252, 94);
            this.lblLastName.Name = "lblLastName";
            this.lblLastName.Size = new System.Drawing.Size(399, 20);
            this.lblLastName.StaticContentControl = true;
            this.lblLastName.TabIndex = 256;
            this.lblLastName.Text = "label";
            this.lblLastName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblLastName.TextAlignLocked = false;
            this.lblLastName.TextColorKey = null;
            this.lblLastName.TextDatabaseKey = "FormEnterOrder.lblLastName";
            this.lblLastName.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body1;
            this.lblLastName.TextMargin = 0;
            this.lblLastName.TextOpacity = ((byte)(255));
            this.lblLastName.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblLastName.TextUseParentText = true;
            this.lblLastName.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblFirstName
            // 
            this.lblFirstName.DatabaseKey = "FormEnterOrder.lblFirstName";
            this.lblFirstName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFirstName.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Body1;
            this.lblFirstName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblFirstName.IdentifierForControl = null;
            this.lblFirstName.Location = new System.Drawing.Point(25, 94);
            this.lblFirstName.Name = "lblFirstName";
            this.lblFirstName.Size = new System.Drawing.Size(200, 20);
            this.lblFirstName.StaticContentControl = true;
            this.lblFirstName.TabIndex = 254;
            this.lblFirstName.Text = "label";
            this.lblFirstName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblFirstName.TextAlignLocked = false;
            this.lblFirstName.TextColorKey = null;
            this.lblFirstName.TextDatabaseKey = "FormEnterOrder.lblFirstName";
            this.lblFirstName.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Body1;
            this.lblFirstName.TextMargin = 0;
            this.lblFirstName.TextOpacity = ((byte)(255));
            this.lblFirstName.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblFirstName.TextUseParentText = true;
            this.lblFirstName.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormEditFilmDropOrder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.txtPhone1);
            this.Controls.Add(this.editPhone);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.editEmail);
            this.Controls.Add(this.txtLastName);
            this.Controls.Add(this.editLastname);
            this.Controls.Add(this.txtFirstName);
            this.Controls.Add(this.editFirstname);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.lblPhone);
            this.Controls.Add(this.lblLastName);
            this.Controls.Add(this.lblFirstName);
            this.Name = "FormEditFilmDropOrder";
            this.Text = "FormEditFilmDropOrder";
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.smoothScrollBox1, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.lblSettings, 0);
            this.Controls.SetChildIndex(this.lblOptions, 0);
            this.Controls.SetChildIndex(this.lblFirstName, 0);
            this.Controls.SetChildIndex(this.lblLastName, 0);
            this.Controls.SetChildIndex(this.lblPhone, 0);
            this.Controls.SetChildIndex(this.lblEmail, 0);
            this.Controls.SetChildIndex(this.editFirstname, 0);
            this.Controls.SetChildIndex(this.txtFirstName, 0);
            this.Controls.SetChildIndex(this.editLastname, 0);
            this.Controls.SetChildIndex(this.txtLastName, 0);
            this.Controls.SetChildIndex(this.editEmail, 0);
            this.Controls.SetChildIndex(this.txtEmail, 0);
            this.Controls.SetChildIndex(this.editPhone, 0);
            this.Controls.SetChildIndex(this.txtPhone1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
