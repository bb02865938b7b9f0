using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Reflection;
using System.Text;
using Velneto.RetailPlatform.BusinessObjects.CCLCOMDefs;
using Velneto.RetailPlatform.Logging;
using System.Xml;

namespace Velneto.RetailPlatform.BusinessObjects
{
	public class RowCollectionBase : BusinessObj, IRowCollectionBase, IEpxBOCollectionBase
	{
		protected DataRow m_parentDataRow;
		protected string m_selectFilterBase;
		protected ArrayList m_collection;
		protected HybridDictionary m_idToRowMap;
		protected BusinessObj m_parentBO;

		public RowCollectionBase(BOFactoryImpl factory, DataTable dataTable, BOInfo boInfo, BOInfo parentBOInfo, DataRow idDataRow, bool dataSetRoot)
			: base(factory, dataTable, boInfo, parentBOInfo, idDataRow, dataSetRoot)
		{
			m_parentDataRow = idDataRow;

			StringBuilder fb = new StringBuilder(boInfo.FilterBase);

			if (m_parentDataRow != null)
			{
				m_id = m_parentDataRow[m_parentBOInfo.m_tableInfo.m_idColumnName];

				TableInfo.AppendFilterString(parentBOInfo, boInfo, idDataRow, fb);
			}

			// We cache the filter base. Note that we cannot do other
			// modifications to the filter base after the constructor!
			// This is because subclasses, such as ExtendedDataCollection,
			// may modified the filter base in this constructor. If this
			// happens, we cannot modified our cache!
			m_selectFilterBase = fb.ToString();

			m_collection = new ArrayList();
			m_idToRowMap = new HybridDictionary();
		}

		public void Init(BusinessObj parentBO)
		{
			m_parentBO = parentBO;
		}

		public string BuildFilterFromCollection(string keyName, string fieldName)
		{
			lock (m_syncRoot)
			{
				try
				{
					// Check arguments.
					if (keyName == null || fieldName == null)
						throw new Exception("Null argument(s) on call!");

					// Check to see if we have been disposed.
					if (Disposed)
						throw new Exception("Orphaned object!");

					if (RowCount == 0)
					{
						return "";
					}

					// Get the index of the specified field.
					int fieldIndex = ((IRow)m_collection[0]).GetFieldIndex(fieldName);

					if (fieldIndex == -1)
						throw new Exception("invalid fieldName");

					object[] fieldValues = GetUniqueFieldList(fieldName);
					string result = BuildFilterFromList(keyName, fieldValues);

					Logger.LogDebug("BuildFilter(" + keyName + ", " + fieldName + ") - " + IdString);

					return result;
				}
				catch (Exception e)
				{
					throw new Exception("BuildFilter(" + keyName + ", " + fieldName + ") on " + IdString + " failed!", e);
				}
			}
		}

		public string BuildFilterFromList(string keyName, object[] fieldValues)
		{
			lock (m_syncRoot)
			{
				try
				{
					// Check arguments.
					if (keyName == null || fieldValues == null)
						throw new Exception("Null argument(s) on call!");

					if (fieldValues.Length == 0)
						throw new Exception("fieldValues has zero length.");

					// Check to see if we have been disposed.
					if (Disposed)
						throw new Exception("Orphaned object!");

					StringBuilder sb = new StringBuilder();

					foreach (object fieldValue in fieldValues)
					{
						if (fieldValue != null)
						{
							sb.Append(keyName + "='" + fieldValue.ToString().Replace("'", "''") + "' OR ");
						}
						else
						{
							sb.Append(keyName + " IS NULL OR ");
						}
					}

					// Remove the last " OR ";
					sb.Remove(sb.Length - 4, 4);

					Logger.LogDebug("BuildFilterFromList() - " + IdString);

					return sb.ToString();
				}
				catch (Exception e)
				{
					throw new Exception("BuildFilterFromList() on " + IdString + " failed!", e);
				}
			}
		}

		public void ClearRow(int index)
		{
			lock (m_syncRoot)
			{
				try
				{
					// Check to see if we have been disposed.
					if (Disposed)
						throw new Exception("Orphaned object!");

					Row row = (Row)m_collection[index];

					m_collection.RemoveAt(index);
					m_idToRowMap.Remove(row.Id);

					row.DisposeBO(false, null);

					Logger.LogDebug("ClearRow(" + index + ") - " + IdString);
				}
				catch (Exception e)
				{
					throw new Exception("ClearRow(" + index + ") on " + IdString + " failed!", e);
				}
			}
		}

		public void ClearRow(IRow row)
		{
			lock (m_syncRoot)
			{
				try
				{
					// Check arguments.
					if (row == null)
						throw new Exception("Null argument(s) on call!");

					// Check to see if we have been disposed.
					if (Disposed)
						throw new Exception("Orphaned object!");

					int rowIndex = m_collection.IndexOf(row);

					if (rowIndex >= 0)
					{
						Logger.LogDebug("ClearRow(IRow) index=" + rowIndex + " - " + IdString);

						ClearRow(rowIndex);
					}
					else
					{
						throw new Exception("Specified row is not in collection!");
					}
				}
				catch (Exception e)
				{
					throw new Exception("ClearRow(IRow) on " + IdString + " failed!", e);
				}
			}
		}

		public void ClearRows()
		{
			lock (m_syncRoot)
			{
				try
				{
					// Check to see if we have been disposed.
					if (Disposed)
						throw new Exception("Orphaned object!");

					// We have to set the m_parentBO member of row objects
					// that we have just thrown away to null.
					foreach (Row row in m_collection)
					{
						row.DisposeBO(false, null);
					}

					m_collection.Clear();
					m_idToRowMap.Clear();
				}
				catch (Exception e)
				{
					throw new Exception("Clear() on " + IdString + " failed!", e);
				}
			}
		}

		public void ClearRows(int lowIndex, int highIndex)
		{
			lock (m_syncRoot)
			{
				try
				{
					// Check arguments.
					if (lowIndex > highIndex)
						throw new Exception("Client Error - (lowIndex > highIndex)!");

					// Check to see if we have been disposed.
					if (Disposed)
						throw new Exception("Orphaned object!");

					for (int index = lowIndex; index <= highIndex; index++)
					{
						Row row = (Row)m_collection[lowIndex];

						m_collection.RemoveAt(lowIndex);
						m_idToRowMap.Remove(row.Id);

						row.DisposeBO(false, null);
					}

					Logger.LogDebug("ClearRows(" + lowIndex + ", " + highIndex + ") - " + IdString);
				}
				catch (Exception e)
				{
					throw new Exception("ClearRows(" + lowIndex + ", " + highIndex + ") on " + IdString + " failed!", e);
				}
			}
		}

		public virtual void DeleteRow(int index)
		{
			lock (m_syncRoot)
			{
				try
				{
					// Check to see if we have been disposed.
					if (Disposed)
						throw new Exception("Orphaned object!");

					DeleteRowByIndex(index);
				}
				catch (Exception e)
				{
					throw new BusinessObjectsException("DeleteRow(" + index + ") on " + IdString + " failed!", e);
				}
			}
		}

		public virtual void DeleteRow(IRow row)
		{
			lock (m_syncRoot)
			{
				try
				{
					// Check arguments.
					if (row == null)
						throw new Exception("Null argument(s) on call!");

					// Check to see if we have been disposed.
					if (Disposed)
						throw new Exception("Orphaned object!");

					int rowIndex = m_collection.IndexOf(row);

					if (rowIndex >= 0)
					{
						Logger.LogDebug("DeleteRow(IRow) index=" + rowIndex + " - " + IdString);

						DeleteRowByIndex(rowIndex);
					}
					else
					{
						throw new Exception("Specified row is not in collection!");
					}
				}
				catch (Exception e)
				{
					throw new BusinessObjectsException("DeleteRow(IRow) on " + IdString + " failed!", e);
				}
			}
		}

		private void DeleteRowByIndex(int index)
		{
			Row row = (Row)m_collection[index];

			m_collection.RemoveAt(index);
			m_idToRowMap.Remove(row.Id);

			BODeleteList deleteList = new BODeleteList();

			row.DisposeBO(true, deleteList);

			m_factory.DeleteBOsAndChildren(deleteList);

			Logger.LogDebug("DeleteRow(" + index + ") - " + IdString);
		}

		public virtual void DeleteRows()
		{
			lock (m_syncRoot)
			{
				try
				{
					// Check to see if we have been disposed.
					if (Disposed)
						throw new Exception("Orphaned object!");

					BODeleteList deleteList = new BODeleteList();

					foreach (Row row in m_collection)
					{
						row.DisposeBO(true, deleteList);
					}

					m_collection.Clear();
					m_idToRowMap.Clear();

					m_factory.DeleteBOsAndChildren(deleteList);

					Logger.LogDebug("DeleteRows() - " + IdString);
				}
				catch (Exception e)
				{
					throw new Exception("DeleteRows() on " + IdString + " failed!", e);
				}
			}
		}

		public virtual void DeleteRows(int lowIndex, int highIndex)
		{
			lock (m_syncRoot)
			{
				try
				{
					// Check arguments.
					if (lowIndex > highIndex)
						throw new Exception("Client Error - (lowIndex > highIndex)!");

					// Check to see if we have been disposed.
					if (Disposed)
						throw new Exception("Orphaned object!");

					BODeleteList deleteList = new BODeleteList();

					for (int index = lowIndex; index <= highIndex; index++)
					{
						// Always use the low index to get the row because
						// the row before us has been removed, so we move up!
						Row row = (Row)m_collection[lowIndex];

						m_collection.RemoveAt(lowIndex);
						m_idToRowMap.Remove(row.Id);

						row.DisposeBO(true, deleteList);
					}

					m_factory.DeleteBOsAndChildren(deleteList);

					Logger.LogDebug("DeleteRows(" + lowIndex + ", " + highIndex + ") - " + IdString);
				}
				catch (Exception e)
				{
					throw new Exception("DeleteRows(" + lowIndex + ", " + highIndex + ") on " + IdString + " failed!", e);
				}
			}
		}

		public IRow[] FindRows()
		{
			lock (m_syncRoot)
			{
				try
				{
					// Check to see if we have been disposed.
					if (Disposed)
						throw new Exception("Orphaned object!");

					Row[] rows = new Row[m_collection.Count];
					m_collection.CopyTo(rows);

					Logger.LogDebug("FindRows() found " + m_collection.Count + " rows - " + IdString);

					return rows;
				}
				catch (Exception e)
				{
					throw new Exception("FindRows() on " + IdString + " failed!", e);
				}
			}
		}

		public IRow[] FindRows(string filter)
		{
			return FindRows(filter, "");
		}

		public void FilterCollection(string filter, bool isAcceptFilter)
		{
			lock (m_syncRoot)
			{
				try
				{
					// Check arguments.
					if (filter == null)
						throw new Exception("Null argument(s) on call!");

					// Check to see if we have been disposed.
					if (Disposed)
						throw new Exception("Orphaned object!");

					Row[] filterRows = (Row[])FindRows(filter);

					if (isAcceptFilter == true)
					{
						ArrayList list = new ArrayList(filterRows);
						ArrayList clone = new ArrayList(m_collection);

						foreach (Row row in clone)
						{
							if (list.Contains(row) == false)
							{
								m_collection.Remove(row);
								m_idToRowMap.Remove(row.Id);

								row.DisposeBO(false, null);
							}
						}
					}
					else
					{
						foreach (Row row in filterRows)
						{
							m_collection.Remove(row);
							m_idToRowMap.Remove(row.Id);

							row.DisposeBO(false, null);
						}
					}

					Logger.LogDebug("FilterCollection(\"" + filter + "\") on " + IdString);
				}
				catch (Exception e)
				{
					throw new Exception("FilterCollection(\"" + filter + "\") on " + IdString + " failed!", e);
				}
			}
		}

		public IRow[] FindRows(string filter, string sortOrder)
		{
			lock (m_syncRoot)
			{
				try
				{
					// Check arguments.
					if (filter == null || sortOrder == null)
						throw new Exception("Null argument(s) on call!");

					// Check to see if we have been disposed.
					if (Disposed)
						throw new Exception("Orphaned object!");

					// The filter base is the "base filter" the user specified
					// when he created the child collection.
					StringBuilder realFilter = new StringBuilder(m_selectFilterBase);

					// Append the user's filter to the filter base.
					if (filter.Length != 0)
					{
						if (m_selectFilterBase.Length != 0)
						{
							realFilter.Append(" AND (" + filter + ")");
						}
						else
						{
							realFilter.Append(" (" + filter + ")");
						}
					}

					// Get rows from our DataTable.
					DataRow[] dataTableRows;

					if (sortOrder != "")
						dataTableRows = m_dataTable.Select(realFilter.ToString(), sortOrder);
					else
						dataTableRows = m_dataTable.Select(realFilter.ToString());

					// Hunt down IRows that correspond to the DataRows.
					// Use the ID to map the DataRow to IRow.
					Row[] rows = new Row[dataTableRows.Length];
					int rowsIndex = 0;
					foreach (DataRow dataRow in dataTableRows)
					{
						object id = dataRow[m_boInfo.m_tableInfo.m_idColumnName];

						Row row = (Row)m_idToRowMap[id];

						if (row == null)
							throw new Exception("Internal Error! Found rows outside of collection!");

						rows[rowsIndex++] = row;
					}

					Logger.LogDebug("FindRows(\"" + filter + "\", \"" + sortOrder + "\") on " + IdString +
						"Found " + dataTableRows.Length + " rows.");

					return (rows);

				}
				catch (Exception e)
				{
					throw new Exception("FindRows(\"" + filter + "\", \"" + sortOrder + "\") on " + IdString + " failed!", e);
				}
			}
		}

		public virtual IRow[] GetDistributedRows(bool replaceExistingRows)
		{
			IRow[] rows = (IRow[])GetDistributedRowsImpl(replaceExistingRows, "");

			return (rows);
		}

		public virtual IRow[] GetDistributedRows(bool replaceExistingRows, string filter)
		{
			IRow[] rows = (IRow[])GetDistributedRowsImpl(replaceExistingRows, filter);

			return (rows);
		}

		public virtual IRow[] GetRows(bool replaceExistingRows)
		{
			int totalHits;

			IRow[] rows = GetRowsImpl(replaceExistingRows, "", "", -1, 0, false, false, out totalHits);

			return (rows);
		}

		public virtual IRow[] GetRows(bool replaceExistingRows, string filter)
		{
			int totalHits;

			IRow[] rows = GetRowsImpl(replaceExistingRows, filter, "", -1, 0, false, false, out totalHits);

			return (rows);
		}

		public virtual IRow[] GetRows(bool replaceExistingRows, string filter, string sortOrder)
		{
			int totalHits;

			IRow[] rows = GetRowsImpl(replaceExistingRows, filter, sortOrder, -1, 0, false, false, out totalHits);

			return (rows);
		}

		public virtual IRow[] GetRows(bool replaceExistingRows, string filter, string sortOrder, int limit)
		{
			if (limit < 0)
			{
				throw new ArgumentOutOfRangeException("limit", limit, "Limit must be greater than or equal to 0.");
			}
			int totalHits;

			IRow[] rows = GetRowsImpl(replaceExistingRows, filter, sortOrder, limit, 0, false, false, out totalHits);

			return (rows);
		}

		public virtual IRow[] GetRows(bool replaceExistingRows, string filter, string sortOrder, int limit, out int totalHits)
		{
			return GetRows(replaceExistingRows, filter, sortOrder, limit, 0, out totalHits);
		}

		public virtual IRow[] GetRows(bool replaceExistingRows, string filter, string sortOrder, int limit, int offset, out int totalHits)
		{
			if (limit < 0)
			{
				throw new ArgumentOutOfRangeException("limit", limit, "Limit must be greater than or equal to 0.");
			}
			if (offset < 0)
			{
				throw new ArgumentOutOfRangeException("offset", offset, "Offset must be greater than or equal to 0.");
			}

			IRow[] rows = GetRowsImpl(replaceExistingRows, filter, sortOrder, limit, offset, false, true, out totalHits);

			return (rows);
		}

		public virtual int GetTotalHits(string filter)
		{
			return GetTotalHitsImpl(filter);
		}

		public object[] GetUniqueFieldList(string fieldName)
		{
			lock (m_syncRoot)
			{
				try
				{
					// Create a place to store our values.
					ArrayList result = new ArrayList(RowCount);

					// Iterate over the collection of rows and store all unique values found.
					foreach (IRow row in m_collection)
					{
						if (result.Contains(row[fieldName]) == false)
						{
							result.Add(row[fieldName]);
						}
					}

					object[] fieldValues = new object[result.Count];
					result.CopyTo(fieldValues, 0);

					Logger.LogDebug("GetFieldList(\"" + fieldName + "\") on " + IdString);

					return fieldValues;
				}
				catch (Exception e)
				{
					throw new Exception("GetFieldList(\"" + fieldName + "\") on " + IdString + " failed!", e);
				}
			}
		}

		public bool IsGetAllRowsCollection
		{
			get { return (m_factory.IsGetAllRowsCollection(m_boInfo.m_boName)); }
		}

		public int RowCount
		{
			get
			{
				lock (m_syncRoot)
				{
					try
					{
						// Check to see if we have been disposed.
						if (Disposed)
							throw new Exception("Orphaned object!");

						Logger.LogDebug(m_collection.Count + "=RowCount - " + IdString);

						return (m_collection.Count);
					}
					catch (Exception e)
					{
						throw new Exception("Failed to get RowCount property on " + IdString + "! ", e);
					}
				}
			}
		}

		public IRow this[int index]
		{
			get
			{
				lock (m_syncRoot)
				{
					try
					{
						// Check to see if we have been disposed.
						if (Disposed)
							throw new Exception("Orphaned object!");

						IRow row = (Row)m_collection[index];

						Logger.LogDebug("IRow = this[" + index + "] on " + IdString + " returned " + row.IdString);

						return row;
					}
					catch (Exception e)
					{
						throw new Exception("this[" + index + "] on " + IdString + " failed!", e);
					}
				}
			}
		}

		public int this[IRow row]
		{
			get
			{
				lock (m_syncRoot)
				{
					try
					{
						// Check to see if we have been disposed.
						if (Disposed)
							throw new Exception("Orphaned object!");

						int rowIndex = m_collection.IndexOf(row);

						if (rowIndex >= 0)
						{
							Logger.LogDebug(rowIndex + "=this[IRow] - " + IdString);

							return rowIndex;
						}
						else
						{
							throw new Exception("IRow is not in collection!");
						}
					}
					catch (Exception e)
					{
						throw new Exception("this[IRow] on " + IdString + " failed!", e);
					}
				}
			}
		}

		public virtual void AddRow(Row row)
		{
			m_idToRowMap.Add(row.Id, row);
			m_collection.Add(row);
		}

		public override void BOToStringPreVisit(bool includeFields, int numIndentSpaces, ref int indentLevel,
			StringBuilder boString)
		{
			boString.Append(("").PadLeft((indentLevel - 1) * numIndentSpaces) + IdString + "\n");
			indentLevel = indentLevel + 1;
		}

		public override void Clone(XmlBaseConfig config, BusinessObj clone, HybridDictionary origToCloneMap, ArrayList fieldXrefList)
		{
			foreach (Row row in m_collection)
			{
				Row cloneRow = CloneInMemoryMember(
					(RowCollectionBase)clone, row);

				row.Clone((XmlBaseConfig)config.m_childConfigs[cloneRow.Name], cloneRow, origToCloneMap, fieldXrefList);
			}
		}

		public void DetachRow(Row row)
		{
			lock (m_syncRoot)
			{
				try
				{
					// Check to see if we have been disposed.
					if (Disposed)
						throw new Exception("Orphaned object!");

					m_collection.Remove(row);
					m_idToRowMap.Remove(row.Id);
				}
				catch (Exception e)
				{
					throw new Exception("DetachRow() on " + IdString + " failed!", e);
				}
			}
		}

		public override void DisposeBO(bool useDeleteList, BODeleteList deleteList)
		{
			lock (m_syncRoot)
			{
				// Recursively Dispose the BOs we have in memory.
				foreach (Row row in m_collection)
				{
					row.DisposeBO(useDeleteList, deleteList);
				}

				m_collection.Clear();
				m_idToRowMap.Clear();

				m_disposed = true;
				if (m_parentBO != null)
				{
					// We use false for deleteFromList because our
					// parent BO was never added to the dispose list to begin with.
					m_parentBO.DisposeBO(false, null);
					// Set the m_parentBO to null, so that we won't
					//  completely hose ourselves!
					m_parentBO = null;
				}
			}
		}

		public string FilterBase
		{
			get
			{
				return (m_selectFilterBase);
			}
		}

		public override void GetTableUpdateInfo(ArrayList insertList, ArrayList tableUpdateInfoList, bool updateTree)
		{
			lock (m_syncRoot)
			{
				foreach (Row row in m_collection)
				{
					row.GetTableUpdateInfo(insertList, tableUpdateInfoList, updateTree);
				}
			}
		}

		public override void GetXml(XmlTextWriter xmlTextWriter, XmlBaseMiningConfig config)
		{
			// If we have a top-level element configured, write the element
			if (config.m_writeElement)
			{
				// If the XML element name is different use it
				if (config.m_xmlElementName != "")
				{
					xmlTextWriter.WriteStartElement(config.m_xmlElementName);
				}
				else
				{
					// Otherwise use the BO name
					xmlTextWriter.WriteStartElement(config.m_boName);
				}
			}

			foreach (Row row in m_collection)
			{
				// Pass the Row a new XmlBaseMiningConfig instance based on the new parent
				XmlBaseMiningConfig rowConfig = (XmlBaseMiningConfig)config.m_childConfigs[row.Name];
				row.GetXml(xmlTextWriter, rowConfig);
			}

			// Close off any extra element that were written
			if (config.m_writeElement)
			{
				xmlTextWriter.WriteEndElement();
			}
		}

		public override void VisitAllNodes(string preMethodName, object[] preMethodParams, string postMethodName, object[] postMethodParams)
		{
			if (preMethodName != null)
			{
				s_type.InvokeMember(preMethodName, BindingFlags.InvokeMethod, null, this, preMethodParams);
			}

			foreach (Row row in m_collection)
			{
				row.VisitAllNodes(preMethodName, preMethodParams, postMethodName, postMethodParams);
			}

			if (postMethodName != null)
			{
				s_type.InvokeMember(postMethodName, BindingFlags.InvokeMethod, null, this, postMethodParams);
			}
		}

		protected virtual Row CloneInMemoryMember(RowCollectionBase clone, Row row)
		{
			throw new Exception(
				"CloneInMemoryMember() called on " + IdString +
				". It can only be called on a specific collection type!");
		}

		protected Row[] GetDistributedRowsImpl(bool replaceExistingRows, string filter)
		{
			try
			{
				if (m_boInfo.m_parentInfoMap.Count != 0)
				{
					throw new Exception(
						"Can't get distributed rows from a non-root collection!");
				}

				int totalHits;

				return GetRowsImpl(replaceExistingRows, filter, "", -1, 0, true, false, out totalHits);
			}
			catch (Exception e)
			{
				throw new Exception("GetDistributedRows() failed!", e);
			}
		}

		protected Row[] GetRowsImpl(bool replaceExistingRows, string filter, string sortOrder, int limit, int offset,
			bool getDistributedRows, bool getTotalHits, out int totalHits)
		{
			lock (m_syncRoot)
			{
				totalHits = 0;

				try
				{
					// Check arguments.
					if (filter == null || sortOrder == null)
						throw new Exception("Null argument(s) on call!");

					// Check to see if we have been disposed.
					if (Disposed)
						throw new Exception("Orphaned object!");

					object[] rowsAndIds;

					// Special case for root BO that is not part of dataset, e.g.
					// Jobs. Currently only Jobs is not part of dataset, but this
					// may change in the future.
					if (filter == "" && sortOrder == "" && Id == null && !m_boInfo.m_rootObject)
					{
						rowsAndIds = m_factory.GetRowsAndIds(m_dataTable, m_boInfo, replaceExistingRows, m_idToRowMap, getDistributedRows);
					}
					else if (getTotalHits)
					{
						rowsAndIds = m_factory.GetRowsAndIds(m_dataTable, m_boInfo, m_parentBOInfo, m_parentDataRow, replaceExistingRows, m_idToRowMap,
							filter, m_selectFilterBase, sortOrder, limit, offset, getDistributedRows, out totalHits);
					}
					else
					{
						rowsAndIds = m_factory.GetRowsAndIds(m_dataTable, m_boInfo, m_parentBOInfo, m_parentDataRow, replaceExistingRows, m_idToRowMap,
							filter, m_selectFilterBase, sortOrder, limit, getDistributedRows);
					}

					// Convert the array to an array of IRow by converting the FakeRow instances
					// into Row objects.
					return (ConvertRowsAndIdsToRowsArray(rowsAndIds));
				}
				catch (Exception e)
				{
					throw new BusinessObjectsException("GetRows(" + replaceExistingRows + ", \"" + filter + "\", \"" +
						sortOrder + "\", " + limit + ", " + offset + ", " + getDistributedRows + ", " + getTotalHits +
						", [out] totalHits = " + totalHits + ") on " + IdString + " failed! \nException = " + e.ToString(), e);
				}
			}
		}

		protected int GetTotalHitsImpl(string filter)
		{
			lock (m_syncRoot)
			{
				try
				{
					// Check arguments.
					if (filter == null)
						throw new Exception("Null argument(s) on call!");

					// Check to see if we have been disposed.
					if (Disposed)
						throw new Exception("Orphaned object!");

					//always pass our *child's* m_boInfo, not our own (performs much faster when on a child)
					int total = m_factory.GetTotalHits(m_boInfo, m_parentDataRow, filter, m_selectFilterBase);

					return total;
				}
				catch (Exception e)
				{
					throw new BusinessObjectsException("GetTotalHits(" + filter + ") on " + IdString + " failed!", e);
				}
			}
		}

		/// <summary>
		/// This function takes the array of rows and IDs returned by BOFactory.GetRows(...)
		/// and creates an array of IRow from them. The objects in rowsAndIds can be either Row
		/// or object.
		///
		/// (Object)         - Row exists in the collection and must be moved from our internal 
		///                    Hashtable (that maps IDs to Row) to our ArrayList that stores them.
		/// (FakeRow - shim) - This is a new row and we must create a Row object for it and
		///                    store this Rowin the collection.
		/// </summary>
		/// <param name="rowsAndIds"></param>
		/// <returns></returns>
		private Row[] ConvertRowsAndIdsToRowsArray(object[] rowsAndIds)
		{
			Row[] rows = new Row[rowsAndIds.Length];
			int rowsIndex = 0;

			foreach (object rowOrId in rowsAndIds)
			{
				if (rowOrId is Row)
				{
					// It must be a new Row and we must add it to our collection!
					AddRow((Row)rowOrId);
					rows[rowsIndex++] = (Row)rowOrId;
				}
				else
				{
					// It must be an ID of a Row we already have and
					// we have to find it in our Hashtable.
					rows[rowsIndex++] = (Row)m_idToRowMap[rowOrId];
				}
			}

			return (rows);
		}

		protected IRow AddRow(string[] paramNames, object[] paramValues)
		{
			lock (m_syncRoot)
			{
				try
				{
					// Check to see if we have been disposed.
					if (Disposed)
						throw new Exception("Orphaned object!");

					if (m_boInfo.m_childInfoMap.Count > 1)
					{
						throw new Exception(
							m_boInfo.m_boName + " is a heterogeneous collection" +
							" and you must use the AddRow(boName) method to add rows!");
					}

					BOInfo[] boInfoArray = new BOInfo[1];
					m_boInfo.m_childInfoMap.Values.CopyTo(boInfoArray, 0);

					// Setup ArrayList to store names and values and convert them to
					// arrays to pass to BOFactory.
					List<string> namesList = new List<string>(paramNames);
					List<object> valuesList = new List<object>(paramValues);
					Dictionary<string, object> delaydInsertFieldsList = new Dictionary<string, object>();

					// Iterate over each param checking for "TypeInfo".
					for (int i = 0; i < paramNames.Length; i++)
					{
						FieldHandlerInfo fieldHandlerInfo = boInfoArray[0].GetFieldHandlerInfo(paramNames[i]);

						if (fieldHandlerInfo != null)
						{
							Assembly assembly = fieldHandlerInfo.m_assembly;
							Type type = assembly.GetType(fieldHandlerInfo.m_className);

							// Invoke static method - ThrowIfCannotSetField()
							object[] invokeParams = { m_factory, m_boInfo, boInfoArray[0], paramNames[i], paramValues[i] };

							var method = type.GetMethod("ThrowIfCannotSetField");
							if (method != null)
							{
								method.Invoke(type, invokeParams);
							}

							// Check the delay insert property
							MethodInfo delayInsertPropInfo = type.GetMethod("DelayInsertOfFieldValue");
							if (delayInsertPropInfo != null)
							{
								// Snag the values.
								if ((bool)(delayInsertPropInfo.Invoke(type, new object[] { })))
								{
									//remove the field from the insert list
									int paramIndex = namesList.IndexOf(paramNames[i]);
									namesList.RemoveAt(paramIndex);
									valuesList.RemoveAt(paramIndex);
									//add the param to our collection for later update methods
									delaydInsertFieldsList.Add(paramNames[i], paramValues[i]);
								}
							}

							// Invoke static methods - SerializeTypedValue() 
							Object[] invokeParamsSTV = { paramValues[i] };

							MethodInfo methInfoSTV = type.GetMethod("SerializeTypedValue");
							if (methInfoSTV != null)
							{
								int valueIndex = namesList.IndexOf(paramNames[i]);
								if (valueIndex >= 0)
								{
									valuesList[valueIndex] = methInfoSTV.Invoke(type, invokeParamsSTV);
								}
								namesList.Add("Type");
								valuesList.Add(paramValues[i].GetType().ToString());
							}
						}
					}

					Row newRow = (Row)m_factory.AddChildObject(this, m_boInfo.m_boName, boInfoArray[0].m_boName,
						m_parentDataRow, namesList.ToArray(), valuesList.ToArray(), null);

					AddRow(newRow);

					//perform update code outside of the add method
					if (delaydInsertFieldsList.Count > 0)
					{
						foreach (KeyValuePair<string, object> field in delaydInsertFieldsList)
						{
							newRow[field.Key] = field.Value;
						}
						newRow.Update();
					}

					Logger.LogDebug("AddRow() on " + IdString + " added " + newRow.IdString);

					return (newRow);
				}
				catch (Exception e)
				{
					throw new BusinessObjectsException("AddRow(...) failed on " + IdString + "!", e);
				}
			}
		}

		#region IEpxBOCollectionBase Members

		public int Count
		{
			// Return the count of rows in our collection.
			get
			{
				try
				{
					return RowCount;
				}
				catch (Exception e)
				{
					string err = "IEpxBOCollectionBase->Count on " + IdString + " failed! " + e.ToString();
					Logger.LogError(err);
					throw new Exception(err, e);
				}
			}
		}

		public void Delete(int index)
		{
			try
			{
				DeleteRow(index - 1);
			}
			catch (Exception e)
			{
				string err = "IEpxBOCollectionBase->Delete() on " + IdString + " failed! " + e.ToString();
				Logger.LogError(err);
				throw new Exception(err, e);
			}
		}

		public void DeleteAll()
		{
			try
			{
				DeleteRows();
			}
			catch (Exception e)
			{
				string err = "IEpxBOCollectionBase->DeleteAll() on " + IdString + " failed! " + e.ToString();
				Logger.LogError(err);
				throw new Exception(err, e);
			}
		}

		public void DeleteRange(int bottomIndex, int topIndex)
		{
			try
			{
				DeleteRows(bottomIndex - 1, topIndex - 1);
			}
			catch (Exception e)
			{
				string err = "IEpxBOCollectionBase->DeleteAll() on " + IdString + " failed! " + e.ToString();
				Logger.LogError(err);
				throw new Exception(err, e);
			}
		}

		public IEpxBusinessObject get_Member(int Index)
		{
			try
			{
				Row row = (Row)this[Index - 1];
				return row;
			}
			catch (Exception e)
			{
				string err = "IEpxBOCollection2->get_Member() on " + IdString + " failed! " + e.ToString();
				Logger.LogError(err);
				throw new Exception(err, e);
			}
		}

		#endregion
	}
}
