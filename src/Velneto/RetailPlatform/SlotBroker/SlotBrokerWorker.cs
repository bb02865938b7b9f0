using System;
using System.Text;
using System.Net;

using Velneto.RetailPlatform.SlotBroker.Events;
using Velneto.RetailPlatform.SlotBroker.Threading;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Network;

namespace Velneto.RetailPlatform.SlotBroker
{
    public class SlotBrokerWorker : IWorkQueueWorker
    {
        #region Class Member Data

        private bool _shuttingDown = false;
        private LoggingHelper _logger;
        private UdpInteractor _udp;
        private int _portReceive = 0;
        private int _portSend = 0;
        private SlotBrokerEvents _events;
        private string _address = "255.255.255.255";  // broadcast

        #endregion

        #region Constructor 

        public SlotBrokerWorker()
        {
        }

        #endregion

        #region IWorkQueueWorker Members

        public bool Init(SlotBrokerEvents events)
        {
            _logger = new LoggingHelper("SlotBroker");

            if (null == events)
            {
                _logger.LogErr("Unable to init worker...null events");
                return false;
            }

            _events = events;

            try
            {
                // initialize my config settings 
                _portReceive = Cfg.GetInt("\\SlotBrokerSettings", "BroadcastReceivePort");
                _portSend = Cfg.GetInt("\\SlotBrokerSettings", "BroadcastSendPort");
                _address = Cfg.GetString("\\SlotBrokerSettings", "BroadcastAddress");
                bool log = Cfg.GetBool("\\SlotBrokerSettings", "LogDatagrams");

                // udp object for sending data
                _udp = new UdpInteractor("SlotBrokerSend", _portSend);
                _udp.LogDatagrams = log;
                _udp.AllowBroadcast = true;
            }
            catch (Exception e)
            {
                _logger.LogErr("Unable to create the udp helper...exception {0}", e.Message);
                return false;
            }

            ReplaceLocalComputerName();

            AdjustRenamedComputer();

            InitGroupMasterData();

            return true;
        }

        public void Shutdown()
        {
            _shuttingDown = true;
        }

        public ExitCode ProcessWorkItem(object workItem)
        {
            ExitCode ec = ExitCode.Normal;
            bool conditionalBroadcast = false;

            if (SlotBrokerServer.PendingRename)
            {
                _logger.LogWarn("SlotBrokerWorker is ignoring a ProcessWorkItem call, because SlotBrokerServer.PendingRename is true");
                return ec;
            }

            string mySlotBrokerName = SlotBrokerHelper.GetMyComputerName();
            SlotBrokerWork work = (SlotBrokerWork)workItem;
            SlotBrokerWorkType workType = work.WorkType;
            string workData = work.WorkData;

            // ------------------- send out -------------------
            if (SlotBrokerWorkType.Slot_Broadcast_Out == workType)
            {
                // note conditional broadcasts for starting up or recovering from network outage.
                conditionalBroadcast = BroadcastSlotData(workData, mySlotBrokerName);
                if (!conditionalBroadcast)
                {
                    ec = ExitCode.Error;
                }
            }

            // ------------------- receive in -------------------
            else if (SlotBrokerWorkType.Slot_Broadcast_In == workType)
            {
                int slot;
                string computerName;
                string group;

                SlotBrokerHelper.GetSlotData(workData, out slot, out computerName, out group);
                _logger.LogInfo("Received broadcast slot = {0}, computer = {1}, group = {2}", slot, computerName, group);

                LoadGroupMasterData(slot, computerName, group);

                NotifyNewGuyAboutGroupMaster(computerName);

                UpdateSlotTable(slot, computerName, group);
            }

            return ec;
        }

        public void AdjustRenamedComputer()
        {
            string mySlotBrokerName = SlotBrokerHelper.GetMyComputerName();
            int mySlotBrokerSlot = 0;
            string name = "";
            string group = "";

            SlotBrokerHelper.ComputerComparison cc = SlotBrokerHelper.FindComputerInMyTable(
                mySlotBrokerName, out mySlotBrokerSlot, out name, out group);

            if (SlotBrokerHelper.ComputerComparison.NoMatch == cc)
            {
                // this computer has apparently gone through a rename
                // is this computer one of the kiosks or a one of two HOST computers?
                mySlotBrokerSlot = SlotBrokerHelper.MyBOSlot;

                if (0 >= mySlotBrokerSlot)
                {
                    _logger.LogInfo("I, {0}, must be a single kiosk since my BO slot number is 0", mySlotBrokerName);
                    return;
                }

                // find my computer name based on my BO slot number
                name = SlotBrokerHelper.GetComputerName(mySlotBrokerSlot);

                if (0 == name.Length)
                {
                    _logger.LogWarn("I, {0}, did not find an entry in my slot table for my assigned BO slot number {1}...something is out of sync", mySlotBrokerName, mySlotBrokerSlot);
                    return;
                }

                group = SlotBrokerHelper.GetGroup(name);
                _logger.LogInfo("I, {0}, found my slot table name to be {1}, in group {2}, from my assigned BO slot number {3}", mySlotBrokerName, name, group, mySlotBrokerSlot);
            }

            if (0 == string.Compare(mySlotBrokerName, name, true))
            {
                // this computer is already in the slot table with the correct computer name
                _logger.LogInfo("Found myself {0} with slot {1}, group {2}", name, mySlotBrokerSlot, group);
                return;
            }

            /* replace SlotBroker name of this computer in its appropriate computer table... */

            // replace my computer name in the slot table
            bool replaced = SlotBrokerHelper.ReplaceSlot(mySlotBrokerSlot, mySlotBrokerName, group);

            if (!replaced)
            {
                _logger.LogWarn("Unable to replace computer name {0}, in slot {1}, group {2}, with computer name {3}", name, mySlotBrokerSlot, group, mySlotBrokerName);
                return;
            }

            _logger.LogInfo("Replaced computer name {0}, in slot {1}, group {2}, with computer name {3}", name, mySlotBrokerSlot, group, mySlotBrokerName);

            // is this computer a group master?
            if (SlotBrokerHelper.MasterSlot(mySlotBrokerSlot))
            {
                // this computer is a group master...replace the group in the group master table
                SlotBrokerHelper.RemoveGroup(group);  // can't do a replace, since index name is computer name
                SlotBrokerHelper.AddGroup(group, mySlotBrokerName, mySlotBrokerSlot);
            }
        }

        public void AdjustRenamedComputer(int slot, string computerName, string group)
        {
            string myGroup = SlotBrokerHelper.GetMyGroup();
            if (string.IsNullOrEmpty(myGroup))
            {
                return;
            }

            // is the rename ours?
            if (0 != string.Compare(group, myGroup, true))
            {
                return;
            }

            // get my computer's table name.  may have been renamed remotely.
            int mySlotBrokerSlot = 0;
            string name = "";
            string group2 = "";

            SlotBrokerHelper.ComputerComparison cc = SlotBrokerHelper.FindComputerInMyTable(
                computerName, out mySlotBrokerSlot, out name, out group2);

            if (SlotBrokerHelper.ComputerComparison.NoMatch == cc)
            {
                // this computer was not the one renamed
                return;
            }

            if (SlotBrokerHelper.ComputerComparison.NamesMatch == cc)
            {
                // no need, since name is already set
                return;
            }

            // replace my computer name in the slot table
            bool replaced = SlotBrokerHelper.ReplaceSlot(mySlotBrokerSlot, computerName, group2);

            if (!replaced)
            {
                _logger.LogWarn("Unable to replace computer name {0}, in slot {1}, group {2}, with computer name {3}", name, slot, group, computerName);
                return;
            }

            _logger.LogInfo("Replaced computer name {0}, in slot {1}, group {2}, with computer name {3}", name, mySlotBrokerSlot, group2, computerName);

            // is this computer a group master?
            if (SlotBrokerHelper.MasterSlot(mySlotBrokerSlot))
            {
                // this computer is a group master...replace the group in the group master table
                SlotBrokerHelper.RemoveGroup(group2);  // can't do a replace, since index name is computer name
                SlotBrokerHelper.AddGroup(group, computerName, slot);
            }
        }

        #endregion
        #region Private Methods

        private bool BroadcastSlotData(string xmlSlotData, string sendingComputer)
        {
            if ("" == xmlSlotData)
            {
                xmlSlotData = SlotBrokerHelper.GetSlotData(sendingComputer);
                if (0 == xmlSlotData.Length)
                {
                    _events.FireErrorEvent(
                        SlotBrokerEventType.Error_SlotDataNotFound,
                        string.Format(@"Unable to find slot data for computer {0}.", sendingComputer)
                        );

                    return false;
                }
            }

            try
            {
                IPEndPoint ipEndPoint = new IPEndPoint(IPAddress.Parse(_address), _portReceive);
                _udp.Send(ipEndPoint, xmlSlotData);
                return true;
            }
            catch (Exception e)
            {
                _logger.LogErr("Unable to broadcast slot data...exception {0}", e.Message);
                _events.FireErrorEvent(
                    SlotBrokerEventType.Error_SlotDataBroadcast,
                    string.Format(@"Unable to send slot data from computer {0} as a startup or network disconnect broadcast.", sendingComputer)
                    );
                return false;
            }
        }

        private void InitGroupMasterData()
        {
            string myGroup = SlotBrokerHelper.GetMyGroup();

            // get the group master for my group
            string masterNameLocal;
            int masterSlotLocal;
            SlotBrokerHelper.GetGroupMaster(myGroup, out masterNameLocal, out masterSlotLocal);
            if (0 < masterNameLocal.Length)
            {
                // get the remote group master name...may have been renamed
                string remoteName = "";
                SlotBrokerClient client = new SlotBrokerClient();
                bool ok = client.SetServer(masterNameLocal);
                if (ok)
                {
                    remoteName = client.MyGroup;
                }
                if (0 == remoteName.Length)
                {
                    remoteName = myGroup;
                }

                SlotBrokerServer slotServer = new SlotBrokerServer();
                slotServer.AddGroup(remoteName, masterNameLocal, masterSlotLocal);
            }
        }

        private bool IsGroupMember(string computerName, string group, bool optimistic)
        {
            int slot;
            string name;
            string grp = "";

            string myComputerName = SlotBrokerHelper.GetMyComputerName();
            if (SlotBrokerHelper.IsSameComputer(computerName, myComputerName))
            {
                string slotData = SlotBrokerHelper.GetSlotData(myComputerName);

                if (0 == slotData.Length)
                {
                    return false;
                }

                bool ok = SlotBrokerHelper.GetSlotData(slotData, out slot, out name, out grp);
                if (!ok)
                {
                    return false;
                }
            }
            // get the slot data from the computer, rather than trusting the table,
            // since the table may be down-level
            else
            {
                // we don't trust the table...ask the computer
                SlotBrokerClient client = new SlotBrokerClient();
                bool ok = client.SetServer(computerName);
                if (!ok)
                {
                    // return true if so desired when the computer is actively 
                    // participating in the democracy
                    return optimistic;
                }

                SlotBrokerEventType ret = client.GetSlotData(computerName, out slot, out grp);
                if (SlotBrokerEventType.Error_ComputerConnect == ret)
                {
                    // return true if so desired when the computer is actively 
                    // participating in the democracy
                    return optimistic;
                }

                if (SlotBrokerEventType.Error_None != ret)
                {
                    // we could not get to the computer we asked about
                    return false;
                }
            }

            // are the two computers members of the same participating group?
            if (0 != string.Compare(group, grp, true))
            {
                // these two computers are not even in the same group
                return false;
            }

            // these computers have slots assigned
            // they are in the same group
            return true;
        }

        // is there a new group master?
        private void LoadGroupMasterData(int slot, string computerName, string group)
        {
            if (SlotBrokerServer.IsNewGroupMaster(slot, computerName, group))
            {
                // add the remote computer as the master computer to this computer's
                // list of group master computers
                SlotBrokerServer slotServer = new SlotBrokerServer();
                slotServer.AddGroup(group, computerName, slot);
                _events.FireInfoEvent(SlotBrokerEventType.Info_GroupAdded, group);
            }
        }

        // if this computer is a group master, the other guy might not know about us
        private void NotifyNewGuyAboutGroupMaster(string computerName)
        {
            // empty slot?
            if (null == computerName)
            {
                return;
            }
            if (0 == computerName.Length)
            {
                return;
            }

            // is the remote computer me?
            string myComputer = SlotBrokerHelper.GetMyComputerName();
            if (null == myComputer)
            {
                return;
            }

            if (0 == string.Compare(myComputer, computerName, true))
            {
                return;
            }

            // am I a group master?
            string group = SlotBrokerHelper.GetMyGroup();
            if (null == group)
            {
                // not yet configured
                return;
            }
            if (0 == group.Length)
            {
                // not yet configured
                return;
            }

            string master;
            int masterSlot;

            SlotBrokerHelper.GetGroupMaster(group, out master, out masterSlot);

            if (0 != string.Compare(master, myComputer, true))
            {
                // I am not the group master
                return;
            }

            _logger.LogInfo("Notifying \"{0}\" that this computer (\"{1}\") is the master of group \"{2}\"", computerName, myComputer, group);

            // notify remote computer that I am a group master
            SlotBrokerClient client = new SlotBrokerClient();
            if (!client.SetServer(computerName))
            {
                _logger.LogWarn("SlotBrokerClient.SetServer(\"{0}\") failed - cannot notify computer that I am a group master", computerName);
                return;
            }

            SlotBrokerEventType ret = client.AddGroup(group, myComputer, masterSlot);
            if (ret != SlotBrokerEventType.Error_None)
            {
                _logger.LogWarn(@"SlotBrokerClient.AddGroup(""{0}"",""{1}"",{2}) failed when called against computer ""{3}""", group, myComputer, masterSlot, computerName);
            }
        }

        // If the central slot broker switches the name of this computer for this computer,
        // the in memory names of this computer are incorrect.  They all use localhost.  There
        // is only one name that needs slot database correction.
        private bool ReplaceLocalComputerName()
        {
            string name = SlotBrokerHelper.GetMyComputerName();

            // get my slot data e.g. "[SlotBroker][Slot0][Computer4]"
            string data = SlotBrokerHelper.GetSlotData("(local)");
            if (0 < data.Length)
            {
                int mySlot;
                string computerName;
                string groupName;

                bool retVal = false;
                retVal = SlotBrokerHelper.GetSlotData(data, out mySlot, out computerName, out groupName);
                if (retVal && 0 < mySlot)
                {
                    // remove the slot at this location
                    retVal = SlotBrokerHelper.RemoveSlot(mySlot);
                    if (retVal)
                    {
                        // set the slot to the new name
                        retVal = SlotBrokerHelper.SetSlot(mySlot, name, groupName);
                        if (retVal)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private bool UpdateSlotTable(int slot, string computerName, string group)
        {
            return UpdateSlotTableInDemocracy(slot, computerName, group);
        }

        private bool UpdateSlotTableInDictatorship(int slot, string computerName, string group)
        {
            if (0 >= slot)
            {
                return false;
            }

            // am I the group master?
            string masterName;
            int masterSlot;
            SlotBrokerHelper.GetGroupMaster(group, out masterName, out masterSlot);
            string myComputerName = SlotBrokerHelper.GetMyComputerName();

            // I don't know who the group master is
            if (0 == masterName.Length)
            {
                return false;
            }

            // I should just ignore any notifications that come from myself while
            // I am contacting the master.  I am not necessarily the senser of this update.
            if (computerName.ToLower() != myComputerName.ToLower())
            {
                return false;
            }

            // I am the group master...no need to contact myself
            if (masterName.ToLower() == computerName.ToLower())
            {
                // no need to contact myself...insert/update slot data
                return false;
            }

            // I am the group master
            if (masterName.ToLower() == myComputerName.ToLower())
            {
                return true;
            }

            // Notify the group master
            SlotBrokerClient client = new SlotBrokerClient();
            bool ok = client.SetServer(masterName);
            if (!ok)
            {
                return false;
            }

            string xmlSlotTable;
            SlotBrokerEventType ret = client.GetSlotTable(group, out xmlSlotTable);
            if (SlotBrokerEventType.Error_None != ret)
            {
                return false;
            }

            return SlotBrokerHelper.SetSlotTable(xmlSlotTable, false);
        }

        public bool UpdateSlotTableInDemocracy(int slot, string computerName, string group)
        {
            if (string.IsNullOrEmpty(computerName))
            {
                _logger.LogErr("Invalid computer name received with slot {0}", slot);
                return false;
            }

            AdjustRenamedComputer(slot, computerName, group);

            string myComputerName = SlotBrokerHelper.GetMyComputerName();

            string myGroup = SlotBrokerHelper.GetGroup(myComputerName);
            int mySlot = SlotBrokerHelper.GetSlot(myComputerName);

            // if I don't know who I am, don't try to do any updates
            if (string.IsNullOrEmpty(myGroup) || (0 == mySlot))
            {
                return true;
            }

            int slotIncoming = SlotBrokerHelper.GetSlot(computerName);
            string computerNameWrong = SlotBrokerHelper.GetComputerName(slot);

            // my group doesn't match the group of the computer name
            if (0 != string.Compare(group, myGroup, true))
            {
                if (0 < slotIncoming)
                {
                    _logger.LogInfo("Computer {0} in slot {1} is being removed from my group {2}, because it is now in group {3}",
                        computerName, slotIncoming, myGroup, group);

                    SlotBrokerHelper.RemoveSlot(slotIncoming);
                }
                return true;
            }

            bool alarmComputerNameWrong = false;
            string alarmOccupantName = computerName;
            string alarmOccupantComputer = computerNameWrong;
            string alarmOccupantGroup = group;
            string alarmOccupantSlot = slot.ToString();

            // my name matches the name of the incoming computer??
            if (0 == string.Compare(myComputerName, computerName, true))
            {
                bool checkExistingSlotMembers = true;

                // remove all computer names from my table which are not members of my group anymore
                string[] computers;
                string[] groups;
                int[] slots;
                SlotBrokerHelper.GetSlotTable(out slots, out computers, out groups);
                for (int indx = 0; null != slots && indx < slots.Length; indx++)
                {
                    string name = computers[indx];
                    int slotx = slots[indx];
                    if (0 != string.Compare(myComputerName, name, true))
                    {
                        if (!IsGroupMember(name, myGroup, checkExistingSlotMembers))
                        {
                            SlotBrokerHelper.RemoveSlot(slotx);
                        }
                    }
                }

                if (slotIncoming != slot)
                {
                    _logger.LogErr("I, computer {0}, received a broadcast with my name, requesting slot {1}, but I am already assigned to slot {2}.  Two computers may have the same name.", computerName, slot, slotIncoming);
                    alarmOccupantComputer = computerName;
                    alarmComputerNameWrong = true;
                }
            }
            // my name does not match the name of the incoming computer
            else // 0 != string.Compare(myComputerName, computerName, true)
            {
                if (0 >= slotIncoming)
                {
                    // my table has no record of the computer...record it coming in
                    if (0 == computerNameWrong.Length)
                    {
                        alarmComputerNameWrong = !SlotBrokerHelper.SetSlot(slot, computerName, group);
                    }
                    else // 0 != computerNameWrong.Length
                    {
                        // The APEX and Host computers are special.  Each computer is designed to have
                        // a unique name.  Hardware failures are more common.  Also, when the network cable
                        // is disconnected from a computer, then performance suffers.  Windows connects to
                        // another computer to check if authentication is necessary.  If it has been a long
                        // time since the last "authentication" activity, then it takes 45 seconds to pop up
                        // the screen asking for credentials or to make a determination that none are necessary.
                        // This 45 second delay really takes the SlotBroker for a loop.
                        // The purpose of the next section of code is to be sure that the slot of the APEX 
                        // and Host computers still point to a valid computer in our slot table...even if its
                        // network address is all wrong.
                        if ((slot == SlotBrokerHelper.SlotAPEX || slot == SlotBrokerHelper.SlotHost) && slot != mySlot)
                        {
                            SlotBrokerHelper.ReplaceSlot(slot, computerName, group);
                        }
                        // A determination must be made as to why we are receiving a broadcast from a computer
                        // which sent data to be placed in our slot table as computer of my computer, when that
                        // computer already occupies a slot in our table.
                        // 
                        // Many scenarios are possible. It is not desirable to give up trust in the computer of
                        // my slot.  When a computer with which we are not familiar tries to assimilate itself into
                        // our group, we want to do the following:
                        //   If the computer of the slot has been renamed or moved to another group,
                        //      replace it with the incoming computer.
                        //   Otherwise, perform a reverse slot broadcast to the incoming computer to inform
                        //      it of the name of the computer of its presumed slot.
                        else if (!IsGroupMember(computerNameWrong, group, false))
                        {
                            _logger.LogWarn("Computer {0} of slot {1} is no longer in group <{2}>, so it is being replaced with computer <{3}> which requested the slot",
                                computerNameWrong, slot, group, computerName);
                            SlotBrokerHelper.RemoveSlot(computerNameWrong);

                            SlotBrokerHelper.ReplaceSlot(slot, computerName, group);
                        }
                        else
                        {
                            _logger.LogErr("Computer {0} is already assigned to slot {1}...unable to assign computer {2} on computer {3}",
                                computerNameWrong, slot, computerName, myComputerName);
                            alarmComputerNameWrong = true;
                        }
                    }
                }
                else if (slot != slotIncoming) // ok: 0 < slotIncoming
                {
                    // my table already has a record of the computer coming in

                    // The computer incoming may have rebooted...the computer incoming may be the same
                    // as the wrong computer if the computer rebooted...the wrong computer mapping in
                    // my computer slot table is inactive
                    if (0 == computerNameWrong.Length)
                    {
                        // The wrong computer is an empty slot
                        SlotBrokerHelper.RemoveSlot(slotIncoming);
                        alarmComputerNameWrong = !SlotBrokerHelper.SetSlot(slot, computerName, group);
                    }
                    else if (!IsGroupMember(computerNameWrong, group, false))
                    {
                        _logger.LogWarn("Computer {0} of slot {1} is no longer in group <{2}>, so it is being replaced with computer <{3}> which used to occupy slot {4}",
                        computerNameWrong, slot, group, computerName, slotIncoming);
                        SlotBrokerHelper.RemoveSlot(computerNameWrong);  // remove name from table
                        SlotBrokerHelper.RemoveSlot(slotIncoming);  // remove slot from table since it has new name

                        SlotBrokerHelper.ReplaceSlot(slot, computerName, group);
                    }
                    else
                    {
                        _logger.LogErr("Computer {0} is already assigned to slot {1}...unable to assign computer {2} on computer {3}",
                            computerNameWrong, slot, computerName, myComputerName);
                        alarmComputerNameWrong = true;
                    }
                }

                // Make sure the incoming guys know about each other...since they also
                // are not accepting the incoming guy
                SlotBrokerEventType ret = SlotBrokerEventType.Unknown;
                SlotBrokerClient client = new SlotBrokerClient();
                bool ok = client.SetServer(computerName);
                if (ok)
                {
                    ret = client.InsertSlot(mySlot, myComputerName, myGroup);
                    if (SlotBrokerEventType.Error_SlotDataConflict == ret)
                    {
                        alarmOccupantName = client.GetComputerName(mySlot);
                        alarmOccupantComputer = myComputerName;
                        alarmOccupantSlot = mySlot.ToString();
                        alarmOccupantGroup = myGroup;

                        _logger.LogErr("Slot {0} is already occupied on computer {1}...unable to assign computer {2}",
                            mySlot, computerName, myComputerName);
                        alarmComputerNameWrong = true;
                    }
                }
            }

            if (alarmComputerNameWrong &&
                SlotBrokerHelper.ShouldRaiseSlotConflictAlarm(myComputerName, alarmOccupantName, alarmOccupantComputer))
            {
                SlotBrokerHelper.RaiseSlotConflictAlarm(alarmOccupantName, alarmOccupantComputer, alarmOccupantGroup,
                    alarmOccupantSlot);
                return false;
            }

            return true;
        }

        #endregion
    }
}
