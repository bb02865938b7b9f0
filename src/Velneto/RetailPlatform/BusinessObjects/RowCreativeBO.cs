using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Xml;
using System.Data;
using System.Reflection;
using Velneto.RetailPlatform.Logging;
using Cfg = Velneto.RetailPlatform.Config.Cfg;
using BOInfoMap = System.Collections.Specialized.HybridDictionary;

namespace Velneto.RetailPlatform.BusinessObjects
{
	/// <summary>
	/// This is the base object for business logic business objects. It is used for
	/// BOs that wrap table rows. It is a super class to BusinessObjects that 
	/// wrap stored procedures and rows of views.
	/// </summary>
	public class Row : BusinessObj, IRow, IBusinessObj, IRow2, IProductInput,
		CCLCOMDefs.IEpxOrder, CCLCOMDefs.IEpxBusinessObject, CCLCOMDefs.IEpxBaseFactoryObject,
		CCLCOMDefs.IEpxFrame, CCLCOMDefs.IEpxImage, CCLCOMDefs.IEpxImageNode,
		CCLCOMDefs.IEpxImageRendition, CCLCOMDefs.IEpxPreference, CCLCOMDefs.IEpxProductInfo,
		CCLCOMDefs.IEpxPieceOfFilm, CCLCOMDefs.IEpxImageSource, CCLCOMDefs.IEpxDigitalImageSource
	{
        #region Protected Fields

        // The ADO.Net DataRow for this wrapper instance
        protected DataRow	m_dataRow;

		// Array of var_bools corresponding to the fields in m_dataRow where true 
		// indicates that the field has changed since the last update and false 
		// indicates that the field has not changed since the last update.
		protected bool []	m_updateList;

        // This is used by BeginEdit/ CancelEdit to keep track of previous
        // values in edit state in case CancelEdit() is called.
		protected bool []	m_beginEditUpdateList;

		// True if this instance is in edit state.
		protected bool		m_withinEdit;

		// True if any of the fields of m_dataRow has changed since the last update.
		protected bool		m_changedSinceLastUpdate;

        // True if a SQL insert is needed when we do the next table update.
        protected bool       m_insertNeeded;

		// Map of child CreativeBOs (i.e., BOs for tables related
		// to m_dataRow by foreign keys). Keys are the names of the 
		// child CreativeBOs and values are references to the 
		// child CreativeBOs. Multiple child records would be represented
		// by a CreativeBOCollection object.
		protected HybridDictionary	m_childBOMap;
        #endregion
        #region Constructors and finalizers

        /// <summary>
        /// Creates the wrapper for a data row.
        /// </summary>
        public Row(BOFactoryImpl factory, DataTable dataTable, BOInfo boInfo, BOInfo parentBOInfo, DataRow idDataRow, bool dataSetRoot, bool insertNeeded) : base(factory, dataTable, boInfo, parentBOInfo, idDataRow, dataSetRoot)
		{
            m_id				= idDataRow[boInfo.m_tableInfo.m_idColumnName];
            m_dataRow			= idDataRow;
			m_updateList		= new bool[m_dataColumns.Count];
			m_beginEditUpdateList = new bool[m_dataColumns.Count];

			for (int i = 0; i < m_updateList.Length; ++i)
			{
				m_updateList[i] = false;
				m_beginEditUpdateList[i] = false;
			}
			m_withinEdit				= false;
			m_changedSinceLastUpdate	= false;
            m_insertNeeded              = insertNeeded;
            if(insertNeeded)
            {
                // Make sure Id column is updated on insert.
                m_updateList[0]             = true;
                m_changedSinceLastUpdate    = true;
            }
			m_childBOMap = new HybridDictionary(true);
        }

        /// <summary>
        ///	Finalizer to remove the data row from the cache in m_dataRows.
        /// </summary>
		~Row()
		{
			try
			{
				// Must remove this row from the data set.
				m_dataRows.Remove(m_dataRow);
			}
			catch(Exception)
			{
				// Caught possible IndexOutOfRangeException and possible 
				// InvalidConstraintExceptiona and ignored it since we are in finalizer.
			}
		}

        #endregion
        #region IRow Members

        /////////////////////////////////////////////////////////////////////////////
        // AcceptEdit
        /////////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///Accepts any changes to this Row made since last call to BeginEdit().
        /// 
        /// **Preconditions:** This instance must not be orphaned and be in Edit mode
        /// (i.e., BeginEdit() has been called) else exception. 
        /// 
        /// May throw all kinds of Exceptions.
        /// </summary>
        public void AcceptEdit()
		{
			lock (m_syncRoot)
			{
				try
				{
					// Check preconditions
					if (Disposed)
					{
						throw new Exception("Orphaned object!");
					}
					if (!m_withinEdit)
					{
						throw new Exception("BeginEdit() not called!");
					}

					// Accept changes
					m_dataRow.AcceptChanges();
					m_withinEdit = false;

					Logger.LogDebug("AcceptEdit() - " + IdString);
				}
				catch (Exception exc)
				{
					throw new Exception("AcceptEdit() failed on " + IdString + "!", exc);
				}
			}
		}

   
        /////////////////////////////////////////////////////////////////////////////
        // AddChild
        /////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Creates a new child CreateiveBO with name childName which can be 
        /// a BOInfo.m_createInstancesForChildBONames entry or the name of a valid 
        /// table. 
        /// 
        /// Child is related to this bo in the Business Object Information File
        /// 
        /// Stores result in m_childBOMap. Returns reference to the child CreativeBO.
        /// 
        /// **Preconditions:** This instance must not be orphaned
        /// 
        /// May throw Exception.
         /// </summary>
        /// <param name="childName">
        /// The child name
        /// </param>
        /// <returns>
        /// The <see cref="IBusinessObj"/>.
        /// </returns>
        public IBusinessObj AddChild( string childName )
		{
			lock (m_syncRoot)
			{
				try
				{
					// Check preconditions
					if (childName == null)
					{
						throw new Exception("Null argument(s) on call!");
					}
					if (Disposed)
					{
						throw new Exception("Orphaned object!");
					}

					// Already a child with same name
					BusinessObj child = (BusinessObj) m_childBOMap[childName];
					if (child != null)
					{
						throw new Exception("AddChild(" + childName + ") failed on " + IdString + "! " + childName + " already exists in collection!");
					}

                    // Create and add the child
					child = m_factory.AddChildObject(this, m_boInfo.m_boName, childName, m_dataRow, null);
					m_childBOMap.Add(childName, child);
			
					Logger.LogDebug("AddChild(" + childName + ") on " + IdString + " returned " + child.IdString);

					// Return result
					return child;
				}
				catch (Exception exc)
				{
					throw new Exception("AddChild(" + childName + ") failed on " + IdString + "!", exc);
				}
			}
		}

        /////////////////////////////////////////////////////////////////////////////
        // BeginEdit
        /////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Used to define the starting point for an edit. All changes after this call
        /// may be undone by calling CancelEdit() or may be made permanent be calling 
        /// AcceptEdit().  
        /// 
        /// **Preconditions:** This instance must not be orphaned else exception.
        /// 
        /// May throw Exception.
        /// </summary>
        public void BeginEdit()
		{
			lock (m_syncRoot)
			{
				try
				{
					// Check preconditions
					if (Disposed)
					{
						throw new Exception("Orphaned object!");
					}

					if (m_withinEdit)
					{
						throw new Exception("BeginEdit() already called!");
					}

					// Begin edit
					m_dataRow.BeginEdit();
					m_withinEdit = true;

					// Save our current update list in case a
					// cancel occurs.
					for (int ui = 0; ui < m_updateList.Length; ++ui)
					{
						m_beginEditUpdateList[ui] = m_updateList[ui];
					}
				
					Logger.LogDebug("BeginEdit() - " + IdString);
				}
				catch (Exception exc)
				{
					throw new Exception("BeginEdit() failed on " + IdString + "!", exc);
				}
			}
		}

        /////////////////////////////////////////////////////////////////////////////
        // CancelEdit
        /////////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///Undoes any changes to the row since last BeginEdit() call.
        /// This BusinessObject is then no longer in edit mode. 
        /// 
        /// If BeginEdit() has not been called does nothing.
        /// 
        /// **Preconditions:** This instance must not be orphaned else exception.
        /// 
        /// May throw Exception.
        /// </summary>
        public void CancelEdit()
		{
			lock (m_syncRoot)
			{
				try
				{
					// Check preconditions
					if (Disposed)
					{
						throw new Exception("Orphaned object!");
					}

					if (m_withinEdit)
					{
						// Cancel edit
						m_dataRow.CancelEdit();
						m_withinEdit = false;

						// Restore our update list to what it was before
						// the last BeginEdit() call.
						for (int ui = 0; ui < m_updateList.Length; ++ui)
						{
							m_updateList[ui] = m_beginEditUpdateList[ui];
						}
						Logger.LogDebug("CancelEdit() - " + IdString);
					}
				}
				catch (Exception exc)
				{
					throw new Exception("CancelEdit() failed on " + IdString + "!", exc);
				}
			}
		}

        /////////////////////////////////////////////////////////////////////////////
        // ChildCount
        /////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets a memory snapshot of the child count.
        /// 
        /// **Preconditions:** This instance will throw exception if it is orphaned.
        /// 
        /// May throw Exception.
        /// </summary>
        /// <value>The child count.</value>
        public int ChildCount
		{
			get
			{
				lock (m_syncRoot)
				{
					if (Disposed)
					{
						throw new Exception("Attempt to get ChildCount property failed on " + IdString + "! Orphaned object!");
					}

					return m_childBOMap.Count;
				}
			}
		}

        /////////////////////////////////////////////////////////////////////////////
        // Children
        /////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets the snapshot copy of the current set of child CreativeBOs.
        /// 
        /// **Preconditions:** This instance will throw exception if it is orphaned.
        /// 
        /// May throw Exception.
        /// </summary>
        /// <value>The children.</value>
        public IBusinessObj[] Children
		{
			get
			{
				lock (m_syncRoot)
				{
					try
					{
						// Check preconditions
						if (Disposed)
						{
							throw new Exception("Orphaned object!");
						}

						BusinessObj[] retSet = new BusinessObj[m_childBOMap.Count];
						m_childBOMap.Values.CopyTo(retSet, 0);
						return retSet;
					}
					catch (Exception exc)
					{
						throw new Exception("Attempt to get Children property failed on " + IdString + "!", exc);
					}
				}
			}
		}
	
        /////////////////////////////////////////////////////////////////////////////
        // ChildrensNames
        /////////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///  Gets the snapshot copy of keys of the child CreativeBO collection.
        /// 
        /// **Preconditions:** This instance must be not be orphaned.
        /// 
        /// May throw Exception.
        /// </summary>
        /// <value>The childrens names.</value>
        public string [] ChildrensNames
		{
			get
			{
				lock (m_syncRoot)
				{
					try
					{
						// Check preconditions
						if (Disposed)
						{
							throw new Exception("Orphaned object!");
						}

						string [] retSet = new string[m_childBOMap.Count];
						m_childBOMap.Keys.CopyTo(retSet, 0);
						return retSet;
					}
					catch (Exception exc)
					{
						throw new Exception("Attempt to get ChildrensNames property failed on " + IdString + "!", exc);
					}
				}
			}
		}

		/////////////////////////////////////////////////////////////////////////////
		// ContainsField
		/////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Returns true if the column name fieldName is one of the column names 
        /// for the underlying Table or View wrapped by this object. 
        /// 
        /// **Preconditions:** fieldName must not be null else exception. 
        /// 
        /// May throw Exception.
        /// </summary>
        /// <param name="fieldName">
        /// The field name.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool ContainsField( string fieldName )
		{
			if (fieldName == null)
			{
				throw new Exception("ContainsField() failed! Null argument(s) on call!");
			}
			return m_dataColumns.Contains(fieldName);
		}

		/////////////////////////////////////////////////////////////////////////////
		// DeleteChild
		/////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Deletes the child with key childName in m_childBOMap. 
        /// 
        /// **Preconditions:** This instance as well as childName must not be null else exception.
        /// This instance must not be orphaned and m_childBOMap must 
        /// contain an entry for key childName.
        /// 
        /// May throw Exception
        /// </summary>
        /// <param name="childName">
        /// The child Name.
        /// </param>
        public void DeleteChild( string childName )
		{
			lock (m_syncRoot)
			{
				try
				{
					// Check preconditions
					if (childName == null)
					{
						throw new Exception("Null argument(s) on call!");
					}
					if (Disposed)
					{
						throw new Exception("Orphaned object!");
					}

					// Lookup the child
					BusinessObj child = (BusinessObj) m_childBOMap[childName];
					if (child == null)
					{
						throw new Exception(childName + " is not in child collection!");
					}

					// Remove from child object from child collection
					// and notify factory that this object should 
					// be deleted.
					m_childBOMap.Remove(childName);

					// The actual DataRow delete happens at table update time.
					BODeleteList deleteList = new BODeleteList();
					child.DisposeBO(true, deleteList);
					m_factory.DeleteBOsAndChildren(deleteList);

					Logger.LogDebug("DeleteChild(" + childName + ") - " + IdString);
				}
				catch (Exception exc)
				{
					throw new Exception("DeleteChild(" + childName + ") failed on " + IdString + "!", exc);
				}
			}
		}

		/////////////////////////////////////////////////////////////////////////////
		// DeleteChildren
		/////////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///Deletes all the children in m_childBOMap. 
        /// 
        /// **Preconditions:** This instance must not be orphaned else exception.
        /// 
        /// May throw Exception
        /// </summary>
        public void DeleteChildren()
		{
			lock (m_syncRoot)
			{
				try
				{
					// Check preconditions
					if (Disposed)
					{
						throw new Exception("Orphaned object!");
					}

					// Remove from each child object from child collection
					// and notify factory that these objects should be deleted.
					BODeleteList deleteList = new BODeleteList();
					foreach (DictionaryEntry de in m_childBOMap)
					{
						BusinessObj child = (BusinessObj) de.Value;
						child.DisposeBO(true, deleteList);// The actual DataRow delete happens at table update time.
					}
				
					m_childBOMap.Clear();

					m_factory.DeleteBOsAndChildren(deleteList);

					Logger.LogDebug("DeleteChildren() - " + IdString);
				}
				catch (Exception exc)
				{
					throw new Exception("DeleteChildren() failed on " + IdString + "!", exc);
				}
			}
		}
	
        /////////////////////////////////////////////////////////////////////////////
        // FieldCount
        /////////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///  Returns the count of the column names 
        /// for the underlying Table or View wrapped by this object. 
        /// </summary>
        /// <value>The field count.</value>
        public int FieldCount
		{
			get
			{
				return m_dataColumns.Count;
			}
		}

        /////////////////////////////////////////////////////////////////////////////
        // GetChild
        /////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets child CreativeBO via key childName in m_childBOMap - throws exception 
        /// if not found. 
        /// 
        /// May throw Exception
        /// </summary>
        /// <param name="childName">
        /// The child name
        /// </param>
        /// <returns>
        /// The <see cref="IBusinessObj"/>.
        /// </returns>
        public IBusinessObj GetChild( string childName )
		{
			return GetChild(childName, true);
		}


        /////////////////////////////////////////////////////////////////////////////
        // GetChild
        /////////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///  Gets child CreativeBO via key childName in m_childBOMap - if child not found,
        /// and exceptionOnNotFound is false, returns null, else throws exception.
        /// 
        /// **Preconditions:** This instance must not be null or orphaned
        /// </summary>
        /// <param name="childName">
        /// The child name
        /// </param>
        /// <param name="exceptionOnNotFound">
        /// The exception on not found.
        /// </param>
        /// <returns>
        /// The <see cref="IBusinessObj"/>.
        /// </returns>
        /// <exception cref="BusinessObjectsException">
        /// </exception>
        public IBusinessObj GetChild( string childName, bool exceptionOnNotFound )
		{
			lock (m_syncRoot)
			{
				try
				{
					// Check preconditions
					if (childName == null)
					{
						throw new Exception("Null argument(s) on call!");
					}
					if (Disposed)
					{
						throw new Exception("Orphaned object!");
					}

					// Lookup child in collection and if not found get it from the 
					// factory's cache of child objects.
                    BusinessObj child = (BusinessObj) m_childBOMap[childName];

                    if (child == null)
					{
						child = m_factory.GetChildObject(m_boInfo.m_boName, childName, m_dataRow);
						if (child == null)
						{
							if (exceptionOnNotFound)
							{
								throw new Exception("Child not found!");
							}
							else
							{
								Logger.LogDebug("GetChild(" + childName + ") - on " + IdString + " returned null.");
								return null;
							}
						}
						else
							m_childBOMap.Add(childName, child);
					}

					Logger.LogDebug("GetChild(" + childName + ") - on " + IdString + " returned " + child.IdString);

					// return child
					return child;
				}
				catch (Exception exc)
				{
					throw new BusinessObjectsException("GetChild(" + childName + ") failed on " + IdString + "!", exc);
				}
			}
		}

        /////////////////////////////////////////////////////////////////////////////
        // GetFieldIndex
        /////////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///  Returns the index of the column with name fieldName for the row
        /// wrapped by this instance. 
        /// 
        /// **Preconditions:** fieldName must not be null 
        /// 
        /// May throw Exception.
        /// </summary>
        /// <param name="fieldName">
        /// The field name.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        public int GetFieldIndex( string fieldName )
		{
			if (fieldName == null)
			{
				throw new Exception("GetFieldIndex() failed! Null argument(s) on call!");
			}

			return m_dataColumns.IndexOf(fieldName);			
		}

        /////////////////////////////////////////////////////////////////////////////
        // GetFieldName
        /////////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Returns the name of the column with index fieldIndex for the row
        /// wrapped by this instance. 
        /// 
        /// May throw Exception
        /// </summary>
        /// <param name="fieldIndex">
        /// The field Index.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetFieldName( int fieldIndex )
		{
			try{
				return m_dataColumns[fieldIndex].ColumnName;
			}
			catch(Exception e)
			{
				throw new Exception("GetFieldName(" + fieldIndex + ") failed! ", e);
			}
		}

        /////////////////////////////////////////////////////////////////////////////
        // LoadChildren
        /////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// This call requests the factory to load all children that are related to this CreativeBO.
        /// This can be useful to copy an entire "branch" of the tree to a new parent.
        /// </summary>
        /// <returns>
        /// The <see cref="IBusinessObj[]"/>.
        /// </returns>
        public IBusinessObj[] LoadChildren()
		{
			string [] childNames = ValidChildrensNames;

			foreach (string childBOInfoName in childNames)
			{
				BOInfo boInfo = m_factory.GetBOInfo(childBOInfoName, false);
				if (m_childBOMap.Contains(childBOInfoName) || 
					boInfo.m_synonymOfboName != "" ||
					boInfo.m_isTestObject)
				{
					continue;
				}
				IBusinessObj childObj = GetChild(childBOInfoName, false);
				if (childObj != null && childObj is IRowCollectionBase)
				{
					IRowCollectionBase childColBObj = (IRowCollectionBase) childObj;
					if (!m_factory.IsGetAllRowsCollection(childColBObj.Name))
						childColBObj.GetRows(true);
					if (childColBObj.RowCount == 0)
						this.DeleteChild(childObj.Name);
				}
			}
			return this.Children;
		}

        /////////////////////////////////////////////////////////////////////////////
        // this
        /////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Indexed get and set of fields in the Row. 
        /// 
        /// May throw Exception.
        /// </summary>
        public object this[string fieldName]
		{
			get
			{
				lock (m_syncRoot)
				{
					try
					{
						if (fieldName == null)
						{
							throw new Exception("Null argument(s) on call!");
						}
						if (Disposed)
						{
							throw new Exception("Orphaned object!");
						}

						object retObj = GetField(fieldName);
						Logger.LogDebug(retObj + "=this[" + fieldName + "] - " + IdString);
						return retObj == DBNull.Value ? null : retObj;
					}
					catch (Exception exc)
					{
						throw new Exception("Indexed get this[" + fieldName + "] failed on " + IdString + "!", exc);
					}
				}
			}
			set
			{
				lock (m_syncRoot)
				{
					try
					{
						if (fieldName == null)
						{
							throw new Exception("Null argument(s) on call!");
						}
						if (Disposed)
						{
							throw new Exception("Orphaned object!");
						}
						SetField(fieldName, value);
						Logger.LogDebug("this[" + fieldName + "]=" + value + " - " + IdString);
					}
					catch (Exception exc)
					{
						throw new BusinessObjectsException("Indexed set this[" + fieldName + "] failed on " + IdString + "!", exc);
					}
				}
			}
		}

        /// <summary>
        ///Indexed get and set of fields in the Row. 
        /// 
        /// May throw Exception.
        /// </summary>
        public object this[int fieldIndex]
		{
			get
			{
				lock (m_syncRoot)
				{
					try
					{
						if (Disposed)
						{
							throw new Exception("Orphaned object!");
						}

						object retObj = GetField(fieldIndex);
						Logger.LogDebug(retObj + "=this[" + fieldIndex + "] - " + IdString);
						return retObj == DBNull.Value ? null : retObj;
					}
					catch (Exception exc)
					{
						throw new Exception("Indexed get this[" + fieldIndex + "] failed on " + IdString + "!", exc);
					}
				}
			}
			set
			{
				lock (m_syncRoot)
				{
					try
					{
						if (Disposed)
						{
							throw new Exception("Orphaned object!");
						}
						SetField(fieldIndex, value);
						Logger.LogDebug("this[" + fieldIndex + "]=" + value + " - " + IdString);
					}
					catch (Exception exc)
					{
						throw new Exception("Indexed set this[" + fieldIndex + "] failed on" + IdString + "!", exc);
					}
				}
			}
		}

        /////////////////////////////////////////////////////////////////////////////
        // ValidChildrensNames
        /////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Gets the names of BOInfos (i.e., Tables or classes) that can be children of this class.
        /// 
        /// **Preconditions:** This instance must be not be orphaned else exception.
        /// 
        /// May throw Exception
        /// </summary>
        /// <value>The valid childrens names.</value>
        public string [] ValidChildrensNames
		{
			get
			{
				lock (m_syncRoot)
				{
					try
					{
						// Check preconditions
						if (Disposed)
						{
							throw new Exception("Orphaned object!");
						}

						return m_factory.GetValidChildBONames(m_boInfo.m_boName);
					}
					catch (Exception exc)
					{
						throw new Exception("Failed to get ValidChildrensNames property on " + IdString + "!", exc);
					}
				}
			}
		}

        #endregion
        #region IEpxRow Members

        /// <summary>
        /// The primary key field name.
        /// </summary>
        /// <value>The primary key field name.</value>
        public string PrimaryKeyFieldName
        {
            get
            {
                DataColumn[] cols;

                if (m_idDataRow != null && (cols = m_idDataRow.Table.PrimaryKey).Length == 1)
                {
                    return cols[0].ColumnName;
                }

                throw new BusinessObjectsException(String.Format("Unknown primary key field name for {0}",IdString));
            }
        }

        #endregion
        #region BusinessObj Implementations

        /// <summary>
        /// The bo to string pre visit.
        /// </summary>
        /// <param name="includeFields">
        /// The include fields.
        /// </param>
        /// <param name="numIndentSpaces">
        /// The num indent spaces.
        /// </param>
        /// <param name="indentLevel">
        /// The indent level.
        /// </param>
        /// <param name="boString">
        /// The bo string.
        /// </param>
        public override void BOToStringPreVisit(Boolean includeFields, int numIndentSpaces, ref int indentLevel, StringBuilder boString)
		{
			String indent = new String(' ', (indentLevel - 1) * numIndentSpaces);
			boString.Append(indent + IdString + "\n");

			if (includeFields)
			{
				for (int fIndex = 0; fIndex < FieldCount; fIndex++)
				{
					boString.Append(indent + GetFieldName(fIndex) + "=" + this[fIndex] + "\n");
				}
			}
			indentLevel++;
		}

        /////////////////////////////////////////////////////////////////////////////
        // Clone
        /////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Clone a new CreativeBO,either one of these objects or a collection with rows,
        /// using the same factory as this CreativeBO. Has no memory of this child 
        /// of this CreativeBO.
        /// 
        /// May throw Exception.
        /// </summary>
        /// <param name="config">
        /// The config.
        /// </param>
        /// <param name="clone">
        /// The clone.
        /// </param>
        /// <param name="origToCloneMap">
        /// The orig to clone map.
        /// </param>
        /// <param name="fieldXrefList">
        /// The field xref list.
        /// </param>
        public override void Clone(XmlBaseConfig config, BusinessObj clone, HybridDictionary origToCloneMap, ArrayList fieldXrefList)
		{
			Row cloneRow = (Row) clone;
			origToCloneMap.Add(Name + Id, clone.Id);

			// Create all the children we will need - if we don't do this
			// one would never get related objects, since the data that relates 
			// one object to another ,might not yet be present on the cloned object.
			CreateConfiguredChildrenFromSnapshot(config);

			// We may delete map entries, must use keys
			List<String> childKeys = new List<String>();
			// Clone all the children
			foreach(DictionaryEntry de in m_childBOMap)
			{
				BusinessObj child = (BusinessObj) de.Value;
				child.Clone((XmlBaseConfig) config.m_childConfigs[child.Name],
                    (BusinessObj) cloneRow.AddChild(child.Name),origToCloneMap,fieldXrefList);
                
				childKeys.Add(child.Name);
				child.DisposeBO(false,null); // No deleting here!!!
				child = null;
			}
			
			foreach(String key in childKeys)
			{
				m_childBOMap.Remove(key);
			}

			// Now clone all the fields.
			XmlRowCloneConfig config2 = (XmlRowCloneConfig) config;
			foreach (String fieldName in config2.m_cloneFieldList)
			{
				HybridDictionary xRefs = config.m_boInfo.m_fieldXRefMap;
				if (xRefs.Contains(fieldName) && this[fieldName] != null)
				{
					BONameSource xRefTo = (BONameSource) xRefs[fieldName];
					if( xRefTo.m_sourceType == BONameSourceType.FIXED_NAME)
					{
						fieldXrefList.Add(new FieldXRef(cloneRow, fieldName, xRefTo.m_source, this[fieldName]));
					}
					else // It is a BOInfo
					{
						fieldXrefList.Add(new FieldXRef(cloneRow, fieldName, (String) this[xRefTo.m_source],this[fieldName]));
					}
				}
				else
				{
					CloneField(fieldName,cloneRow);
				}
			}

			foreach(DictionaryEntry de in config2.m_initFieldMap)
			{
				cloneRow[(String) de.Key] = de.Value;
			}

			foreach(DictionaryEntry de in config2.m_copyFieldMap)
			{
				cloneRow[(String) de.Key] = this[(String) de.Value];
			}
		}

        /////////////////////////////////////////////////////////////////////////////
        // CreateConfiguredChildrenFromSnapshot
        /////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Used by Clone() to create all the children that we will need to get related objects.
        /// If we don't do this, no call ot GetChild() will work if the edge between objects does not
        /// yet contain all the info about their relationship.
        /// 
        /// May throw Exception
        /// </summary>
        /// <param name="config">
        /// The config.
        /// </param>
        public void CreateConfiguredChildrenFromSnapshot(XmlBaseConfig config)
		{
			foreach (string childName in m_factory.GetValidChildBONames(Name))
			{
				XmlBaseConfig childConfig = (XmlBaseConfig) config.m_childConfigs[childName];
				if(childConfig != null)
				{
					BOInfo childBOInfo = m_factory.GetBOInfo(childName, true);
					BusinessObj child = m_factory.GetChildFromSnapshot(m_boInfo, childBOInfo, m_dataRow);
					
					if (child != null)
					{
						if (childBOInfo.m_isCollection)
						{
							RowCollectionBase collection = (RowCollectionBase) child;
							StringBuilder collectionFilter = new StringBuilder();
							collectionFilter.Append(collection.FilterBase);
							if(childConfig is XmlCollectionMiningConfig && 
								((XmlCollectionMiningConfig)childConfig).m_filter != "")
							{
								collectionFilter.Append(" AND (" +
									((XmlCollectionMiningConfig)childConfig).m_filter + ")");
							}
							ArrayList collectionRows = 
								m_factory.GetCollectionRowsFromSnapshot(childConfig, childBOInfo, collectionFilter.ToString());
							if (collectionRows.Count >0 )
							{
								m_childBOMap[childName] = child;
								foreach (Row row in collectionRows)
								{
									collection.AddRow(row);
								}
							}
						}
						else
						{
							m_childBOMap[childName] = child;
						}
					}
				}
			}
		}


        /////////////////////////////////////////////////////////////////////////////
        // DisposeBO
        /////////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///Dispose this instance as well as all its children. 
        ///If useDeleteList is true, instead of deleting rows with a stored procedure during
        /// a table update, delete rows as with non stored procedures is done. (i.e., collect the objects in a list for later delete).
        ///
        /// If useDeleteList is true then there are strict preconditions that deleteList must not be null and 
        /// must call BODelete.BeginDelete() in the factory's call, 
        /// otherwise no prerequisites. 
        /// 
        /// May throw Exception.
        /// </summary>
        /// <param name="useDeleteList">
        /// The use Delete List.
        /// </param>
        /// <param name="deleteList">
        /// The delete List.
        /// </param>
        public override void DisposeBO(Boolean useDeleteList, BODeleteList deleteList)
		{
			lock (m_syncRoot)
			{
				foreach (DictionaryEntry de in m_childBOMap)
				{
					((BusinessObj) de.Value).DisposeBO(false, null);
				}
				if (useDeleteList)
				{
					deleteList.Add(m_dataRow);
				}
				lock(m_dataRows.SyncRoot)
				{
					if(m_dataRow.RowState == DataRowState.Detached)
					{
						throw new Exception("Tried to Dispose detached Row " + IdString + "!");
					}
					m_dataRow.Table.Rows.Remove(m_dataRow);
				}
				m_disposed = true;
				GC.SuppressFinalize(this);
			}
		}

        /////////////////////////////////////////////////////////////////////////////
        // GetTableUpdateInfo
        /////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Recursively finds all CreativeBOs in the tree that have changed since last update.
        /// 
        /// Accepts all changes and adds insert/update instructions to 2 array lists:
        /// insertList holds all insert candidates (all state unknown) ordered tree bottom up (result of recursion)
        /// returns an updateList of table and column info.
        /// to update the table, the column (ColumnInfo) of the column holds the column name (col.m_name) and the value (col.this object) 
        /// 
        /// If updateTree == false only look at this CreativeBO only (and don't bother with children).
        /// if updateTree == true look at this CreativeBO and all its children recurively.
        /// 
        /// May throw Exception.
        /// </summary>
        /// <param name="insertList">
        /// The insert List.
        /// </param>
        /// <param name="tableUpdateInfoList">
        /// The table Update Info List.
        /// </param>
        /// <param name="updateTree">
        /// The update Tree.
        /// </param>
        public override void GetTableUpdateInfo(ArrayList insertList, ArrayList tableUpdateInfoList, Boolean updateTree)
		{
			lock(m_syncRoot)
			{
				// Loop through children first in order to make sql insert statements
				// in the order foreign key constraints require.
				if (updateTree)
				{
					foreach (DictionaryEntry de in m_childBOMap)
					{
						((BusinessObj) de.Value).GetTableUpdateInfo(insertList, tableUpdateInfoList, true); //result will be added to insertList and updateList
					}
				}
				this.m_withinEdit = false; // so it is processed by the factory update chain
				
				if(!m_changedSinceLastUpdate)
				{
                    return;
				}
	
                TableUpdateInfo tableUpdateInfo = new TableUpdateInfo( m_boInfo.m_boName ); // this is typed so it has all info stored as properties with the object 
				tableUpdateInfo.m_dataRow = m_dataRow; // data to be used in subsequent update or insert
	
				// Loop through all columns
				for (int i = 0; i < m_updateList.Length; ++i)
				{
					if (m_updateList[i])
					{
						// Clear changed state for this column
						m_updateList[i] = false;
		
                        tableUpdateInfo.m_dataColumnList.Add( m_dataColumns[i] ); // name and value pair of columns that is part of this change
					}
				}
				
				if (tableUpdateInfo.m_dataColumnList.Count != 0)
				{
					if(m_insertNeeded)
					{
						// This is an insert - bubble it up 
						tableUpdateInfo.m_insertNeeded = true;
						insertList.Add(this);
                    }

					tableUpdateInfoList.Add(tableUpdateInfo);
				}
				// Clear changed flag
				m_changedSinceLastUpdate = false;

				// Table has been updated. Any future changes should just
				// accumulate in Update List.
				m_dataRow.AcceptChanges();
			}
		}

        /// <summary>
        /// Writes the mapped fields of this row, followed by its configured children, as XML.
        /// </summary>
        /// <param name="xmlTextWriter">
        /// The xml Text Writer.
        /// </param>
        /// <param name="config">
        /// The config.
        /// </param>
        public override void GetXml(XmlTextWriter xmlTextWriter,XmlBaseMiningConfig config)
		{
			if(config.m_writeElement)
			{
				if (config.m_xmlElementName != "")
				{
					xmlTextWriter.WriteStartElement(config.m_xmlElementName);
				} 
				else 
				{
					xmlTextWriter.WriteStartElement(config.m_boName);
				}
			}
			CreateConfiguredChildrenFromSnapshot(config);

			foreach (DictionaryEntry de in ((XmlRowMiningConfig) config).m_fieldMap)
			{
				XmlMiningFieldMap m = (XmlMiningFieldMap) de.Value;
				if (ShouldProcessFieldMapEntry(m))
				{
					String xmlFieldName = (String) de.Key;
                
					Object val = this[xmlFieldName];
					if (val != null)
					{
						val = val.ToString();
					}

					if (m.m_valueForFindCreativeName != null && val == null)
					{
                        BOInfo creativeCollectionInfo = 
                            m_factory.GetBOInfo("ProductCreativesCollection", true);
                        IProductCreativesCollection creativePerProduct = 
                            (IProductCreativesCollection) m_factory.CreateBOInstance(creativeCollectionInfo, null, null, true, false);

                        if (m_dataColumns.Contains("orderid") && 
                            m_dataColumns.Contains("productid"))
                        {
                            val = creativePerProduct.GetCreativeId(this["orderid"], this["productid"]);
                        }
					}
					if (m.m_findSourceInputBOName != null && m.m_findSourceIdColumnName != null &&
						m_dataColumns.Contains("InputBOName") && m_dataColumns.Contains("InputId"))
					{
						try
						{
							String sourceBOName = (String) this["InputBOName"];
							int sourceId = (int) this["InputId"];
							String findingName = "";
							try
							{
								IRow sourceObj = (IRow) m_factory.GetBO(sourceBOName, sourceId);
								String [] sourceBONames = m.m_findSourceInputBOName.Split(new Char[]{','});
								String [] sourceIdColumnNames = m.m_findSourceIdColumnName.Split(new Char[]{','});
								for (int index = 0; index < sourceBONames.Length; index++)
								{
									findingName = sourceBONames[index];
									if (findingName.Equals(sourceBOName))
									{
										val = sourceObj[sourceIdColumnNames[index]];
										break;
									}
								}
							}
							catch(Exception)
							{
								// Do nothing just leave as null.
							}
						}
						catch (Exception)
						{
							Logger.LogError("GetXml() unable to mine input info from [" + m.m_findSourceInputBOName + "]." + 
								m.m_findSourceIdColumnName + ".  Value may be null.");
						}
					}
					if (m.m_xmlName != "")
					{
						xmlFieldName = m.m_xmlName;
					}
					if (val == null)
					{
						val = m.m_valueForNull;
					}
					else if (m.m_valueMap != null)
					{
				
						if (m.m_valueMap.Contains(val))
						{
							val = m.m_valueMap[val];
						}
						else
						{
							val = m.m_valueForNoMatch;
						}
					}
					xmlTextWriter.WriteStartElement(xmlFieldName);
					if(val != null)
					{
						if (xmlFieldName.ToString().Contains("DestinationSlotNumber") && Cfg.ValueExists("PrintReleaseSettings", "PrintTowerPresent"))
						{
							Boolean isPresent = Cfg.GetBool("PrintReleaseSettings", "PrintTowerPresent");
							if(isPresent == true)
							{
								if (Convert.ToInt16(val) != 14)
								{

									val = "16";
								}
							}
						}
						xmlTextWriter.WriteString(val.ToString());
					}
					xmlTextWriter.WriteEndElement();
				}
			}

			foreach(DictionaryEntry de in m_childBOMap)
			{
				BusinessObj childBO = (BusinessObj) de.Value;
				childBO.GetXml(xmlTextWriter,(XmlBaseMiningConfig) config.m_childConfigs[childBO.Name]);
			}

			if(config.m_writeElement)
			{
				xmlTextWriter.WriteEndElement();
			}
		}
        #endregion

        #region Public Properties
        /// <summary>
        /// true if a SQL insert is needed when we do the next table update.
        /// false if a SQL update is needed.
        /// </summary>
        /// <value><c>true</c> if [insert needed]; otherwise, <c>false</c>.</value>
        public bool InsertNeeded
        {
            get { return m_insertNeeded; }
            set { m_insertNeeded = value; }
        }
        #endregion

        #region Internal Properties
        /// <summary>
        /// Gets the id from the wrapped data row.
        /// </summary>
        /// <value>The id data row.</value>
        internal DataRow IdDataRow
		{
			get
			{
				return m_dataRow;
			}
		}
        #endregion
        #region Public Methods
        ///////////////////////////////////////////////////////////////////////////
        // VisitAllNodes
        ///////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Recursively visits all nodes starting with this node.
        /// 
        /// May throw Exception.
        /// </summary>
        /// <param name="preMethodName">
        /// The pre Method Name.
        /// </param>
        /// <param name="preMethodParams">
        /// The pre Method Params.
        /// </param>
        /// <param name="postMethodName">
        /// The post Method Name.
        /// </param>
        /// <param name="postMethodParams">
        /// The post Method Params.
        /// </param>
		public override void VisitAllNodes(string preMethodName, object[] preMethodParams, string postMethodName, object[] postMethodParams)
        {
			// Call method on this node, if any
            if (preMethodName != null)
            {
                s_type.InvokeMember(preMethodName,
                            BindingFlags.InvokeMethod,
                            null,
                            this,
                            preMethodParams);
            }

			// Recurse through any children we have by callng
			// this method on each child.
			foreach (BusinessObj child in m_childBOMap.Values)
			{
				child.VisitAllNodes(preMethodName, preMethodParams, postMethodName, postMethodParams);
			}

			// Call method on this node, if any
            if (postMethodName != null)
            {
                s_type.InvokeMember(postMethodName,
                            BindingFlags.InvokeMethod,
                            null,
                            this,
                            postMethodParams);
            }
		}
        #endregion
        #region  Protected Methods

        /////////////////////////////////////////////////////////////////////////////
        // CloneField
        /////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Copies one field from this CreativeBO to clonedRow - used by CreativeBO::Clone
        /// 
        /// May throw Exception.
        /// </summary>
        /// <param name="fieldName">
        /// The field Name.
        /// </param>
        /// <param name="clonedRow">
        /// The cloned Row.
        /// </param>
        protected virtual void CloneField(String fieldName,Row clonedRow)
		{
			int index = GetFieldIndex(fieldName);
			if( clonedRow[index] != this[index] )
			{
				clonedRow[index] = this[index];
			}
		}

        /// <summary>
        /// Gets the field from m_dataRow by index fieldIndex.
        /// 
        /// May throw Exception.
        /// </summary>
        /// <param name="fieldIndex">
        /// The field Index.
        /// </param>
        /// <returns>
        /// The System.Object.
        /// </returns>
        protected virtual Object GetField(int fieldIndex)
		{
			Object val = m_dataRow[fieldIndex];
			PIISecureTransferHelper pIISecureTransferHelper = new PIISecureTransferHelper();
			if (pIISecureTransferHelper.PIISecureTransferEnabled && m_dataRow.Table.TableName.Equals("Customer")
				&& (System.Type.GetTypeCode(m_dataRow[fieldIndex].GetType()) == TypeCode.String))
			{
				if (m_dataRow[fieldIndex] is string encPIIValue && !string.IsNullOrEmpty(encPIIValue))
				{
					val = pIISecureTransferHelper.DecryptStringFromBytes_Aes(Convert.FromBase64String(encPIIValue));
				}
			}

			return val;
		}

        /// <summary>
        /// Gets the field from m_dataRow by field name fieldName.
        /// 
        /// May throw Exception.
        /// </summary>
        /// <param name="fieldName">
        /// The field Name.
        /// </param>
        /// <returns>
        /// The System.Object.
        /// </returns>
        protected virtual Object GetField(String fieldName)
		{
			Object val = m_dataRow[fieldName];
			PIISecureTransferHelper pIISecureTransferHelper = new PIISecureTransferHelper();
			if (pIISecureTransferHelper.PIISecureTransferEnabled && m_dataRow.Table.TableName.Equals("Customer")
				&& (System.Type.GetTypeCode(m_dataRow[fieldName].GetType()) == TypeCode.String))
			{
				if (m_dataRow[fieldName] is string encPIIValue && !string.IsNullOrEmpty(encPIIValue))
				{
					val = pIISecureTransferHelper.DecryptStringFromBytes_Aes(Convert.FromBase64String(encPIIValue));
				}
			}

			return val;
		}

        /// <summary>
        /// Sets the field with index fieldIndex to a value using m_dataRow 
        /// 
        /// May throw Exception.
        /// </summary>
        /// <param name="fieldIndex">
        /// The field Index.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        protected virtual void SetField(int fieldIndex, Object value)
		{
			if (value != null)
			{
				m_dataRow[fieldIndex] = value;
			}
			else
			{
				m_dataRow[fieldIndex] = DBNull.Value;
			}
			PIISecureTransferHelper pIISecureTransferHelper = new PIISecureTransferHelper();
			if (pIISecureTransferHelper.PIISecureTransferEnabled && value != null && m_dataRow.Table.TableName.Equals("Customer")
				&& System.Type.GetTypeCode(m_dataRow[fieldIndex].GetType())==TypeCode.String)
			{
				if (value is string strData && strData.Length > 0)
				{
					byte[] encData = pIISecureTransferHelper.EncryptStringToBytes_Aes(strData);
					string encStr = Convert.ToBase64String(encData);
					m_dataRow[fieldIndex] = encStr;
				}
			}
			m_updateList[fieldIndex] = true;
			m_changedSinceLastUpdate = true;
		}

        /// <summary>
        /// Sets the field with the name fieldName to a value using m_dataRow 
        /// 
        /// May throw Exception.
        /// </summary>
        /// <param name="fieldName">
        /// The field Name.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        protected virtual void SetField(String fieldName, Object value)
		{
			int fieldIndex = GetFieldIndex(fieldName);
			if (value != null)
			{
				m_dataRow[fieldIndex] = value;
			}
			else
			{
				m_dataRow[fieldIndex] = DBNull.Value;
			}
			PIISecureTransferHelper pIISecureTransferHelper = new PIISecureTransferHelper();
			if (pIISecureTransferHelper.PIISecureTransferEnabled && value != null && m_dataRow.Table.TableName.Equals("Customer")
				&& System.Type.GetTypeCode(m_dataRow[fieldName].GetType()) == TypeCode.String)
			{
				if (value is string strData && strData.Length > 0)
				{
					byte[] encData = pIISecureTransferHelper.EncryptStringToBytes_Aes(strData);
					string encStr = Convert.ToBase64String(encData);
					m_dataRow[fieldIndex] = encStr;
				}
			}
            m_updateList[fieldIndex] = true;
			m_changedSinceLastUpdate = true;
		}

		internal Boolean ShouldProcessFieldMapEntry(XmlMiningFieldMap entry)
		{
			if( entry.m_requireTestFieldName == null)
				return true; // no precondiition

			Object testValue = this[entry.m_requireTestFieldName];
			if(testValue == null)
			{
				return entry.m_requireTestType == XmlMiningFieldMap.RequireTestType.NULL;
			}

			switch(entry.m_requireTestType)
			{
				case XmlMiningFieldMap.RequireTestType.EQUALS:
					return String.Compare(testValue.ToString(), entry.m_requireTestValue, true) == 0;
				case XmlMiningFieldMap.RequireTestType.NOT_EQUALS:
					return String.Compare(testValue.ToString(), entry.m_requireTestValue, true) != 0;
				case XmlMiningFieldMap.RequireTestType.NULL:
					return false; // testValue != null already checked
				case XmlMiningFieldMap.RequireTestType.NOT_NULL:
					return true; // testValue != null already checked
				default:
					throw new Exception(String.Format("Unrecognized XmlMiningFieldMap.RequireTestType value \"{0}\"",entry.m_requireTestType));
			}
		}

        #endregion
        #region IEpxBusinessObject Members

        // COM Wrapper methods.  Right now, I don't want people
        // calling these methods from C#, so I provided overloads
        // of the indexers called set_value and set_object.
        public void set_value( string name, object pvalue )
		{
			try
			{
				this[name] = pvalue;
			}
			catch(Exception e)
			{
				String errMsg = "IEpxBusinessObject->set_value() on " + IdString + " failed! " + e.ToString();
				Logger.LogError(errMsg);
				throw new Exception(errMsg, e);
			}
		}
		public void set_object( string name, object ppUnk )
		{
			try
			{
				if (name.ToLower() == "imagechain" && this.Name.ToLower() == "imagenode")
				{
					// Special case! "ImageChain" conflicts when mixed-case with IImageNode
					name = "imageChain2"; // "ImageChain2" in XML
				}
				this[name] = ppUnk;
			}
			catch(Exception e)
			{
				String errMsg = "IEpxBusinessObject->set_object() on " + IdString + " failed! " + e.ToString();
				Logger.LogError(errMsg);
				throw new Exception(errMsg, e);
			}
		}

		/// <summary>
		/// Gets the object.
		/// </summary>
		/// <param name="name">The table that is the target of the object reference.</param>
		/// <returns></returns>
		public Object get_object( string name)
        {
            try
            {
                if (name.ToLower() == "imagechain" && this.Name.ToLower() == "imagenode")
                {
                    // Special case! "ImageChain" conflicts when mixed-case with IImageNode
                    name = "imageChain2";  // "ImageChain2" in XML
                }

                // Attempt to retrieve the field named in name
                if (ContainsField(name)) return this[name];

                // "rendition" conflicts; should go through path
                if (name.ToLower() == "imagerendition" && this.Name.ToLower() == "imagenode")
                {
                    return (Row) m_factory.GetBO("ImageRendition", this["imageRenditionId"], true);
                }

                // Otherwise it must be a child collection
                return (RowCollectionBase) GetChild(name);
            }
            catch (Exception e)
            {
                String errMsg = "IEpxBusinessObject->get_object() on " + IdString + " failed! " + e.ToString();
                Logger.LogError(errMsg);
                throw new Exception(errMsg, e);
            }
        }
        
		/// <summary>
		/// IEpxBusinessObject->get_value requires that null values be converted
		/// to appropriate default values.
        /// </summary>
        /// <param name="name">x</param>
        /// <returns></returns>
		public object get_value( string name )
		{
			try
			{
				object pVal = this[name];
				if(pVal == null)
				{
					System.Type colType = m_dataRow.Table.Columns[name].DataType;
					if( colType == typeof(string))
						pVal = "";
					else if(colType == typeof(int))
						pVal = 0;
					else if(colType == typeof(bool))
						pVal = false;
					else if(colType == typeof(DateTime))
						pVal = new DateTime(0);
					else if(colType == typeof(double))
						pVal = 0.0;
					// else stick with null
				}
				return pVal;
			}
			catch(Exception e)
			{
				String errMsg = "IEpxBusinessObject->get_value() on " + IdString + " failed! " + e.ToString();
				Logger.LogError(errMsg);
				throw new Exception(errMsg, e);
			}
		}
        #endregion
    }
}
