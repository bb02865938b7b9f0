/*
 * Lets an operator show or hide all borders at once and saves the change when the kiosk action
 * button is pressed. The form overrides the base selection form's count, localization keys and
 * bulk buttons. HandleAction saves through the controller's DoBeforeAction, and only when the data
 * has changed. The same namespace also holds a progress dialog whose controller property builds a
 * new controller on every read. It also holds a delete controller that removes all selected
 * borders and reports failure through an error type and FireFailure.
 */
using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using Velneto.PM.ModuleSupport;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.InstallBorders
{
    public class FormShowHideBorders : SelectBordersFormBase, Microsoft.ApplicationBlocks.UIProcess.IKioskActionSettings
    {
        private System.ComponentModel.Container components = null;
        public FormShowHideBorders(ViewSettings viewSettings)
            : base(viewSettings)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        protected override void updateSelectCount()
        {
            // The label shows BorderCount minus QuantityCount, so 10 borders with a quantity count
            // of 3 displays 7.
            BorderSelectCount.Text = (MyController.BorderCount - MyController.QuantityCount).ToString();

        }

        protected override void InitLocalizationMessage()
        {
            OneOfEachBtn.DatabaseKey = "Setup.BordersShowAll";
            NoneOfEachBtn.DatabaseKey = "Setup.BordersHideAll";
            NoneOfEachLbl.DatabaseKey = "FormShowHideBorders.NoneOfEachLbl";
            OneOfEachLbl.DatabaseKey = "FormShowHideBorders.OneOfEachLbl";
            BorderSelectCountLbl.DatabaseKey = "FormShowHideBorders.BorderSelectCountLbl";
        }
        protected override void NoneOfEachBtn_Click(object sender, System.EventArgs e)
        {
            // Applies quantity 0 through the base helper, then refreshes the UI so the count label
            // and controls reflect the change.
            SetProductQuantity(0);
            updateUI();
        }
        protected override void OneOfEachBtn_Click(object sender, System.EventArgs e)
        {
            // Same as the hide-all handler but with quantity 1.
            SetProductQuantity(1);
            updateUI();
        }
        #region IKioskActionSettings Members

       
        /// <summary>
        /// The kiosk action is always visible, and its graphic and text come from the fixed
        /// database keys below.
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

        #endregion
        /// <summary>
        /// Both branches end in base.HandleAction, so navigation continues even when the save fails
        /// or nothing changed.
        /// </summary>
        public override void HandleAction()
        {
            KioskMessageBox dlg = new KioskMessageBox();
            dlg.TextColor = System.Drawing.Color.White;
            dlg.BackgroundDatabaseKey = @"Dialog.Background.Alert";
            dlg.MessageDatabaseKey = "ProgressDialogInstallBorders.PleaseWait";
            dlg.BringToFront();
            dlg.Show();
            // Forces the wait dialog to paint before the synchronous save below blocks the UI
            // thread.
            dlg.Update();
            if (hasDataChanged() == true)
            {
                 // The wait dialog stays up for the whole save and is closed only after it
                 // returns.
                 bool updatestatus =UpdateBorderShowHideStatus();
                 dlg.Close();

                // A new dialog is built for the result instead of reusing the closed wait dialog,
                // and it auto-dismisses after 20 seconds.
                dlg = new KioskMessageBox();
                dlg.TextColor = System.Drawing.Color.White;
                dlg.BackgroundDatabaseKey = @"Dialog.Background.Alert";
                dlg.MessageDatabaseKey = "ProgressDialogInstallBorders.PleaseWait";
                dlg.LabelDatabaseKeys = "Common.OK";
                dlg.ButtonDatabaseKeys = "Common.SmallDone";
                dlg.AutoDismissSeconds = 20;

                // The success or database-error message key is chosen from the boolean returned by
                // the save.
                if (updatestatus)
                {
                    dlg.MessageDatabaseKey = "FormShowHideBorders.SuccessMessage";
                    
                }
                else
                {
                    dlg.MessageDatabaseKey = "ProgressDialogInstallBorders.Failure.DataBaseError";
                    
                }
                // Shown modally, so base.HandleAction runs only after the user dismisses the
                // dialog or it times out.
                dlg.ShowDialog();
                base.HandleAction();
            }
            else
            {
                dlg.Close();
                base.HandleAction();
            }
        }

        

        /// <summary>
        /// The save result is exactly what the controller's DoBeforeAction returns.
        /// </summary>
        private bool UpdateBorderShowHideStatus()
        {
             return MyController.DoBeforeAction();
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Size = new System.Drawing.Size(300, 300);
            this.Text = "FormSelectBordersToInstall";
            this.MessageTextKey = "FormShowHideBorders.Message";
        }
        #endregion
    }

    public class ProgressDialogGetCDBorders : ProgressDialogInstallBorders
    {
        public ProgressDialogGetCDBorders()
            : base()
        {
        }
        /// <summary>
        /// Each read constructs a new controller bound to this dialog, so two reads return two
        /// distinct instances.
        /// </summary>
        public override IDialogProgressController MyController
        {
            get
            {
                ProgressDialogGetCDBordersController controller = new ProgressDialogGetCDBordersController(this);
                return controller;
            }
        }
    }

    public class ProgressDialogDeleteBordersController : BorderProgress
    {
        public ProgressDialogDeleteBordersController(DialogProgress parentForm) : base(parentForm)
        {
            mLog = new LoggingHelper("DeleteSelectedBorders");
        }

        public override void HandleActions()
        {
            // The handler is attached before the delete, so events raised during
            // BorderDeleteAllSelected reach OnBorderFilesEvent; each call of HandleActions adds it
            // again.
            mBorderObject.OnBorderFilesEvent +=
                new BorderFilesEventHandler(OnBorderFilesEvent);

            try
            {
                mBorderObject.BorderDeleteAllSelected();
            }
            catch (System.Exception e)
            {
                // On any exception the message is logged, the error type is set to DataBaseError,
                // and FireFailure is called so the dialog can report the failure.
                mLog.LogEvent(EventSeverity.Error, "Failed to Delete Borders " + e.Message);
                mErrorType = "DataBaseError";
                FireFailure();
            }
        }
    }
}
