using System;
using System.Windows.Forms;
using Velneto.PM.Views.FileSelection;
using Velneto.PM.Views.WebApp.Scripting;
using Velneto.RetailPlatform.Instrumentation;

namespace Velneto.PM.Views.WebApp
{
    /// <summary>
    /// The events and methods for the form that uses IGetFilesController.
    /// </summary>
    public interface IFormGetFiles
    {
        /// <summary>
        /// Gets the controller that manages this form.
        /// </summary>
        IGetFilesController MyController { get; }
        
        /// <summary>
        /// Gets the FileSelectorControl.
        /// </summary>
        FileSelectorControlBase FileSelectorControl { get; }
        
        /// <summary>
        /// Creates a please wait dialog containing a text label.
        /// </summary>
        /// <param name="labelText">The label text.</param>
        /// <returns>A form that contains a please wait widget.</returns>
        Form CreatePleaseWaitDialog(string labelText);

        /// <summary>
        /// Displays the please wait dialog.
        /// </summary>
        /// <param name="dialog">The dialog to display.</param>
        void ShowPleaseWaitDialog(Form dialog);

        /// <summary>
        /// Updates the label on the please wait dialog.
        /// </summary>
        /// <param name="pleaseWait">The please wait dialog to update.</param>
        /// <param name="labelText">The new label text.</param>
        /// <remarks>This should be called on the main thread using IFormGetFiles.InvokeRequired.</remarks>
        void UpdatePleaseWaitDialog(Form pleaseWait, string labelText);

        /// <summary>
        /// Creates a kiosk message box.
        /// </summary>
        /// <param name="csvButtonGraphicKeys">
        /// A comma separated list of keys for the button graphics.
        /// The leftmost button is the first one in the list.
        /// </param>
        /// <param name="csvButtonLabelKeys">
        /// A comma separated list of keys for the button labels.
        /// The leftmost button is the first one in the list.
        /// </param>
        /// <param name="message">The message to show in the dialog.</param>
        /// <param name="isMessageKey">
        /// Flag set to true if the message is a key.
        /// Otherwise, it is taken to be message text.
        /// </param>
        /// <returns>A form that contains the kiosk message box.</returns>
        Form CreateKioskMessageBox(string csvButtonGraphicKeys, string csvButtonLabelKeys, string message, bool isMessageKey);

        /// <summary>
        /// Displays the kiosk message box.
        /// </summary>
        /// <param name="dialog">The dialog to display.</param>
        /// <returns>The value returned is the index of the button the user clicked.</returns>
        int ShowKioskMessageBox(Form dialog);

        /// <summary>
        /// Creates a progress dialog.
        /// </summary>
        /// <param name="buttonGraphicKey">Key for the graphic for the single cancel button.</param>
        /// <param name="buttonLabelKey">Key for the graphic for the label on the single cancel button.</param>
        /// <param name="message">The message to show in the dialog.</param>
        /// <returns>A form with a progress widget on it.</returns>
        Form CreateProgressDialog(string buttonGraphicKey, string buttonLabelKey, string message);

        /// <summary>
        /// Displays the progress dialog.
        /// </summary>
        /// <param name="dialog">The dialog to show.</param>
        /// <returns>
        /// -1 if the dialog is canceled via a call to IFormKioskInit.CloseDialog.
        /// 0 or greater if the user clicks on a button, which is always a cancel button.
        /// </returns>
        int ShowProgressDialog(Form dialog);

        /// <summary>
        /// Updates the progress dialog.
        /// </summary>
        /// <param name="dialog">The dialog to update.</param>
        /// <param name="maxValue">The maximum value for the progress bar.</param>
        /// <param name="value">The current value for the progress bar.</param>
        /// <param name="message">The message to show.</param>
        void UpdateProgressDialog(Form dialog, int maxValue, int value, string message);

        /// <summary>
        /// Gets a value indicating if the form used "invoke" to invoke a method on the main thread.
        /// </summary>
        bool InvokeRequired { get; }

        /// <summary>
        /// An extension of the Delegate.BeginInvoke method.
        /// </summary>
        /// <param name="method">The method to invoke on the main thread.</param>
        /// <param name="args">The parameters of the method to invoke.</param>
        /// <returns>An IsynchResult object.</returns>
        IAsyncResult BeginInvoke(Delegate method, params object[] args);

        /// <summary>
        /// Gets or sets the state of the button platform.
        /// </summary>
        /// <remarks>This should be called on the main thread using IFormGetFiles.InvokeRequired.</remarks>
        bool ButtonPlatformVisible { set; }

        /// <summary>
        /// An event handler called when the FileSelectorControl has been loaded.
        /// </summary>
        /// <param name="sender">Identifies the sender, not used.</param>
        /// <param name="e">Event arguments, not used.</param>
        /// <remarks>This should be called on the main thread using IFormGetFiles.InvokeRequired.</remarks>
        void FileSelectorControl_Loaded(object sender, System.Windows.RoutedEventArgs e);

        /// <summary>
        /// Process the updates from the controller regarding the progress of preparing for file uploads.
        /// </summary>
        /// <param name="sender">Identifies the sender, not used.</param>
        /// <param name="e">Event arguments used to get information about the upload progress.</param>
        void MyController_FileUploadProgress(object sender, ProgressEventArgs e);

        /// <summary>
        /// Process the event that is called when the files are uploaded. This will move the web app to the next page.
        /// </summary>
        /// <param name="sender">Identifies the sender, not used.</param>
        /// <param name="e">Event arguments.</param>
        void MyController_FilesUploaded(object sender, FilesUploadedEventArgs e);

        /// <summary>
        /// Gets or sets the number of selected files.
        /// </summary>
        /// <remarks>This should be called on the main thread using IFormGetFiles.InvokeRequired.</remarks>
        int NumberOfSelectedFiles { set; }

        /// <summary>
        /// Gets or sets the maximum number of files.
        /// </summary>
        /// <remarks>This should be called on the main thread using IFormGetFiles.InvokeRequired.</remarks>
        int? MaximumNumberOfFiles { set; }
    }
}
