/*
 * Shows one set of process control strip readings, with batch number, date and a colour-coded
 * result, all read from the controller held by the base class. The readings are Dmin, LD, HD and
 * Dmax for cyan, magenta and yellow, plus a single XbYb value. Activating the view tells the
 * controller the form is entering, subscribes to StateChanged and redraws; removing the view
 * unsubscribes. Each StateChanged is moved onto the UI thread before the redraw. The one button
 * left visible hands completion back to the controller.
 */
using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.Views.SelectionViews;
using Velneto.PM.AppObjects;
using Velneto.DPS.AppObjects;
using Velneto.DPS.SupportHelpers.Navigation;

namespace Velneto.DPS.Admin.Tools
{
    public partial class FormFilmProcessorLog : FormSetupBase, IKioskViewTransition, IKioskViewTransition3
    {
        #region Controller
        /// <summary>
        /// The form only reads from this contract. The readings, date, batch number and status are
        /// shown only once InitDone is true. StateChanged may be raised on any thread because the
        /// handler marshals it.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            bool InitDone { get; }
            int DminC { get; }
            int DminM { get; }
            int DminY { get; }
            int LDC { get; }
            int LDM { get; }
            int LDY { get; }
            int HDC { get; }
            int HDM { get; }
            int HDY { get; }
            int DmaxC { get; }
            int DmaxM { get; }
            int DmaxY { get; }
            int Xbyb { get; }
            string Date { get; }
            string BatchNumber { get; }
            int ProcessStatus { get; }
            void DoneButtonClicked();
            event DensoscanEventHandler StateChanged;
        }
        #endregion

        #region Private Members
        private LoggingHelper _log = new LoggingHelper("FormFilmProcessorLog");

        #endregion

        #region Event Handlers

        #region Control
        public FormFilmProcessorLog(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            // Cancel, its label and the rule are hidden, so the Save button, relabelled Done
            // through its text key, is the only action on the form.
            this.btnSave.Enabled = true;
            this.lblSave.TextDatabaseKey = "Common.Done";
            this.btnCancel.Visible = false;
            this.lblCancel.Visible = false;
            this.rule.Visible = false;
        }
        #endregion

        #region Standard Overrides
        public void KioskViewActivated()
        {
            MyController.EnteringForm();
            // This subscribes after EnteringForm, so a StateChanged raised during that call is not
            // received. The RefreshView that follows reads whatever state the controller reached.
            MyController.StateChanged += new DensoscanEventHandler(MyController_StateChanged);
            RefreshView();
        }

        public void KioskViewRemoved()
        {
            // A new delegate instance still removes the earlier subscription because delegates
            // compare equal by target and method. Without this, a removed view would keep
            // redrawing.
            MyController.StateChanged -= new DensoscanEventHandler(MyController_StateChanged);
        }

        protected override void btnSave_Click(object sender, EventArgs e)
        {
            MyController.DoneButtonClicked();
        }
        private void MyController_StateChanged()
        {
            if (this.InvokeRequired)
            {
                // This re-posts the same handler to the UI thread and returns. On that thread
                // InvokeRequired is false, so the second pass goes straight to RefreshView.
                this.BeginInvoke(new DensoscanEventHandler(MyController_StateChanged));
                return;
            }
            RefreshView();
        }
        #endregion Standard Overrides

        #region FormScanFilm Specific
        private IController MyController
        {
            get
            {
                // Throws InvalidCastException if the base controller does not implement
                // IController. Inside RefreshView that exception is caught and logged; in
                // KioskViewActivated it propagates.
                return (IController)Controller;
            }
        }

        private void RefreshView()
        {
            try
            {
                // Before the controller finishes initialising, every value label is cleared and
                // the result shows the please-wait text.
                if (!MyController.InitDone)
                {
                    valueDminC.Text = "";
                    valueDminM.Text = "";
                    valueDminY.Text = "";
                    valueLDC.Text = "";
                    valueLDM.Text = "";
                    valueLDY.Text = "";
                    valueHDC.Text = "";
                    valueHDM.Text = "";
                    valueHDY.Text = "";
                    valueDmaxC.Text = "";
                    valueDmaxM.Text = "";
                    valueDmaxY.Text = "";
                    valueXbyb.Text = "";
                    valueBatchNumber.Text = "";
                    valueDate.Text = "";
                    valueResults.TextDatabaseKey = "Common.PleaseWait";
                }
                else
                {
                    valueDminC.Text = MyController.DminC.ToString();
                    valueDminM.Text = MyController.DminM.ToString();
                    valueDminY.Text = MyController.DminY.ToString();
                    valueLDC.Text = MyController.LDC.ToString();
                    valueLDM.Text = MyController.LDM.ToString();
                    valueLDY.Text = MyController.LDY.ToString();
                    valueHDC.Text = MyController.HDC.ToString();
                    valueHDM.Text = MyController.HDM.ToString();
                    valueHDY.Text = MyController.HDY.ToString();
                    valueDmaxC.Text = MyController.DmaxC.ToString();
                    valueDmaxM.Text = MyController.DmaxM.ToString();
                    valueDmaxY.Text = MyController.DmaxY.ToString();
                    valueXbyb.Text = MyController.Xbyb.ToString();
                    valueBatchNumber.Text = MyController.BatchNumber;
                    valueDate.Text = MyController.Date;
                    // The int status is matched against the enum values cast to int. For any other
                    // value, such as 5, the text key becomes a single space and TextColorKey keeps
                    // whatever colour an earlier refresh set.
                    switch (MyController.ProcessStatus)
                    {
                        case (int)ProcessStatusEnum.Good:
                            valueResults.TextDatabaseKey = "FormFilmProcessorLog.GoodResult";
                            valueResults.TextColorKey = "Text.Green";
                            break;
                        case (int)ProcessStatusEnum.Warning:
                            valueResults.TextDatabaseKey = "FormFilmProcessorLog.WarningResult";
                            valueResults.TextColorKey = "Text.Yellow";
                            break;
                        case (int)ProcessStatusEnum.Bad:
                            valueResults.TextDatabaseKey = "FormFilmProcessorLog.BadResult";
                            valueResults.TextColorKey = "Text.Red";
                            break;
                        default:
                            valueResults.TextDatabaseKey = " ";
                            break;
                    }

                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown. A failure part way through can leave
                // some labels updated and the rest showing their previous values.
                _log.LogErr("Exception occurred while refreshing the UI. {0}", ex.ToString());
            }
        }

        #endregion FormScanFilm Specific

        #endregion Event Handlers

    }
}
