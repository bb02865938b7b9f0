/*
 * Event-style handler receiving the sender and the transition attempt arguments.
 */
namespace Velneto.PM.GUIComponents
{
    public delegate void TransitionAttemptHandler(object sender, TransitionAttemptEventArgs args);
}
