/*
 * Shows a kiosk dialog with a message label, an instructions label, OK and Cancel buttons and,
 * when a video key is set, a looping-free WPF video player hosted in a WinForms ElementHost.
 * Callers set the database-key properties, show the form and may call PlayVideo; OK and Cancel set
 * DialogResult and close the form. StopVideo removes and disposes the host, and runs when the
 * kiosk removes this view. The navigation and version-label settings hide the previous, start-over
 * and version elements.
 */
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using Velneto.RetailPlatform.Logging;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.DPS.ManageOrders
{
    public class FormBoardInstructionDialog : KioskFormBase, IKioskViewTransition, IKioskViewTransition3, IKioskNavigationPanelSettings, IKioskVersionLabelSettings
    {
        /// <summary>
        /// Used by PlayVideo and DisposeElementHost to record what was shown and any exception they
        /// catch and swallow.
        /// </summary>
        private LoggingHelper _log = new LoggingHelper("FormBoardInstructionDialog");

        /// <summary>
        /// Stays null until PlayVideo builds the host, so StopVideo does nothing if no video was
        /// started.
        /// </summary>
        private ElementHost elementHost;
        private RpMediaElement mediaElement;
        private IContainer components = null;
        private TextPictureBox loadPaperBackground;
        private TransparentLabel lblMessage;
        private TransparentLabel lblInstructions;
        private ImageButton btnCancel;
        private ImageButton btnOK;

        public FormBoardInstructionDialog(ViewSettings viewSettings) : base(viewSettings)
        {
            this.InitializeComponent();
        }

        public FormBoardInstructionDialog()
        {
            this.InitializeComponent();
        }

        #region Implementation of IKioskViewTransition and 3

        public void KioskViewActivated()
        {
        }

        /// <summary>
        /// Takes the video host off the form and disposes it when the kiosk drops this view.
        /// </summary>
        void IKioskViewTransition3.KioskViewRemoved()
        {
            StopVideo();
        }

        /// <summary>
        /// This and the explicit navigation-panel members return false or null, so the version
        /// label and the previous and start-over buttons stay hidden.
        /// </summary>
        public bool VersionLabelVisible
        {
            get { return false; }
        }
        string IKioskNavigationPanelSettings.PreviousBtnKey
        {
            get { return null; }
        }

        string IKioskNavigationPanelSettings.PreviousTextKey
        {
            get { return null; }
        }

        bool IKioskNavigationPanelSettings.PreviousVisible
        {
            get { return false; }
        }

        string IKioskNavigationPanelSettings.StartOverBtnKey
        {
            get { return null; }
        }

        string IKioskNavigationPanelSettings.StartOverTextKey
        {
            get { return null; }
        }

        bool IKioskNavigationPanelSettings.StartOverVisible
        {
            get { return false; }
        }

        /// <summary>
        /// The empty override does not call the base implementation, so a timeout triggers no
        /// action from this form.
        /// </summary>
        public override void HandleTimeout()
        {
        }            
        #endregion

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
        /// Plain storage read only by PlayVideo; it must be set before PlayVideo is called.
        /// </summary>
        public string VideoDatabaseKey { get; set; }

        public string CancelTextDatabaseKey
        {
            get { return btnCancel.TextDatabaseKey; }
            set { btnCancel.TextDatabaseKey = value; }
        }

        public void PlayVideo()
        {
            // A null or empty key means no video, and no host is created.
            if (string.IsNullOrEmpty(VideoDatabaseKey))
            {
                return;
            }

            try
            {
                mediaElement = new RpMediaElement();
                mediaElement.Width = 290;
                mediaElement.Height = 290;
                // The media support lookup turns the key into the file to play.
                mediaElement.FileName = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetMultiMedia(VideoDatabaseKey);

                //now create an ElementHost to hold it
                elementHost = new ElementHost();
                elementHost.Size = new Size(290, 290);
                // A 290x290 host at (172,246) sits on the same row as the 290x290 instructions
                // label at (562,246), to its left.
                elementHost.Location = new Point(172, 246);
                elementHost.Child = mediaElement;
                this.Controls.Add(elementHost);
                // Added after the designer controls, so it is raised above the full-screen
                // background picture box.
                elementHost.BringToFront();

                _log.LogInfo("Displaying video {0} with message key {1}.", mediaElement.FileName, this.MessageDatabaseKey);
            }
            catch (Exception ex)
            {
                // A failure is logged and swallowed, leaving the dialog usable without the video.
                _log.LogErr("Exception occurred while trying to play the animation. {0}", ex.ToString());
            }
        }

        public void StopVideo()
        {
            if (elementHost != null)
            {
                // Detached from the form first, so the form no longer holds a reference to a
                // control that is about to be disposed.
                this.Controls.Remove(elementHost);
                this.DisposeElementHost();
                mediaElement = null;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        #region utility methods

        private void DisposeElementHost()
        {
            try
            {
                if (this.elementHost != null)
                {
                    System.Windows.FrameworkElement frameworkElement = this.elementHost.Child as System.Windows.FrameworkElement;
                    if (frameworkElement != null)
                    {
                        // Builds a delegate bound to the host's handler named
                        // childFrameworkElement_SizeChanged and unsubscribes it from the child's
                        // SizeChanged. If that handler name does not exist, CreateDelegate throws
                        // and the catch below logs the error.
                        var descriptor = (System.Windows.SizeChangedEventHandler)Delegate.CreateDelegate(typeof(System.Windows.SizeChangedEventHandler), this.elementHost, "childFrameworkElement_SizeChanged");
                        frameworkElement.SizeChanged -= descriptor;
                    }

                    // The child is cleared before Dispose, so disposing the host does not act on
                    // the media element.
                    this.elementHost.Child = null;
                    this.elementHost.Dispose();
                    this.elementHost.Parent = null;
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Error disposing ElementHost and associated controls: " + ex.Message);
            }
        }

		#endregion

        #region Component Designer generated code
        /// <summary>
        /// Dispose of all resources.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Each SetChildIndex(…, 0) moves that control to the front, so the final front-to-back
        /// order is Cancel, OK, message, instructions, background.
        /// </summary>
        private void InitializeComponent()
        {
            this.loadPaperBackground = new Velneto.RetailPlatform.Gui.WinForm.TextPictureBox();
            this.lblMessage = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblInstructions = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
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
            this.loadPaperBackground.Size = new System.Drawing.Size(1024, 768);
            this.loadPaperBackground.TabIndex = 27;
            this.loadPaperBackground.TabStop = false;
            // 
            // lblMessage
            // 
            this.lblMessage.DatabaseKey = "";
            this.lblMessage.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.lblMessage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Modal;
            this.lblMessage.ForeColor = System.Drawing.Color.White;
            this.lblMessage.IdentifierForControl = null;
            this.lblMessage.Location = new System.Drawing.Point(213, 160);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(600, 65);
            this.lblMessage.StaticContentControl = true;
            this.lblMessage.TabIndex = 33;
            this.lblMessage.Text = "label";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMessage.TextAlignLocked = false;
            this.lblMessage.TextColorKey = "Text.SimpleLabels";
            this.lblMessage.TextDatabaseKey = "";
            this.lblMessage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Modal;
            this.lblMessage.TextMargin = 0;
            this.lblMessage.TextOpacity = 255;
            this.lblMessage.TextTrimming = StringTrimming.Word;
            this.lblMessage.TextUseParentText = true;
            this.lblMessage.Trimming = StringTrimming.Word;
            // 
            // lblInstructions
            // 
            this.lblInstructions.DatabaseKey = "";
            this.lblInstructions.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.lblInstructions.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Modal;
            this.lblInstructions.ForeColor = System.Drawing.Color.White;
            this.lblInstructions.IdentifierForControl = null;
            this.lblInstructions.Location = new System.Drawing.Point(562, 246);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(290, 290);
            this.lblInstructions.StaticContentControl = true;
            this.lblInstructions.TabIndex = 33;
            this.lblInstructions.Text = "label";
            this.lblInstructions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblInstructions.TextAlignLocked = false;
            this.lblInstructions.TextColorKey = "Text.SimpleLabels";
            this.lblInstructions.TextDatabaseKey = "";
            this.lblInstructions.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Modal;
            this.lblInstructions.TextMargin = 0;
            this.lblInstructions.TextOpacity = 255;
            this.lblInstructions.TextTrimming = StringTrimming.Word;
            this.lblInstructions.TextUseParentText = true;
            this.lblInstructions.Trimming = StringTrimming.Word;
            // 
            // btnCancel
            // 
            this.btnCancel.BorderColor = System.Drawing.Color.Red;
            this.btnCancel.BorderVisible = false;
            this.btnCancel.BorderWidth = 1;
            this.btnCancel.DatabaseKey = "SimpleDialog.Button.Secondary";
            this.btnCancel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Modal;
            this.btnCancel.Hilighted = false;
            this.btnCancel.IdentifierForControl = null;
            this.btnCancel.Location = new System.Drawing.Point(314, 543);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.SecureLogging = false;
            this.btnCancel.Size = new System.Drawing.Size(180, 50);
            this.btnCancel.StaticContentControl = true;
            this.btnCancel.TabIndex = 372;
            this.btnCancel.Text = null;
            this.btnCancel.TextAlignLocked = false;
            this.btnCancel.TextColorKey = "Text.SimpleAlertsBlue";
            this.btnCancel.TextDatabaseKey = "Common.Cancel";
            this.btnCancel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Modal;
            this.btnCancel.TextMargin = 0;
            this.btnCancel.TextOpacity = 255;
            this.btnCancel.TextTrimming = StringTrimming.Word;
            this.btnCancel.TextUseParentText = false;
            this.btnCancel.Trimming = StringTrimming.Word;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.BorderColor = System.Drawing.Color.Red;
            this.btnOK.BorderVisible = false;
            this.btnOK.BorderWidth = 1;
            this.btnOK.DatabaseKey = "SimpleDialog.Button.Primary";
            this.btnOK.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Modal;
            this.btnOK.Hilighted = false;
            this.btnOK.IdentifierForControl = null;
            this.btnOK.Location = new System.Drawing.Point(530, 543);
            this.btnOK.Name = "btnOK";
            this.btnOK.SecureLogging = false;
            this.btnOK.Size = new System.Drawing.Size(180, 50);
            this.btnOK.StaticContentControl = true;
            this.btnOK.TabIndex = 373;
            this.btnOK.Text = null;
            this.btnOK.TextAlignLocked = false;
            this.btnOK.TextColorKey = "Text.White";
            this.btnOK.TextDatabaseKey = "Common.OK";
            this.btnOK.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Modal;
            this.btnOK.TextMargin = 0;
            this.btnOK.TextOpacity = 255;
            this.btnOK.TextTrimming = StringTrimming.Word;
            this.btnOK.TextUseParentText = false;
            this.btnOK.Trimming = StringTrimming.Word;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // FormBoardInstructionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.loadPaperBackground);
            this.Name = "FormBoardInstructionDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormBoardInstructionDialog";
            this.Controls.SetChildIndex(this.loadPaperBackground, 0);
            this.Controls.SetChildIndex(this.lblInstructions, 0);
            this.Controls.SetChildIndex(this.lblMessage, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.loadPaperBackground)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
