/*
 * Kiosk admin screen that shows a backprinter's name, serial number and OK/Error status, and lets
 * the user adjust its density with a spin control. On activation it reads the range, step and
 * current value from the controller held by the base form, and records the starting value. Save is
 * enabled only while the spin value differs from that starting value. Save copies the new value
 * into the controller before calling SaveBtnClicked, and an unchanged screen is handled as a
 * cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.Admin.Printers
{
    public class FormBackprinterModify : FormSetupBase, IKioskViewTransition
    {
        #region Interface
        /// <summary>
        /// Contract the form drives. It reads display data and density limits from it, and writes
        /// back only DensityCurrentValue.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            ViewChange ShouldShowForm();

            void SaveBtnClicked();  //XC-10951 Support Thermal printer's Backprint density offset
            void CancelBtnClicked();

            string PrinterName { get; }
            string SerialNumber { get; }
            bool IsBackprinterOK { get; }

            int DensityCurrentValue { get; set; }
            int DensityMaxValue { get; }
            int DensityMinValue { get; }
            int DensityStepValue { get; }
        }
        #endregion

        #region Members
        private System.ComponentModel.Container components = null;
        private LoggingHelper _logger = null;
        /// <summary>
        /// Always equal to btnSave.Enabled, because SettingChanged is the only place that sets
        /// either.
        /// </summary>
        private bool m_haveChanges = false;
        /// <summary>
        /// Spin value captured at activation. DensityValue_Changed compares against it to decide
        /// whether anything changed.
        /// </summary>
        private int m_OrigBackprinterDensityValue;
        // Form Objects
        private BorderPanel pannel_Location1;
        private TransparentLabel lbl_BackprinterStatusValue;
        private TransparentLabel lbl_BackprinterDensityLighter;
        private TransparentLabel lbl_BackprinterDensityDarker;
        private TransparentLabel lbl_PrnterName_Header;
        private TransparentLabel lbl_SerialNumber_Header;
        private TransparentLabel lbl_BackprinterDensityAjust;
        private TransparentLabel lbl_BackprinterStatus;
        private TransparentLabel lbl_BackprinterDensityResetNote;
        private TransparentLabel lbl_PrnterName;
        private TransparentLabel lbl_SerialNumber;
        private BorderPanel horzLine1;
        private TransparentLabel lbl_BackprinterDensityTestPrintNote;
        #endregion

        #region Construct
        public FormBackprinterModify(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();

            // overwrite base class labels
            this.lblTitle.DatabaseKey = "PrinterSetup.ButtonBackprinter";

            _logger = new LoggingHelper("FormBackprinterModify");
        }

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

        private void InitializeComponent()
        {
            this.pannel_Location1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.lbl_BackprinterStatusValue = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lbl_BackprinterDensityLighter = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lbl_BackprinterDensityDarker = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lbl_PrnterName_Header = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lbl_SerialNumber_Header = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lbl_BackprinterDensityAjust = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lbl_BackprinterStatus = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lbl_BackprinterDensityResetNote = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lbl_PrnterName = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lbl_SerialNumber = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.horzLine1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.lbl_BackprinterDensityTestPrintNote = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.spnCtrl_DensityValue = new Velneto.RetailPlatform.Gui.WinForm.NumberSpinControl();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "PrinterSetup.ButtonBackprinter";
            this.lblTitle.TextDatabaseKey = "PrinterSetup.ButtonBackprinter";
            // 
            // pannel_Location1
            // 
            this.pannel_Location1.DatabaseKey = "CommonAdminForm.SetupPlatform6";
            this.pannel_Location1.Location = new System.Drawing.Point(40, 208);
            this.pannel_Location1.Name = "pannel_Location1";
            this.pannel_Location1.Size = new System.Drawing.Size(430, 257);
            this.pannel_Location1.TabIndex = 190;
            this.pannel_Location1.TabStop = false;
            // 
            // lbl_BackprinterStatusValue
            // 
            this.lbl_BackprinterStatusValue.DatabaseKey = null;
            this.lbl_BackprinterStatusValue.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_BackprinterStatusValue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SeriousTextColor;
            this.lbl_BackprinterStatusValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lbl_BackprinterStatusValue.IdentifierForControl = null;
            this.lbl_BackprinterStatusValue.Location = new System.Drawing.Point(277, 116);
            this.lbl_BackprinterStatusValue.Name = "lbl_BackprinterStatusValue";
            this.lbl_BackprinterStatusValue.Size = new System.Drawing.Size(272, 20);
            this.lbl_BackprinterStatusValue.StaticContentControl = true;
            this.lbl_BackprinterStatusValue.TabIndex = 211;
            this.lbl_BackprinterStatusValue.Text = "label";
            this.lbl_BackprinterStatusValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_BackprinterStatusValue.TextAlignLocked = false;
            this.lbl_BackprinterStatusValue.TextColorKey = null;
            this.lbl_BackprinterStatusValue.TextDatabaseKey = null;
            this.lbl_BackprinterStatusValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SeriousTextColor;
            this.lbl_BackprinterStatusValue.TextMargin = 0;
            this.lbl_BackprinterStatusValue.TextOpacity = 255;
            this.lbl_BackprinterStatusValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_BackprinterStatusValue.TextUseParentText = true;
            this.lbl_BackprinterStatusValue.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lbl_BackprinterDensityLighter
            // 
            this.lbl_BackprinterDensityLighter.DatabaseKey = "FormBackprinterModify.BackprinterDensityLighter";
            this.lbl_BackprinterDensityLighter.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_BackprinterDensityLighter.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SeriousTextColor;
            this.lbl_BackprinterDensityLighter.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lbl_BackprinterDensityLighter.IdentifierForControl = null;
            this.lbl_BackprinterDensityLighter.Location = new System.Drawing.Point(235, 339);
            this.lbl_BackprinterDensityLighter.Name = "lbl_BackprinterDensityLighter";
            this.lbl_BackprinterDensityLighter.Size = new System.Drawing.Size(200, 33);
            this.lbl_BackprinterDensityLighter.StaticContentControl = true;
            this.lbl_BackprinterDensityLighter.TabIndex = 213;
            this.lbl_BackprinterDensityLighter.Text = "label";
            this.lbl_BackprinterDensityLighter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_BackprinterDensityLighter.TextAlignLocked = false;
            this.lbl_BackprinterDensityLighter.TextColorKey = null;
            this.lbl_BackprinterDensityLighter.TextDatabaseKey = "FormBackprinterModify.BackprinterDensityLighter";
            this.lbl_BackprinterDensityLighter.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SeriousTextColor;
            this.lbl_BackprinterDensityLighter.TextMargin = 0;
            this.lbl_BackprinterDensityLighter.TextOpacity = 255;
            this.lbl_BackprinterDensityLighter.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_BackprinterDensityLighter.TextUseParentText = true;
            this.lbl_BackprinterDensityLighter.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lbl_BackprinterDensityDarker
            // 
            this.lbl_BackprinterDensityDarker.DatabaseKey = "FormBackprinterModify.BackprinterDensityDarker";
            this.lbl_BackprinterDensityDarker.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_BackprinterDensityDarker.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SeriousTextColor;
            this.lbl_BackprinterDensityDarker.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lbl_BackprinterDensityDarker.IdentifierForControl = null;
            this.lbl_BackprinterDensityDarker.Location = new System.Drawing.Point(236, 225);
            this.lbl_BackprinterDensityDarker.Name = "lbl_BackprinterDensityDarker";
            this.lbl_BackprinterDensityDarker.Size = new System.Drawing.Size(200, 33);
            this.lbl_BackprinterDensityDarker.StaticContentControl = true;
            this.lbl_BackprinterDensityDarker.TabIndex = 215;
            this.lbl_BackprinterDensityDarker.Text = "label";
            this.lbl_BackprinterDensityDarker.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_BackprinterDensityDarker.TextAlignLocked = false;
            this.lbl_BackprinterDensityDarker.TextColorKey = null;
            this.lbl_BackprinterDensityDarker.TextDatabaseKey = "FormBackprinterModify.BackprinterDensityDarker";
            this.lbl_BackprinterDensityDarker.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SeriousTextColor;
            this.lbl_BackprinterDensityDarker.TextMargin = 0;
            this.lbl_BackprinterDensityDarker.TextOpacity = 255;
            this.lbl_BackprinterDensityDarker.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_BackprinterDensityDarker.TextUseParentText = true;
            this.lbl_BackprinterDensityDarker.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lbl_PrnterName_Header
            // 
            this.lbl_PrnterName_Header.DatabaseKey = "Setup.PrinterModify.PrinterName";
            this.lbl_PrnterName_Header.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_PrnterName_Header.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SeriousTextColor;
            this.lbl_PrnterName_Header.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lbl_PrnterName_Header.IdentifierForControl = null;
            this.lbl_PrnterName_Header.Location = new System.Drawing.Point(42, 56);
            this.lbl_PrnterName_Header.Name = "lbl_PrnterName_Header";
            this.lbl_PrnterName_Header.Size = new System.Drawing.Size(220, 20);
            this.lbl_PrnterName_Header.StaticContentControl = true;
            this.lbl_PrnterName_Header.TabIndex = 216;
            this.lbl_PrnterName_Header.Text = "label";
            this.lbl_PrnterName_Header.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_PrnterName_Header.TextAlignLocked = false;
            this.lbl_PrnterName_Header.TextColorKey = null;
            this.lbl_PrnterName_Header.TextDatabaseKey = "Setup.PrinterModify.PrinterName";
            this.lbl_PrnterName_Header.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SeriousTextColor;
            this.lbl_PrnterName_Header.TextMargin = 0;
            this.lbl_PrnterName_Header.TextOpacity = 255;
            this.lbl_PrnterName_Header.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_PrnterName_Header.TextUseParentText = true;
            this.lbl_PrnterName_Header.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lbl_SerialNumber_Header
            // 
            this.lbl_SerialNumber_Header.DatabaseKey = "PrinterSetup.LabelSerialNumber";
            this.lbl_SerialNumber_Header.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_SerialNumber_Header.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SeriousTextColor;
            this.lbl_SerialNumber_Header.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lbl_SerialNumber_Header.IdentifierForControl = null;
            this.lbl_SerialNumber_Header.Location = new System.Drawing.Point(42, 85);
            this.lbl_SerialNumber_Header.Name = "lbl_SerialNumber_Header";
            this.lbl_SerialNumber_Header.Size = new System.Drawing.Size(220, 20);
            this.lbl_SerialNumber_Header.StaticContentControl = true;
            this.lbl_SerialNumber_Header.TabIndex = 217;
            this.lbl_SerialNumber_Header.Text = "label";
            this.lbl_SerialNumber_Header.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_SerialNumber_Header.TextAlignLocked = false;
            this.lbl_SerialNumber_Header.TextColorKey = null;
            this.lbl_SerialNumber_Header.TextDatabaseKey = "PrinterSetup.LabelSerialNumber";
            this.lbl_SerialNumber_Header.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SeriousTextColor;
            this.lbl_SerialNumber_Header.TextMargin = 0;
            this.lbl_SerialNumber_Header.TextOpacity = 255;
            this.lbl_SerialNumber_Header.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_SerialNumber_Header.TextUseParentText = true;
            this.lbl_SerialNumber_Header.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lbl_BackprinterDensityAjust
            // 
            this.lbl_BackprinterDensityAjust.DatabaseKey = "FormBackprinterModify.BackprinterDensityOffset";
            this.lbl_BackprinterDensityAjust.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_BackprinterDensityAjust.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SeriousTextColor;
            this.lbl_BackprinterDensityAjust.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lbl_BackprinterDensityAjust.IdentifierForControl = null;
            this.lbl_BackprinterDensityAjust.Location = new System.Drawing.Point(42, 181);
            this.lbl_BackprinterDensityAjust.Name = "lbl_BackprinterDensityAjust";
            this.lbl_BackprinterDensityAjust.Size = new System.Drawing.Size(478, 24);
            this.lbl_BackprinterDensityAjust.StaticContentControl = true;
            this.lbl_BackprinterDensityAjust.TabIndex = 229;
            this.lbl_BackprinterDensityAjust.Text = "label";
            this.lbl_BackprinterDensityAjust.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_BackprinterDensityAjust.TextAlignLocked = false;
            this.lbl_BackprinterDensityAjust.TextColorKey = null;
            this.lbl_BackprinterDensityAjust.TextDatabaseKey = "FormBackprinterModify.BackprinterDensityOffset";
            this.lbl_BackprinterDensityAjust.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SeriousTextColor;
            this.lbl_BackprinterDensityAjust.TextMargin = 0;
            this.lbl_BackprinterDensityAjust.TextOpacity = 255;
            this.lbl_BackprinterDensityAjust.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_BackprinterDensityAjust.TextUseParentText = true;
            this.lbl_BackprinterDensityAjust.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lbl_BackprinterStatus
            // 
            this.lbl_BackprinterStatus.DatabaseKey = "FormBackprinterModify.BackprinterStatus";
            this.lbl_BackprinterStatus.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_BackprinterStatus.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SeriousTextColor;
            this.lbl_BackprinterStatus.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lbl_BackprinterStatus.IdentifierForControl = null;
            this.lbl_BackprinterStatus.Location = new System.Drawing.Point(42, 116);
            this.lbl_BackprinterStatus.Name = "lbl_BackprinterStatus";
            this.lbl_BackprinterStatus.Size = new System.Drawing.Size(220, 24);
            this.lbl_BackprinterStatus.StaticContentControl = true;
            this.lbl_BackprinterStatus.TabIndex = 231;
            this.lbl_BackprinterStatus.Text = "label";
            this.lbl_BackprinterStatus.TextAlignLocked = false;
            this.lbl_BackprinterStatus.TextColorKey = null;
            this.lbl_BackprinterStatus.TextDatabaseKey = "FormBackprinterModify.BackprinterStatus";
            this.lbl_BackprinterStatus.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SeriousTextColor;
            this.lbl_BackprinterStatus.TextMargin = 0;
            this.lbl_BackprinterStatus.TextOpacity = 255;
            this.lbl_BackprinterStatus.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_BackprinterStatus.TextUseParentText = true;
            this.lbl_BackprinterStatus.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lbl_BackprinterDensityResetNote
            // 
            this.lbl_BackprinterDensityResetNote.DatabaseKey = "FormBackprinterModify.BackprinterDensityNote";
            this.lbl_BackprinterDensityResetNote.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_BackprinterDensityResetNote.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SeriousTextColor;
            this.lbl_BackprinterDensityResetNote.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lbl_BackprinterDensityResetNote.IdentifierForControl = null;
            this.lbl_BackprinterDensityResetNote.Location = new System.Drawing.Point(75, 395);
            this.lbl_BackprinterDensityResetNote.Name = "lbl_BackprinterDensityResetNote";
            this.lbl_BackprinterDensityResetNote.Size = new System.Drawing.Size(334, 44);
            this.lbl_BackprinterDensityResetNote.StaticContentControl = true;
            this.lbl_BackprinterDensityResetNote.TabIndex = 236;
            this.lbl_BackprinterDensityResetNote.Text = "2";
            this.lbl_BackprinterDensityResetNote.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbl_BackprinterDensityResetNote.TextAlignLocked = false;
            this.lbl_BackprinterDensityResetNote.TextColorKey = null;
            this.lbl_BackprinterDensityResetNote.TextDatabaseKey = "FormBackprinterModify.BackprinterDensityNote";
            this.lbl_BackprinterDensityResetNote.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SeriousTextColor;
            this.lbl_BackprinterDensityResetNote.TextMargin = 0;
            this.lbl_BackprinterDensityResetNote.TextOpacity = 255;
            this.lbl_BackprinterDensityResetNote.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_BackprinterDensityResetNote.TextUseParentText = true;
            this.lbl_BackprinterDensityResetNote.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lbl_PrnterName
            // 
            this.lbl_PrnterName.DatabaseKey = "";
            this.lbl_PrnterName.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_PrnterName.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SeriousTextColor;
            this.lbl_PrnterName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lbl_PrnterName.IdentifierForControl = null;
            this.lbl_PrnterName.Location = new System.Drawing.Point(277, 56);
            this.lbl_PrnterName.Name = "lbl_PrnterName";
            this.lbl_PrnterName.Size = new System.Drawing.Size(272, 20);
            this.lbl_PrnterName.StaticContentControl = true;
            this.lbl_PrnterName.TabIndex = 245;
            this.lbl_PrnterName.Text = "label";
            this.lbl_PrnterName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_PrnterName.TextAlignLocked = false;
            this.lbl_PrnterName.TextColorKey = null;
            this.lbl_PrnterName.TextDatabaseKey = "";
            this.lbl_PrnterName.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SeriousTextColor;
            this.lbl_PrnterName.TextMargin = 0;
            this.lbl_PrnterName.TextOpacity = 255;
            this.lbl_PrnterName.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_PrnterName.TextUseParentText = true;
            this.lbl_PrnterName.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lbl_SerialNumber
            // 
            this.lbl_SerialNumber.DatabaseKey = "";
            this.lbl_SerialNumber.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_SerialNumber.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SeriousTextColor;
            this.lbl_SerialNumber.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lbl_SerialNumber.IdentifierForControl = null;
            this.lbl_SerialNumber.Location = new System.Drawing.Point(277, 85);
            this.lbl_SerialNumber.Name = "lbl_SerialNumber";
            this.lbl_SerialNumber.Size = new System.Drawing.Size(272, 20);
            this.lbl_SerialNumber.StaticContentControl = true;
            this.lbl_SerialNumber.TabIndex = 246;
            this.lbl_SerialNumber.Text = "label";
            this.lbl_SerialNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_SerialNumber.TextAlignLocked = false;
            this.lbl_SerialNumber.TextColorKey = null;
            this.lbl_SerialNumber.TextDatabaseKey = "";
            this.lbl_SerialNumber.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SeriousTextColor;
            this.lbl_SerialNumber.TextMargin = 0;
            this.lbl_SerialNumber.TextOpacity = 255;
            this.lbl_SerialNumber.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_SerialNumber.TextUseParentText = true;
            this.lbl_SerialNumber.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // horzLine1
            // 
            this.horzLine1.DatabaseKey = "FormPreview.HorizontalLine";
            this.horzLine1.Location = new System.Drawing.Point(40, 148);
            this.horzLine1.Name = "horzLine1";
            this.horzLine1.Size = new System.Drawing.Size(944, 3);
            this.horzLine1.TabIndex = 247;
            // 
            // lbl_BackprinterDensityTestPrintNote
            // 
            this.lbl_BackprinterDensityTestPrintNote.DatabaseKey = "FormBackprinterModify.BackprinterDensityNote2";
            this.lbl_BackprinterDensityTestPrintNote.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_BackprinterDensityTestPrintNote.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SuccessiveTextColor;
            this.lbl_BackprinterDensityTestPrintNote.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lbl_BackprinterDensityTestPrintNote.IdentifierForControl = null;
            this.lbl_BackprinterDensityTestPrintNote.Location = new System.Drawing.Point(40, 474);
            this.lbl_BackprinterDensityTestPrintNote.Name = "lbl_BackprinterDensityTestPrintNote";
            this.lbl_BackprinterDensityTestPrintNote.Size = new System.Drawing.Size(430, 71);
            this.lbl_BackprinterDensityTestPrintNote.StaticContentControl = true;
            this.lbl_BackprinterDensityTestPrintNote.TabIndex = 249;
            this.lbl_BackprinterDensityTestPrintNote.Text = "2";
            this.lbl_BackprinterDensityTestPrintNote.TextAlignLocked = false;
            this.lbl_BackprinterDensityTestPrintNote.TextColorKey = null;
            this.lbl_BackprinterDensityTestPrintNote.TextDatabaseKey = "FormBackprinterModify.BackprinterDensityNote2";
            this.lbl_BackprinterDensityTestPrintNote.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SuccessiveTextColor;
            this.lbl_BackprinterDensityTestPrintNote.TextMargin = 0;
            this.lbl_BackprinterDensityTestPrintNote.TextOpacity = 255;
            this.lbl_BackprinterDensityTestPrintNote.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lbl_BackprinterDensityTestPrintNote.TextUseParentText = true;
            this.lbl_BackprinterDensityTestPrintNote.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // spnCtrl_DensityValue
            // 
            this.spnCtrl_DensityValue.BackColor = System.Drawing.Color.Transparent;
            this.spnCtrl_DensityValue.DownButtonImageKey = "CommonForm.btnSmallDownArrow";
            this.spnCtrl_DensityValue.EditBoxImageKey = "CommonAdminForm.SetupField1";
            this.spnCtrl_DensityValue.LocalizedCoordsLanguage = "";
            this.spnCtrl_DensityValue.Location = new System.Drawing.Point(132, 261);
            this.spnCtrl_DensityValue.Max = 99;
            this.spnCtrl_DensityValue.MaxLength = 3;
            this.spnCtrl_DensityValue.Min = 0;
            this.spnCtrl_DensityValue.Name = "spnCtrl_DensityValue";
            this.spnCtrl_DensityValue.ReadOnly = false;
            this.spnCtrl_DensityValue.Size = new System.Drawing.Size(150, 74);
            this.spnCtrl_DensityValue.StepValue = 1;
            this.spnCtrl_DensityValue.TabIndex = 364;
            this.spnCtrl_DensityValue.UpButtonImageKey = "CommonForm.btnSmallUpArrow";
            this.spnCtrl_DensityValue.Value = 0;
            // 
            // FormBackprinterModify
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.lbl_BackprinterDensityResetNote);
            this.Controls.Add(this.lbl_BackprinterDensityDarker);
            this.Controls.Add(this.spnCtrl_DensityValue);
            this.Controls.Add(this.lbl_BackprinterDensityLighter);
            this.Controls.Add(this.lbl_BackprinterDensityTestPrintNote);
            this.Controls.Add(this.horzLine1);
            this.Controls.Add(this.lbl_SerialNumber);
            this.Controls.Add(this.lbl_PrnterName);
            this.Controls.Add(this.lbl_BackprinterStatus);
            this.Controls.Add(this.lbl_BackprinterDensityAjust);
            this.Controls.Add(this.lbl_SerialNumber_Header);
            this.Controls.Add(this.lbl_PrnterName_Header);
            this.Controls.Add(this.lbl_BackprinterStatusValue);
            this.Controls.Add(this.pannel_Location1);
            this.Name = "FormBackprinterModify";
            this.ShowInTaskbar = false;
            this.Text = "FormBackprinterModify";
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.pannel_Location1, 0);
            this.Controls.SetChildIndex(this.lbl_BackprinterStatusValue, 0);
            this.Controls.SetChildIndex(this.lbl_PrnterName_Header, 0);
            this.Controls.SetChildIndex(this.lbl_SerialNumber_Header, 0);
            this.Controls.SetChildIndex(this.lbl_BackprinterDensityAjust, 0);
            this.Controls.SetChildIndex(this.lbl_BackprinterStatus, 0);
            this.Controls.SetChildIndex(this.lbl_PrnterName, 0);
            this.Controls.SetChildIndex(this.lbl_SerialNumber, 0);
            this.Controls.SetChildIndex(this.horzLine1, 0);
            this.Controls.SetChildIndex(this.lbl_BackprinterDensityTestPrintNote, 0);
            this.Controls.SetChildIndex(this.lbl_BackprinterDensityLighter, 0);
            this.Controls.SetChildIndex(this.spnCtrl_DensityValue, 0);
            this.Controls.SetChildIndex(this.lbl_BackprinterDensityDarker, 0);
            this.Controls.SetChildIndex(this.lbl_BackprinterDensityResetNote, 0);
            this.ResumeLayout(false);
        }

        #region Property
        /// <summary>
        /// The as cast yields null when the base Controller does not implement IController.
        /// </summary>
        private IController MyController
        {
            get { return base.Controller as IController; }
        }

        #endregion

        // Gets called when a form becomes the active form.
        public void KioskViewActivated()
        {
            // EnteringForm runs before any controller property is read below.
            MyController.EnteringForm();
            lbl_BackprinterStatusValue.TextDatabaseKey = (MyController.IsBackprinterOK == true) ? "Common.OK" : "Common.Error";

            // Replaces the designer's 0 to 99 range and step of 1 with the controller's limits.
            this.spnCtrl_DensityValue.Max = MyController.DensityMaxValue;
            this.spnCtrl_DensityValue.Min = MyController.DensityMinValue;
            this.spnCtrl_DensityValue.Value = MyController.DensityCurrentValue;
            this.spnCtrl_DensityValue.StepValue = MyController.DensityStepValue;
            this.spnCtrl_DensityValue.ReadOnly = true;
            // Read back from the control rather than the controller, so the baseline is exactly
            // what the control holds.
            m_OrigBackprinterDensityValue = this.spnCtrl_DensityValue.Value;
            // Hooked only after Value is assigned, so loading the starting value does not run
            // DensityValue_Changed.
            this.spnCtrl_DensityValue.ValueChanged += new ValueChangedEventHandler(this.DensityValue_Changed);

            // Each activation starts with Save disabled and no pending changes.
            SettingChanged(false);

            lbl_PrnterName.TextDatabaseKey = MyController.PrinterName;
            lbl_SerialNumber.Text = MyController.SerialNumber;
        }

        #region Events
        protected override void btnSave_Click(object sender, EventArgs e)
        {
            // With no difference from the starting value, Save behaves like Cancel and nothing is
            // written.
            if (!m_haveChanges)
            {
                MyController.CancelBtnClicked();
                return;
            }

            // Must come before SaveBtnClicked so the controller saves the edited value.
            MyController.DensityCurrentValue = this.spnCtrl_DensityValue.Value;

            MyController.SaveBtnClicked();
        }
        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            MyController.CancelBtnClicked();
        }
        #endregion
        #region Public Methods
        public override ViewChange InitializeKioskFormView()
        {
            return MyController.ShouldShowForm();
        }
        #endregion

        #region Modify
        private void SettingChanged(bool changed)
        {
            btnSave.Enabled = changed;
            m_haveChanges = changed;
        }
        private void DensityValue_Changed(object sender, EventArgs e)
        {
            // For example, with a baseline of 5, stepping to 6 enables Save. Stepping back to 5
            // disables it again.
            SettingChanged(!(m_OrigBackprinterDensityValue == this.spnCtrl_DensityValue.Value));
        }
        #endregion

        #endregion
        private NumberSpinControl spnCtrl_DensityValue;
    }
}
