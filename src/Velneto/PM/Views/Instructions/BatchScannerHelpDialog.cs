/*
 * A kiosk dialog that plays a help animation and hands control back to its controller when the
 * done image button is clicked. The constructor builds the controls first, then reads the
 * "VideoKey" navigator attribute, resolves it to a movie through the shared flash-vars helper,
 * sets the scale mode, applies flash variables and starts playback. A click on okButton calls
 * Continue on MyController. In debug mode with no controller attached, that is a DummyController
 * whose Continue does nothing. Dispose stops and detaches the animation before the base class
 * disposes the form.
 */
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Velneto.PM.Views.Instructions
{
    public class BatchScannerHelpDialog : KioskFormBase, IKioskActionSettings, IKioskViewTransition, IKioskQueueManagerButtonSettings
    {
        private IMediaSupport _mm = MediaSupport.Instance;
        private LoggingHelper _logger;
        private ImageButton okButton;
        private BorderPanel dlgBkgnd;
        private AxShockwaveFlashObjects.AxShockwaveFlash animationViewer;
        private TransparentLabel doneButton;
        private TransparentLabel transparentLabel1;

        public BatchScannerHelpDialog(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            _logger = new LoggingHelper("BatchScannerHelpDialog");

            base.MessageText = "";
            ButtonPlatformVisible = false;

            // A missing VideoKey attribute gives an empty key, which is passed to GetMultiMedia as
            // is.
            string key = viewSettings.Navigator.GetAttribute("VideoKey", "");
            animationViewer.Movie = AppObjects.FlashVars.GetMultiMedia(_mm, key);
            animationViewer.ScaleMode = 2;
            // Flash variables are applied after Movie and ScaleMode are set and before Play is
            // called.
            AppObjects.FlashVars.SetFlashVars(animationViewer);
            animationViewer.Play(); ; 
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // The viewer is stopped, cleared, hidden and removed from Controls before it is
            // disposed. The field is then set to null, so a second Dispose call skips this block.
            if (disposing && animationViewer != null)
            {
                animationViewer.Stop();
                animationViewer.Movie = "";
                animationViewer.Visible = false;
                this.Controls.Remove(animationViewer);
                animationViewer.Dispose();
                animationViewer = null;
            }

            if (disposing)
            {
                // Detaches the Click handler that InitializeComponent attached.
                okButton.Click -= new System.EventHandler(okButton_Click);
            }

            base.Dispose(disposing);
        }

        #endregion
        #region Controller 

        private IController MyController
        {
            get
            {
                // A DummyController is returned only when no controller is attached and DebugMode
                // is on. It is created once and reused through _dummy. Otherwise the base
                // controller is cast with as, which yields null when it does not implement
                // IController.
                if (base.Controller == null && base.DebugMode)
                {
                    if (_dummy == null)
                        _dummy = new DummyController(null);

                    return _dummy;
                }

                return base.Controller as IController;
            }
        }
        /// <summary>
        /// Created on first use by MyController in debug mode, then reused.
        /// </summary>
        private DummyController _dummy;

        #endregion

        #region IKioskActionSettings Members

        /// <summary>
        /// Reports no action: it is not visible and has empty graphic and text keys.
        /// </summary>
        public bool ActionVisible
        {
            get { return false; }
        }

        public string ActionGraphicKey
        {
            get { return ""; }
        }

        public string ActionTextKey
        {
            get { return ""; }
        }

        #endregion
        #region IKioskViewTransition Members

        /// <summary>
        /// ResumeLayout() with no argument carries out any pending layout, so each activation
        /// forces a layout pass.
        /// </summary>
        public void KioskViewActivated()
        {
            this.SuspendLayout();
            this.ResumeLayout();
        }

        #endregion
        #region Button Visibility

        /// <summary>
        /// Both the Previous and Start Over navigation buttons report not visible.
        /// </summary>
        public override bool PreviousVisible
        {
            get { return false; }
        }

        public override bool StartOverVisible
        {
            get { return false; }
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BatchScannerHelpDialog));
            this.okButton = new ImageButton();
            this.doneButton = new TransparentLabel();
            this.dlgBkgnd = new BorderPanel();
            this.animationViewer = new AxShockwaveFlashObjects.AxShockwaveFlash();
            this.transparentLabel1 = new TransparentLabel();
            ((System.ComponentModel.ISupportInitialize)(this.animationViewer)).BeginInit();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.DatabaseKey = "Common.SmallDone";
            this.okButton.FontCategory = TextCategory.Button;
            this.okButton.Hilighted = false;
            this.okButton.Location = new System.Drawing.Point(120, 320);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(77, 77);
            this.okButton.TabIndex = 71;
            this.okButton.TextAlignLocked = false;
            this.okButton.TextColorKey = null;
            this.okButton.TextDatabaseKey = null;
            this.okButton.TextFontCategory = TextCategory.Button;
            this.okButton.TextMargin = 0;
            this.okButton.TextOpacity = ((byte)(255));
            this.okButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.okButton.TextUseParentText = false;
            this.okButton.Trimming = System.Drawing.StringTrimming.Word;
            this.okButton.Text = "okButton";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // doneButton
            // 
            this.doneButton.DatabaseKey = "Common.OK";
            this.doneButton.Font = new System.Drawing.Font("Arial", 10F);
            this.doneButton.FontCategory = TextCategory.Dialog;
            this.doneButton.ForeColor = System.Drawing.Color.White;
            this.doneButton.Location = new System.Drawing.Point(112, 392);
            this.doneButton.Name = "doneButton";
            this.doneButton.Size = new System.Drawing.Size(80, 30);
            this.doneButton.TabIndex = 72;
            this.doneButton.Text = "doneButton";
            this.doneButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.doneButton.TextAlignLocked = false;
            this.doneButton.TextColorKey = null;
            this.doneButton.TextDatabaseKey = "Common.OK";
            this.doneButton.TextFontCategory = TextCategory.Dialog;
            this.doneButton.TextMargin = 0;
            this.doneButton.TextOpacity = ((byte)(255));
            this.doneButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.doneButton.TextUseParentText = true;
            this.doneButton.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // dlgBkgnd
            // 
            this.dlgBkgnd.DatabaseKey = "Dialog.Background.Alert";
            this.dlgBkgnd.Location = new System.Drawing.Point(72, 56);
            this.dlgBkgnd.Name = "dlgBkgnd";
            this.dlgBkgnd.Size = new System.Drawing.Size(880, 656);
            this.dlgBkgnd.TabIndex = 7;
            // 
            // animationViewer
            // 
            this.animationViewer.Enabled = true;
            this.animationViewer.Location = new System.Drawing.Point(222, 139);
            this.animationViewer.Name = "animationViewer";
            this.animationViewer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("animationViewer.OcxState")));
            this.animationViewer.Size = new System.Drawing.Size(598, 539);
            this.animationViewer.TabIndex = 73;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "BatchScannerHelpDialog.Message";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel1.FontCategory = TextCategory.Dialog;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.Location = new System.Drawing.Point(187, 88);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(727, 39);
            this.transparentLabel1.TabIndex = 74;
            this.transparentLabel1.Text = "transparentLabel1";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "BatchScannerHelpDialog.Message";
            this.transparentLabel1.TextFontCategory = TextCategory.Dialog;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = ((byte)(255));
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // BatchScannerHelpDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.animationViewer);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.doneButton);
            this.Controls.Add(this.dlgBkgnd);
            this.Name = "BatchScannerHelpDialog";
            this.ShowInTaskbar = false;
            this.Text = "BatchScannerHelpDialog";
            this.Controls.SetChildIndex(this.dlgBkgnd, 0);
            this.Controls.SetChildIndex(this.doneButton, 0);
            this.Controls.SetChildIndex(this.okButton, 0);
            this.Controls.SetChildIndex(this.animationViewer, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.animationViewer)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The single call the dialog makes on its controller, when the done button is clicked.
        /// </summary>
        public interface IController
        {
            void Continue();
        }

        public class DummyController : KioskFormController, IController
        {
            public DummyController(Navigator navigator)
                : base(navigator)
            { }

            public void Continue()
            { }
        }

        /// <summary>
        /// Goes through MyController, so a debug run with no controller still gets a
        /// DummyController here.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            MyController.Continue();
        }
    }
}
