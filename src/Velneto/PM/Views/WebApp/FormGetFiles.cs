/*
 * Shows a kiosk screen in which users pick and upload files, using a WPF file selector hosted in a
 * WinForms ElementHost. Most decisions are delegated to a FormGetFilesNormalizer, which receives
 * this form on every call and drives it through the IFormGetFiles members: dialog factories,
 * dialog show and update methods, and file-count setters. Controller upload events are moved onto
 * the UI thread before they reach the normalizer. The selector's upload event is wired only once
 * the selector reports Loaded, and the previous, start-over and action buttons are hidden.
 */
using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using Velneto.PM.Views.FileSelection;

namespace Velneto.PM.Views.WebApp
{
    public partial class FormGetFiles : Microsoft.ApplicationBlocks.UIProcess.KioskFormBase, IKioskViewTransition, IKioskActionSettings, IKioskActionHandler, IKioskNavigationPanelSettings, IFormGetFiles
    {
        /// <summary>
        /// Keeps the screen's behaviour and is handed this form on each call, so it acts only
        /// through the members exposed here.
        /// </summary>
        private FormGetFilesNormalizer _normalizer = new FormGetFilesNormalizer();

        public FormGetFiles( ViewSettings settings )
            : base( settings )
        {
            InitializeComponent();
        }

        /// <summary>
        /// Subscribed in FileSelectorControl_Loaded and forwards to the normalizer with a null
        /// second argument.
        /// </summary>
        void FileSelectorControl_UploadFiles( object sender, EventArgs e )
        {
            _normalizer.StartFileUpload( this, null );
        }

        #region IFormGetFiles Properties

        public IGetFilesController MyController
        {
            // The as-cast yields null when the current controller does not implement
            // IGetFilesController.
            get { return Controller as IGetFilesController; }
        }

        public FileSelectorControlBase FileSelectorControl
        {
            // Null when the hosted child is not a FileSelectorControlBase.
            get { return _fileSelectorHost.Child as FileSelectorControlBase; }
        }

        #endregion

        #region IFormGetFiles Methods

        /// <summary>
        /// Dialogs are created and shown separately, so a caller can keep the reference and update
        /// it while it is open.
        /// </summary>
        public Form CreatePleaseWaitDialog( string labelText )
        {
            PleaseWaitDialog dialog = new PleaseWaitDialog();
            dialog.SetLabelText( labelText );
            return dialog;
        }
        /// <summary>
        /// ShowDialog is modal with this form as owner and blocks the calling thread until the
        /// dialog closes.
        /// </summary>
        public void ShowPleaseWaitDialog( Form dialog )
        {
            ( dialog as PleaseWaitDialog ).ShowDialog( this );
        }
        /// <summary>
        /// Update forces an immediate repaint so the new label appears without waiting for the
        /// message loop.
        /// </summary>
        public void UpdatePleaseWaitDialog( Form pleaseWait, string labelText )
        {
            ( pleaseWait as PleaseWaitDialog ).SetLabelText( labelText );
            ( pleaseWait as PleaseWaitDialog ).Update();
        }

        public Form CreateKioskMessageBox( string buttonGraphicKeys, string buttonLabelKeys, string message, bool isMessageKey )
        {
            KioskMessageBox kiosk_message_box = new KioskMessageBox();
            kiosk_message_box.ButtonDatabaseKeys = buttonGraphicKeys;
            kiosk_message_box.LabelDatabaseKeys = buttonLabelKeys;
            // isMessageKey decides whether message is looked up as a database key or shown as
            // literal text.
            if ( isMessageKey )
                kiosk_message_box.MessageDatabaseKey = message;
            else
                kiosk_message_box.MessageText = message;

            return kiosk_message_box;
        }

        /// <summary>
        /// The button index is read only after the modal dialog has closed.
        /// </summary>
        public int ShowKioskMessageBox( Form dialog )
        {
            (dialog as KioskMessageBox ).ShowDialog( this );
            return (dialog as KioskMessageBox ).ButtonPressed;
        }

        public Form CreateProgressDialog( string buttonGraphicKey, string buttonLabelKey, string message )
        {
            ProgressDialog progress_dialog = new ProgressDialog();
            progress_dialog.ButtonDatabaseKeys = buttonGraphicKey;
            progress_dialog.LabelDatabaseKeys = buttonLabelKey;
            progress_dialog.MessageDatabaseKey = message;
            progress_dialog.ShowProgressBar();

            return progress_dialog;
        }

        public int ShowProgressDialog( Form dialog )
        {
            ( dialog as ProgressDialog ).ShowDialog( this );
            return ( dialog as ProgressDialog ).ButtonPressed;
        }

        /// <summary>
        /// A null message keeps the current message key, so callers can advance only the bar.
        /// </summary>
        public void UpdateProgressDialog( Form dialog, int maxValue, int value, string message )
        {
            ProgressDialog pDialog = dialog as ProgressDialog;
            pDialog.SetProgress( value, maxValue );

            if ( message != null )
                pDialog.MessageDatabaseKey = message;
        }

        public void FileSelectorControl_Loaded( object sender, System.Windows.RoutedEventArgs e )
        {
            // Removing before adding keeps exactly one subscription; if Loaded fires twice, the
            // handler still runs once per upload.
            FileSelectorControl.UploadFiles -= FileSelectorControl_UploadFiles;
            FileSelectorControl.UploadFiles += FileSelectorControl_UploadFiles;
            _normalizer.FileSelectorControlLoaded( this );
        }

        public void MyController_FileUploadProgress( object sender, ProgressEventArgs e )
        {
            // Events can be raised off the UI thread; BeginInvoke reposts this same method with
            // the same arguments, and the reposted call sees InvokeRequired false and continues.
            if ( InvokeRequired )
            {
                BeginInvoke( new EventHandler<ProgressEventArgs>( MyController_FileUploadProgress ), sender, e );
                return;
            }

            _normalizer.MyControllerFileUploadProgress( this, e );
        }

        public void MyController_FilesUploaded( object sender, FilesUploadedEventArgs e )
        {
            // Same marshalling as the progress handler, so the normalizer always runs on the UI
            // thread.
            if ( InvokeRequired )
            {
                BeginInvoke( new EventHandler<FilesUploadedEventArgs>( MyController_FilesUploaded ), sender, e );
                return;
            }

            _normalizer.MyControllerFilesUploaded( this, e );
        }

        public int NumberOfSelectedFiles
        {
            // Casts to the concrete FileSelector, whereas the maximum setter needs only
            // FileSelectorControlBase.
            set { ( _fileSelectorHost.Child as FileSelector ).NumberOfSelectedFiles = value; }
        }

        public int? MaximumNumberOfFiles
        {
            set { ( _fileSelectorHost.Child as FileSelectorControlBase ).MaxNumberOfFiles = value; }
        }

        /// <summary>
        /// Explicit implementation, so this setter is reachable only through an IFormGetFiles
        /// reference.
        /// </summary>
        bool IFormGetFiles.ButtonPlatformVisible { set { base.ButtonPlatformVisible = value; } }

        #endregion

        #region IKioskActionSettings Properties

        public string ActionGraphicKey
        {
            get { return "ActionGraphicKey"; }
        }
        public string ActionTextKey
        {
            get { return "Common.Continue"; }
        }
        /// <summary>
        /// The action button is hidden, which is why HandleAction has nothing to do.
        /// </summary>
        public bool ActionVisible
        {
            get { return false; }
        }
        #endregion

        #region IKioskActionHandler Methods

        public override void HandleAction()
        {
        }
        #endregion

        #region IKioskNavigationPanelSettings Properties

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
        /// Previous and start-over are hidden; their keys still come from the base class.
        /// </summary>
        public override bool PreviousVisible
        {
            get { return false; }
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
            get { return false; }
        }

        #endregion

        #region IKioskViewTransition Methods

        public void KioskViewActivated()
        {
            // Activation is forwarded so the normalizer can set up the screen each time the view
            // is entered.
            _normalizer.KioskViewActivated( this );
        }
        #endregion
    }
}
