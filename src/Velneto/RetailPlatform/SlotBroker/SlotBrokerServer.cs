using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Remoting;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.SlotBroker.Events;
using Velneto.RetailPlatform.SlotBroker.Threading;

namespace Velneto.RetailPlatform.SlotBroker
{
	[Serializable]
	public class SlotBrokerServer : MarshalByRefObject, ISlotBroker, ISlotBrokerEvents
	{
		private static object _myLock = new object();
		private static LoggingHelper _logger;
		private static ServerHelper _rsHelper;
		private static SlotBrokerEvents _events;
		private static WorkQueue _queue = null;
		private static string _lastSlotTable = "";
		private static bool _pendingRename = false;
		public SlotBrokerServer()
		{
			if (_logger == null)
			{
				_logger = new LoggingHelper("SlotBroker");
			}
		}
		public override object InitializeLifetimeService() 
		{
			return base.InitializeLifetimeService();
		}
		public static bool RegisterEndpoint(SlotBrokerEvents events)
		{
			try
			{
				_events = events;
				int serverPort = Velneto.RetailPlatform.Config.Cfg.GetInt("\\SlotBrokerSettings", "RemotingServerPort");
            string serverProxyObjectURI = Velneto.RetailPlatform.Config.Cfg.GetString("\\SlotBrokerSettings", "RemotingEndPoint");
				_rsHelper = new ServerHelper();

				_rsHelper.RunAsSingleCall = true;
				return _rsHelper.SetProxyObject(serverPort, serverProxyObjectURI, typeof(SlotBrokerServer));
			}
			catch (Exception)
			{
				return false;
			}
		}
		public static void SetWorkQueue(WorkQueue queue)
		{
			_queue = queue;
		}
		#region Public Interface
		public static bool PendingRename
		{
			get
			{
				return _pendingRename;
			}
		}

		#region Utility functions
		public static bool IsNewGroupMaster(int slot, string computerName, string group)
		{
			bool b = false;
			lock (_myLock)
			{
				if (computerName == null || computerName.Length == 0)
				{
	
					b = false;
				}
	
				else
				{
				
	
					// Get slot and computer name of current (could be new) master for this group
					int oldMasterSlot;
					string oldMasterComputerName;
					SlotBrokerHelper.GetGroupMaster(group, out oldMasterComputerName, out oldMasterSlot);
	
					//Are the names the same? Then he cannot be a new master
					if ( 0 == string.Compare(oldMasterComputerName, computerName, true))
					{
						b = false;
					}
						
					else if (!SlotBrokerHelper.EligibleMasterSlot(slot))
					{
						// Does the computer to be added have a valid master slot (i.e., a host or an apex slot)
						// then he cannot be a new master
						b = false;
					}
					
					// APEX server is master of that group, and slot of new computer is not an APEX slot
					// then he cannot be a new master
					else if (oldMasterSlot == SlotBrokerHelper.SlotAPEX && slot != SlotBrokerHelper.SlotAPEX)
					{
						b = false;
					}
					// APEX server is not master of that group, but slot of new computer is an APEX slot
					// then new computer is master of that group
					else if (oldMasterSlot != SlotBrokerHelper.SlotAPEX && slot == SlotBrokerHelper.SlotAPEX)
					{
						b = true;
					}
					else
					{
						// there has been no master set up for this new group, the computer to be added 
						// could be the master since there is no APEX server
						if (oldMasterComputerName == null || oldMasterComputerName.Length == 0)
						{
							b = true;
						}
	
						// we do not know about any other restrictions until somewhere down the road
						// that we give up and go find the masters
						else
						{
							b = true;
						}
					}
				}
			} // end of lock
			return b;

		}
		#endregion
		public string[] Groups
		{
			get
			{
				string[] groups;
				lock (_myLock)
				{
					if (PendingRename)
					{
						_logger.LogWarn("SlotBrokerServer.Groups is returning an empty array, because a rename is pending");
						groups = new string[0];
					}
					else
						groups = SlotBrokerHelper.Groups;
				}

				return groups;
			}
		}
		public string MyGroup
		{
			get
			{
				string group;
				
				lock (_myLock)
				{
					if (PendingRename)
					{
						_logger.LogWarn("SlotBrokerServer.MyGroup is returning an empty array, because a rename is pending");
						group = "";
					}
					else
						group = SlotBrokerHelper.GetMyGroup();
				}
				return group;
			}
		}
		public SlotBrokerEventType GetGroups(out string[] groups, out string[] computerNames)
		{
            lock (_myLock)
            {
                groups = null;
                computerNames = null;
                if (PendingRename)
                {
                    _logger.LogWarn("SlotBrokerServer.GetGroups is returning null arrays, because a rename is pending");
                    return SlotBrokerEventType.Error_PendingRename;
                }
                string[] groups_ = Groups;
                if (groups_ == null || groups_.Length == 0)
                {
                    return SlotBrokerEventType.Error_None;
                }
                groups = new string[groups_.Length];
                computerNames = new string[groups_.Length];
                for (int i = 0; i < groups_.Length; i++)
                {
                    groups[i] = groups_[i];
                    int tempInt;
                    string tempStr;
                    SlotBrokerHelper.GetGroupMaster(groups_[i], out tempStr, out tempInt);
                    computerNames[i] = tempStr;
                }
            }

			return SlotBrokerEventType.Error_None;
		}
		public SlotBrokerEventType GetGroups2(out string[] groups, out string[] masterComputerNames, out int[] masterComputerSlots)
		{
            lock (_myLock)
            {
                groups = null;
                masterComputerNames = null;
                masterComputerSlots = null;
                if (PendingRename)
                {
                    _logger.LogWarn("SlotBrokerServer.GetGroups2 is returning null arrays, because a rename is pending");
                    return SlotBrokerEventType.Error_PendingRename;
                }
                string[] groups_ = Groups;
                if (groups_ == null || groups_.Length == 0)
                {
                    return SlotBrokerEventType.Error_None;
                }

                groups = new string[groups_.Length];
                masterComputerNames = new string[groups_.Length];
                masterComputerSlots = new int[groups_.Length];

                for (int i = 0; i < groups_.Length; i++)
                {
                	// need to get all data and return it
                    groups[i] = groups_[i];
                    int tempInt;
                	string tempStr;
                    SlotBrokerHelper.GetGroupMaster(groups_[i], out tempStr, out tempInt);
                    masterComputerNames[i] =tempStr;
                    masterComputerSlots[i] = tempInt;
                }
            }

            return SlotBrokerEventType.Error_None;
		}
		public SlotBrokerEventType AddGroup(string group, string computerName, int slot)
		{
			SlotBrokerEventType status;
            lock (_myLock)
            {
                if (PendingRename)
                {
                    _logger.LogWarn("SlotBrokerServer.AddGroup is doing nothing, because a rename is pending");
                    return SlotBrokerEventType.Error_PendingRename;
                }

                if (IAmInConflictWithThisMaster(group, computerName, slot))
                {
                    return SlotBrokerEventType.Error_SlotDataConflict;
                }
                status = MakeSureMasterKnowsAboutMe(group, computerName, slot);
                if (SlotBrokerEventType.Error_None != status)
                {
                    return status;
                }

                MakeSureIKnowAboutMaster(group, computerName, slot);

                // has my master changed??
                FixMeIfIAmLosingMyMaster(group, computerName, slot);
                SlotBrokerHelper.AddGroup(group, computerName, slot);
            }
            return SlotBrokerEventType.Error_None;
		}
		private bool IAmInConflictWithThisMaster(string group, string computerName, int slot)
		{
			try
			{
				if (group == null)
					return false;
				if (computerName == null)
					return false;
				string myComputerName = SlotBrokerHelper.GetMyComputerName();
				if (myComputerName == null)
					return false;
				string myGroup = SlotBrokerHelper.GetMyGroup();
				if (myGroup == null)
					return false;

				// if I am talking about myself and my group, and the specified group is my group,
				// there is no conflict
				if (SlotBrokerHelper.IsSameComputer(myComputerName, computerName) && 0 == string.Compare(group, myGroup, true))
					return false;

				// if the computer name is different from mine and the group is not mine,
				// there is no conflict
				if (0 != string.Compare(group, myGroup, true) && !SlotBrokerHelper.IsSameComputer(myComputerName, computerName))
                    return false;
					
				// if we get here, the other computer shares my name or my group,
				// so check whether it is claiming my slot
				int mySlot = SlotBrokerHelper.GetMySlot();

				if (mySlot == slot)
				{
					_logger.LogErr("SlotBrokerServer.IAmInConflictWithThisMaster(\"{0}\",\"{1}\",{2}) -- the computer passed in is claiming to share my group and my slot!", group, computerName, slot);
					return true;
				}
				
			}
			catch (Exception err)
			{
				_logger.LogErr("Exception caught in SlotBrokerServer.IAmInConflictWithThisMaster(\"{0}\",\"{1}\",{2}): {3}", group, computerName, slot, err.ToString()); 
			}
			return false;

		}
		private SlotBrokerEventType MakeSureMasterKnowsAboutMe(string group, string masterComputer, int slot)
		{
			try
			{
				// not part of a group
				if (group == null || group.Length == 0)
					return SlotBrokerEventType.Error_None;
				if (masterComputer == null || masterComputer.Length == 0)
					return SlotBrokerEventType.Error_None;
				
				// am i also in this group?
				// if so, i need to make sure the master has my data
				string myGroup = SlotBrokerHelper.GetMyGroup();

				// if we are not in the same group, then the master is in a different group
				// and we do nothing
				if (myGroup == null || 0 != string.Compare(group, myGroup, true))
					return SlotBrokerEventType.Error_None;

				// get slot and name of me
				int mySlot = SlotBrokerHelper.GetMySlot();

				// if the server is also in this group, but I am not yet in the slot table
				// (cold standalone restart of satellite computer), do nothing
				if (mySlot <= 0)
					return SlotBrokerEventType.Error_None;
					
				string myName = SlotBrokerHelper.GetMyComputerName();

				// I should never return null or the empty string from this method call
				if (myName == null || myName.Length == 0)
					return SlotBrokerEventType.Error_None;

				if (SlotBrokerHelper.IsSameComputer(myName, masterComputer))
					return SlotBrokerEventType.Error_None;

				// (re)insert my data into the master's slot table
				SlotBrokerClient sbClient = new SlotBrokerClient();
				// I should almost never have a problem connecting to MY master...because they
				// conversed with ME to tell me about the master	
				if (!sbClient.SetServer(masterComputer))
					return SlotBrokerEventType.Error_None;

				SlotBrokerEventType status = sbClient.InsertSlot(mySlot, myName, group);

				// now check for errors
				if (status != SlotBrokerEventType.Error_None)
				{
					if (status == SlotBrokerEventType.Error_ComputerConnect)
					{
						_logger.LogWarn("Could not communicate with master \"{0}\" of group \"{1}\" when trying to make sure that I (\"{2}\") am assigned to slot {3} of that group", masterComputer, group, myName, mySlot);
						return SlotBrokerEventType.Error_None;
					}
					else if (status == SlotBrokerEventType.Error_SlotDataConflict)
					{
						_logger.LogErr("Slot conflict was returned by the master \"{0}\" of group \"{1}\" when trying to make sure that I (\"{2}\") am assigned to slot {3} of that group (status = {4}) (see the master's log for more information)", masterComputer, group, myName, mySlot, status);
					}
					else
					{
						_logger.LogErr("Something went wrong when I asked master \"{0}\" of group \"{1}\" to make sure that I (\"{2}\") am assigned to slot {3} of that group (status = {4}) (see the master's log for more information)", masterComputer, group, myName, mySlot, status);
					}
				}
				return status;

			}
			catch (Exception err)
			{
				_logger.LogErr("exception caught in SlotBrokerServer.MakeSureMasterKnowsAboutMe: {0}", err.ToString());
				return SlotBrokerEventType.Error_None;
			}
		}
		private void MakeSureIKnowAboutMaster(string group, string masterComputer, int slot)
		{
			try
			{
				// not part of a group
				if (group == null || group.Length == 0)
					return;
				if (masterComputer == null || masterComputer.Length == 0)
					return;
                // things don't seem quite right...
				if (slot != SlotBrokerHelper.SlotAPEX && slot != SlotBrokerHelper.SlotHost)
					return;
				
				// am i also in this group?
				string myGroup = SlotBrokerHelper.GetMyGroup();

				// if we are not in the same group, then the master is in a different group
				// and we do nothing
				if (myGroup == null || 0 != string.Compare(group, myGroup, true))
					return;

                SlotBrokerHelper.ReplaceSlot(slot, masterComputer, group);

                // do not need to broadcast my master computer's identity to
                // the rest of the group...I am sure he has done that already
			}
			catch (Exception err)
			{
				_logger.LogErr("exception caught in SlotBrokerServer.MakeSureIKnowAboutMaster: {0}", err.ToString());
			}

		}
		private void FixMeIfIAmLosingMyMaster(string group, string computerName, int slot)
		{
			try
			{
				// not part of a group
				if (group == null)
					return;
				if (computerName == null)
					return;

				// get master of my group
                string oldMaster = SlotBrokerHelper.Master;

                // I have no oldMaster, I have no worries 
                if (oldMaster == null || oldMaster.Length == 0)
                {
                    return;
                }

                // the incoming computer name is a group that is not mine
                // it is not relevant to what i need to do, so skip on
                if (!SlotBrokerHelper.IsSameComputer(oldMaster, computerName))
                {
                    return;
                }

                string myGroup = SlotBrokerHelper.GetMyGroup();

				// I am not part of a group
                // this is also a case when I cannot possibly be changing masters 
                if (myGroup == null || myGroup.Length == 0)
                {
                    return;
                }

				// if the computer being added to the group has the same masterComputer as mine,
				// but a different group, then the computer being added is about to become the master
				// of a different group and I need to handle it, because it could affect me
				// and it is something that I do not know about
				if (0 == string.Compare(myGroup, group, true))
					return;
                // what slot is the masterComputer in?
                int oldMasterSlot = SlotBrokerHelper.GetSlot(oldMaster);

				// if I am in a kiosk, this masterComputer is now in the process of relinquishing
				// mastership of my group to another group, so I should remove master status
				// for my group locally
				if (oldMasterSlot == SlotBrokerHelper.SlotHost )
				{
					_logger.LogWarn("Computer \"{0}\" is claiming to be master of group \"{1}\", which means he is no longer master of my group, \"{2}\" and my group is now masterless", computerName, group, myGroup);
					
                    SlotBrokerHelper.RemoveSlot(oldMasterSlot);
                    SlotBrokerHelper.RemoveGroup(myGroup);
                    // do not need to broadcast my master computer's lack of identity to
                    // the rest of the group...the new master will take care of that, and if there 
                    // is no new master, rest assured I have just lost connection to my master and found out
                    // on my own
				}

				// if I am in an APEX, the computer being added is
				// changing master and I need to replace it with my most able host
				else if (oldMasterSlot == SlotBrokerHelper.SlotAPEX)
				{
                    string hostComputerName = SlotBrokerHelper.GetComputerName(SlotBrokerHelper.SlotHost);
                    if (hostComputerName == null || hostComputerName.Length == 0)
                    {
                        _logger.LogWarn("Computer \"{0}\" is claiming to be master of group \"{1}\", which means he is no longer master of my group, \"{2}\" and my group is now masterless", computerName, group, myGroup);

                        SlotBrokerHelper.RemoveSlot(oldMasterSlot);
                        SlotBrokerHelper.RemoveGroup(myGroup);
                    }
                    else
                    {
                        _logger.LogWarn("Computer \"{0}\" is claiming to be master of group \"{1}\", which means he is no longer master of my group, \"{2}\" and my host, \"{3}\", becomes master of my group", computerName, group, myGroup, hostComputerName);

                        SlotBrokerHelper.RemoveSlot(oldMasterSlot);
                        SlotBrokerHelper.AddGroup(myGroup, hostComputerName, SlotBrokerHelper.SlotHost);
                    }
				}

			}
			catch (Exception err)
			{
				_logger.LogErr("Exception caught in SlotBrokerServer.IAmInConflictWithThisMaster(\"{0}\",\"{1}\",{2}): {3}", group, computerName, slot, err.ToString()); 
			}

		}
		public SlotBrokerEventType InsertSlot(int slot, string computerName, string group) 
		{
			SlotBrokerEventType status;

            lock (_myLock)
            {
                if (PendingRename)
                {
                    _logger.LogWarn("SlotBrokerServer.InsertSlot is doing nothing, because a rename is pending");
                    return SlotBrokerEventType.Error_PendingRename;
                }
                try
                {
                    if (slot < 1 || computerName == null || computerName.Length == 0 || group == null || group.Length == 0)
                    {
                        _logger.LogErr("SlotBrokerServer.InsertSlot({0}, \"{1}\", \"{2}\") -- invalid parameter", slot, computerName == null ? "null" : computerName, group == null ? "null" : group);
                        return SlotBrokerEventType.Error_SlotDataNotFound;
                    }
                    
                    string myGroup = SlotBrokerHelper.GetMyGroup();
                    
                    if (myGroup == null || myGroup.Length == 0)
                    {
                        _logger.LogErr("SlotBrokerServer.InsertSlot({0}, \"{1}\", \"{2}\") -- receiver is not in a group, so it cannot accept an insertion", slot, computerName, group);
                        return SlotBrokerEventType.Error_SlotDataNotFound;
                    }

                    if (0 != string.Compare(myGroup, group, true))
                    {
                        // computers do not belong to same group...another possible problem during AddGroup(), but unlikely
                        _logger.LogErr("SlotBrokerServer.InsertSlot({0}, \"{1}\", \"{2}\") -- receiver is in a different group \"{3}\", so it cannot accept an insertion", slot, computerName, group, myGroup);
                        return SlotBrokerEventType.Error_SlotDataNotFound;
                    }

                    // do I already have an entry for this slot?
                    string entryComputerName = SlotBrokerHelper.GetComputerName(slot);

                    if (entryComputerName != null && entryComputerName.Length > 0)
                    {
                    	// if the master computer is also in the same slot, there is no action needed
                        if (SlotBrokerHelper.IsSameComputer(entryComputerName, computerName))
                        {
                            return SlotBrokerEventType.Error_None;
                        }

                        // same slot, different computer name...possible scenario during AddGroup(), not anticipated
                        // if the entryComputerName is a stale entry...some other computer should raise the alarm for
                        // this in an isolated network scenario.  In a double network scenario, the master computer having
                        // the old  name of this master computer would redirect addslot requests here, so this scenario
                        // is unlikely (common with large networks), but is also the scenario that will require
                        // huge amounts of network bandwidth if the computer is just sitting in the network
                        // being assigned infrequently...the algorithm needs some work done...either algorithmic
                        // or perhaps sever distribution of the kind of responsibility

                        // the other computer ***is a group member*** -- raise an alarm
                        if (IsGroupMember(entryComputerName, group, false))
                        {
                            if (SlotBrokerHelper.ShouldRaiseSlotConflictAlarm(null, entryComputerName, computerName))
                            {
                                SlotBrokerHelper.RaiseSlotConflictAlarm(entryComputerName, computerName, group, slot.ToString());
                            }
                            _logger.LogErr("SlotBrokerServer.InsertSlot({0}, \"{1}\", \"{2}\") -- receiver thinks computer \"{3}\" is assigned to slot {4}", slot, computerName, group, entryComputerName, slot);
                            return SlotBrokerEventType.Error_SlotDataConflict;
                        }
                        else
                        {
                        	// remove the stale slot assignment (harmless if not preset)
                            _logger.LogWarn("SlotBrokerServer.InsertSlot({0}, \"{1}\", \"{2}\") -- computer \"{3}\" occupies slot {4}, but is a stale entry and will be replaced with computer {5}", slot, computerName, group, entryComputerName, slot, computerName);
                            int oldSlot = SlotBrokerHelper.GetSlot(computerName);
                            if (oldSlot > 0)
                            {
                                SlotBrokerHelper.RemoveSlot(oldSlot);
                            }
                            SlotBrokerHelper.ReplaceSlot(slot, computerName, group);
                            return SlotBrokerEventType.Error_None;
                        }
                    }
                    else
                    {
                    	// remove the master computer from any other slot...
                        int otherSlot = SlotBrokerHelper.GetSlot(computerName);
                        if (otherSlot > 0)
                        {
                            SlotBrokerHelper.RemoveSlot(otherSlot);
                        }
                        // add the slot
                        bool b = SlotBrokerHelper.SetSlot(slot, computerName, group);

                        status = b ? SlotBrokerEventType.Error_None : SlotBrokerEventType.Error_SlotTableUpdate;

                    }
                }
                catch (Exception err)
                {
                    _logger.LogErr("exception caught in SlotBrokerServer.InsertSlot: {0}", err.ToString());
                    return SlotBrokerEventType.Error_SlotTableUpdate;
                }
            }
            return status;
		}
 		private SlotBrokerEventType InsertSlot(string xmlSlotTableIn, int slot, string computerName, string group, out string xmlSlotTableOut)
		{
			xmlSlotTableOut = xmlSlotTableIn;
            try
            {
                if (slot < 1 || computerName == null || computerName.Length == 0 || group == null || group.Length == 0)
                {
                    _logger.LogErr("SlotBrokerServer.InsertSlot({0}, \"{1}\", \"{2}\") -- invalid parameter", slot, computerName == null ? "null" : computerName, group == null ? "null" : group);
                    return SlotBrokerEventType.Error_SlotDataNotFound;
                }
				int[] slots=null;
				string[] computerNames=null;
				string[] groups=null;

				// there cannot be any collisions, since no entries exist in the table yet..
				if (xmlSlotTableIn.Length != 0)
					SlotBrokerHelper.GetSlotTableData(xmlSlotTableIn, out slots, out computerNames, out groups);

				// slot table is empty...there cannot be any collisions...
				if (slots == null || slots.Length == 0)
				{
					string[] computerNames2 = new string[1] {computerName};
					string[] groups2 = new string[1] {group};
					int[] slots2 = new int[1] {slot};
                    bool bSet = SlotBrokerHelper.SetSlotTableData(slots2, computerNames2, groups2, out xmlSlotTableOut);
                    return bSet ? SlotBrokerEventType.Error_None : SlotBrokerEventType.Error_SlotDataNotFound;
				}
				

					
                string myGroup = groups[0];
                
                if (myGroup == null || myGroup.Length == 0)
                {
                    _logger.LogErr("SlotBrokerServer.InsertSlot({0}, \"{1}\", \"{2}\") -- receiver is not in a group, so it cannot accept an insertion", slot, computerName, group);
                    return SlotBrokerEventType.Error_SlotDataNotFound;
                }
                // computers do not belong to same group...another possible problem during AddGroup(), but unlikely
                if (0 != string.Compare(myGroup, group, true))
                {
                    
                    _logger.LogErr("SlotBrokerServer.InsertSlot({0}, \"{1}\", \"{2}\") -- receiver is in a different group \"{3}\", so it cannot accept an insertion", slot, computerName, group, myGroup);
                    return SlotBrokerEventType.Error_SlotDataNotFound;
                }

                string entryComputerName;
                string entryGroupName;
				int entrySlotName;
                SlotBrokerHelper.GetSlotTableData(xmlSlotTableIn, "", slot, out entryComputerName, out entrySlotName, out entryGroupName);

				string xmlSlotTableTmp;

                // do I already have an entry for this slot?
                if (entryComputerName != null && entryComputerName.Length > 0)
                {
                    // same slot, same computer name...no error...
                    // this is harmless in that it changes nothing.
					if (SlotBrokerHelper.IsSameComputer(entryComputerName, computerName))
					{
						return SlotBrokerEventType.Info_SlotAssignmentExists;
					}

                    // It's here, but with a different computer name, check if it's a group member
                    // the other computer ***is a group member*** -- raise an alarm
                    if (IsGroupMember(entryComputerName, group, false))
                    {
                        if (SlotBrokerHelper.ShouldRaiseSlotConflictAlarm(null, entryComputerName, computerName))
                        {
                            SlotBrokerHelper.RaiseSlotConflictAlarm(entryComputerName, computerName, group, slot.ToString());
                        }
                        _logger.LogErr("SlotBrokerServer.InsertSlot({0}, \"{1}\", \"{2}\") -- receiver thinks computer \"{3}\" is assigned to slot {4}", slot, computerName, group, entryComputerName, slot);
                        return SlotBrokerEventType.Error_SlotDataConflict;
                    }
					// it is here, but the other computer is not a group member....it's a stale entry
                    _logger.LogWarn("SlotBrokerServer.InsertSlot({0}, \"{1}\", \"{2}\") -- computer \"{3}\" occupies slot {4}, but is a stale entry and will be replaced with computer {5}", slot, computerName, group, entryComputerName, slot, computerName);
					// remove the stale computer name
					SlotBrokerHelper.RemoveSlotFromTable(xmlSlotTableIn, entryComputerName, 0, out xmlSlotTableTmp);
					// remove any old entry of the requesting computer
					SlotBrokerHelper.GetSlotTableData(xmlSlotTableTmp, computerName, 0, out entryComputerName, out entrySlotName, out entryGroupName);
					if (entrySlotName > 0)
					{
						string xmlSlotTableTmp2;
						SlotBrokerHelper.RemoveSlotFromTable(xmlSlotTableTmp, "", entrySlotName, out xmlSlotTableTmp2);
						xmlSlotTableTmp = xmlSlotTableTmp2;
					}

                } // no match on slot number
                else
                {
					// there is no slot with this number...see if
					//  1) there is an old entry for this computer name
                    SlotBrokerHelper.GetSlotTableData(xmlSlotTableIn, computerName, 0, out entryComputerName, out entrySlotName, out entryGroupName);
					//	   if there is, remove it
					if (entrySlotName > 0)
					{
						SlotBrokerHelper.RemoveSlotFromTable(xmlSlotTableIn, "", entrySlotName, out xmlSlotTableTmp);
					}
					else
					{
						// there is no stale data to remove at all...tis is the best case scenario
						xmlSlotTableTmp = xmlSlotTableIn;
					}

                }
                    
				// add the new slot
				bool b = SlotBrokerHelper.SetSlotToTable(xmlSlotTableTmp, slot, computerName, group, out xmlSlotTableOut);

				return b ? SlotBrokerEventType.Error_None : SlotBrokerEventType.Error_SlotTableUpdate;
               
            }
            catch (Exception err)
            {
                _logger.LogErr("exception caught in SlotBrokerServer.InsertSlot: {0}", err.ToString());
                return SlotBrokerEventType.Error_SlotTableUpdate;
            }
			
		}

		// supports switching to a different group without killing the process and losing all the in-memory slot
		// information
		public SlotBrokerEventType ChangeMyGroup(string newGroup)
		{
            lock (_myLock)
            {
                try
                {
                    if (PendingRename)
                    {
                        _logger.LogWarn("SlotBrokerServer.ChangeMyGroup is doing nothing, because a rename is pending");
                        return SlotBrokerEventType.Error_PendingRename;
                    }


                    // must be a new group code...no error, but request is ignored
                    if (newGroup == null || newGroup.Length == 0)
                    {
                        _logger.LogWarn("Null or empty group code passed to SlotBrokerServer.ChangeMyGroup");
                        return SlotBrokerEventType.Error_MasterNotAssigned;
                    }

                    // check to see if another master has already been assigned to the specified group
                    string savedMasterComputerName;
                    int savedMasterSlot;
                    SlotBrokerHelper.GetGroupMaster(newGroup, out savedMasterComputerName, out savedMasterSlot);
                    bool groupHasMaster = (savedMasterComputerName != null && savedMasterComputerName.Length > 0);


                    // to be part of a group, you must exist as a computer in a slot..there is no computer in our
                    // group if the slot data is junk
                    string myGroup = SlotBrokerHelper.GetMyGroup();
                    if (myGroup == null || myGroup.Length == 0)
                    {
                        _logger.LogErr("SlotBrokerServer.ChangeMyGroup called when this computer is not a member of a group");
                        return SlotBrokerEventType.Error_MasterNotAssigned;
                    }


                    int mySlot = SlotBrokerHelper.GetMySlot();

                    if (groupHasMaster)
                    {
                        // a host cannot replace a group master that is in the same slot
                        if (mySlot == savedMasterSlot)
                        {
                            _logger.LogErr("SlotBrokerServer.ChangeMyGroup(\"{0}\") cannot replace existing master \"{1}\" in same slot ({2}) of group", newGroup, savedMasterComputerName, mySlot);
                            return SlotBrokerEventType.Error_SlotDataConflict;
                        }
                        else if (mySlot == SlotBrokerHelper.SlotAPEX)
                        {
                            // if I am an APEX server, I should take over as master and relieve the SM of his duties
                            string xmlSlotTableIn = SlotBrokerHelper.GetSlotData(mySlot, SlotBrokerHelper.GetMyComputerName(), newGroup);
                            SlotBrokerHelper.SetSlotTable(xmlSlotTableIn, false);
                            SlotBrokerHelper.RemoveGroup(myGroup);
                            SlotBrokerHelper.AddGroup(newGroup, SlotBrokerHelper.GetMyComputerName(), mySlot);

                            BroadcastOut();
                        }
                        else if (mySlot == SlotBrokerHelper.SlotHost )
                        {
                            // for hosts, it is tough, because the imminent new master could 
                            // not be alive...if he is not for whatever reason, I need to assimulate his
                            // data here and remove him from me!
                            _logger.LogErr("SlotBrokerServer.ChangeGroup(\"{0}\") -- logic to switch a kiosk host from one group to another is not yet implemented!", newGroup);
                            return SlotBrokerEventType.Error_SlotTableUpdate;
                        }
                        else
                        {
                            // switching a satellite from one group to another is not supported here
							_logger.LogErr("SlotBrokerServer.ChangeGroup(\"{0}\") -- logic to switch a satellite from one group to another via this function is not yet implemented!", newGroup);
                            return SlotBrokerEventType.Error_SlotTableUpdate;
                        }
                    }
                    else
                    {
                        if (mySlot == SlotBrokerHelper.SlotAPEX || mySlot == SlotBrokerHelper.SlotHost)
                        {
                        	// no master yet, so I become the master of the new group
                        	// and broadcast my data
                            string xmlSlotTableIn = SlotBrokerHelper.GetSlotData(mySlot, SlotBrokerHelper.GetMyComputerName(), newGroup);
                            SlotBrokerHelper.SetSlotTable(xmlSlotTableIn, false);
                            SlotBrokerHelper.AddGroup(newGroup, SlotBrokerHelper.GetMyComputerName(), mySlot);
                            BroadcastOut();
                        }
                        else // I am a satellite...I assume I have to be able to talk to my new master...
						{
                            _logger.LogErr("SlotBrokerServer.ChangeGroup(\"{0}\") -- cannot join this group, because it has no master", newGroup);
                            return SlotBrokerEventType.Error_MasterNotAssigned;
						}
                    }

                }
                catch (Exception err)
                {
                    _logger.LogErr("Exception in SlotBrokerServer.ChangeMyGroup(\"{0}\"): {1}", newGroup, err.ToString());
                    return SlotBrokerEventType.Error_SlotTableUpdate;
                }


                return SlotBrokerEventType.Error_None;
            }
		}
		
		public SlotBrokerEventType Rename(string currName, string newName)
		{
            lock (_myLock)
            {
                try
                {
                    if (currName == null || currName.Length == 0)
                    {
                        _logger.LogErr("Null or empty current computer name passed to SlotBrokerServer.Rename");
                        return SlotBrokerEventType.Error_SlotTableUpdate;
                    }
                    if (newName == null || newName.Length == 0)
                    {
                        _logger.LogErr("Null or empty new computer name passed to SlotBrokerServer.Rename");
                        return SlotBrokerEventType.Error_SlotTableUpdate;
                    }
                    if (0 == string.Compare(currName, newName, true))
                    {
                        // not an error since no renaming necessary, but probably shouldn't have been called
                        _logger.LogWarn("Rename called with computer currName = {0}, newName = {1}...no renaming necessary.", currName, newName);
                        return SlotBrokerEventType.Error_None;
                    }
                    _logger.LogWarn("Entering SlotBrokerServer.Rename(\"{0}\",\"{1}\") -- this is not a problem, but I'm afraid and you should be too", currName, newName);

                    string myName = SlotBrokerHelper.GetMyComputerName();

                    if (myName == null || myName.Length == 0)
                    {
                        _logger.LogErr("Could not get my computer name from SlotBrokerHelper");
                        return SlotBrokerEventType.Error_SlotTableUpdate;
                    }

                    // if this is the old computer name, go ahead and rename me
                    // do not touch my name in anything, because i am going to be rebooted
                    // very soon and when i come back up, everything will be taken care
                    // of for me
                    if (0 == string.Compare(myName, currName, true))
                    {
                    	// get group name
                        string myGroup = SlotBrokerHelper.GetMyGroup();

						// if i am not in a group, just set a flag and return..no need to worry about
						// slot table entry
                        if (myGroup == null || myGroup.Length == 0)
                        {
                            _pendingRename = true;
                            return SlotBrokerEventType.Error_None;
                        }
                        
                        // get master of my group
                        string myMasterComputerName;
						int myMasterSlot;
						SlotBrokerHelper.GetGroupMaster(myGroup, out myMasterComputerName, out myMasterSlot);
                            
                            
                        // if i am the master of a group
                        //   1) change all my data here to the new name in-memory only
                        //      I do not need to reboot after the name is changed,
                        //      and other machines will get my data eventually
                        if (0 == string.Compare(myName, myMasterComputerName, true))
                        {
														
                        	// update local entry for myself
                        	// do not raise the alarm...i am a managers computer
                        	if (SlotBrokerHelper.ReplaceSlot(myMasterSlot, newName, myGroup))
                            {
                                _pendingRename = true;
                                return SlotBrokerEventType.Error_None;
                            }
                            else
                            {
                                _logger.LogErr("SlotBrokerServer.Rename(\"{0}\",\"{1}\") -- failed to update local entry for slot {2}", currName, newName, myMasterSlot);
                                return SlotBrokerEventType.Error_SlotTableUpdate;
                            }
                        }
                        // if I am not the master of a group
                        //   1) remove my old name from my master's slot table / group table,
                        //      but without everybody else's knowledge, because i am going
                        //      to be rebooted very soon and when i come back up, everything
                        //      will be taken care of for me so the group will be able to
                        //      start working very soon
                        else
                        {
                            // get the last slot number that I happened to have during my conversations
                            // with the master computer...it should be good enough to reinsert right away...

                            int mySlot = SlotBrokerHelper.GetMySlot();

                            // if my last slot is bogus, i need to get a slot from the master computer, return
                            // false and go fetch the new data...however these things happen, because
                            // the new name does not get to the group members...especially if they
                            // do not use the secondary nic to connect to other group members, or
                            // any worms etc are running around on the primary nic...my rename request
                            // might get to the group members. However, it does not matter, because
                            // this server isn't going anywhere for a reboot or anything very soon

                            if (mySlot <= 0)
                            {
                                _logger.LogWarn("SlotBrokerServer.Rename(\"{0}\",\"{1}\") -- I have a non-null/non-empty group code, but my slot number is zero -- how did that happen?", currName, newName);
                                _pendingRename = true;
                                return SlotBrokerEventType.Error_None;
                            }
                            else
                            {

                                // ask my master to remove my entry without using notification
                                // I know he will still be valid
                                SlotBrokerClient sbClient = new SlotBrokerClient();
                                if (!sbClient.SetServer(myMasterComputerName))
                                {
                                    _logger.LogErr("SlotBrokerServer.Rename(\"{0}\",\"{1}\") -- could not create a SlotBrokerClient to my master computer \"{2}\"", currName, newName, myMasterComputerName);
                                    return SlotBrokerEventType.Error_SlotTableUpdate;
                                }
                                SlotBrokerEventType status = sbClient.RemoveSlot_NoNotify(myName, myGroup);
                                if (SlotBrokerEventType.Error_None != status)
                                {
                                    _logger.LogErr("SlotBrokerServer.Rename(\"{0}\",\"{1}\") -- call to RemoveSlot_NoNotify(\"{2}\",\"{3}\") against computer \"{4}\" returned {5}", currName, newName, myName, myGroup, myMasterComputerName, status);
                                    return status;
                                }
                                else
                                {

                                    // add the new entry locally, because
                                    // my master should know me better than
                                    // any other computer
                                    if (SlotBrokerHelper.ReplaceSlot(mySlot, newName, myGroup))
                                    {
                                        _pendingRename = true;
                                        return SlotBrokerEventType.Error_None;
                                    }
                                    else
                                    {
                                        _logger.LogErr("SlotBrokerServer.Rename(\"{0}\",\"{1}\") -- failed to update local entry for slot {2}", currName, newName, mySlot);
                                        return SlotBrokerEventType.Error_SlotTableUpdate;
                                    }
                                }
                            }

                        } // I am not my master's name

                    }

                    // The rename the client calls me with is not a new one...
                    // for some reason, they called rename first, then the did not get an error,
                    // and then renamed the tables to what was passed into here.
                    // this is effectivly an "undo" while we have a pending rename (rename called during renname)
                    if (0 == string.Compare(myName, newName, true))
                    {
                        int slot;
                        _logger.LogWarn("SlotBrokerServer.Rename(\"{0}\",\"{1}\") -- We appear to be trying to undo a previous Rename, presumably because the actual call to rename the compuer (by the client) failed", currName, newName);
                        slot = SlotBrokerHelper.GetSlot(currName);
                        if (slot > 0)
                        {
                            string group = SlotBrokerHelper.GetGroup(currName);
                            if (group != null && group.Length > 0)
                            {
                                // ReplaceSlot will raise an alarm (if necessary) saying that computer \"{myName}\" is having conflicting names in the same slot ({slot}) of group {group}
                                if (!SlotBrokerHelper.ReplaceSlot(slot, newName, group))
                                {
                                    _logger.LogErr("SlotBrokerServer.Rename(\"{0}\",\"{1}\") -- call to SlotBrokerHelper.ReplaceSlot({2},\"{3}\",\"{4}\") failed", currName, newName, slot, newName, group);
                                    return SlotBrokerEventType.Error_SlotTableUpdate;
                                }
                            }
                            else
                            {
                                _logger.LogWarn("SlotBrokerServer.Rename(\"{0}\",\"{1}\") -- There is no group for computer \"{0}\", so there is no entry to fix-up (how could there be a slot, but no group?)", currName, newName, currName);
                            }
                        }
                        else
                        {
                            _logger.LogWarn("SlotBrokerServer.Rename(\"{0}\",\"{1}\") -- There is no entry in our slot table for \"{0}\", so there is no entry to fix-up (hopefully we are configured to be standalone)", currName, newName, currName);
                        }
                        // no matter what, we need to make sure that the pending rename variable is set, since this
                        // call assumes that the user has called this function to set up a pending rename and that
                        // this function merely adjusted the entryless slot data
                        _pendingRename = true;
                        return SlotBrokerEventType.Error_None;
                    }
                    
                    // not my name..problem...need to log error message...this should never happen I think
                    _logger.LogErr("SlotBrokerServer.Rename(\"{0}\",\"{1}\") -- neither argument matches my name \"{2}\"", currName, newName, myName);

                    return SlotBrokerEventType.Error_SlotTableUpdate;
                
                }
                catch (Exception err)
                {
                    _logger.LogErr("Exception caught in SlotBrokerServer.Rename(\"{0}\",\"{1}\"): {2}", currName, newName, err.ToString());
                }

                return SlotBrokerEventType.Error_SlotTableUpdate;
            }
		}
		
		public SlotBrokerEventType RemoveGroup(string group)
		{
			SlotBrokerEventType status;

            lock (_myLock)
            {

                if (PendingRename)
                {
                    _logger.LogWarn("SlotBrokerServer.RemoveGroup is doing nothing, because a rename is pending");
                    return SlotBrokerEventType.Error_PendingRename;
                }

                SlotBrokerHelper.RemoveGroup(group);
                status = SlotBrokerEventType.Error_None;
            }
            return status;
		}
		public int GetSlot(string computerName)
		{
			int slot;
			
            lock (_myLock)
            {

                if (PendingRename)
                {
                    _logger.LogWarn("SlotBrokerServer.GetSlot is returning 0, because a rename is pending");
                    return 0;
                }

                slot = SlotBrokerHelper.GetSlot(computerName);
            }
			return slot;
		}
		public string GetComputerName(int slot)
		{
			string computerName;
			lock (_myLock)
			{
				if (PendingRename)
				{
					_logger.LogWarn("SlotBrokerServer.GetComputerName is returning empty string, because a rename is pending");
					return "";
				}
				
				computerName = SlotBrokerHelper.GetComputerName(slot);
			}
			return computerName;
		}
		public SlotBrokerEventType GetSlotData(string computerName, out int slot, out string group)
		{
			SlotBrokerEventType status;
            lock (_myLock)
            {
                slot = 0;
                group = "";

                if (PendingRename)
                {
                    _logger.LogWarn("SlotBrokerServer.GetSlotData is returning junk, because a rename is pending");
                    return SlotBrokerEventType.Error_PendingRename;
                }

                status = GetSlotData_Internal(computerName, true, out slot, out group);
            }
			return status;
		}
		// called by SlotBrokerServer's GetSlotData method...this means another
		// client has called our GetSlotData method
		// if assimulateGroup is true, we want to look up the groups of the remote computer and
		// assimulate them into our own data.  If it is false, we want to make a new connection, but not affect
		// our own data
		private SlotBrokerEventType GetSlotData_Internal(string computerName, bool assimulateGroup, out int slot, out string group)
		{
			bool b = false;

			slot = 0;
			group = "";
			
			// get the slot data from the local table

			string myName = SlotBrokerHelper.GetMyComputerName();

			if (SlotBrokerHelper.IsSameComputer(computerName, myName))
			{
				_logger.LogInfo("Getting slot data from computer {0}", myName);
				string xmlSlotData = SlotBrokerHelper.GetSlotData(myName);
				if (xmlSlotData.Length == 0)
				{
					return SlotBrokerEventType.Error_SlotDataNotFound;
				}
				string slotComputerName;
				b =  SlotBrokerHelper.GetSlotData(xmlSlotData, out slot, out slotComputerName, out group);
				if (!b)
				{
					return SlotBrokerEventType.Error_SlotDataNotFound;
				}
			}
			else
			{
				// it is a remote table check
				SlotBrokerClient sbClient = new SlotBrokerClient();
				b = sbClient.SetServer(computerName);
				if (!b)
				{
					return SlotBrokerEventType.Error_ComputerConnect;
				}
				_logger.LogInfo("Getting slot data from remote computer {0}", computerName);
				SlotBrokerEventType status = sbClient.GetSlotData(computerName, out slot, out group);
				if (SlotBrokerEventType.Error_None != status)
				{
					return status;
				}
				// retain the data locally if it is not there already...
				if (assimulateGroup)
				{
					string[] groups;
					string[] computerNames;
					int[] slots;
					status = sbClient.GetGroups2(out groups, out computerNames, out slots);
					if (SlotBrokerEventType.Error_None != status)
					{
						return status;
					}
					// null return is allowed...nothing has been set up, but everything is
					// valid
					if (groups == null)
						return SlotBrokerEventType.Error_None;
					// update the local group table
					for (int i=0; i<groups.Length; i++)
					{
						SlotBrokerHelper.AddGroup(groups[i], computerNames[i], slots[i]);
					}
				}
			}

			_logger.LogInfo("SlotBrokerServer.GetSlotData(\"{0}\") returned slot {1}, group {2}", computerName, slot, group);

			return SlotBrokerEventType.Error_None;
		}
		public SlotBrokerEventType SetSlot(int slot, string computerName, string group)
		{
		    SlotBrokerEventType status;
            lock (_myLock)
            {
                if (PendingRename)
                {
                    _logger.LogWarn("SlotBrokerServer.SetSlot is doing nothing, because a rename is pending");
                    return SlotBrokerEventType.Error_PendingRename;
                }


                // check to see if another master has already been assigned to the specified group
                int savedMasterSlot;
                string savedMasterComputerName;
                SlotBrokerHelper.GetGroupMaster(group, out savedMasterComputerName, out savedMasterSlot);

                string myComputerName = SlotBrokerHelper.GetMyComputerName();

                // a computer that cannot be a master cannot join a group without a master
                if (savedMasterComputerName.Length == 0 && !SlotBrokerHelper.EligibleMasterSlot(slot))
                {
                    _logger.LogErr("Unable to assign computer {0} to slot {1}...there is no master assigned to group {2}", computerName, slot, group);
                    return SlotBrokerEventType.Error_MasterNotAssigned;
                }

				string xmlSlotTableIn;

				GetSlotTable(group, out xmlSlotTableIn);

                bool newMaster = IsNewGroupMaster(slot, computerName, group);

				// drop the entries of computers that are no longer group members
				string xmlSlotTableValid;
				ValidateSlotTable(xmlSlotTableIn, out xmlSlotTableValid);

				// new slot assignment is up in the air until it is inserted and then broadcasted back
				// here	
				_logger.LogInfo("Setting slot {0}, computer {1}, of group {2}",slot,computerName, group);
                string xmlSlotTableOut;
				status = InsertSlot(xmlSlotTableValid, slot, computerName, group, out xmlSlotTableOut);

				if (SlotBrokerEventType.Info_SlotAssignmentExists == status)
					return SlotBrokerEventType.Error_None;
				else if (SlotBrokerEventType.Error_None != status)
					return status;

				// UPDATE SLOT TABLE EVERYWHERE
				ReplaceSlotTables(xmlSlotTableOut, xmlSlotTableOut);

				_events.FireInfoEvent(SlotBrokerEventType.Info_SlotTableUpdated, SlotBrokerHelper.GetSlotTable());
				
				if (newMaster)
				{
					// then I want to propagate the group name change
					// but not the data...all IDsys computers will resond and ask for all of
					// the fresh data.
					SlotBrokerHelper.AddGroup(group, computerName, slot);
					UpdateGroupEverywhere(group, computerName, slot, false);

					// needed to send this event notification to kick off the slot table transfer
					_events.FireInfoEvent(SlotBrokerEventType.Info_GroupAdded, group);
				}

                if (0 == string.Compare(myComputerName, computerName, true) && SlotBrokerHelper.MasterSlot(slot)) 
                {
                	BroadcastOut();
                }
            }
            return status;
       }
		
        private void BroadcastOut()
        {
            BroadcastOut("");
        }
        private void BroadcastOut(string group, string computerName, int slot)
        {
            try
            {
                if (group == null)
                    return;
                if (computerName == null)
                    return;

                string data = SlotBrokerHelper.GetSlotData(slot, computerName, group);
                BroadcastOut(data);
            }
            catch (Exception err)
            {
                _logger.LogErr("Exception caught in SlotBrokerServer.BroadcastOut(\"{0}\",\"{1}\",{2}): {3}", group, computerName, slot, err.ToString());
            }
        }
        private void BroadcastOut(string workData)
        {
            try
            {
                if (_queue != null)
                {
                    SlotBrokerWork work = new SlotBrokerWork();
                    work.WorkType = SlotBrokerWorkType.Slot_Broadcast_Out;
                    work.WorkData = workData;
                    _queue.AddItem(work);
                }
                else
                {
                    _logger.LogWarn("SlotBrokerServer cannot queue-up a request to broadcast out, because it does not have a reference to the work queue!");
                }
            }
            catch (Exception err)
            {
                _logger.LogErr("Exception caught in SlotBrokerServer.BroadcastOut(\"{0}\"): {1}", workData, err.ToString());
            }
        }
		public SlotBrokerEventType RemoveSlot(int slot, string group)
		{
			SlotBrokerEventType status;
            lock (_myLock)
            {

                if (PendingRename)
                {
                    _logger.LogWarn("SlotBrokerServer.RemoveSlot is doing nothing, because a rename is pending");
                    return SlotBrokerEventType.Error_PendingRename;
                }
                status = RemoveSlot_Internal("", slot, group, true);
            }
            return status;
		}
		public SlotBrokerEventType RemoveSlot(string computerName, string group)
		{
			SlotBrokerEventType status;
            lock (_myLock)
            {

                if (PendingRename)
                {
                    _logger.LogWarn("SlotBrokerServer.RemoveSlot is doing nothing, because a rename is pending");
                    return SlotBrokerEventType.Error_PendingRename;
                }
                status = RemoveSlot_Internal(computerName, 0, group, true);
            }
			return status;
		}
        public SlotBrokerEventType RemoveSlot_NoNotify(string computerName, string group)
        {
			SlotBrokerEventType status;
            
            lock (_myLock)
            {

                if (PendingRename)
                {
                    _logger.LogWarn("SlotBrokerServer.RemoveSlot_NoNotify is doing nothing, because a rename is pending");
                    return SlotBrokerEventType.Error_PendingRename;
                }
                status = RemoveSlot_Internal(computerName, 0, group, false);
            }

			return status;
		}
		private SlotBrokerEventType RemoveSlot_Internal(string computerName, int slot, string group, bool notifyComputerBeingRemoved)
		{
			bool b = false;
            _logger.LogInfo("RemoveSlot({0}, \"{1}\", \"{2}\")", slot, computerName == null ? "null" : computerName, group == null ? "null" : group);

            // get current slot data...don't care if it's partial, because we are just interested in older version
            int savedSlot;
			string savedComputerName;

            SlotBrokerHelper.GetGroupMaster(group, out savedComputerName, out savedSlot);
            string myComputerName = SlotBrokerHelper.GetMyComputerName();
            string myGroup = SlotBrokerHelper.GetMyGroup();

            bool isMaster =
                SlotBrokerHelper.IsSameComputer(savedComputerName, computerName)
                || savedSlot == slot;

            string xmlSlotTableIn;
			

			SlotBrokerEventType status = GetSlotTable(group, out xmlSlotTableIn);

			// no point in doing this if the group is not in our table yet
			if (SlotBrokerEventType.Error_SlotDataNotFound == status)
				status = SlotBrokerEventType.Error_None;
			if (SlotBrokerEventType.Error_None != status)
				return status;

			// THE SLOT TABLE SENT TO US CAN HAVE NULL OR EMPTY ARRAYS							
			if (computerName.Length == 0)
			{
				int tableSlot;
				string tableGroup;
				SlotBrokerHelper.GetSlotTableData(xmlSlotTableIn, computerName, slot, out computerName, out tableSlot, out tableGroup);
			}

            // if I am removing the master of a group, remove the group everywhere
            // and notify the listeners
            if (isMaster)
            {
                UpdateGroupEverywhere(group, savedComputerName, savedSlot, true);
                _events.FireInfoEvent(SlotBrokerEventType.Info_GroupRemoved, group);
            }

			string xmlSlotTableOut;
            if (notifyComputerBeingRemoved)
            {

                // VALIDATE SLOT TABLE
                // Removes all entries of computer who just asked to relinquish his hold on the
                // current group
                // must return false to check for a possible remove failure

				string xmlSlotTable;
                ValidateSlotTable(xmlSlotTableIn, out xmlSlotTable);

                // REMOVE COMPUTER FROM QUORUM
                b = SlotBrokerHelper.RemoveSlotFromTable(xmlSlotTable, computerName, slot, out xmlSlotTableOut);
                if (!b)
                    return SlotBrokerEventType.Error_SlotDataRemoval;

                // UPDATE SLOT TABLE EVERYWHERE
                status = ReplaceSlotTables(xmlSlotTable, xmlSlotTableOut);

            }
            else
            {

                // REMOVE COMPUTER FROM QUORUM
                // Remove entries from previously validated SlotTable
                // will return false if the remove fails to work
                string xmlSlotTable;
                b = SlotBrokerHelper.RemoveSlotFromTable(xmlSlotTableIn, computerName, slot, out xmlSlotTable);
                if (!b)
                    return SlotBrokerEventType.Error_SlotDataRemoval;


                // VALIDATE SLOT TABLE
                // Removing the above computer correctly removes irregularity so no need for second check
				// Removes all entries of computers who are no longer group members or who are host stations
				// that used to be satllites....
                ValidateSlotTable(xmlSlotTable, out xmlSlotTableOut);

                // UPDATE SLOT TABLE EVERYWHERE
                status = ReplaceSlotTables(xmlSlotTableOut, xmlSlotTableOut);
               
            }

			
            _events.FireInfoEvent(SlotBrokerEventType.Info_SlotTableUpdated, SlotBrokerHelper.GetSlotTable());

            //if we are physically removing ourselves from a group, remove trace of that group from our 
            //registry entries to prevent potential errors in getting new slot assignments
            if (SlotBrokerHelper.IsSameComputer(myComputerName, computerName))
            {
                if (0 == string.Compare(myGroup, group, true))
                {
                    SlotBrokerHelper.RemoveSlots(group);
                }
            }


            // in the removing self case, if we have just lost our master, and we haven't physically removed ourselves from our group,
            // we are still in our orginal group, but are in som state of limbo until we find out who the new
            // masters are...we are not sure what slot table is out there yet...
            // attempt to discover the master for this group
            if (isMaster)
            {
                // find that computer in the new slot table...this is my master
                int masterSlot;
				string masterComputerName;
                SlotBrokerHelper.GetSlotTableMaster(xmlSlotTableOut, out masterComputerName, out masterSlot);
                if (0 < masterComputerName.Length)
                {
                    AddGroup(group, masterComputerName, masterSlot);
                    UpdateGroupEverywhere(group, masterComputerName, masterSlot, false);
                }
                // do not need to do anything...the next master will take charge eventually
            }

			return SlotBrokerEventType.Error_None;
		}
		public SlotBrokerEventType RemoveSlots(string group)
		{
			SlotBrokerEventType status;

            lock (_myLock)
            {
                if (PendingRename)
                {
                    _logger.LogWarn("SlotBrokerServer.RemoveSlots is doing nothing, because a rename is pending");
                    return SlotBrokerEventType.Error_PendingRename;
                }

                // get current slot data...don't care if it's partial, because we are just interested in older version
                int savedSlot;
                string savedComputerName;
                SlotBrokerHelper.GetGroupMaster(group, out savedComputerName, out savedSlot);

                string xmlSlotTableIn;

                status = GetSlotTable(group, out xmlSlotTableIn);

				// no point in doing this if the group is not in our table yet
				if (SlotBrokerEventType.Error_SlotDataNotFound == status)
					status = SlotBrokerEventType.Error_None;
				if (SlotBrokerEventType.Error_None != status)
					return status;

                // I know the master...I know this is not the master that asked for the new data
                UpdateGroupEverywhere(group, savedComputerName, savedSlot, true);
                _events.FireInfoEvent(SlotBrokerEventType.Info_GroupRemoved, group);

                // VALIDATE SLOT TABLE
                // Removes all entries of computer who just asked to relinquish his hold on the
                // current group
                // must return false to check for a possible remove failure

				string xmlSlotTable;
                ValidateSlotTable(xmlSlotTableIn, out xmlSlotTable);

                // UPDATE SLOT TABLE EVERYWHERE
                string xmlSlotTableOut = "";
                status = ReplaceSlotTables(xmlSlotTable, xmlSlotTableOut);
                _events.FireInfoEvent(SlotBrokerEventType.Info_SlotTableUpdated, SlotBrokerHelper.GetSlotTable());
            }
			return status;
		}
		
		public SlotBrokerEventType GetSlotTable(string group, out string table)
		{
			table = "";

			SlotBrokerEventType status;
			
            lock (_myLock)
            {

                if (PendingRename)
                {
                    _logger.LogWarn("SlotBrokerServer.GetSlotTable is returning an empty string, because a rename is pending");
                    return SlotBrokerEventType.Error_PendingRename;
                }
                bool b = false;

                string myGroup = SlotBrokerHelper.GetMyGroup();
                string myComputer = SlotBrokerHelper.GetMyComputerName();

                // get master's name...ask him for the slot table, and since I am the master, set it here too
                int masterSlot;
                string masterComputerName;

                SlotBrokerHelper.GetGroupMaster(group, out masterComputerName, out masterSlot);
                if (SlotBrokerHelper.IsSameComputer(masterComputerName, myComputer) || masterComputerName.Length == 0 && 0 == string.Compare(group, myGroup, true))
                {
                    _logger.LogInfo("Getting local slot table for group {0}", group);
                    table = SlotBrokerHelper.GetSlotTable();
                    if (table.Length == 0)
                    {
                        return SlotBrokerEventType.Error_SlotDataNotFound;
                    }
                }

                // master is in a different group...get the slot table from these computers

                else if (masterComputerName.Length > 0)
                {
                    status = SlotBrokerEventType.Error_None;
                    SlotBrokerClient sbClient = new SlotBrokerClient();
                    b = sbClient.SetServer(masterComputerName);
                    if (!b)
                    {
                        status = SlotBrokerEventType.Error_ComputerConnect;
                    }
                    else
                    {
                        status = sbClient.GetSlotTable(group, out table);
                    }
                    
                    if (SlotBrokerEventType.Error_None != status)
                    {
                        _logger.LogWarn("Getting local slot table...unable to get slot table from master computer {0} for group {1}", masterComputerName, group);
                        
                        table = SlotBrokerHelper.GetSlotTable();
                        if (table.Length == 0)
                        {
                            return SlotBrokerEventType.Error_SlotDataNotFound;
                        }
                        status = SlotBrokerEventType.Error_None;

                        // returning a stale slot table is acceptable,
                        // because no errors were detected in my master
                        // he is probably dead anyway...the rest of the system
                        // will find that out soon
                    }
                    if (SlotBrokerEventType.Error_None != status)
                    {
                        return status;
                    }
                }
                else // ok..something is wrong don't overload the event log..reject the request
                {
                    _logger.LogErr("Unable to get slot table for group {0}", group);
                    return SlotBrokerEventType.Error_MasterNotAssigned; // not quite true, but the computer probably just dropped off the network
                }

                if (table.CompareTo(_lastSlotTable) != 0)
                {
                    _logger.LogInfo("Getting slot table from computer {0} for group {1}...my group is {2}", masterComputerName, group, myGroup);
                    _logger.LogInfo("Retrieved slot table = {0}", table);
                }
                _lastSlotTable = table;
            }
            return SlotBrokerEventType.Error_None;
		}
		public SlotBrokerEventType GetSlotTableData(string xmlSlotTable, out int[] slots, out string[] computerNames, out string[] groups)
		{
			slots = null;
			computerNames = null;
			groups = null;

			if (PendingRename)
			{
				_logger.LogWarn("SlotBrokerServer.GetSlotTableData is returning null arrays, because a rename is pending");
				return SlotBrokerEventType.Error_PendingRename;
			}

			bool b = SlotBrokerHelper.GetSlotTableData(xmlSlotTable, out slots, out computerNames, out groups);
			if (!b)
			{
				return SlotBrokerEventType.Error_SlotDataNotFound;
			}
			return SlotBrokerEventType.Error_None;
		}
		public SlotBrokerEventType SetSlotTable(string xmlSlotTable, bool append)
		{
            lock (_myLock)
            {
                if (PendingRename)
                {
                    _logger.LogWarn("SlotBrokerServer.SetSlotTable is doing nothing, because a rename is pending");
                    return SlotBrokerEventType.Error_PendingRename;
                }

                bool b = SlotBrokerHelper.SetSlotTable(xmlSlotTable, append);


                // if this cannot be set, need to log the error, because one of the nodes did not get valid data...not too serious unless it
                // is the master that responded with bad data...it could get confused if so...
                if (!b)
                {
                    return SlotBrokerEventType.Error_SlotTableUpdate;
                }

                _events.FireInfoEvent(SlotBrokerEventType.Info_SlotTableUpdated, SlotBrokerHelper.GetSlotTable());
            }
			return SlotBrokerEventType.Error_None;
		}
		#endregion
		#region Helper functions (do not expose to client)
		// returns true or false, even if the computer could not be contacted...this method is described as
		//    trying to get the current group of this computer as stored in its own slot table...in the event
		//    that the computer does not respond, we want the system to carry on and assume that the computerName
		//    still is a valid group member, because he will either hear it first from his own master (in that
		//    case, the error would be logged), or will find that he needs to remove his own slot entry later
		//    after probing around aggressively (this will also eventually go in the error log)
		private bool IsGroupMember(string computerName, string group, bool optimistic)
		{
			int slot;
			string retVal_group;
				
			SlotBrokerEventType status = GetSlotData_Internal(computerName, false, out slot, out retVal_group);
			if (SlotBrokerEventType.Error_ComputerConnect == status)
			{
				return optimistic;
			}
			else if (SlotBrokerEventType.Error_None != status)
			{
				return false;
			}
			if (0 != string.Compare(group, retVal_group, true))
			{
				return false;
			}

			return true;

		}
		// utility to change an individual group --> localhost or remote
		private SlotBrokerEventType UpdateGroup(string targetComputerName, string group, string groupMasterComputerName, int groupMasterSlot, bool remove)
		{
			bool b = false;

			string myComputerName = SlotBrokerHelper.GetMyComputerName();
			if (SlotBrokerHelper.IsSameComputer(targetComputerName, myComputerName))
			{
				// AddGroup or RemoveGroup are used because we are not dealing with individual slot numbers
				// but instead groups
				return remove ? RemoveGroup(group) : AddGroup(group, groupMasterComputerName, groupMasterSlot);
			}
			
			SlotBrokerClient sb = new SlotBrokerClient();
			b = sb.SetServer(targetComputerName);
			if (!b)
				return SlotBrokerEventType.Error_ComputerConnect;
			
			return remove ? sb.RemoveGroup(group) : sb.AddGroup(group, groupMasterComputerName, groupMasterSlot);
		}
		private SlotBrokerEventType UpdateGroupWithGroup(string groupToUpdate, string group, string groupMasterComputerName, int groupMasterSlot, bool remove)
		{
			// get group from target group
			string xmlSlotTable;
			GetSlotTable(groupToUpdate, out xmlSlotTable);
			// who are the computers in that group?

			int[] slots;
			string[] computerNames;
			string[] groups;
			GetSlotTableData(xmlSlotTable, out slots, out computerNames, out groups);
			if (computerNames == null)
			{
				_logger.LogWarn("Unable to update group {0}...no computers found in group",group);
				return SlotBrokerEventType.Error_None; // not really an error, since it could be an empty group
			}

			// for each computer do a remove or an insert
			SlotBrokerEventType retVal = SlotBrokerEventType.Error_None;
			SlotBrokerEventType status;
			foreach (string computerName in computerNames)
			{
				status = UpdateGroup(computerName, group, groupMasterComputerName, groupMasterSlot, remove);
				if (SlotBrokerEventType.Error_None != status) // somewhere along the line there was a computer that could not be contacted or had a bogus slot table
					retVal = status;						  // this means the group is not successfully restructured until this computer is activated or sanity is restored
			}
			return retVal;
		}
		

		// tell every group's computers to insert or remove the given group master
		// routine checks to see if insertion is going to a remote computer, so could throw a timeout exception (every time called)
		// the reason is that a slot insertion or removal MUST be verified by all the relevant parties
		private SlotBrokerEventType UpdateGroupEverywhere(string group, string groupMasterComputerName, int groupMasterSlot, bool remove)
		{
			// have to go to each computer and replace claims with truth
			string[] groups;
			string[] groupMasterComputerNames;
			int[] groupMasterSlots;
			GetGroups2(out groups, out groupMasterComputerNames, out groupMasterSlots);
			if (groups == null)
			{
				return SlotBrokerEventType.Error_None; // not really an error, this could be a standalone test system (host whatever)
			}

			SlotBrokerEventType retVal = SlotBrokerEventType.Error_None; // unless...
			for (int i=0; i<groups.Length; i++)
			{
				string groupToUpdate = groups[i];
				// unable to update the group of index [i] (=target) correctly (flakey server or missing group info)
				// we leave it up to the repair work thread to update the group
				SlotBrokerEventType status = UpdateGroupWithGroup(groupToUpdate, group, groupMasterComputerName, groupMasterSlot, remove);
				if (SlotBrokerEventType.Error_None != status) // in case it's the last one and it succeeds
					retVal = status;
			}
			return retVal;
		}
		//  in some cases, pre Validate() and assumption that Validate() has removed rogues
		//  in cases where Validate() is being called to cleanse rogues
		private SlotBrokerEventType ReplaceSlotTable(string targetComputer, string xmlSlotTable)
		{
			bool b = false;
			if (SlotBrokerHelper.IsSameComputer(targetComputer, SlotBrokerHelper.GetMyComputerName()))
			{
				b = SlotBrokerHelper.SetSlotTable(xmlSlotTable, false);
				if (!b)
				{
					return SlotBrokerEventType.Error_SlotTableUpdate;
				}
				return SlotBrokerEventType.Error_None;
			}
			SlotBrokerClient sbClient = new SlotBrokerClient();
			b = sbClient.SetServer(targetComputer);
			if (!b)
			{
				return SlotBrokerEventType.Error_ComputerConnect;
			}

			return sbClient.SetSlotTable(xmlSlotTable, false);
		}

		// does not check quorum records from incoming data (master vs. queried master(s) data)
		private SlotBrokerEventType ReplaceSlotTables(string xmlSlotTableOrig, string xmlSlotTableNew)
		{
			int[] slots;
			string[] computerNames;
			string[] groups;
			if (xmlSlotTableOrig == null)
			{
				SlotBrokerHelper.GetSlotTable(out slots, out computerNames, out groups);
			}
			else
			{
				SlotBrokerHelper.GetSlotTableData(xmlSlotTableOrig, out slots, out computerNames, out groups);
			}
			if (computerNames == null)
			{
				return SlotBrokerEventType.Error_None; // not really an error, this could be a standalone test system (host whatever)
			}
			SlotBrokerEventType retVal = SlotBrokerEventType.Error_None; // unless...
			for (int i=0; i<computerNames.Length; i++)
			{
                if (slots[i] == 0)
					continue;
				string targetComputerName = computerNames[i];
				// unable to update the group of index [i] (=target) correctly (flakey server or missing group info)
				// we leave it up to the repair work thread to update the group
				SlotBrokerEventType status = ReplaceSlotTable(targetComputerName, xmlSlotTableNew);
				if (SlotBrokerEventType.Error_None != status) // in case it's the last one and it succeeds
					retVal = status;
			}
			return retVal;
		}
		// drop the entries of computers that are no longer group members and
		// replace stale names of this computer with its current name
		private bool ValidateSlotTable(string xmlSlotTableOrig, out string xmlSlotTableModified)
		{
			xmlSlotTableModified = "";

			int[] slots;
			string[] computerNames;
			string[] groups;

			List<int> slotsNew = new List<int>();
			List<string> computerNamesNew = new List<string>();
			List<string> groupsNew = new List<string>();

			if (xmlSlotTableOrig == null)
			{
				SlotBrokerHelper.GetSlotTable(out slots, out computerNames, out groups);
			}
			else
			{
				SlotBrokerHelper.GetSlotTableData(xmlSlotTableOrig, out slots, out computerNames, out groups);
			}
			// empty slot table....nothing to validate
			if (computerNames == null)
			{
				// a slot table does not have to have entries in order to be valid
				return true; // not really an error, nothing to validate!! this could be a standalone test system (host whatever)
			}
			for (int i=0; i<computerNames.Length; i++)
			{
				if (slots[i] == 0)
					continue;

				string groupMemberComputer = computerNames[i];
				string groupName = groups[i];
				int slotNumber = slots[i];
				bool b = true;
				
				string myComputerName = SlotBrokerHelper.GetMyComputerName();
				
				if (!SlotBrokerHelper.IsSameComputer(groupMemberComputer, myComputerName))
				{
					// need to check to see if either they do not respond (lost connection for whatever reason)
					// or to make sure that somebody out there agrees that this entry is correct 
					b = IsGroupMember(groupMemberComputer, groupName, true);
					// computer cannot confirm that this is its group
					if (b == false)
					{
						_logger.LogWarn("ValidateSlotTable: Computer {0} of slot {1} is no longer a member of group <{2}> and has been removed from the slot table on computer <{3}>", groupMemberComputer, slotNumber, groupName, myComputerName);
					}
				}
				// this is my own entry...if the computer name is changing, the entry
				// is replaced with my current name
				else if (0 != string.Compare(groupMemberComputer, myComputerName, true))
				{
					_logger.LogWarn("ValidateSlotTable: Slot {0} of group <{1}> has computer name {2} which no longer matches the current name {3} of this computer...it has been replaced with {3}", slotNumber, groupName, groupMemberComputer, myComputerName);

					// we are updating our own table here
					// other machines can be fooled by our computer name...
					// I will not be fooled by their computer names
					groupMemberComputer = myComputerName;
					// if the slot is a managers slot, then fix the registry too...
					// because the rename is pending and I might have a ways to go
					// BEFORE the actual rename happens on my machine
					if (SlotBrokerHelper.MasterSlot(slotNumber))
					{
						SlotBrokerHelper.RemoveGroup(groupName);
						SlotBrokerHelper.AddGroup(groupName, groupMemberComputer, slotNumber);
					}
				}

				if (b)
				{
					slotsNew.Add(slotNumber);
					computerNamesNew.Add(groupMemberComputer);
					groupsNew.Add(groupName);
				}
			} // end of for each existing computer in the quorum

			if (slotsNew.Count == 0)
				return false;

			int[] slots2 = new int[slotsNew.Count];
			string[] computerNames2 = new string[computerNamesNew.Count];
			string[] groups2 = new string[groupsNew.Count];
			for (int i=0; i<slotsNew.Count; i++)
			{
				slots2[i] = slotsNew[i];
				computerNames2[i] = computerNamesNew[i];
				groups2[i] = groupsNew[i];
			}

			return SlotBrokerHelper.SetSlotTableData(slots2, computerNames2, groups2, out xmlSlotTableModified);
		}
		
        #endregion

        #region ISlotBrokerEvents Members

        public event SlotBrokerDelegate InfoEvent
        {
            add
            {
                _events.InfoEvent += value;
            }

            remove
            {
                _events.InfoEvent -= value;
            }
        }

        public event SlotBrokerDelegate ErrorEvent
        {
            add
            {
                _events.ErrorEvent += value;
            }

            remove
            {
                _events.ErrorEvent -= value;
            }
        }

        #endregion
    }
}
