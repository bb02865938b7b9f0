/*
 * Base for collections whose elements are child rows, each holding one value column, and exposes
 * that column by position. The constructor reads the value column name from the table's
 * ValueColName property, requires exactly one child BO type, and caches the column ordinal.
 * GetValue and SetValue take zero-based positions under the sync lock. get_Value and put_Value are
 * the one-based interface versions: they subtract one, then log and rewrap any failure.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using Velneto.RetailPlatform.BusinessObjects.CCLCOMDefs;
    using Velneto.RetailPlatform.Logging;
    using System;
    using System.Data;
    using System.Runtime.CompilerServices;

    public abstract class ValueCollectionBase : RowCollectionBase, IValueCollectionBase, IRowCollectionBase, IBusinessObj, IEpxBaseValueCollection2, IEpxBOCollectionBase, IEpxBaseFactoryObject
    {
        protected string m_valueColumnName;
        protected string m_childBOName;
        protected int m_valueColumnIndex;

        public ValueCollectionBase(BOFactoryImpl factory, DataTable dataTable, BOInfo boInfo, BOInfo parentBOInfo, DataRow idDataRow, bool dataSetRoot) : base(factory, dataTable, boInfo, parentBOInfo, idDataRow, dataSetRoot)
        {
            this.m_valueColumnName = (string) this.m_dataTable.ExtendedProperties["ValueColName"];
            // The array is sized to the child count and checked before copying, so a wrong count
            // fails with a configuration message.
            string[] strArray = new string[boInfo.m_childInfoMap.Count];
            if (strArray.Length != 1)
            {
                throw new Exception("Configuration error - Construction of " + base.IdString + " failed because its child count is not equal to 1!");
            }
            boInfo.m_childInfoMap.Keys.CopyTo(strArray, 0);
            this.m_childBOName = strArray[0];
            // The cached ordinal spares a name lookup on every access; the value column must exist
            // or construction fails.
            this.m_valueColumnIndex = this.m_dataColumns[this.m_valueColumnName].Ordinal;
        }

        public object GetValue(int index)
        {
            lock (this.m_syncRoot)
            {
                try
                {
                    // A disposed collection refuses any access.
                    if (base.Disposed)
                    {
                        throw new Exception("Orphaned object!");
                    }
                    Row row = (Row) this.m_collection[index];
                    object obj2 = row[this.m_valueColumnIndex];
                    Logger.LogDebug(string.Concat(new object[] { obj2, "=GetValue(", index, ") - ", base.IdString }));
                    return obj2;
                }
                catch (Exception exception)
                {
                    // Any failure, including an index out of range, is rewrapped with the index
                    // and the id string.
                    throw new Exception(string.Concat(new object[] { "GetValue(", index, ") on ", base.IdString, " failed!" }), exception);
                }
            }
        }

        public void SetValue(int index, object value)
        {
            lock (this.m_syncRoot)
            {
                try
                {
                    // Null is rejected before the row is touched, and that error is then rewrapped
                    // below like any other.
                    if (value == null)
                    {
                        throw new Exception("Null argument(s) on call!");
                    }
                    if (base.Disposed)
                    {
                        throw new Exception("Orphaned object!");
                    }
                    Row row = (Row) this.m_collection[index];
                    row[this.m_valueColumnIndex] = value;
                    Logger.LogDebug(string.Concat(new object[] { "SetValue(", index, ", ", value, ") - ", base.IdString }));
                }
                catch (Exception exception)
                {
                    throw new Exception(string.Concat(new object[] { "SetValue(", index, ", ", value, ") on ", base.IdString, " failed!" }), exception);
                }
            }
        }

        public object get_Value(int Index)
        {
            try
            {
                // One-based: Index 1 reads element 0, so Index 0 fails in GetValue and its error
                // comes back wrapped twice, once there and once here.
                return this.GetValue(Index - 1);
            }
            catch (Exception exception)
            {
                string message = "IEpxBaseValueCollection2->get_Value() on " + base.IdString + " failed! " + exception.ToString();
                Logger.LogError(message);
                throw new Exception(message, exception);
            }
        }

        public void put_Value(int Index, object newVal)
        {
            try
            {
                this.SetValue(Index - 1, newVal);
            }
            catch (Exception exception)
            {
                string message = "IEpxBaseValueCollection2->put_Value() on " + base.IdString + " failed! " + exception.ToString();
                Logger.LogError(message);
                throw new Exception(message, exception);
            }
        }
    }
}
