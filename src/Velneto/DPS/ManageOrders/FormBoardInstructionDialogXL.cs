/*
 * Shows a full-screen 1920x1080 kiosk dialog with a message label, an instructions label, an
 * optional looping video and OK/Cancel buttons; OK and Cancel set DialogResult and close the form.
 * Navigation calls are forwarded to the Controller only when it implements the matching kiosk
 * interface. PlayVideo hosts a WPF media element inside an ElementHost, StopVideo takes it off the
 * form when the view is removed, and Dispose releases it. When _QAMode is true, key/value
 * automation data is written as INI sections through WritePrivateProfileSection, and
 * ClearViewAutomationData deletes that file.
 */
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using FontStyle = System.Drawing.FontStyle;

namespace Velneto.DPS.ManageOrders
{
    /// <summary>
    /// Most interface members return fixed defaults and are virtual, so a derived dialog can change
    /// visibility, localization or navigation checks without touching the layout.
    /// </summary>
    public class FormBoardInstructionDialogXL : WindowsFormView, IKioskViewTransition, IKioskViewTransition3, IKioskVersionLabelSettings, IKioskActionHandler, IKioskPreviousHandler, ICoordinateLocalizerParent, ICoordinateLocalizer, IKioskQueueManagerButtonSettings, IKioskInitializeView, IKioskViewAutomationData
    {
        private ElementHost elementHost;
        private RpMediaElement mediaElement;
        /// <summary>
        /// Null until the first CacheViewAutomationData call resolves it; ClearViewAutomationData
        /// sets it back to null after deleting the file, so the next cache call resolves and
        /// prepares the path again.
        /// </summary>
        private string _viewAutomationDataFilePath;
        /// <summary>
        /// Gates both automation-data methods; while false they return at once without touching the
        /// file system.
        /// </summary>
        private bool _QAMode;
        private LoggingHelper _log = new LoggingHelper("FormBoardInstructionDialogXL");
        /// <summary>
        /// Starts empty, so LocalizeCoords applies coordinates unless this has been set to the
        /// current language.
        /// </summary>
        private string _coordsLang = String.Empty;
        private bool _viewBusy;
        private bool _debugMode;
        private IContainer components;
        private TextPictureBox loadPaperBackground;
        private TransparentLabel lblMessage;
        private TransparentLabel lblInstructions;
        private ImageButton btnCancel;
        private ImageButton btnOK;

        public FormBoardInstructionDialogXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
        }

        public FormBoardInstructionDialogXL()
        {
            InitializeComponent();
        }

        #region IKioskViewTransition members
        public void KioskViewActivated()
        {
        }

        #region IKioskViewTransition3 members
        /// <summary>
        /// Removing the view only detaches the video host from Controls; the host and its media
        /// element are disposed later in Dispose.
        /// </summary>
        void IKioskViewTransition3.KioskViewRemoved()
        {
            StopVideo();
        }

        #endregion
        #endregion

        #region IKioskVersionLabelSettings Members

        public bool VersionLabelVisible
        {
            get { return false; }
        }

        #endregion

        #region Navigation methods

        /// <summary>
        /// Does nothing when the Controller does not implement IKioskActionHandler.
        /// </summary>
        public virtual void HandleAction()
        {
            var controller = Controller as IKioskActionHandler;
            if (controller != null)
            {
                controller.HandleAction();
            }
        }

        /// <summary>
        /// VerifyPrevious runs first so a derived dialog can veto back navigation before the
        /// Controller sees it.
        /// </summary>
        public virtual void HandlePrevious()
        {
            if (!VerifyPrevious())
            {
                return;
            }

            var controller = Controller as IKioskPreviousHandler;
            if (controller != null)
            {
                controller.HandlePrevious();
            }
        }

        protected virtual bool VerifyPrevious()
        {
            return true;
        }
        #endregion

        #region ICoordinateLocalizer Members

        public String LocalizedCoordsLanguage
        {
            get
            {
                return _coordsLang;
            }
            set
            {
                _coordsLang = value;
            }
        }

        public String CoordinateLocalizationName
        {
            get
            {
                return Name;
            }
        }

        /// <summary>
        /// This method does not update LocalizedCoordsLanguage itself, so the early return depends
        /// on a caller setting it once coordinates have been applied.
        /// </summary>
        public virtual void LocalizeCoords()
        {
            if (LocalizedCoordsLanguage.Equals(Languages.Current))
                return;
            CoordHelper.LocalizeCoords(LocalizationID, "SimpleBackgroundPanel", loadPaperBackground);
        }

        /// <summary>
        /// Derived dialogs override this to read their coordinate set under another ID.
        /// </summary>
        protected virtual string LocalizationID
        {
            get { return "FormSimpleBaseXL"; }
        }
        #endregion

        #region IKioskQueueManagerButtonSettings Members

        public virtual bool QueueManagerButtonVisible
        {
            get { return false; }
        }

        public virtual bool QueueManagerButtonVisibleWhenIdle
        {
            get { return false; }
        }

        #endregion

        #region IKioskInitializeView Members

        public virtual ViewChange InitializeKioskFormView()
        {
            return ViewChange.Normal;
        }

        #endregion


        #region IKioskViewAutomationData Members

        /// <summary>
        /// Builds one INI section named by identifier from keys and values paired by index, then
        /// writes it in a single WritePrivateProfileSection call.
        /// </summary>
        public virtual void CacheViewAutomationData(string identifier, object[] keys, object[] values)
        {
            if (!_QAMode)
                return;

            // The check runs before any file work, so a length mismatch throws without creating
            // the directory.
            if (keys.Length != values.Length)
                throw new Exception("CacheViewAutomationData - Number of keys does not match the number of values");

            // don't open the ini file until we need to and then only once
            if (_viewAutomationDataFilePath == null)
            {

                // The path is looked up and its directory created only on the first call; later
                // calls reuse the stored path.
                _viewAutomationDataFilePath = PathAccessor.GetPath("automation-data");

                // see if we can create the file
                try
                {
                    // make sure it has a name
                    string file;
                    file = Path.GetFileName(_viewAutomationDataFilePath);
                    if (file == null || file.Length <= 0)
                    {
                        _log.LogErr("CacheViewAutomationData - path to the automation data file contains no file name, path = " + _viewAutomationDataFilePath);
                        return;
                    }

                    // make sure the directory exists
                    string directory;
                    directory = Path.GetDirectoryName(_viewAutomationDataFilePath);

                    if (!Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }
                }
                catch (Exception e)
                {
                    _log.LogErr("CacheViewAutomationData - Exception setting up automation file with path = " + _viewAutomationDataFilePath + ", exception message = " + e.ToString());
                    return;
                }
            }

            // For keys {"a","b"} and values {1,2} the loop yields "a=1\0b=2\0", and the final NUL
            // makes "a=1\0b=2\0\0", the double-NUL list the API expects. The section starts null;
            // concatenation treats null as empty, so zero keys produce "\0".
            bool result = false;
            try
            {
                string line;
                string section = null;
                for (int i = 0; i < keys.Length; i++)
                {
                    line = keys[i].ToString();
                    line += "=";
                    line += values[i].ToString();
                    // don't forget the trailing NUL
                    line += "\x0000";
                    section += line;
                }
                // don't forget the required trailing NUL
                section += "\x0000";

                // call to the kernel function
                result = WritePrivateProfileSection(identifier, section, _viewAutomationDataFilePath);
            }
            catch (Exception e)
            {
                result = false;
                _log.LogErr("CacheViewAutomationData - Exception calling WritePrivateProfileSection API, message = " + e.ToString());
            }

            // A false result from the API or from the catch above ends in the error log below;
            // nothing is thrown to the caller.
            if (result)
            {
                _log.LogInfo("CacheViewAutomationData - Wrote automation data for identifier = " + identifier + " to file with name = " + _viewAutomationDataFilePath);
                return;
            }

            _log.LogErr("CacheViewAutomationData - result from WritePrivateProfileSection call indicates a failure to write automation data for identifier = " + identifier + " to file with name = " + _viewAutomationDataFilePath);
        }

        /// <summary>
        /// If File.Delete throws, the path is left set, so a later cache call keeps writing to the
        /// same file.
        /// </summary>
        public virtual void ClearViewAutomationData()
        {
            if (!_QAMode)
                return;

            // a path with no name indicates we didn't open the file
            if (_viewAutomationDataFilePath != null)
            {
                try
                {
                    if (File.Exists(_viewAutomationDataFilePath))
                    {
                        File.Delete(_viewAutomationDataFilePath);
                    }
                    _viewAutomationDataFilePath = null;
                }
                catch (Exception ex)
                {
                    _log.LogErr("ClearViewAutomationData - Exception deleting the automation file with path = " + _viewAutomationDataFilePath + ", exception message = " + ex.ToString());
                }
            }
        }

        #endregion

        #region Basic view BL methods

        /// <summary>
        /// Only stored and returned here; no code in this class reads it.
        /// </summary>
        public bool ViewBusy
        {
            get
            {
                return _viewBusy;
            }
            set
            {
                _viewBusy = value;
            }
        }

        /// <summary>
        /// The Win32 call replaces every key in the named section with the given list and returns
        /// false on failure.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern bool WritePrivateProfileSection(
            string lpAppName, // pointer to section name 
            string lpString, // pointer to string to add 
            string lpFileName // pointer to initialization filename 
            );
        #endregion

        /// <summary>
        /// Passes straight through to the label, so setting it before the form shows decides which
        /// message text is displayed.
        /// </summary>
        public string MessageDatabaseKey
        {
            get { return lblMessage.DatabaseKey; }
            set { lblMessage.DatabaseKey = value; }
        }

        public string InstructionsDatabaseKey
        {
            get { return lblInstructions.DatabaseKey; }
            set { lblInstructions.DatabaseKey = value; }
        }

        /// <summary>
        /// Null or empty makes PlayVideo return without creating any video controls.
        /// </summary>
        public string VideoDatabaseKey { get; set; }

        public string CancelTextDatabaseKey
        {
            get { return btnCancel.TextDatabaseKey; }
            set { btnCancel.TextDatabaseKey = value; }
        }

        /// <summary>
        /// Each call creates a new 380x380 media element and host at (560,364), to the left of the
        /// instructions label at (980,364). BringToFront lifts it above the full-screen background.
        /// Any exception is logged and the dialog stays open without video.
        /// </summary>
        public void PlayVideo()
        {
            if (string.IsNullOrEmpty(VideoDatabaseKey))
                return;

            try
            {
                mediaElement = new RpMediaElement();
                mediaElement.Width = 380;
                mediaElement.Height = 380;
                mediaElement.FileName = MediaSupport.Instance.GetMultiMedia(VideoDatabaseKey);
                elementHost = new ElementHost();
                elementHost.Size = new Size(380, 380);
                elementHost.Location = new Point(560, 364);
                elementHost.Child = mediaElement;

                Controls.Add(elementHost);
                elementHost.BringToFront();

                _log.LogInfo("Displaying video {0} with message key {1}.", mediaElement.FileName, MessageDatabaseKey);
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while trying to play the animation. {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Removes the host from the form without disposing it; disposal happens in
        /// DisposeElementHost.
        /// </summary>
        public void StopVideo()
        {
            Controls.Remove(elementHost);
        }

        #region control events
        #region buttons
        /// <summary>
        /// Setting DialogResult before Close lets a caller of ShowDialog tell OK from Cancel.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }
        #endregion
        #endregion

        /// <summary>
        /// Binds a delegate to the host's method named "childFrameworkElement_SizeChanged" so it
        /// can be detached from the child's SizeChanged event, then clears Child and disposes the
        /// host. Errors are logged, not rethrown, so Dispose always reaches base.Dispose.
        /// </summary>
        private void DisposeElementHost()
        {
            try
            {
                if (elementHost != null)
                {
                    var childFrameworkElement = elementHost.Child as FrameworkElement;
                    if (childFrameworkElement != null)
                    {
                        childFrameworkElement.SizeChanged -= (SizeChangedEventHandler)Delegate.CreateDelegate(typeof(SizeChangedEventHandler), elementHost, "childFrameworkElement_SizeChanged");
                    }
                    elementHost.Child = null;
                    elementHost.Dispose();
                    elementHost.Parent = null;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Error disposing ElementHost and associated controls: " + ex.Message);
            }
        }


        /// <summary>
        /// Designer components go first, then the video host; the media element reference is
        /// dropped because the host owned it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                DisposeElementHost();

                mediaElement = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each control gets a fixed position on a 1920x1080 canvas. The SetChildIndex calls move
        /// each control to index 0 in turn, so the last one moved is in front: btnCancel, then
        /// btnOK, lblMessage, lblInstructions, and loadPaperBackground at the back. Both buttons
        /// and labels take their text from database keys rather than Text.
        /// </summary>
        private void InitializeComponent()
        {
            loadPaperBackground = new TextPictureBox();
            lblMessage = new TransparentLabel();
            lblInstructions = new TransparentLabel();
            btnCancel = new ImageButton();
            btnOK = new ImageButton();
            ((ISupportInitialize)loadPaperBackground).BeginInit();
            SuspendLayout();
            loadPaperBackground.DatabaseKey = "FormSimpleNavDialog.imgBackground";
            loadPaperBackground.Location = new Point(0, 0);
            loadPaperBackground.Name = "loadPaperBackground";
            loadPaperBackground.Size = new Size(1920, 1080);
            loadPaperBackground.TabIndex = 28;
            loadPaperBackground.TabStop = false;
            lblMessage.DatabaseKey = "";
            lblMessage.Font = new Font("Arial", 16F, FontStyle.Bold);
            lblMessage.FontCategory = TextCategory.HeaderPrimary;
            lblMessage.ForeColor = Color.White;
            lblMessage.IdentifierForControl = null;
            lblMessage.Location = new Point(609, 225);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new Size(700, 116);
            lblMessage.StaticContentControl = true;
            lblMessage.TabIndex = 377;
            lblMessage.Text = "label";
            lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            lblMessage.TextAlignLocked = false;
            lblMessage.TextColorKey = "Text.SimpleLabels";
            lblMessage.TextDatabaseKey = "";
            lblMessage.TextFontCategory = TextCategory.HeaderPrimary;
            lblMessage.TextMargin = 0;
            lblMessage.TextOpacity = 255;
            lblMessage.TextTrimming = StringTrimming.Word;
            lblMessage.TextUseParentText = true;
            lblMessage.Trimming = StringTrimming.Word;
            lblInstructions.DatabaseKey = "";
            lblInstructions.Font = new Font("Arial", 16F, FontStyle.Bold);
            lblInstructions.FontCategory = TextCategory.BodyPrimary;
            lblInstructions.ForeColor = Color.White;
            lblInstructions.IdentifierForControl = null;
            lblInstructions.Location = new Point(980, 364);
            lblInstructions.Name = "lblInstructions";
            lblInstructions.Size = new Size(320, 290);
            lblInstructions.StaticContentControl = true;
            lblInstructions.TabIndex = 33;
            lblInstructions.Text = "label";
            lblInstructions.TextAlign = ContentAlignment.MiddleLeft;
            lblInstructions.TextAlignLocked = false;
            lblInstructions.TextColorKey = "Text.SimpleLabels";
            lblInstructions.TextDatabaseKey = "";
            lblInstructions.TextFontCategory = TextCategory.BodyPrimary;
            lblInstructions.TextMargin = 0;
            lblInstructions.TextOpacity = 255;
            lblInstructions.TextTrimming = StringTrimming.Word;
            lblInstructions.TextUseParentText = true;
            lblInstructions.Trimming = StringTrimming.Word;
            btnCancel.BorderColor = Color.Red;
            btnCancel.BorderVisible = false;
            btnCancel.BorderWidth = 1;
            btnCancel.DatabaseKey = "SimpleDialog.Button.Secondary";
            btnCancel.FontCategory = TextCategory.ButtonText;
            btnCancel.Hilighted = false;
            btnCancel.IdentifierForControl = null;
            btnCancel.Location = new Point(671, 763);
            btnCancel.Name = "btnCancel";
            btnCancel.SecureLogging = false;
            btnCancel.Size = new Size(250, 70);
            btnCancel.StaticContentControl = true;
            btnCancel.TabIndex = 379;
            btnCancel.Text = "btnSecondary";
            btnCancel.TextAlignLocked = false;
            btnCancel.TextColorKey = "Text.BlueButton";
            btnCancel.TextDatabaseKey = "Common.Cancel";
            btnCancel.TextFontCategory = TextCategory.ButtonText;
            btnCancel.TextMargin = 0;
            btnCancel.TextOpacity = 255;
            btnCancel.TextTrimming = StringTrimming.Word;
            btnCancel.TextUseParentText = false;
            btnCancel.Trimming = StringTrimming.Word;
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;
            btnOK.BorderColor = Color.Red;
            btnOK.BorderVisible = false;
            btnOK.BorderWidth = 1;
            btnOK.DatabaseKey = "SimpleDialog.Button.Primary";
            btnOK.FontCategory = TextCategory.ButtonText;
            btnOK.Hilighted = false;
            btnOK.IdentifierForControl = null;
            btnOK.Location = new Point(1000, 763);
            btnOK.Name = "btnOK";
            btnOK.SecureLogging = false;
            btnOK.Size = new Size(250, 70);
            btnOK.StaticContentControl = true;
            btnOK.TabIndex = 380;
            btnOK.Text = null;
            btnOK.TextAlignLocked = false;
            btnOK.TextColorKey = "TextInput.Forecolor";
            btnOK.TextDatabaseKey = "Common.OK";
            btnOK.TextFontCategory = TextCategory.ButtonText;
            btnOK.TextMargin = 0;
            btnOK.TextOpacity = 255;
            btnOK.TextTrimming = StringTrimming.Word;
            btnOK.TextUseParentText = false;
            btnOK.Trimming = StringTrimming.Word;
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += btnOK_Click;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1920, 1080);
            ControlBox = false;
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            Controls.Add(lblInstructions);
            Controls.Add(lblMessage);
            Controls.Add(loadPaperBackground);
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormBoardInstructionDialogXL";
            ShowIcon = false;
            Text = "FormBoardInstructionDialogXL";
            Controls.SetChildIndex(loadPaperBackground, 0);
            Controls.SetChildIndex(lblInstructions, 0);
            Controls.SetChildIndex(lblMessage, 0);
            Controls.SetChildIndex(btnOK, 0);
            Controls.SetChildIndex(btnCancel, 0);
            ((ISupportInitialize)loadPaperBackground).EndInit();
            ResumeLayout(false);
        }
    }
}
