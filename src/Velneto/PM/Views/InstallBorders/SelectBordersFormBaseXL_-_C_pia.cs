/*
 * Shows the borders that a SelectBordersFormBase.IController holds, six at a time in imageCells,
 * and lets the user mark them by setting quantities through the controller. KioskViewActivated
 * reinitialises the controller, picks the page from SelectedProduct, refreshes the counters and
 * starts a timer. On each timer tick UpdateNextImageCell fills one more cell, and once the page is
 * full it hides the please-wait box and sets the Next/Previous buttons. Cell clicks and the
 * select-all/none buttons change quantities, then updateUI refreshes the selected count and the
 * disk usage text. Subclasses plug in through InitLocalizationMessage, hasDataChanged,
 * updateDiskUsage and getBorderLanguageText.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;

using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.InstallBorders
{
	/// <summary>
	/// Summary description for SelectBordersFormBase.
	/// </summary>
	public class SelectBordersFormBaseXL : SetupKioskFormBaseXL, IKioskViewTransition
	{
		protected Velneto.RetailPlatform.Gui.WinForm.ImageButton OneOfEachBtn;
		protected Velneto.RetailPlatform.Gui.WinForm.ImageButton NoneOfEachBtn;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton NextBtn;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton PreviousBtn;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel BorderCountLbl;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel BorderCount;
		private BorderCellXL imageCell1;
		private BorderCellXL imageCell2;
		private BorderCellXL imageCell3;
		private BorderCellXL imageCell4;
		private BorderCellXL imageCell5;
		private BorderCellXL imageCell6;
		/// <summary>
		/// Slot i holds imageCell(i+1). The slot number is the cell index used in every page
		/// calculation.
		/// </summary>
		protected BorderCellXL[] imageCells;

		/// <summary>
		/// Zero-based page. The product shown in a cell is currPage * numImageCells + cell index.
		/// </summary>
		private int currPage;
		/// <summary>
		/// When true, and there are more products than cells, Next and Previous stay enabled on the
		/// first and last pages.
		/// </summary>
		protected bool pageWapping;
		private int numImageCells;
		/// <summary>
		/// Null whenever no cell draw is pending, so that at most one drawing timer runs.
		/// </summary>
		private System.Windows.Forms.Timer updateTimer;
		protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel BorderSelectCount;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox panel4ButtonPlatform;

		/// <summary>
		/// Range that updateDiskUsage(int) clamps to; the minimum defaults to 0.
		/// </summary>
		protected int usageBarMax = 100;
		protected int usageBarMin;

		/// <summary>
		/// Last answer from CheckBordersAll or CheckBordersSelected.
		/// </summary>
		protected bool checkCanInstall;
		/// <summary>
		/// Copied to every cell's ShowLanguages as the cell is drawn.
		/// </summary>
		protected bool showLanguageIcon;
		protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel OneOfEachLbl;
		protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel NoneOfEachLbl;
		protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel BorderSelectCountLbl;
		protected Velneto.RetailPlatform.Gui.WinForm.ImageBox panelHorzLine;
		protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel currentLangLabel;
		protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel currentLangValue;
		protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel DiskSpaceUsageLabel;
		protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel diskSpaceUsageValue;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel languageInfoLabel;
        protected Velneto.RetailPlatform.Gui.WinForm.ImageButton languageInfoBtn;
		protected int currentDiskUsagePct = 50;

		protected Velneto.RetailPlatform.Media.IMediaSupport _mm = MediaSupport.Instance;

		protected Velneto.RetailPlatform.Logging.LoggingHelper mLog;
		protected Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL pleaseWaitBox;

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// KioskViewActivated refreshes the image cells only while this is null.
		/// </summary>
		private BorderBaseDummyController _dummy;

		/// <summary>
		/// Builds the controls only; imageCells, mLog, numImageCells and the please-wait box are
		/// set up by the ViewSettings constructor.
		/// </summary>
		public SelectBordersFormBaseXL()
		{
			InitializeComponent();
		}

		public SelectBordersFormBaseXL( ViewSettings viewSettings )
			: base( viewSettings )
		{
			mLog = new LoggingHelper("SelectBordersFormBase");
			mLog.LogEvent( EventSeverity.Informational, "SelectBordersFormBase created");

			InitializeComponent();

			// The array order fixes which cell shows which product on a page.
			imageCells = new BorderCellXL[6];
			imageCells[0] = imageCell1;
			imageCells[1] = imageCell2;
			imageCells[2] = imageCell3;
			imageCells[3] = imageCell4;
			imageCells[4] = imageCell5;
			imageCells[5] = imageCell6;
			numImageCells = 6;

			this.BorderPanelVisible = false;
			this.ButtonPlatformVisible = true;

			// Runs after InitializeComponent so that the form's size is known when the box is
			// centred.
			InitPleaseWait();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.OneOfEachBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.NoneOfEachBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.NextBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.PreviousBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.BorderCountLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.OneOfEachLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.NoneOfEachLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.BorderCount = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.BorderSelectCount = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.BorderSelectCountLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.diskSpaceUsageValue = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.currentLangLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.DiskSpaceUsageLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.currentLangValue = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.panelHorzLine = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.panel4ButtonPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.languageInfoLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.languageInfoBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.imageCell6 = new Velneto.PM.Views.InstallBorders.BorderCellXL();
			this.imageCell5 = new Velneto.PM.Views.InstallBorders.BorderCellXL();
			this.imageCell4 = new Velneto.PM.Views.InstallBorders.BorderCellXL();
			this.imageCell3 = new Velneto.PM.Views.InstallBorders.BorderCellXL();
			this.imageCell2 = new Velneto.PM.Views.InstallBorders.BorderCellXL();
			this.imageCell1 = new Velneto.PM.Views.InstallBorders.BorderCellXL();
			this.SuspendLayout();
			// 
			// OneOfEachBtn
			// 
			this.OneOfEachBtn.DatabaseKey = "Setup.BordersSelectAll";
			this.OneOfEachBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.OneOfEachBtn.Hilighted = false;
			this.OneOfEachBtn.IdentifierForControl = null;
			this.OneOfEachBtn.Location = new System.Drawing.Point(1592, 292);
			this.OneOfEachBtn.Name = "OneOfEachBtn";
			this.OneOfEachBtn.SecureLogging = false;
			this.OneOfEachBtn.Size = new System.Drawing.Size(79, 79);
			this.OneOfEachBtn.StaticContentControl = true;
			this.OneOfEachBtn.TabIndex = 6;
			this.OneOfEachBtn.Text = "imageButton1";
			this.OneOfEachBtn.TextAlignLocked = false;
			this.OneOfEachBtn.TextColorKey = null;
			this.OneOfEachBtn.TextDatabaseKey = null;
			this.OneOfEachBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.OneOfEachBtn.TextMargin = 0;
			this.OneOfEachBtn.TextOpacity = 255;
			this.OneOfEachBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.OneOfEachBtn.TextUseParentText = false;
			this.OneOfEachBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.OneOfEachBtn.Click += new System.EventHandler(this.OneOfEachBtn_Click);
			// 
			// NoneOfEachBtn
			// 
			this.NoneOfEachBtn.DatabaseKey = "Setup.BordersDeselectAll";
			this.NoneOfEachBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.NoneOfEachBtn.Hilighted = false;
			this.NoneOfEachBtn.IdentifierForControl = null;
			this.NoneOfEachBtn.Location = new System.Drawing.Point(1737, 292);
			this.NoneOfEachBtn.Name = "NoneOfEachBtn";
			this.NoneOfEachBtn.SecureLogging = false;
			this.NoneOfEachBtn.Size = new System.Drawing.Size(79, 79);
			this.NoneOfEachBtn.StaticContentControl = true;
			this.NoneOfEachBtn.TabIndex = 8;
			this.NoneOfEachBtn.Text = "imageButton1";
			this.NoneOfEachBtn.TextAlignLocked = false;
			this.NoneOfEachBtn.TextColorKey = null;
			this.NoneOfEachBtn.TextDatabaseKey = null;
			this.NoneOfEachBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.NoneOfEachBtn.TextMargin = 0;
			this.NoneOfEachBtn.TextOpacity = 255;
			this.NoneOfEachBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.NoneOfEachBtn.TextUseParentText = false;
			this.NoneOfEachBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.NoneOfEachBtn.Click += new System.EventHandler(this.NoneOfEachBtn_Click);
			// 
			// NextBtn
			// 
			this.NextBtn.DatabaseKey = "Common.LongArrowNext";
			this.NextBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.NextBtn.Hilighted = false;
			this.NextBtn.IdentifierForControl = null;
			this.NextBtn.Location = new System.Drawing.Point(1173, 799);
			this.NextBtn.Name = "NextBtn";
			this.NextBtn.SecureLogging = false;
			this.NextBtn.Size = new System.Drawing.Size(53, 76);
			this.NextBtn.StaticContentControl = true;
			this.NextBtn.TabIndex = 9;
			this.NextBtn.Text = "imageButton1";
			this.NextBtn.TextAlignLocked = false;
			this.NextBtn.TextColorKey = null;
			this.NextBtn.TextDatabaseKey = null;
			this.NextBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.NextBtn.TextMargin = 0;
			this.NextBtn.TextOpacity = 255;
			this.NextBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.NextBtn.TextUseParentText = false;
			this.NextBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.NextBtn.Click += new System.EventHandler(this.NextBtn_Click);
			// 
			// PreviousBtn
			// 
			this.PreviousBtn.DatabaseKey = "Common.LongArrowPrev";
			this.PreviousBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.PreviousBtn.Hilighted = false;
			this.PreviousBtn.IdentifierForControl = null;
			this.PreviousBtn.Location = new System.Drawing.Point(164, 799);
			this.PreviousBtn.Name = "PreviousBtn";
			this.PreviousBtn.SecureLogging = false;
			this.PreviousBtn.Size = new System.Drawing.Size(53, 76);
			this.PreviousBtn.StaticContentControl = true;
			this.PreviousBtn.TabIndex = 10;
			this.PreviousBtn.Text = "imageButton1";
			this.PreviousBtn.TextAlignLocked = false;
			this.PreviousBtn.TextColorKey = null;
			this.PreviousBtn.TextDatabaseKey = null;
			this.PreviousBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.PreviousBtn.TextMargin = 0;
			this.PreviousBtn.TextOpacity = 255;
			this.PreviousBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.PreviousBtn.TextUseParentText = false;
			this.PreviousBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.PreviousBtn.Click += new System.EventHandler(this.PreviousBtn_Click);
			// 
			// BorderCountLbl
			// 
			this.BorderCountLbl.DatabaseKey = "SelectBordersFormBase.TotalBorders";
			this.BorderCountLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.BorderCountLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryStatus;
			this.BorderCountLbl.ForeColor = System.Drawing.Color.White;
			this.BorderCountLbl.IdentifierForControl = null;
			this.BorderCountLbl.Location = new System.Drawing.Point(1588, 833);
			this.BorderCountLbl.Name = "BorderCountLbl";
			this.BorderCountLbl.Size = new System.Drawing.Size(138, 76);
			this.BorderCountLbl.StaticContentControl = true;
			this.BorderCountLbl.TabIndex = 14;
			this.BorderCountLbl.Text = "[Total Borders]";
			this.BorderCountLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.BorderCountLbl.TextAlignLocked = false;
			this.BorderCountLbl.TextColorKey = null;
			this.BorderCountLbl.TextDatabaseKey = "SelectBordersFormBase.TotalBorders";
			this.BorderCountLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryStatus;
			this.BorderCountLbl.TextMargin = 0;
			this.BorderCountLbl.TextOpacity = 255;
			this.BorderCountLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.BorderCountLbl.TextUseParentText = true;
			this.BorderCountLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// OneOfEachLbl
			// 
			this.OneOfEachLbl.DatabaseKey = "FormSelectBordersToInstall.OneOfEachLbl";
			this.OneOfEachLbl.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.OneOfEachLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageCellLand;
			this.OneOfEachLbl.ForeColor = System.Drawing.Color.White;
			this.OneOfEachLbl.IdentifierForControl = null;
			this.OneOfEachLbl.Location = new System.Drawing.Point(1567, 372);
			this.OneOfEachLbl.Name = "OneOfEachLbl";
			this.OneOfEachLbl.Size = new System.Drawing.Size(129, 48);
			this.OneOfEachLbl.StaticContentControl = true;
			this.OneOfEachLbl.TabIndex = 17;
			this.OneOfEachLbl.Text = "[Select All]";
			this.OneOfEachLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.OneOfEachLbl.TextAlignLocked = false;
			this.OneOfEachLbl.TextColorKey = null;
			this.OneOfEachLbl.TextDatabaseKey = "FormSelectBordersToInstall.OneOfEachLbl";
			this.OneOfEachLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageCellLand;
			this.OneOfEachLbl.TextMargin = 0;
			this.OneOfEachLbl.TextOpacity = 255;
			this.OneOfEachLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.OneOfEachLbl.TextUseParentText = true;
			this.OneOfEachLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// NoneOfEachLbl
			// 
			this.NoneOfEachLbl.DatabaseKey = "FormSelectBordersToInstall.NoneOfEachLbl";
			this.NoneOfEachLbl.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.NoneOfEachLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageCellLand;
			this.NoneOfEachLbl.ForeColor = System.Drawing.Color.White;
			this.NoneOfEachLbl.IdentifierForControl = null;
			this.NoneOfEachLbl.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.NoneOfEachLbl.Location = new System.Drawing.Point(1712, 372);
			this.NoneOfEachLbl.Name = "NoneOfEachLbl";
			this.NoneOfEachLbl.Size = new System.Drawing.Size(128, 48);
			this.NoneOfEachLbl.StaticContentControl = true;
			this.NoneOfEachLbl.TabIndex = 19;
			this.NoneOfEachLbl.Text = "[Deselect All]";
			this.NoneOfEachLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.NoneOfEachLbl.TextAlignLocked = false;
			this.NoneOfEachLbl.TextColorKey = null;
			this.NoneOfEachLbl.TextDatabaseKey = "FormSelectBordersToInstall.NoneOfEachLbl";
			this.NoneOfEachLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageCellLand;
			this.NoneOfEachLbl.TextMargin = 0;
			this.NoneOfEachLbl.TextOpacity = 255;
			this.NoneOfEachLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.NoneOfEachLbl.TextUseParentText = true;
			this.NoneOfEachLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// BorderCount
			// 
			this.BorderCount.DatabaseKey = null;
			this.BorderCount.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.BorderCount.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryStatus;
			this.BorderCount.ForeColor = System.Drawing.Color.White;
			this.BorderCount.IdentifierForControl = null;
			this.BorderCount.Location = new System.Drawing.Point(1588, 912);
			this.BorderCount.Name = "BorderCount";
			this.BorderCount.Size = new System.Drawing.Size(138, 46);
			this.BorderCount.StaticContentControl = true;
			this.BorderCount.TabIndex = 20;
			this.BorderCount.Text = "0";
			this.BorderCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.BorderCount.TextAlignLocked = false;
			this.BorderCount.TextColorKey = "Common.Color.Blue";
			this.BorderCount.TextDatabaseKey = null;
			this.BorderCount.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryStatus;
			this.BorderCount.TextMargin = 0;
			this.BorderCount.TextOpacity = 255;
			this.BorderCount.TextTrimming = System.Drawing.StringTrimming.Word;
			this.BorderCount.TextUseParentText = true;
			this.BorderCount.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// BorderSelectCount
			// 
			this.BorderSelectCount.DatabaseKey = null;
			this.BorderSelectCount.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.BorderSelectCount.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryStatus;
			this.BorderSelectCount.ForeColor = System.Drawing.Color.White;
			this.BorderSelectCount.IdentifierForControl = null;
			this.BorderSelectCount.Location = new System.Drawing.Point(1729, 911);
			this.BorderSelectCount.Name = "BorderSelectCount";
			this.BorderSelectCount.Size = new System.Drawing.Size(138, 46);
			this.BorderSelectCount.StaticContentControl = true;
			this.BorderSelectCount.TabIndex = 31;
			this.BorderSelectCount.Text = "0";
			this.BorderSelectCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.BorderSelectCount.TextAlignLocked = false;
			this.BorderSelectCount.TextColorKey = "Common.Color.Blue";
			this.BorderSelectCount.TextDatabaseKey = null;
			this.BorderSelectCount.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SecondaryStatus;
			this.BorderSelectCount.TextMargin = 0;
			this.BorderSelectCount.TextOpacity = 255;
			this.BorderSelectCount.TextTrimming = System.Drawing.StringTrimming.Word;
			this.BorderSelectCount.TextUseParentText = true;
			this.BorderSelectCount.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// BorderSelectCountLbl
			// 
			this.BorderSelectCountLbl.DatabaseKey = "SelectBordersFormBase.SelectedBorders";
			this.BorderSelectCountLbl.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.BorderSelectCountLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Settings;
			this.BorderSelectCountLbl.ForeColor = System.Drawing.Color.White;
			this.BorderSelectCountLbl.IdentifierForControl = null;
			this.BorderSelectCountLbl.Location = new System.Drawing.Point(1729, 833);
			this.BorderSelectCountLbl.Name = "BorderSelectCountLbl";
			this.BorderSelectCountLbl.Size = new System.Drawing.Size(138, 76);
			this.BorderSelectCountLbl.StaticContentControl = true;
			this.BorderSelectCountLbl.TabIndex = 30;
			this.BorderSelectCountLbl.Text = "[Selected Bordersds]";
			this.BorderSelectCountLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.BorderSelectCountLbl.TextAlignLocked = false;
			this.BorderSelectCountLbl.TextColorKey = null;
			this.BorderSelectCountLbl.TextDatabaseKey = "SelectBordersFormBase.SelectedBorders";
			this.BorderSelectCountLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Settings;
			this.BorderSelectCountLbl.TextMargin = 0;
			this.BorderSelectCountLbl.TextOpacity = 255;
			this.BorderSelectCountLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.BorderSelectCountLbl.TextUseParentText = true;
			this.BorderSelectCountLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// diskSpaceUsageValue
			// 
			this.diskSpaceUsageValue.DatabaseKey = "";
			this.diskSpaceUsageValue.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.diskSpaceUsageValue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InstructLand;
			this.diskSpaceUsageValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(213)))), ((int)(((byte)(63)))));
			this.diskSpaceUsageValue.IdentifierForControl = null;
			this.diskSpaceUsageValue.Location = new System.Drawing.Point(1674, 726);
			this.diskSpaceUsageValue.Name = "diskSpaceUsageValue";
			this.diskSpaceUsageValue.Size = new System.Drawing.Size(115, 41);
			this.diskSpaceUsageValue.StaticContentControl = true;
			this.diskSpaceUsageValue.TabIndex = 33;
			this.diskSpaceUsageValue.Text = "label";
			this.diskSpaceUsageValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.diskSpaceUsageValue.TextAlignLocked = false;
			this.diskSpaceUsageValue.TextColorKey = "Dialog.ButtonText";
			this.diskSpaceUsageValue.TextDatabaseKey = "";
			this.diskSpaceUsageValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InstructLand;
			this.diskSpaceUsageValue.TextMargin = 0;
			this.diskSpaceUsageValue.TextOpacity = 255;
			this.diskSpaceUsageValue.TextTrimming = System.Drawing.StringTrimming.Word;
			this.diskSpaceUsageValue.TextUseParentText = true;
			this.diskSpaceUsageValue.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// currentLangLabel
			// 
			this.currentLangLabel.DatabaseKey = "SelectBordersFormBase.CurrentLanguage";
			this.currentLangLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.currentLangLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ControlText;
			this.currentLangLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(213)))), ((int)(((byte)(63)))));
			this.currentLangLabel.IdentifierForControl = null;
			this.currentLangLabel.Location = new System.Drawing.Point(1587, 540);
			this.currentLangLabel.Name = "currentLangLabel";
			this.currentLangLabel.Size = new System.Drawing.Size(272, 52);
			this.currentLangLabel.StaticContentControl = true;
			this.currentLangLabel.TabIndex = 34;
			this.currentLangLabel.Text = "[Current Language:]";
			this.currentLangLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.currentLangLabel.TextAlignLocked = false;
			this.currentLangLabel.TextColorKey = null;
			this.currentLangLabel.TextDatabaseKey = "SelectBordersFormBase.CurrentLanguage";
			this.currentLangLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ControlText;
			this.currentLangLabel.TextMargin = 0;
			this.currentLangLabel.TextOpacity = 255;
			this.currentLangLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.currentLangLabel.TextUseParentText = true;
			this.currentLangLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// DiskSpaceUsageLabel
			// 
			this.DiskSpaceUsageLabel.DatabaseKey = "SelectBordersFormBase.DiskSpaceUsageLabel";
			this.DiskSpaceUsageLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.DiskSpaceUsageLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ControlText;
			this.DiskSpaceUsageLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(213)))), ((int)(((byte)(63)))));
			this.DiskSpaceUsageLabel.IdentifierForControl = null;
			this.DiskSpaceUsageLabel.Location = new System.Drawing.Point(1595, 667);
			this.DiskSpaceUsageLabel.Name = "DiskSpaceUsageLabel";
			this.DiskSpaceUsageLabel.Size = new System.Drawing.Size(272, 52);
			this.DiskSpaceUsageLabel.StaticContentControl = true;
			this.DiskSpaceUsageLabel.TabIndex = 35;
			this.DiskSpaceUsageLabel.Text = "[Disk Space Usage]";
			this.DiskSpaceUsageLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.DiskSpaceUsageLabel.TextAlignLocked = false;
			this.DiskSpaceUsageLabel.TextColorKey = null;
			this.DiskSpaceUsageLabel.TextDatabaseKey = "SelectBordersFormBase.DiskSpaceUsageLabel";
			this.DiskSpaceUsageLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ControlText;
			this.DiskSpaceUsageLabel.TextMargin = 0;
			this.DiskSpaceUsageLabel.TextOpacity = 255;
			this.DiskSpaceUsageLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.DiskSpaceUsageLabel.TextUseParentText = true;
			this.DiskSpaceUsageLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// currentLangValue
			// 
			this.currentLangValue.DatabaseKey = "";
			this.currentLangValue.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.currentLangValue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ControlText;
			this.currentLangValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(213)))), ((int)(((byte)(63)))));
			this.currentLangValue.IdentifierForControl = null;
			this.currentLangValue.Location = new System.Drawing.Point(1595, 592);
			this.currentLangValue.Name = "currentLangValue";
			this.currentLangValue.Size = new System.Drawing.Size(272, 44);
			this.currentLangValue.StaticContentControl = true;
			this.currentLangValue.TabIndex = 37;
			this.currentLangValue.Text = "label";
			this.currentLangValue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.currentLangValue.TextAlignLocked = false;
			this.currentLangValue.TextColorKey = null;
			this.currentLangValue.TextDatabaseKey = "";
			this.currentLangValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ControlText;
			this.currentLangValue.TextMargin = 0;
			this.currentLangValue.TextOpacity = 255;
			this.currentLangValue.TextTrimming = System.Drawing.StringTrimming.Word;
			this.currentLangValue.TextUseParentText = true;
			this.currentLangValue.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// panelHorzLine
			// 
			this.panelHorzLine.DatabaseKey = "Setup.HorizontalLine";
			this.panelHorzLine.IdentifierForControl = "Setup.HorizontalLine";
			this.panelHorzLine.Location = new System.Drawing.Point(1570, 424);
			this.panelHorzLine.Name = "panelHorzLine";
			this.panelHorzLine.Size = new System.Drawing.Size(268, 3);
			this.panelHorzLine.StaticContentControl = false;
			this.panelHorzLine.TabIndex = 38;
			// 
			// panel4ButtonPlatform
			// 
			this.panel4ButtonPlatform.DatabaseKey = "Setup.4ButtonPlatform";
			this.panel4ButtonPlatform.IdentifierForControl = "Setup.4ButtonPlatform";
			this.panel4ButtonPlatform.Location = new System.Drawing.Point(1548, 285);
			this.panel4ButtonPlatform.Name = "panel4ButtonPlatform";
			this.panel4ButtonPlatform.Size = new System.Drawing.Size(312, 277);
			this.panel4ButtonPlatform.StaticContentControl = false;
			this.panel4ButtonPlatform.TabIndex = 39;
			// 
			// languageInfoLabel
			// 
			this.languageInfoLabel.DatabaseKey = "FormSelectBordersToDelete.languageInfoLabel";
			this.languageInfoLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.languageInfoLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageCellLand;
			this.languageInfoLabel.ForeColor = System.Drawing.Color.White;
			this.languageInfoLabel.IdentifierForControl = null;
			this.languageInfoLabel.Location = new System.Drawing.Point(1708, 462);
			this.languageInfoLabel.Name = "languageInfoLabel";
			this.languageInfoLabel.Size = new System.Drawing.Size(127, 53);
			this.languageInfoLabel.StaticContentControl = true;
			this.languageInfoLabel.TabIndex = 41;
			this.languageInfoLabel.Text = "[Language Info Code]";
			this.languageInfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.languageInfoLabel.TextAlignLocked = false;
			this.languageInfoLabel.TextColorKey = null;
			this.languageInfoLabel.TextDatabaseKey = "FormSelectBordersToDelete.languageInfoLabel";
			this.languageInfoLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageCellLand;
			this.languageInfoLabel.TextMargin = 0;
			this.languageInfoLabel.TextOpacity = 255;
			this.languageInfoLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.languageInfoLabel.TextUseParentText = true;
			this.languageInfoLabel.Trimming = System.Drawing.StringTrimming.Word;
			this.languageInfoLabel.Visible = false;
			// 
			// languageInfoBtn
			// 
			this.languageInfoBtn.DatabaseKey = "Setup.BordersLangCode";
			this.languageInfoBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.languageInfoBtn.Hilighted = false;
			this.languageInfoBtn.IdentifierForControl = null;
			this.languageInfoBtn.Location = new System.Drawing.Point(1577, 436);
			this.languageInfoBtn.Name = "languageInfoBtn";
			this.languageInfoBtn.SecureLogging = false;
			this.languageInfoBtn.Size = new System.Drawing.Size(79, 79);
			this.languageInfoBtn.StaticContentControl = true;
			this.languageInfoBtn.TabIndex = 40;
			this.languageInfoBtn.Text = "imageButton1";
			this.languageInfoBtn.TextAlignLocked = false;
			this.languageInfoBtn.TextColorKey = null;
			this.languageInfoBtn.TextDatabaseKey = null;
			this.languageInfoBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabel;
			this.languageInfoBtn.TextMargin = 0;
			this.languageInfoBtn.TextOpacity = 255;
			this.languageInfoBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.languageInfoBtn.TextUseParentText = false;
			this.languageInfoBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.languageInfoBtn.Visible = false;
			this.languageInfoBtn.Click += new System.EventHandler(this.languageInfoBtn_Click);
			// 
			// imageCell6
			// 
			this.imageCell6.FrameNumberLabel = "label";
			this.imageCell6.IdentifierForControl = null;
			this.imageCell6.LocalizedCoordsLanguage = "";
			this.imageCell6.Location = new System.Drawing.Point(486, 424);
			this.imageCell6.MaxProductQuantity = 999;
			this.imageCell6.Name = "imageCell6";
			this.imageCell6.ProdSelIconKey = "TN6ImageCell.SelectedIcon";
			this.imageCell6.ProductCategory = "";
			this.imageCell6.ProductLang = null;
			this.imageCell6.ProductNameLabel = "";
			this.imageCell6.ProductOutType = "";
			this.imageCell6.ProductQuantity = 0;
			this.imageCell6.ProductSizeCollection = "";
			this.imageCell6.ProdUnSelIconKey = "TN6ImageCell.UnselectedIcon";
			this.imageCell6.Selected = false;
			this.imageCell6.ShowActionButton = true;
			this.imageCell6.ShowFullProductName = true;
			this.imageCell6.ShowLanguages = false;
			this.imageCell6.Size = new System.Drawing.Size(214, 342);
			this.imageCell6.StaticContentControl = true;
			this.imageCell6.TabIndex = 28;
			this.imageCell6.QuantityChanged += new System.EventHandler(this.imageCell6_QuantityChanged);
			this.imageCell6.Click += new System.EventHandler(this.imageCell6_Click);
			// 
			// imageCell5
			// 
			this.imageCell5.FrameNumberLabel = "label";
			this.imageCell5.IdentifierForControl = null;
			this.imageCell5.LocalizedCoordsLanguage = "";
			this.imageCell5.Location = new System.Drawing.Point(270, 424);
			this.imageCell5.MaxProductQuantity = 999;
			this.imageCell5.Name = "imageCell5";
			this.imageCell5.ProdSelIconKey = "TN6ImageCell.SelectedIcon";
			this.imageCell5.ProductCategory = "";
			this.imageCell5.ProductLang = null;
			this.imageCell5.ProductNameLabel = "";
			this.imageCell5.ProductOutType = "";
			this.imageCell5.ProductQuantity = 0;
			this.imageCell5.ProductSizeCollection = "";
			this.imageCell5.ProdUnSelIconKey = "TN6ImageCell.UnselectedIcon";
			this.imageCell5.Selected = false;
			this.imageCell5.ShowActionButton = true;
			this.imageCell5.ShowFullProductName = true;
			this.imageCell5.ShowLanguages = false;
			this.imageCell5.Size = new System.Drawing.Size(214, 342);
			this.imageCell5.StaticContentControl = true;
			this.imageCell5.TabIndex = 27;
			this.imageCell5.QuantityChanged += new System.EventHandler(this.imageCell5_QuantityChanged);
			this.imageCell5.Click += new System.EventHandler(this.imageCell5_Click);
			// 
			// imageCell4
			// 
			this.imageCell4.FrameNumberLabel = "label";
			this.imageCell4.IdentifierForControl = null;
			this.imageCell4.LocalizedCoordsLanguage = "";
			this.imageCell4.Location = new System.Drawing.Point(54, 424);
			this.imageCell4.MaxProductQuantity = 999;
			this.imageCell4.Name = "imageCell4";
			this.imageCell4.ProdSelIconKey = "TN6ImageCell.SelectedIcon";
			this.imageCell4.ProductCategory = "";
			this.imageCell4.ProductLang = null;
			this.imageCell4.ProductNameLabel = "";
			this.imageCell4.ProductOutType = "";
			this.imageCell4.ProductQuantity = 0;
			this.imageCell4.ProductSizeCollection = "";
			this.imageCell4.ProdUnSelIconKey = "TN6ImageCell.UnselectedIcon";
			this.imageCell4.Selected = false;
			this.imageCell4.ShowActionButton = true;
			this.imageCell4.ShowFullProductName = true;
			this.imageCell4.ShowLanguages = false;
			this.imageCell4.Size = new System.Drawing.Size(214, 342);
			this.imageCell4.StaticContentControl = true;
			this.imageCell4.TabIndex = 26;
			this.imageCell4.QuantityChanged += new System.EventHandler(this.imageCell4_QuantityChanged);
			this.imageCell4.Click += new System.EventHandler(this.imageCell4_Click);
			// 
			// imageCell3
			// 
			this.imageCell3.FrameNumberLabel = "label";
			this.imageCell3.IdentifierForControl = null;
			this.imageCell3.LocalizedCoordsLanguage = "";
			this.imageCell3.Location = new System.Drawing.Point(486, 82);
			this.imageCell3.MaxProductQuantity = 999;
			this.imageCell3.Name = "imageCell3";
			this.imageCell3.ProdSelIconKey = "TN6ImageCell.SelectedIcon";
			this.imageCell3.ProductCategory = "";
			this.imageCell3.ProductLang = null;
			this.imageCell3.ProductNameLabel = "";
			this.imageCell3.ProductOutType = "";
			this.imageCell3.ProductQuantity = 0;
			this.imageCell3.ProductSizeCollection = "";
			this.imageCell3.ProdUnSelIconKey = "TN6ImageCell.UnselectedIcon";
			this.imageCell3.Selected = false;
			this.imageCell3.ShowActionButton = true;
			this.imageCell3.ShowFullProductName = true;
			this.imageCell3.ShowLanguages = false;
			this.imageCell3.Size = new System.Drawing.Size(214, 342);
			this.imageCell3.StaticContentControl = true;
			this.imageCell3.TabIndex = 25;
			this.imageCell3.QuantityChanged += new System.EventHandler(this.imageCell3_QuantityChanged);
			this.imageCell3.Click += new System.EventHandler(this.imageCell3_Click);
			// 
			// imageCell2
			// 
			this.imageCell2.FrameNumberLabel = "label";
			this.imageCell2.IdentifierForControl = null;
			this.imageCell2.LocalizedCoordsLanguage = "";
			this.imageCell2.Location = new System.Drawing.Point(270, 82);
			this.imageCell2.MaxProductQuantity = 999;
			this.imageCell2.Name = "imageCell2";
			this.imageCell2.ProdSelIconKey = "TN6ImageCell.SelectedIcon";
			this.imageCell2.ProductCategory = "";
			this.imageCell2.ProductLang = null;
			this.imageCell2.ProductNameLabel = "";
			this.imageCell2.ProductOutType = "";
			this.imageCell2.ProductQuantity = 0;
			this.imageCell2.ProductSizeCollection = "";
			this.imageCell2.ProdUnSelIconKey = "TN6ImageCell.UnselectedIcon";
			this.imageCell2.Selected = false;
			this.imageCell2.ShowActionButton = true;
			this.imageCell2.ShowFullProductName = true;
			this.imageCell2.ShowLanguages = false;
			this.imageCell2.Size = new System.Drawing.Size(214, 342);
			this.imageCell2.StaticContentControl = true;
			this.imageCell2.TabIndex = 24;
			this.imageCell2.QuantityChanged += new System.EventHandler(this.imageCell2_QuantityChanged);
			this.imageCell2.Click += new System.EventHandler(this.imageCell2_Click);
			// 
			// imageCell1
			// 
			this.imageCell1.FrameNumberLabel = "label";
			this.imageCell1.IdentifierForControl = null;
			this.imageCell1.LocalizedCoordsLanguage = "";
			this.imageCell1.Location = new System.Drawing.Point(54, 82);
			this.imageCell1.MaxProductQuantity = 999;
			this.imageCell1.Name = "imageCell1";
			this.imageCell1.ProdSelIconKey = "TN6ImageCell.SelectedIcon";
			this.imageCell1.ProductCategory = "";
			this.imageCell1.ProductLang = null;
			this.imageCell1.ProductNameLabel = "";
			this.imageCell1.ProductOutType = "";
			this.imageCell1.ProductQuantity = 0;
			this.imageCell1.ProductSizeCollection = "";
			this.imageCell1.ProdUnSelIconKey = "TN6ImageCell.UnselectedIcon";
			this.imageCell1.Selected = false;
			this.imageCell1.ShowActionButton = true;
			this.imageCell1.ShowFullProductName = true;
			this.imageCell1.ShowLanguages = false;
			this.imageCell1.Size = new System.Drawing.Size(214, 342);
			this.imageCell1.StaticContentControl = true;
			this.imageCell1.TabIndex = 23;
			this.imageCell1.QuantityChanged += new System.EventHandler(this.imageCell1_QuantityChanged);
			this.imageCell1.Click += new System.EventHandler(this.imageCell1_Click);
			// 
			// SelectBordersFormBaseXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.languageInfoLabel);
			this.Controls.Add(this.languageInfoBtn);
			this.Controls.Add(this.panelHorzLine);
			this.Controls.Add(this.currentLangValue);
			this.Controls.Add(this.currentLangLabel);
			this.Controls.Add(this.NoneOfEachLbl);
			this.Controls.Add(this.OneOfEachLbl);
			this.Controls.Add(this.NoneOfEachBtn);
			this.Controls.Add(this.OneOfEachBtn);
			this.Controls.Add(this.panel4ButtonPlatform);
			this.Controls.Add(this.diskSpaceUsageValue);
			this.Controls.Add(this.DiskSpaceUsageLabel);
			this.Controls.Add(this.BorderSelectCount);
			this.Controls.Add(this.BorderSelectCountLbl);
			this.Controls.Add(this.BorderCount);
			this.Controls.Add(this.imageCell6);
			this.Controls.Add(this.imageCell5);
			this.Controls.Add(this.imageCell4);
			this.Controls.Add(this.imageCell3);
			this.Controls.Add(this.imageCell2);
			this.Controls.Add(this.imageCell1);
			this.Controls.Add(this.BorderCountLbl);
			this.Controls.Add(this.PreviousBtn);
			this.Controls.Add(this.NextBtn);
			this.Name = "SelectBordersFormBaseXL";
			this.Text = "FormMain";
			this.Controls.SetChildIndex(this.NextBtn, 0);
			this.Controls.SetChildIndex(this.PreviousBtn, 0);
			this.Controls.SetChildIndex(this.BorderCountLbl, 0);
			this.Controls.SetChildIndex(this.imageCell1, 0);
			this.Controls.SetChildIndex(this.imageCell2, 0);
			this.Controls.SetChildIndex(this.imageCell3, 0);
			this.Controls.SetChildIndex(this.imageCell4, 0);
			this.Controls.SetChildIndex(this.imageCell5, 0);
			this.Controls.SetChildIndex(this.imageCell6, 0);
			this.Controls.SetChildIndex(this.BorderCount, 0);
			this.Controls.SetChildIndex(this.BorderSelectCountLbl, 0);
			this.Controls.SetChildIndex(this.BorderSelectCount, 0);
			this.Controls.SetChildIndex(this.DiskSpaceUsageLabel, 0);
			this.Controls.SetChildIndex(this.diskSpaceUsageValue, 0);
			this.Controls.SetChildIndex(this.panel4ButtonPlatform, 0);
			this.Controls.SetChildIndex(this.OneOfEachBtn, 0);
			this.Controls.SetChildIndex(this.NoneOfEachBtn, 0);
			this.Controls.SetChildIndex(this.OneOfEachLbl, 0);
			this.Controls.SetChildIndex(this.NoneOfEachLbl, 0);
			this.Controls.SetChildIndex(this.currentLangLabel, 0);
			this.Controls.SetChildIndex(this.currentLangValue, 0);
			this.Controls.SetChildIndex(this.panelHorzLine, 0);
			this.Controls.SetChildIndex(this.languageInfoBtn, 0);
			this.Controls.SetChildIndex(this.languageInfoLabel, 0);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Clamps before display, e.g. 120 shows as "100 %" and -5 as "0 %" with the default range.
		/// </summary>
		protected void updateDiskUsage( int value )
		{
			if (value < usageBarMin)
			{
				value = usageBarMin;
			}
			if ( value > usageBarMax )
			{
				value = usageBarMax;
			}
			diskSpaceUsageValue.Text = value.ToString() + " %";
		}

		protected void setCurrentDiskUsagePct( int usage )
		{
			currentDiskUsagePct = usage;
		}

		protected int getCurrentDiskUsagePct()
		{
			return currentDiskUsagePct;
		}

		/// <summary>
		/// Raises and paints the box created by InitPleaseWait; does nothing if there is none.
		/// </summary>
		protected void showPleaseWait()
		{
			if( pleaseWaitBox != null )
			{
				pleaseWaitBox.BringToFront();
				pleaseWaitBox.Visible = true;
				pleaseWaitBox.Update();	// Force an update
			}
		}

		/// <summary>
		/// Each call creates a new box and replaces the reference. It is centred on the form: a
		/// form at (0,0) sized 1920x1080 and a box 600x400 give (660,340). Show displays it at the
		/// back of the z-order, and Update paints it now, so showPleaseWait only has to raise it.
		/// </summary>
		protected void InitPleaseWait()
		{
			pleaseWaitBox = new KioskMessageBoxXL();
			pleaseWaitBox.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            pleaseWaitBox.Location = new System.Drawing.Point(this.Location.X + (this.Width - pleaseWaitBox.Width) / 2, this.Location.Y + (this.Height - pleaseWaitBox.Height) / 2);
			pleaseWaitBox.TextColor = System.Drawing.Color.White;
			pleaseWaitBox.MessageDatabaseKey = "SelectBordersFormBase.EvalDiskSpace";
			pleaseWaitBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
			pleaseWaitBox.SendToBack();
			pleaseWaitBox.Visible = false;
			pleaseWaitBox.Show();
			pleaseWaitBox.Update();	// Must do this to *pre-draw* the thing.
		}

		/// <summary>
		/// Besides hiding the box, this sets Enabled to true on the form.
		/// </summary>
		protected void hidePleaseWait()
		{
			if( pleaseWaitBox != null )
			{
				pleaseWaitBox.SendToBack();
				pleaseWaitBox.Visible = false;
				this.Enabled = true;
			}
		}

		/// <summary>
		/// Maps the product ID to its metric or English text key, then returns that key's text.
		/// </summary>
		private string LocalizeProductName( string productID )
		{
			return Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(
				Velneto.RetailPlatform.Media.MediaSupport.Instance.GetMetricOrEnglishKey(productID));
		}

		/// <summary>
		/// Both buttons are off when every product fits on one page. Otherwise, for example, 14
		/// products with 6 cells give lastPage = 13/6 = 2: Previous is off on page 0 and Next is
		/// off on page 2, unless pageWapping is set.
		/// </summary>
		private void SetNextPrevButtonStates()
		{
			int cnt = MyController.ProductCount;

			// Always disable both buttons if we have less products than the max cells
			if ( cnt <= numImageCells )
			{
				if ( PreviousBtn.Enabled ) PreviousBtn.Enabled = false;
				if ( NextBtn.Enabled ) NextBtn.Enabled = false;
			}
			else
			{
				bool prevEnable = true;
				bool nextEnable = true;

				if ( !pageWapping )
				{
					if ( currPage == 0 ) prevEnable = false;

					int lastPage = (cnt-1) / numImageCells;
					if ( currPage >= lastPage ) nextEnable = false;
				}

				// Enable/disable Previous button
				if ( !prevEnable )
				{
					if ( PreviousBtn.Enabled ) PreviousBtn.Enabled = false;
				}
				else
				{
					if ( !PreviousBtn.Enabled ) PreviousBtn.Enabled = true;
				}

				// Enable/disable Next button
				if ( !nextEnable )
				{
					if ( NextBtn.Enabled ) NextBtn.Enabled = false;
				}
				else
				{
					if ( !NextBtn.Enabled ) NextBtn.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Every product gets the quantity through the controller, so the clicked border the
		/// controller keeps ends as the last product. Only visible cells are then updated, and a
		/// cell is selected exactly when qty &gt; 0.
		/// </summary>
		protected void SetProductQuantity( int qty )
		{
			int idx;

			// Set quantity on all products defined in this class
			int cnt = MyController.ProductCount;
			for ( idx=0; idx<cnt; idx++ )
			{
				MyController.SetProductQty( idx, qty );
			}

			// Update UI
			for ( idx=0; idx < numImageCells; idx++ )
			{
				if ( imageCells[idx].Visible )
				{
					imageCells[idx].ProductQuantity = qty;
					if ( qty > 0 )
					{
						imageCells[idx].Selected = true;
					}
					else
					{
						imageCells[idx].Selected = false;
					}
				}
			}
			updateSelectCount();
		}

		/// <summary>
		/// Determines if dialog should saving data before continuing/quitting
		/// </summary>
		protected virtual bool hasDataChanged()
		{
			// The base controller answers false; controllers for screens that change data override
			// it.
			return MyController.hasDataChanged();
		}

		/// <summary>
		/// Builds one comma-separated list of the distinct sizes of the border's sub-borders. Each
		/// entry is the first two characters of CreativeID, replaced by the rounded page size when
		/// both page dimensions are positive. A page of 1799.6 by 1199.4 gives "1800x1199", or
		/// "1801x1200" when the code starts with "d". The SortedList drops duplicates and orders
		/// the entries. The method needs at least one sub-border, and each CreativeID must be two
		/// or more characters long.
		/// </summary>
		private string getAllSize( Velneto.PM.AppObjects.BorderBase _borderbaseInstance )
		{
			SortedList outputList= new SortedList();
			string value;
			int count, i;

			count = _borderbaseInstance.SubBorders.Count;
			for ( i=0; i<count; i++ )
			{
				value = _borderbaseInstance.SubBorders[i].CreativeID.Substring(0,2);

				if ( (_borderbaseInstance.SubBorders[i].PageWidth>0) && (_borderbaseInstance.SubBorders[i].PageHeight>0) )
				{
					int pageWidth  = (int)Math.Round(_borderbaseInstance.SubBorders[i].PageWidth);
					int pageHeight = (int)Math.Round(_borderbaseInstance.SubBorders[i].PageHeight);

					// Need to add 1 pixel to frame's width and height for Panorama and Triptych.
					if ( value.StartsWith("d") )
					{
						pageWidth  += 1;
						pageHeight += 1;
					}

					value = pageWidth.ToString() + "x" + pageHeight.ToString();
				}

				if ( !outputList.ContainsKey(value) )
				{
					outputList.Add(value, value);
				}
			}

			value = "";
			foreach ( string sizeString in outputList.Values )
			{
				value = value + sizeString + ", ";
			}

			// Drops the trailing ", " from the last entry.
			return value.Substring(0,value.Length-2);
		}

		private string getAllType( Velneto.PM.AppObjects.BorderBase _borderbaseInstance )
		{
			// Substitutes the sub-border count into the localized text.
			return _mm.GetTextStringSubst("FormSelectPhotoBookStyle.RotatingNumInSet",_borderbaseInstance.SubBorders.Count.ToString());
		}

		/// <summary>
		/// Collects the distinct languages of the sub-borders, ordered by language value. A
		/// sub-border whose language is "all", in any case, ends the scan, and every available
		/// language is returned instead.
		/// </summary>
		private Languages.LanguageDefinition[] getAllLang( Velneto.PM.AppObjects.BorderBase _borderbaseInstance )
		{
			SortedList outputList= new SortedList();
			string value;
			int count, i;
			bool isAllLang = false;

			count = _borderbaseInstance.SubBorders.Count;
			for ( i=0; i<count; i++ )
			{
				value = _borderbaseInstance.SubBorders[i].Language;

				if ( value.ToLower() == "all" )
				{
					isAllLang = true;
					break;
				}

				if ( !outputList.ContainsKey(value) )
				{
					outputList.Add(value, new Languages.LanguageDefinition(value) );
				}
			}

			Languages.LanguageDefinition[]  langDef;
			if ( isAllLang )
			{
				langDef = Languages.Available;
			}
			else
			{
				langDef = new Languages.LanguageDefinition[outputList.Count];
				int counter = 0;
				foreach ( Languages.LanguageDefinition def in outputList.Values )
				{
					langDef[counter] = def;
					counter++;
				}
			}

			return langDef;
		}

		// Repeat calls to Get TextString are too slow, so it is in its own method to be overridden if necessary
		protected virtual string getBorderLanguageText( Velneto.PM.AppObjects.BorderBase _borderbaseInstance )
		{
			// Treats the border's Name as a text key and reads it in the current language.
			return _mm.GetTextString(
				_borderbaseInstance.Name, Velneto.RetailPlatform.Media.Languages.Current  );
		}

		/// <summary>
		/// Fills one cell from the product at currPage * numImageCells + index. Page 2, cell 3 is
		/// product 15, labelled "16". The caller passes only indices that exist, so pb is not
		/// checked for null.
		/// </summary>
		private void UpdateImageCell( int index )
		{
			int bindx = currPage * numImageCells + index;

			BorderBase pb = MyController.GetProduct( bindx );

			imageCells[index].ProductNameLabel = getBorderLanguageText( pb );
			imageCells[index].ProductCategory = _mm.GetTextString(
				pb.Category, Velneto.RetailPlatform.Media.Languages.Current )
				+ "/" + _mm.GetTextString(
				pb.OwnerApp, Velneto.RetailPlatform.Media.Languages.Current  );

			imageCells[index].ProductOutType = getAllType( pb );
			imageCells[index].ProductSizeCollection = getAllSize( pb );

			imageCells[index].FrameNumberLabel = (bindx+1).ToString();
			imageCells[index].ProductQuantity = pb.Quantity;
			if ( pb.Quantity >0 )
			{
				imageCells[index].Selected = true;
			}
			else
			{
				imageCells[index].Selected = false;
			}
			System.Drawing.Image img;

			try
			{
				// A missing or unreadable thumbnail leaves the cell with no image instead of
				// throwing.
				img = System.Drawing.Image.FromFile(pb.ThumbnailPath);
			}
			catch
			{
				img = null;
			}
			
			try
			{
				imageCells[index].PreRenderedImageSource = img;
			}
			catch( Exception ex )
			{
				imageCells[index].PreRenderedImageSource = null;
				mLog.LogEvent( RetailPlatform.Logging.EventSeverity.Error, "SelectBordersFormBase created border cell error : " + ex.Message);
			}
			finally
			{
				// The Image is disposed right after it is handed to the cell, whether or not the
				// assignment threw.
				if ( img != null )
				{
					img.Dispose();
				}
			}
			imageCells[index].ProductLang = getAllLang( pb );
			imageCells[index].ShowLanguages = showLanguageIcon;

			// Each cell position has its own background key, numbered 1 to 6.
			string backgroundIndex = "TN6ImageCell.ExpandedBackground"+(index+1).ToString();
				imageCells[index].backgroundImageBox.DatabaseKey = backgroundIndex;

			// Visible is what marks a cell as drawn; UpdateNextImageCell looks for the first cell
			// that is not visible.
			imageCells[index].Visible = true;
		}

		/// <summary>
		/// Blanks and hides the given cells, then schedules drawing unless a draw is already
		/// pending. Hiding first makes UpdateNextImageCell start again from cell 0.
		/// </summary>
		private void UpdateImageCells( int loCellIndex, int hiCellIndex )
		{
			// Hide cells we aren't using
			for ( int cellIndex=loCellIndex; cellIndex<=hiCellIndex; cellIndex++ )
			{
				imageCells[cellIndex].ImageSource = "";
				imageCells[cellIndex].ProductNameLabel = "";
				imageCells[cellIndex].ProductQuantity = 0;
				imageCells[cellIndex].FrameNumberLabel = "";
				imageCells[cellIndex].Selected = false;
				if ( imageCells[cellIndex].Visible ) imageCells[cellIndex].Visible = false;
			}

			// Prepare for image cells to be displayed
			if ( updateTimer == null )
			{
				updateTimer = new Timer();
				updateTimer.Tick += new EventHandler(UpdateNextImageCell);
				updateTimer.Interval = 10;
				updateTimer.Start();
			}
		}

		/// <summary>
		/// Draws one cell per tick, with the timer dropped and recreated each time, so the UI stays
		/// responsive between cells.
		/// </summary>
		private void UpdateNextImageCell(Object myObject, EventArgs myEventArgs)
		{
			int i;

			if (updateTimer != null)
			{
				updateTimer.Stop();
				updateTimer.Enabled = false;
				updateTimer = null;
			}

			int cnt = MyController.ProductCount;

			// first and last index
			int firstI = currPage * numImageCells;
			int lastI  = firstI + (numImageCells-1);

			// On a short last page the range is cut to the products that exist. With 14 products
			// on page 2, firstI is 12, lastI is 13 and hiCellIndex is 1.
			if ( lastI >= cnt ) lastI = cnt-1;

			int loCellIndex = 0;
			int hiCellIndex = lastI - firstI;	// last cell may not be last card, if not full

			// Find first *uncreated* cell
			for ( i=loCellIndex; i <= hiCellIndex; i++ )
			{
				if ( !imageCells[i].Visible ) break;
			}

			// Draw the cell, if there is one to draw
			if ( i != (hiCellIndex+1) ) UpdateImageCell( i );

			// Reset the timer if there are more cells left to draw
			if ( i < hiCellIndex && updateTimer == null )
			{
				// Another tick is needed only while cells after i remain. With hiCellIndex 1, the
				// first tick draws cell 0 and schedules; the second draws cell 1 and finishes.
				updateTimer = new Timer();
				updateTimer.Tick += new EventHandler(UpdateNextImageCell);
				updateTimer.Interval = 10;
				updateTimer.Start();
			}
			else
			{
				// Update the Next and Previous buttons
				hidePleaseWait();
				// Runs once per refresh, after the last cell of the page is drawn.
				SetNextPrevButtonStates();
				
			}
		}

		/// <summary>
		/// Order matters: InitController reloads the borders before anything reads counts, the page
		/// or selection state.
		/// </summary>
		public virtual void KioskViewActivated()
		{
			showPleaseWait();

			// Refresh information
			MyController.InitController();

			// Let's select the first one if there's nothing already selected
			checkCanInstall = MyController.CheckBordersAll();

			int currSel = MyController.SelectedProduct;
			if ( currSel >= 0 )
			{
				// The page holding the selected product, e.g. product 13 with 6 cells is page 2.
				// The controller shown resets SelectedProduct to 0 in InitController, so with it
				// the view opens on page 0.
				currPage = currSel / numImageCells;
			}
			else 
			{
				MyController.SelectedProduct = 0;
				currSel = 0;
				currPage = 0;
			}

			// Init language lables
			InitLocalization();

			for ( int i=0; i < numImageCells; i++ )
			{
				imageCells[i].ShowFullProductName = true;
			}

			// Update label displays
			this.BorderCount.Text = MyController.BorderCount.ToString();
			this.BorderSelectCount.Text = MyController.QuantityCount.ToString();

			// Update child dummy nav controls
			if ( _dummy == null ) UpdateImageCells( 0, numImageCells-1 );
			// Set now for the counts just loaded, and again when the last cell has been drawn.
			SetNextPrevButtonStates();
			// Update UI status bars
			updateUI();

			// With no borders no cell gets drawn to end the wait, so the box is hidden here.
			if ( MyController.BorderCount == 0 )
			{
				hidePleaseWait();
			}
		}

		private void InitLocalization()
		{
			currentLangValue.Text = _mm.GetTextString( Languages.Current );
			InitLocalizationMessage();
		}

		/// <summary>
		/// this method should be overridden by the child classes SelectPhotoBook/CoupletsCollections FormBase
		/// </summary>
		protected virtual void InitLocalizationMessage()
		{
			
		}

		/// <summary>
		/// Leaves at once when nothing changed. Otherwise only the first button, Continue, allows
		/// the start-over.
		/// </summary>
		protected override bool VerifyStartOver()
		{
			if ( hasDataChanged() )
			{
				KioskMessageBoxXL msgBox = new KioskMessageBoxXL();
				msgBox.TextColor = System.Drawing.Color.White;
				msgBox.LabelDatabaseKeys = "START_OVER_YES,START_OVER_NO";
				msgBox.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
				msgBox.MessageDatabaseKey = "Dialog.SaveBeforeContinue";
				msgBox.BackgroundDatabaseKey = "Dialog.Background.Question";
				msgBox.ShowDialog();
				if ( msgBox.ButtonPressed == 0)
				{
					return true;
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Same rule as VerifyStartOver, with a Previous label on the first button.
		/// </summary>
		protected override bool VerifyPrevious()
		{
			if ( hasDataChanged() )
			{
				KioskMessageBoxXL msgBox = new KioskMessageBoxXL();
				msgBox.TextColor = System.Drawing.Color.White;
				msgBox.LabelDatabaseKeys = "Common.Previous,START_OVER_NO";
				msgBox.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
				msgBox.MessageDatabaseKey = "Dialog.SaveBeforeContinue";
				msgBox.BackgroundDatabaseKey = "Dialog.Background.Question";
				msgBox.ShowDialog();
				if ( msgBox.ButtonPressed == 0)
				{
					return true;
				}
				return false;
			}
			return true;
		}

		/***********************************
			Event Handlers
		***********************************/
		private void imageCell1_Click(object sender, System.EventArgs e)
		{
			imageCell_Click(0);
		}

		private void imageCell2_Click(object sender, System.EventArgs e)
		{
			imageCell_Click(1);
		}

		private void imageCell3_Click(object sender, System.EventArgs e)
		{
			imageCell_Click(2);
		}

		private void imageCell4_Click(object sender, System.EventArgs e)
		{
			imageCell_Click(3);
		}

		private void imageCell5_Click(object sender, System.EventArgs e)
		{
			imageCell_Click(4);
		}

		private void imageCell6_Click(object sender, System.EventArgs e)
		{
			imageCell_Click(5);
		}

		/// <summary>
		/// Toggles between quantity 0 and 1 based on the cell's current Selected state, so a
		/// selected border with any quantity goes back to 0. SelectedProduct becomes the absolute
		/// product index, which KioskViewActivated can use to choose the page.
		/// </summary>
		private void imageCell_Click(int index)
		{
			MyController.SelectedProduct = index + currPage * numImageCells;
			if (imageCells[index].Selected)
			{
				MyController.SetProductQty(
					(currPage* numImageCells) + index, 0 );
				imageCells[index].ProductQuantity = 0;
				imageCells[index].Selected = false;
			}
			else
			{
				MyController.SetProductQty(
					(currPage* numImageCells) + index, 1 );
				imageCells[index].ProductQuantity = 1;
				imageCells[index].Selected = true;
			}

			// The base controller answers with its stored canInstall flag; subclasses can check
			// the clicked border instead.
			checkCanInstall = MyController.CheckBordersSelected();
			updateUI();
		}

		private void imageCell1_QuantityChanged(object sender, System.EventArgs e)
		{
			imageCell_QuantityChanged( 0 );
		}

		private void imageCell2_QuantityChanged(object sender, System.EventArgs e)
		{
			imageCell_QuantityChanged( 1 );
		}

		private void imageCell3_QuantityChanged(object sender, System.EventArgs e)
		{
			imageCell_QuantityChanged( 2 );
		}

		private void imageCell4_QuantityChanged(object sender, System.EventArgs e)
		{
			imageCell_QuantityChanged( 3 );
		}

		private void imageCell5_QuantityChanged(object sender, System.EventArgs e)
		{
			imageCell_QuantityChanged( 4 );
		}

		private void imageCell6_QuantityChanged(object sender, System.EventArgs e)
		{
			imageCell_QuantityChanged( 5 );
		}

		private void imageCell_QuantityChanged( int index )
		{
		}

		/// <summary>
		/// Bounds are left to the button states: Next is disabled on the last page unless
		/// pageWapping is set. The selection moves to the first product of the new page, and the
		/// cells are redrawn later by the timer.
		/// </summary>
		private void NextBtn_Click(object sender, System.EventArgs e)
		{
			currPage++;
			MyController.SelectedProduct = currPage* numImageCells;
			UpdateImageCells( 0, numImageCells-1 );
			SetNextPrevButtonStates();
			hidePleaseWait();
		}

		/// <summary>
		/// Clears every quantity, then re-runs the whole-list check and refreshes the counters. A
		/// new please-wait box is created and hidden at once.
		/// </summary>
		protected virtual void NoneOfEachBtn_Click(object sender, System.EventArgs e)
		{
			SetProductQuantity(0);
			InitPleaseWait();
			checkCanInstall = MyController.CheckBordersAll();
			hidePleaseWait();
			updateUI();
		}

		/// <summary>
		/// Same as NoneOfEachBtn_Click, with quantity 1 for every border.
		/// </summary>
		protected virtual void OneOfEachBtn_Click(object sender, System.EventArgs e)
		{
			SetProductQuantity(1);
			InitPleaseWait();
			checkCanInstall = MyController.CheckBordersAll();
			hidePleaseWait();
			updateUI();
		}
		/// <summary>
		/// Bases classes need this override to display Disk space according to current site
		/// </summary>
		protected virtual void updateDiskUsage()
		{
			// Shows the controller's percentage, clamped to usageBarMin..usageBarMax.
			updateDiskUsage(MyController.DiskSpacePercentage);
		}
		/// <summary>
		/// Update Counters
		/// </summary>
		protected virtual void updateSelectCount()
		{
			// Sum of all border quantities, not the number of selected borders.
			BorderSelectCount.Text = MyController.QuantityCount.ToString();
		}

		/// <summary>
		/// update selectCount and DiskUsage data to screen
		/// </summary>
		protected virtual void updateUI()
		{
			updateSelectCount();
			updateDiskUsage();
		}

		/// <summary>
		/// Mirror of NextBtn_Click; Previous is disabled on page 0 unless pageWapping is set.
		/// </summary>
		private void PreviousBtn_Click(object sender, System.EventArgs e)
		{
			currPage--;
			MyController.SelectedProduct = currPage*numImageCells;
			UpdateImageCells( 0, numImageCells-1 );
			SetNextPrevButtonStates();
			hidePleaseWait();
		}

		private void languageInfoBtn_Click(object sender, System.EventArgs e)
		{
			// Modal, so the screen waits until the dialog is closed.
			BorderLanguageInfoDialogueXL viewer = new BorderLanguageInfoDialogueXL();
			viewer.ShowDialog();
		}

		protected SelectBordersFormBase.IController MyController
		{
			// The as cast gives null when the controller does not implement the interface, and
			// every member access above then throws.
			get { return Controller as SelectBordersFormBase.IController; }
		}
	}
}
