/*
 * Holds one host's slot, hostname, group and status, plus three flags; IsKpk is set once in the
 * constructor from the slot and has no setter.
 */
namespace Velneto.PM.Views.InstallBorders
{
    public class HostInfo
    {
        int slot;
        string hostname;
        string group;
        string status;
        /// <summary>
        /// All three flags start true and stay so until a caller sets them false.
        /// </summary>
        bool pingResult = true;
        bool isKpk = true;
        bool availResult = true;

		public HostInfo(int s, string h, string g)
        {
            slot = s;
            hostname = h;
            group = g;

            // Only slot 14 gives false; for example HostInfo(14, h, g) yields IsKpk false, and any
            // other slot gives true.
            if (slot==14)
                isKpk = false;
            else
				isKpk = true;
        }

        public int Slot
        {
            // Changing Slot later does not recompute IsKpk.
            set { slot = value; }
            get { return slot; }
        }

        public bool IsKpk
        {
            get { return isKpk; }
        }

        public string Hostname
        {
            set { hostname = value; }
            get { return hostname; }
        }

        public string Group
        {
            set { group = value; }
            get { return group; }
        }

        public bool PingResult
        {
            set { pingResult = value; }
            get { return pingResult; }
        }

        public bool AvailResult
        {
            set { availResult = value; }
            get { return availResult; }
        }

        public string Status
        {
            set { status = value; }
            get { return status; }
        }
    }
}
