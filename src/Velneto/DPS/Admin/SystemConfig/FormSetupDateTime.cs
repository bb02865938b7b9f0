/*
 * Runs the kiosk's Date and Time admin page: a seven-row scrolling list of time zones with a
 * daylight saving checkbox, plus up and down arrows for year, month, day, hour and minute. The
 * form keeps no date or zone data of its own; it reads the list, the current zone and the date and
 * time from the controller and reports every change back to it. KioskViewActivated loads that
 * state and clears the change flag. Scrolling only moves the _CurrentTopTimeZone window, and
 * SetTimeZoneNames then redraws the rows, the arrow states and the tracker position. Save calls
 * SaveBtnClicked only after some setting has changed; otherwise it acts as Cancel.
 */
using System;
using System.ComponentModel;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Collections;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.Admin.SystemConfig
{

    /// <summary>
    /// This form is the view for the 'Date and Time' page in 'System Configuration'.
    /// </summary>
    public class FormSetupDateTime : FormSetupBase, IKioskViewTransition
    {
        /// <summary>
        /// Interface that my controller must support.
        /// </summary>
        public interface IController
        {
            /// <summary>
            /// Called first on activation, before the form reads any list or value from the
            /// controller.
            /// </summary>
            void EnteringForm();
            ViewChange ShouldShowForm();
            //Inform the controller that the user has decided to save any changes.
            void SaveBtnClicked();
            // Inform the controller that the user has decided to cancel out
            // of the form without saving their changes.
            void CancelBtnClicked();
            //get the list of timezones
            ArrayList TimeZoneList
            {
                // The form casts each element to string, matches CurrentTimeZone with Equals, and
                // uses list order as display order, so an index means the same entry everywhere in
                // this form.
                get;
            }

            //get the current time zone
            string CurrentTimeZone
            {
                get;
            }

            //find out if the time zone allows DST
            bool TimeZoneAllowsDST(string tz);

            //find out if the form is set to use DST
            bool UseDST
            {
                get;
            }

            //inform the controller of a new time zone has been selected
            void ChangeTimeZone(string tz, bool dstEnabled);

            //get the kiosk date and time.
            DateTime DateTime
            {
                // Read again after every arrow click, so the fields always show the controller's
                // value and not a value the form computed.
                get;
            }

            //change the date/time
            void ChangeYear(int delta);
            /// <summary>
            /// Each change method gets the delta parsed from the clicked arrow's Tag, which the
            /// designer sets to "1" or "-1".
            /// </summary>
            void ChangeMonth(int delta);
            void ChangeDay(int delta);
            void ChangeHour(int delta);
            void ChangeMinute(int delta);
        }

        #region Private Member Variables

        /// <summary>
        /// Number of visible list rows; it must match the seven label and button pairs placed into
        /// the arrays in the constructor.
        /// </summary>
        private const int NUMTIMEZONEBUTTONS = 7;
        private System.ComponentModel.Container components;
        private LoggingHelper _logger;
        /// <summary>
        /// Index in _timeZones of the entry shown on row 0, so row i shows entry
        /// _CurrentTopTimeZone + i.
        /// </summary>
        private int _CurrentTopTimeZone;
        private TransparentLabel[] _TimeZoneNames;
        private ImageToggleButton[] _TimeZoneSelection;
        private ArrayList _timeZones;
        /// <summary>
        /// Cached _timeZones.Count, refreshed only on activation.
        /// </summary>
        private int _NumberTimeZones;
        /// <summary>
        /// Absolute index in _timeZones, not a row number; it is -1 until InitializeCurrentTZIndex
        /// finds a match.
        /// </summary>
        private int _SelectedTimeZone = -1;
        /// <summary>
        /// Last screen Y of the cursor while the tracker is being dragged; _scrolling is true only
        /// between MouseDown and MouseUp on the tracker.
        /// </summary>
        private int _mouseY;
        private bool _scrolling;
        /// <summary>
        /// Set by SettingChanged and cleared on activation; btnSave_Click uses it to choose save or
        /// cancel.
        /// </summary>
        private bool _haveChanges;
        private TransparentLabel lblTimeZone1;
        private TransparentLabel lblTimeZone2;
        private TransparentLabel lblTimeZone3;
        private TransparentLabel lblTimeZone4;
        private TransparentLabel lblTimeZone5;
        private TransparentLabel lblTimeZone6;
        private TransparentLabel lblTimeZone7;
        private ImageToggleButton btnTimeZone1;
        private ImageToggleButton btnTimeZone2;
        private ImageToggleButton btnTimeZone3;
        private ImageToggleButton btnTimeZone4;
        private ImageToggleButton btnTimeZone5;
        private ImageToggleButton btnTimeZone6;
        private ImageToggleButton btnTimeZone7;
        private ImageButton btnTZScrollWheel;
        private ImageButton btnScrollTZDown;
        private ImageBox tzScrollBox;
        private ImageButton btnScrollTZUp;
        private ImageBox imageTZbackground;
        private ImageBox imageTZChartBackground;
        private ImageBox imageDateTimeBackground;
        private ImageToggleButton btnUseDST;
        private TransparentLabel lblUseDST;
        private TransparentLabel transparentLabel8;
        private ImageToggleButton imageToggleButton3;
        private ImageButton hourDown;
        private ImageButton hourUp;
        private TransparentLabel hourField;
        private ImageBox imgPrimaryLanguageField;
        private TransparentLabel transparentLabel1;
        private TransparentLabel transparentLabel3;
        private ImageButton yearDown;
        private ImageButton yearUp;
        private TransparentLabel yearField;
        private TransparentLabel transparentLabel5;
        private ImageButton minuteDown;
        private ImageButton minuteUp;
        private TransparentLabel minuteField;
        private TransparentLabel transparentLabel7;
        private ImageButton monthDown;
        private ImageButton monthUp;
        private TransparentLabel monthField;
        private TransparentLabel transparentLabel10;
        private ImageButton dayDown;
        private ImageButton dayUp;
        private TransparentLabel dayField;
        private ImageBox imageBox1;
        private ImageBox imageBox2;
        private ImageBox imageBox3;
        private ImageBox imageBox4;
        private TransparentLabel transparentLabel12;

        #endregion

        //Our constructor just invokes inherited's constructor.
        public FormSetupDateTime(ViewSettings viewSettings)
            : base(viewSettings)
        {
            //This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Instantiate the logger object
            _logger = new LoggingHelper("FormSetupDateTime");
            // Row i pairs _TimeZoneNames[i] with _TimeZoneSelection[i]; the designer places row i
            // at Y = 322 + 50 * i.
            _TimeZoneNames = new TransparentLabel[NUMTIMEZONEBUTTONS]
                { lblTimeZone1, lblTimeZone2, lblTimeZone3, lblTimeZone4, lblTimeZone5, lblTimeZone6, lblTimeZone7 };
            _TimeZoneSelection = new ImageToggleButton[NUMTIMEZONEBUTTONS]
                { btnTimeZone1, btnTimeZone2, btnTimeZone3, btnTimeZone4, btnTimeZone5, btnTimeZone6, btnTimeZone7 };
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

        #region Designer Generated Code

        /// <summary>
        /// All seven radio buttons share btnTimeZone_Click, which finds the row by looking up the
        /// sender in _TimeZoneSelection. Every arrow pair shares one handler, which reads the step
        /// from each button's Tag.
        /// </summary>
        private void InitializeComponent()
        {
            lblTimeZone6 = new TransparentLabel();
            btnTimeZone6 = new ImageToggleButton();
            lblTimeZone5 = new TransparentLabel();
            btnTimeZone5 = new ImageToggleButton();
            lblTimeZone4 = new TransparentLabel();
            btnTimeZone4 = new ImageToggleButton();
            lblTimeZone3 = new TransparentLabel();
            btnTimeZone3 = new ImageToggleButton();
            btnTZScrollWheel = new ImageButton();
            btnScrollTZDown = new ImageButton();
            transparentLabel8 = new TransparentLabel();
            tzScrollBox = new ImageBox();
            btnTimeZone1 = new ImageToggleButton();
            lblTimeZone2 = new TransparentLabel();
            btnScrollTZUp = new ImageButton();
            imageTZbackground = new ImageBox();
            imageToggleButton3 = new ImageToggleButton();
            lblTimeZone1 = new TransparentLabel();
            btnTimeZone2 = new ImageToggleButton();
            btnTimeZone7 = new ImageToggleButton();
            btnUseDST = new ImageToggleButton();
            lblUseDST = new TransparentLabel();
            lblTimeZone7 = new TransparentLabel();
            hourDown = new ImageButton();
            hourUp = new ImageButton();
            hourField = new TransparentLabel();
            imgPrimaryLanguageField = new ImageBox();
            transparentLabel1 = new TransparentLabel();
            transparentLabel3 = new TransparentLabel();
            yearDown = new ImageButton();
            yearUp = new ImageButton();
            yearField = new TransparentLabel();
            transparentLabel5 = new TransparentLabel();
            minuteDown = new ImageButton();
            minuteUp = new ImageButton();
            minuteField = new TransparentLabel();
            transparentLabel7 = new TransparentLabel();
            monthDown = new ImageButton();
            monthUp = new ImageButton();
            monthField = new TransparentLabel();
            transparentLabel10 = new TransparentLabel();
            dayDown = new ImageButton();
            dayUp = new ImageButton();
            dayField = new TransparentLabel();
            imageBox1 = new ImageBox();
            imageTZChartBackground = new ImageBox();
            imageDateTimeBackground = new ImageBox();
            transparentLabel12 = new TransparentLabel();
            imageBox2 = new ImageBox();
            imageBox3 = new ImageBox();
            imageBox4 = new ImageBox();
            this.SuspendLayout();
            //
            // lblTitle
            //
            lblTitle.DatabaseKey = "FormSetupDateTime.lblTitle";
            lblTitle.TextDatabaseKey = "FormSetupDateTime.lblTitle";
            //
            // lblTimeZone6
            //
            lblTimeZone6.DatabaseKey = "";
            lblTimeZone6.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            lblTimeZone6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            lblTimeZone6.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            lblTimeZone6.IdentifierForControl = null;
            lblTimeZone6.Location = new System.Drawing.Point(136, 572);
            lblTimeZone6.Name = "lblTimeZone6";
            lblTimeZone6.Size = new System.Drawing.Size(416, 40);
            lblTimeZone6.StaticContentControl = true;
            lblTimeZone6.TabIndex = 353;
            lblTimeZone6.Text = "label";
            lblTimeZone6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblTimeZone6.TextAlignLocked = false;
            lblTimeZone6.TextColorKey = null;
            lblTimeZone6.TextDatabaseKey = "";
            lblTimeZone6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            lblTimeZone6.TextMargin = 0;
            lblTimeZone6.TextOpacity = 255;
            lblTimeZone6.TextTrimming = System.Drawing.StringTrimming.Word;
            lblTimeZone6.TextUseParentText = true;
            lblTimeZone6.Trimming = System.Drawing.StringTrimming.Word;
            //
            // btnTimeZone6
            //
            btnTimeZone6.Checked = false;
            btnTimeZone6.DatabaseKey = "CommonAdminForm.RadioButton";
            btnTimeZone6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            btnTimeZone6.Hilighted = false;
            btnTimeZone6.IdentifierForControl = null;
            btnTimeZone6.Location = new System.Drawing.Point(77, 572);
            btnTimeZone6.Name = "btnTimeZone6";
            btnTimeZone6.Size = new System.Drawing.Size(40, 40);
            btnTimeZone6.StaticContentControl = true;
            btnTimeZone6.TabIndex = 351;
            btnTimeZone6.Text = null;
            btnTimeZone6.TextAlignLocked = false;
            btnTimeZone6.TextColorKey = null;
            btnTimeZone6.TextDatabaseKey = null;
            btnTimeZone6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            btnTimeZone6.TextMargin = 0;
            btnTimeZone6.TextOpacity = 255;
            btnTimeZone6.TextTrimming = System.Drawing.StringTrimming.Word;
            btnTimeZone6.TextUseParentText = false;
            btnTimeZone6.Trimming = System.Drawing.StringTrimming.Word;
            btnTimeZone6.Click += new System.EventHandler(this.btnTimeZone_Click);
            //
            // lblTimeZone5
            //
            lblTimeZone5.DatabaseKey = "";
            lblTimeZone5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            lblTimeZone5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            lblTimeZone5.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            lblTimeZone5.IdentifierForControl = null;
            lblTimeZone5.Location = new System.Drawing.Point(136, 522);
            lblTimeZone5.Name = "lblTimeZone5";
            lblTimeZone5.Size = new System.Drawing.Size(416, 40);
            lblTimeZone5.StaticContentControl = true;
            lblTimeZone5.TabIndex = 350;
            lblTimeZone5.Text = "label";
            lblTimeZone5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblTimeZone5.TextAlignLocked = false;
            lblTimeZone5.TextColorKey = null;
            lblTimeZone5.TextDatabaseKey = "";
            lblTimeZone5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            lblTimeZone5.TextMargin = 0;
            lblTimeZone5.TextOpacity = 255;
            lblTimeZone5.TextTrimming = System.Drawing.StringTrimming.Word;
            lblTimeZone5.TextUseParentText = true;
            lblTimeZone5.Trimming = System.Drawing.StringTrimming.Word;
            //
            // btnTimeZone5
            //
            btnTimeZone5.Checked = false;
            btnTimeZone5.DatabaseKey = "CommonAdminForm.RadioButton";
            btnTimeZone5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            btnTimeZone5.Hilighted = false;
            btnTimeZone5.IdentifierForControl = null;
            btnTimeZone5.Location = new System.Drawing.Point(77, 522);
            btnTimeZone5.Name = "btnTimeZone5";
            btnTimeZone5.Size = new System.Drawing.Size(40, 40);
            btnTimeZone5.StaticContentControl = true;
            btnTimeZone5.TabIndex = 348;
            btnTimeZone5.Text = null;
            btnTimeZone5.TextAlignLocked = false;
            btnTimeZone5.TextColorKey = null;
            btnTimeZone5.TextDatabaseKey = null;
            btnTimeZone5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            btnTimeZone5.TextMargin = 0;
            btnTimeZone5.TextOpacity = 255;
            btnTimeZone5.TextTrimming = System.Drawing.StringTrimming.Word;
            btnTimeZone5.TextUseParentText = false;
            btnTimeZone5.Trimming = System.Drawing.StringTrimming.Word;
            btnTimeZone5.Click += new System.EventHandler(this.btnTimeZone_Click);
            //
            // lblTimeZone4
            //
            lblTimeZone4.DatabaseKey = "";
            lblTimeZone4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            lblTimeZone4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            lblTimeZone4.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            lblTimeZone4.IdentifierForControl = null;
            lblTimeZone4.Location = new System.Drawing.Point(136, 472);
            lblTimeZone4.Name = "lblTimeZone4";
            lblTimeZone4.Size = new System.Drawing.Size(416, 40);
            lblTimeZone4.StaticContentControl = true;
            lblTimeZone4.TabIndex = 347;
            lblTimeZone4.Text = "label";
            lblTimeZone4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblTimeZone4.TextAlignLocked = false;
            lblTimeZone4.TextColorKey = null;
            lblTimeZone4.TextDatabaseKey = "";
            lblTimeZone4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            lblTimeZone4.TextMargin = 0;
            lblTimeZone4.TextOpacity = 255;
            lblTimeZone4.TextTrimming = System.Drawing.StringTrimming.Word;
            lblTimeZone4.TextUseParentText = true;
            lblTimeZone4.Trimming = System.Drawing.StringTrimming.Word;
            //
            // btnTimeZone4
            //
            btnTimeZone4.Checked = false;
            btnTimeZone4.DatabaseKey = "CommonAdminForm.RadioButton";
            btnTimeZone4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            btnTimeZone4.Hilighted = false;
            btnTimeZone4.IdentifierForControl = null;
            btnTimeZone4.Location = new System.Drawing.Point(77, 472);
            btnTimeZone4.Name = "btnTimeZone4";
            btnTimeZone4.Size = new System.Drawing.Size(40, 40);
            btnTimeZone4.StaticContentControl = true;
            btnTimeZone4.TabIndex = 345;
            btnTimeZone4.Text = null;
            btnTimeZone4.TextAlignLocked = false;
            btnTimeZone4.TextColorKey = null;
            btnTimeZone4.TextDatabaseKey = null;
            btnTimeZone4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            btnTimeZone4.TextMargin = 0;
            btnTimeZone4.TextOpacity = 255;
            btnTimeZone4.TextTrimming = System.Drawing.StringTrimming.Word;
            btnTimeZone4.TextUseParentText = false;
            btnTimeZone4.Trimming = System.Drawing.StringTrimming.Word;
            btnTimeZone4.Click += new System.EventHandler(this.btnTimeZone_Click);
            //
            // lblTimeZone3
            //
            lblTimeZone3.DatabaseKey = "";
            lblTimeZone3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            lblTimeZone3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            lblTimeZone3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            lblTimeZone3.IdentifierForControl = null;
            lblTimeZone3.Location = new System.Drawing.Point(136, 422);
            lblTimeZone3.Name = "lblTimeZone3";
            lblTimeZone3.Size = new System.Drawing.Size(416, 40);
            lblTimeZone3.StaticContentControl = true;
            lblTimeZone3.TabIndex = 344;
            lblTimeZone3.Text = "label";
            lblTimeZone3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblTimeZone3.TextAlignLocked = false;
            lblTimeZone3.TextColorKey = null;
            lblTimeZone3.TextDatabaseKey = "";
            lblTimeZone3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            lblTimeZone3.TextMargin = 0;
            lblTimeZone3.TextOpacity = 255;
            lblTimeZone3.TextTrimming = System.Drawing.StringTrimming.Word;
            lblTimeZone3.TextUseParentText = true;
            lblTimeZone3.Trimming = System.Drawing.StringTrimming.Word;
            //
            // btnTimeZone3
            //
            btnTimeZone3.Checked = false;
            btnTimeZone3.DatabaseKey = "CommonAdminForm.RadioButton";
            btnTimeZone3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            btnTimeZone3.Hilighted = false;
            btnTimeZone3.IdentifierForControl = null;
            btnTimeZone3.Location = new System.Drawing.Point(77, 422);
            btnTimeZone3.Name = "btnTimeZone3";
            btnTimeZone3.Size = new System.Drawing.Size(40, 40);
            btnTimeZone3.StaticContentControl = true;
            btnTimeZone3.TabIndex = 342;
            btnTimeZone3.Text = null;
            btnTimeZone3.TextAlignLocked = false;
            btnTimeZone3.TextColorKey = null;
            btnTimeZone3.TextDatabaseKey = null;
            btnTimeZone3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            btnTimeZone3.TextMargin = 0;
            btnTimeZone3.TextOpacity = 255;
            btnTimeZone3.TextTrimming = System.Drawing.StringTrimming.Word;
            btnTimeZone3.TextUseParentText = false;
            btnTimeZone3.Trimming = System.Drawing.StringTrimming.Word;
            btnTimeZone3.Click += new System.EventHandler(this.btnTimeZone_Click);
            //
            // btnTZScrollWheel
            //
            btnTZScrollWheel.DatabaseKey = "CommonForm.btnScrollTracker";
            btnTZScrollWheel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            btnTZScrollWheel.Hilighted = false;
            btnTZScrollWheel.IdentifierForControl = null;
            btnTZScrollWheel.Location = new System.Drawing.Point(568, 392);
            btnTZScrollWheel.Name = "btnTZScrollWheel";
            btnTZScrollWheel.Size = new System.Drawing.Size(33, 63);
            btnTZScrollWheel.StaticContentControl = true;
            btnTZScrollWheel.TabIndex = 356;
            btnTZScrollWheel.Text = null;
            btnTZScrollWheel.TextAlignLocked = false;
            btnTZScrollWheel.TextColorKey = null;
            btnTZScrollWheel.TextDatabaseKey = null;
            btnTZScrollWheel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            btnTZScrollWheel.TextMargin = 0;
            btnTZScrollWheel.TextOpacity = 255;
            btnTZScrollWheel.TextTrimming = System.Drawing.StringTrimming.Word;
            btnTZScrollWheel.TextUseParentText = false;
            btnTZScrollWheel.Trimming = System.Drawing.StringTrimming.Word;
            btnTZScrollWheel.MouseDown += new MouseEventHandler(this.scrollTracker_MouseDown);
            btnTZScrollWheel.MouseMove += new MouseEventHandler(this.scrollTracker_MouseMove);
            btnTZScrollWheel.MouseUp += new MouseEventHandler(this.scrollTracker_MouseUp);
            //
            // btnScrollTZDown
            //
            btnScrollTZDown.DatabaseKey = "CommonForm.btnScrollDown";
            btnScrollTZDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            btnScrollTZDown.Hilighted = false;
            btnScrollTZDown.IdentifierForControl = null;
            btnScrollTZDown.Location = new System.Drawing.Point(565, 620);
            btnScrollTZDown.Name = "btnScrollTZDown";
            btnScrollTZDown.Size = new System.Drawing.Size(41, 51);
            btnScrollTZDown.StaticContentControl = true;
            btnScrollTZDown.TabIndex = 355;
            btnScrollTZDown.Text = null;
            btnScrollTZDown.TextAlignLocked = false;
            btnScrollTZDown.TextColorKey = null;
            btnScrollTZDown.TextDatabaseKey = null;
            btnScrollTZDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            btnScrollTZDown.TextMargin = 0;
            btnScrollTZDown.TextOpacity = 255;
            btnScrollTZDown.TextTrimming = System.Drawing.StringTrimming.Word;
            btnScrollTZDown.TextUseParentText = false;
            btnScrollTZDown.Trimming = System.Drawing.StringTrimming.Word;
            btnScrollTZDown.Click += new System.EventHandler(this.btnScrollTZDown_Click);
            //
            // transparentLabel8
            //
            transparentLabel8.DatabaseKey = "FormSetupDateTime.timezoneLbl";
            transparentLabel8.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            transparentLabel8.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            transparentLabel8.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            transparentLabel8.IdentifierForControl = null;
            transparentLabel8.Location = new System.Drawing.Point(61, 295);
            transparentLabel8.Name = "transparentLabel8";
            transparentLabel8.Size = new System.Drawing.Size(500, 18);
            transparentLabel8.StaticContentControl = true;
            transparentLabel8.TabIndex = 332;
            transparentLabel8.Text = "label";
            transparentLabel8.TextAlignLocked = false;
            transparentLabel8.TextColorKey = null;
            transparentLabel8.TextDatabaseKey = "FormSetupDateTime.timezoneLbl";
            transparentLabel8.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            transparentLabel8.TextMargin = 0;
            transparentLabel8.TextOpacity = 255;
            transparentLabel8.TextTrimming = System.Drawing.StringTrimming.Word;
            transparentLabel8.TextUseParentText = true;
            transparentLabel8.Trimming = System.Drawing.StringTrimming.Word;
            //
            // tzScrollBox
            //
            tzScrollBox.DatabaseKey = "FormMakeover.ScrollBar";
            tzScrollBox.Location = new System.Drawing.Point(570, 363);
            tzScrollBox.Name = "tzScrollBox";
            tzScrollBox.Size = new System.Drawing.Size(31, 260);
            tzScrollBox.TabIndex = 357;
            tzScrollBox.MouseUp += new MouseEventHandler(this.tzScrollBox_MouseUp);
            //
            // btnTimeZone1
            //
            btnTimeZone1.Checked = false;
            btnTimeZone1.DatabaseKey = "CommonAdminForm.RadioButton";
            btnTimeZone1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            btnTimeZone1.Hilighted = false;
            btnTimeZone1.IdentifierForControl = null;
            btnTimeZone1.Location = new System.Drawing.Point(77, 322);
            btnTimeZone1.Name = "btnTimeZone1";
            btnTimeZone1.Size = new System.Drawing.Size(40, 40);
            btnTimeZone1.StaticContentControl = true;
            btnTimeZone1.TabIndex = 335;
            btnTimeZone1.Text = null;
            btnTimeZone1.TextAlignLocked = false;
            btnTimeZone1.TextColorKey = null;
            btnTimeZone1.TextDatabaseKey = null;
            btnTimeZone1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            btnTimeZone1.TextMargin = 0;
            btnTimeZone1.TextOpacity = 255;
            btnTimeZone1.TextTrimming = System.Drawing.StringTrimming.Word;
            btnTimeZone1.TextUseParentText = false;
            btnTimeZone1.Trimming = System.Drawing.StringTrimming.Word;
            btnTimeZone1.Click += new System.EventHandler(this.btnTimeZone_Click);
            //
            // lblTimeZone2
            //
            lblTimeZone2.DatabaseKey = "";
            lblTimeZone2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            lblTimeZone2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            lblTimeZone2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            lblTimeZone2.IdentifierForControl = null;
            lblTimeZone2.Location = new System.Drawing.Point(136, 372);
            lblTimeZone2.Name = "lblTimeZone2";
            lblTimeZone2.Size = new System.Drawing.Size(416, 40);
            lblTimeZone2.StaticContentControl = true;
            lblTimeZone2.TabIndex = 341;
            lblTimeZone2.Text = "label";
            lblTimeZone2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblTimeZone2.TextAlignLocked = false;
            lblTimeZone2.TextColorKey = null;
            lblTimeZone2.TextDatabaseKey = "";
            lblTimeZone2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            lblTimeZone2.TextMargin = 0;
            lblTimeZone2.TextOpacity = 255;
            lblTimeZone2.TextTrimming = System.Drawing.StringTrimming.Word;
            lblTimeZone2.TextUseParentText = true;
            lblTimeZone2.Trimming = System.Drawing.StringTrimming.Word;
            //
            // btnScrollTZUp
            //
            btnScrollTZUp.DatabaseKey = "CommonForm.btnScrollUp";
            btnScrollTZUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            btnScrollTZUp.Hilighted = false;
            btnScrollTZUp.IdentifierForControl = null;
            btnScrollTZUp.Location = new System.Drawing.Point(565, 312);
            btnScrollTZUp.Name = "btnScrollTZUp";
            btnScrollTZUp.Size = new System.Drawing.Size(41, 51);
            btnScrollTZUp.StaticContentControl = true;
            btnScrollTZUp.TabIndex = 354;
            btnScrollTZUp.Text = null;
            btnScrollTZUp.TextAlignLocked = false;
            btnScrollTZUp.TextColorKey = null;
            btnScrollTZUp.TextDatabaseKey = null;
            btnScrollTZUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            btnScrollTZUp.TextMargin = 0;
            btnScrollTZUp.TextOpacity = 255;
            btnScrollTZUp.TextTrimming = System.Drawing.StringTrimming.Word;
            btnScrollTZUp.TextUseParentText = false;
            btnScrollTZUp.Trimming = System.Drawing.StringTrimming.Word;
            btnScrollTZUp.Click += new System.EventHandler(this.btnScrollTZUp_Click);
            //
            // imageTZbackground
            //
            imageTZbackground.DatabaseKey = "FormSetupDateTime.TimeZoneBackground";
            imageTZbackground.Location = new System.Drawing.Point(41, 282);
            imageTZbackground.Name = "imageTZbackground";
            imageTZbackground.Size = new System.Drawing.Size(579, 450);
            imageTZbackground.TabIndex = 333;
            //
            // imageToggleButton3
            //
            imageToggleButton3.Checked = false;
            imageToggleButton3.DatabaseKey = "CommonForm.checkbox";
            imageToggleButton3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            imageToggleButton3.Hilighted = false;
            imageToggleButton3.IdentifierForControl = null;
            imageToggleButton3.Location = new System.Drawing.Point(299, 295);
            imageToggleButton3.Name = "imageToggleButton3";
            imageToggleButton3.Size = new System.Drawing.Size(50, 50);
            imageToggleButton3.StaticContentControl = true;
            imageToggleButton3.TabIndex = 339;
            imageToggleButton3.Text = null;
            imageToggleButton3.TextAlignLocked = false;
            imageToggleButton3.TextColorKey = null;
            imageToggleButton3.TextDatabaseKey = null;
            imageToggleButton3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            imageToggleButton3.TextMargin = 0;
            imageToggleButton3.TextOpacity = 255;
            imageToggleButton3.TextTrimming = System.Drawing.StringTrimming.Word;
            imageToggleButton3.TextUseParentText = false;
            imageToggleButton3.Trimming = System.Drawing.StringTrimming.Word;
            //
            // lblTimeZone1
            //
            lblTimeZone1.DatabaseKey = "";
            lblTimeZone1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            lblTimeZone1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            lblTimeZone1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            lblTimeZone1.IdentifierForControl = null;
            lblTimeZone1.Location = new System.Drawing.Point(136, 322);
            lblTimeZone1.Name = "lblTimeZone1";
            lblTimeZone1.Size = new System.Drawing.Size(416, 40);
            lblTimeZone1.StaticContentControl = true;
            lblTimeZone1.TabIndex = 359;
            lblTimeZone1.Text = "label";
            lblTimeZone1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblTimeZone1.TextAlignLocked = false;
            lblTimeZone1.TextColorKey = null;
            lblTimeZone1.TextDatabaseKey = "";
            lblTimeZone1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            lblTimeZone1.TextMargin = 0;
            lblTimeZone1.TextOpacity = 255;
            lblTimeZone1.TextTrimming = System.Drawing.StringTrimming.Word;
            lblTimeZone1.TextUseParentText = true;
            lblTimeZone1.Trimming = System.Drawing.StringTrimming.Word;
            //
            // btnTimeZone2
            //
            btnTimeZone2.Checked = false;
            btnTimeZone2.DatabaseKey = "CommonAdminForm.RadioButton";
            btnTimeZone2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            btnTimeZone2.Hilighted = false;
            btnTimeZone2.IdentifierForControl = null;
            btnTimeZone2.Location = new System.Drawing.Point(77, 372);
            btnTimeZone2.Name = "btnTimeZone2";
            btnTimeZone2.Size = new System.Drawing.Size(40, 40);
            btnTimeZone2.StaticContentControl = true;
            btnTimeZone2.TabIndex = 360;
            btnTimeZone2.Text = null;
            btnTimeZone2.TextAlignLocked = false;
            btnTimeZone2.TextColorKey = null;
            btnTimeZone2.TextDatabaseKey = null;
            btnTimeZone2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            btnTimeZone2.TextMargin = 0;
            btnTimeZone2.TextOpacity = 255;
            btnTimeZone2.TextTrimming = System.Drawing.StringTrimming.Word;
            btnTimeZone2.TextUseParentText = false;
            btnTimeZone2.Trimming = System.Drawing.StringTrimming.Word;
            btnTimeZone2.Click += new System.EventHandler(this.btnTimeZone_Click);
            //
            // btnTimeZone7
            //
            btnTimeZone7.Checked = false;
            btnTimeZone7.DatabaseKey = "CommonAdminForm.RadioButton";
            btnTimeZone7.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            btnTimeZone7.Hilighted = false;
            btnTimeZone7.IdentifierForControl = null;
            btnTimeZone7.Location = new System.Drawing.Point(77, 622);
            btnTimeZone7.Name = "btnTimeZone7";
            btnTimeZone7.Size = new System.Drawing.Size(40, 40);
            btnTimeZone7.StaticContentControl = true;
            btnTimeZone7.TabIndex = 361;
            btnTimeZone7.Text = null;
            btnTimeZone7.TextAlignLocked = false;
            btnTimeZone7.TextColorKey = null;
            btnTimeZone7.TextDatabaseKey = null;
            btnTimeZone7.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            btnTimeZone7.TextMargin = 0;
            btnTimeZone7.TextOpacity = 255;
            btnTimeZone7.TextTrimming = System.Drawing.StringTrimming.Word;
            btnTimeZone7.TextUseParentText = false;
            btnTimeZone7.Trimming = System.Drawing.StringTrimming.Word;
            btnTimeZone7.Click += new System.EventHandler(this.btnTimeZone_Click);
            //
            // btnUseDST
            //
            btnUseDST.Checked = false;
            btnUseDST.DatabaseKey = "CommonAdminForm.Checkbox";
            btnUseDST.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            btnUseDST.Hilighted = false;
            btnUseDST.IdentifierForControl = null;
            btnUseDST.Location = new System.Drawing.Point(61, 679);
            btnUseDST.Name = "btnUseDST";
            btnUseDST.Size = new System.Drawing.Size(43, 43);
            btnUseDST.StaticContentControl = true;
            btnUseDST.TabIndex = 362;
            btnUseDST.Text = null;
            btnUseDST.TextAlignLocked = false;
            btnUseDST.TextColorKey = null;
            btnUseDST.TextDatabaseKey = null;
            btnUseDST.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            btnUseDST.TextMargin = 0;
            btnUseDST.TextOpacity = 255;
            btnUseDST.TextTrimming = System.Drawing.StringTrimming.Word;
            btnUseDST.TextUseParentText = false;
            btnUseDST.Trimming = System.Drawing.StringTrimming.Word;
            btnUseDST.Click += new System.EventHandler(this.btnUseDST_Click);
            //
            // lblUseDST
            //
            lblUseDST.DatabaseKey = "FormSetupDateTime.lblAdjustDST";
            lblUseDST.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            lblUseDST.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            lblUseDST.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            lblUseDST.IdentifierForControl = null;
            lblUseDST.Location = new System.Drawing.Point(114, 682);
            lblUseDST.Name = "lblUseDST";
            lblUseDST.Size = new System.Drawing.Size(440, 40);
            lblUseDST.StaticContentControl = true;
            lblUseDST.TabIndex = 363;
            lblUseDST.Text = "label";
            lblUseDST.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblUseDST.TextAlignLocked = false;
            lblUseDST.TextColorKey = null;
            lblUseDST.TextDatabaseKey = "FormSetupDateTime.lblAdjustDST";
            lblUseDST.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            lblUseDST.TextMargin = 0;
            lblUseDST.TextOpacity = 255;
            lblUseDST.TextTrimming = System.Drawing.StringTrimming.Word;
            lblUseDST.TextUseParentText = true;
            lblUseDST.Trimming = System.Drawing.StringTrimming.Word;
            //
            // lblTimeZone7
            //
            lblTimeZone7.DatabaseKey = "";
            lblTimeZone7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            lblTimeZone7.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            lblTimeZone7.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            lblTimeZone7.IdentifierForControl = null;
            lblTimeZone7.Location = new System.Drawing.Point(136, 622);
            lblTimeZone7.Name = "lblTimeZone7";
            lblTimeZone7.Size = new System.Drawing.Size(416, 40);
            lblTimeZone7.StaticContentControl = true;
            lblTimeZone7.TabIndex = 364;
            lblTimeZone7.Text = "label";
            lblTimeZone7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lblTimeZone7.TextAlignLocked = false;
            lblTimeZone7.TextColorKey = null;
            lblTimeZone7.TextDatabaseKey = "";
            lblTimeZone7.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            lblTimeZone7.TextMargin = 0;
            lblTimeZone7.TextOpacity = 255;
            lblTimeZone7.TextTrimming = System.Drawing.StringTrimming.Word;
            lblTimeZone7.TextUseParentText = true;
            lblTimeZone7.Trimming = System.Drawing.StringTrimming.Word;
            //
            // hourDown
            //
            hourDown.DatabaseKey = "CommonForm.btnSmallDownArrow";
            hourDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            hourDown.Hilighted = false;
            hourDown.IdentifierForControl = null;
            hourDown.Location = new System.Drawing.Point(166, 133);
            hourDown.Name = "hourDown";
            hourDown.Size = new System.Drawing.Size(51, 37);
            hourDown.StaticContentControl = true;
            hourDown.TabIndex = 367;
            hourDown.Tag = "-1";
            hourDown.Text = null;
            hourDown.TextAlignLocked = false;
            hourDown.TextColorKey = null;
            hourDown.TextDatabaseKey = null;
            hourDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            hourDown.TextMargin = 0;
            hourDown.TextOpacity = 255;
            hourDown.TextTrimming = System.Drawing.StringTrimming.Word;
            hourDown.TextUseParentText = false;
            hourDown.Trimming = System.Drawing.StringTrimming.Word;
            hourDown.Click += new System.EventHandler(this.hour_Click);
            //
            // hourUp
            //
            hourUp.DatabaseKey = "CommonForm.btnSmallUpArrow";
            hourUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            hourUp.Hilighted = false;
            hourUp.IdentifierForControl = null;
            hourUp.Location = new System.Drawing.Point(166, 100);
            hourUp.Name = "hourUp";
            hourUp.Size = new System.Drawing.Size(51, 37);
            hourUp.StaticContentControl = true;
            hourUp.TabIndex = 368;
            hourUp.Tag = "1";
            hourUp.Text = null;
            hourUp.TextAlignLocked = false;
            hourUp.TextColorKey = null;
            hourUp.TextDatabaseKey = null;
            hourUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            hourUp.TextMargin = 0;
            hourUp.TextOpacity = 255;
            hourUp.TextTrimming = System.Drawing.StringTrimming.Word;
            hourUp.TextUseParentText = false;
            hourUp.Trimming = System.Drawing.StringTrimming.Word;
            hourUp.Click += new System.EventHandler(this.hour_Click);
            //
            // hourField
            //
            hourField.DatabaseKey = null;
            hourField.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            hourField.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            hourField.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            hourField.IdentifierForControl = null;
            hourField.Location = new System.Drawing.Point(65, 124);
            hourField.Name = "hourField";
            hourField.Size = new System.Drawing.Size(98, 22);
            hourField.StaticContentControl = true;
            hourField.TabIndex = 365;
            hourField.Text = "label";
            hourField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            hourField.TextAlignLocked = false;
            hourField.TextColorKey = null;
            hourField.TextDatabaseKey = null;
            hourField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            hourField.TextMargin = 0;
            hourField.TextOpacity = 255;
            hourField.TextTrimming = System.Drawing.StringTrimming.Word;
            hourField.TextUseParentText = true;
            hourField.Trimming = System.Drawing.StringTrimming.Word;
            //
            // imgPrimaryLanguageField
            //
            imgPrimaryLanguageField.DatabaseKey = "FormPreview.TotalImagesField";
            imgPrimaryLanguageField.Location = new System.Drawing.Point(61, 120);
            imgPrimaryLanguageField.Name = "imgPrimaryLanguageField";
            imgPrimaryLanguageField.Size = new System.Drawing.Size(103, 29);
            imgPrimaryLanguageField.TabIndex = 366;
            imgPrimaryLanguageField.TabStop = false;
            //
            // transparentLabel1
            //
            transparentLabel1.DatabaseKey = "FormSetupDateTime.hourLbl";
            transparentLabel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            transparentLabel1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            transparentLabel1.IdentifierForControl = null;
            transparentLabel1.Location = new System.Drawing.Point(61, 100);
            transparentLabel1.Name = "transparentLabel1";
            transparentLabel1.Size = new System.Drawing.Size(100, 18);
            transparentLabel1.StaticContentControl = true;
            transparentLabel1.TabIndex = 369;
            transparentLabel1.Text = "label";
            transparentLabel1.TextAlignLocked = false;
            transparentLabel1.TextColorKey = null;
            transparentLabel1.TextDatabaseKey = "FormSetupDateTime.hourLbl";
            transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            transparentLabel1.TextMargin = 0;
            transparentLabel1.TextOpacity = 255;
            transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            transparentLabel1.TextUseParentText = true;
            transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            //
            // transparentLabel3
            //
            transparentLabel3.DatabaseKey = "FormSetupDateTime.yearLbl";
            transparentLabel3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            transparentLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            transparentLabel3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            transparentLabel3.IdentifierForControl = null;
            transparentLabel3.Location = new System.Drawing.Point(61, 181);
            transparentLabel3.Name = "transparentLabel3";
            transparentLabel3.Size = new System.Drawing.Size(100, 18);
            transparentLabel3.StaticContentControl = true;
            transparentLabel3.TabIndex = 373;
            transparentLabel3.Text = "label";
            transparentLabel3.TextAlignLocked = false;
            transparentLabel3.TextColorKey = null;
            transparentLabel3.TextDatabaseKey = "FormSetupDateTime.yearLbl";
            transparentLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            transparentLabel3.TextMargin = 0;
            transparentLabel3.TextOpacity = 255;
            transparentLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
            transparentLabel3.TextUseParentText = true;
            transparentLabel3.Trimming = System.Drawing.StringTrimming.Word;
            //
            // yearDown
            //
            yearDown.DatabaseKey = "CommonForm.btnSmallDownArrow";
            yearDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            yearDown.Hilighted = false;
            yearDown.IdentifierForControl = null;
            yearDown.Location = new System.Drawing.Point(166, 214);
            yearDown.Name = "yearDown";
            yearDown.Size = new System.Drawing.Size(51, 37);
            yearDown.StaticContentControl = true;
            yearDown.TabIndex = 371;
            yearDown.Tag = "-1";
            yearDown.Text = null;
            yearDown.TextAlignLocked = false;
            yearDown.TextColorKey = null;
            yearDown.TextDatabaseKey = null;
            yearDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            yearDown.TextMargin = 0;
            yearDown.TextOpacity = 255;
            yearDown.TextTrimming = System.Drawing.StringTrimming.Word;
            yearDown.TextUseParentText = false;
            yearDown.Trimming = System.Drawing.StringTrimming.Word;
            yearDown.Click += new System.EventHandler(this.year_Click);
            //
            // yearUp
            //
            yearUp.DatabaseKey = "CommonForm.btnSmallUpArrow";
            yearUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            yearUp.Hilighted = false;
            yearUp.IdentifierForControl = null;
            yearUp.Location = new System.Drawing.Point(166, 181);
            yearUp.Name = "yearUp";
            yearUp.Size = new System.Drawing.Size(51, 37);
            yearUp.StaticContentControl = true;
            yearUp.TabIndex = 372;
            yearUp.Tag = "1";
            yearUp.Text = null;
            yearUp.TextAlignLocked = false;
            yearUp.TextColorKey = null;
            yearUp.TextDatabaseKey = null;
            yearUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            yearUp.TextMargin = 0;
            yearUp.TextOpacity = 255;
            yearUp.TextTrimming = System.Drawing.StringTrimming.Word;
            yearUp.TextUseParentText = false;
            yearUp.Trimming = System.Drawing.StringTrimming.Word;
            yearUp.Click += new System.EventHandler(this.year_Click);
            //
            // yearField
            //
            yearField.DatabaseKey = null;
            yearField.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            yearField.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            yearField.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            yearField.IdentifierForControl = null;
            yearField.Location = new System.Drawing.Point(65, 204);
            yearField.Name = "yearField";
            yearField.Size = new System.Drawing.Size(98, 22);
            yearField.StaticContentControl = true;
            yearField.TabIndex = 370;
            yearField.Text = "label";
            yearField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            yearField.TextAlignLocked = false;
            yearField.TextColorKey = null;
            yearField.TextDatabaseKey = null;
            yearField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            yearField.TextMargin = 0;
            yearField.TextOpacity = 255;
            yearField.TextTrimming = System.Drawing.StringTrimming.Word;
            yearField.TextUseParentText = true;
            yearField.Trimming = System.Drawing.StringTrimming.Word;
            //
            // transparentLabel5
            //
            transparentLabel5.DatabaseKey = "FormSetupDateTime.minuteLbl";
            transparentLabel5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            transparentLabel5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            transparentLabel5.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            transparentLabel5.IdentifierForControl = null;
            transparentLabel5.Location = new System.Drawing.Point(308, 100);
            transparentLabel5.Name = "transparentLabel5";
            transparentLabel5.Size = new System.Drawing.Size(100, 18);
            transparentLabel5.StaticContentControl = true;
            transparentLabel5.TabIndex = 377;
            transparentLabel5.Text = "label";
            transparentLabel5.TextAlignLocked = false;
            transparentLabel5.TextColorKey = null;
            transparentLabel5.TextDatabaseKey = "FormSetupDateTime.minuteLbl";
            transparentLabel5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            transparentLabel5.TextMargin = 0;
            transparentLabel5.TextOpacity = 255;
            transparentLabel5.TextTrimming = System.Drawing.StringTrimming.Word;
            transparentLabel5.TextUseParentText = true;
            transparentLabel5.Trimming = System.Drawing.StringTrimming.Word;
            //
            // minuteDown
            //
            minuteDown.DatabaseKey = "CommonForm.btnSmallDownArrow";
            minuteDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            minuteDown.Hilighted = false;
            minuteDown.IdentifierForControl = null;
            minuteDown.Location = new System.Drawing.Point(413, 133);
            minuteDown.Name = "minuteDown";
            minuteDown.Size = new System.Drawing.Size(51, 37);
            minuteDown.StaticContentControl = true;
            minuteDown.TabIndex = 375;
            minuteDown.Tag = "-1";
            minuteDown.Text = null;
            minuteDown.TextAlignLocked = false;
            minuteDown.TextColorKey = null;
            minuteDown.TextDatabaseKey = null;
            minuteDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            minuteDown.TextMargin = 0;
            minuteDown.TextOpacity = 255;
            minuteDown.TextTrimming = System.Drawing.StringTrimming.Word;
            minuteDown.TextUseParentText = false;
            minuteDown.Trimming = System.Drawing.StringTrimming.Word;
            minuteDown.Click += new System.EventHandler(this.minute_Click);
            //
            // minuteUp
            //
            minuteUp.DatabaseKey = "CommonForm.btnSmallUpArrow";
            minuteUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            minuteUp.Hilighted = false;
            minuteUp.IdentifierForControl = null;
            minuteUp.Location = new System.Drawing.Point(413, 100);
            minuteUp.Name = "minuteUp";
            minuteUp.Size = new System.Drawing.Size(51, 37);
            minuteUp.StaticContentControl = true;
            minuteUp.TabIndex = 376;
            minuteUp.Tag = "1";
            minuteUp.Text = null;
            minuteUp.TextAlignLocked = false;
            minuteUp.TextColorKey = null;
            minuteUp.TextDatabaseKey = null;
            minuteUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            minuteUp.TextMargin = 0;
            minuteUp.TextOpacity = 255;
            minuteUp.TextTrimming = System.Drawing.StringTrimming.Word;
            minuteUp.TextUseParentText = false;
            minuteUp.Trimming = System.Drawing.StringTrimming.Word;
            minuteUp.Click += new System.EventHandler(this.minute_Click);
            //
            // minuteField
            //
            minuteField.DatabaseKey = null;
            minuteField.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            minuteField.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            minuteField.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            minuteField.IdentifierForControl = null;
            minuteField.Location = new System.Drawing.Point(312, 124);
            minuteField.Name = "minuteField";
            minuteField.Size = new System.Drawing.Size(98, 22);
            minuteField.StaticContentControl = true;
            minuteField.TabIndex = 374;
            minuteField.Text = "label";
            minuteField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            minuteField.TextAlignLocked = false;
            minuteField.TextColorKey = null;
            minuteField.TextDatabaseKey = null;
            minuteField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            minuteField.TextMargin = 0;
            minuteField.TextOpacity = 255;
            minuteField.TextTrimming = System.Drawing.StringTrimming.Word;
            minuteField.TextUseParentText = true;
            minuteField.Trimming = System.Drawing.StringTrimming.Word;
            //
            // transparentLabel7
            //
            transparentLabel7.DatabaseKey = "FormSetupDateTime.monthLbl";
            transparentLabel7.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            transparentLabel7.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            transparentLabel7.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            transparentLabel7.IdentifierForControl = null;
            transparentLabel7.Location = new System.Drawing.Point(308, 181);
            transparentLabel7.Name = "transparentLabel7";
            transparentLabel7.Size = new System.Drawing.Size(100, 18);
            transparentLabel7.StaticContentControl = true;
            transparentLabel7.TabIndex = 381;
            transparentLabel7.Text = "label";
            transparentLabel7.TextAlignLocked = false;
            transparentLabel7.TextColorKey = null;
            transparentLabel7.TextDatabaseKey = "FormSetupDateTime.monthLbl";
            transparentLabel7.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            transparentLabel7.TextMargin = 0;
            transparentLabel7.TextOpacity = 255;
            transparentLabel7.TextTrimming = System.Drawing.StringTrimming.Word;
            transparentLabel7.TextUseParentText = true;
            transparentLabel7.Trimming = System.Drawing.StringTrimming.Word;
            //
            // monthDown
            //
            monthDown.DatabaseKey = "CommonForm.btnSmallDownArrow";
            monthDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            monthDown.Hilighted = false;
            monthDown.IdentifierForControl = null;
            monthDown.Location = new System.Drawing.Point(413, 214);
            monthDown.Name = "monthDown";
            monthDown.Size = new System.Drawing.Size(51, 37);
            monthDown.StaticContentControl = true;
            monthDown.TabIndex = 379;
            monthDown.Tag = "-1";
            monthDown.Text = null;
            monthDown.TextAlignLocked = false;
            monthDown.TextColorKey = null;
            monthDown.TextDatabaseKey = null;
            monthDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            monthDown.TextMargin = 0;
            monthDown.TextOpacity = 255;
            monthDown.TextTrimming = System.Drawing.StringTrimming.Word;
            monthDown.TextUseParentText = false;
            monthDown.Trimming = System.Drawing.StringTrimming.Word;
            monthDown.Click += new System.EventHandler(this.month_Click);
            //
            // monthUp
            //
            monthUp.DatabaseKey = "CommonForm.btnSmallUpArrow";
            monthUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            monthUp.Hilighted = false;
            monthUp.IdentifierForControl = null;
            monthUp.Location = new System.Drawing.Point(413, 181);
            monthUp.Name = "monthUp";
            monthUp.Size = new System.Drawing.Size(51, 37);
            monthUp.StaticContentControl = true;
            monthUp.TabIndex = 380;
            monthUp.Tag = "1";
            monthUp.Text = null;
            monthUp.TextAlignLocked = false;
            monthUp.TextColorKey = null;
            monthUp.TextDatabaseKey = null;
            monthUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            monthUp.TextMargin = 0;
            monthUp.TextOpacity = 255;
            monthUp.TextTrimming = System.Drawing.StringTrimming.Word;
            monthUp.TextUseParentText = false;
            monthUp.Trimming = System.Drawing.StringTrimming.Word;
            monthUp.Click += new System.EventHandler(this.month_Click);
            //
            // monthField
            //
            monthField.DatabaseKey = null;
            monthField.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            monthField.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            monthField.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            monthField.IdentifierForControl = null;
            monthField.Location = new System.Drawing.Point(312, 204);
            monthField.Name = "monthField";
            monthField.Size = new System.Drawing.Size(98, 22);
            monthField.StaticContentControl = true;
            monthField.TabIndex = 378;
            monthField.Text = "label";
            monthField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            monthField.TextAlignLocked = false;
            monthField.TextColorKey = null;
            monthField.TextDatabaseKey = null;
            monthField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            monthField.TextMargin = 0;
            monthField.TextOpacity = 255;
            monthField.TextTrimming = System.Drawing.StringTrimming.Word;
            monthField.TextUseParentText = true;
            monthField.Trimming = System.Drawing.StringTrimming.Word;
            //
            // transparentLabel10
            //
            transparentLabel10.DatabaseKey = "FormSetupDateTime.dayLbl";
            transparentLabel10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            transparentLabel10.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            transparentLabel10.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            transparentLabel10.IdentifierForControl = null;
            transparentLabel10.Location = new System.Drawing.Point(555, 181);
            transparentLabel10.Name = "transparentLabel10";
            transparentLabel10.Size = new System.Drawing.Size(100, 18);
            transparentLabel10.StaticContentControl = true;
            transparentLabel10.TabIndex = 385;
            transparentLabel10.Text = "label";
            transparentLabel10.TextAlignLocked = false;
            transparentLabel10.TextColorKey = null;
            transparentLabel10.TextDatabaseKey = "FormSetupDateTime.dayLbl";
            transparentLabel10.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            transparentLabel10.TextMargin = 0;
            transparentLabel10.TextOpacity = 255;
            transparentLabel10.TextTrimming = System.Drawing.StringTrimming.Word;
            transparentLabel10.TextUseParentText = true;
            transparentLabel10.Trimming = System.Drawing.StringTrimming.Word;
            //
            // dayDown
            //
            dayDown.DatabaseKey = "CommonForm.btnSmallDownArrow";
            dayDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            dayDown.Hilighted = false;
            dayDown.IdentifierForControl = null;
            dayDown.Location = new System.Drawing.Point(660, 214);
            dayDown.Name = "dayDown";
            dayDown.Size = new System.Drawing.Size(51, 37);
            dayDown.StaticContentControl = true;
            dayDown.TabIndex = 383;
            dayDown.Tag = "-1";
            dayDown.Text = null;
            dayDown.TextAlignLocked = false;
            dayDown.TextColorKey = null;
            dayDown.TextDatabaseKey = null;
            dayDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            dayDown.TextMargin = 0;
            dayDown.TextOpacity = 255;
            dayDown.TextTrimming = System.Drawing.StringTrimming.Word;
            dayDown.TextUseParentText = false;
            dayDown.Trimming = System.Drawing.StringTrimming.Word;
            dayDown.Click += new System.EventHandler(this.day_Click);
            //
            // dayUp
            //
            dayUp.DatabaseKey = "CommonForm.btnSmallUpArrow";
            dayUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            dayUp.Hilighted = false;
            dayUp.IdentifierForControl = null;
            dayUp.Location = new System.Drawing.Point(660, 181);
            dayUp.Name = "dayUp";
            dayUp.Size = new System.Drawing.Size(51, 37);
            dayUp.StaticContentControl = true;
            dayUp.TabIndex = 384;
            dayUp.Tag = "1";
            dayUp.Text = null;
            dayUp.TextAlignLocked = false;
            dayUp.TextColorKey = null;
            dayUp.TextDatabaseKey = null;
            dayUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            dayUp.TextMargin = 0;
            dayUp.TextOpacity = 255;
            dayUp.TextTrimming = System.Drawing.StringTrimming.Word;
            dayUp.TextUseParentText = false;
            dayUp.Trimming = System.Drawing.StringTrimming.Word;
            dayUp.Click += new System.EventHandler(this.day_Click);
            //
            // dayField
            //
            dayField.DatabaseKey = null;
            dayField.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            dayField.FontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            dayField.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            dayField.IdentifierForControl = null;
            dayField.Location = new System.Drawing.Point(560, 204);
            dayField.Name = "dayField";
            dayField.Size = new System.Drawing.Size(98, 22);
            dayField.StaticContentControl = true;
            dayField.TabIndex = 382;
            dayField.Text = "label";
            dayField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            dayField.TextAlignLocked = false;
            dayField.TextColorKey = null;
            dayField.TextDatabaseKey = null;
            dayField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.AdminButton;
            dayField.TextMargin = 0;
            dayField.TextOpacity = 255;
            dayField.TextTrimming = System.Drawing.StringTrimming.Word;
            dayField.TextUseParentText = true;
            dayField.Trimming = System.Drawing.StringTrimming.Word;
            //
            // imageBox1
            //
            imageBox1.DatabaseKey = "FormPreview.TotalImagesField";
            imageBox1.Location = new System.Drawing.Point(61, 201);
            imageBox1.Name = "imageBox1";
            imageBox1.Size = new System.Drawing.Size(103, 29);
            imageBox1.TabIndex = 386;
            imageBox1.TabStop = false;
            //
            // imageTZChartBackground
            //
            imageTZChartBackground.DatabaseKey = "FormSetupDateTime.TZChartBackground";
            imageTZChartBackground.Location = new System.Drawing.Point(61, 315);
            imageTZChartBackground.Name = "imageTZChartBackground";
            imageTZChartBackground.Size = new System.Drawing.Size(500, 353);
            imageTZChartBackground.TabIndex = 387;
            //
            // imageDateTimeBackground
            //
            imageDateTimeBackground.DatabaseKey = "FormSetupDateTime.DateTimeBackground";
            imageDateTimeBackground.Location = new System.Drawing.Point(41, 90);
            imageDateTimeBackground.Name = "imageDateTimeBackground";
            imageDateTimeBackground.Size = new System.Drawing.Size(751, 172);
            imageDateTimeBackground.TabIndex = 388;
            //
            // transparentLabel12
            //
            transparentLabel12.DatabaseKey = "FormSetupDateTime.datetimeLbl";
            transparentLabel12.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            transparentLabel12.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            transparentLabel12.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
            transparentLabel12.IdentifierForControl = null;
            transparentLabel12.Location = new System.Drawing.Point(48, 72);
            transparentLabel12.Name = "transparentLabel12";
            transparentLabel12.Size = new System.Drawing.Size(500, 18);
            transparentLabel12.StaticContentControl = true;
            transparentLabel12.TabIndex = 389;
            transparentLabel12.Text = "label";
            transparentLabel12.TextAlignLocked = false;
            transparentLabel12.TextColorKey = null;
            transparentLabel12.TextDatabaseKey = "FormSetupDateTime.datetimeLbl";
            transparentLabel12.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Default;
            transparentLabel12.TextMargin = 0;
            transparentLabel12.TextOpacity = 255;
            transparentLabel12.TextTrimming = System.Drawing.StringTrimming.Word;
            transparentLabel12.TextUseParentText = true;
            transparentLabel12.Trimming = System.Drawing.StringTrimming.Word;
            //
            // imageBox2
            //
            imageBox2.DatabaseKey = "FormPreview.TotalImagesField";
            imageBox2.Location = new System.Drawing.Point(308, 120);
            imageBox2.Name = "imageBox2";
            imageBox2.Size = new System.Drawing.Size(103, 29);
            imageBox2.TabIndex = 390;
            imageBox2.TabStop = false;
            //
            // imageBox3
            //
            imageBox3.DatabaseKey = "FormPreview.TotalImagesField";
            imageBox3.Location = new System.Drawing.Point(308, 201);
            imageBox3.Name = "imageBox3";
            imageBox3.Size = new System.Drawing.Size(103, 29);
            imageBox3.TabIndex = 391;
            imageBox3.TabStop = false;
            //
            // imageBox4
            //
            imageBox4.DatabaseKey = "FormPreview.TotalImagesField";
            imageBox4.Location = new System.Drawing.Point(555, 201);
            imageBox4.Name = "imageBox4";
            imageBox4.Size = new System.Drawing.Size(103, 29);
            imageBox4.TabIndex = 392;
            imageBox4.TabStop = false;
            //
            // FormSetupDateTime
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(transparentLabel12);
            this.Controls.Add(transparentLabel10);
            this.Controls.Add(dayDown);
            this.Controls.Add(dayUp);
            this.Controls.Add(dayField);
            this.Controls.Add(transparentLabel7);
            this.Controls.Add(monthDown);
            this.Controls.Add(monthUp);
            this.Controls.Add(monthField);
            this.Controls.Add(transparentLabel5);
            this.Controls.Add(minuteDown);
            this.Controls.Add(minuteUp);
            this.Controls.Add(minuteField);
            this.Controls.Add(transparentLabel3);
            this.Controls.Add(yearDown);
            this.Controls.Add(yearUp);
            this.Controls.Add(yearField);
            this.Controls.Add(transparentLabel1);
            this.Controls.Add(imageBox4);
            this.Controls.Add(imageBox3);
            this.Controls.Add(imageBox2);
            this.Controls.Add(imageBox1);
            this.Controls.Add(hourDown);
            this.Controls.Add(hourUp);
            this.Controls.Add(hourField);
            this.Controls.Add(imgPrimaryLanguageField);
            this.Controls.Add(lblTimeZone7);
            this.Controls.Add(btnUseDST);
            this.Controls.Add(lblUseDST);
            this.Controls.Add(btnTimeZone7);
            this.Controls.Add(btnTimeZone2);
            this.Controls.Add(lblTimeZone1);
            this.Controls.Add(lblTimeZone6);
            this.Controls.Add(btnTimeZone6);
            this.Controls.Add(lblTimeZone5);
            this.Controls.Add(btnTimeZone5);
            this.Controls.Add(lblTimeZone4);
            this.Controls.Add(btnTimeZone4);
            this.Controls.Add(lblTimeZone3);
            this.Controls.Add(btnTimeZone3);
            this.Controls.Add(btnTimeZone1);
            this.Controls.Add(lblTimeZone2);
            this.Controls.Add(transparentLabel8);
            this.Controls.Add(btnScrollTZUp);
            this.Controls.Add(btnScrollTZDown);
            this.Controls.Add(btnTZScrollWheel);
            this.Controls.Add(tzScrollBox);
            this.Controls.Add(imageDateTimeBackground);
            this.Controls.Add(imageTZChartBackground);
            this.Controls.Add(imageTZbackground);
            this.Controls.Add(imageToggleButton3);
            this.Name = "FormSetupDateTime";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupThermalOptions";
            this.Controls.SetChildIndex(btnSave, 0);
            this.Controls.SetChildIndex(btnCancel, 0);
            this.Controls.SetChildIndex(lblSave, 0);
            this.Controls.SetChildIndex(lblCancel, 0);
            this.Controls.SetChildIndex(rule, 0);
            this.Controls.SetChildIndex(lblTitle, 0);
            this.Controls.SetChildIndex(imageToggleButton3, 0);
            this.Controls.SetChildIndex(imageTZbackground, 0);
            this.Controls.SetChildIndex(imageTZChartBackground, 0);
            this.Controls.SetChildIndex(imageDateTimeBackground, 0);
            this.Controls.SetChildIndex(tzScrollBox, 0);
            this.Controls.SetChildIndex(btnTZScrollWheel, 0);
            this.Controls.SetChildIndex(btnScrollTZDown, 0);
            this.Controls.SetChildIndex(btnScrollTZUp, 0);
            this.Controls.SetChildIndex(transparentLabel8, 0);
            this.Controls.SetChildIndex(lblTimeZone2, 0);
            this.Controls.SetChildIndex(btnTimeZone1, 0);
            this.Controls.SetChildIndex(btnTimeZone3, 0);
            this.Controls.SetChildIndex(lblTimeZone3, 0);
            this.Controls.SetChildIndex(btnTimeZone4, 0);
            this.Controls.SetChildIndex(lblTimeZone4, 0);
            this.Controls.SetChildIndex(btnTimeZone5, 0);
            this.Controls.SetChildIndex(lblTimeZone5, 0);
            this.Controls.SetChildIndex(btnTimeZone6, 0);
            this.Controls.SetChildIndex(lblTimeZone6, 0);
            this.Controls.SetChildIndex(lblTimeZone1, 0);
            this.Controls.SetChildIndex(btnTimeZone2, 0);
            this.Controls.SetChildIndex(btnTimeZone7, 0);
            this.Controls.SetChildIndex(lblUseDST, 0);
            this.Controls.SetChildIndex(btnUseDST, 0);
            this.Controls.SetChildIndex(lblTimeZone7, 0);
            this.Controls.SetChildIndex(imgPrimaryLanguageField, 0);
            this.Controls.SetChildIndex(hourField, 0);
            this.Controls.SetChildIndex(hourUp, 0);
            this.Controls.SetChildIndex(hourDown, 0);
            this.Controls.SetChildIndex(imageBox1, 0);
            this.Controls.SetChildIndex(imageBox2, 0);
            this.Controls.SetChildIndex(imageBox3, 0);
            this.Controls.SetChildIndex(imageBox4, 0);
            this.Controls.SetChildIndex(transparentLabel1, 0);
            this.Controls.SetChildIndex(yearField, 0);
            this.Controls.SetChildIndex(yearUp, 0);
            this.Controls.SetChildIndex(yearDown, 0);
            this.Controls.SetChildIndex(transparentLabel3, 0);
            this.Controls.SetChildIndex(minuteField, 0);
            this.Controls.SetChildIndex(minuteUp, 0);
            this.Controls.SetChildIndex(minuteDown, 0);
            this.Controls.SetChildIndex(transparentLabel5, 0);
            this.Controls.SetChildIndex(monthField, 0);
            this.Controls.SetChildIndex(monthUp, 0);
            this.Controls.SetChildIndex(monthDown, 0);
            this.Controls.SetChildIndex(transparentLabel7, 0);
            this.Controls.SetChildIndex(dayField, 0);
            this.Controls.SetChildIndex(dayUp, 0);
            this.Controls.SetChildIndex(dayDown, 0);
            this.Controls.SetChildIndex(transparentLabel10, 0);
            this.Controls.SetChildIndex(transparentLabel12, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region IKioskViewTransition Members

        /// <summary>
        /// This will be invoked when this form is the active form and the usr presses
        /// F5.  It tells the controller to re-establish it's data.  This
        /// might occur if the user left the admin screens and made
        /// changes via the front panel.
        /// </summary>
        public void KioskViewActivated()
        {
            // The controller must refresh its data before the list, selection and date are read
            // below.
            MyController.EnteringForm();

            // Save stays disabled until SettingChanged runs for a new edit.
            _haveChanges = false;
            btnSave.Enabled = false;
            
            _timeZones = MyController.TimeZoneList;
            _NumberTimeZones = _timeZones.Count;
            // Must run before SetTimeZoneNames, which needs both the selected index and the window
            // offset.
            InitializeCurrentTZIndex();
            SetTimeZoneNames();

            // Assumes InitializeCurrentTZIndex left a valid index; the DST controls are shown only
            // for zones the controller says support DST.
            if (MyController.TimeZoneAllowsDST((string)_timeZones[_SelectedTimeZone]))
            {
                btnUseDST.Show();
                btnUseDST.Checked = MyController.UseDST;
                lblUseDST.Show();
            }
            else
            {
                btnUseDST.Hide();
                lblUseDST.Hide();
            }

            // Update the current date, time
            this.RedisplayDateTime();
        }

        #endregion
        #region Event Handlers
        //save the changes, or just leave if there are none
        protected override void btnSave_Click(object sender, System.EventArgs e)
        {
            // Saving with nothing changed leaves the page exactly as Cancel would.
            if (_haveChanges)
                MyController.SaveBtnClicked();
            else
                MyController.CancelBtnClicked();
        }

        //override base class...handle cancel button automatically
        //by returning to previous form.
        protected override void btnCancel_Click(object sender, System.EventArgs e)
        {
            MyController.CancelBtnClicked();
        }
        #endregion

        #region Private Methods
        private void InitializeCurrentTZIndex()
        {
            string current = MyController.CurrentTimeZone;
            // A linear search with Equals; if nothing matches, _SelectedTimeZone keeps its
            // previous value.
            for (int i = 0; i < _NumberTimeZones; i++)
            {
                if (_timeZones[i].Equals(current))
                {
                    _SelectedTimeZone = i;
                    break;
                }
            }
            // Places the selection on the fourth row when it would be off the first page. For
            // example, with index 10 the top becomes 10 - 3 = 7. For indexes 0 to 6 the offset is
            // left as it was.
            if (_SelectedTimeZone >= NUMTIMEZONEBUTTONS)
            {
                _CurrentTopTimeZone = _SelectedTimeZone - (NUMTIMEZONEBUTTONS / 2);
            }
        }

        private void SetTimeZoneNames()
        {
            int i;
            ImageButton upButton;
            ImageButton scrollWheel;
            ImageButton downButton;

            upButton = btnScrollTZUp as ImageButton;
            scrollWheel = btnTZScrollWheel as ImageButton;
            downButton = btnScrollTZDown as ImageButton;

            try
            {
                if (_timeZones != null)
                {
                    // Set the names of the time zone options.
                    for (i = 0; i < NUMTIMEZONEBUTTONS; i++)
                    {
                        // Rows past the end of the list are hidden, both the label and its button.
                        if ((i + _CurrentTopTimeZone) >= _NumberTimeZones)
                        {
                            _TimeZoneNames[i].Visible = false;
                            _TimeZoneSelection[i].Visible = false;
                        }
                        else
                        {
                            _TimeZoneNames[i].Visible = true;
                            _TimeZoneSelection[i].Visible = true;
                            _TimeZoneNames[i].Text = (string)_timeZones[_CurrentTopTimeZone + i];
                            // Only the row whose absolute index equals _SelectedTimeZone is
                            // checked; every other visible row is unchecked.
                            if (_SelectedTimeZone == _CurrentTopTimeZone + i)
                                _TimeZoneSelection[i].Checked = true;
                            else
                                _TimeZoneSelection[i].Checked = false;
                        }                        
                    } // for

                    if (_CurrentTopTimeZone > 0)
                        btnScrollTZUp.Enabled = true;
                    else
                        btnScrollTZUp.Enabled = false;

                    // With 20 zones the down arrow stays enabled while the top index is below 13.
                    if (_CurrentTopTimeZone < (this._NumberTimeZones - NUMTIMEZONEBUTTONS))
                        btnScrollTZDown.Enabled = true;
                    else
                        btnScrollTZDown.Enabled = false;

                    int tzExcess = _NumberTimeZones - NUMTIMEZONEBUTTONS;

                    // The tracker is positioned only when there are more zones than rows;
                    // otherwise it stays where it was.
                    if (tzExcess > 0)
                    {
                        int newY = upButton.Location.Y + upButton.Size.Height;
                        float diffBetweenBtns;
                        int offsetY;

                        if (_CurrentTopTimeZone == 0)
                            scrollWheel.Location = new System.Drawing.Point(scrollWheel.Location.X, newY);
                        else
                        {
                            // Spreads the track between the up button's bottom and the down
                            // button's top, less the tracker height, over tzExcess steps. With the
                            // designer sizes that is 620 - 63 - 363 = 194 px; for 20 zones that is
                            // 194 / 13, about 14.9 px per step, so top 5 puts the tracker at 363 +
                            // 74 = 437.
                            diffBetweenBtns = (float)(downButton.Location.Y - scrollWheel.Size.Height - newY) / (float)tzExcess;
                            offsetY = newY + (int)((float)_CurrentTopTimeZone * diffBetweenBtns);
                            scrollWheel.Location = new System.Drawing.Point(scrollWheel.Location.X, offsetY);
                        }
                    }
                }  // if(timeZones != null)
            }
            catch (Exception exc)
            {
                // Errors are logged and swallowed, so the rows may be left partly updated.
                _logger.LogErr("Exception caught updating time zone list: " + exc.Message + exc.StackTrace);
            }

        }

        private void btnScrollTZDown_Click(object sender, System.EventArgs e)
        {
            // Guard for the last page: the arrow is disabled and nothing moves.
            if ((_CurrentTopTimeZone + NUMTIMEZONEBUTTONS) >= _NumberTimeZones)
            {
                btnScrollTZDown.Enabled = false;
                return;
            }
            _CurrentTopTimeZone++;
            SetTimeZoneNames();
        }

        private void btnScrollTZUp_Click(object sender, System.EventArgs e)
        {
            // Guard for the first page: the arrow is disabled and nothing moves.
            if (_CurrentTopTimeZone <= 0)
            {
                btnScrollTZUp.Enabled = false;
                return;
            }
            _CurrentTopTimeZone--;
            SetTimeZoneNames();
        }
        // tzScrollBox_MouseUp(object sender, MouseEventArgs e)
        //
        // ...handle the mouse up event for the Time Zone Scroll Background.  Move
        //  the TZ scroll wheel to the approximate location to the 'page' of TZs
        //  selected.
        //
        private void tzScrollBox_MouseUp(object sender, MouseEventArgs e)
        {
            int topZone;
            int mouseY;
            int wheelTop;
            int wheelBottom;
            System.Drawing.Point location;

            location = btnScrollTZUp.Location;
            topZone = location.Y + btnScrollTZUp.Size.Height;
            // e.Y is relative to tzScrollBox, whose designer Y (363) equals the up button's
            // bottom, so adding the two gives a form coordinate comparable with the tracker's top
            // and bottom.
            mouseY = topZone + e.Y;
            wheelTop = btnTZScrollWheel.Location.Y;
            wheelBottom = wheelTop + btnTZScrollWheel.Size.Height;

            if(mouseY > wheelBottom){
                // Pages down by seven, clamped so the last page is full. With 20 zones and top 7,
                // 7 + 14 = 21 > 20, so the top becomes 13. A click on the tracker itself changes
                // nothing, but the list is still redrawn.
                if((this._CurrentTopTimeZone + 2 * NUMTIMEZONEBUTTONS) > _NumberTimeZones)
                    _CurrentTopTimeZone = Math.Max(0, _NumberTimeZones - NUMTIMEZONEBUTTONS);
                else
                    _CurrentTopTimeZone += NUMTIMEZONEBUTTONS;
            }
            else if(mouseY < wheelTop){
                // Pages up by seven, stopping at 0.
                if((_CurrentTopTimeZone - NUMTIMEZONEBUTTONS) < 0)
                    _CurrentTopTimeZone = 0;
                else
                    _CurrentTopTimeZone -= NUMTIMEZONEBUTTONS;
            }

            SetTimeZoneNames();
        }

        private void scrollTracker_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // Screen coordinates are used because e is relative to the tracker, which moves
                // while it is dragged.
                _mouseY = System.Windows.Forms.Cursor.Position.Y;
                _scrolling = true;
            }
            catch (System.Exception ex)
            {
                _logger.LogErr("Exception occurred while handling a mouse down event on the scroll tracker. {0}", ex.ToString());
                _scrolling = false;
            }
        }

        private void scrollTracker_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int deltaY;
            int thisY;

            if (!_scrolling)
                return;
            try
            {
                thisY = System.Windows.Forms.Cursor.Position.Y;
                deltaY = thisY - _mouseY;

                // Keeps the tracker between the arrows. Its bottom is pinned to the down button's
                // top, and its top sits one pixel below the up button's bottom.
                if (btnTZScrollWheel.Bottom + deltaY > btnScrollTZDown.Top)
                {
                    btnTZScrollWheel.Top = btnScrollTZDown.Top - btnTZScrollWheel.Height;
                }
                else if (btnTZScrollWheel.Top + deltaY <= btnScrollTZUp.Bottom)
                {
                    btnTZScrollWheel.Top = btnScrollTZUp.Bottom + 1;
                }
                else
                {
                    btnTZScrollWheel.Top = btnTZScrollWheel.Top + deltaY;
                }

                // The next move event measures its delta from this position.
                _mouseY = thisY;
            }
            catch (System.Exception ex)
            {
                _logger.LogErr("Exception occurred while handling a mouse move event on the scroll tracker. {0}", ex.ToString());
                _scrolling = false;
            }
        }

        private void scrollTracker_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (!_scrolling)
                return;
            try
            {
                int newValue;
                int max;
                int trackerSpan;

                _mouseY = 0;
                _scrolling = false;

                // If we get here then we've stopped scrolling (i.e. this is a mouse up event).
                newValue = 0;
                // Converts the dropped tracker position into a top index. With 20 zones, max = 14
                // and trackerSpan = 620 - 363 - 63 = 194, so each step is about 13.86 px. A
                // tracker at Y 364 gives 1 / 13.86, which truncates to 0.
                max = _NumberTimeZones - NUMTIMEZONEBUTTONS + 1;
                trackerSpan = btnScrollTZDown.Top - btnScrollTZUp.Bottom - btnTZScrollWheel.Height;
                // With seven or fewer zones, max is at most 1. When max is 0 or less, newValue
                // stays 0.
                if (max > 0)
                {
                    // Determine how many pixels to scroll down the track for each button listed.
                    float pixelsPerButton = (float)trackerSpan / (float)max;

                    //Determine how many buttons down is the page...adjust accordingly
                    newValue = (int)((btnTZScrollWheel.Top - btnScrollTZUp.Bottom) / pixelsPerButton);
                    // The result is capped at max; SetTimeZoneNames hides any rows past the end of
                    // the list.
                    if (newValue > max)
                        newValue = max;
                }

                if (newValue != this._CurrentTopTimeZone)
                {
                    this._CurrentTopTimeZone = newValue;
                }
            }
            catch (System.Exception ex)
            {
                _logger.LogErr("Exception occurred while handling a mouse down event on the scroll tracker. {0}", ex.ToString());
            }
            // Runs even after a logged error, and snaps the tracker to the position of the
            // computed step.
            SetTimeZoneNames();
        }

        private void btnTimeZone_Click(object sender, System.EventArgs e)
        {
            bool dst = false;
            // figure out which button was pressed...
            ImageToggleButton tzButton = sender as ImageToggleButton;
            int top = 0;

            // Maps the sender to its row; if the sender is not found, row 0 is assumed.
            for (int i = 0; i < NUMTIMEZONEBUTTONS; i++)
                if (_TimeZoneSelection[i].Equals(tzButton))
                {
                    top = i;
                    break;
                }

            // Converts the row number into an absolute list index.
            top += this._CurrentTopTimeZone;

            // If this timezone is selected then change the selection...
            if (top != this._SelectedTimeZone)
            {
                // Unchecks the old selection only if it is on the visible page; SetTimeZoneNames
                // then resets every row anyway.
                int hiddenIndex = (_SelectedTimeZone - _CurrentTopTimeZone); //hiddenIndex is the index of the selected item, relative the lowest item displayed
                if (hiddenIndex < NUMTIMEZONEBUTTONS && hiddenIndex >= 0)
                    _TimeZoneSelection[hiddenIndex].Checked = false;
                this._SelectedTimeZone = top;
                SetTimeZoneNames();

                // The DST flag sent with the new zone is the controller's UseDST, or false when
                // the zone has no DST.
                if (MyController.TimeZoneAllowsDST((string)_timeZones[_SelectedTimeZone]))
                {
                    btnUseDST.Show();
                    btnUseDST.Checked = dst = MyController.UseDST;
                    lblUseDST.Show();
                }
                else
                {
                    btnUseDST.Hide();
                    lblUseDST.Hide();
                }
                SettingChanged();
                MyController.ChangeTimeZone((string)_timeZones[_SelectedTimeZone], dst);
            }
            else
            {
                // Clicking the row that is already selected only sets it checked again; nothing is
                // marked changed and the controller is not called.
                _TimeZoneSelection[top - _CurrentTopTimeZone].Checked = true;
            }
        }

        private void btnUseDST_Click(object sender, System.EventArgs e)
        {
            // make sure the save button is active....
            this.SettingChanged();
            // Sends the checkbox state as it is after the click, together with the current zone.
            MyController.ChangeTimeZone((string)_timeZones[_SelectedTimeZone], btnUseDST.Checked);
        }

        private void year_Click(object sender, System.EventArgs e)
        {
            // The controller applies the step, the fields are read back from it, and then Save is
            // enabled; the four sibling handlers below follow the same order.
            MyController.ChangeYear(int.Parse(((Control)sender).Tag.ToString()));
            this.RedisplayDateTime();
            this.SettingChanged();
        }

        private void month_Click(object sender, System.EventArgs e)
        {
            MyController.ChangeMonth(int.Parse(((Control)sender).Tag.ToString()));
            this.RedisplayDateTime();
            this.SettingChanged();
        }

        private void day_Click(object sender, System.EventArgs e)
        {
            MyController.ChangeDay(int.Parse(((Control)sender).Tag.ToString()));
            this.RedisplayDateTime();
            this.SettingChanged();
        }

        private void hour_Click(object sender, System.EventArgs e)
        {
            MyController.ChangeHour(int.Parse(((Control)sender).Tag.ToString()));
            this.RedisplayDateTime();
            this.SettingChanged();
        }

        private void minute_Click(object sender, System.EventArgs e)
        {
            MyController.ChangeMinute(int.Parse(((Control)sender).Tag.ToString()));
            this.RedisplayDateTime();
            this.SettingChanged();
        }

        private void RedisplayDateTime()
        {
            // Values are shown without padding, so five minutes past the hour shows as "5".
            System.DateTime dateTime = MyController.DateTime;
            this.yearField.Text = dateTime.Year.ToString();
            this.monthField.Text = dateTime.Month.ToString();
            this.dayField.Text = dateTime.Day.ToString();
            this.hourField.Text = dateTime.Hour.ToString();
            this.minuteField.Text = dateTime.Minute.ToString();
        }

        private void SettingChanged()
        {
            // Enables Save and records the change, so btnSave_Click saves instead of cancelling.
            btnSave.Enabled = true;
            _haveChanges = true;
        }

        #endregion
        #region Properties
        // Get a pointer to the controller typed as IController.
        private IController MyController
        {
            get
            {
                // The as cast gives null when the base Controller does not implement IController,
                // and every call through it would then throw NullReferenceException.
                return Controller as IController;
            }
        }
        #endregion        
    }//public class FormSetupDateTime
}
