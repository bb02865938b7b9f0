namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Data;

    /// <summary>
    ///		NameValueCollection business object.
    /// </summary>
    public class NameValueCollection : ValueCollectionBase, INameValueCollection, Velneto.RetailPlatform.BusinessObjects.CCLCOMDefs.IEpxNameValueCollection2
    {
        /// <summary>
        /// Constructor called only from BOFactoryImpl.
        /// </summary>
        public NameValueCollection(BOFactoryImpl factory, DataTable dataTable, BOInfo boInfo, BOInfo parentBOInfo, DataRow idDataRow, bool dataSetRoot) :
			base(factory, dataTable, boInfo, parentBOInfo, idDataRow, dataSetRoot)
		{	
			m_nameColumnName = (string)m_dataTable.ExtendedProperties["NameColName"];
			m_nameColumnIndex = m_dataColumns[m_nameColumnName].Ordinal;
		}

		/// <summary>
		/// Sets the Value for the name specified and adds a row if the name doesn't exist.
		/// </summary>
		/// <param name="name">The name to search for</param>
		/// <param name="value">The new value for the specified name</param>
		/// <returns>Index of added object</returns>
		public int AddValue(string name, object value)
		{
			lock (m_syncRoot)
			{
				try
				{
					if (name == null || value == null)
					{
						throw new Exception("Null argument(s) on call!");
					}
					if (Disposed)
					{
						throw new Exception("Orphaned object!");
					}
					if (ContainsName(name))
					{
						throw new Exception("Client Error - The name '" + name + "' already exists in the collection!");
					}

					string[] childColNames = new string[2] {m_nameColumnName, m_valueColumnName};
					object[] childColValues = new object[2] {name, value};
					
					Row row = (Row)m_factory.AddChildObject(this, m_boInfo.m_boName, m_childBOName, m_parentDataRow, childColNames, childColValues, null);

					int index = m_collection.Count;
					AddRow(row);

					Logger.LogDebug("AddValue(" + name + ", " + value + ") index=" + index + " - " + IdString);
					return index;
				}
				catch(Exception e)
				{
					throw new Exception("AddValue(" + name + ", " + value + ") on " + IdString + " failed!", e);
				}
			}
		}

		/// <summary>
		/// Determines if the collection contains the specified name.
		/// </summary>
		/// <param name="name">The name to search for</param>
		/// <returns>true if successful, false if not</returns>
		public bool ContainsName(string name)
		{
			lock (m_syncRoot)
			{
				try
				{
					if (name == null)
					{
						throw new Exception("Null argument(s) on call!");
					}
					if (Disposed)
					{
						throw new Exception("Orphaned object!");
					}

					Row row = this.GetRow(name, false);

					bool contains = (row != null);

					Logger.LogDebug("ContainsName(" + name + ")=" + contains.ToString() + " - " + IdString);

					return contains;
				}
				catch(Exception e)
				{
					throw new Exception("ContainsName(" + name + ") on " + IdString + " failed!", e);
				}
			}
		}

		/// <summary>
		/// This method deletes the specified name/value object from the collection object .
		/// </summary>
		public void DeleteValue(string name)
		{
			lock (m_syncRoot)
			{
				try
				{
					if (name == null)
					{
						throw new Exception("Null argument(s) on call!");
					}
					if (Disposed)
					{
						throw new Exception("Orphaned object!");
					}

					Row row = this.GetRow(name, true);
					this.DeleteRow(row);

					Logger.LogDebug("Delete(" + name + ")  - " + IdString);
					return;
				}
				catch(Exception e)
				{
					throw new Exception("Delete(" + name + ") on " + IdString + " failed!", e);
				}
			}
		}

		/// <summary>
		/// Gets the index for the specified name.
		/// </summary>
		/// <param name="name">The name to search for</param>
		/// <returns>current index for the name that was specified</returns>
		public int GetIndex(string name)
		{
			lock (m_syncRoot)
			{
				try
				{
					if (name == null)
					{
						throw new Exception("Null argument(s) on call!");
					}
					if (Disposed)
					{
						throw new Exception("Orphaned object!");
					}

					Row row = this.GetRow(name, true);
					int index = this[row];
					Logger.LogDebug(index + "=GetIndex(" + name + ") - " + IdString);
					return index;
				}
				catch(Exception e)
				{
					throw new Exception("GetIndex(" + name + ") on " + IdString + " failed!", e);
				}
			}
		}

		/// <summary>
		/// This method gets the name of the object for the specified index.
		/// </summary>
		public string GetName(int index)
		{
			lock (m_syncRoot)
			{
				try
				{
					if (Disposed)
					{
						throw new Exception("Orphaned object!");
					}

					Row row = (Row)m_collection[index];
					string name = (string)row[m_nameColumnIndex];

					Logger.LogDebug(name + "=GetName(" + index + ") - " + IdString);
					return name;
				}
				catch(Exception e)
				{
					throw new Exception("GetName(" + index + ") on " + IdString + " failed!", e);
				}
			}
		}

		/// <summary>
		/// Gets the Value associated with the specified name.
		/// </summary>
		/// <param name="name">The name to search for</param>
		/// <returns>The value for the specified name</returns>
		public object GetValue(string name)
		{
			lock (m_syncRoot)
			{
				try
				{
					if (name == null)
					{
						throw new Exception("Null argument(s) on call!");
					}
					if (Disposed)
					{
						throw new Exception("Orphaned object!");
					}

					Row row = GetRow(name, true);
					object obj = row[m_valueColumnIndex];

					Logger.LogDebug(obj + "=GetValue(" + name + ") - " + IdString);
					return obj;
				}
				catch(Exception e)
				{
					throw new Exception("GetValue(" + name + ") on " + IdString + " failed!", e);
				}
			}
		}

		/// <summary>
		/// Sets the Value for the name specified.
		/// </summary>
		/// <param name="name">The name to search for</param>
		/// <param name="value">The new value for the specified name</param>
		public void SetValue(string name, object value)
		{
			lock (m_syncRoot)
			{
				try
				{
					if (name == null || value == null)
					{
						throw new Exception("Null argument(s) on call!");
					}
					if (Disposed)
					{
						throw new Exception("Orphaned object!");
					}

					Row row = this.GetRow(name, true);
					row[m_valueColumnIndex] = value;

					Logger.LogDebug("SetValue(" + name + ")=" + value + " - " + IdString);
					return;
				}
				catch(Exception e)
				{
					throw new Exception("SetValue(" + name + ", " + value + ") on " + IdString + " failed!", e);
				}
			}
		}


		/// <summary>
		/// Distribute the value of a Row from one collection into a new collection.
		/// </summary>
		/// <param name="clone">The new collection to receive the value contained in the row object.</param>
		/// <param name="row">The row object with the row to be inserted into the new collection.</param>
		/// <returns>A new Row object that was created and inserted into the target.</returns>
		protected override Row CloneInMemoryMember(RowCollectionBase clone, Row row)
		{
			NameValueCollection nvc = (NameValueCollection)clone;
			int index = nvc.AddValue((string)row[m_nameColumnIndex], row[m_valueColumnIndex]);
			return (Row)nvc[index];
		}

		/// <summary>
		/// Gets the Value for the name specified.
		/// </summary>
		/// <param name="name">The name to search for</param>
		/// <returns>The row or null if not found, depending on exceptionOnNotFound</returns>
		protected Row GetRow(string name, bool exceptionOnNotFound)
		{
			string filter = m_nameColumnName + "='" + (name ?? "").Replace("'", "''") + "'";
			IRow[] rows = FindRows(filter);
			if (rows.Length == 0)
			{
				if (exceptionOnNotFound)
				{
					throw new Exception(name + " is not in the collection!");
				}
				else
				{
					return null;
				}
			}
			else
			{
				return (Row)rows[0];
			}
		}

		public object Add(string keyVal, object newVal)
		{
			try
			{
				int index = AddValue(keyVal, newVal);
				return index + 1;
			}
			catch(Exception e)
			{
				string err = "IEpxNameValueCollection2->Add() on " + IdString + " failed! " + e.ToString();
				Logger.LogError(err);
				throw new Exception(err, e);
			}
		}
		public string get_name(int Index)
		{
			try
			{
				return GetName(Index-1);
			}
			catch(Exception e)
			{
				string err = "IEpxNameValueCollection2->get_name() on " + IdString + " failed! " + e.ToString();
				Logger.LogError(err);
				throw new Exception(err, e);
			}
		}
	

		protected string m_nameColumnName;
		protected int m_nameColumnIndex;
	}
}
