/*
 * Wraps a UDP socket bound to a local port, used to send datagrams to one endpoint or to the
 * broadcast address and to receive them on a background thread. The constructor opens the socket
 * only for a positive port, with a five-second receive timeout. StartListening starts a thread
 * that loops on Receive and raises OnReceive for each datagram that arrives while the listener is
 * still running. StopListening only sets a flag, which the loop checks after each receive or
 * timeout. Dispose sets that flag, closes the socket and then joins the thread. With LogDatagrams
 * on, the peer address and a hex dump are logged for every datagram sent or received.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Runtime.InteropServices;
using System.Text;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.Network
{
    public class UdpInteractor
    {
        /// <summary>
        /// Subscribers are called on the listener thread with the sender's endpoint and the raw
        /// datagram bytes.
        /// </summary>
        public delegate void ReceiveHandler(IPEndPoint sender, byte[] data);

        public event ReceiveHandler OnReceive;

        /// <summary>
        /// Stays null when the constructor is given a port of zero or less, and Dispose sets it
        /// back to null after closing it.
        /// </summary>
        protected UdpInteractor.MyUdpClient udpClient;

        /// <summary>
        /// The four 16-bit fields are laid out in declaration order, so ToByteArray turns an
        /// instance into exactly 8 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct UDP_HEADER
        {
            // Size 8 bytes

            public UInt16 SourcePort;
            public UInt16 DestinationPort;
            public UInt16 Length;
            public UInt16 Checksum;
        };

        /// <summary>
        /// These are the socket error codes for a timed-out and an interrupted call; Listen treats
        /// both as routine and does not log them.
        /// </summary>
        private const int WSAETIMEDOUT = 10060;
        private const int WSAEINTR = 10004;

        private string _name = "unknown";
        private LoggingHelper _logger;
        private bool _logpackets = false;
        /// <summary>
        /// Written by StartListening and cleared by Dispose only after the thread has been joined.
        /// </summary>
        private Thread _listenerThread;
        /// <summary>
        /// StopListening and Dispose write this flag on the caller's thread, and the Listen loop
        /// reads it on the listener thread.
        /// </summary>
        private bool _exitListener;
        private bool _useASCII;
        /// <summary>
        /// Caps the hex dump: a 20000-byte datagram gives the header "20000 bytes\n" (12 chars)
        /// plus 4 chars per byte, so bytes stop being added after 3747 of them, when the text
        /// reaches 15000 chars.
        /// </summary>
        private int MaxEventLogEntrySize = 15000;

        public UdpInteractor(string name, int port)
        {
            Name = name;

            Logger.LogInfo("Creating UdpInteractor({0}, {1})", name, port);

            if (port > 0)
            {
                udpClient = new MyUdpClient(port);
                // The timeout makes a blocked Receive return with a SocketException every five
                // seconds, so the loop can see the stop flag even when no traffic arrives.
                udpClient.ReceiveTimeout = 5000;
            }
        }

        public void Dispose()
        {
            // The stop flag is set before the socket is closed, so the Receive that fails on close
            // ends the loop instead of starting another wait.
            StopListening();
            if (udpClient != null)
            {
                try
                {
                    udpClient.Close();
                }
                catch (SocketException ex)
                {
                    Logger.LogErr("Dispose udpClient.Close exception {0} code {1}",
                        ex.Message, ex.ErrorCode);
                }
                udpClient = null;
            }
            if (_listenerThread != null)
            {
                // Waits for Listen to return; the socket is already closed by this point, so a
                // pending Receive cannot keep the thread alive.
                _listenerThread.Join();
                _listenerThread = null;
            }
        }

        /// <summary>
        /// Set to true to log text representations of the datagrams in the
        /// Log.
        /// </summary>
        public bool LogDatagrams
        {
            get { return _logpackets; }
            set { _logpackets = value; }
        }

        public bool AllowBroadcast
        {
            set
            {
                udpClient.AllowBroadcast = value;
            }
        }

        [Obsolete("Unused AFAIK. Broadcast() will need to take care to make data length evenly divisible by two.")]
        public bool HeaderIncluded 
        {
            get 
            { 
                return udpClient.HeaderIncluded; 
            }
            set 
            { 
                udpClient.HeaderIncluded = value; 
            }
        }

        public bool UseASCII
        {
            get
            {
                return _useASCII;
            }
            set
            {
                _useASCII = value;
            }
        }

        public int ReceiveTimeout
        {
            get
            {
                return udpClient.ReceiveTimeout;
            }
            set
            {
                udpClient.ReceiveTimeout = value;
            }
        }

        public void StartListening()
        {
            _exitListener = false;
            _listenerThread = new Thread(Listen);
            _listenerThread.Start();
        }

        public void StopListening()
        {
            _exitListener = true;
        }

        /// <summary>
        /// Deliver a string to a target
        /// </summary>
        /// <param name="target">Target UDP recipient</param>
        /// <param name="data">String data to send</param>
        public void Send(IPEndPoint target, string data)
        {
            // With UseASCII set, the UTF-16 bytes are converted to ASCII and any non-ASCII
            // character becomes '?'. Otherwise the conversion is UTF-16 to UTF-16 and the bytes
            // are unchanged, so "AB" sends 2 bytes with ASCII and 4 bytes without.
            Encoding e = UseASCII ? Encoding.ASCII : Encoding.Unicode;
            Send(target, Encoding.Convert(Encoding.Unicode, e, Encoding.Unicode.GetBytes(data)));
        }

        /// <summary>
        /// Deliver data to a target
        /// </summary>
        /// <param name="target">Target UDP recipient</param>
        /// <param name="data">Data to send</param>
        public void Send(IPEndPoint target, byte[] data)
        {
            if (LogDatagrams)
            {
                LogTarget(target);
                LogHexDump(data);
            }
            // UdpClient.Send returns the number of bytes actually sent; a short count is only
            // logged, not thrown.
            int bytesSent = udpClient.Send(data, data.Length, target);
            if (data.Length != bytesSent)
                Logger.LogErr("Send sent {0} bytes expected to send {1}",
                    bytesSent, data.Length);
        }

        /// <summary>
        /// Deliver a string to a particular port
        /// </summary>
        /// <param name="port">Target UDP recipient port</param>
        /// <param name="data">String data to send</param>
        public void Broadcast(int port, string data)
        {
            Encoding e = UseASCII ? Encoding.ASCII : Encoding.Unicode;
            // This is little-endian UTF-16 without a byte-order mark, the same bytes that
            // Encoding.Unicode.GetBytes produces, so Broadcast and Send encode strings the same
            // way.
            Encoding unicode = new UnicodeEncoding(false, false);
            byte[] al = unicode.GetBytes(data);
            Broadcast(port, Encoding.Convert(unicode, e, al));
        }

        /// <summary>
        /// Deliver to a particular port
        /// </summary>
        /// <param name="port">Target UDP recipient port</param>
        /// <param name="data">Data to send</param>
        public void Broadcast(int port, byte[] data)
        {
            byte[] sendtLst = data;
            Send(new IPEndPoint(IPAddress.Broadcast, port), sendtLst);
        }

        protected LoggingHelper Logger
        {
            get
            {
                // The logger is created on first use under the current Name, so Name is assigned
                // first in the constructor.
                if (_logger == null)
                    _logger = new LoggingHelper(Name);
                return _logger;
            }
        }

        protected string Name
        {
            set
            {
                _name = value;
            }
            get
            {
                return _name;
            }
        }

        protected void LogHexDump(byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0} bytes\n", data.Length);
            for (int i = 0; i < data.Length && sb.Length < MaxEventLogEntrySize; ++i)
            {
                // Each byte is printed as "x" plus two uppercase hex digits and a space; for
                // example, byte 10 becomes "x0A ".
                char c = (char)data[i];
                sb.AppendFormat("x{0:X2} ", (int)c);
            }
            Logger.LogInfo(sb.ToString());
        }

        protected void LogSender(IPEndPoint sender)
        {
            Logger.LogInfo("Received UDP datagram from {0}", sender.Address.ToString());
        }

        protected void LogTarget(IPEndPoint target)
        {
            Logger.LogInfo("Sending UDP datagram to {0}", target.Address.ToString());
        }


        /// <summary>
        /// Exposes options of the underlying Client socket as plain properties.
        /// </summary>
        public class MyUdpClient : System.Net.Sockets.UdpClient
        {
            private bool _headerIncluded = false;

            public MyUdpClient(int port)
                : base(port)
            {
            }

            public int ReceiveTimeout
            {
                get
                {
                    // The socket's receive timeout is read in milliseconds, where 0 means Receive
                    // waits indefinitely.
                    return (int)Client.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout);
                }
                set
                {
                    Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, value);
                }
            }

            public bool AllowBroadcast
            {
                set
                {
                        this.EnableBroadcast = value;
                }
            }

            [Obsolete("Unused AFAIK. If it causes trouble, remove it.")]
            public bool HeaderIncluded
            {
                set
                {
                    Client.SetSocketOption(
                        SocketOptionLevel.IP,
                        SocketOptionName.AcceptConnection,
                        value ? 1 : 0);
                    _headerIncluded = value;
                }
                get
                {
                    return _headerIncluded;
                }
            }
        }

        /// <summary>
        /// Translate object to byte[] - ToByteArray(objUDP_HEADER)
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public byte[] ToByteArray(object obj)
        {
            // Marshals the structure into a temporary unmanaged buffer of its native size, copies
            // that buffer into the array and frees it; for UDP_HEADER the result is 8 bytes.
            int len = Marshal.SizeOf(obj);
            byte[] byteArray = new byte[len];
            IntPtr i = Marshal.AllocHGlobal(len);
            Marshal.StructureToPtr(obj, i, true);
            Marshal.Copy(i, byteArray, 0, len);
            Marshal.FreeHGlobal(i);
            return byteArray;
        }

        private void Listen()
        {
            // The thread is named after the interactor so that several listeners can be told apart
            // while debugging.
            Thread.CurrentThread.Name = "UdpInteractor_" + Name;

            // Receive overwrites this endpoint with each datagram's source address, and that
            // endpoint is then passed on to OnReceive.
            IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
            try
            {
                while (!_exitListener)
                {
                    try
                    {
                        byte[] data = udpClient.Receive(ref sender);

                        // Make sure we weren't asked to stop while waiting
                        if (!_exitListener)
                        {
                            if (_logpackets)
                            {
                                LogSender(sender);
                                LogHexDump(data);
                            }

                            if (null != OnReceive)
                            {
                                // Handlers run synchronously, so a slow handler delays the next
                                // Receive. An exception thrown by a handler is caught and logged
                                // below, and the loop goes on.
                                OnReceive(sender, data);
                            }
                        }
                    }
                    catch (SocketException se)
                    {
                        // Any socket error other than a timeout or an interruption is logged, and
                        // the loop keeps running.
                        int error = se.ErrorCode;
                        if (error != WSAETIMEDOUT
                            && error != WSAEINTR)
                        {
                            // Unexpected exception
                            Logger.LogErr("SocketException {0}", se.ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogErr("Exception {0}", ex.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Anything that reaches this catch ends the listener thread after a single log
                // entry.
                Logger.LogErr("Exception on Receive: {0}", ex.Message);
            }
        }
    }
}
