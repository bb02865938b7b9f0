/*
 * Abstract base for configuration tasks whose settings live in Cfg under the section named by
 * CfgKey. Subclasses implement DoTask, and DoTaskAsync runs it on a background task. Result is set
 * to Success before DoTask, and DoTask may change it, so subclasses only need to record failures.
 * Cancellation raises IsCanceled for DoTask to poll. LastUpdate and IsTimeForUpdate let callers
 * decide whether a run is due. Log and CfgKey must be set before any member that uses them.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.CloudConfiguration.Tasks
{
    public abstract class TaskBase : IConfigurationTask
    {
        #region Constants
        protected const string _CFG_VALUE_MINIMUM_UPDATE_INTERVAL = "minimum_update_interval_seconds";
        protected const string _CFG_VALUE_LAST_UPDATE = "last_update_utc";
        #endregion

        #region Abstract members
        protected abstract void DoTask();
        #endregion

        #region Constructor
        public TaskBase()
        {
            this.Result = TaskResult.None;
        }
        #endregion

        #region Protected properties
        protected bool IsEnabled
        {
            get
            {
                // A missing flag is treated as a configuration error rather than as disabled.
                if (!Cfg.ValueExists(CfgKey, "enabled"))
                {
                    throw new InvalidOperationException(
                        "The value 'enabled' does not exist under the key '"
                        + this.CfgKey
                        + "'."
                    );
                }
                return Cfg.GetBool(CfgKey, "enabled");
            }
        }

        protected bool IsCanceled
        {
            get;
            set;
        }
        #endregion

        #region Public properties

        public ILoggingHelper Log
        {
            protected get;
            set;
        }
        public string CfgKey
        {
            get;
            set;
        }

        public DateTime LastUpdate
        {
            get
            {
                if (!Cfg.ValueExists(CfgKey, _CFG_VALUE_LAST_UPDATE))
                {
                    // With no recorded update, any configured interval counts as elapsed.
                    return DateTime.MinValue;
                }
                return DateTime.Parse(Cfg.GetString(CfgKey, _CFG_VALUE_LAST_UPDATE)).ToUniversalTime();
            }
            set
            {
                // The "R" format keeps whole seconds only and parses back with DateTime.Parse.
                Cfg.SetString(CfgKey, _CFG_VALUE_LAST_UPDATE, value.ToUniversalTime().ToString("R"));
            }
        }

        public virtual bool IsTimeForUpdate
        {
            get
            {
                if (!Cfg.ValueExists(CfgKey, _CFG_VALUE_MINIMUM_UPDATE_INTERVAL))
                {
                    return true;
                }
                // Example: a last update at 10:00:00 UTC with an interval of 300 is due from
                // 10:05:00 UTC onward.
                return (this.LastUpdate.AddSeconds(Cfg.GetInt(this.CfgKey, _CFG_VALUE_MINIMUM_UPDATE_INTERVAL)) <= DateTime.Now.ToUniversalTime());
            }
        }

        public TaskResult Result
        {
            get;
            protected set;
        }

        #endregion

        #region IConfigurationTask implementation
        public Task DoTaskAsync(CancellationToken token)
        {
            // Passing the token to StartNew means the delegate never runs if the token is already
            // canceled before the task starts.
            return Task.Factory.StartNew(
                () =>
                {
                    // The callback can run on another thread while DoTask is running, so DoTask
                    // sees cancellation only by checking IsCanceled.
                    var registration = token.Register(
                        () =>
                        {
                            IsCanceled = true;
                            Result = TaskResult.Canceled;
                            Log.LogDebug("TaskBase.DoTaskAsync - token canceled.");
                        }
                    );
                    try
                    {
                        Log.LogDebug(
                            "TaskBase.DoTaskAsync - task start: '{0}'.",
                            Cfg.GetString(CfgKey, "type", "?")
                        );
                        Result = TaskResult.Success;
                        this.DoTask();
                        Log.LogDebug(
                            "TaskBase.DoTaskAsync - task done: '{0}', result: {1}.",
                            Cfg.GetString(CfgKey, "type", "?"),
                            this.Result
                        );
                    }
                    catch (Exception e)
                    {
                        // The exception is not rethrown, so the returned task completes normally
                        // and callers learn of the failure only through Result.
                        Result = TaskResult.UnhandledException;
                        Log.LogDebug("Exception! " + e.ToString());
                    }
                    finally
                    {
                        // Removing the registration stops a later cancellation from changing
                        // Result after the run has finished.
                        registration.Dispose();
                    }
                },
                token
            );
        }
        #endregion
    }
}
