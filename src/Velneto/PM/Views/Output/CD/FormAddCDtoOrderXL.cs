/*
 * Offers a disc of all the input's pictures or of the selected ones, plus an optional index print,
 * and passes the choice to the controller's ThinkAndNavigate. KioskViewActivated fills the
 * message, shows and pre-checks the index option when the controller asks for it, and starts the
 * auto-dismiss timer. A button press, Previous or the timer's tick each stop that timer first, so
 * only one of them reaches the controller.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Output.CD
{
	/// <summary>
	/// The XL screen of the disc upsells (the base of FormAddDVDToOrderXL and FormAddUSBToOrderXL): a disc of all the
	/// input's pictures (allButton), of the selected ones (selectedButton) or none (Previous), and the index print
	/// choice (indexButton). The derived screens set its message and labels in KioskViewActivated and start the auto
	/// dismiss timer (the view's AutoDismissSeconds), which ends the screen through the controller's Timeout.
	/// </summary>
	public class FormAddCDtoOrderXL : KioskFormBaseXL, IKioskViewTransition
	{
		#region Nested Types
		public new interface IController : FormAddCDtoOrder.IController
		{
			/// <summary>The pictures came from a phone (Bluetooth or Wi-Fi): all the files sent are copied.</summary>
			bool IsBluetoothOrWifiInput { get; }
		}
		#endregion

		#region member variables/properties
		private System.ComponentModel.Container components = null;
		private LoggingHelper _log = new LoggingHelper("FormAddCDtoOrderXL");
		private ViewSettings _settings;
		private Timer _autoDismissTimer;
		private int _autoDismissSeconds;

		protected TransparentLabel messageLabel;
		protected ImageButtonWithLabel allButton;
		protected ImageButtonWithLabel selectedButton;
		protected ImageButtonWithLabel indexButton;

		/// <summary>
		/// Null when the controller doesn't implement this IController, so every call made through
		/// it needs a controller that does.
		/// </summary>
		protected new IController MyController
		{
			get { return Controller as IController; }
		}
		#endregion

		public FormAddCDtoOrderXL(ViewSettings viewSettings)
			: base(viewSettings)
		{
			_settings = viewSettings;
			InitializeComponent();

			// An absent or empty attribute leaves _autoDismissSeconds at 0, which turns the timer
			// off. A value such as "30" gives a 30000 ms interval, and a non-integer makes
			// int.Parse throw here.
			string seconds = viewSettings.Navigator.GetAttribute("AutoDismissSeconds", "");
			if (seconds != null && seconds.Length > 0)
			{
				_autoDismissSeconds = int.Parse(seconds);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The timer is stopped here so that a pending tick can't call the controller after
				// the form is gone.
				StopAutoDismissTimer();
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Designer
		/// <summary>
		/// Each disc button's Tag holds the event type that Button_Click sends. The index button
		/// has no Tag and no Click handler; it only acts as a check that is read at click time.
		/// </summary>
		private void InitializeComponent()
		{
			this.messageLabel = new TransparentLabel();
			this.allButton = new ImageButtonWithLabel();
			this.selectedButton = new ImageButtonWithLabel();
			this.indexButton = new ImageButtonWithLabel();
			this.SuspendLayout();
			//
			// messageLabel
			//
			this.messageLabel.FontCategory = TextCategory.Message;
			this.messageLabel.Location = new System.Drawing.Point(445, 120);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new System.Drawing.Size(1030, 60);
			//
			// allButton
			//
			this.allButton.ButtonSize = new System.Drawing.Size(180, 180);
			this.allButton.DatabaseKey = "FormSelectMakeCDOptions.Archive";
			this.allButton.Location = new System.Drawing.Point(445, 220);
			this.allButton.Name = "allButton";
			this.allButton.Size = new System.Drawing.Size(250, 280);
			this.allButton.Tag = FormAddCDtoOrder.AddCDDialogEventType.AllImages;
			this.allButton.TextDatabaseKey = "FormAddCDtoOrder.AllImages";
			this.allButton.TextImageRelation = TextImageRelation.ImageAboveText;
			this.allButton.Click += new EventHandler(this.Button_Click);
			//
			// selectedButton
			//
			this.selectedButton.ButtonSize = new System.Drawing.Size(180, 180);
			this.selectedButton.DatabaseKey = "FormSelectMakeCDOptions.Custom";
			this.selectedButton.Location = new System.Drawing.Point(765, 220);
			this.selectedButton.Name = "selectedButton";
			this.selectedButton.Size = new System.Drawing.Size(250, 280);
			this.selectedButton.Tag = FormAddCDtoOrder.AddCDDialogEventType.SelectedImages;
			this.selectedButton.TextDatabaseKey = "FormAddCDtoOrder.SelectedImages";
			this.selectedButton.TextImageRelation = TextImageRelation.ImageAboveText;
			this.selectedButton.Click += new EventHandler(this.Button_Click);
			//
			// indexButton
			//
			this.indexButton.ButtonSize = new System.Drawing.Size(60, 60);
			this.indexButton.Location = new System.Drawing.Point(445, 540);
			this.indexButton.Name = "indexButton";
			this.indexButton.Size = new System.Drawing.Size(570, 70);
			this.indexButton.TextDatabaseKey = "FormAddCDtoOrder.IndexPrints";
			this.indexButton.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.indexButton.Visible = false;
			//
			// FormAddCDtoOrderXL
			//
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.messageLabel);
			this.Controls.Add(this.allButton);
			this.Controls.Add(this.selectedButton);
			this.Controls.Add(this.indexButton);
			this.Name = "FormAddCDtoOrderXL";
			this.Controls.SetChildIndex(this.messageLabel, 0);
			this.Controls.SetChildIndex(this.allButton, 0);
			this.Controls.SetChildIndex(this.selectedButton, 0);
			this.Controls.SetChildIndex(this.indexButton, 0);
			this.ResumeLayout(false);
		}
		#endregion

		#region IKioskViewTransition Members
		public virtual void KioskViewActivated()
		{
			this.messageLabel.Text = MediaSupport.Instance.GetTextStringSubst("FormAddCDtoOrder.Message", MyController.GetMessageArgs());
			indexButton.Visible = MyController.ShowIndexPrints();
			indexButton.Checked = MyController.ShowIndexPrints();
			StartAutoDismissTimer();
		}
		#endregion

		/// <summary>Previous: no disc.</summary>
		public override void HandlePrevious()
		{
			StopAutoDismissTimer();
			MyController.ThinkAndNavigate(_settings, FormAddCDtoOrder.AddCDDialogEventType.Cancel, false);
		}

		protected void StartAutoDismissTimer()
		{
			// Stopping first keeps a repeated activation from leaving a second timer running.
			StopAutoDismissTimer();
			if (_autoDismissSeconds > 0)
			{
				_autoDismissTimer = new Timer();
				_autoDismissTimer.Interval = _autoDismissSeconds * 1000;
				_autoDismissTimer.Tick += new EventHandler(this.AutoDismissTimer_Tick);
				_autoDismissTimer.Start();
			}
		}

		private void StopAutoDismissTimer()
		{
			if (_autoDismissTimer != null)
			{
				_autoDismissTimer.Stop();
				_autoDismissTimer.Dispose();
				_autoDismissTimer = null;
			}
		}

		private void AutoDismissTimer_Tick(object sender, EventArgs e)
		{
			// Stopped before Timeout so the tick fires only once.
			StopAutoDismissTimer();
			MyController.Timeout();
		}

		private void Button_Click(object sender, EventArgs e)
		{
			StopAutoDismissTimer();
			_log.LogDebug(((Control)sender).Name);
			// The index flag goes through only when the option is shown and still checked.
			MyController.ThinkAndNavigate(_settings, (FormAddCDtoOrder.AddCDDialogEventType)((Control)sender).Tag,
				indexButton.Visible && indexButton.Checked);
		}
	}
}
