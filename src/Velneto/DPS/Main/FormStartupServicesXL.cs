using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Ctrls = System.Windows.Forms;
using System.Windows.Forms;
using System.IO;
using Velneto.PM.AppObjects;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.GUIComponents;
using RM = Velneto.DPS.Main.FormStartupServices;
using SM = Velneto.DPS.Main.FormStartupServices;
using Velneto.RetailPlatform.RBMSupport;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.DPS.Main
{
    public class FormStartupServicesXL :
        FormDPSBaseXL,
        IKioskViewTransition,
        IKioskActionHandler
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;
        private System.Windows.Forms.ProgressBar progressBar;
        private TransparentLabel progressLabel;
        private TransparentLabel lblServiceFailure;
        private System.Windows.Forms.ListView servicesListView;
        private TransparentLabel lblServiceStatus;
        private ImageButton btnExitToOS;
        private TransparentLabel lblExitToOS;
        private Velneto.RetailPlatform.Logging.LoggingHelper m_log;
        /// <summary>
        /// Set by any failed service report and cleared on each activation. ServiceLaunchDone reads
        /// it to choose between the results screen and closing.
        /// </summary>
        private bool _launchFailure;
        private TransparentLabel InterVideoCopyrightLabel;
        private TransparentLabel EULALabel;
        private ImageBox APEXLogo;

        /// <summary>
        /// The screen starts in the progress layout with the results and navigation buttons hidden,
        /// before any controller is involved.
        /// </summary>
        public FormStartupServicesXL(ViewSettings settings)
            : base(settings)
        {
            InitializeComponent();
            ShowProgress(true);
            ShowResults(false);
            m_log = new Velneto.RetailPlatform.Logging.LoggingHelper("FormStartupServices");
            NavigationButtonsVisible(false);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.progressLabel = new RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblServiceFailure = new RetailPlatform.Gui.WinForm.TransparentLabel();
            this.servicesListView = new System.Windows.Forms.ListView();
            this.lblServiceStatus = new RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblExitToOS = new RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnExitToOS = new RetailPlatform.Gui.WinForm.ImageButton();
            this.InterVideoCopyrightLabel = new RetailPlatform.Gui.WinForm.TransparentLabel();
            this.EULALabel = new RetailPlatform.Gui.WinForm.TransparentLabel();
            this.APEXLogo = new RetailPlatform.Gui.WinForm.ImageBox();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(720, 750);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(480, 12);
            this.progressBar.TabIndex = 5;
            // 
            // progressLabel
            // 
            this.progressLabel.BackColor = System.Drawing.Color.Transparent;
            this.progressLabel.DatabaseKey = "FormStartupServices.msgPleaseWait";
            this.progressLabel.IdentifierForControl = null;
            this.progressLabel.Location = new System.Drawing.Point(575, 700);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(770, 35);
            this.progressLabel.StaticContentControl = true;
            this.progressLabel.TabIndex = 9;
            this.progressLabel.Text = "transparentLabel1";
            this.progressLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.progressLabel.TextAlignLocked = false;
            this.progressLabel.TextColorKey = null;
            this.progressLabel.TextDatabaseKey = "FormStartupServices.msgPleaseWait";
            this.progressLabel.TextFontCategory = RetailPlatform.Media.TextCategory.PageInstructions;
            this.progressLabel.TextMargin = 0;
            this.progressLabel.TextOpacity = 255;
            this.progressLabel.TextTrimming = System.Drawing.StringTrimming.None;
            this.progressLabel.TextUseParentText = true;
            this.progressLabel.Trimming = System.Drawing.StringTrimming.None;
            // 
            // lblServiceFailure
            // 
            this.lblServiceFailure.DatabaseKey = "FormStartupServices.lblServiceFailure";
            this.lblServiceFailure.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblServiceFailure.FontCategory = RetailPlatform.Media.TextCategory.BackBodyReg;
            this.lblServiceFailure.ForeColor = System.Drawing.Color.White;
            this.lblServiceFailure.IdentifierForControl = null;
            this.lblServiceFailure.Location = new System.Drawing.Point(300, 160);
            this.lblServiceFailure.Name = "lblServiceFailure";
            this.lblServiceFailure.Size = new System.Drawing.Size(770, 85);
            this.lblServiceFailure.StaticContentControl = true;
            this.lblServiceFailure.TabIndex = 17;
            this.lblServiceFailure.Text = "transparentLabel1";
            this.lblServiceFailure.TextAlignLocked = false;
            this.lblServiceFailure.TextColorKey = null;
            this.lblServiceFailure.TextDatabaseKey = "FormStartupServices.lblServiceFailure";
            this.lblServiceFailure.TextFontCategory = RetailPlatform.Media.TextCategory.BackBodyReg;
            this.lblServiceFailure.TextMargin = 0;
            this.lblServiceFailure.TextOpacity = 255;
            this.lblServiceFailure.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblServiceFailure.TextUseParentText = true;
            this.lblServiceFailure.Trimming = System.Drawing.StringTrimming.Word;
            this.lblServiceFailure.Click += new System.EventHandler(this.transparentLabel1_Click);
            // 
            // servicesListView
            // 
            this.servicesListView.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.servicesListView.FullRowSelect = true;
            this.servicesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.servicesListView.Location = new System.Drawing.Point(300, 257);
            this.servicesListView.Name = "servicesListView";
            this.servicesListView.Size = new System.Drawing.Size(771, 537);
            this.servicesListView.TabIndex = 18;
            this.servicesListView.UseCompatibleStateImageBehavior = false;
            this.servicesListView.View = System.Windows.Forms.View.List;
            // 
            // lblServiceStatus
            // 
            this.lblServiceStatus.DatabaseKey = "FormStartupServices.ServiceStatus";
            this.lblServiceStatus.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblServiceStatus.FontCategory = RetailPlatform.Media.TextCategory.PageTitle;
            this.lblServiceStatus.ForeColor = System.Drawing.Color.White;
            this.lblServiceStatus.IdentifierForControl = null;
            this.lblServiceStatus.Location = new System.Drawing.Point(300, 32);
            this.lblServiceStatus.Name = "lblServiceStatus";
            this.lblServiceStatus.Size = new System.Drawing.Size(770, 40);
            this.lblServiceStatus.StaticContentControl = true;
            this.lblServiceStatus.TabIndex = 19;
            this.lblServiceStatus.Text = "transparentLabel1";
            this.lblServiceStatus.TextAlignLocked = false;
            this.lblServiceStatus.TextColorKey = null;
            this.lblServiceStatus.TextDatabaseKey = "FormStartupServices.ServiceStatus";
            this.lblServiceStatus.TextFontCategory = RetailPlatform.Media.TextCategory.PageTitle;
            this.lblServiceStatus.TextMargin = 0;
            this.lblServiceStatus.TextOpacity = 255;
            this.lblServiceStatus.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblServiceStatus.TextUseParentText = true;
            this.lblServiceStatus.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblExitToOS
            // 
            this.lblExitToOS.DatabaseKey = "FormStartupServices.lblExitToOS";
            this.lblExitToOS.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExitToOS.FontCategory = RetailPlatform.Media.TextCategory.BackBodyBold;
            this.lblExitToOS.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblExitToOS.IdentifierForControl = null;
            this.lblExitToOS.Location = new System.Drawing.Point(1340, 260);
            this.lblExitToOS.Name = "lblExitToOS";
            this.lblExitToOS.Size = new System.Drawing.Size(300, 85);
            this.lblExitToOS.StaticContentControl = true;
            this.lblExitToOS.TabIndex = 21;
            this.lblExitToOS.Text = "label";
            this.lblExitToOS.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblExitToOS.TextAlignLocked = false;
            this.lblExitToOS.TextColorKey = null;
            this.lblExitToOS.TextDatabaseKey = "FormStartupServices.lblExitToOS";
            this.lblExitToOS.TextFontCategory = RetailPlatform.Media.TextCategory.BackBodyBold;
            this.lblExitToOS.TextMargin = 0;
            this.lblExitToOS.TextOpacity = 255;
            this.lblExitToOS.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblExitToOS.TextUseParentText = true;
            this.lblExitToOS.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnExitToOS
            // 
            this.btnExitToOS.DatabaseKey = "FormAdminMain.btnExitToOS";
            this.btnExitToOS.FontCategory = RetailPlatform.Media.TextCategory.ButtonLabel;
            this.btnExitToOS.Hilighted = false;
            this.btnExitToOS.IdentifierForControl = null;
            this.btnExitToOS.Location = new System.Drawing.Point(1240, 260);
            this.btnExitToOS.Name = "btnExitToOS";
            this.btnExitToOS.SecureLogging = false;
            this.btnExitToOS.Size = new System.Drawing.Size(85, 85);
            this.btnExitToOS.StaticContentControl = true;
            this.btnExitToOS.TabIndex = 20;
            this.btnExitToOS.Text = null;
            this.btnExitToOS.TextAlignLocked = false;
            this.btnExitToOS.TextColorKey = null;
            this.btnExitToOS.TextDatabaseKey = null;
            this.btnExitToOS.TextFontCategory = RetailPlatform.Media.TextCategory.ButtonLabel;
            this.btnExitToOS.TextMargin = 0;
            this.btnExitToOS.TextOpacity = 255;
            this.btnExitToOS.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnExitToOS.TextUseParentText = false;
            this.btnExitToOS.Trimming = System.Drawing.StringTrimming.Word;
            this.btnExitToOS.Click += new System.EventHandler(this.btnExitToOS_Click);
            // 
            // InterVideoCopyrightLabel
            // 
            this.InterVideoCopyrightLabel.DatabaseKey = "FormStartupServices.licenseTxt";
            this.InterVideoCopyrightLabel.IdentifierForControl = null;
            this.InterVideoCopyrightLabel.Location = new System.Drawing.Point(720, 800);
            this.InterVideoCopyrightLabel.Name = "InterVideoCopyrightLabel";
            this.InterVideoCopyrightLabel.Size = new System.Drawing.Size(480, 200);
            this.InterVideoCopyrightLabel.StaticContentControl = true;
            this.InterVideoCopyrightLabel.TabIndex = 193;
            this.InterVideoCopyrightLabel.Text = "transparentLabel1";
            this.InterVideoCopyrightLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.InterVideoCopyrightLabel.TextAlignLocked = false;
            this.InterVideoCopyrightLabel.TextColorKey = null;
            this.InterVideoCopyrightLabel.TextDatabaseKey = "FormStartupServices.licenseTxt";
            this.InterVideoCopyrightLabel.TextFontCategory = RetailPlatform.Media.TextCategory.ProductCopyRight;
            this.InterVideoCopyrightLabel.TextMargin = 0;
            this.InterVideoCopyrightLabel.TextOpacity = 255;
            this.InterVideoCopyrightLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.InterVideoCopyrightLabel.TextUseParentText = true;
            this.InterVideoCopyrightLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // EULALabel
            // 
            this.EULALabel.DatabaseKey = "FormStartupServices.eulaTxt";
            this.EULALabel.IdentifierForControl = null;
            this.EULALabel.Location = new System.Drawing.Point(720, 800);
            this.EULALabel.Name = "EULALabel";
            this.EULALabel.Size = new System.Drawing.Size(480, 200);
            this.EULALabel.StaticContentControl = true;
            this.EULALabel.TabIndex = 193;
            this.EULALabel.Text = "transparentLabel1";
            this.EULALabel.TextAlignLocked = false;
            this.EULALabel.TextColorKey = null;
            this.EULALabel.TextDatabaseKey = "FormStartupServices.eulaTxt";
            this.EULALabel.TextFontCategory = RetailPlatform.Media.TextCategory.BackBodyBold;
            this.EULALabel.TextMargin = 0;
            this.EULALabel.TextOpacity = 255;
            this.EULALabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.EULALabel.TextUseParentText = true;
            this.EULALabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // APEXLogo
            // 
            this.APEXLogo.DatabaseKey = "FormStartupServices.APEXLogo";
            this.APEXLogo.IdentifierForControl = "FormStartupServices.APEXLogo";
            this.APEXLogo.Location = new System.Drawing.Point(807, 107);
            this.APEXLogo.Name = "APEXLogo";
            this.APEXLogo.Size = new System.Drawing.Size(305, 455);
            this.APEXLogo.StaticContentControl = false;
            this.APEXLogo.TabIndex = 194;
            // 
            // FormStartupServicesXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.servicesListView);
            this.Controls.Add(this.lblExitToOS);
            this.Controls.Add(this.btnExitToOS);
            this.Controls.Add(this.lblServiceFailure);
            this.Controls.Add(this.lblServiceStatus);
            this.Controls.Add(this.APEXLogo);
            this.Controls.Add(this.EULALabel);
            this.Controls.Add(this.InterVideoCopyrightLabel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.progressLabel);
            this.Name = "FormStartupServicesXL";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormStartupServices";
            this.Controls.SetChildIndex(this.backgroundPanel, 0);
            this.Controls.SetChildIndex(this.btnAdmin, 0);
            this.Controls.SetChildIndex(this.btnDevices, 0);
            this.Controls.SetChildIndex(this.btnAlarms, 0);
            this.Controls.SetChildIndex(this.btnLanguage, 0);
            this.Controls.SetChildIndex(this.btnPreview, 0);
            this.Controls.SetChildIndex(this.btnManageOrders, 0);
            this.Controls.SetChildIndex(this.btnEnterOrder, 0);
            this.Controls.SetChildIndex(this.progressLabel, 0);
            this.Controls.SetChildIndex(this.progressBar, 0);
            this.Controls.SetChildIndex(this.InterVideoCopyrightLabel, 0);
            this.Controls.SetChildIndex(this.EULALabel, 0);
            this.Controls.SetChildIndex(this.APEXLogo, 0);
            this.Controls.SetChildIndex(this.lblServiceStatus, 0);
            this.Controls.SetChildIndex(this.lblServiceFailure, 0);
            this.Controls.SetChildIndex(this.btnExitToOS, 0);
            this.Controls.SetChildIndex(this.lblExitToOS, 0);
            this.Controls.SetChildIndex(this.servicesListView, 0);
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).EndInit();
            this.ResumeLayout(false);
        }

        #region Utility Methods

        /// <summary>
        /// The cast throws InvalidCastException if the attached controller is not a
        /// FormStartupServices.IController.
        /// </summary>
        private RM.IController MyController { get { return (RM.IController)base.Controller; } }

        #endregion

        #region Implementation of IKioskViewTransition

        /// <summary>
        /// Failing to hide the host form from the taskbar is only logged, so start-up still begins.
        /// </summary>
        public void KioskViewActivated()
        {
            try
            {
                ((Form)this.Parent).ShowInTaskbar = false;
            }
            catch (Exception ex)
            {
                m_log.LogErr("An error occurred while setting properties on the Kiosk View Manager Form. {0}", ex.ToString());
            }

            // Initialize
            Velneto.RetailPlatform.Gui.WinForm.GuiUtils.SetProgressBarColors(this.progressBar,
                MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White),
                MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.FromArgb(248, 190, 62)));
            // The failure flag and progress bar are reset on every activation, so a second run
            // does not inherit the first one's state.
            _launchFailure = false;
            progressBar.Value = 0;
            ShowResults(false);
            ShowProgress(true);
            ShowInterVideoCopyright(true);
            ShowEULA(false);
            
            // Subscribe to Controller events
            MyController.ServicesListChanged -= new System.EventHandler(MyController_ServicesListChanged);
            MyController.ServicesLaunchDone -= new System.EventHandler(MyController_ServiceLaunchDone);
            // Both handlers are removed just before, so repeated activation leaves exactly one
            // subscription each. Removing a delegate that was never added changes nothing.
            MyController.ServicesListChanged += new System.EventHandler(MyController_ServicesListChanged);
            MyController.ServicesLaunchDone += new System.EventHandler(MyController_ServiceLaunchDone);
            
            // Tell Controller to proceed with startup
            MyController.BeginStartup();

        }

        private void ShowInterVideoCopyright(bool show)
        {
            this.InterVideoCopyrightLabel.Visible = show;
        }

        private void ShowEULA(bool show)
        {
            this.EULALabel.Visible = show;
        }

        #endregion

        /// <summary>
        /// The logo belongs to the progress group and disappears with the bar when the launch ends.
        /// </summary>
        private void ShowProgress(bool show)
        {
            this.progressBar.Visible = show;
            this.progressLabel.Visible = show;
            this.APEXLogo.Visible = show;
        }

        private void ShowResults(bool show)
        {
            this.lblServiceFailure.Visible = show;
            this.lblServiceStatus.Visible = show;
            this.servicesListView.Visible = show;
            this.btnExitToOS.Visible = show;
            this.lblExitToOS.Visible = show;
        }

        private void MyController_ServicesListChanged(object sender, System.EventArgs e)
        {
            // The controller may raise the event on another thread. Invoke re-enters this method
            // on the UI thread and blocks the caller until it returns.
            if (this.InvokeRequired)
            {
                EventHandler EventHandler_ControllerOnServicesListChanged = new EventHandler(this.MyController_ServicesListChanged);
                this.Invoke(EventHandler_ControllerOnServicesListChanged, new object[] { sender, e });
            }
            else
            {
                try
                {
                    // Update the progress list
                    ListViewItem lvi = new ListViewItem(new string[] { e.ToString() }, 0, ((SM.IServiceInfo)e).LaunchSuccessful ? Color.FromArgb(72, 72, 72) : Color.Red, this.servicesListView.BackColor, this.servicesListView.Font);
                    servicesListView.Items.Add(lvi);

                    // Update the progress bar
                    int percentDone = ((SM.IServiceInfo)e).PercentDone;
                    // The ProgressBar throws ArgumentOutOfRangeException for a value outside
                    // Minimum..Maximum. The catch below logs it, and the failure check still runs
                    // because it lies outside this try.
                    this.progressBar.Value = percentDone;
                    
                    if (percentDone > 5)
                    {
                        ShowInterVideoCopyright(false);
                    }

                    if (percentDone > 5)
                    {
                        ShowEULA(true);
                    }
                }
                catch (Exception ex)
                {
                    m_log.LogErr("Exception occurred while updating the service list. {0}", ex.ToString());
                }

                // Check for failure
                if (!((SM.IServiceInfo)e).LaunchSuccessful)
                {
                    // A single failed service is enough for launch-done to show the results screen
                    // instead of closing.
                    _launchFailure = true;
                    try
                    {
                        // The alert is written only when remote monitoring is enabled, and it
                        // carries the service text and product version. The outer empty catch
                        // swallows any exception from this block.
                        if (RBMHelper.Enabled)
                        {
                            RBMHelper.WriteComponentAlertMsgFile(RBMHelper.GetRBMAlertSourceName("KPK_SYS"), "PM_ST10", "SVC_FAILED_" + e.ToString() + "::" + VersionService.ProductVersion, "");
                        }

                        try
                        {
                            // The match is ordinal and case-sensitive on the service text. On a
                            // match, the file is deleted, replaced from the empty copy if that
                            // exists, and a shutdown is requested.
                            if (e.ToString().Contains("GUS"))
                            {
                                //Generic Upload Launch failure, Delete GartelioGenericUpload.mdb and replace with a Empty.mdb file to reset Generic Upload DB
                                if (File.Exists(@"E:\DPS900\config\GartelioGenericUpload.mdb"))
                                {
                                    File.Delete(@"E:\DPS900\config\GartelioGenericUpload.mdb");

                                }
                                if (File.Exists(@"E:\DPS900\config\GartelioGenericUploadEmpty.mdb"))
                                {
                                    // Copy does not overwrite, so it would throw if the delete had
                                    // not happened. Any exception here skips the shutdown and is
                                    // logged below.
                                    File.Copy(@"E:\DPS900\config\GartelioGenericUploadEmpty.mdb", @"E:\DPS900\config\GartelioGenericUpload.mdb");
                                }
                                SystemManagementUtils.ShutDown(ShutDownOption.Shutdown);
                            }

                        }
                        catch (Exception ex)
                        {
                            if (m_log != null)
                            {
                                m_log.LogErr("There was an issue attempting to replace the GartelioGenericUpload.mdb database. Exception thrown: ", System.Environment.NewLine, ex);
                            }
                        }
                        
                    }
                    catch (Exception) { }
                }
            }

            // Forces an immediate repaint, so the new row and bar value show while start-up
            // continues.
            this.Update();
        }

        private void MyController_ServiceLaunchDone(object sender, System.EventArgs e)
        {
            if (this.InvokeRequired)
            {
                EventHandler EventHandler_ControllerOnServiceLaunchDone = new EventHandler(this.MyController_ServiceLaunchDone);
                this.Invoke(EventHandler_ControllerOnServiceLaunchDone, new object[] { sender, e });
            }
            else
            {
                ShowProgress(false);
                ShowInterVideoCopyright(false);
                ShowEULA(false);
                if (_launchFailure)
                {
                    // Clears earlier touches so the failure label again needs two touches on this
                    // results screen.
                    _diagLabelTouches = 0; // Reset in case diag has been visited
                    ShowResults(true);
                }
                else
                {
                    // With no failure, the screen closes without user input.
                    HandleAction();
                    return;
                }
            }
        }

        private void btnExitToOS_Click(object sender, System.EventArgs e)
        {
            MyController.ExitToOS();
        }

        /// <summary>
        /// Counts touches on the failure label since the last launch-done with failures.
        /// </summary>
        private int _diagLabelTouches = 0; // Number of times the failure label has been touched
        // If the failure label is touched twice, the startup screen is closed.
        private void transparentLabel1_Click(object sender, System.EventArgs e)
        {
            // Pre-increment makes the second touch equal 2 and close the screen. A third touch
            // gives 3 and does nothing unless 584 resets the count.
            if (++_diagLabelTouches == 2)
            {
                HandleAction();
            }
        }

        #region Implementation of IKioskActionHandler

        public void HandleAction()
        {
            // Closes the hosting form, not only this view.
            this.ParentForm.Close();
        }

        #endregion
    }
}
