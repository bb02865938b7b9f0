/*
 * Instruction screen for the phone-app step of the Wifi flow. On activation it tells the
 * controller the form is entered and shows the second-step label and image only on branded kiosks.
 * It then builds the message from the navigator's Instructions attribute, plays audio and asks the
 * controller to wait for the phone. Removal calls LeavingForm.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Device.IPR;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Instructions
{
	/// <summary>
	/// This form kicks off the Wifi portion of Bundle transaction
	/// </summary>
	public class FormLaunchPhoneAppInstructions : KioskFormBase, IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings
	{
		protected ViewSettings _viewSettings;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private LoggingHelper _logger;

		/// <summary>
		/// Uses an `as` cast, so this is null when Controller does not implement IController, and
		/// every call through it would then throw.
		/// </summary>
		private IController MyController { get { return Controller as IController; } }

		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel launchLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox launchImage2;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel connectToKioskLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox launchImage1;

		public FormLaunchPhoneAppInstructions(ViewSettings viewSettings) : base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			_logger = new LoggingHelper("FormLaunchPhoneAppInstructions");
			// Kept so KioskViewActivated can read the Instructions attribute from its Navigator.
			_viewSettings = viewSettings;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.launchLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.launchImage1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.launchImage2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.connectToKioskLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // launchLabel
            // 
            this.launchLabel.DatabaseKey = "FormLaunchPhoneAppInstructions.Launchold";
            this.launchLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.launchLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormInstructions;
            this.launchLabel.ForeColor = System.Drawing.Color.White;
            this.launchLabel.IdentifierForControl = null;
            this.launchLabel.Location = new System.Drawing.Point(16, 96);
            this.launchLabel.Name = "launchLabel";
            this.launchLabel.Size = new System.Drawing.Size(712, 36);
            this.launchLabel.StaticContentControl = true;
            this.launchLabel.TabIndex = 8;
            this.launchLabel.Text = "label";
            this.launchLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.launchLabel.TextAlignLocked = false;
            this.launchLabel.TextColorKey = null;
            this.launchLabel.TextDatabaseKey = "FormLaunchPhoneAppInstructions.Launchold";
            this.launchLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormInstructions;
            this.launchLabel.TextMargin = 0;
            this.launchLabel.TextOpacity = ((byte)(255));
            this.launchLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.launchLabel.TextUseParentText = true;
            this.launchLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // launchImage1
            // 
            this.launchImage1.DatabaseKey = "WifiApp.Icon.Apple2";
            this.launchImage1.IdentifierForControl = "WifiApp.Icon.Apple2";
            this.launchImage1.Location = new System.Drawing.Point(32, 168);
            this.launchImage1.Name = "launchImage1";
            this.launchImage1.Size = new System.Drawing.Size(272, 212);
            this.launchImage1.StaticContentControl = false;
            this.launchImage1.TabIndex = 9;
            // 
            // launchImage2
            // 
            this.launchImage2.DatabaseKey = "FormLaunchPhoneAppInstructions.Android.ConnectToKiosk";
            this.launchImage2.IdentifierForControl = "FormLaunchPhoneAppInstructions.Apple.ConnectToKiosk";
            this.launchImage2.Location = new System.Drawing.Point(32, 490);
            this.launchImage2.Name = "launchImage2";
            this.launchImage2.Size = new System.Drawing.Size(269, 182);
            this.launchImage2.StaticContentControl = false;
            this.launchImage2.TabIndex = 11;
            // 
            // connectToKioskLabel
            // 
            this.connectToKioskLabel.DatabaseKey = "FormLaunchPhoneAppInstructions.Step2ConnectToKiosk";
            this.connectToKioskLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.connectToKioskLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormInstructions;
            this.connectToKioskLabel.ForeColor = System.Drawing.Color.White;
            this.connectToKioskLabel.IdentifierForControl = null;
            this.connectToKioskLabel.Location = new System.Drawing.Point(16, 418);
            this.connectToKioskLabel.Name = "connectToKioskLabel";
            this.connectToKioskLabel.Size = new System.Drawing.Size(712, 36);
            this.connectToKioskLabel.StaticContentControl = true;
            this.connectToKioskLabel.TabIndex = 12;
            this.connectToKioskLabel.Text = "label";
            this.connectToKioskLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.connectToKioskLabel.TextAlignLocked = false;
            this.connectToKioskLabel.TextColorKey = null;
            this.connectToKioskLabel.TextDatabaseKey = "FormLaunchPhoneAppInstructions.Step2ConnectToKiosk";
            this.connectToKioskLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormInstructions;
            this.connectToKioskLabel.TextMargin = 0;
            this.connectToKioskLabel.TextOpacity = ((byte)(255));
            this.connectToKioskLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.connectToKioskLabel.TextUseParentText = true;
            this.connectToKioskLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormLaunchPhoneAppInstructions
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.connectToKioskLabel);
            this.Controls.Add(this.launchImage2);
            this.Controls.Add(this.launchImage1);
            this.Controls.Add(this.launchLabel);
            this.Name = "FormLaunchPhoneAppInstructions";
            this.ShowInTaskbar = false;
            this.Text = "FormLaunchPhoneAppInstructions";
            this.Controls.SetChildIndex(this.launchLabel, 0);
            this.Controls.SetChildIndex(this.launchImage1, 0);
            this.Controls.SetChildIndex(this.launchImage2, 0);
            this.Controls.SetChildIndex(this.connectToKioskLabel, 0);
            this.ResumeLayout(false);

		}
		#endregion

		#region IKioskViewTransition Members

		/// <summary>
		/// EnteringForm runs before anything else, and WaitForPhone runs only after the message and
		/// audio are set up.
		/// </summary>
		public void KioskViewActivated()
		{
			MyController.EnteringForm();

			// Determine if the Kiosk is branded or not
			bool listLabelsAreVisible = MyController.IsBranded;

			connectToKioskLabel.Visible = listLabelsAreVisible;
			launchImage2.Visible = listLabelsAreVisible;

			// Replaces the designer key "WifiApp.Icon.Apple2" on every activation.
			launchImage1.DatabaseKey = "FormLaunchPhoneAppInstructions.Apple";

			// When unbranded, the key is left as it was. A fresh form keeps "Launchold", but a
			// form already switched to "Launch" keeps "Launch".
			if (listLabelsAreVisible)
			{
				launchLabel.TextDatabaseKey = "FormLaunchPhoneAppInstructions.Launch";
			}

			// If Instructions is absent, an empty string is substituted with the controller's Wifi
			// values.
			string msg = MediaSupport.Instance.GetTextStringSubst(_viewSettings.Navigator.GetAttribute("Instructions", ""), MyController.WifiStringSubsts);
			MessageText = msg;
			PlayAudio();
			MyController.WaitForPhone();
		}

		public bool ActionVisible { get { return false; } }

		public string ActionGraphicKey { get { return "Navigate.Action.Done"; } }

		public string ActionTextKey { get { return "Common.Continue"; } }

		#endregion

		#region IKioskViewTransition3 Members

		/// <summary>
		/// Pairs with the EnteringForm call made in KioskViewActivated.
		/// </summary>
		public void KioskViewRemoved()
		{
			MyController.LeavingForm();
		}

		#endregion

		#region Interface used by Controller to hide all properties except the functions it needs

		public interface IController
		{
			void EnteringForm();
			string PhoneModel { get; }
			int NumberOfClients { get; }
			void WaitForPhone();
			bool Authenticated { get; }
			string[] WifiStringSubsts { get; }
			bool IsBranded { get; }
			void LeavingForm();
		}

		#endregion

	}
}
