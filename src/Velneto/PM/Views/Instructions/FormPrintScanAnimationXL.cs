/*
 * Shows a print-scan instruction animation in a Flash player, framed by a background image and an
 * outline image. The constructor builds the controls, then picks a movie key from the detected
 * scanner model and a drawer user-mode setting, and loads and plays that movie. Dispose stops and
 * releases the player before the base cleanup.
 */
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.Instructions
{
	/// <summary>
	/// Summary description for FormPrintScanAnimation.
	/// </summary>
	public class FormPrintScanAnimationXL : KioskUserControlBase
    {
        private ImageBox imagePlatform;
        private ImageBox imageAnimationBG;
        private AxShockwaveFlashObjects.AxShockwaveFlash animationViewer;
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPrintScanAnimationXL));
            this.imagePlatform = new ImageBox();
            this.imageAnimationBG = new ImageBox();
            this.animationViewer = new AxShockwaveFlashObjects.AxShockwaveFlash();
            ((System.ComponentModel.ISupportInitialize)(this.animationViewer)).BeginInit();
            this.SuspendLayout();
            // 
            // imagePlatform
            // 
            this.imagePlatform.BackColor = System.Drawing.SystemColors.Control;
            this.imagePlatform.DatabaseKey = "Common.HalfLargeBackGround";
            this.imagePlatform.Location = new System.Drawing.Point(0, 0);
            this.imagePlatform.Name = "imagePlatform";
            this.imagePlatform.Size = new System.Drawing.Size(1434, 441);
            this.imagePlatform.TabIndex = 0;
            // 
            // imageAnimationBG
            // 
            this.imageAnimationBG.DatabaseKey = "FormPrintScannerInstructions.VideoOutline";
            this.imageAnimationBG.Location = new System.Drawing.Point(419, 41);
            this.imageAnimationBG.Name = "imageAnimationBG";
            this.imageAnimationBG.Size = new System.Drawing.Size(590, 353);
            this.imageAnimationBG.TabIndex = 1;
            // 
            // animationViewer
            // 
            this.animationViewer.Enabled = true;
            this.animationViewer.Location = new System.Drawing.Point(422, 44);
            this.animationViewer.Margin = new System.Windows.Forms.Padding(0);
            this.animationViewer.Name = "animationViewer";
            this.animationViewer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("animationViewer.OcxState")));
            this.animationViewer.Size = new System.Drawing.Size(584, 347);
            this.animationViewer.TabIndex = 2;
            // 
            // FormPrintScanAnimationXL
            // 
            this.Controls.Add(this.animationViewer);
            this.Controls.Add(this.imageAnimationBG);
            this.Controls.Add(this.imagePlatform);
            this.Name = "FormPrintScanAnimationXL";
            this.Size = new System.Drawing.Size(1434, 441);
            ((System.ComponentModel.ISupportInitialize)(this.animationViewer)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        private Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;
        public FormPrintScanAnimationXL()
        {
            InitializeComponent();
            Velneto.PM.AppObjects.DeviceHelper deviceHelper = new Velneto.PM.AppObjects.DeviceHelper();

            string flashKey = "FormInputInstructions.PrintScanAnimation";
            // PS11 and PS12 both use the "PS11" suffix, PS10 uses "PS10", and any other scanner
            // falls back to "PS9".
            if (deviceHelper.PS11Scanner() || deviceHelper.PS12Scanner())
                flashKey += "PS11";
            else if (deviceHelper.PS10Scanner())
                flashKey += "PS10";
            else
                flashKey += "PS9";

            // "Drawer" is appended after the model suffix, so a PS10 with the drawer setting on
            // yields "FormInputInstructions.PrintScanAnimationPS10Drawer".
            if (Velneto.RetailPlatform.Config.UserModeSettings.IsEnabled("UM_SCANNER_DRAWER_ENABLED"))
                flashKey += "Drawer";

            this.animationViewer.Movie = Velneto.PM.AppObjects.FlashVars.GetMultiMedia(_mm, flashKey);
            this.animationViewer.ScaleMode = 2;
            Velneto.PM.AppObjects.FlashVars.SetFlashVars(this.animationViewer);
            this.animationViewer.Play();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.animationViewer != null)
            {
                // Playback is stopped and the movie cleared before the control is disposed.
                // Setting the field to null makes a second Dispose call skip this block.
                this.animationViewer.Stop();
                this.animationViewer.Movie = "";
                this.animationViewer.Visible = false;
                this.Controls.Remove(this.animationViewer);
                this.animationViewer.Dispose();
                this.animationViewer = null;
            }
            base.Dispose(disposing);
        }
    }
}
