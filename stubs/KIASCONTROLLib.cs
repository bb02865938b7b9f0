// Stand-in for the maker's KIAS control COM server: keeps its settings and connects to nothing.
namespace KIASCONTROLLib
{
    public class DLSConnectionSettings
    {
        public string GetIPAddress() { return default; }
        public string GetPassword() { return default; }
        public string GetPort() { return default; }
        public string GetUserName() { return default; }
    }
    public class EKCKiasControlClass : global::KIASCONTROLLib.IEKCKiasControl
    {
        public string AdminAccount { get; set; }
        public string AdminPassword { get; set; }
        public void Connect() { }
        public void Disconnect() { }
        public int PortNumber { get; set; }
        public string ServerName { get; set; }
    }
    public interface IEKCKiasControl
    {
        string AdminAccount { get; set; }
        string AdminPassword { get; set; }
        void Connect();
        void Disconnect();
        int PortNumber { get; set; }
        string ServerName { get; set; }
    }
}
