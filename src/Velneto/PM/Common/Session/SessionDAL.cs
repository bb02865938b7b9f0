/*
 * Keeps every Session in one static Hashtable keyed by session id, so all callers in the process
 * share the same table. CreateSession adds a session, GetSession and GetSessionByTaskId look one
 * up, and RemoveSession disposes a session and then drops it.
 */
namespace Velneto.PM.Common.Session
{
    using System;
    using System.Collections;

    public class SessionDAL
    {
        private static Hashtable _sessions = new Hashtable();

        public SessionDAL()
        {
        }

        public static Session GetSession(Guid sessionID)
        {
            // A missing id yields null, because the Hashtable indexer returns null for a key it
            // does not hold.
            return (Session) _sessions[sessionID];
        }

        public static Session GetSessionByTaskId(Guid taskId)
        {
            Session session = null;
            // This is a linear scan that returns the first match in Hashtable order, or null when
            // no session has the task.
            foreach (object obj2 in _sessions.Values)
            {
                if (((Session) obj2).IsSessionForTask(taskId))
                {
                    session = (Session) obj2;
                    break;
                }
            }
            return session;
        }

        public static Session CreateSession(Guid taskId)
        {
            Session session2 = new Session(taskId);
            // A session whose id is already stored replaces the existing entry.
            _sessions[session2.SessionId] = session2;
            return session2;
        }

        public static Session CreateSession(Guid taskId, string sessionType)
        {
            Session session = new Session(taskId, sessionType);
            _sessions[session.SessionId] = session;
            return session;
        }

        public static void RemoveSession(Guid sessionID)
        {
            Session session = GetSession(sessionID);
            if (session != null)
            {
                session.Dispose();
                // An unknown id is a no-op, so nothing is disposed twice through this path.
                _sessions.Remove(sessionID);
            }
        }
    }
}
