using Velneto.PM.CommonForms;
using Velneto.PM.ModuleSupport;
using Velneto.RetailPlatform.Logging;
using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.InstallBorders
{
    public partial class BorderProgress : IDialogProgressController
    {

        #region Member Vars

        protected InstallBorderObject mBorderObject;
        protected LoggingHelper mLog = null;
        protected DialogProgress DialogForm = null;
        protected bool progressAbort = false;

        protected Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;
        protected string mErrorType = "";
        #endregion Member Vars

        #region Constructors

        public BorderProgress(DialogProgress parentForm)
        {
            DialogForm = parentForm;
			mLog = new LoggingHelper("InstallBorderCD");
            mBorderObject = new InstallBorderObject();
        }
        #endregion Constructors

        #region IProgressController Methods

        /// <summary>
        /// A delegate that can be connected to for status updates.
        /// </summary>
        public event ProgressHandler OnProgress;

        /// <summary>
        /// A delegate that can be connected to for failure status updates.
        /// </summary>
        public event ProgressFailureHandler OnProgressFailure;

        /// <summary>
        /// A delegate that can be connected to for restart requests.
        /// </summary>
        public event ProgressRestartHandler OnProgressRestart;

        /// <summary>
        /// Gets the context from the Screen Configuration.
        /// </summary>
        /// <value>
        /// Controller context.
        /// </value>
        public string ProgressContext
        {
            get
            {
                return "ProgressDialogInstallBorders";
            }
        }

        /// <summary>
        /// Gets or sets whether a user has attempted to abort the progress
        /// </summary>
        /// <value></value>
        public bool ProgressAbort
        {
            get { return progressAbort; }
            set { progressAbort = value; }
        }

        /// <summary>
        /// Sets whether this action used a Progress Bar.
        /// </summary>
        /// <returns>true</returns>
        public bool ShowProgressBar()
        {
            return true;
        }

        /// <summary>
        /// Sets whether this action used a Message.
        /// </summary>
        /// <returns>true</returns>
        public bool ShowMessage()
        {
            return true;
        }

        /// <summary>
        /// Sets whether this action runs into a failure or not.
        /// </summary>
        /// <returns>false</returns>
        public bool ShowFailure()
        {
            return false;
        }

        /// <summary>
        /// Passes information from the screen configuration to your controller.
        /// </summary>
        /// <param name="settings">View Specific Information.</param>
        public void SetViewSettings(ViewSettings settings)
        {
            // no settings to use.
        }

        /// <summary>
        /// Kicks off the task.
        /// </summary>
        public void DoBegin()
        {
            HandleActions();
        }

        /// <summary>
        /// Cleans up after the task.
        /// </summary>
        /// <param name="bFailure">Whether or not a failure occurred.</param>
        public void DoEnd(bool bFailure)
        {
            if (bFailure)
            {
                DialogForm.DialogResult = DialogResult.Abort;
            }
            else
            {
                DialogForm.DialogResult = DialogResult.OK;
            }
        }


        public ViewChange InitializeKioskFormView()
        {
            return ViewChange.Back;
        }

        public virtual void HandleActions()
        {
        }

        public void OnBorderFilesEvent(object sender, BorderFilesEventArgs args)
        {
            float pctPoints;

            switch (args.EventType)
            {
                case BorderFilesEventArgs.BorderFilesEventType.BorderFilesStarted:
                    {
                        mLog.LogInfo("OnBorderFilesEvent received with CopyInputSourceFilesStarted arguement.");
                        FireProgress(args.FilesCopied / args.TotalFilesToCopy);
                        break;
                    }
                case BorderFilesEventArgs.BorderFilesEventType.BorderFilesProgress:
                    {
                        mLog.LogInfo("OnCopyInputSourceFilesEvent received with CopyInputSourceFilesProgress arguement.");
                        pctPoints = ((float)args.FilesCopied / (float)args.TotalFilesToCopy) * 35;
                        FireProgress((int) pctPoints);
                        break;
                    }
                case BorderFilesEventArgs.BorderFilesEventType.BorderFilesText:
                    {
                        mLog.LogInfo("OnCopyInputSourceFilesEvent received with CopyInputSourceFilesProgress arguement.");
                        pctPoints = (35+((float)args.FilesCopied / (float)args.TotalFilesToCopy) * 30);
                        FireProgress((int) pctPoints);
                        break;
                    }
                case BorderFilesEventArgs.BorderFilesEventType.BorderFilesDirectories:
                    {
                        mLog.LogInfo("OnCopyInputSourceFilesEvent received with CopyInputSourceFilesProgress arguement.");
                        pctPoints = (65+((float)args.FilesCopied / (float)args.TotalFilesToCopy) * 35);
                        FireProgress((int) pctPoints);
                        break;
                    }
                case BorderFilesEventArgs.BorderFilesEventType.BorderFilesError:
                    {
                        mLog.LogErr("OnBorderFilesEventEvent received with CopyInputSourceFilesError arguement.");
                        ProgressFailureArgs fArgs = new ProgressFailureArgs("CopyFailed", args.FileNameInError);
                        OnProgressFailure(this, fArgs);
                        break;
                    }
                case BorderFilesEventArgs.BorderFilesEventType.BorderFilesComplete:
                    {
                        mLog.LogInfo("OnCopyInputSourceFilesEvent received with CopyInputSourceFilesComplete arguement.");
                        mBorderObject.OnBorderFilesEvent -= new BorderFilesEventHandler(OnBorderFilesEvent);

                        FireProgress(100);
                        break;
                    }
                default:
                    {
                        mLog.LogErr("OnBorderFilesEventEvent received with UNKNOWN arguement.");
                        break;
                    }
            }
        }

        #endregion IProgressController Methods	

        // The progress dialog's side of BorderProgress: progress in percent, and the failure named by mErrorType.
        public void FireProgress(int percentDone)
        {
            ProgressHandler handler = OnProgress;
            if (handler != null)
                handler(this, new ProgressEventArgs(percentDone));
        }

        protected void FireFailure()
        {
            ProgressFailureHandler handler = OnProgressFailure;
            if (handler != null)
                handler(this, new ProgressFailureArgs(mErrorType));
        }
    }
}
