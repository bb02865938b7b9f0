/*
 * Runs a numbered sequence of controller steps on a thread-pool thread while a kiosk form shows
 * progress, two status messages and a per-host summary table. Activation resets the step counter,
 * subscribes to the controller's message event and starts the worker. Each worker step calls
 * DoStep, copies the controller's messages to the labels and advances the progress bar. A failed
 * step stops the loop with currentStep still on that step, and the Retry, Continue and Exit
 * buttons, driven by the controller's choice flags, decide whether it reruns, is skipped, or the
 * flow leaves. When every step passes, a finished dialog is shown and then the controller
 * navigates on.
 */
using System;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.InstallBorders
{
    public partial class FormInstallMultiHeadBordersXL : Velneto.PM.GUIComponents.SetupKioskFormBaseXL, IKioskViewTransition, IKioskNavigationPanelSettings
    {
        public FormInstallMultiHeadBordersXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
			m_EventLogger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormInstallMultiHeadBorders");
        }

        public void KioskViewActivated()
        {
			Label1.Text = "";
			Label2.Text = "";

            MyController.currentShowChoices = eShowChoices.NONE;

            SystemSummay_listView.Visible = false;

            // Steps run from 0 through max_step inclusive, so a MaxSteps of 3 means four DoStep
            // calls.
            currentStep = 0;
            max_step = MyController.MaxSteps;

            this.Slot.Text = _mm.GetTextString("MHU.Slot");
            this.Hostname.Text = _mm.GetTextString("MHU.Hostname");
            this.Group.Text = _mm.GetTextString("MHU.Group");
            this.SystemStatus.Text = _mm.GetTextString("FormHealthChecks.StatusColumnLabel");

            // The bar starts at 1 and gains 1 per successful step; with max_step 3 the fourth step
            // would pass Maximum, which PerformStep clamps to 3.
            progressBar.Minimum = 1;
            progressBar.Maximum = max_step;
            progressBar.Value = 1;
            progressBar.Step = 1;

            // Don't register second time
            MyController.MessageReady -= MyController_MessageReady;
            MyController.MessageReady += MyController_MessageReady;

            MyController.EnteringForm();

            UpdateSystemSummaryTable();

            // Only show list after initial set up
            SystemSummay_listView.Visible = true;

            SetupChoices();

            // Called on the UI thread here, so the steps are queued to the thread pool rather than
            // run inline.
            DoStepsInit(null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Reset in case controller reused
                MyController.MessageReady -= MyController_MessageReady;
            }
            base.Dispose(disposing);
        }

        private void DoStepsInit(object obj)
        {
            // The worker is queued only when called from the UI thread; if the pool refuses the
            // item, DoSteps runs inline and blocks the UI thread, sleeps included, until the loop
            // ends.
            if (!InvokeRequired && !System.Threading.ThreadPool.QueueUserWorkItem(DoSteps))
            {
                m_EventLogger.LogWarn("ThreadPool.QueueUserWorkItem failed. Using main GUI thread instead ...");
                DoSteps(null);
            }
        }

        private void DoSteps(object obj)
        {
            // currentStep is shared with the button handlers: a failure breaks out with it still
            // on the failing step, so Retry reruns that step and Continue increments past it
            // before restarting this loop.
            while (currentStep <= max_step)
            {
                if (false == MyController.DoStep(currentStep))
                {
                    SetLabelText(Label1, MyController.LblMessage);
                    SetLabelText(Label2, MyController.LblMessage2);
                    break;
                }

                SetLabelText(Label1, MyController.LblMessage);
                SetLabelText(Label2, MyController.LblMessage2);

                currentStep++;

                SetProgressBarStep();

                // Pauses only after a successful step, never after a failure.
                System.Threading.Thread.Sleep(WAIT_AFTER_EACH_STEP_SECONDS*1000);
            }

            // Runs after either outcome so the buttons match the controller's choice flags, for
            // example after a failure.
            SetupChoices();

            // Finish up
            if (currentStep > max_step)
            {
                // The dialog is built and shown on the UI thread; the handler is removed first so
                // later messages stop updating the form, and navigation waits until the dialog
                // closes or auto-dismisses after 60 seconds.
                BeginInvoke(new System.Windows.Forms.MethodInvoker(delegate
                {
                    MyController.MessageReady -= MyController_MessageReady;

                    dlg = new KioskMessageBoxXL();
                    dlg.TopMost = true;
                    dlg.TextColor = System.Drawing.Color.White;
                    dlg.LabelDatabaseKeys = "Common.OK";
                    dlg.ButtonDatabaseKeys = "Common.SmallDone";
                    dlg.MessageDatabaseKey = "FormInstallBorders.InstallAllBordersFinished";
                    dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    dlg.AutoDismissSeconds = 60;
                    dlg.ShowDialog();
                    dlg = null;

                    MyController.NavigateContinue();
                }));
            }
        }


        public void MyController_MessageReady()
        {
            // Events raised off the UI thread are reposted through BeginInvoke and return at once;
            // the posted call then runs the body below.
            if (InvokeRequired)
            {
                BeginInvoke(new InstallMultiHeadBordersMessageReadyHandler(MyController_MessageReady));
                return;
            }
            SetLabelText(Label1, MyController.LblMessage);
            SetLabelText(Label2, MyController.LblMessage2);

            UpdateSystemSummaryTable();

            // Remove-then-add leaves exactly one subscription.
            MyController.MessageReady -= MyController_MessageReady;
            MyController.MessageReady += MyController_MessageReady;

            // dlg is set only while the finished dialog is open.
            if (dlg != null)
            {
                dlg.Refresh();
            }
        }


        /// <summary>
        /// A call from the worker is posted asynchronously, so the label may update after the
        /// worker has moved on.
        /// </summary>
        private void SetLabelText(Label label, string text)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new SetLabelText_D(SetLabelText), new object[] { label, text });
                return;
            }
            label.Text = text;
        }

        private void SetProgressBarStep()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new System.Windows.Forms.MethodInvoker(SetProgressBarStep));
                return;
            }

            progressBar.PerformStep();

            if (dlg != null)
            {
                dlg.Refresh();
            }
        }

        private void SetupChoices()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new System.Windows.Forms.MethodInvoker(SetupChoices));
                return;
            }

            // Each button and its caption label read the same controller flag so they show and
            // hide together.
            btnRetry.Visible = MyController.ChoiceAvailRetry();
            btnContinue.Visible = MyController.ChoiceAvailContinue();
            btnExit.Visible = MyController.ChoiceAvailExit();

            RetryLbl.Visible = MyController.ChoiceAvailRetry();
            ContinueLbl.Visible = MyController.ChoiceAvailContinue();
            ExitLbl.Visible = MyController.ChoiceAvailExit();
        }
        private void btnContinue_Click(object sender, EventArgs e)
        {
            m_EventLogger.LogInfo("btnContinue_Click");

            MyController.currentShowChoices = eShowChoices.NONE;
            SetupChoices();
            // Skips the failed step; if it was the last one, currentStep exceeds max_step, the
            // loop is not entered and the finished dialog appears at once.
            currentStep++;

            DoStepsInit(null);
        }

        private void btnRetry_Click(object sender, EventArgs e)
        {
            m_EventLogger.LogInfo("btnRetry_Click");

            // currentStep is left unchanged so the failed step is attempted again.
            MyController.currentShowChoices = eShowChoices.NONE;
            SetupChoices();

            DoStepsInit(null);
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            m_EventLogger.LogInfo("btnExit_Click");

            // Leaves without running the remaining steps or showing the finished dialog.
            MyController.NavigateContinue();
        }

        private void UpdateSystemSummaryTable()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new System.Windows.Forms.MethodInvoker(UpdateSystemSummaryTable));
                return;
            }

            // Rebuilt from scratch on each call, one row per host in HostSlots key order.
            SystemSummay_listView.Items.Clear();

            var host_slots = MyController.HostSlots;
            foreach (string host in host_slots.Keys)
            {
                HostInfo info = host_slots[host];

                // Slot numbers appear as text, except the two special slot values, which get the
                // APEX and HOST captions.
                string slot_name = info.Slot.ToString() ?? "";
                if (info.Slot == SLOT_APEX)
                {
                    slot_name = "(APEX)";
                }
                else if (info.Slot == SLOT_HOST)
                {
                    slot_name = "(HOST)";
                }
                // Column order is slot, hostname, group, status, matching the headers set on
                // activation; the fifth column stays empty.
                var item = new ListViewItem(new string[]
                        {
                            slot_name,
                            info.Hostname,
                            info.Group,
                            info.Status,
                            null
                        });
                // A host is shown in red when either its ping or its availability check is false.
                if ((info.PingResult == false) || (info.AvailResult == false))
                {
                    item.ForeColor = System.Drawing.Color.Red;
                }
                SystemSummay_listView.Items.Add(item);
            }
        }
    }
}
