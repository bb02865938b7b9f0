using System;

namespace Velneto.DPS.Main.FormStartupServices
{
    /// <summary>
    /// What the DPS start-up services view (FormStartupServicesXL) asks of its controller: run the start-up modules,
    /// report each service (the EventArgs of ServicesListChanged is an IServiceInfo) and the end of the launch.
    /// </summary>
    public interface IController
    {
        event EventHandler ServicesListChanged;
        event EventHandler ServicesLaunchDone;
        void BeginStartup();
        void ExitToOS();
    }

    /// <summary>A start-up service as the view lists it (its text is ToString()).</summary>
    public interface IServiceInfo
    {
        string ServiceName { get; }
        int PercentDone { get; }
        bool LaunchSuccessful { get; }
    }
}
