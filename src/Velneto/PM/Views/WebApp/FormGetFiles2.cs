/*
 * A kiosk screen that lays a WPF file selector, hosted in an ElementHost, over a background image
 * and offers methods to create, show, update and close please-wait, message and progress dialogs
 * from any thread. Each dialog method first checks InvokeRequired and re-enters itself on the UI
 * thread, blocking with Invoke when a result or completion is needed and queuing with BeginInvoke
 * otherwise. The first KioskViewActivated builds a FormGetFilesCommon from this form and the
 * controller. Later reactivate, suspend and remove events, and disposal, are forwarded to it only
 * while it exists. The navigation panel overrides hide the Previous and Start Over buttons.
 */
using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Views.FileSelection;

namespace Velneto.PM.Views.WebApp
{
    public class FormGetFiles2 : KioskFormBase, 
    IFormGetFiles2,
    IKioskViewTransition,
    IKioskViewTransition2,
    IKioskViewTransition3,
    IKioskNavigationPanelSettings
    {
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox _background;
        private System.Windows.Forms.Integration.ElementHost _fileSelectorHost;

        private FileSelector2 _fileSelector;

        /// <summary>
        /// Null until the first KioskViewActivated, and null again after Dispose, so the other
        /// transition handlers do nothing in those states.
        /// </summary>
        private FormGetFilesCommon _common;

        /// <summary>
        /// Both controls cover the same 1024x683 area below an 85-pixel strip; the final
        /// SetChildIndex calls leave the host at index 0, drawn in front of the background.
        /// </summary>
        private void InitializeComponent()
        {
            this._background = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this._fileSelectorHost = new System.Windows.Forms.Integration.ElementHost();
            this._fileSelector = new Velneto.PM.Views.FileSelection.FileSelector2();

            this.SuspendLayout();

            // 
            // _background
            // 
            this._background.DatabaseKey = "FileSelection.Background";
            this._background.IdentifierForControl = "FileSelection.Background";
            this._background.Location = new System.Drawing.Point(0, 85);
            this._background.Name = "_background";
            this._background.Size = new System.Drawing.Size(1024, 683);
            this._background.StaticContentControl = false;
            this._background.TabIndex = 8;
            // 
            // _fileSelectorHost
            // 
            this._fileSelectorHost.BackColor = System.Drawing.Color.FromArgb(231, 232, 233);
            this._fileSelectorHost.Location = new System.Drawing.Point(0, 85);
            this._fileSelectorHost.Name = "_fileSelectorHost";
            this._fileSelectorHost.Size = new System.Drawing.Size(1024, 683);
            this._fileSelectorHost.TabIndex = 9;
            this._fileSelectorHost.Child = _fileSelector;
            // 
            // FormGetFiles2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this._fileSelectorHost);
            this.Controls.Add(this._background);
            this.MessageTextKey = "WebApp.FileSelection.Instructions";
            this.Name = "FormGetFiles2";
            this.Text = "FormGetFiles2";
            this.Controls.SetChildIndex(this._background, 0);
            this.Controls.SetChildIndex(this._fileSelectorHost, 0);
            this.ResumeLayout(false);
        }

        public FormGetFiles2(ViewSettings settings) : base(settings) 
        {
            InitializeComponent();
        }

        protected override void Dispose(bool isDisposing)
        {
            // The helper is notified only on explicit disposal, but the field is cleared in both
            // cases so that later lifecycle calls skip it.
            if (isDisposing && _common != null)
            {
                ((IViewLifecycle)_common).FormDisposing();
            }
            _common = null;
            base.Dispose(isDisposing);
        }

        public override ViewChange InitializeKioskFormView()
        {
            // A controller that implements IViewLifecycle decides the initial ViewChange;
            // otherwise the base form's default is used.
            if (Controller is IViewLifecycle)
            {
                return ((IViewLifecycle)Controller).ViewInitializing();
            }
            else
            {
                return base.InitializeKioskFormView();
            }
        }

        public FileSelectorControlBase2 FileSelectorControl
        {
            // The as cast yields null if the hosted child is not a FileSelectorControlBase2.
            get { return _fileSelectorHost.Child as FileSelectorControlBase2; }
        }

        public void InvokeOnMainThread(Action method)
        {
            if (InvokeRequired)
            {
                // BeginInvoke returns at once; the queued call re-enters this method on the UI
                // thread, where InvokeRequired is false and the action runs.
                this.BeginInvoke(new Action<Action>(InvokeOnMainThread), method);
                return;
            }

            method();
        }

        public Form CreatePleaseWaitDialog(string labelText)
        {
            if (InvokeRequired)
            {
                // Create methods use the blocking Invoke because the caller needs the Form back,
                // and the dialog is constructed on the UI thread.
                return (Form)Invoke(new Func<string, Form>(CreatePleaseWaitDialog), labelText);
            }

            Velneto.PM.CommonForms.PleaseWaitDialog dialog = new Velneto.PM.CommonForms.PleaseWaitDialog();
            dialog.SetLabelText(labelText);
            return dialog;
        }

        public void ShowPleaseWaitDialog(Form dialog)
        {
            if (InvokeRequired)
            {
                // Queued rather than blocking, so a worker thread is not held while the modal
                // dialog is open. The dialog must be a PleaseWaitDialog, because the cast below
                // requires it.
                this.BeginInvoke(new Action<Form>(ShowPleaseWaitDialog), dialog);
                return;
            }

            ((Velneto.PM.CommonForms.PleaseWaitDialog)dialog).ShowDialog(this);
        }

        public void UpdatePleaseWaitDialog(Form pleaseWait, string labelText)
        {
            if (InvokeRequired)
            {
                // Update forces a repaint so the new label appears even while the UI thread is
                // busy.
                this.BeginInvoke(new Action<Form, string>(UpdatePleaseWaitDialog), pleaseWait, labelText);
                return;
            }

            ((Velneto.PM.CommonForms.PleaseWaitDialog)pleaseWait).SetLabelText(labelText);
            ((Velneto.PM.CommonForms.PleaseWaitDialog)pleaseWait).Update();
        }

        public Form CreateKioskMessageBox(string csvButtonGraphicKeys, string csvButtonLabelKeys, string message, bool isMessageKey)
        {
            if (InvokeRequired)
            {
                return (Form)Invoke(new Func<string, string, string, bool, Form>(CreateKioskMessageBox), csvButtonGraphicKeys, csvButtonLabelKeys, message, isMessageKey);
            }

            KioskMessageBox dialog = new KioskMessageBox();
            dialog.ButtonDatabaseKeys = csvButtonGraphicKeys;
            dialog.LabelDatabaseKeys = csvButtonLabelKeys;
            // Starts at -1, which is what the callback receives unless the dialog changes it.
            dialog.ButtonPressed = -1;
            if (isMessageKey)
            {
                dialog.MessageDatabaseKey = message;
            }
            else
            {
                dialog.MessageText = message;
            }

            return dialog;
        }

        public void ShowKioskMessageBox(
            Action<int, object> callback,
            object state,
            Form dialog)
        {
            if (InvokeRequired)
            {
                // Invoke blocks the calling thread until the modal box closes and the callback has
                // run on the UI thread.
                this.Invoke(new Action<Action<int, object>, object, Form>(ShowKioskMessageBox), callback, state, dialog);
                return;
            }

            ((KioskMessageBox)dialog).ShowDialog(this);

            if (callback != null)
            {
                callback(((KioskMessageBox)dialog).ButtonPressed, state);
            }

        }

        public Form CreateProgressDialog(string buttonGraphicKey, string buttonLabelKey, string message)
        {
            if (InvokeRequired)
            {
                return (Form)Invoke(new Func<string, string, string, Form>(CreateProgressDialog), buttonGraphicKey, buttonLabelKey, message);
            }

            ProgressDialog dialog = new ProgressDialog();

            dialog.ButtonDatabaseKeys = buttonGraphicKey;
            dialog.LabelDatabaseKeys = buttonLabelKey;
            dialog.MessageDatabaseKey = message;
            dialog.ShowProgressBar();
            dialog.ButtonPressed = -1;
            return dialog;
        }

        public void ShowProgressDialog(Action<int, Object> callback, object state, Form dialog)
        {
            if (InvokeRequired)
            {
                // As with the message box, a worker calling this waits until the dialog is closed.
                this.Invoke(new Action<Action<int, object>, object, Form>(ShowProgressDialog), callback, state, dialog);
                return;
            }

            // A dialog already closed and disposed, for example by CloseDialog before this call
            // was reached, is reported as -1 right away without being shown.
            if (dialog == null || dialog.IsDisposed)
            {
                if (callback != null)
                {

                    callback(-1, state);
                }

                return;
            }

            ((ProgressDialog)dialog).ShowDialog(this);

            if (callback != null)
            {

                callback(((ProgressDialog)dialog).ButtonPressed, state);
            }
        }

        public  void UpdateProgressDialog(Form dialog, int maxValue, int value, string message)
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(new Action<Form, int, int, string>(UpdateProgressDialog), dialog, maxValue, value, message);
                return;
            }

            // Anything other than a ProgressDialog is ignored.
            ProgressDialog progressDialog = dialog as ProgressDialog;
            if (progressDialog == null)
            {
                return;
            }

            // The argument order is swapped here: SetProgress takes the value first and the
            // maximum second.
            progressDialog.SetProgress(value, maxValue);

            // A null message keeps the current text; a non-null one is treated as a database key,
            // not literal text.
            if (message != null)
            {
                progressDialog.MessageDatabaseKey = message;
            }
        }

        public void CloseDialog(Form dialog)
        {
            if (InvokeRequired)
            {
                // Invoke makes closing synchronous, so the caller knows the dialog has closed once
                // this returns.
                this.Invoke(new Action<Form>(CloseDialog), dialog);
                return;
            }

            dialog.Close();
        }

        #region IKioskViewTransition Members

        public void KioskViewActivated()
        {
            if (_common == null)
            {
                // The controller is cast with as, so the helper receives null if the controller is
                // not an IGetFilesController2.
                _common = new FormGetFilesCommon(this, Controller as IGetFilesController2);
            }
            _common.ViewActivated();
        }

        public void KioskViewReActivated()
        {
            if (_common != null)
            {
                _common.ViewReactived();
            }
        }

        public void KioskViewSuspended()
        {
            if (_common != null)
            {
                _common.ViewSuspended();
            }
        }

        public void KioskViewRemoved()
        {
            if (_common != null)
            {
                _common.ViewRemoved();
            }
        }

        #endregion

        #region Property IKioskNavigationPanelSettings

        /// <summary>
        /// Empty keys together with the false visibility flags below hide the Previous and Start
        /// Over buttons on this screen.
        /// </summary>
        public override string PreviousBtnKey
        {
            get { return string.Empty; }
        }

        public override string PreviousTextKey
        {
            get { return string.Empty; }
        }

        public override bool PreviousVisible
        {
            get { return false; }
        }

        public override string StartOverBtnKey
        {
            get { return string.Empty; }
        }

        public override string StartOverTextKey
        {
            get { return string.Empty; }
        }

        public override bool StartOverVisible
        {
            get { return false; }
        }
        #endregion
    }
}
