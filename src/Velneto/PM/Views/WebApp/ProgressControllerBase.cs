using System;
using System.Threading.Tasks;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.WebApp
{
    /// <summary>
    /// Base progress controller class.
    /// </summary>
    /// <remarks>
    /// Why not just get from Velneto.PM.Forms.CommonForms.Controls.ProgessForm.ControllerBase?
    /// Because they have forms-style-specific code in them, e.g. they cast the viewsettings to
    /// the FormViewSettings class.
    /// </remarks>
    public abstract class ProgressControllerBase : KioskFormController, ICancelProgressController, IProgressController
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigator">The current navigator, used to navigate between 
        /// this controller's action handlers.</param>
        public ProgressControllerBase(Navigator navigator) : base(navigator) { }

        /// <summary>
        /// The logging source this class uses.
        /// </summary>
        protected abstract string LoggingSource { get; }


        /// <summary>
        /// Logging object.
        /// </summary>
        private ILoggingHelper _log;
        /// <summary>
        /// The Log proeprty gets an ILoggingHelper for this instance.
        /// </summary>
        protected ILoggingHelper Log
        {
            get
            {
                if (_log == null)
                {
                    _log = new Velneto.RetailPlatform.Logging.LoggingHelper(LoggingSource);
                }
                return _log;
            }
        }

        /// <summary>
        /// The view settings given to this controller.
        /// </summary>
        protected ViewSettings _viewSettings;

        #region Progress handlers.

        /// <summary>
        /// This routine raises the OnProgress event.
        /// </summary>
        /// <param name="percentDone">We need to report that percent as complete to the extent we know how.
        /// It's best to return 1-99. When we return 100 we lose a bit of control - the editing controller
        /// expects control to return with the forms-style-events.</param>
        protected virtual void RaiseOnProgress(int percentDone)
        {
            if (this.OnProgress != null)
            {
                Delegate[] d = this.OnProgress.GetInvocationList();
                foreach (Delegate d1 in d)
                {
                    Velneto.PM.CommonForms.ProgressHandler d2 = (Velneto.PM.CommonForms.ProgressHandler)d1;
                    try
                    {
                        d2.Invoke(this, new Velneto.PM.CommonForms.ProgressEventArgs(percentDone));
                    }
                    catch (Exception e)
                    {
                        Log.LogErr("RaiseOnProgress - handler threw an exception. " + e.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// This event fires to report progress.
        /// </summary>
        public event Velneto.PM.CommonForms.ProgressHandler OnProgress;

        /// <summary>
        /// This routine raises the OnProgressFailure event.
        /// </summary>
        /// <param name="tagPart">The partial name of the workflow tag that indicates failure.
        /// The actual tag name will be %tagPart%-FAILED, e.g. Upload-FAILED .</param>
        /// <param name="failedFileNames">The names of the files that failed to upload, separated by vertical bars.</param>
        protected virtual void RaiseOnProgressFailure(string tagPart, string failedFileNames)
        {
            if (this.OnProgressFailure != null)
            {
                Delegate[] d = this.OnProgressFailure.GetInvocationList();
                foreach (Delegate d1 in d)
                {
                    ProgressFailureHandler d2 = (ProgressFailureHandler)d1;
                    try
                    {
                        d2.Invoke(this, new ProgressFailureArgs(tagPart, failedFileNames));
                    }
                    catch (Exception e)
                    {
                        Log.LogErr("RaiseOnProgress - handler threw an exception. " + e.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// This event fires when there is a failure.
        /// </summary>
        public event ProgressFailureHandler OnProgressFailure;

        /// <summary>
        /// This routine raises the OnProgressRestart event.
        /// </summary>
        protected virtual void RaiseOnProgressRestart()
        {
            if (this.OnProgressRestart != null)
            {
                Delegate[] d = this.OnProgressRestart.GetInvocationList();
                foreach (Delegate d1 in d)
                {
                    ProgressRestartHandler d2 = (ProgressRestartHandler)d1;
                    try
                    {
                        d2.Invoke(this, new EventArgs());
                    }
                    catch (Exception e)
                    {
                        Log.LogErr("RaiseOnProgressRestart - handler threw an exception. " + e.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// This event fires when the entire progress task needs to be restarted from the beginning.
        /// This may happen e.g. if a device connection is interrupted.
        /// </summary>
        public event ProgressRestartHandler OnProgressRestart;

        #endregion


        #region Implemented views.

        /// <summary>
        /// Stores the view settings.
        /// </summary>
        /// <param name="settings">The view settings.</param>
        public virtual void SetViewSettings(ViewSettings settings)
        {
            _viewSettings = settings;
        }

        /// <summary>
        /// Initializes the form view and gives an opportunity to change
        /// whether the view is displayed.
        /// </summary>
        /// <returns>
        /// A view change directive is returned:
        ///		ViewChange.Show - displays the view.
        ///		ViewChange.Hide - don't display the view.
        /// </returns>
        public virtual ViewChange InitializeKioskFormView()
        {
            return ViewChange.Show;
        }
        #endregion

        /// <summary>
        /// Begin doing the task. This will be called when the controller is navigated to.
        /// </summary>
        public virtual void DoBegin()
        {
            Log.LogDebug("DoBegin - enter.");
            System.Threading.Tasks.Task.Factory.StartNew(() => this.DoProgressTask());
            Log.LogDebug("DoBegin - exit.");
        }

        /// <summary>
        /// Do the progress task
        /// </summary>
        protected abstract void DoProgressTask();

        /// <summary>
        /// End the task. Called when the task is finished, or an error occurred.
        /// </summary>
        /// <param name="bFailure">True for failure, false for success.</param>
        public abstract void DoEnd(bool bFailure);

        /// <summary>
        /// Do cancel
        /// </summary>
        public abstract void DoCancel();

        /// <summary>
        /// Shows the failure dialog.
        /// </summary>
        public virtual bool ShowFailure()
        {
            return true;
        }

        /// <summary>
        /// Show the message dialog
        /// </summary>
        public virtual bool ShowMessage()
        {
            return true;
        }

        /// <summary>
        /// Show the progress bar
        /// </summary>
        public virtual bool ShowProgressBar()
        {
            return true;
        }

        /// <summary>
        /// The name of the progress context as described in the navigation file.
        /// </summary>
        public abstract string ProgressContext { get; }
    }
}
