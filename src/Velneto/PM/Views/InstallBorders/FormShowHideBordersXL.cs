/*
 * Kiosk setup screen, built on the border-selection base form, on which the user marks borders to
 * show or hide. The "one of each" and "none of each" buttons set a quantity of 1 or 0 on the
 * products and then refresh the screen, and the count box shows BorderCount minus QuantityCount.
 * The action button shows a please-wait message. If data changed, it saves through the
 * controller's DoBeforeAction and shows a success or database-error dialog. Either way it then
 * calls the base action.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.PM.GUIComponentsXL;


namespace Velneto.PM.Views.InstallBorders
{
    public class FormShowHideBordersXL : SelectBordersFormBaseXL, IKioskActionSettings
    {
        #region Constructors
        public FormShowHideBordersXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            //Initialize the Form
            InitializeComponent();
        }
        #endregion

        #region Base Class Implementation
        /// <summary>
        /// Used to Update the 'Selected Count' Text Box
        /// </summary>
        protected override void updateSelectCount()
        {
            // Displays the difference rather than a selected total: for example, a BorderCount of
            // 12 and a QuantityCount of 9 shows "3".
            BorderSelectCount.Text = (MyController.BorderCount - MyController.QuantityCount).ToString();
        }

        /// <summary>
        /// Used to Initialize Localization Strings from the DB
        /// </summary>
        protected override void InitLocalizationMessage()
        {
            // Keys are looked up in the localization database, so changing a key string changes
            // which text the control shows.
            OneOfEachBtn.DatabaseKey = "Setup.BordersShowAll";
            NoneOfEachBtn.DatabaseKey = "Setup.BordersHideAll";
            NoneOfEachLbl.DatabaseKey = "FormShowHideBorders.NoneOfEachLbl";
            OneOfEachLbl.DatabaseKey = "FormShowHideBorders.OneOfEachLbl";
            BorderSelectCountLbl.DatabaseKey = "FormShowHideBorders.BorderSelectCountLbl";
        }

        /// <summary>
        /// Used to Handle Quantity assignments for "None of Each" Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void NoneOfEachBtn_Click(object sender, EventArgs e)
        {
            // Quantity 0 goes with the button keyed Setup.BordersHideAll. updateUI runs afterwards
            // so the screen reflects the new quantities.
            SetProductQuantity(0);
            updateUI();
        }
        /// <summary>
        /// Used to Handle Quantity Assignments for "One of Each"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OneOfEachBtn_Click(object sender, EventArgs e)
        {
            // Quantity 1 goes with the button keyed Setup.BordersShowAll.
            SetProductQuantity(1);
            updateUI();
        }
        #endregion Implementation

        #region IKioskActionSettings

        /// <summary>
        /// Returns Client specific VisibleProperty for ActionButton.
        /// </summary>
        public bool ActionVisible
        {
            get
            {
                // The action button is shown unconditionally on this screen.
                return true;
            }
        }

        /// <summary>
        /// Returns Client specific Graphic Key for ActionButton Graphic
        /// </summary>
        public string ActionGraphicKey
        {
            get
            {
                return "Navigate.Action.Done";
            }
        }

        /// <summary>
        /// Returns Client specific TextKey for ActionButton Text
        /// </summary>
        public string ActionTextKey
        {
            get
            {
                return "Navigate.Save";
            }
        }

        /// <summary>
        /// Client specific implementation of Handling
        /// the Button Action.
        /// </summary>
        public override void HandleAction()
        {
            // The first message is shown modelessly and Update() forces it to paint before the
            // save call runs on the same thread.
            KioskMessageBoxXL t_Message = new KioskMessageBoxXL();
            t_Message.TextColor = System.Drawing.Color.White;
            t_Message.BackgroundDatabaseKey = "Dialog.Background.Alert";
            t_Message.MessageDatabaseKey = "ProgressDialogInstallBorders.PleaseWait";
            t_Message.BringToFront();
            t_Message.Show();
            t_Message.Update();
            // When nothing changed, the save and the result dialog are skipped, and the wait
            // message is closed before the base action.
            if (hasDataChanged())
            {
                bool t_UpdateSucceeded = UpdateBorderShowHideStatus();
                // The wait message is closed and replaced by a modal dialog with one button that
                // dismisses itself after 20 seconds.
                t_Message.Close();
                t_Message = new KioskMessageBoxXL();
                t_Message.TextColor = System.Drawing.Color.White;
                t_Message.BackgroundDatabaseKey = "Dialog.Background.Alert";
                t_Message.MessageDatabaseKey = "ProgressDialogInstallBorders.PleaseWait";
                t_Message.LabelDatabaseKeys = "Common.OK";
                t_Message.ButtonDatabaseKeys = "Common.SmallDone";
                t_Message.AutoDismissSeconds = 20;
                if (t_UpdateSucceeded)
                {
                    t_Message.MessageDatabaseKey = "FormShowHideBorders.SuccessMessage";
                }
                else
                {
                    t_Message.MessageDatabaseKey = "ProgressDialogInstallBorders.Failure.DataBaseError";
                }
                // ShowDialog blocks until the user taps the button or the 20 seconds pass. Only
                // then does the base action run, on success and failure alike.
                t_Message.ShowDialog();
                base.HandleAction();
            }
            else
            {
                t_Message.Close();
                base.HandleAction();
            }
        }

        private bool UpdateBorderShowHideStatus()
        {
            // The controller's DoBeforeAction result is taken as the save outcome: true selects
            // the success message, false selects the database-error message.
            return MyController.DoBeforeAction();
        }
        #endregion


        protected override void Dispose(bool disposing)
        {
            // Releases the container created in InitializeComponent before the base form disposes
            // itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the component container, fixes the form at 1920x1080 and sets the base form's
        /// message key.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Size = new System.Drawing.Size(1920, 1080);
            this.Text = "FormSelectBordersToInstall";
            base.MessageTextKey = "FormShowHideBorders.Message";
       }

        #region Instance Variables
        private System.ComponentModel.Container components;

        #endregion
    }
}
