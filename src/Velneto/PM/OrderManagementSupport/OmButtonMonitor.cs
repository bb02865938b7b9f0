/*
 * Holds one task's name, its EpxTaskState and the name of its worker as a plain record. Every
 * field can be read and replaced through a property, so an instance can be filled either all at
 * once or field by field.
 */
using EPXGUSMONITORWORKERLib;
using CyteRa;
using EPXRECIPELib;

using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.OrderManagementSupport
{
    public class OmTaskInfo
    {
        private string m_strName;
        private EpxTaskState m_eState;
        private string m_workerName;

        // public parameterless constructor is needed for serialization
        public OmTaskInfo()
        {
        }
        /// <summary>
        /// Stores the three values exactly as given, with no checks, so null or empty names are
        /// kept as they are.
        /// </summary>
        public OmTaskInfo(string strName, EpxTaskState eState, string strWorkerName)
        {
            m_strName = strName;
            m_eState = eState;
            m_workerName = strWorkerName;
        }
        public EpxTaskState State
        {
            get { return m_eState; }
            set { m_eState = value; }
        }
        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }
        public string WorkerName
        {
            get { return m_workerName; }
            set { m_workerName = value; }
        }
    }
}
