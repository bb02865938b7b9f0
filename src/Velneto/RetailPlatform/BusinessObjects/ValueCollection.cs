/*
 * Stores single values as child rows. Each added value becomes a new child row, created through
 * the factory with only the value column set and then added to the collection under the shared
 * sync lock. AddValue returns a zero-based index and Add turns it into a one-based position, while
 * cloning rebuilds each row by adding its value again.
 */
namespace Velneto.RetailPlatform.BusinessObjects
{
    using Velneto.RetailPlatform.BusinessObjects.CCLCOMDefs;
    using Velneto.RetailPlatform.Logging;
    using System;
    using System.Data;
    using System.Runtime.CompilerServices;

    public class ValueCollection : ValueCollectionBase, IValueCollection, IValueCollectionBase, IRowCollectionBase, IBusinessObj, IEpxLogoCollection, IEpxValueCollection2, IEpxBaseValueCollection2, IEpxBOCollectionBase, IEpxBaseFactoryObject, IEpxBackPrintLineCollection
    {
        public ValueCollection(BOFactoryImpl factory, DataTable dataTable, BOInfo boInfo, BOInfo parentBOInfo, DataRow idDataRow, bool dataSetRoot) : base(factory, dataTable, boInfo, parentBOInfo, idDataRow, dataSetRoot)
        {
        }

        public int AddValue(object value)
        {
            lock (this.m_syncRoot)
            {
                // Every failure, including the null and disposed checks below, reaches the caller
                // wrapped in an exception naming the value and IdString.
                try
                {
                    if (value == null)
                    {
                        throw new Exception("Null argument(s) on call!");
                    }
                    if (base.Disposed)
                    {
                        throw new Exception("Orphaned object!");
                    }
                    object[] objArray = new object[] { value };
                    Row item = (Row) base.m_factory.AddChildObject(this, base.m_boInfo.m_boName, base.m_childBOName, base.m_parentDataRow, new string[] { base.m_valueColumnName }, objArray, null);
                    // The count is read before AddRow, so it is the number of rows before the add:
                    // with three rows present, the new value gets index 3.
                    int count = base.m_collection.Count;
                    base.AddRow(item);
                    Logger.LogDebug(string.Concat(new object[] { "AddValue(", value, ") index=", count, " - ", base.IdString }));
                    return count;
                }
                catch (Exception exception)
                {
                    throw new Exception(string.Concat(new object[] { "AddValue(", value, ") on ", base.IdString, " failed!" }), exception);
                }
            }
        }

        public object Add(object newVal)
        {
            try
            {
                int index = this.AddValue(newVal);
                // Converts to a one-based position, so index 0 becomes 1.
                return (index + 1);
            }
            catch (Exception exception)
            {
                string message = "IEpxValueCollection2->Add() on " + base.IdString + " failed! " + exception.ToString();
                Logger.LogError(message);
                throw new Exception(message, exception);
            }
        }

        protected override Row CloneInMemoryMember(RowCollectionBase clone, Row row)
        {
            ValueCollection collection = (ValueCollection) clone;
            // Copies only the value column of the source row, then fetches the new row through the
            // index AddValue returned.
            int index = collection.AddValue(row[base.m_valueColumnIndex]);
            return (Row) collection[index];
        }
    }
}
