using System;
using Velneto.RetailPlatform.SlotBroker.Events;

namespace Velneto.RetailPlatform.SlotBroker.Threading
{
    /// <summary>
    /// What a worker tells its work queue thread after processing an item.
    /// </summary>
    [Flags]
    public enum ExitCode
    {
        Normal = 0,
        Error = 1,
        Requeue = 2
    }

    /// <summary>
    /// Kinds of slot broker work: a slot table to broadcast to the other computers, or one received from them.
    /// </summary>
    public enum SlotBrokerWorkType
    {
        Slot_Broadcast_Out,
        Slot_Broadcast_In
    }

    /// <summary>
    /// A worker that a WorkQueueThread hands each queued item to.
    /// </summary>
    public interface IWorkQueueWorker
    {
        bool Init(SlotBrokerEvents events);
        ExitCode ProcessWorkItem(object workItem);
        void Shutdown();
    }

    /// <summary>
    /// A worker that a GeneralThread calls in a loop until it is stopped.
    /// </summary>
    public interface IGeneralWorker
    {
        bool Init(SlotBrokerEvents events);
        bool Process();
        void Shutdown();
    }
}
