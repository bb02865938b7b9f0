/*
 * Shows a grid of radio-style buttons, one per entry in Countries, lets the user highlight one,
 * and on OK stores its key in SelectedCountry. ShowDialog builds the grid through SetupCountries
 * and, outside DPS, translates the font categories of labels and image buttons before showing the
 * form. Clicking a button or its label highlights the entry whose Tag matches. Cancel closes with
 * DialogResult.Cancel and leaves SelectedCountry unchanged.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Logging;
using Velneto.DPS.AppObjects;

namespace Velneto.DPS.SimplePassports
{
	public class SimplePassportCountryDlgXL : DialogBaseForm
	{
		private LoggingHelper _log = new LoggingHelper("SimplePassportCountryDlgXL");
		private System.ComponentModel.IContainer components;
        private ImageButton btnCancel;
        private ImageButton btnOK;

		/// <summary>
		/// Country buttons in creation order; btnOK_Click scans this list, and the first
		/// highlighted button wins.
		/// </summary>
		private List<ImageButton> _lstCountryButtons = new List<ImageButton>();

		#region Properties

		/// <summary>
		/// The list of countries to display.
		/// </summary>
		public Dictionary<string, string> Countries { get; set; }

		/// <summary>
		/// The selected country of the list of countries.
		/// </summary>
		public string SelectedCountry { get; set; }

		#endregion

		#region Constructors

		public SimplePassportCountryDlgXL()
			: base()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// The sender can be a country button or its label, and both carry pair.Key as Tag.
		/// Comparing tags highlights the matching button and clears all the others.
		/// </summary>
		private void btnCountry_Click(object sender, EventArgs e)
		{
			try
			{
				foreach (ImageButton imgBtn in _lstCountryButtons)
					imgBtn.Hilighted = ((string)imgBtn.Tag).Equals((string)((Control)sender).Tag);
			}
			catch (Exception ex)
			{
				_log.LogErr("Exception occurred while handling a button click event. {0}", ex.ToString());
			}
		}

		/// <summary>
		/// If no button is highlighted, SelectedCountry keeps its earlier value, but the result is
		/// still OK.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			foreach (ImageButton button in _lstCountryButtons)
			{
				if (button.Hilighted)
				{
					SelectedCountry = (string)button.Tag;
					break;
				}
			}

			DialogResult = DialogResult.OK;
			this.Close();
		}
		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			this.Close();
		}

		#endregion

		#region Method

		public new DialogResult ShowDialog()
		{
			try
			{
				SetupCountries();

				// Runs after SetupCountries, so the new country buttons and labels are translated
				// too. Only direct children whose exact type is TransparentLabel or ImageButton
				// match, because GetType().Equals excludes subclasses.
				if (!MultiheadHelper.IsDPS)
				{
					//Change font categories in the form based upon true kiosk.
					APEXToKPKFontCategoryHelper fontCategoryHelper = new APEXToKPKFontCategoryHelper();
					foreach (Control ctrl in Controls)
						if (ctrl.GetType().Equals(typeof(TransparentLabel)) || ctrl.GetType().Equals(typeof(ImageButton)))
						{
							ITextProperties textCtrl = (ITextProperties)ctrl;
							textCtrl.TextFontCategory = fontCategoryHelper.TranslateFontCat(textCtrl.TextFontCategory);
						}
				}

				return base.ShowDialog();
			}
			catch(Exception ex)
			{
				_log.LogErr("Exception occurred while showing the passport country dialog. {0}", ex.ToString());
			}

			// Reached only when setup or showing throws; the caller then sees Cancel.
			return DialogResult.Cancel;
		}

		/// <summary>
		/// Creates the controls for selecting a country.
		/// </summary>
		private void SetupCountries()
		{
			try
			{
				// The grid is filled column by column: 9 rows by 5 columns, at most 45 countries.
				// For example, the 10th entry lands at row 0, col 1, which puts its button at
				// (391, 100). After 45 entries col reaches 5 and the loop stops, so any further
				// entries are dropped.
				int rows = 9;
				int cols = 5;
				int row = 0;
				int col = 0;

				// Loop throught the country dictionary containing the list of countries
				foreach (KeyValuePair<string, string> pair in Countries)
				{
					// Break to the next column.
					if (row >= rows)
					{
						col++;
						row = 0;
					}

					// We have exhauted the column range, break.
					if (col >= cols)
						break;

					// Create the radio button.
					ImageButton button = new ImageButton();
					button.DatabaseKey = "SimpleMode.Common.btnSmallRadio";
					button.Size = new System.Drawing.Size(56, 56);
					button.Name = pair.Key + "Button";
					// Preselects the button matching the current SelectedCountry, so reopening the
					// dialog shows the earlier choice.
					button.Hilighted = pair.Key.Equals(this.SelectedCountry);
					button.Location = new System.Drawing.Point(80 + col * 311, 100 + row * 58);

					button.Visible = true;
					button.Tag = pair.Key;
					button.Click += new System.EventHandler(btnCountry_Click);

					_lstCountryButtons.Add(button);

					this.Controls.Add(button);
					button.BringToFront();
					button.RefreshBackground();

                    //==================Localization Enhancement==============//
                    // Get the metric value of the passport size
                    string metricSizetext = MediaSupport.Instance.GetTextString(MediaSupport.Instance.GetMetricOrEnglishKey(pair.Value));
                                        
					// Create the label associated to the radio button.
					TransparentLabel label = new TransparentLabel();
					label.Size = new System.Drawing.Size(225, 56);
					label.Name = pair.Key + "Label";
                    label.Text = pair.Key + "\n" + "(" + metricSizetext + ")";
                    //====================================================//
                    
					label.Tag = pair.Key;
					label.TextColorKey = "Text.SimpleHeaders";
					label.TextFontCategory = TextCategory.SimpleMode_Common_boldText;
					label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

					// The label sits 60 px right of its 56 px button, in the same row, and shares
					// its Tag so clicks on it select the same entry.
					label.Location = new System.Drawing.Point(140 + col * 311, 100 + row * 58);

					label.Visible = true;
					label.Click += new System.EventHandler(btnCountry_Click);

					this.Controls.Add(label);
					label.BringToFront();
					label.RefreshBackground();

					row++;
				}
			}
			catch (Exception ex)
			{
				_log.LogErr("Exception occurred while setting up the controls for selecting a country. {0}", ex.ToString());
			}
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnCancel = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnOK = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DatabaseKey = "SimpleDialog.Button.Secondary";
            this.btnCancel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Wizard_Common_StandardText;
            this.btnCancel.Hilighted = false;
            this.btnCancel.IdentifierForControl = null;
            this.btnCancel.Location = new System.Drawing.Point(530, 700);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.SecureLogging = false;
            this.btnCancel.Size = new System.Drawing.Size(250, 70);
            this.btnCancel.StaticContentControl = true;
            this.btnCancel.TabIndex = 19;
            this.btnCancel.Text = "btnSecondary";
            this.btnCancel.TextAlignLocked = false;
            this.btnCancel.TextColorKey = "Text.SimpleAlertsBlue";
            this.btnCancel.TextDatabaseKey = "Common.Cancel";
            this.btnCancel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Wizard_Common_StandardText;
            this.btnCancel.TextMargin = 0;
            this.btnCancel.TextOpacity = 255;
            this.btnCancel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnCancel.TextUseParentText = false;
            this.btnCancel.Trimming = System.Drawing.StringTrimming.Word;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.DatabaseKey = "SimpleDialog.Button.Primary";
            this.btnOK.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Wizard_Common_StandardText;
            this.btnOK.Hilighted = false;
            this.btnOK.IdentifierForControl = null;
            this.btnOK.Location = new System.Drawing.Point(812, 700);
            this.btnOK.Name = "btnOK";
            this.btnOK.SecureLogging = false;
            this.btnOK.Size = new System.Drawing.Size(250, 70);
            this.btnOK.StaticContentControl = true;
            this.btnOK.TabIndex = 20;
            this.btnOK.Text = "btnPrimary";
            this.btnOK.TextAlignLocked = false;
            this.btnOK.TextColorKey = "Text.White";
            this.btnOK.TextDatabaseKey = "Common.OK";
            this.btnOK.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Wizard_Common_StandardText;
            this.btnOK.TextMargin = 0;
            this.btnOK.TextOpacity = 255;
            this.btnOK.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnOK.TextUseParentText = false;
            this.btnOK.Trimming = System.Drawing.StringTrimming.Word;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // SimplePassportCountryDlgXL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundDatabaseKey = "SimpleDialog.popupBackground";
            this.ClientSize = new System.Drawing.Size(1606, 855);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "SimplePassportCountryDlgXL";
            this.Text = "SimplePassportCountryDlgXL";
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.ResumeLayout(false);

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

		#endregion
    }
}
