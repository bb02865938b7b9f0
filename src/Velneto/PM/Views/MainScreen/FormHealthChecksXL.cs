/*
 * Runs a kiosk health-check screen that can force a one-time restart, checks devices and the
 * system, and records the results. On activation it may restart the machine once when drives C:
 * and E: report suspended and not encrypted, using a marker file to avoid a restart loop.
 * Otherwise it waits 800 ms, shows a wait dialog and asks the controller to create its device
 * helper asynchronously. The controller's device events then fill the list view, while the UI
 * thread checks for network duplicates, shows memory and per-drive sizes with encryption status,
 * and may populate the configuration module. When setup completes, the results are written to a
 * text file. Then either the continue button appears in setup mode, or settings may be reloaded
 * from the configuration module and the flow continues.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using Velneto.MITETEC.Helpers;
using Velneto.PM.AppObjects;
using Velneto.PM.CfgModHelper;
using Velneto.PM.CommonForms;
using Velneto.PM.DiskDrives;
using Velneto.PM.GUIComponents;
using Velneto.PM.SaveLoadSettings;
using Velneto.PM.Views.OnlineHelp;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Network;
using Velneto.RetailPlatform.RBMSupport;
using Microsoft.ApplicationBlocks.UIProcess;
using EPXCONFIGLib;
namespace Velneto.PM.Views.MainScreen
{
	/// Summary description for FormHealthChecksXL.
	public class FormHealthChecksXL : KioskFormBaseXL, IKioskViewTransition
	{
		private System.ComponentModel.IContainer components;
		private ImageBox sysCheckDisplay;
		private TransparentLabel sysCheckHeading;
		private TransparentLabel listViewHeading;
		private ListView listView1;
		private ColumnHeader deviceName;
		private ColumnHeader status;
		private ColumnHeader devInfo;
		private TransparentLabel colorVerifyHeading;
		private Panel panelRed;
		private Panel panelGreen;
		private Panel panelBlue;
		private TransparentLabel redLabel;
		private TransparentLabel greenLabel;
		private TransparentLabel blueLabel;
		private ImageButton continueBtn;
		/// <summary>
		/// Milliseconds the UI thread sleeps in DeviceSetupComplete before leaving outside setup
		/// mode, so the final list stays on screen briefly.
		/// </summary>
		private const int DISMISSAL_DELAY = 1000;
		private IMediaSupport _mm = MediaSupport.Instance;
		private TransparentLabel computerNameLabel;
		private TabularTransparentLabel memoryHeading;
		private TabularTransparentLabel physicalMemoryLabel;
		private TabularTransparentLabel virtualMemoryLabel;
		private TransparentLabel debugLabel;
		
		/// <summary>
		/// Three-column layout (name, total, available) that the settings constructor assigns to
		/// the memory heading, both memory rows and the disk heading; GetDiskStatus reuses the disk
		/// heading's widths and alignments for each drive row.
		/// </summary>
		protected int[] tableWidths = { 150, 150, 150 };
		protected ContentAlignment[] tableAligns = { 
																   ContentAlignment.MiddleLeft, 
																   ContentAlignment.MiddleRight, 
																   ContentAlignment.MiddleRight
														   };
		/// <summary>
		/// Blank placeholder values for the three columns until KioskViewActivated and
		/// GetMemoryStatus supply real text.
		/// </summary>
		protected string[] tableValues = { " ", " ", " "};
		private TabularTransparentLabel diskHeading;
		/// <summary>
		/// Position in _deviceDisplayList of the device being checked; UpdateDebugInfo uses it for
		/// the progress text. DeviceInitStarted can set it to -1 when a name is not in the list.
		/// </summary>
		private int _checkingIndex = 0;
		/// <summary>
		/// Created in StartBallRollingTimer and released in DisposeStartBallRollingTimer before the
		/// first handler runs, so it fires once per activation.
		/// </summary>
		private System.Timers.Timer _startBallRollingTimer;

		private ViewSettings m_viewSettings; 
		[DllImportAttribute("kernel32.dll", EntryPoint="GlobalMemoryStatusEx")]
		private static extern int GlobalMemoryStatusEx(
			[InAttribute()] 
			[Out()] 
			ref MEMORYSTATUSEX lpBuffer);

		[DllImport("kernel32.dll", EntryPoint="GetDiskFreeSpaceExA")]
		private static extern int GetDiskFreeSpaceExA(string lpDirectoryName,
			ref ulong lpFreeBytesAvailable,
			ref ulong lpTotalNumberOfBytes,
			ref ulong lpTotalNumberOfFreeBytes);

		[DllImport("kernel32.dll", EntryPoint="GetDriveType")]
		private static extern int GetDriveType(string lpRootPathName);

		const int DRIVE_FIXED = 3;

		/// <summary>
		/// Declared as double, so integer byte counts divided by these give fractional sizes.
		/// </summary>
		const double ONE_GIG = 1024 * 1024 * 1024;
		const double ONE_MEG = 1024 * 1024;
 
		const string TAB = "        ";
		/// <summary>
		/// Per-drive labels created by GetDiskStatus and added to Controls; KioskViewActivated
		/// removes them and nulls the list so a new run does not stack rows.
		/// </summary>
		protected ArrayList diskLabels;
		/// <summary>
		/// Device names in controller order, filled when the device helper is ready; a name's index
		/// becomes hidden subitem 4 of its list rows.
		/// </summary>
		List<string> _deviceDisplayList;
		/// <summary>
		/// Animates the title while crash recovery data exists; _count chooses the dot pattern and
		/// _orderRecoveryString holds the localized prefix.
		/// </summary>
		System.Windows.Forms.Timer _orderRecoveryTitleTimer;		
		int _count = 0;
		string _orderRecoveryString = "";
		SoftThinksHelper softThinksHelper;
		/// <summary>
		/// Contains a token that PathAccessor.Qualify resolves before SaveHealthCheckResults
		/// creates the file.
		/// </summary>
		private string _lastHCFileLocation = @"{system-base-root}\Temp\LastHealthCheck.txt";
		/// <summary>
		/// Accumulates "drive - status ; " entries during GetDiskStatus, then goes to the
		/// controller in one call.
		/// </summary>
		private string _hardDriveEncryptionStatus = "";
		/// <summary>
		/// True only after KioskViewActivated decides to restart; it keeps GetDiskStatus from
		/// deleting the reboot marker and is passed to ResumeEncryptionOnDrive.
		/// </summary>
		private bool _attemptingReboot = false;
		ConfigurationModuleHelper myCfgModHelper;
		SaveLoadSettingsMgr mySaveLoadMGR;
		private LoggingHelper _logger = null;
		/// <summary>
		/// Shown in GetTheBallRolling2 and closed on the first device event from the controller.
		/// </summary>
		private PleaseWaitDialogXL _waitingForDeviceHelperInitDialog;

		/// <summary>
		/// Builds the controls and helpers only; the tabular label layout and m_viewSettings stay
		/// unset on this path.
		/// </summary>
		public FormHealthChecksXL()
		{
			InitializeComponent();
			Init();
		}

		/// <summary>
		/// Runs base setup with the view settings, then gives the four fixed tabular labels the
		/// shared column layout.
		/// </summary>
		public FormHealthChecksXL(ViewSettings settings): base(settings)
		{
			InitializeComponent();
			Init();
			
			m_viewSettings = settings;
 
			memoryHeading.FieldWidths = tableWidths;
			physicalMemoryLabel.FieldWidths = tableWidths;
			virtualMemoryLabel.FieldWidths = tableWidths;
			diskHeading.FieldWidths = tableWidths;
 
			memoryHeading.FieldAlignments = tableAligns;
			physicalMemoryLabel.FieldAlignments = tableAligns;
			virtualMemoryLabel.FieldAlignments = tableAligns;
			diskHeading.FieldAlignments = tableAligns;
 
			memoryHeading.FieldValues = tableValues;
			physicalMemoryLabel.FieldValues = tableValues;
			virtualMemoryLabel.FieldValues = tableValues;
			diskHeading.FieldValues = tableValues;
		}

		/// <summary>
		/// Exceptions are caught and ignored, so a helper whose creation throws stays null, as do
		/// the helpers created after it.
		/// </summary>
		protected void Init()
		{
			try
			{
                _logger = new LoggingHelper("FormHealthChecksXL");
                _logger.LogInfo("Init");
				softThinksHelper = new SoftThinksHelper();
				myCfgModHelper = ConfigurationModuleHelper.Instance;
				mySaveLoadMGR = SaveLoadSettingsMgr.Instance;
			}
			catch(Exception)
			{}
		}

		public override ViewChange InitializeKioskFormView()
		{
			return MyController.InitializeKioskFormView();
		}

		/// <summary>
		/// Unsubscribes from the controller so its device events stop reaching a disposed form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				MyController.DeviceInitEvent -= new DeviceInitEventHandler(MyController_DeviceInitEvent);

				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.sysCheckDisplay = new ImageBox();
			this.sysCheckHeading = new TransparentLabel();
			this.listViewHeading = new TransparentLabel();
			this.listView1 = new ListView();
			this.deviceName = new System.Windows.Forms.ColumnHeader();
			this.status = new System.Windows.Forms.ColumnHeader();
			this.devInfo = new System.Windows.Forms.ColumnHeader();
			this.colorVerifyHeading = new TransparentLabel();
			this.panelRed = new System.Windows.Forms.Panel();
			this.panelGreen = new System.Windows.Forms.Panel();
			this.panelBlue = new System.Windows.Forms.Panel();
			this.redLabel = new TransparentLabel();
			this.greenLabel = new TransparentLabel();
			this.blueLabel = new TransparentLabel();
			this.continueBtn = new ImageButton();
			this.computerNameLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.memoryHeading = new Velneto.RetailPlatform.Gui.WinForm.TabularTransparentLabel();
			this.physicalMemoryLabel = new Velneto.RetailPlatform.Gui.WinForm.TabularTransparentLabel();
			this.virtualMemoryLabel = new Velneto.RetailPlatform.Gui.WinForm.TabularTransparentLabel();
			this.diskHeading = new Velneto.RetailPlatform.Gui.WinForm.TabularTransparentLabel();
			this.debugLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.SuspendLayout();
			// 
			// sysCheckDisplay
			// 
			this.sysCheckDisplay.DatabaseKey = "Setup.SysCheckTextBox";
			this.sysCheckDisplay.IdentifierForControl = "Setup.SysCheckTextBox";
			this.sysCheckDisplay.Location = new System.Drawing.Point(142, 138);
			this.sysCheckDisplay.Name = "sysCheckDisplay";
			this.sysCheckDisplay.Size = new System.Drawing.Size(916, 290);
			this.sysCheckDisplay.StaticContentControl = false;
			this.sysCheckDisplay.TabIndex = 2;
			this.sysCheckDisplay.TabStop = false;
			// 
			// sysCheckHeading
			// 
			this.sysCheckHeading.DatabaseKey = "FormHealthChecks.SysCheckLabel";
			this.sysCheckHeading.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.sysCheckHeading.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageScreen;
			this.sysCheckHeading.ForeColor = System.Drawing.Color.White;
			this.sysCheckHeading.IdentifierForControl = null;
			this.sysCheckHeading.Location = new System.Drawing.Point(159, 152);
			this.sysCheckHeading.Name = "sysCheckHeading";
			this.sysCheckHeading.Size = new System.Drawing.Size(427, 25);
			this.sysCheckHeading.StaticContentControl = true;
			this.sysCheckHeading.TabIndex = 3;
			this.sysCheckHeading.Text = "label";
			this.sysCheckHeading.TextAlignLocked = false;
			this.sysCheckHeading.TextColorKey = "FormHealthChecks.SysCheckText";
			this.sysCheckHeading.TextDatabaseKey = "FormHealthChecks.SysCheckLabel";
			this.sysCheckHeading.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageScreen;
			this.sysCheckHeading.TextMargin = 0;
			this.sysCheckHeading.TextOpacity = ((Byte)(255));
			this.sysCheckHeading.TextTrimming = System.Drawing.StringTrimming.Word;
			this.sysCheckHeading.TextUseParentText = true;
			this.sysCheckHeading.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// listViewHeading
			// 
			this.listViewHeading.DatabaseKey = "FormHealthChecks.DevCheckLabel";
			this.listViewHeading.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.listViewHeading.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageScreen;
			this.listViewHeading.ForeColor = System.Drawing.Color.Black;
			this.listViewHeading.IdentifierForControl = null;
			this.listViewHeading.Location = new System.Drawing.Point(159, 433);
			this.listViewHeading.Name = "listViewHeading";
			this.listViewHeading.Size = new System.Drawing.Size(625, 26);
			this.listViewHeading.StaticContentControl = true;
			this.listViewHeading.TabIndex = 4;
			this.listViewHeading.Text = "label";
			this.listViewHeading.TextAlignLocked = false;
			this.listViewHeading.TextColorKey = null;
			this.listViewHeading.TextDatabaseKey = "FormHealthChecks.DevCheckLabel";
			this.listViewHeading.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageScreen;
			this.listViewHeading.TextMargin = 0;
			this.listViewHeading.TextOpacity = ((Byte)(255));
			this.listViewHeading.TextTrimming = System.Drawing.StringTrimming.Word;
			this.listViewHeading.TextUseParentText = true;
			this.listViewHeading.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// listView1
			// 
			this.listView1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.deviceName,
																						this.status,
																						this.devInfo});
			this.listView1.ForeColor = System.Drawing.Color.White;
			this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView1.Location = new System.Drawing.Point(138, 462);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(1210, 562);
			this.listView1.TabIndex = 5;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// deviceName
			// 
			this.deviceName.Text = "";
			this.deviceName.Width = 296;
			// 
			// status
			// 
			this.status.Text = "";
			this.status.Width = 162;
			// 
			// devInfo
			// 
			this.devInfo.Text = "";
			this.devInfo.Width = 396;
			// 
			// colorVerifyHeading
			// 
			this.colorVerifyHeading.DatabaseKey = "FormHealthChecks.ColorVerifyLabel";
			this.colorVerifyHeading.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.colorVerifyHeading.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PopupScreen;
			this.colorVerifyHeading.ForeColor = System.Drawing.Color.Black;
			this.colorVerifyHeading.IdentifierForControl = null;
			this.colorVerifyHeading.Location = new System.Drawing.Point(1189, 152);
			this.colorVerifyHeading.Name = "colorVerifyHeading";
			this.colorVerifyHeading.Size = new System.Drawing.Size(207, 31);
			this.colorVerifyHeading.StaticContentControl = true;
			this.colorVerifyHeading.TabIndex = 6;
			this.colorVerifyHeading.Text = "label";
			this.colorVerifyHeading.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.colorVerifyHeading.TextAlignLocked = false;
			this.colorVerifyHeading.TextColorKey = null;
			this.colorVerifyHeading.TextDatabaseKey = "FormHealthChecks.ColorVerifyLabel";
			this.colorVerifyHeading.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PopupScreen;
			this.colorVerifyHeading.TextMargin = 0;
			this.colorVerifyHeading.TextOpacity = ((Byte)(255));
			this.colorVerifyHeading.TextTrimming = System.Drawing.StringTrimming.Word;
			this.colorVerifyHeading.TextUseParentText = true;
			this.colorVerifyHeading.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// panelRed
			// 
			this.panelRed.BackColor = System.Drawing.Color.Red;
			this.panelRed.ForeColor = System.Drawing.Color.Red;
			this.panelRed.Location = new System.Drawing.Point(1189, 196);
			this.panelRed.Name = "panelRed";
			this.panelRed.Size = new System.Drawing.Size(75, 72);
			this.panelRed.TabIndex = 7;
			this.panelRed.Click += new System.EventHandler(redClick);
			// 
			// panelGreen
			// 
			this.panelGreen.BackColor = System.Drawing.Color.Green;
			this.panelGreen.Enabled = false;
			this.panelGreen.ForeColor = System.Drawing.Color.Green;
			this.panelGreen.Location = new System.Drawing.Point(1189, 268);
			this.panelGreen.Name = "panelGreen";
			this.panelGreen.Size = new System.Drawing.Size(75, 72);
			this.panelGreen.TabIndex = 8;
			this.panelGreen.Click += new System.EventHandler(greenClick);
			// 
			// panelBlue
			// 
			this.panelBlue.BackColor = System.Drawing.Color.Blue;
			this.panelBlue.Enabled = false;
			this.panelBlue.ForeColor = System.Drawing.Color.Blue;
			this.panelBlue.Location = new System.Drawing.Point(1189, 340);
			this.panelBlue.Name = "panelBlue";
			this.panelBlue.Size = new System.Drawing.Size(75, 72);
			this.panelBlue.TabIndex = 9;
			// 
			// redLabel
			// 
			this.redLabel.DatabaseKey = "Common.Red";
			this.redLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.redLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PopupScreen;
			this.redLabel.ForeColor = System.Drawing.Color.Black;
			this.redLabel.IdentifierForControl = null;
			this.redLabel.Location = new System.Drawing.Point(1270, 208);
			this.redLabel.Name = "redLabel";
			this.redLabel.Size = new System.Drawing.Size(126, 47);
			this.redLabel.StaticContentControl = true;
			this.redLabel.TabIndex = 10;
			this.redLabel.Text = "label";
			this.redLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.redLabel.TextAlignLocked = false;
			this.redLabel.TextColorKey = null;
			this.redLabel.TextDatabaseKey = "Common.Red";
			this.redLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PopupScreen;
			this.redLabel.TextMargin = 0;
			this.redLabel.TextOpacity = ((Byte)(255));
			this.redLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.redLabel.TextUseParentText = true;
			this.redLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// greenLabel
			// 
			this.greenLabel.DatabaseKey = "Common.Green";
			this.greenLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.greenLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PopupScreen;
			this.greenLabel.ForeColor = System.Drawing.Color.Black;
			this.greenLabel.IdentifierForControl = null;
			this.greenLabel.Location = new System.Drawing.Point(1270, 280);
			this.greenLabel.Name = "greenLabel";
			this.greenLabel.Size = new System.Drawing.Size(126, 47);
			this.greenLabel.StaticContentControl = true;
			this.greenLabel.TabIndex = 11;
			this.greenLabel.Text = "label";
			this.greenLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.greenLabel.TextAlignLocked = false;
			this.greenLabel.TextColorKey = null;
			this.greenLabel.TextDatabaseKey = "Common.Green";
			this.greenLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PopupScreen;
			this.greenLabel.TextMargin = 0;
			this.greenLabel.TextOpacity = ((Byte)(255));
			this.greenLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.greenLabel.TextUseParentText = true;
			this.greenLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// blueLabel
			// 
			this.blueLabel.DatabaseKey = "Common.Blue";
			this.blueLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
			this.blueLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PopupScreen;
			this.blueLabel.ForeColor = System.Drawing.Color.Black;
			this.blueLabel.IdentifierForControl = null;
			this.blueLabel.Location = new System.Drawing.Point(1270, 355);
			this.blueLabel.Name = "blueLabel";
			this.blueLabel.Size = new System.Drawing.Size(126, 47);
			this.blueLabel.StaticContentControl = true;
			this.blueLabel.TabIndex = 12;
			this.blueLabel.Text = "label";
			this.blueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.blueLabel.TextAlignLocked = false;
			this.blueLabel.TextColorKey = null;
			this.blueLabel.TextDatabaseKey = "Common.Blue";
			this.blueLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PopupScreen;
			this.blueLabel.TextMargin = 0;
			this.blueLabel.TextOpacity = ((Byte)(255));
			this.blueLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.blueLabel.TextUseParentText = true;
			this.blueLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// continueBtn
			// 
			this.continueBtn.DatabaseKey = "Navigate.Action.Done";
			this.continueBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FirstScreen;
			this.continueBtn.Hilighted = false;
			this.continueBtn.IdentifierForControl = null;
			this.continueBtn.Location = new System.Drawing.Point(1698, 98);
			this.continueBtn.Name = "continueBtn";
			this.continueBtn.SecureLogging = false;
			this.continueBtn.Size = new System.Drawing.Size(222, 62);
			this.continueBtn.StaticContentControl = true;
			this.continueBtn.TabIndex = 25;
			this.continueBtn.Text = null;
			this.continueBtn.TextAlignLocked = false;
			this.continueBtn.TextColorKey = "ActionButton.Foreground";
			this.continueBtn.TextDatabaseKey = "Common.Continue";
			this.continueBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FirstScreen;
			this.continueBtn.TextMargin = 0;
			this.continueBtn.TextOpacity = ((Byte)(255));
			this.continueBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.continueBtn.TextUseParentText = false;
			this.continueBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.continueBtn.Click += new System.EventHandler(this.continueBtn_Click);
			// 
			// computerNameLabel
			// 
			this.computerNameLabel.DatabaseKey = "";
			this.computerNameLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.computerNameLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageScreen;
			this.computerNameLabel.ForeColor = System.Drawing.Color.White;
			this.computerNameLabel.IdentifierForControl = null;
			this.computerNameLabel.Location = new System.Drawing.Point(635, 152);
			this.computerNameLabel.Name = "computerNameLabel";
			this.computerNameLabel.Size = new System.Drawing.Size(411, 25);
			this.computerNameLabel.StaticContentControl = true;
			this.computerNameLabel.TabIndex = 27;
			this.computerNameLabel.Text = "label";
			this.computerNameLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.computerNameLabel.TextAlignLocked = true;
			this.computerNameLabel.TextColorKey = "FormHealthChecks.SysCheckText";
			this.computerNameLabel.TextDatabaseKey = "";
			this.computerNameLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MessageScreen;
			this.computerNameLabel.TextMargin = 0;
			this.computerNameLabel.TextOpacity = ((Byte)(255));
			this.computerNameLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.computerNameLabel.TextUseParentText = true;
			this.computerNameLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// memoryHeading
			// 
			this.memoryHeading.AllowTextWrap = true;
			this.memoryHeading.BackgroundBitmapKey = null;
			this.memoryHeading.DatabaseKey = null;
			this.memoryHeading.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Underline);
			this.memoryHeading.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Verify3Screen;
			this.memoryHeading.ForeColor = System.Drawing.Color.White;
			this.memoryHeading.HighlightColorKey = "TabularTransparentLabel.Hilight";
			this.memoryHeading.Highlighted = false;
			this.memoryHeading.IdentifierForControl = null;
			this.memoryHeading.Location = new System.Drawing.Point(159, 185);
			this.memoryHeading.Name = "memoryHeading";
			this.memoryHeading.Size = new System.Drawing.Size(847, 27);
			this.memoryHeading.StaticContentControl = true;
			this.memoryHeading.TabIndex = 28;
			this.memoryHeading.Text = "memory heading";
			this.memoryHeading.TextAlignLocked = false;
			this.memoryHeading.TextColorKey = "FormHealthChecks.SysCheckText";
			this.memoryHeading.TextDatabaseKey = null;
			this.memoryHeading.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Verify3Screen;
			this.memoryHeading.TextMargin = 0;
			this.memoryHeading.TextOpacity = ((Byte)(255));
			this.memoryHeading.TextTrimming = System.Drawing.StringTrimming.Word;
			this.memoryHeading.TextUseParentText = true;
			this.memoryHeading.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// physicalMemoryLabel
			// 
			this.physicalMemoryLabel.AllowTextWrap = true;
			this.physicalMemoryLabel.BackgroundBitmapKey = null;
			this.physicalMemoryLabel.DatabaseKey = null;
			this.physicalMemoryLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.physicalMemoryLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Verify3Screen;
			this.physicalMemoryLabel.ForeColor = System.Drawing.Color.White;
			this.physicalMemoryLabel.HighlightColorKey = "TabularTransparentLabel.Hilight";
			this.physicalMemoryLabel.Highlighted = false;
			this.physicalMemoryLabel.IdentifierForControl = null;
			this.physicalMemoryLabel.Location = new System.Drawing.Point(159, 212);
			this.physicalMemoryLabel.Name = "physicalMemoryLabel";
			this.physicalMemoryLabel.Size = new System.Drawing.Size(847, 20);
			this.physicalMemoryLabel.StaticContentControl = true;
			this.physicalMemoryLabel.TabIndex = 29;
			this.physicalMemoryLabel.Text = " physical memory";
			this.physicalMemoryLabel.TextAlignLocked = false;
			this.physicalMemoryLabel.TextColorKey = "FormHealthChecks.SysCheckText";
			this.physicalMemoryLabel.TextDatabaseKey = null;
			this.physicalMemoryLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Verify3Screen;
			this.physicalMemoryLabel.TextMargin = 0;
			this.physicalMemoryLabel.TextOpacity = ((Byte)(255));
			this.physicalMemoryLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.physicalMemoryLabel.TextUseParentText = true;
			this.physicalMemoryLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// virtualMemoryLabel
			// 
			this.virtualMemoryLabel.AllowTextWrap = true;
			this.virtualMemoryLabel.BackgroundBitmapKey = null;
			this.virtualMemoryLabel.DatabaseKey = null;
			this.virtualMemoryLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.virtualMemoryLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Verify3Screen;
			this.virtualMemoryLabel.ForeColor = System.Drawing.Color.White;
			this.virtualMemoryLabel.HighlightColorKey = "TabularTransparentLabel.Hilight";
			this.virtualMemoryLabel.Highlighted = false;
			this.virtualMemoryLabel.IdentifierForControl = null;
			this.virtualMemoryLabel.Location = new System.Drawing.Point(159, 235);
			this.virtualMemoryLabel.Name = "virtualMemoryLabel";
			this.virtualMemoryLabel.Size = new System.Drawing.Size(847, 20);
			this.virtualMemoryLabel.StaticContentControl = true;
			this.virtualMemoryLabel.TabIndex = 30;
			this.virtualMemoryLabel.Text = " virtual memory";
			this.virtualMemoryLabel.TextAlignLocked = false;
			this.virtualMemoryLabel.TextColorKey = "FormHealthChecks.SysCheckText";
			this.virtualMemoryLabel.TextDatabaseKey = null;
			this.virtualMemoryLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Verify3Screen;
			this.virtualMemoryLabel.TextMargin = 0;
			this.virtualMemoryLabel.TextOpacity = ((Byte)(255));
			this.virtualMemoryLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.virtualMemoryLabel.TextUseParentText = true;
			this.virtualMemoryLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// diskHeading
			// 
			this.diskHeading.AllowTextWrap = true;
			this.diskHeading.BackgroundBitmapKey = null;
			this.diskHeading.DatabaseKey = null;
			this.diskHeading.Font = new System.Drawing.Font("Arial", 10F);
			this.diskHeading.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Verify3Screen;
			this.diskHeading.ForeColor = System.Drawing.Color.White;
			this.diskHeading.HighlightColorKey = "TabularTransparentLabel.Hilight";
			this.diskHeading.Highlighted = false;
			this.diskHeading.IdentifierForControl = null;
			this.diskHeading.Location = new System.Drawing.Point(159, 259);
			this.diskHeading.Name = "diskHeading";
			this.diskHeading.Size = new System.Drawing.Size(847, 20);
			this.diskHeading.StaticContentControl = true;
			this.diskHeading.TabIndex = 31;
			this.diskHeading.Text = " disk heading";
			this.diskHeading.TextAlignLocked = false;
			this.diskHeading.TextColorKey = "FormHealthChecks.SysCheckText";
			this.diskHeading.TextDatabaseKey = null;
			this.diskHeading.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Verify3Screen;
			this.diskHeading.TextMargin = 0;
			this.diskHeading.TextOpacity = ((Byte)(255));
			this.diskHeading.TextTrimming = System.Drawing.StringTrimming.Word;
			this.diskHeading.TextUseParentText = true;
			this.diskHeading.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// debugLabel
			// 
			this.debugLabel.DatabaseKey = null;
			this.debugLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.debugLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Verify3Screen;
			this.debugLabel.ForeColor = System.Drawing.Color.White;
			this.debugLabel.IdentifierForControl = null;
			this.debugLabel.Location = new System.Drawing.Point(1487, 235);
			this.debugLabel.Name = "debugLabel";
			this.debugLabel.Size = new System.Drawing.Size(421, 822);
			this.debugLabel.StaticContentControl = true;
			this.debugLabel.TabIndex = 32;
			this.debugLabel.Text = "transparentLabel1";
			this.debugLabel.TextAlignLocked = false;
			this.debugLabel.TextColorKey = null;
			this.debugLabel.TextDatabaseKey = null;
			this.debugLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Verify3Screen;
			this.debugLabel.TextMargin = 0;
			this.debugLabel.TextOpacity = ((Byte)(255));
			this.debugLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.debugLabel.TextUseParentText = true;
			this.debugLabel.Trimming = System.Drawing.StringTrimming.Word;
			this.debugLabel.Visible = false;
			// 
			// FormHealthChecksXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.debugLabel);
			this.Controls.Add(this.continueBtn);
			this.Controls.Add(this.diskHeading);
			this.Controls.Add(this.physicalMemoryLabel);
			this.Controls.Add(this.memoryHeading);
			this.Controls.Add(this.sysCheckHeading);
			this.Controls.Add(this.virtualMemoryLabel);
			this.Controls.Add(this.computerNameLabel);
			this.Controls.Add(this.colorVerifyHeading);
			this.Controls.Add(this.blueLabel);
			this.Controls.Add(this.greenLabel);
			this.Controls.Add(this.redLabel);
			this.Controls.Add(this.panelBlue);
			this.Controls.Add(this.panelGreen);
			this.Controls.Add(this.panelRed);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.listViewHeading);
			this.Controls.Add(this.sysCheckDisplay);
			this.Name = "FormHealthChecksXL";
			this.ScreenTitleTextKey = "FormHealthChecksXL.ScreenTitle";
			this.Text = "FormHealthChecks";
			this.Controls.SetChildIndex(this.sysCheckDisplay, 0);
			this.Controls.SetChildIndex(this.listViewHeading, 0);
			this.Controls.SetChildIndex(this.listView1, 0);
			this.Controls.SetChildIndex(this.panelRed, 0);
			this.Controls.SetChildIndex(this.panelGreen, 0);
			this.Controls.SetChildIndex(this.panelBlue, 0);
			this.Controls.SetChildIndex(this.redLabel, 0);
			this.Controls.SetChildIndex(this.greenLabel, 0);
			this.Controls.SetChildIndex(this.blueLabel, 0);
			this.Controls.SetChildIndex(this.colorVerifyHeading, 0);
			this.Controls.SetChildIndex(this.computerNameLabel, 0);
			this.Controls.SetChildIndex(this.virtualMemoryLabel, 0);
			this.Controls.SetChildIndex(this.sysCheckHeading, 0);
			this.Controls.SetChildIndex(this.memoryHeading, 0);
			this.Controls.SetChildIndex(this.physicalMemoryLabel, 0);
			this.Controls.SetChildIndex(this.diskHeading, 0);
			this.Controls.SetChildIndex(this.continueBtn, 0);
			this.Controls.SetChildIndex(this.debugLabel, 0);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The base Controller cast to this screen's controller; the result is null if the
		/// controller is of another type.
		/// </summary>
		private FormHealthChecksController MyController
		{
			get
			{
				return this.Controller as FormHealthChecksController;
			}
		}

		/// <summary>
		/// Entry point each time the view is shown; it either restarts the machine or resets the
		/// screen and schedules the checks.
		/// </summary>
		public void KioskViewActivated()
		{
            _logger.LogInfo("KioskViewActivated - entering");
			_attemptingReboot = false;

			// The restart happens only when both C: and E: are suspended and not encrypted and the
			// marker file is absent; the marker limits this to one restart until GetDiskStatus
			// deletes it on a normal run.
			if (softThinksHelper.isDriveSuspended("C:") && !softThinksHelper.isDriveEncrypted("C:") &&
				softThinksHelper.isDriveSuspended("E:") && !softThinksHelper.isDriveEncrypted("E:") &&
				!System.IO.File.Exists(@"D:\OEMDrivers\mfg\BL\HealthCheckesRebooted.txt"))
			{
				// With no removable media, a single prompt auto-dismisses after 30 seconds;
				// otherwise the untimed prompt repeats until all such media is gone.
				if(!HasRemovableMedia())
				{
					RemoveMediaForRebootDialogWithTimout();
				}
				else
				{
					while(HasRemovableMedia())
					{
						RemoveMediaForRebootDialog();
					}
				}

				// The marker is written before Restart so the next activation skips this branch.
				System.IO.File.Create(@"D:\OEMDrivers\mfg\BL\HealthCheckesRebooted.txt");
				_attemptingReboot = true;
				ShutdownHelper.Restart();
			}

			_hardDriveEncryptionStatus = "";

			debugLabel.Visible = false;
			listView1.Items.Clear();
			// Rows built later carry the device name and display-list index as subitems 3 and 4,
			// which the three columns do not show.
			listView1.ListViewItemSorter = new ListViewDeviceComparer();
			MyController.vs = m_viewSettings;
			deviceName.Text = _mm.GetTextString("FormHealthChecks.DeviceColumnLabel");
			status.Text = _mm.GetTextString("FormHealthChecks.StatusColumnLabel");
			devInfo.Text = _mm.GetTextString("FormHealthChecks.InfoColumnLabel");
			this.listView1.Font=MediaSupport.Instance.GetFontForCategory(TextCategory.Verify3Screen);

			// GetDiskStatus creates new drive labels on every run, so the previous run's labels
			// are removed first.
			if(diskLabels != null)
			{
				for(int i = 0; i < diskLabels.Count; i++)
				{
					this.Controls.Remove((TransparentLabel)(diskLabels[i]));
				}
				diskLabels = null;
			}

			sysCheckDisplay.Update();
			computerNameLabel.Text = " ";
			computerNameLabel.Update();
			memoryHeading.FieldValues = new string[] {
																  _mm.GetTextString("FormHealthChecks.Memory"), 
																  _mm.GetTextString("FormHealthChecks.Total"),
																  _mm.GetTextString("FormHealthChecks.Available")
														  };
			diskHeading.FieldValues = new string[] {
															_mm.GetTextString("FormHealthChecks.Drive"),
															_mm.GetTextString("FormHealthChecks.Capacity"), 
															_mm.GetTextString("FormHealthChecks.Available")
													};
			// Hidden until DeviceSetupComplete, which shows it only in setup mode.
			continueBtn.Visible = false;
			// The work starts on a timer thread after 800 ms; KioskViewActivated returns without
			// waiting for it.
			StartBallRollingTimer();
            _logger.LogInfo("KioskViewActivated - leaving");
		}

		/// <summary>
		/// System.Timers.Timer raises Elapsed on a thread-pool thread, which is why
		/// GetTheBallRolling marshals to the UI thread.
		/// </summary>
		protected void StartBallRollingTimer()
		{
            _logger.LogInfo("StartBallRollingTimer");
			_startBallRollingTimer = new System.Timers.Timer();
			_startBallRollingTimer.Elapsed += new ElapsedEventHandler(GetTheBallRolling);
			_startBallRollingTimer.Interval = 800;
			_startBallRollingTimer.Start();
		}

		private void DisposeStartBallRollingTimer()
		{
			if (_startBallRollingTimer != null)
			{
				_startBallRollingTimer.Elapsed -= new ElapsedEventHandler(GetTheBallRolling);
				_startBallRollingTimer.Stop();
				_startBallRollingTimer.Dispose();
				_startBallRollingTimer = null;
                _logger.LogInfo("DisposeStartBallRollingTimer");
			}
		}

		/// <summary>
		/// Appends the localized recovery text to _orderRecoveryString and starts a 750 ms UI timer
		/// that animates dots after it.
		/// </summary>
		private void ShowOrderRecoveryTitle()
		{
			//add recovery string to title
			_orderRecoveryString += Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormStartupServicesXL.OrderRecovery");
			_orderRecoveryTitleTimer = new System.Windows.Forms.Timer();
			_orderRecoveryTitleTimer.Tick += new EventHandler(OrderRecoveryTimer_Tick);
			_orderRecoveryTitleTimer.Interval = 750; 
			_orderRecoveryTitleTimer.Start();
		}

		/// <summary>
		/// Runs on the UI thread and cycles through four title suffixes by _count modulo 4; for
		/// example, _count 5 gives 1, which is one dot and two spaces. Each suffix ends in a
		/// non-breaking space, and ConfigureContainerGuiElements is called after each change.
		/// </summary>
		private void OrderRecoveryTimer_Tick(object o, EventArgs args)
		{
			switch (_count%4)
			{
				case 0: 
					this.ScreenTitleTextKey = _orderRecoveryString + "   " + "\u00A0";
					break;
				case 1:
					this.ScreenTitleTextKey = _orderRecoveryString + ".  " + "\u00A0";
					break;
				case 2:
					this.ScreenTitleTextKey = _orderRecoveryString + ".. " + "\u00A0";
					break;
				case 3:
					this.ScreenTitleTextKey = _orderRecoveryString + "..." + "\u00A0";
					break;
				default:
					break;
			}
			_count++;
			ConfigureContainerGuiElements();
		}

		/// <summary>
		/// Unhooks, stops and disposes the title timer; a null check makes repeated calls harmless.
		/// </summary>
		private void CleanUpOrderRecoveryTimer()
		{
			if ( _orderRecoveryTitleTimer != null )
			{
				_orderRecoveryTitleTimer.Tick -= new EventHandler(OrderRecoveryTimer_Tick);
				_orderRecoveryTitleTimer.Stop();
				_orderRecoveryTitleTimer.Dispose();
				_orderRecoveryTitleTimer = null;
			}
		}

		#region Guidance button management
		/// <summary>
		/// This screen hides the previous, start-over and cart navigation buttons.
		/// </summary>
		public override bool PreviousVisible
		{ get { return false; } }

		public override bool StartOverVisible
		{ get { return false; } }

		public override bool CartVisible
		{ get { return false; } }
		#endregion

		#region Device initialization code

		/// <summary>
		/// Disposes the one-shot timer first so Elapsed cannot fire again, then runs
		/// GetTheBallRolling2 on the UI thread, posting it when called from the timer thread.
		/// </summary>
		private void GetTheBallRolling(object o, EventArgs args)
		{
			DisposeStartBallRollingTimer();
            _logger.LogInfo("GetTheBallRolling");

			if (this.InvokeRequired)
			{
				this.BeginInvoke(new EventHandler(GetTheBallRolling2), new object[] {o, args} );
			}
			else
			{
				GetTheBallRolling2(o, args);
			}
		}
		
		/// <summary>
		/// Starts the asynchronous device checks, then runs the network, memory and disk checks
		/// synchronously on the UI thread while device events arrive.
		/// </summary>
		private void GetTheBallRolling2(object o, EventArgs args)
		{
            _logger.LogInfo("GetTheBallRolling2");
			if (CrashCheckpointSupport.Instance.CreateCrashCheckpointsEnabled &&
				CrashCheckpointSupport.Instance.CrashRecoveryDataExists)
			{
				ShowOrderRecoveryTitle();
			}

			bool cfgModuleExists = false;
			// The wait dialog stays up until MyController_DeviceInitEvent closes it on the first
			// device event.
			_waitingForDeviceHelperInitDialog = new PleaseWaitDialogXL();
			_waitingForDeviceHelperInitDialog.SetLabelFontCategory(TextCategory.PopupScreen);
			_waitingForDeviceHelperInitDialog.SetLabelText("FormHealthChecks.Message");
			_waitingForDeviceHelperInitDialog.Show(this);
			MyController.CreateDeviceHelperAsync(
				delegate
				{
					// Runs when the device helper has been created. The display list is captured
					// before BeginHealthChecks so index lookups work for every event.
					_deviceDisplayList = new List<string>(MyController.GetOrderedDeviceDisplayList());
					// Removing before adding leaves exactly one subscription, even when earlier
					// activations subscribed already.
					MyController.DeviceInitEvent -= new DeviceInitEventHandler(MyController_DeviceInitEvent);
					MyController.DeviceInitEvent += new DeviceInitEventHandler(MyController_DeviceInitEvent);
					MyController.BeginHealthChecks();
				}
			);

			sysCheckDisplay.Update();
			sysCheckHeading.Update();
			computerNameLabel.Text = MyController.ComputerName;
			computerNameLabel.Update();
			memoryHeading.Update();
			diskHeading.Update();
			GetNetworkStatus();
			GetMemoryStatus();
			// cfgModuleExists becomes true only on the ZALSALIO image when a drive entry contains
			// the configuration module's volume label.
			GetDiskStatus(out cfgModuleExists);

			if (cfgModuleExists)
			{
				PopulateConfigurationModule();
			}
		}

		/// <summary>
		/// Fills the configuration module only the first time, detected as an existing drive root
		/// with no subdirectories; a module that already has folders is left alone.
		/// </summary>
		private void PopulateConfigurationModule()
		{
			if(Directory.Exists(myCfgModHelper.DriveLetter))
			{
				if(Directory.GetDirectories(myCfgModHelper.DriveLetter).Length == 0)
				{
					//populate the configuration module for the first time
					string safePath = PathAccessor.Qualify(@"{SafeLocation}\SettingsManifest\VerifiableSettings\");
					//copy files from cfg module to safelocation
					myCfgModHelper.SaveFilesToCfgModule(safePath);

					//copy the SWManifest.ini file to cfg module
					myCfgModHelper.CopySWManifestToCfgMod();
				}
			}
		}

		/// <summary>
		/// May run on a worker thread. Every event closes the wait dialog, and each handled type is
		/// posted to the UI thread; other event types are ignored.
		/// </summary>
		private void MyController_DeviceInitEvent(object sender, DeviceInitEventArgs e)
		{
			CloseDeviceHelperInitDialog();
			switch (e.EventType)
			{
				case DeviceInitEventArgs.DeviceInitEventType.InputDeviceSetupStarted:
					if (this.InvokeRequired)
					{
						InputDeviceSetupStartedDelegate callDeviceInitProcessStarted = new InputDeviceSetupStartedDelegate(DeviceInitProcessStarted);
						this.BeginInvoke(callDeviceInitProcessStarted);
					}
					else
					{
						DeviceInitProcessStarted();
					}
					break;
				case DeviceInitEventArgs.DeviceInitEventType.InputDeviceInitDone:
					if (this.InvokeRequired)
					{
						InputDeviceInitDoneDelegate callDeviceInitDone = new InputDeviceInitDoneDelegate(DeviceInitDone);
						this.BeginInvoke( callDeviceInitDone, new object[] {e.DeviceNameText, e.DeviceInitStatus, e.ErrorCode, e.ShowDevice, e.ShowHelp} );
					}
					else
					{
						DeviceInitDone(e.DeviceNameText, e.DeviceInitStatus, e.ErrorCode, e.ShowDevice, e.ShowHelp);
					}
					break;
				case DeviceInitEventArgs.DeviceInitEventType.InputDeviceSetupComplete:
					if (this.InvokeRequired)
					{
						InputDeviceSetupCompleteDelegate callDeviceSetupComplete = new InputDeviceSetupCompleteDelegate(DeviceSetupComplete);
						this.BeginInvoke( callDeviceSetupComplete );
					}						
					else
					{
						DeviceSetupComplete();
					}
					break;
			}
		}

		/// <summary>
		/// Adds the "Checking" row with "CHECKING" and 99999 in the hidden subitems where real rows
		/// keep the device name and index. DeviceSetupComplete later removes the last row,
		/// expecting it to be this one.
		/// </summary>
		private void DeviceInitProcessStarted()
		{
			ListViewItem item = new ListViewItem(new string[] { _mm.GetTextString("Common.Checking"), "", "", "CHECKING", "99999" });

			listView1.BeginUpdate();
			listView1.Items.Add(item);
			listView1.EndUpdate();
			listView1.EnsureVisible(listView1.Items.Count - 1);
			listView1.Refresh();
            _checkingIndex = 0;
            UpdateDebugInfo();
		}

		/// <summary>
		/// Re-posts itself when called off the UI thread; the null check makes later calls no-ops
		/// once the dialog is gone.
		/// </summary>
		private void CloseDeviceHelperInitDialog()
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new MethodInvoker(CloseDeviceHelperInitDialog));
				return;
			}
			if (this._waitingForDeviceHelperInitDialog != null)
			{
				this._waitingForDeviceHelperInitDialog.Close();
				this._waitingForDeviceHelperInitDialog.Dispose();
				this._waitingForDeviceHelperInitDialog = null;
			}
		}

		/// <summary>
		/// Adds a "Checking" row for one device and points _checkingIndex at it; IndexOf returns -1
		/// for a name not in _deviceDisplayList.
		/// </summary>
		private void DeviceInitStarted(string deviceName, string deviceStatus)
		{
			string[] row = new string[5]; 
			row[0] = _mm.GetTextString(deviceName); 
			row[1] = _mm.GetTextString("Common.Checking");  
			row[2] = ""; 
			row[3] = deviceName;
            _checkingIndex = _deviceDisplayList.IndexOf(deviceName);
			row[4] = _checkingIndex.ToString();
			ListViewItem item = new ListViewItem(row);
			listView1.BeginUpdate();
			listView1.Items.Add(item);
			listView1.EndUpdate();
			listView1.EnsureVisible(listView1.Items.Count - 1);
			listView1.Refresh();
            UpdateDebugInfo();
		}

		/// <summary>
		/// Adds a result row only when showDevice is true, with any extra device-data lines placed
		/// directly below it, then shows a modal help dialog when showHelp is set.
		/// </summary>
		private void DeviceInitDone(string deviceName, string deviceStatus, int errorCode, bool showDevice, bool showHelp)
		{
			if (showDevice == true)
			{
				string[] row = new string[5];
				row[0] = _mm.GetTextString(deviceName);
				row[1] = _mm.GetTextString(deviceStatus);
				row[2] = "";
				row[3] = deviceName;
                int index = _deviceDisplayList.IndexOf(deviceName);
				row[4] = index.ToString();

				ListViewItem item = new ListViewItem(row);
				listView1.BeginUpdate();
				listView1.Items.Add(item);
				listView1.EndUpdate();
				listView1.EnsureVisible(listView1.Items.Count - 1);
				listView1.Refresh();

				try
				{
					string[] deviceInfo = this.MyController.GetDeviceData(deviceName);

					// Example: with three data strings and the device row at index 5, the first
					// string fills column 2 of row 5 and the others become rows 6 and 7, each
					// repeating the device name and index.
					if ((deviceInfo != null) && (deviceInfo.Length > 0))
					{
						// Add first row to the existing row
						item.SubItems[2].Text = _mm.GetTextString(deviceInfo[0]);

						// Add rest of the rows
						for (int i = 1; i < deviceInfo.Length; i++)
						{
							string[] devInfo = new string[] { 
																" ", 
																" ",
																_mm.GetTextString(deviceInfo[i]), 
																deviceName,
																item.SubItems[4].Text};
							listView1.BeginUpdate();

							listView1.Items.Insert(item.Index + i, new ListViewItem(devInfo));							
							listView1.EndUpdate();
							listView1.EnsureVisible(listView1.Items.Count - 1);
							listView1.Refresh();

						}
					}
				}
				catch (Exception e)
				{
					MyController.LogMsg("Form: Problem with deviceInfo: " + e.ToString());
				}
                // Counts this device as completed. For example, index 2 shows "3/N" and names the
                // device at position 3; a name missing from the list gives -1, then 0.
                _checkingIndex = index + 1;
                UpdateDebugInfo();
			}

			if (showHelp)
			{
				string helpTableName = this.MyController.GetHelpTableName(deviceName);
				if ((helpTableName != null) && (helpTableName.Length > 0))
				{
					PopUpHelpXL helpDialog = new PopUpHelpXL(helpTableName,
						errorCode,
						new string[] { _mm.GetTextString(deviceName) });

					helpDialog.ShowDialog( this );
					helpDialog.Dispose();
				}
				// Reset even when no help table is found, so the controller is not left in the
				// help state.
				this.MyController.ShowingHelp = false;
			}
			Invalidate(true);
			Update();
		}

		/// <summary>
		/// Runs once after the last device event: it stops the title animation, unsubscribes, drops
		/// the placeholder, saves the list and then waits in setup mode or continues.
		/// </summary>
		private void DeviceSetupComplete()
		{
			CleanUpOrderRecoveryTimer();
			MyController.DeviceInitEvent -= new DeviceInitEventHandler(MyController_DeviceInitEvent);

			// Remove empty the dummy "Checking..." entry
			listView1.BeginUpdate();
			// Removes the last row, which is taken to be the placeholder from
			// DeviceInitProcessStarted.
			listView1.Items.RemoveAt(listView1.Items.Count - 1);
			listView1.EndUpdate();
			listView1.Refresh();
	
			// Save Health Check results
			SaveHealthCheckResults(listView1);

			// If not Setup mode, return to previous screen
			if (MyController.IsSetupMode())
			{
				continueBtn.Visible = true;
				continueBtn.Enabled = true;
			}
			else
			{
				// Display results briefly
				System.Threading.Thread.Sleep(DISMISSAL_DELAY);
				LoadFromCfgMod();
				MyController.ContinueTheFlow();
			}
		}
		#endregion

		/// <summary>
		/// Loads the configuration module files, applies each verifiable settings group in the
		/// manager's sorted order, and then shows the reboot dialog that restarts the machine.
		/// </summary>
		private void LoadFromCfgMod()
		{
			if(myCfgModHelper.ShouldLoadFromCfgMod())
			{
				myCfgModHelper.LoadFilesFromCfgMod();

				List<string> myGroups = new List<string>();
				myGroups = mySaveLoadMGR.GetVerifiableSettingsGroups();
				myGroups = mySaveLoadMGR.SortVerifiableSettingsGroup(myGroups);

				foreach(string theGroup in myGroups)
				{
					mySaveLoadMGR.LoadVerifableSetting(theGroup);
				}
				RebootDialog();
			}
		}		

		//returns true if there is any removable media that should be removed otherwise returns false
		private bool HasRemovableMedia()
		{
			// Returns true on the first drive of unknown type or without a root directory, or on a
			// removable or CD drive whose root exists and whose volume label is not "cfgmod" in
			// any case. Returns false on any exception.
			try
			{
				System.IO.DriveInfo [] allDrives = System.IO.DriveInfo.GetDrives();
				foreach(System.IO.DriveInfo d in allDrives)
				{
					//preventing ACE6030127 "MAP1000 Retail Printer - Minimally acceptable drivers are not detected when using a flash drive"
					if (d.DriveType == System.IO.DriveType.NoRootDirectory ||
						d.DriveType == System.IO.DriveType.Unknown) 
					{
						MyController.LogMsg("The drive"+d.Name+"is unkown or has no root directory" );
						return true;
					}
					if (d.DriveType == System.IO.DriveType.Removable || d.DriveType == System.IO.DriveType.CDRom) 
					{
						if (System.IO.Directory.Exists(d.Name)&&!d.VolumeLabel.ToLower().Equals("cfgmod"))
						{
							MyController.LogMsg("The drive"+d.Name+"has a mounted CD or mounted Removable Media ");
							return true;
						}
					}
				}
			}
			catch (Exception e)
			{
				MyController.LogMsg("Exception detecting removable media : "+e);
				return false;
			}
			return false;

		}

		/// <summary>
		/// Untimed prompt; KioskViewActivated shows it repeatedly while HasRemovableMedia stays
		/// true.
		/// </summary>
		private void RemoveMediaForRebootDialog()
		{
			KioskMessageWindowXL dialog = new KioskMessageWindowXL();
			dialog.LabelDatabaseKeys = "Common.OK";
			dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
			dialog.BackgroundDatabaseKey = "Dialog.Background.Info";
			dialog.MessageDatabaseKey = MediaSupport.Instance.GetTextString("FormHealthChecks.RebootToCaptureHardwareConfig");
			dialog.ShowDialog();
		}

		/// <summary>
		/// Auto-selects button 0 after 30 seconds, so an unattended kiosk still proceeds to the
		/// restart.
		/// </summary>
		private void RemoveMediaForRebootDialogWithTimout()
		{
			KioskMessageWindowXL dialog = new KioskMessageWindowXL();
			dialog.LabelDatabaseKeys = "Common.OK";
			dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
			dialog.BackgroundDatabaseKey = "Dialog.Background.Info";
			dialog.AutoDismissButtonIndex = 0;
			dialog.AutoDismissSeconds = 30;
			dialog.MessageDatabaseKey = MediaSupport.Instance.GetTextString("FormHealthChecks.RebootToCaptureHardwareConfigTimeOut");
			dialog.ShowDialog();
		}

		/// <summary>
		/// Restarts after the dialog however it closes, whether the user clicks or the 30-second
		/// auto-dismiss fires.
		/// </summary>
		private void RebootDialog()
		{
			KioskMessageWindowXL dialog = new KioskMessageWindowXL();
			dialog.TextColor=Color.White;
			dialog.LabelDatabaseKeys = "Common.OK";
			dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
			dialog.AutoDismissButtonIndex = 0;
			dialog.AutoDismissSeconds = 30;
			dialog.MessageDatabaseKey = MediaSupport.Instance.GetTextString("FormHealthChecks.RebootToReloadSettings");
			dialog.ShowDialog();
			RebootSystem();
		}

		private void RebootSystem()
		{
			// Database connections are closed through the COM config object before the restart is
			// requested.
			IEpxConfigGoByeBye epxConfigGoByeBye = new EpxConfigClass();
			epxConfigGoByeBye.CloseAllDatabaseConnectionsImmediately();
			SystemManagementUtils.ShutDown(ShutDownOption.Restart);
		}

		/// <summary>
		/// Overwrites the file with one line per list row, writing each non-empty subitem followed
		/// by a tab, hidden subitems included. For example, subitems A, OK, "", A, 2 give
		/// "A\tOK\tA\t2\t". Because empty cells are skipped, field positions differ between rows.
		/// Errors are logged and not thrown.
		/// </summary>
		public virtual void SaveHealthCheckResults(ListView listView)
		{
			string path = PathAccessor.Qualify(_lastHCFileLocation);
		
			try
			{
				StreamWriter writer = new StreamWriter(File.Create(path));
				foreach (ListViewItem i in listView.Items)
				{
					foreach (ListViewItem.ListViewSubItem subitem in i.SubItems)
					{
						if (!string.IsNullOrEmpty(subitem.Text))
						{
							writer.Write("{0}\t", subitem.Text);
						}
					}
					writer.WriteLine();
				}
				writer.Close();

            }
            catch (Exception ex)
			{
				MyController.LogMsg(ex.ToString(), "Error");
			}
		}

		public override void HandleAction()
		{
			MyController.ContinueTheFlow();
		}

		private void continueBtn_Click(object sender, System.EventArgs e)
		{
			MyController.ContinueTheFlow();
			// Continues the flow first, then clears the app options cache.
			AdditionalAppOptionsHelper.Instance.ClearCache();
		}

		/// <summary>
		/// Runs two checks, each showing a modal alert. The duplicate-IP check runs only when the
		/// machine has no IP address and alerts when a MAC address is returned. The duplicate
		/// computer-name check always runs and alerts when a conflicting IP is returned. Exceptions
		/// are logged.
		/// </summary>
		private void GetNetworkStatus()
		{
			string problemIP = "";

			try
			{
				string problem;	

				if (IPHelper.GetIP().Length == 0)
				{
					// Element 0 is the conflicting IP and element 1 the MAC address.
					string[] info = IPHelper.GetDuplicateIPAddressInfo();
					problemIP = info[0];
					string problemMacAddress = info[1];
				
					if( problemMacAddress.Length > 0 )
					{
						MyController.LogMsg(String.Format("Duplicate IP address {0} at MAC Address {1}", problemIP, problemMacAddress), "Error");
						KioskMessageWindowXL km = new KioskMessageWindowXL();
						km.TextColor=Color.White;
						km.LabelDatabaseKeys = "Common.OK";
						km.ButtonDatabaseKeys = "Dialog.Button.OK";
						String display = MediaSupport.Instance.GetTextStringSubst("FormHealthChecks.DuplicateIPAddress", new String[] { problemIP, problemMacAddress });
						km.MessageDatabaseKey=display;
						km.BackgroundDatabaseKey="Dialog.Background.Alert";
						km.ShowDialog();
						km = null;
					}
				}
				// Element 0 is the conflicting computer name and element 1 its IP address.
				string[] info1 = IPHelper.GetDuplicateComputerNameInfo();
				problem = info1[0];
				problemIP = info1[1];

				if( problemIP.Length > 0 )
				{
					MyController.LogMsg(String.Format("Duplicate computer name {0} at IP Address {1}", problem, problemIP), "Error");

					KioskMessageWindowXL km = new KioskMessageWindowXL();
					km.TextColor=Color.White;
					km.LabelDatabaseKeys = "Common.OK";
					km.ButtonDatabaseKeys = "Dialog.Button.OK";
					String display = MediaSupport.Instance.GetTextStringSubst("FormHealthChecks.DuplicateComputerName", new String[] { problem, problemIP});
					km.MessageDatabaseKey=display;
					km.BackgroundDatabaseKey="Dialog.Background.Alert";
					km.ShowDialog();
					km = null;
				}
			}
			catch (Exception e)
			{
				MyController.LogMsg(String.Format("GetNetworkStatus: {0}", e.ToString()), "Error");
			}
		}

		private void GetMemoryStatus()
		{
			StringBuilder numbers = new StringBuilder();
			MEMORYSTATUSEX mexstat = new MEMORYSTATUSEX();
			// The native call requires dwLength to hold the structure size before it fills the
			// other fields.
			mexstat.dwLength =(uint)Marshal.SizeOf(mexstat);
		
			GlobalMemoryStatusEx(ref mexstat);

			string total = ComputeSize(mexstat.ullTotalPhys);
			string avail = ComputeSize(mexstat.ullAvailPhys);
			physicalMemoryLabel.FieldValues = new string[] 
														  {
															  _mm.GetTextString("FormHealthChecks.Physical"), 
															  total,
															  avail
														  };
			physicalMemoryLabel.Update();
			// Mirrors the on-screen rows in tab-separated lines that are logged together at the
			// end.
			numbers.AppendFormat("Physical\t{0}\t{1}\n", total, avail);

			total = ComputeSize(mexstat.ullTotalVirtual);
			avail = ComputeSize(mexstat.ullAvailVirtual);
			virtualMemoryLabel.FieldValues = new string[] 
														   {
															   _mm.GetTextString("FormHealthChecks.Virtual"),
															   total,
															   avail
														   };
			virtualMemoryLabel.Update();
			numbers.AppendFormat("Virtual\t{0}\t{1}\n", total, avail);

			MyController.LogMsg(numbers.ToString());
		}

		/// <summary>
		/// Adds one label row per physical drive with capacity, free space and encryption status.
		/// On the ZALSALIO image it also finds the configuration module, updates its drive letter
		/// and writes its alerts.
		/// </summary>
		private void GetDiskStatus(out bool cfgModuleExists)
		{
			cfgModuleExists = false;
			StringBuilder numbers = new StringBuilder();
			string[] drives = Velneto.PM.DiskDrives.DiskDrives.PhysicalDrives;
			ulong freeBytesAvailable = 0;	// receives the number of bytes on
											// disk available to the caller
			ulong totalBytes = 0;	// receives the number of bytes on
									// disk
			ulong freeBytes = 0;	// receives the free bytes on disk

			if (drives != null)
			{
				// The image type is decided by whether the qualified system-base path contains
				// "zalsalio" in any case.
				string zalsalioDir = PathAccessor.Qualify("{system-base}");
				bool isZALSALIOImage = zalsalioDir.ToLower().Contains("zalsalio");

				for (int i = 0; i < drives.Length; i++)
				{
					// Get the information
					if (isZALSALIOImage)
					{
						// A drive entry containing the module's volume label is taken as the label
						// plus a space followed by the path. The prefix is stripped before
						// querying free space and before comparing or storing the drive letter.
						if (!drives[i].Contains(myCfgModHelper.VolumeLabel))
							GetDiskFreeSpaceExA(
								drives[i],
								ref freeBytesAvailable,
								ref totalBytes,
								ref freeBytes);
						else
						{
							string oldDriveLetter = myCfgModHelper.DriveLetter;

							GetDiskFreeSpaceExA(
								drives[i].Replace(myCfgModHelper.VolumeLabel + " ", ""),
								ref freeBytesAvailable,
								ref totalBytes,
								ref freeBytes);
							cfgModuleExists = true;
							//if my drive letter is a D or my drive letter is not equal to what we just detected
							if(oldDriveLetter.Equals(myCfgModHelper.DefaultDriveLetter) ||
								!oldDriveLetter.Equals(drives[i].Replace(myCfgModHelper.VolumeLabel + " ", "")))
							{
								myCfgModHelper.DriveLetter = drives[i].Replace(myCfgModHelper.VolumeLabel + " ", "");
							}
						}		
					}
					else
						GetDiskFreeSpaceExA(
							drives[i],
							ref freeBytesAvailable,
							ref totalBytes,
							ref freeBytes);

					// Create a label for this drive
					string driveTotal = ComputeSize(totalBytes);
					string driveAvail = ComputeSize(freeBytes);
					TabularTransparentLabel diskLabel = new TabularTransparentLabel();
					diskLabel.FieldAlignments = diskHeading.FieldAlignments;
					diskLabel.FieldWidths = diskHeading.FieldWidths;
					diskLabel.Left = diskHeading.Left; 
					diskLabel.Width = diskHeading.Width; 
					diskLabel.Height = diskHeading.Height;
					diskLabel.Text = " ";
					diskLabel.TextColorKey = diskHeading.TextColorKey;
					diskLabel.TextFontCategory = diskHeading.TextFontCategory;
					diskLabel.Visible = true;
					diskLabel.Name = "diskLabel" + i;
					// Rows stack below the heading with a 2-pixel gap. For example, a heading at
					// Top 259 and Height 20 puts drive 0 at 281 and drive 1 at 303.
					diskLabel.Top = diskHeading.Top + (i + 1) * (diskHeading.Height + 2);//2 adds a space between the rows
					
					//ShowEncryptionStatus
					string theEncryptionStatus = "";
					// Only exact "C:\", "E:\" and "D:\" entries that report suspended get a
					// status. For C: and E: the code tries to resume protection and shows
					// Encrypted on success, Suspended on failure. D: is only reported, never
					// resumed.
					if(drives[i].Equals(@"C:\") && softThinksHelper.isDriveSuspended(@"C:"))
					{
						if(softThinksHelper.isDriveEncrypted(@"C:"))
						{
							theEncryptionStatus = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormHealthChecksXL.Encrypted");
						}
						else if(softThinksHelper.ResumeEncryptionOnDrive("C", _attemptingReboot))
						{
							MyController.LogMsg(@"Encryption protection on drive C: has been resumed");
							theEncryptionStatus = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormHealthChecksXL.Encrypted");
						}
						else
						{
							MyController.LogMsg(@"Failed to resume encryption protection on drive C: ");
							theEncryptionStatus = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormHealthChecksXL.Suspended");
						}
						_hardDriveEncryptionStatus = _hardDriveEncryptionStatus + drives[i] + " - " + theEncryptionStatus + " ; ";
						diskLabel.FieldValues = new string[] {drives[i] + " " + theEncryptionStatus, driveTotal, driveAvail};
					}
					else if(drives[i].Equals(@"E:\") && softThinksHelper.isDriveSuspended(@"E:"))
					{
						if(softThinksHelper.isDriveEncrypted(@"E:"))
						{
							theEncryptionStatus = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormHealthChecksXL.Encrypted");
						}
						else if(softThinksHelper.ResumeEncryptionOnDrive("E", _attemptingReboot))
						{
							MyController.LogMsg(@"Encryption protection on drive E: has been resumed");
							theEncryptionStatus = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormHealthChecksXL.Encrypted");
						}
						else
						{
							MyController.LogMsg(@"Failed to resume encryption protection on drive E: ");
							theEncryptionStatus = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormHealthChecksXL.Suspended");
						}
						_hardDriveEncryptionStatus = _hardDriveEncryptionStatus + drives[i] + " - " + theEncryptionStatus + " ; ";
						diskLabel.FieldValues = new string[] {drives[i] + " " + theEncryptionStatus, driveTotal, driveAvail};
					}
					else if(drives[i].Equals(@"D:\") && softThinksHelper.isDriveSuspended(@"D:"))
					{
						if(softThinksHelper.isDriveEncrypted(@"D:"))
						{
							theEncryptionStatus = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormHealthChecksXL.Encrypted");
						}
						else
						{
							theEncryptionStatus = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormHealthChecksXL.Suspended");
						}
						_hardDriveEncryptionStatus = _hardDriveEncryptionStatus + drives[i] + " - " + theEncryptionStatus + " ; ";
						diskLabel.FieldValues = new string[] {drives[i] + " " + theEncryptionStatus, driveTotal, driveAvail};
					}
					else
					{
						_hardDriveEncryptionStatus = _hardDriveEncryptionStatus + drives[i] + " - Not Encrypted ; ";
						diskLabel.FieldValues = new string[] {drives[i], driveTotal, driveAvail};
					}

					// On a normal run, any drive iteration deletes the marker left by the
					// activation restart, so a later suspended state can trigger the restart
					// again.
					if(!_attemptingReboot && System.IO.File.Exists(@"D:\OEMDrivers\mfg\BL\HealthCheckesRebooted.txt"))
					{
						System.IO.File.Delete(@"D:\OEMDrivers\mfg\BL\HealthCheckesRebooted.txt");
					}
					
					
					if(diskLabels == null)
					{
						diskLabels = new ArrayList();
					}
					diskLabels.Add(diskLabel);
					this.Controls.Add(diskLabel);
					diskLabel.BringToFront();
					diskLabel.Update();

					// Accumulate for systemlog
					numbers.AppendFormat("{0}\t{1}\t{2}\n", drives[i], driveTotal, driveAvail);

					if (isZALSALIOImage)
					{
						// The module's alerts are written only for the drive entry that carries
						// its volume label.
						if (cfgModuleExists && drives[i].Contains(myCfgModHelper.VolumeLabel))
						{
							try
							{
								//the parameters passed are of string type but they don't
								//actually have a true string value.Instead they are just
								//number-formatted strings with pattern "#.##" 
								SendRBMAlertsForCfgMod(myCfgModHelper.DriveLetter,
									driveTotal, driveAvail, freeBytes);
							}
							catch(Exception e)
							{
								MyController.LogMsg(e.ToString(), "Error");
							}
						}
					}
				}

				// Sent once with the status of every drive, after the loop.
				MyController.SendRBMHardDriveEncyption(_hardDriveEncryptionStatus);
				if (isZALSALIOImage)
				{
					if (!cfgModuleExists)
					{
						// A missing-module alert goes out only when the stored drive letter is not
						// the default.
						if (!myCfgModHelper.DriveLetter.Equals(myCfgModHelper.DefaultDriveLetter))
							this.SendRBMAlertForMissingCfgMod(myCfgModHelper.DriveLetter);
					}
				}
			}

			MyController.LogMsg(numbers.ToString());
		}

		private void writeLogMessage(string s)
		{
			MyController.LogMsg(s);
		}

		/// <summary>
		/// Writes a "DV_ST2" component alert whose names and values are parallel lists, index for
		/// index.
		/// </summary>
		private void SendRBMAlertForMissingCfgMod(string driveLetter)
		{
			string alertType = "DV_ST2";
			List<string> _names=new List<string>();
			List<string> _values=new List<string>();
			_names.Add("Not Found");
			_values.Add("");
			string[] subStr = { driveLetter };
			string displayText = MediaSupport.Instance.GetTextString("CfgMod.Removed");

			string messageText = MediaSupport.Instance.GetTextStringSubst("CfgMod.RemovedDetailed", subStr);

			_names.Add("display_text");
			_values.Add(displayText);
			_names.Add("message_text");
			_values.Add(messageText);

			Velneto.RetailPlatform.RBMSupport.RBMHelper.WriteComponentAlertMsgFile("CONFIGURATION_MODULE_DEVICE", alertType, _names, _values);
		}

		/// <summary>
		/// Chooses between a found alert and a low-space alert by raw free bytes. For example,
		/// 52428800 bytes is exactly 50 MB, which is not above 50, so it produces LOW_DISKSPACE.
		/// </summary>
		private void SendRBMAlertsForCfgMod(string driveLetter, string capacity, string freeSpaceConverted, ulong freeSpaceRaw)
		{

			List<string> _names=new List<string>();
			List<string> _values=new List<string>();
			double freeSpaceInMegaBytes = freeSpaceRaw / ONE_MEG;

			string alertType = "";

			if (freeSpaceInMegaBytes > 50)
			{
				alertType = "DV_ST1";
				_names.Add("Device Found");
				_values.Add("");
				_names.Add("display_text");
				_values.Add("CfgMod " + driveLetter);
				_names.Add("message_text");
				string [] subStr = {driveLetter, freeSpaceConverted, capacity};
				string display = MediaSupport.Instance.GetTextStringSubst("CfgMod.Found", subStr);
				_values.Add(display);
				// The general drive fields come after the display fields here but before them in
				// the low-space branch.
				AddGeneralInfoToCfgModRBMAlert(_names, _values, driveLetter, capacity, freeSpaceConverted);
			}
			else
			{
				alertType = "LOW_DISKSPACE";

				AddGeneralInfoToCfgModRBMAlert(_names, _values, driveLetter, capacity, freeSpaceConverted);
				string displayText = MediaSupport.Instance.GetTextString("CfgMod.LowMemory");
				_names.Add("display_text");
				_values.Add(displayText);
				string [] subStr = {driveLetter, freeSpaceConverted, capacity};
				string messageText = MediaSupport.Instance.GetTextStringSubst("CfgMod.LowMemoryDetailed", subStr);
				_names.Add("message_text");
				_values.Add(messageText);
			}

			Velneto.RetailPlatform.RBMSupport.RBMHelper.WriteComponentAlertMsgFile("CONFIGURATION_MODULE_DEVICE", alertType, _names, _values);
		}

		/// <summary>
		/// Appends the drive letter, available space and capacity as three name/value pairs in
		/// matching positions.
		/// </summary>
		private void AddGeneralInfoToCfgModRBMAlert(List<string> _names, List<string> _values, string _driveLetter, string _capacity, string _freeSpaceConverted)
		{
			_names.Add("cfgmod.driveletter");
			_values.Add(_driveLetter);

			_names.Add("cfgmod.available");
			_values.Add(_freeSpaceConverted);

			_names.Add("cfgmod.capacity");
			_values.Add(_capacity);
		}

		/// <summary>
		/// Uses GB from 1 GB upward and MB below that, and truncates after one decimal digit. For
		/// example, 1610612736 bytes gives "1.5" GB, 1.98 GB gives "1.9", and 524288000 bytes gives
		/// 0.49 GB and so "500" MB.
		/// </summary>
		private string ComputeSize(ulong sz)
		{
			string tmp;
			string label;

			double szDbl = sz / ONE_GIG;

			if (szDbl < 1)
			{
				szDbl = sz / ONE_MEG;

				label = _mm.GetTextString("Common.MegabyteLabel");
			}
			else
			{
				label = _mm.GetTextString("Common.GigabyteLabel");
			}
			tmp = szDbl.ToString();

			int pointPos = tmp.IndexOf(".");

			// Cuts after one digit past the first '.'; values with no '.' are left whole.
			if (pointPos > 0 && pointPos+2 < tmp.Length)
			{
				tmp = tmp.Substring(0, pointPos + 2);
			}
			return tmp + " " + label;
		}

		/// <summary>
		/// Clicking red enables the green panel, and then clicking green reveals the progress
		/// label; blue has no handler.
		/// </summary>
		private void redClick(object sender, EventArgs e)
		{
			panelGreen.Enabled = true;
		}

		private void greenClick(object sender, EventArgs e)
		{
        	debugLabel.Text = " ";
            debugLabel.Visible = true;
		}

        /// <summary>
        /// Example: _checkingIndex 3 with 10 devices gives "3/10 devices completed." and "Now
        /// checking" with the name at position 3. At 10 the second line is empty, and -1 shows as 0
        /// but still indexes the list.
        /// </summary>
        protected void UpdateDebugInfo()
        {
            string tmpLabel = string.Format("{0}/{1} devices completed.", Math.Max(0, _checkingIndex), _deviceDisplayList.Count);
            string tmpDevice = "";
            if (_checkingIndex < _deviceDisplayList.Count)
                tmpDevice = string.Format("Now checking {0}", _deviceDisplayList[_checkingIndex]);
			debugLabel.Text = tmpLabel + Environment.NewLine + tmpDevice;
			debugLabel.Refresh();
        }
		
		#region Private Structs...
		/// <summary>
		/// Sequential layout matching the native structure field for field; GetMemoryStatus sets
		/// dwLength to its marshalled size before the call.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
		private struct MEMORYSTATUSEX
		{
			public uint dwLength;
			public uint dwMemoryLoad;
			public ulong ullTotalPhys;
			public ulong ullAvailPhys;
			public ulong ullTotalPageFile;
			public ulong ullAvailPageFile;
			public ulong ullTotalVirtual;
			public ulong ullAvailVirtual;
			public ulong ullAvailExtendedVirtual;
		}
		#endregion

		#region Delegates...
		/// <summary>
		/// Signatures for the methods posted to the UI thread with BeginInvoke; each must match its
		/// target method's parameters.
		/// </summary>
		private delegate void InputDeviceSetupStartedDelegate();
		private delegate void InputDeviceInitStartedDelegate(string deviceName, string deviceStatus);
		private delegate void InputDeviceInitDoneDelegate(string deviceName, string deviceStatus, int errorCode, bool showDevice, bool showHelp);
		private delegate void InputDeviceSetupCompleteDelegate();
		#endregion

	}
}
