using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// The TransitionManager is a utility class that manages a stack of
    /// TransitioningUserController's managed controls. It handles the logic of
    /// transitions between user controls while not allowing transition inversions.
    /// </summary>
    public class TransitionManager
    {
        private Stack<TransitioningUserControl> ManagedControls { get; set; }
        private Action<String> _logViewChange;
        public Action<String> LogViewChangeAction
        {
            get
            {
                return _logViewChange;
            }
            set
            {
                _logViewChange = value;
            }
        }

        public TransitionManager()
        {
            ManagedControls = new Stack<TransitioningUserControl>();
            _logger = new LoggingHelper("TopScreenTransition");
        }

        private void LogViewChange(string viewAnalyticsText)
        {
            if (LogViewChangeAction != null)
            {
                try
                {
                    LogViewChangeAction(viewAnalyticsText);
                }
                catch
                {
                }
            }
        }

        public bool TopScreenIs<T>() where T : class
        {
            bool result = false;

            if (ManagedControls.Count > 0)
            {
                result = ManagedControls.Peek() is T;
            }

            return result;
        }

        public T TopScreenAs<T>() where T : class
        {
            T result = default(T);

            if (ManagedControls.Count > 0)
            {
                result = ManagedControls.Peek() as T;
            }

            return result;
        }

        #region Entry point methods

        /// <summary>
        /// Asynchronously creates a user control, transitions it onto the specified container, without dismissing the previous user control.
        /// The completion handler is optional. The completion handler is invoked once the transition is complete and passes in a TransitionAttemptEventArgs
        /// containing a flag of whether the transition succeeded. If the transition didn't succeed, the boolean will be set to false. This usually happens
        /// when the user taps a button rapidly repetitively, or from tapping a button too quickly at any time.
        /// </summary>
        public void AttemptToRevealAsync(Func<TransitioningUserControl> createTuc, Panel intoContainer, TransitionAttemptHandler completedHandler)
        {
            if (TransitionInProgress == false)
            {
                TransitionInProgress = true;
                TransitioningUserControl topmostManagedControl = createTuc();

                _logger.LogInfo("Revealing {0}", topmostManagedControl.ToString());

                topmostManagedControl.TransitionManager = this;
                TransitioningUserControl previouslyTopmostManagedControl = ManagedControls.Count == 0 ? null : ManagedControls.Peek();
                ManagedControls.Push(topmostManagedControl);
                topmostManagedControl.RevealWithTransitionAsync(intoContainer, previouslyTopmostManagedControl, delegate
                {
                    TransitioningUserControl topControl = ManagedControls.Peek();
                    if (topControl != null)
                    {
                        LogViewChange(topControl.AnalyticsViewText);
                    }

                    TransitionInProgress = false;

                    if (completedHandler != null)
                    {
                        completedHandler.Invoke(this, TransitionAttemptEventArgs.CreateSuccess());
                    }
                });
            }
            else
            {
                if (completedHandler != null)
                {
                    completedHandler.Invoke(this, TransitionAttemptEventArgs.CreateFailure());
                }
            }
        }

        /// <summary>
        /// Creates a user control instance, transitions it onto the specified container, without dismissing the previous user control, and
        /// without a transition.
        /// </summary>
        public void RevealWithoutTransition(Func<TransitioningUserControl> createTuc, Panel intoContainer, bool shouldLogViewChange = false)
        {
            // OK to have simultaneous entry transitions as long as no exit transitions .... no risk in racing conditions.

            TransitioningUserControl topmostManagedControl = createTuc();
            // the code below seems to be redundant, but its not. The first measure and arrange causes the control to be laid out and
            // rendered. The second sets the size and position of the control, so later code knows where it is on the screen and can render it.
            topmostManagedControl.Measure(intoContainer.DesiredSize);
            topmostManagedControl.Arrange(new Rect(new Point(0, 0), topmostManagedControl.DesiredSize));

            _logger.LogInfo("Inserting {0}", topmostManagedControl.ToString());

            topmostManagedControl.TransitionManager = this;
            TransitioningUserControl previouslyTopmostManagedControl = ManagedControls.Count == 0 ? null : ManagedControls.Peek();
            ManagedControls.Push(topmostManagedControl);

            if (shouldLogViewChange)
            {
                LogViewChange(topmostManagedControl.AnalyticsViewText);
            }

            topmostManagedControl.RevealWithoutTransition(intoContainer, previouslyTopmostManagedControl);
        }

        /// <summary>
        /// Asynchronously dismisses the specified user controller. If the controller is not at the top of the stack it throws an exception. The completionHandler
        /// is optional, and invoked once the transition is complete. Like reveal, the complete handler is passed in a TransitionAttemptEventArgs
        /// containing a flag of whether the transition suceeded. If the transition didn't succeed, the boolean will be set to false. This usually happens
        /// when the user taps a button rapidly repetitively, or from tapping a button too quickly at any time.
        /// </summary>
        public void AttemptToDismissAsync(TransitioningUserControl tuc, TransitionAttemptHandler completedHandler)
        {
            AttemptToDismissAsync(tuc, 1.0, completedHandler);
        }

        /// <summary>
        /// Dismisses the specified user controller with the specified speed ratio. A higher ratio means a faster dismiss. A ratio of one means the dismissal will
        /// play out the full length, largerr than one means that the animation will play faster than the full length up to the maximum speed (depends on the control,
        /// some may define a maximum speed). A ratio of zero means the control will be dissmissed instantly.
        /// </summary>
        private void AttemptToDismissAsync(TransitioningUserControl tuc, double speedRatio, TransitionAttemptHandler completedHandler, bool shouldLogViewChange = true)
        {
            if (TransitionInProgress == false)
            {
                if (tuc != ManagedControls.Peek())
                {
                    throw new Exception("TransitionManager.AttemptToDismiss: Attempted to Dismiss a control, but that control is not at the top of the stack.");
                }

                TransitionInProgress = true;
                _logger.LogInfo("Dismissing {0}", tuc.ToString());
                ManagedControls.Pop();
                tuc.TransitionManager = null;

                if (ManagedControlsCount > 0 && shouldLogViewChange)
                {
                    TransitioningUserControl topControl = ManagedControls.Peek();
                    LogViewChange(topControl.AnalyticsViewText);
                }

                tuc.DismissWithTransitionAsync(speedRatio, delegate
                {
                    TransitionInProgress = false;
                    if (completedHandler != null)
                    {
                        completedHandler.Invoke(this, TransitionAttemptEventArgs.CreateSuccess());
                    }
                });
            }
            else
            {
                if (completedHandler != null)
                {
                    completedHandler.Invoke(this, TransitionAttemptEventArgs.CreateFailure());
                }
            }
        }

        /// <summary>
        /// Dismisses the top most managed control in the managed stack. If the stack is empty, the completion handler is invoked and the function returns. If the
        /// stack is not empty, the top item is popped off the stack and dismissed with a transition asynchronously. It is optional to give a completionHandler.
        /// </summary>
        public void DismissMostRecentScreenAsync(TransitionAttemptHandler handler)
        {
            if (TransitionInProgress == false)
            {
                if (ManagedControls.Count > 0)
                {
                    TransitioningUserControl topControl = ManagedControls.Peek();
                    AttemptToDismissAsync(topControl, handler);
                }
                else
                {
                    if (handler != null)
                    {
                        handler(this, TransitionAttemptEventArgs.CreateSuccess());
                    }
                }
            }
            else
            {
                if (handler != null)
                {
                    handler(this, TransitionAttemptEventArgs.CreateFailure());
                }
            }
        }

        /// <summary>
        /// This method sees if the managed stack is bigger than the specified target screen count, and if so, initiates a very fast dismissal of the
        /// top entry. It keeps repeating this until the target count has been reached. If this method is called when the managed screen count is smaller, the
        /// completion handler is invoked and the method returns.
        /// It is optional to pass a completion handler. It is invoked once the method is finished dismissing managed controls until the target controls have
        /// been reached.
        /// </summary>
        public void DismissDownToScreenCountAsync(int targetScreenCount, TransitionAttemptHandler handler)
        {
            if (ManagedControlsCount > targetScreenCount)
            {
                bool shouldLogDismissalOfTopScreen = ManagedControlsCount == (targetScreenCount + 1);

                TransitioningUserControl topControl = ManagedControls.Peek();
                AttemptToDismissAsync(topControl, 10000.0, delegate(object sender, TransitionAttemptEventArgs args)
                                                          {
                                                              if (args.TransitionOkay == true)
                                                              {
                                                                  DismissDownToScreenCountAsync
                                                                      (targetScreenCount, handler);
                                                              }
                                                              else
                                                              {
                                                                  if (handler != null)
                                                                  {
                                                                      handler(this, args);
                                                                  }
                                                              }
                                                          }, shouldLogDismissalOfTopScreen);
            }
            else
            {
                if (handler != null)
                {
                    handler(this, TransitionAttemptEventArgs.CreateSuccess());
                }
            }
        }

        #endregion

        #region Convenience Properties

        /// <summary>
        /// Gets the number of managed user controls.
        /// </summary>
        public int ManagedControlsCount
        {
            get
            {
                int managedCount = ManagedControls.Count;
                return managedCount;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [transition in progress].
        /// </summary>
        public bool TransitionInProgress
        {
            get { return _transitionInProgress; }
            private set { _transitionInProgress = value; }
        }

        #endregion

        #region Private member bag and initialization

        protected LoggingHelper _logger;
        private bool _transitionInProgress;

        #endregion
    }

    #region Transition Attempt Event Args and Handler

    public delegate void TransitionAttemptHandler(object sender, TransitionAttemptEventArgs args);

    /// <summary>
    /// Event arguments reporting whether a transition attempt succeeded.
    /// </summary>
    public class TransitionAttemptEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets a value indicating whether [transition okay].
        /// </summary>
        public bool TransitionOkay { get; set; }

        /// <summary>
        /// Creates the success.
        /// </summary>
        public static TransitionAttemptEventArgs CreateSuccess()
        {
            TransitionAttemptEventArgs transitionAttemptEventArgs = new TransitionAttemptEventArgs();
            transitionAttemptEventArgs.TransitionOkay = true;
            return transitionAttemptEventArgs;
        }

        /// <summary>
        /// Creates the failure.
        /// </summary>
        public static TransitionAttemptEventArgs CreateFailure()
        {
            TransitionAttemptEventArgs transitionAttemptEventArgs = new TransitionAttemptEventArgs();
            transitionAttemptEventArgs.TransitionOkay = false;
            return transitionAttemptEventArgs;
        }
    }

    #endregion
} // namespace
