/*
 * Runs a cleanup pass on a background thread once the Windows Forms message loop first goes idle,
 * and turns Tidy's progress callbacks into separate start, progress and finished events. The first
 * idle callback unhooks itself and starts DoTidy on a new thread. DoTidy routes OnTidyProgress
 * into RaiseTidyProgress, then blocks until the finished branch signals the shared AutoResetEvent,
 * so handlers run on the tidy thread.
 */
namespace Velneto.RetailPlatform.Tidy {
    using System;
    using System.Collections;
    using System.Threading;
    using System.Windows.Forms;
    using Velneto.RetailPlatform.Logging;

    public delegate void UpdateProgressHandler(int min, int max, int progressValue, string name);

    public class TidyStartup {
        private const string _LOGGING_SOURCE = "TidyStartup";

        private LoggingHelper _log;

        private Tidy _tidy;

        /// <summary>
        /// Set only by the finished branch of RaiseTidyProgress, and DoTidy's wait loop ends only
        /// once it is set.
        /// </summary>
        private AutoResetEvent _tidyFinished = new AutoResetEvent(false);

        private bool _finishedRaised;

        private bool _isInRunOnce;

        private ArrayList _cleanerList;

        public TidyStartup(bool isInRunOnce, ArrayList cleanerList) {
            this._isInRunOnce = isInRunOnce;
            this._cleanerList = cleanerList;
            Application.Idle += this.Application_Idle;
        }

        private LoggingHelper Log {
            get {
                if (this._log == null) {
                    this._log = new LoggingHelper(_LOGGING_SOURCE, EventSeverity.Debug);
                }

                return this._log;
            }
        }

        public event UpdateProgressHandler TidyStart;

        public event UpdateProgressHandler TidyProgress;

        public event UpdateProgressHandler TidyFinished;

        /// <summary>
        /// Checks each callback in order: nonzero max and progress with a non-empty name is
        /// progress, e.g. (0, 10, 3, "disk"); zero min and progress with a non-empty name is start,
        /// e.g. (0, 10, 0, "disk"); exactly (0, 100, 100) with a null or empty name is finished. So
        /// (0, 100, 100, "disk") counts as progress, and any other combination is dropped.
        /// </summary>
        private void RaiseTidyProgress(int min, int max, int progressValue, string name) {
            if((0 != max) && (0 != progressValue) && ((name != null) && (0 < name.Length))) {
                if(null == this.TidyProgress) {
                    return;
                }

                this.Log.LogDebug(
                    "Raising TidyProgress event for '{0}'."
                    ,
                    name
                );

                // Each subscriber is called in turn, synchronously, on the calling thread.
                Delegate[] inv = this.TidyProgress.GetInvocationList();
                foreach(UpdateProgressHandler handler in inv) {
                    handler(min, max, progressValue, name);
                }
            } else if(((0 == min) && (0 == progressValue)) && ((name != null) && (0 < name.Length))) {
                this.Log.LogDebug(
                    "Raising TidyStart event for '{0}'."
                    ,
                    name
                );

                if(null != this.TidyStart) {
                    Delegate[] inv = this.TidyStart.GetInvocationList();
                    foreach(UpdateProgressHandler handler in inv) {
                        handler(min, max, progressValue, name);
                    }
                }
            } else if(((0 == min) && (100 == max)) && (100 == progressValue)) {
                if((name == null) || (1 > name.Length)) {
                    this.Log.LogDebug(
                        "Raising TidyFinished event for '{0}'."
                        ,
                        name
                    );

                    if(null != this.TidyFinished) {
                        Delegate[] inv = this.TidyFinished.GetInvocationList();
                        foreach(UpdateProgressHandler handler in inv) {
                            handler(min, max, progressValue, name);
                        }
                    }

                    // The flag is set before signalling, so DoTidy sees it true once its wait
                    // returns.
                    this._finishedRaised = true;
                    this._tidyFinished.Set();
                }
            }
        }

        private void TidyEndInvoke(IAsyncResult ar) {
            UpdateProgressHandler handler = (UpdateProgressHandler)ar.AsyncState;
            handler.EndInvoke(ar);
        }

        public void DoTidy() {
            this._tidy = new Tidy(this._cleanerList);
            this._tidy.OnTidyProgress += this.RaiseTidyProgress;
            if(this._isInRunOnce) {
                this._tidy.IsRunningInRunOnce = true;
            }

            this.Log.LogDebug("Start cleaning.");
            // Completion comes through the finished callback rather than this call, so the loop
            // below waits for it.
            this._tidy.TidyUp(true, new object[0]);

            // Waits in 250 ms slices, pumping this thread's messages between them.
            while(!this._tidyFinished.WaitOne(250, false)) {
                Application.DoEvents();
            }

            this.Log.LogDebug("Completed all cleaning.");
            this._tidy.OnTidyProgress -= this.RaiseTidyProgress;

            if(!this._finishedRaised) {
                this.RaiseTidyProgress(0, 100, 100, string.Empty);
            }
        }

        public bool Restart {
            get {
                // _tidy is assigned only in DoTidy, so reading this before the tidy thread reaches
                // that point throws NullReferenceException.
                return this._tidy.IsRestartRequired;
            }
        }

        private void Application_Idle(object sender, EventArgs e) {
            // Unhooked first so later idle events do not start another tidy thread.
            Application.Idle -= this.Application_Idle;

            Thread t = new Thread(this.DoTidy);
            t.Name = "Tidy Thread";
            t.Priority = ThreadPriority.AboveNormal;
            t.Start();
        }
    }
}
