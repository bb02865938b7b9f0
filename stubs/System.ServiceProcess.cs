// Stand-in for System.ServiceProcess.ServiceController and its status (the Windows service control manager; Mono's ServiceController throws NotImplementedException): this machine's only service is MSSQLSERVER, the SQL Server stand-in (stubs/System.Data.SqlClient.cs), which runs inside each process that opens a database, so it is running and a stop or start changes only what this controller reports. Any other service is not found, as on Windows.
using System.ComponentModel;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        Running = 4
    }

    public class ServiceController
    {
        private static readonly string[] Services = { "MSSQLSERVER" };
        private ServiceControllerStatus _status = ServiceControllerStatus.Running;

        public ServiceController() { MachineName = "."; }
        public ServiceController(string name) : this() { ServiceName = name; }

        public string ServiceName { get; set; }
        public string MachineName { get; set; }

        public ServiceControllerStatus Status
        {
            get { Find(); return _status; }
        }

        public bool CanStop
        {
            get { return Status == ServiceControllerStatus.Running; }
        }

        public void Start(string[] args)
        {
            Start();
        }

        public void Start()
        {
            Find();
            if (_status == ServiceControllerStatus.Running)
                throw new InvalidOperationException("Cannot start service " + ServiceName + " on computer '" + MachineName + "'.", new Win32Exception(1056, "An instance of the service is already running"));
            _status = ServiceControllerStatus.Running;
        }

        public void Stop()
        {
            Find();
            if (_status == ServiceControllerStatus.Stopped)
                throw new InvalidOperationException("Cannot stop " + ServiceName + " service on computer '" + MachineName + "'.", new Win32Exception(1062, "The service has not been started"));
            _status = ServiceControllerStatus.Stopped;
        }

        /// <summary>The status is what this controller was told: nothing to read again.</summary>
        public void Refresh()
        {
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            if (Status != desiredStatus)
                throw new System.ServiceProcess.TimeoutException("Time out has expired and the operation has not been completed.");
        }

        private void Find()
        {
            if (Array.FindIndex(Services, s => string.Equals(s, ServiceName, StringComparison.OrdinalIgnoreCase)) < 0)
                throw new InvalidOperationException("Service " + ServiceName + " was not found on computer '" + MachineName + "'.", new Win32Exception(1060, "The specified service does not exist as an installed service"));
        }
    }
}
