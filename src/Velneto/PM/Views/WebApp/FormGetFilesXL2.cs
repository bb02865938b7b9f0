/*
 * Hosts a WPF file selector inside an ElementHost on a 1920x1080 kiosk form and shows localized
 * labels for the selected-file count and an optional maximum. KioskViewActivated reads the maximum
 * from the controller, subscribes to its count event, lazily creates a FormGetFilesCommon and
 * forwards activation to it; reactivation, suspension and removal forward to that object only once
 * it exists. The dialog helpers check InvokeRequired and re-enter themselves on the UI thread:
 * creation and the message and progress shows use blocking Invoke, while updates and the
 * wait-dialog show use BeginInvoke.
 */
using System;
using System.ComponentModel;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui.Web;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.CommonForms;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Media;
using System.Windows.Forms.Integration;
using Velneto.PM.Views.FileSelection;
using Velneto.RetailPlatform.WebAppCommon;
using System.Drawing;


namespace Velneto.PM.Views.WebApp
{
		#region webapp implementation

	/// <summary>
	/// Kiosk view for picking files, whose continue action starts the upload preparation in
	/// FormGetFilesCommon.
	/// </summary>
	public class FormGetFilesXL2 : KioskFormBaseXL, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings, IKioskActionHandler, IKioskNavigationPanelSettings, IFormGetFiles2
	{
		private IContainer components;
		/// <summary>
		/// Bridges the WinForms form to the WPF selector, which is assigned as its Child.
		/// </summary>
		private ElementHost _fileSelectorHost;
		private FileSelectorXL2 _fileSelector;
		private TransparentLabel _selectedFilesCountMessage;
		private TransparentLabel _maximumFilesCountMessage;
		private ILoggingHelper _log;
		/// <summary>
		/// Shared view logic; null until the first KioskViewActivated, and null again after
		/// Dispose.
		/// </summary>
		private FormGetFilesCommon _common;

		/// <summary>
		/// Lays out the selector on the left and the two labels at the right. The maximum label
		/// starts hidden until MaximumNumberOfFiles gets a value. Each SetChildIndex(x, 0) moves x
		/// to the front, so the maximum label ends front-most, then the count label, then the host.
		/// </summary>
		private void InitializeComponent()
		{
				this._fileSelectorHost = new System.Windows.Forms.Integration.ElementHost();
				this._fileSelector = new Velneto.PM.Views.FileSelection.FileSelectorXL2();
				this._selectedFilesCountMessage = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
				this._maximumFilesCountMessage = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
				this.SuspendLayout();
				// 
				// _fileSelectorHost
				// 
				this._fileSelectorHost.BackColor = System.Drawing.Color.Transparent;
				this._fileSelectorHost.Location = new System.Drawing.Point(23, 108);
				this._fileSelectorHost.Name = "_fileSelectorHost";
				this._fileSelectorHost.Size = new System.Drawing.Size(1434, 944);
				this._fileSelectorHost.TabIndex = 9;
				this._fileSelectorHost.Child = this._fileSelector;
				// 
				// _selectedFilesCountMessage
				// 
				this._selectedFilesCountMessage.Font = new System.Drawing.Font("Arial", 10F);
				this._selectedFilesCountMessage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.LIST_NAMES;
				this._selectedFilesCountMessage.ForeColor = System.Drawing.Color.White;
				this._selectedFilesCountMessage.IdentifierForControl = null;
				this._selectedFilesCountMessage.Location = new System.Drawing.Point(1494, 245);
				this._selectedFilesCountMessage.Name = "_selectedFilesCountMessage";
				this._selectedFilesCountMessage.Size = new System.Drawing.Size(380, 40);
				this._selectedFilesCountMessage.StaticContentControl = true;
				this._selectedFilesCountMessage.TabIndex = 10;
				this._selectedFilesCountMessage.Text = "selected files:";
				this._selectedFilesCountMessage.TextAlignLocked = false;
				this._selectedFilesCountMessage.TextColorKey = null;
				this._selectedFilesCountMessage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.LIST_NAMES;
				this._selectedFilesCountMessage.TextMargin = 0;
				this._selectedFilesCountMessage.TextOpacity = ((byte)(255));
				this._selectedFilesCountMessage.TextTrimming = System.Drawing.StringTrimming.Word;
				this._selectedFilesCountMessage.TextUseParentText = true;
				this._selectedFilesCountMessage.Trimming = System.Drawing.StringTrimming.Word;
                this._selectedFilesCountMessage.TextUseParentText = true;
				// 
				// _maximumFilesCountMessage
				// 
				this._maximumFilesCountMessage.Font = new System.Drawing.Font("Arial", 10F);
				this._maximumFilesCountMessage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.LIST_NAMES;
				this._maximumFilesCountMessage.ForeColor = System.Drawing.Color.White;
				this._maximumFilesCountMessage.IdentifierForControl = null;
				this._maximumFilesCountMessage.Location = new System.Drawing.Point(1494, 294);
				this._maximumFilesCountMessage.Name = "_maximumFilesCountMessage";
				this._maximumFilesCountMessage.Size = new System.Drawing.Size(380, 40);
				this._maximumFilesCountMessage.StaticContentControl = true;
				this._maximumFilesCountMessage.TabIndex = 11;
				this._maximumFilesCountMessage.Text = "maximum files:";
				this._maximumFilesCountMessage.TextAlignLocked = false;
				this._maximumFilesCountMessage.TextColorKey = null;
				this._maximumFilesCountMessage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.LIST_NAMES;
				this._maximumFilesCountMessage.TextMargin = 0;
				this._maximumFilesCountMessage.TextOpacity = ((byte)(255));
				this._maximumFilesCountMessage.TextTrimming = System.Drawing.StringTrimming.Word;
				this._maximumFilesCountMessage.TextUseParentText = true;
				this._maximumFilesCountMessage.Trimming = System.Drawing.StringTrimming.Word;
				this._maximumFilesCountMessage.Visible = false;
				this._maximumFilesCountMessage.TextUseParentText = true;
				// 
				// FormGetFiles
				// 
				this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
				this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
				this.ClientSize = new System.Drawing.Size(1920, 1080);
				this.Controls.Add(this._maximumFilesCountMessage);
				this.Controls.Add(this._selectedFilesCountMessage);
				this.Controls.Add(this._fileSelectorHost);
				this.Name = "FormGetFilesXL";
				this.Text = "FormGetFiles";
				this.Controls.SetChildIndex(this._fileSelectorHost, 0);
				this.Controls.SetChildIndex(this._selectedFilesCountMessage, 0);
				this.Controls.SetChildIndex(this._maximumFilesCountMessage, 0);
				this.ResumeLayout(false);

		}



		public FormGetFilesXL2(ViewSettings settings)
			: base(settings)
		{
			this.InitializeComponent();

		}

	    private ILoggingHelper Log
	    {
	        // Creates the logging helper on first access and reuses it afterwards.
	        get { return _log ?? (_log = new LoggingHelper("WebApp.FormGetFilesXL")); }
	    }

        /// <summary>
        /// Handler for the controller's count event; it may be raised off the UI thread, which
        /// SetNumberOfSelectedFiles handles.
        /// </summary>
        private void Controller_SelectedFileCountChanged(Int32 selectedFileCount)
        {
            NumberOfSelectedFiles = selectedFileCount;
        }

		protected void SetNumberOfSelectedFiles(Int32 numberOfSelectedFiles)
		{
            // From a worker thread this posts itself and returns at once, so the label changes
            // later on the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<Int32>(SetNumberOfSelectedFiles), new object[] { numberOfSelectedFiles });
                return;
            }
			// For a count of 3, the string "3" is substituted into the localized
			// "FormGetFiles.SelectedFilesCount" text.
			_selectedFilesCountMessage.Text = MediaSupport.Instance.GetTextStringSubst("FormGetFiles.SelectedFilesCount", new string[] { Convert.ToString(numberOfSelectedFiles) });
		}

        /// <summary>
        /// Closes first, then signals the event so a caller blocked in CloseDialog(Form) can
        /// resume.
        /// </summary>
        protected void CloseDialog(Form dialog, System.Threading.AutoResetEvent wait)
        {
            dialog.Close();
            if (wait != null)
            {
                wait.Set();
            }
        }

        protected Int32 NumberOfSelectedFiles
        {
            set { SetNumberOfSelectedFiles(value); }
        }

        /// <summary>
        /// Null hides and clears the label; a value of 5 shows it and substitutes "5" into the
        /// localized text.
        /// </summary>
        protected Int32? MaximumNumberOfFiles
        {
            set
            {
                if (!value.HasValue)
                {
                    _maximumFilesCountMessage.Visible = false;
                    _maximumFilesCountMessage.Text = "";
                }
                else
                {
                    _maximumFilesCountMessage.Visible = true;
                    _maximumFilesCountMessage.Text = MediaSupport.Instance.GetTextStringSubst("FormGetFiles.MaximumFilesCount", new string[] { Convert.ToString((object)value) });
                }
            }
        }

	    protected override void Dispose(Boolean isDisposing)
		{
			// FormGetFilesCommon is notified only on an explicit dispose, but the reference is
			// dropped in both cases.
			if (isDisposing && _common != null)
			{
				((IViewLifecycle)_common).FormDisposing();
			}
			_common = null;
			base.Dispose(isDisposing);
		}

		#region IFormGetFiles2 Members

        public FileSelectorControlBase2 FileSelectorControl
        {
            // Yields null when the hosted child is not a FileSelectorControlBase2.
            get { return _fileSelectorHost.Child as FileSelectorControlBase2; }
        }

        /// <summary>
        /// Wrapper around Control.BeginInvoke method to run an Action
        /// </summary>
        public void InvokeOnMainThread(Action method)
        {
            // From a worker thread the method is queued and this returns before it runs; on the UI
            // thread it runs synchronously.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<Action>(InvokeOnMainThread), new object[] { method });
                return;
            }
            method.Invoke();
        }

        public Form CreatePleaseWaitDialog(string labelText)
        {
            if (InvokeRequired)
            {
                // Blocks the caller so the dialog is created on the UI thread and handed back.
                return Invoke(new Func<string, Form>(CreatePleaseWaitDialog), new object[] { labelText }) as Form;
            }
            var form = new PleaseWaitDialogXL();
            form.SetLabelText(labelText);
            return form;
        }

        public void ShowPleaseWaitDialog(Form dialog)
        {
            if (InvokeRequired)
            {
                // Posted rather than invoked because ShowDialog is modal and would block the
                // caller until the dialog closes.
                BeginInvoke(new Action<Form>(ShowPleaseWaitDialog), new object[] { dialog });
                return;
            }
            // Throws InvalidCastException for any form that is not a PleaseWaitDialogXL.
            var form = (PleaseWaitDialogXL)dialog;
            form.ShowDialog(this);
        }

        public void UpdatePleaseWaitDialog(Form pleaseWait, string labelText)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<Form, string>(UpdatePleaseWaitDialog), new object[] { pleaseWait, labelText });
                return;
            }
            var dialog = (PleaseWaitDialogXL)pleaseWait;
            dialog.SetLabelText(labelText);
            // Forces an immediate repaint so the new text appears without waiting for the message
            // loop.
            dialog.Update();
        }

        public Form CreateKioskMessageBox(string csvButtonGraphicKeys, string csvButtonLabelKeys, string message, Boolean isMessageKey)
        {
            if (InvokeRequired)
            {
                return Invoke(new Func<string, string, string, bool, Form>(CreateKioskMessageBox), new object[]{
                    csvButtonGraphicKeys, csvButtonLabelKeys, message, isMessageKey
                }) as Form;
            }
            var kioskMessageBox = new KioskMessageBoxXL();
            kioskMessageBox.ButtonDatabaseKeys = csvButtonGraphicKeys;
            kioskMessageBox.LabelDatabaseKeys = csvButtonLabelKeys;
            // Starts at -1 so a dialog closed without a button press reports -1 to the callback.
            kioskMessageBox.ButtonPressed = -1;
            // isMessageKey decides whether message is a lookup key or literal text.
            if (isMessageKey)
            {
                kioskMessageBox.MessageDatabaseKey = message;
            }
            else
            {
                kioskMessageBox.MessageText = message;
            }
            return kioskMessageBox;
        }

        public void ShowKioskMessageBox(Action<Int32, Object> callback, Object state, Form dialog)
        {
            if (InvokeRequired)
            {
                // Blocks the caller until the dialog closes and the callback has run.
                Invoke(new Action<Action<Int32, Object>, Object, Form>(ShowKioskMessageBox), new Object[] { callback, state, dialog });
                return;
            }
            var kioskMessageBox = (KioskMessageBoxXL)dialog;
            kioskMessageBox.ShowDialog(this);
            if (callback != null) callback.Invoke(kioskMessageBox.ButtonPressed, state);
        }

        public Form CreateProgressDialog(string buttonGraphicKey, string buttonLabelKey, string message)
        {
            if (InvokeRequired)
            {
                return Invoke(new Func<string, string, string, Form>(CreateProgressDialog), new object[]{
                    buttonGraphicKey, buttonLabelKey, message
                }) as Form;
            }
            ProgressDialogXL dialog = new ProgressDialogXL();
            dialog.SetMessageTextDatabaseKey(message);
            dialog.SetProgressMinimum(0);
            // A cancel press records button 0, which ShowProgressDialog passes to its callback.
            dialog.CancelPressed += (d, e) => ((ProgressDialogXL)d).ButtonPressed = 0;
            return dialog;
        }

        public void ShowProgressDialog(Action<Int32, Object> callback, Object state, Form dialog)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<Action<Int32, Object>, Object, Form>(ShowProgressDialog), new Object[] { callback, state, dialog });
                return;
            }
            // A dialog already closed or never created is not shown; the callback still gets -1 so
            // the caller's flow continues.
            if (dialog == null || dialog.IsDisposed)
            {
                if (callback != null) callback.Invoke(-1, state);
                return;
            }
            var ProgressDialogXL = (ProgressDialogXL)dialog;
            ProgressDialogXL.ShowDialog(this);
            if (callback != null) callback.Invoke(ProgressDialogXL.ButtonPressed, state);
        }

        public void UpdateProgressDialog(Form dialog, Int32 maxValue, Int32 value, string message)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<Form, Int32, Int32, string>(UpdateProgressDialog), new object[]{
                    dialog, maxValue, value, message
                });
                return;
            }
            ProgressDialogXL pdialogxl = dialog as ProgressDialogXL;
            if (pdialogxl == null)
            {
                return;
            }
            // Only forward progress is applied: with the current value at 40, a value of 40 or 30
            // is ignored and 41 is shown. The maximum and message are also skipped in those cases.
            if (value <= pdialogxl.ProgressValue)
            {
                return;
            }
            pdialogxl.SetProgressMaximum(maxValue);
            pdialogxl.SetProgressValue(value);
            // An empty message becomes a single space; null leaves the current message unchanged.
            string tmpMessage = (message != null) ? (message.Length < 1 ? " " : message) : message;
            if (tmpMessage != null) pdialogxl.SetMessageTextDatabaseKey(tmpMessage);
        }

        public void CloseDialog(Form dialog)
        {
            if (InvokeRequired)
            {
                // From a worker thread the close is posted and the caller waits up to 3000 ms for
                // the signal, returning after the timeout even if the close has not run.
                var wait = new System.Threading.AutoResetEvent(false);
                BeginInvoke(new Action<Form, System.Threading.AutoResetEvent>(CloseDialog), new object[]{
                    dialog, wait
                });
                wait.WaitOne(3000);
                return;
            }
            CloseDialog(dialog, null);
        }

        #endregion IFormGetFilesXL Members

        #region IKioskViewTransitionXL Members

        public void KioskViewActivated()
        {
            // The controller cast throws if the controller does not implement
            // IGetFilesController2.
            MaximumNumberOfFiles = ((IGetFilesController2)Controller).MaxNumberOfFiles;
            ((IGetFilesController2)Controller).SelectedFileCountChanged -= new Action<Int32>(Controller_SelectedFileCountChanged);
            ((IGetFilesController2)Controller).SelectedFileCountChanged += new Action<Int32>(Controller_SelectedFileCountChanged);
            // Removing before adding keeps repeated activations from subscribing the handler more
            // than once.
            if (_common == null)
            {
                // Created once and reused on later activations, keeping its state across them.
                _common = new FormGetFilesCommon(this, Controller as IGetFilesController2);
            }
            _common.ViewActivated();
        }

        public void KioskViewReActivated()
        {
            // Before the first activation there is nothing to notify, so this does nothing.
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

        /// <summary>
        /// Detaches the count handler but keeps _common, so a later activation reuses it.
        /// </summary>
        public void KioskViewRemoved()
        {
            ((IGetFilesController2)Controller).SelectedFileCountChanged -= new Action<Int32>(Controller_SelectedFileCountChanged);
            if (_common != null)
            {
                _common.ViewRemoved();
            }
        }

        #endregion IKioskViewTransitionXL Members

        #region IKioskActionSettings Members

        /// <summary>
        /// Fixed keys: the action button always shows and reads "Common.Continue".
        /// </summary>
        public string ActionGraphicKey
        {
            get
            {
                return "ActionGraphicKey";
            }
        }

        public string ActionTextKey
        {
            get
            {
                return "Common.Continue";
            }
        }

        public bool ActionVisible
        {
            get { return true; }
        }

        #endregion IKioskActionSettings Members

        #region IKioskActionHandler Members

        /// <summary>
        /// Requires a prior KioskViewActivated, since _common is only created there.
        /// </summary>
        public override void HandleAction()
        {
            _common.PrepareForUpload();
        }

        #endregion IKioskActionHandler Members

        #region IKioskNavigationPanelSettings Members

        public override string PreviousBtnKey
        {
            get
            {
                return base.PreviousBtnKey;
            }
        }

        public override string PreviousTextKey
        {
            get
            {
                return base.PreviousTextKey;
            }
        }

        /// <summary>
        /// Both Previous and Start Over are hidden on this view; their keys come from the base
        /// class.
        /// </summary>
        public override bool PreviousVisible
        {
            get
            {
                return false;
            }
        }

        public override string StartOverBtnKey
        {
            get
            {
                return base.StartOverBtnKey;
            }
        }

        public override string StartOverTextKey
        {
            get
            {
                return base.StartOverTextKey;
            }
        }

        public override bool StartOverVisible
        {
            get
            {
                return false;
            }
        }

        #endregion IKioskNavigationPanelSettings Members
    }
		#endregion
}
