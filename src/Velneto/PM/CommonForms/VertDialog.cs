/*
 * Shows a dialog with rounded corners, a message and up to three rows, each made of an image
 * button, a main label and a small label. The constructor groups each row's controls into an array
 * and hides every row. Setting an Assetline property fills that row from a comma-separated list of
 * keys and shows it. ShowDialog clips the form to the rounded shape before showing it. Clicking a
 * row's button or either of its labels stores that button's Tag in ButtonPressed and closes the
 * dialog.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.Common.Session;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.CommonForms
{
    public class VertDialog : DialogBaseForm
    {
        #region Controls
        [System.CLSCompliant(false)]
        protected TransparentLabel message_Label;

        [System.CLSCompliant(false)]
        protected TransparentLabel oneText_Label;
        [System.CLSCompliant(false)]
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel twoText_Label;
        [System.CLSCompliant(false)]
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton two_Button;
        [System.CLSCompliant(false)]
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel threeText_Label;
        [System.CLSCompliant(false)]
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton three_Button;
        [System.CLSCompliant(false)]
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton one_Button;
        [System.CLSCompliant(false)]
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel one_Label;
        [System.CLSCompliant(false)]
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel two_Label;
        [System.CLSCompliant(false)]
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel three_Label;
        [System.CLSCompliant(false)]
        protected int _cornerRadius = 70;
        #endregion Controls

        #region Data Members
        /// <summary>
        /// Each row array holds the button, the main label and the small label, in that order.
        /// SetAssetLine maps keys by this position, and myLabelClick takes index 0 as the row's
        /// button.
        /// </summary>
        object[] assetLine0;
        object[] assetLine1;
        object[] assetLine2;
        /// <summary>
        /// Holds the three row arrays so that myLabelClick can find which row a clicked label
        /// belongs to.
        /// </summary>
        object[] assetLines;
        /// <summary>
        /// Starts at 0, which is also the Tag value the first row's button reports.
        /// </summary>
        int _buttonIndex;
        LoggingHelper _logger;
        #endregion Data Members

        #region Constructor
        public VertDialog()
        {
            InitializeComponent();
            _logger = new LoggingHelper("VirtDialog");
            assetLine0 = new object[] { one_Button, oneText_Label, one_Label };
            assetLine1 = new object[] { two_Button, twoText_Label, two_Label };
            assetLine2 = new object[] { three_Button, threeText_Label, three_Label };
            assetLines = new object[] { assetLine0, assetLine1, assetLine2 };
            // Rows stay hidden until their Assetline setter is called.
            AssetLineVisibility(assetLine0, false);
            AssetLineVisibility(assetLine1, false);
            AssetLineVisibility(assetLine2, false);
        }

        #endregion Constructor

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.message_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.one_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.one_Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.oneText_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.twoText_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.two_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.two_Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.threeText_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.three_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.three_Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SuspendLayout();
            // 
            // message_Label
            // 
            this.message_Label.Anchor = global::System.Windows.Forms.AnchorStyles.Top;
            this.message_Label.DatabaseKey = "MessagE";
            this.message_Label.Font = new global::System.Drawing.Font("Arial", 13F, global::System.Drawing.FontStyle.Bold);
            this.message_Label.FontCategory = global::Velneto.RetailPlatform.Media.TextCategory.Text_Large;
            this.message_Label.ForeColor = global::System.Drawing.Color.White;
            this.message_Label.IdentifierForControl = null;
            this.message_Label.Location = new global::System.Drawing.Point(104, 12);
            this.message_Label.Name = "message_Label";
            this.message_Label.Size = new global::System.Drawing.Size(515, 81);
            this.message_Label.StaticContentControl = true;
            this.message_Label.TabIndex = 14;
            this.message_Label.Text = "label";
            this.message_Label.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.message_Label.TextAlignLocked = false;
            this.message_Label.TextColorKey = null;
            this.message_Label.TextDatabaseKey = "MessagE";
            this.message_Label.TextFontCategory = global::Velneto.RetailPlatform.Media.TextCategory.Text_Large;
            this.message_Label.TextMargin = 0;
            this.message_Label.TextOpacity = ((byte)(255));
            this.message_Label.TextTrimming = global::System.Drawing.StringTrimming.Word;
            this.message_Label.TextUseParentText = true;
            this.message_Label.Trimming = global::System.Drawing.StringTrimming.Word;
            // 
            // one_Label
            // 
            this.one_Label.Anchor = global::System.Windows.Forms.AnchorStyles.Top;
            this.one_Label.DatabaseKey = "SmallLabelA";
            this.one_Label.Font = new global::System.Drawing.Font("Arial", 13F, global::System.Drawing.FontStyle.Bold);
            this.one_Label.FontCategory = global::Velneto.RetailPlatform.Media.TextCategory.Text_Small;
            this.one_Label.ForeColor = global::System.Drawing.Color.White;
            this.one_Label.IdentifierForControl = null;
            this.one_Label.Location = new global::System.Drawing.Point(181, 157);
            this.one_Label.Name = "one_Label";
            this.one_Label.Size = new global::System.Drawing.Size(438, 22);
            this.one_Label.StaticContentControl = true;
            this.one_Label.TabIndex = 13;
            this.one_Label.Text = "label";
            this.one_Label.TextAlignLocked = false;
            this.one_Label.TextColorKey = null;
            this.one_Label.TextDatabaseKey = "SmallLabelA";
            this.one_Label.TextFontCategory = global::Velneto.RetailPlatform.Media.TextCategory.Text_Small;
            this.one_Label.TextMargin = 0;
            this.one_Label.TextOpacity = ((byte)(255));
            this.one_Label.TextTrimming = global::System.Drawing.StringTrimming.Word;
            this.one_Label.TextUseParentText = true;
            this.one_Label.Trimming = global::System.Drawing.StringTrimming.Word;
            this.one_Label.Click += new global::System.EventHandler(this.myLabelClick);
            // 
            // one_Button
            // 
            this.one_Button.DatabaseKey = "Dialog.Button.MorePictures";
            this.one_Button.FontCategory = global::Velneto.RetailPlatform.Media.TextCategory.Text_Large;
            this.one_Button.Hilighted = false;
            this.one_Button.IdentifierForControl = null;
            this.one_Button.Location = new global::System.Drawing.Point(92, 104);
            this.one_Button.Name = "one_Button";
            this.one_Button.SecureLogging = false;
            this.one_Button.Size = new global::System.Drawing.Size(77, 77);
            this.one_Button.StaticContentControl = true;
            this.one_Button.TabIndex = 12;
            this.one_Button.Tag = "0";
            this.one_Button.Text = null;
            this.one_Button.TextAlignLocked = false;
            this.one_Button.TextColorKey = null;
            this.one_Button.TextDatabaseKey = null;
            this.one_Button.TextFontCategory = global::Velneto.RetailPlatform.Media.TextCategory.Text_Large;
            this.one_Button.TextMargin = 0;
            this.one_Button.TextOpacity = ((byte)(255));
            this.one_Button.TextTrimming = global::System.Drawing.StringTrimming.Word;
            this.one_Button.TextUseParentText = false;
            this.one_Button.Trimming = global::System.Drawing.StringTrimming.Word;
            this.one_Button.Click += new global::System.EventHandler(this.myButtonClick);
            // 
            // oneText_Label
            // 
            this.oneText_Label.Anchor = global::System.Windows.Forms.AnchorStyles.Top;
            this.oneText_Label.DatabaseKey = "LabelA";
            this.oneText_Label.Font = new global::System.Drawing.Font("Arial", 13F, global::System.Drawing.FontStyle.Bold);
            this.oneText_Label.FontCategory = global::Velneto.RetailPlatform.Media.TextCategory.Text_Medium;
            this.oneText_Label.ForeColor = global::System.Drawing.Color.White;
            this.oneText_Label.IdentifierForControl = null;
            this.oneText_Label.Location = new global::System.Drawing.Point(181, 118);
            this.oneText_Label.Name = "oneText_Label";
            this.oneText_Label.Size = new global::System.Drawing.Size(452, 34);
            this.oneText_Label.StaticContentControl = true;
            this.oneText_Label.TabIndex = 15;
            this.oneText_Label.Text = "label";
            this.oneText_Label.TextAlign = global::System.Drawing.ContentAlignment.BottomLeft;
            this.oneText_Label.TextAlignLocked = false;
            this.oneText_Label.TextColorKey = null;
            this.oneText_Label.TextDatabaseKey = "LabelA";
            this.oneText_Label.TextFontCategory = global::Velneto.RetailPlatform.Media.TextCategory.Text_Medium;
            this.oneText_Label.TextMargin = 0;
            this.oneText_Label.TextOpacity = ((byte)(255));
            this.oneText_Label.TextTrimming = global::System.Drawing.StringTrimming.Word;
            this.oneText_Label.TextUseParentText = true;
            this.oneText_Label.Trimming = global::System.Drawing.StringTrimming.Word;
            this.oneText_Label.Click += new global::System.EventHandler(this.myLabelClick);
            // 
            // twoText_Label
            // 
            this.twoText_Label.Anchor = global::System.Windows.Forms.AnchorStyles.Top;
            this.twoText_Label.DatabaseKey = "LabelB";
            this.twoText_Label.Font = new global::System.Drawing.Font("Arial", 13F, global::System.Drawing.FontStyle.Bold);
            this.twoText_Label.FontCategory = global::Velneto.RetailPlatform.Media.TextCategory.Text_XLarge;
            this.twoText_Label.ForeColor = global::System.Drawing.Color.White;
            this.twoText_Label.IdentifierForControl = null;
            this.twoText_Label.Location = new global::System.Drawing.Point(181, 209);
            this.twoText_Label.Name = "twoText_Label";
            this.twoText_Label.Size = new global::System.Drawing.Size(452, 34);
            this.twoText_Label.StaticContentControl = true;
            this.twoText_Label.TabIndex = 18;
            this.twoText_Label.Text = "label";
            this.twoText_Label.TextAlign = global::System.Drawing.ContentAlignment.BottomLeft;
            this.twoText_Label.TextAlignLocked = false;
            this.twoText_Label.TextColorKey = null;
            this.twoText_Label.TextDatabaseKey = "LabelB";
            this.twoText_Label.TextFontCategory = global::Velneto.RetailPlatform.Media.TextCategory.Text_XLarge;
            this.twoText_Label.TextMargin = 0;
            this.twoText_Label.TextOpacity = ((byte)(255));
            this.twoText_Label.TextTrimming = global::System.Drawing.StringTrimming.Word;
            this.twoText_Label.TextUseParentText = true;
            this.twoText_Label.Trimming = global::System.Drawing.StringTrimming.Word;
            this.twoText_Label.Click += new global::System.EventHandler(this.myLabelClick);
            // 
            // two_Label
            // 
            this.two_Label.Anchor = global::System.Windows.Forms.AnchorStyles.Top;
            this.two_Label.DatabaseKey = "SmallLabelB";
            this.two_Label.Font = new global::System.Drawing.Font("Arial", 13F, global::System.Drawing.FontStyle.Bold);
            this.two_Label.FontCategory = global::Velneto.RetailPlatform.Media.TextCategory.Text_Small;
            this.two_Label.ForeColor = global::System.Drawing.Color.White;
            this.two_Label.IdentifierForControl = null;
            this.two_Label.Location = new global::System.Drawing.Point(181, 248);
            this.two_Label.Name = "two_Label";
            this.two_Label.Size = new global::System.Drawing.Size(438, 22);
            this.two_Label.StaticContentControl = true;
            this.two_Label.TabIndex = 17;
            this.two_Label.Text = "label";
            this.two_Label.TextAlignLocked = false;
            this.two_Label.TextColorKey = null;
            this.two_Label.TextDatabaseKey = "SmallLabelB";
            this.two_Label.TextFontCategory = global::Velneto.RetailPlatform.Media.TextCategory.Text_Small;
            this.two_Label.TextMargin = 0;
            this.two_Label.TextOpacity = ((byte)(255));
            this.two_Label.TextTrimming = global::System.Drawing.StringTrimming.Word;
            this.two_Label.TextUseParentText = true;
            this.two_Label.Trimming = global::System.Drawing.StringTrimming.Word;
            this.two_Label.Click += new global::System.EventHandler(this.myLabelClick);
            // 
            // two_Button
            // 
            this.two_Button.DatabaseKey = "Dialog.Button.MorePictures";
            this.two_Button.FontCategory = global::Velneto.RetailPlatform.Media.TextCategory.Text_Large;
            this.two_Button.Hilighted = false;
            this.two_Button.IdentifierForControl = null;
            this.two_Button.Location = new global::System.Drawing.Point(92, 194);
            this.two_Button.Name = "two_Button";
            this.two_Button.SecureLogging = false;
            this.two_Button.Size = new global::System.Drawing.Size(77, 77);
            this.two_Button.StaticContentControl = true;
            this.two_Button.TabIndex = 16;
            this.two_Button.Tag = "1";
            this.two_Button.Text = null;
            this.two_Button.TextAlignLocked = false;
            this.two_Button.TextColorKey = null;
            this.two_Button.TextDatabaseKey = null;
            this.two_Button.TextFontCategory = global::Velneto.RetailPlatform.Media.TextCategory.Text_Large;
            this.two_Button.TextMargin = 0;
            this.two_Button.TextOpacity = ((byte)(255));
            this.two_Button.TextTrimming = global::System.Drawing.StringTrimming.Word;
            this.two_Button.TextUseParentText = false;
            this.two_Button.Trimming = global::System.Drawing.StringTrimming.Word;
            this.two_Button.Click += new global::System.EventHandler(this.myButtonClick);
            // 
            // threeText_Label
            // 
            this.threeText_Label.Anchor = global::System.Windows.Forms.AnchorStyles.Top;
            this.threeText_Label.DatabaseKey = "LabelC";
            this.threeText_Label.Font = new global::System.Drawing.Font("Arial", 13F, global::System.Drawing.FontStyle.Bold);
            this.threeText_Label.FontCategory = global::Velneto.RetailPlatform.Media.TextCategory.Text_XLarge;
            this.threeText_Label.ForeColor = global::System.Drawing.Color.White;
            this.threeText_Label.IdentifierForControl = null;
            this.threeText_Label.Location = new global::System.Drawing.Point(181, 300);
            this.threeText_Label.Name = "threeText_Label";
            this.threeText_Label.Size = new global::System.Drawing.Size(452, 34);
            this.threeText_Label.StaticContentControl = true;
            this.threeText_Label.TabIndex = 21;
            this.threeText_Label.Text = "label";
            this.threeText_Label.TextAlign = global::System.Drawing.ContentAlignment.BottomLeft;
            this.threeText_Label.TextAlignLocked = false;
            this.threeText_Label.TextColorKey = null;
            this.threeText_Label.TextDatabaseKey = "LabelC";
            this.threeText_Label.TextFontCategory = global::Velneto.RetailPlatform.Media.TextCategory.Text_XLarge;
            this.threeText_Label.TextMargin = 0;
            this.threeText_Label.TextOpacity = ((byte)(255));
            this.threeText_Label.TextTrimming = global::System.Drawing.StringTrimming.Word;
            this.threeText_Label.TextUseParentText = true;
            this.threeText_Label.Trimming = global::System.Drawing.StringTrimming.Word;
            this.threeText_Label.Click += new global::System.EventHandler(this.myLabelClick);
            // 
            // three_Label
            // 
            this.three_Label.Anchor = global::System.Windows.Forms.AnchorStyles.Top;
            this.three_Label.DatabaseKey = "SmallLabelC";
            this.three_Label.Font = new global::System.Drawing.Font("Arial", 13F, global::System.Drawing.FontStyle.Bold);
            this.three_Label.FontCategory = global::Velneto.RetailPlatform.Media.TextCategory.Text_Small;
            this.three_Label.ForeColor = global::System.Drawing.Color.White;
            this.three_Label.IdentifierForControl = null;
            this.three_Label.Location = new global::System.Drawing.Point(181, 339);
            this.three_Label.Name = "three_Label";
            this.three_Label.Size = new global::System.Drawing.Size(438, 22);
            this.three_Label.StaticContentControl = true;
            this.three_Label.TabIndex = 22;
            this.three_Label.Text = "label";
            this.three_Label.TextAlignLocked = false;
            this.three_Label.TextColorKey = null;
            this.three_Label.TextDatabaseKey = "SmallLabelC";
            this.three_Label.TextFontCategory = global::Velneto.RetailPlatform.Media.TextCategory.Text_Small;
            this.three_Label.TextMargin = 0;
            this.three_Label.TextOpacity = ((byte)(255));
            this.three_Label.TextTrimming = global::System.Drawing.StringTrimming.Word;
            this.three_Label.TextUseParentText = true;
            this.three_Label.Trimming = global::System.Drawing.StringTrimming.Word;
            this.three_Label.Click += new global::System.EventHandler(this.myLabelClick);
            // 
            // three_Button
            // 
            this.three_Button.DatabaseKey = "Common.SmallCancelYellow";
            this.three_Button.FontCategory = global::Velneto.RetailPlatform.Media.TextCategory.Text_Large;
            this.three_Button.Hilighted = false;
            this.three_Button.IdentifierForControl = null;
            this.three_Button.Location = new global::System.Drawing.Point(92, 285);
            this.three_Button.Name = "three_Button";
            this.three_Button.SecureLogging = false;
            this.three_Button.Size = new global::System.Drawing.Size(77, 77);
            this.three_Button.StaticContentControl = true;
            this.three_Button.TabIndex = 19;
            this.three_Button.Tag = "2";
            this.three_Button.Text = null;
            this.three_Button.TextAlignLocked = false;
            this.three_Button.TextColorKey = null;
            this.three_Button.TextDatabaseKey = null;
            this.three_Button.TextFontCategory = global::Velneto.RetailPlatform.Media.TextCategory.Text_Large;
            this.three_Button.TextMargin = 0;
            this.three_Button.TextOpacity = ((byte)(255));
            this.three_Button.TextTrimming = global::System.Drawing.StringTrimming.Word;
            this.three_Button.TextUseParentText = false;
            this.three_Button.Trimming = global::System.Drawing.StringTrimming.Word;
            this.three_Button.Click += new global::System.EventHandler(this.myButtonClick);
            // 
            // VertDialog
            // 
            this.BackgroundDatabaseKey = "Dialog.Background.Question";
            this.ClientSize = new global::System.Drawing.Size(666, 416);
            this.Controls.Add(this.message_Label);
            this.Controls.Add(this.three_Label);
            this.Controls.Add(this.threeText_Label);
            this.Controls.Add(this.two_Label);
            this.Controls.Add(this.twoText_Label);
            this.Controls.Add(this.one_Label);
            this.Controls.Add(this.oneText_Label);
            this.Controls.Add(this.three_Button);
            this.Controls.Add(this.two_Button);
            this.Controls.Add(this.one_Button);
            this.DoubleBuffered = true;
            this.Location = new global::System.Drawing.Point(0, 0);
            this.Name = "VertDialog";
            this.Controls.SetChildIndex(this.one_Button, 0);
            this.Controls.SetChildIndex(this.two_Button, 0);
            this.Controls.SetChildIndex(this.three_Button, 0);
            this.Controls.SetChildIndex(this.oneText_Label, 0);
            this.Controls.SetChildIndex(this.one_Label, 0);
            this.Controls.SetChildIndex(this.twoText_Label, 0);
            this.Controls.SetChildIndex(this.two_Label, 0);
            this.Controls.SetChildIndex(this.threeText_Label, 0);
            this.Controls.SetChildIndex(this.three_Label, 0);
            this.Controls.SetChildIndex(this.message_Label, 0);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// The region is rebuilt from the current size and CornerRadius on every call. This hides
        /// the base method rather than overriding it, so a call made through a DialogBaseForm
        /// reference skips SetRegion.
        /// </summary>
        public DialogResult ShowDialog()
        {
            SetRegion();
            return base.ShowDialog();
        }

        /// <summary>
        /// Holds the parsed Tag of the clicked button: 0, 1 or 2 for the rows from top to bottom.
        /// </summary>
        public int ButtonPressed
        {
            get
            {
                return _buttonIndex;
            }
            set
            {
                _buttonIndex = value;
            }
        }

        /// <summary>
        /// The value is passed on as a text key, not as the text to display.
        /// </summary>
        public string MessageText
        {
            set
            {
                message_Label.TextDatabaseKey = value;
            }
        }

        /// <summary>
        /// Up to three keys map in order to the button image, the main label text and the small
        /// label text. For example, "A,B" sets the button and the main label and leaves the small
        /// label as it was. A fourth entry indexes past the row array and throws. The row is shown
        /// even when only part of it was set.
        /// </summary>
        public string Assetline0
        {
            set
            {
                SetAssetLine(assetLine0, value);
                AssetLineVisibility(assetLine0, true);
            }
        }

        public string Assetline1
        {
            set
            {
                SetAssetLine(assetLine1, value);
                AssetLineVisibility(assetLine1, true);
            }
        }

        public string Assetline2
        {
            set
            {
                SetAssetLine(assetLine2, value);
                AssetLineVisibility(assetLine2, true);
            }
        }

        /// <summary>
        /// Takes effect at the next ShowDialog, when SetRegion reads it.
        /// </summary>
        public int CornerRadius
        {
            set
            {
                _cornerRadius = value;
            }
        }

        /// <summary>
        /// Traces one arc in a radius-sized square at each corner, clockwise from the top left, and
        /// CloseFigure joins them with straight edges. With the default of 70, each square is 70 by
        /// 70, so each corner has a radius of 35.
        /// </summary>
        private void SetRegion()
        {
            RectangleF rectangle1 = new RectangleF(0, 0, Width, Height);
            RectangleF rectangle2 = new RectangleF(0, 0, _cornerRadius, _cornerRadius);

            GraphicsPath pathtTopLeft = new GraphicsPath();
            pathtTopLeft.AddArc(rectangle2, 180, 90);
            // The same rectangle is moved step by step, and each move keeps the other coordinate.
            // The order of the steps is therefore what places the square in each corner.
            rectangle2.X = rectangle1.Right - _cornerRadius;
            pathtTopLeft.AddArc(rectangle2, 270, 90);
            rectangle2.Y = rectangle1.Bottom - _cornerRadius;
            pathtTopLeft.AddArc(rectangle2, 0, 90);
            rectangle2.X = 0;
            pathtTopLeft.AddArc(rectangle2, 90, 90);

            pathtTopLeft.CloseFigure();

            Region = new Region(pathtTopLeft);
        }

        private void AssetLineVisibility(object[] assetLine, bool visible)
        {
            // Each element must be a Control, or the cast gives null.
            foreach (object tmp in assetLine)
            {
                Control cTmp = tmp as Control;
                cTmp.Visible = visible;
            }
        }

        private void SetAssetLine(object[] assetList, string assetsString)
        {
            string[] assets = assetsString.Split(',');
            for (int j = 0; j < assets.Length; j++)
            {
                Control cTmp = (Control)assetList[j];
                // Elements of any other type are skipped, and their key goes unused.
                if (cTmp is ImageButton)
                {
                    ImageButton tmpImageButton = cTmp as ImageButton;
                    tmpImageButton.DatabaseKey = assets[j];
                }
                else if (cTmp is TransparentLabel)
                {
                    TransparentLabel tmpLabel = cTmp as TransparentLabel;
                    tmpLabel.TextDatabaseKey = assets[j];
                }
            }
        }

        private void myButtonClick(object sender, EventArgs e)
        {
            ImageButton pButton = sender as ImageButton;
            if (pButton != null)
            {
                // Tags are the strings "0", "1" and "2" set in InitializeComponent, so the cast
                // and parse depend on them.
                ButtonPressed = int.Parse((string)pButton.Tag);
                _logger.LogInfo("Button clicked: Tag[{0}] Name[{1}]", ButtonPressed, pButton.Name);
            }
            // The dialog closes even when the sender is not an ImageButton.
            Close();
        }

        private void myLabelClick(object sender, EventArgs e)
        {
            TransparentLabel pLabel = sender as TransparentLabel;
            // When the sender matches a label in a row, the row's button is forwarded to
            // myButtonClick, so clicking a label gives the same result as clicking its row's
            // button. message_Label belongs to no row.
            foreach(object[] oArrayTmp in assetLines)
            {
                foreach(object oTmp in oArrayTmp)
                {
                    Control cTmp = (Control)oTmp;
                    if(cTmp is TransparentLabel)
                    {
                        if (oTmp == sender)
                        {
                            _logger.LogInfo("Label clicked: Name[{0}]", ((TransparentLabel)cTmp).Name);
                            myButtonClick((object)oArrayTmp[0], e);
                        }
                    }
                }
            }
        }
    }
}
