/*
 * Shows the controller's devices on pages of seven toggle buttons with matching labels, so the
 * user can mark each device as shared or not, then saves the choices back through the controller.
 * On activation the form reads the controller's settings, keeps a clone for change detection and
 * shows the first page. Each toggle writes straight into the working array at the current page
 * offset. Paging moves the start index by the page size and redraws. Saving pushes the array back
 * to the controller, shows any warning, and then navigates to the configured action or to the
 * previous view.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
	/// <summary>
	/// Setup screen for choosing which devices are shared.
	/// </summary>
	public partial class FormSetupSharing : Velneto.PM.GUIComponents.SetupKioskFormBase,
		IKioskViewTransition,
		IKioskActionSettings,
		IKioskNavigationPanelSettings
	{
		/// <summary>
		/// One device entry: Name forms the label's text key and Shared mirrors its toggle's
		/// checked state.
		/// </summary>
		public struct DeviceShareability
		{
			public string Name;
			public bool Shared;
		}

		public interface IController
		{
			void EnteringForm();

			DeviceShareability[] Settings { get; set; }

			string SaveWarning { get; }			
		}

		private IController MyController { get { return Controller as IController; } }

		/// <summary>
		/// Working array edited by the toggles; because the elements are structs, the cloned
		/// original holds its own copies and does not change when this array is edited.
		/// </summary>
		private DeviceShareability[] _settings;
		private DeviceShareability[] _originalSettings;
		
		private int _pageStartIndex;

		private ImageToggleButton[] _buttons;
		private TransparentLabel[] _labels;

		private int nButtonsPerPage;

		/// <summary>
		/// Target to navigate to after saving; when empty, saving goes to "previous" and the
		/// Previous and Start Over controls stay visible.
		/// </summary>
		private string _saveAction;

		public FormSetupSharing(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();
			_logger = new LoggingHelper("FormSetupSharing");

			_saveAction = viewSettings.Navigator.GetAttribute("SaveAction", "");

			// The two arrays are index-aligned, so button i and label i always show the same
			// device; their shared length sets the page size.
			_buttons = new ImageToggleButton[] { dest0Toggle, dest1Toggle, dest2Toggle, dest3Toggle, dest4Toggle, dest5Toggle, dest6Toggle };
			_labels = new TransparentLabel[] { dest0Label, dest1Label, dest2Label, dest3Label, dest4Label, dest5Label, dest6Label };
			nButtonsPerPage = Buttons.Length;
		}

		#region Windows Form Designer generated code

		private ImageButton nextBtn;
		private ImageButton previousBtn;
		private BorderPanel pagingPanel;
		private LoggingHelper _logger;
		#endregion
		private BorderPanel SetupPanel;
		private ImageToggleButton dest0Toggle;
		private TransparentLabel dest0Label;
		private TransparentLabel dest1Label;
		private ImageToggleButton dest1Toggle;
		private TransparentLabel dest2Label;
		private ImageToggleButton dest2Toggle;
		private TransparentLabel dest3Label;
		private ImageToggleButton dest3Toggle;
		private TransparentLabel dest4Label;
		private ImageToggleButton dest4Toggle;
		private TransparentLabel dest5Label;
		private ImageToggleButton dest5Toggle;
		private TransparentLabel dest6Label;
		private TransparentLabel noDevicesLabel;
		private ImageToggleButton dest6Toggle;

		public void KioskViewActivated()
		{
			MyController.EnteringForm();
			_settings = MyController.Settings;
			// The clone is the baseline that PromptForVerify compares against to decide whether
			// anything changed.
			_originalSettings = (DeviceShareability[]) _settings.Clone();
			this.Start = 0;
			this.ShowPage();
			// With no devices the label is shown, which also hides the save action through
			// ActionVisible.
			if (_settings == null || _settings.Length == 0)
				noDevicesLabel.Visible = true;
			else
				noDevicesLabel.Visible = false;
		}
							 
		public bool ActionVisible
		{ get { return !noDevicesLabel.Visible; } }

		public string ActionGraphicKey
		{ get { return "Navigate.Action.Done"; } }

		public string ActionTextKey
		{ get { return "Navigate.Save"; } }

		private void previousBtn_Click(object sender, EventArgs e)
		{
			Start -= nButtonsPerPage;
			this.ShowPage();
		}

		private void nextBtn_Click(object sender, EventArgs e)
		{
			// increment the Start index
			Start += nButtonsPerPage;

			// refresh the buttons
			this.ShowPage();
		}

		private int Start
		{
			get { return _pageStartIndex; } 
			set { _pageStartIndex = value; }
		}

		private ImageToggleButton[] Buttons
		{  get { return _buttons; } }

		private TransparentLabel[] DestLabels
		{ get { return _labels; } }

		DeviceShareability[] Settings
		{ get { return _settings; } }

		private void ShowPage()
		{
			// Slot i shows device Start + i; for example, with 9 devices and Start 7, slots 0 and
			// 1 show devices 7 and 8 and slots 2 to 6 are hidden.
			for(int i = 0; i < nButtonsPerPage; ++i)
			{
				if(this.Start + i >= Settings.Length)
				{
					Buttons[i].Visible = false;
					DestLabels[i].Visible = false;
				}
				else
				{
					Buttons[i].Checked = Settings[this.Start + i].Shared;
					Buttons[i].Visible = true;
					DestLabels[i].TextDatabaseKey = "FormSetupSharing.Device." + Settings[this.Start + i].Name;
					DestLabels[i].Visible = true;
				}
			}

			// Enable/Disable the buttons as necessary
			previousBtn.Enabled = (this.Start > 0) ;
			// Next is enabled only while devices remain past this page; for example, Start 0 with
			// 9 devices gives 0 + 7 < 9, so it is enabled.
			nextBtn.Enabled = (this.Start + nButtonsPerPage < Settings.Length);
		}

		protected override bool PromptForVerify()
		{
			bool result = false;
			// Reports a change as soon as any Shared flag differs from the clone taken on
			// activation; both arrays have the same length because one is a clone of the other.
			for (int i=0; i<_settings.Length; i++)
			{
				if (_settings[i].Shared != _originalSettings[i].Shared)
				{
					result = true;
					break;
				}
			}
			return result;
		}

		public override void HandleAction()
		{
			MyController.Settings = Settings;

			// Read only after the new settings are assigned, so the warning can reflect them.
			string warning = MyController.SaveWarning;
			if (warning != null && warning.Length > 0)
				InfoDialog(warning);

			if (_saveAction == null || _saveAction.Length == 0)
				Navigator.Navigate("previous");
			else
				Navigator.Navigate(_saveAction);
		}

		private void destToggle_Click(object sender, System.EventArgs e)
		{
			int i;
			// Finds the page slot of the clicked button so the edit lands on device Start + i.
			for(i = 0; i < nButtonsPerPage; ++i)
			{
				if(Buttons[i] == sender)
					break;
			}

			Settings[this.Start + i].Shared = Buttons[i].Checked;
		}

		public override bool PreviousVisible
		{   get { return _saveAction == null || _saveAction.Length == 0; } }

		public override bool StartOverVisible
		{ get { return _saveAction == null || _saveAction.Length == 0; } }

		private void InfoDialog(string tag)
		{ DisplayDialog(tag, "Dialog.Background.Info"); }

		private void WarningDialog(string tag)
		{ DisplayDialog(tag, "Dialog.Background.Alert"); }

		/// <summary>
		/// Shows a modal info or alert box with one OK button and the given message key; the call
		/// returns only after the user closes it.
		/// </summary>
		private void DisplayDialog(string tag, string background )
		{
			KioskMessageBox dlg = null;

			dlg = new KioskMessageBox();

			dlg.TextColor = Color.White;

			dlg.LabelDatabaseKeys = "Common.OK";

			dlg.ButtonDatabaseKeys = "Common.SmallDone";

			dlg.MessageDatabaseKey = tag;

			dlg.BackgroundDatabaseKey = background;

			dlg.ShowDialog();
		}
	}
}
