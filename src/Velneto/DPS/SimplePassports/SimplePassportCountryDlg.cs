/*
 * Lets the user pick one country from the Countries dictionary by building a grid of radio-style
 * buttons and labels each time ShowDialog runs. The caller sets Countries, and optionally
 * SelectedCountry to preselect an entry, before calling ShowDialog. That method builds the
 * controls through SetupCountries and then shows the form. Clicking a country button or its label
 * highlights the buttons whose Tag matches. OK copies the first highlighted key into
 * SelectedCountry. Cancel leaves SelectedCountry unchanged. The list of created buttons is shared
 * by setup and both click handlers.
 */
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Velneto.DPS.SimplePassports
{
    /// <summary>
    /// This dialog box is used to select a country to apply to a Simple Passport
    /// </summary>
    public class SimplePassportCountryDlg : DialogBaseForm
    {
        #region Member Variables
        LoggingHelper _log = new LoggingHelper("SimplePassportCountryDlg");
        private ImageButton btnCancel;

        private ImageButton btnOK;
        /// <summary>
        /// Holds only the country buttons, not their labels, so highlighting and the OK lookup
        /// ignore the labels.
        /// </summary>
        private List<ImageButton> _lstCountryButtons = new List<ImageButton>();
        private IContainer components = null;
        #endregion

        #region Methods
        /// <summary>
        /// Constructor for the dialog.
        /// </summary>
        public SimplePassportCountryDlg()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        private void btnCountry_Click(Object sender, EventArgs e)
        {
            try
            {
                foreach (ImageButton button in _lstCountryButtons)
                {
                    // Labels carry the same Tag as their button, so clicking a label highlights
                    // its button. Every other button is cleared, which keeps the selection to one.
                    // A Tag that is not a string makes the cast throw, and the catch below logs
                    // it.
                    button.Hilighted = ((String)button.Tag).Equals((String)((Control)sender).Tag);
                }
            }
            catch (Exception exception)
            {
                _log.LogErr("Exception occurred while handling a button click event. {0}", exception.ToString());
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // If nothing is highlighted, SelectedCountry keeps its earlier value, possibly null,
            // yet the dialog still closes with OK.
            foreach (ImageButton button in _lstCountryButtons)
            {
                if (button.Hilighted)
                {
                    SelectedCountry = (String)button.Tag;
                    break;
                }
            }

            DialogResult = DialogResult.OK;
            Close();
        }
        
        /// <summary>
        /// Never touches SelectedCountry, so the caller must check the returned DialogResult before
        /// reading it.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion

        #region Properties
        /// <summary>
        /// The dictionary of countries to select
        /// </summary>
        public Dictionary<string, string> Countries { get; set; }
        
        /// <summary>
        /// The Selected country
        /// </summary>
        public string SelectedCountry { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Show the dialog
        /// </summary>
        /// <returns>The result of the dialog: DialogResult.OK or DialogResult.Cancel</returns>
        public new DialogResult ShowDialog()
        {
            // This method hides the base ShowDialog with new, so a call made through a base-class
            // reference skips SetupCountries.
            try
            {
                SetupCountries();
                return base.ShowDialog();
            }
            catch (Exception exception)
            {
                _log.LogErr("Exception occurred while showing the passport country dialog. {0}", exception.ToString());
            }
            // Reached only when base.ShowDialog throws, because SetupCountries catches and logs
            // its own exceptions.
            return DialogResult.Cancel;
        }
        #endregion

        #region Private Methods
        private void SetupCountries()
        {
            try
            {
                // Nine rows per column and five columns allow at most 45 countries; later entries
                // are not shown. The order follows the dictionary's enumeration order.
                int maxRows = 9;
                int maxCols = 5;
                int nCountryCount = 0;
                int nColCount = 0;

                // A null Countries throws here; the exception is logged and the dialog opens with
                // no country buttons.
                foreach (KeyValuePair<string, string> kvpCountrySize in Countries)
                {
                    // Example: the tenth entry arrives with nCountryCount at 9, so it moves to
                    // column 1, row 0, and its button lands at x = 40 + 163 = 203, y = 58.
                    if (nCountryCount >= maxRows)
                    {
                        ++nColCount;
                        nCountryCount = 0;
                    }

                    if (nColCount >= maxCols)
                    {
                        break;
                    }

                    ImageButton btnCountry = new ImageButton();
                    btnCountry.DatabaseKey = "SimpleMode.Common.btnSmallRadio";
                    btnCountry.Size = new Size(40, 40);
                    btnCountry.Name = kvpCountrySize.Key + "Button";
                    // Preselects the entry whose key equals SelectedCountry, using ordinal,
                    // case-sensitive comparison.
                    btnCountry.Hilighted = kvpCountrySize.Key.Equals(SelectedCountry);
                    // Each column is 163 pixels wide and each row 42 pixels high. The label sits
                    // 40 pixels to the right of its button.
                    btnCountry.Location = new Point(40 + (nColCount * 163), 58 + (nCountryCount * 42));
                    btnCountry.Visible = true;

                    btnCountry.Tag = kvpCountrySize.Key;
                    btnCountry.Click += new EventHandler(btnCountry_Click);

                    _lstCountryButtons.Add(btnCountry);

                    this.Controls.Add(btnCountry);
                    btnCountry.BringToFront();

                    // The dictionary value is a text key; the metric or English variant is looked
                    // up and shown in parentheses under the country key.
                    string strSize = MediaSupport.Instance.GetTextString(MediaSupport.Instance.GetMetricOrEnglishKey(kvpCountrySize.Value));
                    TransparentLabel lblCountry = new TransparentLabel();
                    lblCountry.Size = new Size(100, 40);
                    lblCountry.Name = kvpCountrySize.Key + "Label";
                    lblCountry.Text = kvpCountrySize.Key + "\n" + "(" + strSize + ")";
                    lblCountry.Tag = kvpCountrySize.Key;
                    lblCountry.TextColorKey = "Text.SimpleHeaders";
                    lblCountry.TextFontCategory = TextCategory.Simple_14px;
                    lblCountry.TextAlign = ContentAlignment.MiddleLeft;
                    lblCountry.Location = new Point(80 + (nColCount * 163), 58 + (nCountryCount * 42));
                    lblCountry.Visible = true;
                    // Shares the button handler, so the label's Tag decides which button lights
                    // up.
                    lblCountry.Click += new EventHandler(btnCountry_Click);

                    this.Controls.Add(lblCountry);
                    lblCountry.BringToFront();

                    ++nCountryCount;
                }
            }
            catch (Exception exception)
            {
                _log.LogErr("Exception occurred while setting up the controls for selecting a country. {0}", exception.ToString());
            }
        }
        #endregion
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Child controls added at runtime are in Controls, so the base form's disposal
            // releases them along with the designer components.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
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
            this.btnCancel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Simple_20px;
            this.btnCancel.Hilighted = false;
            this.btnCancel.IdentifierForControl = null;
            this.btnCancel.Location = new System.Drawing.Point(250, 500);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.SecureLogging = false;
            this.btnCancel.Size = new System.Drawing.Size(180, 50);
            this.btnCancel.StaticContentControl = true;
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "btnSecondary";
            this.btnCancel.TextAlignLocked = false;
            this.btnCancel.TextColorKey = "Text.SimpleAlertsBlue";
            this.btnCancel.TextDatabaseKey = "Common.Cancel";
            this.btnCancel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Simple_20px;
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
            this.btnOK.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Simple_20px;
            this.btnOK.Hilighted = false;
            this.btnOK.IdentifierForControl = null;
            this.btnOK.Location = new System.Drawing.Point(450, 500);
            this.btnOK.Name = "btnOK";
            this.btnOK.SecureLogging = false;
            this.btnOK.Size = new System.Drawing.Size(180, 50);
            this.btnOK.StaticContentControl = true;
            this.btnOK.TabIndex = 13;
            this.btnOK.Text = "btnPrimary";
            this.btnOK.TextAlignLocked = false;
            this.btnOK.TextColorKey = "Text.White";
            this.btnOK.TextDatabaseKey = "Common.OK";
            this.btnOK.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Simple_20px;
            this.btnOK.TextMargin = 0;
            this.btnOK.TextOpacity = 255;
            this.btnOK.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnOK.TextUseParentText = false;
            this.btnOK.Trimming = System.Drawing.StringTrimming.Word;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // SimplePassportCountryDlg
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundDatabaseKey = "SimpleDialog.popupBackground";
            this.ClientSize = new System.Drawing.Size(880, 610);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.KeyPreview = false;
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SimplePassportCountryDlg";
            this.Text = "SimplePassportCountryDlg";
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
