/*
 * Keeps a stack of TransitioningUserControl screens whose top is the visible one, and drives their
 * animated reveal and dismissal. The async reveal and dismiss calls share the TransitionInProgress
 * flag. A call made while the flag is set does nothing and reports failure through its handler.
 * The flag is cleared only in the control's completion callback. Each pushed control gets this
 * manager as its TransitionManager, and a dismissed one has it cleared. View changes go to an
 * optional analytics callback, and exceptions it throws are swallowed.
 */
using Velneto.RetailPlatform.Logging;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Velneto.PM.GUIComponents
{
    public class TransitionManager
    {
        /// <summary>
        /// Optional analytics sink set through LogViewChangeAction; while it is null, view changes
        /// are not reported.
        /// </summary>
        private Action<string> _logViewChange;

        protected LoggingHelper _logger;

        private bool _transitionInProgress;

        /// <summary>
        /// The top of the stack is the current screen; reveals push and dismissals pop, so the
        /// stack keeps the order in which screens were shown.
        /// </summary>
        private Stack<TransitioningUserControl> ManagedControls
        {
            get;
            set;
        }

        public TransitionManager()
        {
            this.ManagedControls = new Stack<TransitioningUserControl>();
            this._logger = new LoggingHelper("TopScreenTransition");
        }

        public Action<string> LogViewChangeAction
        {
            get
            {
                return this._logViewChange;
            }
            set
            {
                this._logViewChange = value;
            }
        }

        private void LogViewChange(string viewAnalyticsText)
        {
            if (this.LogViewChangeAction != null)
            {
                // Exceptions from the callback are discarded so that a failing analytics hook
                // cannot break a transition or stop its completion handler from running.
                try
                {
                    this.LogViewChangeAction(viewAnalyticsText);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Returns false when the stack is empty or the top screen is not a T; the as-cast means
        /// subclasses of T also match.
        /// </summary>
        public bool TopScreenIs<T>() where T : class
        {
            bool flag = false;
            if (this.ManagedControls.Count > 0)
            {
                flag = (this.ManagedControls.Peek() as T) != null;
            }
            return flag;
        }

        /// <summary>
        /// Returns null when the stack is empty or the top screen is not a T.
        /// </summary>
        public T TopScreenAs<T>() where T : class
        {
            T top = default(T);
            if (this.ManagedControls.Count > 0)
            {
                top = (this.ManagedControls.Peek() as T);
            }
            return top;
        }

        public void AttemptToRevealAsync(Func<TransitioningUserControl> createTuc, Panel intoContainer, TransitionAttemptHandler completedHandler)
        {
            // The factory runs only when no transition is running, so a rejected call creates no
            // control.
            if (!this.TransitionInProgress)
            {
                this.TransitionInProgress = true;
                TransitioningUserControl transitioningUserControl = createTuc();
                this._logger.LogInfo("Revealing {0}", new object[] { transitioningUserControl.ToString() });
                transitioningUserControl.TransitionManager = this;
                // The previous top is captured before the push so the new control can transition
                // away from it; it is null when this is the first screen.
                TransitioningUserControl oldControl = (this.ManagedControls.Count == 0) ? null : this.ManagedControls.Peek();
                this.ManagedControls.Push(transitioningUserControl);
                transitioningUserControl.RevealWithTransitionAsync(intoContainer, oldControl, delegate(object sender, EventArgs args)
                {
                    // Reads whatever is on top when the animation finishes, which is the revealed
                    // control unless RevealWithoutTransition pushed another one in the meantime.
                    TransitioningUserControl transitioningUserControl2 = this.ManagedControls.Peek();
                    if (transitioningUserControl2 != null)
                    {
                        this.LogViewChange(transitioningUserControl2.AnalyticsViewText);
                    }
                    // The flag is cleared before the handler runs, so the handler can start the
                    // next transition.
                    this.TransitionInProgress = false;
                    if (completedHandler != null)
                    {
                        completedHandler(this, TransitionAttemptEventArgs.CreateSuccess());
                    }
                });
                return;
            }
            if (completedHandler != null)
            {
                completedHandler(this, TransitionAttemptEventArgs.CreateFailure());
            }
        }

        /// <summary>
        /// Synchronous insert that neither checks nor sets TransitionInProgress, so it can run
        /// during an animated transition. The control is measured against the container's desired
        /// size and arranged at the origin before it is shown.
        /// </summary>
        public void RevealWithoutTransition(Func<TransitioningUserControl> createTuc, Panel intoContainer, bool shouldLogViewChange = false)
        {
            TransitioningUserControl transitioningUserControl = createTuc();
            transitioningUserControl.Measure(intoContainer.DesiredSize);
            transitioningUserControl.Arrange(new Rect(new Point(0.0, 0.0), transitioningUserControl.DesiredSize));
            this._logger.LogInfo("Inserting {0}", new object[] { transitioningUserControl.ToString() });
            transitioningUserControl.TransitionManager = this;
            TransitioningUserControl oldControl = (this.ManagedControls.Count == 0) ? null : this.ManagedControls.Peek();
            this.ManagedControls.Push(transitioningUserControl);
            if (shouldLogViewChange)
            {
                this.LogViewChange(transitioningUserControl.AnalyticsViewText);
            }
            transitioningUserControl.RevealWithoutTransition(intoContainer, oldControl);
        }

        public void AttemptToDismissAsync(TransitioningUserControl tuc, TransitionAttemptHandler completedHandler)
        {
            this.AttemptToDismissAsync(tuc, 1.0, completedHandler, true);
        }

        /// <summary>
        /// Requires tuc to be the top screen and throws otherwise. The control is popped, detached
        /// from this manager, and the new top's view is logged before the dismiss animation starts,
        /// so the stack already shows the result while the animation plays.
        /// </summary>
        private void AttemptToDismissAsync(TransitioningUserControl tuc, double speedRatio, TransitionAttemptHandler completedHandler, bool shouldLogViewChange = true)
        {
            if (!this.TransitionInProgress)
            {
                if (tuc != this.ManagedControls.Peek())
                {
                    throw new Exception("TransitionManager.AttemptToDismiss: Attempted to Dismiss a control, but that control is not at the top of the stack.");
                }
                this.TransitionInProgress = true;
                this._logger.LogInfo("Dismissing {0}", new object[] { tuc.ToString() });
                this.ManagedControls.Pop();
                tuc.TransitionManager = null;
                if (this.ManagedControlsCount > 0 & shouldLogViewChange)
                {
                    this.LogViewChange(this.ManagedControls.Peek().AnalyticsViewText);
                }
                tuc.DismissWithTransitionAsync(speedRatio, delegate(object sender, EventArgs args)
                {
                    this.TransitionInProgress = false;
                    if (completedHandler != null)
                    {
                        completedHandler(this, TransitionAttemptEventArgs.CreateSuccess());
                    }
                });
                return;
            }
            if (completedHandler != null)
            {
                completedHandler(this, TransitionAttemptEventArgs.CreateFailure());
            }
        }

        /// <summary>
        /// An empty stack reports success with nothing dismissed; a transition that is already
        /// running makes this call report failure.
        /// </summary>
        public void DismissMostRecentScreenAsync(TransitionAttemptHandler handler)
        {
            if (!this.TransitionInProgress)
            {
                if (this.ManagedControls.Count > 0)
                {
                    TransitioningUserControl transitioningUserControl = this.ManagedControls.Peek();
                    this.AttemptToDismissAsync(transitioningUserControl, handler);
                    return;
                }
                if (handler != null)
                {
                    handler(this, TransitionAttemptEventArgs.CreateSuccess());
                }
            }
            else if (handler != null)
            {
                handler(this, TransitionAttemptEventArgs.CreateFailure());
            }
        }

        /// <summary>
        /// Pops one screen per completion callback and calls itself again until the count is at
        /// most targetScreenCount. Example with 4 screens and a target of 2: the first dismissal
        /// skips view logging, and the second (3 == 2 + 1) logs the screen left on top. The third
        /// call then finds 2 screens and reports success. A failed attempt passes its failure args
        /// to handler and stops. These dismissals use a speed ratio of 10000 instead of the 1.0
        /// used by the public overload.
        /// </summary>
        public void DismissDownToScreenCountAsync(int targetScreenCount, TransitionAttemptHandler handler)
        {
            if (this.ManagedControlsCount > targetScreenCount)
            {
                bool shouldLogViewChange = this.ManagedControlsCount == targetScreenCount + 1;
                TransitioningUserControl tuc = this.ManagedControls.Peek();
                this.AttemptToDismissAsync(tuc, 10000.0, delegate(object sender, TransitionAttemptEventArgs args)
                {
                    if (args.TransitionOkay)
                    {
                        this.DismissDownToScreenCountAsync(targetScreenCount, handler);
                        return;
                    }
                    if (handler != null)
                    {
                        handler(this, args);
                    }
                }, shouldLogViewChange);
                return;
            }
            if (handler != null)
            {
                handler(this, TransitionAttemptEventArgs.CreateSuccess());
            }
        }

        public int ManagedControlsCount
        {
            get
            {
                return this.ManagedControls.Count;
            }
        }

        /// <summary>
        /// Set only inside this class; it is true from the start of an async reveal or dismiss
        /// until that transition's completion callback runs.
        /// </summary>
        public bool TransitionInProgress
        {
            get
            {
                return this._transitionInProgress;
            }
            private set
            {
                this._transitionInProgress = value;
            }
        }
    }
}
