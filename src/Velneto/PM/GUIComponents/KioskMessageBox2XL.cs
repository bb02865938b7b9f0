/*
 * Extends the XL kiosk message box with a second message label and two mutually exclusive option
 * buttons, configured through comma-separated setter strings: button label keys, per-option help
 * message keys, default and if-empty label keys for one base button, and per-option data values.
 * Setting OptionButtonLabels shows the buttons and turns option mode on, after which ShowDialog
 * preselects option 1. Each option click highlights its button, shows that option's help key in
 * the second label, rewrites one entry of LabelDatabaseKeys depending on whether that option's
 * data value is empty, and calls UpdateButtonsAndLabels. IsButtonEnabled then disables the button
 * whose integer Tag matches the configured index while the highlighted option's data is empty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

using Microsoft.ApplicationBlocks.UIProcess;
using System.Drawing;

namespace Velneto.PM.GUIComponents
{
    public class KioskMessageBox2XL : KioskMessageBoxXL
    {
        private ImageButtonWithLabel option1_TogBtn;
        private ImageButtonWithLabel option2_TogBtn;
        private TransparentLabel option_Label;
        private TransparentLabel messageLabel2;

        /// <summary>
        /// Set to true only by the OptionButtonLabels setter; it gates both the preselection in
        /// ShowDialog and the checks in IsButtonEnabled.
        /// </summary>
        private bool optonalButtonsEnabled = false;

        private List<string> optionButtonLabels = null;
        private List<string> optionHelpMessages = null;
        private List<string> optionModifyButonDefaultLabels = null;
        private List<string> optionModifyButonIfEmptyLabels = null;
        private List<string> optionDataValues = null;

        /// <summary>
        /// Position in the comma-separated LabelDatabaseKeys list that the click handlers replace,
        /// so that list needs at least three entries with this value.
        /// </summary>
        private int optionModifyButtonIndex = 2;
        /// <summary>
        /// Compared against a button's integer Tag; it stays 0 until set, and a negative value
        /// turns the disabling check off.
        /// </summary>
        private int optionDataIfEmptyDisableButtonIndex;

        public KioskMessageBox2XL()
        {
            InitializeComponent();
            m_EventLogger = new Velneto.RetailPlatform.Logging.LoggingHelper("KioskMessageBox2XL");
        }

        public KioskMessageBox2XL(ViewSettings settings)
            : base(settings)
        {
            InitializeComponent();
            m_EventLogger = new Velneto.RetailPlatform.Logging.LoggingHelper("KioskMessageBox");
        }



        /// <summary>
        /// Running the option 1 handler first makes the help text and the swapped button label
        /// match option 1 when the box opens.
        /// </summary>
        public DialogResult ShowDialog()
        {
            if(optonalButtonsEnabled)
            {
                option1_TogBtn_Click(null, null);
            }
            return base.ShowDialog();
        }

        public string Message2DatabaseKey
        {
            set
            {
                messageLabel2.TextDatabaseKey = value;
            }
        }

        
        public Velneto.RetailPlatform.Media.TextCategory Message2FontCategory
        {
            set
            {
                messageLabel2.FontCategory = value;
            }
        }
        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.messageLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.option1_TogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.option2_TogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.option_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.Location = new System.Drawing.Point(106, 30);
            this.messageLabel.Size = new System.Drawing.Size(1154, 152);
            // 
            // messageLabel2
            // 
            this.messageLabel2.DatabaseKey = "";
            this.messageLabel2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.messageLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ApplicationXH1;
            this.messageLabel2.ForeColor = System.Drawing.Color.White;
            this.messageLabel2.IdentifierForControl = null;
            this.messageLabel2.Location = new System.Drawing.Point(33, 269);
            this.messageLabel2.Name = "messageLabel2";
            this.messageLabel2.Size = new System.Drawing.Size(1268, 99);
            this.messageLabel2.StaticContentControl = true;
            this.messageLabel2.TabIndex = 9;
            this.messageLabel2.Text = " ";
            this.messageLabel2.TextAlignLocked = false;
            this.messageLabel2.TextColorKey = null;
            this.messageLabel2.TextDatabaseKey = "";
            this.messageLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ApplicationXH1;
            this.messageLabel2.TextMargin = 0;
            this.messageLabel2.TextOpacity = 255;
            this.messageLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.messageLabel2.TextUseParentText = true;
            this.messageLabel2.Trimming = StringTrimming.Word;
            // 
            // option1_TogBtn
            // 
            this.option1_TogBtn.ButtonClickTogglesHighlight = true;
            this.option1_TogBtn.ButtonSize = new System.Drawing.Size(65, 65);
            this.option1_TogBtn.Checked = true;
            this.option1_TogBtn.DatabaseKey = "Common.Radio";
            this.option1_TogBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ApplicationL;
            this.option1_TogBtn.Hilighted = true;
            this.option1_TogBtn.IdentifierForControl = null;
            this.option1_TogBtn.Location = new System.Drawing.Point(536, 191);
            this.option1_TogBtn.Name = "option1_TogBtn";
            this.option1_TogBtn.SecureLogging = false;
            this.option1_TogBtn.Size = new System.Drawing.Size(220, 65);
            this.option1_TogBtn.StaticContentControl = true;
            this.option1_TogBtn.TabIndex = 85;
            this.option1_TogBtn.Tag = "option1";
            this.option1_TogBtn.Text = null;
            this.option1_TogBtn.TextAlignLocked = false;
            this.option1_TogBtn.TextColorKey = "Form.SmallButtonLabel";
            this.option1_TogBtn.TextDatabaseKey = "CustInfo.Notify.Email";
            this.option1_TogBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ApplicationL;
            this.option1_TogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.option1_TogBtn.TextMargin = 0;
            this.option1_TogBtn.TextOpacity = 255;
            this.option1_TogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.option1_TogBtn.TextUseParentText = false;
            this.option1_TogBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.option1_TogBtn.UseVisualStyleBackColor = true;
            this.option1_TogBtn.Visible = false;
            this.option1_TogBtn.Click += new System.EventHandler(this.option1_TogBtn_Click);
            // 
            // option2_TogBtn
            // 
            this.option2_TogBtn.ButtonClickTogglesHighlight = true;
            this.option2_TogBtn.ButtonSize = new System.Drawing.Size(65, 65);
            this.option2_TogBtn.Checked = false;
            this.option2_TogBtn.DatabaseKey = "Common.Radio";
            this.option2_TogBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ApplicationL;
            this.option2_TogBtn.Hilighted = false;
            this.option2_TogBtn.IdentifierForControl = null;
            this.option2_TogBtn.Location = new System.Drawing.Point(762, 191);
            this.option2_TogBtn.Name = "option2_TogBtn";
            this.option2_TogBtn.SecureLogging = false;
            this.option2_TogBtn.Size = new System.Drawing.Size(220, 65);
            this.option2_TogBtn.StaticContentControl = true;
            this.option2_TogBtn.TabIndex = 86;
            this.option2_TogBtn.Tag = "option2";
            this.option2_TogBtn.Text = "imageButtonWithLabel1";
            this.option2_TogBtn.TextAlignLocked = false;
            this.option2_TogBtn.TextColorKey = "Form.SmallButtonLabel";
            this.option2_TogBtn.TextDatabaseKey = "CustInfo.Notify.Phone";
            this.option2_TogBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ApplicationL;
            this.option2_TogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.option2_TogBtn.TextMargin = 0;
            this.option2_TogBtn.TextOpacity = 255;
            this.option2_TogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.option2_TogBtn.TextUseParentText = false;
            this.option2_TogBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.option2_TogBtn.UseVisualStyleBackColor = true;
            this.option2_TogBtn.Visible = false;
            this.option2_TogBtn.Click += new System.EventHandler(this.option2_TogBtn_Click);
            // 
            // option_Label
            // 
            this.option_Label.DatabaseKey = "CustInfo.Notify.Choices.Label";
            this.option_Label.Font = new System.Drawing.Font("Arial", 10F);
            this.option_Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ApplicationXH2;
            this.option_Label.ForeColor = System.Drawing.Color.White;
            this.option_Label.IdentifierForControl = null;
            this.option_Label.Location = new System.Drawing.Point(194, 191);
            this.option_Label.Name = "option_Label";
            this.option_Label.Size = new System.Drawing.Size(321, 65);
            this.option_Label.StaticContentControl = true;
            this.option_Label.TabIndex = 87;
            this.option_Label.Text = "label";
            this.option_Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.option_Label.TextAlignLocked = false;
            this.option_Label.TextColorKey = null;
            this.option_Label.TextDatabaseKey = "CustInfo.Notify.Choices.Label";
            this.option_Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ApplicationXH2;
            this.option_Label.TextMargin = 0;
            this.option_Label.TextOpacity = 255;
            this.option_Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.option_Label.TextUseParentText = true;
            this.option_Label.Trimming = StringTrimming.Word;
            this.option_Label.Visible = false;
            // 
            // KioskMessageBox2XL
            // 
            this.ClientSize = new System.Drawing.Size(1322, 496);
            this.Controls.Add(this.option_Label);
            this.Controls.Add(this.option2_TogBtn);
            this.Controls.Add(this.option1_TogBtn);
            this.Controls.Add(this.messageLabel2);
            this.Name = "KioskMessageBox2XL";
            this.Controls.SetChildIndex(this.messageLabel, 0);
            this.Controls.SetChildIndex(this.messageLabel2, 0);
            this.Controls.SetChildIndex(this.option1_TogBtn, 0);
            this.Controls.SetChildIndex(this.option2_TogBtn, 0);
            this.Controls.SetChildIndex(this.option_Label, 0);
            this.ResumeLayout(false);

        }
        #endregion

        protected override bool IsButtonEnabled(ImageButtonWithLabel btn)
        {
            if(optonalButtonsEnabled)
            {
                if(optionDataIfEmptyDisableButtonIndex >= 0)
                {
                    // Always 0 or 1, taken from which toggle button is highlighted.
                    int index = WhichOptionHilightedIndex;
                    if( (optionDataValues != null) &&
                        (optionDataValues.Count > index)&&
                        (optionDataValues[index].Length == 0) &&
                         (btn.Tag is int) &&
                         ((int)btn.Tag == optionDataIfEmptyDisableButtonIndex))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private int whichOptionHilightedIndex
        {
            get
            {
                if(option1_TogBtn.Hilighted)
                {
                    return 0;
                }
                
                return 1;
            }
        }

        private void option1_TogBtn_Click(object sender, EventArgs e)
        {
            this.option1_TogBtn.Hilighted = true;
            this.option2_TogBtn.Hilighted = false;

            if((optionHelpMessages != null) && (optionHelpMessages.Count > 0))
            {
                this.Message2DatabaseKey = optionHelpMessages[0];
            }
            try
            {
                // Example: keys "Ok,Cancel,Edit" with data values ["", "555"] replace "Edit" with
                // if-empty entry 0 here.
                List<string> tempLabels = new List<string>(LabelDatabaseKeys.Split(new char[]{ ',' }));

               // A null data list or a label list that is too short throws, the exception is
               // swallowed, and LabelDatabaseKeys is left as it was; an empty data list selects
               // the default label.
               if((optionDataValues.Count>0)&&(optionDataValues[0].Length == 0))
                {
                    tempLabels[optionModifyButtonIndex] = optionModifyButonIfEmptyLabels[0];
                }
                else
                {
                    tempLabels[optionModifyButtonIndex] = optionModifyButonDefaultLabels[0];
                }
                // The list is joined back with the same comma separator so the other entries keep
                // their positions.
                this.LabelDatabaseKeys = string.Join(",",tempLabels);
                UpdateButtonsAndLabels();
            }
            catch(Exception )
            {
            }

        }

        /// <summary>
        /// Mirrors the option 1 handler, reading index 1 of each list instead of index 0.
        /// </summary>
        private void option2_TogBtn_Click(object sender, EventArgs e)
        {
            this.option1_TogBtn.Hilighted = false;
            this.option2_TogBtn.Hilighted = true;

            if ((optionHelpMessages != null) && (optionHelpMessages.Count > 1))
            {
                this.Message2DatabaseKey = optionHelpMessages[1];
            }

            try
            {
                List<string> tempLabels = new List<string>(LabelDatabaseKeys.Split(new char[] { ',' }));

                if ((optionDataValues.Count > 1) && (optionDataValues[1].Length == 0))
                {
                    tempLabels[optionModifyButtonIndex] = optionModifyButonIfEmptyLabels[1];
                }
                else
                {
                    tempLabels[optionModifyButtonIndex] = optionModifyButonDefaultLabels[1];
                }
                this.LabelDatabaseKeys = string.Join(",", tempLabels);
                UpdateButtonsAndLabels();
            }
            catch (Exception)
            {
            }
        }




        /// <summary>
        /// Only the first two labels are used. A null value throws inside the try, leaving both
        /// buttons hidden and option mode off; an empty string still yields one empty label, so
        /// option 1 is shown.
        /// </summary>
        public string OptionButtonLabels
        {
            set
            {
                try
                {
                    string[] labels = value.Split(new char[] { ',' });
                    optionButtonLabels = new List<string>(labels);

                    if (labels.Length > 0)
                    {
                        this.option1_TogBtn.Visible = true;
                        this.option1_TogBtn.Hilighted = true;
                        this.option1_TogBtn.TextDatabaseKey = labels[0];
                    }

                    if (labels.Length > 1)
                    {
                        this.option2_TogBtn.Visible = true;
                        this.option2_TogBtn.TextDatabaseKey = labels[1];
                    }

                    optonalButtonsEnabled = true;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// A null or empty value leaves the header label hidden.
        /// </summary>
        public string OptionButtonsHearderLabel
        {
            set
            {
                if((value != null)&&(value.Length > 0))
                {
                    this.option_Label.Visible = true;
                    this.option_Label.TextDatabaseKey = value;
                }
            }
        }

        /// <summary>
        /// Entry 0 is the help key for option 1 and entry 1 for option 2; a null value keeps the
        /// previous list.
        /// </summary>
        public string OptionHelpMessageLabels
        {
            set
            {
                try
                {
                    string[] labels = value.Split(new char[] { ',' });
                    optionHelpMessages = new List<string>(labels);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Indexed like the options; used when that option's data value is non-empty.
        /// </summary>
        public string OptionModifyButonDefaultLabels
        {
            set
            {
                try
                {
                    string[] labels = value.Split(new char[] { ',' });
                    optionModifyButonDefaultLabels = new List<string>(labels);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Used instead of the default labels when that option's data value is an empty string.
        /// </summary>
        public string OptionModifyButonIfEmptyLabels
        {
            set
            {
                try
                {
                    string[] labels = value.Split(new char[] { ',' });
                    optionModifyButonIfEmptyLabels = new List<string>(labels);
                }
                catch (Exception)
                {
                }
            }
        }

        public int OptionDataIfEmptyDisableButtonIndex
        {
            set
            {
                try
                {
                    optionDataIfEmptyDisableButtonIndex = value;
                }
                catch (Exception)
                {
                }
            }
        }

        public string OptionDataValues
        {
            set
            {
                try
                {
                    string[] labels = value.Split(new char[] { ',' });
                    optionDataValues = new List<string>(labels);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Option 2 counts as highlighted whenever option 1 is not, including when neither button
        /// is shown.
        /// </summary>
        public int WhichOptionHilightedIndex
        {
            get
            {
                if(option1_TogBtn.Hilighted)
                {
                    return 0;
                }
                
                return 1;
                }
        }
    }
}
