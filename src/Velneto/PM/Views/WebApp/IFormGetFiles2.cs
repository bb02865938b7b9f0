/*
 * Dialog and UI-thread operations that FormGetFilesCommon uses. Each dialog is created first and
 * then shown with a callback that receives the clicked button index and the state object.
 */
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
    public interface IFormGetFiles2
    {
        FileSelectorControlBase2 FileSelectorControl { get; }

        /// <summary>
        /// FormGetFilesCommon casts the implementer to Form and checks its InvokeRequired before
        /// calling this.
        /// </summary>
        void InvokeOnMainThread(Action method);

        Form CreatePleaseWaitDialog(string labelText);

        void ShowPleaseWaitDialog(Form dialog);

        void UpdatePleaseWaitDialog(Form pleaseWait, string labelText);

        Form CreateKioskMessageBox(string csvButtonGraphicKeys, string csvButtonLabelKeys, string message, bool isMessageKey);

        /// <summary>
        /// FormGetFilesCommon treats index 0 as the first key in the CSV lists, for example
        /// Continue in a Continue,Cancel box.
        /// </summary>
        void ShowKioskMessageBox(Action<int, object> callback, object state, Form dialog);

        Form CreateProgressDialog(string buttonGraphicKey, string buttonLabelKey, string message);

        /// <summary>
        /// A negative index is handled as a normal close, and any other index as a user cancel.
        /// </summary>
        void ShowProgressDialog(Action<int, object> callback, object state, Form dialog);

        void UpdateProgressDialog(Form dialog, int maxValue, int value, string message);

        /// <summary>
        /// Called before the dialog is disposed, and FormGetFilesCommon swallows any exception it
        /// throws.
        /// </summary>
        void CloseDialog(Form dialog);
    }
}
