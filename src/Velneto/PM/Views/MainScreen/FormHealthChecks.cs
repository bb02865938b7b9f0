/*
 * Shows a kiosk health-check screen that reports the machine name, physical and virtual memory,
 * per-drive space, duplicate network address or name conflicts, and device initialisation results
 * coming from its controller. KioskViewActivated resets the display and arms a 250 ms one-shot
 * timer. Its tick reads memory and disk figures through kernel32, checks the network, subscribes
 * to the controller's DeviceInitEvent and calls BeginHealthChecks. Device events that arrive off
 * the UI thread are marshalled with BeginInvoke; they add rows to the list view and can open a
 * help dialog. When processing completes, setup mode shows a Continue button; otherwise the rows
 * are written to a text file and the flow continues on its own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Network;

using Velneto.PM.DeviceControllers;
using Velneto.PM.Views.OnlineHelp;
using Velneto.PM.DiskDrives;

namespace Velneto.PM.Views.MainScreen
{
    public partial class FormHealthChecks : KioskFormBase, IKioskViewTransition
    {
        #region Ivars

        // This is how we get messages, text and database keys.
        private IMediaSupport _mm = MediaSupport.Instance;

        /// <summary>
        /// ViewSettings contains the path to the image to use for this screen
        /// </summary>
        private ViewSettings m_viewSettings;

        /// <summary>
        /// Container for designer-created components; it is disposed in Dispose when disposing is
        /// true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox sysCheckDisplay;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel navPanel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel sysCheckHeading;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel listViewHeading;
        /// <summary>
        /// Detail-view list with three visible columns (device, status, info); each row also
        /// carries two extra cells beyond the columns, holding the device key and its position in
        /// _deviceDisplayList as text.
        /// </summary>
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader deviceName;
        private System.Windows.Forms.ColumnHeader status;
        private System.Windows.Forms.ColumnHeader devInfo;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel colorVerifyHeading;
        private System.Windows.Forms.Panel panelRed;
        private System.Windows.Forms.Panel panelGreen;
        private System.Windows.Forms.Panel panelBlue;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel redLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel greenLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel blueLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton continueBtn;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel continueLbl;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox reflection;
        /// <summary>
        /// One-shot timer created on each activation; mTimer_Elapsed disposes it and sets it to
        /// null on the first tick, so the checks start once per activation.
        /// </summary>
        private System.Windows.Forms.Timer mTimer;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel computerNameLabel;
        /// <summary>
        /// The memory and disk rows are tabular labels that all share tableWidths and tableAligns,
        /// so their three fields line up column by column.
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.TabularTransparentLabel memoryHeading;
        private Velneto.RetailPlatform.Gui.WinForm.TabularTransparentLabel physicalMemoryLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TabularTransparentLabel virtualMemoryLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TabularTransparentLabel diskHeading;

        /// <summary>
        /// Controller-supplied device order; a device's index in this list becomes the fifth cell
        /// of its rows, and a name not found gives the text -1.
        /// </summary>
        private List<string> _deviceDisplayList;

        /// <summary>
        /// Disk labels created at run time, one per drive; KioskViewActivated removes them from
        /// Controls so a retry does not stack a second set.
        /// </summary>
        protected ArrayList diskLabels;
        /// <summary>
        /// Three 150-pixel fields per tabular row: name, total, available.
        /// </summary>
        protected int[] tableWidths = new int[3] { 150, 150, 150 };
        /// <summary>
        /// Name is left-aligned and both numeric fields are right-aligned so the figures line up on
        /// their right edge.
        /// </summary>
        protected ContentAlignment[] tableAligns = new ContentAlignment[3] {
        ContentAlignment.MiddleLeft,
        ContentAlignment.MiddleRight,
        ContentAlignment.MiddleRight
        };
        /// <summary>
        /// Single-space placeholders that the tabular labels hold until KioskViewActivated and the
        /// status methods put real values in.
        /// </summary>
        protected string[] tableValues = new string[3] { " ", " ", " " };
        /// <summary>
        /// Target of SaveHealthCheckResults; the braced root token is resolved by
        /// PathAccessor.Qualify before the file is created.
        /// </summary>
        private string _lastHCFileLocation = @"{system-base-root}\Temp\LastHealthCheck.txt";
        /// <summary>
        /// Milliseconds the UI thread sleeps in DeviceSetupComplete before saving results and
        /// leaving the screen outside setup mode.
        /// </summary>
        private const int DISMISSAL_DELAY = 1000;

        #endregion

        // these constants describe the type of volumes we want information about...
        private const int DRIVE_FIXED = 3;

        /// <summary>
        /// 2^20 bytes; with ONE_GIG (2^30) it sets the unit boundaries used by ComputeSize.
        /// </summary>
        private const double ONE_MEG = 1048576.0;

        // Gigabyte
        private const double ONE_GIG = 1073741824.0;

        // Tab
        private const String TAB = "        ";

        // this is how we communicate with the system device...
        [DllImport("kernel32.dll", EntryPoint = "GetDiskFreeSpaceExA")]
        private static extern int GetDiskFreeSpaceExA(string lpDirectoryName , ref ulong lpFreeBytesAvailable , ref ulong lpTotalNumberOfBytes , ref ulong lpTotalNumberOfFreeBytes);

        /// <summary>
        /// Takes a root path and returns a numeric drive type.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetDriveType")]
        private static extern int GetDriveType(string lpRootPathName);

        /// <summary>
        /// Layout must match the native MEMORYSTATUSEX exactly: sequential order and these field
        /// types, because GlobalMemoryStatusEx fills it by reference.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct MEMORYSTATUSEX
        {
            /// <summary>
            /// Must be set to the struct's marshalled size before the call, as GetMemoryStatus
            /// does.
            /// </summary>
            public uint dwLength;
            public uint dwMemoryLoad;
            /// <summary>
            /// Total and available physical RAM in bytes, shown on the physical memory row.
            /// </summary>
            public ulong ullTotalPhys;
            public ulong ullAvailPhys;
            public ulong ullTotalPageFile;
            public ulong ullAvailPageFile;
            /// <summary>
            /// Total and available user-mode virtual address space of the calling process, shown on
            /// the virtual memory row.
            /// </summary>
            public ulong ullTotalVirtual;
            public ulong ullAvailVirtual;
            public ulong ullAvailExtendedVirtual;
        }
        [DllImport("kernel32.dll", EntryPoint = "GlobalMemoryStatusEx")]
        private static extern int GlobalMemoryStatusEx(ref MEMORYSTATUSEX lpBuffer);

        /// <summary>
        /// Default Constructor used by the Designer
        /// </summary>
        public FormHealthChecks()
        {
            // Designer constructor; it only builds the controls and leaves the tabular labels
            // without field widths or values.
            InitializeComponent();
        }

        /// <summary>
        /// Called to initialize the Form when it
        /// is created the first time and when the process step goes Back
        /// or Forward
        /// </summary>
        /// <returns></returns>
        public override ViewChange InitializeKioskFormView()
        {
            // Form-view initialisation is handed entirely to the controller.
            return MyController.InitializeKioskFormView();
        }

        /// <summary>
        /// This constructor is called by Activator.CreateInstance() using
        /// the passed arguments stored in the Screens.xml file
        /// </summary>
        public FormHealthChecks(ViewSettings settings)
            : base(settings)
        {
            // need to call this method that is generated by Visual Studio 2008
            InitializeComponent();

            // Kept so KioskViewActivated can pass the same settings to the controller on each
            // activation.
            m_viewSettings = settings;

            // These assignments must follow InitializeComponent, which creates the four labels;
            // all four get the same width, alignment and value arrays.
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
        /// Dispose of your objects here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup runs only on an explicit Dispose, not from a finalizer.
            if (disposing)
            {
                if (mTimer != null)
                {
                    // Unhooks and stops a timer that has not fired yet, so no tick reaches a
                    // disposed form.
                    mTimer.Tick -= new EventHandler(mTimer_Elapsed);
                    mTimer.Enabled = false;
                    mTimer.Dispose();
                    mTimer = null;
                }

                // Detaches from the controller so a late device event cannot call into this form
                // after disposal; removing a handler that is not attached has no effect.
                MyController.DeviceInitEvent -= new DeviceInitEventHandler(MyController_DeviceInitEvent);

                // Releases designer components before the base class cleans up.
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
            this.sysCheckDisplay = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.navPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.sysCheckHeading = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.listViewHeading = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.listView1 = new System.Windows.Forms.ListView();
            this.deviceName = new System.Windows.Forms.ColumnHeader();
            this.status = new System.Windows.Forms.ColumnHeader();
            this.devInfo = new System.Windows.Forms.ColumnHeader();
            this.colorVerifyHeading = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.panelRed = new System.Windows.Forms.Panel();
            this.panelGreen = new System.Windows.Forms.Panel();
            this.panelBlue = new System.Windows.Forms.Panel();
            this.redLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.greenLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.blueLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.continueBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.continueLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.reflection = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.computerNameLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.memoryHeading = new Velneto.RetailPlatform.Gui.WinForm.TabularTransparentLabel();
            this.physicalMemoryLabel = new Velneto.RetailPlatform.Gui.WinForm.TabularTransparentLabel();
            this.virtualMemoryLabel = new Velneto.RetailPlatform.Gui.WinForm.TabularTransparentLabel();
            this.diskHeading = new Velneto.RetailPlatform.Gui.WinForm.TabularTransparentLabel();
            this.SuspendLayout();
            // 
            // sysCheckDisplay
            // 
            this.sysCheckDisplay.DatabaseKey = "Setup.SysCheckTextBox";
            this.sysCheckDisplay.Location = new System.Drawing.Point(18, 94);
            this.sysCheckDisplay.Name = "sysCheckDisplay";
            this.sysCheckDisplay.Size = new System.Drawing.Size(651, 206);
            this.sysCheckDisplay.TabIndex = 2;
            this.sysCheckDisplay.TabStop = false;
            // 
            // navPanel
            // 
            this.navPanel.DatabaseKey = "Edit.NavigationPanel";
            this.navPanel.Location = new System.Drawing.Point(887, 79);
            this.navPanel.Name = "navPanel";
            this.navPanel.Size = new System.Drawing.Size(137, 441);
            this.navPanel.TabIndex = 3;
            this.navPanel.TabStop = false;
            // 
            // sysCheckHeading
            // 
            this.sysCheckHeading.DatabaseKey = "FormHealthChecks.SysCheckLabel";
            this.sysCheckHeading.Font = new System.Drawing.Font("Arial", 13.0f, FontStyle.Bold);
            this.sysCheckHeading.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TaskInstructiveText;
            this.sysCheckHeading.ForeColor = System.Drawing.Color.White;
            this.sysCheckHeading.Location = new System.Drawing.Point(39, 111);
            this.sysCheckHeading.Name = "sysCheckHeading";
            this.sysCheckHeading.Size = new System.Drawing.Size(377, 25);
            this.sysCheckHeading.TabIndex = 3;
            this.sysCheckHeading.Text = "label";
            this.sysCheckHeading.TextAlignLocked = false;
            this.sysCheckHeading.TextColorKey = "FormHealthChecks.SysCheckText";
            this.sysCheckHeading.TextDatabaseKey = "FormHealthChecks.SysCheckLabel";
            this.sysCheckHeading.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TaskInstructiveText;
            this.sysCheckHeading.TextMargin = 0;
            this.sysCheckHeading.TextOpacity = ((byte)(255));
            this.sysCheckHeading.TextTrimming = StringTrimming.Word;
            this.sysCheckHeading.TextUseParentText = true;
            this.sysCheckHeading.Trimming = StringTrimming.Word;
            // 
            // listViewHeading
            // 
            this.listViewHeading.DatabaseKey = "FormHealthChecks.DevCheckLabel";
            this.listViewHeading.Font = new System.Drawing.Font("Arial", 13.0f, FontStyle.Bold);
            this.listViewHeading.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TaskInstructiveText;
            this.listViewHeading.ForeColor = System.Drawing.Color.Black;
            this.listViewHeading.Location = new System.Drawing.Point(39, 308);
            this.listViewHeading.Name = "listViewHeading";
            this.listViewHeading.Size = new System.Drawing.Size(625, 20);
            this.listViewHeading.TabIndex = 4;
            this.listViewHeading.Text = "label";
            this.listViewHeading.TextAlignLocked = false;
            this.listViewHeading.TextColorKey = null;
            this.listViewHeading.TextDatabaseKey = "FormHealthChecks.DevCheckLabel";
            this.listViewHeading.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TaskInstructiveText;
            this.listViewHeading.TextMargin = 0;
            this.listViewHeading.TextOpacity = ((byte)(255));
            this.listViewHeading.TextTrimming = StringTrimming.Word;
            this.listViewHeading.TextUseParentText = true;
            this.listViewHeading.Trimming = StringTrimming.Word;
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new ColumnHeader[] {
            this.deviceName,
            this.status,
            this.devInfo});
            this.listView1.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listView1.Location = new System.Drawing.Point(21, 330);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(859, 400);
            this.listView1.TabIndex = 5;
            this.listView1.View = View.Details;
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
            this.colorVerifyHeading.Font = new System.Drawing.Font("Arial", 13.0f, FontStyle.Bold);
            this.colorVerifyHeading.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TaskInstructiveText;
            this.colorVerifyHeading.ForeColor = System.Drawing.Color.Black;
            this.colorVerifyHeading.Location = new System.Drawing.Point(696, 80);
            this.colorVerifyHeading.Name = "colorVerifyHeading";
            this.colorVerifyHeading.Size = new System.Drawing.Size(192, 24);
            this.colorVerifyHeading.TabIndex = 6;
            this.colorVerifyHeading.Text = "label";
            this.colorVerifyHeading.TextAlign = ContentAlignment.MiddleLeft;
            this.colorVerifyHeading.TextAlignLocked = false;
            this.colorVerifyHeading.TextColorKey = null;
            this.colorVerifyHeading.TextDatabaseKey = "FormHealthChecks.ColorVerifyLabel";
            this.colorVerifyHeading.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TaskInstructiveText;
            this.colorVerifyHeading.TextMargin = 0;
            this.colorVerifyHeading.TextOpacity = ((byte)(255));
            this.colorVerifyHeading.TextTrimming = StringTrimming.Word;
            this.colorVerifyHeading.TextUseParentText = true;
            this.colorVerifyHeading.Trimming = StringTrimming.Word;
            // 
            // panelRed
            // 
            this.panelRed.BackColor = System.Drawing.Color.Red;
            this.panelRed.Enabled = false;
            this.panelRed.ForeColor = System.Drawing.Color.Red;
            this.panelRed.Location = new System.Drawing.Point(696, 104);
            this.panelRed.Name = "panelRed";
            this.panelRed.Size = new System.Drawing.Size(75, 72);
            this.panelRed.TabIndex = 7;
            // 
            // panelGreen
            // 
            this.panelGreen.BackColor = System.Drawing.Color.Green;
            this.panelGreen.Enabled = false;
            this.panelGreen.ForeColor = System.Drawing.Color.Green;
            this.panelGreen.Location = new System.Drawing.Point(696, 176);
            this.panelGreen.Name = "panelGreen";
            this.panelGreen.Size = new System.Drawing.Size(75, 72);
            this.panelGreen.TabIndex = 8;
            // 
            // panelBlue
            // 
            this.panelBlue.BackColor = System.Drawing.Color.Blue;
            this.panelBlue.Enabled = false;
            this.panelBlue.ForeColor = System.Drawing.Color.Blue;
            this.panelBlue.Location = new System.Drawing.Point(696, 248);
            this.panelBlue.Name = "panelBlue";
            this.panelBlue.Size = new System.Drawing.Size(75, 72);
            this.panelBlue.TabIndex = 9;
            // 
            // redLabel
            // 
            this.redLabel.DatabaseKey = "Common.Red";
            this.redLabel.Font = new System.Drawing.Font("Arial", 13.0f, FontStyle.Bold);
            this.redLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TaskInstructiveText;
            this.redLabel.ForeColor = System.Drawing.Color.Black;
            this.redLabel.Location = new System.Drawing.Point(781, 120);
            this.redLabel.Name = "redLabel";
            this.redLabel.Size = new System.Drawing.Size(99, 47);
            this.redLabel.TabIndex = 10;
            this.redLabel.Text = "label";
            this.redLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.redLabel.TextAlignLocked = false;
            this.redLabel.TextColorKey = null;
            this.redLabel.TextDatabaseKey = "Common.Red";
            this.redLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TaskInstructiveText;
            this.redLabel.TextMargin = 0;
            this.redLabel.TextOpacity = ((byte)(255));
            this.redLabel.TextTrimming = StringTrimming.Word;
            this.redLabel.TextUseParentText = true;
            this.redLabel.Trimming = StringTrimming.Word;
            // 
            // greenLabel
            // 
            this.greenLabel.DatabaseKey = "Common.Green";
            this.greenLabel.Font = new System.Drawing.Font("Arial", 13.0f, FontStyle.Bold);
            this.greenLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TaskInstructiveText;
            this.greenLabel.ForeColor = System.Drawing.Color.Black;
            this.greenLabel.Location = new System.Drawing.Point(781, 192);
            this.greenLabel.Name = "greenLabel";
            this.greenLabel.Size = new System.Drawing.Size(99, 47);
            this.greenLabel.TabIndex = 11;
            this.greenLabel.Text = "label";
            this.greenLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.greenLabel.TextAlignLocked = false;
            this.greenLabel.TextColorKey = null;
            this.greenLabel.TextDatabaseKey = "Common.Green";
            this.greenLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TaskInstructiveText;
            this.greenLabel.TextMargin = 0;
            this.greenLabel.TextOpacity = ((byte)(255));
            this.greenLabel.TextTrimming = StringTrimming.Word;
            this.greenLabel.TextUseParentText = true;
            this.greenLabel.Trimming = StringTrimming.Word;
            // 
            // blueLabel
            // 
            this.blueLabel.DatabaseKey = "Common.Blue";
            this.blueLabel.Font = new System.Drawing.Font("Arial", 13.0f, FontStyle.Bold);
            this.blueLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TaskInstructiveText;
            this.blueLabel.ForeColor = System.Drawing.Color.Black;
            this.blueLabel.Location = new System.Drawing.Point(781, 264);
            this.blueLabel.Name = "blueLabel";
            this.blueLabel.Size = new System.Drawing.Size(99, 47);
            this.blueLabel.TabIndex = 12;
            this.blueLabel.Text = "label";
            this.blueLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.blueLabel.TextAlignLocked = false;
            this.blueLabel.TextColorKey = null;
            this.blueLabel.TextDatabaseKey = "Common.Blue";
            this.blueLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TaskInstructiveText;
            this.blueLabel.TextMargin = 0;
            this.blueLabel.TextOpacity = ((byte)(255));
            this.blueLabel.TextTrimming = StringTrimming.Word;
            this.blueLabel.TextUseParentText = true;
            this.blueLabel.Trimming = StringTrimming.Word;
            // 
            // continueBtn
            // 
            this.continueBtn.DatabaseKey = "Navigate.Action.Done";
            this.continueBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.continueBtn.Hilighted = false;
            this.continueBtn.IdentifierForControl = null;
            this.continueBtn.Location = new System.Drawing.Point(905, 83);
            this.continueBtn.Name = "continueBtn";
            this.continueBtn.Size = new System.Drawing.Size(104, 104);
            this.continueBtn.StaticContentControl = true;
            this.continueBtn.TabIndex = 25;
            this.continueBtn.Text = null;
            this.continueBtn.TextAlignLocked = false;
            this.continueBtn.TextColorKey = null;
            this.continueBtn.TextDatabaseKey = null;
            this.continueBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.continueBtn.TextMargin = 0;
            this.continueBtn.TextOpacity = ((byte)(255));
            this.continueBtn.TextTrimming = StringTrimming.Word;
            this.continueBtn.TextUseParentText = false;
            this.continueBtn.Trimming = StringTrimming.Word;
            this.continueBtn.Click += new EventHandler(continueBtn_Click);
            // 
            // continueLbl
            // 
            this.continueLbl.DatabaseKey = "Common.Continue";
            this.continueLbl.Font = new System.Drawing.Font("Arial", 13.0f, FontStyle.Bold);
            this.continueLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TaskInstructiveText;
            this.continueLbl.ForeColor = System.Drawing.Color.Black;
            this.continueLbl.Location = new System.Drawing.Point(900, 186);
            this.continueLbl.Name = "continueLbl";
            this.continueLbl.Size = new System.Drawing.Size(114, 47);
            this.continueLbl.TabIndex = 12;
            this.continueLbl.Text = "label";
            this.continueLbl.TextAlign = ContentAlignment.TopCenter;
            this.continueLbl.TextAlignLocked = false;
            this.continueLbl.TextColorKey = null;
            this.continueLbl.TextDatabaseKey = "Common.Continue";
            this.continueLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TaskInstructiveText;
            this.continueLbl.TextMargin = 0;
            this.continueLbl.TextOpacity = ((byte)(255));
            this.continueLbl.TextTrimming = StringTrimming.Word;
            this.continueLbl.TextUseParentText = true;
            this.continueLbl.Trimming = StringTrimming.Word;
            // 
            // reflection
            // 
            this.reflection.DatabaseKey = "Common.LargeYellowReflection";
            this.reflection.Location = new System.Drawing.Point(912, 184);
            this.reflection.Name = "reflection";
            this.reflection.Size = new System.Drawing.Size(94, 48);
            this.reflection.TabIndex = 26;
            // 
            // computerNameLabel
            // 
            this.computerNameLabel.DatabaseKey = "";
            this.computerNameLabel.Font = new System.Drawing.Font("Arial", 10.0f);
            this.computerNameLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TaskInstructiveText;
            this.computerNameLabel.ForeColor = System.Drawing.Color.White;
            this.computerNameLabel.Location = new System.Drawing.Point(432, 111);
            this.computerNameLabel.Name = "computerNameLabel";
            this.computerNameLabel.Size = new System.Drawing.Size(224, 25);
            this.computerNameLabel.TabIndex = 27;
            this.computerNameLabel.Text = "label";
            this.computerNameLabel.TextAlign = ContentAlignment.MiddleRight;
            this.computerNameLabel.TextAlignLocked = true;
            this.computerNameLabel.TextColorKey = "FormHealthChecks.SysCheckText";
            this.computerNameLabel.TextDatabaseKey = "";
            this.computerNameLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TaskInstructiveText;
            this.computerNameLabel.TextMargin = 0;
            this.computerNameLabel.TextOpacity = ((byte)(255));
            this.computerNameLabel.TextTrimming = StringTrimming.Word;
            this.computerNameLabel.TextUseParentText = true;
            this.computerNameLabel.Trimming = StringTrimming.Word;
            // 
            // memoryHeading
            // 
            this.memoryHeading.AllowTextWrap = true;
            this.memoryHeading.BackgroundBitmapKey = null;
            this.memoryHeading.DatabaseKey = null;
            this.memoryHeading.Font = new System.Drawing.Font("Arial", 10.0f , FontStyle.Underline);
            this.memoryHeading.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ErrorText;
            this.memoryHeading.ForeColor = System.Drawing.Color.White;
            this.memoryHeading.HighlightColorKey = "TabularTransparentLabel.Hilight";
            this.memoryHeading.Highlighted = false;
            this.memoryHeading.Location = new System.Drawing.Point(39, 141);
            this.memoryHeading.Name = "memoryHeading";
            this.memoryHeading.Size = new System.Drawing.Size(616, 15);
            this.memoryHeading.TabIndex = 28;
            this.memoryHeading.Text = " ";
            this.memoryHeading.TextAlignLocked = false;
            this.memoryHeading.TextColorKey = "FormHealthChecks.SysCheckText";
            this.memoryHeading.TextDatabaseKey = null;
            this.memoryHeading.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ErrorText;
            this.memoryHeading.TextMargin = 0;
            this.memoryHeading.TextOpacity = ((byte)(255));
            this.memoryHeading.TextTrimming = StringTrimming.Word;
            this.memoryHeading.TextUseParentText = true;
            this.memoryHeading.Trimming = StringTrimming.Word;
            // 
            // physicalMemoryLabel
            // 
            this.physicalMemoryLabel.AllowTextWrap = true;
            this.physicalMemoryLabel.BackgroundBitmapKey = null;
            this.physicalMemoryLabel.DatabaseKey = null;
            this.physicalMemoryLabel.Font = new System.Drawing.Font("Arial", 10.0f);
            this.physicalMemoryLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ErrorText;
            this.physicalMemoryLabel.ForeColor = System.Drawing.Color.White;
            this.physicalMemoryLabel.HighlightColorKey = "TabularTransparentLabel.Hilight";
            this.physicalMemoryLabel.Highlighted = false;
            this.physicalMemoryLabel.Location = new System.Drawing.Point(39, 158);
            this.physicalMemoryLabel.Name = "physicalMemoryLabel";
            this.physicalMemoryLabel.Size = new System.Drawing.Size(616, 15);
            this.physicalMemoryLabel.TabIndex = 29;
            this.physicalMemoryLabel.Text = " ";
            this.physicalMemoryLabel.TextAlignLocked = false;
            this.physicalMemoryLabel.TextColorKey = "FormHealthChecks.SysCheckText";
            this.physicalMemoryLabel.TextDatabaseKey = null;
            this.physicalMemoryLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ErrorText;
            this.physicalMemoryLabel.TextMargin = 0;
            this.physicalMemoryLabel.TextOpacity = ((byte)(255));
            this.physicalMemoryLabel.TextTrimming = StringTrimming.Word;
            this.physicalMemoryLabel.TextUseParentText = true;
            this.physicalMemoryLabel.Trimming = StringTrimming.Word;
            // 
            // virtualMemoryLabel
            // 
            this.virtualMemoryLabel.AllowTextWrap = true;
            this.virtualMemoryLabel.BackgroundBitmapKey = null;
            this.virtualMemoryLabel.DatabaseKey = null;
            this.virtualMemoryLabel.Font = new System.Drawing.Font("Arial", 10.0f);
            this.virtualMemoryLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ErrorText;
            this.virtualMemoryLabel.ForeColor = System.Drawing.Color.White;
            this.virtualMemoryLabel.HighlightColorKey = "TabularTransparentLabel.Hilight";
            this.virtualMemoryLabel.Highlighted = false;
            this.virtualMemoryLabel.Location = new System.Drawing.Point(39, 175);
            this.virtualMemoryLabel.Name = "virtualMemoryLabel";
            this.virtualMemoryLabel.Size = new System.Drawing.Size(616, 15);
            this.virtualMemoryLabel.TabIndex = 30;
            this.virtualMemoryLabel.Text = " ";
            this.virtualMemoryLabel.TextAlignLocked = false;
            this.virtualMemoryLabel.TextColorKey = "FormHealthChecks.SysCheckText";
            this.virtualMemoryLabel.TextDatabaseKey = null;
            this.virtualMemoryLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ErrorText;
            this.virtualMemoryLabel.TextMargin = 0;
            this.virtualMemoryLabel.TextOpacity = ((byte)(255));
            this.virtualMemoryLabel.TextTrimming = StringTrimming.Word;
            this.virtualMemoryLabel.TextUseParentText = true;
            this.virtualMemoryLabel.Trimming = StringTrimming.Word;
            // 
            // diskHeading
            // 
            this.diskHeading.AllowTextWrap = true;
            this.diskHeading.BackgroundBitmapKey = null;
            this.diskHeading.DatabaseKey = null;
            this.diskHeading.Font = new System.Drawing.Font("Arial", 10.0f);
            this.diskHeading.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ErrorText;
            this.diskHeading.ForeColor = System.Drawing.Color.White;
            this.diskHeading.HighlightColorKey = "TabularTransparentLabel.Hilight";
            this.diskHeading.Highlighted = false;
            this.diskHeading.Location = new System.Drawing.Point(39, 210);
            this.diskHeading.Name = "diskHeading";
            this.diskHeading.Size = new System.Drawing.Size(616, 15);
            this.diskHeading.TabIndex = 31;
            this.diskHeading.Text = " ";
            this.diskHeading.TextAlignLocked = false;
            this.diskHeading.TextColorKey = "FormHealthChecks.SysCheckText";
            this.diskHeading.TextDatabaseKey = null;
            this.diskHeading.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ErrorText;
            this.diskHeading.TextMargin = 0;
            this.diskHeading.TextOpacity = ((byte)(255));
            this.diskHeading.TextTrimming = StringTrimming.Word;
            this.diskHeading.TextUseParentText = true;
            this.diskHeading.Trimming = StringTrimming.Word;
            // 
            // FormHealthChecks
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.diskHeading);
            this.Controls.Add(this.virtualMemoryLabel);
            this.Controls.Add(this.physicalMemoryLabel);
            this.Controls.Add(this.memoryHeading);
            this.Controls.Add(this.computerNameLabel);
            this.Controls.Add(this.colorVerifyHeading);
            this.Controls.Add(this.continueLbl);
            this.Controls.Add(this.reflection);
            this.Controls.Add(this.continueBtn);
            this.Controls.Add(this.blueLabel);
            this.Controls.Add(this.greenLabel);
            this.Controls.Add(this.redLabel);
            this.Controls.Add(this.panelBlue);
            this.Controls.Add(this.panelGreen);
            this.Controls.Add(this.panelRed);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.listViewHeading);
            this.Controls.Add(this.sysCheckHeading);
            this.Controls.Add(this.navPanel);
            this.Controls.Add(this.sysCheckDisplay);
            this.MessageTextKey = "FormHealthChecks.Message";
            this.Name = "FormHealthChecks";
            this.Text = "FormHealthChecks";
            this.Controls.SetChildIndex(this.sysCheckDisplay, 0);
            this.Controls.SetChildIndex(this.navPanel, 0);
            this.Controls.SetChildIndex(this.sysCheckHeading, 0);
            this.Controls.SetChildIndex(this.listViewHeading, 0);
            this.Controls.SetChildIndex(this.listView1, 0);
            this.Controls.SetChildIndex(this.panelRed, 0);
            this.Controls.SetChildIndex(this.panelGreen, 0);
            this.Controls.SetChildIndex(this.panelBlue, 0);
            this.Controls.SetChildIndex(this.redLabel, 0);
            this.Controls.SetChildIndex(this.greenLabel, 0);
            this.Controls.SetChildIndex(this.blueLabel, 0);
            this.Controls.SetChildIndex(this.continueBtn, 0);
            this.Controls.SetChildIndex(this.reflection, 0);
            this.Controls.SetChildIndex(this.continueLbl, 0);
            this.Controls.SetChildIndex(this.colorVerifyHeading, 0);
            this.Controls.SetChildIndex(this.computerNameLabel, 0);
            this.Controls.SetChildIndex(this.memoryHeading, 0);
            this.Controls.SetChildIndex(this.physicalMemoryLabel, 0);
            this.Controls.SetChildIndex(this.virtualMemoryLabel, 0);
            this.Controls.SetChildIndex(this.diskHeading, 0);
            this.ResumeLayout(false);

        }
        #endregion 

        #region Delegates

        /// <summary>
        /// Typed delegates used with BeginInvoke to run device-event handlers on the UI thread;
        /// each parameter list matches the method it wraps.
        /// </summary>
        private delegate void InputDeviceInitDoneDelegate(string deviceName , string deviceStatus, int errorCode, bool showDevice, bool showHelp);

        private delegate void InputDeviceInitStartedDelegate(string deviceName , string deviceStatus);

        private delegate void InputDeviceSetupCompleteDelegate();

        private delegate void InputDeviceSetupStartedDelegate();

        #endregion

        #region Properties

        /// <summary>
        /// Casts the base Controller to this screen's controller type; a controller of any other
        /// type throws InvalidCastException on first use.
        /// </summary>
        private FormHealthChecksController MyController
        {
            //----------
            get
            {
                return (FormHealthChecksController)Controller;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called when the view is activated; resets the display
        /// and starts the health checks
        /// </summary>
        public void KioskViewActivated()
        {
            // Setup status list view
            listView1.Items.Clear();

            // Copies the controller's ordering so the row index cells stay fixed for this
            // activation.
            _deviceDisplayList = new List<string>(MyController.GetOrderedDeviceDisplayList());

            // Sorter set before rows are added, so each Add and Insert goes through
            // ListViewDeviceComparer.
            listView1.ListViewItemSorter = new ListViewDeviceComparer();

            // Gives the controller this screen's view settings before the checks start.
            MyController.vs = m_viewSettings;

            // set listView Columns
            this.MessageTextKey = "FormHealthChecks.Message";
            // Localises the message and the three column headers through the media layer on every
            // activation.
            this.MessageText = _mm.GetTextString("FormHealthChecks.Message");
            this.deviceName.Text = _mm.GetTextString("FormHealthChecks.DeviceColumnLabel");
            this.status.Text = _mm.GetTextString("FormHealthChecks.StatusColumnLabel");
            this.devInfo.Text = _mm.GetTextString("FormHealthChecks.InfoColumnLabel");
            this.listView1.Font = _mm.GetFontForCategory(TextCategory.ButtonText);

            // Clear disk status (in case of retry)
            if (diskLabels != null)
            {
                // Removes each disk label added by an earlier run before the list is dropped;
                // GetDiskStatus rebuilds it.
                for (int i = 0; i < diskLabels.Count; i++)
                {
                    this.Controls.Remove((Control)diskLabels[i]);
                }

                diskLabels = null;
            }

            // Update system check frame
            sysCheckDisplay.Update();

            // Hide computerName while we determine its value
            computerNameLabel.Text = " ";
            // Update repaints at once, because the checks that follow run on the UI thread and
            // block normal painting.
            computerNameLabel.Update();

            // Header rows: memory is Memory/Total/Available, disk is Drive/Capacity/Available,
            // filling the three shared columns.
            memoryHeading.FieldValues = new string[3] {
            _mm.GetTextString("FormHealthChecks.Memory"),
            _mm.GetTextString("FormHealthChecks.Total"),
            _mm.GetTextString("FormHealthChecks.Available")
        };

            diskHeading.FieldValues = new string[3] {
            _mm.GetTextString("FormHealthChecks.Drive"),
            _mm.GetTextString("FormHealthChecks.Capacity"),
            _mm.GetTextString("FormHealthChecks.Available")
        };

            // Hide navPanel until the checks complete
            navPanel.Visible = false;
            // Continue controls stay hidden until DeviceSetupComplete decides whether setup mode
            // allows them.
            continueBtn.Visible = false;
            continueLbl.Visible = false;
            reflection.Visible = false;

            // Start the health checks shortly
            mTimer = new System.Windows.Forms.Timer();
            // A 250 ms delay lets activation return before the blocking checks begin.
            mTimer.Interval = 250;
            mTimer.Tick += new EventHandler(mTimer_Elapsed);
            mTimer.Enabled = true;

            // Audio playback starts while the timer is still pending.
            PlayAudio();
        }

        /// <summary>
        /// Back navigation is hidden on this screen.
        /// </summary>
        public override bool PreviousVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Start Over is hidden on this screen.
        /// </summary>
        public override bool StartOverVisible
        {
            get { return false; }
        }

        //----------
        private void mTimer_Elapsed(object sender, System.EventArgs e)
        {
            //----------
            if (mTimer == null)
                return;

            // Tears the timer down first so this handler runs once per activation.
            mTimer.Tick -= new EventHandler(mTimer_Elapsed);
            mTimer.Enabled = false;
            mTimer.Dispose();
            mTimer = null;

            // Removing before adding leaves exactly one subscription even if an earlier activation
            // left a handler attached.
            MyController.DeviceInitEvent -= new DeviceInitEventHandler(MyController_DeviceInitEvent);
            MyController.DeviceInitEvent += new DeviceInitEventHandler(MyController_DeviceInitEvent);

            // Repaints the frame and heading before the computer name is filled in.
            sysCheckDisplay.Update();
            sysCheckHeading.Update();

            // Show computerName
            computerNameLabel.Text = MyController.ComputerName;
            computerNameLabel.Update();

            // Redraw memory and disk headings
            memoryHeading.Update();
            diskHeading.Update();

            // Network conflicts are checked first and can open modal dialogs before the memory and
            // disk figures appear.
            GetNetworkStatus();
            // A failure in either kernel32 read is logged, and the device checks still start
            // below.
            try { GetMemoryStatus(); GetDiskStatus(); }
            catch (Exception ex) { MyController.LogMsg(ex.ToString(), "Error"); }   // no kernel32 (Mono): no memory/disk figures

            // Starts device initialisation, whose progress comes back through DeviceInitEvent.
            MyController.BeginHealthChecks();
        }

        //----------
        private void MyController_DeviceInitEvent(object sender, DeviceInitEventArgs e)
        {
            // Each case either calls its handler directly on the UI thread or queues it with
            // BeginInvoke, which returns without waiting; event types not listed are ignored.
            switch (e.EventType)
            {
                case DeviceInitEventArgs.DeviceInitEventType.DeviceInitProcessingStarted:
                    if (this.InvokeRequired)
                    {
                        InputDeviceSetupStartedDelegate myDelegate = new InputDeviceSetupStartedDelegate(DeviceInitProcessStarted);
                        this.BeginInvoke(myDelegate);
                    }
                    else
                    {
                        DeviceInitProcessStarted();
                    }
                    break;

                case DeviceInitEventArgs.DeviceInitEventType.DeviceInitComplete:
                    if (this.InvokeRequired)
                    {
                        InputDeviceInitDoneDelegate myDelegate = new InputDeviceInitDoneDelegate(DeviceInitDone);
                        // Event fields are unpacked into an object array whose order must match
                        // InputDeviceInitDoneDelegate's parameters.
                        this.BeginInvoke(myDelegate, new object[] { e.DeviceNameText, e.DeviceInitStatus, e.ErrorCode, e.ShowDevice, e.ShowHelp });
                    }
                    else
                    {
                        DeviceInitDone(e.DeviceNameText, e.DeviceInitStatus, e.ErrorCode, e.ShowDevice, e.ShowHelp);
                    }
                    break;

                case DeviceInitEventArgs.DeviceInitEventType.DeviceInitProcessingComplete:
                    if (this.InvokeRequired)
                    {
                        InputDeviceSetupCompleteDelegate myDelegate = new InputDeviceSetupCompleteDelegate(DeviceSetupComplete);
                        this.BeginInvoke(myDelegate);
                    }
                    else
                    {
                        DeviceSetupComplete();
                    }

                    break;
            }
        }

        //----------
        private void DeviceInitProcessStarted()
        {
            // Placeholder row whose hidden cells hold CHECKING and 99999 instead of a device key
            // and list position; DeviceSetupComplete removes the last row when processing ends.
            ListViewItem item = new ListViewItem(new string[5] { _mm.GetTextString("Common.Checking") , "" , "" , "CHECKING" , "99999" });
            listView1.BeginUpdate();
            listView1.Items.Add(item);
            listView1.EndUpdate();
            // Scrolls to the newest row and repaints immediately.
            listView1.EnsureVisible(listView1.Items.Count - 1);
            listView1.Refresh();
        }

        //----------
        private void DeviceInitStarted(string deviceName , string deviceStatus)
        {
            // Row for a device still in progress: localised name, a Checking status, an empty info
            // cell, then the raw key and its position in _deviceDisplayList.
            ListViewItem item = new ListViewItem((new string[5] { _mm.GetTextString(deviceName) , _mm.GetTextString("Common.Checking") , "" , deviceName , _deviceDisplayList.IndexOf(deviceName).ToString() }));
            listView1.BeginUpdate();
            listView1.Items.Add(item);

            listView1.EndUpdate();
            listView1.EnsureVisible(listView1.Items.Count - 1);
            listView1.Refresh();
        }

        //----------
        private void DeviceInitDone(string deviceName, string deviceStatus, int errorCode, bool showDevice, bool showHelp)
        {
            // Devices with showDevice false add no rows, but their help handling below still runs.
            if (showDevice)
            {
                // Name and status are looked up as text keys; the raw device name and its order
                // index go in the hidden cells.
                ListViewItem item =
                    new ListViewItem(
                        (new string[5]
                    {
                    _mm.GetTextString(deviceName),
                    _mm.GetTextString(deviceStatus),
                    "",
                    deviceName,
                    _deviceDisplayList.IndexOf(deviceName).ToString()
                }));

                listView1.BeginUpdate();
                listView1.Items.Add(item);
                listView1.EndUpdate();

                listView1.EnsureVisible(listView1.Items.Count - 1);
                listView1.Refresh();

                try
                {
                    // The first string goes in this row's info cell; each further string gets its
                    // own row with blank name and status.
                    string[] deviceInfoStrings = MyController.GetDeviceData(deviceName);

                    if (deviceInfoStrings != null && deviceInfoStrings.Length > 0)
                    {
                        item.SubItems[2].Text = _mm.GetTextString(deviceInfoStrings[0]);

                        for (int i = 1; i < deviceInfoStrings.Length; i++)
                        {
                            // Continuation rows copy the device key and order index, so they sort
                            // with their parent device.
                            String[] info = { " ", " " , _mm.GetTextString(deviceInfoStrings[i]), deviceName , item.SubItems[4].Text };

                            listView1.BeginUpdate();
                            // Inserted just below the device row; for a device at index 4 with
                            // three info strings, the extra rows go at 5 and 6.
                            listView1.Items.Insert(item.Index + i, new ListViewItem(info));
                            listView1.EndUpdate();

                            listView1.EnsureVisible(listView1.Items.Count - 1);
                            listView1.Refresh();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An error while building info rows is logged; the device row already added
                    // stays.
                    MyController.LogMsg("Form: Problem with deviceInfo: " + ex.ToString());
                }
            }

            // Opens a modal help dialog on the UI thread when the controller supplies a help table
            // for the device.
            if (showHelp)
            {
                string helpTableName = MyController.GetHelpTableName(deviceName);

                if (helpTableName != null && helpTableName.Length > 0)
                {
                    PopUpHelp helpDialog = new PopUpHelp(helpTableName, errorCode, new string[] { _mm.GetTextString(deviceName) });
                    helpDialog.ShowDialog(this);
                    helpDialog.Dispose();
                    helpDialog = null;
                }

                // Reset after the dialog closes, or straight away when there is no help table, so
                // the controller knows help is no longer showing.
                MyController.ShowingHelp = false;
            }

            // Invalidates the form and its children and repaints now, clearing any area the dialog
            // covered.
            this.Invalidate(true);
            this.Update();
        }

        //----------
        private void DeviceSetupComplete()
        {
            // Unsubscribes so no further device events reach this form for this run.
            MyController.DeviceInitEvent -= new DeviceInitEventHandler(MyController_DeviceInitEvent);
            listView1.BeginUpdate();
            // Depends on the Checking placeholder being the last row; otherwise a device row would
            // be removed instead.
            listView1.Items.RemoveAt(listView1.Items.Count - 1);
            listView1.EndUpdate();
            listView1.Refresh();

            // In setup mode the user continues with the button; otherwise the screen saves and
            // moves on by itself.
            if (MyController.IsSetupMode())
            {
                this.MessageText = _mm.GetTextString("FormHealthChecks.DoneMessage");
                this.MessageTextKey = "FormHealthChecks.DoneMessage";
                navPanel.Visible = true;
                continueBtn.Visible = true;
                continueBtn.Enabled = true;
                reflection.Visible = true;
                continueLbl.Visible = true;
            }
            else
            {
                this.MessageText = _mm.GetTextString("FormHealthChecks.NoContinueDoneMessage");
                this.MessageTextKey = "FormHealthChecks.NoContinueDoneMessage";

                // Blocks the UI thread for DISMISSAL_DELAY before the results are saved and the
                // flow continues.
                System.Threading.Thread.Sleep(DISMISSAL_DELAY);

                SaveHealthCheckResults(listView1);

                this.MyController.ContinueTheFlow();
            }
        }

        //----------
        public virtual void SaveHealthCheckResults(ListView listView)
        {
            // File.Create replaces any earlier results file.
            string fullpath = PathAccessor.Qualify(_lastHCFileLocation);
            try
            {
                StreamWriter tw = new StreamWriter(File.Create(fullpath));
                // One line per row: each non-empty cell is written followed by a tab, hidden cells
                // included. Empty cells are skipped, so fields do not sit in fixed positions
                // across rows.
                foreach (ListViewItem row in listView.Items)
                {
                    foreach (ListViewItem.ListViewSubItem s in row.SubItems)
                    {
                        if (!String.IsNullOrEmpty(s.Text))
                        {
                            tw.Write("{0}\t", s.Text);
                        }
                    }

                    tw.WriteLine();
                }

                tw.Close();
            }
            catch (Exception ex)
            {
                // Any failure while creating or writing the file is logged and does not stop the
                // flow.
                MyController.LogMsg(ex.ToString(), "Error");
            }
        }

        //----------
        private void continueBtn_Click(object sender, EventArgs e)
        {
            // Continues the controller's flow without saving the results file.
            MyController.ContinueTheFlow();
        }

        private void GetNetworkStatus()
        {
            string[] tempData = null;
            string tempResultIP = "";
            try
            {
                // The duplicate-address lookup runs only when GetIP returns an empty result; the
                // name check below runs every time.
                if (IPHelper.GetIP().Length == 0)
                {
                    tempData = IPHelper.GetDuplicateIPAddressInfo();
                    // Element 0 is the conflicting IP and element 1 its MAC; a non-empty MAC means
                    // a duplicate was found.
                    tempResultIP = tempData[0];
                    string tempResultMAC = tempData[1];

                    if (tempResultMAC.Length > 0)  // Duplicate IP address found!
                    {
                        MyController.LogMsg(string.Format("Duplicate IP address {0} at MAC Address {1}", tempResultIP, tempResultMAC), "Error");

                        // Post dialog to alert user of duplicate ip address
                        KioskMessageBox messageBox = new KioskMessageBox();

                        messageBox.TextColor = Color.White;
                        messageBox.LabelDatabaseKeys = "Common.OK";
                        messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";

                        // Substituted message text is built first and assigned to the message box;
                        // ShowDialog then blocks until the user dismisses it.
                        string messageText = _mm.GetTextStringSubst("FormHealthChecks.DuplicateIPAddress", new string[] { tempResultIP, tempResultMAC });
                        messageBox.MessageDatabaseKey = messageText;

                        messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";

                        messageBox.ShowDialog();

                        messageBox.Dispose();
                        messageBox = null;
                    }
                }

                // Element 0 is the computer name and element 1 the other machine's IP; a non-empty
                // IP means the name is in use elsewhere.
                tempData = IPHelper.GetDuplicateComputerNameInfo();
                string tempResultComputerName = tempData[0];
                tempResultIP = tempData[1];

                if (tempResultIP.Length > 0)  // Duplicate computer name found!
                {
                    MyController.LogMsg(string.Format("Duplicate computer name {0} at IP Address {1}", tempResultComputerName, tempResultIP), "Error");

                    // Post dialog to alert user of duplicate computer name
                    KioskMessageBox messageBox = new KioskMessageBox();

                    messageBox.TextColor = Color.White;
                    messageBox.LabelDatabaseKeys = "Common.OK";
                    messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";

                    string messageText = _mm.GetTextStringSubst("FormHealthChecks.DuplicateComputerName", new string[] { tempResultComputerName, tempResultIP });
                    messageBox.MessageDatabaseKey = messageText;

                    messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";

                    messageBox.ShowDialog();

                    messageBox.Dispose();
                    messageBox = null;
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a short result array, is logged and the health checks
                // carry on.
                MyController.LogMsg(string.Format("GetNetworkStatus: {0}", ex.ToString()), "Error");
            }
        }

        /// <summary>
        /// Fills the physical and virtual memory rows and logs them as tab-separated lines.
        /// </summary>
        private void GetMemoryStatus()
        {
            StringBuilder memoryStatus = new StringBuilder();

            MEMORYSTATUSEX memoryData;
            memoryData = new MEMORYSTATUSEX();
            // GlobalMemoryStatusEx requires dwLength to be the struct size before it fills the
            // rest.
            memoryData.dwLength = (uint)Marshal.SizeOf(memoryData);
            GlobalMemoryStatusEx(ref memoryData);

            // Physical pool
            string size = ComputeSize(memoryData.ullTotalPhys);
            string freeSpace = ComputeSize(memoryData.ullAvailPhys);

            this.physicalMemoryLabel.FieldValues = new string[3] { _mm.GetTextString("FormHealthChecks.Physical") , size , freeSpace };
            physicalMemoryLabel.Update();

            memoryStatus.AppendFormat("Physical\t{0}\t{1}\n", size, freeSpace);

            // Virtual pool
            size = ComputeSize(memoryData.ullTotalVirtual);
            freeSpace = ComputeSize(memoryData.ullAvailVirtual);

            virtualMemoryLabel.FieldValues = new string[3] { _mm.GetTextString("FormHealthChecks.Virtual") , size , freeSpace };
            virtualMemoryLabel.Update();

            memoryStatus.AppendFormat("Virtual\t{0}\t{1}\n", size, freeSpace);

            MyController.LogMsg(memoryStatus.ToString());
        }

        /// <summary>
        /// Adds one tabular label per physical drive, placed under diskHeading, and logs each
        /// drive's capacity and free space.
        /// </summary>
        private void GetDiskStatus()
        {
            StringBuilder diskStatus = new StringBuilder();

            // When the drive list is null, no disk rows are added and an empty log entry is
            // written.
            string[] drives = DiskDrives.DiskDrives.PhysicalDrives;
            ulong ulAvailable = 0;
            ulong ulCapacity = 0;
            ulong ulFreeSpace = 0;

            if (drives != null)
            {

                for (int i = 0; i < drives.Length; i++)
                {
                    // The three outputs are caller-available bytes, total bytes and total free
                    // bytes; only the last two are shown.
                    GetDiskFreeSpaceExA(drives[i], ref ulAvailable, ref ulCapacity, ref ulFreeSpace);

                    string freeSpace = ComputeSize(ulFreeSpace);
                    string size = ComputeSize(ulCapacity);

                    // Each new label copies diskHeading's layout, colour key and font category so
                    // it matches the header row.
                    TabularTransparentLabel newDiskHeading = new TabularTransparentLabel();
                    newDiskHeading.FieldAlignments = diskHeading.FieldAlignments;
                    newDiskHeading.FieldWidths = diskHeading.FieldWidths;
                    newDiskHeading.Left = diskHeading.Left;
                    newDiskHeading.Width = diskHeading.Width;
                    newDiskHeading.Height = diskHeading.Height;
                    newDiskHeading.Text = " ";
                    newDiskHeading.TextColorKey = diskHeading.TextColorKey;
                    newDiskHeading.TextFontCategory = diskHeading.TextFontCategory;
                    newDiskHeading.Visible = true;
                    newDiskHeading.Name = "diskLabel" + i;
                    // Rows stack 2 pixels apart below the header; with Top 210 and Height 15,
                    // drive 0 sits at 227 and drive 1 at 244.
                    newDiskHeading.Top = diskHeading.Top + (i + 1) * (diskHeading.Height + 2);
                    newDiskHeading.FieldValues = new string[3] { drives[i] , size , freeSpace };

                    if (diskLabels == null)
                    {
                        diskLabels = new ArrayList();
                    }

                    diskLabels.Add(newDiskHeading);
                    this.Controls.Add(newDiskHeading);
                    // Brought to the front so the new label draws over the background image box.
                    newDiskHeading.BringToFront();
                    newDiskHeading.Update();

                    diskStatus.AppendFormat("{0}\t{1}\t{2}\n", drives[i], size, freeSpace);
                }
            }

            MyController.LogMsg(diskStatus.ToString());
        }

        /// <summary>
        /// Formats a byte count in gigabytes, or in megabytes below 1 GB, keeping at most one
        /// decimal place; extra digits are cut off, not rounded.
        /// </summary>
        private string ComputeSize(ulong sz)
        {
            string szStr;
            double db = (double)sz / ONE_GIG;

            string unitStr;

            // Example: 536870912 bytes is 0.5 GB, so it is shown as 512 with the megabyte label.
            if (db < 1)
            {
                db = (double)sz / ONE_MEG;
                unitStr = _mm.GetTextString("Common.MegabyteLabel");
            }
            else
            {
                unitStr = _mm.GetTextString("Common.GigabyteLabel");
            }

            szStr = db.ToString();
            int n = szStr.IndexOf(".");

            // Keeps the digit after the point; 2.75 becomes 2.7, while 1.5 and whole numbers such
            // as 3 stay as they are.
            if ((n > 0) && (n + 2 < szStr.Length))
            {
                szStr = szStr.Substring(0, n + 2);
            }

            return szStr + " " + unitStr;
        }
        #endregion
    }
}
