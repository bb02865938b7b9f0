using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.Common;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.LabMgr;
using Velneto.RetailPlatform.Media;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.Common.Session;


namespace Velneto.PM.Views.MainScreen
{
	public class FormMainMenu : FormGenericWorkflow, IShutdownUIPListener, IKioskViewTransition
	{
		private System.ComponentModel.Container components = null;
		private IMediaSupport _mm = MediaSupport.Instance;

		public FormMainMenu()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public FormMainMenu(ViewSettings settings)
			: base(settings)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			UIPManager.RegisterShutdownListener(this);
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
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
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);

			this.Name = "AppMgrForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Closed += new System.EventHandler(this.AppMgrForm_Closed);

		}
		#endregion

		private FormMainMenuController MyController { get { return (FormMainMenuController)Controller; } }

		private void AppMgrForm_Closed(object sender, System.EventArgs e)
		{
			MyController.EndThisTask();
		}

		// OVERRIDE the start over button behavior
		public override bool HandleStartOver()
		{
			UIPManager.StartNavigationTask("Setup");

			UIPManager.NotifyLaunchListeners("Setup");
			return false; //do not restart timeout forms.	This prevents the prompt from redisplaying
		}

		public override void HandlePrevious()
		{
			MyController.ChangeLanguageButtonClick();
		}

		public override bool PreviousVisible
		{
            get { return UserModeSettings.IsEnabled("UM_LANGUAGE_SCREEN_ENABLED"); }
		}

		public override string PreviousTextKey
		{
			get
			{
				return "ICE_SETUP_LANGUAGE_LBL";
			}
		}

		public override string StartOverBtnKey
		{
			get
			{
				return "Navigate.Setup";
			}
		}

		public override string PreviousBtnKey
		{
			get
			{
				return "ICE_SWITCH_LANG";
			}
		}

		public override string StartOverTextKey
		{
			get
			{
				return "ICE_BTN_SETUP";
			}
		}

		public override void KioskViewActivated()
		{
			MessageTextKey = "PFP_CHOICE_MSG";

			base.KioskViewActivated();
		}

		#region IShutdownUIPListener Members
		public void Shutdown(System.Guid taskId, TaskEndOptions endOptions)
		{
			if (endOptions.Equals(TaskEndOptions.EndSideTask))
			{
				return;
			}

			if (taskId != Navigator.CurrentState.TaskId)
			{
				// another task has ended
				KioskViewActivated();
				return;
			}
			System.Windows.Forms.Application.Exit();
		}
		#endregion
		public override bool QueueManagerButtonVisibleWhenIdle
		{
			get
			{
				//hopmgr button always visible from this screen
				return true;
			}
		}
	}
}
