/*
 * A kiosk setup screen that lets the user assign a slot number to each destination, grouped by
 * service level, and then save the choices. Activation hides every row and starts a 100 ms timer;
 * its tick shows a wait dialog, has the controller enter the form, loads the service level keys
 * and shows level 0. ShowServiceLevel fetches that level's settings array and resets paging, and
 * ShowPage fills six on-screen rows starting at Start. Clicking a row records which setting is
 * being changed and shows its willing slots as radio buttons; clicking one writes the slot into
 * that setting and flags changes. The Save action has the controller save, then goes back,
 * navigates to a configured target, or restarts the machine when SaveAction is "reboot".
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Gui.WinForm;
namespace Velneto.PM.Views.Setup.MultiHeadSetup
{
	public class FormSetupRoutingXL : SetupKioskFormBaseXL, IKioskViewTransition, IKioskActionSettings, IKioskNavigationPanelSettings
	{
		#region Initialization

		public FormSetupRoutingXL(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings):
		base(viewSettings)
		{
			InitializeComponent();

			_logger = new LoggingHelper("FormSetupRouting");

			// HandleAction reads this value after saving: empty means go back, "reboot" means
			// restart, and anything else is used as a navigation target.
			_saveAction = viewSettings.Navigator.GetAttribute("SaveAction", "");

			string hideNavigation = viewSettings.Navigator.GetAttribute("HideNavigation", "");
			// HideNavigation is parsed only when it is non-empty; otherwise _navVisible keeps its
			// default of true. Boolean.Parse throws for any text other than true or false.
			if(hideNavigation != null && 0 < hideNavigation.Length)
			{
				_navVisible = !Boolean.Parse(hideNavigation);
			}

			// These arrays are indexed by row position on the page, so _destinations[i], _slots[i]
			// and _hilightPanel[i] must all refer to the same visual row, because row_Click and
			// ShowPage pair them by index.
			this._destinations = new TransparentLabel[]	{
					dest0Label,
					dest1Label,
					dest2Label,
					dest3Label,
					dest4Label,
					dest5Label};
			this._slots = new TransparentLabel[]{
				slot0Label,
				slot1Label,
				slot2Label,
				slot3Label,
				slot4Label,
				slot5Label};


			// The page size is the number of destination labels, six, and the previous and next
			// buttons move Start by this amount.
			nButtonsPerPage = _destinations.Length;

			// Position k in this array must match the button's Tag "k", because idButton_Click
			// parses the Tag to pick WillingSlots[k], while row_Click fills the buttons by array
			// position.
			this._idButtons = new ImageButtonWithLabel[]{
				id0Button,
				id1Button,
				id2Button,
				id3Button,
				id4Button,
				id5Button,
				id6Button,
				id7Button,
				id8Button,
				id9Button,
				id10Button,
				id11Button,
				id12Button,
				id13Button,
				id14Button};
			this._radioIds = new RadioGroup(_idButtons);
			_radioIds.AlwaysOneChecked = true;

			this._hilightPanel = new TransparentPanel[]{
				hilight1,
				hilight2,
				hilight3,
				hilight4,
				hilight5,
				hilight6};
		}

		#endregion Initialization

		#region Code to connect with the Controller
		/// <summary>
		/// The 'as' cast yields null if the controller lacks this interface, so any member access
		/// through it would then throw NullReferenceException.
		/// </summary>
		private FormSetupRouting.IController MyController
		{
			get
			{
				return Controller as FormSetupRouting.IController;
			}
		}
		#endregion

		#region Fields

		/// <summary>
		/// Logging helper
		/// </summary>
		LoggingHelper _logger; 
		
		/// <summary>
		/// Text database keys for the service levels, in the controller's order; _serviceLevelIndex
		/// selects the one being shown.
		/// </summary>
		private string[] _serviceLevels;
		private int _serviceLevelIndex;
		/// <summary>
		/// Settings for the current service level; entries are changed in place when a slot button
		/// is clicked.
		/// </summary>
		private FormSetupRouting.DelegateInfo[] _infoForThisLevel;

		/// <summary>
		/// Absolute index into the settings of the entry shown in row 0 of the page.
		/// </summary>
		private int _infoIndex;

		private TransparentLabel[] _destinations;
		private TransparentLabel[] _slots;
		private int nButtonsPerPage;

		private ImageButtonWithLabel[] _idButtons;
		private RadioGroup _radioIds;
		private TransparentPanel[] _hilightPanel;

		private System.Windows.Forms.Timer _kickoff;

		Velneto.PM.CommonForms.PleaseWaitDialogXL _pleaseWaitDialog = null;

		/// <summary>
		/// Absolute index of the setting whose slot is being chosen, set by row_Click and read by
		/// idButton_Click.
		/// </summary>
		private int _changingIndex;

		private string _saveAction;

		private bool _navVisible = true;

		private System.ComponentModel.Container components = null;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton serviceLevelDownButton;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton serviceLevelUpButton;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel serviceLevelHeader;
		private Velneto.RetailPlatform.Gui.WinForm.TextField serviceLevelText;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel networkIDHeader;
		private Velneto.RetailPlatform.Gui.WinForm.BorderPanel pagingPanel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel dest4Label;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel dest3Label;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel dest2Label;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel dest1Label;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel dest0Label;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel slot4Label;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel slot3Label;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel slot2Label;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel slot1Label;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel slot0Label;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel id0Button;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel id1Button;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel id2Button;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel id3Button;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel id4Button;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel id5Button;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel id6Button;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel id7Button;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel id8Button;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel id9Button;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel id10Button;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel id11Button;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel id12Button;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel id13Button;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel id14Button;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton previousBtn;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton nextBtn;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentPanel hilight6;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentPanel hilight5;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentPanel hilight4;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentPanel hilight3;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentPanel hilight2;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel dest5Label;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel slot5Label;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel destHeader;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox productImageBox;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentPanel hilight1;
		#endregion Fields

		#region Windows Form Designer generated code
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.serviceLevelDownButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.serviceLevelUpButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.serviceLevelHeader = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.serviceLevelText = new Velneto.RetailPlatform.Gui.WinForm.TextField();
			this.networkIDHeader = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.pagingPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
			this.dest4Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.dest3Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.dest2Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.dest1Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.dest0Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.slot4Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.slot3Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.slot2Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.slot1Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.slot0Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.id0Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.id1Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.id2Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.id3Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.id4Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.id5Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.id6Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.id7Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.id8Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.id9Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.id10Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.id11Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.id12Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.id13Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.id14Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.previousBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.nextBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.hilight6 = new Velneto.RetailPlatform.Gui.WinForm.TransparentPanel();
			this.hilight5 = new Velneto.RetailPlatform.Gui.WinForm.TransparentPanel();
			this.hilight4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentPanel();
			this.hilight3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentPanel();
			this.hilight2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentPanel();
			this.dest5Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.slot5Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.destHeader = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.productImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.hilight1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentPanel();
			this.SuspendLayout();
			// 
			// serviceLevelDownButton
			// 
			this.serviceLevelDownButton.AutoClickEnabled = true;
			this.serviceLevelDownButton.DatabaseKey = "Common.SmallArrowDown";
			this.serviceLevelDownButton.FontCategory = TextCategory.MenuText;
			this.serviceLevelDownButton.Hilighted = false;
			this.serviceLevelDownButton.IdentifierForControl = null;
			this.serviceLevelDownButton.Location = new System.Drawing.Point(47, 157);
			this.serviceLevelDownButton.Name = "serviceLevelDownButton";
			this.serviceLevelDownButton.SecureLogging = false;
			this.serviceLevelDownButton.Size = new System.Drawing.Size(75, 43);
			this.serviceLevelDownButton.StaticContentControl = true;
			this.serviceLevelDownButton.TabIndex = 10;
			this.serviceLevelDownButton.Text = "downActiveUserModeButton";
			this.serviceLevelDownButton.TextAlignLocked = false;
			this.serviceLevelDownButton.TextColorKey = null;
			this.serviceLevelDownButton.TextDatabaseKey = null;
			this.serviceLevelDownButton.TextFontCategory = TextCategory.MenuText;
			this.serviceLevelDownButton.TextMargin = 0;
			this.serviceLevelDownButton.TextOpacity = 255;
			this.serviceLevelDownButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.serviceLevelDownButton.TextUseParentText = false;
			this.serviceLevelDownButton.Trimming = System.Drawing.StringTrimming.Word;
			this.serviceLevelDownButton.Click += new	System.EventHandler(this.serviceLevelDownButton_Click);
			// 
			// serviceLevelUpButton
			// 
			this.serviceLevelUpButton.AutoClickEnabled = true;
			this.serviceLevelUpButton.DatabaseKey = "Common.SmallArrowUp";
			this.serviceLevelUpButton.FontCategory = TextCategory.MenuText;
			this.serviceLevelUpButton.Hilighted = false;
			this.serviceLevelUpButton.IdentifierForControl = null;
			this.serviceLevelUpButton.Location = new System.Drawing.Point(47, 112);
			this.serviceLevelUpButton.Name = "serviceLevelUpButton";
			this.serviceLevelUpButton.SecureLogging = false;
			this.serviceLevelUpButton.Size = new System.Drawing.Size(75, 43);
			this.serviceLevelUpButton.StaticContentControl = true;
			this.serviceLevelUpButton.TabIndex = 11;
			this.serviceLevelUpButton.Text = "upActiveUserModeButton";
			this.serviceLevelUpButton.TextAlignLocked = false;
			this.serviceLevelUpButton.TextColorKey = null;
			this.serviceLevelUpButton.TextDatabaseKey = null;
			this.serviceLevelUpButton.TextFontCategory = TextCategory.MenuText;
			this.serviceLevelUpButton.TextMargin = 0;
			this.serviceLevelUpButton.TextOpacity = 255;
			this.serviceLevelUpButton.TextTrimming = System.Drawing.StringTrimming.Word;
			this.serviceLevelUpButton.TextUseParentText = false;
			this.serviceLevelUpButton.Trimming = System.Drawing.StringTrimming.Word;
			this.serviceLevelUpButton.Click += new	System.EventHandler(this.serviceLevelUpButton_Click);
			// 
			// serviceLevelHeader
			// 
			this.serviceLevelHeader.DatabaseKey = "FormSetupRouting.ServiceLevel";
			this.serviceLevelHeader.Font = new	System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.serviceLevelHeader.FontCategory = TextCategory.MenuText;
			this.serviceLevelHeader.ForeColor = System.Drawing.Color.White;
			this.serviceLevelHeader.IdentifierForControl = null;
			this.serviceLevelHeader.Location = new	System.Drawing.Point(141, 108);
			this.serviceLevelHeader.Name = "serviceLevelHeader";
			this.serviceLevelHeader.Size = new System.Drawing.Size(318, 26);
			this.serviceLevelHeader.StaticContentControl = true;
			this.serviceLevelHeader.TabIndex = 8;
			this.serviceLevelHeader.Text = "modeTitleLabel";
			this.serviceLevelHeader.TextAlignLocked = false;
			this.serviceLevelHeader.TextColorKey = null;
			this.serviceLevelHeader.TextDatabaseKey = "FormSetupRouting.ServiceLevel";
			this.serviceLevelHeader.TextFontCategory = TextCategory.MenuText;
			this.serviceLevelHeader.TextMargin = 0;
			this.serviceLevelHeader.TextOpacity = 255;
			this.serviceLevelHeader.TextTrimming = System.Drawing.StringTrimming.Word;
			this.serviceLevelHeader.TextUseParentText = true;
			this.serviceLevelHeader.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// serviceLevelText
			// 
			this.serviceLevelText.DatabaseKey = "Edit.TextBackground";
			this.serviceLevelText.ForeColor = System.Drawing.Color.Black;
			this.serviceLevelText.Location = new System.Drawing.Point(141, 136);
			this.serviceLevelText.Name = "serviceLevelText";
			this.serviceLevelText.Size = new	System.Drawing.Size(336, 40);
			this.serviceLevelText.TabIndex = 12;
			this.serviceLevelText.TextAlign	= System.Drawing.ContentAlignment.MiddleLeft;
			this.serviceLevelText.TextAlignLocked = false;
			this.serviceLevelText.TextColorKey = "Common.Color.Black";
			this.serviceLevelText.TextDatabaseKey = null;
			this.serviceLevelText.TextFontCategory = TextCategory.ControlLabel;
			this.serviceLevelText.TextMargin = 5;
			this.serviceLevelText.TextOpacity = 255;
			this.serviceLevelText.TextTrimming = System.Drawing.StringTrimming.Word;
			this.serviceLevelText.TextUseParentText = true;
			// 
			// networkIDHeader
			// 
			this.networkIDHeader.DatabaseKey = "FormSetupRouting.NetworkID";
			this.networkIDHeader.Font = new	System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.networkIDHeader.FontCategory = TextCategory.MenuText;
			this.networkIDHeader.ForeColor = System.Drawing.Color.White;
			this.networkIDHeader.IdentifierForControl = null;
			this.networkIDHeader.Location = new	System.Drawing.Point(369, 251);
			this.networkIDHeader.Name = "networkIDHeader";
			this.networkIDHeader.Size = new System.Drawing.Size(304, 33);
			this.networkIDHeader.StaticContentControl = true;
			this.networkIDHeader.TabIndex = 15;
			this.networkIDHeader.Text = "modeTitleLabel";
			this.networkIDHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.networkIDHeader.TextAlignLocked = false;
			this.networkIDHeader.TextColorKey = null;
			this.networkIDHeader.TextDatabaseKey = "FormSetupRouting.NetworkID";
			this.networkIDHeader.TextFontCategory = TextCategory.MenuText;
			this.networkIDHeader.TextMargin = 0;
			this.networkIDHeader.TextOpacity = 255;
			this.networkIDHeader.TextTrimming = System.Drawing.StringTrimming.Word;
			this.networkIDHeader.TextUseParentText = true;
			this.networkIDHeader.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// pagingPanel
			// 
			this.pagingPanel.DatabaseKey = "Setup.ShortArrowBar";
			this.pagingPanel.Location = new System.Drawing.Point(0, 693);
			this.pagingPanel.Name = "pagingPanel";
			this.pagingPanel.Size = new System.Drawing.Size(704, 68);
			this.pagingPanel.TabIndex = 180;
			// 
			// dest4Label
			// 
			this.dest4Label.DatabaseKey = "dest4";
			this.dest4Label.Font = new	System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.dest4Label.FontCategory = TextCategory.MenuText;
			this.dest4Label.ForeColor = System.Drawing.Color.White;
			this.dest4Label.IdentifierForControl = null;
			this.dest4Label.Location = new System.Drawing.Point(43, 684);
			this.dest4Label.Name = "dest4Label";
			this.dest4Label.Size = new	System.Drawing.Size(361, 36);
			this.dest4Label.StaticContentControl = true;
			this.dest4Label.TabIndex = 188;
			this.dest4Label.Text = "option1Label";
			this.dest4Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.dest4Label.TextAlignLocked = false;
			this.dest4Label.TextColorKey = null;
			this.dest4Label.TextDatabaseKey = "dest4";
			this.dest4Label.TextFontCategory = TextCategory.MenuText;
			this.dest4Label.TextMargin = 0;
			this.dest4Label.TextOpacity = 255;
			this.dest4Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this.dest4Label.TextUseParentText = true;
			this.dest4Label.Trimming = System.Drawing.StringTrimming.Word;
			this.dest4Label.Click += new System.EventHandler(this.row_Click);
			// 
			// dest3Label
			// 
			this.dest3Label.DatabaseKey = "dest3";
			this.dest3Label.Font = new	System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.dest3Label.FontCategory = TextCategory.MenuText;
			this.dest3Label.ForeColor = System.Drawing.Color.White;
			this.dest3Label.IdentifierForControl = null;
			this.dest3Label.Location = new System.Drawing.Point(43, 609);
			this.dest3Label.Name = "dest3Label";
			this.dest3Label.Size = new	System.Drawing.Size(361, 36);
			this.dest3Label.StaticContentControl = true;
			this.dest3Label.TabIndex = 187;
			this.dest3Label.Text = "option1Label";
			this.dest3Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.dest3Label.TextAlignLocked = false;
			this.dest3Label.TextColorKey = null;
			this.dest3Label.TextDatabaseKey = "dest3";
			this.dest3Label.TextFontCategory = TextCategory.MenuText;
			this.dest3Label.TextMargin = 0;
			this.dest3Label.TextOpacity = 255;
			this.dest3Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this.dest3Label.TextUseParentText = true;
			this.dest3Label.Trimming = System.Drawing.StringTrimming.Word;
			this.dest3Label.Click += new System.EventHandler(this.row_Click);
			// 
			// dest2Label
			// 
			this.dest2Label.DatabaseKey = "dest2";
			this.dest2Label.Font = new	System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.dest2Label.FontCategory = TextCategory.MenuText;
			this.dest2Label.ForeColor = System.Drawing.Color.White;
			this.dest2Label.IdentifierForControl = null;
			this.dest2Label.Location = new System.Drawing.Point(39, 529);
			this.dest2Label.Name = "dest2Label";
			this.dest2Label.Size = new	System.Drawing.Size(361, 36);
			this.dest2Label.StaticContentControl = true;
			this.dest2Label.TabIndex = 186;
			this.dest2Label.Text = "option1Label";
			this.dest2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.dest2Label.TextAlignLocked = false;
			this.dest2Label.TextColorKey = null;
			this.dest2Label.TextDatabaseKey = "dest2";
			this.dest2Label.TextFontCategory = TextCategory.MenuText;
			this.dest2Label.TextMargin = 0;
			this.dest2Label.TextOpacity = 255;
			this.dest2Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this.dest2Label.TextUseParentText = true;
			this.dest2Label.Trimming = System.Drawing.StringTrimming.Word;
			this.dest2Label.Click += new System.EventHandler(this.row_Click);
			// 
			// dest1Label
			// 
			this.dest1Label.DatabaseKey = "dest1";
			this.dest1Label.Font = new	System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.dest1Label.FontCategory = TextCategory.MenuText;
			this.dest1Label.ForeColor = System.Drawing.Color.White;
			this.dest1Label.IdentifierForControl = null;
			this.dest1Label.Location = new System.Drawing.Point(43, 449);
			this.dest1Label.Name = "dest1Label";
			this.dest1Label.Size = new	System.Drawing.Size(361, 36);
			this.dest1Label.StaticContentControl = true;
			this.dest1Label.TabIndex = 185;
			this.dest1Label.Text = "option1Label";
			this.dest1Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.dest1Label.TextAlignLocked = false;
			this.dest1Label.TextColorKey = null;
			this.dest1Label.TextDatabaseKey = "dest1";
			this.dest1Label.TextFontCategory = TextCategory.MenuText;
			this.dest1Label.TextMargin = 0;
			this.dest1Label.TextOpacity = 255;
			this.dest1Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this.dest1Label.TextUseParentText = true;
			this.dest1Label.Trimming = System.Drawing.StringTrimming.Word;
			this.dest1Label.Click += new System.EventHandler(this.row_Click);
			// 
			// dest0Label
			// 
			this.dest0Label.DatabaseKey = "dest0";
			this.dest0Label.Font = new	System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.dest0Label.FontCategory = TextCategory.MenuText;
			this.dest0Label.ForeColor = System.Drawing.Color.White;
			this.dest0Label.IdentifierForControl = null;
			this.dest0Label.Location = new System.Drawing.Point(43, 369);
			this.dest0Label.Name = "dest0Label";
			this.dest0Label.Size = new	System.Drawing.Size(361, 36);
			this.dest0Label.StaticContentControl = true;
			this.dest0Label.TabIndex = 184;
			this.dest0Label.Text = "option1Label";
			this.dest0Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.dest0Label.TextAlignLocked = false;
			this.dest0Label.TextColorKey = null;
			this.dest0Label.TextDatabaseKey = "dest0";
			this.dest0Label.TextFontCategory = TextCategory.MenuText;
			this.dest0Label.TextMargin = 0;
			this.dest0Label.TextOpacity = 255;
			this.dest0Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this.dest0Label.TextUseParentText = true;
			this.dest0Label.Trimming = System.Drawing.StringTrimming.Word;
			this.dest0Label.Click += new System.EventHandler(this.row_Click);
			// 
			// slot4Label
			// 
			this.slot4Label.DatabaseKey = "";
			this.slot4Label.Font = new	System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.slot4Label.FontCategory = TextCategory.MenuText;
			this.slot4Label.ForeColor = System.Drawing.Color.White;
			this.slot4Label.IdentifierForControl = null;
			this.slot4Label.Location = new System.Drawing.Point(405, 684);
			this.slot4Label.Name = "slot4Label";
			this.slot4Label.Size = new	System.Drawing.Size(260, 36);
			this.slot4Label.StaticContentControl = true;
			this.slot4Label.TabIndex = 193;
			this.slot4Label.Text = "label";
			this.slot4Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.slot4Label.TextAlignLocked = false;
			this.slot4Label.TextColorKey = null;
			this.slot4Label.TextDatabaseKey = "";
			this.slot4Label.TextFontCategory = TextCategory.MenuText;
			this.slot4Label.TextMargin = 0;
			this.slot4Label.TextOpacity = 255;
			this.slot4Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this.slot4Label.TextUseParentText = true;
			this.slot4Label.Trimming = System.Drawing.StringTrimming.Word;
			this.slot4Label.Click += new System.EventHandler(this.row_Click);
			// 
			// slot3Label
			// 
			this.slot3Label.DatabaseKey = "";
			this.slot3Label.Font = new	System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.slot3Label.FontCategory = TextCategory.MenuText;
			this.slot3Label.ForeColor = System.Drawing.Color.White;
			this.slot3Label.IdentifierForControl = null;
			this.slot3Label.Location = new System.Drawing.Point(405, 609);
			this.slot3Label.Name = "slot3Label";
			this.slot3Label.Size = new	System.Drawing.Size(260, 36);
			this.slot3Label.StaticContentControl = true;
			this.slot3Label.TabIndex = 192;
			this.slot3Label.Text = "label";
			this.slot3Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.slot3Label.TextAlignLocked = false;
			this.slot3Label.TextColorKey = null;
			this.slot3Label.TextDatabaseKey = "";
			this.slot3Label.TextFontCategory = TextCategory.MenuText;
			this.slot3Label.TextMargin = 0;
			this.slot3Label.TextOpacity = 255;
			this.slot3Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this.slot3Label.TextUseParentText = true;
			this.slot3Label.Trimming = System.Drawing.StringTrimming.Word;
			this.slot3Label.Click += new System.EventHandler(this.row_Click);
			// 
			// slot2Label
			// 
			this.slot2Label.DatabaseKey = "";
			this.slot2Label.Font = new	System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.slot2Label.FontCategory = TextCategory.MenuText;
			this.slot2Label.ForeColor = System.Drawing.Color.White;
			this.slot2Label.IdentifierForControl = null;
			this.slot2Label.Location = new System.Drawing.Point(401, 529);
			this.slot2Label.Name = "slot2Label";
			this.slot2Label.Size = new	System.Drawing.Size(260, 36);
			this.slot2Label.StaticContentControl = true;
			this.slot2Label.TabIndex = 191;
			this.slot2Label.Text = "label";
			this.slot2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.slot2Label.TextAlignLocked = false;
			this.slot2Label.TextColorKey = null;
			this.slot2Label.TextDatabaseKey = "";
			this.slot2Label.TextFontCategory = TextCategory.MenuText;
			this.slot2Label.TextMargin = 0;
			this.slot2Label.TextOpacity = 255;
			this.slot2Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this.slot2Label.TextUseParentText = true;
			this.slot2Label.Trimming = System.Drawing.StringTrimming.Word;
			this.slot2Label.Click += new System.EventHandler(this.row_Click);
			// 
			// slot1Label
			// 
			this.slot1Label.DatabaseKey = "";
			this.slot1Label.Font = new	System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.slot1Label.FontCategory = TextCategory.MenuText;
			this.slot1Label.ForeColor = System.Drawing.Color.White;
			this.slot1Label.IdentifierForControl = null;
			this.slot1Label.Location = new System.Drawing.Point(405, 449);
			this.slot1Label.Name = "slot1Label";
			this.slot1Label.Size = new	System.Drawing.Size(260, 36);
			this.slot1Label.StaticContentControl = true;
			this.slot1Label.TabIndex = 190;
			this.slot1Label.Text = "option1Label";
			this.slot1Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.slot1Label.TextAlignLocked = false;
			this.slot1Label.TextColorKey = null;
			this.slot1Label.TextDatabaseKey = "";
			this.slot1Label.TextFontCategory = TextCategory.MenuText;
			this.slot1Label.TextMargin = 0;
			this.slot1Label.TextOpacity = 255;
			this.slot1Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this.slot1Label.TextUseParentText = true;
			this.slot1Label.Trimming = System.Drawing.StringTrimming.Word;
			this.slot1Label.Click += new System.EventHandler(this.row_Click);
			// 
			// slot0Label
			// 
			this.slot0Label.DatabaseKey = "";
			this.slot0Label.Font = new	System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.slot0Label.FontCategory = TextCategory.MenuText;
			this.slot0Label.ForeColor = System.Drawing.Color.White;
			this.slot0Label.IdentifierForControl = null;
			this.slot0Label.Location = new System.Drawing.Point(405, 369);
			this.slot0Label.Name = "slot0Label";
			this.slot0Label.Size = new	System.Drawing.Size(260, 36);
			this.slot0Label.StaticContentControl = true;
			this.slot0Label.TabIndex = 189;
			this.slot0Label.Text = "slotForDest0";
			this.slot0Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.slot0Label.TextAlignLocked = false;
			this.slot0Label.TextColorKey = null;
			this.slot0Label.TextDatabaseKey = "";
			this.slot0Label.TextFontCategory = TextCategory.MenuText;
			this.slot0Label.TextMargin = 0;
			this.slot0Label.TextOpacity = 255;
			this.slot0Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this.slot0Label.TextUseParentText = true;
			this.slot0Label.Trimming = System.Drawing.StringTrimming.Word;
			this.slot0Label.Click += new System.EventHandler(this.row_Click);
			// 
			// id0Button
			// 
			this.id0Button.ButtonClickTogglesHighlight = true;
			this.id0Button.ButtonSize = new	System.Drawing.Size(65, 65);
			this.id0Button.Checked = false;
			this.id0Button.DatabaseKey = "Common.Radio";
			this.id0Button.FontCategory = TextCategory.MenuText;
			this.id0Button.Hilighted = false;
			this.id0Button.IdentifierForControl = null;
			this.id0Button.Location = new System.Drawing.Point(750, 390);
			this.id0Button.Name = "id0Button";
			this.id0Button.SecureLogging = false;
			this.id0Button.Size = new System.Drawing.Size(200, 62);
			this.id0Button.StaticContentControl = true;
			this.id0Button.TabIndex = 197;
			this.id0Button.Tag = "0";
			this.id0Button.Text = "1";
			this.id0Button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.id0Button.TextAlignLocked = false;
			this.id0Button.TextColorKey = null;
			this.id0Button.TextDatabaseKey = "";
			this.id0Button.TextFontCategory = TextCategory.MenuText;
			this.id0Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.id0Button.TextMargin = 0;
			this.id0Button.TextOpacity = 255;
			this.id0Button.TextTrimming = System.Drawing.StringTrimming.Word;
			this.id0Button.TextUseParentText = true;
			this.id0Button.Trimming = System.Drawing.StringTrimming.Word;
			this.id0Button.Click += new System.EventHandler(this.idButton_Click);
			// 
			// id1Button
			// 
			this.id1Button.ButtonClickTogglesHighlight = true;
			this.id1Button.ButtonSize = new	System.Drawing.Size(65, 65);
			this.id1Button.Checked = false;
			this.id1Button.DatabaseKey = "Common.Radio";
			this.id1Button.FontCategory = TextCategory.MenuText;
			this.id1Button.Hilighted = false;
			this.id1Button.IdentifierForControl = null;
			this.id1Button.Location = new System.Drawing.Point(750, 470);
			this.id1Button.Name = "id1Button";
			this.id1Button.SecureLogging = false;
			this.id1Button.Size = new System.Drawing.Size(200, 62);
			this.id1Button.StaticContentControl = true;
			this.id1Button.TabIndex = 199;
			this.id1Button.Tag = "1";
			this.id1Button.Text = "1";
			this.id1Button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.id1Button.TextAlignLocked = false;
			this.id1Button.TextColorKey = null;
			this.id1Button.TextDatabaseKey = "";
			this.id1Button.TextFontCategory = TextCategory.MenuText;
			this.id1Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.id1Button.TextMargin = 0;
			this.id1Button.TextOpacity = 255;
			this.id1Button.TextTrimming = System.Drawing.StringTrimming.Word;
			this.id1Button.TextUseParentText = true;
			this.id1Button.Trimming = System.Drawing.StringTrimming.Word;
			this.id1Button.Click += new System.EventHandler(this.idButton_Click);
			// 
			// id2Button
			// 
			this.id2Button.ButtonClickTogglesHighlight = true;
			this.id2Button.ButtonSize = new	System.Drawing.Size(65, 65);
			this.id2Button.Checked = false;
			this.id2Button.DatabaseKey = "Common.Radio";
			this.id2Button.FontCategory = TextCategory.MenuText;
			this.id2Button.Hilighted = false;
			this.id2Button.IdentifierForControl = null;
			this.id2Button.Location = new System.Drawing.Point(750, 550);
			this.id2Button.Name = "id2Button";
			this.id2Button.SecureLogging = false;
			this.id2Button.Size = new System.Drawing.Size(200, 62);
			this.id2Button.StaticContentControl = true;
			this.id2Button.TabIndex = 201;
			this.id2Button.Tag = "2";
			this.id2Button.Text = "1";
			this.id2Button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.id2Button.TextAlignLocked = false;
			this.id2Button.TextColorKey = null;
			this.id2Button.TextDatabaseKey = "";
			this.id2Button.TextFontCategory = TextCategory.MenuText;
			this.id2Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.id2Button.TextMargin = 0;
			this.id2Button.TextOpacity = 255;
			this.id2Button.TextTrimming = System.Drawing.StringTrimming.Word;
			this.id2Button.TextUseParentText = true;
			this.id2Button.Trimming = System.Drawing.StringTrimming.Word;
			this.id2Button.Click += new System.EventHandler(this.idButton_Click);
			// 
			// id3Button
			// 
			this.id3Button.ButtonClickTogglesHighlight = true;
			this.id3Button.ButtonSize = new	System.Drawing.Size(65, 65);
			this.id3Button.Checked = false;
			this.id3Button.DatabaseKey = "Common.Radio";
			this.id3Button.FontCategory = TextCategory.MenuText;
			this.id3Button.Hilighted = false;
			this.id3Button.IdentifierForControl = null;
			this.id3Button.Location = new System.Drawing.Point(750, 630);
			this.id3Button.Name = "id3Button";
			this.id3Button.SecureLogging = false;
			this.id3Button.Size = new System.Drawing.Size(200, 62);
			this.id3Button.StaticContentControl = true;
			this.id3Button.TabIndex = 203;
			this.id3Button.Tag = "3";
			this.id3Button.Text = "1";
			this.id3Button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.id3Button.TextAlignLocked = false;
			this.id3Button.TextColorKey = null;
			this.id3Button.TextDatabaseKey = "";
			this.id3Button.TextFontCategory = TextCategory.MenuText;
			this.id3Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.id3Button.TextMargin = 0;
			this.id3Button.TextOpacity = 255;
			this.id3Button.TextTrimming = System.Drawing.StringTrimming.Word;
			this.id3Button.TextUseParentText = true;
			this.id3Button.Trimming = System.Drawing.StringTrimming.Word;
			this.id3Button.Click += new System.EventHandler(this.idButton_Click);
			// 
			// id4Button
			// 
			this.id4Button.ButtonClickTogglesHighlight = true;
			this.id4Button.ButtonSize = new	System.Drawing.Size(65, 65);
			this.id4Button.Checked = false;
			this.id4Button.DatabaseKey = "Common.Radio";
			this.id4Button.FontCategory = TextCategory.MenuText;
			this.id4Button.Hilighted = false;
			this.id4Button.IdentifierForControl = null;
			this.id4Button.Location = new System.Drawing.Point(750, 710);
			this.id4Button.Name = "id4Button";
			this.id4Button.SecureLogging = false;
			this.id4Button.Size = new System.Drawing.Size(200, 62);
			this.id4Button.StaticContentControl = true;
			this.id4Button.TabIndex = 205;
			this.id4Button.Tag = "4";
			this.id4Button.Text = "1";
			this.id4Button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.id4Button.TextAlignLocked = false;
			this.id4Button.TextColorKey = null;
			this.id4Button.TextDatabaseKey = "";
			this.id4Button.TextFontCategory = TextCategory.MenuText;
			this.id4Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.id4Button.TextMargin = 0;
			this.id4Button.TextOpacity = 255;
			this.id4Button.TextTrimming = System.Drawing.StringTrimming.Word;
			this.id4Button.TextUseParentText = true;
			this.id4Button.Trimming = System.Drawing.StringTrimming.Word;
			this.id4Button.Click += new System.EventHandler(this.idButton_Click);
			// 
			// id5Button
			// 
			this.id5Button.ButtonSize = new	System.Drawing.Size(65, 65);
			this.id5Button.Checked = false;
			this.id5Button.DatabaseKey = "Common.Radio";
			this.id5Button.FontCategory = TextCategory.DialogInstruction;
			this.id5Button.Hilighted = false;
			this.id5Button.IdentifierForControl = null;
			this.id5Button.Location = new System.Drawing.Point(977, 390);
			this.id5Button.Name = "id5Button";
			this.id5Button.SecureLogging = false;
			this.id5Button.Size = new System.Drawing.Size(200, 62);
			this.id5Button.StaticContentControl = true;
			this.id5Button.TabIndex = 207;
			this.id5Button.Tag = "5";
			this.id5Button.Text = "1";
			this.id5Button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.id5Button.TextAlignLocked = false;
			this.id5Button.TextColorKey = null;
			this.id5Button.TextDatabaseKey = "";
			this.id5Button.TextFontCategory = TextCategory.DialogInstruction;
			this.id5Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.id5Button.TextMargin = 0;
			this.id5Button.TextOpacity = 255;
			this.id5Button.TextTrimming = System.Drawing.StringTrimming.Word;
			this.id5Button.TextUseParentText = true;
			this.id5Button.Trimming = System.Drawing.StringTrimming.Word;
			this.id5Button.Click += new System.EventHandler(this.idButton_Click);
			// 
			// id6Button
			// 
			this.id6Button.ButtonClickTogglesHighlight = true;
			this.id6Button.ButtonSize = new	System.Drawing.Size(65, 65);
			this.id6Button.Checked = false;
			this.id6Button.DatabaseKey = "Common.Radio";
			this.id6Button.FontCategory = TextCategory.MenuText;
			this.id6Button.Hilighted = false;
			this.id6Button.IdentifierForControl = null;
			this.id6Button.Location = new System.Drawing.Point(977, 470);
			this.id6Button.Name = "id6Button";
			this.id6Button.SecureLogging = false;
			this.id6Button.Size = new System.Drawing.Size(200, 62);
			this.id6Button.StaticContentControl = true;
			this.id6Button.TabIndex = 209;
			this.id6Button.Tag = "6";
			this.id6Button.Text = "1";
			this.id6Button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.id6Button.TextAlignLocked = false;
			this.id6Button.TextColorKey = null;
			this.id6Button.TextDatabaseKey = "";
			this.id6Button.TextFontCategory = TextCategory.MenuText;
			this.id6Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.id6Button.TextMargin = 0;
			this.id6Button.TextOpacity = 255;
			this.id6Button.TextTrimming = System.Drawing.StringTrimming.Word;
			this.id6Button.TextUseParentText = true;
			this.id6Button.Trimming = System.Drawing.StringTrimming.Word;
			this.id6Button.Click += new System.EventHandler(this.idButton_Click);
			// 
			// id7Button
			// 
			this.id7Button.ButtonClickTogglesHighlight = true;
			this.id7Button.ButtonSize = new	System.Drawing.Size(65, 65);
			this.id7Button.Checked = false;
			this.id7Button.DatabaseKey = "Common.Radio";
			this.id7Button.FontCategory = TextCategory.MenuText;
			this.id7Button.Hilighted = false;
			this.id7Button.IdentifierForControl = null;
			this.id7Button.Location = new System.Drawing.Point(977, 550);
			this.id7Button.Name = "id7Button";
			this.id7Button.SecureLogging = false;
			this.id7Button.Size = new System.Drawing.Size(200, 62);
			this.id7Button.StaticContentControl = true;
			this.id7Button.TabIndex = 211;
			this.id7Button.Tag = "7";
			this.id7Button.Text = "1";
			this.id7Button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.id7Button.TextAlignLocked = false;
			this.id7Button.TextColorKey = null;
			this.id7Button.TextDatabaseKey = "";
			this.id7Button.TextFontCategory = TextCategory.MenuText;
			this.id7Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.id7Button.TextMargin = 0;
			this.id7Button.TextOpacity = 255;
			this.id7Button.TextTrimming = System.Drawing.StringTrimming.Word;
			this.id7Button.TextUseParentText = true;
			this.id7Button.Trimming = System.Drawing.StringTrimming.Word;
			this.id7Button.Click += new System.EventHandler(this.idButton_Click);
			// 
			// id8Button
			// 
			this.id8Button.ButtonClickTogglesHighlight = true;
			this.id8Button.ButtonSize = new	System.Drawing.Size(65, 65);
			this.id8Button.Checked = false;
			this.id8Button.DatabaseKey = "Common.Radio";
			this.id8Button.FontCategory = TextCategory.MenuText;
			this.id8Button.Hilighted = false;
			this.id8Button.IdentifierForControl = null;
			this.id8Button.Location = new System.Drawing.Point(977, 630);
			this.id8Button.Name = "id8Button";
			this.id8Button.SecureLogging = false;
			this.id8Button.Size = new System.Drawing.Size(200, 62);
			this.id8Button.StaticContentControl = true;
			this.id8Button.TabIndex = 213;
			this.id8Button.Tag = "8";
			this.id8Button.Text = "1";
			this.id8Button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.id8Button.TextAlignLocked = false;
			this.id8Button.TextColorKey = null;
			this.id8Button.TextDatabaseKey = "";
			this.id8Button.TextFontCategory = TextCategory.MenuText;
			this.id8Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.id8Button.TextMargin = 0;
			this.id8Button.TextOpacity = 255;
			this.id8Button.TextTrimming = System.Drawing.StringTrimming.Word;
			this.id8Button.TextUseParentText = true;
			this.id8Button.Trimming = System.Drawing.StringTrimming.Word;
			this.id8Button.Click += new System.EventHandler(this.idButton_Click);
			// 
			// id9Button
			// 
			this.id9Button.ButtonClickTogglesHighlight = true;
			this.id9Button.ButtonSize = new	System.Drawing.Size(65, 65);
			this.id9Button.Checked = false;
			this.id9Button.DatabaseKey = "Common.Radio";
			this.id9Button.FontCategory = TextCategory.MenuText;
			this.id9Button.Hilighted = false;
			this.id9Button.IdentifierForControl = null;
			this.id9Button.Location = new System.Drawing.Point(977, 710);
			this.id9Button.Name = "id9Button";
			this.id9Button.SecureLogging = false;
			this.id9Button.Size = new System.Drawing.Size(200, 62);
			this.id9Button.StaticContentControl = true;
			this.id9Button.TabIndex = 215;
			this.id9Button.Tag = "9";
			this.id9Button.Text = "1";
			this.id9Button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.id9Button.TextAlignLocked = false;
			this.id9Button.TextColorKey = null;
			this.id9Button.TextDatabaseKey = "";
			this.id9Button.TextFontCategory = TextCategory.MenuText;
			this.id9Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.id9Button.TextMargin = 0;
			this.id9Button.TextOpacity = 255;
			this.id9Button.TextTrimming = System.Drawing.StringTrimming.Word;
			this.id9Button.TextUseParentText = true;
			this.id9Button.Trimming = System.Drawing.StringTrimming.Word;
			this.id9Button.Click += new System.EventHandler(this.idButton_Click);
			// 
			// id10Button
			// 
			this.id10Button.ButtonClickTogglesHighlight = true;
			this.id10Button.ButtonSize = new System.Drawing.Size(65, 65);
			this.id10Button.Checked = false;
			this.id10Button.DatabaseKey = "Common.Radio";
			this.id10Button.FontCategory = TextCategory.DialogInstruction;
			this.id10Button.Hilighted = false;
			this.id10Button.IdentifierForControl = null;
			this.id10Button.Location = new System.Drawing.Point(1206, 392);
			this.id10Button.Name = "id10Button";
			this.id10Button.SecureLogging = false;
			this.id10Button.Size = new System.Drawing.Size(200, 62);
			this.id10Button.StaticContentControl = true;
			this.id10Button.TabIndex = 217;
			this.id10Button.Tag = "10";
			this.id10Button.Text = "1";
			this.id10Button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.id10Button.TextAlignLocked = false;
			this.id10Button.TextColorKey = null;
			this.id10Button.TextDatabaseKey = "";
			this.id10Button.TextFontCategory = TextCategory.DialogInstruction;
			this.id10Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.id10Button.TextMargin = 0;
			this.id10Button.TextOpacity = 255;
			this.id10Button.TextTrimming = System.Drawing.StringTrimming.Word;
			this.id10Button.TextUseParentText = true;
			this.id10Button.Trimming = System.Drawing.StringTrimming.Word;
			this.id10Button.Click += new System.EventHandler(this.idButton_Click);
			// 
			// id11Button
			// 
			this.id11Button.ButtonClickTogglesHighlight = true;
			this.id11Button.ButtonSize = new	System.Drawing.Size(65, 65);
			this.id11Button.Checked = false;
			this.id11Button.DatabaseKey = "Common.Radio";
			this.id11Button.FontCategory = TextCategory.MenuText;
			this.id11Button.Hilighted = false;
			this.id11Button.IdentifierForControl = null;
			this.id11Button.Location = new System.Drawing.Point(1206, 470);
			this.id11Button.Name = "id11Button";
			this.id11Button.SecureLogging = false;
			this.id11Button.Size = new System.Drawing.Size(200, 62);
			this.id11Button.StaticContentControl = true;
			this.id11Button.TabIndex = 219;
			this.id11Button.Tag = "11";
			this.id11Button.Text = "1";
			this.id11Button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.id11Button.TextAlignLocked = false;
			this.id11Button.TextColorKey = null;
			this.id11Button.TextDatabaseKey = "";
			this.id11Button.TextFontCategory = TextCategory.MenuText;
			this.id11Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.id11Button.TextMargin = 0;
			this.id11Button.TextOpacity = 255;
			this.id11Button.TextTrimming = System.Drawing.StringTrimming.Word;
			this.id11Button.TextUseParentText = true;
			this.id11Button.Trimming = System.Drawing.StringTrimming.Word;
			this.id11Button.Click += new System.EventHandler(this.idButton_Click);
			// 
			// id12Button
			// 
			this.id12Button.ButtonClickTogglesHighlight = true;
			this.id12Button.ButtonSize = new	System.Drawing.Size(65, 65);
			this.id12Button.Checked = false;
			this.id12Button.DatabaseKey = "Common.Radio";
			this.id12Button.FontCategory = TextCategory.MenuText;
			this.id12Button.Hilighted = false;
			this.id12Button.IdentifierForControl = null;
			this.id12Button.Location = new System.Drawing.Point(1206, 550);
			this.id12Button.Name = "id12Button";
			this.id12Button.SecureLogging = false;
			this.id12Button.Size = new System.Drawing.Size(200, 62);
			this.id12Button.StaticContentControl = true;
			this.id12Button.TabIndex = 221;
			this.id12Button.Tag = "12";
			this.id12Button.Text = "1";
			this.id12Button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.id12Button.TextAlignLocked = false;
			this.id12Button.TextColorKey = null;
			this.id12Button.TextDatabaseKey = "";
			this.id12Button.TextFontCategory = TextCategory.MenuText;
			this.id12Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.id12Button.TextMargin = 0;
			this.id12Button.TextOpacity = 255;
			this.id12Button.TextTrimming = System.Drawing.StringTrimming.Word;
			this.id12Button.TextUseParentText = true;
			this.id12Button.Trimming = System.Drawing.StringTrimming.Word;
			this.id12Button.Click += new System.EventHandler(this.idButton_Click);
			// 
			// id13Button
			// 
			this.id13Button.ButtonClickTogglesHighlight = true;
			this.id13Button.ButtonSize = new	System.Drawing.Size(65, 65);
			this.id13Button.Checked = false;
			this.id13Button.DatabaseKey = "Common.Radio";
			this.id13Button.FontCategory = TextCategory.MenuText;
			this.id13Button.Hilighted = false;
			this.id13Button.IdentifierForControl = null;
			this.id13Button.Location = new System.Drawing.Point(1206, 631);
			this.id13Button.Name = "id13Button";
			this.id13Button.SecureLogging = false;
			this.id13Button.Size = new System.Drawing.Size(200, 62);
			this.id13Button.StaticContentControl = true;
			this.id13Button.TabIndex = 223;
			this.id13Button.Tag = "13";
			this.id13Button.Text = "1";
			this.id13Button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.id13Button.TextAlignLocked = false;
			this.id13Button.TextColorKey = null;
			this.id13Button.TextDatabaseKey = "";
			this.id13Button.TextFontCategory = TextCategory.MenuText;
			this.id13Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.id13Button.TextMargin = 0;
			this.id13Button.TextOpacity = 255;
			this.id13Button.TextTrimming = System.Drawing.StringTrimming.Word;
			this.id13Button.TextUseParentText = true;
			this.id13Button.Trimming = System.Drawing.StringTrimming.Word;
			this.id13Button.Click += new System.EventHandler(this.idButton_Click);
			// 
			// id14Button
			// 
			this.id14Button.ButtonClickTogglesHighlight = true;
			this.id14Button.ButtonSize = new	System.Drawing.Size(65, 65);
			this.id14Button.Checked = false;
			this.id14Button.DatabaseKey = "Common.Radio";
			this.id14Button.FontCategory = TextCategory.MenuText;
			this.id14Button.Hilighted = false;
			this.id14Button.IdentifierForControl = null;
			this.id14Button.Location = new System.Drawing.Point(1206, 710);
			this.id14Button.Name = "id14Button";
			this.id14Button.SecureLogging = false;
			this.id14Button.Size = new System.Drawing.Size(200, 62);
			this.id14Button.StaticContentControl = true;
			this.id14Button.TabIndex = 225;
			this.id14Button.Tag = "14";
			this.id14Button.Text = "1";
			this.id14Button.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.id14Button.TextAlignLocked = false;
			this.id14Button.TextColorKey = null;
			this.id14Button.TextDatabaseKey = "";
			this.id14Button.TextFontCategory = TextCategory.MenuText;
			this.id14Button.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.id14Button.TextMargin = 0;
			this.id14Button.TextOpacity = 255;
			this.id14Button.TextTrimming = System.Drawing.StringTrimming.Word;
			this.id14Button.TextUseParentText = true;
			this.id14Button.Trimming = System.Drawing.StringTrimming.Word;
			this.id14Button.Click += new System.EventHandler(this.idButton_Click);
			// 
			// previousBtn
			// 
			this.previousBtn.DatabaseKey = "Common.SmallArrowUp";
			this.previousBtn.FontCategory = TextCategory.MenuText;
			this.previousBtn.Hilighted = false;
			this.previousBtn.IdentifierForControl = null;
			this.previousBtn.Location = new	System.Drawing.Point(47, 299);
			this.previousBtn.Name = "previousBtn";
			this.previousBtn.SecureLogging = false;
			this.previousBtn.Size = new System.Drawing.Size(75, 43);
			this.previousBtn.StaticContentControl = true;
			this.previousBtn.TabIndex = 227;
			this.previousBtn.Text = "imageButton1";
			this.previousBtn.TextAlignLocked = false;
			this.previousBtn.TextColorKey = null;
			this.previousBtn.TextDatabaseKey = null;
			this.previousBtn.TextFontCategory = TextCategory.MenuText;
			this.previousBtn.TextMargin = 0;
			this.previousBtn.TextOpacity = 255;
			this.previousBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.previousBtn.TextUseParentText = false;
			this.previousBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.previousBtn.Click += new System.EventHandler(this.previousBtn_Click);
			// 
			// nextBtn
			// 
			this.nextBtn.DatabaseKey = "Common.SmallArrowDown";
			this.nextBtn.FontCategory = TextCategory.MenuText;
			this.nextBtn.Hilighted = false;
			this.nextBtn.IdentifierForControl = null;
			this.nextBtn.Location = new System.Drawing.Point(48, 817);
			this.nextBtn.Name = "nextBtn";
			this.nextBtn.SecureLogging = false;
			this.nextBtn.Size = new System.Drawing.Size(75, 43);
			this.nextBtn.StaticContentControl = true;
			this.nextBtn.TabIndex = 228;
			this.nextBtn.Text = "imageButton1";
			this.nextBtn.TextAlignLocked = false;
			this.nextBtn.TextColorKey = null;
			this.nextBtn.TextDatabaseKey = null;
			this.nextBtn.TextFontCategory = TextCategory.MenuText;
			this.nextBtn.TextMargin = 0;
			this.nextBtn.TextOpacity = 255;
			this.nextBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.nextBtn.TextUseParentText = false;
			this.nextBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.nextBtn.Click += new System.EventHandler(this.nextBtn_Click);
			// 
			// hilight6
			// 
			this.hilight6.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(179)), ((System.Byte)(0)));
			this.hilight6.BorderRoundedPercent = 0;
			this.hilight6.BorderVisible = true;
			this.hilight6.BorderWidth = 3;
			this.hilight6.IdentifierForControl = null;
			this.hilight6.LocalizedCoordsLanguage = "";
			this.hilight6.Location = new System.Drawing.Point(31, 760);
			this.hilight6.Name = "hilight6";
			this.hilight6.Size = new System.Drawing.Size(640, 42);
			this.hilight6.StaticContentControl = true;
			this.hilight6.TabIndex = 232;
			this.hilight6.Tag = "5";
			// 
			// hilight5
			// 
			this.hilight5.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(179)), ((System.Byte)(0)));
			this.hilight5.BorderRoundedPercent = 0;
			this.hilight5.BorderVisible = true;
			this.hilight5.BorderWidth = 3f;
			this.hilight5.IdentifierForControl = null;
			this.hilight5.LocalizedCoordsLanguage = "";
			this.hilight5.Location = new System.Drawing.Point(31, 681);
			this.hilight5.Name = "hilight5";
			this.hilight5.Size = new System.Drawing.Size(640, 42);
			this.hilight5.StaticContentControl = true;
			this.hilight5.TabIndex = 233;
			this.hilight5.Tag = "4";
			// 
			// hilight4
			// 
			this.hilight4.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(179)), ((System.Byte)(0)));
			this.hilight4.BorderRoundedPercent = 0;
			this.hilight4.BorderVisible = true;
			this.hilight4.BorderWidth = 3;
			this.hilight4.IdentifierForControl = null;
			this.hilight4.LocalizedCoordsLanguage = "";
			this.hilight4.Location = new System.Drawing.Point(31, 606);
			this.hilight4.Name = "hilight4";
			this.hilight4.Size = new System.Drawing.Size(640, 42);
			this.hilight4.StaticContentControl = true;
			this.hilight4.TabIndex = 234;
			this.hilight4.Tag = "3";
			// 
			// hilight3
			// 
			this.hilight3.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(179)), ((System.Byte)(0)));
			this.hilight3.BorderRoundedPercent = 0;
			this.hilight3.BorderVisible = true;
			this.hilight3.BorderWidth = 3;
			this.hilight3.IdentifierForControl = null;
			this.hilight3.LocalizedCoordsLanguage = "";
			this.hilight3.Location = new System.Drawing.Point(27, 526);
			this.hilight3.Name = "hilight3";
			this.hilight3.Size = new System.Drawing.Size(640, 42);
			this.hilight3.StaticContentControl = true;
			this.hilight3.TabIndex = 229;
			this.hilight3.Tag = "2";
			// 
			// hilight2
			// 
			this.hilight2.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(179)), ((System.Byte)(0)));
			this.hilight2.BorderRoundedPercent = 0;
			this.hilight2.BorderVisible = true;
			this.hilight2.BorderWidth = 3;
			this.hilight2.IdentifierForControl = null;
			this.hilight2.LocalizedCoordsLanguage = "";
			this.hilight2.Location = new System.Drawing.Point(31, 446);
			this.hilight2.Name = "hilight2";
			this.hilight2.Size = new System.Drawing.Size(640, 42);
			this.hilight2.StaticContentControl = true;
			this.hilight2.TabIndex = 230;
			this.hilight2.Tag = "1";
			// 
			// dest5Label
			// 
			this.dest5Label.DatabaseKey = "dest5";
			this.dest5Label.Font = new	System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.dest5Label.FontCategory = TextCategory.MenuText;
			this.dest5Label.ForeColor = System.Drawing.Color.White;
			this.dest5Label.IdentifierForControl = null;
			this.dest5Label.Location = new System.Drawing.Point(43, 764);
			this.dest5Label.Name = "dest5Label";
			this.dest5Label.Size = new	System.Drawing.Size(348, 36);
			this.dest5Label.StaticContentControl = true;
			this.dest5Label.TabIndex = 235;
			this.dest5Label.Text = "option1Label";
			this.dest5Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.dest5Label.TextAlignLocked = false;
			this.dest5Label.TextColorKey = null;
			this.dest5Label.TextDatabaseKey = "dest5";
			this.dest5Label.TextFontCategory = TextCategory.MenuText;
			this.dest5Label.TextMargin = 0;
			this.dest5Label.TextOpacity = 255;
			this.dest5Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this.dest5Label.TextUseParentText = true;
			this.dest5Label.Trimming = System.Drawing.StringTrimming.Word;
			this.dest5Label.Click += new System.EventHandler(this.row_Click);
			// 
			// slot5Label
			// 
			this.slot5Label.DatabaseKey = "";
			this.slot5Label.Font = new	System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.slot5Label.FontCategory = TextCategory.MenuText;
			this.slot5Label.ForeColor = System.Drawing.Color.White;
			this.slot5Label.IdentifierForControl = null;
			this.slot5Label.Location = new System.Drawing.Point(405, 764);
			this.slot5Label.Name = "slot5Label";
			this.slot5Label.Size = new	System.Drawing.Size(260, 36);
			this.slot5Label.StaticContentControl = true;
			this.slot5Label.TabIndex = 236;
			this.slot5Label.Text = "label";
			this.slot5Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.slot5Label.TextAlignLocked = false;
			this.slot5Label.TextColorKey = null;
			this.slot5Label.TextDatabaseKey = "";
			this.slot5Label.TextFontCategory = TextCategory.MenuText;
			this.slot5Label.TextMargin = 0;
			this.slot5Label.TextOpacity = 255;
			this.slot5Label.TextTrimming = System.Drawing.StringTrimming.Word;
			this.slot5Label.TextUseParentText = true;
			this.slot5Label.Trimming = System.Drawing.StringTrimming.Word;
			this.slot5Label.Click += new System.EventHandler(this.row_Click);
			// 
			// destHeader
			// 
			this.destHeader.DatabaseKey = "FormSetupRouting.Destination";
			this.destHeader.Font = new	System.Drawing.Font("Arial", 10F);
			this.destHeader.FontCategory = TextCategory.MenuText;
			this.destHeader.ForeColor = System.Drawing.Color.White;
			this.destHeader.IdentifierForControl = null;
			this.destHeader.Location = new System.Drawing.Point(41, 251);
			this.destHeader.Name = "destHeader";
			this.destHeader.Size = new System.Drawing.Size(304, 33);
			this.destHeader.StaticContentControl = true;
			this.destHeader.TabIndex = 237;
			this.destHeader.Text = "transparentLabel1";
			this.destHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.destHeader.TextAlignLocked = false;
			this.destHeader.TextColorKey = null;
			this.destHeader.TextDatabaseKey = "FormSetupRouting.Destination";
			this.destHeader.TextFontCategory = TextCategory.MenuText;
			this.destHeader.TextMargin = 0;
			this.destHeader.TextOpacity = 255;
			this.destHeader.TextTrimming = System.Drawing.StringTrimming.Word;
			this.destHeader.TextUseParentText = true;
			this.destHeader.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// productImageBox
			// 
			this.productImageBox.DatabaseKey = "Pricing.2SetupTitles";
			this.productImageBox.IdentifierForControl = "Pricing.2SetupTitles";
			this.productImageBox.Location = new System.Drawing.Point(27, 242);
			this.productImageBox.Name = "productImageBox";
			this.productImageBox.Size = new System.Drawing.Size(659, 51);
			this.productImageBox.StaticContentControl = false;
			this.productImageBox.TabIndex = 238;
			// 
			// hilight1
			// 
			this.hilight1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(179)), ((System.Byte)(0)));
			this.hilight1.BorderRoundedPercent = 0;
			this.hilight1.BorderVisible = true;
			this.hilight1.BorderWidth = 3;
			this.hilight1.IdentifierForControl = null;
			this.hilight1.LocalizedCoordsLanguage = "";
			this.hilight1.Location = new System.Drawing.Point(31, 366);
			this.hilight1.Name = "hilight1";
			this.hilight1.Size = new System.Drawing.Size(640, 42);
			this.hilight1.StaticContentControl = true;
			this.hilight1.TabIndex = 231;
			this.hilight1.Tag = "0";
			// 
			// FormSetupRoutingXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.networkIDHeader);
			this.Controls.Add(this.destHeader);
			this.Controls.Add(this.productImageBox);
			this.Controls.Add(this.slot5Label);
			this.Controls.Add(this.slot4Label);
			this.Controls.Add(this.slot3Label);
			this.Controls.Add(this.slot2Label);
			this.Controls.Add(this.slot1Label);
			this.Controls.Add(this.dest5Label);
			this.Controls.Add(this.dest4Label);
			this.Controls.Add(this.dest3Label);
			this.Controls.Add(this.dest2Label);
			this.Controls.Add(this.dest1Label);
			this.Controls.Add(this.slot0Label);
			this.Controls.Add(this.dest0Label);
			this.Controls.Add(this.hilight6);
			this.Controls.Add(this.hilight5);
			this.Controls.Add(this.hilight4);
			this.Controls.Add(this.hilight3);
			this.Controls.Add(this.hilight2);
			this.Controls.Add(this.hilight1);
			this.Controls.Add(this.previousBtn);
			this.Controls.Add(this.nextBtn);
			this.Controls.Add(this.id14Button);
			this.Controls.Add(this.id13Button);
			this.Controls.Add(this.id12Button);
			this.Controls.Add(this.id11Button);
			this.Controls.Add(this.id10Button);
			this.Controls.Add(this.id9Button);
			this.Controls.Add(this.id8Button);
			this.Controls.Add(this.id7Button);
			this.Controls.Add(this.id6Button);
			this.Controls.Add(this.id5Button);
			this.Controls.Add(this.id4Button);
			this.Controls.Add(this.id3Button);
			this.Controls.Add(this.id2Button);
			this.Controls.Add(this.id1Button);
			this.Controls.Add(this.id0Button);
			this.Controls.Add(this.serviceLevelText);
			this.Controls.Add(this.serviceLevelUpButton);
			this.Controls.Add(this.serviceLevelHeader);
			this.Controls.Add(this.serviceLevelDownButton);
			this.Controls.Add(this.pagingPanel);
			this.MessageTextKey = "FormSetupRouting.Message";
			this.Name = "FormSetupRoutingXL";
			this.ShowInTaskbar = false;
			this.Text = "FormSetupRouting";
			this.Controls.SetChildIndex(this.pagingPanel, 0);
			this.Controls.SetChildIndex(this.serviceLevelDownButton, 0);
			this.Controls.SetChildIndex(this.serviceLevelHeader, 0);
			this.Controls.SetChildIndex(this.serviceLevelUpButton, 0);
			this.Controls.SetChildIndex(this.serviceLevelText, 0);
			this.Controls.SetChildIndex(this.id0Button, 0);
			this.Controls.SetChildIndex(this.id1Button, 0);
			this.Controls.SetChildIndex(this.id2Button, 0);
			this.Controls.SetChildIndex(this.id3Button, 0);
			this.Controls.SetChildIndex(this.id4Button, 0);
			this.Controls.SetChildIndex(this.id5Button, 0);
			this.Controls.SetChildIndex(this.id6Button, 0);
			this.Controls.SetChildIndex(this.id7Button, 0);
			this.Controls.SetChildIndex(this.id8Button, 0);
			this.Controls.SetChildIndex(this.id9Button, 0);
			this.Controls.SetChildIndex(this.id10Button, 0);
			this.Controls.SetChildIndex(this.id11Button, 0);
			this.Controls.SetChildIndex(this.id12Button, 0);
			this.Controls.SetChildIndex(this.id13Button, 0);
			this.Controls.SetChildIndex(this.id14Button, 0);
			this.Controls.SetChildIndex(this.nextBtn, 0);
			this.Controls.SetChildIndex(this.previousBtn, 0);
			this.Controls.SetChildIndex(this.hilight1, 0);
			this.Controls.SetChildIndex(this.hilight2, 0);
			this.Controls.SetChildIndex(this.hilight3, 0);
			this.Controls.SetChildIndex(this.hilight4, 0);
			this.Controls.SetChildIndex(this.hilight5, 0);
			this.Controls.SetChildIndex(this.hilight6, 0);
			this.Controls.SetChildIndex(this.dest0Label, 0);
			this.Controls.SetChildIndex(this.slot0Label, 0);
			this.Controls.SetChildIndex(this.dest1Label, 0);
			this.Controls.SetChildIndex(this.dest2Label, 0);
			this.Controls.SetChildIndex(this.dest3Label, 0);
			this.Controls.SetChildIndex(this.dest4Label, 0);
			this.Controls.SetChildIndex(this.dest5Label, 0);
			this.Controls.SetChildIndex(this.slot1Label, 0);
			this.Controls.SetChildIndex(this.slot2Label, 0);
			this.Controls.SetChildIndex(this.slot3Label, 0);
			this.Controls.SetChildIndex(this.slot4Label, 0);
			this.Controls.SetChildIndex(this.slot5Label, 0);
			this.Controls.SetChildIndex(this.productImageBox, 0);
			this.Controls.SetChildIndex(this.destHeader, 0);
			this.Controls.SetChildIndex(this.networkIDHeader, 0);
			this.ResumeLayout(false);
		}
		#endregion
		#endregion

		/// <summary>
		/// Finds the clicked row by matching the sender against both the destination and slot label
		/// of each row, then turns the page row into an absolute index. For example, with Start 6
		/// and row 2 the setting index is 8. That setting's willing slots are shown on the first
		/// buttons, labelled with their numbers, and the button equal to the current slot is
		/// checked.
		/// </summary>
		private void row_Click(object sender, System.EventArgs e)
		{
			int row = -1;
			for(int i=0; i<_destinations.Length; i++)
			{
				if(_destinations[i] == sender || _slots[i] == sender)
				{
					row = i;
					break;
				}
			}
			if(row != -1)
			{
				UnhighlightAllRows();
				_hilightPanel[row].Visible = true;
			}

			int index = Start + row;

			HideIDs();
			ChangingIndex = index;
				
			for(int k=0; k<Settings[index].WillingSlots.Length; k++)
			{
				IDButtons[k].Visible = true;
				if(Settings[index].Slot == Settings[index].WillingSlots[k])
				{
					IDButtons[k].Checked = true;
				}
				IDButtons[k].Text = Settings[index].WillingSlots[k].ToString();
			}
		}
		private void UnhighlightAllRows()
		{
			for(int i=0;i<_hilightPanel.Length;i++)
			{
				_hilightPanel[i].Visible = false;
			}
		}

		/// <summary>
		/// Resets the change flag and hides all rows, highlights and slot buttons. The data load
		/// runs from the timer tick 100 ms later, not inside activation.
		/// </summary>
		public void KioskViewActivated()
		{
			MyController.ChangesMade = false;

			HideIDs();

			for(int i=0;i<Destinations.Length;i++)
			{
				Destinations[i].Visible = false;
				Slots[i].Visible = false;
				_hilightPanel[i].Visible = false;
			}

			_kickoff = new System.Windows.Forms.Timer();
			_kickoff.Tick += new EventHandler(_kickoff_Tick);
			_kickoff.Interval = 100;
			_kickoff.Start();
		}

		/// <summary>
		/// The timer is stopped and disposed first so the load runs only once per activation.
		/// </summary>
		private void _kickoff_Tick(object sender, EventArgs e)
		{
			if(_kickoff != null)
			{
				_kickoff.Stop();
				_kickoff.Dispose();
				_kickoff = null;
			}

			_pleaseWaitDialog =	new Velneto.PM.CommonForms.PleaseWaitDialogXL();
			_pleaseWaitDialog.SetLabelText("Dialog.PleaseWait");
			_pleaseWaitDialog.SetLabelFontCategory(TextCategory.DialogMessage);
			_pleaseWaitDialog.Visible = true;
			_pleaseWaitDialog.Update();

			// EnteringForm runs before ServiceLevels is read, because the service levels are read
			// from the controller right after it.
			MyController.EnteringForm();
			
			ServiceLevels = MyController.ServiceLevels;
			ServiceLevelIndex = 0;

			ShowServiceLevel();

			// Repaints the form with the loaded rows before the wait dialog is disposed.
			this.Update();
			
			if(_pleaseWaitDialog != null)
			{
				_pleaseWaitDialog.Dispose();
				_pleaseWaitDialog =	null;
			}
		}

		/// <summary>
		/// The Save action button is shown at all times, with the done graphic and save text keys.
		/// </summary>
		public bool ActionVisible
		{
			get
			{
				return true;
			}
		}

		public string ActionGraphicKey
		{
			get
			{
				return "Navigate.Action.Done";
			}
		}

		public string ActionTextKey
		{
			get
			{
				return "Navigate.Save";
			}
		}
		protected string[] ServiceLevels
		{
			get
			{
				return _serviceLevels;
			}
			set
			{
				_serviceLevels = value;
			}
		}
		protected int ServiceLevelIndex
		{
			get
			{
				return _serviceLevelIndex;
			}
			set
			{
				_serviceLevelIndex = value;
			}
		}
		protected FormSetupRouting.DelegateInfo[] Settings
		{
			get
			{
				return _infoForThisLevel;
			}
			set
			{
				_infoForThisLevel = value;
			}
		}
		/// <summary>
		/// Paging offset; ShowServiceLevel resets it to 0 whenever the level changes.
		/// </summary>
		protected int Start
		{
			get
			{
				return _infoIndex;
			}
			set
			{
				_infoIndex = value;
			}
		}
		protected int ChangingIndex
		{
			get
			{
				return _changingIndex;
			}
			set
			{
				_changingIndex = value;
			}
		}

		protected TransparentLabel[] Destinations
		{
			get
			{
				return _destinations;
			}
		}
		protected TransparentLabel[] Slots
		{
			get
			{
				return _slots;
			}
		}
		protected ImageToggleButton[] IDButtons
		{
			get
			{
				return _idButtons;
			}
		}

		/// <summary>
		/// Up moves to the previous service level. ShowServiceLevel disables Up at index 0 and Down
		/// at the last index, which keeps the index in range.
		/// </summary>
		private void serviceLevelUpButton_Click(object sender, System.EventArgs e)
		{
			ServiceLevelIndex --;
			ShowServiceLevel();
		}

		private void serviceLevelDownButton_Click(object sender, System.EventArgs e)
		{
			ServiceLevelIndex ++;
			ShowServiceLevel();
		}
		
		/// <summary>
		/// Previous and next move by one page. ShowPage enables each button only when there is a
		/// page in that direction. For example, with 14 settings the pages start at 0, 6 and 12,
		/// and at 12 next is disabled because 18 is not below 14.
		/// </summary>
		private void previousBtn_Click(object sender, System.EventArgs e)
		{
			Start -= nButtonsPerPage;
			ShowPage();
		}

		private void nextBtn_Click(object sender, System.EventArgs e)
		{
			Start += nButtonsPerPage;
			ShowPage();
		}

		/// <summary>
		/// Writes the chosen willing slot into the setting and updates the on-screen row at
		/// ChangingIndex - Start, so with ChangingIndex 8 and Start 6 it updates row 2. It then
		/// hides the buttons and highlight and flags the change for PromptForVerify.
		/// </summary>
		private void idButton_Click(object sender, System.EventArgs e)
		{
			ImageToggleButton ib = sender as ImageToggleButton;
			int k = Int32.Parse((string)(ib.Tag));
	
			int newValue = Settings[ChangingIndex].WillingSlots[k];

			Settings[ChangingIndex].Slot = newValue;
			Slots[ChangingIndex - Start].Text = newValue.ToString();

			HideIDs();
			UnhighlightAllRows();

			MyController.ChangesMade = true;
		}

		/// <summary>
		/// Verification is requested only when a slot has been changed since activation.
		/// </summary>
		protected override bool PromptForVerify()
		{
			return MyController.ChangesMade;
		}

		/// <summary>
		/// A wait dialog stays visible while the controller saves. After the dialog is disposed,
		/// control goes to the target chosen by _saveAction.
		/// </summary>
		public override void HandleAction()
		{
			Velneto.PM.CommonForms.PleaseWaitDialogXL dlg = new Velneto.PM.CommonForms.PleaseWaitDialogXL();
			dlg.SetLabelText("Dialog.PleaseWait");
			dlg.SetLabelFontCategory(TextCategory.DialogMessage);
			dlg.Visible = true;
			dlg.Update();

			MyController.Save();
			
			dlg.Dispose();
			dlg = null;

			if(_saveAction == null || _saveAction.Length == 0)
			{
				this.Navigator.Navigate("previous");
			}
			else if(_saveAction == "reboot")
			{
				// The restart message includes the controller's slot number and closes itself
				// after 60 seconds as if button 0 were pressed. Database connections are then
				// closed before the restart is requested.
				KioskMessageBoxXL msg = new KioskMessageBoxXL();
				msg.MessageDatabaseKey =
					Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("FormMultiHeadSetupV2.SuccessRestart", 
					new string[] {MyController.SlotNumber.ToString()});
				msg.BackgroundDatabaseKey = "Dialog.Background.Alert";
				msg.ButtonDatabaseKeys = "Dialog.Button.OK";
				msg.LabelDatabaseKeys = "Common.OK";
				msg.AutoDismissSeconds = 60;
				msg.AutoDismissButtonIndex = 0;
				msg.ShowDialog();
				msg.Dispose();
				msg = null;
				EPXCONFIGLib.IEpxConfig config = new EPXCONFIGLib.EpxConfigClass();
				((EPXCONFIGLib.IEpxConfigGoByeBye)config).CloseAllDatabaseConnectionsImmediately();
				config = null;

				Velneto.PM.AppObjects.SystemManagementUtils.ShutDown(ShutDownOption.Restart);
			}
			else
			{
				this.Navigator.Navigate(_saveAction);
			}

		}

		/// <summary>
		/// Clears Checked as well as hiding, so the next row_Click starts with no slot button
		/// checked except the current slot.
		/// </summary>
		private void HideIDs()
		{
			for(int i=0; i<IDButtons.Length;i++)
			{
				IDButtons[i].Visible = false;
				IDButtons[i].Checked = false;
			}
		}

		/// <summary>
		/// Shows the level's text key, sets the up and down buttons for the index, loads that
		/// level's settings and starts again at the first page.
		/// </summary>
		private void ShowServiceLevel()
		{
			serviceLevelText.TextDatabaseKey = ServiceLevels[ServiceLevelIndex];
			serviceLevelDownButton.Enabled = ServiceLevelIndex < ServiceLevels.Length - 1;
			serviceLevelUpButton.Enabled = ServiceLevelIndex > 0;

			Settings = MyController.GetInfoForServiceLevel(ServiceLevelIndex);
			Start = 0;

			ShowPage();
		}


		private void ShowPage()
		{
			HideIDs();
			UnhighlightAllRows();

			for(int i=0; i<nButtonsPerPage;i++)
			{
				// Rows past the end of the settings are hidden. For example, with 14 settings and
				// Start 12, rows 2 to 5 are hidden.
				if(Start + i >= Settings.Length)
				{
					Destinations[i].Visible = false;
					Slots[i].Visible = false;
				}
				else
				{
					// The destination text key is built from the setting's name. The slot column
					// shows the slot number for an enabled setting and the localized disabled text
					// otherwise.
					Destinations[i].TextDatabaseKey = "FormSetupRouting.Device." + Settings[Start + i].Name;
					Destinations[i].Visible = true;
					Slots[i].Text = 
						Settings[Start + i].Enabled ? 
						Settings[Start + i].Slot.ToString() :
						Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormSetupRouting.Disabled");
					Slots[i].Visible = true;
				}
			}
			
			this.previousBtn.Enabled = Start > 0;
			this.nextBtn.Enabled = Start + nButtonsPerPage < Settings.Length;
		}

		/// <summary>
		/// Previous and Start Over share one flag, which the HideNavigation attribute can turn off.
		/// </summary>
		public override bool PreviousVisible
		{
			get
			{
				return this._navVisible;
			}
		}

		public override bool StartOverVisible
		{
			get
			{
				return this._navVisible;
			}
		}
	}
}
