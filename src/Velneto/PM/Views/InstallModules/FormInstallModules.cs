/*
 * Builds one row of labels for each installable the controller reports, runs the install through
 * the controller, and updates each row as the controller raises events from its own thread.
 * KioskViewActivated calls EnteringForm, subscribes to the three controller events once, rebuilds
 * the rows and shows Install or Continue depending on whether anything is installable. An Install
 * click sets _installing, hides Install and calls LetsInstallModules. The begin and completed
 * events then change each row's status key, and InstallCompleted clears _installing and reveals
 * Continue. While _installing is set, Previous and Start Over are refused, and the idle timeout
 * never acts on this screen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.GUIComponents;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.InstallModules
{
	/// <summary>
	/// The install screen of the module media found on the insert media screen: it lists what the media holds to
	/// install (modules, old-style DVD music, promotions, a gift catalog) with their versions; Install installs them one
	/// after the other on the controller's thread, each row showing its progress and outcome (the error text the
	/// controller maps the failure to); once all are done Continue leaves.
	/// </summary>
	public class FormInstallModules : SetupKioskFormBase, IKioskViewTransition
	{
		#region IController interface

		/// <summary>
		/// Per-module events pass a ModuleStatus whose InstallableIndex selects the row; the
		/// overall event passes only success and reboot flags.
		/// </summary>
		public delegate void ModuleInstallEventHandler(ModuleStatus status);
		public delegate void InstallEventHandler(bool successful, bool requiresReboot);

		/// <summary>
		/// MyController casts Controller to this interface, so a controller that does not implement
		/// it leaves MyController null and every call through it throws.
		/// </summary>
		public interface IController
		{
			void EnteringForm();
			void LetsInstallModules();
			void NavigateContinue();
			void PrepareToNavigateAway();
			void PrepareToNavigateAway(bool viaPrevious);
			int NumOfInstallables { get; }
			string GetInstallableName(int index);
			string GetInstallableVersion(int index);
			ModuleStatus GetModuleStatus(int index);
			string DetermineErrorMsg(ModuleStatus status);
			event ModuleInstallEventHandler ModuleInstallBegin;
			event ModuleInstallEventHandler ModuleInstallCompletedChanged;
			event InstallEventHandler InstallCompleted;
		}

		#endregion

		/// <summary>
		/// Rows start at y=120 and are 50 px apart, so with 8 rows the last one spans y=470 to 514,
		/// just above resultLabel at y=560. Installables past index 7 get no row, and the index
		/// checks in the event handlers ignore their events.
		/// </summary>
		private const int MaxRows = 8;

		private ImageButton InstallBtn;
		private TransparentLabel installBtnLabel;
		private ImageButton ContinueBtn;
		private TransparentLabel continueBtnLabel;
		private TransparentLabel resultLabel;
		private TextPictureBox textPictureBox1;
		/// <summary>
		/// Each entry holds {name, version, status} labels, and the list index equals the
		/// installable index; the handlers write only to element 2, the status label.
		/// </summary>
		private readonly List<TransparentLabel[]> _rows = new List<TransparentLabel[]>();
		/// <summary>
		/// True from the Install click until the InstallCompleted handler runs; it blocks a second
		/// install and navigation away.
		/// </summary>
		private bool _installing;
		/// <summary>
		/// Keeps handlers from being added again when the view is activated more than once, and
		/// tells Dispose whether there is anything to remove.
		/// </summary>
		private bool _subscribed;

		private LoggingHelper m_EventLogger = new LoggingHelper("FormInstallModules");
		private System.ComponentModel.Container components = null;

		public FormInstallModules(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();
			ButtonPlatformVisible = false;
			BorderPanelVisible = false;
		}

		private IController MyController { get { return Controller as IController; } }

		/// <summary>
		/// EnteringForm runs before NumOfInstallables is read and the rows are built. With a count
		/// of 0 the screen shows NothingToInstall and only the Continue button.
		/// </summary>
		public void KioskViewActivated()
		{
			MyController.EnteringForm();
			if (!_subscribed)
			{
				MyController.ModuleInstallBegin += new ModuleInstallEventHandler(OnModuleInstallBegin);
				MyController.ModuleInstallCompletedChanged += new ModuleInstallEventHandler(OnModuleInstallCompleted);
				MyController.InstallCompleted += new InstallEventHandler(OnInstallCompleted);
				_subscribed = true;
			}
			_installing = false;
			FillRows();
			resultLabel.DatabaseKey = MyController.NumOfInstallables > 0 ? "FormInstallModules.PressInstall" : "FormInstallModules.NothingToInstall";
			InstallBtn.Visible = installBtnLabel.Visible = MyController.NumOfInstallables > 0;
			ContinueBtn.Visible = continueBtnLabel.Visible = MyController.NumOfInstallables == 0;
		}

		/// <summary>
		/// Removes and disposes the previous row labels first, so that reactivation does not stack
		/// duplicate controls. It then adds min(count, 8) rows. For example, 3 installables give
		/// rows at y=120, 170 and 220, each with its status initially set to the Waiting key.
		/// </summary>
		private void FillRows()
		{
			foreach (TransparentLabel[] row in _rows)
			{
				foreach (TransparentLabel label in row)
				{
					Controls.Remove(label);
					label.Dispose();
				}
			}
			_rows.Clear();

			int count = Math.Min(MyController.NumOfInstallables, MaxRows);
			for (int i = 0; i < count; i++)
			{
				// The columns are name at x=40 (420 wide), version at x=470 (120 wide) and status
				// at x=600 (200 wide).
				TransparentLabel name = NewRowLabel("name" + i, 40, 120 + i * 50, 420);
				name.Text = MyController.GetInstallableName(i);
				TransparentLabel version = NewRowLabel("version" + i, 470, 120 + i * 50, 120);
				version.Text = MyController.GetInstallableVersion(i);
				TransparentLabel status = NewRowLabel("status" + i, 600, 120 + i * 50, 200);
				status.DatabaseKey = "FormInstallModules.Waiting";
				_rows.Add(new TransparentLabel[] { name, version, status });
			}
		}

		private TransparentLabel NewRowLabel(string name, int x, int y, int width)
		{
			TransparentLabel label = new TransparentLabel();
			label.Name = name;
			label.Font = new Font("Arial", 12F, FontStyle.Bold);
			label.FontCategory = TextCategory.SetupModulesForm;
			label.ForeColor = Color.White;
			label.Location = new Point(x, y);
			label.Size = new Size(width, 44);
			label.TextAlign = ContentAlignment.MiddleLeft;
			Controls.Add(label);
			// BringToFront puts the new label on top of the controls the designer created.
			label.BringToFront();
			return label;
		}

		#region Install events (on the controller's thread)

		/// <summary>
		/// The event may arrive on the controller's thread. BeginInvoke posts the call to the UI
		/// thread without blocking the installer, and the re-posted call then passes the
		/// InvokeRequired check.
		/// </summary>
		private void OnModuleInstallBegin(ModuleStatus status)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new ModuleInstallEventHandler(OnModuleInstallBegin), new object[] { status });
				return;
			}
			if (status.InstallableIndex < _rows.Count)
			{
				_rows[status.InstallableIndex][2].DatabaseKey = "FormInstallModules.Installing";
			}
		}

		/// <summary>
		/// On success the status shows Installed, or the reboot-needed variant. On failure the
		/// controller maps the status to a text key; a null or empty key falls back to
		/// UndefinedInstallError, and the chosen key is logged with the installable's name.
		/// </summary>
		private void OnModuleInstallCompleted(ModuleStatus status)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new ModuleInstallEventHandler(OnModuleInstallCompleted), new object[] { status });
				return;
			}
			if (status.InstallableIndex >= _rows.Count)
			{
				return;
			}
			TransparentLabel label = _rows[status.InstallableIndex][2];
			if (status.Installed)
			{
				label.DatabaseKey = status.RebootNeeded ? "FormInstallModules.InstalledRebootNeeded" : "FormInstallModules.Installed";
			}
			else
			{
				string errorKey = MyController.DetermineErrorMsg(status);
				label.DatabaseKey = String.IsNullOrEmpty(errorKey) ? "FormInstallModules.UndefinedInstallError" : errorKey;
				m_EventLogger.LogErr("Install of " + status.Installable.Name + " failed: " + label.DatabaseKey);
			}
		}

		/// <summary>
		/// Continue is shown whether or not the install succeeded. Install stays hidden from the
		/// click onward, so this screen offers no retry.
		/// </summary>
		private void OnInstallCompleted(bool successful, bool requiresReboot)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new InstallEventHandler(OnInstallCompleted), new object[] { successful, requiresReboot });
				return;
			}
			_installing = false;
			if (!successful)
			{
				resultLabel.DatabaseKey = "FormInstallModules.InstallFailed";
			}
			else
			{
				resultLabel.DatabaseKey = requiresReboot ? "FormInstallModules.InstallCompleteReboot" : "FormInstallModules.InstallComplete";
			}
			ContinueBtn.Visible = continueBtnLabel.Visible = true;
		}

		#endregion

		#region Buttons

		/// <summary>
		/// Ignores repeated clicks while an install runs, then sets the please-wait text before
		/// handing control to the controller.
		/// </summary>
		private void InstallBtn_Click(object sender, EventArgs e)
		{
			if (_installing)
			{
				return;
			}
			_installing = true;
			m_EventLogger.LogInfo("Button Pressed in Form: {0} Button: {1}.", Name, InstallBtn.Name);
			InstallBtn.Visible = installBtnLabel.Visible = false;
			resultLabel.DatabaseKey = "FormInstallModules.PleaseWaitInstalling";
			MyController.LetsInstallModules();
		}

		private void ContinueBtn_Click(object sender, EventArgs e)
		{
			m_EventLogger.LogInfo("Button Pressed in Form: {0} Button: {1}.", Name, ContinueBtn.Name);
			MyController.NavigateContinue();
		}

		/// <summary>
		/// Does nothing during an install; otherwise it tells the controller that it is leaving
		/// backwards before the base navigation runs.
		/// </summary>
		public override void HandlePrevious()
		{
			if (_installing)
			{
				return;
			}
			MyController.PrepareToNavigateAway(true);
			base.HandlePrevious();
		}

		/// <summary>
		/// Returns false, refusing Start Over, while an install runs.
		/// </summary>
		public override bool HandleStartOver()
		{
			if (_installing)
			{
				return false;
			}
			MyController.PrepareToNavigateAway();
			return base.HandleStartOver();
		}

		public override void HandleTimeout()
		{
			// the install is attended: no timeout
		}

		public override bool PreviousVisible { get { return true; } }
		public override bool StartOverVisible { get { return true; } }

		#endregion

		/// <summary>
		/// The handlers are removed with new delegate instances; this works because C# delegates
		/// compare equal by target and method.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_subscribed && MyController != null)
				{
					MyController.ModuleInstallBegin -= new ModuleInstallEventHandler(OnModuleInstallBegin);
					MyController.ModuleInstallCompletedChanged -= new ModuleInstallEventHandler(OnModuleInstallCompleted);
					MyController.InstallCompleted -= new InstallEventHandler(OnInstallCompleted);
				}
				if (components != null) components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.InstallBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.installBtnLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.ContinueBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.continueBtnLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.resultLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.textPictureBox1 = new Velneto.RetailPlatform.Gui.WinForm.TextPictureBox();
			((System.ComponentModel.ISupportInitialize)(this.textPictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// InstallBtn
			// 
			this.InstallBtn.DatabaseKey = "Setup.ModulesInsertMediaContinue";
			this.InstallBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupModulesForm;
			this.InstallBtn.Location = new System.Drawing.Point(874, 259);
			this.InstallBtn.Name = "InstallBtn";
			this.InstallBtn.Size = new System.Drawing.Size(100, 100);
			this.InstallBtn.StaticContentControl = true;
			this.InstallBtn.TabIndex = 1;
			this.InstallBtn.Text = "InstallBtn";
			this.InstallBtn.Click += new System.EventHandler(this.InstallBtn_Click);
			// 
			// installBtnLabel
			// 
			this.installBtnLabel.DatabaseKey = "FormInstallModules.InstallBtnLabel";
			this.installBtnLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			this.installBtnLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ErrorMessages;
			this.installBtnLabel.ForeColor = System.Drawing.Color.White;
			this.installBtnLabel.Location = new System.Drawing.Point(832, 361);
			this.installBtnLabel.Name = "installBtnLabel";
			this.installBtnLabel.Size = new System.Drawing.Size(184, 60);
			this.installBtnLabel.TabIndex = 2;
			this.installBtnLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ContinueBtn
			// 
			this.ContinueBtn.DatabaseKey = "Setup.ModulesInsertMediaContinue";
			this.ContinueBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SetupModulesForm;
			this.ContinueBtn.Location = new System.Drawing.Point(874, 459);
			this.ContinueBtn.Name = "ContinueBtn";
			this.ContinueBtn.Size = new System.Drawing.Size(100, 100);
			this.ContinueBtn.StaticContentControl = true;
			this.ContinueBtn.TabIndex = 3;
			this.ContinueBtn.Text = "ContinueBtn";
			this.ContinueBtn.Visible = false;
			this.ContinueBtn.Click += new System.EventHandler(this.ContinueBtn_Click);
			// 
			// continueBtnLabel
			// 
			this.continueBtnLabel.DatabaseKey = "FormInstallModules.ContinueBtnLabel";
			this.continueBtnLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			this.continueBtnLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ErrorMessages;
			this.continueBtnLabel.ForeColor = System.Drawing.Color.White;
			this.continueBtnLabel.Location = new System.Drawing.Point(832, 561);
			this.continueBtnLabel.Name = "continueBtnLabel";
			this.continueBtnLabel.Size = new System.Drawing.Size(184, 60);
			this.continueBtnLabel.TabIndex = 4;
			this.continueBtnLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.continueBtnLabel.Visible = false;
			// 
			// resultLabel
			// 
			this.resultLabel.DatabaseKey = "FormInstallModules.PressInstall";
			this.resultLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			this.resultLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ErrorMessages;
			this.resultLabel.ForeColor = System.Drawing.Color.White;
			this.resultLabel.Location = new System.Drawing.Point(40, 560);
			this.resultLabel.Name = "resultLabel";
			this.resultLabel.Size = new System.Drawing.Size(760, 60);
			this.resultLabel.TabIndex = 5;
			this.resultLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textPictureBox1
			// 
			this.textPictureBox1.DatabaseKey = "FormInstallBorders.ThinButtonPlatformPanel";
			this.textPictureBox1.Location = new System.Drawing.Point(820, 242);
			this.textPictureBox1.Name = "textPictureBox1";
			this.textPictureBox1.Size = new System.Drawing.Size(204, 429);
			this.textPictureBox1.TabIndex = 11;
			this.textPictureBox1.TabStop = false;
			// 
			// FormInstallModules
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.resultLabel);
			this.Controls.Add(this.continueBtnLabel);
			this.Controls.Add(this.ContinueBtn);
			this.Controls.Add(this.installBtnLabel);
			this.Controls.Add(this.InstallBtn);
			this.Controls.Add(this.textPictureBox1);
			this.MessageTextKey = "FormInstallModules.Message";
			this.Name = "FormInstallModules";
			this.Text = "FormInstallModules";
			this.Controls.SetChildIndex(this.textPictureBox1, 0);
			this.Controls.SetChildIndex(this.InstallBtn, 0);
			this.Controls.SetChildIndex(this.installBtnLabel, 0);
			this.Controls.SetChildIndex(this.ContinueBtn, 0);
			this.Controls.SetChildIndex(this.continueBtnLabel, 0);
			this.Controls.SetChildIndex(this.resultLabel, 0);
			((System.ComponentModel.ISupportInitialize)(this.textPictureBox1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
