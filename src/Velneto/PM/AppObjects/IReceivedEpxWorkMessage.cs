namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// This is used by balancing manager to say that our state has changed.
    /// </summary>
    public interface IReceivedEpxWorkMessage
    {
        event RepeaterQueueListener.EpxWorkMessageReceivedHandler
            OnEpxWorkMessageReceived;
    }
}
