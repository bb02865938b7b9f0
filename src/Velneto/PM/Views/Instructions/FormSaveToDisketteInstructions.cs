/*
 * Shows a kiosk wizard step with a Flash movie and audio telling the customer how to save to a
 * floppy disk. KioskViewActivated replaces the placeholder message with localized text, plays the
 * audio, then loads and plays the movie. Action, Start Over and Previous each stop the movie
 * before the base class acts. The action button graphic and the visibility of Previous come from
 * the controller, cast to SaveToDisketteInstructionsController.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.PM.Views.Instructions
{	
	/// <summary>
	/// Wizard step to save an image to a Floppy Disk.
	/// </summary>
	public class FormSaveToDisketteInstructions : KioskFormBase, IKioskActionSettings, IKioskViewTransition
	{
		private System.ComponentModel.Container components = null;
        private AxShockwaveFlashObjects.AxShockwaveFlash flashViewer;

        private Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;

		public FormSaveToDisketteInstructions()
		{
			InitializeComponent();
            // This placeholder text is overwritten with the WTD_INSTRUCTION string when the view
            // is activated.
            base.MessageText = "Save to Disk Instructions ";
		}

		public FormSaveToDisketteInstructions(ViewSettings viewSettings)
			: this()
		{}

         protected override void Dispose( bool disposing )
         {
             if( disposing && (components != null) )
             {
                 components.Dispose();
             }
             base.Dispose( disposing );
         }
         /// <summary>
         /// The Flash control's ActiveX state is loaded from the form's resources under
         /// flashViewer.OcxState.
         /// </summary>
         private void InitializeComponent()
         {
             System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormSaveToDisketteInstructions));
             this.flashViewer = new AxShockwaveFlashObjects.AxShockwaveFlash();
             ((System.ComponentModel.ISupportInitialize)(this.flashViewer)).BeginInit();
             this.SuspendLayout();
             // 
             // flashViewer
             // 
             this.flashViewer.Enabled = true;
             this.flashViewer.Location = new System.Drawing.Point(26, 116);
             this.flashViewer.Name = "flashViewer";
             this.flashViewer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("flashViewer.OcxState")));
             this.flashViewer.Size = new System.Drawing.Size(705, 633);
             this.flashViewer.TabIndex = 4;
             // 
             // FormSaveToDisketteInstructions
             // 
             this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
             this.ClientSize = new System.Drawing.Size(1024, 768);
             this.Controls.Add(this.flashViewer);
             this.Name = "FormSaveToDisketteInstructions";
             this.Text = "FormSaveToDisketteInstructions";
             this.Controls.SetChildIndex(this.flashViewer, 0);
             ((System.ComponentModel.ISupportInitialize)(this.flashViewer)).EndInit();
             this.ResumeLayout(false);

         }

        #region IKioskActionSettings Members

        /// <summary>
        /// The action button is always shown, labeled with the ICE_START text key and using the
        /// controller's graphic.
        /// </summary>
        public bool ActionVisible
        {
            get { return true; }
        }

        public string ActionGraphicKey
        {
            get { return MyController.ActionButtonGraphicsKey; }
        }

        public string ActionTextKey
        {
            get
            {
                return "ICE_START";
            }
        }

        #endregion

        /// <summary>
        /// Playback is stopped before the base handles the action, so the movie does not keep
        /// playing once the screen changes.
        /// </summary>
        public override void HandleAction()
        {
            if (null != flashViewer)
            {
                flashViewer.StopPlay();
            }
            base.HandleAction();
        }

        #region IKioskViewTransition Members

        public void KioskViewActivated()
        {
            base.MessageText = _mm.GetTextString("WTD_INSTRUCTION");
            _mm.PlayAudio(_mm.GetMultiMedia("AUDIO_SAVE2DISK_INSTRUCTIONS"), false);
            // Movie, audio and message are all resolved through the media lookup by key.
            flashViewer.Movie = _mm.GetMultiMedia("VIDEO_INSERTDISK_SLIM_FLASH");
            flashViewer.ScaleMode = 2; // exact fit
            flashViewer.Play();
        }

        public override bool HandleStartOver()
        {
            if (null != flashViewer)
            {
                flashViewer.StopPlay();
            }

            return base.HandleStartOver();
        }

        #endregion

        public override void HandlePrevious()
        {
            if (null != flashViewer)
            {
                flashViewer.StopPlay();
            }

            base.HandlePrevious();
        }

        public override bool PreviousVisible
        {
            get
            {
                return MyController.IsPreviousOptionEnabled;
            }
        }

        /// <summary>
        /// A direct cast throws InvalidCastException if the controller is of another type, so
        /// ActionGraphicKey and PreviousVisible need the matching controller.
        /// </summary>
        private SaveToDisketteInstructionsController MyController
        {
            get { return (SaveToDisketteInstructionsController)this.Controller; }
        }
    }
}
