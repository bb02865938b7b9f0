/*
 * A full-screen 1920x1080 kiosk dialog that shows a message over a background image, can play a
 * video, and offers OK and Cancel buttons that set DialogResult and close the form. Navigation
 * requests from HandleAction and HandlePrevious are passed on to the Controller, but only when it
 * implements the matching interface. PlayVideo wraps a WPF media element in an ElementHost placed
 * over the background. When the view is removed, StopVideo detaches that host, and Dispose later
 * releases it. Automation data is written as INI sections through a Win32 call, only while _QAMode
 * is true.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.WPF;
using MediaSupport = Velneto.RetailPlatform.Media.MediaSupport;
using System.IO;
using System.Runtime.InteropServices;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace Velneto.DPS.ManageOrders
{
    /// <summary>
    /// Summary description for FormLoadPaperDialog.
    /// </summary>
    public class FormLoadPaperDialogXL : WindowsFormView, IKioskViewTransition, IKioskViewTransition3, IKioskVersionLabelSettings, IKioskActionHandler, IKioskPreviousHandler, ICoordinateLocalizerParent, ICoordinateLocalizer, IKioskQueueManagerButtonSettings, IKioskInitializeView, IKioskViewAutomationData
    {
        /// <summary>
        /// Created by PlayVideo to embed the WPF media element among the WinForms controls; it
        /// stays null until PlayVideo succeeds in creating one.
        /// </summary>
        private ElementHost elementHost;
        private RpMediaElement mediaElement;

        /// <summary>
        /// The automation INI path, resolved lazily; null means the next CacheViewAutomationData
        /// call resolves it again, and ClearViewAutomationData does nothing while it is null.
        /// </summary>
        private string _viewAutomationDataFilePath;
        /// <summary>
        /// Gates both automation-data methods; while false they return at once without touching the
        /// file system.
        /// </summary>
        private bool _QAMode = false;
        LoggingHelper _log = new LoggingHelper("FormLoadPaperDialog");
        /// <summary>
        /// Set through LocalizedCoordsLanguage; LocalizeCoords compares it with the current
        /// language and skips work when they match. It starts as an empty string.
        /// </summary>
        private string _coordsLang = "";

        private System.ComponentModel.IContainer components;
        private Velneto.RetailPlatform.Gui.WinForm.TextPictureBox loadPaperBackground;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblMessage;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnCancel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnOK;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="viewSettings"></param>
        public FormLoadPaperDialogXL(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Parameterless constructor; unlike the overload above, it calls the base constructor
        /// without ViewSettings.
        /// </summary>
        public FormLoadPaperDialogXL()
        {
            InitializeComponent();
        }

        #region IKioskViewTransition implementation
        public void KioskViewActivated()
        {
        }

        /// <summary>
        /// Explicit implementation, so it is reached only through IKioskViewTransition3; the video
        /// host is taken off the form here, but disposing it is left to Dispose.
        /// </summary>
        void IKioskViewTransition3.KioskViewRemoved()
        {
            StopVideo();

        }
        #endregion

        #region IKioskVersionLabelSettings implementation
        public bool VersionLabelVisible
        {
            get { return false; }
        }

        #endregion

        #region IKioskActionHandler
        public virtual void HandleAction()
        {
            // The Controller need not implement IKioskActionHandler; when it doesn't, the action
            // is dropped.
            IKioskActionHandler actionController = Controller as IKioskActionHandler;
            if (actionController != null)
            {
                actionController.HandleAction();
            }
        }
        #endregion

        #region IKioskPreviousHandler
        public virtual void HandlePrevious()
        {
            // Subclasses override VerifyPrevious to veto going back; the base version returns
            // true, so the request is forwarded.
            if(!VerifyPrevious())
                return;            
            
            IKioskPreviousHandler previousController = Controller as IKioskPreviousHandler;
            if (previousController != null)
            {
                previousController.HandlePrevious();
            }
        }

        protected virtual bool VerifyPrevious()
        {
            return true;
        }        
        #endregion

        #region ICoordinateLocalizerParent Members

        public string LocalizedCoordsLanguage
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

        #endregion

        #region ICoordinateLocalizer Members

        public string CoordinateLocalizationName
        {
            // Uses the form's Name, which InitializeComponent sets to "FormLoadPaperDialogXL",
            // rather than LocalizationID.
            get { return Name; }
        }

        public virtual void LocalizeCoords()
        {
            if (LocalizedCoordsLanguage.Equals(Velneto.RetailPlatform.Media.Languages.Current))//no need to readjust coords if locale has not changed
                return;
            // Applies the coordinates stored under LocalizationID for the element
            // "SimpleBackgroundPanel" to the background picture box.
            CoordHelper.LocalizeCoords(LocalizationID, "SimpleBackgroundPanel", loadPaperBackground);
        }

        /// <summary>
        /// Subclasses can override this to read coordinates from a different layout entry.
        /// </summary>
        protected virtual string LocalizationID
        {
            get { return "FormSimpleBaseXL"; }
        }

        #endregion

        #region IKioskQueueManagerButtonSettings implementation
        public virtual bool QueueManagerButtonVisible
        {
            get { return false; }
        }

        public virtual bool QueueManagerButtonVisibleWhenIdle
        {
            get { return false; }
        }
        #endregion
        #region IKioskInitializeView
        /// <summary>
        /// Subclasses may override this to request a different ViewChange when the view
        /// initializes.
        /// </summary>
        public virtual ViewChange InitializeKioskFormView()
        {
            return ViewChange.None;
        }
        #endregion

        #region Cacheable parameters
        public virtual void CacheViewAutomationData(string identifier, object[] keys, object[] values)
        {
            if (!_QAMode)
                return;

            // Keys and values are paired by index, so a length mismatch throws before any path is
            // resolved or anything is written.
            if (keys.Length != values.Length)
            {
                throw new Exception("CacheViewAutomationData - Number of keys does not match the number of values");
            }

            //get path to the automation data cache file
            if (_viewAutomationDataFilePath == null)
            {
                // The field is assigned before the checks below, so if one of them returns early
                // the path stays cached and later calls skip this whole setup block.
                _viewAutomationDataFilePath = PathAccessor.GetPath("automation-data");
                try
                {
                    // Determine if the path is actually to a file - it is possible this might not be the case!
                    string filename = Path.GetFileName(_viewAutomationDataFilePath);
                    if (filename == null || filename.Length <= 0)
                    {
                        _log.LogErr("CacheViewAutomationData - path to the automation data file contains no file name, path = " + _viewAutomationDataFilePath);
                        return;
                    }
                    // If the directory doesn't exist, create it
                    string dir = Path.GetDirectoryName(_viewAutomationDataFilePath);
                    if (!Directory.Exists(dir))
                        Directory.CreateDirectory(dir);
                }
                catch (Exception e)
                {
                    _log.LogErr("CacheViewAutomationData - Exception setting up automation file with path = " + _viewAutomationDataFilePath + ", exception message = " + e.ToString());
                    return;
                }
            }

            // Call the API to add a section to the automation ini file
            bool success = false;
            try
            {
                string str;
                string pString = null;
                // Builds the double-null-terminated buffer WritePrivateProfileSection expects:
                // each "key=value" ends in \0 and a final \0 closes the list. Example: keys
                // {"A","B"} with values {1,2} give "A=1\0B=2\0\0"; empty arrays give just "\0".
                // pString starts null, which concatenation treats as empty. A null key or value
                // throws inside this try, so it is logged as a failure.
                for (int i = 0; i < keys.Length; i++)
                {
                    str = keys[i].ToString();
                    str += "=";
                    str += values[i].ToString();
                    str += "\0";
                    pString += str;
                }
                pString += "\0";
                // The identifier becomes the INI section name; a false return is only logged
                // below, never thrown.
                success = WritePrivateProfileSection(identifier,
                                                       pString,
                                                       _viewAutomationDataFilePath);
            }
            catch (Exception e)
            {
                success = false;
                _log.LogErr("CacheViewAutomationData - Exception calling WritePrivateProfileSection API, message = " + e.ToString());
            }

            if (success)
                _log.LogInfo("CacheViewAutomationData - Wrote automation data for identifier = " + identifier + " to file with name = " + _viewAutomationDataFilePath);
            else
                _log.LogErr("CacheViewAutomationData - result from WritePrivateProfileSection call indicates a failure to write automation data for identifier = " + identifier + " to file with name = " + _viewAutomationDataFilePath);

        }

        public virtual void ClearViewAutomationData()
        {
            if (!_QAMode)
                return;

            // There is nothing to delete until CacheViewAutomationData has resolved a path since
            // the last clear.
            if (_viewAutomationDataFilePath == null)
                return;

            try
            {
                // If the automation file exists, delete it
                if (File.Exists(_viewAutomationDataFilePath))
                    File.Delete(_viewAutomationDataFilePath);

                // Reset the file path so this data will not be over-written
                _viewAutomationDataFilePath = null;
            }
            catch (Exception e)
            {
                // If deletion throws, the path is not reset, so later cache calls keep writing to
                // it and the next clear tries again.
                _log.LogErr("ClearViewAutomationData - Exception deleting the automation file with path = " + _viewAutomationDataFilePath + ", exception message = " + e.ToString());
            }
        }
        /// <summary>
        /// P/Invoke into kernel32; with no CharSet given, the strings are marshalled as ANSI.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern bool WritePrivateProfileSection(string lpAppName, string lpString, string lpFileName);

        #endregion
        #region IKioskViewAutomationData implementation
        private bool _viewBusy;
        /// <summary>
        /// A plain flag exposed for automation; nothing in this class sets it.
        /// </summary>
        public bool ViewBusy
        {
            get { return _viewBusy; }
            set { _viewBusy = value; }
        }
        #endregion

        #region Handle OK or Cancel buttons in this instance since dialog is logged by the button itself not the dialog
        private void btnOK_Click(object sender, EventArgs e)
        {
            // DialogResult is set before Close so a caller using ShowDialog can tell which button
            // was pressed.
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion

        #region Video

        private bool _debugMode = false;

        /// <summary>
        /// Passes straight through to the label's DatabaseKey, so the label shows whatever text
        /// that key resolves to.
        /// </summary>
        public string MessageDatabaseKey
        {
            get { return lblMessage.DatabaseKey; }
            set { lblMessage.DatabaseKey = value; }
        }

        public string VideoDatabaseKey
        {
            get;
            set;
        }

        public string CancelTextDatabaseKey
        {
            get { return btnCancel.TextDatabaseKey; }
            set { btnCancel.TextDatabaseKey = value; }
        }

        public void PlayVideo()
        {
            // Without a video key nothing is created, and elementHost keeps whatever value it
            // already had.
            if (String.IsNullOrEmpty(VideoDatabaseKey))
                return;

            try
            {
                // The element is sized 570x380 to match its host; its file name comes from the
                // media lookup for VideoDatabaseKey.
                mediaElement = new RpMediaElement();
                mediaElement.Width = 570;
                mediaElement.Height = 380;
                mediaElement.FileName = MediaSupport.Instance.GetMultiMedia(VideoDatabaseKey);

                // Create an ElementHost to contain the video content in a Windows Form and add it to the form.
                elementHost = new ElementHost();
                elementHost.Size = new System.Drawing.Size(570, 380);
                // The host spans y 364 to 744 (364+380), between the message label, which ends at
                // y 361, and the buttons, which start at y 763.
                elementHost.Location = new System.Drawing.Point(675, 364);
                elementHost.Child = mediaElement;

                this.Controls.Add(elementHost);
                // Controls added later sit lower in z-order, so without BringToFront the new host
                // would sit under the full-screen background.
                elementHost.BringToFront();


                _log.LogInfo("Displaying video {0} with message key {1}.", mediaElement.FileName, MessageDatabaseKey);
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the dialog still works without its video.
                _log.LogErr("Exception occurred while trying to play the animation. {0}", ex.ToString());
            }
        }

        public void StopVideo()
        {
            // This only detaches the host; elementHost still references it, so DisposeElementHost
            // can release it later.
            Controls.Remove(elementHost);
        }

        private void DisposeElementHost()
        {
            //WPF and WinForm memory management are not 100% compatable.
            //this the cleanest way to cleanly get rid of the objects
            try
            {
                if (elementHost != null)
                {
                    System.Windows.FrameworkElement fe = elementHost.Child as System.Windows.FrameworkElement;
                    if (fe != null)
                    {
                        // Builds a delegate, by method name, to the host's own
                        // childFrameworkElement_SizeChanged handler so it can be unsubscribed from
                        // the child's SizeChanged event. If no such method exists, CreateDelegate
                        // throws and the catch below logs it.
                        System.Delegate d = System.Delegate.CreateDelegate(typeof(System.Windows.SizeChangedEventHandler), elementHost, "childFrameworkElement_SizeChanged");
                        fe.SizeChanged -= (System.Windows.SizeChangedEventHandler)d;
                    }
                    // The WPF child is detached before the host is disposed, and the parent is
                    // cleared afterwards.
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
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed members are released only on an explicit Dispose; the finalizer path goes
            // straight to the base class.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                DisposeElementHost();
                // Dropping the reference leaves the media element reachable only from wherever
                // else holds it.
                mediaElement = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.loadPaperBackground = new Velneto.RetailPlatform.Gui.WinForm.TextPictureBox();
            this.lblMessage = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnCancel = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnOK = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            ((System.ComponentModel.ISupportInitialize)(this.loadPaperBackground)).BeginInit();
            this.SuspendLayout();
            // 
            // loadPaperBackground
            // 
            this.loadPaperBackground.DatabaseKey = "FormSimpleNavDialog.imgBackground";
            this.loadPaperBackground.Location = new System.Drawing.Point(0, 0);
            this.loadPaperBackground.Name = "loadPaperBackground";
            this.loadPaperBackground.Size = new System.Drawing.Size(1920, 1080);
            this.loadPaperBackground.TabIndex = 28;
            this.loadPaperBackground.TabStop = false;
            // 
            // lblMessage
            // 
            this.lblMessage.DatabaseKey = "";
            this.lblMessage.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.lblMessage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Dynamic_Text_Paragraph;
            this.lblMessage.ForeColor = System.Drawing.Color.White;
            this.lblMessage.IdentifierForControl = null;
            this.lblMessage.Location = new System.Drawing.Point(609, 245);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(700, 116);
            this.lblMessage.StaticContentControl = true;
            this.lblMessage.TabIndex = 377;
            this.lblMessage.Text = "label";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMessage.TextAlignLocked = false;
            this.lblMessage.TextColorKey = "Text.SimpleLabels";
            this.lblMessage.TextDatabaseKey = "";
            this.lblMessage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Dynamic_Text_Paragraph;
            this.lblMessage.TextMargin = 0;
            this.lblMessage.TextOpacity = 255;
            this.lblMessage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblMessage.TextUseParentText = true;
            this.lblMessage.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnCancel
            // 
            this.btnCancel.BorderColor = System.Drawing.Color.Red;
            this.btnCancel.BorderVisible = false;
            this.btnCancel.BorderWidth = 1;
            this.btnCancel.DatabaseKey = "SimpleDialog.Button.Secondary";
            this.btnCancel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Dynamic_Text_Short_Label;
            this.btnCancel.Hilighted = false;
            this.btnCancel.IdentifierForControl = null;
            this.btnCancel.Location = new System.Drawing.Point(671, 763);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.SecureLogging = false;
            this.btnCancel.Size = new System.Drawing.Size(250, 70);
            this.btnCancel.StaticContentControl = true;
            this.btnCancel.TabIndex = 379;
            this.btnCancel.Text = "btnSecondary";
            this.btnCancel.TextAlignLocked = false;
            this.btnCancel.TextColorKey = "Text.BlueButton";
            this.btnCancel.TextDatabaseKey = "Common.Cancel";
            this.btnCancel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Dynamic_Text_Short_Label;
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
            this.btnOK.BorderColor = System.Drawing.Color.Red;
            this.btnOK.BorderVisible = false;
            this.btnOK.BorderWidth = 1;
            this.btnOK.DatabaseKey = "SimpleDialog.Button.Primary";
            this.btnOK.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Dynamic_Text_Short_Label;
            this.btnOK.Hilighted = false;
            this.btnOK.IdentifierForControl = null;
            this.btnOK.Location = new System.Drawing.Point(1000, 763);
            this.btnOK.Name = "btnOK";
            this.btnOK.SecureLogging = false;
            this.btnOK.Size = new System.Drawing.Size(250, 70);
            this.btnOK.StaticContentControl = true;
            this.btnOK.TabIndex = 380;
            this.btnOK.Text = null;
            this.btnOK.TextAlignLocked = false;
            this.btnOK.TextColorKey = "TextInput.Forecolor";
            this.btnOK.TextDatabaseKey = "Common.OK";
            this.btnOK.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Dynamic_Text_Short_Label;
            this.btnOK.TextMargin = 0;
            this.btnOK.TextOpacity = 255;
            this.btnOK.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnOK.TextUseParentText = false;
            this.btnOK.Trimming = System.Drawing.StringTrimming.Word;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // FormLoadPaperDialogXL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.ControlBox = false;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.loadPaperBackground);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLoadPaperDialogXL";
            this.ShowIcon = false;
            this.Text = "FormLoadPaperDialogXL";
            ((System.ComponentModel.ISupportInitialize)(this.loadPaperBackground)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
