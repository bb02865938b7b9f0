namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// 	Defines the interface to the repeater's queue listener.
    /// </summary>
    public interface IRepeaterQueueListener
    {
        void ListenForMessages( string queueName );
        void StopListening();
    }
}
