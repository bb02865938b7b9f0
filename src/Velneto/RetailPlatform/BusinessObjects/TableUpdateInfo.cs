/*
 * Carries one BO's pending write: its name, whether an insert is needed, the data row and a column
 * list. The constructor gives each value its own empty list, but a default-initialised struct has
 * a null list.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using Velneto.RetailPlatform.Logging;
    using System.Collections;
    using System.Data;
    using System.Runtime.CompilerServices;

    public struct TableUpdateInfo
    {
        public string m_boName;
        public bool m_insertNeeded;
        public DataRow m_dataRow;
        public ArrayList m_dataColumnList;

        public TableUpdateInfo(string boName)
        {
            this.m_boName = boName;
            this.m_insertNeeded = false;
            this.m_dataRow = null;
            this.m_dataColumnList = new ArrayList();
        }
    }
}
