namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Data;

    /// <summary>
    ///		RowCollection business object.
    /// </summary>
    public class DelayedInsertRowCollection : RowCollectionBase, IRowCollection
	{

		/// <summary>
		/// Constructor called only from BOFactoryImpl.
		/// </summary>
		public DelayedInsertRowCollection(BOFactoryImpl factory, DataTable dataTable, BOInfo boInfo, BOInfo parentBOInfo, DataRow idDataRow, bool dataSetRoot):
			base(factory, dataTable, boInfo, parentBOInfo, idDataRow, dataSetRoot)
		{}

		/// <summary>
		/// This is not used in this class since the primary key must be supplied with the AddRow() call.
		/// </summary>
		/// <returns>IRow</returns>
		public IRow AddRow()
		{
			throw new Exception(m_boInfo.m_boName + " is a delayed insert row collection and you must use the AddRow(primaryKey) method to add rows!");
		}

		/// <summary>
		/// Add a row to this collection, with the specified primary key.
		/// Note: this row is not actually inserted in the database until the LastModified field is set.
		/// </summary>
		/// <param name="primaryKey"></param>
		/// <returns>IRow</returns>
		public IRow AddRow(string primaryKey)
		{
			lock (m_syncRoot)
			{
				try
				{
					if (primaryKey == null)
					{
						throw new Exception("Null argument(s) on call!");
					}
					if (Disposed)
					{
						throw new Exception("Orphaned object!");
					}

					string[] childNames = new string[1];
					m_boInfo.m_childInfoMap.Keys.CopyTo(childNames, 0);

					Row row = (Row)m_factory.AddChildObject(this, m_boInfo.m_boName, childNames[0], m_parentDataRow, primaryKey);
					AddRow(row);

					Logger.LogDebug("AddRow(" + primaryKey + ") on " + IdString + " added " + row.IdString);
					return row;
				}
				catch (Exception e)
				{
					throw new Exception("AddRow(" + primaryKey + ") failed on " + IdString + "!", e);
				}
			}
		}
	}
}
