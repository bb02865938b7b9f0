/*
 * Shows one customer-info row: a label, a required-field image, a text field and a country
 * calling-code button, all over a background image. Selection is not tracked here: callers switch
 * rows with CustomerInfoItemSelected and CustomerInfoItemDeselected. Key presses come in through
 * InsertCharacter, BackSpace and the caret moves, which pass straight to the text field. The pop
 * button opens a country dialog, keeps the chosen ISO code in its Tag and shows the code and dial
 * prefix as its text.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Gui.WinForm;
#endregion

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// This user control represents a single Customer Info item. Each item is composed of a border,
	/// an editable text area, a caret, and a label. Item may be selected or deselected. It is the 
	/// controlling container's reponsibility to turn off all items but one.
	/// </summary>
	public class CustomerInfoItemXL : UserControl
	{
		/// <summary>
		/// The two text-field keys swap the text field's border between its selected and deselected
		/// looks, and the deselected key is also used as the label's colour key.
		/// </summary>
		private const string NORMAL_TEXT_FIELD = "FormEnterCustomerInfo.Deselected";
		private const string SELECTED_TEXT_FIELD = "FormEnterCustomerInfo.Selected";
		private const string REQUIRED_INPUT = "FormEnterCustomerInfo.RequiredField";

		/// <summary>
		/// Only stored and returned by CustomerInfoItemRequired; nothing in this class reads it to
		/// change what is drawn.
		/// </summary>
		private bool _isRequired;

		private System.ComponentModel.IContainer components;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel customerInfoLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox customerInfoBackgroundImageBox;
		private Velneto.RetailPlatform.Gui.WinForm.TextField customerInfoTextField;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox customerInfoRequiredImageBox;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton customerInfoPopButton;

		#region Construction
		public CustomerInfoItemXL()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// Set default value for the required flag
			_isRequired = false;
		}

		private void Control_Click(object sender, EventArgs e)
		{
			// Re-raises a child's click as this control's own Click event, so a handler on the
			// item sees clicks on any wired child; the pop button has its own handler instead.
			OnClick(e);
		}
		#endregion Construction

		#region Public accessors
		/// <value>
		/// Get/Set the item's label text key
		/// </value>
		public string CustomerInfoItemLabel
		{
			get 
			{
				return customerInfoLabel.TextDatabaseKey;
			}
			set
			{
				customerInfoLabel.TextDatabaseKey = value;
			}
		}

		/// <value>Get/Set the item's user entered text. Set requires a string, get returns a string.</value>
		public string CustomerInfoItemEnteredText
		{
			get
			{
				return customerInfoTextField.Text;
			}
			set
			{
				if(null == value)
				{
					return;
				}
				
				// Existing text is not cleared first: each character goes through InsertCharacter
				// as a one-character string, so setting "ab" makes two calls, "a" then "b".
				for(int i=0; i < value.Length; i++)
					InsertCharacter((value[i]).ToString());
			}
		}

		/// <value>Get/Set the item's required flag state</value>
		public bool CustomerInfoItemRequired
		{
			get {return _isRequired;}
			set
			{
				_isRequired = value;

				// No matter the state, set the required image.
				customerInfoRequiredImageBox.DatabaseKey  = REQUIRED_INPUT;
			}
		}
		#endregion Public accessors

		#region Public Methods

		public void CustomerInfoItemSelected()
		{
			// Borders
			customerInfoTextField.DatabaseKey = SELECTED_TEXT_FIELD;

			// Label
			customerInfoLabel.TextColorKey = "default";

			// Caret
			customerInfoTextField.SpaceWidth          = 5;
			customerInfoTextField.CaretWidth          = 5;
			// With the designer's height of 41 and TextMargin of 9 this gives 41 - 2*9 = 23;
			// CustomerInfoPopButtonVisible keeps the height at 41.
			customerInfoTextField.CaretHeight         = customerInfoTextField.Height - (customerInfoTextField.TextMargin * 2);
			customerInfoTextField.CaretBackgroundColor = Color.FromArgb(255, 188, 190, 192);
			customerInfoTextField.CaretColor          = Color.Black;
			// CreateCaret runs only after every caret property is set; CustomerInfoItemDeselected
			// removes the caret again with CleanUpCaret.
			customerInfoTextField.CreateCaret();
		}

		public void InsertCharacter(string newText)
		{
			customerInfoTextField.InsertCharacter(newText);
		}

		public void BackSpace()
		{
			customerInfoTextField.BackSpace();
		}

		public void MoveCaretLeft()
		{
			customerInfoTextField.MoveCaretLeft();
		}

		public void MoveCaretRight()
		{
			customerInfoTextField.MoveCaretRight();
		}

		public void CustomerInfoItemDeselected()
		{
			// Border
			customerInfoTextField.DatabaseKey = NORMAL_TEXT_FIELD;
			
			// Label
			customerInfoLabel.TextColorKey = NORMAL_TEXT_FIELD;

			customerInfoTextField.CleanUpCaret();
		}

		public bool CustomerInfoPopButtonVisible
		{
			get
			{
				return customerInfoPopButton.Visible;
			}
			set
			{
				// Showing the button moves the text field to x 780 with width 502, so its right
				// edge is at 1282. Hiding it moves the field to x 594 with width 690, right edge
				// 1284, into the space the button took at x 588. Enabled follows Visible in both
				// branches.
				if (value)
				{
					customerInfoPopButton.Visible = true;
					customerInfoPopButton.Enabled = true;
					customerInfoTextField.Location = new Point(780,12);
					customerInfoTextField.Size = new Size(502, 41);
				}
				else
				{
					customerInfoPopButton.Visible = false;
					customerInfoPopButton.Enabled = false;
					customerInfoTextField.Location = new Point(594,12);
					customerInfoTextField.Size = new Size(690, 41);
				}
			}
		}

		public string CustomerInfoPopButtonTag
		{
			get
			{
				// The designer never sets Tag, so this returns null until the setter has run once.
				return (string)this.customerInfoPopButton.Tag;
			}
			set
			{
				string isoCountryCode = value;
				string dialPrefix = "";
				
				// A new helper is created and loaded on every assignment, so each set reloads the
				// calling-code data.
				CountryCallingCodeHelper countryCallingHelper = new CountryCallingCodeHelper();
				countryCallingHelper.LoadData();

				CountryCallingCodeInfo countryCallingCodeInfo = countryCallingHelper.GetCountryCallingCodePrefix(isoCountryCode);

				// When the value has no entry, both the Tag and the text switch to "USA". If "USA"
				// also has no entry, the prefix stays empty and the text ends in a bare "+".
				if (countryCallingCodeInfo != null)
				{
					dialPrefix = countryCallingCodeInfo.CountryDialPrefix;
				}
				else
				{
					// ISO country code is ineligible for this machine's destination country code, so default to USA
					isoCountryCode = "USA";
					countryCallingCodeInfo = countryCallingHelper.GetCountryCallingCodePrefix(isoCountryCode);

					if (countryCallingCodeInfo != null)
					{
						dialPrefix = countryCallingCodeInfo.CountryDialPrefix;
					}
				}

				this.customerInfoPopButton.Tag = isoCountryCode;
				// For example, code "XYZ" with dial prefix "44" gives the text "XYZ +44".
				this.customerInfoPopButton.TextDatabaseKey = string.Format("{0} {1}{2}", isoCountryCode, '+', dialPrefix);
				countryCallingHelper = null;
			}
		}

		#region Event Handlers

		private void customerInfoPopButton_Click(object sender, System.EventArgs e)
		{
			CountryCallingCodeDialogXL countryCodeDialog = new CountryCallingCodeDialogXL();
			// The dialog opens on the stored code. Only an OK result writes the new code back,
			// through CustomerInfoPopButtonTag, which runs the lookup and the USA fallback again.
			countryCodeDialog.CountryCode = this.CustomerInfoPopButtonTag;
			countryCodeDialog.ShowDialog();

			if (countryCodeDialog.ButtonPressed == (int)DialogResult.OK)
				this.CustomerInfoPopButtonTag = countryCodeDialog.CountryCode;

			countryCodeDialog.Dispose();
			countryCodeDialog = null;
		}
		#endregion

		#endregion Public Methods

		#region Dispose code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					customerInfoLabel.Dispose();
					customerInfoBackgroundImageBox.Dispose();
					customerInfoTextField.Dispose();
					customerInfoRequiredImageBox.Dispose();
					customerInfoBackgroundImageBox.Click -= new System.EventHandler(this.Control_Click);
					customerInfoLabel.Click -= new System.EventHandler(this.Control_Click);
					customerInfoTextField.Click -= new System.EventHandler(this.Control_Click);
					customerInfoRequiredImageBox.Click -= new System.EventHandler(this.Control_Click);
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.customerInfoLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.customerInfoBackgroundImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.customerInfoTextField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
			this.customerInfoRequiredImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.customerInfoPopButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.SuspendLayout();
			// 
			// customerInfoLabel
			// 
			this.customerInfoLabel.BackColor = System.Drawing.SystemColors.Control;
			this.customerInfoLabel.DatabaseKey = null;
			this.customerInfoLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.customerInfoLabel.FontCategory = TextCategory.Header;
			this.customerInfoLabel.ForeColor = System.Drawing.Color.White;
			this.customerInfoLabel.IdentifierForControl = null;
			this.customerInfoLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.customerInfoLabel.Location = new System.Drawing.Point(3, 6);
			this.customerInfoLabel.Margin = new System.Windows.Forms.Padding(0);
			this.customerInfoLabel.Name = "customerInfoLabel";
			this.customerInfoLabel.Size = new System.Drawing.Size(526, 52);
			this.customerInfoLabel.StaticContentControl = true;
			this.customerInfoLabel.TabIndex = 3;
			this.customerInfoLabel.Text = "Customer Info Label";
			this.customerInfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.customerInfoLabel.TextAlignLocked = false;
			this.customerInfoLabel.TextColorKey = null;
			this.customerInfoLabel.TextDatabaseKey = null;
			this.customerInfoLabel.TextFontCategory = TextCategory.Header;
			this.customerInfoLabel.TextMargin = 0;
			this.customerInfoLabel.TextOpacity = 255;
			this.customerInfoLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.customerInfoLabel.TextUseParentText = true;
			this.customerInfoLabel.Trimming = System.Drawing.StringTrimming.Word;
			this.customerInfoLabel.Click += new System.EventHandler(this.Control_Click);
			// 
			// customerInfoBackgroundImageBox
			// 
			this.customerInfoBackgroundImageBox.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.customerInfoBackgroundImageBox.DatabaseKey = null;
			this.customerInfoBackgroundImageBox.IdentifierForControl = null;
			this.customerInfoBackgroundImageBox.Location = new System.Drawing.Point(0, 0);
			this.customerInfoBackgroundImageBox.Margin = new System.Windows.Forms.Padding(0);
			this.customerInfoBackgroundImageBox.Name = "customerInfoBackgroundImageBox";
			this.customerInfoBackgroundImageBox.Size = new System.Drawing.Size(1300, 65);
			this.customerInfoBackgroundImageBox.StaticContentControl = false;
			this.customerInfoBackgroundImageBox.TabIndex = 2;
			this.customerInfoBackgroundImageBox.Click += new System.EventHandler(this.Control_Click);
			// 
			// customerInfoTextField
			// 
			this.customerInfoTextField.CaretBackgroundColor = System.Drawing.Color.White;
			this.customerInfoTextField.CaretColor = System.Drawing.Color.Black;
			this.customerInfoTextField.CaretHeight = 20;
			this.customerInfoTextField.CaretPosition = 0;
			this.customerInfoTextField.CaretWidth = 2;
			this.customerInfoTextField.Cursor = System.Windows.Forms.Cursors.Default;
			this.customerInfoTextField.DatabaseKey = null;
			this.customerInfoTextField.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.customerInfoTextField.Location = new System.Drawing.Point(780, 12);
			this.customerInfoTextField.Name = "customerInfoTextField";
			this.customerInfoTextField.Padding = new System.Windows.Forms.Padding(13, 9, 14, 10);
			this.customerInfoTextField.Size = new System.Drawing.Size(500, 41);
			this.customerInfoTextField.SpaceWidth = 6;
			this.customerInfoTextField.TabIndex = 5;
			this.customerInfoTextField.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.customerInfoTextField.TextAlignLocked = false;
			this.customerInfoTextField.TextColorKey = "TextEntry.Key";
			this.customerInfoTextField.TextDatabaseKey = null;
			this.customerInfoTextField.TextFontCategory = TextCategory.Button;
			this.customerInfoTextField.TextMargin = 9;
			this.customerInfoTextField.TextOpacity = 255;
			this.customerInfoTextField.TextTrimming = System.Drawing.StringTrimming.Word;
			this.customerInfoTextField.TextUseParentText = true;
			this.customerInfoTextField.Click += new System.EventHandler(this.Control_Click);
			// 
			// customerInfoRequiredImageBox
			// 
			this.customerInfoRequiredImageBox.DatabaseKey = null;
			this.customerInfoRequiredImageBox.IdentifierForControl = null;
			this.customerInfoRequiredImageBox.Location = new System.Drawing.Point(544, 12);
			this.customerInfoRequiredImageBox.Name = "customerInfoRequiredImageBox";
			this.customerInfoRequiredImageBox.Size = new System.Drawing.Size(41, 41);
			this.customerInfoRequiredImageBox.StaticContentControl = false;
			this.customerInfoRequiredImageBox.TabIndex = 4;
			this.customerInfoRequiredImageBox.Click += new System.EventHandler(this.Control_Click);
			// 
			// customerInfoPopButton
			// 
			this.customerInfoPopButton.DatabaseKey = "Navigate.Action.Done";
			this.customerInfoPopButton.FontCategory = TextCategory.Head2;
			this.customerInfoPopButton.Hilighted = false;
			this.customerInfoPopButton.IdentifierForControl = null;
			this.customerInfoPopButton.Location = new System.Drawing.Point(588, 10);
			this.customerInfoPopButton.Name = "customerInfoPopButton";
			this.customerInfoPopButton.SecureLogging = false;
			this.customerInfoPopButton.Size = new System.Drawing.Size(200, 43);
			this.customerInfoPopButton.StaticContentControl = true;
			this.customerInfoPopButton.TabIndex = 10;
			this.customerInfoPopButton.TabStop = false;
			this.customerInfoPopButton.Text = null;
			this.customerInfoPopButton.TextAlignLocked = false;
			this.customerInfoPopButton.TextColorKey = "Common.White";
			this.customerInfoPopButton.TextDatabaseKey = "USA +1";
			this.customerInfoPopButton.TextFontCategory = TextCategory.CtrlTitle;
			this.customerInfoPopButton.TextMargin = 0;
			this.customerInfoPopButton.TextOpacity = 255;
			this.customerInfoPopButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.customerInfoPopButton.TextUseParentText = false;
			this.customerInfoPopButton.Trimming = System.Drawing.StringTrimming.Word;
			this.customerInfoPopButton.Click += new System.EventHandler(this.customerInfoPopButton_Click);
			// 
			// CustomerInfoItemXL
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.customerInfoTextField);
			this.Controls.Add(this.customerInfoPopButton);
			this.Controls.Add(this.customerInfoRequiredImageBox);
			this.Controls.Add(this.customerInfoLabel);
			this.Controls.Add(this.customerInfoBackgroundImageBox);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "CustomerInfoItemXL";
			this.Size = new System.Drawing.Size(1300, 65);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
