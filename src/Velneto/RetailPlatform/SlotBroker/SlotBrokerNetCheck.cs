/*
 * Polls network state and, on each change from disconnected to connected, clears the shared work
 * queue and adds an empty broadcast work item. Init reads the poll and reconnect intervals from
 * config, Process runs one check and then sleeps, and Shutdown only skips the sleep at the end.
 */
using System;
using System.Threading;
using Velneto.RetailPlatform.SlotBroker.Events;
using Velneto.RetailPlatform.SlotBroker.Threading;

namespace Velneto.RetailPlatform.SlotBroker
{
	public class SlotBrokerNetCheck : IGeneralWorker
	{
		private int _netCheckMsec = 1000;
		private int _netReconnectMsec = 60*1000;

		private bool _shuttingDown;
		private bool _connected;
		private WorkQueue _queue;

		public SlotBrokerNetCheck(WorkQueue queue)
		{
			_queue = queue;
		}

		public bool Init(SlotBrokerEvents events)
		{
			try
			{
				_netCheckMsec = Velneto.RetailPlatform.Config.Cfg.GetInt("\\SlotBrokerSettings", "NetCheckFreqMsec", 1000);
				_netReconnectMsec = Config.Cfg.GetInt("\\SlotBrokerSettings", "NetReconnectFreqMsec", 60*1000);
			}
			catch (Exception ex)
			{
				string msg = ex.Message;
				// Any config read failure makes Init return false.
				return false;
			}

			return true;
		}

		public void Shutdown()
		{
			_shuttingDown = true;
		}

		public bool Process()
		{
			try
			{
				bool currConnected = (Velneto.RetailPlatform.Network.IPHelper.GetConnected()) && ("" != Velneto.RetailPlatform.Network.IPHelper.GetIP());

				if (currConnected)
				{
					if (_connected == false)
					{
						_connected = true;
						// Pending items are discarded before the broadcast is added.
						_queue.Clear();

						SlotBrokerWork w = new SlotBrokerWork();
						w.WorkType = SlotBrokerWorkType.Slot_Broadcast_Out;
						w.WorkData = "";
						_queue.AddItem(w);
					}
				}
				else
				{
					_connected = false;
					// While offline, each call blocks for the reconnect interval (60000 ms by
					// default).
					Thread.Sleep(_netReconnectMsec);
				}
			}
			catch (Exception e)
			{
				string msg = e.Message;
				// An exception counts as disconnected, so the next successful check sends the
				// broadcast again.
				_connected = false;
			}

			if (false == _shuttingDown)
				Thread.Sleep(_netCheckMsec);

			return true;
		}
	}
}
