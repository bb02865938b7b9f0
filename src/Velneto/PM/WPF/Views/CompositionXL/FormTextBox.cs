/*
 * A borderless form that hosts one multiline, centered CompositionAwareTextBox and is meant to be
 * embedded rather than shown alone. The designer creates the box disabled and black. The
 * constructor then enables it and restyles it from MediaSupport. Disposal releases the box's font
 * before the box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Velneto.RetailPlatform.Media;
using Velneto.PM.Views.Keyboards;

namespace Velneto.PM.WPF.Views.CompositionXL
{
	/// <summary>
	/// Form for composition owned TextBox
	/// </summary>
	public class FormCompositionAwareTextBox : System.Windows.Forms.Form
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		protected CompositionAwareTextBox _field;

        /// <summary>
        /// ctor
        /// </summary>
		public FormCompositionAwareTextBox()
		{
			// InitializeComponent must run first because it creates _field, and the settings below
			// then override its disabled, black designer values.
			InitializeComponent();
			// A non-top-level form can be added to another control's Controls collection.
			TopLevel = false;

			// set properties
			_field.Enabled = true;
            _field.ForeColor = MediaSupport.Instance.GetColor("TextEntry.Key");
			_field.Font = MediaSupport.Instance.GetFontForDescriptor("TEXTADDEDIT_TEXTBOX", FontStyle.Bold) as Font;
		}

		public Control GetTextBox
		{
			get
			{
				return _field;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{    
               if (_field != null)
               {
                  _field.Font.Dispose();
                  _field.Dispose();
                  // Nulling the field makes a repeated Dispose skip this block.
                  _field = null;
               }

               if (components != null)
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
			_field = new CompositionAwareTextBox();
			this.SuspendLayout();
			// 
			// _field
			// 
			this._field.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this._field.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._field.Cursor = System.Windows.Forms.Cursors.Default;
			this._field.Enabled = false;
			this._field.ForeColor = System.Drawing.Color.Black;
			this._field.Location = new System.Drawing.Point(0, 0);
			this._field.Multiline = true;
			this._field.Name = "_field";
			this._field.Size = new System.Drawing.Size(440, 160);
			this._field.TabIndex = 1;
			this._field.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this._field.WordWrap = false;
			// 
			// FormCompositionAwareTextBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(440, 160);
			this.Controls.Add(this._field);
			this.Name = "FormCompositionAwareTextBox";
			this.Text = "FormCompositionAwareTextBox";
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Controls.SetChildIndex(this._field, 0);
			this.ResumeLayout(false);

		}
		#endregion
	}

}
