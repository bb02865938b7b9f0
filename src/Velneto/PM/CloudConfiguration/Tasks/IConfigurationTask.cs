using System;
using System.Threading;
using System.Threading.Tasks;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.CloudConfiguration.Tasks
{
  /// <summary>
  /// Task that can be scheduled and stopped for performing tasks such as downloading device and application configurations.
  /// </summary>
  public interface IConfigurationTask
  {
    /// <summary>
    /// TraceLog object for logging task start, stop and error information
    /// </summary>
    ILoggingHelper Log { set; }

    /// <summary>
    /// Configuration Engine Configuration data for persisting LastUpdate
    /// </summary>
    string CfgKey { get; set; }

    /// <summary>
    /// Most recent date the update was performed.
    /// </summary>
    DateTime LastUpdate { get; set; }

    /// <summary>
    /// Check to see if it is time to perform the update based on the LastUpdate and interval settings.
    /// </summary>
    bool IsTimeForUpdate { get; }

    /// <summary>
    /// Access to the TaskResult.
    /// </summary>
    TaskResult Result { get; }

    /// <summary>
    /// Starts the task and returns.
    /// </summary>
    /// <param name="token">CancellationToken.</param>
    Task DoTaskAsync(CancellationToken token);
  }

  /// <summary>
  /// Status codes for <see cref="IConfigurationTask"/> objects.
  /// </summary>
  public enum TaskResult { Success = 0, Canceled, Disabled = 2, Error = -2, None = -1, UnhandledException = -3, TimedOut = -4, NoNetwork = -5, DownloadFailed = -6 }
}
