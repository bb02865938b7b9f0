/*
 * Receives UDP broadcast datagrams on a port read from the SlotBrokerSettings configuration and
 * decodes each one into text. Each message is wrapped as a Slot_Broadcast_In work item and placed
 * on the WorkQueue passed to Start. Start must run before anything is received. Stop disposes the
 * UDP interactor and drops the queue so Start can be called again.
 */
using System;
using System.Text;
using System.Net;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Network;
using Velneto.RetailPlatform.SlotBroker.Threading;
using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.SlotBroker
{
    public class SlotBrokerListener
    {
        private LoggingHelper _logger;
        private UdpInteractor _udp;
        private WorkQueue _queue;

        public SlotBrokerListener()
        {
            _logger = new LoggingHelper();
        }

        public bool Start(WorkQueue queue)
        {
            // A non-null _udp marks the listener as running, so a second Start is refused before
            // the queue argument is even checked.
            if (_udp != null)
            {
                // already started
                _logger.LogInfo("Slot broker UDP listener has already been created");
                return false;
            }

            if (queue == null)
            {
                _logger.LogErr("Invalid argument...queue = null");
                return false;
            }

            // remember the queue
            _queue = queue;

            // If reading the configuration or creating and starting the interactor throws, the
            // exception is logged and Start returns false, though _queue has already been assigned
            // by then.
            try
            {
                // read config for port and logging
                int receivePort = Cfg.GetInt("\\SlotBrokerSettings", "BroadcastReceivePort");
                bool logDatagrams = Cfg.GetBool("\\SlotBrokerSettings", "LogDatagrams");

                _udp = new UdpInteractor("SlotBrokerListener", receivePort);
                _udp.LogDatagrams = logDatagrams;
                _udp.AllowBroadcast = true;
                // Every datagram the interactor receives is routed to _sbListener_OnReceive.
                _udp.OnReceive += new UdpInteractor.ReceiveHandler(_sbListener_OnReceive);

                _udp.StartListening();

                return true;
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception {0}", ex.ToString());
                return false;
            }   
        }

        public void Stop()
        {
            if (_udp != null)
            {
                // stop the UDP listener
                _udp.StopListening();
                _udp.Dispose();
                _udp = null;
            }

            // The queue is released even if the listener was never started.
            _queue = null;
        }

        /// <summary>
        /// Called for each incoming datagram. It decodes the bytes, logs the text, and enqueues it
        /// so a worker thread reading the same WorkQueue can process it.
        /// </summary>
        void _sbListener_OnReceive(IPEndPoint sender, byte[] data)
        {
            string result = ByteArrayToString(data);

            // log all datagrams
            _logger.LogInfo("Received UDP message {0}", result);

            SlotBrokerWork work = new SlotBrokerWork();
            work.WorkType = SlotBrokerWorkType.Slot_Broadcast_In;
            work.WorkData = result;
            _queue.AddItem(work);
        }

        /// <summary>
        /// Reads each pair of bytes as one UTF-16 char in machine byte order, so on a little-endian
        /// host the bytes 41 00 42 00 give "AB". A trailing odd byte is skipped because the loop
        /// needs i + 1 &lt; length, and an empty array yields "".
        /// </summary>
        private string ByteArrayToString(byte[] data) 
        {
            string result = "";

            // data is in unicode
            for (int i = 0; i + 1 < data.Length; i+=2)
            {
                result += BitConverter.ToChar(data, i);
            }

            return result;
        }

        /// <summary>
        /// Formats each byte as two lowercase hex digits separated by single spaces, so {0x0A,
        /// 0xFF} gives "0a ff" and an empty array gives "".
        /// </summary>
        private string BytesToString(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in bytes)
            {
                if (sb.Length > 0)
                    sb.Append(" ");
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
