/*
 * A kiosk setup screen that shows whether the CMS lock is on and lets the user switch it. On
 * activation, KioskViewActivated reads CMSLockAgentHelper.IsLocked and either builds a scrolling
 * list of unlock reasons from the controller, each row a toggle button plus a label, or shows the
 * saved reason and a relock message. The action button's graphic and text keys follow the same
 * lock state. HandleAction either unlocks with the chosen reason or, after a yes/no confirmation,
 * locks and reboots. The chosen row lives in _reasonIndex, which the click handlers write and
 * HandleAction reads; -1 means nothing is chosen.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;
using EPXCONFIGLib;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.PM.CMSSupport;

namespace Velneto.PM.Views.Setup
{
    /// <summary>
    /// Summary description for FormSetupCMS.
    /// </summary>
    public class FormSetupCMSXL : SetupKioskFormBaseXL, IKioskActionSettings, IKioskViewTransition
    {
        /// <summary>
        /// Reason keys from the controller; each entry is both looked up for display text and
        /// passed unchanged to UnLock.
        /// </summary>
        string[] _reasonList;
        /// <summary>
        /// Index into _reasonList of the chosen reason; -1 means none, and HandleAction refuses to
        /// unlock in that case.
        /// </summary>
        int _reasonIndex = -1;
        /// <summary>
        /// Parallel to _reasonLabels and _reasonList: index i in all three is the same row, and
        /// each control's Tag holds i as a string.
        /// </summary>
        ImageToggleButton[] _reasonButtons;

        TransparentLabel[] _reasonLabels;
        IMediaSupport _mm = MediaSupport.Instance;
        /// <summary>
        /// Set by the constructor from the navigator's Initiator attribute and passed on to both
        /// GetReasonList and UnLock.
        /// </summary>
        bool _serviceUser;
        private Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox smoothScroll;

        public FormSetupCMSXL( ViewSettings viewSettings )
            : base( viewSettings )
        {
            this.InitializeComponent();
            // The value is lowercased before the comparison, so "Service" or "SERVICE" also mark a
            // service user.
            string initiator = viewSettings.Navigator.GetAttribute ("Initiator", "");
            if ( initiator.ToLower().Equals( "service" ) )
            {
                _serviceUser = true;
            }
        }

        

        // KioskController member
        // View Interface methods

        // called when view has been activated
        public void KioskViewActivated()
        {
            // The locked branch resets this to -1 so no reason starts out selected; the unlocked
            // branch leaves 0, which HandleAction does not read on that path.
            _reasonIndex = 0;

            if ( CMSLockAgentHelper.IsLocked )
            {
                this.MessageTextKey = "FormSetupCMS.LockedInstructions";
                lockStatus.DatabaseKey = "CMS.STATUS.LOCKED";
                smoothScroll.Visible = true;
                reasonLabel.Visible = true;
                reasonLabel.DatabaseKey = "FormSetupCMS.SelectReasonHint";
                reasonField.Visible = false;
                lockDurationField.Visible = false;

                // The arrays are rebuilt at each activation and sized to the reason list so
                // DrawScrollableList can fill them by index. RemoveAllRows clears rows left from
                // an earlier activation before the list is redrawn.
                _reasonList = this.MyController.GetReasonList(_serviceUser);
                _reasonIndex = -1;
                _reasonButtons = new ImageToggleButton[_reasonList.Length];
                _reasonLabels = new TransparentLabel[_reasonList.Length];
                smoothScroll.RemoveAllRows( true );
                DrawScrollableList();
            }
            else
            {
                smoothScroll.Visible = false;
                this.MessageTextKey = "FormSetupCMS.UnLockedInstructions";
                lockStatus.DatabaseKey = "CMS.STATUS.UNLOCKED";
                reasonLabel.Visible = true;
                reasonField.Visible = true;
                reasonLabel.DatabaseKey = "FormSetupCMS.UnlockedReason";
                // Shows the display text for the reason key the controller saved.
                reasonField.Text = _mm.GetTextString(MyController.SavedReason);
                string daysRemaining = this.MyController.DaysRemaining;
                string[] substVal = new string[] { daysRemaining };
                lockDurationField.Visible = true;
                // The controller's DaysRemaining string is substituted into the relock message.
                lockDurationField.Text = _mm.GetTextStringSubst("FormSetupCMS.RelockMsg", substVal );

            }
        }


        /// <summary>
        /// Uses 'as', so this is null when the controller does not implement
        /// FormSetupCMS.IController.
        /// </summary>
        private FormSetupCMS.IController MyController { get { return this.Controller as FormSetupCMS.IController; } }

        #region Windows Form Designer generated code

        // destroy everything

        private System.ComponentModel.Container components = null;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lockStatus;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel LockStatusLable;
        private Velneto.RetailPlatform.Gui.WinForm.TextField lockDurationField;
        private Velneto.RetailPlatform.Gui.WinForm.TextField reasonField;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel reasonLabel;

        /// <summary>
        /// Detaches the click handlers from the reason rows built at run time, then disposes those
        /// rows and the scroll box. Any exception in this cleanup is swallowed so base.Dispose
        /// still runs.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
                try
                {
                    if ( _reasonLabels != null )
                    {
                        for ( int i = 0; i < _reasonLabels.Length; i++ )
                        {
                            _reasonLabels[i].Click -= new System.EventHandler(this.reasonLabel_Click);
                            _reasonLabels[i].Dispose();
                        }
                        _reasonLabels = null;
                    }
                    if ( _reasonButtons != null )
                    {
                        for ( int i = 0; i < _reasonButtons.Length; i++ )
                        {
                            _reasonButtons[i].Click -= new System.EventHandler(this.reasonButton_Click);
                            _reasonButtons[i].Dispose();
                        }
                        _reasonButtons = null;
                    }
                    if ( smoothScroll != null)
                    {
                        smoothScroll.Dispose();
                    }
                }
                catch (System.Exception)
                {
                }

            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds one row per reason; numberOfRows always equals i here. With three reasons, rows 0
        /// to 2 each get a 43x43 toggle button and a 400x43 label tagged "0", "1" and "2".
        /// Afterwards the scroll box selection is set to _reasonIndex, which is -1 right after
        /// activation.
        /// </summary>
        private void DrawScrollableList()
        {
            int numberOfRows = 0;
            for (int i = 0; i < _reasonList.Length; ++i)
            {
                ArrayList reasonArrayList = new ArrayList();

                _reasonButtons[numberOfRows] = new ImageToggleButton();
                _reasonButtons[numberOfRows].Checked = false;
                // The click handlers parse this Tag back to an int to find the row.
                _reasonButtons[numberOfRows].Tag = i.ToString();
                _reasonButtons[numberOfRows].DatabaseKey = "Common.RadioSmall";
                _reasonButtons[numberOfRows].Hilighted = false;
                _reasonButtons[numberOfRows].IdentifierForControl = null;
                _reasonButtons[numberOfRows].Size = new System.Drawing.Size(43, 43);
                _reasonButtons[numberOfRows].Checked = false;
                _reasonButtons[numberOfRows].Click += new System.EventHandler(this.reasonButton_Click);

                _reasonLabels[numberOfRows] = new TransparentLabel();
                // The row shows the looked-up text, while _reasonList keeps the key itself for
                // UnLock.
                _reasonLabels[numberOfRows].Text = _mm.GetTextString(_reasonList[i]);
                _reasonLabels[numberOfRows].Tag = i.ToString();
                _reasonLabels[numberOfRows].DatabaseKey = null;
                _reasonLabels[numberOfRows].FontCategory = TextCategory.Data_Light_Normal;
                _reasonLabels[numberOfRows].ForeColor = System.Drawing.Color.White;
                _reasonLabels[numberOfRows].Size = new System.Drawing.Size(400, 43);
                _reasonLabels[numberOfRows].TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                _reasonLabels[numberOfRows].TextFontCategory = TextCategory.Data_Light_Normal;
                _reasonLabels[numberOfRows].Click += new System.EventHandler(this.reasonLabel_Click);
                _reasonLabels[numberOfRows].TextOpacity = ((System.Byte)(255));
                _reasonLabels[numberOfRows].TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
                _reasonLabels[numberOfRows].TextUseParentText = true;
                _reasonLabels[numberOfRows].Trimming = System.Drawing.StringTrimming.EllipsisCharacter;

                _reasonButtons[numberOfRows].Show();
                _reasonLabels[numberOfRows].Show();

                reasonArrayList.Add(_reasonButtons[numberOfRows]);
                reasonArrayList.Add(_reasonLabels[numberOfRows]);

                // Each row goes to the scroll box as a list holding the button followed by its
                // label.
                smoothScroll.AddControls(reasonArrayList);
                numberOfRows++;
            }

            smoothScroll.NumberOfSelectedRow = _reasonIndex;
            smoothScroll.ScrollUntilRowVisible(_reasonIndex);
        }


        /// <summary>
        /// Works like a radio group: it checks the tapped row's button, unchecks every other one
        /// and records the row. For example, tapping row 2 of 4 leaves buttons 0, 1 and 3
        /// unchecked, button 2 checked, and _reasonIndex set to 2.
        /// </summary>
        private void reasonButton_Click( object sender, System.EventArgs e )
        {
            string buttonIndex = ( (ImageToggleButton)sender ).Tag.ToString();
            int index = System.Convert.ToInt32(buttonIndex);
            for ( int i = 0; i < _reasonList.Length; i++ )
            {
                if ( i == index )
                {
                    _reasonButtons[i].Checked = true;
                    _reasonIndex = index;
                    _reasonButtons[i].Invalidate();
                }
                else
                {
                    _reasonButtons[i].Checked = false;
                    _reasonButtons[i].Invalidate();
                }
            }
            // Update repaints the invalidated buttons at once instead of waiting for the next
            // paint cycle.
            this.Update();
        }

        /// <summary>
        /// Mirrors reasonButton_Click, so tapping a reason's text selects the same row's button.
        /// </summary>
        private void reasonLabel_Click( object sender, System.EventArgs e )
        {
            string labelIndex = ( (TransparentLabel)sender ).Tag.ToString();
            int index = System.Convert.ToInt32(labelIndex);
            for ( int i = 0; i < _reasonList.Length; i++ )
            {
                if ( i == index )
                {
                    _reasonButtons[i].Checked = true;
                    _reasonIndex = index;
                    _reasonButtons[i].Invalidate();
                }
                else
                {
                    _reasonButtons[i].Checked = false;
                    _reasonButtons[i].Invalidate();
                }
            }
            this.Update();
        }


        /// <summary>
        /// A null substVal shows the plain message text; otherwise it is substituted as the single
        /// argument. The dialog blocks until closed and is then disposed.
        /// </summary>
        private void ShowOKDialog( string msgkey, string substVal )
        {
            KioskMessageBox msgDlg = new KioskMessageBox();
            if (substVal == null)
            {
                msgDlg.MessageText = _mm.GetTextString(msgkey);
            }
            else
            {
                string[] arg ={ substVal };
                msgDlg.MessageText = _mm.GetTextStringSubst(msgkey, arg);
            }
            msgDlg.BackgroundDatabaseKey = "Dialog.Background.Info";
            msgDlg.ButtonDatabaseKeys = "Dialog.Button.OK";
            msgDlg.LabelDatabaseKeys = "Common.OK";

            msgDlg.ShowDialog();
            msgDlg.Dispose();
            msgDlg = null;
        }
        /// <summary>
        /// The first button is labelled Yes. The method returns true only when ButtonPressed is 0,
        /// so No or any other result counts as false.
        /// </summary>
        private bool ShowYesNoDialog( string msgkey )
        {
            KioskMessageBox msgDlg = new KioskMessageBox();
            msgDlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
            msgDlg.MessageText = _mm.GetTextString(msgkey);
            msgDlg.LabelDatabaseKeys = "Common.Yes,Common.No";
            msgDlg.ButtonDatabaseKeys = "Dialog.Button.OK,Dialog.Button.Cancel";

            msgDlg.ShowDialog();
            int retval = msgDlg.ButtonPressed;
            msgDlg.Dispose();
            msgDlg = null;

            return retval == 0;
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lockStatus = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.LockStatusLable = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.reasonField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.reasonLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lockDurationField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.smoothScroll = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.SuspendLayout();
            // 
            // lockStatus
            // 
            this.lockStatus.DatabaseKey = "FormSetupCMS.LockStatus";
            this.lockStatus.Font = new System.Drawing.Font("Arial", 10F);
            this.lockStatus.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Data_Light_Small;
            this.lockStatus.ForeColor = System.Drawing.Color.White;
            this.lockStatus.IdentifierForControl = null;
            this.lockStatus.Location = new System.Drawing.Point(763, 123);
            this.lockStatus.Name = "lockStatus";
            this.lockStatus.Size = new System.Drawing.Size(347, 70);
            this.lockStatus.StaticContentControl = true;
            this.lockStatus.TabIndex = 31;
            this.lockStatus.Text = "transparentLabel1";
            this.lockStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lockStatus.TextAlignLocked = false;
            this.lockStatus.TextColorKey = null;
            this.lockStatus.TextDatabaseKey = "FormSetupCMS.LockStatus";
            this.lockStatus.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Data_Light_Small;
            this.lockStatus.TextMargin = 0;
            this.lockStatus.TextOpacity = ((System.Byte)(255));
            this.lockStatus.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lockStatus.TextUseParentText = true;
            this.lockStatus.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // LockStatusLable
            // 
            this.LockStatusLable.DatabaseKey = "FormSetupCMS.LockStatusLabel";
            this.LockStatusLable.Font = new System.Drawing.Font("Arial", 10F);
            this.LockStatusLable.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Data_Light_Small;
            this.LockStatusLable.ForeColor = System.Drawing.Color.White;
            this.LockStatusLable.IdentifierForControl = null;
            this.LockStatusLable.Location = new System.Drawing.Point(311, 123);
            this.LockStatusLable.Name = "LockStatusLable";
            this.LockStatusLable.Size = new System.Drawing.Size(430, 70);
            this.LockStatusLable.StaticContentControl = true;
            this.LockStatusLable.TabIndex = 33;
            this.LockStatusLable.Text = "transparentLabel1";
            this.LockStatusLable.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.LockStatusLable.TextAlignLocked = false;
            this.LockStatusLable.TextColorKey = null;
            this.LockStatusLable.TextDatabaseKey = "FormSetupCMS.LockStatusLabel";
            this.LockStatusLable.TextFontCategory = TextCategory.Data_Light_Small;
            this.LockStatusLable.TextMargin = 0;
            this.LockStatusLable.TextOpacity = ((System.Byte)(255));
            this.LockStatusLable.TextTrimming = System.Drawing.StringTrimming.Word;
            this.LockStatusLable.TextUseParentText = true;
            this.LockStatusLable.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // reasonField
            // 
            this.reasonField.CaretBackgroundColor = System.Drawing.Color.White;
            this.reasonField.CaretColor = System.Drawing.Color.Black;
            this.reasonField.CaretHeight = 20;
            this.reasonField.CaretPosition = 0;
            this.reasonField.CaretWidth = 2;
            this.reasonField.DatabaseKey = "Pricing.FieldMedNotSelected";
            this.reasonField.ForeColor = System.Drawing.Color.White;
            this.reasonField.Location = new System.Drawing.Point(314, 300);
            this.reasonField.Name = "reasonField";
            this.reasonField.Size = new System.Drawing.Size(651, 43);
            this.reasonField.SpaceWidth = 6;
            this.reasonField.TabIndex = 30;
            this.reasonField.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.reasonField.TextAlignLocked = true;
            this.reasonField.TextColorKey = null;
            this.reasonField.TextDatabaseKey = null;
            this.reasonField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Data_Light_Small;
            this.reasonField.TextMargin = 5;
            this.reasonField.TextOpacity = ((System.Byte)(255));
            this.reasonField.TextTrimming = System.Drawing.StringTrimming.Word;
            this.reasonField.TextUseParentText = true;
            // 
            // reasonLabel
            // 
            this.reasonLabel.DatabaseKey = "FormSetupCMS.reasonLabel";
            this.reasonLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.reasonLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Data_Light_Small;
            this.reasonLabel.ForeColor = System.Drawing.Color.White;
            this.reasonLabel.IdentifierForControl = null;
            this.reasonLabel.Location = new System.Drawing.Point(314, 257);
            this.reasonLabel.Name = "reasonLabel";
            this.reasonLabel.Size = new System.Drawing.Size(624, 40);
            this.reasonLabel.StaticContentControl = true;
            this.reasonLabel.TabIndex = 34;
            this.reasonLabel.Text = "transparentLabel1";
            this.reasonLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.reasonLabel.TextAlignLocked = false;
            this.reasonLabel.TextColorKey = null;
            this.reasonLabel.TextDatabaseKey = "FormSetupCMS.reasonLabel";
            this.reasonLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Data_Light_Small;
            this.reasonLabel.TextMargin = 0;
            this.reasonLabel.TextOpacity = ((System.Byte)(255));
            this.reasonLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.reasonLabel.TextUseParentText = true;
            this.reasonLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lockDurationField
            // 
            this.lockDurationField.CaretBackgroundColor = System.Drawing.Color.White;
            this.lockDurationField.CaretColor = System.Drawing.Color.Black;
            this.lockDurationField.CaretHeight = 20;
            this.lockDurationField.CaretPosition = 0;
            this.lockDurationField.CaretWidth = 2;
            this.lockDurationField.DatabaseKey = "Pricing.FieldMedNotSelected";
            this.lockDurationField.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lockDurationField.ForeColor = System.Drawing.Color.White;
            this.lockDurationField.Location = new System.Drawing.Point(314, 447);
            this.lockDurationField.Name = "lockDurationField";
            this.lockDurationField.Size = new System.Drawing.Size(651, 100);
            this.lockDurationField.SpaceWidth = 6;
            this.lockDurationField.TabIndex = 30;
            this.lockDurationField.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lockDurationField.TextAlignLocked = true;
            this.lockDurationField.TextColorKey = null;
            this.lockDurationField.TextDatabaseKey = null;
            this.lockDurationField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Data_Light_Small;
            this.lockDurationField.TextMargin = 5;
            this.lockDurationField.TextOpacity = ((System.Byte)(255));
            this.lockDurationField.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lockDurationField.TextUseParentText = true;
            // 
            // smoothScroll
            // 
            this.smoothScroll.AllowDeselection = false;
            this.smoothScroll.AllowScrollWrap = false;
            this.smoothScroll.AllowSlideScrolling = false;
            this.smoothScroll.BackgroundImageKey = "FormSelectContactXL.ScrollerBackground";
            this.smoothScroll.BorderAroundScrollList = 1;
            this.smoothScroll.BorderBetweenControls = 10;
            this.smoothScroll.BorderBetweenRows = 5;
            this.smoothScroll.BorderSize = 1;
            this.smoothScroll.DownButtonImageKey = "Common.ScrollArrowDown";
            this.smoothScroll.EnhanceSlideScrollingControl = 0;
            this.smoothScroll.HideScrollBar = false;
            this.smoothScroll.HorizontalBuffer = 10;
            this.smoothScroll.ImageKeyBackground = "FormSelectContactXL.ScrollerBackground";
            this.smoothScroll.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            this.smoothScroll.ImageKeyDownButton = "Common.ScrollArrowDown";
            this.smoothScroll.ImageKeyScrollBar = "FormSelectInputsByGroup.VerticalScrollBar2";
            this.smoothScroll.ImageKeyScrollKnob = "FormBorderComposition.VertTrackKnob";
            this.smoothScroll.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.smoothScroll.ImageKeyUpButton = "Common.ScrollArrowUp";
            this.smoothScroll.LeftMargin = 0;
            this.smoothScroll.Location = new System.Drawing.Point(314, 300);
            this.smoothScroll.Name = "smoothScroll";
            this.smoothScroll.NumberOfSelectedRow = -1;
            this.smoothScroll.PauseLayoutRedrawing = false;
            this.smoothScroll.PauseUpdating = false;
            this.smoothScroll.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.RequiredOnMouseOver;
            this.smoothScroll.ScrollBarImageKey = "FormSelectInputsByGroup.VerticalScrollBar2";
            this.smoothScroll.ScrollingAmount = 1;
            this.smoothScroll.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.RequiredOnMouseOver;
            this.smoothScroll.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this.smoothScroll.ScrollingSpeed = 0;
            this.smoothScroll.ScrollingSteps = 5;
            this.smoothScroll.ScrollKnobImageKey = "FormBorderComposition.VertTrackKnob";
            this.smoothScroll.SelectedRow = -1;
            this.smoothScroll.SelectionAlwaysVisible = true;
            this.smoothScroll.ShowSelectedRow = false;
            this.smoothScroll.Size = new System.Drawing.Size(624, 653);
            this.smoothScroll.TabIndex = 36;
            this.smoothScroll.TopMargin = 0;
            this.smoothScroll.TopRowAlwaysSelected = false;
            this.smoothScroll.UpButtonImageKey = "Common.ScrollArrowUp";
            this.smoothScroll.UseDeselection = false;
            this.smoothScroll.UseDividers = false;
            this.smoothScroll.UseScrollWrap = false;
            this.smoothScroll.UseSelectedRow = false;
            this.smoothScroll.UseSelectionAlwaysVisible = true;
            this.smoothScroll.UseSlideScrolling = false;
            this.smoothScroll.UseSnapToGrid = true;
            this.smoothScroll.UseTopRowAlwaysSelected = false;
            this.smoothScroll.UseVerticalDivider = false;
            this.smoothScroll.VerticalBuffer = 5;
            this.smoothScroll.VerticalDividerImageKey = "FormOrderSettings.ScrollboxLine";
            // 
            // FormSetupCMSXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.smoothScroll);
            this.Controls.Add(this.reasonLabel);
            this.Controls.Add(this.reasonField);
            this.Controls.Add(this.lockDurationField);
            this.Controls.Add(this.LockStatusLable);
            this.Controls.Add(this.lockStatus);
            this.MessageText = "MessageText";
            this.Name = "FormSetupCMSXL";
            this.Text = "FormSetupCMS";
            this.Controls.SetChildIndex(this.lockStatus, 0);
            this.Controls.SetChildIndex(this.LockStatusLable, 0);
            this.Controls.SetChildIndex(this.lockDurationField, 0);
            this.Controls.SetChildIndex(this.reasonField, 0);
            this.Controls.SetChildIndex(this.reasonLabel, 0);
            this.Controls.SetChildIndex(this.smoothScroll, 0);
            this.ResumeLayout(false);

        }


        // IKioskActionSettings methods

        public bool ActionVisible
        {
            get
            {
                return true;
            }
        }


        /// <summary>
        /// IsLocked is read on every access, so the button offers Unlock while locked and Lock
        /// otherwise, matching the state KioskViewActivated displayed.
        /// </summary>
        public string ActionGraphicKey
        {
            get
            {
                if ( CMSLockAgentHelper.IsLocked )
                {
                    return "FormSetupCMS.UnlockBtn";
                }
                else
                {
                    return "FormSetupCMS.LockBtn";
                }
            }
        }



        public string ActionTextKey
        {
            get
            {
                if ( CMSLockAgentHelper.IsLocked )
                {
                    return "FormSetupCMS.UnlockBtnLabel";
                }
                else
                {
                    return "FormSetupCMS.LockBtnLabel";
                }
            }
        }
        ///<summary>
        /// User pressed on the action button (GoBack or Help or something else)
        ///</summary>
        public override void HandleAction()
        {
            // Locked path: without a chosen reason it only shows a prompt. With one it unlocks
            // using the reason key and the service flag, shows the relock message with the days
            // remaining, then runs the base action. Unlocked path: it warns about the reboot and,
            // on Yes, locks and reboots. The base action is not called on that path.
            if ( CMSLockAgentHelper.IsLocked )
            {
                if ( _reasonIndex == -1 )
                {
                    ShowOKDialog( "FormSetupCMS.PleaseSelectReason", null );
                    return;
                }

                CMSLockAgentHelper agent = new CMSLockAgentHelper();
                agent.UnLock( 0, _reasonList[_reasonIndex], _serviceUser );
                string daysRemaining = this.MyController.DaysRemaining;
                this.ShowOKDialog( "FormSetupCMS.RelockMsg", daysRemaining );
                base.HandleAction();
            }
            else
            {
                // Answering No or closing the dialog any other way leaves the lock state
                // unchanged.
                bool performAgentLockDir = ShowYesNoDialog( "FormSetupCMS.RebootWarning" );
                if ( performAgentLockDir )
                {
                    CMSLockAgentHelper agent = new CMSLockAgentHelper();
                    agent.Lock( 0 );
                    RebootSystem();
                }
            }
        }

        protected override bool PromptForVerify()
        {
            return false;
        }

        /// <summary>
        /// Closes every database connection through the config object before ShutDown is asked for
        /// a PM reboot, so none are left open when the system goes down.
        /// </summary>
        private void RebootSystem()
        {
            IEpxConfig ec = new EpxConfigClass();

            ((IEpxConfigGoByeBye)ec).CloseAllDatabaseConnectionsImmediately();
            ec = null;
            SystemManagementUtils.ShutDown( ShutDownOption.PMReboot );

        }
        #endregion
    }
}
