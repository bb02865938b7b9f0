/*
 * Lets the user switch each user-mode setting of the "input_device" category on or off for
 * "Modeless", ten at a time. On activation it reads the settings from the controller and copies
 * each one's current enabled flag into a sorted map keyed by DatabaseKey. The ten toggle buttons
 * show one page of that map, and clicks write back into it through setDataValue. The arrow buttons
 * change the page and redraw it. The Save action compares the map with each setting's stored
 * state, writes only the differences, then clears the cached user-mode settings before running the
 * base action.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Media;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using static Velneto.RetailPlatform.Config.UserModeSettings;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Setup
{
	public class FormEnableInputSourcesXL : SetupKioskFormBaseXL, Microsoft.ApplicationBlocks.UIProcess.IKioskActionSettings, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition
	{
		#region Variables

		/// <summary>
		/// Pending values, DatabaseKey to bool. Filled on activation, changed by clicks, read by
		/// HandleAction. Edits survive page changes because they are kept here rather than in the
		/// buttons.
		/// </summary>
		private SortedList Settings;
		/// <summary>
		/// Settings in display order; page p shows indexes p*10 through p*10+9.
		/// </summary>
		private UserModeSetting[] m_ActiveSettings;
		/// <summary>
		/// Zero-based page index, shared by the paging handlers, LoadUserModeSettings and
		/// refreshPageButton.
		/// </summary>
		private int int_curPage;

		#endregion

		#region Controls

		private TransparentLabel noneAvailLabel;
		private ImageButton previousBtn;
		private ImageButton nextBtn;
		private ImageToggleButton[] optionTogBtns;

		#endregion

		/// <summary>
		/// Set by any toggle click, even one that restores the original value; PromptForVerify
		/// reports it.
		/// </summary>
		private bool ChangesMade;
		private LoggingHelper _logger;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel option1TogBtn;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel option2TogBtn;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel option3TogBtn;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel option5TogBtn;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel option4TogBtn;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel option10TogBtn;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel option9TogBtn;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel option8TogBtn;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel option7TogBtn;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel option6TogBtn;
		private DummyController _dummy;

		/// <summary>
		/// With no controller attached and DebugMode on, returns a lazily created DummyController
		/// whose methods give empty results, so the screen can open with zero settings.
		/// </summary>
		private FormEnableInputSources.IController MyController
		{
			get
			{
				if (Controller == null && DebugMode)
				{
					if (_dummy == null)
						_dummy = new DummyController(null);
					return _dummy;
				}
				return Controller as FormEnableInputSources.IController;
			}
		}

		#region MediaManagement

		/// <summary>
		/// resolve all media for this window
		/// </summary>
		private Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;

		#endregion MediaManagement

		public FormEnableInputSourcesXL(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings) : base(viewSettings)
		{

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Settings = new SortedList();
			// Array order ties label n to button n: setDataValue indexes lable - 1, and
			// LoadUserModeSettings fills slot i with setting page*10+i. Buttons 1 to 5 form the
			// left column and 6 to 10 the right.
			optionTogBtns = new ImageToggleButton[]{option1TogBtn, option2TogBtn, option3TogBtn,
													   option4TogBtn, option5TogBtn, option6TogBtn,
													   option7TogBtn, option8TogBtn, option9TogBtn,
													   option10TogBtn};
		}


		/// <summary>
		/// The index is not bounded here; the handler relies on refreshPageButton disabling
		/// Previous on page 0.
		/// </summary>
		private void previousBtn_Click(object sender, System.EventArgs e)
		{
			int_curPage--;
			LoadUserModeSettings();
		}


		/// <summary>
		/// Likewise relies on Next being disabled on the last page.
		/// </summary>
		private void nextBtn_Click(object sender, System.EventArgs e)
		{
			int_curPage++;
			LoadUserModeSettings();
		}





		/// <summary>
		/// set the value to the array list
		/// </summary>
		private void setDataValue(bool check, int lable)
		{
			ChangesMade = true;

			try
			{
				// Only keys already in the map are updated, so a button still holding the
				// designer's empty TextDatabaseKey adds nothing; any exception is ignored.
				if (Settings.ContainsKey(optionTogBtns[lable - 1].TextDatabaseKey))
					Settings[optionTogBtns[lable - 1].TextDatabaseKey] = check;
			}
			catch
			{
			}
		}


		/// <summary>
		/// Each handler passes the button's Checked state after the click and its 1-based position.
		/// </summary>
		private void option1TogBtn_Click(object sender, System.EventArgs e)
		{
			if (option1TogBtn.Checked)
			{
				setDataValue(true, 1);
			}
			if (!(option1TogBtn.Checked))
			{
				setDataValue(false, 1);
			}

		}

		private void option2TogBtn_Click(object sender, System.EventArgs e)
		{
			if (option2TogBtn.Checked)
			{
				setDataValue(true, 2);
			}
			if (!(option2TogBtn.Checked))
			{
				setDataValue(false, 2);
			}

		}

		private void option3TogBtn_Click(object sender, System.EventArgs e)
		{
			if (option3TogBtn.Checked)
			{
				setDataValue(true, 3);
			}
			if (!(option3TogBtn.Checked))
			{
				setDataValue(false, 3);
			}

		}

		private void option4TogBtn_Click(object sender, System.EventArgs e)
		{
			if (option4TogBtn.Checked)
			{
				setDataValue(true, 4);
			}
			if (!(option4TogBtn.Checked))
			{
				setDataValue(false, 4);
			}

		}

		private void option5TogBtn_Click(object sender, System.EventArgs e)
		{
			if (option5TogBtn.Checked)
			{
				setDataValue(true, 5);
			}
			if (!(option5TogBtn.Checked))
			{
				setDataValue(false, 5);
			}

		}

		private void option6TogBtn_Click(object sender, System.EventArgs e)
		{
			if (option6TogBtn.Checked)
			{
				setDataValue(true, 6);
			}
			if (!(option6TogBtn.Checked))
			{
				setDataValue(false, 6);
			}

		}

		private void option7TogBtn_Click(object sender, System.EventArgs e)
		{
			if (option7TogBtn.Checked)
			{
				setDataValue(true, 7);
			}
			if (!(option7TogBtn.Checked))
			{
				setDataValue(false, 7);
			}

		}

		private void option8TogBtn_Click(object sender, System.EventArgs e)
		{
			if (option8TogBtn.Checked)
			{
				setDataValue(true, 8);
			}
			if (!(option8TogBtn.Checked))
			{
				setDataValue(false, 8);
			}

		}

		private void option9TogBtn_Click(object sender, System.EventArgs e)
		{
			if (option9TogBtn.Checked)
			{
				setDataValue(true, 9);
			}
			if (!(option9TogBtn.Checked))
			{
				setDataValue(false, 9);
			}

		}

		private void option10TogBtn_Click(object sender, System.EventArgs e)
		{
			if (option10TogBtn.Checked)
			{
				setDataValue(true, 10);
			}
			if (!(option10TogBtn.Checked))
			{
				setDataValue(false, 10);
			}

		}

		/// <summary>
		/// Runs at the start of every activation, so page and pending values from an earlier visit
		/// are dropped.
		/// </summary>
		private void initialization()
		{
			ChangesMade = false;

			try
			{
				int_curPage = 0;
				Settings.Clear();
			}
			catch
			{
			}
		}



		/// <summary>
		/// Whether the action button is visible
		/// </summary>
		public bool ActionVisible
		{
			get { return true; }
		}

		/// <summary>
		/// The graphic of the action button
		/// </summary>
		public string ActionGraphicKey
		{
			get { return "Navigate.Action.Done"; }
		}

		/// <summary>
		/// The textkey for the text label of the button
		/// </summary>
		public string ActionTextKey
		{
			get { return "Navigate.Save"; }
		}

		#region IKioskViewTransition Members

		/// <summary>
		/// Raise initialization activities
		/// </summary>
		public void KioskViewActivated()
		{


			initialization();
			try
			{
				// If this lookup or the fill below throws, the map keeps whatever was added so
				// far, and later steps run on that partial state.
				UserModeCategory aCategory = MyController.GetCategory("input_device");
				m_ActiveSettings = MyController.GetUserModesForCategory(aCategory.Name);
				for (int i = 0; i < m_ActiveSettings.Length; i++)
				{
					// Add throws on a duplicate DatabaseKey, which ends the fill at that entry.
					Settings.Add(m_ActiveSettings[i].DatabaseKey, m_ActiveSettings[i].IsEnabled("Modeless"));
				}
			}
			catch
			{
			}

			LoadUserModeSettings();

		}

		private void LoadUserModeSettings()
		{
			try
			{
				// All ten are shown first and unused slots hidden afterwards, so returning from a
				// short last page restores every button.
				for (int i = 0; i < 10; i++)
					optionTogBtns[i].Visible = true;
				int numOfControlsUsed = 0;
				// Example with 23 settings: 23 / 10 = 2, so pages 0 and 1 use 10 buttons and page
				// 2 uses 23 % 10 = 3.
				if (int_curPage == (m_ActiveSettings.Length / 10))
				{
					numOfControlsUsed = m_ActiveSettings.Length % 10;
				}
				else
				{
					numOfControlsUsed = 10;
				}
				//Set the Text for the ImageToggleButtons
				for (int i = 0; i < numOfControlsUsed; i++)
				{
					UserModeSetting userMode = m_ActiveSettings[int_curPage * 10 + i];
					optionTogBtns[i].TextDatabaseKey = userMode.DatabaseKey;
					// The cast needs the key to be present in the map; a missing key throws and
					// the catch leaves the page partly drawn.
					bool SettingValue = (bool)Settings[userMode.DatabaseKey];
					if (SettingValue == true)
						optionTogBtns[i].Checked = true;

					if (SettingValue == false)
						optionTogBtns[i].Checked = false;
				}
				//set the rest of the ImageToggleButtons to visible=false
				for (int i = numOfControlsUsed; i < 10; i++)
					optionTogBtns[i].Visible = false;
				refreshPageButton();

			}
			catch
			{
			}

		}


		/// <summary>
		/// enable or disable the page buttons
		/// </summary>
		private void refreshPageButton()
		{
			// Previous is disabled on page 0. Next is disabled on page (Length - 1) / 10, the last
			// page that holds items. With 23 settings this is page 2; with 20 it is page 1. With
			// zero settings, (0 - 1) / 10 truncates to 0, so both arrows are disabled.
			if (int_curPage >= 0 && int_curPage <= m_ActiveSettings.Length / 10)
			{
				if (int_curPage == 0)
				{
					previousBtn.Enabled = false;
				}
				else if (int_curPage > 0 && int_curPage <= m_ActiveSettings.Length / 10)
				{
					previousBtn.Enabled = true;
				}

				if (int_curPage == (m_ActiveSettings.Length - 1) / 10)
				{
					nextBtn.Enabled = false;
				}
				else if (int_curPage >= 0 && int_curPage < m_ActiveSettings.Length / 10)
				{
					nextBtn.Enabled = true;
				}
			}
		}


		/// <summary>
		/// Tells the base form whether to ask for confirmation, based only on whether any toggle
		/// was clicked.
		/// </summary>
		protected override bool PromptForVerify()
		{
			if (ChangesMade == true)
				return true;
			else
				return false;
		}


		#endregion





		#region Dsigner generated code
		private void InitializeComponent()
		{
			this.noneAvailLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.previousBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.nextBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.option1TogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.option2TogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.option3TogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.option5TogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.option4TogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.option10TogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.option9TogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.option8TogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.option7TogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.option6TogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.SuspendLayout();
			// 
			// noneAvailLabel
			// 
			this.noneAvailLabel.DatabaseKey = null;
			this.noneAvailLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.noneAvailLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.NotApplicable;
			this.noneAvailLabel.ForeColor = System.Drawing.Color.White;
			this.noneAvailLabel.IdentifierForControl = null;
			this.noneAvailLabel.Location = new System.Drawing.Point(0, 0);
			this.noneAvailLabel.Name = "noneAvailLabel";
			this.noneAvailLabel.Size = new System.Drawing.Size(0, 0);
			this.noneAvailLabel.StaticContentControl = true;
			this.noneAvailLabel.TabIndex = 8;
			this.noneAvailLabel.Text = "label";
			this.noneAvailLabel.TextAlignLocked = false;
			this.noneAvailLabel.TextColorKey = null;
			this.noneAvailLabel.TextDatabaseKey = null;
			this.noneAvailLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.NotApplicable;
			this.noneAvailLabel.TextMargin = 0;
			this.noneAvailLabel.TextOpacity = 255;
			this.noneAvailLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.noneAvailLabel.TextUseParentText = true;
			this.noneAvailLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// previousBtn
			// 
			this.previousBtn.AutoClickEnabled = true;
			this.previousBtn.DatabaseKey = "Common.LongArrowPrev";
			this.previousBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ENTER_EMAIL_PAGE;
			this.previousBtn.Hilighted = false;
			this.previousBtn.IdentifierForControl = null;
			this.previousBtn.Location = new System.Drawing.Point(15, 430);
			this.previousBtn.Name = "previousBtn";
			this.previousBtn.SecureLogging = false;
			this.previousBtn.Size = new System.Drawing.Size(44, 44);
			this.previousBtn.StaticContentControl = true;
			this.previousBtn.TabIndex = 25;
			this.previousBtn.Text = "previousBtn";
			this.previousBtn.TextAlignLocked = false;
			this.previousBtn.TextColorKey = null;
			this.previousBtn.TextDatabaseKey = null;
			this.previousBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ENTER_EMAIL_PAGE;
			this.previousBtn.TextMargin = 0;
			this.previousBtn.TextOpacity = 255;
			this.previousBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.previousBtn.TextUseParentText = false;
			this.previousBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.previousBtn.Click += new System.EventHandler(this.previousBtn_Click);
			// 
			// nextBtn
			// 
			this.nextBtn.AutoClickEnabled = true;
			this.nextBtn.DatabaseKey = "Common.LongArrowNext";
			this.nextBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ENTER_EMAIL_PAGE;
			this.nextBtn.Hilighted = false;
			this.nextBtn.IdentifierForControl = null;
			this.nextBtn.Location = new System.Drawing.Point(730, 430);
			this.nextBtn.Name = "nextBtn";
			this.nextBtn.SecureLogging = false;
			this.nextBtn.Size = new System.Drawing.Size(44, 44);
			this.nextBtn.StaticContentControl = true;
			this.nextBtn.TabIndex = 26;
			this.nextBtn.Text = "nextBtn";
			this.nextBtn.TextAlignLocked = false;
			this.nextBtn.TextColorKey = null;
			this.nextBtn.TextDatabaseKey = null;
			this.nextBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ENTER_EMAIL_PAGE;
			this.nextBtn.TextMargin = 0;
			this.nextBtn.TextOpacity = 255;
			this.nextBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.nextBtn.TextUseParentText = false;
			this.nextBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.nextBtn.Click += new System.EventHandler(this.nextBtn_Click);
			// 
			// option1TogBtn
			// 
			this.option1TogBtn.ButtonClickTogglesHighlight = true;
			this.option1TogBtn.ButtonSize = new System.Drawing.Size(61, 61);
			this.option1TogBtn.Checked = false;
			this.option1TogBtn.DatabaseKey = "Common.Checkbox";
			this.option1TogBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FOLLOW_PATHS;
			this.option1TogBtn.Hilighted = false;
			this.option1TogBtn.IdentifierForControl = null;
			this.option1TogBtn.Location = new System.Drawing.Point(65, 130);
			this.option1TogBtn.Name = "option1TogBtn";
			this.option1TogBtn.SecureLogging = false;
			this.option1TogBtn.Size = new System.Drawing.Size(320, 107);
			this.option1TogBtn.StaticContentControl = true;
			this.option1TogBtn.TabIndex = 27;
			this.option1TogBtn.Text = "option1TogBtn";
			this.option1TogBtn.TextAlignLocked = false;
			this.option1TogBtn.TextColorKey = null;
			this.option1TogBtn.TextDatabaseKey = "";
			this.option1TogBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FOLLOW_PATHS;
			this.option1TogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.option1TogBtn.TextMargin = 0;
			this.option1TogBtn.TextOpacity = 255;
			this.option1TogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.option1TogBtn.TextUseParentText = false;
			this.option1TogBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.option1TogBtn.UseVisualStyleBackColor = true;
			this.option1TogBtn.Click += new System.EventHandler(this.option1TogBtn_Click);
			// 
			// option2TogBtn
			// 
			this.option2TogBtn.ButtonClickTogglesHighlight = true;
			this.option2TogBtn.ButtonSize = new System.Drawing.Size(61, 61);
			this.option2TogBtn.Checked = false;
			this.option2TogBtn.DatabaseKey = "Common.Checkbox";
			this.option2TogBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FOLLOW_PATHS;
			this.option2TogBtn.Hilighted = false;
			this.option2TogBtn.IdentifierForControl = null;
			this.option2TogBtn.Location = new System.Drawing.Point(65, 255);
			this.option2TogBtn.Name = "option2TogBtn";
			this.option2TogBtn.SecureLogging = false;
			this.option2TogBtn.Size = new System.Drawing.Size(320, 107);
			this.option2TogBtn.StaticContentControl = true;
			this.option2TogBtn.TabIndex = 28;
			this.option2TogBtn.Text = "option2TogBtn";
			this.option2TogBtn.TextAlignLocked = false;
			this.option2TogBtn.TextColorKey = null;
			this.option2TogBtn.TextDatabaseKey = "";
			this.option2TogBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FOLLOW_PATHS;
			this.option2TogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.option2TogBtn.TextMargin = 0;
			this.option2TogBtn.TextOpacity = 255;
			this.option2TogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.option2TogBtn.TextUseParentText = false;
			this.option2TogBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.option2TogBtn.UseVisualStyleBackColor = true;
			this.option2TogBtn.Click += new System.EventHandler(this.option2TogBtn_Click);
			// 
			// option3TogBtn
			// 
			this.option3TogBtn.ButtonClickTogglesHighlight = true;
			this.option3TogBtn.ButtonSize = new System.Drawing.Size(61, 61);
			this.option3TogBtn.Checked = false;
			this.option3TogBtn.DatabaseKey = "Common.Checkbox";
			this.option3TogBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FOLLOW_PATHS;
			this.option3TogBtn.Hilighted = false;
			this.option3TogBtn.IdentifierForControl = null;
			this.option3TogBtn.Location = new System.Drawing.Point(65, 380);
			this.option3TogBtn.Name = "option3TogBtn";
			this.option3TogBtn.SecureLogging = false;
			this.option3TogBtn.Size = new System.Drawing.Size(320, 107);
			this.option3TogBtn.StaticContentControl = true;
			this.option3TogBtn.TabIndex = 29;
			this.option3TogBtn.Text = "option3TogBtn";
			this.option3TogBtn.TextAlignLocked = false;
			this.option3TogBtn.TextColorKey = null;
			this.option3TogBtn.TextDatabaseKey = "";
			this.option3TogBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FOLLOW_PATHS;
			this.option3TogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.option3TogBtn.TextMargin = 0;
			this.option3TogBtn.TextOpacity = 255;
			this.option3TogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.option3TogBtn.TextUseParentText = false;
			this.option3TogBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.option3TogBtn.UseVisualStyleBackColor = true;
			this.option3TogBtn.Click += new System.EventHandler(this.option3TogBtn_Click);
			// 
			// option5TogBtn
			// 
			this.option5TogBtn.ButtonClickTogglesHighlight = true;
			this.option5TogBtn.ButtonSize = new System.Drawing.Size(61, 61);
			this.option5TogBtn.Checked = false;
			this.option5TogBtn.DatabaseKey = "Common.Checkbox";
			this.option5TogBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FOLLOW_PATHS;
			this.option5TogBtn.Hilighted = false;
			this.option5TogBtn.IdentifierForControl = null;
			this.option5TogBtn.Location = new System.Drawing.Point(65, 630);
			this.option5TogBtn.Name = "option5TogBtn";
			this.option5TogBtn.SecureLogging = false;
			this.option5TogBtn.Size = new System.Drawing.Size(320, 107);
			this.option5TogBtn.StaticContentControl = true;
			this.option5TogBtn.TabIndex = 31;
			this.option5TogBtn.Text = "option5TogBtn";
			this.option5TogBtn.TextAlignLocked = false;
			this.option5TogBtn.TextColorKey = null;
			this.option5TogBtn.TextDatabaseKey = "";
			this.option5TogBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FOLLOW_PATHS;
			this.option5TogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.option5TogBtn.TextMargin = 0;
			this.option5TogBtn.TextOpacity = 255;
			this.option5TogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.option5TogBtn.TextUseParentText = false;
			this.option5TogBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.option5TogBtn.UseVisualStyleBackColor = true;
			this.option5TogBtn.Click += new System.EventHandler(this.option5TogBtn_Click);
			// 
			// option4TogBtn
			// 
			this.option4TogBtn.ButtonClickTogglesHighlight = true;
			this.option4TogBtn.ButtonSize = new System.Drawing.Size(61, 61);
			this.option4TogBtn.Checked = false;
			this.option4TogBtn.DatabaseKey = "Common.Checkbox";
			this.option4TogBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FOLLOW_PATHS;
			this.option4TogBtn.Hilighted = false;
			this.option4TogBtn.IdentifierForControl = null;
			this.option4TogBtn.Location = new System.Drawing.Point(65, 505);
			this.option4TogBtn.Name = "option4TogBtn";
			this.option4TogBtn.SecureLogging = false;
			this.option4TogBtn.Size = new System.Drawing.Size(320, 107);
			this.option4TogBtn.StaticContentControl = true;
			this.option4TogBtn.TabIndex = 30;
			this.option4TogBtn.Text = "option4TogBtn";
			this.option4TogBtn.TextAlignLocked = false;
			this.option4TogBtn.TextColorKey = null;
			this.option4TogBtn.TextDatabaseKey = "";
			this.option4TogBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FOLLOW_PATHS;
			this.option4TogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.option4TogBtn.TextMargin = 0;
			this.option4TogBtn.TextOpacity = 255;
			this.option4TogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.option4TogBtn.TextUseParentText = false;
			this.option4TogBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.option4TogBtn.UseVisualStyleBackColor = true;
			this.option4TogBtn.Click += new System.EventHandler(this.option4TogBtn_Click);
			// 
			// option10TogBtn
			// 
			this.option10TogBtn.ButtonClickTogglesHighlight = true;
			this.option10TogBtn.ButtonSize = new System.Drawing.Size(61, 61);
			this.option10TogBtn.Checked = false;
			this.option10TogBtn.DatabaseKey = "Common.Checkbox";
			this.option10TogBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FOLLOW_PATHS;
			this.option10TogBtn.Hilighted = false;
			this.option10TogBtn.IdentifierForControl = null;
			this.option10TogBtn.Location = new System.Drawing.Point(395, 630);
			this.option10TogBtn.Name = "option10TogBtn";
			this.option10TogBtn.SecureLogging = false;
			this.option10TogBtn.Size = new System.Drawing.Size(320, 107);
			this.option10TogBtn.StaticContentControl = true;
			this.option10TogBtn.TabIndex = 36;
			this.option10TogBtn.Text = "option10TogBtn";
			this.option10TogBtn.TextAlignLocked = false;
			this.option10TogBtn.TextColorKey = null;
			this.option10TogBtn.TextDatabaseKey = "";
			this.option10TogBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FOLLOW_PATHS;
			this.option10TogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.option10TogBtn.TextMargin = 0;
			this.option10TogBtn.TextOpacity = 255;
			this.option10TogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.option10TogBtn.TextUseParentText = false;
			this.option10TogBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.option10TogBtn.UseVisualStyleBackColor = true;
			this.option10TogBtn.Click += new System.EventHandler(this.option10TogBtn_Click);
			// 
			// option9TogBtn
			// 
			this.option9TogBtn.ButtonClickTogglesHighlight = true;
			this.option9TogBtn.ButtonSize = new System.Drawing.Size(61, 61);
			this.option9TogBtn.Checked = false;
			this.option9TogBtn.DatabaseKey = "Common.Checkbox";
			this.option9TogBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FOLLOW_PATHS;
			this.option9TogBtn.Hilighted = false;
			this.option9TogBtn.IdentifierForControl = null;
			this.option9TogBtn.Location = new System.Drawing.Point(395, 505);
			this.option9TogBtn.Name = "option9TogBtn";
			this.option9TogBtn.SecureLogging = false;
			this.option9TogBtn.Size = new System.Drawing.Size(320, 107);
			this.option9TogBtn.StaticContentControl = true;
			this.option9TogBtn.TabIndex = 35;
			this.option9TogBtn.Text = "option9TogBtn";
			this.option9TogBtn.TextAlignLocked = false;
			this.option9TogBtn.TextColorKey = null;
			this.option9TogBtn.TextDatabaseKey = "";
			this.option9TogBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FOLLOW_PATHS;
			this.option9TogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.option9TogBtn.TextMargin = 0;
			this.option9TogBtn.TextOpacity = 255;
			this.option9TogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.option9TogBtn.TextUseParentText = false;
			this.option9TogBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.option9TogBtn.UseVisualStyleBackColor = true;
			this.option9TogBtn.Click += new System.EventHandler(this.option9TogBtn_Click);
			// 
			// option8TogBtn
			// 
			this.option8TogBtn.ButtonClickTogglesHighlight = true;
			this.option8TogBtn.ButtonSize = new System.Drawing.Size(61, 61);
			this.option8TogBtn.Checked = false;
			this.option8TogBtn.DatabaseKey = "Common.Checkbox";
			this.option8TogBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FOLLOW_PATHS;
			this.option8TogBtn.Hilighted = false;
			this.option8TogBtn.IdentifierForControl = null;
			this.option8TogBtn.Location = new System.Drawing.Point(395, 380);
			this.option8TogBtn.Name = "option8TogBtn";
			this.option8TogBtn.SecureLogging = false;
			this.option8TogBtn.Size = new System.Drawing.Size(320, 107);
			this.option8TogBtn.StaticContentControl = true;
			this.option8TogBtn.TabIndex = 34;
			this.option8TogBtn.Text = "option8TogBtn";
			this.option8TogBtn.TextAlignLocked = false;
			this.option8TogBtn.TextColorKey = null;
			this.option8TogBtn.TextDatabaseKey = "";
			this.option8TogBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FOLLOW_PATHS;
			this.option8TogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.option8TogBtn.TextMargin = 0;
			this.option8TogBtn.TextOpacity = 255;
			this.option8TogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.option8TogBtn.TextUseParentText = false;
			this.option8TogBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.option8TogBtn.UseVisualStyleBackColor = true;
			this.option8TogBtn.Click += new System.EventHandler(this.option8TogBtn_Click);
			// 
			// option7TogBtn
			// 
			this.option7TogBtn.ButtonClickTogglesHighlight = true;
			this.option7TogBtn.ButtonSize = new System.Drawing.Size(61, 61);
			this.option7TogBtn.Checked = false;
			this.option7TogBtn.DatabaseKey = "Common.Checkbox";
			this.option7TogBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FOLLOW_PATHS;
			this.option7TogBtn.Hilighted = false;
			this.option7TogBtn.IdentifierForControl = null;
			this.option7TogBtn.Location = new System.Drawing.Point(395, 255);
			this.option7TogBtn.Name = "option7TogBtn";
			this.option7TogBtn.SecureLogging = false;
			this.option7TogBtn.Size = new System.Drawing.Size(320, 107);
			this.option7TogBtn.StaticContentControl = true;
			this.option7TogBtn.TabIndex = 33;
			this.option7TogBtn.Text = "option7TogBtn";
			this.option7TogBtn.TextAlignLocked = false;
			this.option7TogBtn.TextColorKey = null;
			this.option7TogBtn.TextDatabaseKey = "";
			this.option7TogBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FOLLOW_PATHS;
			this.option7TogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.option7TogBtn.TextMargin = 0;
			this.option7TogBtn.TextOpacity = 255;
			this.option7TogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.option7TogBtn.TextUseParentText = false;
			this.option7TogBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.option7TogBtn.UseVisualStyleBackColor = true;
			this.option7TogBtn.Click += new System.EventHandler(this.option7TogBtn_Click);
			// 
			// option6TogBtn
			// 
			this.option6TogBtn.ButtonClickTogglesHighlight = true;
			this.option6TogBtn.ButtonSize = new System.Drawing.Size(61, 61);
			this.option6TogBtn.Checked = false;
			this.option6TogBtn.DatabaseKey = "Common.Checkbox";
			this.option6TogBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FOLLOW_PATHS;
			this.option6TogBtn.Hilighted = false;
			this.option6TogBtn.IdentifierForControl = null;
			this.option6TogBtn.Location = new System.Drawing.Point(395, 130);
			this.option6TogBtn.Name = "option6TogBtn";
			this.option6TogBtn.SecureLogging = false;
			this.option6TogBtn.Size = new System.Drawing.Size(320, 107);
			this.option6TogBtn.StaticContentControl = true;
			this.option6TogBtn.TabIndex = 32;
			this.option6TogBtn.Text = "option6TogBtn";
			this.option6TogBtn.TextAlignLocked = false;
			this.option6TogBtn.TextColorKey = null;
			this.option6TogBtn.TextDatabaseKey = "";
			this.option6TogBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FOLLOW_PATHS;
			this.option6TogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.option6TogBtn.TextMargin = 0;
			this.option6TogBtn.TextOpacity = 255;
			this.option6TogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.option6TogBtn.TextUseParentText = false;
			this.option6TogBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.option6TogBtn.UseVisualStyleBackColor = true;
			this.option6TogBtn.Click += new System.EventHandler(this.option6TogBtn_Click);
			// 
			// FormEnableInputSourcesXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.option10TogBtn);
			this.Controls.Add(this.option9TogBtn);
			this.Controls.Add(this.option8TogBtn);
			this.Controls.Add(this.option7TogBtn);
			this.Controls.Add(this.option6TogBtn);
			this.Controls.Add(this.option5TogBtn);
			this.Controls.Add(this.option4TogBtn);
			this.Controls.Add(this.option3TogBtn);
			this.Controls.Add(this.option2TogBtn);
			this.Controls.Add(this.previousBtn);
			this.Controls.Add(this.nextBtn);
			this.Controls.Add(this.noneAvailLabel);
			this.Controls.Add(this.option1TogBtn);
			this.MessageTextKey = "FormEnableInput.Message";
			this.Name = "FormEnableInputSourcesXL";
			this.Text = "FormEnableInputSources";
			this.Controls.SetChildIndex(this.option1TogBtn, 0);
			this.Controls.SetChildIndex(this.noneAvailLabel, 0);
			this.Controls.SetChildIndex(this.nextBtn, 0);
			this.Controls.SetChildIndex(this.previousBtn, 0);
			this.Controls.SetChildIndex(this.option2TogBtn, 0);
			this.Controls.SetChildIndex(this.option3TogBtn, 0);
			this.Controls.SetChildIndex(this.option4TogBtn, 0);
			this.Controls.SetChildIndex(this.option5TogBtn, 0);
			this.Controls.SetChildIndex(this.option6TogBtn, 0);
			this.Controls.SetChildIndex(this.option7TogBtn, 0);
			this.Controls.SetChildIndex(this.option8TogBtn, 0);
			this.Controls.SetChildIndex(this.option9TogBtn, 0);
			this.Controls.SetChildIndex(this.option10TogBtn, 0);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Writes only settings whose pending value differs from the stored one. Exceptions are
		/// ignored, so base.HandleAction runs even if saving fails partway.
		/// </summary>
		public override void HandleAction()
		{
			try
			{
				foreach (UserModeSetting it in m_ActiveSettings)
				{
					bool needToSetEnabled = it.IsEnabled("Modeless");
					// A key missing from the map throws here; writes made before that point stay
					// applied.
					bool newValue = (bool)Settings[it.DatabaseKey];
					if (needToSetEnabled != newValue)
						it.SetEnabled ("Modeless", newValue);
				}
				// Cleared after the writes, so later reads of the cache reload the new values.
				Velneto.PM.AppObjects.CachedUserModeSettings.Clear();
			}
			catch
			{
			}
	
			base.HandleAction();
		}

		/// <summary>
		/// Used only through MyController in debug mode. Every query returns an empty or blank
		/// result, so the screen shows no options and Save changes nothing.
		/// </summary>
		public class DummyController : Microsoft.ApplicationBlocks.UIProcess.KioskFormController, FormEnableInputSources.IController
		{
			public DummyController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
				: base(navigator)
			{
			}

			#region IController Members

			public UserModeCategory[] GetUserModeCategoryList()
			{
				return new UserModeCategory[] {};
			}

			public UserModeDefinition[] GetUserModeList()
			{
				return new UserModeDefinition[]{};
			}

			public UserModeSetting[] GetUserModesForCategory(string cat)
			{
				return new UserModeSetting[] { };
			}

			public UserModeCategory GetCategory(string cat)
			{
				return new UserModeCategory(string.Empty);
			}

			public string GetCurrentlySavedUserMode()
			{
				return string.Empty;
			}

			#endregion
		}
	}
}
