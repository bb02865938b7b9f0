/*
 * Shows a kiosk screen that lists languages as flag buttons, then the lessons for the chosen
 * language, then opens the chosen lesson file in a separate process. KioskViewActivated fills the
 * scroll box from the controller's language and flag lists in rows of four. A language click
 * replaces those rows with lesson buttons in rows of two, and a lesson click starts a process on
 * the path the controller returns. One process field is shared, so a lesson still running is
 * killed before another starts and when the view is removed.
 */
using Velneto.PM.GUIComponents;
using static Velneto.PM.Views.Setup.FormOnlineUserTraining;
using Velneto.PM.Views.Setup;
using Velneto.PM.AppObjects;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using System.Diagnostics;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Setup
{
    public class FormOnlineUserTrainingXL : SetupKioskFormBaseXL, IKioskViewTransition, IKioskActionSettings, 
        IKioskNavigationPanelSettings, IKioskViewTransition3
    {
        #region Constructor
        /// <summary>
        /// Used by the three catch blocks to record exceptions, which are then swallowed instead of
        /// leaving the event handlers.
        /// </summary>
        private LoggingHelper _logger;
        public FormOnlineUserTrainingXL(ViewSettings viewSettings)
        : base(viewSettings)
        {
            InitializeComponent();

            // Set after InitializeComponent so these settings apply once the designer has built
            // the controls.
            ButtonPlatformVisible = true;
            MessageTextKey = "OnlineTraining.Instructions";
            _logger = new LoggingHelper("FormOnlineUserTrainingXL");
        }
        #endregion

        #region Controller
        /// <summary>
        /// Cast with "as", so this is null when the base Controller does not implement IController,
        /// and any member access through it would then throw.
        /// </summary>
        private IController MyController
        {
            get
            {
                return this.Controller as IController;
            }
        }
        #endregion

        #region IKioskActionSettings Members

        /// <summary>
        /// The action button is always shown and labelled Done.
        /// </summary>
        public bool ActionVisible
        {
            get 
            {
                return true;
            }
        }

        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        public string ActionTextKey
        {
            get { return "Navigate.Done"; }
        }
        #endregion 

        #region IKioskNavigationPanelSettings Members
        /// <summary>
        /// Explicit implementations that hide the Previous and Start Over buttons by returning
        /// false and empty keys.
        /// </summary>
        string IKioskNavigationPanelSettings.PreviousBtnKey
        {
            get { return ""; }
        }

        string IKioskNavigationPanelSettings.PreviousTextKey
        {
            get { return ""; }
        }

        bool IKioskNavigationPanelSettings.PreviousVisible
        {
            get { return false; }
        }

        string IKioskNavigationPanelSettings.StartOverBtnKey
        {
            get { return ""; }
        }

        string IKioskNavigationPanelSettings.StartOverTextKey
        {
            get { return ""; }
        }

        bool IKioskNavigationPanelSettings.StartOverVisible
        {
            get { return false; }
        }
        #endregion 

        #region IKioskViewTransition Members

        /// <summary>
        /// Holds the last lesson process started by btnModule_Click; KioskViewRemoved and the next
        /// lesson click kill it if it is still running.
        /// </summary>
        Process _acrobatreaderprocess;

        public void KioskViewActivated()
        {
            // Clears rows left by an earlier visit or by a lesson list, so that each activation
            // starts from the language list.
            smoothScrollBox1.RemoveAllRows(true); // remove previous stuff

            // Both lists are read before the try block, so an exception here is not logged by this
            // method.
            List<string> listLangKeys = MyController.ListOfLangKeys;
            List<string> listFlags = MyController.ListOfFlagKeys;
            try
            {
                ArrayList group = new ArrayList();
                // Stays true only while no button is waiting in group, so an empty language list
                // adds no row at all.
                bool isEverythingUsed = true;
                for (int i = 0; i < listLangKeys.Count; i++)
                {
                    isEverythingUsed = false;
                    ImageButtonWithLabel btn = new ImageButtonWithLabel();
                    btn.ButtonSize = new Size(128, 128); // reset btn size
                    btn.Checked = false;
                    // The flag list is indexed with the language index, so it must be at least as
                    // long as the language list; otherwise the caught exception leaves only the
                    // rows added so far.
                    btn.DatabaseKey = listFlags[i];
                    btn.FontCategory = TextCategory.Label1;
                    btn.Hilighted = false;
                    btn.IdentifierForControl = null;
                    btn.Size = new Size(172, 196);// reset btn size
                    btn.StaticContentControl = true;
                    // The language key travels in Tag, and btnLanguage_Click reads it back as the
                    // language directory.
                    btn.Tag = listLangKeys[i];
                    btn.TextAlignLocked = false;
                    btn.TextColorKey = "Form.SmallButtonLabel";
                    btn.TextDatabaseKey = listLangKeys[i];
                    btn.TextFontCategory = TextCategory.Label1;
                    btn.TextImageRelation = TextImageRelation.ImageAboveText;
                    btn.TextMargin = 4;
                    btn.Click += new System.EventHandler(this.btnLanguage_Click);
                    group.Add(btn);

                    // Flushes a row after every fourth button. With 10 languages, rows go in at i
                    // = 3 and i = 7, and the two buttons left over are added after the loop,
                    // giving rows of 4, 4 and 2.
                    if (i % 4 == 3) // add 4 buttons to the scroller
                    {
                        smoothScrollBox1.AddControls(group);
                        group = new ArrayList();
                        isEverythingUsed = true;
                    }
                }
                if (!isEverythingUsed)
                {
                    smoothScrollBox1.AddControls(group);
                }
            }
            catch (System.Exception ex)
            {
                _logger.LogErr("Exception caught filling in the languages and flags. " + ex.Message + ex.StackTrace);
            }
        }

        public void KioskViewRemoved()
        {
            // Closes the lesson document when the screen is left, so it does not stay open over
            // later screens.
            if (_acrobatreaderprocess != null && !_acrobatreaderprocess.HasExited)
            {
                _acrobatreaderprocess.Kill();
            }
        }



        private void btnLanguage_Click(object sender, System.EventArgs e)
        {
            string languageDir = "";
            // A click on the button itself carries the key in Tag; any other sender is taken to be
            // a TransparentLabel that holds the key in DatabaseKey.
            if (sender is ImageButton)
            {
                languageDir = (sender as ImageButton).Tag.ToString();
            }
            else
            {
                languageDir = (sender as TransparentLabel).DatabaseKey;
            }

            List<string> listLessons = MyController.GetListOfModuleNames(languageDir);

            try
            {
                // Replaces the language buttons with lesson buttons on the same scroll box.
                smoothScrollBox1.RemoveAllRows(true); // remove previous stuff
                ArrayList group = new ArrayList();
                bool isEverythingUsed = true;
                for (int i = 0; i < listLessons.Count; i++)
                {
                    isEverythingUsed = false;
                    ImageButtonWithLabel btn=new ImageButtonWithLabel();
                    btn.ButtonSize = new Size(79,74); 
                    btn.Checked = false;
                    btn.DatabaseKey = "FormSetupTaxes.popUpBtn";
                    btn.FontCategory = TextCategory.Label1;
                    btn.Hilighted = false;
                    btn.IdentifierForControl = null;
                    btn.Size = new Size(366, 74);
                    btn.StaticContentControl = true;
                    // Tag keeps the raw lesson name for btnModule_Click, while the label text
                    // below is looked up in the chosen language.
                    btn.Tag = listLessons[i];
                    btn.TextAlignLocked = false;
                    btn.TextColorKey = "Form.SmallButtonLabel";
                    btn.TextDatabaseKey = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(listLessons[i], languageDir);
                    btn.TextFontCategory = TextCategory.Label1;
                    btn.TextImageRelation = TextImageRelation.ImageBeforeText;
                    btn.TextMargin = 6;
                    btn.Click += new System.EventHandler(this.btnModule_Click);
                    
                    group.Add(btn);

                    // Rows of two. With 5 lessons, rows are added at i = 1 and i = 3, and the last
                    // button goes in after the loop, giving 2, 2 and 1.
                    if (i % 2 == 1) // add 2 buttons to the scroller
                    { 
                        smoothScrollBox1.AddControls(group);
                        group = new ArrayList();
                        isEverythingUsed = true;
                    }
                }
                if (!isEverythingUsed)
                {
                    smoothScrollBox1.AddControls(group);
                }
            }
            catch (System.Exception ex)
            {
                _logger.LogErr("Exception caught filling in the module names. " + ex.Message + ex.StackTrace);
            }
        }



        private void btnModule_Click(object sender, System.EventArgs e)
        {
            string dirname = "";
            if (sender is ImageButton)
            {
                dirname = (sender as ImageButton).Tag.ToString();
            }
            else
            {
                dirname = (sender as TransparentLabel).DatabaseKey;
            }
            // An empty path skips the launch below. Any process that was still running is killed
            // first, so the screen then shows no lesson at all.
            string selectedFilePath = MyController.GetSelectedLessonPath(dirname);
            try
            {
                // Only one lesson process is kept at a time, so the previous one is stopped before
                // the field is overwritten.
                if (_acrobatreaderprocess != null && !_acrobatreaderprocess.HasExited)
                {
                    _acrobatreaderprocess.Kill();
                }
                if (selectedFilePath != "")
                {
                    _acrobatreaderprocess = new Process();
                    // The lesson path itself is given as FileName, and Start launches whatever
                    // that names.
                    _acrobatreaderprocess.StartInfo.FileName = selectedFilePath;
                    _acrobatreaderprocess.Start();
                }
            }
                
            catch (System.Exception ex)
            {
                _logger.LogErr("Exception caught launching training doc. " + ex.Message + ex.StackTrace);
                // Clearing the field after a failed launch makes the running checks skip this
                // process from then on.
                _acrobatreaderprocess = null;
            }
        }
        #endregion 

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Designer components are disposed first, and the base form then releases its own
            // resources.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.smoothScrollBox1 = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.IDautoRedeyeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // smoothScrollBox1
            // 
            this.smoothScrollBox1.AllowDeselection = true;
            this.smoothScrollBox1.AllowScrollWrap = true;
            this.smoothScrollBox1.AllowSlideScrolling = false;
            this.smoothScrollBox1.BackColor = System.Drawing.Color.Black;
            this.smoothScrollBox1.BackgroundImageKey = "FontSelectionDialog.ScrollerBackground";
            this.smoothScrollBox1.BorderAroundScrollList = 0;
            this.smoothScrollBox1.BorderBetweenControls = 10;
            this.smoothScrollBox1.BorderBetweenRows = 15;
            this.smoothScrollBox1.BorderSize = 0;
            this.smoothScrollBox1.DownButtonImageKey = "Common.ScrollArrowDown";
            this.smoothScrollBox1.EnhanceSlideScrollingControl = 0;
            this.smoothScrollBox1.HideScrollBar = false;
            this.smoothScrollBox1.HorizontalBuffer = 10;
            this.smoothScrollBox1.ImageKeyBackground = "FontSelectionDialog.ScrollerBackground";
            this.smoothScrollBox1.ImageKeyDivider = "";
            this.smoothScrollBox1.ImageKeyDownButton = "Common.ScrollArrowDown";
            this.smoothScrollBox1.ImageKeyScrollBar = "FormSelectInputsByGroup.VerticalScrollBar2";
            this.smoothScrollBox1.ImageKeyScrollKnob = "FormBorderComposition.VertTrackKnob";
            this.smoothScrollBox1.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.smoothScrollBox1.ImageKeyUpButton = "Common.ScrollArrowUp";
            this.smoothScrollBox1.LeftMargin = 0;
            this.smoothScrollBox1.Location = new System.Drawing.Point(12, 90);
            this.smoothScrollBox1.Name = "smoothScrollBox1";
            this.smoothScrollBox1.NumberOfSelectedRow = -1;
            this.smoothScrollBox1.PauseLayoutRedrawing = false;
            this.smoothScrollBox1.PauseUpdating = false;
            this.smoothScrollBox1.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Hidden;
            this.smoothScrollBox1.ScrollBarImageKey = "FormSelectInputsByGroup.VerticalScrollBar2";
            this.smoothScrollBox1.ScrollingAmount = 4;
            this.smoothScrollBox1.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Hidden;
            this.smoothScrollBox1.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this.smoothScrollBox1.ScrollingSpeed = 10;
            this.smoothScrollBox1.ScrollingSteps = 10;
            this.smoothScrollBox1.ScrollKnobImageKey = "FormBorderComposition.VertTrackKnob";
            this.smoothScrollBox1.SelectedRow = -1;
            this.smoothScrollBox1.SelectionAlwaysVisible = false;
            this.smoothScrollBox1.ShowSelectedRow = false;
            this.smoothScrollBox1.Size = new System.Drawing.Size(845, 898);
            this.smoothScrollBox1.TabIndex = 78;
            this.smoothScrollBox1.TopMargin = 0;
            this.smoothScrollBox1.TopRowAlwaysSelected = false;
            this.smoothScrollBox1.UpButtonImageKey = "Common.ScrollArrowUp";
            this.smoothScrollBox1.UseDeselection = true;
            this.smoothScrollBox1.UseDividers = false;
            this.smoothScrollBox1.UseScrollWrap = true;
            this.smoothScrollBox1.UseSelectedRow = false;
            this.smoothScrollBox1.UseSelectionAlwaysVisible = false;
            this.smoothScrollBox1.UseSlideScrolling = false;
            this.smoothScrollBox1.UseSnapToGrid = true;
            this.smoothScrollBox1.UseTopRowAlwaysSelected = false;
            this.smoothScrollBox1.UseVerticalDivider = false;
            this.smoothScrollBox1.VerticalBuffer = 6;
            this.smoothScrollBox1.VerticalDividerImageKey = "";
            // 
            // IDautoRedeyeLabel
            // 
            this.IDautoRedeyeLabel.DatabaseKey = "OnlineTraining.FeatureDisclaimer";
            this.IDautoRedeyeLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.IDautoRedeyeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label2;
            this.IDautoRedeyeLabel.ForeColor = System.Drawing.Color.White;
            this.IDautoRedeyeLabel.IdentifierForControl = null;
            this.IDautoRedeyeLabel.Location = new System.Drawing.Point(974, 418);
            this.IDautoRedeyeLabel.Name = "IDautoRedeyeLabel";
            this.IDautoRedeyeLabel.Size = new System.Drawing.Size(305, 230);
            this.IDautoRedeyeLabel.StaticContentControl = true;
            this.IDautoRedeyeLabel.TabIndex = 23;
            this.IDautoRedeyeLabel.Text = "label";
            this.IDautoRedeyeLabel.TextAlignLocked = false;
            this.IDautoRedeyeLabel.TextColorKey = null;
            this.IDautoRedeyeLabel.TextDatabaseKey = "OnlineTraining.FeatureDisclaimer";
            this.IDautoRedeyeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label2;
            this.IDautoRedeyeLabel.TextMargin = 0;
            this.IDautoRedeyeLabel.TextOpacity = ((byte)(255));
            this.IDautoRedeyeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.IDautoRedeyeLabel.TextUseParentText = true;
            this.IDautoRedeyeLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormOnlineUserTrainingXL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.IDautoRedeyeLabel);
            this.Controls.Add(this.smoothScrollBox1);
            this.Name = "FormOnlineUserTrainingXL";
            this.Text = "FormOnlineUserTrainingXL";
            this.Controls.SetChildIndex(this.smoothScrollBox1, 0);
            this.Controls.SetChildIndex(this.IDautoRedeyeLabel, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds either the language rows or the lesson rows. It is emptied on each activation and
        /// on each language click.
        /// </summary>
        private SmoothScrollBox smoothScrollBox1;
        private TransparentLabel IDautoRedeyeLabel;
    }
}
