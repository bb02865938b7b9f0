/*
 * Carries whether a requested screen transition was accepted, with factory methods that build the
 * success and failure results.
 */
using System;

namespace Velneto.PM.GUIComponents
{
    public class TransitionAttemptEventArgs : EventArgs
    {
        public bool TransitionOkay { get; set; }

        public static TransitionAttemptEventArgs CreateSuccess()
        {
            return new TransitionAttemptEventArgs { TransitionOkay = true };
        }

        public static TransitionAttemptEventArgs CreateFailure()
        {
            return new TransitionAttemptEventArgs { TransitionOkay = false };
        }
    }
}
