using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.RpCommonCode
{
    /// <summary>
    /// Keeps the kiosk's clock in step with the store's time server (SNTP, UDP port 123). Settings (TimeSync\Settings):
    /// Enabled, Server (host name or address), Port (123), MaxOffsetSeconds (a larger offset sets the clock), TimeoutMs.
    /// The time server is a setting; nothing is asked of an address written in the code.
    /// </summary>
    public class TimeSync
    {
        public const string SettingsKey = @"TimeSync\Settings";
        private const long NtpEpochTicks = 599266080000000000L; // 1900-01-01T00:00:00Z in .NET ticks

        private static readonly object _lock = new object();
        private static TimeSync _instance;
        private readonly LoggingHelper _log = new LoggingHelper("TimeSync");
        private Thread _thread;

        public static TimeSync Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_instance == null)
                        _instance = new TimeSync();
                    return _instance;
                }
            }
        }

        /// <summary>The offset of the time server's clock from this one, found by the last sync.</summary>
        public TimeSpan LastOffset { get; private set; }

        /// <summary>
        /// Starts a sync on a background thread. True when it started, or when time sync is disabled (there is
        /// nothing to do); false when it is enabled but no server is set.
        /// </summary>
        public bool SyncBackground()
        {
            if (!Cfg.GetBool(SettingsKey, "Enabled", false))
            {
                _log.LogInfo("Time sync is disabled.");
                return true;
            }
            string server = Cfg.GetString(SettingsKey, "Server", string.Empty);
            if (string.IsNullOrEmpty(server))
            {
                _log.LogErr("Time sync is enabled but no time server is set ({0}\\Server).", SettingsKey);
                return false;
            }
            lock (_lock)
            {
                if (_thread != null && _thread.IsAlive)
                    return true;
                _thread = new Thread(() => Sync(server));
                _thread.IsBackground = true;
                _thread.Name = "TimeSync";
                _thread.Start();
            }
            return true;
        }

        /// <summary>
        /// Asks the server for its time and sets the clock when it is off by more than MaxOffsetSeconds.
        /// </summary>
        public bool Sync(string server)
        {
            try
            {
                DateTime serverTime = QueryServer(server, Cfg.GetInt(SettingsKey, "Port", 123), Cfg.GetInt(SettingsKey, "TimeoutMs", 5000));
                LastOffset = serverTime - DateTime.UtcNow;
                _log.LogInfo("Time server {0}: offset {1}", server, LastOffset);
                if (Math.Abs(LastOffset.TotalSeconds) > Cfg.GetInt(SettingsKey, "MaxOffsetSeconds", 2))
                    return SetClock(serverTime);
                return true;
            }
            catch (Exception e)
            {
                _log.LogErr("Time sync with {0} failed: {1}", server, e.Message);
                return false;
            }
        }

        /// <summary>
        /// The server's UTC time from one SNTP (RFC 4330) exchange, corrected by half the round trip.
        /// </summary>
        public static DateTime QueryServer(string server, int port, int timeoutMs)
        {
            byte[] request = new byte[48];
            request[0] = 0x1B; // leap 0, version 3, mode 3 (client)
            using (UdpClient udp = new UdpClient())
            {
                udp.Client.ReceiveTimeout = timeoutMs;
                udp.Connect(server, port);
                DateTime sent = DateTime.UtcNow;
                udp.Send(request, request.Length);
                IPEndPoint remote = null;
                byte[] reply = udp.Receive(ref remote);
                DateTime received = DateTime.UtcNow;
                if (reply.Length < 48)
                    throw new InvalidOperationException("short SNTP reply");
                // transmit timestamp: seconds and fraction since 1900, big-endian, at byte 40
                ulong seconds = ((ulong)reply[40] << 24) | ((ulong)reply[41] << 16) | ((ulong)reply[42] << 8) | reply[43];
                ulong fraction = ((ulong)reply[44] << 24) | ((ulong)reply[45] << 16) | ((ulong)reply[46] << 8) | reply[47];
                if (seconds == 0)
                    throw new InvalidOperationException("the server sent no time");
                long ticks = (long)seconds * TimeSpan.TicksPerSecond + (long)((fraction * TimeSpan.TicksPerSecond) >> 32);
                DateTime transmit = new DateTime(NtpEpochTicks + ticks, DateTimeKind.Utc);
                return transmit + TimeSpan.FromTicks((received - sent).Ticks / 2);
            }
        }

        private bool SetClock(DateTime utc)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                _log.LogWarn("The clock is off by {0}; it is set only on Windows.", LastOffset);
                return false;
            }
            SystemTime st = new SystemTime();
            st.Year = (ushort)utc.Year;
            st.Month = (ushort)utc.Month;
            st.DayOfWeek = (ushort)utc.DayOfWeek;
            st.Day = (ushort)utc.Day;
            st.Hour = (ushort)utc.Hour;
            st.Minute = (ushort)utc.Minute;
            st.Second = (ushort)utc.Second;
            st.Millisecond = (ushort)utc.Millisecond;
            bool ok = SetSystemTime(ref st) != 0;
            if (!ok)
                _log.LogErr("SetSystemTime failed: {0}", Marshal.GetLastWin32Error());
            return ok;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct SystemTime
        {
            public ushort Year;
            public ushort Month;
            public ushort DayOfWeek;
            public ushort Day;
            public ushort Hour;
            public ushort Minute;
            public ushort Second;
            public ushort Millisecond;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern int SetSystemTime(ref SystemTime st);
    }
}
