/*
 * A kiosk setup screen where the operator picks a print finish (satin, glossy or ask customer) and
 * a white-border option (yes, no or ask customer). On activation it tells the controller the form
 * is being entered, then handles each option group on its own: it either hides the group's
 * controls or checks the toggle that matches the controller's current string. Toggle clicks work
 * as radio buttons: each click checks one toggle, clears its two siblings and writes a fixed
 * string back to the controller. The form stores no selection itself. The Done action saves
 * through the controller, leaves the form, then runs the base handling.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.HubAndSpoke
{
    public class FormHubAndSpokeThermalOptions : SetupKioskFormBase, IKioskActionSettings, IKioskViewTransition
    {
        /// <summary>
        /// The strings exchanged here are "Satin", "Glossy" and "AskCustomer" for the finish, and
        /// "Yes", "No" and "AskCustomer" for the border; the form compares and writes exactly these
        /// values.
        /// </summary>
        public interface IController
        {
            bool ShouldShowControlGroup(SettingType settingType);
            String PrintFinishing { get; set; }
            String WhiteBorder { get; set; }
            bool SettingsChanged { get; }
            void SaveSettings();
            void EnteringForm();
            void LeavingForm();
        }

        /// <summary>
        /// Finish and Border share the underlying values of PrintFinish and WhiteBorder, so
        /// ShouldShowControlGroup sees the same value whichever name a caller uses.
        /// </summary>
        public enum SettingType
        {
            PrintFinish,
            WhiteBorder,
            // the names the XL view gives them
            Finish = PrintFinish,
            Border = WhiteBorder,
        }

        private IController MyController
        {
            // The "as" cast gives null when the assigned controller does not implement
            // IController, and every use below would then throw NullReferenceException.
            get { return Controller as IController; }
        }

        #region Controls
        private BorderPanel panelMain;
        private TransparentLabel labelPrintFinish;
        private ImageToggleButton _toggleFinishGlossy;
        private ImageToggleButton _toggleFinishAsk;
        private TransparentLabel labelFinishGlossy;
        private TransparentLabel labelFinishAsk;
        private ImageToggleButton _toggleFinishSatin;
        private TransparentLabel labelFinishSatin;
        private TransparentLabel labelClearCaptionAskCustomer;
        private TransparentLabel labelWhiteBorder;
        private TransparentLabel labelBorderYes;
        private TransparentLabel labelBorderNo;
        private TransparentLabel labelBorderAsk;
        private ImageToggleButton _toggleBorderAsk;
        private ImageToggleButton _toggleBorderNo;
        private ImageToggleButton _toggleBorderYes;
        private BorderPanel borderPanel2;
        private BorderPanel borderPanel5;
        private System.ComponentModel.Container components;
        #endregion

        #region Construction / Dispose
        public FormHubAndSpokeThermalOptions(ViewSettings viewSettings) :
            base(viewSettings)
        {
            InitializeComponent();
            // These assignments must follow InitializeComponent, which sets each finish toggle's
            // Text to null. They are display text only; the values sent to the controller are set
            // in the click handlers.
            _toggleFinishSatin.Text = "Matte/Satin";
            _toggleFinishGlossy.Text = "Glossy";
            _toggleFinishAsk.Text = "AskCustomer";
        }

        /// <summary>
        /// The components container is released only when disposing is true; the base class is
        /// disposed in both cases.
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

        #region Included Code

        /// <summary>
        /// The satin label's text is built once here by joining two media strings with " / ". The
        /// closing SetChildIndex(..., 0) calls each move a control to the front in turn, so
        /// panelMain ends up behind everything and borderPanel5 ends up in front.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelMain = new BorderPanel();
            this.labelPrintFinish = new TransparentLabel();
            this._toggleFinishSatin = new ImageToggleButton();
            this._toggleFinishGlossy = new ImageToggleButton();
            this._toggleFinishAsk = new ImageToggleButton();
            this.labelFinishSatin = new TransparentLabel();
            this.labelFinishGlossy = new TransparentLabel();
            this.labelFinishAsk = new TransparentLabel();
            this.labelClearCaptionAskCustomer = new TransparentLabel();
            this.labelWhiteBorder = new TransparentLabel();
            this.labelBorderYes = new TransparentLabel();
            this.labelBorderNo = new TransparentLabel();
            this.labelBorderAsk = new TransparentLabel();
            this._toggleBorderYes = new ImageToggleButton();
            this._toggleBorderNo = new ImageToggleButton();
            this._toggleBorderAsk = new ImageToggleButton();
            this.borderPanel2 = new BorderPanel();
            this.borderPanel5 = new BorderPanel();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.DatabaseKey = "Setup.Panel";
            this.panelMain.Location = new System.Drawing.Point(3, 84);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(704, 679);
            this.panelMain.TabIndex = 1;
            // 
            // labelPrintFinish
            // 
            this.labelPrintFinish.DatabaseKey = "labelPrintFinish";
            this.labelPrintFinish.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelPrintFinish.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.labelPrintFinish.ForeColor = System.Drawing.Color.White;
            this.labelPrintFinish.IdentifierForControl = null;
            this.labelPrintFinish.Location = new System.Drawing.Point(33, 449);
            this.labelPrintFinish.Name = "labelPrintFinish";
            this.labelPrintFinish.Size = new System.Drawing.Size(318, 36);
            this.labelPrintFinish.StaticContentControl = true;
            this.labelPrintFinish.TabIndex = 24;
            this.labelPrintFinish.Text = "labelPrintFinish";
            this.labelPrintFinish.TextAlignLocked = false;
            this.labelPrintFinish.TextColorKey = null;
            this.labelPrintFinish.TextDatabaseKey = "labelPrintFinish";
            this.labelPrintFinish.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.labelPrintFinish.TextMargin = 0;
            this.labelPrintFinish.TextOpacity = 255;
            this.labelPrintFinish.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelPrintFinish.TextUseParentText = true;
            this.labelPrintFinish.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _toggleFinishSatin
            // 
            this._toggleFinishSatin.Checked = false;
            this._toggleFinishSatin.DatabaseKey = "Common.Radio";
            this._toggleFinishSatin.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Highlight;
            this._toggleFinishSatin.Hilighted = false;
            this._toggleFinishSatin.IdentifierForControl = null;
            this._toggleFinishSatin.Location = new System.Drawing.Point(26, 489);
            this._toggleFinishSatin.Name = "_toggleFinishSatin";
            this._toggleFinishSatin.SecureLogging = false;
            this._toggleFinishSatin.Size = new System.Drawing.Size(62, 62);
            this._toggleFinishSatin.StaticContentControl = true;
            this._toggleFinishSatin.TabIndex = 28;
            this._toggleFinishSatin.Text = null;
            this._toggleFinishSatin.TextAlignLocked = false;
            this._toggleFinishSatin.TextColorKey = null;
            this._toggleFinishSatin.TextDatabaseKey = null;
            this._toggleFinishSatin.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Highlight;
            this._toggleFinishSatin.TextMargin = 0;
            this._toggleFinishSatin.TextOpacity = 255;
            this._toggleFinishSatin.TextTrimming = System.Drawing.StringTrimming.Word;
            this._toggleFinishSatin.TextUseParentText = false;
            this._toggleFinishSatin.Trimming = System.Drawing.StringTrimming.Word;
            this._toggleFinishSatin.Click += new System.EventHandler(this._toggleFinishSatin_Click);
            // 
            // _toggleFinishGlossy
            // 
            this._toggleFinishGlossy.Checked = false;
            this._toggleFinishGlossy.DatabaseKey = "Common.Radio";
            this._toggleFinishGlossy.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Highlight;
            this._toggleFinishGlossy.Hilighted = false;
            this._toggleFinishGlossy.IdentifierForControl = null;
            this._toggleFinishGlossy.Location = new System.Drawing.Point(26, 569);
            this._toggleFinishGlossy.Name = "_toggleFinishGlossy";
            this._toggleFinishGlossy.SecureLogging = false;
            this._toggleFinishGlossy.Size = new System.Drawing.Size(62, 62);
            this._toggleFinishGlossy.StaticContentControl = true;
            this._toggleFinishGlossy.TabIndex = 29;
            this._toggleFinishGlossy.Text = null;
            this._toggleFinishGlossy.TextAlignLocked = false;
            this._toggleFinishGlossy.TextColorKey = null;
            this._toggleFinishGlossy.TextDatabaseKey = null;
            this._toggleFinishGlossy.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Highlight;
            this._toggleFinishGlossy.TextMargin = 0;
            this._toggleFinishGlossy.TextOpacity = 255;
            this._toggleFinishGlossy.TextTrimming = System.Drawing.StringTrimming.Word;
            this._toggleFinishGlossy.TextUseParentText = false;
            this._toggleFinishGlossy.Trimming = System.Drawing.StringTrimming.Word;
            this._toggleFinishGlossy.Click += new System.EventHandler(this._toggleFinishGlossy_Click);
            // 
            // _toggleFinishAsk
            // 
            this._toggleFinishAsk.Checked = false;
            this._toggleFinishAsk.DatabaseKey = "Common.Radio";
            this._toggleFinishAsk.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Highlight;
            this._toggleFinishAsk.Hilighted = false;
            this._toggleFinishAsk.IdentifierForControl = null;
            this._toggleFinishAsk.Location = new System.Drawing.Point(26, 648);
            this._toggleFinishAsk.Name = "_toggleFinishAsk";
            this._toggleFinishAsk.SecureLogging = false;
            this._toggleFinishAsk.Size = new System.Drawing.Size(62, 62);
            this._toggleFinishAsk.StaticContentControl = true;
            this._toggleFinishAsk.TabIndex = 30;
            this._toggleFinishAsk.Text = null;
            this._toggleFinishAsk.TextAlignLocked = false;
            this._toggleFinishAsk.TextColorKey = null;
            this._toggleFinishAsk.TextDatabaseKey = null;
            this._toggleFinishAsk.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Highlight;
            this._toggleFinishAsk.TextMargin = 0;
            this._toggleFinishAsk.TextOpacity = 255;
            this._toggleFinishAsk.TextTrimming = System.Drawing.StringTrimming.Word;
            this._toggleFinishAsk.TextUseParentText = false;
            this._toggleFinishAsk.Trimming = System.Drawing.StringTrimming.Word;
            this._toggleFinishAsk.Click += new System.EventHandler(this._toggleFinishAsk_Click);
            // 
            // labelFinishSatin
            // 
            this.labelFinishSatin.DatabaseKey = "labelFinishSatin";
            this.labelFinishSatin.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelFinishSatin.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.labelFinishSatin.ForeColor = System.Drawing.Color.White;
            this.labelFinishSatin.IdentifierForControl = null;
            this.labelFinishSatin.Location = new System.Drawing.Point(87, 501);
            this.labelFinishSatin.Name = "labelFinishSatin";
            this.labelFinishSatin.Size = new System.Drawing.Size(264, 36);
            this.labelFinishSatin.StaticContentControl = true;
            this.labelFinishSatin.TabIndex = 31;
            this.labelFinishSatin.Text = MediaSupport.Instance.GetTextString("labelFinishMatte") + " / " + MediaSupport.Instance.GetTextString("labelFinishSatin");
            this.labelFinishSatin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelFinishSatin.TextAlignLocked = false;
            this.labelFinishSatin.TextColorKey = null;
            this.labelFinishSatin.TextDatabaseKey = "";
            this.labelFinishSatin.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.labelFinishSatin.TextMargin = 0;
            this.labelFinishSatin.TextOpacity = 255;
            this.labelFinishSatin.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelFinishSatin.TextUseParentText = true;
            this.labelFinishSatin.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelFinishGlossy
            // 
            this.labelFinishGlossy.DatabaseKey = "labelFinishGlossy";
            this.labelFinishGlossy.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelFinishGlossy.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.labelFinishGlossy.ForeColor = System.Drawing.Color.White;
            this.labelFinishGlossy.IdentifierForControl = null;
            this.labelFinishGlossy.Location = new System.Drawing.Point(87, 581);
            this.labelFinishGlossy.Name = "labelFinishGlossy";
            this.labelFinishGlossy.Size = new System.Drawing.Size(370, 36);
            this.labelFinishGlossy.StaticContentControl = true;
            this.labelFinishGlossy.TabIndex = 32;
            this.labelFinishGlossy.Text = "labelFinishGlossy";
            this.labelFinishGlossy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelFinishGlossy.TextAlignLocked = false;
            this.labelFinishGlossy.TextColorKey = null;
            this.labelFinishGlossy.TextDatabaseKey = "labelFinishGlossy";
            this.labelFinishGlossy.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.labelFinishGlossy.TextMargin = 0;
            this.labelFinishGlossy.TextOpacity = 255;
            this.labelFinishGlossy.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelFinishGlossy.TextUseParentText = true;
            this.labelFinishGlossy.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelFinishAsk
            // 
            this.labelFinishAsk.DatabaseKey = "labelFinishAsk";
            this.labelFinishAsk.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelFinishAsk.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.labelFinishAsk.ForeColor = System.Drawing.Color.White;
            this.labelFinishAsk.IdentifierForControl = null;
            this.labelFinishAsk.Location = new System.Drawing.Point(87, 661);
            this.labelFinishAsk.Name = "labelFinishAsk";
            this.labelFinishAsk.Size = new System.Drawing.Size(370, 36);
            this.labelFinishAsk.StaticContentControl = true;
            this.labelFinishAsk.TabIndex = 33;
            this.labelFinishAsk.Text = "labelFinishAsk";
            this.labelFinishAsk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelFinishAsk.TextAlignLocked = false;
            this.labelFinishAsk.TextColorKey = null;
            this.labelFinishAsk.TextDatabaseKey = "labelFinishAsk";
            this.labelFinishAsk.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.labelFinishAsk.TextMargin = 0;
            this.labelFinishAsk.TextOpacity = 255;
            this.labelFinishAsk.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelFinishAsk.TextUseParentText = true;
            this.labelFinishAsk.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelClearCaptionAskCustomer
            // 
            this.labelClearCaptionAskCustomer.DatabaseKey = null;
            this.labelClearCaptionAskCustomer.Font = new System.Drawing.Font("Arial", 10F);
            this.labelClearCaptionAskCustomer.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Bold;
            this.labelClearCaptionAskCustomer.ForeColor = System.Drawing.Color.White;
            this.labelClearCaptionAskCustomer.IdentifierForControl = null;
            this.labelClearCaptionAskCustomer.Location = new System.Drawing.Point(0, 0);
            this.labelClearCaptionAskCustomer.Name = "labelClearCaptionAskCustomer";
            this.labelClearCaptionAskCustomer.Size = new System.Drawing.Size(0, 0);
            this.labelClearCaptionAskCustomer.StaticContentControl = true;
            this.labelClearCaptionAskCustomer.TabIndex = 0;
            this.labelClearCaptionAskCustomer.Text = "label";
            this.labelClearCaptionAskCustomer.TextAlignLocked = false;
            this.labelClearCaptionAskCustomer.TextColorKey = null;
            this.labelClearCaptionAskCustomer.TextDatabaseKey = null;
            this.labelClearCaptionAskCustomer.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Bold;
            this.labelClearCaptionAskCustomer.TextMargin = 0;
            this.labelClearCaptionAskCustomer.TextOpacity = 255;
            this.labelClearCaptionAskCustomer.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelClearCaptionAskCustomer.TextUseParentText = true;
            this.labelClearCaptionAskCustomer.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelWhiteBorder
            // 
            this.labelWhiteBorder.DatabaseKey = "labelWhiteBorder";
            this.labelWhiteBorder.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelWhiteBorder.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.labelWhiteBorder.ForeColor = System.Drawing.Color.White;
            this.labelWhiteBorder.IdentifierForControl = null;
            this.labelWhiteBorder.Location = new System.Drawing.Point(27, 118);
            this.labelWhiteBorder.Name = "labelWhiteBorder";
            this.labelWhiteBorder.Size = new System.Drawing.Size(311, 36);
            this.labelWhiteBorder.StaticContentControl = true;
            this.labelWhiteBorder.TabIndex = 30;
            this.labelWhiteBorder.Text = "labelWhiteBorder";
            this.labelWhiteBorder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelWhiteBorder.TextAlignLocked = false;
            this.labelWhiteBorder.TextColorKey = null;
            this.labelWhiteBorder.TextDatabaseKey = "labelWhiteBorder";
            this.labelWhiteBorder.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.labelWhiteBorder.TextMargin = 0;
            this.labelWhiteBorder.TextOpacity = 255;
            this.labelWhiteBorder.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelWhiteBorder.TextUseParentText = true;
            this.labelWhiteBorder.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelBorderYes
            // 
            this.labelBorderYes.DatabaseKey = "labelBorderYes";
            this.labelBorderYes.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelBorderYes.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.labelBorderYes.ForeColor = System.Drawing.Color.White;
            this.labelBorderYes.IdentifierForControl = null;
            this.labelBorderYes.Location = new System.Drawing.Point(97, 170);
            this.labelBorderYes.Name = "labelBorderYes";
            this.labelBorderYes.Size = new System.Drawing.Size(202, 36);
            this.labelBorderYes.StaticContentControl = true;
            this.labelBorderYes.TabIndex = 31;
            this.labelBorderYes.Text = "labelBorderYes";
            this.labelBorderYes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelBorderYes.TextAlignLocked = false;
            this.labelBorderYes.TextColorKey = null;
            this.labelBorderYes.TextDatabaseKey = "labelBorderYes";
            this.labelBorderYes.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.labelBorderYes.TextMargin = 0;
            this.labelBorderYes.TextOpacity = 255;
            this.labelBorderYes.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelBorderYes.TextUseParentText = true;
            this.labelBorderYes.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelBorderNo
            // 
            this.labelBorderNo.DatabaseKey = "labelBorderNo";
            this.labelBorderNo.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelBorderNo.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.labelBorderNo.ForeColor = System.Drawing.Color.White;
            this.labelBorderNo.IdentifierForControl = null;
            this.labelBorderNo.Location = new System.Drawing.Point(97, 252);
            this.labelBorderNo.Name = "labelBorderNo";
            this.labelBorderNo.Size = new System.Drawing.Size(223, 36);
            this.labelBorderNo.StaticContentControl = true;
            this.labelBorderNo.TabIndex = 32;
            this.labelBorderNo.Text = "labelBorderNo";
            this.labelBorderNo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelBorderNo.TextAlignLocked = false;
            this.labelBorderNo.TextColorKey = null;
            this.labelBorderNo.TextDatabaseKey = "labelBorderNo";
            this.labelBorderNo.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.labelBorderNo.TextMargin = 0;
            this.labelBorderNo.TextOpacity = 255;
            this.labelBorderNo.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelBorderNo.TextUseParentText = true;
            this.labelBorderNo.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelBorderAsk
            // 
            this.labelBorderAsk.DatabaseKey = "labelBorderAsk";
            this.labelBorderAsk.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelBorderAsk.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.labelBorderAsk.ForeColor = System.Drawing.Color.White;
            this.labelBorderAsk.IdentifierForControl = null;
            this.labelBorderAsk.Location = new System.Drawing.Point(97, 320);
            this.labelBorderAsk.Name = "labelBorderAsk";
            this.labelBorderAsk.Size = new System.Drawing.Size(232, 36);
            this.labelBorderAsk.StaticContentControl = true;
            this.labelBorderAsk.TabIndex = 33;
            this.labelBorderAsk.Text = "labelBorderAsk";
            this.labelBorderAsk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelBorderAsk.TextAlignLocked = false;
            this.labelBorderAsk.TextColorKey = null;
            this.labelBorderAsk.TextDatabaseKey = "labelBorderAsk";
            this.labelBorderAsk.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.labelBorderAsk.TextMargin = 0;
            this.labelBorderAsk.TextOpacity = 255;
            this.labelBorderAsk.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelBorderAsk.TextUseParentText = true;
            this.labelBorderAsk.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _toggleBorderYes
            // 
            this._toggleBorderYes.Checked = false;
            this._toggleBorderYes.DatabaseKey = "Common.Radio";
            this._toggleBorderYes.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Highlight;
            this._toggleBorderYes.Hilighted = false;
            this._toggleBorderYes.IdentifierForControl = null;
            this._toggleBorderYes.Location = new System.Drawing.Point(26, 158);
            this._toggleBorderYes.Name = "_toggleBorderYes";
            this._toggleBorderYes.SecureLogging = false;
            this._toggleBorderYes.Size = new System.Drawing.Size(62, 62);
            this._toggleBorderYes.StaticContentControl = true;
            this._toggleBorderYes.TabIndex = 34;
            this._toggleBorderYes.Text = "_toggleBorderYes";
            this._toggleBorderYes.TextAlignLocked = false;
            this._toggleBorderYes.TextColorKey = null;
            this._toggleBorderYes.TextDatabaseKey = null;
            this._toggleBorderYes.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Highlight;
            this._toggleBorderYes.TextMargin = 0;
            this._toggleBorderYes.TextOpacity = 255;
            this._toggleBorderYes.TextTrimming = System.Drawing.StringTrimming.Word;
            this._toggleBorderYes.TextUseParentText = false;
            this._toggleBorderYes.Trimming = System.Drawing.StringTrimming.Word;
            this._toggleBorderYes.Click += new System.EventHandler(this._toggleBorderYes_Click);
            // 
            // _toggleBorderNo
            // 
            this._toggleBorderNo.Checked = false;
            this._toggleBorderNo.DatabaseKey = "Common.Radio";
            this._toggleBorderNo.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Highlight;
            this._toggleBorderNo.Hilighted = false;
            this._toggleBorderNo.IdentifierForControl = null;
            this._toggleBorderNo.Location = new System.Drawing.Point(26, 238);
            this._toggleBorderNo.Name = "_toggleBorderNo";
            this._toggleBorderNo.SecureLogging = false;
            this._toggleBorderNo.Size = new System.Drawing.Size(62, 62);
            this._toggleBorderNo.StaticContentControl = true;
            this._toggleBorderNo.TabIndex = 35;
            this._toggleBorderNo.Text = "_toggleBorderNo";
            this._toggleBorderNo.TextAlignLocked = false;
            this._toggleBorderNo.TextColorKey = null;
            this._toggleBorderNo.TextDatabaseKey = null;
            this._toggleBorderNo.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Highlight;
            this._toggleBorderNo.TextMargin = 0;
            this._toggleBorderNo.TextOpacity = 255;
            this._toggleBorderNo.TextTrimming = System.Drawing.StringTrimming.Word;
            this._toggleBorderNo.TextUseParentText = false;
            this._toggleBorderNo.Trimming = System.Drawing.StringTrimming.Word;
            this._toggleBorderNo.Click += new System.EventHandler(this._toggleBorderNo_Click);
            // 
            // _toggleBorderAsk
            // 
            this._toggleBorderAsk.Checked = false;
            this._toggleBorderAsk.DatabaseKey = "Common.Radio";
            this._toggleBorderAsk.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Highlight;
            this._toggleBorderAsk.Hilighted = false;
            this._toggleBorderAsk.IdentifierForControl = null;
            this._toggleBorderAsk.Location = new System.Drawing.Point(28, 308);
            this._toggleBorderAsk.Name = "_toggleBorderAsk";
            this._toggleBorderAsk.SecureLogging = false;
            this._toggleBorderAsk.Size = new System.Drawing.Size(62, 62);
            this._toggleBorderAsk.StaticContentControl = true;
            this._toggleBorderAsk.TabIndex = 36;
            this._toggleBorderAsk.Text = "_toggleBorderAsk";
            this._toggleBorderAsk.TextAlignLocked = false;
            this._toggleBorderAsk.TextColorKey = null;
            this._toggleBorderAsk.TextDatabaseKey = null;
            this._toggleBorderAsk.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Highlight;
            this._toggleBorderAsk.TextMargin = 0;
            this._toggleBorderAsk.TextOpacity = 255;
            this._toggleBorderAsk.TextTrimming = System.Drawing.StringTrimming.Word;
            this._toggleBorderAsk.TextUseParentText = false;
            this._toggleBorderAsk.Trimming = System.Drawing.StringTrimming.Word;
            this._toggleBorderAsk.Click += new System.EventHandler(this._toggleBorderAsk_Click);
            // 
            // borderPanel2
            // 
            this.borderPanel2.DatabaseKey = "Setup.HorizontalLine";
            this.borderPanel2.Location = new System.Drawing.Point(26, 420);
            this.borderPanel2.Name = "borderPanel2";
            this.borderPanel2.Size = new System.Drawing.Size(400, 3);
            this.borderPanel2.TabIndex = 47;
            // 
            // borderPanel5
            // 
            this.borderPanel5.DatabaseKey = "Setup.VerticalLine";
            this.borderPanel5.Location = new System.Drawing.Point(454, 121);
            this.borderPanel5.Name = "borderPanel5";
            this.borderPanel5.Size = new System.Drawing.Size(3, 635);
            this.borderPanel5.TabIndex = 50;
            // 
            // FormHubAndSpokeThermalOptions
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.borderPanel5);
            this.Controls.Add(this.borderPanel2);
            this.Controls.Add(this._toggleBorderAsk);
            this.Controls.Add(this._toggleBorderNo);
            this.Controls.Add(this._toggleBorderYes);
            this.Controls.Add(this.labelBorderAsk);
            this.Controls.Add(this.labelBorderNo);
            this.Controls.Add(this.labelBorderYes);
            this.Controls.Add(this.labelWhiteBorder);
            this.Controls.Add(this._toggleFinishAsk);
            this.Controls.Add(this._toggleFinishGlossy);
            this.Controls.Add(this._toggleFinishSatin);
            this.Controls.Add(this.labelPrintFinish);
            this.Controls.Add(this.labelFinishAsk);
            this.Controls.Add(this.labelFinishGlossy);
            this.Controls.Add(this.labelFinishSatin);
            this.Controls.Add(this.panelMain);
            this.Name = "FormHubAndSpokeThermalOptions";
            this.Text = "FormSetupThermalOptions";
            this.Controls.SetChildIndex(this.panelMain, 0);
            this.Controls.SetChildIndex(this.labelFinishSatin, 0);
            this.Controls.SetChildIndex(this.labelFinishGlossy, 0);
            this.Controls.SetChildIndex(this.labelFinishAsk, 0);
            this.Controls.SetChildIndex(this.labelPrintFinish, 0);
            this.Controls.SetChildIndex(this._toggleFinishSatin, 0);
            this.Controls.SetChildIndex(this._toggleFinishGlossy, 0);
            this.Controls.SetChildIndex(this._toggleFinishAsk, 0);
            this.Controls.SetChildIndex(this.labelWhiteBorder, 0);
            this.Controls.SetChildIndex(this.labelBorderYes, 0);
            this.Controls.SetChildIndex(this.labelBorderNo, 0);
            this.Controls.SetChildIndex(this.labelBorderAsk, 0);
            this.Controls.SetChildIndex(this._toggleBorderYes, 0);
            this.Controls.SetChildIndex(this._toggleBorderNo, 0);
            this.Controls.SetChildIndex(this._toggleBorderAsk, 0);
            this.Controls.SetChildIndex(this.borderPanel2, 0);
            this.Controls.SetChildIndex(this.borderPanel5, 0);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The action button is always shown, and it uses fixed media keys for its graphic and
        /// text.
        /// </summary>
        public bool ActionVisible
        {
            get { return true; }
        }

        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        public string ActionTextKey
        {
            get { return "Navigate.Save"; }
        }

        #endregion

        #region IKioskViewTransition Members

        /// <summary>
        /// EnteringForm runs before any value is read, so the controller can prepare its state
        /// first. Each group is re-shown and re-checked on every activation, so a group hidden
        /// earlier comes back if the controller now allows it.
        /// </summary>
        public void KioskViewActivated()
        {
            MyController.EnteringForm();

            if (!MyController.ShouldShowControlGroup(SettingType.PrintFinish))
            {
                HidePrintFinishControls();
            }
            else
            {
                UpdatePrintFinishChoice(MyController.PrintFinishing);
            }

            if (!MyController.ShouldShowControlGroup(SettingType.WhiteBorder))
            {
                HideWhiteBorderControls();
            }
            else
            {
                UpdateWhiteBorderChoice(MyController.WhiteBorder);
            }
        }


        #endregion

        #region IKioskAction Members


        /// <summary>
        /// Settings are saved before LeavingForm is called, and the base action runs last.
        /// </summary>
        public override void HandleAction()
        {
            MyController.SaveSettings();
            MyController.LeavingForm();
            base.HandleAction();
        }

        /// <summary>
        /// The base class asks this whether to prompt for verification; the answer comes only from
        /// the controller's changed flag.
        /// </summary>
        protected override bool PromptForVerify()
        {
            return MyController.SettingsChanged;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// String == is an exact, case-sensitive comparison. For example, "glossy" or null leaves
        /// all three toggles unchecked, though the group still stays visible.
        /// </summary>
        private void UpdatePrintFinishChoice(string finish)
        {
            _toggleFinishAsk.Visible = true;
            _toggleFinishGlossy.Visible = true;
            _toggleFinishSatin.Visible = true;

            labelPrintFinish.Visible = true;
            labelFinishAsk.Visible = true;
            labelFinishGlossy.Visible = true;
            labelFinishSatin.Visible = true;

            _toggleFinishGlossy.Checked = ("Glossy" == finish);
            _toggleFinishSatin.Checked = ("Satin" == finish);
            _toggleFinishAsk.Checked = ("AskCustomer" == finish);
        }

        /// <summary>
        /// Same rule as the finish group: a value other than "AskCustomer", "No" or "Yes" leaves no
        /// border toggle checked.
        /// </summary>
        private void UpdateWhiteBorderChoice(string border)
        {
            _toggleBorderAsk.Visible = true;
            _toggleBorderNo.Visible = true;
            _toggleBorderYes.Visible = true;
            labelBorderAsk.Visible = true;
            labelBorderNo.Visible = true;
            labelBorderYes.Visible = true;
            labelWhiteBorder.Visible = true;

            _toggleBorderAsk.Checked = ("AskCustomer" == border);
            _toggleBorderNo.Checked = ("No" == border);
            _toggleBorderYes.Checked = ("Yes" == border);
        }


        /// <summary>
        /// Hides the three toggles and four labels of the group; the divider lines stay visible.
        /// </summary>
        private void HidePrintFinishControls()
        {
            _toggleFinishAsk.Visible = false;
            _toggleFinishGlossy.Visible = false;
            _toggleFinishSatin.Visible = false;

            labelPrintFinish.Visible = false;
            labelFinishAsk.Visible = false;
            labelFinishGlossy.Visible = false;
            labelFinishSatin.Visible = false;
        }

        private void HideWhiteBorderControls()
        {
            _toggleBorderAsk.Visible = false;
            _toggleBorderNo.Visible = false;
            _toggleBorderYes.Visible = false;
            labelBorderAsk.Visible = false;
            labelBorderNo.Visible = false;
            labelBorderYes.Visible = false;
            labelWhiteBorder.Visible = false;
        }

        /// <summary>
        /// The three finish handlers follow one pattern: check this toggle, clear the other two,
        /// then set the controller value. The value is sent again even if this option was already
        /// selected.
        /// </summary>
        private void _toggleFinishSatin_Click(object sender, EventArgs e)
        {
            _toggleFinishSatin.Checked = true;
            _toggleFinishGlossy.Checked = false;
            _toggleFinishAsk.Checked = false;
            MyController.PrintFinishing = "Satin";
        }

        private void _toggleFinishGlossy_Click(object sender, EventArgs e)
        {
            _toggleFinishSatin.Checked = false;
            _toggleFinishGlossy.Checked = true;
            _toggleFinishAsk.Checked = false;
            MyController.PrintFinishing = "Glossy";
        }

        private void _toggleFinishAsk_Click(object sender, EventArgs e)
        {
            _toggleFinishSatin.Checked = false;
            _toggleFinishGlossy.Checked = false;
            _toggleFinishAsk.Checked = true;
            MyController.PrintFinishing = "AskCustomer";
        }

        /// <summary>
        /// The border handlers follow the same radio pattern for the Yes, No and AskCustomer
        /// values.
        /// </summary>
        private void _toggleBorderYes_Click(object sender, EventArgs e)
        {
            _toggleBorderYes.Checked = true;
            _toggleBorderNo.Checked = false;
            _toggleBorderAsk.Checked = false;
            MyController.WhiteBorder = "Yes";
        }

        private void _toggleBorderNo_Click(object sender, EventArgs e)
        {
            _toggleBorderYes.Checked = false;
            _toggleBorderNo.Checked = true;
            _toggleBorderAsk.Checked = false;
            MyController.WhiteBorder = "No";
        }

        private void _toggleBorderAsk_Click(object sender, EventArgs e)
        {
            _toggleBorderYes.Checked = false;
            _toggleBorderNo.Checked = false;
            _toggleBorderAsk.Checked = true;
            MyController.WhiteBorder = "AskCustomer";
        }
        #endregion

    }

 
}
