/*
 * Implements the border selection screen in delete mode: the customer marks installed borders, and
 * the action button (trash-can graphic, Delete text, always visible) deletes them. HandleAction
 * shows a please-wait box while the controller's DoBeforeAction runs. It then either reports that
 * nothing was selected or asks for confirmation. On Yes, a ProgressDialogDeleteBorders does the
 * deleting, and its DialogResult decides between a success message followed by the base action, or
 * a database error message that leaves the screen as it is.
 */
using System.Windows.Forms;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.InstallBorders
{
    public class FormSelectBordersToDelete : SelectBordersFormBase, IKioskActionSettings
    {
        private System.ComponentModel.Container components = null;


        #region CONSTRUCTORS / DISPOSE
        public FormSelectBordersToDelete(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();

        }

        #endregion

        #region IKIOSKFORM IMPLEMENTATION
        /// <summary>
        /// Every message is a new KioskMessageBox. The first one is modeless, with Show plus Update
        /// painting it at once, so it stays up while DoBeforeAction runs; it is closed before
        /// either later box opens.
        /// </summary>
        public override void HandleAction()
        {
            KioskMessageBox KioskfrmMsgBox = new KioskMessageBox();

            KioskfrmMsgBox.TextColor = Color.White;
            KioskfrmMsgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            KioskfrmMsgBox.MessageDatabaseKey = "ProgressDialogInstallBorders.PleaseWait";
            KioskfrmMsgBox.BringToFront();
            KioskfrmMsgBox.Show();
            KioskfrmMsgBox.Update();
            MyController.DoBeforeAction();
            // hasDataChanged is asked only after DoBeforeAction has returned.
            if (this.hasDataChanged())
            {
                KioskfrmMsgBox.Close();
                KioskfrmMsgBox = new KioskMessageBox();
                KioskfrmMsgBox.TextColor = Color.White;
                KioskfrmMsgBox.BackgroundDatabaseKey = "Dialog.Background.Question";
                KioskfrmMsgBox.MessageDatabaseKey = "FormSelectBordersToDelete.ConfirmDeleteBorders";
                KioskfrmMsgBox.LabelDatabaseKeys = "Common.Yes,Common.No";
                KioskfrmMsgBox.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
                KioskfrmMsgBox.ShowDialog();

                // ButtonPressed 0 is the first button, Yes/Continue. No closes the question and
                // leaves the screen unchanged, with no further message.
                if (KioskfrmMsgBox.ButtonPressed == 0)
                {
                    bool success;
                    ProgressDialogDeleteBorders dlg = new ProgressDialogDeleteBorders();
                    DialogResult result = dlg.ShowDialog();

                    // Only DialogResult.OK counts as success; any other result, a cancelled dialog
                    // included, takes the error path.
                    if (result == DialogResult.OK)
                    {
                        success = true;
                    }
                    else
                    {
                        success = false;
                    }
                    KioskfrmMsgBox = new KioskMessageBox();
                    KioskfrmMsgBox.TextColor = Color.White;
                    KioskfrmMsgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    KioskfrmMsgBox.LabelDatabaseKeys = "Common.OK";
                    KioskfrmMsgBox.ButtonDatabaseKeys = "Common.SmallDone";

                    if (success)
                    {
                        KioskfrmMsgBox.MessageDatabaseKey = "FormSelectBordersToDelete.SuccessMessage";
                        KioskfrmMsgBox.ShowDialog();
                        // The base action runs only after a successful delete, once the customer
                        // has dismissed the success message.
                        base.HandleAction();
                    }
                    else
                    {
                        KioskfrmMsgBox.MessageDatabaseKey = "ProgressDialogInstallBorders.Failure.DataBaseError";
                        KioskfrmMsgBox.ShowDialog();
                        // Returns without the base action, so the customer stays on this screen.
                        return;
                    }
                }
            }
            else
            {
                KioskfrmMsgBox.Close();
                KioskfrmMsgBox = new KioskMessageBox();
                KioskfrmMsgBox.TextColor = Color.White;
                KioskfrmMsgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                KioskfrmMsgBox.MessageDatabaseKey = "FormSelectBordersToDelete.NoBorderSelectedMessage";
                KioskfrmMsgBox.LabelDatabaseKeys = "Common.OK";
                KioskfrmMsgBox.ButtonDatabaseKeys = "Common.SmallDone";
                KioskfrmMsgBox.ShowDialog();
            }
        }

        /// <summary>
        /// Hides the horizontal rule and the current-language line, shows the language info button
        /// and its label, and turns showLanguageIcon on.
        /// </summary>
        protected override void InitLocalizationMessage()
        {
            this.MessageTextKey = "FormSelectBordersToDelete.Message";
            this.panelHorzLine.Visible = false;
            this.currentLangLabel.Visible = false;
            this.currentLangValue.Visible = false;
            this.languageInfoBtn.Visible = true;
            this.languageInfoLabel.Visible = true;
            this.showLanguageIcon = true;
        }

        /// <summary>
        /// The action settings (IKioskActionSettings) keep the Delete button visible whatever is
        /// selected; HandleAction handles the empty selection itself.
        /// </summary>
        public bool ActionVisible
        {
            get { return true; }
        }

        public string ActionGraphicKey
        {
            get { return "Setup.DeleteTrashCan"; }
        }

        public string ActionTextKey
        {
            get { return "Setup.Delete"; }
        }


        #endregion

        /// <summary>
        /// Disposes the designer's component container before the base form's own disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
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
            this.Text = "FormSelectBordersToDelete";
        }
        #endregion
    }
}
