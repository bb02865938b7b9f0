/*
 * Checks the kiosks of a multihead group slot by slot. Each slot's system name is resolved through
 * DNS, and the name can be confirmed by a reverse lookup before the host is pinged. StartSearch
 * gathers a slot number and a cached host name per slot, then queues one Search per slot on the
 * thread pool. Each Search reports progress through the NameFound, Resolved and Finished events.
 * It also sets its slot's flag in the shared _threadFinished array, and SearchFinished fires once
 * every flag is set. StopSearch only silences events; searches already queued still run.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Velneto.PM.KioskPing;

namespace Velneto.PM.AppObjects
{
	public class Mapper
	{
		public delegate void ResolvedDelegate(int slot, string ipaddress);
		public delegate void FinishedDelegate(int slot, bool found);
		public delegate void NameFoundDelegate(int slot, string name);
		public delegate void SearchFinishedDelegate();
		public event ResolvedDelegate Resolved;
		public event FinishedDelegate Finished;
		public event NameFoundDelegate NameFound;
		public event SearchFinishedDelegate SearchFinished;
		/// <summary>
		/// Set by StopSearch and checked before each event is raised.
		/// </summary>
		private bool _stopped;

		/// <summary>
		/// One flag per searched slot, indexed by slot-1, so slot numbers are expected to run from
		/// 1 to the array length.
		/// </summary>
		private bool[] _threadFinished;

		private MultiHeadSettingHelper _helper;

		public struct SlotInfo
		{
			public int slot;
			public string hostname;
		}

		public Mapper(MultiHeadSettingHelper helper)
		{
			_helper = helper;
		}

		public void StartSearch(string group)
		{
			// Example: with NumberOfSlots 5, count is 4. Entries 0 and 1 always hold the host and
			// DPS slots, so count must be at least 2.
			int count = (int) new Velneto.RetailPlatform.BusinessObjects.BOFactory().NumberOfSlots - 1;
			SlotInfo[] info = new SlotInfo[count];
			_threadFinished = new bool[count];

			// get the slot table
			_helper.GetSlotTableInfo(group);

			info[0].slot = (int) Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.HostSlot;
			info[0].hostname = _helper.GetSystemNameFromCache(group, info[0].slot);

			info[1].slot = (int) Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.DPSSlot;
			info[1].hostname = _helper.GetSystemNameFromCache(group, info[1].slot);

			// fill the rest
			int j = 2;
			// The loop fills the remaining entries in ascending slot order, skipping the host and
			// DPS slots. Example: with host 1, DPS 2 and count 4, it stores slots 3 and 4 and
			// stops when j reaches 4.
			for (int i = 1; j < count; i++)
			{
				if (i == info[0].slot || i == info[1].slot)
					continue;

				info[j].slot = i;
				info[j].hostname = _helper.GetSystemNameFromCache(group, i);
				j++;
			}

			// Each slot runs concurrently on a pool thread, so events arrive on pool threads, not
			// the caller's.
			for (int i = 0; i < info.Length; i++)
				ThreadPool.QueueUserWorkItem(new WaitCallback(Search), info[i]);
		}

		public void StopSearch()
		{
			_stopped = true;
		}

		void RaiseNameFound(int slot, string name)
		{
			if (!_stopped && NameFound != null) NameFound(slot, name);
		}

		void RaiseResolved(int slot, string ipaddress)
		{
			if (!_stopped && Resolved != null) Resolved(slot, ipaddress);
		}

		void RaiseFinished(int slot, bool found)
		{
			_threadFinished[slot-1] = true;

			if (!_stopped && Finished != null) Finished(slot, found);

			if (!_stopped && SearchFinished != null)
			{
				bool done = true;
				for (int i = 0; i < _threadFinished.Length; i++)
				{
					if (!_threadFinished[i])
					{
						done = false;
						break;
					}
				}
				if (done) SearchFinished();
			}
		}

		/// <summary>
		/// An empty or null name, a DNS failure or a reverse-lookup mismatch all end with
		/// Finished(slot, false).
		/// </summary>
		void Search(Object obj)
		{
			SlotInfo state = (SlotInfo) obj;
			int slot = state.slot;
			string hostname = state.hostname;

			IPHostEntry hostEntry = null;
			string hostIP = null;
			bool isHostPingable = false;

			if (hostname!=null && hostname.Length>0)
			{
				try
				{
					RaiseNameFound(slot, hostname);					
					hostEntry = Dns.GetHostByName(hostname);
					hostIP = hostEntry.AddressList[0].ToString();

					if (hostIP != null && _helper.bReverseLookup)
					{
						// do a reverse lookup to see if really found the correct system
						hostEntry = Dns.GetHostEntry(hostIP);
						string reverseLookupName = hostEntry.HostName;

						// strip the domain from the resolved name
						int idx = reverseLookupName.IndexOf('.');
						if (idx > 0)
							reverseLookupName = reverseLookupName.Substring(0, idx);

						// Compares only the part of the reverse-lookup name before the first dot,
						// ignoring case. Example: "Kiosk2.store.local" becomes "kiosk2", which
						// matches "KIOSK2".
						if (reverseLookupName.ToLower() != hostname.ToLower())
						{
							//we didn't get the right system! forget about it!
							MultiHeadSettingHelper.Logger.LogWarn("Resolved {0} -> {1} but {1} -> {2}. Ignoring {0}.",
								hostname, hostIP, reverseLookupName);
							hostIP = null;
						}
					}
				}
				catch (Exception e)
				{
					// ignore these errors, treat the system as not found
					e.ToString();
				}

				if (hostIP != null) // got a host ip
				{
					RaiseResolved(slot, hostIP);

					Velneto.PM.KioskPing.KioskPing pinger = new Velneto.PM.KioskPing.KioskPing();
					
					MultiHeadSettingHelper.Logger.LogDebug("Search: pinging {0} on thread {1}", hostIP, AppDomain.GetCurrentThreadId());
					
					PingResponse ping = pinger.PingHost(hostEntry.AddressList[0]);
					// A reply blocked by an administrator still counts as a reachable host.
					isHostPingable = (ping.PingResult == PingResponseType.SUCCESS ||
									ping.PingResult == PingResponseType.ADMINISTRATOR_BLOCKED);
				}
			}
			// Runs on every path, so each slot's flag is set and SearchFinished can fire.
			RaiseFinished(slot, isHostPingable);
		}

		/// <summary>
		/// Resolves the name, reverse-resolves the first address and logs the result with any
		/// aliases. It returns true only when the short reverse name matches the name, ignoring
		/// case; any exception returns false.
		/// </summary>
		public bool ReverseLookUpValid(string name)
		{
			try
			{
				IPHostEntry hostEntry = Dns.GetHostEntry(name);
				string hostIP,reverseLookupName;
			
				hostIP = reverseLookupName = hostEntry.AddressList[0].ToString();		
				// do a reverse lookup to see if really found the correct system
				hostEntry = Dns.GetHostEntry(hostIP);
				reverseLookupName = hostEntry.HostName;
			
				MultiHeadSettingHelper.Logger.LogInfo("name={0} ip={1} reverse lookup hostname={2}",name,hostIP,reverseLookupName);
				if (hostEntry.Aliases != null && 0 < hostEntry.Aliases.Length)
				{
					MultiHeadSettingHelper.Logger.LogInfo("aliases={0}",String.Join(",",hostEntry.Aliases));
				}
			
				// strip the domain from the resolved name
				int idx = reverseLookupName.IndexOf('.');
				if (idx > 0)
					reverseLookupName = reverseLookupName.Substring(0, idx);
			
				if (reverseLookupName.ToLower() == name.ToLower())
				{
					return true;
				}
			}
			catch (Exception )
			{
				// ignore these errors, treat the system as not found
			}
			return false;
		}
	}
}
