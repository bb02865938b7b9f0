using Velneto.RetailPlatform.SlotBroker.Events;

namespace Velneto.RetailPlatform.SlotBroker
{
    /// <summary>
    /// The slot broker's requests: the slot table (slot number, computer name, group of each kiosk)
    /// and the groups with their master computers. SlotBrokerServer answers them on each computer;
    /// SlotBrokerClient sends them to the server of a given computer.
    /// </summary>
    public interface ISlotBroker
    {
        string[] Groups { get; }
        string MyGroup { get; }

        SlotBrokerEventType GetGroups(out string[] groups, out string[] computerNames);
        SlotBrokerEventType GetGroups2(out string[] groups, out string[] masterComputerNames, out int[] masterComputerSlots);
        SlotBrokerEventType AddGroup(string group, string computerName, int slot);
        SlotBrokerEventType RemoveGroup(string group);
        SlotBrokerEventType ChangeMyGroup(string newGroup);
        SlotBrokerEventType Rename(string currName, string newName);

        SlotBrokerEventType InsertSlot(int slot, string computerName, string group);
        int GetSlot(string computerName);
        string GetComputerName(int slot);
        SlotBrokerEventType GetSlotData(string computerName, out int slot, out string group);
        SlotBrokerEventType SetSlot(int slot, string computerName, string group);
        SlotBrokerEventType RemoveSlot(int slot, string group);
        SlotBrokerEventType RemoveSlot(string computerName, string group);
        SlotBrokerEventType RemoveSlot_NoNotify(string computerName, string group);
        SlotBrokerEventType RemoveSlots(string group);

        SlotBrokerEventType GetSlotTable(string group, out string table);
        SlotBrokerEventType GetSlotTableData(string xmlSlotTable, out int[] slots, out string[] computerNames, out string[] groups);
        SlotBrokerEventType SetSlotTable(string xmlSlotTable, bool append);
    }
}
