/*
 * Shows a check-for-images failure to the user on the UI thread. A failure raised off that thread
 * is marshalled back with Invoke. The handler then builds a message key from the form's context
 * and the failure's error code, optionally resolves it to text and appends the failure argument.
 * It shows an alert box, and it can then show the controller's directory listing of the device.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.PM.Common.Session;
using Velneto.PM.CommonForms;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Selection
{
	/// <summary> 
	/// Encapsulates the check for images form.
	/// </summary>
	public class FormProgressCheckForImages : FormProgress
	{
        public FormProgressCheckForImages(ViewSettings viewSettings) : base(viewSettings)
		{
		}

        /// <summary>
        /// Update the UI with the progress failure and message.
        /// </summary>
        protected override void MyController_OnProgressFailure(object controller, ProgressFailureArgs failureInfo)
        {
            if (this.InvokeRequired)
            {
                // Re-entering the same handler through Invoke runs the else branch on the
                // control's own thread.
                ProgressFailureHandler handler = new ProgressFailureHandler(MyController_OnProgressFailure);
                this.Invoke(handler, new object[] { controller, failureInfo });
            }
            else
            {
                bFailure = true;

                // By default the dialog has two buttons; it drops to a single OK button when the
                // controller cannot list directories.
                String dialogContext = "Dialog.Button.OK,FormOrderSummary.ReviewItems";
                // When the view's ShowError attribute is "false", the failure is only flagged and
                // no dialog is shown.
                if (MyController.ShowFailure())
                {
                    StringBuilder msgContext = new StringBuilder(currentContext);

                    // buld data string for failure message lookup
                    if (failureInfo.error.Length > 0)
                    {
                        // For example, a context of "CHECKFORIMAGES" and the error "NoImagesFound"
                        // give the key "CHECKFORIMAGES.Failure.NoImagesFound".
                        msgContext.Append(".Failure.");
                        msgContext.Append(failureInfo.error);
                    } else {
                        msgContext.Append(".Failure");
                    }

                    // The controller sends the device name as arg0 with "NoImagesFound", so the
                    // message text is looked up now and the name goes on a second line.
                    if (failureInfo.arg0 != null)
                    {
                        // We've got an error arg, first load the main message text
                        // and then append the argument on a new line.
                        msgContext = new StringBuilder(MediaSupport.Instance.GetTextString(msgContext.ToString()));
                        msgContext.Append(Environment.NewLine);
                        msgContext.Append(failureInfo.arg0);
                    }
                    IFormProgressCheckForImages progressController = MyController as IFormProgressCheckForImages;
                    if ((progressController != null) && !progressController.SupportsDirListing)
                    {
                        dialogContext = "Dialog.Button.OK";
                    }
                    KioskMessageBox errorBox = new KioskMessageBox();
                    errorBox.TextColor = Color.White;
                    errorBox.LabelDatabaseKeys = "Common.OK,Common.CheckMedia";
                    errorBox.ButtonDatabaseKeys = dialogContext;
                    errorBox.MessageDatabaseKey = msgContext.ToString();
                    errorBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    errorBox.ShowDialog();
                    
                    // Button index 1 opens the file list for the current device.
                    if ((progressController != null) && (errorBox.ButtonPressed == 1))
                    {
                        // Display Folder List, Files and Extensions
                        FormViewFileList fileListForm = new FormViewFileList();
                        fileListForm.LabelDatabaseKeys = "Common.OK";
                        fileListForm.ButtonDatabaseKeys = "Dialog.Button.OK";
                        fileListForm.messageLabel.Items.Clear();

                        // DirListing returns entries joined by ';'. An empty listing still yields
                        // one blank item, because splitting an empty string returns a single empty
                        // element.
                        string[] fileList = progressController.DirListing().ToString().Split(';');
                        foreach (string file in fileList)
                        {
                            fileListForm.messageLabel.Items.Add(file);
                        }

                        fileListForm.BackgroundDatabaseKey = "Dialog.Background.Alert";
                        fileListForm.ShowDialog();
                    }
                }
            }
        }
	}
}
