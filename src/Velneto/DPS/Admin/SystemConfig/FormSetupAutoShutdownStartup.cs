/*
 * Admin screen for editing a daily automatic shutdown time and startup time, plus a master on/off
 * switch for the schedule and a sleep-mode switch. The form keeps none of these values itself;
 * they live behind the nested IController, which it reaches through the inherited Controller
 * property. Each click handler writes a new value to the controller, and then RefreshView reads
 * every value back and repaints the labels and enabled states. On activation the form calls
 * EnteringForm before its first refresh, so the controller's values must be ready by then. Hour
 * and minute arrows step by one and wrap within 0–23 and 0–59.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.CommonForms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.Admin.SystemConfig
{
    /// <summary>
    /// Combines a setup form, whose inherited members btnSave, btnCancel, lblTitle and Controller
    /// come from the base chain, with a kiosk view that is told when it becomes active.
    /// </summary>
    public class FormSetupAutoShutdownStartup : FormSetupBase, IKioskViewTransition
    {
        /// <summary>
        /// The contract the form drives. The form only reads and writes these members and never
        /// caches them, so what is shown and saved is whatever the controller holds.
        /// </summary>
        public interface IController
        {
            void EnteringForm();

            void SaveBtnClicked();

            void CancelBtnClicked();

            /// <summary>
            /// Read-only, so the controller alone decides when saving is allowed; RefreshView
            /// copies it to btnSave.Enabled after every change.
            /// </summary>
            bool EnableSaveBtn
            {
                get;
            }

            /// <summary>
            /// Master switch. When it is false, RefreshView disables the sleep toggle and all eight
            /// arrow buttons, but their values are still displayed.
            /// </summary>
            bool EnableAutoShutdownStartup
            {
                get;
                set;
            }

            /// <summary>
            /// Hours are expected in 0–23 and minutes in 0–59. The form wraps its own steps into
            /// these ranges but displays whatever the getter returns.
            /// </summary>
            int ShutdownHour
            {
                get;
                set;
            }

            int ShutdownMinute
            {
                get;
                set;
            }

            int StartupHour
            {
                get;
                set;
            }

            int StartupMinute
            {
                get;
                set;
            }

            bool EnableSleepMode
            {
                get;
                set;
            }

        }

        /// <summary>
        /// Named logger. Every exception caught in this form is written here and is not rethrown.
        /// </summary>
        private LoggingHelper _log =
            new LoggingHelper("FormSetupAutoShutdownStartup");

        /// <summary>
        /// Bounds for the wrap-around in the *Changed helpers: stepping past 23 gives 0 and
        /// stepping below 0 gives 23, and likewise with 59 for minutes.
        /// </summary>
        private const int cMaxHour = 23;
        private const int cMaxMinute = 59;

        //! Font categories used by the controls of this form
        private const TextCategory cLabelFontCategory = 0;
        private const TextCategory cControlFontCategory = (TextCategory)12;

        #region Controls
        private IContainer components = null;
        private TransparentLabel lblStartupHour;
        private ImageButton btnStartupHourDown;
        private ImageButton btnStartupHourUp;
        private TransparentLabel txtStartupHour;
        private ImageBox imgStartupHour;
        private TransparentLabel lblStartupMin;
        private ImageButton btnStartupMinDown;
        private ImageButton btnStartupMinUp;
        private TransparentLabel txtStartupMin;
        private ImageBox imgStartupMin;
        private TransparentLabel lblShutdownHour;
        private ImageButton btnShutdownHourDown;
        private ImageButton btnShutdownHourUp;
        private TransparentLabel txtShutdownHour;
        private ImageBox imgShutdownHour;
        private TransparentLabel lblShutdownMin;
        private ImageButton btnShutdownMinDown;
        private ImageButton btnShutdownMinUp;
        private TransparentLabel txtShutdownMin;
        private ImageBox imgShutdownMin;
        private TransparentLabel lblShutdown;
        private TransparentLabel lblStartup;
        private BorderPanel borderStartup;
        private BorderPanel borderShutdown;
        private TransparentLabel lblEnableAutoShutdownStartup;
        private ImageToggleButton cbEnableAutoShutdownStartup;
        private TransparentLabel lblSleepMode;
        private ImageToggleButton cbEnableSleepMode;
        #endregion

        #region  Constructing
        public FormSetupAutoShutdownStartup(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Control Properties
        /// <summary>
        /// Casts the base Controller with as. A controller that does not implement IController
        /// therefore yields null, and the next member access throws NullReferenceException.
        /// </summary>
        private IController MyController
        {
            get
            {
                return this.Controller as IController;
            }
        }
        #endregion

        #region IKioskViewTransition Members
        /// <summary>
        /// Called when the form view is activated.
        /// </summary>
        public void KioskViewActivated()
        {
            // Order matters here: EnteringForm runs first so the controller can prepare its values
            // before RefreshView reads them.
            MyController.EnteringForm();
            RefreshView();
        }

        #endregion

        #region Event Procedures
        //! Save button click event...
        protected override void btnSave_Click(object sender, EventArgs e)
        {
           // Only forwards the click. Any validation or persistence happens in the controller, and
           // the view is not refreshed here.
           MyController.SaveBtnClicked();
        }

        //! Cancel button click event
        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            // Leaves the screen through the base form's HandlePrevious; no controller member is
            // called here.
            this.HandlePrevious();
        }


        private void cbEnableAutoShutdownStartup_Click(object sender, EventArgs e)
        {
            // Pushes the toggle's Checked state to the controller. The refresh then re-reads the
            // controller, so the toggle ends up showing the value the controller kept.
            MyController.EnableAutoShutdownStartup = cbEnableAutoShutdownStartup.Checked;
            RefreshView();
        }

        /// <summary>
        /// Each arrow handler passes a fixed step of +1 or -1 to the matching helper.
        /// </summary>
        private void btnShutdownHourUp_Click(object sender, EventArgs e)
        {
            ShutdownHourChanged(1);
        }

        private void btnShutdownHourDown_Click(object sender, EventArgs e)
        {
            ShutdownHourChanged(-1);
        }

        private void btnShutdownMinUp_Click(object sender, EventArgs e)
        {
            ShutdownMinuteChanged(1);
        }

        private void btnShutdownMinDown_Click(object sender, EventArgs e)
        {
            ShutdownMinuteChanged(-1);
        }

        private void btnStartupHourUp_Click(object sender, EventArgs e)
        {
            StartupHourChanged(1);
        }

        private void btnStartupHourDown_Click(object sender, EventArgs e)
        {
            StartupHourChanged(-1);
        }

        private void btnStartupMinUp_Click(object sender, EventArgs e)
        {
            StartupMinuteChanged(1);
        }

        private void btnStartupMinDown_Click(object sender, EventArgs e)
        {
            StartupMinuteChanged(-1);
        }

        private void cbEnableSleepMode_Click(object sender, EventArgs e)
        {
            MyController.EnableSleepMode = cbEnableSleepMode.Checked;
            RefreshView();
        }
        #endregion

        #region MyController Procedures

        /// <summary>
        /// Rebuilds the whole view from the controller and runs after every change, so the display
        /// and enabled states follow the controller's state. If one getter throws part-way through,
        /// the remaining controls keep their old state, because the catch only logs.
        /// </summary>
        private void RefreshView()
        {
             try
             {
                this.btnSave.Enabled = MyController.EnableSaveBtn;

                this.cbEnableAutoShutdownStartup.Checked = MyController.EnableAutoShutdownStartup;
                this.cbEnableSleepMode.Checked = MyController.EnableSleepMode;

                // Plain ToString gives no zero padding, so 5 hours and 7 minutes show as 5 and 7
                // rather than 05 and 07.
                this.txtStartupHour.Text = MyController.StartupHour.ToString();
                this.txtStartupMin.Text  = MyController.StartupMinute.ToString();
                this.txtShutdownHour.Text  = MyController.ShutdownHour.ToString();
                this.txtShutdownMin.Text  = MyController.ShutdownMinute.ToString();

                // Sleep mode and every arrow button follow the master switch, so with the schedule
                // off only the master toggle stays usable among this form's own controls.
                this.cbEnableSleepMode.Enabled = MyController.EnableAutoShutdownStartup;

                this.btnStartupHourDown.Enabled = MyController.EnableAutoShutdownStartup;
                this.btnStartupHourUp.Enabled = MyController.EnableAutoShutdownStartup;
                this.btnStartupMinDown.Enabled = MyController.EnableAutoShutdownStartup;
                this.btnStartupMinUp.Enabled = MyController.EnableAutoShutdownStartup;

                this.btnShutdownHourDown.Enabled = MyController.EnableAutoShutdownStartup;
                this.btnShutdownHourUp.Enabled = MyController.EnableAutoShutdownStartup;
                this.btnShutdownMinDown.Enabled = MyController.EnableAutoShutdownStartup;
                this.btnShutdownMinUp.Enabled = MyController.EnableAutoShutdownStartup;
             }
             catch (Exception Ex)
             {
                _log.LogErr("Exception occurred while refreshing the form. {0}", Ex.ToString());
             }
        }

        #endregion

        #region Helper methods
        /// <summary>
        /// Update the shutdown hour
        /// </summary>
        /// <param name="nIncrement"></param>
        private void ShutdownHourChanged(int nIncrement)
        {
             try
             {
                // Starts from the controller's current value, not from the label text.
                int nHour = MyController.ShutdownHour + nIncrement;

                // Wraps one step past either end: 23 + 1 = 24 becomes 0, and 0 - 1 = -1 becomes
                // 23. A stored value already out of range also lands on the opposite end, e.g. 30
                // + 1 = 31 becomes 0.
                if (nHour > cMaxHour)
                {
                    nHour = 0;
                }
                else if (nHour < 0)
                {
                    nHour = cMaxHour;
                }

                MyController.ShutdownHour = nHour;
             }
             catch (Exception Ex)
             {
                _log.LogErr("Exception occurred while setting the auto shutdown hour. {0}", Ex.ToString());
             }

            // Runs outside the try, so the view is repainted even when the get or set threw, and
            // it then shows whatever the controller now holds.
            RefreshView();
        }

        /// <summary>
        /// Update the shutdown minute
        /// </summary>
        /// <param name="nIncrement"></param>
        private void ShutdownMinuteChanged(int nIncrement)
        {
             try
             {
                // Same wrap as the hour helper with 59 as the bound: 59 + 1 gives 0 without
                // carrying into the hour, and 0 - 1 gives 59.
                int nMin = MyController.ShutdownMinute + nIncrement;

                if (nMin > cMaxMinute)
                {
                    nMin = 0;
                }
                else if (nMin < 0)
                {
                    nMin = cMaxMinute;
                }

                MyController.ShutdownMinute = nMin;
             }
             catch (Exception Ex)
             {
                _log.LogErr("Exception occurred while setting the auto shutdown minute. {0}", Ex.ToString());
             }

            RefreshView();
          }

        /// <summary>
        /// Update the startup hour
        /// </summary>
        /// <param name="nIncrement"></param>
        private void StartupHourChanged(int nIncrement)
        {
            try
            {
                // Same pattern as ShutdownHourChanged, applied to StartupHour: read, step, wrap
                // into 0–23, write, then refresh.
                int nHour = MyController.StartupHour + nIncrement;

                if (nHour > cMaxHour)
                {
                    nHour = 0;
                }
                else if (nHour < 0)
                {
                    nHour = cMaxHour;
                }

                MyController.StartupHour = nHour;
            }
            catch (Exception Ex)
            {
                _log.LogErr("Exception occurred while setting the auto startup hour. {0}", Ex.ToString());
            }

            RefreshView();
           }

        /// <summary>
        /// Update the startup minute
        /// </summary>
        /// <param name="nIncrement"></param>
        private void StartupMinuteChanged(int nIncrement)
        {
            try
            {
                // Wraps within 0–59 like the shutdown minute; the startup hour is left unchanged
                // when the minute wraps.
                int nMin = MyController.StartupMinute + nIncrement;

                if (nMin > cMaxMinute)
                {
                    nMin = 0;
                }
                else if (nMin < 0)
                {
                    nMin = cMaxMinute;
                }

                MyController.StartupMinute = nMin;
            }
            catch (Exception Ex)
            {
                _log.LogErr("Exception occurred while setting the auto startup minute. {0}", Ex.ToString());
            }

            // Refreshes after the try/catch, as the other three helpers do, so a failed step still
            // repaints from the controller.
            RefreshView();
         }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblStartupHour = new TransparentLabel();
            this.btnStartupHourDown = new ImageButton();
            this.btnStartupHourUp = new ImageButton();
            this.txtStartupHour = new TransparentLabel();
            this.imgStartupHour = new ImageBox();
            this.lblStartupMin = new TransparentLabel();
            this.btnStartupMinDown = new ImageButton();
            this.btnStartupMinUp = new ImageButton();
            this.txtStartupMin = new TransparentLabel();
            this.imgStartupMin = new ImageBox();
            this.lblShutdownHour = new TransparentLabel();
            this.btnShutdownHourDown = new ImageButton();
            this.btnShutdownHourUp = new ImageButton();
            this.txtShutdownHour = new TransparentLabel();
            this.imgShutdownHour = new ImageBox();
            this.lblShutdownMin = new TransparentLabel();
            this.btnShutdownMinDown = new ImageButton();
            this.btnShutdownMinUp = new ImageButton();
            this.txtShutdownMin = new TransparentLabel();
            this.imgShutdownMin = new ImageBox();
            this.lblShutdown = new TransparentLabel();
            this.lblStartup = new TransparentLabel();
            this.borderStartup = new BorderPanel();
            this.borderShutdown = new BorderPanel();
            this.lblEnableAutoShutdownStartup = new TransparentLabel();
            this.cbEnableAutoShutdownStartup = new ImageToggleButton();
            this.lblSleepMode = new TransparentLabel();
            this.cbEnableSleepMode = new ImageToggleButton();
            this.SuspendLayout();
            //
            // lblTitle
            //
            this.lblTitle.DatabaseKey = "FormSetupAutoShutdownStartup.lblTitle";
            this.lblTitle.TextDatabaseKey = "FormSetupAutoShutdownStartup.lblTitle";
            //
            // lblStartupHour
            //
            this.lblStartupHour.DatabaseKey = "FormSetupDateTime.hourLbl";
            this.lblStartupHour.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblStartupHour.FontCategory = cLabelFontCategory;
            this.lblStartupHour.ForeColor = Color.FromArgb(72, 72, 72);
            this.lblStartupHour.IdentifierForControl = null;
            this.lblStartupHour.Location = new Point(52, 216);
            this.lblStartupHour.Name = "lblStartupHour";
            this.lblStartupHour.Size = new Size(100, 18);
            this.lblStartupHour.StaticContentControl = true;
            this.lblStartupHour.TabIndex = 374;
            this.lblStartupHour.Text = "label";
            this.lblStartupHour.TextAlignLocked = false;
            this.lblStartupHour.TextColorKey = null;
            this.lblStartupHour.TextDatabaseKey = "FormSetupDateTime.hourLbl";
            this.lblStartupHour.TextFontCategory = cLabelFontCategory;
            this.lblStartupHour.TextMargin = 0;
            this.lblStartupHour.TextOpacity = 255;
            this.lblStartupHour.TextTrimming = StringTrimming.Word;
            this.lblStartupHour.TextUseParentText = true;
            this.lblStartupHour.Trimming = StringTrimming.Word;
            //
            // btnStartupHourDown
            //
            this.btnStartupHourDown.DatabaseKey = "CommonForm.btnSmallDownArrow";
            this.btnStartupHourDown.FontCategory = cControlFontCategory;
            this.btnStartupHourDown.Hilighted = false;
            this.btnStartupHourDown.IdentifierForControl = null;
            this.btnStartupHourDown.Location = new Point(157, 249);
            this.btnStartupHourDown.Name = "btnStartupHourDown";
            this.btnStartupHourDown.SecureLogging = false;
            this.btnStartupHourDown.Size = new Size(51, 37);
            this.btnStartupHourDown.StaticContentControl = true;
            this.btnStartupHourDown.TabIndex = 372;
            this.btnStartupHourDown.Tag = "-1";
            this.btnStartupHourDown.Text = null;
            this.btnStartupHourDown.TextAlignLocked = false;
            this.btnStartupHourDown.TextColorKey = null;
            this.btnStartupHourDown.TextDatabaseKey = null;
            this.btnStartupHourDown.TextFontCategory = cControlFontCategory;
            this.btnStartupHourDown.TextMargin = 0;
            this.btnStartupHourDown.TextOpacity = 255;
            this.btnStartupHourDown.TextTrimming = StringTrimming.Word;
            this.btnStartupHourDown.TextUseParentText = false;
            this.btnStartupHourDown.Trimming = StringTrimming.Word;
            this.btnStartupHourDown.Click += new EventHandler(this.btnStartupHourDown_Click);
            //
            // btnStartupHourUp
            //
            this.btnStartupHourUp.DatabaseKey = "CommonForm.btnSmallUpArrow";
            this.btnStartupHourUp.FontCategory = cControlFontCategory;
            this.btnStartupHourUp.Hilighted = false;
            this.btnStartupHourUp.IdentifierForControl = null;
            this.btnStartupHourUp.Location = new Point(157, 216);
            this.btnStartupHourUp.Name = "btnStartupHourUp";
            this.btnStartupHourUp.SecureLogging = false;
            this.btnStartupHourUp.Size = new Size(51, 37);
            this.btnStartupHourUp.StaticContentControl = true;
            this.btnStartupHourUp.TabIndex = 373;
            this.btnStartupHourUp.Tag = "1";
            this.btnStartupHourUp.Text = null;
            this.btnStartupHourUp.TextAlignLocked = false;
            this.btnStartupHourUp.TextColorKey = null;
            this.btnStartupHourUp.TextDatabaseKey = null;
            this.btnStartupHourUp.TextFontCategory = cControlFontCategory;
            this.btnStartupHourUp.TextMargin = 0;
            this.btnStartupHourUp.TextOpacity = 255;
            this.btnStartupHourUp.TextTrimming = StringTrimming.Word;
            this.btnStartupHourUp.TextUseParentText = false;
            this.btnStartupHourUp.Trimming = StringTrimming.Word;
            this.btnStartupHourUp.Click += new EventHandler(this.btnStartupHourUp_Click);
            //
            // txtStartupHour
            //
            this.txtStartupHour.DatabaseKey = null;
            this.txtStartupHour.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.txtStartupHour.FontCategory = cControlFontCategory;
            this.txtStartupHour.ForeColor = Color.FromArgb(72, 72, 72);
            this.txtStartupHour.IdentifierForControl = null;
            this.txtStartupHour.Location = new Point(56, 240);
            this.txtStartupHour.Name = "txtStartupHour";
            this.txtStartupHour.Size = new Size(98, 22);
            this.txtStartupHour.StaticContentControl = true;
            this.txtStartupHour.TabIndex = 370;
            this.txtStartupHour.Text = "txtStartupHour";
            this.txtStartupHour.TextAlign = ContentAlignment.MiddleCenter;
            this.txtStartupHour.TextAlignLocked = false;
            this.txtStartupHour.TextColorKey = null;
            this.txtStartupHour.TextDatabaseKey = null;
            this.txtStartupHour.TextFontCategory = cControlFontCategory;
            this.txtStartupHour.TextMargin = 0;
            this.txtStartupHour.TextOpacity = 255;
            this.txtStartupHour.TextTrimming = StringTrimming.Word;
            this.txtStartupHour.TextUseParentText = true;
            this.txtStartupHour.Trimming = StringTrimming.Word;
            //
            // imgStartupHour
            //
            this.imgStartupHour.DatabaseKey = "FormPreview.TotalImagesField";
            this.imgStartupHour.IdentifierForControl = "FormPreview.TotalImagesField";
            this.imgStartupHour.Location = new Point(52, 236);
            this.imgStartupHour.Name = "imgStartupHour";
            this.imgStartupHour.Size = new Size(103, 29);
            this.imgStartupHour.StaticContentControl = false;
            this.imgStartupHour.TabIndex = 371;
            this.imgStartupHour.TabStop = false;
            //
            // lblStartupMin
            //
            this.lblStartupMin.DatabaseKey = "FormSetupDateTime.minuteLbl";
            this.lblStartupMin.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblStartupMin.FontCategory = cLabelFontCategory;
            this.lblStartupMin.ForeColor = Color.FromArgb(72, 72, 72);
            this.lblStartupMin.IdentifierForControl = null;
            this.lblStartupMin.Location = new Point(299, 216);
            this.lblStartupMin.Name = "lblStartupMin";
            this.lblStartupMin.Size = new Size(100, 18);
            this.lblStartupMin.StaticContentControl = true;
            this.lblStartupMin.TabIndex = 379;
            this.lblStartupMin.Text = "label";
            this.lblStartupMin.TextAlignLocked = false;
            this.lblStartupMin.TextColorKey = null;
            this.lblStartupMin.TextDatabaseKey = "FormSetupDateTime.minuteLbl";
            this.lblStartupMin.TextFontCategory = cLabelFontCategory;
            this.lblStartupMin.TextMargin = 0;
            this.lblStartupMin.TextOpacity = 255;
            this.lblStartupMin.TextTrimming = StringTrimming.Word;
            this.lblStartupMin.TextUseParentText = true;
            this.lblStartupMin.Trimming = StringTrimming.Word;
            //
            // btnStartupMinDown
            //
            this.btnStartupMinDown.DatabaseKey = "CommonForm.btnSmallDownArrow";
            this.btnStartupMinDown.FontCategory = cControlFontCategory;
            this.btnStartupMinDown.Hilighted = false;
            this.btnStartupMinDown.IdentifierForControl = null;
            this.btnStartupMinDown.Location = new Point(404, 249);
            this.btnStartupMinDown.Name = "btnStartupMinDown";
            this.btnStartupMinDown.SecureLogging = false;
            this.btnStartupMinDown.Size = new Size(51, 37);
            this.btnStartupMinDown.StaticContentControl = true;
            this.btnStartupMinDown.TabIndex = 377;
            this.btnStartupMinDown.Tag = "-1";
            this.btnStartupMinDown.Text = null;
            this.btnStartupMinDown.TextAlignLocked = false;
            this.btnStartupMinDown.TextColorKey = null;
            this.btnStartupMinDown.TextDatabaseKey = null;
            this.btnStartupMinDown.TextFontCategory = cControlFontCategory;
            this.btnStartupMinDown.TextMargin = 0;
            this.btnStartupMinDown.TextOpacity = 255;
            this.btnStartupMinDown.TextTrimming = StringTrimming.Word;
            this.btnStartupMinDown.TextUseParentText = false;
            this.btnStartupMinDown.Trimming = StringTrimming.Word;
            this.btnStartupMinDown.Click += new EventHandler(this.btnStartupMinDown_Click);
            //
            // btnStartupMinUp
            //
            this.btnStartupMinUp.DatabaseKey = "CommonForm.btnSmallUpArrow";
            this.btnStartupMinUp.FontCategory = cControlFontCategory;
            this.btnStartupMinUp.Hilighted = false;
            this.btnStartupMinUp.IdentifierForControl = null;
            this.btnStartupMinUp.Location = new Point(404, 216);
            this.btnStartupMinUp.Name = "btnStartupMinUp";
            this.btnStartupMinUp.SecureLogging = false;
            this.btnStartupMinUp.Size = new Size(51, 37);
            this.btnStartupMinUp.StaticContentControl = true;
            this.btnStartupMinUp.TabIndex = 378;
            this.btnStartupMinUp.Tag = "1";
            this.btnStartupMinUp.Text = null;
            this.btnStartupMinUp.TextAlignLocked = false;
            this.btnStartupMinUp.TextColorKey = null;
            this.btnStartupMinUp.TextDatabaseKey = null;
            this.btnStartupMinUp.TextFontCategory = cControlFontCategory;
            this.btnStartupMinUp.TextMargin = 0;
            this.btnStartupMinUp.TextOpacity = 255;
            this.btnStartupMinUp.TextTrimming = StringTrimming.Word;
            this.btnStartupMinUp.TextUseParentText = false;
            this.btnStartupMinUp.Trimming = StringTrimming.Word;
            this.btnStartupMinUp.Click += new EventHandler(this.btnStartupMinUp_Click);
            //
            // txtStartupMin
            //
            this.txtStartupMin.DatabaseKey = null;
            this.txtStartupMin.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.txtStartupMin.FontCategory = cControlFontCategory;
            this.txtStartupMin.ForeColor = Color.FromArgb(72, 72, 72);
            this.txtStartupMin.IdentifierForControl = null;
            this.txtStartupMin.Location = new Point(303, 240);
            this.txtStartupMin.Name = "txtStartupMin";
            this.txtStartupMin.Size = new Size(98, 22);
            this.txtStartupMin.StaticContentControl = true;
            this.txtStartupMin.TabIndex = 375;
            this.txtStartupMin.Text = "txtStartupMin";
            this.txtStartupMin.TextAlign = ContentAlignment.MiddleCenter;
            this.txtStartupMin.TextAlignLocked = false;
            this.txtStartupMin.TextColorKey = null;
            this.txtStartupMin.TextDatabaseKey = null;
            this.txtStartupMin.TextFontCategory = cControlFontCategory;
            this.txtStartupMin.TextMargin = 0;
            this.txtStartupMin.TextOpacity = 255;
            this.txtStartupMin.TextTrimming = StringTrimming.Word;
            this.txtStartupMin.TextUseParentText = true;
            this.txtStartupMin.Trimming = StringTrimming.Word;
            //
            // imgStartupMin
            //
            this.imgStartupMin.DatabaseKey = "FormPreview.TotalImagesField";
            this.imgStartupMin.IdentifierForControl = "FormPreview.TotalImagesField";
            this.imgStartupMin.Location = new Point(299, 236);
            this.imgStartupMin.Name = "imgStartupMin";
            this.imgStartupMin.Size = new Size(103, 29);
            this.imgStartupMin.StaticContentControl = false;
            this.imgStartupMin.TabIndex = 376;
            this.imgStartupMin.TabStop = false;
            //
            // lblShutdownHour
            //
            this.lblShutdownHour.DatabaseKey = "FormSetupDateTime.hourLbl";
            this.lblShutdownHour.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblShutdownHour.FontCategory = cLabelFontCategory;
            this.lblShutdownHour.ForeColor = Color.FromArgb(72, 72, 72);
            this.lblShutdownHour.IdentifierForControl = null;
            this.lblShutdownHour.Location = new Point(52, 375);
            this.lblShutdownHour.Name = "lblShutdownHour";
            this.lblShutdownHour.Size = new Size(100, 18);
            this.lblShutdownHour.StaticContentControl = true;
            this.lblShutdownHour.TabIndex = 384;
            this.lblShutdownHour.Text = "label";
            this.lblShutdownHour.TextAlignLocked = false;
            this.lblShutdownHour.TextColorKey = null;
            this.lblShutdownHour.TextDatabaseKey = "FormSetupDateTime.hourLbl";
            this.lblShutdownHour.TextFontCategory = cLabelFontCategory;
            this.lblShutdownHour.TextMargin = 0;
            this.lblShutdownHour.TextOpacity = 255;
            this.lblShutdownHour.TextTrimming = StringTrimming.Word;
            this.lblShutdownHour.TextUseParentText = true;
            this.lblShutdownHour.Trimming = StringTrimming.Word;
            //
            // btnShutdownHourDown
            //
            this.btnShutdownHourDown.DatabaseKey = "CommonForm.btnSmallDownArrow";
            this.btnShutdownHourDown.FontCategory = cControlFontCategory;
            this.btnShutdownHourDown.Hilighted = false;
            this.btnShutdownHourDown.IdentifierForControl = null;
            this.btnShutdownHourDown.Location = new Point(157, 408);
            this.btnShutdownHourDown.Name = "btnShutdownHourDown";
            this.btnShutdownHourDown.SecureLogging = false;
            this.btnShutdownHourDown.Size = new Size(51, 37);
            this.btnShutdownHourDown.StaticContentControl = true;
            this.btnShutdownHourDown.TabIndex = 382;
            this.btnShutdownHourDown.Tag = "-1";
            this.btnShutdownHourDown.Text = null;
            this.btnShutdownHourDown.TextAlignLocked = false;
            this.btnShutdownHourDown.TextColorKey = null;
            this.btnShutdownHourDown.TextDatabaseKey = null;
            this.btnShutdownHourDown.TextFontCategory = cControlFontCategory;
            this.btnShutdownHourDown.TextMargin = 0;
            this.btnShutdownHourDown.TextOpacity = 255;
            this.btnShutdownHourDown.TextTrimming = StringTrimming.Word;
            this.btnShutdownHourDown.TextUseParentText = false;
            this.btnShutdownHourDown.Trimming = StringTrimming.Word;
            this.btnShutdownHourDown.Click += new EventHandler(this.btnShutdownHourDown_Click);
            //
            // btnShutdownHourUp
            //
            this.btnShutdownHourUp.DatabaseKey = "CommonForm.btnSmallUpArrow";
            this.btnShutdownHourUp.FontCategory = cControlFontCategory;
            this.btnShutdownHourUp.Hilighted = false;
            this.btnShutdownHourUp.IdentifierForControl = null;
            this.btnShutdownHourUp.Location = new Point(157, 375);
            this.btnShutdownHourUp.Name = "btnShutdownHourUp";
            this.btnShutdownHourUp.SecureLogging = false;
            this.btnShutdownHourUp.Size = new Size(51, 37);
            this.btnShutdownHourUp.StaticContentControl = true;
            this.btnShutdownHourUp.TabIndex = 383;
            this.btnShutdownHourUp.Tag = "1";
            this.btnShutdownHourUp.Text = null;
            this.btnShutdownHourUp.TextAlignLocked = false;
            this.btnShutdownHourUp.TextColorKey = null;
            this.btnShutdownHourUp.TextDatabaseKey = null;
            this.btnShutdownHourUp.TextFontCategory = cControlFontCategory;
            this.btnShutdownHourUp.TextMargin = 0;
            this.btnShutdownHourUp.TextOpacity = 255;
            this.btnShutdownHourUp.TextTrimming = StringTrimming.Word;
            this.btnShutdownHourUp.TextUseParentText = false;
            this.btnShutdownHourUp.Trimming = StringTrimming.Word;
            this.btnShutdownHourUp.Click += new EventHandler(this.btnShutdownHourUp_Click);
            //
            // txtShutdownHour
            //
            this.txtShutdownHour.DatabaseKey = null;
            this.txtShutdownHour.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.txtShutdownHour.FontCategory = cControlFontCategory;
            this.txtShutdownHour.ForeColor = Color.FromArgb(72, 72, 72);
            this.txtShutdownHour.IdentifierForControl = null;
            this.txtShutdownHour.Location = new Point(56, 399);
            this.txtShutdownHour.Name = "txtShutdownHour";
            this.txtShutdownHour.Size = new Size(98, 22);
            this.txtShutdownHour.StaticContentControl = true;
            this.txtShutdownHour.TabIndex = 380;
            this.txtShutdownHour.Text = "txtShutdownHour";
            this.txtShutdownHour.TextAlign = ContentAlignment.MiddleCenter;
            this.txtShutdownHour.TextAlignLocked = false;
            this.txtShutdownHour.TextColorKey = null;
            this.txtShutdownHour.TextDatabaseKey = null;
            this.txtShutdownHour.TextFontCategory = cControlFontCategory;
            this.txtShutdownHour.TextMargin = 0;
            this.txtShutdownHour.TextOpacity = 255;
            this.txtShutdownHour.TextTrimming = StringTrimming.Word;
            this.txtShutdownHour.TextUseParentText = true;
            this.txtShutdownHour.Trimming = StringTrimming.Word;
            //
            // imgShutdownHour
            //
            this.imgShutdownHour.DatabaseKey = "FormPreview.TotalImagesField";
            this.imgShutdownHour.IdentifierForControl = "FormPreview.TotalImagesField";
            this.imgShutdownHour.Location = new Point(52, 395);
            this.imgShutdownHour.Name = "imgShutdownHour";
            this.imgShutdownHour.Size = new Size(103, 29);
            this.imgShutdownHour.StaticContentControl = false;
            this.imgShutdownHour.TabIndex = 381;
            this.imgShutdownHour.TabStop = false;
            //
            // lblShutdownMin
            //
            this.lblShutdownMin.DatabaseKey = "FormSetupDateTime.minuteLbl";
            this.lblShutdownMin.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblShutdownMin.FontCategory = cLabelFontCategory;
            this.lblShutdownMin.ForeColor = Color.FromArgb(72, 72, 72);
            this.lblShutdownMin.IdentifierForControl = null;
            this.lblShutdownMin.Location = new Point(299, 375);
            this.lblShutdownMin.Name = "lblShutdownMin";
            this.lblShutdownMin.Size = new Size(100, 18);
            this.lblShutdownMin.StaticContentControl = true;
            this.lblShutdownMin.TabIndex = 389;
            this.lblShutdownMin.Text = "label";
            this.lblShutdownMin.TextAlignLocked = false;
            this.lblShutdownMin.TextColorKey = null;
            this.lblShutdownMin.TextDatabaseKey = "FormSetupDateTime.minuteLbl";
            this.lblShutdownMin.TextFontCategory = cLabelFontCategory;
            this.lblShutdownMin.TextMargin = 0;
            this.lblShutdownMin.TextOpacity = 255;
            this.lblShutdownMin.TextTrimming = StringTrimming.Word;
            this.lblShutdownMin.TextUseParentText = true;
            this.lblShutdownMin.Trimming = StringTrimming.Word;
            //
            // btnShutdownMinDown
            //
            this.btnShutdownMinDown.DatabaseKey = "CommonForm.btnSmallDownArrow";
            this.btnShutdownMinDown.FontCategory = cControlFontCategory;
            this.btnShutdownMinDown.Hilighted = false;
            this.btnShutdownMinDown.IdentifierForControl = null;
            this.btnShutdownMinDown.Location = new Point(404, 408);
            this.btnShutdownMinDown.Name = "btnShutdownMinDown";
            this.btnShutdownMinDown.SecureLogging = false;
            this.btnShutdownMinDown.Size = new Size(51, 37);
            this.btnShutdownMinDown.StaticContentControl = true;
            this.btnShutdownMinDown.TabIndex = 387;
            this.btnShutdownMinDown.Tag = "-1";
            this.btnShutdownMinDown.Text = null;
            this.btnShutdownMinDown.TextAlignLocked = false;
            this.btnShutdownMinDown.TextColorKey = null;
            this.btnShutdownMinDown.TextDatabaseKey = null;
            this.btnShutdownMinDown.TextFontCategory = cControlFontCategory;
            this.btnShutdownMinDown.TextMargin = 0;
            this.btnShutdownMinDown.TextOpacity = 255;
            this.btnShutdownMinDown.TextTrimming = StringTrimming.Word;
            this.btnShutdownMinDown.TextUseParentText = false;
            this.btnShutdownMinDown.Trimming = StringTrimming.Word;
            this.btnShutdownMinDown.Click += new EventHandler(this.btnShutdownMinDown_Click);
            //
            // btnShutdownMinUp
            //
            this.btnShutdownMinUp.DatabaseKey = "CommonForm.btnSmallUpArrow";
            this.btnShutdownMinUp.FontCategory = cControlFontCategory;
            this.btnShutdownMinUp.Hilighted = false;
            this.btnShutdownMinUp.IdentifierForControl = null;
            this.btnShutdownMinUp.Location = new Point(404, 375);
            this.btnShutdownMinUp.Name = "btnShutdownMinUp";
            this.btnShutdownMinUp.SecureLogging = false;
            this.btnShutdownMinUp.Size = new Size(51, 37);
            this.btnShutdownMinUp.StaticContentControl = true;
            this.btnShutdownMinUp.TabIndex = 388;
            this.btnShutdownMinUp.Tag = "1";
            this.btnShutdownMinUp.Text = null;
            this.btnShutdownMinUp.TextAlignLocked = false;
            this.btnShutdownMinUp.TextColorKey = null;
            this.btnShutdownMinUp.TextDatabaseKey = null;
            this.btnShutdownMinUp.TextFontCategory = cControlFontCategory;
            this.btnShutdownMinUp.TextMargin = 0;
            this.btnShutdownMinUp.TextOpacity = 255;
            this.btnShutdownMinUp.TextTrimming = StringTrimming.Word;
            this.btnShutdownMinUp.TextUseParentText = false;
            this.btnShutdownMinUp.Trimming = StringTrimming.Word;
            this.btnShutdownMinUp.Click += new EventHandler(this.btnShutdownMinUp_Click);
            //
            // txtShutdownMin
            //
            this.txtShutdownMin.DatabaseKey = null;
            this.txtShutdownMin.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.txtShutdownMin.FontCategory = cControlFontCategory;
            this.txtShutdownMin.ForeColor = Color.FromArgb(72, 72, 72);
            this.txtShutdownMin.IdentifierForControl = null;
            this.txtShutdownMin.Location = new Point(303, 399);
            this.txtShutdownMin.Name = "txtShutdownMin";
            this.txtShutdownMin.Size = new Size(98, 22);
            this.txtShutdownMin.StaticContentControl = true;
            this.txtShutdownMin.TabIndex = 385;
            this.txtShutdownMin.Text = "txtShutdownMin";
            this.txtShutdownMin.TextAlign = ContentAlignment.MiddleCenter;
            this.txtShutdownMin.TextAlignLocked = false;
            this.txtShutdownMin.TextColorKey = null;
            this.txtShutdownMin.TextDatabaseKey = null;
            this.txtShutdownMin.TextFontCategory = cControlFontCategory;
            this.txtShutdownMin.TextMargin = 0;
            this.txtShutdownMin.TextOpacity = 255;
            this.txtShutdownMin.TextTrimming = StringTrimming.Word;
            this.txtShutdownMin.TextUseParentText = true;
            this.txtShutdownMin.Trimming = StringTrimming.Word;
            //
            // imgShutdownMin
            //
            this.imgShutdownMin.DatabaseKey = "FormPreview.TotalImagesField";
            this.imgShutdownMin.IdentifierForControl = "FormPreview.TotalImagesField";
            this.imgShutdownMin.Location = new Point(299, 395);
            this.imgShutdownMin.Name = "imgShutdownMin";
            this.imgShutdownMin.Size = new Size(103, 29);
            this.imgShutdownMin.StaticContentControl = false;
            this.imgShutdownMin.TabIndex = 386;
            this.imgShutdownMin.TabStop = false;
            //
            // lblShutdown
            //
            this.lblShutdown.DatabaseKey = "FormSetupAutoShutdownStartup.lblShutdown";
            this.lblShutdown.Font = new Font("Arial", 11.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblShutdown.FontCategory = cLabelFontCategory;
            this.lblShutdown.ForeColor = Color.FromArgb(72, 72, 72);
            this.lblShutdown.IdentifierForControl = null;
            this.lblShutdown.Location = new Point(24, 309);
            this.lblShutdown.Name = "lblShutdown";
            this.lblShutdown.Size = new Size(488, 43);
            this.lblShutdown.StaticContentControl = true;
            this.lblShutdown.TabIndex = 390;
            this.lblShutdown.Text = "label";
            this.lblShutdown.TextAlign = ContentAlignment.MiddleLeft;
            this.lblShutdown.TextAlignLocked = false;
            this.lblShutdown.TextColorKey = null;
            this.lblShutdown.TextDatabaseKey = "FormSetupAutoShutdownStartup.lblShutdown";
            this.lblShutdown.TextFontCategory = cLabelFontCategory;
            this.lblShutdown.TextMargin = 0;
            this.lblShutdown.TextOpacity = 255;
            this.lblShutdown.TextTrimming = StringTrimming.Word;
            this.lblShutdown.TextUseParentText = true;
            this.lblShutdown.Trimming = StringTrimming.Word;
            //
            // lblStartup
            //
            this.lblStartup.DatabaseKey = "FormSetupAutoShutdownStartup.lblStartup";
            this.lblStartup.Font = new Font("Arial", 11.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblStartup.FontCategory = cLabelFontCategory;
            this.lblStartup.ForeColor = Color.FromArgb(72, 72, 72);
            this.lblStartup.IdentifierForControl = null;
            this.lblStartup.Location = new Point(24, 148);
            this.lblStartup.Name = "lblStartup";
            this.lblStartup.Size = new Size(488, 43);
            this.lblStartup.StaticContentControl = true;
            this.lblStartup.TabIndex = 391;
            this.lblStartup.Text = "label";
            this.lblStartup.TextAlign = ContentAlignment.MiddleLeft;
            this.lblStartup.TextAlignLocked = false;
            this.lblStartup.TextColorKey = null;
            this.lblStartup.TextDatabaseKey = "FormSetupAutoShutdownStartup.lblStartup";
            this.lblStartup.TextFontCategory = cLabelFontCategory;
            this.lblStartup.TextMargin = 0;
            this.lblStartup.TextOpacity = 255;
            this.lblStartup.TextTrimming = StringTrimming.Word;
            this.lblStartup.TextUseParentText = true;
            this.lblStartup.Trimming = StringTrimming.Word;
            //
            // borderStartup
            //
            this.borderStartup.DatabaseKey = "CommonAdminForm.SetupPlatform7";
            this.borderStartup.Location = new Point(24, 193);
            this.borderStartup.Name = "borderStartup";
            this.borderStartup.Size = new Size(522, 114);
            this.borderStartup.TabIndex = 392;
            //
            // borderShutdown
            //
            this.borderShutdown.DatabaseKey = "CommonAdminForm.SetupPlatform7";
            this.borderShutdown.Location = new Point(24, 352);
            this.borderShutdown.Name = "borderShutdown";
            this.borderShutdown.Size = new Size(522, 186);
            this.borderShutdown.TabIndex = 393;
            //
            // lblEnableAutoShutdownStartup
            //
            this.lblEnableAutoShutdownStartup.DatabaseKey = "FormSetupAutoShutdownStartup.lblEnableAutoShutdownStartup";
            this.lblEnableAutoShutdownStartup.Font = new Font("Arial", 11.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblEnableAutoShutdownStartup.FontCategory = cLabelFontCategory;
            this.lblEnableAutoShutdownStartup.ForeColor = Color.FromArgb(72, 72, 72);
            this.lblEnableAutoShutdownStartup.IdentifierForControl = null;
            this.lblEnableAutoShutdownStartup.Location = new Point(96, 89);
            this.lblEnableAutoShutdownStartup.Name = "lblEnableAutoShutdownStartup";
            this.lblEnableAutoShutdownStartup.Size = new Size(488, 43);
            this.lblEnableAutoShutdownStartup.StaticContentControl = true;
            this.lblEnableAutoShutdownStartup.TabIndex = 395;
            this.lblEnableAutoShutdownStartup.Text = "label";
            this.lblEnableAutoShutdownStartup.TextAlign = ContentAlignment.MiddleLeft;
            this.lblEnableAutoShutdownStartup.TextAlignLocked = false;
            this.lblEnableAutoShutdownStartup.TextColorKey = null;
            this.lblEnableAutoShutdownStartup.TextDatabaseKey = "FormSetupAutoShutdownStartup.lblEnableAutoShutdownStartup";
            this.lblEnableAutoShutdownStartup.TextFontCategory = cLabelFontCategory;
            this.lblEnableAutoShutdownStartup.TextMargin = 0;
            this.lblEnableAutoShutdownStartup.TextOpacity = 255;
            this.lblEnableAutoShutdownStartup.TextTrimming = StringTrimming.Word;
            this.lblEnableAutoShutdownStartup.TextUseParentText = true;
            this.lblEnableAutoShutdownStartup.Trimming = StringTrimming.Word;
            //
            // cbEnableAutoShutdownStartup
            //
            this.cbEnableAutoShutdownStartup.Checked = false;
            this.cbEnableAutoShutdownStartup.DatabaseKey = "CommonAdminForm.Checkbox";
            this.cbEnableAutoShutdownStartup.FontCategory = cControlFontCategory;
            this.cbEnableAutoShutdownStartup.Hilighted = false;
            this.cbEnableAutoShutdownStartup.IdentifierForControl = null;
            this.cbEnableAutoShutdownStartup.Location = new Point(24, 89);
            this.cbEnableAutoShutdownStartup.Name = "cbEnableAutoShutdownStartup";
            this.cbEnableAutoShutdownStartup.SecureLogging = false;
            this.cbEnableAutoShutdownStartup.Size = new Size(43, 43);
            this.cbEnableAutoShutdownStartup.StaticContentControl = true;
            this.cbEnableAutoShutdownStartup.TabIndex = 394;
            this.cbEnableAutoShutdownStartup.Text = "EnableHDDBtn";
            this.cbEnableAutoShutdownStartup.TextAlignLocked = false;
            this.cbEnableAutoShutdownStartup.TextColorKey = null;
            this.cbEnableAutoShutdownStartup.TextDatabaseKey = null;
            this.cbEnableAutoShutdownStartup.TextFontCategory = cControlFontCategory;
            this.cbEnableAutoShutdownStartup.TextMargin = 0;
            this.cbEnableAutoShutdownStartup.TextOpacity = 255;
            this.cbEnableAutoShutdownStartup.TextTrimming = StringTrimming.Word;
            this.cbEnableAutoShutdownStartup.TextUseParentText = false;
            this.cbEnableAutoShutdownStartup.Trimming = StringTrimming.Word;
            this.cbEnableAutoShutdownStartup.Click += new EventHandler(this.cbEnableAutoShutdownStartup_Click);
            //
            // lblSleepMode
            //
            this.lblSleepMode.DatabaseKey = "FormSetupAutoShutdownStartup.lblSleepMode";
            this.lblSleepMode.Font = new Font("Arial", 11.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblSleepMode.FontCategory = cLabelFontCategory;
            this.lblSleepMode.ForeColor = Color.FromArgb(72, 72, 72);
            this.lblSleepMode.IdentifierForControl = null;
            this.lblSleepMode.Location = new Point(124, 466);
            this.lblSleepMode.Name = "lblSleepMode";
            this.lblSleepMode.Size = new Size(422, 43);
            this.lblSleepMode.StaticContentControl = true;
            this.lblSleepMode.TabIndex = 397;
            this.lblSleepMode.Text = "label";
            this.lblSleepMode.TextAlign = ContentAlignment.MiddleLeft;
            this.lblSleepMode.TextAlignLocked = false;
            this.lblSleepMode.TextColorKey = null;
            this.lblSleepMode.TextDatabaseKey = "FormSetupAutoShutdownStartup.lblSleepMode";
            this.lblSleepMode.TextFontCategory = cLabelFontCategory;
            this.lblSleepMode.TextMargin = 0;
            this.lblSleepMode.TextOpacity = 255;
            this.lblSleepMode.TextTrimming = StringTrimming.Word;
            this.lblSleepMode.TextUseParentText = true;
            this.lblSleepMode.Trimming = StringTrimming.Word;
            //
            // cbEnableSleepMode
            //
            this.cbEnableSleepMode.Checked = false;
            this.cbEnableSleepMode.DatabaseKey = "CommonAdminForm.Checkbox";
            this.cbEnableSleepMode.FontCategory = cControlFontCategory;
            this.cbEnableSleepMode.Hilighted = false;
            this.cbEnableSleepMode.IdentifierForControl = null;
            this.cbEnableSleepMode.Location = new Point(52, 466);
            this.cbEnableSleepMode.Name = "cbEnableSleepMode";
            this.cbEnableSleepMode.SecureLogging = false;
            this.cbEnableSleepMode.Size = new Size(43, 43);
            this.cbEnableSleepMode.StaticContentControl = true;
            this.cbEnableSleepMode.TabIndex = 396;
            this.cbEnableSleepMode.Text = "EnableHDDBtn";
            this.cbEnableSleepMode.TextAlignLocked = false;
            this.cbEnableSleepMode.TextColorKey = null;
            this.cbEnableSleepMode.TextDatabaseKey = null;
            this.cbEnableSleepMode.TextFontCategory = cControlFontCategory;
            this.cbEnableSleepMode.TextMargin = 0;
            this.cbEnableSleepMode.TextOpacity = 255;
            this.cbEnableSleepMode.TextTrimming = StringTrimming.Word;
            this.cbEnableSleepMode.TextUseParentText = false;
            this.cbEnableSleepMode.Trimming = StringTrimming.Word;
            this.cbEnableSleepMode.Click += new EventHandler(this.cbEnableSleepMode_Click);
            //
            // FormSetupAutoShutdownStartup
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1024, 768);
            this.Controls.Add(this.lblSleepMode);
            this.Controls.Add(this.cbEnableSleepMode);
            this.Controls.Add(this.lblEnableAutoShutdownStartup);
            this.Controls.Add(this.cbEnableAutoShutdownStartup);
            this.Controls.Add(this.txtStartupHour);
            this.Controls.Add(this.imgStartupHour);
            this.Controls.Add(this.txtShutdownHour);
            this.Controls.Add(this.lblShutdownHour);
            this.Controls.Add(this.lblStartupHour);
            this.Controls.Add(this.imgShutdownHour);
            this.Controls.Add(this.btnShutdownHourDown);
            this.Controls.Add(this.btnShutdownHourUp);
            this.Controls.Add(this.btnStartupHourDown);
            this.Controls.Add(this.btnStartupHourUp);
            this.Controls.Add(this.txtShutdownMin);
            this.Controls.Add(this.txtStartupMin);
            this.Controls.Add(this.imgShutdownMin);
            this.Controls.Add(this.lblShutdownMin);
            this.Controls.Add(this.lblStartupMin);
            this.Controls.Add(this.btnShutdownMinDown);
            this.Controls.Add(this.btnShutdownMinUp);
            this.Controls.Add(this.btnStartupMinDown);
            this.Controls.Add(this.btnStartupMinUp);
            this.Controls.Add(this.borderShutdown);
            this.Controls.Add(this.imgStartupMin);
            this.Controls.Add(this.borderStartup);
            this.Controls.Add(this.lblStartup);
            this.Controls.Add(this.lblShutdown);
            this.Name = "FormSetupAutoShutdownStartup";
            this.Text = "FormSetupAutoShutdownStartup";
            this.Controls.SetChildIndex(this.lblShutdown, 0);
            this.Controls.SetChildIndex(this.lblStartup, 0);
            this.Controls.SetChildIndex(this.borderStartup, 0);
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.imgStartupMin, 0);
            this.Controls.SetChildIndex(this.borderShutdown, 0);
            this.Controls.SetChildIndex(this.btnStartupMinUp, 0);
            this.Controls.SetChildIndex(this.btnStartupMinDown, 0);
            this.Controls.SetChildIndex(this.btnShutdownMinUp, 0);
            this.Controls.SetChildIndex(this.btnShutdownMinDown, 0);
            this.Controls.SetChildIndex(this.lblStartupMin, 0);
            this.Controls.SetChildIndex(this.lblShutdownMin, 0);
            this.Controls.SetChildIndex(this.imgShutdownMin, 0);
            this.Controls.SetChildIndex(this.txtStartupMin, 0);
            this.Controls.SetChildIndex(this.txtShutdownMin, 0);
            this.Controls.SetChildIndex(this.btnStartupHourUp, 0);
            this.Controls.SetChildIndex(this.btnStartupHourDown, 0);
            this.Controls.SetChildIndex(this.btnShutdownHourUp, 0);
            this.Controls.SetChildIndex(this.btnShutdownHourDown, 0);
            this.Controls.SetChildIndex(this.imgShutdownHour, 0);
            this.Controls.SetChildIndex(this.lblStartupHour, 0);
            this.Controls.SetChildIndex(this.lblShutdownHour, 0);
            this.Controls.SetChildIndex(this.txtShutdownHour, 0);
            this.Controls.SetChildIndex(this.imgStartupHour, 0);
            this.Controls.SetChildIndex(this.txtStartupHour, 0);
            this.Controls.SetChildIndex(this.cbEnableAutoShutdownStartup, 0);
            this.Controls.SetChildIndex(this.lblEnableAutoShutdownStartup, 0);
            this.Controls.SetChildIndex(this.cbEnableSleepMode, 0);
            this.Controls.SetChildIndex(this.lblSleepMode, 0);
            this.ResumeLayout(false);
        }
        #endregion

    }
}
