/*
 * Shows a kiosk message dialog with a video and, optionally, ornament and cube counts. The
 * constructor takes the message text key from the navigator. The caller then calls SetText, which
 * builds a fresh ElementHost and RpMediaElement and picks the layout from the counts. After that,
 * PlayMovie resolves the media file and puts the host on the form. Clicking the OK label removes
 * the host and closes the dialog with DialogResult.OK, and Dispose later detaches and disposes the
 * host.
 */
using System;
using System.Windows.Controls;
using System.Windows.Forms;
using Velneto.DPS.AppObjects;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.DPS.ManageOrders
{
    public class FormCubeInstructionDialog : KioskFormBase, IKioskViewTransition, IKioskNavigationPanelSettings, IKioskVersionLabelSettings
    {
        #region Local Variables


        /// <summary>
        /// Replaced on each SetText call. PlayMovie adds it to Controls, the click handler removes
        /// it, and DisposeElementHost disposes it.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost elementHost;
        /// <summary>
        /// Becomes the host's child in PlayMovie. Its Width and Height are set in SetText to match
        /// the host size chosen there.
        /// </summary>
        private RpMediaElement mediaElement;

        #endregion Local Variables


        #region Windows Designer controls

        private System.ComponentModel.IContainer components;

        #endregion Windows Designer controls
        #region Declarations
        private TextPictureBox SimpleBackgroundPanel;
        private ImageBox imgIcon;

        private TransparentLabel lblMessage;
        private TransparentLabel btnCancel;

        private LoggingHelper _log = new LoggingHelper("FormCubeInstructionDialog");
        private ImageBox PaperType;
        private TransparentLabel ornamentLabel;
        private TransparentLabel topOfStack;
        private TransparentLabel numberOfOrnaments;
        private TransparentLabel cubeLabel;
        private TransparentLabel bottomOfStack;
        private TransparentLabel numberOfCubes;


        #endregion Declarations


        /// <summary>
        /// Media source passed to FlashVars.GetMultiMedia when PlayMovie resolves a database key to
        /// a file name.
        /// </summary>
        private IMediaSupport _mm = MediaSupport.Instance;


        #region retrieve/set label and static text

        public FormCubeInstructionDialog(ViewSettings viewSettings)
          : base(viewSettings)
        {
           
            InitializeComponent();

            // The message label's text key is read from the navigator's "MessageDatabaseKey"
            // attribute, with an empty string as the second argument.
            lblMessage.TextDatabaseKey = viewSettings.Navigator.GetAttribute("MessageDatabaseKey", "");
        }

        /// <summary>
        /// Without ViewSettings, lblMessage keeps the empty TextDatabaseKey set in
        /// InitializeComponent.
        /// </summary>
        public FormCubeInstructionDialog()
        {
            InitializeComponent();
        }

        #endregion retrieve/set label and static text

        /// <summary>
        /// Only logs. Playback is attached by PlayMovie, not here.
        /// </summary>
        public virtual void KioskViewActivated()
        {
            _log.LogInfo("start play of video in kisokViewActivated");
           
        }

        #region IKioksVersionLabelSettings Members
        public bool VersionLabelVisible
        {
            get { return false; }
        }

       
        #endregion IKioksVersionLabelSettings Members
        #region IKioskNavigationPanelSettings Members

        /// <summary>
        /// All navigation keys return null and both visibility flags return false, so no Previous
        /// or Start Over settings are supplied.
        /// </summary>
        string IKioskNavigationPanelSettings.PreviousTextKey
        {
            get { return null; }
        }

        string IKioskNavigationPanelSettings.PreviousBtnKey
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
        /// Empty override: it replaces the base timeout handling with no action.
        /// </summary>
        public override void HandleTimeout()
        {
        }

        #endregion IKioskNavigationPanelSettings Members

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            _log.LogInfo("Stopping flashplayer");
            // The video host is taken off the form before Close. Disposal of the host happens
            // separately in Dispose.
            this.Controls.Remove(elementHost);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Must run before PlayMovie, because it creates elementHost and mediaElement, which
        /// PlayMovie dereferences. If either count is zero (e.g. 3 ornaments, 0 cubes), a large
        /// 360x282 video at (311,258) is used and the count labels and PaperType are hidden.
        /// Otherwise a 231x232 video at (174,282) sits left of PaperType (x=434), and the counts
        /// show at about x=573.
        /// </summary>
        public void SetText(string text, int numOrnaments, int numCubes)
        {
            lblMessage.Text = text;
            if ((numOrnaments == 0) || (numCubes == 0))
            {
                elementHost = new System.Windows.Forms.Integration.ElementHost();
                elementHost.Size = new System.Drawing.Size(360, 282);
                elementHost.Location = new System.Drawing.Point(311, 258);
                mediaElement = new RpMediaElement();
                mediaElement.Height = 282;
                mediaElement.Width = 360;
                elementHost.Visible = true;
                // The new host has no parent yet, so PlayMovie calls BringToFront again after
                // adding it.
                elementHost.BringToFront();
                cubeLabel.Visible = false;
                ornamentLabel.Visible = false;
                topOfStack.Visible = false;
                bottomOfStack.Visible = false;
                numberOfCubes.Visible = false;
                numberOfOrnaments.Visible = false;
                PaperType.Visible = false;
                cubeLabel.SendToBack();
                ornamentLabel.SendToBack();
                topOfStack.SendToBack();
                bottomOfStack.SendToBack();
                numberOfCubes.SendToBack();
                numberOfOrnaments.SendToBack();
                PaperType.SendToBack();
            }
            else
            {
                elementHost = new System.Windows.Forms.Integration.ElementHost();
                elementHost.Size = new System.Drawing.Size(231, 232);
                elementHost.Location = new System.Drawing.Point(174, 282);
                elementHost.Visible = true;
                mediaElement = new RpMediaElement();
                mediaElement.Height = 232;
                mediaElement.Width = 231;
                elementHost.BringToFront();

                // Counts are shown as plain numbers, e.g. 4 becomes "4".
                numberOfOrnaments.Text = "" + numOrnaments;
                numberOfCubes.Text = "" + numCubes;
                cubeLabel.Visible = true;
                ornamentLabel.Visible = true;
                topOfStack.Visible = true;
                bottomOfStack.Visible = true;
                numberOfCubes.Visible = true;
                numberOfOrnaments.Visible = true;
                PaperType.Visible = true;
                cubeLabel.BringToFront();
                ornamentLabel.BringToFront();
                topOfStack.BringToFront();
                bottomOfStack.BringToFront();
                numberOfCubes.BringToFront();
                numberOfOrnaments.BringToFront();
                PaperType.BringToFront();
            }
        }

        /// <summary>
        /// Without a prior SetText call, mediaElement is null and this throws
        /// NullReferenceException.
        /// </summary>
        public void PlayMovie(string databaseKey)
        {
            mediaElement.FileName = FlashVars.GetMultiMedia(_mm, databaseKey);


            elementHost.Child = mediaElement;
            // Each call adds the current host. Calling SetText again creates a new host rather
            // than reusing this one.
            this.Controls.Add(elementHost);
            elementHost.BringToFront();
        }

        /// <summary>
        /// Disposes ElementHost and any hosted controls.
        /// </summary>
        private void DisposeElementHost()
        {
            try
            {
                //If ElementHost has been initialized, do cleanup.
                if (elementHost != null)
                {
                    // Only a FrameworkElement child gets its SizeChanged handler removed.
                    var childFrameworkElement = elementHost.Child as System.Windows.FrameworkElement;
                    if (childFrameworkElement != null)
                    {
                        // Builds a handler bound to the host's own
                        // childFrameworkElement_SizeChanged method by name. Delegates with the
                        // same target and method compare equal, so -= can remove that
                        // subscription. If no such method exists, CreateDelegate throws, and the
                        // catch below handles it.
                        var sizeChangedEvent = Delegate.CreateDelegate(typeof(System.Windows.SizeChangedEventHandler), elementHost, "childFrameworkElement_SizeChanged") as System.Windows.SizeChangedEventHandler;
                        childFrameworkElement.SizeChanged -= sizeChangedEvent;
                    }

                    // The child is cleared before Dispose so the WPF element is detached from the
                    // host first.
                    elementHost.Child = null;
                    elementHost.Dispose();
                    elementHost.Parent = null;
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so Dispose still reaches base.Dispose.
                _log.LogErr("Error disposing ElementHost and associated controls: " + ex.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Runs only on explicit disposal, after the designer components are released.
                DisposeElementHost();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCubeInstructionDialog));
            this.SimpleBackgroundPanel = new Velneto.RetailPlatform.Gui.WinForm.TextPictureBox();
            this.imgIcon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.lblMessage = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnCancel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.PaperType = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.ornamentLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.topOfStack = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.numberOfOrnaments = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.cubeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.bottomOfStack = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.numberOfCubes = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            ((System.ComponentModel.ISupportInitialize)(this.SimpleBackgroundPanel)).BeginInit();
            
            this.SuspendLayout();
            
            // 
            // SimpleBackgroundPanel
            // 
            this.SimpleBackgroundPanel.DatabaseKey = "FormSimpleNavDialog.imgBackground";
            this.SimpleBackgroundPanel.Location = new System.Drawing.Point(0, 0);
            this.SimpleBackgroundPanel.Name = "SimpleBackgroundPanel";
            this.SimpleBackgroundPanel.Size = new System.Drawing.Size(1024, 768);
            this.SimpleBackgroundPanel.TabIndex = 26;
            this.SimpleBackgroundPanel.TabStop = false;
            // 
            // imgIcon
            // 
            this.imgIcon.DatabaseKey = "FormSimpleNavDialog.iconInfo";
            this.imgIcon.IdentifierForControl = null;
            this.imgIcon.ImageFilePath = null;
            this.imgIcon.Location = new System.Drawing.Point(159, 156);
            this.imgIcon.Name = "imgIcon";
            this.imgIcon.Size = new System.Drawing.Size(60, 60);
            this.imgIcon.StaticContentControl = false;
            this.imgIcon.TabIndex = 31;
            // 
            // lblMessage
            // 
            this.lblMessage.DatabaseKey = "";
            this.lblMessage.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.lblMessage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header_Text;
            this.lblMessage.ForeColor = System.Drawing.Color.White;
            this.lblMessage.IdentifierForControl = null;
            this.lblMessage.Location = new System.Drawing.Point(213, 188);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(600, 72);
            this.lblMessage.StaticContentControl = true;
            this.lblMessage.TabIndex = 32;
            this.lblMessage.Text = "Message";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblMessage.TextAlignLocked = false;
            this.lblMessage.TextColorKey = "Text.SimpleLabels";
            this.lblMessage.TextDatabaseKey = "";
            this.lblMessage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header_Text;
            this.lblMessage.TextMargin = 0;
            this.lblMessage.TextOpacity = 255;
            this.lblMessage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblMessage.TextUseParentText = true;
            this.lblMessage.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnCancel
            // 
            this.btnCancel.DatabaseKey = "Common.OK";
            this.btnCancel.Font = new System.Drawing.Font("Arial", 10F);
            this.btnCancel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header_Text;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.IdentifierForControl = null;
            this.btnCancel.Location = new System.Drawing.Point(388, 543);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(250, 40);
            this.btnCancel.StaticContentControl = true;
            this.btnCancel.TabIndex = 370;
            this.btnCancel.Text = "label";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnCancel.TextAlignLocked = false;
            this.btnCancel.TextColorKey = "Text.BlueButton";
            this.btnCancel.TextDatabaseKey = "Common.OK";
            this.btnCancel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header_Text;
            this.btnCancel.TextMargin = 3;
            this.btnCancel.TextOpacity = 255;
            this.btnCancel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnCancel.TextUseParentText = true;
            this.btnCancel.Trimming = System.Drawing.StringTrimming.Word;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // PaperType
            // 
            this.PaperType.DatabaseKey = "FormCubeInstructions.PaperType";
            this.PaperType.IdentifierForControl = null;
            this.PaperType.ImageFilePath = null;
            this.PaperType.Location = new System.Drawing.Point(434, 282);
            this.PaperType.Name = "PaperType";
            this.PaperType.Size = new System.Drawing.Size(118, 232);
            this.PaperType.StaticContentControl = false;
            this.PaperType.TabIndex = 379;
            // 
            // ornamentLabel
            // 
            this.ornamentLabel.DatabaseKey = "2x2_OrnamentCube";
            this.ornamentLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.ornamentLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Content_Text_PaperSize;
            this.ornamentLabel.ForeColor = System.Drawing.Color.White;
            this.ornamentLabel.IdentifierForControl = null;
            this.ornamentLabel.Location = new System.Drawing.Point(575, 282);
            this.ornamentLabel.Name = "ornamentLabel";
            this.ornamentLabel.Size = new System.Drawing.Size(276, 36);
            this.ornamentLabel.StaticContentControl = true;
            this.ornamentLabel.TabIndex = 380;
            this.ornamentLabel.Text = "Message";
            this.ornamentLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ornamentLabel.TextAlignLocked = false;
            this.ornamentLabel.TextColorKey = "Text.SimpleLabels";
            this.ornamentLabel.TextDatabaseKey = "2x2_OrnamentCube";
            this.ornamentLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Content_Text_PaperSize;
            this.ornamentLabel.TextMargin = 0;
            this.ornamentLabel.TextOpacity = 255;
            this.ornamentLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ornamentLabel.TextUseParentText = true;
            this.ornamentLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // topOfStack
            // 
            this.topOfStack.DatabaseKey = "FormCubeInstructions.TopOfStack";
            this.topOfStack.Font = new System.Drawing.Font("Arial", 16F);
            this.topOfStack.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Text;
            this.topOfStack.ForeColor = System.Drawing.Color.White;
            this.topOfStack.IdentifierForControl = null;
            this.topOfStack.Location = new System.Drawing.Point(568, 318);
            this.topOfStack.Name = "topOfStack";
            this.topOfStack.Size = new System.Drawing.Size(283, 24);
            this.topOfStack.StaticContentControl = true;
            this.topOfStack.TabIndex = 381;
            this.topOfStack.Text = "Message";
            this.topOfStack.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.topOfStack.TextAlignLocked = false;
            this.topOfStack.TextColorKey = "Text.SimpleLabels";
            this.topOfStack.TextDatabaseKey = "FormCubeInstructions.TopOfStack";
            this.topOfStack.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Text;
            this.topOfStack.TextMargin = 0;
            this.topOfStack.TextOpacity = 255;
            this.topOfStack.TextTrimming = System.Drawing.StringTrimming.Word;
            this.topOfStack.TextUseParentText = true;
            this.topOfStack.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // numberOfOrnaments
            // 
            this.numberOfOrnaments.DatabaseKey = "";
            this.numberOfOrnaments.Font = new System.Drawing.Font("Arial", 16F);
            this.numberOfOrnaments.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Content_Text_OrderTotals;
            this.numberOfOrnaments.ForeColor = System.Drawing.Color.White;
            this.numberOfOrnaments.IdentifierForControl = null;
            this.numberOfOrnaments.Location = new System.Drawing.Point(573, 342);
            this.numberOfOrnaments.Name = "numberOfOrnaments";
            this.numberOfOrnaments.Size = new System.Drawing.Size(278, 29);
            this.numberOfOrnaments.StaticContentControl = true;
            this.numberOfOrnaments.TabIndex = 382;
            this.numberOfOrnaments.Text = "Message";
            this.numberOfOrnaments.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.numberOfOrnaments.TextAlignLocked = false;
            this.numberOfOrnaments.TextColorKey = "Text.SimpleLabels";
            this.numberOfOrnaments.TextDatabaseKey = "";
            this.numberOfOrnaments.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Content_Text_OrderTotals;
            this.numberOfOrnaments.TextMargin = 0;
            this.numberOfOrnaments.TextOpacity = 255;
            this.numberOfOrnaments.TextTrimming = System.Drawing.StringTrimming.Word;
            this.numberOfOrnaments.TextUseParentText = true;
            this.numberOfOrnaments.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // cubeLabel
            // 
            this.cubeLabel.DatabaseKey = "3x3_DeskCube";
            this.cubeLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.cubeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Content_Text_PaperSize;
            this.cubeLabel.ForeColor = System.Drawing.Color.White;
            this.cubeLabel.IdentifierForControl = null;
            this.cubeLabel.Location = new System.Drawing.Point(573, 406);
            this.cubeLabel.Name = "cubeLabel";
            this.cubeLabel.Size = new System.Drawing.Size(278, 27);
            this.cubeLabel.StaticContentControl = true;
            this.cubeLabel.TabIndex = 385;
            this.cubeLabel.Text = "Message";
            this.cubeLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cubeLabel.TextAlignLocked = false;
            this.cubeLabel.TextColorKey = "Text.SimpleLabels";
            this.cubeLabel.TextDatabaseKey = "3x3_DeskCube";
            this.cubeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Content_Text_PaperSize;
            this.cubeLabel.TextMargin = 0;
            this.cubeLabel.TextOpacity = 255;
            this.cubeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.cubeLabel.TextUseParentText = true;
            this.cubeLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // bottomOfStack
            // 
            this.bottomOfStack.DatabaseKey = "FormCubeInstructions.BottomOfStack";
            this.bottomOfStack.Font = new System.Drawing.Font("Arial", 16F);
            this.bottomOfStack.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Text;
            this.bottomOfStack.ForeColor = System.Drawing.Color.White;
            this.bottomOfStack.IdentifierForControl = null;
            this.bottomOfStack.Location = new System.Drawing.Point(573, 433);
            this.bottomOfStack.Name = "bottomOfStack";
            this.bottomOfStack.Size = new System.Drawing.Size(278, 19);
            this.bottomOfStack.StaticContentControl = true;
            this.bottomOfStack.TabIndex = 386;
            this.bottomOfStack.Text = "Message";
            this.bottomOfStack.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.bottomOfStack.TextAlignLocked = false;
            this.bottomOfStack.TextColorKey = "Text.SimpleLabels";
            this.bottomOfStack.TextDatabaseKey = "FormCubeInstructions.BottomOfStack";
            this.bottomOfStack.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_Text;
            this.bottomOfStack.TextMargin = 0;
            this.bottomOfStack.TextOpacity = 255;
            this.bottomOfStack.TextTrimming = System.Drawing.StringTrimming.Word;
            this.bottomOfStack.TextUseParentText = true;
            this.bottomOfStack.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // numberOfCubes
            // 
            this.numberOfCubes.DatabaseKey = "";
            this.numberOfCubes.Font = new System.Drawing.Font("Arial", 16F);
            this.numberOfCubes.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Content_Text_OrderTotals;
            this.numberOfCubes.ForeColor = System.Drawing.SystemColors.Window;
            this.numberOfCubes.IdentifierForControl = null;
            this.numberOfCubes.Location = new System.Drawing.Point(575, 452);
            this.numberOfCubes.Name = "numberOfCubes";
            this.numberOfCubes.Size = new System.Drawing.Size(278, 33);
            this.numberOfCubes.StaticContentControl = true;
            this.numberOfCubes.TabIndex = 387;
            this.numberOfCubes.Text = "Message";
            this.numberOfCubes.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.numberOfCubes.TextAlignLocked = false;
            this.numberOfCubes.TextColorKey = "Text.SimpleLabels";
            this.numberOfCubes.TextDatabaseKey = "";
            this.numberOfCubes.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Content_Text_OrderTotals;
            this.numberOfCubes.TextMargin = 0;
            this.numberOfCubes.TextOpacity = 255;
            this.numberOfCubes.TextTrimming = System.Drawing.StringTrimming.Word;
            this.numberOfCubes.TextUseParentText = true;
            this.numberOfCubes.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormCubeInstructionDialog
            // 
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.ControlBox = false;
            this.Controls.Add(this.numberOfCubes);
            this.Controls.Add(this.bottomOfStack);
            this.Controls.Add(this.cubeLabel);
            this.Controls.Add(this.numberOfOrnaments);
            this.Controls.Add(this.topOfStack);
            this.Controls.Add(this.ornamentLabel);
            this.Controls.Add(this.PaperType);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.imgIcon);
            this.Controls.Add(this.SimpleBackgroundPanel);
            this.MessageVisible = false;
            this.Name = "FormCubeInstructionDialog";
            this.Text = "FormCubeInstructionDialog";
            this.Controls.SetChildIndex(this.SimpleBackgroundPanel, 0);
            this.Controls.SetChildIndex(this.imgIcon, 0);
            this.Controls.SetChildIndex(this.lblMessage, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.PaperType, 0);
            this.Controls.SetChildIndex(this.ornamentLabel, 0);
            this.Controls.SetChildIndex(this.topOfStack, 0);
            this.Controls.SetChildIndex(this.numberOfOrnaments, 0);
            this.Controls.SetChildIndex(this.cubeLabel, 0);
            this.Controls.SetChildIndex(this.bottomOfStack, 0);
            this.Controls.SetChildIndex(this.numberOfCubes, 0);
            ((System.ComponentModel.ISupportInitialize)(this.SimpleBackgroundPanel)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
