/*
 * Runs the delete step of the border selection screen: the base screen lists and toggles borders,
 * and this subclass supplies the action button and what it does. HandleAction shows a please-wait
 * box, calls the controller's DoBeforeAction, then asks hasDataChanged whether anything is marked.
 * If something is, the user confirms, ProgressDialogDeleteBorders runs modally, and its
 * DialogResult picks the success or failure message. If nothing is marked, a notice is shown
 * instead. InitLocalizationMessage swaps the current-language labels for the language info button,
 * and the IKioskActionSettings members give the action button's graphic and text keys.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using Velneto.PM.Views;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.LocalContentManager;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.InstallBorders
{
    public class FormSelectBordersToDeleteXL : Velneto.PM.Views.InstallBorders.SelectBordersFormBaseXL, IKioskActionSettings
    {
      private System.ComponentModel.Container components;
      public FormSelectBordersToDeleteXL()
      {

        //
        // Required for Win Form Designer support
        //
        InitializeComponent();
      }

      public FormSelectBordersToDeleteXL(ViewSettings viewSettings) : base(viewSettings)
      {
        //
        // Required for Win Form Designer support
        //
        InitializeComponent();
      }

      /// <summary>
      /// Event handler for Action button
      /// </summary>
      public override void HandleAction()
      {
        // The box is shown modelessly and Update paints it at once, because the work that follows
        // runs on the UI thread before any message loop turn.
        KioskMessageBoxXL progress = new KioskMessageBoxXL();
        progress.TextColor = Color.White;
        progress.BackgroundDatabaseKey = "Dialog.Background.Alert";
        progress.MessageDatabaseKey = "ProgressDialogInstallBorders.PleaseWait";
        progress.BringToFront();
        progress.Show();
        progress.Update();
        MyController.DoBeforeAction();
        // This is the form's virtual, which by default asks the controller. A false answer is
        // reported to the user as no border being selected.
        if (hasDataChanged())
        {
          // The please-wait box is closed before any modal dialog opens, on both branches.
          progress.Close();
          //confirm delete
          KioskMessageBoxXL confirmMsgBox = new KioskMessageBoxXL();
          confirmMsgBox.TextColor = Color.White;
          confirmMsgBox.BackgroundDatabaseKey = "Dialog.Background.Question";
          confirmMsgBox.MessageDatabaseKey = "FormSelectBordersToDelete.ConfirmDeleteBorders";
          confirmMsgBox.LabelDatabaseKeys = "Common.Yes,Common.No";
          confirmMsgBox.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
          confirmMsgBox.ShowDialog();
          // ButtonPressed counts buttons in ButtonDatabaseKeys order, so 0 is Continue. Any other
          // answer returns without deleting and without showing a message.
          if (confirmMsgBox.ButtonPressed == 0)
          {
            bool success;
            ProgressDialogDeleteBorders dlg = new ProgressDialogDeleteBorders();
            // Only DialogResult.OK counts as success; Cancel or any other result takes the failure
            // message.
            DialogResult dret = dlg.ShowDialog();
            if (dret == DialogResult.OK)
            {
              success = true;
            }
            else
            {
              success = false;
            }
            //show success/failure
            KioskMessageBoxXL completedMsgBox = new KioskMessageBoxXL();
            completedMsgBox.TextColor = Color.White;
            completedMsgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            completedMsgBox.LabelDatabaseKeys = "Common.OK";
            completedMsgBox.ButtonDatabaseKeys = "Common.SmallDone";
            if (success)
            {
              completedMsgBox.MessageDatabaseKey = "FormSelectBordersToDelete.SuccessMessage";
              completedMsgBox.ShowDialog();
              // The base action runs only after the success message is dismissed. On failure it is
              // skipped, so the screen stays where it is.
              base.HandleAction();
            }
            else
            {
              completedMsgBox.MessageDatabaseKey = "ProgressDialogInstallBorders.Failure.DataBaseError";
              completedMsgBox.ShowDialog();
            }
          }
        }
        else
        {
          progress.Close();
          KioskMessageBoxXL noBorderSelectedMsgBox = new KioskMessageBoxXL();
          noBorderSelectedMsgBox.TextColor = Color.White;
          noBorderSelectedMsgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
          noBorderSelectedMsgBox.MessageDatabaseKey = "FormSelectBordersToDelete.NoBorderSelectedMessage";
          noBorderSelectedMsgBox.LabelDatabaseKeys = "Common.OK";
          noBorderSelectedMsgBox.ButtonDatabaseKeys = "Common.SmallDone";
          noBorderSelectedMsgBox.ShowDialog();
        }
      }

      /// <summary>
      /// Initializes localization message box.
      /// </summary>
      protected override void InitLocalizationMessage()
      {
        // Called from the base InitLocalization each time the view is activated. showLanguageIcon
        // makes every image cell drawn afterwards show its language icons.
        MessageTextKey = "FormSelectBordersToDelete.Message";
        panelHorzLine.Visible = false;
        currentLangLabel.Visible = false;
        currentLangValue.Visible = false;
        languageInfoBtn.Visible = true;
        languageInfoLabel.Visible = true;
        showLanguageIcon = true;
      }

      #region IKioskActionSettings Members

      public bool ActionVisible
      {
        // The action button is shown unconditionally on this screen.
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
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
        // Designer components are released only on an explicit Dispose, not on finalization.
        if( disposing )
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
        components = new System.ComponentModel.Container();
        //
        // FormSelectBordersToDeleteXL
        //
        this.Size = new System.Drawing.Size(1920, 1080);
        this.Text = "FormSelectBordersToDelete";
      }
      #endregion
    }
}
