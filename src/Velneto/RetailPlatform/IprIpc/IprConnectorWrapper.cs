/*
 * Registers internet connectors under device keys and runs single operations against them on
 * background task queues, reporting each outcome to a caller-supplied callback. Connectors live in
 * a dictionary guarded by a one-slot semaphore. BeginGetConnector builds one by reflection and
 * stores it, and every other Begin method fetches one with GetConnector before using it. Each
 * Begin method wraps its work in an IprTask: the work handler runs inside DefaultDoTaskHandler,
 * which turns any exception into a return value, then stores a Response on the task. The end
 * handler passes that Response to the callback. A device key must first be registered through
 * BeginGetConnector, or every later operation on it reports success false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Velneto.RetailPlatform.InternetConnector;
using Velneto.RetailPlatform.IPRConnector;
using Velneto.RetailPlatform.IprIpc;
using Velneto.RetailPlatform.Logging;
using LogHelper = Velneto.RetailPlatform.Logging.LoggingHelper;

namespace Velneto.RetailPlatform.IprIpc
{
    /// <summary>
    /// Every public Begin method is fire-and-forget. It enqueues a task and returns at once, and
    /// its result reaches the caller only through the callback, on whatever thread ends the task.
    /// Exceptions never escape to the caller of a Begin method; they are logged and either reported
    /// in the Response or, if enqueuing itself failed, dropped after logging.
    /// </summary>
    public class IprConnectorWrapper
    {
        #region variables

        /// <summary>
        /// Shared by all instances in the process and increased once per construction. It is only
        /// read for log text, so the second wrapper built in a process logs "instance 2" both at
        /// construction and in any later missing-connector warning.
        /// </summary>
        private static int _instanceCount = 0;

        /// <summary>
        /// Backing field for the Log property, which fills it on first use.
        /// </summary>
        private ILoggingHelper _log;

        /// <summary>
        /// Holds the two queues the constructor creates and starts, one for each task duration.
        /// </summary>
        private List<TaskQueue> _queues = new List<TaskQueue>();
        /// <summary>
        /// Maps a device key to its connector, using the default ordinal, case-sensitive string
        /// comparison, so "abc" and "ABC" are separate entries. It is only read or written while
        /// _connectorSync is held.
        /// </summary>
        private Dictionary<string, IInternetConnector> _connectors = new Dictionary<string, IInternetConnector>();
        /// <summary>
        /// An initial and maximum count of one makes this a mutual-exclusion lock. SemaphoreSlim is
        /// not reentrant. GetConnector, SetConnector and ConnectorExists each take and release it
        /// without calling one another, so a waiting thread never blocks on a lock it already
        /// holds.
        /// </summary>
        private SemaphoreSlim _connectorSync = new SemaphoreSlim(1, 1);

        #endregion

        #region constructors

        public IprConnectorWrapper()
        {
            // The count is raised before logging so that the first instance reports 1 rather than
            // 0.
            _instanceCount++;
            // Logs the instance number and process id, the same pair GetConnector prints on a
            // lookup miss. This lets a missing-connector warning be tied to the wrapper instance
            // that produced it.
            Log.LogWarn("IprConnectorWrapper.ctor - constructing instance {0} in process {1}.", _instanceCount,
                        System.Diagnostics.Process.GetCurrentProcess().Id);
            // Each queue is started before it is stored, so both are running by the time the
            // constructor returns.
            var queue = new TaskQueue(Task.TaskDuration.Short);
            queue.Start();
            _queues.Add(queue);

            // The local variable is reused for the second, long-duration queue. The first queue
            // stays reachable through _queues.
            queue = new TaskQueue(Task.TaskDuration.Long);
            queue.Start();
            _queues.Add(queue);
        }

        #endregion

        #region properties

        /// <summary>
        /// Created on first access with a fixed category name, then reused for every later log call
        /// on this instance.
        /// </summary>
        private ILoggingHelper Log
        {
            get { return _log ?? (_log = new LogHelper("IprIpc.IprConnectorWrapper")); }
        }

        #endregion

        #region private functions

        /// <summary>
        /// Writes the caller's message on its own line, followed by ex.ToString(). That string
        /// carries the exception type, message, stack trace and any inner exceptions, so one error
        /// entry holds the whole failure.
        /// </summary>
        private void LogException(string message, Exception ex)
        {
            var sb = new StringBuilder();
            sb.AppendLine(message);
            sb.Append(ex.ToString());

            Log.LogErr(sb.ToString());
        }

        /// <summary>
        /// Returns the connector stored for iprDevice, or null in three cases: the key is null, no
        /// connector is registered under it, or the lookup throws. Every Begin method except
        /// BeginGetConnector calls this inside its work handler and treats null as "report success
        /// false".
        /// </summary>
        private IInternetConnector GetConnector(string iprDevice)
        {
            // A null key is rejected before the lock is taken, because Dictionary.ContainsKey
            // throws ArgumentNullException for null. The early return also avoids touching the
            // semaphore.
            if (iprDevice == null)
            {
                Log.LogErr("GetConnector - iprDevice value of NULL is not allowed.");
                return null;
            }

            // Blocks the calling task thread until no other Get, Set or Exists call holds the
            // lock.
            _connectorSync.Wait();

            IInternetConnector connector = null;

            // The release sits in the finally block below, so the lock is freed even if the lookup
            // or the warning text throws.
            try
            {
                // Both the ContainsKey test and the indexer read happen under the same lock, so
                // the key cannot be removed or replaced between them.
                if (_connectors.ContainsKey(iprDevice))
                    connector = _connectors[iprDevice];
                else
                {
                    // On a miss, one multi-line warning is built. It gives the requested key, the
                    // wrapper instance number and process id, and every key that is registered.
                    var sb = new StringBuilder();
                    sb.AppendLine(string.Format("GetConnector - connector does not exist. iprDevice = '{0}'.",
                                                iprDevice ?? "NULL"));
                    sb.AppendLine(string.Format("instance = {0}, process = {1}", _instanceCount,
                                                System.Diagnostics.Process.GetCurrentProcess().Id));
                    sb.Append("Existing connectors: [");
                    // With keys "a" and "b" registered, this appends "a, b", giving "Existing
                    // connectors: [a, b]". With none registered, the brackets stay empty:
                    // "Existing connectors: []".
                    sb.Append(0 < _connectors.Keys.Count ? string.Join(", ", _connectors.Keys.ToArray()) : string.Empty);
                    sb.Append("]");

                    // A miss is only a warning here. The caller sees the null return and reports
                    // success false, with a null error message, in its Response.
                    Log.LogWarn(sb.ToString());
                }
            }
            catch (Exception ex)
            {
                // Any failure in the lookup is logged and leaves connector null, so callers handle
                // it the same way as a miss.
                LogException("GetConnector - failed getting connector. iprDevice = '" + (iprDevice ?? "NULL") + "'.", ex);
            }
            finally
            {
                // Without this release, a single failed lookup would leave the semaphore at zero
                // and block every later GetConnector, SetConnector and ConnectorExists call
                // forever.
                _connectorSync.Release();
            }

            // Non-null only when the key was found and read without an exception.
            return connector;
        }

        /// <summary>
        /// Stores connector under iprDevice. Only BeginGetConnector calls this, after constructing
        /// a new connector.
        /// </summary>
        private void SetConnector(string iprDevice, IInternetConnector connector)
        {
            // Both arguments are checked before the lock is taken. A null key would make the
            // indexer throw, and a null connector would later look like a miss in GetConnector.
            if (iprDevice == null)
            {
                Log.LogErr("SetConnector - iprDevice value of NULL is not allowed.");
                return;
            }
            else if (connector == null)
            {
                Log.LogErr("SetConnector - connector value of NULL is not allowed.");
                return;
            }

            // Held for the whole write so that concurrent GetConnector and ConnectorExists calls
            // never see the dictionary mid-update.
            _connectorSync.Wait();

            try
            {
                // The indexer adds a new entry or replaces an existing one under the same key.
                // Nothing here disposes of or otherwise releases a connector that gets replaced.
                _connectors[iprDevice] = connector;
                // Logged at warning level, like the missing-connector message, so registration and
                // lookup misses appear together in the same log output.
                Log.LogWarn("SetConnector - connector '{0}' is available.", iprDevice);
            }
            catch (Exception ex)
            {
                // The connector != null test can only be true at this point, because null
                // connectors returned earlier. So CfgBaseKey is read from the connector being
                // stored.
                LogException("SetConnector - failed setting connector. iprDevice = '" + (iprDevice ?? "NULL") +
                             "', connector = " + (connector != null ? connector.CfgBaseKey : "NULL") + ".", ex);
            }
            finally
            {
                // Freed in finally for the same reason as in GetConnector: a stuck semaphore would
                // block all connector access.
                _connectorSync.Release();
            }
        }

        /// <summary>
        /// Reports whether a connector is registered under iprDevice without reading it.
        /// BeginGetConnector uses it to skip construction when the key is already present.
        /// </summary>
        private bool ConnectorExists(string iprDevice)
        {
            // A null key yields false rather than an exception. BeginGetConnector then goes on to
            // try creating a connector, and SetConnector rejects the null key.
            if (iprDevice == null)
            {
                Log.LogErr("ConnectorExists - iprDevice value of NULL is not allowed.");
                return false;
            }

            _connectorSync.Wait();

            bool exists = false;

            try
            {
                // The membership test is taken under the lock. However, the result can go stale as
                // soon as the lock is released below.
                exists = _connectors.ContainsKey(iprDevice);
            }
            catch (Exception ex)
            {
                LogException("ConnectorExists - failed testing for connector. iprDevice = '" + (iprDevice ?? "NULL") + "'.", ex);
            }
            finally
            {
                _connectorSync.Release();
            }

            // False on a null key, on a missing key, or when the test threw.
            return exists;
        }

        /// <summary>
        /// Builds an IprTask&lt;T&gt; around the two handlers and enqueues it. T must match the
        /// type each handler casts the task to, or the cast throws InvalidCastException when the
        /// handler runs. For example, BeginGetCurrentUserID passes IResponse&lt;string&gt; here and
        /// casts to IprTask&lt;IResponse&lt;string&gt;&gt; in both handlers.
        /// </summary>
        private void CreateAndStartTask<T>(Task.TaskHandler doTaskHandler, Task.TaskHandler endTaskHandler)
        {
            IprTask<T> task = null;

            try
            {
                // Every task created through this method is marked Long, whatever operation it
                // performs.
                task = new IprTask<T> { Duration = Task.TaskDuration.Long, DoTaskHandler = doTaskHandler };
                // The end handler is attached before the task is enqueued, so it is already in
                // place if the queue runs and ends the task straight away.
                task.TaskEnded += endTaskHandler;
                // A static call: the task is handed to TaskQueue itself, not to a queue instance
                // from _queues.
                TaskQueue.AddTask(task);
            }
            catch (Exception ex)
            {
                // A failure while building or enqueuing is only logged. No task runs, so the
                // caller's callback is never invoked for this request.
                var sb = new StringBuilder();
                sb.AppendLine("CreateAndStartTask - caught an exception.");
                sb.Append(ex.ToString());
                Log.LogErr(sb.ToString());
            }
        }

        /// <summary>
        /// Runs work and returns the exception it threw, or null if it completed. Each exception is
        /// logged here once; the caller then turns the returned value into the Response's success
        /// flag and error text.
        /// </summary>
        private Exception DefaultDoTaskHandler(Action work)
        {
            Exception ex = null;

            try
            {
                work();
            }
            catch (Exception e)
            {
                // The exception is kept rather than rethrown, so the work handler always goes on
                // to store a Response on the task.
                ex = e;
                LogException("DefaultDoTaskHandler", e);
            }

            return ex;
        }

        /// <summary>
        /// Overload for callers that pass a plain Task. BeginClearState, BeginRemoveStateDatas,
        /// BeginPreAuthentication and BeginPostAuthentication reach it because their lambda
        /// argument is typed Task, and the generic overload cannot infer T from that.
        /// </summary>
        private void DefaultEndTaskHandler(Task task, Action<IResponse> callback)
        {
            try
            {
                // A null callback is allowed and simply drops the result.
                if (callback == null) return;
                // Assumes the task is an IprTask<IResponse>. Any other task type throws
                // InvalidCastException, which is logged below.
                callback(((IprTask<IResponse>)task).Response);
            }
            catch (Exception ex)
            {
                // Exceptions thrown by the caller's callback are logged and swallowed, so they
                // never reach the task queue.
                LogException("DefaultEndTaskHandler", ex);
            }
        }

        /// <summary>
        /// Typed overload used by most Begin methods. The caller casts the task itself, and this
        /// method passes task.Response to a non-null callback.
        /// </summary>
        private void DefaultEndTaskHandler<T>(IprTask<T> task, Action<T> callback)
        {
            try
            {
                if (callback == null) return;
                callback(task.Response);
            }
            catch (Exception ex)
            {
                // As in the other overload, a throwing callback is logged and does not propagate.
                LogException("DefaultEndTaskHandler", ex);
            }
        }

        #endregion

        #region wrapper tasks

        /// <summary>
        /// Registers a connector for iprDevice unless one already exists. typeString is resolved
        /// with Type.GetType, and constructorArgs supplies the constructor arguments as [typeName,
        /// value] pairs. If a connector is already present, the work does nothing and the callback
        /// still gets success true.
        /// </summary>
        public void BeginGetConnector(string iprDevice, string typeString, List<string[]> constructorArgs,
                                      Action<IResponse> callback)
        {
            try
            {
                CreateAndStartTask<IResponse>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             // The success flag depends only on whether the work threw. Errors in
                             // type resolution or construction produce false, with the exception
                             // text as the message.
                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                                 {
                                     // Skipping construction for a registered key leaves the
                                     // existing connector and its state untouched, so repeated
                                     // calls for the same device are harmless.
                                     if (!ConnectorExists(iprDevice))
                                     {
                                         Type connectorType = null;
                                         try
                                         {
                                             // Type.GetType returns null for a name it cannot
                                             // resolve, and throws for a malformed name. A null
                                             // result is not caught here; it fails later, when
                                             // Activator.CreateInstance rejects a null type.
                                             connectorType = Type.GetType(typeString);
                                         }
                                         catch
                                         {
                                             Log.LogErr("BeginGetConnector - there was a problem getting a type instance for the {0} connector from the string '{1}'.",
                                                 iprDevice, typeString ?? "NULL");
                                             // Rethrown after logging, so DefaultDoTaskHandler
                                             // records the failure and the Response reports it.
                                             throw;
                                         }

                                         // Constructor arguments are collected in list order,
                                         // which must match the order of the connector's
                                         // constructor parameters.
                                         var constructorArgList = new List<object>();
                                         if (constructorArgs != null)
                                         {
                                             // Each entry needs at least two elements: the type
                                             // name at index 0 and the value at index 1. A shorter
                                             // array throws IndexOutOfRangeException and aborts
                                             // the whole registration.
                                             foreach (string[] pairs in constructorArgs)
                                             {
                                                 // Resolved by name in the same way as the connector
                                                 // type. An unresolvable name gives null, which fails
                                                 // the string test below and falls through to the
                                                 // unsupported-type error.
                                                 var type = Type.GetType(pairs[0]);
                                                 var value = pairs[1];

                                                 // Only System.String values are supported. The char
                                                 // array is passed as the single constructor
                                                 // argument, so the String(char[]) constructor
                                                 // rebuilds the same text. For example,
                                                 // {"System.String", "abc"} adds "abc". Any other
                                                 // type aborts construction with
                                                 // NotImplementedException.
                                                 if (type == typeof(string))
                                                     constructorArgList.Add(Activator.CreateInstance(type, value.ToCharArray()));
                                                 else
                                                     throw new NotImplementedException(String.Format(
                                                         "The type {0} is not supported. Please update this code.",
                                                         type));
                                             }
                                         }

                                         // No arguments gives null instead of an empty array,
                                         // which makes Activator pick the parameterless
                                         // constructor.
                                         object[] constructorArgArray = constructorArgList.Count < 1
                                                                            ? null
                                                                            : constructorArgList.ToArray();

                                         IInternetConnector connector = null;
                                         try
                                         {
                                             // Finds a public constructor matching the argument
                                             // types. No match, a null type, or a type that does
                                             // not implement IInternetConnector throws, and the
                                             // catch below handles each case.
                                             connector = (IInternetConnector)Activator.CreateInstance(connectorType,
                                                                                                      constructorArgArray);
                                         }
                                         catch
                                         {
                                             Log.LogErr("BeginGetConnector - there was a problem creating a {0} IInternetConnector instance from the type string '{1}'.",
                                                 iprDevice, typeString ?? "NULL");
                                             // Rethrown after logging so the Response carries the
                                             // exception text.
                                             throw;
                                         }

                                         // Reached only after successful construction, so a failed
                                         // attempt leaves no entry. A later BeginGetConnector call
                                         // for the same key will try again.
                                         SetConnector(iprDevice, connector);
                                     }
                                 });

                             ((IprTask<IResponse>)t).Response = new Response(doTaskHandlerException == null,
                                                                             doTaskHandlerException == null
                                                                                 ? null
                                                                                 : doTaskHandlerException.ToString());
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler<IResponse>((IprTask<IResponse>)t, callback));
            }
            catch (Exception ex)
            {
                // Catches failures in building the task handlers themselves; CreateAndStartTask
                // already logs enqueuing errors.
                LogException("BeginGetConnector", ex);
            }
        }

        /// <summary>
        /// Sets CfgBaseKey on the registered connector. The callback gets success false if the
        /// device key is unknown or the setter throws.
        /// </summary>
        public void BeginSetCfgBaseKey(string iprDevice, string cfgKey, Action<IResponse> callback)
        {
            try
            {
                CreateAndStartTask<IResponse>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             // Cleared inside the work when no connector is found. Together with
                             // the exception check, this decides the Response's success flag.
                             var success = true;
                             // Never assigned, so a missing connector is reported with success
                             // false and a null message, while a thrown exception carries its full
                             // text.
                             string errorMessage = null;

                             // The lambda writes to the captured locals success and errorMessage.
                             // Because DefaultDoTaskHandler runs it synchronously, their values
                             // are final by the time the Response is built.
                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                                 {
                                     // GetConnector takes and releases the registry lock before
                                     // the property is set. The connector call itself therefore
                                     // runs outside that lock.
                                     var connector = GetConnector(iprDevice);
                                     if (connector != null)
                                         connector.CfgBaseKey = cfgKey;
                                     else
                                         success = false;
                                 });

                             ((IprTask<IResponse>)t).Response = new Response(doTaskHandlerException == null && success,
                                                                             doTaskHandlerException == null
                                                                                 ? errorMessage
                                                                                 : doTaskHandlerException.ToString());
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler<IResponse>((IprTask<IResponse>)t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginSetCfgBaseKey", ex);
            }
        }

        /// <summary>
        /// Same flow as BeginSetCfgBaseKey, but assigns CfgBaseKeySettings. The cfgKey argument is
        /// stored unchanged.
        /// </summary>
        public void BeginSetCfgBaseKeySettings(string iprDevice, string cfgKey, Action<IResponse> callback)
        {
            try
            {
                CreateAndStartTask<IResponse>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             var success = true;
                             string errorMessage = null;

                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                                 {
                                     var connector = GetConnector(iprDevice);
                                     if (connector != null)
                                         connector.CfgBaseKeySettings = cfgKey;
                                     else
                                         success = false;
                                 });

                             ((IprTask<IResponse>)t).Response = new Response(doTaskHandlerException == null && success,
                                                                             doTaskHandlerException == null
                                                                                 ? errorMessage
                                                                                 : doTaskHandlerException.ToString());
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler<IResponse>((IprTask<IResponse>)t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginSetCfgBaseKeySettings", ex);
            }
        }

        /// <summary>
        /// Reads the connector's AuthenticationMethod property. The callback always receives a
        /// value, so callers must check the success flag before trusting it.
        /// </summary>
        public void BeginGetAuthenticationMethod(string iprDevice, Action<IResponse<ConnectorAuthentication>> callback)
        {
            try
            {
                CreateAndStartTask<IResponse<ConnectorAuthentication>>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             var success = true;
                             string errorMessage = null;
                             // Starting value returned when the connector is missing or the read
                             // throws. In those cases the Response pairs ClientLogin with success
                             // false.
                             var authId = ConnectorAuthentication.ClientLogin;
                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                                 {
                                     var connector = GetConnector(iprDevice);
                                     if (connector != null)
                                         authId = connector.AuthenticationMethod;
                                     else
                                         success = false;
                                 });

                             ((IprTask<IResponse<ConnectorAuthentication>>)t).Response =
                                 new Response<ConnectorAuthentication>(
                                     doTaskHandlerException == null && success,
                                     doTaskHandlerException == null
                                         ? errorMessage
                                         : doTaskHandlerException.ToString(), authId);
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler<IResponse<ConnectorAuthentication>>(
                         (IprTask<IResponse<ConnectorAuthentication>>)t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginPreAuthentication", ex);
            }
        }

        /// <summary>
        /// Reads CachedCookieURLs from the connector and returns the array it gives. A missing
        /// connector yields a null array with success false.
        /// </summary>
        public void BeginGetCachedCookieURLs(string iprDevice, Action<IResponse<String[]>> callback)
        {
            try
            {
                CreateAndStartTask<IResponse<String[]>>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             var success = true;
                             string errorMessage = null;
                             // Stays null unless the property is read successfully.
                             string[] cookies = null;
                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                             {
                                 var connector = GetConnector(iprDevice);
                                 if (connector != null)
                                     cookies = connector.CachedCookieURLs;
                                 else
                                     success = false;
                             });

                             ((IprTask<IResponse<String[]>>)t).Response =
                                 new Response<String[]>(
                                     doTaskHandlerException == null && success,
                                     doTaskHandlerException == null
                                         ? errorMessage
                                         : doTaskHandlerException.ToString(), cookies);
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler<IResponse<String[]>>(
                         (IprTask<IResponse<String[]>>)t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginGetCachedCookieURLs", ex);
            }
        }

        /// <summary>
        /// Reads CurrentUserID. The result is null when no connector is found, and may also be null
        /// if the connector itself returns null.
        /// </summary>
        public void BeginGetCurrentUserID(string iprDevice, Action<IResponse<string>> callback)
        {
            try
            {
                CreateAndStartTask<IResponse<string>>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             var success = true;
                             string errorMessage = null;
                             string userId = null;

                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                                 {
                                     var connector = GetConnector(iprDevice);
                                     if (connector != null)
                                         userId = connector.CurrentUserID;
                                     else
                                         success = false;
                                 });

                             ((IprTask<IResponse<string>>)t).Response = new Response<string>(
                                 doTaskHandlerException == null && success,
                                 doTaskHandlerException == null
                                     ? errorMessage
                                     : doTaskHandlerException.ToString(), userId);
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler<IResponse<string>>((IprTask<IResponse<string>>)t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginGetCurrentUserID", ex);
            }
        }

        /// <summary>
        /// Reads the connector's DeleteCachedCookies flag and returns it in the Response.
        /// </summary>
        public void BeginGetDeleteCachedCookies(string iprDevice, Action<IResponse<bool>> callback)
        {
            try
            {
                CreateAndStartTask<IResponse<bool>>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             var success = true;
                             string errorMessage = null;
                             // Defaults to true, so a failed lookup reports true with success
                             // false. Callers must check success to tell the two apart.
                             var deleteCookies = true;

                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                                 {
                                     var connector = GetConnector(iprDevice);
                                     if (connector != null)
                                         deleteCookies = connector.DeleteCachedCookies;
                                     else
                                         success = false;
                                 });

                             ((IprTask<IResponse<bool>>)t).Response = new Response<bool>(doTaskHandlerException == null && success,
                                                                                         doTaskHandlerException == null
                                                                                             ? errorMessage
                                                                                             : doTaskHandlerException.ToString(),
                                                                                         deleteCookies);
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler<IResponse<bool>>((IprTask<IResponse<bool>>)t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginGetDeleteCachedCookies", ex);
            }
        }

        /// <summary>
        /// Assigns iprState to the connector's State property. The reference is passed through as
        /// given, and null is not checked here.
        /// </summary>
        public void BeginSetState(string iprDevice, IState iprState, Action<IResponse> callback)
        {
            try
            {
                CreateAndStartTask<IResponse>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             var success = true;
                             string errorMessage = null;

                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                                 {
                                     var connector = GetConnector(iprDevice);
                                     if (connector != null)
                                         connector.State = iprState;
                                     else
                                         success = false;
                                 });

                             ((IprTask<IResponse>)t).Response = new Response(doTaskHandlerException == null && success,
                                                                             doTaskHandlerException == null
                                                                                 ? errorMessage
                                                                                 : doTaskHandlerException.ToString());
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler<IResponse>((IprTask<IResponse>)t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginSetState", ex);
            }
        }

        /// <summary>
        /// Calls Login on the connector and returns the response data it produces. The call runs on
        /// the task thread, so a slow login only holds up the queue, not the caller.
        /// </summary>
        public void BeginLogin(string iprDevice, Action<IResponse<IInternetResponseData>> callback)
        {
            try
            {
                CreateAndStartTask<IResponse<IInternetResponseData>>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             var success = true;
                             string errorMessage = null;
                             IInternetResponseData internetResponseData = null;

                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                                 {
                                     // Any exception from Login is caught by DefaultDoTaskHandler
                                     // and reported with its text; the response data then stays
                                     // null.
                                     var connector = GetConnector(iprDevice);
                                     if (connector != null)
                                         internetResponseData = connector.Login();
                                     else
                                         success = false;
                                 });

                             ((IprTask<IResponse<IInternetResponseData>>)t).Response = new Response<IInternetResponseData>(
                                 doTaskHandlerException == null && success,
                                 doTaskHandlerException == null
                                     ? errorMessage
                                     : doTaskHandlerException.ToString(), internetResponseData);
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler<IResponse<IInternetResponseData>>((IprTask<IResponse<IInternetResponseData>>)t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginLogin", ex);
            }
        }

        /// <summary>
        /// Calls Logout on the connector, following the same pattern as BeginLogin.
        /// </summary>
        public void BeginLogout(string iprDevice, Action<IResponse<IInternetResponseData>> callback)
        {
            try
            {
                CreateAndStartTask<IResponse<IInternetResponseData>>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             var success = true;
                             string errorMessage = null;
                             IInternetResponseData internetResponseData = null;

                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                             {
                                 var connector = GetConnector(iprDevice);
                                 if (connector != null)
                                     internetResponseData = connector.Logout();
                                 else
                                     success = false;
                             });

                             ((IprTask<IResponse<IInternetResponseData>>)t).Response = new Response<IInternetResponseData>(
                                 doTaskHandlerException == null && success,
                                 doTaskHandlerException == null
                                     ? errorMessage
                                     : doTaskHandlerException.ToString(), internetResponseData);
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler<IResponse<IInternetResponseData>>((IprTask<IResponse<IInternetResponseData>>)t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginLogout", ex);
            }
        }

        /// <summary>
        /// Writes each [key, value] pair to the connector's state, in list order. A null pairs
        /// list, or a pair with fewer than two elements, throws inside the work and is reported as
        /// a failure.
        /// </summary>
        public void BeginSetStateData(string iprDevice, List<string[]> pairs, Action<IResponse> callback)
        {
            try
            {
                CreateAndStartTask<IResponse>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             var success = true;
                             string errorMessage = null;

                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                                 {
                                     var connector = GetConnector(iprDevice);
                                     if (connector != null)
                                     {
                                         // Pairs are applied one at a time, with no rollback. If
                                         // the third pair throws, the first two remain set on the
                                         // connector.
                                         foreach (string[] pair in pairs)
                                         {
                                             connector.SetStateData(pair[0], pair[1]);
                                         }
                                     }
                                     else
                                         success = false;
                                 });

                             ((IprTask<IResponse>)t).Response = new Response(doTaskHandlerException == null && success,
                                                                             doTaskHandlerException == null
                                                                                 ? errorMessage
                                                                                 : doTaskHandlerException.ToString());
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler<IResponse>((IprTask<IResponse>)t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginSetStateData", ex);
            }
        }

        /// <summary>
        /// Calls ClearState on the connector. The end handler uses the non-generic
        /// DefaultEndTaskHandler overload, which casts the task to IprTask&lt;IResponse&gt;,
        /// matching the T given to CreateAndStartTask.
        /// </summary>
        public void BeginClearState(string iprDevice, Action<IResponse> callback)
        {
            try
            {
                CreateAndStartTask<IResponse>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             var success = true;
                             string errorMessage = null;

                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                             {
                                 var connector = GetConnector(iprDevice);
                                 if (connector != null)
                                     connector.ClearState();
                                 else
                                     success = false;
                             });

                             ((IprTask<IResponse>)t).Response = new Response(doTaskHandlerException == null && success,
                                                                             doTaskHandlerException == null
                                                                                 ? errorMessage
                                                                                 : doTaskHandlerException.ToString());
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler(t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginClearState", ex);
            }
        }

        /// <summary>
        /// Asks the connector whether it supports the named method and returns that answer.
        /// </summary>
        public void BeginMethodExists(string iprDevice, string methodName, Action<IResponse<bool>> callback)
        {
            try
            {
                CreateAndStartTask<IResponse<bool>>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             var success = true;
                             string errorMessage = null;
                             // Defaults to false, so an unknown device reports "does not exist"
                             // together with success false.
                             var exists = false;

                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                                 {
                                     var connector = GetConnector(iprDevice);
                                     if (connector != null)
                                         exists = connector.MethodExists(methodName);
                                     else
                                         success = false;
                                 });

                             ((IprTask<IResponse<bool>>)t).Response = new Response<bool>(doTaskHandlerException == null && success,
                                                                                         doTaskHandlerException == null
                                                                                             ? errorMessage
                                                                                             : doTaskHandlerException.ToString(),
                                                                                         exists);
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler<IResponse<bool>>((IprTask<IResponse<bool>>)t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginMethodExists", ex);
            }
        }

        /// <summary>
        /// Removes the listed state keys from the connector in a single call, using an array copy
        /// of the list.
        /// </summary>
        public void BeginRemoveStateDatas(string iprDevice, List<string> keys, Action<IResponse> callback)
        {
            try
            {
                CreateAndStartTask<IResponse>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             var success = true;
                             string errorMessage = null;

                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                             {
                                 // A null keys list makes ToArray throw, which is reported as a
                                 // failure of the task, not raised to the caller.
                                 var connector = GetConnector(iprDevice);
                                 if (connector != null)
                                     connector.RemoveStateDatas(keys.ToArray());
                                 else
                                     success = false;
                             });

                             ((IprTask<IResponse>)t).Response = new Response(doTaskHandlerException == null && success,
                                                                             doTaskHandlerException == null
                                                                                 ? errorMessage
                                                                                 : doTaskHandlerException.ToString());
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler(t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginRemoveStateDatas", ex);
            }
        }

        /// <summary>
        /// Reads one state value by key and returns whatever the connector gives, which may be
        /// null.
        /// </summary>
        public void BeginGetStateData(string iprDevice, string key, Action<IResponse<string>> callback)
        {
            try
            {
                CreateAndStartTask<IResponse<string>>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             var success = true;
                             string errorMessage = null;
                             string result = null;

                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                                 {
                                     var connector = GetConnector(iprDevice);
                                     if (connector != null)
                                         result = connector.GetStateData(key);
                                     else
                                         success = false;
                                 });

                             ((IprTask<IResponse<string>>)t).Response = new Response<string>(doTaskHandlerException == null && success,
                                                                                             doTaskHandlerException == null
                                                                                                 ? errorMessage
                                                                                                 : doTaskHandlerException.ToString(),
                                                                                             result);
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler<IResponse<string>>((IprTask<IResponse<string>>)t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginGetStateData", ex);
            }
        }

        /// <summary>
        /// Reads AuthenticationURL through the IWebAuthentication interface. A registered connector
        /// that does not implement it throws InvalidCastException, and the Response reports that as
        /// a failure with the cast error's text.
        /// </summary>
        public void BeginGetAuthenticationURL(string iprDevice, Action<IResponse<string>> callback)
        {
            try
            {
                CreateAndStartTask<IResponse<string>>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             var success = true;
                             string errorMessage = null;
                             string url = null;

                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                                 {
                                     // The connector is fetched first, and the interface cast
                                     // happens only when it is non-null. A missing connector is
                                     // therefore reported as success false with a null message,
                                     // not as a cast error.
                                     var connector = GetConnector(iprDevice);
                                     if (connector != null)
                                         url = ((IWebAuthentication)connector).AuthenticationURL;
                                     else
                                         success = false;
                                 });

                             ((IprTask<IResponse<string>>)t).Response = new Response<string>(doTaskHandlerException == null && success,
                                                                                             doTaskHandlerException == null
                                                                                                 ? errorMessage
                                                                                                 : doTaskHandlerException.ToString(),
                                                                                             url);
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler<IResponse<string>>((IprTask<IResponse<string>>)t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginGetAuthenticationURL", ex);
            }
        }

        /// <summary>
        /// Reads UserAgent through IWebAuthentication. The cast rules are the same as in
        /// BeginGetAuthenticationURL.
        /// </summary>
        public void BeginGetUserAgent(string iprDevice, Action<IResponse<string>> callback)
        {
            try
            {
                CreateAndStartTask<IResponse<string>>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             var success = true;
                             string errorMessage = null;
                             string propertyValue = null;

                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                                 {
                                     var connector = GetConnector(iprDevice);
                                     if (connector != null)
                                         propertyValue = ((IWebAuthentication)connector).UserAgent;
                                     else
                                         success = false;
                                 });

                             ((IprTask<IResponse<string>>)t).Response = new Response<string>(doTaskHandlerException == null && success,
                                                                                             doTaskHandlerException == null
                                                                                                 ? errorMessage
                                                                                                 : doTaskHandlerException.ToString(),
                                                                                             propertyValue);
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler<IResponse<string>>((IprTask<IResponse<string>>)t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginGetUserAgent", ex);
            }
        }

        /// <summary>
        /// Reads WebBrowserType through IWebAuthentication. A non-implementing connector fails with
        /// a cast error reported in the Response.
        /// </summary>
        public void BeginGetWebBrowserType(string iprDevice, Action<IResponse<string>> callback)
        {
            try
            {
                CreateAndStartTask<IResponse<string>>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             var success = true;
                             string errorMessage = null;
                             string propertyValue = null;

                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                                 {
                                     var connector = GetConnector(iprDevice);
                                     if (connector != null)
                                         propertyValue = ((IWebAuthentication)connector).WebBrowserType;
                                     else
                                         success = false;
                                 });

                             ((IprTask<IResponse<string>>)t).Response = new Response<string>(doTaskHandlerException == null && success,
                                                                                             doTaskHandlerException == null
                                                                                                 ? errorMessage
                                                                                                 : doTaskHandlerException.ToString(),
                                                                                             propertyValue);
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler<IResponse<string>>((IprTask<IResponse<string>>)t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginGetUserAgent", ex);
            }
        }

        /// <summary>
        /// Calls PreAuthentication on the connector. Only success or failure is reported, through a
        /// plain IResponse.
        /// </summary>
        public void BeginPreAuthentication(string iprDevice, Action<IResponse> callback)
        {
            try
            {
                CreateAndStartTask<IResponse>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             var success = true;
                             string errorMessage = null;

                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                                 {
                                     var connector = GetConnector(iprDevice);
                                     if (connector != null)
                                         connector.PreAuthentication();
                                     else
                                         success = false;
                                 });

                             ((IprTask<IResponse>)t).Response = new Response(doTaskHandlerException == null && success,
                                                                             doTaskHandlerException == null
                                                                                 ? errorMessage
                                                                                 : doTaskHandlerException.ToString());
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler(t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginPreAuthentication", ex);
            }
        }

        /// <summary>
        /// Passes navigationUrl to the connector's AuthenticationEnded and returns three values in
        /// one dictionary: "isAuthenticated", "authenticationError" and "result".
        /// </summary>
        public void BeginAuthenticationEnded(string iprDevice, string navigationUrl,
                                             Action<IResponse<Dictionary<string, object>>> callback)
        {
            try
            {
                CreateAndStartTask<IResponse<Dictionary<string, object>>>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             var success = true;
                             string errorMessage = null;
                             // Created before the work runs. A missing connector or a failure
                             // therefore still yields an empty dictionary rather than null.
                             var results = new Dictionary<string, object>();

                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                                 {
                                     var connector = GetConnector(iprDevice);
                                     if (connector != null)
                                     {
                                         var isAuthenticated = false;
                                         // Initialised only because it is passed as an out
                                         // argument. The connector's value replaces it.
                                         Error authenticationError = Error.NoError;

                                         // The method's return value and both out values are
                                         // copied into the dictionary together, so the callback
                                         // sees them as one consistent set.
                                         var result = ((IWebAuthentication)connector).AuthenticationEnded(navigationUrl,
                                                                                    out isAuthenticated,
                                                                                    out authenticationError);

                                         // Boxed values under fixed string keys. Callers must use
                                         // these exact key names and cast each entry back to its
                                         // type.
                                         results["isAuthenticated"] = isAuthenticated;
                                         results["authenticationError"] = authenticationError;
                                         results["result"] = result;
                                     }
                                     else
                                         success = false;
                                 });

                             ((IprTask<IResponse<Dictionary<string, object>>>)t).Response =
                                 new Response<Dictionary<string, object>>(doTaskHandlerException == null && success,
                                                                          doTaskHandlerException == null
                                                                              ? errorMessage
                                                                              : doTaskHandlerException.ToString(),
                                                                          results);
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler<IResponse<Dictionary<string, object>>>((IprTask<IResponse<Dictionary<string, object>>>)t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginAuthenticationEnded", ex);
            }
        }

        /// <summary>
        /// Calls PostAuthentication on the connector and reports only success or failure, mirroring
        /// BeginPreAuthentication.
        /// </summary>
        public void BeginPostAuthentication(string iprDevice, Action<IResponse> callback)
        {
            try
            {
                CreateAndStartTask<IResponse>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             var success = true;
                             string errorMessage = null;

                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                                 {
                                     var connector = GetConnector(iprDevice);
                                     if (connector != null)
                                         connector.PostAuthentication();
                                     else
                                         success = false;
                                 });

                             ((IprTask<IResponse>)t).Response = new Response(doTaskHandlerException == null && success,
                                                                             doTaskHandlerException == null
                                                                                 ? errorMessage
                                                                                 : doTaskHandlerException.ToString());
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler(t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginPostAuthentication", ex);
            }
        }

        /// <summary>
        /// Reads IsGetContactsAvailable through ISocialNetwork. A connector that does not implement
        /// ISocialNetwork fails with a cast error in the Response.
        /// </summary>
        public void BeginGetIsGetContactsAvailable(string iprDevice, Action<IResponse<bool>> callback)
        {
            try
            {
                CreateAndStartTask<IResponse<bool>>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             var success = true;
                             string errorMessage = null;
                             // Defaults to true, so a failed lookup reports "available" with
                             // success false. Callers must check success before relying on the
                             // value.
                             var isAvailable = true;

                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                                 {
                                     var connector = GetConnector(iprDevice);
                                     if (connector != null)
                                         isAvailable = ((ISocialNetwork)connector).IsGetContactsAvailable;
                                     else
                                         success = false;
                                 });

                             ((IprTask<IResponse<bool>>) t).Response = new Response<bool>(doTaskHandlerException == null && success,
                                                                                          doTaskHandlerException == null
                                                                                              ? errorMessage
                                                                                              : doTaskHandlerException.ToString(),
                                                                                          isAvailable);
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler<IResponse<bool>>((IprTask<IResponse<bool>>)t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginGetIsGetContactsAvailable", ex);
            }
        }

        /// <summary>
        /// Reads IsStatusUpdateAvailable through ISocialNetwork. Like the contacts check, it
        /// defaults to true when the read does not happen.
        /// </summary>
        public void BeginGetIsStatusUpdateAvailable(string iprDevice, Action<IResponse<bool>> callback)
        {
            try
            {
                CreateAndStartTask<IResponse<bool>>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             var success = true;
                             string errorMessage = null;
                             var isAvailable = true;

                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                                 {
                                     var connector = GetConnector(iprDevice);
                                     if (connector != null)
                                         isAvailable = ((ISocialNetwork)connector).IsStatusUpdateAvailable;
                                     else
                                         success = false;
                                 });

                             ((IprTask<IResponse<bool>>)t).Response = new Response<bool>(doTaskHandlerException == null && success,
                                                                                         doTaskHandlerException == null
                                                                                             ? errorMessage
                                                                                             : doTaskHandlerException.ToString(),
                                                                                         isAvailable);
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler<IResponse<bool>>((IprTask<IResponse<bool>>)t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginGetIsStatusUpdateAvailable", ex);
            }
        }

        /// <summary>
        /// Calls CreateAlbum through ISocialNetwork and returns its response data, or null on
        /// failure.
        /// </summary>
        public void BeginCreateAlbum(string iprDevice, Action<IResponse<IInternetResponseData>> callback)
        {
            try
            {
                CreateAndStartTask<IResponse<IInternetResponseData>>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             var success = true;
                             string errorMessage = null;
                             IInternetResponseData result = null;

                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                                 {
                                     var connector = GetConnector(iprDevice);
                                     if (connector != null)
                                         result = ((ISocialNetwork)connector).CreateAlbum();
                                     else
                                         success = false;
                                 });

                             ((IprTask<IResponse<IInternetResponseData>>)t).Response =
                                 new Response<IInternetResponseData>(doTaskHandlerException == null && success,
                                                                     doTaskHandlerException == null
                                                                         ? errorMessage
                                                                         : doTaskHandlerException.ToString(),
                                                                     result);
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler<IResponse<IInternetResponseData>>((IprTask<IResponse<IInternetResponseData>>)t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginCreateAlbum", ex);
            }
        }

        /// <summary>
        /// Calls GetContacts through ISocialNetwork. It returns the contacts under "contacts" and
        /// the call's response data under "result".
        /// </summary>
        public void BeginGetContacts(string iprDevice, Action<IResponse<Dictionary<string, object>>> callback)
        {
            try
            {
                CreateAndStartTask<IResponse<Dictionary<string, object>>>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             var success = true;
                             string errorMessage = null;
                             var results = new Dictionary<string, object>();

                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                                 {
                                     var connector = GetConnector(iprDevice);
                                     if (connector != null)
                                     {
                                         // Fully qualified to tell the connector's contact type
                                         // apart from the Contact wrapper built below.
                                         Velneto.RetailPlatform.InternetConnector.Contact[] outContacts;
                                         // The contacts come back through the out parameter, and
                                         // the return value is the call's response data.
                                         var result = ((ISocialNetwork)connector).GetContacts(out outContacts);
                                         // Each connector contact is wrapped in a new Contact. A
                                         // null array makes the List constructor throw
                                         // ArgumentNullException, which fails the whole task.
                                         results["contacts"] = new List<Velneto.RetailPlatform.InternetConnector.Contact>(outContacts).ConvertAll(item => new Contact(item));
                                         // The raw response data is wrapped in ResponseData before
                                         // being stored.
                                         results["result"] = new ResponseData(result);
                                     }
                                     else
                                         success = false;
                                 });

                             ((IprTask<IResponse<Dictionary<string, object>>>)t).Response =
                                 new Response<Dictionary<string, object>>(doTaskHandlerException == null && success,
                                                                          doTaskHandlerException == null
                                                                              ? errorMessage
                                                                              : doTaskHandlerException.ToString(),
                                                                          results);
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler<IResponse<Dictionary<string, object>>>((IprTask<IResponse<Dictionary<string, object>>>)t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginGetContacts", ex);
            }
        }

        /// <summary>
        /// Calls PostPhoto through ISocialNetwork and returns its response data.
        /// </summary>
        public void BeginPostPhoto(string iprDevice, Action<IResponse<IInternetResponseData>> callback)
        {
            try
            {
                CreateAndStartTask<IResponse<IInternetResponseData>>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             var success = true;
                             string errorMessage = null;
                             IInternetResponseData result = null;

                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                                 {
                                     var connector = GetConnector(iprDevice);
                                     if (connector != null)
                                         result = ((ISocialNetwork)connector).PostPhoto();
                                     else
                                         success = false;
                                 });

                             ((IprTask<IResponse<IInternetResponseData>>)t).Response =
                                 new Response<IInternetResponseData>(doTaskHandlerException == null && success,
                                                                     doTaskHandlerException == null
                                                                         ? errorMessage
                                                                         : doTaskHandlerException.ToString(), result);
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler<IResponse<IInternetResponseData>>((IprTask<IResponse<IInternetResponseData>>)t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginPostPhoto", ex);
            }
        }

        /// <summary>
        /// Calls PostStatusUpdate through ISocialNetwork and returns its response data.
        /// </summary>
        public void BeginPostStatusUpdate(string iprDevice, Action<IResponse<IInternetResponseData>> callback)
        {
            try
            {
                CreateAndStartTask<IResponse<IInternetResponseData>>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             var success = true;
                             string errorMessage = null;
                             IInternetResponseData result = null;

                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                                 {
                                     var connector = GetConnector(iprDevice);
                                     if (connector != null)
                                         result = ((ISocialNetwork)connector).PostStatusUpdate();
                                     else
                                         success = false;
                                 });

                             ((IprTask<IResponse<IInternetResponseData>>)t).Response =
                                 new Response<IInternetResponseData>(doTaskHandlerException == null && success,
                                                                     doTaskHandlerException == null
                                                                         ? errorMessage
                                                                         : doTaskHandlerException.ToString(), result);
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler<IResponse<IInternetResponseData>>((IprTask<IResponse<IInternetResponseData>>)t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginPostStatusUpdate", ex);
            }
        }

        /// <summary>
        /// Fetches albums for a given userId, starting at entryIndex, through IIprConnectorPhoto.
        /// It returns "albumsRequested", "albums" and "result", and logs how long the request took.
        /// </summary>
        public void BeginGetAlbums(string iprDevice, string userId, int entryIndex, Action<IResponse<Dictionary<string, object>>> callback)
        {
            try
            {
                // Captured on the calling thread before the task is enqueued. The logged duration
                // therefore covers waiting in the queue, the connector call and the caller's
                // callback.
                var startTime = DateTime.Now;

                CreateAndStartTask<IResponse<Dictionary<string, object>>>(new Task.TaskHandler(
                     (Task t) =>
                     {
                         var success = true;
                         string errorMessage = null;
                         var results = new Dictionary<string, object>();

                         var doTaskHandlerException = DefaultDoTaskHandler(() =>
                             {
                                 var connector = GetConnector(iprDevice);
                                 if (connector != null)
                                 {
                                     int albumsRequested;
                                     IPhotoAlbum[] outAlbums;
                                     // Both out values are set by the connector. albumsRequested
                                     // is passed through unchanged for the caller.
                                     var result = ((IIprConnectorPhoto)connector).GetAlbums(userId, entryIndex, out albumsRequested, out outAlbums);
                                     results["albumsRequested"] = albumsRequested;
                                     // Each connector album is wrapped in a PhotoAlbum. A null
                                     // array throws here and fails the task.
                                     results["albums"] = new List<IPhotoAlbum>(outAlbums).ConvertAll(
                                         input => new PhotoAlbum(input));
                                     results["result"] = new ResponseData(result);
                                 }
                                 else
                                     success = false;
                             });

                         ((IprTask<IResponse<Dictionary<string, object>>>)t).Response = new Response<Dictionary<string, object>>(
                             doTaskHandlerException == null && success,
                             doTaskHandlerException == null ? errorMessage : doTaskHandlerException.ToString(), results);
                     }),
                     (Task t) =>
                         {
                             // The callback runs before the duration is measured, so time spent in
                             // the caller's code is included in the logged figure.
                             DefaultEndTaskHandler<IResponse<Dictionary<string, object>>>((IprTask<IResponse<Dictionary<string, object>>>) t, callback);
                             // Local clock time is used. A clock adjustment during the request
                             // changes the reported duration.
                             var duration = DateTime.Now - startTime;
                             // Prints minutes, seconds and milliseconds without padding, dropping
                             // any hours. A run of 2 minutes 5.340 seconds logs "2:5.340".
                             Log.LogInfo(
                                 "[" + iprDevice + "] BeginGetAlbums - task duration: {0}:{1}.{2}", duration.Minutes,
                                 duration.Seconds, duration.Milliseconds);
                         });
            }
            catch (Exception ex)
            {
                LogException("BeginGetAlbums(userid)", ex);
            }
        }

        /// <summary>
        /// Overload without a userId. It calls the connector's GetAlbums(entryIndex, ...) and
        /// returns the same three keys, but logs no duration.
        /// </summary>
        public void BeginGetAlbums(string iprDevice, int entryIndex, Action<IResponse<Dictionary<string, object>>> callback)
        {
            try
            {
                CreateAndStartTask<IResponse<Dictionary<string, object>>>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             var success = true;
                             string errorMessage = null;
                             var results = new Dictionary<string, object>();

                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                             {
                                 var connector = GetConnector(iprDevice);
                                 if (connector != null)
                                 {
                                     int albumsRequested;
                                     IPhotoAlbum[] outAlbums;
                                     // Calls the connector's two-output overload; the results are
                                     // packed exactly as in the userId version.
                                     var result = ((IIprConnectorPhoto)connector).GetAlbums(entryIndex, out albumsRequested, out outAlbums);
                                     results["albumsRequested"] = albumsRequested;
                                     results["albums"] = new List<IPhotoAlbum>(outAlbums).ConvertAll(
                                         input => new PhotoAlbum(input));
                                     results["result"] = new ResponseData(result);
                                 }
                                 else
                                     success = false;
                             });

                             ((IprTask<IResponse<Dictionary<string, object>>>) t).Response = new Response<Dictionary<string, object>>(
                                 doTaskHandlerException == null && success,
                                 doTaskHandlerException == null ? errorMessage : doTaskHandlerException.ToString(), results);
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler<IResponse<Dictionary<string, object>>>((IprTask<IResponse<Dictionary<string, object>>>)t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginGetAlbums", ex);
            }
        }

        /// <summary>
        /// Converts album to the connector's album type, asks the connector to add photos starting
        /// at entryIndex, and returns the album along with the requested and returned photo counts.
        /// </summary>
        public void BeginAddPhotosToAlbum(string iprDevice, int entryIndex, PhotoAlbum album, Action<IResponse<Dictionary<string, object>>> callback)
        {
            try
            {
                CreateAndStartTask<IResponse<Dictionary<string, object>>>(new Task.TaskHandler(
                     (Task t) =>
                         {
                             var success = true;
                             string errorMessage = null;
                             var results = new Dictionary<string, object>();

                             var doTaskHandlerException = DefaultDoTaskHandler(() =>
                                 {
                                     var connector = GetConnector(iprDevice);
                                     if (connector != null)
                                     {
                                         // A null album throws here and is reported as a failed
                                         // task. The converted album is the object the connector
                                         // fills in.
                                         var photoAlbum = album.CreatePhotoAlbum();
                                         int photosRequested;
                                         int photosReturned;
                                         // photosRequested and photosReturned are both set by the
                                         // connector and passed back unchanged.
                                         var result = ((IIprConnectorPhoto)connector).AddPhotosToAlbum(entryIndex, photoAlbum, out photosRequested,
                                                                                 out photosReturned);
                                         // The same album object that was passed to the connector
                                         // is wrapped again. The caller therefore sees its state
                                         // after the connector's changes.
                                         results["album"] = new PhotoAlbum(photoAlbum);
                                         results["photosRequested"] = photosRequested;
                                         results["photosReturned"] = photosReturned;
                                         results["result"] = new ResponseData(result);
                                     }
                                     else
                                         success = false;
                                 });

                             ((IprTask<IResponse<Dictionary<string, object>>>)t).Response = new Response<Dictionary<string, object>>(
                                 doTaskHandlerException == null && success,
                                 doTaskHandlerException == null ? errorMessage : doTaskHandlerException.ToString(), results);
                         }),
                     (Task t) =>
                     DefaultEndTaskHandler<IResponse<Dictionary<string, object>>>((IprTask<IResponse<Dictionary<string, object>>>)t, callback));
            }
            catch (Exception ex)
            {
                LogException("BeginAddPhotosToAlbum", ex);
            }
        }

        /// <summary>
        /// Batch form of BeginAddPhotosToAlbum. It converts every album, makes one connector call,
        /// returns the updated albums and counts, and logs how long the request took.
        /// </summary>
        public void BeginAddPhotosToAlbums(string iprDevice, int entryIndex, List<PhotoAlbum> albums, Action<IResponse<Dictionary<string, object>>> callback)
        {
            try
            {
                // Taken before enqueuing, as in BeginGetAlbums, so the logged time includes queue
                // waiting and the callback.
                var startTime = DateTime.Now;

                CreateAndStartTask<IResponse<Dictionary<string, object>>>(new Task.TaskHandler(
                     (Task t) =>
                     {
                         var success = true;
                         string errorMessage = null;
                         var results = new Dictionary<string, object>();

                         var doTaskHandlerException = DefaultDoTaskHandler(() =>
                             {
                                 var connector = GetConnector(iprDevice);
                                 if (connector != null)
                                 {
                                     // Albums are converted in list order. A null albums list, or
                                     // a null entry in it, throws and fails the task before the
                                     // connector is called.
                                     var photoAlbums = albums.ConvertAll(item => item.CreatePhotoAlbum());
                                     int photosRequested;
                                     int photosReturned;
                                     // The whole list goes to the connector in a single call. The
                                     // two counts cover all albums together, not each album
                                     // separately.
                                     var result = ((IIprConnectorPhoto)connector).AddPhotosToAlbums(entryIndex, photoAlbums, out photosRequested,
                                                                              out photosReturned);
                                     // Wraps the same converted albums the connector received, so
                                     // results["albums"] holds them in input order with any
                                     // changes the connector made.
                                     results["albums"] = photoAlbums.ConvertAll(item => new PhotoAlbum(item));
                                     results["photosRequested"] = photosRequested;
                                     results["photosReturned"] = photosReturned;
                                     results["result"] = new ResponseData(result);
                                 }
                                 else
                                     success = false;
                             });

                         ((IprTask<IResponse<Dictionary<string, object>>>)t).Response = new Response<Dictionary<string, object>>(
                             doTaskHandlerException == null && success,
                             doTaskHandlerException == null ? errorMessage : doTaskHandlerException.ToString(), results);
                     }),
                     (Task t) =>
                         {
                             // The callback is invoked before the timing is logged, so its own run
                             // time counts toward the reported duration.
                             DefaultEndTaskHandler<IResponse<Dictionary<string, object>>>((IprTask<IResponse<Dictionary<string, object>>>)t, callback);
                             var duration = DateTime.Now - startTime;
                             // Uses the same unpadded minutes:seconds.milliseconds format as
                             // BeginGetAlbums, with hours omitted.
                             Log.LogInfo(
                                 "[" + iprDevice + "] BeginAddPhotosToAlbums - task duration: {0}:{1}.{2}", duration.Minutes,
                                 duration.Seconds, duration.Milliseconds);
                         });
            }
            catch (Exception ex)
            {
                LogException("BeginAddPhotosToAlbums", ex);
            }
        }

        #endregion
    }
}
