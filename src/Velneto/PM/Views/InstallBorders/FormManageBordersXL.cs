/*
 * Kiosk setup screen that lists installed borders, filters them with four drop lists (language,
 * category, collection, application), sorts them with six column buttons and deletes the selected
 * ones. All data, filtering, sorting and deletion go through the controller cast in MyController.
 * The form shows a four-row window over the filtered list, starting at _nFirstItem, and moves it
 * with arrow buttons, clicks on the track or a dragged thumb. Selections are held by a
 * ContentSelectionHelper as positions in the filtered list, so every refilter or completed delete
 * clears them. KioskViewActivated must run before the other handlers, because it creates that
 * helper and builds the drop lists. Deletion runs asynchronously: the form subscribes to
 * controller events and shows a progress box, and completion is marshalled back to the UI thread,
 * where the result dialog is shown and everything is rebuilt.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Transforms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Media;
using Velneto.PM.CommonForms;

namespace Velneto.PM.Views.InstallBorders
{
	/// <summary>
	/// Form for managing the installed borders.
	/// </summary>
	public class FormManageBordersXL : SetupKioskFormBaseXL, IKioskViewTransition, IKioskActionSettings, IKioskNavigationPanelSettings
	{
		/// <summary>
		/// Must equal the number of row controls in _arrListItems; RefreshList indexes that array
		/// from 0 to this value minus one. The scroll arithmetic also subtracts it from the
		/// filtered count to get the last valid first row.
		/// </summary>
		private const int		_nDisplayItems	= 4;				// number of border list items to display at one time

		/// <summary>
		/// Disposed in Dispose only when non-null; InitializeComponent as shown never assigns it.
		/// </summary>
		private System.ComponentModel.Container 	components;			// designer generated member variable

		// static content controls
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblFilterLanguage;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblFilterCategory;

		/// <summary>
		/// Their Top edges, with scrollBar.Top, bound how far the thumb can travel in the drag and
		/// positioning code.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnListDown;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnListUp;
		/// <summary>
		/// The four row controls display filtered items _nFirstItem through _nFirstItem + 3, from
		/// top to bottom.
		/// </summary>
		private ControlManageBordersListItemXL controlManageBordersListItem1;
		private ControlManageBordersListItemXL controlManageBordersListItem2;
		private ControlManageBordersListItemXL controlManageBordersListItem3;
		private ControlManageBordersListItemXL controlManageBordersListItem4;

        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnName;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnCategory;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnApplication;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnLanguage;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnProductSize;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblFilterBy;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblTotalSelected;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblTotalInstalled;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnSelectAll;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnDeleteSelected;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnDeselectAll;
		/// <summary>
		/// Draggable thumb. PositionTracker places it from _nFirstItem, and the three mouse
		/// handlers let the user drag it to pick a new first row.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox scrollTracker;
		/// <summary>
		/// Track behind the thumb. Its Top is the thumb's upper limit, and clicks above or below
		/// the thumb scroll by one row.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox scrollBar;

		/// <summary>
		/// Each drop list field is replaced by a new control every time SetupDropList runs, so code
		/// must not keep an old reference to it.
		/// </summary>
		protected Velneto.RetailPlatform.Gui.WinForm.DropList dListCategory;
		protected Velneto.RetailPlatform.Gui.WinForm.DropList dListLanguage;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblSelectAll;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblDeselectAll;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel3;
		/// <summary>
		/// previewBox and imaPreview are shown by RefreshView only while exactly one item is
		/// selected.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox previewBox;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel txtTotalInstalled;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel txtTotalDisplayed;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel txtTotalSelected;
		private Velneto.RetailPlatform.Gui.WinForm.ImaViewer imaPreview;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblFilterCollection;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnCollection;
		protected Velneto.RetailPlatform.Gui.WinForm.DropList dListCollection;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblFilterApplication;
		protected Velneto.RetailPlatform.Gui.WinForm.DropList dListApplication;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblTotalDisplayed;
		//-----------------------------------------------------------------------------
		// logging
		private Velneto.RetailPlatform.Logging.LoggingHelper	_log = new LoggingHelper("FormManageBorders");

		// misc
		private ControlManageBordersListItemXL[] _arrListItems;
		/// <summary>
		/// Filtered-list index shown in the top row. Scrolling keeps it between 0 and the filtered
		/// count minus four, and refiltering, sorting or activation resets it to 0.
		/// </summary>
		private int			_nFirstItem;
		/// <summary>
		/// Screen Y of the cursor at the previous drag event, taken from Cursor.Position rather
		/// than from the event arguments.
		/// </summary>
		private int			_nMouseY;
		/// <summary>
		/// True only between a MouseDown on the thumb with more than four items and the following
		/// MouseUp. MouseMove and MouseUp do nothing while it is false.
		/// </summary>
		private bool		_bScrolling;
		/// <summary>
		/// Created anew on each activation, which starts every visit with the helper's initial
		/// selection state.
		/// </summary>
		private ContentSelectionHelper _cSelected;

		/// <summary>
		/// Non-null only between StartProgress and StopProgress; OnDeleteProgress tests it for that
		/// reason.
		/// </summary>
		private KioskMessageBoxXL _dlgProgress;
		//-----------------------------------------------------------------------------


		// Disk Space Variables
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox shoppingArea;
		/// <summary>
		/// Created once in the constructor and only toggled between visible and hidden afterwards.
		/// </summary>
		protected KioskMessageBoxXL pleaseWaitBox;
		protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel DiskSpaceUsageLabel;
		protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel diskSpaceUsageValue;

		/// <summary>
		/// Set by OnDeleteFailed and read, then reset, by OnDeleteComplete. The error dialog
		/// appears only if the failure has been handled before the completion.
		/// </summary>
		private bool _bDeleteError;

		/// <summary>
		/// InitializeComponent must run first, because the row array and the please-wait box read
		/// controls and size values it sets up.
		/// </summary>
		public FormManageBordersXL(ViewSettings viewSettings) : base(viewSettings)
		{
			// Required designer variable.
			InitializeComponent();

			// A failure here is only logged, so construction continues and InitPleaseWait still
			// runs.
			try
			{
                MessageTextKey = "FormManageBorders.Title";

				// Array order matches screen order (tops at 490, 552, 614 and 676), so row i shows
				// filtered item _nFirstItem + i.
				_arrListItems = new ControlManageBordersListItemXL[4] {controlManageBordersListItem1, controlManageBordersListItem2, controlManageBordersListItem3, controlManageBordersListItem4};
				
			}
			catch ( Exception e )
			{
				_log.LogErr("Exception occurred while constructing the content management form. {0}", e.ToString());
			}

			// create please wait box
			InitPleaseWait();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed children are released only on an explicit dispose; the base call always
			// runs.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblFilterLanguage = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblFilterCategory = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.btnListDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnListUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnName = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnCategory = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnApplication = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnLanguage = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnProductSize = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.lblFilterBy = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblTotalSelected = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblTotalInstalled = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.btnSelectAll = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnDeleteSelected = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnDeselectAll = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.lblFilterCollection = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.btnCollection = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.lblTotalDisplayed = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.scrollTracker = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.scrollBar = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.dListLanguage = new Velneto.RetailPlatform.Gui.WinForm.DropList();
			this.dListCategory = new Velneto.RetailPlatform.Gui.WinForm.DropList();
			this.dListCollection = new Velneto.RetailPlatform.Gui.WinForm.DropList();
			this.lblSelectAll = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.lblDeselectAll = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.transparentLabel3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.previewBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.txtTotalInstalled = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.txtTotalDisplayed = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.txtTotalSelected = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.imaPreview = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
			this.lblFilterApplication = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.dListApplication = new Velneto.RetailPlatform.Gui.WinForm.DropList();
			this.shoppingArea = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.DiskSpaceUsageLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.diskSpaceUsageValue = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.controlManageBordersListItem1 = new Velneto.PM.Views.InstallBorders.ControlManageBordersListItemXL();
			this.controlManageBordersListItem2 = new Velneto.PM.Views.InstallBorders.ControlManageBordersListItemXL();
			this.controlManageBordersListItem3 = new Velneto.PM.Views.InstallBorders.ControlManageBordersListItemXL();
			this.controlManageBordersListItem4 = new Velneto.PM.Views.InstallBorders.ControlManageBordersListItemXL();
			this.SuspendLayout();
			// 
			// lblFilterLanguage
			// 
			this.lblFilterLanguage.DatabaseKey = "FormManageBorders.SortLanguage";
			this.lblFilterLanguage.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblFilterLanguage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.lblFilterLanguage.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.lblFilterLanguage.IdentifierForControl = null;
			this.lblFilterLanguage.Location = new System.Drawing.Point(293, 266);
			this.lblFilterLanguage.Name = "lblFilterLanguage";
			this.lblFilterLanguage.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.lblFilterLanguage.Size = new System.Drawing.Size(218, 25);
			this.lblFilterLanguage.StaticContentControl = true;
			this.lblFilterLanguage.TabIndex = 221;
			this.lblFilterLanguage.Text = "label";
			this.lblFilterLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblFilterLanguage.TextAlignLocked = false;
			this.lblFilterLanguage.TextColorKey = null;
			this.lblFilterLanguage.TextDatabaseKey = "FormManageBorders.SortLanguage";
			this.lblFilterLanguage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.lblFilterLanguage.TextMargin = 0;
			this.lblFilterLanguage.TextOpacity = ((System.Byte)(255));
			this.lblFilterLanguage.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblFilterLanguage.TextUseParentText = true;
			this.lblFilterLanguage.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblFilterCategory
			// 
			this.lblFilterCategory.DatabaseKey = "FormManageBorders.SortCategory";
			this.lblFilterCategory.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblFilterCategory.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.lblFilterCategory.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.lblFilterCategory.IdentifierForControl = null;
			this.lblFilterCategory.Location = new System.Drawing.Point(685, 266);
			this.lblFilterCategory.Name = "lblFilterCategory";
			this.lblFilterCategory.Size = new System.Drawing.Size(218, 25);
			this.lblFilterCategory.StaticContentControl = true;
			this.lblFilterCategory.TabIndex = 226;
			this.lblFilterCategory.Text = "label";
			this.lblFilterCategory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblFilterCategory.TextAlignLocked = false;
			this.lblFilterCategory.TextColorKey = null;
			this.lblFilterCategory.TextDatabaseKey = "FormManageBorders.SortCategory";
			this.lblFilterCategory.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.lblFilterCategory.TextMargin = 0;
			this.lblFilterCategory.TextOpacity = ((System.Byte)(255));
			this.lblFilterCategory.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblFilterCategory.TextUseParentText = true;
			this.lblFilterCategory.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// btnListDown
			// 
			this.btnListDown.DatabaseKey = "VertScroll.DownButton";
			this.btnListDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
			this.btnListDown.Hilighted = false;
			this.btnListDown.IdentifierForControl = null;
			this.btnListDown.Location = new System.Drawing.Point(1211, 682);
			this.btnListDown.Name = "btnListDown";
			this.btnListDown.SecureLogging = false;
			this.btnListDown.Size = new System.Drawing.Size(64, 64);
			this.btnListDown.StaticContentControl = true;
			this.btnListDown.TabIndex = 235;
			this.btnListDown.Text = null;
			this.btnListDown.TextAlignLocked = false;
			this.btnListDown.TextColorKey = null;
			this.btnListDown.TextDatabaseKey = null;
			this.btnListDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
			this.btnListDown.TextMargin = 0;
			this.btnListDown.TextOpacity = ((System.Byte)(255));
			this.btnListDown.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnListDown.TextUseParentText = false;
			this.btnListDown.Trimming = System.Drawing.StringTrimming.Word;
			this.btnListDown.Click += new System.EventHandler(this.btnListDown_Click);
			// 
			// btnListUp
			// 
			this.btnListUp.DatabaseKey = "VertScroll.UpButton";
			this.btnListUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
			this.btnListUp.Hilighted = false;
			this.btnListUp.IdentifierForControl = null;
			this.btnListUp.Location = new System.Drawing.Point(1211, 492);
			this.btnListUp.Name = "btnListUp";
			this.btnListUp.SecureLogging = false;
			this.btnListUp.Size = new System.Drawing.Size(64, 64);
			this.btnListUp.StaticContentControl = true;
			this.btnListUp.TabIndex = 236;
			this.btnListUp.Text = null;
			this.btnListUp.TextAlignLocked = false;
			this.btnListUp.TextColorKey = null;
			this.btnListUp.TextDatabaseKey = null;
			this.btnListUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
			this.btnListUp.TextMargin = 0;
			this.btnListUp.TextOpacity = ((System.Byte)(255));
			this.btnListUp.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnListUp.TextUseParentText = false;
			this.btnListUp.Trimming = System.Drawing.StringTrimming.Word;
			this.btnListUp.Click += new System.EventHandler(this.btnListUp_Click);
			// 
			// btnName
			// 
			this.btnName.BackColor = System.Drawing.Color.Transparent;
			this.btnName.DatabaseKey = "FormManageBorders.ChartButtonLg";
			this.btnName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnName.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.btnName.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.btnName.Hilighted = false;
			this.btnName.IdentifierForControl = null;
			this.btnName.Location = new System.Drawing.Point(288, 436);
			this.btnName.Name = "btnName";
			this.btnName.SecureLogging = false;
			this.btnName.Size = new System.Drawing.Size(175, 55);
			this.btnName.StaticContentControl = true;
			this.btnName.TabIndex = 243;
			this.btnName.Text = null;
			this.btnName.TextAlignLocked = false;
			this.btnName.TextColorKey = "Common.Color.Black";
			this.btnName.TextDatabaseKey = "FormManageBorders.lblBorder";
			this.btnName.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.btnName.TextMargin = 0;
			this.btnName.TextOpacity = ((System.Byte)(255));
			this.btnName.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnName.TextUseParentText = false;
			this.btnName.Trimming = System.Drawing.StringTrimming.Word;
			this.btnName.UseVisualStyleBackColor = false;
			this.btnName.Click += new System.EventHandler(this.btnName_Click);
			// 
			// btnCategory
			// 
			this.btnCategory.BackColor = System.Drawing.Color.Transparent;
			this.btnCategory.DatabaseKey = "FormManageBorders.ChartButtonLg";
			this.btnCategory.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnCategory.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.btnCategory.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.btnCategory.Hilighted = false;
			this.btnCategory.IdentifierForControl = null;
			this.btnCategory.Location = new System.Drawing.Point(572, 436);
			this.btnCategory.Name = "btnCategory";
			this.btnCategory.SecureLogging = false;
			this.btnCategory.Size = new System.Drawing.Size(175, 55);
			this.btnCategory.StaticContentControl = true;
			this.btnCategory.TabIndex = 244;
			this.btnCategory.Text = null;
			this.btnCategory.TextAlignLocked = false;
			this.btnCategory.TextColorKey = "Common.Color.Black";
			this.btnCategory.TextDatabaseKey = "FormManageBorders.lblCategory";
			this.btnCategory.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.btnCategory.TextMargin = 0;
			this.btnCategory.TextOpacity = ((System.Byte)(255));
			this.btnCategory.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnCategory.TextUseParentText = false;
			this.btnCategory.Trimming = System.Drawing.StringTrimming.Word;
			this.btnCategory.UseVisualStyleBackColor = false;
			this.btnCategory.Click += new System.EventHandler(this.btnCategory_Click);
			// 
			// btnApplication
			// 
			this.btnApplication.BackColor = System.Drawing.Color.Transparent;
			this.btnApplication.DatabaseKey = "FormManageBorders.ChartButtonLg";
			this.btnApplication.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnApplication.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.btnApplication.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.btnApplication.Hilighted = false;
			this.btnApplication.IdentifierForControl = null;
			this.btnApplication.Location = new System.Drawing.Point(926, 436);
			this.btnApplication.Name = "btnApplication";
			this.btnApplication.SecureLogging = false;
			this.btnApplication.Size = new System.Drawing.Size(175, 55);
			this.btnApplication.StaticContentControl = true;
			this.btnApplication.TabIndex = 245;
			this.btnApplication.Text = null;
			this.btnApplication.TextAlignLocked = false;
			this.btnApplication.TextColorKey = "Common.Color.Black";
			this.btnApplication.TextDatabaseKey = "FormManageBorders.lblApplication";
			this.btnApplication.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.btnApplication.TextMargin = 0;
			this.btnApplication.TextOpacity = ((System.Byte)(255));
			this.btnApplication.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnApplication.TextUseParentText = false;
			this.btnApplication.Trimming = System.Drawing.StringTrimming.Word;
			this.btnApplication.UseVisualStyleBackColor = false;
			this.btnApplication.Click += new System.EventHandler(this.btnApplication_Click);
			// 
			// btnLanguage
			// 
			this.btnLanguage.BackColor = System.Drawing.Color.Transparent;
			this.btnLanguage.DatabaseKey = "FormManageBorders.ChartButtonSm";
			this.btnLanguage.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnLanguage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.btnLanguage.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.btnLanguage.Hilighted = false;
			this.btnLanguage.IdentifierForControl = null;
			this.btnLanguage.Location = new System.Drawing.Point(465, 436);
			this.btnLanguage.Name = "btnLanguage";
			this.btnLanguage.SecureLogging = false;
			this.btnLanguage.Size = new System.Drawing.Size(105, 55);
			this.btnLanguage.StaticContentControl = true;
			this.btnLanguage.TabIndex = 246;
			this.btnLanguage.Text = null;
			this.btnLanguage.TextAlignLocked = false;
			this.btnLanguage.TextColorKey = "Common.Color.Black";
			this.btnLanguage.TextDatabaseKey = "FormManageBorders.lblLanguage";
			this.btnLanguage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.btnLanguage.TextMargin = 0;
			this.btnLanguage.TextOpacity = ((System.Byte)(255));
			this.btnLanguage.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnLanguage.TextUseParentText = false;
			this.btnLanguage.Trimming = System.Drawing.StringTrimming.Word;
			this.btnLanguage.UseVisualStyleBackColor = false;
			this.btnLanguage.Click += new System.EventHandler(this.btnLanguage_Click);
			// 
			// btnProductSize
			// 
			this.btnProductSize.BackColor = System.Drawing.Color.Transparent;
			this.btnProductSize.DatabaseKey = "FormManageBorders.ChartButtonSm";
			this.btnProductSize.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnProductSize.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.btnProductSize.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.btnProductSize.Hilighted = false;
			this.btnProductSize.IdentifierForControl = null;
			this.btnProductSize.Location = new System.Drawing.Point(1104, 436);
			this.btnProductSize.Name = "btnProductSize";
			this.btnProductSize.SecureLogging = false;
			this.btnProductSize.Size = new System.Drawing.Size(105, 55);
			this.btnProductSize.StaticContentControl = true;
			this.btnProductSize.TabIndex = 247;
			this.btnProductSize.Text = null;
			this.btnProductSize.TextAlignLocked = false;
			this.btnProductSize.TextColorKey = "Common.Color.Black";
			this.btnProductSize.TextDatabaseKey = "FormManageBorders.lblSize";
			this.btnProductSize.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.btnProductSize.TextMargin = 0;
			this.btnProductSize.TextOpacity = ((System.Byte)(255));
			this.btnProductSize.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnProductSize.TextUseParentText = false;
			this.btnProductSize.Trimming = System.Drawing.StringTrimming.Word;
			this.btnProductSize.UseVisualStyleBackColor = false;
			this.btnProductSize.Click += new System.EventHandler(this.btnProductSize_Click);
			// 
			// lblFilterBy
			// 
			this.lblFilterBy.DatabaseKey = "FormManageBorders.View";
			this.lblFilterBy.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblFilterBy.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
			this.lblFilterBy.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.lblFilterBy.IdentifierForControl = null;
			this.lblFilterBy.Location = new System.Drawing.Point(277, 244);
			this.lblFilterBy.Name = "lblFilterBy";
			this.lblFilterBy.Size = new System.Drawing.Size(300, 20);
			this.lblFilterBy.StaticContentControl = true;
			this.lblFilterBy.TabIndex = 248;
			this.lblFilterBy.Text = "label";
			this.lblFilterBy.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.lblFilterBy.TextAlignLocked = false;
			this.lblFilterBy.TextColorKey = null;
			this.lblFilterBy.TextDatabaseKey = "FormManageBorders.View";
			this.lblFilterBy.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header;
			this.lblFilterBy.TextMargin = 0;
			this.lblFilterBy.TextOpacity = ((System.Byte)(255));
			this.lblFilterBy.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblFilterBy.TextUseParentText = true;
			this.lblFilterBy.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblTotalSelected
			// 
			this.lblTotalSelected.DatabaseKey = "FormManageBorders.lblTotSelected";
			this.lblTotalSelected.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTotalSelected.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.lblTotalSelected.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.lblTotalSelected.IdentifierForControl = null;
			this.lblTotalSelected.Location = new System.Drawing.Point(1600, 993);
			this.lblTotalSelected.Name = "lblTotalSelected";
			this.lblTotalSelected.Size = new System.Drawing.Size(135, 50);
			this.lblTotalSelected.StaticContentControl = true;
			this.lblTotalSelected.TabIndex = 250;
			this.lblTotalSelected.Text = "label";
			this.lblTotalSelected.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblTotalSelected.TextAlignLocked = false;
			this.lblTotalSelected.TextColorKey = null;
			this.lblTotalSelected.TextDatabaseKey = "FormManageBorders.lblTotSelected";
			this.lblTotalSelected.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.lblTotalSelected.TextMargin = 0;
			this.lblTotalSelected.TextOpacity = ((System.Byte)(255));
			this.lblTotalSelected.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblTotalSelected.TextUseParentText = true;
			this.lblTotalSelected.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblTotalInstalled
			// 
			this.lblTotalInstalled.DatabaseKey = "FormManageBorders.lblTotInstalled";
			this.lblTotalInstalled.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTotalInstalled.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.lblTotalInstalled.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.lblTotalInstalled.IdentifierForControl = null;
			this.lblTotalInstalled.Location = new System.Drawing.Point(1600, 863);
			this.lblTotalInstalled.Name = "lblTotalInstalled";
			this.lblTotalInstalled.Size = new System.Drawing.Size(135, 50);
			this.lblTotalInstalled.StaticContentControl = true;
			this.lblTotalInstalled.TabIndex = 251;
			this.lblTotalInstalled.Text = "label";
			this.lblTotalInstalled.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblTotalInstalled.TextAlignLocked = false;
			this.lblTotalInstalled.TextColorKey = null;
			this.lblTotalInstalled.TextDatabaseKey = "FormManageBorders.lblTotInstalled";
			this.lblTotalInstalled.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.lblTotalInstalled.TextMargin = 0;
			this.lblTotalInstalled.TextOpacity = ((System.Byte)(255));
			this.lblTotalInstalled.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblTotalInstalled.TextUseParentText = true;
			this.lblTotalInstalled.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// btnSelectAll
			// 
			this.btnSelectAll.BackColor = System.Drawing.Color.Transparent;
			this.btnSelectAll.DatabaseKey = "Setup.BordersSelectAll";
			this.btnSelectAll.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnSelectAll.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.btnSelectAll.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.btnSelectAll.Hilighted = false;
			this.btnSelectAll.IdentifierForControl = null;
			this.btnSelectAll.Location = new System.Drawing.Point(1550, 436);
			this.btnSelectAll.Name = "btnSelectAll";
			this.btnSelectAll.SecureLogging = false;
			this.btnSelectAll.Size = new System.Drawing.Size(79, 79);
			this.btnSelectAll.StaticContentControl = true;
			this.btnSelectAll.TabIndex = 252;
			this.btnSelectAll.Text = null;
			this.btnSelectAll.TextAlignLocked = false;
			this.btnSelectAll.TextColorKey = null;
			this.btnSelectAll.TextDatabaseKey = "";
			this.btnSelectAll.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.btnSelectAll.TextMargin = 0;
			this.btnSelectAll.TextOpacity = ((System.Byte)(255));
			this.btnSelectAll.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnSelectAll.TextUseParentText = false;
			this.btnSelectAll.Trimming = System.Drawing.StringTrimming.Word;
			this.btnSelectAll.UseVisualStyleBackColor = false;
			this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
			// 
			// btnDeleteSelected
			// 
			this.btnDeleteSelected.BackColor = System.Drawing.Color.Transparent;
			this.btnDeleteSelected.DatabaseKey = "FormManageBorders.DeleteSelected";
			this.btnDeleteSelected.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnDeleteSelected.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.btnDeleteSelected.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.btnDeleteSelected.Hilighted = false;
			this.btnDeleteSelected.IdentifierForControl = null;
			this.btnDeleteSelected.Location = new System.Drawing.Point(1800, 436);
			this.btnDeleteSelected.Name = "btnDeleteSelected";
			this.btnDeleteSelected.SecureLogging = false;
			this.btnDeleteSelected.Size = new System.Drawing.Size(79, 79);
			this.btnDeleteSelected.StaticContentControl = true;
			this.btnDeleteSelected.TabIndex = 253;
			this.btnDeleteSelected.Text = null;
			this.btnDeleteSelected.TextAlignLocked = false;
			this.btnDeleteSelected.TextColorKey = null;
			this.btnDeleteSelected.TextDatabaseKey = "";
			this.btnDeleteSelected.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.btnDeleteSelected.TextMargin = 0;
			this.btnDeleteSelected.TextOpacity = ((System.Byte)(255));
			this.btnDeleteSelected.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnDeleteSelected.TextUseParentText = false;
			this.btnDeleteSelected.Trimming = System.Drawing.StringTrimming.Word;
			this.btnDeleteSelected.UseVisualStyleBackColor = false;
			this.btnDeleteSelected.Click += new System.EventHandler(this.btnDeleteSelected_Click);
			// 
			// btnDeselectAll
			// 
			this.btnDeselectAll.BackColor = System.Drawing.Color.Transparent;
			this.btnDeselectAll.DatabaseKey = "FormManageBorders.DeselectAll";
			this.btnDeselectAll.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnDeselectAll.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.btnDeselectAll.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.btnDeselectAll.Hilighted = false;
			this.btnDeselectAll.IdentifierForControl = null;
			this.btnDeselectAll.Location = new System.Drawing.Point(1678, 436);
			this.btnDeselectAll.Name = "btnDeselectAll";
			this.btnDeselectAll.SecureLogging = false;
			this.btnDeselectAll.Size = new System.Drawing.Size(79, 79);
			this.btnDeselectAll.StaticContentControl = true;
			this.btnDeselectAll.TabIndex = 254;
			this.btnDeselectAll.Text = null;
			this.btnDeselectAll.TextAlignLocked = false;
			this.btnDeselectAll.TextColorKey = null;
			this.btnDeselectAll.TextDatabaseKey = "";
			this.btnDeselectAll.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.btnDeselectAll.TextMargin = 0;
			this.btnDeselectAll.TextOpacity = ((System.Byte)(255));
			this.btnDeselectAll.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnDeselectAll.TextUseParentText = false;
			this.btnDeselectAll.Trimming = System.Drawing.StringTrimming.Word;
			this.btnDeselectAll.UseVisualStyleBackColor = false;
			this.btnDeselectAll.Click += new System.EventHandler(this.btnDeselectAll_Click);
			// 
			// lblFilterCollection
			// 
			this.lblFilterCollection.DatabaseKey = "FormManageBorders.SortCollection";
			this.lblFilterCollection.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblFilterCollection.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.lblFilterCollection.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.lblFilterCollection.IdentifierForControl = null;
			this.lblFilterCollection.Location = new System.Drawing.Point(293, 342);
			this.lblFilterCollection.Name = "lblFilterCollection";
			this.lblFilterCollection.Size = new System.Drawing.Size(218, 25);
			this.lblFilterCollection.StaticContentControl = true;
			this.lblFilterCollection.TabIndex = 258;
			this.lblFilterCollection.Text = "label";
			this.lblFilterCollection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblFilterCollection.TextAlignLocked = false;
			this.lblFilterCollection.TextColorKey = null;
			this.lblFilterCollection.TextDatabaseKey = "FormManageBorders.SortCollection";
			this.lblFilterCollection.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.lblFilterCollection.TextMargin = 0;
			this.lblFilterCollection.TextOpacity = ((System.Byte)(255));
			this.lblFilterCollection.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblFilterCollection.TextUseParentText = true;
			this.lblFilterCollection.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// btnCollection
			// 
			this.btnCollection.BackColor = System.Drawing.Color.Transparent;
			this.btnCollection.DatabaseKey = "FormManageBorders.ChartButtonLg";
			this.btnCollection.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnCollection.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.btnCollection.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.btnCollection.Hilighted = false;
			this.btnCollection.IdentifierForControl = null;
			this.btnCollection.Location = new System.Drawing.Point(749, 436);
			this.btnCollection.Name = "btnCollection";
			this.btnCollection.SecureLogging = false;
			this.btnCollection.Size = new System.Drawing.Size(175, 55);
			this.btnCollection.StaticContentControl = true;
			this.btnCollection.TabIndex = 261;
			this.btnCollection.Text = null;
			this.btnCollection.TextAlignLocked = false;
			this.btnCollection.TextColorKey = "Common.Color.Black";
			this.btnCollection.TextDatabaseKey = "FormManageBorders.lblCollection";
			this.btnCollection.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.btnCollection.TextMargin = 0;
			this.btnCollection.TextOpacity = ((System.Byte)(255));
			this.btnCollection.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnCollection.TextUseParentText = false;
			this.btnCollection.Trimming = System.Drawing.StringTrimming.Word;
			this.btnCollection.UseVisualStyleBackColor = false;
			this.btnCollection.Click += new System.EventHandler(this.btnCollection_Click);
			// 
			// lblTotalDisplayed
			// 
			this.lblTotalDisplayed.DatabaseKey = "FormManageBorders.lblTotDisplayed";
			this.lblTotalDisplayed.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTotalDisplayed.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.lblTotalDisplayed.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.lblTotalDisplayed.IdentifierForControl = null;
			this.lblTotalDisplayed.Location = new System.Drawing.Point(1600, 924);
			this.lblTotalDisplayed.Name = "lblTotalDisplayed";
			this.lblTotalDisplayed.Size = new System.Drawing.Size(135, 50);
			this.lblTotalDisplayed.StaticContentControl = true;
			this.lblTotalDisplayed.TabIndex = 268;
			this.lblTotalDisplayed.Text = "label";
			this.lblTotalDisplayed.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblTotalDisplayed.TextAlignLocked = false;
			this.lblTotalDisplayed.TextColorKey = null;
			this.lblTotalDisplayed.TextDatabaseKey = "FormManageBorders.lblTotDisplayed";
			this.lblTotalDisplayed.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.lblTotalDisplayed.TextMargin = 0;
			this.lblTotalDisplayed.TextOpacity = ((System.Byte)(255));
			this.lblTotalDisplayed.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblTotalDisplayed.TextUseParentText = true;
			this.lblTotalDisplayed.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// scrollTracker
			// 
			this.scrollTracker.BackColor = System.Drawing.Color.Transparent;
			this.scrollTracker.DatabaseKey = "VertScroll.Indicator";
			this.scrollTracker.Enabled = false;
			this.scrollTracker.IdentifierForControl = "VertScroll.Indicator";
			this.scrollTracker.Location = new System.Drawing.Point(1223, 543);
			this.scrollTracker.Name = "scrollTracker";
			this.scrollTracker.Size = new System.Drawing.Size(42, 42);
			this.scrollTracker.StaticContentControl = false;
			this.scrollTracker.TabIndex = 270;
			this.scrollTracker.MouseDown += new System.Windows.Forms.MouseEventHandler(this.scrollTracker_MouseDown);
			this.scrollTracker.MouseMove += new System.Windows.Forms.MouseEventHandler(this.scrollTracker_MouseMove);
			this.scrollTracker.MouseUp += new System.Windows.Forms.MouseEventHandler(this.scrollTracker_MouseUp);
			// 
			// scrollBar
			// 
			this.scrollBar.DatabaseKey = "TrackBarCen.VerticalBackground";
			this.scrollBar.IdentifierForControl = "TrackBarCen.VerticalBackground";
			this.scrollBar.Location = new System.Drawing.Point(1212, 543);
			this.scrollBar.Name = "scrollBar";
			this.scrollBar.Size = new System.Drawing.Size(55, 138);
			this.scrollBar.StaticContentControl = false;
			this.scrollBar.TabIndex = 269;
			this.scrollBar.Click += new System.EventHandler(this.scrollBar_Click);
			// 
			// dListLanguage
			// 
			this.dListLanguage.BackColor = System.Drawing.SystemColors.Control;
			this.dListLanguage.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(148)), ((System.Byte)(148)), ((System.Byte)(148)));
			this.dListLanguage.ListBottomImageDBKey = "FormManageBorders.pulldownBottom";
			this.dListLanguage.ListItemImageDBKey = "FormManageBorders.pulldownListItem";
			this.dListLanguage.ListSelectionImageDBKey = "FormManageBorders.pulldownListSelection";
			this.dListLanguage.ListTopImageDBKey = "FormManageBorders.pulldownTop";
			this.dListLanguage.Location = new System.Drawing.Point(288, 289);
			this.dListLanguage.Name = "dListLanguage";
			this.dListLanguage.Size = new System.Drawing.Size(270, 51);
			this.dListLanguage.TabIndex = 371;
			this.dListLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.dListLanguage.TextAlignLocked = false;
			this.dListLanguage.TextColorKey = "Common.Color.Black";
			this.dListLanguage.TextDatabaseKey = null;
			this.dListLanguage.TextFont = new System.Drawing.Font("Arial", 11F);
			this.dListLanguage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Key;
			this.dListLanguage.TextLangLoaded = "English - US";
			this.dListLanguage.TextLoaded = null;
			this.dListLanguage.TextMargin = 7;
			this.dListLanguage.TextOpacity = ((System.Byte)(255));
			this.dListLanguage.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
			this.dListLanguage.TextUseParentText = true;
			this.dListLanguage.OnItemSelected += new Velneto.RetailPlatform.Gui.WinForm.DropList.OnItemSelectedHandler(this.dListLanguage_OnItemSelected);
			// 
			// dListCategory
			// 
			this.dListCategory.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(148)), ((System.Byte)(148)), ((System.Byte)(148)));
			this.dListCategory.ListBottomImageDBKey = "FormManageBorders.pulldownBottom";
			this.dListCategory.ListItemImageDBKey = "FormManageBorders.pulldownListItem";
			this.dListCategory.ListSelectionImageDBKey = "FormManageBorders.pulldownListSelection";
			this.dListCategory.ListTopImageDBKey = "FormManageBorders.pulldownTop";
			this.dListCategory.Location = new System.Drawing.Point(680, 289);
			this.dListCategory.Name = "dListCategory";
			this.dListCategory.Size = new System.Drawing.Size(270, 51);
			this.dListCategory.TabIndex = 272;
			this.dListCategory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.dListCategory.TextAlignLocked = false;
			this.dListCategory.TextColorKey = "Common.Color.Black";
			this.dListCategory.TextDatabaseKey = null;
			this.dListCategory.TextFont = new System.Drawing.Font("Arial", 11F);
			this.dListCategory.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Key;
			this.dListCategory.TextLangLoaded = "English - US";
			this.dListCategory.TextLoaded = null;
			this.dListCategory.TextMargin = 7;
			this.dListCategory.TextOpacity = ((System.Byte)(255));
			this.dListCategory.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
			this.dListCategory.TextUseParentText = true;
			this.dListCategory.OnItemSelected += new Velneto.RetailPlatform.Gui.WinForm.DropList.OnItemSelectedHandler(this.dListCategory_OnItemSelected);
			// 
			// dListCollection
			// 
			this.dListCollection.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(148)), ((System.Byte)(148)), ((System.Byte)(148)));
			this.dListCollection.ListBottomImageDBKey = "FormManageBorders.pulldownBottom";
			this.dListCollection.ListItemImageDBKey = "FormManageBorders.pulldownListItem";
			this.dListCollection.ListSelectionImageDBKey = "FormManageBorders.pulldownListSelection";
			this.dListCollection.ListTopImageDBKey = "FormManageBorders.pulldownTop";
			this.dListCollection.Location = new System.Drawing.Point(288, 364);
			this.dListCollection.Name = "dListCollection";
			this.dListCollection.Size = new System.Drawing.Size(270, 51);
			this.dListCollection.TabIndex = 273;
			this.dListCollection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.dListCollection.TextAlignLocked = false;
			this.dListCollection.TextColorKey = "Common.Color.Black";
			this.dListCollection.TextDatabaseKey = null;
			this.dListCollection.TextFont = new System.Drawing.Font("Arial", 11F);
			this.dListCollection.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Key;
			this.dListCollection.TextLangLoaded = "English - US";
			this.dListCollection.TextLoaded = null;
			this.dListCollection.TextMargin = 7;
			this.dListCollection.TextOpacity = ((System.Byte)(255));
			this.dListCollection.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
			this.dListCollection.TextUseParentText = true;
			this.dListCollection.OnItemSelected += new Velneto.RetailPlatform.Gui.WinForm.DropList.OnItemSelectedHandler(this.dListCollection_OnItemSelected);

			//
			// lblSelectAll
			//
			this.lblSelectAll.DatabaseKey = "Common.SelectAll";
			this.lblSelectAll.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSelectAll.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.lblSelectAll.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.lblSelectAll.IdentifierForControl = null;
			this.lblSelectAll.Location = new System.Drawing.Point(1542, 516);
			this.lblSelectAll.Name = "lblSelectAll";
			this.lblSelectAll.Size = new System.Drawing.Size(95, 50);
			this.lblSelectAll.StaticContentControl = true;
			this.lblSelectAll.TabIndex = 275;
			this.lblSelectAll.Text = "label";
			this.lblSelectAll.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblSelectAll.TextAlignLocked = false;
			this.lblSelectAll.TextColorKey = null;
			this.lblSelectAll.TextDatabaseKey = "Common.SelectAll";
			this.lblSelectAll.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.lblSelectAll.TextMargin = 0;
			this.lblSelectAll.TextOpacity = ((System.Byte)(255));
			this.lblSelectAll.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblSelectAll.TextUseParentText = true;
			this.lblSelectAll.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// lblDeselectAll
			// 
			this.lblDeselectAll.DatabaseKey = "Common.DeselectAll";
			this.lblDeselectAll.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDeselectAll.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.lblDeselectAll.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.lblDeselectAll.IdentifierForControl = null;
			this.lblDeselectAll.Location = new System.Drawing.Point(1670, 516);
			this.lblDeselectAll.Name = "lblDeselectAll";
			this.lblDeselectAll.Size = new System.Drawing.Size(95, 50);
			this.lblDeselectAll.StaticContentControl = true;
			this.lblDeselectAll.TabIndex = 276;
			this.lblDeselectAll.Text = "label";
			this.lblDeselectAll.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.lblDeselectAll.TextAlignLocked = false;
			this.lblDeselectAll.TextColorKey = null;
			this.lblDeselectAll.TextDatabaseKey = "Common.DeselectAll";
			this.lblDeselectAll.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.lblDeselectAll.TextMargin = 0;
			this.lblDeselectAll.TextOpacity = ((System.Byte)(255));
			this.lblDeselectAll.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblDeselectAll.TextUseParentText = true;
			this.lblDeselectAll.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// transparentLabel3
			// 
			this.transparentLabel3.DatabaseKey = "FormManageBorders.lblDeleteSelected";
			this.transparentLabel3.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.transparentLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.transparentLabel3.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(72)), ((System.Byte)(72)), ((System.Byte)(72)));
			this.transparentLabel3.IdentifierForControl = null;
			this.transparentLabel3.Location = new System.Drawing.Point(1792, 516);
			this.transparentLabel3.Name = "transparentLabel3";
			this.transparentLabel3.Size = new System.Drawing.Size(95, 50);
			this.transparentLabel3.StaticContentControl = true;
			this.transparentLabel3.TabIndex = 277;
			this.transparentLabel3.Text = "label";
			this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.transparentLabel3.TextAlignLocked = false;
			this.transparentLabel3.TextColorKey = null;
			this.transparentLabel3.TextDatabaseKey = "FormManageBorders.lblDeleteSelected";
			this.transparentLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.transparentLabel3.TextMargin = 0;
			this.transparentLabel3.TextOpacity = ((System.Byte)(255));
			this.transparentLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabel3.TextUseParentText = true;
			this.transparentLabel3.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// previewBox
			// 
			this.previewBox.DatabaseKey = "FormManageBorders.PreviewBox";
			this.previewBox.IdentifierForControl = "FormManageBorders.PreviewBox";
			this.previewBox.Location = new System.Drawing.Point(1046, 257);
			this.previewBox.Name = "previewBox";
			this.previewBox.Size = new System.Drawing.Size(166, 151);
			this.previewBox.StaticContentControl = false;
			this.previewBox.TabIndex = 279;
			// 
			// txtTotalInstalled
			// 
			this.txtTotalInstalled.DatabaseKey = null;
			this.txtTotalInstalled.Font = new System.Drawing.Font("Arial", 10F);
			this.txtTotalInstalled.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.txtTotalInstalled.ForeColor = System.Drawing.Color.White;
			this.txtTotalInstalled.IdentifierForControl = null;
			this.txtTotalInstalled.Location = new System.Drawing.Point(1747, 864);
			this.txtTotalInstalled.Name = "txtTotalInstalled";
			this.txtTotalInstalled.Size = new System.Drawing.Size(98, 50);
			this.txtTotalInstalled.StaticContentControl = true;
			this.txtTotalInstalled.TabIndex = 285;
			this.txtTotalInstalled.Text = "0";
			this.txtTotalInstalled.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.txtTotalInstalled.TextAlignLocked = false;
			this.txtTotalInstalled.TextColorKey = "Dialog.ButtonText";
			this.txtTotalInstalled.TextDatabaseKey = null;
			this.txtTotalInstalled.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.txtTotalInstalled.TextMargin = 0;
			this.txtTotalInstalled.TextOpacity = ((System.Byte)(255));
			this.txtTotalInstalled.TextTrimming = System.Drawing.StringTrimming.Word;
			this.txtTotalInstalled.TextUseParentText = true;
			this.txtTotalInstalled.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// txtTotalDisplayed
			// 
			this.txtTotalDisplayed.DatabaseKey = null;
			this.txtTotalDisplayed.Font = new System.Drawing.Font("Arial", 10F);
			this.txtTotalDisplayed.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.txtTotalDisplayed.ForeColor = System.Drawing.Color.White;
			this.txtTotalDisplayed.IdentifierForControl = null;
			this.txtTotalDisplayed.Location = new System.Drawing.Point(1747, 925);
			this.txtTotalDisplayed.Name = "txtTotalDisplayed";
			this.txtTotalDisplayed.Size = new System.Drawing.Size(98, 50);
			this.txtTotalDisplayed.StaticContentControl = true;
			this.txtTotalDisplayed.TabIndex = 286;
			this.txtTotalDisplayed.Text = "0";
			this.txtTotalDisplayed.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.txtTotalDisplayed.TextAlignLocked = false;
			this.txtTotalDisplayed.TextColorKey = "Dialog.ButtonText";
			this.txtTotalDisplayed.TextDatabaseKey = null;
			this.txtTotalDisplayed.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.txtTotalDisplayed.TextMargin = 0;
			this.txtTotalDisplayed.TextOpacity = ((System.Byte)(255));
			this.txtTotalDisplayed.TextTrimming = System.Drawing.StringTrimming.Word;
			this.txtTotalDisplayed.TextUseParentText = true;
			this.txtTotalDisplayed.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// txtTotalSelected
			// 
			this.txtTotalSelected.DatabaseKey = null;
			this.txtTotalSelected.Font = new System.Drawing.Font("Arial", 10F);
			this.txtTotalSelected.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.txtTotalSelected.ForeColor = System.Drawing.Color.White;
			this.txtTotalSelected.IdentifierForControl = null;
			this.txtTotalSelected.Location = new System.Drawing.Point(1747, 994);
			this.txtTotalSelected.Name = "txtTotalSelected";
			this.txtTotalSelected.Size = new System.Drawing.Size(98, 50);
			this.txtTotalSelected.StaticContentControl = true;
			this.txtTotalSelected.TabIndex = 287;
			this.txtTotalSelected.Text = "0";
			this.txtTotalSelected.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.txtTotalSelected.TextAlignLocked = false;
			this.txtTotalSelected.TextColorKey = "Dialog.ButtonText";
			this.txtTotalSelected.TextDatabaseKey = null;
			this.txtTotalSelected.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.txtTotalSelected.TextMargin = 0;
			this.txtTotalSelected.TextOpacity = ((System.Byte)(255));
			this.txtTotalSelected.TextTrimming = System.Drawing.StringTrimming.Word;
			this.txtTotalSelected.TextUseParentText = true;
			this.txtTotalSelected.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// imaPreview
			// 
			this.imaPreview.BackColor = System.Drawing.Color.SteelBlue;
			this.imaPreview.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imaPreview.ForeColor = System.Drawing.Color.White;
			this.imaPreview.Location = new System.Drawing.Point(1062, 266);
			this.imaPreview.Name = "imaPreview";
			this.imaPreview.Size = new System.Drawing.Size(135, 135);
			this.imaPreview.TabIndex = 288;
			// 
			// lblFilterApplication
			// 
			this.lblFilterApplication.DatabaseKey = "FormManageBorders.SortApplication";
			this.lblFilterApplication.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblFilterApplication.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.lblFilterApplication.ForeColor = System.Drawing.SystemColors.Control;
			this.lblFilterApplication.IdentifierForControl = null;
			this.lblFilterApplication.Location = new System.Drawing.Point(685, 342);
			this.lblFilterApplication.Name = "lblFilterApplication";
			this.lblFilterApplication.Size = new System.Drawing.Size(218, 25);
			this.lblFilterApplication.StaticContentControl = true;
			this.lblFilterApplication.TabIndex = 289;
			this.lblFilterApplication.Text = "label";
			this.lblFilterApplication.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblFilterApplication.TextAlignLocked = false;
			this.lblFilterApplication.TextColorKey = null;
			this.lblFilterApplication.TextDatabaseKey = "FormManageBorders.SortApplication";
			this.lblFilterApplication.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.lblFilterApplication.TextMargin = 0;
			this.lblFilterApplication.TextOpacity = ((System.Byte)(255));
			this.lblFilterApplication.TextTrimming = System.Drawing.StringTrimming.Word;
			this.lblFilterApplication.TextUseParentText = true;
			this.lblFilterApplication.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// dListApplication
			// 
			this.dListApplication.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(148)), ((System.Byte)(148)), ((System.Byte)(148)));
			this.dListApplication.ListBottomImageDBKey = "FormManageBorders.pulldownBottom";
			this.dListApplication.ListItemImageDBKey = "FormManageBorders.pulldownListItem";
			this.dListApplication.ListSelectionImageDBKey = "FormManageBorders.pulldownListSelection";
			this.dListApplication.ListTopImageDBKey = "FormManageBorders.pulldownTop";
			this.dListApplication.Location = new System.Drawing.Point(680, 364);
			this.dListApplication.Name = "dListApplication";
			this.dListApplication.Size = new System.Drawing.Size(270, 51);
			this.dListApplication.TabIndex = 290;
			this.dListApplication.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.dListApplication.TextAlignLocked = false;
			this.dListApplication.TextColorKey = "Common.Color.Black";
			this.dListApplication.TextDatabaseKey = null;
			this.dListApplication.TextFont = new System.Drawing.Font("Arial", 11F);
			this.dListApplication.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Key;
			this.dListApplication.TextLangLoaded = "English - US";
			this.dListApplication.TextLoaded = null;
			this.dListApplication.TextMargin = 7;
			this.dListApplication.TextOpacity = ((System.Byte)(255));
			this.dListApplication.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
			this.dListApplication.TextUseParentText = true;
			this.dListApplication.OnItemSelected += new Velneto.RetailPlatform.Gui.WinForm.DropList.OnItemSelectedHandler(this.dListApplication_OnItemSelected);
			// 
			// shoppingArea
			// 
			this.shoppingArea.DatabaseKey = "FormManageBorders.ShoppingArea";
			this.shoppingArea.IdentifierForControl = "FormManageBorders.ShoppingArea";
			this.shoppingArea.Location = new System.Drawing.Point(288, 488);
			this.shoppingArea.Name = "shoppingArea";
			this.shoppingArea.Size = new System.Drawing.Size(978, 252);
			this.shoppingArea.StaticContentControl = false;
			this.shoppingArea.TabIndex = 291;
			// 
			// DiskSpaceUsageLabel
			// 
			this.DiskSpaceUsageLabel.DatabaseKey = "SelectBordersFormBase.DiskSpaceUsageLabel";
			this.DiskSpaceUsageLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.DiskSpaceUsageLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Key;
			this.DiskSpaceUsageLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(253)), ((System.Byte)(213)), ((System.Byte)(63)));
			this.DiskSpaceUsageLabel.IdentifierForControl = null;
			this.DiskSpaceUsageLabel.Location = new System.Drawing.Point(1600, 642);
			this.DiskSpaceUsageLabel.Name = "DiskSpaceUsageLabel";
			this.DiskSpaceUsageLabel.Size = new System.Drawing.Size(232, 30);
			this.DiskSpaceUsageLabel.StaticContentControl = true;
			this.DiskSpaceUsageLabel.TabIndex = 292;
			this.DiskSpaceUsageLabel.Text = "[Disk Space Usage]";
			this.DiskSpaceUsageLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.DiskSpaceUsageLabel.TextAlignLocked = false;
			this.DiskSpaceUsageLabel.TextColorKey = null;
			this.DiskSpaceUsageLabel.TextDatabaseKey = "SelectBordersFormBase.DiskSpaceUsageLabel";
			this.DiskSpaceUsageLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Key;
			this.DiskSpaceUsageLabel.TextMargin = 0;
			this.DiskSpaceUsageLabel.TextOpacity = ((System.Byte)(255));
			this.DiskSpaceUsageLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.DiskSpaceUsageLabel.TextUseParentText = true;
			this.DiskSpaceUsageLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// diskSpaceUsageValue
			// 
			this.diskSpaceUsageValue.DatabaseKey = "";
			this.diskSpaceUsageValue.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.diskSpaceUsageValue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.diskSpaceUsageValue.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(253)), ((System.Byte)(213)), ((System.Byte)(63)));
			this.diskSpaceUsageValue.IdentifierForControl = null;
			this.diskSpaceUsageValue.Location = new System.Drawing.Point(1672, 695);
			this.diskSpaceUsageValue.Name = "diskSpaceUsageValue";
			this.diskSpaceUsageValue.Size = new System.Drawing.Size(98, 22);
			this.diskSpaceUsageValue.StaticContentControl = true;
			this.diskSpaceUsageValue.TabIndex = 293;
			this.diskSpaceUsageValue.Text = "0";
			this.diskSpaceUsageValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.diskSpaceUsageValue.TextAlignLocked = false;
			this.diskSpaceUsageValue.TextColorKey = "Dialog.ButtonText";
			this.diskSpaceUsageValue.TextDatabaseKey = "";
			this.diskSpaceUsageValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Inherit;
			this.diskSpaceUsageValue.TextMargin = 0;
			this.diskSpaceUsageValue.TextOpacity = ((System.Byte)(255));
			this.diskSpaceUsageValue.TextTrimming = System.Drawing.StringTrimming.Word;
			this.diskSpaceUsageValue.TextUseParentText = true;
			this.diskSpaceUsageValue.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// controlManageBordersListItem1
			// 
			this.controlManageBordersListItem1.BackColor = System.Drawing.Color.Transparent;
			this.controlManageBordersListItem1.ForeColor = System.Drawing.Color.White;
			this.controlManageBordersListItem1.Hilighted = false;
			this.controlManageBordersListItem1.IdentifierForControl = null;
			this.controlManageBordersListItem1.LocalizedCoordsLanguage = "";
			this.controlManageBordersListItem1.Location = new System.Drawing.Point(288, 490);
			this.controlManageBordersListItem1.Name = "controlManageBordersListItem1";
			this.controlManageBordersListItem1.Size = new System.Drawing.Size(915, 60);
			this.controlManageBordersListItem1.StaticContentControl = true;
			this.controlManageBordersListItem1.TabIndex = 267;
			this.controlManageBordersListItem1.Click += new System.EventHandler(this.controlManageBordersListItem1_Click);
			// 
			// controlManageBordersListItem2
			// 
			this.controlManageBordersListItem2.BackColor = System.Drawing.Color.Transparent;
			this.controlManageBordersListItem2.ForeColor = System.Drawing.Color.White;
			this.controlManageBordersListItem2.Hilighted = false;
			this.controlManageBordersListItem2.IdentifierForControl = null;
			this.controlManageBordersListItem2.LocalizedCoordsLanguage = "";
			this.controlManageBordersListItem2.Location = new System.Drawing.Point(288, 552);
			this.controlManageBordersListItem2.Name = "controlManageBordersListItem2";
			this.controlManageBordersListItem2.Size = new System.Drawing.Size(915, 60);
			this.controlManageBordersListItem2.StaticContentControl = true;
			this.controlManageBordersListItem2.TabIndex = 266;
			this.controlManageBordersListItem2.Click += new System.EventHandler(this.controlManageBordersListItem2_Click);
			// 
			// controlManageBordersListItem3
			// 
			this.controlManageBordersListItem3.BackColor = System.Drawing.Color.Transparent;
			this.controlManageBordersListItem3.ForeColor = System.Drawing.Color.White;
			this.controlManageBordersListItem3.Hilighted = false;
			this.controlManageBordersListItem3.IdentifierForControl = null;
			this.controlManageBordersListItem3.LocalizedCoordsLanguage = "";
			this.controlManageBordersListItem3.Location = new System.Drawing.Point(288, 614);
			this.controlManageBordersListItem3.Name = "controlManageBordersListItem3";
			this.controlManageBordersListItem3.Size = new System.Drawing.Size(915, 60);
			this.controlManageBordersListItem3.StaticContentControl = true;
			this.controlManageBordersListItem3.TabIndex = 265;
			this.controlManageBordersListItem3.Click += new System.EventHandler(this.controlManageBordersListItem3_Click);
			// 
			// controlManageBordersListItem4
			// 
			this.controlManageBordersListItem4.BackColor = System.Drawing.Color.Transparent;
			this.controlManageBordersListItem4.ForeColor = System.Drawing.Color.White;
			this.controlManageBordersListItem4.Hilighted = false;
			this.controlManageBordersListItem4.IdentifierForControl = null;
			this.controlManageBordersListItem4.LocalizedCoordsLanguage = "";
			this.controlManageBordersListItem4.Location = new System.Drawing.Point(288, 676);
			this.controlManageBordersListItem4.Name = "controlManageBordersListItem4";
			this.controlManageBordersListItem4.Size = new System.Drawing.Size(915, 60);
			this.controlManageBordersListItem4.StaticContentControl = true;
			this.controlManageBordersListItem4.TabIndex = 264;
			this.controlManageBordersListItem4.Click += new System.EventHandler(this.controlManageBordersListItem4_Click);
			// 
			// FormManageBordersXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.scrollTracker);
			this.Controls.Add(this.btnListUp);
            this.Controls.Add(this.diskSpaceUsageValue);
			this.Controls.Add(this.DiskSpaceUsageLabel);
			this.Controls.Add(this.lblFilterCollection);
			this.Controls.Add(this.lblFilterApplication);
			this.Controls.Add(this.lblFilterCategory);
			this.Controls.Add(this.lblFilterLanguage);
			this.Controls.Add(this.imaPreview);
			this.Controls.Add(this.txtTotalSelected);
			this.Controls.Add(this.txtTotalDisplayed);
			this.Controls.Add(this.txtTotalInstalled);
			this.Controls.Add(this.controlManageBordersListItem1);
			this.Controls.Add(this.controlManageBordersListItem2);
			this.Controls.Add(this.controlManageBordersListItem3);
			this.Controls.Add(this.controlManageBordersListItem4);
			this.Controls.Add(this.btnName);
			this.Controls.Add(this.btnLanguage);
			this.Controls.Add(this.btnCategory);
			this.Controls.Add(this.btnCollection);
			this.Controls.Add(this.btnApplication);
			this.Controls.Add(this.btnProductSize);
			this.Controls.Add(this.dListApplication);
			this.Controls.Add(this.dListCollection);
			this.Controls.Add(this.dListLanguage);
			this.Controls.Add(this.lblFilterBy);
			this.Controls.Add(this.dListCategory);
			this.Controls.Add(this.previewBox);
			this.Controls.Add(this.transparentLabel3);
			this.Controls.Add(this.lblDeselectAll);
			this.Controls.Add(this.lblSelectAll);
			this.Controls.Add(this.scrollBar);
			this.Controls.Add(this.btnListDown);
			this.Controls.Add(this.lblTotalDisplayed);
			this.Controls.Add(this.btnDeselectAll);
			this.Controls.Add(this.btnDeleteSelected);
			this.Controls.Add(this.btnSelectAll);
			this.Controls.Add(this.lblTotalInstalled);
			this.Controls.Add(this.lblTotalSelected);
			this.Controls.Add(this.shoppingArea);
			this.Name = "FormManageBordersXL";
			this.Text = "FormManageBorders";
			this.Controls.SetChildIndex(this.shoppingArea, 0);
			this.Controls.SetChildIndex(this.lblTotalSelected, 0);
			this.Controls.SetChildIndex(this.lblTotalInstalled, 0);
			this.Controls.SetChildIndex(this.btnSelectAll, 0);
			this.Controls.SetChildIndex(this.btnDeleteSelected, 0);
			this.Controls.SetChildIndex(this.btnDeselectAll, 0);
			this.Controls.SetChildIndex(this.lblTotalDisplayed, 0);
			this.Controls.SetChildIndex(this.btnListDown, 0);
			this.Controls.SetChildIndex(this.scrollBar, 0);
			this.Controls.SetChildIndex(this.lblSelectAll, 0);
			this.Controls.SetChildIndex(this.lblDeselectAll, 0);
			this.Controls.SetChildIndex(this.transparentLabel3, 0);
			this.Controls.SetChildIndex(this.previewBox, 0);
			this.Controls.SetChildIndex(this.dListCategory, 0);
			this.Controls.SetChildIndex(this.lblFilterBy, 0);
			this.Controls.SetChildIndex(this.dListLanguage, 0);
			this.Controls.SetChildIndex(this.dListCollection, 0);
			this.Controls.SetChildIndex(this.dListApplication, 0);
			this.Controls.SetChildIndex(this.btnProductSize, 0);
			this.Controls.SetChildIndex(this.btnApplication, 0);
			this.Controls.SetChildIndex(this.btnCollection, 0);
			this.Controls.SetChildIndex(this.btnCategory, 0);
			this.Controls.SetChildIndex(this.btnLanguage, 0);
			this.Controls.SetChildIndex(this.btnName, 0);
			this.Controls.SetChildIndex(this.controlManageBordersListItem4, 0);
			this.Controls.SetChildIndex(this.controlManageBordersListItem3, 0);
			this.Controls.SetChildIndex(this.controlManageBordersListItem2, 0);
			this.Controls.SetChildIndex(this.controlManageBordersListItem1, 0);
			this.Controls.SetChildIndex(this.txtTotalInstalled, 0);
			this.Controls.SetChildIndex(this.txtTotalDisplayed, 0);
			this.Controls.SetChildIndex(this.txtTotalSelected, 0);
			this.Controls.SetChildIndex(this.imaPreview, 0);
			this.Controls.SetChildIndex(this.lblFilterLanguage, 0);
			this.Controls.SetChildIndex(this.lblFilterCategory, 0);
			this.Controls.SetChildIndex(this.lblFilterApplication, 0);
			this.Controls.SetChildIndex(this.lblFilterCollection, 0);
			this.Controls.SetChildIndex(this.DiskSpaceUsageLabel, 0);
			this.Controls.SetChildIndex(this.diskSpaceUsageValue, 0);
			this.Controls.SetChildIndex(this.btnListUp, 0);
			this.Controls.SetChildIndex(this.scrollTracker, 0);
			this.ResumeLayout(false);
		}
		#endregion

		#region Public Overridden properties

		// view transition interface
		//
		public bool ActionVisible
		{
			// The Done action is always shown; its graphic and text come from the two keys below.
			get{ return true; }
		}
		public string ActionGraphicKey
		{
			get{ return "Navigate.Action.Done"; }
		}
		public string ActionTextKey
		{
			get{ return "Common.Done"; }
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Routes to HandleAction, which tells the controller that the user is done.
		/// </summary>
		private void  saveButton_Click(object sender, System.EventArgs e)
		{
			HandleAction();
		} 
		#endregion
		#region Public Overridden IKioskTransitionSupport methods
		/// <summary>
		/// Intentionally empty, so a timeout leaves the user on this screen.
		/// </summary>
		public override void HandleTimeout()
		{
			//nothing to do
			//this view never goes in time out
		}
		#endregion

		/// <summary>
		/// The Previous and Start Over navigation buttons are hidden on this screen.
		/// </summary>
		public override bool PreviousVisible
		{
			get{ return false; }
		}
		public override bool StartOverVisible
		{
			get{ return false; }
		}

		/// <summary>
		/// Activation order: show the please-wait box, let the controller prepare, create a new
		/// selection helper, then rebuild the drop lists and the view from controller data.
		/// </summary>
		public void KioskViewActivated()
		{	
			try
			{
				showPleaseWait();

				// Runs before RefreshEverything reads the controller's lists and counts.
				MyController.EnteringForm();
				_cSelected = new ContentSelectionHelper(MyController, _log);

				RefreshEverything();
			}
			catch ( Exception e )
			{
				_log.LogErr("Exception occurred while activating the view. {0}", e.ToString());
			}

			// Placed after the catch, so the please-wait box is hidden and the form re-enabled
			// even if activation failed.
			hidePleaseWait();
		}

		/// <summary>
		/// Index 0 is the "all" entry that SetupDropList inserts, so it clears the language filter.
		/// Other entries show text truncated to fit the control, so the handler looks for the first
		/// LanguageList value, in sorted order, that starts with the shown text. For example, a
		/// shown "English - Uni" matches a full "English - United States". If two values share the
		/// shown prefix, the first one wins; if none matches, the previous filter value stays.
		/// </summary>
		private void dListLanguage_OnItemSelected(object list, DropListArgs args)
		{
			// find the database key associated with the selection and set it to the current filter
			// the drop down list text is truncated, so the language database key that we stored away must used

			// which language was selected?
			if ( dListLanguage.SelectedIndex == 0 )
			{
				MyController.SelectedLanguage = "";
			}
			else
			{
				for ( int i = 0; i < MyController.LanguageList.Count; i ++ )
				{
					string strLanguageKey = (string)MyController.LanguageList.GetByIndex( i );
					if ( strLanguageKey.StartsWith ( dListLanguage.SelectedText ) )
					{
						MyController.SelectedLanguage = strLanguageKey;
						break;
					}
				}
			}

			// filter the list based on current filter criteria
			FilterList();
		}

		/// <summary>
		/// Maps the selection to a CategoryList value with the same index-0 and prefix rules as the
		/// language handler, then refilters.
		/// </summary>
		private void dListCategory_OnItemSelected(object list, DropListArgs args)
		{
			// find the database key associated with the selection and set it to the current filter
			// the drop down list text is truncated, so the category database key that we stored away must used

			// which category was selected?
			if ( dListCategory.SelectedIndex == 0 )
			{
				MyController.SelectedCategory = "";
			}
			else
			{
				for ( int i = 0; i < MyController.CategoryList.Count; i ++ )
				{
					string strCategoryKey = (string)MyController.CategoryList.GetByIndex( i );
					if ( strCategoryKey.StartsWith ( dListCategory.SelectedText ) )
					{
						MyController.SelectedCategory = strCategoryKey;
						break;
					}
				}
			}

			// filter the list based on current filter criteria
			FilterList();
		}

		/// <summary>
		/// Maps the selection to a CollectionList value with the same index-0 and prefix rules as
		/// the language handler, then refilters.
		/// </summary>
		private void dListCollection_OnItemSelected(object list, DropListArgs args)
		{
			// find the database key associated with the selection and set it to the current filter
			// the drop down list text is truncated, so the source type database key that we stored away must used

			// which collection was selected?
			if ( dListCollection.SelectedIndex == 0 )
			{
				MyController.SelectedCollection = "";
			}
			else
			{
				for ( int i = 0; i < MyController.CollectionList.Count; i ++ )
				{
					string strCollectionKey = (string)MyController.CollectionList.GetByIndex( i );
					if ( strCollectionKey.StartsWith ( dListCollection.SelectedText ) )
					{
						MyController.SelectedCollection = strCollectionKey;
						break;
					}
				}
			}

			// filter the list based on current filter criteria
			FilterList();
		}
		/// <summary>
		/// Maps the selection to an ApplicationList value with the same index-0 and prefix rules as
		/// the language handler, then refilters.
		/// </summary>
		private void dListApplication_OnItemSelected(object list, DropListArgs args)
		{
			// find the database key associated with the selection and set it to the current filter
			// the drop down list text is truncated, so the source type database key that we stored away must used

			// which application was selected?
			if ( dListApplication.SelectedIndex == 0 )
			{
				MyController.SelectedApplication = "";
			}
			else
			{
				for ( int i = 0; i < MyController.ApplicationList.Count; i ++ )
				{
					string strApplicationKey = (string)MyController.ApplicationList.GetByIndex( i );
					if ( strApplicationKey.StartsWith ( dListApplication.SelectedText ) )
					{
						MyController.SelectedApplication = strApplicationKey;
						break;
					}
				}
			}

			// filter the list based on current filter criteria
			FilterList();
		}
		/// <summary>
		/// Apply border filter to border list based on current sorting criteria
		/// </summary>
		private void FilterList()
		{
			// After the controller refilters, the old first row could lie past the new end, and
			// selected positions would point at different items. The view is therefore moved back
			// to the top and the selection cleared before redrawing.
			try
			{
				// filter the list
                MyController.FilterList();

				// reset the current view location
				_nFirstItem = 0;

				// clear border selection
				_cSelected.ClearSelection();

				// refresh the list display
				RefreshView();
			}
			catch ( Exception e )
			{
				_log.LogErr("Exception occurred while filtering the content list. {0}", e.ToString());
			}
		}

		#region List Scrolling Event Handlers

		/// <summary>
		/// Scrolls up one row. Only RefreshList runs, since counts, selection and preview do not
		/// change.
		/// </summary>
		private void btnListUp_Click(object sender, System.EventArgs e)
		{
			// Already at the top: the arrow is disabled and nothing moves.
			if ( _nFirstItem <= 0 ) { btnListUp.Enabled = false; return; }

			_nFirstItem --;

			RefreshList();
		}
		/// <summary>
		/// Scrolls down one row until the last item is in the bottom row.
		/// </summary>
		private void btnListDown_Click(object sender, System.EventArgs e)
		{
			// With 10 filtered items and _nFirstItem at 6, 6 + 4 >= 10, so the last page is
			// already shown and the arrow is disabled instead.
			if ( (_nFirstItem + _nDisplayItems) >= MyController.ContentFilteredCount ) { btnListDown.Enabled = false; return; }

			_nFirstItem ++;

			RefreshList();
		}
		/// <summary>
		/// A click on the track pages by one row toward the click. Any drag in progress is
		/// cancelled first, so a later MouseMove does not also move the thumb.
		/// </summary>
		private void scrollBar_Click(object sender, System.EventArgs e)
		{
			try
			{
				// make sure the scroll tracker drops any remaining mouse motion 
				// we are only intersted in the up/down motion and scroll tracker handles it
				_nMouseY = 0;
				_bScrolling = false;

				// Converted to form client coordinates, the same space as the child controls' Top
				// and Bottom values used below.
				Point pt = PointToClient( Cursor.Position );

				// was click on upper part of bar?
				if ( pt.Y > scrollBar.Top && pt.Y < scrollTracker.Top ) { btnListUp_Click( this, null ); return; }

				// was click on lower part of bar?
				if ( pt.Y > scrollTracker.Bottom && pt.Y < btnListDown.Top ) { btnListDown_Click( this, null ); return; }
			}
			catch ( Exception ex )
			{
				_log.LogErr("Exception occurred while handling a mouse click on the vertical scroll bar. {0}", ex.ToString());
			}
		}
		/// <summary>
		/// Begins a drag. With four or fewer items everything is already visible, so no drag state
		/// is set.
		/// </summary>
		private void scrollTracker_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				// dont drag tracker in preparation to scroll if all items are visible
				if ( MyController.ContentFilteredCount <= _nDisplayItems ) return;

				// save off current mouse position so we can track it during move events
				_nMouseY = Cursor.Position.Y;

				// following mouse movements will move the scroll tracker
				_bScrolling = true;
				return;
			}
			catch ( Exception ex )
			{
				_log.LogErr("Exception occurred while handling a mouse down event on the scroll tracker. {0}", ex.ToString());

				// drop scroll request since we didn't succeed in gathering a good mouse poisition
				_bScrolling = false;
				return;
			}
		}
		/// <summary>
		/// Moves the thumb by the cursor's vertical change since the last event and clamps it
		/// between the track top and the down arrow. With the designer layout (track top 543, down
		/// arrow top 682, thumb height 42), Top stays between 543 and 640.
		/// </summary>
		private void scrollTracker_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// is tracker in the scroll mode?
			if ( !_bScrolling ) return;

			// track mouse position to position scroll tracker
			try
			{
				// get current mouse y position
				int nY = Cursor.Position.Y;
				
				// calc how far mouse has move since last track point
				int nMove = nY - _nMouseY;

				// bounds check tracker positon, not allow it to move off up and down arrows
				if ( scrollTracker.Bottom + nMove > btnListDown.Top ) scrollTracker.Top = btnListDown.Top - scrollTracker.Height;
				else if ( scrollTracker.Top + nMove <= scrollBar.Top ) scrollTracker.Top = scrollBar.Top;
				else scrollTracker.Top += nMove;

				// save off current mouse position 
				_nMouseY = nY;
			}
			catch ( Exception ex )
			{
				_log.LogErr("Exception occurred while handling a mouse move event on the scroll tracker. {0}", ex.ToString());

				// drop scroll request since we didn't succeed in gathering a good mouse poisition
				_bScrolling = false;
				return;
			}

		}
		/// <summary>
		/// Converts the thumb position where the drag ended into a first row, then calls
		/// RefreshList, which snaps the thumb back to that row's exact position.
		/// </summary>
		private void scrollTracker_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// is tracker in the scroll mode?
			if ( !_bScrolling ) return;

			try
			{
				// drop scroll request, we now have valid mouse position
				_nMouseY = 0;
				_bScrolling = false;

				// Stays 0 when fewer than four items are filtered, because nBottomOfBar is then
				// zero or negative.
				int nFirstItem = 0;

				// calc how far along the scroll poistion is in terms of the number of border list items
				int nBottomOfBar = MyController.ContentFilteredCount - _nDisplayItems + 1;

				// calc the number of pixles to move the scroll tracker which we allot horizontal
				// real estate for based on the number of border list items - horz tot_h= y1 + y2 + y3 + ...
				int nAllTheWayDown = btnListDown.Top - scrollBar.Top - scrollTracker.Height;

				// is it neccessary to scroll the border list based on where the tracker was positioned?
				if ( nBottomOfBar > 0 )
				{
					// calc pixes of scroll bar that each border item represents
					float	pxListItem = (float)nAllTheWayDown/(float)nBottomOfBar;

					// tracker doesn't move pixel by pixel to scroll list so convert pixels tracker moved to list items
					nFirstItem = (int)(((float)(scrollTracker.Top - scrollBar.Top))/pxListItem);

					// don't move past the last page of items
					if ( nFirstItem > MyController.ContentFilteredCount - _nDisplayItems )
					{
						// The last page starts at count minus four, so the bottom row is always
						// filled.
						nFirstItem = MyController.ContentFilteredCount - _nDisplayItems;
					}
				}

				// set first item of list to display
				if ( nFirstItem != _nFirstItem ) _nFirstItem = nFirstItem;
			}
			catch ( Exception ex )
			{
				_log.LogErr("Exception occurred while handling a mouse down event on the scroll tracker. {0}", ex.ToString());
			}

			// repaint list based on new position 
			RefreshList();
		}

		#endregion

		#region Sorting Event Handlers
		/// <summary>
		/// Each column button passes its field to SortCollection.
		/// </summary>
		private void btnName_Click(object sender, System.EventArgs e)
		{
			SortCollection( ContentSortFields.SortContentName );
		}

		private void btnCategory_Click(object sender, System.EventArgs e)
		{
			SortCollection( ContentSortFields.SortContentCategory );
		}

		private void btnApplication_Click(object sender, System.EventArgs e)
		{
			SortCollection( ContentSortFields.SortContentApplication );
		}

		private void btnLanguage_Click(object sender, System.EventArgs e)
		{
			SortCollection( ContentSortFields.SortContentLanguage );
		}

		private void btnCollection_Click(object sender, System.EventArgs e)
		{
			SortCollection( ContentSortFields.SortContentCollection );
		}

		private void btnProductSize_Click(object sender, System.EventArgs e)
		{
			SortCollection( ContentSortFields.SortContentProductSize );
		}
		
		/// <summary>
		/// Clicking the current sort column reverses its order, and clicking another column sorts
		/// that column ascending (true is the order that HilightButton draws as ascending). The
		/// list then scrolls to the top and RefreshView redraws the rows and the highlighted
		/// column.
		/// </summary>
		private void SortCollection( ContentSortFields eField )
		{
			// which field are we sorting by
			try
			{
				if ( eField == MyController.SortField )
				{
					// toggle order
					MyController.SortOrder = !MyController.SortOrder;
				}
				else
				{
					// sort key is different so sort acending
					MyController.SortOrder = true;
				}

				// sort border list based on sort criteria
				MyController.SortCollection( eField );

				// clear selected border
				_cSelected.ResetRange();

				// reset the current view location
				_nFirstItem = 0;

				// refresh view
				RefreshView();
			}
			catch ( Exception e )
			{
				_log.LogErr("An error occurred while sorting the order list. {0}", e.ToString());
			}
		}
		#endregion

		#region Selection Event Handlers
		/// <summary>
		/// Each row click maps to a filtered index by adding the row's offset to _nFirstItem.
		/// </summary>
		private void controlManageBordersListItem1_Click(object sender, System.EventArgs e)
		{
			SetItemSelection( _nFirstItem );
		}
		private void controlManageBordersListItem2_Click(object sender, System.EventArgs e)
		{
			SetItemSelection( _nFirstItem + 1 );
		}

		private void controlManageBordersListItem3_Click(object sender, System.EventArgs e)
		{
			SetItemSelection( _nFirstItem + 2 );
		}

		private void controlManageBordersListItem4_Click(object sender, System.EventArgs e)
		{
			SetItemSelection( _nFirstItem + 3 );
		}

		/// <summary>
		/// A Ctrl-click or plain click toggles one item, and a Shift-click extends a range through
		/// the helper. Ctrl and Shift together return early, as does an index outside the filtered
		/// list; both returns sit inside the try and so skip the RefreshView at the end.
		/// </summary>
		private void SetItemSelection( int nItem )
		{
			try
			{
				// nothing to do if item isn't valid
				if ( nItem < 0 || nItem >= MyController.ContentFilteredCount ) return;

				// testing for select multiple with intent to support that feature
				bool bShift = ((ModifierKeys & Keys.Shift) == Keys.Shift);
				bool bCtrl = ((ModifierKeys & Keys.Control) == Keys.Control);

				// not supporting both at the same time right now
				if ( bCtrl && bShift ) return;

				// is control key down?
				if ( bCtrl ) _cSelected.ToggleSelection( nItem );

				// is shift key down?
				if ( bShift ) _cSelected.SetSelectionRange( nItem );

				// toggle selection for selected borders
				if ( !bCtrl && !bShift )
				{
					// toggle selection for selected item
					_cSelected.ToggleSelection( nItem );
				}
			}
			catch ( Exception e )
			{
				_log.LogErr("Exception occurred while setting the item selection for content item {0}. {1}", nItem, e.ToString());
			}

			// refresh screen
			RefreshView();
		}
		#endregion

		#region Selection Button Event Handlers
		/// <summary>
		/// Selection changes go through RefreshView so the counts, button states and preview
		/// follow.
		/// </summary>
		private void btnSelectAll_Click(object sender, System.EventArgs e)
		{
			_cSelected.SelectAll();
			RefreshView();
		}
		private void btnDeselectAll_Click(object sender, System.EventArgs e)
		{
			_cSelected.ClearSelection();
			RefreshView();
		}
		//----------------------------------------------------
		private void btnDeleteSelected_Click(object sender, System.EventArgs e)
		{
			// make sure there is at least one selection
			try
			{
				// Asks for confirmation and then starts an asynchronous delete of the selected
				// items; with nothing selected it returns at once.
				if ( _cSelected.CountSelected <= 0 ) return;

				// confirm request to delete selected content
				KioskMessageBoxXL dlgConfirm = new KioskMessageBoxXL();
				dlgConfirm.StartPosition = FormStartPosition.Manual;
				// Centres the dialog over the form. For a form at X 0 and 1920 wide, a 600-pixel
				// dialog gets X = 0 + (1920 - 600) / 2 = 660.
				dlgConfirm.Location = new Point( Location.X + (Width-dlgConfirm.Width)/2, Location.Y + (Height-dlgConfirm.Height)/2);
				dlgConfirm.TextColor = Color.FromArgb(72,72,72);
				// Labels and button images are listed in the same order, so button index 0 is No
				// and index 1 is Yes.
				dlgConfirm.LabelDatabaseKeys = "Common.No,Common.Yes";
				dlgConfirm.ButtonDatabaseKeys = "Dialog.Button.No,Dialog.Button.Yes";
				dlgConfirm.BackgroundDatabaseKey = "Dialog.Background.Alert";
				dlgConfirm.MessageDatabaseKey = "FormManageBorders.msgConfirmDeleteSelected";
				dlgConfirm.TopMost = true;
                 
				// ShowDialog blocks until a button is pressed; a result of 0 (No) cancels below.
				dlgConfirm.ShowDialog();

				// must say Yes to prcoess request
				if ( dlgConfirm.ButtonPressed == 0 ) return;

				// setup delete progress dialog and start async delete
				StartProgress();
				// StartProgress runs first so that the completion and failure handlers are
				// subscribed before the controller can raise them.
				MyController.DeleteSelectedClicked();

			}
			catch ( Exception ex )
			{
				_log.LogErr("An error occurred while deleting selected content. {0}", ex.ToString());
			}		
		}
		#endregion

		#region Bottom Panel Event Handlers
		/// <summary>
		/// The Done action hands control to the controller.
		/// </summary>
		public override void HandleAction()
		{
			MyController.DoneButtonClicked();
		}
		#endregion


		/// <summary>
		/// Can be raised off the UI thread. BeginInvoke posts the same method to the UI thread and
		/// returns, and the posted call then takes the path below the check.
		/// </summary>
		private void OnDeleteComplete()
		{
			if ( this.InvokeRequired == true )
			{
				// marshall this call to UI thread
				this.BeginInvoke( new FormManageBorders.DeleteCompleteEventHandler( OnDeleteComplete ) );
				return;
			}

			// StopProgress runs first so no further delete events arrive while the result dialog
			// is modal. Afterwards the selection is cleared, because deleted items shift the
			// filtered positions, and RefreshEverything rebuilds the drop lists, since the
			// available filter values may have changed.
			try
			{
				// kill progress bar
				StopProgress();

				// show done
				if ( _bDeleteError )
				{
					// show error
					_bDeleteError = false;

					KioskMessageBoxXL dlgDeleteError = new KioskMessageBoxXL();
					dlgDeleteError.StartPosition = FormStartPosition.Manual;
					dlgDeleteError.Location = new Point( Location.X + (Width-dlgDeleteError.Width)/2, Location.Y + (Height-dlgDeleteError.Height)/2);
					dlgDeleteError.TextColor = Color.FromArgb(72,72,72);
					dlgDeleteError.LabelDatabaseKeys = "Common.OK";
					dlgDeleteError.ButtonDatabaseKeys = "Dialog.Button.OK";
					dlgDeleteError.BackgroundDatabaseKey = "Dialog.Background.Alert";
					dlgDeleteError.MessageDatabaseKey = "FormManageBorders.errDelete";
					dlgDeleteError.TopMost = true;

					dlgDeleteError.ShowDialog();
				}
				else
				{
					// show success
					KioskMessageBoxXL dlgDone = new KioskMessageBoxXL();
					dlgDone.StartPosition= FormStartPosition.Manual;
					dlgDone.Location = new Point( Location.X + (Width-dlgDone.Width)/2, Location.Y + (Height-dlgDone.Height)/2);
					dlgDone.TextColor = Color.FromArgb(72,72,72);
					dlgDone.LabelDatabaseKeys = "Common.OK";
					dlgDone.ButtonDatabaseKeys = "Dialog.Button.OK";
					dlgDone.BackgroundDatabaseKey = "Dialog.Background.Info";
					dlgDone.MessageDatabaseKey = "FormSelectBordersToDelete.SuccessMessage";
					dlgDone.TopMost = true;


					dlgDone.ShowDialog();
				}

				// clear selection
				_cSelected.ClearSelection();

				// refresh view
				RefreshEverything();
			}
			catch ( Exception e )
			{
				_log.LogErr("Exception occurred while handling an delete complete event. {0}", e.ToString());
			}
		}

		/// <summary>
		/// Marshalled to the UI thread like the completion handler. The null check covers events
		/// that arrive after StopProgress has cleared the dialog.
		/// </summary>
		private void OnDeleteProgress(Velneto.PM.CommonForms.ProgressEventArgs args)
		{
			if ( InvokeRequired )
			{
				// marshall call to UI thread
				BeginInvoke( new FormManageBorders.DeleteProgressEventHandler( OnDeleteProgress ), new object[] { args } );
				return;
			}

			// update progress, positon and time remaining
			try
			{
				// abort if dialog is gone - We may receive progress events asynchronously, even after we are done
				if ( _dlgProgress == null ) return;
			}
			catch ( Exception e )
			{
				_log.LogErr("Exception occurred while handling an delete progress event. {0}", e.ToString());
			}
		}

		/// <summary>
		/// Uses the completion delegate type to post itself, since both handlers take no arguments.
		/// Only the flag is set here; the dialog is shown by OnDeleteComplete.
		/// </summary>
		private void OnDeleteFailed()
		{
			if ( InvokeRequired == true )
			{
				// marshall this call to UI thread
				BeginInvoke( new FormManageBorders.DeleteCompleteEventHandler( OnDeleteFailed ) );
				return;
			}

			// set error flag. this will be handled on exit of progress panel
			_bDeleteError = true;
		}
		//-----------------------------------------------------------------------------
		private FormManageBorders.IController	MyController
		{
			// Every controller call on this form goes through this cast of the base controller; a
			// controller of another type would throw InvalidCastException here.
			get { return (FormManageBorders.IController)base.Controller; }
		}
		//-----------------------------------------------------------------------------
		private void RefreshEverything()
		{
			// Rebuilds all four drop lists from the controller before redrawing. Each rebuilt list
			// shows its "all" entry, while the controller's selected filter values are left as
			// they were.
			CreateNewLanguageDroplist();
			CreateNewCategoryDroplist();
			CreateNewCollectionDroplist();
			CreateNewApplicationDroplist();
			RefreshView();
		}

		/// <summary>
		/// Create new drop down list for languages
		/// Destroy old and create new drop down list using the updated language list from the document provider
		/// </summary>
		private void CreateNewLanguageDroplist( )
		{
			// The handler is detached from the current control before SetupDropList, so setting
			// index 0 on the new list cannot trigger a refilter. SetupDropList swaps the field to
			// a new control through its ref parameter, so the -= applies to the old instance and
			// the += to the replacement.
			try
			{
				// remove change event handler so it doesn't trigger when new list is populated
				dListLanguage.OnItemSelected -= new Velneto.RetailPlatform.Gui.WinForm.DropList.OnItemSelectedHandler(this.dListLanguage_OnItemSelected);

				// create the language drop down list
				SetupDropList(ref dListLanguage, MyController.LanguageList, "FormManageBorders.AllLanguages" );

				// add back change event handler
				dListLanguage.OnItemSelected += new Velneto.RetailPlatform.Gui.WinForm.DropList.OnItemSelectedHandler(this.dListLanguage_OnItemSelected);


			}
			catch ( Exception e )
			{
				_log.LogErr("Exception occurred while creating a new language drop down list. {0}", e.ToString());
			}
		}

		/// <summary>
		/// Same detach, rebuild and reattach sequence as the language list, using CategoryList.
		/// </summary>
		private void CreateNewCategoryDroplist( )
		{
			try
			{
				// remove change event handler so it doesn't trigger when new list is populated
				dListCategory.OnItemSelected -= new Velneto.RetailPlatform.Gui.WinForm.DropList.OnItemSelectedHandler(this.dListCategory_OnItemSelected);

				SetupDropList(ref dListCategory,MyController.CategoryList, "FormManageBorders.AllCategories" );

				dListCategory.OnItemSelected += new Velneto.RetailPlatform.Gui.WinForm.DropList.OnItemSelectedHandler(this.dListCategory_OnItemSelected);
			}
			catch ( Exception e )
			{
				_log.LogErr("Exception occurred while creating a new category drop down list. {0}", e.ToString());
			}
		}

		/// <summary>
		/// Same detach, rebuild and reattach sequence as the language list, using CollectionList.
		/// </summary>
		private void CreateNewCollectionDroplist( )
		{
			try
			{
				// remove change event handler so it doesn't trigger when new list is populated
				dListCollection.OnItemSelected -= new Velneto.RetailPlatform.Gui.WinForm.DropList.OnItemSelectedHandler(this.dListCollection_OnItemSelected);

				SetupDropList(ref  dListCollection, MyController.CollectionList, "FormManageBorders.AllCollections");

				// add back change event handler
				dListCollection.OnItemSelected += new Velneto.RetailPlatform.Gui.WinForm.DropList.OnItemSelectedHandler(this.dListCollection_OnItemSelected);

			}
			catch ( Exception e )
			{
				_log.LogErr("Exception occurred while creating a new collection drop down list. {0}", e.ToString());
			}
		}

		/// <summary>
		/// Same detach, rebuild and reattach sequence as the language list, using ApplicationList.
		/// </summary>
		private void CreateNewApplicationDroplist()
		{
			try
			{
				// remove change event handler so it doesn't trigger when new list is populated
				dListApplication.OnItemSelected -= new Velneto.RetailPlatform.Gui.WinForm.DropList.OnItemSelectedHandler(this.dListApplication_OnItemSelected);

				SetupDropList(ref dListApplication, MyController.ApplicationList, "FormManageBorders.AllApplications");

				// add back change event handler
				dListApplication.OnItemSelected += new Velneto.RetailPlatform.Gui.WinForm.DropList.OnItemSelectedHandler(this.dListApplication_OnItemSelected);
			}
			catch ( Exception e )
			{
				_log.LogErr("Exception occurred while creating a new application drop down list. {0}", e.ToString());
			}
		}

		/// <summary>
		/// Central redraw: totals, button states, sort column highlight, the four rows and the
		/// single-item preview. Handlers call it after any change to the selection, filter or sort.
		/// </summary>
		private void RefreshView()
		{
			try
			{
				// redraw number of installed borders
				txtTotalInstalled.Text = MyController.ContentInstalledCount.ToString( );

				// redraw number of displayed borders
				txtTotalDisplayed.Text = MyController.ContentFilteredCount.ToString();

				// redraw number of selected borders
				txtTotalSelected.Text = _cSelected.CountSelected.ToString();

                // redraw disk space usage
                diskSpaceUsageValue.Text = MyController.DiskSpacePercentage.ToString();

				// set sort mode based on criteria
				btnDeleteSelected.Enabled = _cSelected.CountSelected > 0 && ActionEnabled;
				btnDeselectAll.Enabled = _cSelected.CountSelected > 0;
                btnSelectAll.Enabled = _cSelected.CountSelected < MyController.ContentFilteredCount;

				// Highlights the button that matches the controller's current sort field; any
				// other value leaves all six buttons unhighlighted.
				switch ( (ContentSortFields)MyController.SortField )
                {
                    case ContentSortFields.SortContentApplication:
                        HilightButton(btnApplication);
                        break;
                    case ContentSortFields.SortContentCategory:
                        HilightButton(btnCategory);
                        break;
                    case ContentSortFields.SortContentCollection:
                        HilightButton(btnCollection);
                        break;
                    case ContentSortFields.SortContentLanguage:
                        HilightButton(btnLanguage);
                        break;
                    case ContentSortFields.SortContentName:
                        HilightButton(btnName);
                        break;
                    case ContentSortFields.SortContentProductSize:
                        HilightButton(btnProductSize);
                        break;
					default:
						break;
				}

				// redraw border item list
				RefreshList();

				// preview current content if there is only one.
				if ( _cSelected.CountSelected == 1 )
				{
					// The helper returns a filtered-list index, which the controller turns into
					// the ContentInfo to preview.
					ContentInfo content = MyController.GetFilteredContentItem(_cSelected.GetSingleSelectedItem());
					PreviewContent(content);
					previewBox.Visible = true;
					imaPreview.Visible = true;
				}
				else
				{
					previewBox.Visible = false;
					imaPreview.Visible = false;
				}
			}
			catch ( Exception e )
			{
				_log.LogErr("Exception occurred while refreshing the view.", e.ToString());
			}

		}

		/// <summary>
		/// Fills each visible row from the filtered list and hides rows past its end. With 6 items
		/// and _nFirstItem at 4, rows 0 and 1 show items 4 and 5, and rows 2 and 3 are hidden. It
		/// then sets the arrow and thumb states and repositions the thumb.
		/// </summary>
		private void RefreshList()
		{
			try
			{
				// set the displayed values for all list items
				for ( int i = 0; i < _nDisplayItems; i ++ )
				{

					// Past the end of the filtered list, the row is hidden rather than cleared.
					if ( i + _nFirstItem >= MyController.ContentFilteredCount )
					{
						_arrListItems[i].Visible = false;
					}
					else
					{
						ContentInfo content = MyController.GetFilteredContentItem( i + _nFirstItem);
	
						// set border data items
						_arrListItems[i].ContentName = content.Description;
						_arrListItems[i].Language = content.Language;
						_arrListItems[i].Category = content.Category;
						_arrListItems[i].Collection = content.Collection;
                        _arrListItems[i].Application = content.Application;
                        _arrListItems[i].ProductSize = content.ProductSize;
						// list element is visible
						_arrListItems[i].Visible = true;

						// is it hilighted
						_arrListItems[i].Hilighted = _cSelected.IsSelected( (i + _nFirstItem) );
					}
				}

				// set visible properties based on first content item, last content item and list size
				btnListDown.Enabled = _nFirstItem + _nDisplayItems < MyController.ContentFilteredCount;
				// The thumb stays enabled while the list can move in either direction.
				btnListUp.Enabled =  _nFirstItem > 0;
				scrollTracker.Enabled = btnListDown.Enabled || btnListUp.Enabled;

				// position tracker
				PositionTracker();
			}
			catch ( Exception e )
			{
				_log.LogErr("Exception occurred while refreshing the contents of the listbox.", e.ToString());
			}
		}

		/// <summary>
		/// Clears the highlight on all six column buttons, then highlights the given one with an
		/// ascending or descending image. The 105-pixel buttons (language and size) use the "Sm"
		/// image and the 175-pixel ones use "Lg". An empty filtered list leaves every button
		/// unhighlighted.
		/// </summary>
		private void HilightButton(ImageButton btnHilight)
		{
			try
			{
				btnApplication.Hilighted = false;
				btnName.Hilighted = false;
				btnCategory.Hilighted = false;
				btnLanguage.Hilighted = false;
				btnCollection.Hilighted = false;
				btnProductSize.Hilighted = false;

				// set up suffix based on filter font size
				string suffix = "Lg";
				if ( btnLanguage.Equals( btnHilight ) || btnProductSize.Equals( btnHilight ) ) suffix = "Sm";

				// don't show button if there are no components installed
				if (MyController.ContentFilteredCount == 0)
				{
					return;
				}
				
				if ( MyController.SortOrder )
				{
					// reset also updates display so update db based on order
					btnHilight.DatabaseKey = "FormManageBorders.btnColumnAsc" + suffix;
				}
				else
				{
					btnHilight.DatabaseKey = "FormManageBorders.btnColumnDes" + suffix;
				}
				btnHilight.Hilighted = true;
			}
			catch ( Exception e )
			{
				_log.LogErr("Exception occurred while trying to hilight the selected button. {0}", e.ToString());
			}
		}

		/// <summary>
		/// Maps _nFirstItem onto the thumb's travel; this is the reverse of the MouseUp
		/// calculation, but it divides by count minus four. With 10 items the 97-pixel travel gives
		/// about 16.17 pixels per step, so first row 3 puts Top at 591. First row 6 reaches 640,
		/// which the final check sets to 641.
		/// </summary>
		private void PositionTracker()
		{
			try
			{
				// number of items in the list
				int	nNumItems = MyController.ContentFilteredCount - _nDisplayItems;

				// bounds check
				if ( nNumItems <= 0 ) 
				{
					// With four or fewer items there is nothing to scroll, so the thumb is parked
					// at the top of the track.
					scrollTracker.Top = scrollBar.Top;
					return;
				}

				// calc the number of pixels to move the scroll tracker which we allot horizontal
				// real estate for based on the number of border list items - vertical tot height = y1 + y2 + y3 + ...
				int nPxTrackerMove = (btnListDown.Top - scrollBar.Top - scrollTracker.Height);

				// calc pixes of scroll bar represented by each border list item - 
				float pxListItem = (float)nPxTrackerMove/(float)nNumItems;

				// positon tracker based on current first item
				scrollTracker.Top = (int)(scrollBar.Top + _nFirstItem * pxListItem);

				// don't move tracker past the down button
				if ( scrollTracker.Top >= btnListDown.Top - scrollTracker.Height )
				{
					scrollTracker.Top = btnListDown.Top - scrollTracker.Height + 1;
				}
			}
			catch ( Exception e )
			{
				_log.LogErr("Exception occurred while positioning the scroll tracker. {0}", e.ToString());
			}
		}

		/// <summary>
		/// Replaces the given drop list with a fresh one, copying its images, bounds and text
		/// settings, then fills it from the sorted list's values. Each value is shortened one
		/// character at a time until it fits within the control width minus 10 pixels. This
		/// truncation is why the selection handlers match by prefix, and why two long values with
		/// the same start can appear as identical entries. The localized "all" text is put at index
		/// 0, and the graphics object is released even on failure.
		/// </summary>
		private void SetupDropList( ref DropList dropListCtrl, SortedList sorted, string strAll)
		{
			// setup drop down control
			ArrayList arrDropList = new ArrayList();
			Graphics graph = null;

			try
			{
				// messy, messy, messy - deal with mixed font control via container hack
				DropList dropHold = new DropList();

				// copy configurable image properties
				dropHold.ListBottomImageDBKey = dropListCtrl.ListBottomImageDBKey;
				dropHold.ListItemImageDBKey = dropListCtrl.ListItemImageDBKey;
				dropHold.ListSelectionImageDBKey = dropListCtrl.ListSelectionImageDBKey;
				dropHold.ListTopImageDBKey =  dropListCtrl.ListTopImageDBKey;

				// copy size and position
				dropHold.Location = dropListCtrl.Location;
				dropHold.Size =  dropListCtrl.Size;

				// copy configurable text properties
				dropHold.TextFontCategory = dropListCtrl.TextFontCategory;
				dropHold.TextTrimming = dropListCtrl.TextTrimming;
				dropHold.TextAlign = dropListCtrl.TextAlign;
				dropHold.TextLangLoaded = dropListCtrl.TextLangLoaded;

				// remove original predecessor
				Controls.Remove( dropListCtrl );
				// The caller's field is updated through the ref parameter, so after this call it
				// refers to the replacement control.
				dropListCtrl = null;

				// save off replacement
				dropListCtrl = dropHold;

				// add back replacement
				Controls.Add( dropListCtrl );
				// Index 0 brings the new control to the front of the z-order, as
				// InitializeComponent does for every child.
				Controls.SetChildIndex( dropListCtrl, 0 );

				// create graphic response
				graph = dropListCtrl.CreateGraphics();

				// figure width of drop down list
				int nWidth = dropListCtrl.Width - 10;

				// figure font used in drop down list
				Font	font = dropListCtrl.TextFont;

				// loop
				for ( int i = 0; i < sorted.Count; i ++ )
				{
					// get text
					string strItem = (string)sorted.GetByIndex(i);

					// figure size of text when written using font into graphic
					SizeF	size = graph.MeasureString( strItem, font );

					// loop backwards till text fits within drop down list boundaries
					while ( size.Width > nWidth )
					{
						// The value is measured again after each shortening until it fits the
						// width.
						strItem = strItem.Substring(0, strItem.Length -1 );
						size = graph.MeasureString( strItem, font );
					}

					// add text to use has selection
					arrDropList.Add(strItem);
				}

				// buildup drop down list
				arrDropList.Insert(0, Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(strAll )  );

				// assign array list to drop down list control
				dropListCtrl.ListItemDBKeys = new System.Collections.Generic.List<string>((string[])arrDropList.ToArray(typeof(string)));
				// Set while the caller has the selection handler detached, so the filter is not
				// applied again.
				dropListCtrl.SelectedIndex = 0;
			}
			catch ( Exception e )
			{
				_log.LogErr("Exception occurred while converting a SortedList to an ArrayList. {0}", e.ToString());
			}

			// release the graphics object
			if ( graph != null ) graph.Dispose();

		}
		/// <summary>
		/// A null item leaves the current preview as it is. If the controller fails to supply the
		/// image for the item's BorderIndex, the preview is cleared.
		/// </summary>
		private void PreviewContent(ContentInfo content)
		{
			if (content == null)
			{
				return;
			}

            try
            {
				imaPreview.PreRenderedImageSource = MyController.GetContentImageSource( content.BorderIndex );
            }
            catch (System.Exception e)
            {
                // if we catch any exceptions, don't draw anything...
				imaPreview.PreRenderedImageSource = null;
                _log.LogErr("Exception occurred while previewing a content item. {0}", e.ToString());
            }
		}

		/// <summary>
		/// Clears the preview and subscribes to the three delete events. It then shows a progress
		/// box with no buttons, so the user cannot dismiss it. Show is modeless and returns at
		/// once, so the UI thread keeps processing the BeginInvoke calls that deliver the delete
		/// events.
		/// </summary>
		private void StartProgress()
		{
			try
			{
				// prepare for progress
				imaPreview.PreRenderedImageSource = null;
				previewBox.Visible = false;
				imaPreview.Visible = false;

				MyController.DeleteCompleteEvent +=new FormManageBorders.DeleteCompleteEventHandler(OnDeleteComplete);
				MyController.DeleteProgressEvent +=new FormManageBorders.DeleteProgressEventHandler(OnDeleteProgress);
				MyController.DeleteFailedEvent += new FormManageBorders.DeleteFailedEventHandler(OnDeleteFailed);



				_dlgProgress = new KioskMessageBoxXL();
				_dlgProgress.StartPosition = FormStartPosition.Manual;
				_dlgProgress.Location = new Point( Location.X + (Width-_dlgProgress.Width)/2, Location.Y + (Height-_dlgProgress.Height)/2);
				_dlgProgress.MessageDatabaseKey = "FormManageBorders.msgDeleting";
				_dlgProgress.LabelDatabaseKeys = null;
				_dlgProgress.ButtonDatabaseKeys = null;
				_dlgProgress.BackgroundDatabaseKey = "Dialog.Background.Info";
				_dlgProgress.TopMost = true;

				_dlgProgress.Show();
			}
			catch ( Exception e )
			{
				_log.LogErr("An error occurred while showing the progress dialog. {0}", e.ToString());
			}
		}
		
		/// <summary>
		/// Unsubscribing with new delegates works because delegates compare equal by target and
		/// method. Setting _dlgProgress to null makes any late progress event return early.
		/// </summary>
		private void StopProgress()
		{
			try
			{
				MyController.DeleteCompleteEvent -=new FormManageBorders.DeleteCompleteEventHandler(OnDeleteComplete);
				MyController.DeleteProgressEvent -=new FormManageBorders.DeleteProgressEventHandler(OnDeleteProgress);
				MyController.DeleteFailedEvent -= new FormManageBorders.DeleteFailedEventHandler(OnDeleteFailed);

				// hide progress bar
				if ( _dlgProgress != null )
				{
					_dlgProgress.Hide();
					_dlgProgress = null;
				}
			}
			catch ( Exception e )
			{
				_log.LogErr("Exception occurred while stopping the progress bar. {0}", e.ToString());
			}
		}

		/// <summary>
		/// Update forces an immediate repaint, so the box appears even though the activation work
		/// that follows keeps the UI thread busy.
		/// </summary>
		protected void showPleaseWait()
		{
			if (pleaseWaitBox != null)
			{
				pleaseWaitBox.BringToFront();
				pleaseWaitBox.Visible = true;
				pleaseWaitBox.Update();
			}
		}

		/// <summary>
		/// Built and shown once, then hidden, so later calls only change its visibility. Its
		/// position is computed from the form's Location and size when the constructor runs.
		/// </summary>
		protected void InitPleaseWait()
		{
			pleaseWaitBox = new KioskMessageBoxXL();
			pleaseWaitBox.StartPosition= FormStartPosition.Manual;
			pleaseWaitBox.Location = new Point( Location.X + (Width-pleaseWaitBox.Width)/2, Location.Y + (Height-pleaseWaitBox.Height)/2);
			pleaseWaitBox.TextColor = Color.White;
			pleaseWaitBox.MessageDatabaseKey = "SelectBordersFormBase.EvalDiskSpace";
			pleaseWaitBox.BackgroundDatabaseKey = "Dialog.Background.Alert";

			pleaseWaitBox.SendToBack();
			pleaseWaitBox.Visible = false;

			pleaseWaitBox.Show();
			pleaseWaitBox.Update();
		}

		/// <summary>
		/// Also re-enables the form, whatever its enabled state was before.
		/// </summary>
		protected void hidePleaseWait()
		{
			if (pleaseWaitBox != null)
			{
				pleaseWaitBox.SendToBack();
				pleaseWaitBox.Visible = false;
				Enabled = true;
			}
		}

		private void saveLabel_Click(object sender, System.EventArgs e)
		{
		
		}
	}
}
