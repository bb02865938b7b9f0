using System;

namespace Velneto.RetailPlatform.SlotBroker.Events
{
    /// <summary>
    /// Result of a slot broker request, and the kind of an info or error event it raises.
    /// </summary>
    [Serializable]
    public enum SlotBrokerEventType
    {
        Unknown = 0,
        Success,
        RequestCompleted,
        Error_None,
        Error_ComputerConnect,
        Error_MasterNotAssigned,
        Error_PendingRename,
        Error_SlotDataBroadcast,
        Error_SlotDataConflict,
        Error_SlotDataNotFound,
        Error_SlotDataRemoval,
        Error_SlotTableUpdate,
        Info_GroupAdded,
        Info_GroupRemoved,
        Info_SlotAssignmentExists,
        Info_SlotTableUpdated
    }

    /// <summary>
    /// Handler of the slot broker's info and error events.
    /// </summary>
    public delegate void SlotBrokerDelegate(SlotBrokerEventArgs args);

    /// <summary>
    /// The info and error events a slot broker raises to its subscribers.
    /// </summary>
    public interface ISlotBrokerEvents
    {
        event SlotBrokerDelegate InfoEvent;
        event SlotBrokerDelegate ErrorEvent;
    }
}
