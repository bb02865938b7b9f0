/*
 * Edits the pricing settings through a controller reached via the inherited Controller property.
 * The screen forwards each click to the controller and then redraws from it. On activation it
 * calls EnteringForm, copies PricingEnabled to the toggle and refreshes. After every toggle or
 * currency change, UpdateControls reads the currency name key, the sample text, both arrow states
 * and whether Save is enabled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.Admin.PricingSetup
{
	/// <summary>
	/// The pricing setup: pricing on or off, the currency (one of PricingSettingsPrivate CurrencyChoices, chosen with the
	/// up and down arrows, with a sample amount in its format), and the pricing data loaded from media (FormPricingSetupController).
	/// </summary>
	public class FormPricingSetup : FormSetupBase, IKioskViewTransition
	{
		private ImageToggleButton btnPricingEnabled;
		private TransparentLabel lblPricingEnabled;
		private TransparentLabel lblCurrency;
		private TransparentLabel lblCurrencyName;
		private ImageButton btnCurrencyUp;
		private ImageButton btnCurrencyDown;
		private TransparentLabel lblCurrencySample;
		private ImageButton btnLoadPricingData;

		public FormPricingSetup(ViewSettings vs) : base(vs)
		{
			InitializeComponent();
		}

		/// <summary>
		/// The cast throws InvalidCastException when the view's controller does not implement
		/// IFormPricingSetupController.
		/// </summary>
		private IFormPricingSetupController MyController
		{
			get { return (IFormPricingSetupController)Controller; }
		}

		public void KioskViewActivated()
		{
			// EnteringForm gets the form and runs before any value is read, so the toggle and
			// labels show the state it sets up.
			MyController.EnteringForm(this);
			btnPricingEnabled.Checked = MyController.PricingEnabled;
			UpdateControls();
		}

		private void UpdateControls()
		{
			lblCurrencyName.TextDatabaseKey = MyController.GetCurrencyNameKey();
			lblCurrencySample.Text = MyController.GetCurrencyFormatSample();
			btnCurrencyUp.Enabled = MyController.UpArrowEnabled();
			btnCurrencyDown.Enabled = MyController.DownArrowEnabled();
			// Save stays enabled only while the controller reports ChangesMade, which is why every
			// edit handler calls this refresh.
			btnSave.Enabled = MyController.ChangesMade;
		}

		protected override void btnSave_Click(object sender, EventArgs e)
		{
			MyController.SaveSettings();
		}

		protected override void btnCancel_Click(object sender, EventArgs e)
		{
			MyController.Cancel();
		}

		private void btnPricingEnabled_Click(object sender, EventArgs e)
		{
			MyController.PricingEnabled = btnPricingEnabled.Checked;
			UpdateControls();
		}

		private void btnCurrencyUp_Click(object sender, EventArgs e)
		{
			// The up arrow moves to the previous currency and the down arrow to the next.
			MyController.PrevCurrency();
			UpdateControls();
		}

		private void btnCurrencyDown_Click(object sender, EventArgs e)
		{
			MyController.NextCurrency();
			UpdateControls();
		}

		private void btnLoadPricingData_Click(object sender, EventArgs e)
		{
			MyController.LoadPricingData();
		}

		/// <summary>
		/// The same key serves as DatabaseKey and TextDatabaseKey. Labels whose text is set in code
		/// get an empty key.
		/// </summary>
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

		private ImageButton NewButton(string name, string key, string textKey, int x, int y, int width, EventHandler click)
		{
			ImageButton button = new ImageButton();
			button.Name = name;
			button.DatabaseKey = key;
			button.TextDatabaseKey = textKey;
			button.Location = new Point(x, y);
			button.Size = new Size(width, 43);
			button.Click += click;
			return button;
		}

		/// <summary>
		/// The base constructor has already built lblTitle, so only its keys are set here. Each new
		/// control is moved to child index 0 after AddRange, putting it above the base's controls;
		/// the last one in the array ends up on top.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.lblTitle.DatabaseKey = "FormPricingSetup.lblTitle";
			this.lblTitle.TextDatabaseKey = "FormPricingSetup.lblTitle";

			this.btnPricingEnabled = new ImageToggleButton();
			this.btnPricingEnabled.Name = "btnPricingEnabled";
			this.btnPricingEnabled.DatabaseKey = "CommonAdminForm.Checkbox";
			this.btnPricingEnabled.Location = new Point(21, 95);
			this.btnPricingEnabled.Size = new Size(43, 43);
			this.btnPricingEnabled.Click += new EventHandler(this.btnPricingEnabled_Click);
			this.lblPricingEnabled = NewLabel("lblPricingEnabled", "FormPricingSetup.lblPricingEnabled", 80, 95, 600);

			this.lblCurrency = NewLabel("lblCurrency", "FormPricingSetup.lblCurrency", 21, 170, 200);
			this.lblCurrencyName = NewLabel("lblCurrencyName", "", 230, 170, 250);
			this.btnCurrencyUp = NewButton("btnCurrencyUp", "CommonForm.btnSmallUpArrow", "", 490, 170, 43, new EventHandler(this.btnCurrencyUp_Click));
			this.btnCurrencyDown = NewButton("btnCurrencyDown", "CommonForm.btnSmallDownArrow", "", 540, 170, 43, new EventHandler(this.btnCurrencyDown_Click));
			this.lblCurrencySample = NewLabel("lblCurrencySample", "", 600, 170, 200);
			this.btnLoadPricingData = NewButton("btnLoadPricingData", "CommonAdminForm.Button", "FormPricingSetup.btnLoadPricingData", 21, 245, 250,
				new EventHandler(this.btnLoadPricingData_Click));

			Control[] controls = new Control[] {
				this.btnPricingEnabled, this.lblPricingEnabled, this.lblCurrency, this.lblCurrencyName, this.btnCurrencyUp,
				this.btnCurrencyDown, this.lblCurrencySample, this.btnLoadPricingData };
			this.Controls.AddRange(controls);
			foreach (Control control in controls)
			{
				this.Controls.SetChildIndex(control, 0);
			}
			this.Name = "FormPricingSetup";
			this.ResumeLayout(false);
		}

		#region IFormPricingSetupController
		public interface IFormPricingSetupController
		{
			void EnteringForm(FormPricingSetup form);
			bool PricingEnabled { get; set; }
			bool ChangesMade { get; }
			string GetCurrencyNameKey();
			string GetCurrencyFormatSample();
			bool UpArrowEnabled();
			bool DownArrowEnabled();
			void PrevCurrency();
			void NextCurrency();
			void LoadPricingData();
			void SaveSettings();
			void Cancel();
		}
		#endregion
	}
}
