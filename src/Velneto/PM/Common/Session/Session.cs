/*
 * Keeps the set of business objects for one session, created from configuration: the session type
 * names a comma-separated list of object names, and each name has a Type to create and an
 * AccessKey that is its key in the table. Every lifecycle method (checkpoint, restore, continue,
 * reset, cancel, end and the crash checkpoint pair) reads that same list again and acts only on
 * the objects that implement the matching optional interface. Cancel and end notify every object
 * in list order before disposing and removing them in reverse order. A crash checkpoint writes one
 * index file that maps each object name to the file the object wrote itself. Restore reads that
 * index, swaps in the deserialized objects, and then lets each of them re-attach to the session.
 */
namespace Velneto.PM.Common.Session
{
    using Microsoft.ApplicationBlocks.UIProcess;
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Media;
    using Velneto.RetailPlatform.RpCommonCode;
    using System;
    using System.Collections;
    using System.IO;
    using System.Runtime.Serialization.Formatters.Binary;

    public class Session : IDisposable, ISession, ICrashCheckpointSessionSupport
    {
        /// <summary>
        /// Keyed by access key, not by configured name. A value can be null when creation failed,
        /// and the key still counts as present.
        /// </summary>
        private Hashtable _businessObjects;
        private Guid _sessionID;
        private string _sessionType;
        /// <summary>
        /// Task IDs served by this session; AssociateTaskID keeps each ID at most once.
        /// </summary>
        private ArrayList _taskIdlist;
        private LoggingHelper m_EventLogger;

        internal Session(Guid taskId)
            : this(taskId, "User")
        {
        }

        /// <summary>
        /// A Guid.Empty task ID leaves the session with no task yet. _sessionType must be assigned
        /// before CreateBusinessObjects, because that call reads the type's object list.
        /// </summary>
        internal Session(Guid taskId, string sessionType)
        {
            this._taskIdlist = new ArrayList();
            this._sessionID = Guid.Empty;
            this._businessObjects = new Hashtable();
            this.m_EventLogger = new LoggingHelper("Session");
            this._sessionID = Guid.NewGuid();
            this._businessObjects = new Hashtable();
            if (!taskId.Equals(Guid.Empty))
            {
                this.AssociateTaskID(taskId);
            }
            this._sessionType = sessionType;
            this.CreateBusinessObjects();
        }

        /// <summary>
        /// Stores under the given name exactly as passed, replacing any earlier value, with no
        /// access-key lookup. An object added under a key that no configured name maps to is never
        /// notified, checkpointed or disposed by the lifecycle methods.
        /// </summary>
        public void AddBusinessObjectData(string name, object BO)
        {
            this._businessObjects[name] = BO;
        }

        public void AssociateTaskID(Guid taskId)
        {
            if (!this._taskIdlist.Contains(taskId))
            {
                this._taskIdlist.Add(taskId);
            }
        }

        public bool IsSessionForTask(Guid taskId)
        {
            return this._taskIdlist.Contains(taskId);
        }

        /// <summary>
        /// Uses exact, case-sensitive string equality. A null list from EnumerateCheckpoints counts
        /// as no checkpoints.
        /// </summary>
        private bool CheckpointExists(ICheckpointSupport checkpoint, string name)
        {
            string[] strArray = checkpoint.EnumerateCheckpoints();
            if (strArray == null)
            {
                return false;
            }
            foreach (string str in strArray)
            {
                if (str.Equals(name))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Any existing checkpoint with the same id is deleted first, so CreateCheckpoint always
        /// starts fresh. A failure is logged as a warning and the loop goes on to the other
        /// objects.
        /// </summary>
        public void CheckpointSession(string id)
        {
            string[] sessionObjectNames = this.GetSessionObjectNames(this._sessionType);
            foreach (string str in sessionObjectNames)
            {
                string businessObjectAccessKey = this.GetBusinessObjectAccessKey(str);
                ICheckpointSupport checkpoint = this._businessObjects[businessObjectAccessKey] as ICheckpointSupport;
                if (checkpoint != null)
                {
                    if (this.CheckpointExists(checkpoint, id))
                    {
                        checkpoint.DeleteCheckpoint(id);
                    }
                    if (!checkpoint.CreateCheckpoint(id))
                    {
                        this.m_EventLogger.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow, "could not checkpoint object: " + str + " to name: " + id);
                    }
                }
            }
        }

        /// <summary>
        /// All objects get SessionCancelled before any is disposed, so no notified object sees a
        /// sibling that is already disposed. Disposal then runs from the last configured name to
        /// the first, and every entry is removed whether or not it is disposable.
        /// </summary>
        public void CancelSession()
        {
            string[] sessionObjectNames = this.GetSessionObjectNames(this._sessionType);
            foreach (string str in sessionObjectNames)
            {
                string businessObjectAccessKey = this.GetBusinessObjectAccessKey(str);
                INotifyOnSessionEnd end = this._businessObjects[businessObjectAccessKey] as INotifyOnSessionEnd;
                if (end != null)
                {
                    end.SessionCancelled();
                }
            }
            for (int i = sessionObjectNames.Length - 1; i >= 0; i--)
            {
                string str3 = sessionObjectNames[i];
                string str4 = this.GetBusinessObjectAccessKey(str3);
                IDisposable local1 = this._businessObjects[str4] as IDisposable;
                if (local1 != null)
                {
                    local1.Dispose();
                }
                this._businessObjects.Remove(str4);
            }
        }

        /// <summary>
        /// Returns null when no Type is configured. If Type.GetType cannot resolve the name, it
        /// returns null, and the exception from Activator.CreateInstance is caught, logged and
        /// turned into null. Init runs before the caller stores the object, so Init cannot find
        /// this object through GetBusinessObject.
        /// </summary>
        private object CreateBusinessObject(string businessObjectName)
        {
            string subPath = @"Session\BusinessObjects\" + businessObjectName;
            string str2 = Cfg.GetString(subPath, "Type");
            if (str2 == null)
            {
                return null;
            }
            try
            {
                Type type = Type.GetType(str2);
                object obj2 = Activator.CreateInstance(type);
                INeedInit init = obj2 as INeedInit;
                if (init != null)
                {
                    init.Init(this);
                }
                return obj2;
            }
            catch (Exception exception)
            {
                this.m_EventLogger.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow, "Could not create session object: " + businessObjectName + "; " + str2 + "; exception:" + exception.ToString());
                return null;
            }
        }

        /// <summary>
        /// Only keys not yet present are created. A null stored after a failed creation still
        /// counts as present, so that object is not retried until its key is removed, as
        /// ResetSession does.
        /// </summary>
        private void CreateBusinessObjects()
        {
            string[] sessionObjectNames = this.GetSessionObjectNames(this._sessionType);
            foreach (string str in sessionObjectNames)
            {
                string businessObjectAccessKey = this.GetBusinessObjectAccessKey(str);
                if (!this._businessObjects.Contains(businessObjectAccessKey))
                {
                    this._businessObjects[businessObjectAccessKey] = this.CreateBusinessObject(str);
                }
            }
        }

        /// <summary>
        /// The index is keyed by configured object name, not by access key, and
        /// RestoreSessionFromCrashCheckpoint reads it the same way. An object whose own checkpoint
        /// fails is logged and left out, and the result can still be true. Only a failure to write
        /// the index file, or an exception from the loop, returns false.
        /// </summary>
        private bool CreateCrashChkPtData(string crashCheckpointDataFolder)
        {
            bool flag = true;
            try
            {
                Hashtable graph = new Hashtable();
                string[] sessionObjectNames = this.GetSessionObjectNames(this._sessionType);
                foreach (string str2 in sessionObjectNames)
                {
                    string businessObjectAccessKey = this.GetBusinessObjectAccessKey(str2);
                    ISessionCrashChkptSupport support = this._businessObjects[businessObjectAccessKey] as ISessionCrashChkptSupport;
                    if (support != null)
                    {
                        string objCheckptDataFilePath = null;
                        if (support.CreateCrashCheckPt(crashCheckpointDataFolder, out objCheckptDataFilePath))
                        {
                            graph[str2] = objCheckptDataFilePath;
                        }
                        else
                        {
                            this.m_EventLogger.LogErr("CreateCrashChkPtData - failed to create crash checkpoint data for business object with key = " + str2);
                        }
                    }
                }
                string path = null;
                try
                {
                    path = this.CrashChkPtFilePath(crashCheckpointDataFolder);
                    using (FileStream stream = new FileStream(path, FileMode.Create))
                    {
                        new BinaryFormatter().Serialize(stream, graph);
                    }
                }
                catch (Exception exception)
                {
                    this.m_EventLogger.LogErr("CreateCrashChkPtData - writing Session data to file(\"{0}\") failed with exception: {1}", path, exception);
                    // Deletes the partly written index so a later restore does not read a
                    // truncated file.
                    FileHelper.DeleteFile(path, null);
                    flag = false;
                }
            }
            catch (Exception exception2)
            {
                this.m_EventLogger.LogErr("CreateCrashChkPtData - processing failed with exception: {0}", exception2);
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// For example, "C:\data" and "C:\data\" both give "C:\data\SessionCrashChkPtData".
        /// </summary>
        private string CrashChkPtFilePath(string crashCheckpointDataFolder)
        {
            string str = crashCheckpointDataFolder;
            if (!str.EndsWith(@"\"))
            {
                str = str + @"\";
            }
            return (str + "SessionCrashChkPtData");
        }

        /// <summary>
        /// Releases nothing. Business objects are disposed only by CancelSession, EndSession,
        /// ResetSession, ContinueSession and the restore methods.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Same two-pass order as CancelSession, but objects get SessionCompleted. The current
        /// language is then set back to the primary one.
        /// </summary>
        public void EndSession()
        {
            string[] sessionObjectNames = this.GetSessionObjectNames(this._sessionType);
            foreach (string str in sessionObjectNames)
            {
                string businessObjectAccessKey = this.GetBusinessObjectAccessKey(str);
                INotifyOnSessionEnd end = this._businessObjects[businessObjectAccessKey] as INotifyOnSessionEnd;
                if (end != null)
                {
                    end.SessionCompleted();
                }
            }
            for (int i = sessionObjectNames.Length - 1; i >= 0; i--)
            {
                string str3 = sessionObjectNames[i];
                string str4 = this.GetBusinessObjectAccessKey(str3);
                IDisposable local1 = this._businessObjects[str4] as IDisposable;
                if (local1 != null)
                {
                    local1.Dispose();
                }
                this._businessObjects.Remove(str4);
            }
            Languages.Current = Languages.Primary;
        }

        /// <summary>
        /// Works in a single pass. Each object first gets NewTask; then any object marked
        /// IRemoveOnNewTask is disposed and removed, and it is not recreated here. Removing entries
        /// is safe during the loop because the loop walks the name array, not the table.
        /// </summary>
        public void ContinueSession()
        {
            string[] sessionObjectNames = this.GetSessionObjectNames(this._sessionType);
            foreach (string str in sessionObjectNames)
            {
                string businessObjectAccessKey = this.GetBusinessObjectAccessKey(str);
                INotifyOnNewTask task = this._businessObjects[businessObjectAccessKey] as INotifyOnNewTask;
                if (task != null)
                {
                    task.NewTask();
                }
                IRemoveOnNewTask task2 = this._businessObjects[businessObjectAccessKey] as IRemoveOnNewTask;
                if (task2 != null)
                {
                    if (task2 is IDisposable)
                    {
                        ((IDisposable)task2).Dispose();
                    }
                    this._businessObjects.Remove(businessObjectAccessKey);
                }
            }
        }

        /// <summary>
        /// Catches anything that escapes CreateCrashChkPtData and turns it into false.
        /// </summary>
        public bool CreateCrashCheckpointForSession(string crashCheckpointDataFolder)
        {
            bool flag = false;
            try
            {
                flag = this.CreateCrashChkPtData(crashCheckpointDataFolder);
            }
            catch (Exception exception)
            {
                this.m_EventLogger.LogErr("CreateCrashCheckpointForSession - failed with exception: {0}", exception);
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Takes an access key. Both a missing key and a failed creation give null.
        /// </summary>
        public object GetBusinessObject(string name)
        {
            return this._businessObjects[name];
        }

        /// <summary>
        /// Passes the object name as the default, so a name with no AccessKey setting is its own
        /// key.
        /// </summary>
        private string GetBusinessObjectAccessKey(string businessObjectName)
        {
            string subPath = @"Session\BusinessObjects\" + businessObjectName;
            return Cfg.GetString(subPath, "AccessKey", businessObjectName);
        }

        /// <summary>
        /// Only the whole string is trimmed, so "A, B" splits into "A" and " B", and the second
        /// entry keeps its leading space. A missing or empty setting gives an empty array, which
        /// turns every lifecycle method into a no-op.
        /// </summary>
        private string[] GetSessionObjectNames(string sessionType)
        {
            if (!Cfg.ValueExists(@"Session\SessionTypes\" + sessionType, "SessionObjects"))
            {
                return new string[0];
            }
            string str = Cfg.GetString(@"Session\SessionTypes\" + sessionType, "SessionObjects");
            if ((str == null) || (str.Length == 0))
            {
                return new string[0];
            }
            string str2 = str.Trim();
            return str2.Split(new char[] { ',' });
        }

        /// <summary>
        /// Walks the list in reverse. Each object is notified and disposed before the next one is
        /// touched, which differs from the two-pass order of CancelSession. Disposal depends on the
        /// INotifyOnSessionEnd cast, so an object is disposed only when it implements both
        /// interfaces, but every entry is removed. CreateBusinessObjects then builds a fresh set.
        /// </summary>
        public void ResetSession()
        {
            string[] sessionObjectNames = this.GetSessionObjectNames(this._sessionType);
            for (int i = sessionObjectNames.Length - 1; i >= 0; i--)
            {
                string str = sessionObjectNames[i];
                string businessObjectAccessKey = this.GetBusinessObjectAccessKey(str);
                INotifyOnSessionEnd end = this._businessObjects[businessObjectAccessKey] as INotifyOnSessionEnd;
                if (end != null)
                {
                    end.SessionCompleted();
                }
                if (end is IDisposable)
                {
                    ((IDisposable)end).Dispose();
                }
                this._businessObjects.Remove(businessObjectAccessKey);
            }
            this.CreateBusinessObjects();
        }

        /// <summary>
        /// Returns false without changing any object when the index file cannot be read.
        /// </summary>
        public bool RestoreSessionFromCrashCheckpoint(string crashCheckpointDataFolder)
        {
            bool flag = true;
            string path = null;
            Hashtable hashtable = null;
            try
            {
                path = this.CrashChkPtFilePath(crashCheckpointDataFolder);
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    hashtable = (Hashtable)new BinaryFormatter().Deserialize(stream);
                }
            }
            catch (Exception exception)
            {
                this.m_EventLogger.LogErr("RestoreSessionFromCrashCheckpoint - deserializing the Session data from file(\"{0}\") failed with exception: {1}", path, exception);
                hashtable = null;
            }
            if (hashtable == null)
            {
                this.m_EventLogger.LogErr("RestoreSessionFromCrashCheckpoint - did not get the Session data from file(\"{0}\"), cannot restore other business objects", path);
                return false;
            }
            try
            {
                string[] sessionObjectNames = this.GetSessionObjectNames(this._sessionType);
                // First pass: each current object that supports crash checkpoints is replaced by
                // the object deserialized from its own file, and the old instance is disposed
                // after the swap. A name missing from the index is logged, and the current object
                // stays. An exception while opening or reading one file ends both passes and makes
                // the result false.
                foreach (string str2 in sessionObjectNames)
                {
                    string businessObjectAccessKey = this.GetBusinessObjectAccessKey(str2);
                    ISessionCrashChkptSupport support = this._businessObjects[businessObjectAccessKey] as ISessionCrashChkptSupport;
                    if (support != null)
                    {
                        string file = (string)hashtable[str2];
                        if (file == null)
                        {
                            this.m_EventLogger.LogErr("RestoreSessionFromCrashCheckpoint - no crash checkpoint data for business object with key = {0}", str2);
                            continue;
                        }
                        object obj2 = null;
                        using (FileStream stream2 = new FileStream(file, FileMode.Open, FileAccess.Read))
                        {
                            obj2 = new BinaryFormatter().Deserialize(stream2);
                        }
                        if (obj2 != null)
                        {
                            object obj3 = this._businessObjects[businessObjectAccessKey];
                            this._businessObjects[businessObjectAccessKey] = obj2;
                            if (obj3 is IDisposable)
                            {
                                ((IDisposable)obj3).Dispose();
                            }
                            continue;
                        }
                        this.m_EventLogger.LogErr("RestoreSessionFromCrashCheckpoint - restored the business object with key = {0} but it is null", str2);
                    }
                }
                // Second pass: runs only after every replacement is done, so each
                // RestoreFromCrashCheckPt call sees the full restored set. It also covers objects
                // that were not replaced.
                foreach (string str3 in sessionObjectNames)
                {
                    string str4 = this.GetBusinessObjectAccessKey(str3);
                    ISessionCrashChkptSupport support2 = this._businessObjects[str4] as ISessionCrashChkptSupport;
                    if (support2 != null)
                    {
                        ISessionCrashChkptSupport support3 = support2;
                        if (!support3.RestoreFromCrashCheckPt(this))
                        {
                            this.m_EventLogger.LogErr("RestoreSessionFromCrashCheckpoint - the call to RestoreFromCrashCheckPt on the restored business object with key = {0} failed", str3);
                        }
                    }
                }
            }
            catch (Exception exception2)
            {
                this.m_EventLogger.LogErr("RestoreSessionFromCrashCheckpoint - restoring the business objects using the Session data from file(\"{0}\") failed with exception: {1}", path, exception2);
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// An object that has no checkpoint with this id is disposed and removed, and it is not
        /// recreated here. An object that has one restores from it, and a failure is only logged.
        /// </summary>
        public void RestoreSession(string id)
        {
            string[] sessionObjectNames = this.GetSessionObjectNames(this._sessionType);
            foreach (string str in sessionObjectNames)
            {
                string businessObjectAccessKey = this.GetBusinessObjectAccessKey(str);
                ICheckpointSupport checkpoint = this._businessObjects[businessObjectAccessKey] as ICheckpointSupport;
                if (checkpoint != null)
                {
                    if (!this.CheckpointExists(checkpoint, id))
                    {
                        if (checkpoint is IDisposable)
                        {
                            ((IDisposable)checkpoint).Dispose();
                        }
                        this._businessObjects.Remove(businessObjectAccessKey);
                    }
                    else if (!checkpoint.RestoreFromCheckpoint(id))
                    {
                        this.m_EventLogger.LogEvent(EventSeverity.Warning, EventCategory.ControlFlow, "Failure restoring object: " + str + " from checkpoint: " + id);
                    }
                }
            }
        }

        /// <summary>
        /// A new Guid is generated in each constructor, independent of the task IDs.
        /// </summary>
        public Guid SessionId
        {
            get
            {
                return this._sessionID;
            }
        }
    }
}
