/*
 * Shows an instructional Flash animation for print scanning, framed over two background images.
 * The constructor picks a multimedia ID from the scanner model and the drawer setting, loads that
 * movie through FlashVars, and starts playback. Dispose stops the Flash control and removes it
 * before the base class cleans up.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.CommonForms;
using Velneto.PM.EnablerManagement;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.Keyboards;
using Velneto.PM.Views.Preview;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Instructions
{
	/// <summary>
	/// Describes an instructional page for print scanning.
	/// </summary>
	public class FormPrintScanAnimation : KioskUserControlBase
	{
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imagePlatform;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageAnimationBG;
		private AxShockwaveFlashObjects.AxShockwaveFlash animationViewer;

		/// <summary>
		/// Controls added first sit in front, so the animation is drawn over the outline image,
		/// which is drawn over the platform. The viewer at (34,20) sized 584x347 sits inside the
		/// outline at (31,17) sized 590x353, which leaves a 3-pixel border on each side.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormPrintScanAnimation));
            this.imagePlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageAnimationBG = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.animationViewer = new AxShockwaveFlashObjects.AxShockwaveFlash();
            ((System.ComponentModel.ISupportInitialize)(this.animationViewer)).BeginInit();
            this.SuspendLayout();
            // 
            // imagePlatform
            // 
            this.imagePlatform.DatabaseKey = "FormPrintScannerInstructions.videoBackground";
            this.imagePlatform.Location = new System.Drawing.Point(0, 0);
            this.imagePlatform.Name = "imagePlatform";
            this.imagePlatform.Size = new System.Drawing.Size(656, 392);
            this.imagePlatform.TabIndex = 0;
            // 
            // imageAnimationBG
            // 
            this.imageAnimationBG.DatabaseKey = "FormPrintScannerInstructions.VideoOutline";
            this.imageAnimationBG.Location = new System.Drawing.Point(31, 17);
            this.imageAnimationBG.Name = "imageAnimationBG";
            this.imageAnimationBG.Size = new System.Drawing.Size(590, 353);
            this.imageAnimationBG.TabIndex = 1;
            // 
            // animationViewer
            // 
            this.animationViewer.Enabled = true;
            this.animationViewer.Location = new System.Drawing.Point(34, 20);
            this.animationViewer.Name = "animationViewer";
            this.animationViewer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("animationViewer.OcxState")));
            this.animationViewer.Size = new System.Drawing.Size(584, 347);
            this.animationViewer.TabIndex = 2;
            // 
            // FormPrintScanAnimation
            // 
            this.Controls.Add(this.animationViewer);
            this.Controls.Add(this.imageAnimationBG);
            this.Controls.Add(this.imagePlatform);
            this.Name = "FormPrintScanAnimation";
            this.Size = new System.Drawing.Size(656, 392);
            ((System.ComponentModel.ISupportInitialize)(this.animationViewer)).EndInit();
            this.ResumeLayout(false);

		}

		/// <summary>
		/// This media source is used to resolve the movie for the chosen ID.
		/// </summary>
		private IMediaSupport _mm = MediaSupport.Instance;
		
		/// <summary>
		/// Creates a new Print Scan Animation page.
		/// </summary>
		public FormPrintScanAnimation()
		{
			InitializeComponent();

			DeviceHelper _dh = new DeviceHelper();
			// A PS10 scanner with the drawer enabled gives
			// "FormInputInstructions.PrintScanAnimationPS10Drawer". PS11 and PS12 share the PS11
			// suffix, and any other scanner falls through to PS9.
			string multimediaTextID = "FormInputInstructions.PrintScanAnimation";
			// PS11 or PS12
			if (_dh.PS11Scanner() || _dh.PS12Scanner())
			{
				multimediaTextID += "PS11";
			}
			else
			{
				if (_dh.PS10Scanner())
				{
					multimediaTextID += "PS10";
				}
				else
				{
					multimediaTextID += "PS9";
				}
			}
			if (UserModeSettings.IsEnabled("UM_SCANNER_DRAWER_ENABLED")) multimediaTextID += "Drawer";
			animationViewer.Movie = FlashVars.GetMultiMedia(_mm, multimediaTextID);
			animationViewer.ScaleMode = 2;
			FlashVars.SetFlashVars(animationViewer);
			animationViewer.Play();
		}

		/// <summary>
		/// Cleans up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (animationViewer != null)
				{
					// Playback stops and the movie is cleared before disposal. Removing the
					// control keeps base.Dispose from reaching it again, and setting the field to
					// null makes a second Dispose skip this block.
					animationViewer.Stop();
					animationViewer.Movie = "";
					animationViewer.Visible = false;
					this.Controls.Remove(animationViewer);
					animationViewer.Dispose();
					animationViewer = null;
				}
			}
			base.Dispose( disposing );
		}

	}
}
