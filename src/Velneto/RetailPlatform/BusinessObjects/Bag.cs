/*
 * Stores arbitrary named fields on a database-row business object as key/type/value entries in a
 * private in-memory table, kept as XML in the row's "bag" column. The constructor builds that
 * table and loads it from the column when it is not DBNull. Reads and writes by name go to the
 * base class for real columns and to the table for any other name. Bag writes flag the bag column
 * in m_updateList, and GetTableUpdateInfo then writes the whole table back to XML before the base
 * class builds its update. The bag column itself cannot be read or written directly.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Collections;

namespace Velneto.RetailPlatform.BusinessObjects
{
	public class Bag : SpecialFieldRow
	{
		public Bag(BOFactoryImpl factory, DataTable dataTable, BOInfo boInfo, BOInfo parentBOInfo, DataRow idDataRow, bool dataSetRoot, bool insertNeeded) : base(factory, dataTable, boInfo, parentBOInfo, idDataRow, dataSetRoot, insertNeeded)
		{
			m_bagDataSet = new DataSet("Bag");

			m_bagDataTable = new DataTable("BagTable");
			m_bagRowCollection = m_bagDataTable.Rows;

			DataColumn dataColumn = new DataColumn("key",typeof(string));
			// Making the key unique and the primary key lets Rows.Find(fieldName) look entries up,
			// and it rejects duplicate keys.
			dataColumn.Unique = true;
			m_bagDataTable.Columns.Add(dataColumn);

			DataColumn[] pkColumns = new DataColumn[1];
			pkColumns[0] = dataColumn;

			m_bagDataTable.PrimaryKey = pkColumns;
			m_keyIndex = dataColumn.Ordinal;

			dataColumn = new DataColumn("type", typeof(string));
			m_bagDataTable.Columns.Add(dataColumn);
			m_typeIndex = dataColumn.Ordinal;

			dataColumn = new DataColumn("value", typeof(string));
			m_bagDataTable.Columns.Add(dataColumn);
			m_valueIndex = dataColumn.Ordinal;

			// The table is added to the DataSet before ReadXml, so the stored XML can load into
			// BagTable.
			m_bagDataSet.Tables.Add(m_bagDataTable);

			m_bagColumnIndex = m_dataColumns["bag"].Ordinal;

			if (m_dataRow[m_bagColumnIndex] is DBNull == false)
			{
				m_bagDataSet.ReadXml(new StringReader((string)m_dataRow[m_bagColumnIndex]));
			}
		}

		protected	override	void	CloneField(string fieldName, Row clonedRow)
		{
			if (fieldName.ToLower() != "bag")
			{
                base.CloneField(fieldName, clonedRow);
				return;
			}
			
			// Each bag entry is copied to the clone through its indexer, converted back to its
			// recorded type. For example, type "System.Int32" and value "5" becomes the int 5.
			foreach (DataRow dataRow in m_bagRowCollection)
			{
				string key = (string)dataRow[m_keyIndex];
				clonedRow[key] = Convert.ChangeType(dataRow[m_valueIndex], Type.GetType((string)dataRow[m_typeIndex]));
			}
		}

		protected	override	object	GetField(int fieldIndex)
		{
			if (fieldIndex == m_bagColumnIndex)
			{
				// The raw bag XML is never returned, so reading it by index gives null.
				return null;
			}
			else
			{
				return	base.GetField(fieldIndex);
			}
		}
        
		protected	override	object	GetField(string fieldName)
		{
			if (m_dataColumns.Contains(fieldName))
			{
				if (fieldName == "bag")
				{
					return null;
				}
				else
				{
					return base.GetField(fieldName);
				}
			}
			else
			{
				// A name that is not a real column is treated as a bag key. A missing key reads as
				// null.
				DataRow dataRow = m_bagRowCollection.Find(fieldName);
				
				if (dataRow == null)
				{
					return null;
				}
				else
				{
					object returnValue = Convert.ChangeType(dataRow[m_valueIndex], Type.GetType((string)dataRow[m_typeIndex]));
					return returnValue;
				}
			}
		}

		public		override	void	GetTableUpdateInfo(ArrayList insertList, ArrayList tableUpdateInfoList, bool updateTree)
		{
			lock (m_syncRoot)
			{
				// XML is rebuilt only after a bag write, and it is rewritten in full into
				// m_dataRow before the base class uses the row.
				if (m_updateList[m_bagColumnIndex])
				{
					StringBuilder  buffer = new StringBuilder();
					StringWriter   stringWriter = new StringWriter(buffer);
					m_bagDataSet.WriteXml(stringWriter);
					m_dataRow[m_bagColumnIndex] = buffer.ToString();
				}

				base.GetTableUpdateInfo(insertList, tableUpdateInfoList, updateTree);
			}
		}

		protected	override	void	SetField(int fieldIndex, object value)
		{		
			if (fieldIndex == m_bagColumnIndex)
			{
				throw new Exception("Client Error - Can't use indexed access with an index of the 'bag' column!");				
			}
			else
			{
				base.SetField(fieldIndex, value);
			}
		}

		protected	override	void	SetField(string fieldName, object value)
		{
			if (m_dataColumns.Contains(fieldName))
			{ 
				if (fieldName == "bag")
				{
					throw new Exception("Client Error - Can't use 'bag' as the field name!");
				}
				else
				{
					base.SetField(fieldName, value);
				}
			}
			else
			{
				DataRow dataRow = m_bagRowCollection.Find(fieldName);
				
				// Setting null deletes the entry. The bag is marked changed only if the entry
				// existed.
				if (value == null)
				{
					if (dataRow != null)
					{
						m_bagRowCollection.Remove(dataRow);
						m_updateList[m_bagColumnIndex]      = true;
						m_changedSinceLastUpdate            = true;
					}
				}
				else
				{
					if (dataRow == null)
					{
						// A new key records the value's runtime type name, which fixes the type
						// for all later writes to that key.
						dataRow = m_bagDataTable.NewRow();
						dataRow[m_keyIndex]  = fieldName;
						dataRow[m_typeIndex] = value.GetType().ToString();

						m_bagRowCollection.Add(dataRow);
					}
					else
					{
						// Later writes must match that type exactly. For example, setting a long
						// on a key created with an int throws.
						if (value.GetType() != Type.GetType((string)dataRow[m_typeIndex]))				
						{
							throw new Exception("Client Error - Indexed set this[" + fieldName + "] on" + IdString + ". Set of bag field '" + fieldName + "' with mismatched type! Attempted to set a type of " + value.GetType().ToString() + " on a field with a type of " + Type.GetType((string)dataRow[m_typeIndex]).ToString() + "!");
						}
					}

					// The value column is typed string, so the value is kept as text and converted
					// back on read.
					dataRow[m_valueIndex] = value;						
					m_updateList[m_bagColumnIndex] = true;
					m_changedSinceLastUpdate       = true;
				}
			}
		}

		private	DataSet		m_bagDataSet;
		private	DataTable	m_bagDataTable;
		private DataRowCollection m_bagRowCollection;
		private	int			m_bagColumnIndex;
		private	int			m_keyIndex;
		private	int			m_typeIndex;
		private	int			m_valueIndex;
	}
}
