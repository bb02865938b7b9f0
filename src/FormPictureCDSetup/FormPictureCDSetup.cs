/*
 * Shows one toggle button and label per CD kind, stacked in CDTypes order, plus two labels with
 * the controller's megabyte and picture limits. Each activation reads the current kind from the
 * controller, checks the matching button and disables Save. Picking another button enables Save,
 * and Save writes the checked kind's name back before calling the controller's Save. The
 * controller is the base Controller cast to IFormPictureCDSetupController.
 */
using System;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.Admin;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace FormPictureCDSetup
{
	/// <summary>
	/// What the picture CD setup (FormPictureCDSetup) asks of its controller: the kind of CD the station writes (a
	/// DPSCDType name), the most megabytes and pictures it writes on one, Save and Cancel.
	/// </summary>
	public interface IFormPictureCDSetupController
	{
		void Save();
		void Cancel();
		void SetViewSettings(ViewSettings vs);
		string TitleTextKey { get; }
		string TypeOfCD { get; set; }
		string GetMaxMB { get; }
		int GetMaxPixToCD { get; }
	}

	/// <summary>
	/// The picture CD setup: one of the CD kinds the station writes, and the limits of one CD.
	/// </summary>
	public class FormPictureCDSetup : FormSetupBase, IKioskViewTransition
	{
		/// <summary>
		/// Index i is button i, label i and the name stored, so reordering moves the rows and
		/// renaming changes what the controller receives.
		/// </summary>
		private static readonly string[] CDTypes = { "PictureCD", "RetailerCD", "ShoeboxCD", "TargetCD" };
		private ImageToggleButton[] _typeButtons;
		private RadioGroup _typeGroup;
		private TransparentLabel lblMaxMB;
		private TransparentLabel lblMaxPictures;
		private ViewSettings _viewSettings;

		public FormPictureCDSetup(ViewSettings vs) : base(vs)
		{
			_viewSettings = vs;
			InitializeComponent();
		}

		private IFormPictureCDSetupController MyController
		{
			get { return (IFormPictureCDSetupController)Controller; }
		}

		public void KioskViewActivated()
		{
			MyController.SetViewSettings(_viewSettings);
			lblTitle.TextDatabaseKey = MyController.TitleTextKey;
			// A kind not in CDTypes gives -1, which leaves every button unchecked before the group
			// initializes.
			int selected = Array.IndexOf(CDTypes, MyController.TypeOfCD);
			for (int i = 0; i < _typeButtons.Length; i++)
				_typeButtons[i].Checked = (i == selected);
			_typeGroup.Initialize();
			lblMaxMB.Text = MediaSupport.Instance.GetTextString("FormPictureCDSetup.lblMaxMB") + " " + MyController.GetMaxMB;
			lblMaxPictures.Text = MediaSupport.Instance.GetTextString("FormPictureCDSetup.lblMaxPictures") + " " + MyController.GetMaxPixToCD;
			btnSave.Enabled = false;
		}

		protected override void btnSave_Click(object sender, EventArgs e)
		{
			// If several buttons were checked, the last one wins; if none is checked, TypeOfCD
			// keeps its value.
			for (int i = 0; i < _typeButtons.Length; i++)
			{
				if (_typeButtons[i].Checked)
					MyController.TypeOfCD = CDTypes[i];
			}
			MyController.Save();
		}

		protected override void btnCancel_Click(object sender, EventArgs e)
		{
			MyController.Cancel();
		}

		private void typeGroup_SelectionChanged(object sender, EventArgs e)
		{
			btnSave.Enabled = true;
		}

		private TransparentLabel NewLabel(string name, string key, int x, int y, int width)
		{
			TransparentLabel label = new TransparentLabel();
			label.Name = name;
			label.DatabaseKey = key;
			label.TextDatabaseKey = key;
			label.FontCategory = TextCategory.NoCategory;
			label.Font = new Font("Arial", 9.75F, FontStyle.Bold);
			label.ForeColor = Color.White;
			label.TextAlign = ContentAlignment.MiddleLeft;
			label.Location = new Point(x, y);
			label.Size = new Size(width, 43);
			return label;
		}

		/// <summary>
		/// Rows sit 55 pixels apart starting at y=95, so with four kinds the buttons are at 95,
		/// 150, 205 and 260. The MB label lands at 335 and the pictures label at 385.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			_typeButtons = new ImageToggleButton[CDTypes.Length];
			for (int i = 0; i < CDTypes.Length; i++)
			{
				ImageToggleButton button = new ImageToggleButton();
				button.Name = "btn" + CDTypes[i];
				button.DatabaseKey = "CommonAdminForm.RadioButton";
				button.Location = new Point(21, 95 + 55 * i);
				button.Size = new Size(43, 43);
				_typeButtons[i] = button;
				this.Controls.Add(button);
				this.Controls.SetChildIndex(button, 0);
				TransparentLabel label = NewLabel("lbl" + CDTypes[i], "FormPictureCDSetup." + CDTypes[i], 80, 95 + 55 * i, 400);
				this.Controls.Add(label);
				this.Controls.SetChildIndex(label, 0);
			}
			_typeGroup = new RadioGroup(_typeButtons);
			_typeGroup.AlwaysOneChecked = true;
			_typeGroup.SelectionChanged += new EventHandler(this.typeGroup_SelectionChanged);

			this.lblMaxMB = NewLabel("lblMaxMB", "", 21, 95 + 55 * CDTypes.Length + 20, 600);
			this.lblMaxPictures = NewLabel("lblMaxPictures", "", 21, 95 + 55 * CDTypes.Length + 70, 600);
			this.Controls.Add(this.lblMaxMB);
			this.Controls.Add(this.lblMaxPictures);
			this.Controls.SetChildIndex(this.lblMaxMB, 0);
			this.Controls.SetChildIndex(this.lblMaxPictures, 0);
			this.Name = "FormPictureCDSetup";
			this.ResumeLayout(false);
		}
	}
}
