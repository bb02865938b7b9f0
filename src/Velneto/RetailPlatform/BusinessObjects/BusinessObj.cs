/*
 * Holds the state shared by every business object and the members that work the same for rows and
 * collections. That state is its factory, its own and its parent's BOInfo, its DataTable and its
 * identifying row. Update, ToString and Dispose each lock the object's own sync root. Each one
 * then hands the work to abstract methods that subclasses implement. Update collects changes
 * through GetTableUpdateInfo and passes them to the factory. ToString with a tree walks nodes
 * through VisitAllNodes, calling the pre and post visit methods by name.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.Data;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// The base of every business object (Row, RowCollectionBase): the factory that made it, its BOInfo and
    /// its parent's, the ADO.NET DataTable it lives in and the data row that identifies it, and the
    /// IBusinessObj members that work the same for rows and collections.
    /// </summary>
    public abstract class BusinessObj : IBusinessObj
    {
        // The type used to call the visit methods by name (VisitAllNodes).
        protected static Type s_type = typeof(BusinessObj);

        /// <summary>
        /// Each object has its own lock, so calls on different BOs don't block each other.
        /// </summary>
        protected object m_syncRoot;
        protected BOFactoryImpl m_factory;
        protected BOInfo m_boInfo;
        protected BOInfo m_parentBOInfo;
        protected DataTable m_dataTable;
        protected DataColumnCollection m_dataColumns;
        protected DataRowCollection m_dataRows;
        protected DataRow m_idDataRow;
        protected bool m_dataSetRoot;
        protected object m_id;
        protected bool m_disposed;

        /// <summary>
        /// dataTable must not be null, because its Columns and Rows are read at once.
        /// </summary>
        protected BusinessObj(BOFactoryImpl factory, DataTable dataTable, BOInfo boInfo, BOInfo parentBOInfo, DataRow idDataRow, bool dataSetRoot)
        {
            m_syncRoot = new object();
            m_factory = factory;
            m_boInfo = boInfo;
            m_parentBOInfo = parentBOInfo;
            m_dataTable = dataTable;
            m_dataColumns = dataTable.Columns;
            m_dataRows = dataTable.Rows;
            m_idDataRow = idDataRow;
            m_dataSetRoot = dataSetRoot;
            // The constructor leaves the id null, and IdString then shows it as "null".
            m_id = null;
            m_disposed = false;
        }

        public BOInfo Info
        {
            get { return m_boInfo; }
        }

        public BOInfo ParentInfo
        {
            get { return m_parentBOInfo; }
        }

        public DataTable Table
        {
            get { return m_dataTable; }
        }

        #region IBusinessObj Members

        public bool PseudoBO
        {
            get { return m_boInfo.m_pseudoBO; }
        }

        public bool Disposed
        {
            get { return m_disposed; }
        }

        public object Id
        {
            get { return m_id; }
        }

        public string IdString
        {
            // For a BO named Order with id 42 this gives "Order(42)", which is used in log and
            // error text.
            get { return Name + "(" + (m_id == null ? "null" : m_id.ToString()) + ")"; }
        }

        public string Name
        {
            get { return m_boInfo.m_boName; }
        }

        public virtual void Update()
        {
            Update(false);
        }

        /// <summary>
        /// Writes this BO's changes (and its children's with updateTree) to the data store in one transaction.
        /// </summary>
        public virtual void Update(bool updateTree)
        {
            lock (m_syncRoot)
            {
                try
                {
                    // A disposed BO throws here, and the catch below wraps the error as
                    // "Update(False) failed on Order(42)!".
                    if (Disposed)
                    {
                        throw new Exception("Orphaned object!");
                    }

                    ArrayList insertList = new ArrayList();
                    ArrayList tableUpdateInfoList = new ArrayList();
                    GetTableUpdateInfo(insertList, tableUpdateInfoList, updateTree);
                    // When no table has changes, the factory and the data store are not called.
                    if (tableUpdateInfoList.Count > 0)
                    {
                        m_factory.UpdateBusinessObj(insertList, tableUpdateInfoList, true);
                    }

                    Logger.LogDebug("Update(" + updateTree + ") - " + IdString);
                }
                catch (Exception exc)
                {
                    throw new Exception("Update(" + updateTree + ") failed on " + IdString + "!", exc);
                }
            }
        }

        public string ToString(bool includeFields)
        {
            return ToString(includeFields, false, 0);
        }

        public string ToString(bool includeFields, bool includeTree, uint numIndentSpaces)
        {
            lock (m_syncRoot)
            {
                StringBuilder boString = new StringBuilder();
                // indentLevel starts at 1. The same array goes to both the pre and post visits, so
                // the by-ref indent level that one visit changes is what the next visit reads.
                object[] visitParams = new object[] { includeFields, (int) numIndentSpaces, 1, boString };
                if (includeTree)
                {
                    VisitAllNodes("BOToStringPreVisit", visitParams, "BOToStringPostVisit", visitParams);
                }
                else
                {
                    // Without the tree, only this node is written, at indent level 1.
                    int indentLevel = 1;
                    BOToStringPreVisit(includeFields, (int) numIndentSpaces, ref indentLevel, boString);
                }
                return boString.ToString();
            }
        }

        public override string ToString()
        {
            return ToString(false);
        }

        /// <summary>
        /// Releases this BO and its children (nothing is deleted from the data store).
        /// </summary>
        public void Dispose()
        {
            lock (m_syncRoot)
            {
                // A second Dispose does nothing.
                if (!m_disposed)
                {
                    // No delete list is passed, so the BO and its children are released without
                    // queuing deletes.
                    DisposeBO(false, null);
                }
            }
        }

        #endregion

        /// <summary>
        /// Called after a node's children were visited by ToString(..., true, ...): back one indent level.
        /// </summary>
        public virtual void BOToStringPostVisit(bool includeFields, int numIndentSpaces, ref int indentLevel, StringBuilder boString)
        {
            // Undoes the level the pre visit added for this node, so its siblings print at the
            // same indent.
            indentLevel--;
        }

        public abstract void BOToStringPreVisit(bool includeFields, int numIndentSpaces, ref int indentLevel, StringBuilder boString);

        public abstract void Clone(XmlBaseConfig config, BusinessObj clone, HybridDictionary origToCloneMap, ArrayList fieldXrefList);

        public abstract void DisposeBO(bool useDeleteList, BODeleteList deleteList);

        public abstract void GetTableUpdateInfo(ArrayList insertList, ArrayList tableUpdateInfoList, bool updateTree);

        public abstract void GetXml(XmlTextWriter xmlTextWriter, XmlBaseMiningConfig config);

        public abstract void VisitAllNodes(string preMethodName, object[] preMethodParams, string postMethodName, object[] postMethodParams);
    }
}
