/*
 * Keeps objects keyed by task Guid in one static Hashtable shared by every SomeObjectDAL instance;
 * get returns null and remove does nothing for an unknown id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace Velneto.PM.Common.DataAccessLayer
{
    public class SomeObjectDAL
    {
        #region			-		Data Members				-
        static Hashtable _taskObjectTable = new Hashtable();
        #endregion

        #region			-		Constructor				-

        public SomeObjectDAL()
        {
        }

        #endregion

        public void RemoveTaskObject(Guid taskId)
        {
            if (_taskObjectTable.ContainsKey(taskId))
            {
                _taskObjectTable.Remove(taskId);
            }
        }

        public void CreateTaskObject(Guid taskId, object value)
        {
            // Indexer assignment replaces an existing entry for the same taskId rather than
            // throwing as Add would.
            _taskObjectTable[taskId] = value;
        }

        public object GetTaskObject(Guid taskId)
        {
            // Null is also returned when a taskId was stored with a null value.
            object val = null;
            if (_taskObjectTable.ContainsKey(taskId))
            {
                val = _taskObjectTable[taskId];
            }
            return val;
        }
    }
}
