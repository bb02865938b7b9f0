using System;
using System.IO;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Velneto.RetailPlatform.BusinessObjects
{
  // This is the Business Object Facortory Implementation class.
  public class BOFactoryImpl
	{
		// Boot strap static variables.
		protected static object  			s_processStartupLock;
		protected static bool		  		s_processStartupDone;
    protected static XmlSchema			s_cloneSchema;
    protected static XmlSchema			s_miningSchema;
		protected static HybridDictionary		  s_boInfoMap;
    protected static BOSchema				s_boSchema;
		
    // Configuration data.
		protected static HybridDictionary s_configParams;
    /// <summary>
    /// Configuration parameter that determines the maximum number of commands to combine in one
    /// sql (ADO.NET) command object. Used to balance length of command string versus
    /// number of calls to the database.
    /// </summary>
    protected static int s_SQLCmdChunkSize;
    protected static bool s_ParameterizeQueries;

		// For the CloneRow and MineData methods.
		protected static object s_cloneAndMiningDataSetLock;
		protected static DataSet s_cloneAndMiningDataSet;

		// For external file reference maintenance.
		protected static DataTable s_externalFileNameTable;

		// DataStore and host information (and Sql Connection).
		protected DatabaseConnection m_dbConnection;

		// Other constants.  
		public const int NO_LIMIT = -1;
		
		//---------------------------------------------------------------------
		// Static constructor. This is used to boot strap the factory.
		//---------------------------------------------------------------------
		static BOFactoryImpl()
     {			
			// Set up the bootstrap schema and the BO info map.
			s_processStartupLock = new object();
			s_processStartupDone = false;
      s_boSchema = new BOSchema();
			s_boInfoMap = new HybridDictionary(true);
      
			// Create a database connection.
      DatabaseConnection tmpDbConnection = new DatabaseConnection("Default", s_boSchema);
			
			// Get the boostrap schema filename.
			string bootStrapSchemaFileName = @"{platform-config}\RPBOBootstrapSchema.xml";
			s_boSchema.ProcessXmlConfigData(Velneto.RetailPlatform.Config.PathAccessor.Qualify(bootStrapSchemaFileName), tmpDbConnection, s_boInfoMap);
      
			// Complete the schema processing.
			CompleteConfigProcessing();
		}
		//---------------------------------------------------------------------
		// Constructor used to create factory instance using the default DataStore.
		//---------------------------------------------------------------------
		public BOFactoryImpl() : this("Default") 
    {}

		//---------------------------------------------------------------------
		// Constructor used to create a factory instance using a
		// locatorId.
		//---------------------------------------------------------------------
		public BOFactoryImpl(object locatorId)
		{
			try
			{
				// Perform any necessary initial construction.
				BootstrapFactory();
				
				// Open up a bootstrap database connection.
				m_dbConnection = new DatabaseConnection("Default", s_boSchema);

				// Get slot number.
				uint slotNumber = GetSlotNumberFromBOId(locatorId); 
					
				// Get data store name.
				string dataStoreName = GetDataStoreName(slotNumber);
				
				// Open up a database connection.
				m_dbConnection = new DatabaseConnection(dataStoreName, s_boSchema);

				// Do debug log.
				Logger.LogDebug("BOFactoryImpl(" + locatorId.ToString() + ")");				
			}
			catch (Exception e)
			{
				throw new Exception("Failed to construct with locatorId for BOFactoryImpl(" + locatorId.ToString() + ")!", e);
			}
		}
		//---------------------------------------------------------------------
		// Constructor, creates factory instance using a specific DataStore/database.
		//---------------------------------------------------------------------
		public BOFactoryImpl(string dbName)
		{
			try
			{
				// Perform any necessary initial construction.
				BootstrapFactory();
				
				// Open up a database connection.
				m_dbConnection = new DatabaseConnection(dbName, s_boSchema);

				// Do debug log.
				Logger.LogDebug("BOFactoryImpl(" + dbName + ")");				
			}
			catch (Exception e)
			{
				throw new Exception("Failed to construct BOFactoryImpl(" + dbName + ")!", e);
			}
		}	
		//---------------------------------------------------------------------
		// Do an atomic update.
		//---------------------------------------------------------------------
		public void AtomicUpdate(IBusinessObj[] businessObjects, bool updateTree)
		{
			try
			{
				uint _slotNumber = 0;
				
				// Validate parameters.
				if (businessObjects == null)
				{
					throw new Exception("Null argument on call!");
				}
				
				if (businessObjects.Length != 0)
				{
					// Get the first slot id.
					_slotNumber = m_dbConnection.GetSlotNumberFromBO(businessObjects[0]);
				}

				// Collect all the necessary information.
				ArrayList tableUpdateInfoList = new ArrayList();
				ArrayList insertList = new ArrayList();
				ArrayList sqlCommandList = new ArrayList();
				
				// Locator id used for the update.
				object						 insertedId = null;

				// Get the updates.
				foreach (BusinessObj bo in businessObjects)
				{
					// Validate the business object.
					if (bo.Disposed)
					{
						throw new Exception("Orphaned object!");
					}

					// Make sure all of the business objects are in the same database.
					uint _slotComp = m_dbConnection.GetSlotNumberFromBO(bo);
					if (_slotNumber != _slotComp)
					{
						throw new Exception("Not all Business Objects are in the same database!");
					}
					
					// Get the update info.
					bo.GetTableUpdateInfo(tableUpdateInfoList, insertList, updateTree);

					// Construct the command.
					if (insertList.Count > 0)
					{
						GetInsertUpdateSQLCommands(insertList, sqlCommandList);
					}
				}
				
				// Update the database.
				if (sqlCommandList.Count > 0)
				{
					SqlCommand[] sqlCommandArray = new SqlCommand[sqlCommandList.Count];
					sqlCommandList.CopyTo(sqlCommandArray, 0);
					m_dbConnection.ExecuteNonQuery(insertedId, sqlCommandArray, true);
					
					// Reset the insert needed flag.
					foreach (Row tableRow in tableUpdateInfoList)
					{
						tableRow.InsertNeeded = false;
					}
				}
				
				// Do debug logging.
				Logger.LogDebug("AtomicUpdate()");
			}
			catch (Exception e)
			{
				throw new Exception("AtomicUpdate() failed!", e);
			}
		}
		//---------------------------------------------------------------------
		// Backup full Business Object data.
		//---------------------------------------------------------------------
		public void BackupBOData(string fullFileSpec, string[] collectionNames)
		{
			string[] filterList = new string[collectionNames.Length];
			BackupBOData(fullFileSpec, collectionNames, filterList);
		}
		
		public void BackupBOData(string fullFileSpec, string[] collectionNames, string[] filters)
		{
			try
			{
				// Validate
				if ((fullFileSpec == null) || (collectionNames == null) || (filters == null))
				{
					throw new Exception("Null argument(s) on call!");
				}

				if (collectionNames.Length == 0)
				{
					throw new Exception("collectionNames array has length of zero!");
				}

				if (collectionNames.Length != filters.Length)
				{
					throw new Exception("filters array has different length than collectionNames array");
				}

				// Keep track of the tables already backed up.
				ArrayList tableNameList = new ArrayList();
				
				using (DataSet partialDataSet = new DataSet())
				{
					BOInfo collectInfo;
					string collectName, tableName;
					SqlCommand cmd;

					// Don't do integrity checks.
					partialDataSet.EnforceConstraints = false;
					
					for (int i = 0; i < collectionNames.Length; i++)
					{
						collectName = collectionNames[i];
						
						// Make sure that this is a collection name and it's root level.
						collectInfo = GetBOInfo(collectName, true);
						if (!collectInfo.m_isCollection)
						{
							throw new Exception("The BO name '" + collectName + "' is not a collection!");
						}
						
						// Issue a warning, too, because we may not get the rows back that we are expecting 
						// when the data is downloaded.
						if (!collectInfo.m_rootObject)
						{							
							Logger.LogWarning("The collection name '" + collectName + "' is not root level!  Make sure that any parent(s) are also backed up.");
						}

						// Issue a warning if the tree has second-level descendents
						foreach(BOInfo childInfo in collectInfo.m_childInfoMap.Values)
						{
							if (childInfo.m_childInfoMap.Count > 0)
							{
								Logger.LogWarning("The collection '" + collectName + "' has second-level descendants that must also be backed up.");
							}
						}

						// Get the associated table info.
						tableName = collectInfo.m_tableInfo.m_dataTableName;

						// Now, add this table and its filter if not already there.
						if (!tableNameList.Contains(tableName))
						{
							// Add the table name so as to prevent adding data multiple times.
							tableNameList.Add(tableName);

							// Create table in backup data set.
							partialDataSet.Tables.Add(tableName);

							// Create SQL command to get the table rows. 
							StringBuilder queryText = new StringBuilder("SELECT * FROM " + tableName);
							if (filters[i] != null)
							{								
								queryText.Append(" WHERE (" + filters[i] + ")");
							}

							cmd = new SqlCommand(queryText.ToString());
							m_dbConnection.GetDataRows(null, partialDataSet.Tables[tableName], cmd);
						}						
					}

					// Write out the version table.
					cmd = new SqlCommand("SELECT * FROM version");
					using (DataTable versionTable = partialDataSet.Tables.Add("version"))
					{
						m_dbConnection.GetDataRows(null, versionTable, cmd);

						// Write out the backup file.
						partialDataSet.WriteXml(fullFileSpec, XmlWriteMode.WriteSchema);

						// Log debug
						Logger.LogDebug("BackupBOData()");
					}
				}
			}
			catch (Exception e)
			{
				throw new Exception("BackupBOData() failed!", e);
			}
		}
		//---------------------------------------------------------------------
		// Do logical join.
		//---------------------------------------------------------------------
		public IRowCollectionBase BOJoin(object locatorId, JoinType joinType, string[] sourceRowBONames, string targetRowBOName, string[] sourceBOFieldNames, string[] targetFieldNames, string[] fieldMatches, string filter, string sortOrder)
		{
			string jClause = null;
			
			// Get join clause.
			switch (joinType)
			{
				case JoinType.INNER:
					jClause = " INNER JOIN ";
					break;
					
				case JoinType.LEFT_OUTER:
					jClause = " LEFT OUTER JOIN ";
					break;

				case JoinType.RIGHT_OUTER:
					jClause = " RIGHT OUTER JOIN ";
					break;

				case JoinType.FULL_OUTER:
					jClause = " FULL OUTER JOIN ";
					break;

				default:
					throw new Exception("JoinType argument is invalid!");
			}
			
			// Validate Bo parameters (factory owns objects!).
			if ((sourceRowBONames == null) || (sourceRowBONames.Length < 2))
			{
				throw new Exception("sourceRowBONames is null or has length < 2");
			}
			
			string[] srcRowTableNames = new string[sourceRowBONames.Length];
			for (int i = 0; i < sourceRowBONames.Length; i++)
			{
				// Any additional spaces will indicate an invalid table name in SQL Server.
				srcRowTableNames[i] = "[" + GetBOInfo(sourceRowBONames[i], true).m_tableInfo.m_dataTableName + "]";
			}
			
			if (targetRowBOName == null)
			{
				throw new Exception("targetRowBOName argument is null!");
			}

			if ((sourceBOFieldNames == null) || (sourceBOFieldNames.Length == 0))
			{
				throw new Exception("sourceRowBONames is null or has zero length!");
			}
			
			// Convert, from BO name to table name.
			string[] sourceTableFieldNames = new string[sourceBOFieldNames.Length];	
			for (int i = 0; i < sourceBOFieldNames.Length; i++)
			{
				sourceTableFieldNames[i] = ConvertBONamesToTableNames(sourceBOFieldNames[i]);
			}
			
			// Validate target field names.
			if (targetFieldNames == null)
			{
				targetFieldNames = new string[sourceBOFieldNames.Length];
			}
			
			if (targetFieldNames.Length != sourceBOFieldNames.Length)
			{
				throw new Exception("sourceBOFieldNames and targetFieldNames have different lengths!");
			}

			// Copy to sourceBOFieldNames, if target field name is null.
			for (int i = 0; i < sourceBOFieldNames.Length; i++)
			{				
				if (targetFieldNames[i] == null)
				{
					targetFieldNames[i] = sourceBOFieldNames[i];
				}
			}

			if ((fieldMatches == null) || (fieldMatches.Length != (sourceRowBONames.Length - 1)))
			{
				throw new Exception("Invalid fieldMatches length!");
			}
			
			// Convert BO field names to table field names.
			string[] fieldMatchesTableNames = new string[fieldMatches.Length];
			for (int i = 0; i < fieldMatches.Length; i++)
			{
				fieldMatchesTableNames[i] = ConvertBONamesToTableNames(fieldMatches[i]);
			}
						
			string filterTableNames;
			if (filter == null)
			{
				filterTableNames = null;
			}
			else
			{
				filterTableNames = ConvertBONamesToTableNames(filter);
			}

			string sortOrderTableNames;
			if (sortOrder == null)
			{
				sortOrderTableNames = null;
			}
			else
			{	 
				sortOrderTableNames = ConvertBONamesToTableNames(sortOrder);			
			}

			// Initialize a target table (no extended properties, so it is the DB agent).
			DataTable targetTable = new DataTable();
						
			// Construct id column info.
			DataColumn joinIdColumn = new DataColumn(targetRowBOName + "Id");
			joinIdColumn.ReadOnly = true;
			joinIdColumn.AutoIncrement = true;
			joinIdColumn.AutoIncrementSeed = 1;
			targetTable.Columns.Add(joinIdColumn);
			DataColumn[] primaryKeyArray = new DataColumn[] { joinIdColumn };
			targetTable.PrimaryKey = primaryKeyArray;

			// Construct table info.
			TableInfo tblInfo = new TableInfo();
			tblInfo.m_idColumnName = joinIdColumn.ColumnName;

			// This class only constructs pseduo rows and collections for logical joins.
			BOInfo collectInfo = new BOInfo();
			collectInfo.m_boName = targetRowBOName + "Collection";
			collectInfo.m_isCollection = true;
			collectInfo.m_pseudoBO = true;
			collectInfo.m_className = "Velneto.RetailPlatform.BusinessObjects.PseudoRowCollection";
			collectInfo.m_tableInfo = tblInfo;

			// Construct row info (rows cannot be top level objects).
			BOInfo rowInfo = new BOInfo();
			rowInfo.m_boName = targetRowBOName;
			rowInfo.m_rootObject = false;
			rowInfo.m_pseudoBO = true;
			rowInfo.m_className = "Velneto.RetailPlatform.BusinessObjects.PseudoRow";
			rowInfo.m_tableInfo = tblInfo;

			// Construct a collection.
			RowCollectionBase retVal = (RowCollectionBase) CreateBOInstance(targetTable, collectInfo, null, null, true, false);
			
			// Get data into the collection.
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.Text;

			// Create the query.
			StringBuilder joinQuery = new StringBuilder("SELECT ");
			for (int i = 0; i < sourceTableFieldNames.Length; i++)
			{
				joinQuery.Append(sourceTableFieldNames[i] + " AS " + targetFieldNames[i]);
				if (i < (sourceTableFieldNames.Length - 1))
				{
					joinQuery.Append(", ");
				}
			}
			joinQuery.Append(" FROM " + srcRowTableNames[0]);
			
			for (int i = 0; i < fieldMatchesTableNames.Length; i++)
			{
				joinQuery.Append(jClause + srcRowTableNames[i + 1] + " ON " + fieldMatchesTableNames[i]);
			}

			if (filter != null)
			{
				joinQuery.Append(" WHERE (" + filterTableNames + ")");
			}

			if (sortOrder != null)
			{
				joinQuery.Append(" ORDER BY " + sortOrderTableNames);
			}

			cmd.CommandText = joinQuery.ToString();

			Row[] rows = GetNewRows(targetTable, rowInfo, collectInfo, null, locatorId, false, cmd);

			if (rows.Length != 0)
			{
				foreach (Row row in rows)
				{
					retVal.AddRow(row);
				}
			}

			return retVal;
		}
		//---------------------------------------------------------------------
		// Get rows from all data surrounding current default slot.
		//---------------------------------------------------------------------
		public void ChangeDefaultDataStore(object locatorId)
		{
			// Send this call off to the overloaded connection
			m_dbConnection.ChangeDefaultDataStore(locatorId, s_boSchema.DataSet);
		}
		//
		public void ChangeDefaultDataStore(uint slotNum)
		{			
			// Send this call off to the overloaded connection
			m_dbConnection.ChangeDefaultDataStore(slotNum, s_boSchema.DataSet);
		}		
		//---------------------------------------------------------------------
		// Clone a Business Object.
		//---------------------------------------------------------------------
		public IRow CloneRow(object cloneConfigData, string rowBOName, object rowId)
		{
			try
			{
				// Validate
				if ((cloneConfigData == null) || (rowBOName == null) || (rowId == null)) 
				{
					throw new Exception("Null argument(s) on call!");
				}
				
				// Check for proper configDataType.
				if (!(cloneConfigData is HybridDictionary))
				{
					throw new Exception("Invalid cloneConfigData!");
				}
				HybridDictionary cloneConfigDict = (HybridDictionary) cloneConfigData;

				// Validate the BO name.
				BOInfo rowBOInfo = GetBOInfo(rowBOName, true);
				if (rowBOInfo.m_isCollection)
				{
					throw new Exception("The BO '" + rowBOName + "' is not a Row!");
				}
				
				// Get first row config.
				XmlBaseConfig config = (XmlBaseConfig) cloneConfigDict[rowBOName]; 
				if (config == null)
				{					
					throw new Exception("No configuration data for '" + rowBOName + "'!");
				}

				lock (s_cloneAndMiningDataSetLock)
				{
					// Create the shared clone data set when we first need one.					
					if (s_cloneAndMiningDataSet == null)
					{
						s_cloneAndMiningDataSet = s_boSchema.DataSet.Clone();
					}
					
					// Create a row of the original row.
					Row oldRow = (Row) GetBO(rowBOName, rowId);
					
					// Get and use the new row.
					Row newRow = (Row) CreateBO(rowBOName);
					
					// Get rows of interest.
					SqlCommand cmd;
					string[] tableMap;
					BuildSqlCommandToGetBOTree(rowBOInfo, out cmd, out tableMap);
					cmd.Parameters[0].Value = rowId;
					
					// Need local rows for use by the clone.
					m_dbConnection.GetLocalDataRows(s_cloneAndMiningDataSet, tableMap, cmd, true);
					
					// This map facilitates the cloned instances of externally referenced BOs.
					HybridDictionary oldBosToNewBosMap = new HybridDictionary();
					
					// Facilitate post clone processing of field external references.
					ArrayList cloneXRefs = new ArrayList();
					
					// Do the clone.
					oldRow.Clone(config, newRow, oldBosToNewBosMap , cloneXRefs);
					
					// Do post clone external reference (foreign key) adjustment.
					foreach(FieldXRef xref in cloneXRefs)
					{											  						
						object newId = oldBosToNewBosMap[xref.m_boName + xref.m_boId];
						if (newId != null)
						{
							xref.m_row[xref.m_fieldName] = newId;
						}
						else
						{
							throw new Exception("Cloned BO name='" + xref.m_boName + "' Id=" + xref.m_boId + "' references an object that was not cloned!");
						}
					}
					
					// Free up clone data.
					oldRow.Dispose();
					s_cloneAndMiningDataSet.Clear();
					
					// Log debug log.
					Logger.LogDebug("CloneRow()");
					
					// Set the return value.
					return newRow;
				}
			}
			catch (Exception e)
			{
				throw new Exception("CloneRow() failed! " + e.ToString());
			}
		}
		//
		public IRow CloneRow(string cloneConfigXmlFile, string rowBOName, object rowId)
		{
			// Get the row config. data.
			object cloneConfigData = CreateCloneConfigData(cloneConfigXmlFile);

			// Clone the row.
			return CloneRow(cloneConfigData, rowBOName, rowId);
		}
		//---------------------------------------------------------------------
		// Collenction nanes property.
		//---------------------------------------------------------------------
		public string[] CollectionNames
		{
			get
			{							
				ArrayList boList = BOInfo.GetAllCollections(true, s_boInfoMap);
				string[] retVal = new string[boList.Count];
				
				int i = 0;
				foreach(BOInfo tmpBoInfo in boList)
				{
					retVal[i++] = tmpBoInfo.m_boName;
				}
				
				return retVal;
			}
		}
		//---------------------------------------------------------------------
		// Construct a new Business Object.
		//---------------------------------------------------------------------		
		public IBusinessObj CreateBO(string boName)
		{					
			object tmpId;
			return CreateBO(boName, out tmpId);
		}
		//
		public IBusinessObj CreateBO(string boName, out object id)
		{					
			try
			{
				// Validate.
				if (boName == null)
				{
					throw new Exception("Null argument(s) on call!");
				}
				
				// Validate boName.
				BOInfo boInfo = ValidateBONames(null, boName);
				if (!boInfo.m_rootObject)
				{
					throw new Exception(boName + " is not a root object!");
				}

				if (boInfo.m_isCollection)
				{
					throw new Exception(boName + " is a collection and can't be created!");
				}
				
				string[] insertParamNames = new string[0];
				object[] insertParamValues = new object[0];

				// For now, we will only have root-level objects (of rows) as UtilityObjects.
				DataTable dataTable = s_boSchema.DataSet.Tables[boInfo.m_tableInfo.m_dataTableName].Clone();
				BusinessObj retVal = CreateRow(dataTable, null, boInfo, null, insertParamNames, insertParamValues, out id);

				// Log debug.
				Logger.LogDebug("CreateBO(" + boName + ") returned " + retVal.IdString);

				return retVal;
			}
			catch (Exception e)
			{ 
				throw new Exception("CreateBO(" + boName + ") failed!", e);
			}
		}
		//---------------------------------------------------------------------
		// Obtain cloning configuration data.
		//---------------------------------------------------------------------
		public object CreateCloneConfigData(string cloneConfigXmlFile)
		{
			try
			{
				// Validate
				if (cloneConfigXmlFile == null)
				{
					throw new Exception("Null argument(s) on call!");
				}
				
				XmlBaseConfig.GetCollectionConfigDelegate getCollectConfig = new XmlBaseConfig.GetCollectionConfigDelegate(XmlBaseConfig.GetInstance);
				XmlBaseConfig.GetRowConfigDelegate getRowConfig = new XmlBaseConfig.GetRowConfigDelegate(XmlRowCloneConfig.GetInstance);

				// Get a list of directly cloneable objects (as opposed to objects cloned indirectly via other clones).
				ArrayList topRows = BOInfo.GetTopRows(false, s_boInfoMap);

				// Create configuration data structures.
				object retVal = XmlBaseConfig.CreateConfigTrees(this, cloneConfigXmlFile, topRows, s_cloneSchema, getCollectConfig, getRowConfig);
				
				// Log debug.
				Logger.LogDebug("CreateCloneConfigData()");

				return retVal;
			}
			catch (Exception e)
			{
				throw new Exception("CreateCloneConfigData() failed!" + e.ToString());
			}
		}
		//---------------------------------------------------------------------
		// Obtain mining configuration data.
		//---------------------------------------------------------------------
		public object CreateMiningConfigData(string miningConfigXmlFile)
		{
			try
			{
				// Validate
				if (miningConfigXmlFile == null)
				{
					throw new Exception("Null argument(s) on call!");
				}
				
				XmlBaseConfig.GetCollectionConfigDelegate getCollectConfig =
					new XmlBaseConfig.GetCollectionConfigDelegate(XmlCollectionMiningConfig.GetInstance);
				XmlBaseConfig.GetRowConfigDelegate getRowConfig =
					new XmlBaseConfig.GetRowConfigDelegate(XmlRowMiningConfig.GetInstance);

				// Get a list of the top level collections.
				ArrayList topCollects = BOInfo.GetTopCollections(false, s_boInfoMap);

				// Create configuration data structures.
				object retVal = XmlBaseConfig.CreateConfigTrees(this, miningConfigXmlFile, topCollects, s_miningSchema, getCollectConfig, getRowConfig);
				
				// Log debug.
				Logger.LogDebug("CreateMiningConfigData()");

				return retVal;
			}
			catch (Exception e)
			{
				throw new Exception("CreateMiningConfigData() failed!" + e.ToString());
			}
		}
		//---------------------------------------------------------------------
		// Some access methods.
		//---------------------------------------------------------------------
		public uint DefaultDataStoreSlotNumber
		{
			get
			{
				return m_dbConnection.DefaultDataStoreSlotNumber;
			}
		}
		//---------------------------------------------------------------------
		// Get a Business Object.
		//---------------------------------------------------------------------
		public IBusinessObj GetBO(string boName)
		{
			return GetBOImpl(boName, false, null, true);
		}
		//
		public IBusinessObj GetBONoRows(string boName)
		{
			return GetBOImpl(boName, false, null, false, false);
		}
		//
		public IBusinessObj GetBO(string boName, bool exceptionOnNotFound)
		{
			return GetBOImpl(boName, false, null, exceptionOnNotFound);
		}
		//
		public IBusinessObj GetBO(string boName, object id)
		{
			return GetBOImpl(boName, true, id, true);
		}
		//
		public IBusinessObj GetBO(string boName, object id, bool exceptionOnNotFound)
		{
			return GetBOImpl(boName, true, id, exceptionOnNotFound);
		}
		//
		public IBusinessObj GetBO(string boName, string[] paramNames, object[] paramValues, bool exceptionOnNotFound)
		{
			return GetBO(null, boName, paramNames, paramValues, exceptionOnNotFound);
		}
		//
		public IBusinessObj GetBO(object locatorId, string boName, string[] paramNames, object[] paramValues, bool exceptionOnNotFound)
		{
			try
			{	
				// Validation.
				if (boName == null)
				{
					throw new Exception("Null argument(s) on call!");
				}

				// Validate boName.
				BOInfo boInfo = ValidateBONames(null, boName);
				if (!boInfo.m_pseudoBO)
				{
					throw new Exception("'" + boName + "' is not a pseudo Business Object!");
				}
				
				// Handle optional parameter arrays.
				if (paramNames == null)
				{
					paramNames = new string[0];
				}
				if (paramValues == null)
				{
					paramValues = new string[0];
				}
				
				// Validate the param name and param value arrays.
				if (paramNames.Length != paramValues.Length)
				{
					throw new Exception("ParamNames and ParamValues arrays have different length!");
				}
				
				// Create the return object.
				BusinessObj retVal = null;
				
				// Construct the SQL command.
				SqlCommand cmd = new SqlCommand();
				cmd.CommandType = CommandType.StoredProcedure;			
				cmd.CommandText = boInfo.m_tableInfo.m_selectSPName;
				for (int i = 0; i < paramNames.Length; i++)
				{
					cmd.Parameters.AddWithValue("@" + paramNames[i], paramValues[i]);
				}
				
				// For pseudo collections, need to do a little more.
				if (boInfo.m_pseudonymFor != "")
				{
					// Handle pseudonyms.
					boInfo = GetBOInfo(boInfo.m_pseudonymFor, true);
				}
				if (boInfo.m_isCollection)
				{
					BOInfo parentInfo = null;
					BOInfo[] parentInfos = new BOInfo[boInfo.m_parentInfoMap.Count];
					boInfo.m_parentInfoMap.Values.CopyTo(parentInfos, 0);
					if (parentInfos.Length != 0)
					{
						parentInfo = (BOInfo) parentInfos[0];
					}

					retVal = GetRowCollection(boInfo, parentInfo, null, locatorId, cmd);
				}
				else 
				{
					// Get rows.
					Row[] rows = GetNewRows(boInfo, null, null, locatorId, true, cmd);

					if (rows.Length == 1)
					{
						retVal = (BusinessObj) rows[0];
					}
				}

				if (retVal != null)
				{
					Logger.LogDebug("GetBO(" + boName + ") returned " + retVal.IdString);
				}
				else
				{
					if (exceptionOnNotFound)
					{
						throw new Exception("BO not found!");
					}
					else
					{
						Logger.LogDebug("GetBO(" + boName + ") returned null");
					}
				}
				
				return retVal;
			}
			catch (Exception e)
			{
				if (exceptionOnNotFound)
				{
					throw new Exception("GetBO(" + boName + ") failed!", e);
				}
				else
				{
					return null;
				}
			}
		}
		
		//---------------------------------------------------------------------
		// Get a Business Object from a collection with entries of different types.
		//---------------------------------------------------------------------
		public IBusinessObj GetBOFromHeteroCollection(string collectionName, object boId)
		{
			return GetBOFromHeteroCollection(collectionName, boId, true);
		}
		//
		public IBusinessObj GetBOFromHeteroCollection(string collectionName, object boId, bool exceptionOnNotFound)
		{
			// Only works for the product collection.
			if (collectionName.ToLower() != "productcollection")
			{
				throw new Exception("GetBOFromHeteroCollection only supports the ProductCollection!");
			}

			return GetBO("Product", boId, exceptionOnNotFound);
		}
		//---------------------------------------------------------------------
		// Get data store name associated with a slot number.
		//---------------------------------------------------------------------
		public string GetDataStoreName(uint slotNumber)
		{
			try
			{
				// Validate arguments.
				if (slotNumber >= m_dbConnection.NumberOfSlots)
				{
					// Bad slot number.
					throw new Exception("Invalid slotNumber!");
				}
				Logger.LogDebug("GetDataStoreName()");
				return m_dbConnection.GetDataStoreName(slotNumber);
			}
			catch(Exception e)
			{
				throw new Exception("GetDataStoreName() failed!", e);
			}
		}		
		//---------------------------------------------------------------------
		// Get host name associated with a slot number.
		//---------------------------------------------------------------------
		public string GetHostName(uint slotNumber)
		{
			try
			{
				// Validate arguments.
				if (slotNumber >= m_dbConnection.NumberOfSlots)
				{
					// Bad slot number.
					throw new Exception("Invalid slotNumber!");
				}
				Logger.LogDebug("GetHostName()");
				return m_dbConnection.GetHostName(slotNumber);
			}
			catch(Exception e)
			{
				throw new Exception("GetHostName() failed!", e);
			}
		}
		//---------------------------------------------------------------------
		// Get an interior Business Object without it's id first being set.
		//---------------------------------------------------------------------	
		public IRowCollectionBase GetInteriorCollectWithoutId(string collectionName) 
		{
			try
			{
				// Validation.
				if (collectionName == null)
				{
					throw new Exception("Null argument(s) on call!");
				}
				
				// Get collection data.
				BOInfo boInfo = ValidateBONames(null, collectionName);

				// Create a new table with the same structure as the one to free up
				// when the collection is disposed.
				DataTable newTable = GetDataTable(boInfo);
			
				// Create collection.
				RowCollectionBase retVal = new RowCollectionBase(
					this,
					newTable,
					boInfo,
					null,
					null,
					true);
				
				// Initialize it.
				retVal.Init(null);

				return retVal;
			}
			catch (Exception e)
			{
				throw new Exception("GetInteriorCollectWithoutId(" + collectionName + " ) failed!", e);
			}
		}
		//---------------------------------------------------------------------
		// Get slot number associated with a Business Object.
		//---------------------------------------------------------------------
		public uint GetSlotNumberFromBO(IBusinessObj bo)
		{
			try
			{
				// Validate arguments.
				if (bo == null)
				{
					throw new Exception("Null argument(s) on call!");
				}

				// Check for orphaned object.
				if (bo.Disposed)
				{
					throw new Exception("Orphaned object!");
				}
				Logger.LogDebug("GetSlotNumber()");
				return m_dbConnection.GetSlotNumberFromBO(bo);
			}
			catch(Exception e)
			{
				throw new Exception("GetSlotNumber() failed!", e);
			}
		}
		//---------------------------------------------------------------------
		// Get slot number from Id of Business Object.
		//---------------------------------------------------------------------
		public uint GetSlotNumberFromBOId(object boId)
		{
			try
			{
				// Validate arguments.
				if (boId == null)
				{
					throw new Exception("Null argument(s) on call!");
				}
				Logger.LogDebug("GetSlotNumberFromBOId()");
				return m_dbConnection.GetSlotNumberFromBOId(boId);
			}
			catch(Exception e)
			{
				throw new Exception("GetSlotNumber() failed!", e);
			}
		}
		//---------------------------------------------------------------------
		// Get names of valid child Bos.
		//---------------------------------------------------------------------
		public string[] GetValidChildBONames(string parentBOName)
		{	
			try
			{
				// Validate arguments.
				if (parentBOName == null)
				{
					throw new Exception("GetValidChildBONames() failed! Null argument(s) on call!");
				}

				// Get data to help build up info. to return.
				BOInfo parentInfo = ValidateBONames(null, parentBOName);

				// Construct return array.
				string[] retVal = new string[parentInfo.m_childInfoMap.Count];
				parentInfo.m_childInfoMap.Keys.CopyTo(retVal, 0);
				
				// Do log debug.
				Logger.LogDebug("BOFactoryImpl.GetValidChildBONames(" + parentBOName + ") returned " + retVal.Length + " names.");

				return retVal;
			}
			catch (Exception e)
			{
				throw new Exception("GetValidChildBONames(" + parentBOName + ") failed!", e);
			}
		}
		
		public Hashtable GetVersionData(DataTable versionTable)
		{
			Hashtable retVal = new Hashtable();

			// Get the version number for the data store itself.
			DataRow[] rows = versionTable.Select("object='version'");
			retVal.Add("DataStore", rows[0]["version"]);

			// Iterate the collections. 
			ArrayList collections = BOInfo.GetAllRows(false, s_boInfoMap); 
			collections.AddRange(BOInfo.GetAllCollections(false, s_boInfoMap));
			foreach(BOInfo collection in collections)
			{
				string tableName = collection.m_tableInfo.m_dataTableName;

				rows = versionTable.Select("object='" + tableName + "'");
				if (rows.Length == 1)
				{
					retVal.Add(collection.m_boName, rows[0]["Version"]);
				}
			}

			return retVal;
		}
		
		//---------------------------------------------------------------------
		// Get version data from a backup file.
		//---------------------------------------------------------------------
		public Hashtable GetVersionDataFromBackupFile(string fullFileSpec)
		{
			if (fullFileSpec == null)
			{
				throw new Exception("Null argument(s) on call!");
			}

			DataSet partialDataSet = new DataSet();
			partialDataSet.EnforceConstraints = false;
			partialDataSet.ReadXml(fullFileSpec, XmlReadMode.ReadSchema);
			DataTable versionTable = partialDataSet.Tables["version"];

			return GetVersionData(versionTable);
		}

		//---------------------------------------------------------------------
		// Get version data from the current data store.
		//---------------------------------------------------------------------
		public Hashtable GetVersionDataFromDataStore()
		{			
			DataTable versionTable = new DataTable("Version");
			SqlCommand cmd = new SqlCommand("SELECT * FROM Version");
			m_dbConnection.GetDataRows(null, versionTable, cmd);

			return (GetVersionData(versionTable));
		}
		//---------------------------------------------------------------------
		// Returns true if the BO name is associated with an id in the database.
		//---------------------------------------------------------------------
		public bool HasOwnerId(string BOName)
		{
			try
			{
				// Validate arguments.
				if (BOName == null)
				{
					throw new Exception("HasOwnerId() failed! Null argument(s) on call!");
				}
				
				// Validate BOName.
				BOInfo boInfo = ValidateBONames(null, BOName);
	
				// Return data.
				return (boInfo.m_tableInfo.m_colNameOfOwnerBOName != null);
	
				}
			catch (Exception e)
			{ 
				throw new Exception("HasOwnerId(" + BOName + ") failed!", e);
			}
		}
		//---------------------------------------------------------------------
		// Returns true if the BO name is associated with a collection.
		//---------------------------------------------------------------------
		public bool IsCollection(string BOName)
		{
			try
			{
				// Validate arguments.
				if (BOName == null)
				{
					throw new Exception("IsCollection() failed! Null argument(s) on call!");
				}
				
				// Validate BOName.
				BOInfo boInfo = ValidateBONames(null, BOName);
	
				// Return data.
				return boInfo.m_isCollection;
	
				}
			catch (Exception e)
			{ 
				throw new Exception("IsCollection(" + BOName + ") failed!", e);
			}
		}
		//---------------------------------------------------------------------
		// Returns true if the BO name is associated with a collection whose
		// contents are obtained when the collection is obtained initially.
		//---------------------------------------------------------------------
		public bool IsGetAllRowsCollection(string BOName)
		{
			try
			{
				// Validate arguments.
				if (BOName == null)
				{
					throw new Exception("IsGetAllRowsCollection() failed! Null argument(s) on call!");
				}		
				
				// Validate BOName.
				BOInfo boInfo = ValidateBONames(null, BOName);
	
				// Return data.
				if (!boInfo.m_isCollection)
				{
					return false;
				}
				else
				{
					return boInfo.m_getAllRows;
				}
			}
			catch (Exception e)
			{ 
				throw new Exception("IsGetAllRowsCollection(" + BOName + ") failed!", e);
			}
		}
		//---------------------------------------------------------------------
		// Returns true if the BO name is associated with a collection whose
		// child BOs have different types.
		//---------------------------------------------------------------------
		public bool IsHeteroCollection(string BOName)
		{
			try
			{
				// Validate arguments.
				if (BOName == null)
				{
					throw new Exception("IsHeteroCollection() failed! Null argument(s) on call!");
				}
				
				// Validate BOName.
				BOInfo boInfo = ValidateBONames(null, BOName);
	
				// Return data.
				if (!boInfo.m_isCollection)
				{
					return false;
				}
				else if (boInfo.m_tableInfo.m_colNameOfBOName == null)
				{
					return false;
				}

				return true;
			}
			catch (Exception e)
			{ 
				throw new Exception("IsHeteroCollection(" + BOName + ") failed!", e);
			}
		}
		
		//--------------------------------------------------------------
		// Returns true if the BO name specified is a root object.
		//--------------------------------------------------------------
		public bool IsRoot(string BOName)
		{
			try
			{
				// Validate arguments.
				if (BOName == null)
				{
					throw new Exception("IsRoot() failed! Null argument(s) on call!");
				}
				
				// Validate BOName.
				BOInfo boInfo = ValidateBONames(null, BOName);
	
				// Return data.
				return boInfo.m_rootObject;
			}
			catch (Exception e)
			{ 
				throw new Exception("IsRoot(" + BOName + ") failed!", e);
			}
		}
		//---------------------------------------------------------------------
		// Merge Business Object data.
		//---------------------------------------------------------------------
		public void MergeBOData(string fullFileSpec, MergeBODataSpec[] mergeSpecList)
		{
			try
			{
				if (mergeSpecList == null)
				{
					throw new Exception("Null argument(s) on call!");
				}

				if (mergeSpecList.Length == 0)
				{
					throw new Exception("mergeSpecList[] has zero length!");
				}
				
				DataSet partialDataSet = new DataSet();
				partialDataSet.EnforceConstraints = false;
				partialDataSet.ReadXml(fullFileSpec, XmlReadMode.ReadSchema);

				BOInfo boInfo;
				DataSet collectionTableSetDefinition = s_boSchema.DataSet.Clone();

				// Construct parameterized data commands.
				ArrayList sqlCommandList = new ArrayList();

				foreach(MergeBODataSpec spec in mergeSpecList)
				{
					// Validate collection name.
					string collectName = spec.m_collectionName;
					if (collectName == null)
					{
						throw new Exception("Collection name is null!");
					}
					boInfo = GetBOInfo(collectName, true);
					if (!boInfo.m_isCollection)
					{
						throw new Exception(collectName + " is not a collection!");
					}
					if (boInfo.m_parentInfoMap.Count != 0)
					{
						throw new Exception(collectName + " is not a root collection!");
					}

					// Ensure that the collection matching field names are valid and non zero length.
					if ((spec.m_matchingFieldList == null) || (spec.m_matchingFieldList.Length == 0))
					{	
						throw new Exception("Invalid matchingFieldList!");
					}
					DataColumnCollection collDef = collectionTableSetDefinition.Tables[boInfo.m_tableInfo.m_dataTableName].Columns;
					foreach(string fieldName in spec.m_matchingFieldList)
					{						
						if (!collDef.Contains(fieldName))
						{
							throw new Exception(fieldName + " is not a field in " + collectName + "!");
						}
					}

					// Ensure that the merge flags and field update lists are specified appropriately.
					if (spec.m_mergeSingleRowMatches)
					{
						if ((spec.m_fieldUpdateList == null) || (spec.m_fieldUpdateList.Length == 0))						
						{
							throw new Exception("Invalid fieldUpdateList!");
						}
					}

					if (spec.m_fieldUpdateList != null)
					{
						foreach(string updateFieldName in spec.m_fieldUpdateList)
						{ 
							if (!collDef.Contains(updateFieldName))
							{
								throw new Exception(updateFieldName + " is not a field in " + collectName + "!");
							}
						}
					}

					// Merge the collection data.
					string tableName = boInfo.m_tableInfo.m_dataTableName;
					DataTable backupTable = partialDataSet.Tables[tableName];
					if (backupTable == null)
					{
						throw new Exception("The " + spec.m_collectionName + " collection is not in the backup data!");
					}
					DataTable databaseTable = collectionTableSetDefinition.Tables[tableName];

					this.MergeBOCollectionData(backupTable, databaseTable, spec, sqlCommandList);
				}

				// Execute the SQL commands.
				if (sqlCommandList.Count > 0)
				{
					SqlCommand[] sqlCommandArray = new SqlCommand[sqlCommandList.Count];
					sqlCommandList.CopyTo(sqlCommandArray, 0);
					m_dbConnection.ExecuteNonQuery(null, sqlCommandArray, true);
				}

				// Log debug.
				Logger.LogDebug("MergeBOData()");
			}
			catch (Exception e)
			{
				throw new Exception("MergeBOData() failed!", e);
			}
		}

		//---------------------------------------------------------------------
		// Mine Business Object data.
		//---------------------------------------------------------------------
		public void MineData(object miningConfigData, string[] collections, string[] filters, XmlTextWriter xmlTextWriter)
		{
			lock(s_cloneAndMiningDataSetLock)
			{
				try
				{
					// Create the shared mining data set when we first need one.					
					if (s_cloneAndMiningDataSet == null)
					{
						s_cloneAndMiningDataSet = s_boSchema.DataSet.Clone();
					}

					MineDataImpl(miningConfigData, collections, filters, xmlTextWriter);
				}
				catch (Exception e)
				{
					throw new Exception("MineData() failed!", e);
				}
			}
		}

		public void MineData(string miningConfigXmlFile, string[] collections, string[] filters, XmlTextWriter xmlTextWriter)
		{
			// Get config. data from XML file.
			object miningConfigData = CreateMiningConfigData(miningConfigXmlFile);
			
			// Do mining.
			MineData(miningConfigData, collections, filters, xmlTextWriter);
		}

		//---------------------------------------------------------------------
		// Get the number of slots.
		//---------------------------------------------------------------------
		public uint NumberOfSlots
		{
			get
			{
				// Log debug.
				Logger.LogDebug("Get of NumberOfSlots property");
				return m_dbConnection.NumberOfSlots;
			}
		}

		//--------------------------------------------------------------------
		// Restore Business Object data.
		//--------------------------------------------------------------------
		public void RestoreBOData(string fullFileSpec, string[] collectionNames)
		{
			try
			{
				// Validate arguments.
				if (fullFileSpec == null)
				{
					throw new Exception("Null argument(s) on call!");
				}

				if ((collectionNames != null) && (collectionNames.Length == 0))
				{
					throw new Exception("collectionNames array has length of zero!");
				}

				// Process backup file, get associated tables to restore and collection rows to delete.
				ArrayList tableList = new ArrayList();

				using (DataSet partialDataSet = new DataSet())
				{
					partialDataSet.EnforceConstraints = false;
					partialDataSet.ReadXml(fullFileSpec, XmlReadMode.ReadSchema);

					if (collectionNames == null)
					{
						foreach (DataTable table in partialDataSet.Tables)
						{
							// If the table is the Version table then it should be skipped.
							// This is because we basically want to keep a version number for the data.
							if (table.TableName != "version")
								tableList.Add(table);	
						}
					}
					else
					{
						foreach(string collectName in collectionNames)
						{
							BOInfo collectInfo = GetBOInfo(collectName, true);
							if (!collectInfo.m_isCollection)
							{
								throw new Exception("The BO name '" + collectName + "' is not a collection!");
							}
							if (!collectInfo.m_rootObject)
							{
								throw new Exception("The collection name '" + collectName + "' is not root level!");
							}
							
							// Issue an error if the tree has second-level descendents (this case is not supported).
							foreach(BOInfo childInfo in collectInfo.m_childInfoMap.Values)
							{
								if (childInfo.m_childInfoMap.Count > 0)
								{
									throw new Exception("The collection '" + collectName + "' has second-level descendants and can't be restored!");
								}
							}
							
							// Get the table from the backed up data.
							string tableName = collectInfo.m_tableInfo.m_dataTableName;
							DataTable dataTable = partialDataSet.Tables[tableName];
							if (dataTable == null)
							{
								throw new Exception("Table name='" + tableName + "' not in backed up data!");
							}
						
							// Add the table to the table list, if not already there.
							if (!tableList.Contains(dataTable))
							{
								tableList.Add(dataTable);
							}
						}
					}

					// Construct parameterized table updating sql commands.
					ArrayList insertSqlCommands = new ArrayList();
					foreach(DataTable table in tableList)
					{
						string tableName = table.TableName;
							
						// Delete entire table.
						string deleteCommand = "DELETE [" + tableName + "] ";
			
						// Insert rows.
						StringBuilder insertCommand = new StringBuilder("SET IDENTITY_INSERT [" + tableName + "] ON");
						insertCommand.Append(" INSERT [" + tableName + "] (");
						
						// Add column names.
						foreach(DataColumn column in table.Columns)
						{
							insertCommand.Append(column.ColumnName + ",");
						}
						insertCommand.Remove(insertCommand.Length - 1, 1);
						insertCommand.Append(") VALUES(");
						
						if (table.Rows.Count == 0)
						{
							// No rows to insert, so only clear the table.
							insertSqlCommands.Add(new SqlCommand(deleteCommand));
						}

						int commandNumber = 1;
						foreach(DataRow row in table.Rows)
						{
							int commandIdx = 0;
							SqlCommand cmd = new SqlCommand();
							StringBuilder tmpCmd = new StringBuilder();
							
							if (commandNumber == 1)
							{
								// Need to add delete command.
								tmpCmd.Append(deleteCommand);
							}
							
							tmpCmd.Append(insertCommand);
							
							foreach(DataColumn column in table.Columns)
							{								
								// SQL command.
								tmpCmd.Append("@P" + commandIdx + ",");

								// SQL command parameter.
								cmd.Parameters.AddWithValue("@P" + commandIdx++, row[column]);
							}
							
							tmpCmd.Remove(tmpCmd.Length - 1, 1);
							tmpCmd.Append(")");
							tmpCmd.Append(" SET IDENTITY_INSERT [" + tableName + "] OFF");
							
							cmd.CommandText = tmpCmd.ToString();
							insertSqlCommands.Add(cmd);

							commandNumber++;
						}
					}
					
					// Convert to an array and execute the commands.
					SqlCommand[] commands = new SqlCommand[insertSqlCommands.Count];
					insertSqlCommands.CopyTo(commands, 0);
					m_dbConnection.ExecuteNonQuery(null, commands, true);

					// Log debug
					Logger.LogDebug("RestoreBOData()");				
				}
			}
			catch (Exception e)
			{
				throw new Exception("RestoreBOData() failed!", e);
			}
		}
		//---------------------------------------------------------------------
		// Set or return the slot number associated with the database connection.
		//---------------------------------------------------------------------
		public uint SlotNumber 
		{ 
			get
			{
				// Get the slot.
				uint slotNum = m_dbConnection.SlotNumberGet();
				
				// Log debug.
				Logger.LogDebug("Get SlotNumber property");
				
				// Set the return value.
				return slotNum;
			}
			
			set
			{
				try
				{
					// Set the slot number.
					m_dbConnection.SlotNumberSet(s_boSchema.DataSet, s_boSchema, value, CleanupAllExternalReferences);

					// Log debug.
					Logger.LogDebug("Set SlotNumber property to " + value);				
				}
				catch (Exception e)
				{
					throw new Exception("Set SlotNumber property failed!", e);
				}
			}
		}
		
		#region Non-IBOFactory methods

		
		//-------------------------------------------------------------------------------------
		// Get the BO field names.
		//-------------------------------------------------------------------------------------
		public string[] GetBOFieldNames(string boName)
		{
			// Validate parameter.
			if (boName == null)
			{
				return new string[0];
			}

			try
			{
				DataTable table = GetDataTable(GetBOInfo(boName, true));

				string[] retVal = new string[table.Columns.Count];
				for (int i = 0; i < table.Columns.Count; i++)
				{
					retVal[i] = table.Columns[i].ColumnName.ToLower();
				}

				return retVal;
			}
			catch (Exception)
			{
				return new string[0];
			}
		}
		#endregion Non-IBOFactory methods

		#region Internal methods
		// -------------------------------------------------------------------------  
		// Add child BO for factory.
		// -------------------------------------------------------------------------  
		public BusinessObj AddChildObject(BusinessObj parentBO, string parentName, string childName, DataRow parentRow, object primaryKey)
		{
			return (AddChildObject(parentBO, parentName, childName, parentRow, 
				new string[0], new object[0], primaryKey));
		}
		//
		public BusinessObj AddChildObject(BusinessObj parentBO, string parentName, string childName, DataRow parentRow, 
			string[] paramNames, object[] paramValues, object primaryKey)
		{
			// Get data to help build up info. to return.
			BOInfo		   childInfo = ValidateBONames(parentName, childName);
			BOInfo		   parentInfo = parentBO.Info;

			// If child is a collection, we need to create a collection object.
			if (childInfo.m_isCollection)
			{
				return (CreateRowCollection(childInfo, parentInfo, parentRow));
			}
			else if (childInfo.m_delayedInsert)
			{
				// Delayed insert: add a row to the parent's table, keyed by the primary key if one is given.
				object[] phonyKey;
				if (primaryKey == null)
				{
					phonyKey = new object[0];
				}
				else 
				{
					phonyKey = new object[1];
					phonyKey[0] = primaryKey;
				}

				DataRow dataRow = parentBO.Table.Rows.Add(phonyKey);
				return CreateBOInstance(dataRow.Table, childInfo, parentInfo, dataRow, false, true);
			}
			else
			{
				object tmpKey; 
				DataTable dataTable;
				
				if (parentBO.Info.m_isCollection)
				{
					dataTable = parentBO.Table;
					return CreateRow(dataTable, parentBO, childInfo, parentRow, paramNames, 
						paramValues, out tmpKey);
				}
				else 
				{
					// Only rows in collections share the parent's table.  All others need to make
					// a clone of the data set table.
					dataTable = s_boSchema.DataSet.Tables[childInfo.m_tableInfo.m_dataTableName].Clone();
					return CreateRow(dataTable, parentBO, childInfo, parentRow, paramNames, 
						paramValues, out tmpKey);
				}
			}
		}
		#endregion Internal methods		

		#region Configurable Parameters
		/// <summary>
		/// Configuration parameter accessor.
		/// </summary>
		public static HybridDictionary ConfigParams
		{
			get
			{
				return s_configParams;
			}
		}
		#endregion

		#region Private Methods
		// -------------------------------------------------------------------------  
		// Cancel unstarted orders.
		// -------------------------------------------------------------------------  
		public void CancelUnstartedOrders()
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.Text;
			StringBuilder cmdText = new StringBuilder("UPDATE [Order] SET status=");
			cmdText.Append("2");
			cmdText.Append(" WHERE status IS NULL OR status IN (");
			cmdText.Append("0");
			cmdText.Append(", ");
			cmdText.Append("1");
			cmdText.Append(")");
			cmd.CommandText = cmdText.ToString();
			SqlCommand[] cmdArray = new SqlCommand[] {cmd};

			m_dbConnection.ExecuteNonQuery(null, cmdArray, true);
		}
		// --------------------------------
		// CleanupAllExternalReferences
		//	Use this to cleanup all external references.
		// --------------------------------
		public void CleanupAllExternalReferences()
		{
			// Get SQL command.
			SqlCommand cmd = new SqlCommand("UPDATE [ExternalFileRef] SET [refDeleted] = 1");

			// Execute cleanup.
			m_dbConnection.ExecuteNonQuery(null, new SqlCommand[] { cmd }, false);

			// Do the actual cleanup.
			CleanupExternalReferences();
		}
		// -------------------------------------------------------------------------  
		// Cleanup External file references.
		// -------------------------------------------------------------------------  
		public void CleanupExternalReferences()
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.CommandText = "sp_new_cleanupExternalFileReferences";
			lock(s_externalFileNameTable.Rows.SyncRoot)
			{
				// Clear name table before usage.
				s_externalFileNameTable.Rows.Clear();
				m_dbConnection.GetDataRows(null, s_externalFileNameTable, cmd);
			
				// Delete external files.
				foreach(DataRow row in s_externalFileNameTable.Rows)
				{	
					try
					{
						if (File.Exists((string) row[0]))
						{
							// Remove RO attribute, if present.
							File.SetAttributes((string) row[0], FileAttributes.Normal);

							File.Delete((string) row[0]);
						}
					}
					catch (Exception e)
					{	
						// Log failure, but keep going.
						Logger.LogError("Failed to delete external file reference " + row[0] + "! " + e.ToString());
					}
				}

				// Clear name table after usage.
				s_externalFileNameTable.Rows.Clear();
			}
		}
		// -------------------------------------------------------------------------  
		// Cleanup Order Resources.
		// -------------------------------------------------------------------------  
		public void CleanupOrderResources(object[] boIdList)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.CommandText = "sp_new_cleanupOrderResources";
			SqlParameterCollection paramCol = cmd.Parameters;
			SqlParameter orderIdParam = paramCol.AddWithValue("@orderId", null);
			SqlCommand[] cmdArray = new SqlCommand[] { cmd };

			// Do one Order at a time.
			foreach(object boId in boIdList)
			{
				orderIdParam.Value = boId;
				m_dbConnection.ExecuteNonQuery(boId, cmdArray, false);
			}

			// Cleanup any fully unreferenced external files.
			CleanupExternalReferences();
		}
		// -------------------------------------------------------------------------  
		// Cleanup Order Customer Data.
		// -------------------------------------------------------------------------  
		public void CleanupOrderCustomerData(object[] boIdList)
		{
			// Bail out if the list is null or has no elements
			if(null == boIdList || 0 == boIdList.Length)
				return ;

			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.CommandText = "sp_new_cleanupOrderCustomerData";
			SqlParameterCollection paramCol = cmd.Parameters;
			SqlParameter orderIdParam = paramCol.AddWithValue("@orderId", null);
			SqlCommand[] cmdArray = new SqlCommand[] { cmd };

			// Do one Order at a time.
			foreach(object boId in boIdList)
			{
				orderIdParam.Value = boId;
				m_dbConnection.ExecuteNonQuery(boId, cmdArray, false);
			}
		}

		// -------------------------------------------------------------------------
		// Cleanup eCommerce Data based on Cutoff Dates.
		// -------------------------------------------------------------------------  
		public void CleanupECommerceData(KeyValuePair<object, object>[] tables, DateTime cutOffDate)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.Text;
			cmd.Parameters.AddWithValue("@cutOffDate", cutOffDate);
			SqlCommand[] cmdArray = new SqlCommand[] { cmd };

			// Go through the tables and delete based on the cutoff date
			foreach(KeyValuePair<object, object> table in tables)
			{
				object tableName = table.Key;
				object timestampColumn = table.Value;
				cmd.CommandText = string.Format("DELETE FROM [eCommerce].[dbo].[{0}] WHERE [{1}] < @cutOffDate",
					Convert.ToString(tableName).Replace("]", "]]"), Convert.ToString(timestampColumn).Replace("]", "]]"));
				m_dbConnection.ExecuteNonQuery(null, cmdArray, false);
			}
		}

		// -------------------------------------------------------------------------  
		// Clone Product.
		// -------------------------------------------------------------------------  
		public Row CloneProduct(Row productToClone)
		{
			// Get the sql command for the clone product stored procedure.
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.CommandText = "sp_new_cloneproduct";

			// Add parameters.
			SqlParameterCollection paramCol = cmd.Parameters;

			DataRow idDataRow = productToClone.IdDataRow;

			// PRODUCTID
			paramCol.AddWithValue("@productid", idDataRow["productid"]);

			// Get clone of product.
			Row[] rows = GetNewRows(productToClone.Table, productToClone.Info, productToClone.ParentInfo, idDataRow, productToClone.Id, true, cmd);

			return rows[0];
		}
		// -------------------------------------------------------------------------  
		// Convert BO names to table names.
		// -------------------------------------------------------------------------  
		public string ConvertBONamesToTableNames(string source)
		{
			// Look for BO names in string.
			string[] boNames;
			string formatString = SQLStringExtensions.GenerateTableNameFormatString(source, out boNames);

			// Get associated table names.
			string[] tableNames = new string[boNames.Length];
			for (int i = 0; i < boNames.Length; i++)
			{
				tableNames[i] = GetBOInfo(boNames[i], true).m_tableInfo.m_dataTableName;
			}

			// replace BO names with table names.
			return string.Format(formatString, tableNames);
		}
		// ----------------------------
		// CreateBOInstance
		//	Use this to create instance of associated BO
		//	without dataTable Param
		// ----------------------------
		public BusinessObj CreateBOInstance(BOInfo boInfo, BOInfo parentBOInfo, DataRow idDataRow, bool dataSetRoot, bool insertNeeded)
		{
			return CreateBOInstance(GetDataTable(boInfo), boInfo, parentBOInfo, idDataRow, dataSetRoot, insertNeeded);
		}

		// -------------------------------------------------------------------------  
		// Create business object instance.
		// -------------------------------------------------------------------------  
		public BusinessObj CreateBOInstance(DataTable dataTable, BOInfo boInfo, BOInfo parentBOInfo, DataRow idDataRow, bool dataSetRoot, bool insertNeeded)
		{
			object[] constructorArgs;
			
			if (boInfo.m_isCollection)
			{
				object[] arg = {this, dataTable, boInfo, parentBOInfo, idDataRow, dataSetRoot};
				constructorArgs = arg;
			}
			else
			{
				object[] arg =  {this, dataTable, boInfo, parentBOInfo, idDataRow, dataSetRoot, insertNeeded};
				constructorArgs = arg;
			}
			//Create instance of associated Business Object.
			Assembly assembly;
			if (boInfo.m_assembly == null)
			{
				assembly = Assembly.GetExecutingAssembly();
			}
			else
			{
				assembly = boInfo.m_assembly;
			}
			BusinessObj localVar = null;
			try 
			{
				localVar = (BusinessObj) assembly.CreateInstance(
					boInfo.m_className,
					false,
					BindingFlags.CreateInstance,
					null,
					constructorArgs,
					System.Globalization.CultureInfo.CurrentCulture,
					null);
			}
			catch (Exception e)
			{
				throw new Exception("BOFactoryImpl.ConstructBO() failed because Assembly.CreateInstance(" + boInfo.m_className + ") failed!", e);
			}
			if (localVar == null)
			{
				throw new Exception("BOFactoryImpl.ConstructBO() failed because Assembly.CreateInstance(" + boInfo.m_className + ") failed!");
			}
			return localVar;
		}
		// -------------------------------------------------------------------------  
		// Create external reference row.
		// -------------------------------------------------------------------------  
		public Row CreateExternalRefRow(object ownerId, string ownerBOName)
		{
			// Get insert SQL command.
			BOInfo boInfo = GetBOInfo("ExternalFileRef", false);
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.CommandText = boInfo.m_tableInfo.m_insertSPName;
			SqlParameterCollection paramCol = cmd.Parameters;

			// OWNER BONAME
			paramCol.AddWithValue("@OwnerBOName", ownerBOName);

			// OWNER ID
			paramCol.AddWithValue("@OwnerId", ownerId);

			// CREATE TABLE.
			DataTable newTable = s_boSchema.DataSet.Tables[boInfo.m_tableInfo.m_dataTableName].Clone();
			
			// Create new row by executing command.
			Row[] rows = GetNewRows(newTable, boInfo, null, null, ownerId, true, cmd);

			// Return new row.
			return rows[0];
		}
		// -------------------------------------------------------------------------  
		// Delete an array of BO's and Children (from delete tree).
		// -------------------------------------------------------------------------  
		public void DeleteBOsAndChildren(BODeleteList deleteList)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			SqlParameterCollection spParamCol = cmd.Parameters;
			foreach(DictionaryEntry pair in deleteList)
			{
				// Clear any parameters left over from use case(s).
				spParamCol.Clear();

				ArrayList boIdList = (ArrayList) pair.Value;
				DataTable dataTable = s_boSchema.DataSet.Tables[(string) pair.Key];
				TableInfo  tblInfo = s_boSchema.GetTableInfo(dataTable.TableName);
				cmd.CommandText = (string) dataTable.ExtendedProperties["DeleteSPName"];
			
				// Get id column name.
				string idColName = (string) dataTable.ExtendedProperties["IdColName"];
			
				// Add parameter to command.
				SqlParameter idColParam = spParamCol.AddWithValue("@" + idColName, null);

				// Delete BOs in delete array list.
				foreach(object boId in boIdList)
				{
					idColParam.Value = boId;
					SqlCommand[] cmdArray = new SqlCommand[] { cmd };
					if (tblInfo.m_distributable)
					{
						m_dbConnection.ExecuteNonQuery(boId, cmdArray, false);
					}
					else
					{
						m_dbConnection.ExecuteNonQuery(null, cmdArray, false);
					}
				}
			}
		}
		// -------------------------------------------------------------------------  
		// Delete BO's from data store.
		// -------------------------------------------------------------------------  
		public void DeleteBOsFromDataStore(BOInfo info, object[] boIdList)
		{
			TableInfo tblInfo = info.m_tableInfo;
			
			// Create delete SQL command.
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.CommandText = tblInfo.m_deleteSPName;
			
			// Get id column name.
			string idColName = tblInfo.m_idColumnName;
			
			// Add parameter to command.
			SqlParameterCollection paramCol = cmd.Parameters;
			SqlParameter idColParam = paramCol.AddWithValue("@" + idColName, null);

			// Delete BOs in delete array list.
			foreach(object boId in boIdList)
			{
				idColParam.Value = boId;
				m_dbConnection.ExecuteNonQuery(boId, new SqlCommand[] { cmd }, false);
			}

			// Do external file reference cleanup.
			CleanupExternalReferences();
		}
		// -------------------------------------------------------------------------  
		// Enable/Disable System Status Checks
		// -------------------------------------------------------------------------
		public bool EnableSystemStatusChecks
		{
			get {return DatabaseConnection.EnableSystemStatusChecks;}
			set {DatabaseConnection.EnableSystemStatusChecks = value;}
		}
		// -------------------------------------------------------------------------  
		// Execute a non-query stored procedure.
		// -------------------------------------------------------------------------
		public void ExecuteNonQueryStoredProcedure(object locatorId, string procedureName, string[] paramNames, object[] paramValues, bool useTransaction)
		{
			// Construct the SQL command.
			SqlCommand[] cmdArray = new SqlCommand[1];
			cmdArray[0] = new SqlCommand();
			cmdArray[0].CommandType = CommandType.StoredProcedure;			
			cmdArray[0].CommandText = procedureName;
			for (int i = 0; i < paramNames.Length; i++)
			{
				cmdArray[0].Parameters.AddWithValue("@" + paramNames[i], paramValues[i]);
			}

			m_dbConnection.ExecuteNonQuery(locatorId, cmdArray, useTransaction);
		}
		// -------------------------------------------------------------------------  
		// Find the orders that need to be resubmitted.
		// -------------------------------------------------------------------------
		public object[] FindOrdersToResubmit()
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.Text;
			StringBuilder cmdText = new StringBuilder("SELECT orderId FROM [Order] WHERE status IN (");
			cmdText.Append("3");
			cmdText.Append(", ");
			cmdText.Append("5");
			cmdText.Append(")");
			cmdText.Append(" OR (status=4 AND (Flags & 32) <> 0)");
			
			cmd.CommandText = cmdText.ToString();

			// Execute the query.
			DataTable table = s_boSchema.DataSet.Tables["Order"].Clone();
			m_dbConnection.GetDataRows(null, table, cmd);

			// Extract the order id numbers.
			object[] retVal = new object[table.Rows.Count];
			int idx = 0;
			foreach(DataRow row in table.Rows)
			{
				retVal[idx++] = row["orderId"];
			}

			return retVal;
		}
		// -------------------------------------------------------------------------  
		// Get BO info using BO name.
		// -------------------------------------------------------------------------  
		public BOInfo GetBOInfo(string boName, bool exceptionOnNotFound)
		{
			BOInfo retVal = (BOInfo) s_boInfoMap[boName];
			if ((retVal == null) && exceptionOnNotFound)
			{
				throw new Exception("'" + boName + "' is not a valid Business Object name!");
			}
			return retVal;
		}
		// -------------------------------------------------------------------------  
		// Get a child object.
		// -------------------------------------------------------------------------
		public BusinessObj GetChildFromSnapshot(BOInfo parentInfo, BOInfo childInfo, DataRow parentRow)
		{
			BusinessObj retVal = null; 

			// Get data to help build up filter.
			string childName = childInfo.m_boName;

			// If child is a collection, we need to create a collection object.
			if (childInfo.m_isCollection)
			{
				retVal =  CreateBOInstance(childInfo, parentInfo, parentRow, false, false);
			}
			else
			{		
				// Construct filter string.
				StringBuilder filterString = new StringBuilder("");
				TableInfo.AppendFilterString(parentInfo, childInfo, parentRow, filterString);

				DataRow[] rows = s_cloneAndMiningDataSet .Tables[childInfo.m_tableInfo.m_dataTableName].Select(filterString.ToString());
				if (rows.Length == 1)
				{
					retVal = CreateBOInstance(rows[0].Table, childInfo, parentInfo, rows[0], false, false);
				}
				else if (rows.Length != 0)
				{ 
					throw new Exception("Filter failure! Expected to only find a single child and found multiple!");
				}
			}

			return retVal;
		}
		// ------------------------------------------
		// GetChildInfo (for Cloning and Mining).
		//		- Get info. about a child.
		// ------------------------------------------
		public BOInfo GetChildInfo(BOInfo parentInfo, DataRow childDataRow)
		{
			// Get child info based on BOName value in child data row or single child in parent info.
			BOInfo[] childInfos;
			if (parentInfo.m_childInfoMap.Count == 1)
			{
				childInfos = new BOInfo[1];
				parentInfo.m_childInfoMap.Values.CopyTo(childInfos, 0);
				return childInfos[0];
			}
			else
			{
				string boName = (string) childDataRow[(string) childDataRow.Table.ExtendedProperties["ColNameOfBOName"]];
				return GetBOInfo(boName, false);
			}
		}

		public BusinessObj GetChildObject(string parentName, string childName, DataRow parentRow)
		{
			BOInfo childInfo = ValidateBONames(parentName, childName);
			BOInfo parentInfo = GetBOInfo(parentName, false);
			if (childInfo.m_isCollection)
			{
				return GetRowCollection(childInfo, parentInfo, parentRow, null, null);
			}
			else
			{
				return GetRow(childInfo,parentInfo, parentRow, null);
			}
		}
		// ------------------------------------------------
		// Get collection rows.
		// ------------------------------------------------
		public ArrayList GetCollectionRowsFromSnapshot(XmlBaseConfig collectConfig, BOInfo collectionInfo, string filter)
		{
			// Is collection heterogeneous?
			string boNameFieldName =  collectionInfo.m_tableInfo.m_colNameOfBOName;
			
			// Get info. for any child object in collection, unless collection is hetero.
			BOInfo childInfo = null; 
			if (boNameFieldName == null)
			{
				BOInfo[] childInfos = new BOInfo[1];
				collectionInfo.m_childInfoMap.Values.CopyTo(childInfos, 0);
				childInfo = childInfos[0];
			}

			DataRow[] tableRows = s_cloneAndMiningDataSet.Tables[collectionInfo.m_tableInfo.m_dataTableName].Select(filter);
			ArrayList retVal = new ArrayList(tableRows.Length);
			
			// Build a local data set.
			foreach(DataRow row in tableRows)
			{
				if (boNameFieldName != null)
				{
					childInfo = GetBOInfo((string) row[boNameFieldName], true);
				}
				
				if (collectConfig.m_childConfigs.Contains(childInfo.m_boName))
				{
					retVal.Add(CreateBOInstance(row .Table, childInfo, collectionInfo, row, false, false));
				}
			}

			return retVal;
		}

		// -------------------------------------------------------------------------  
		// Get a copy of the data table for specified BOInfo.
		// -------------------------------------------------------------------------  
		public DataTable GetDataTable(BOInfo info)
		{
			return s_boSchema.DataSet.Tables[info.m_tableInfo.m_dataTableName].Clone();
		}
		// -------------------------------------------------------------------------  
		// Use this to get the locatorId associated with a database.
		// -------------------------------------------------------------------------  
		public object GetLocatorIdFromSlot(uint slotNum)
		{
			return m_dbConnection.GetLocatorIdFromSlot(slotNum);
		}
		// -------------------------------------------------------------------------  
		// Use this to create new Business Object instances from data in the 
		// BO data tables associated with an id.
		// -------------------------------------------------------------------------  
		public Row[] GetNewRows(BOInfo boInfo, BOInfo parentBOInfo, DataRow idDataRow, object locatorId, bool maxOfOneRow, SqlCommand cmd)
		{
			// Clone the table from the dataset rather than creating a new one for performance reasons.
			DataTable dataTable;

			if(null != boInfo)
			{
				dataTable = s_boSchema.DataSet.Tables[boInfo.m_tableInfo.m_dataTableName].Clone();
			}
			else
			{
				dataTable = s_boSchema.DataSet.Tables[parentBOInfo.m_tableInfo.m_dataTableName].Clone();
			}

			// Call the over-loaded function that accepts a dataTable.
			return GetNewRows(dataTable, boInfo, parentBOInfo, idDataRow, locatorId, maxOfOneRow, cmd);
		}

		// Call this version of GetNewRows when you already have a dataTable to work with to save overhead.
		public Row[] GetNewRows(DataTable dataTable, BOInfo boInfo, BOInfo parentBOInfo, DataRow idDataRow, object locatorId, bool maxOfOneRow, SqlCommand cmd)
		{
			lock (dataTable.Rows.SyncRoot)
			{
				// Get rows.
				int rowCount = m_dbConnection.GetDataRows(locatorId, dataTable, cmd);
				Row[] retVal = new Row[rowCount];

				// Throw exception if more than one row returned when expecting only zero/one row.
				if ((rowCount > 1) && maxOfOneRow)
				{
					throw new Exception("Multiple rows returned when one was expected!");
				}

				// Construct an Business Object to replace each table row.
				int boNum = 0;
				foreach(DataRow row in dataTable.Rows)
				{
					// Only construct Business Objects for rows which haven't been accepted - pathological issue
					// that always seems to exist with machine under high load conditions.
					if (row.RowState == DataRowState.Added)
					{
						BOInfo tmpBOInfo = boInfo; 
						
						// For collections, boInfo passed in is child's info.  For child objects, it's the parent's info.
						if (boInfo == null)
						{
							tmpBOInfo = GetChildInfo(parentBOInfo, row);
						}

						retVal[boNum++] = (Row) CreateBOInstance(dataTable, tmpBOInfo, parentBOInfo, row, idDataRow == null, false);
						
						// Reset DataRowState so as to not cause issues for future updates - note 'insertNeeded' flag causes insert rather than update.
						row.AcceptChanges();
					}
				}

				if (boNum != rowCount)
				{
					throw new Exception("Members of target tree already in memory!");
				}
				
				return retVal;
			}
		}

		// -------------------------------------------------------------------------  
		// Get multiple rows from Business Object tables and create Hashtable of Ids and rows.
		// -------------------------------------------------------------------------  
		public object[] GetRowsAndIds(DataTable dataTable, BOInfo collectInfo, bool replaceExistingRows, HybridDictionary idToRowMap, bool getDistributedRows)
		{
			// Build up query string manually.
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.Text;
			
			// Construct query string.
			StringBuilder queryString = new StringBuilder("SELECT * FROM [" + collectInfo.m_tableInfo.m_dataTableName + "]");
			cmd.CommandText = queryString.ToString();

			return GetRowsAndIds(dataTable, collectInfo, null, null, replaceExistingRows, idToRowMap, cmd, getDistributedRows);
		}
		//
		public object[] GetRowsAndIds(DataTable dataTable, BOInfo collectInfo, BOInfo parentInfo, DataRow parentDataRow, bool replaceExistingRows, HybridDictionary idToRowMap, string filter, string filterBase, string sortOrder, int limit, bool getDistributedRows)
		{
			return (GetRowsAndIds(dataTable, collectInfo, parentInfo, parentDataRow, replaceExistingRows, idToRowMap, ConvertBONamesToTableNames(filter), filterBase, sortOrder, limit, 0, getDistributedRows));
		}

		// Supports paging via the limit and offset arguments.
		public object[] GetRowsAndIds(DataTable dataTable, BOInfo collectInfo, BOInfo parentInfo, DataRow parentDataRow, bool replaceExistingRows, HybridDictionary idToRowMap, string filter, string filterBase, string sortOrder, int limit, int offset, bool getDistributedRows)
		{
			// Build and populate query command.
			SqlCommand cmd = new SqlCommand();
			if ((filterBase == "") && (filter == "") && (sortOrder == "") && (limit == NO_LIMIT) )
			{
				cmd.CommandType = CommandType.StoredProcedure;

				// Construct query string.
				if (collectInfo.m_rootObject)
				{
					cmd.CommandText = collectInfo.m_tableInfo.m_selectSPName;
				}
				else
				{				
					cmd.CommandText = collectInfo.m_tableInfo.m_foreignKeySelectSPName;
					TableInfo.AddForeignKeyParams(parentInfo, collectInfo, parentDataRow, cmd, true);
				}
			}
			else
			{
				cmd.CommandType = CommandType.Text;
				
				// Optionally parameterize the filter values.
				if (s_ParameterizeQueries)
				{
					filter = filter.Parameterize(cmd.Parameters);
					filterBase = filterBase.Parameterize(cmd.Parameters);
				}

				// Construct query string.
				StringBuilder queryStringBld = new StringBuilder("SELECT ");
				
				if (limit != NO_LIMIT)
				{
					// We add offset so that we can very quick skip offset rows of the result set so that we only
					// bring back "limit" size page of results.
					queryStringBld.Append("TOP " + (limit + offset) + " ");
				}
				queryStringBld.Append("* FROM [" + collectInfo.m_tableInfo.m_dataTableName + "] ");
				
				if ((filterBase != "") && (filter != ""))
				{
					queryStringBld.Append("WHERE " + filterBase + " AND (" + filter + ")");
				}
				else if (filterBase != "")
				{
					queryStringBld.Append("WHERE (" + filterBase + ")");
				}
				else if (filter != "")
				{
					queryStringBld.Append("WHERE (" + filter + ")");
				}
				
				// Do we need to do more sorting?
				if (sortOrder != "")
				{
					queryStringBld.Append(" ORDER BY " + sortOrder);
				}
				
				StringBuilder cmdText;

				// Handle paging with an offset using a nested select.
				if ((offset > 0) && (sortOrder != ""))
				{
					cmdText = new StringBuilder("SELECT * FROM (SELECT ");
					if (limit != NO_LIMIT)
					{
						// Only bring back a "limit" size page of results.
						cmdText.Append("TOP  " + limit + " ");
					}
					
					cmdText.Append("* FROM (" + queryStringBld.ToString() + ") DERIVEDTBL ");
					cmdText.Append("ORDER BY " + sortOrder.ReverseSortOrder() + ") DERIVEDTBL ORDER BY " + sortOrder);
				}
				else
				{
					cmdText = queryStringBld;
				}

				cmd.CommandText = cmdText.ToString();
			}

			return GetRowsAndIds(dataTable, collectInfo, parentInfo, parentDataRow, replaceExistingRows, idToRowMap, cmd, getDistributedRows);
		}

		// Used to gather the number of hits that occured on a particular query.
		public object[] GetRowsAndIds(DataTable dataTable, BOInfo collectInfo, BOInfo parentInfo, DataRow parentDataRow, bool replaceExistingRows, HybridDictionary idToRowMap, string filter, string filterBase, string sortOrder, int limit, int offset, bool getDistributedRows, out int totalHits)
		{
			// Convert filter source name string to table name and execute using previous version of GetRowsAndIds
			string convertedFilter = ConvertBONamesToTableNames(filter);
			totalHits = GetTotalHits(collectInfo, parentDataRow, convertedFilter, filterBase);
			return GetRowsAndIds(dataTable, collectInfo, parentInfo, parentDataRow, replaceExistingRows, idToRowMap, convertedFilter, filterBase, sortOrder, limit, offset, getDistributedRows);
		}

		public int GetTotalHits(BOInfo collectInfo, DataRow parentDataRow, string filter, string filterBase)
		{
			// Build up query string.
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.Text;

			// Construct query string.
			StringBuilder queryStringBld = new StringBuilder("SELECT ");
			queryStringBld.Append("COUNT(*) FROM [" + collectInfo.m_tableInfo.m_dataTableName + "] ");

			if ((filterBase != "") && (filter != ""))
			{
				queryStringBld.Append("WHERE " + filterBase + " AND (" + filter + ")");
			}
			else if (filterBase != "")
			{
				queryStringBld.Append("WHERE (" + filterBase + ")");
			}
			else if (filter != "")
			{
				queryStringBld.Append("WHERE (" + filter + ")");
			}

			cmd.CommandText = queryStringBld.ToString();

			return m_dbConnection.GetTotalHits(GetLocatorId(parentDataRow, null), cmd); 
		}

		public object[] GetRowsAndIds(DataTable dataTable, BOInfo collectInfo, BOInfo parentInfo, DataRow parentDataRow, bool replaceExistingRows, HybridDictionary idToRowMap, string spName, string[] paramNames, object[] paramValues, bool getDistributedRows)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.CommandText = spName;
			if (paramNames != null)
			{
				for (int i = 0; i < paramNames.Length; i++)
				{
					cmd.Parameters.AddWithValue("@" + paramNames[i], paramValues[i]);
				}
			}
			return GetRowsAndIds(dataTable, collectInfo, parentInfo, parentDataRow, replaceExistingRows, idToRowMap, cmd, getDistributedRows);
		}
		//
		public object[] GetRowsAndIds(DataTable dataTable, BOInfo collectInfo, BOInfo parentInfo, DataRow parentDataRow, bool replaceExistingRows, HybridDictionary idToRowMap, SqlCommand cmd, bool getDistributedRows)
		{
			// Get any newly created rows in either a data set or in a data table outside of a data set.
			dataTable.AcceptChanges();
				
			// Indirectly obtain table rows.
			DataRowCollection rows = dataTable.Rows;
			
			// Get column ordinal for ID.
			int idColOrdinal = dataTable.Columns[collectInfo.m_tableInfo.m_idColumnName].Ordinal;

			// Get locatorId.
			object locatorId = GetLocatorId(parentDataRow, null);
			
			// Retrieve only rows that weren't already present.
			lock (rows.SyncRoot)
			{
				int rowCount;

				// Get rows.
				if (getDistributedRows)
				{
					rowCount = m_dbConnection.GetDistributedDataRows(dataTable, cmd);
				}
				else
				{
					// If we are not distributing, get the data rows.
					rowCount = m_dbConnection.GetDataRows(locatorId, dataTable, cmd);
				}

				// Create the result.
				object[] retVal = new object[rowCount];

				// Construct a Business Object to replace each table row.
				int boNum = 0;
				foreach(DataRow row in rows)
				{
					// Only construct Business Objects for rows which haven't been accepted - pathological issue
					// that always seems to exist with machine under heavy load conditions.
					if (row.RowState == DataRowState.Added)
					{
						// Accept new rows.
						row.AcceptChanges();

						// Get child info.
						BOInfo childInfo = GetChildInfo(collectInfo, row);

						retVal[boNum++] = CreateBOInstance(dataTable, childInfo, collectInfo, row, false, false);
					}
					else if (row.RowState == DataRowState.Modified)
					{
						retVal[boNum++] = row[idColOrdinal];

						// This case can occur only with this additional predicate.
						if (replaceExistingRows)
						{
							row.AcceptChanges();
						}
						else
						{
							row.RejectChanges();
						}
					}
				}
					
				return retVal;
			}
		}
		// Get insert/update sql command.
		public void GetInsertUpdateSQLCommand(ArrayList tableUpdateInfoList, ref int paramNum, out SqlCommand cmd, out object locatorId)
		{
			locatorId = null;
			cmd = new SqlCommand();
			SqlParameterCollection paramCol = cmd.Parameters;
			StringBuilder sqlBldr = new StringBuilder();

			// This loop adds x number of commands to the chunk, based upon number of tables updated in a single Row.
			foreach(TableUpdateInfo tblInfo in tableUpdateInfoList)
			{
				DataRow row = tblInfo.m_dataRow;
				DataTable table = row.Table;
				DataColumn idColumn = table.Columns[(string) table.ExtendedProperties["IdColName"]];
				locatorId = row[idColumn];
				string paramPrefix = "@" + tblInfo.m_boName + "P" + paramNum++;

				if (tblInfo.m_insertNeeded)
				{	
					// Insert.
					StringBuilder parameterValues = new StringBuilder(" VALUES(");

					sqlBldr.Append(" INSERT [");
					
					sqlBldr.Append(table.TableName);
					sqlBldr.Append("] ( ");

					// Create insert command.
					for (int i = 0, fieldCount = tblInfo.m_dataColumnList.Count; i < fieldCount; i++)
					{
						DataColumn tmpColumn = (DataColumn) tblInfo.m_dataColumnList[i];
						string column = paramPrefix + tmpColumn.ColumnName;
						paramCol.AddWithValue(column, row[tmpColumn]);
						sqlBldr.Append(tmpColumn.ColumnName); 
						parameterValues.Append(column);
						if (i < fieldCount - 1)
						{
							sqlBldr.Append(",");
							parameterValues.Append(",");
						}
					}					
					sqlBldr.Append(")" + parameterValues.ToString() + ")");
				}
				else
				{
					// Update.
					sqlBldr.Append(" UPDATE [");
					sqlBldr.Append(table.TableName);
					sqlBldr.Append("] SET ");

					// Create update command. 
					for (int i = 0, fieldCount = tblInfo.m_dataColumnList.Count; i < fieldCount; i++)
					{
						DataColumn tmpColumn = (DataColumn) tblInfo.m_dataColumnList[i];
						string column = paramPrefix + tmpColumn.ColumnName;
						paramCol.AddWithValue(column, row[tmpColumn]);
						sqlBldr.Append(tmpColumn.ColumnName + "=" + column);
						if (i < fieldCount - 1)
						{
							sqlBldr.Append(", ");
						}
					}
					string idParamName = paramPrefix + "_WhereId";
					paramCol.AddWithValue(idParamName, row[idColumn]);
					sqlBldr.Append(" WHERE " + idColumn.ColumnName + "=" + idParamName);
				}
			}
			cmd.CommandText =  sqlBldr.ToString();
		}
		// Get insert/update sql commands.
		public object GetInsertUpdateSQLCommands(ArrayList tableUpdateInfoList, ArrayList sqlCommandList)
		{
			object locatorId = null;

			// Split Update based upon number of allowable commands for a SQL Command Object.
			int paramNum = 1;
			if (tableUpdateInfoList.Count > 0)
			{
				while(tableUpdateInfoList.Count > 0)
				{
					int transCount;

					// This will be a varible to calculate the number of commands in a chunk.
					if (tableUpdateInfoList.Count < s_SQLCmdChunkSize)
					{
						transCount = tableUpdateInfoList.Count;
					}
					else
					{
						transCount = s_SQLCmdChunkSize;
					}
					
					ArrayList tableUpdateInfoChunk = tableUpdateInfoList.GetRange(0, transCount);

					SqlCommand cmd;
					GetInsertUpdateSQLCommand(tableUpdateInfoChunk, ref paramNum, out cmd, out locatorId);
					sqlCommandList.Add(cmd);
					
					// Remove these items from further processing.
					tableUpdateInfoList.RemoveRange(0, transCount);
				}
			}
			return locatorId;
		}

		// Update the underlying Business Object data.
		public void UpdateBusinessObj(
			ArrayList insertList, 
			ArrayList tableUpdateInfoList, 
			bool useTransaction)
		{
			ArrayList sqlCommandList = new ArrayList();

			// Generate SQL commands for the database update.  This batches up several commands into each trip
			// to the server.
			object locatorId = GetInsertUpdateSQLCommands(tableUpdateInfoList, sqlCommandList);

			// Get sql commands.
			SqlCommand[] cmdArray = new SqlCommand[sqlCommandList.Count];
			sqlCommandList.CopyTo(cmdArray, 0);

			m_dbConnection.ExecuteNonQuery(locatorId, cmdArray, useTransaction);

			// Reset insertNeeded flag within rows.
			foreach(Row tmpRow in insertList)
			{
				tmpRow.InsertNeeded = false;
			}
		}
		#endregion Private Methods

		#region Protected methods
		// -----------------------------------------------------------------------------
		// Handle validation exceptions. 
		// -----------------------------------------------------------------------------
		public static void ValidationHandler(object sender, ValidationEventArgs e) 
		{
			throw new Exception(e.Message);
		}
		// -------------------------------------------------------------------------
		// Boot stap the factory.
		// -------------------------------------------------------------------------
		void BootstrapFactory()
		{
			lock(s_processStartupLock)
			{
				// Only do processing once (synchronized issue).
				if (!s_processStartupDone)
				{
					// Open up a bootstrap database connection.
					m_dbConnection = new DatabaseConnection("Default", s_boSchema);

					// Get all of the configuration data.
					BOFactoryImpl _bootStrapFactory = this;
					INameValueCollection cfgParamsBO =
						(INameValueCollection) _bootStrapFactory.GetBOImpl("BOConfigParamCollection", 
						false, null, true);
					s_configParams = new HybridDictionary();
					IRow[] rows = ((IRowCollectionBase) cfgParamsBO).FindRows();
					foreach(IRow row in rows)
					{
						s_configParams.Add(row["paramName"], row["paramValue"]);
					}
					
					// Do static initialization of the database connection.
					ISlotSettingsCollection slotSettingsBO = (ISlotSettingsCollection) 
						_bootStrapFactory.GetBOImpl("SlotSettingsCollection", false, null, true);

					DatabaseConnection.Init(slotSettingsBO, s_configParams);

					s_SQLCmdChunkSize = Convert.ToInt32(s_configParams["SQLCommandChunkSize"]);

					if (!Boolean.TryParse((string) s_configParams["ParameterizeQueries"], out s_ParameterizeQueries))
						s_ParameterizeQueries = true;

					Logger.Init(s_configParams);

					// Now, open up the BO schema files.
					s_boSchema = new BOSchema();
					s_boInfoMap = new HybridDictionary(true);
				 
					// Create the clone and mining data set for clone and mining operations
					// which require access rows and collections that are not yet available at the app layer
					// for distributed clone and mining.
					s_cloneAndMiningDataSetLock = new object();
					s_cloneAndMiningDataSet = null;
					
					// This delegate handles XML validation errors.
					ValidationEventHandler eventHandler = new ValidationEventHandler(ValidationHandler);

					// Obtain and record the schema used for context-specific cloning (on an as-needed basis).
					string schemaFileName = Convert.ToString(s_configParams["RPBOCloneConfigSchema"]);
					schemaFileName = Velneto.RetailPlatform.Config.PathAccessor.Qualify(schemaFileName);
					s_cloneSchema = XmlSchema.Read(File.OpenRead(schemaFileName), eventHandler);
					s_cloneSchema.Compile(eventHandler);

					// Obtain and record the schema used for context-specific data mining (on an as-needed basis).
					schemaFileName = Convert.ToString(s_configParams["RPBODataMiningConfigSchema"]);
					schemaFileName = Velneto.RetailPlatform.Config.PathAccessor.Qualify(schemaFileName);
					s_miningSchema = XmlSchema.Read(File.OpenRead(schemaFileName), eventHandler);
					s_miningSchema.Compile(eventHandler);
			
					// Obtain and processed the core application schema used to define the BO relationships (parent/child graphing).
					string xmlFileName = Convert.ToString(s_configParams["RPBOSchemaFile"]);
					s_boSchema.ProcessXmlConfigData(Velneto.RetailPlatform.Config.PathAccessor.Qualify(xmlFileName), m_dbConnection, s_boInfoMap);
					
					// Obtain and processed the product application schema used to define the BO relationships (parent/child graphing).
					xmlFileName = Convert.ToString(s_configParams["ProductBOSchemaFile"]);
					if (xmlFileName != "")
						s_boSchema.ProcessXmlConfigData(Velneto.RetailPlatform.Config.PathAccessor.Qualify(xmlFileName), m_dbConnection, s_boInfoMap);

					// Complete the schema processing.
					CompleteConfigProcessing();

					// Construct external file name table.
					s_externalFileNameTable = s_boSchema.DataSet.Tables.Add("ExternalFileName");

					// Done with boot strapping...
					s_processStartupDone = true;
				}
			}
		}
		// -------------------------------------------------------------------------  
		// Build up an SQL command to get the entire tree associated with a BusinessObj.
		// -------------------------------------------------------------------------  
		protected void BuildSqlCommandToGetBOTree(BOInfo boInfo, out SqlCommand cmd, out string[] tableMap)
		{				
			cmd = new SqlCommand();

			// Fast track the order.
			if ((boInfo.m_boName == "OrderCollection") || (boInfo.m_boName == "Order"))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandText = "sp_new_getTree_order";
				cmd.Parameters.AddWithValue("@orderId", null);

				string[] tblMap =  {
									"order", 
									"OrderAttribute", 
									"LastLabOrderId", 
									"Customer",
									"CustomerAddress",
									"Fulfiller",
									"Charge",
									"Modifier",
									"preference",
									"imagesource",
                                    "AudioSource",
                                    "GenericFileSource",
                                    "VideoSource",
									"frame", 
									"imagerendition", 
									"image", 
									"EditOpsOnImage", 
									"EditOpsOnImage",  
									"backprintline", 
									"product", 
									"ProductAddress",
									"backprintline",
									"textline", 
									"logo", 
									"Charge", 
									"CreativeContent", 
									"Modifier",
									"ExternalFileRef",
									"FinishingInstructions",
									"imagenode",
									"EditOpsOnImage",
									"Artifact",
									"ArtifactInput",
									"MovieTitle",
									"OrderProductUpsell",
									"ProductFeature",
									"ProductAttribute",
									"ProductAttribute",
									"ProductAttribute"
								};

				tableMap = tblMap;
			}
			else
			{
				DataTable dataTable = s_boSchema.DataSet.Tables[boInfo.m_tableInfo.m_dataTableName];
				cmd.CommandType = CommandType.Text;
				StringBuilder queryString = new StringBuilder("SELECT * FROM [");
				queryString.Append(dataTable.TableName);
				queryString.Append("] WHERE ");
				queryString.Append(boInfo.m_tableInfo.m_idColumnName);
				queryString.Append("=@ID");
				cmd.CommandText = queryString.ToString();
				cmd.Parameters.AddWithValue("@ID", null);
				
				// Table map with a single entry for this table.
				tableMap = new string[1];
				tableMap[0] = dataTable.TableName;
			}
		}
		// -------------------------------------------------------------------------  
		// Create business object instances.
		// -------------------------------------------------------------------------  
		protected BusinessObj CreateRow(DataTable dataTable, BusinessObj parentBO, BOInfo boInfo, DataRow idDataRow, 
			string[] paramNames, object[] paramValues, out object id)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.CommandText = boInfo.m_tableInfo.m_insertSPName;
			SqlParameterCollection paramCol = cmd.Parameters;
			
			BOInfo parentInfo = null;
			// We don't need to add on foreign keys if this is a root object.
			if (!boInfo.m_rootObject)
			{
				parentInfo = parentBO.Info;

				// Don't add on foreign keys in the following situations.
				if (!parentInfo.m_isCollection || 
					(parentInfo.m_isCollection && !parentInfo.m_rootObject))
				{
					BOInfo tmpParentInfo;
					if (parentInfo.m_isCollection)
					{
						tmpParentInfo = parentBO.ParentInfo;
					}
					else
					{
						tmpParentInfo = parentBO.Info;
					}
					TableInfo.AddForeignKeyParams(tmpParentInfo, boInfo, idDataRow, cmd, false);
				}

				// Get the filter property from the collection info. to apply against the collection.
				foreach(KeyValuePair<string, string> filterPair in parentInfo.Filters)
				{
					paramCol.AddWithValue("@" + (string) filterPair.Key, (string) filterPair.Value);
				}
			}
				
			// Optionally add on boName parameter.
			if (boInfo.m_tableInfo.m_colNameOfBOName != null)
			{
				paramCol.AddWithValue("@" + boInfo.m_tableInfo.m_colNameOfBOName, boInfo.m_boName);
			}

			// Add any other arbitrary parameters and construct the table.
			if (paramNames.Length != 0)
			{
				for (int i = 0; i < paramNames.Length; i++)
				{
					paramCol.AddWithValue("@"+paramNames[i],paramValues[i]);
				}
			}

			// Create new row.
			object locatorId = GetLocatorId(idDataRow, null);
			Row[] rows = GetNewRows(dataTable, boInfo, parentInfo, idDataRow, locatorId, true, cmd);

			// Set id.
			BusinessObj retVal = (BusinessObj) rows[0];
			id = retVal.Id;

			return retVal; 
		}
		// Create row collection.
		protected BusinessObj CreateRowCollection(BOInfo boInfo, BOInfo parentBOInfo, DataRow idDataRow)
		{
			// Create the table and the collection.
			DataTable newTable = s_boSchema.DataSet.Tables[boInfo.m_tableInfo.m_dataTableName].Clone();

			return (BusinessObj) CreateBOInstance(newTable, boInfo, parentBOInfo, idDataRow, false, false); 
		}
		// Use this internal partner to obtain utility and database-less utility Business Objects.
		protected BusinessObj GetBOImpl(string boName, bool idSpecified, object id, 
			bool exceptionOnNotFound)
		{
			return GetBOImpl(boName, idSpecified, id, exceptionOnNotFound, true);
		}
		protected BusinessObj GetBOImpl(string boName, bool idSpecified, object id, 
			bool exceptionOnNotFound, bool bFetchRows)
		{
			try
			{	
				// Validation.
				if ((boName == null) || (idSpecified && (id == null)))
				{
					throw new Exception("Null argument(s) on call!");
				}

				// Validate boName.
				BOInfo boInfo = ValidateBONames(null, boName);
				if (idSpecified && boInfo.m_pseudoBO)
				{
					throw new Exception("Can't get a pseudo Business Object using an id!");
				}

				// Can't get non-root-level collection without owner specification.
				if (boInfo.m_isCollection && !boInfo.m_rootObject && 
					(boInfo.m_tableInfo.m_colNameOfOwnerBOName != null))
				{
					throw new Exception("Can't get " + boName + " from factory. It needs an owner id specification!");
				}

				// Create the return value.
				BusinessObj retVal;
				
				if (boInfo.m_isCollection)
				{
					BOInfo parentInfo = null;
					BOInfo[] parentInfos = new BOInfo[boInfo.m_parentInfoMap.Count];
					boInfo.m_parentInfoMap.Values.CopyTo(parentInfos, 0);
					if (parentInfos.Length != 0)
					{
						parentInfo = (BOInfo) parentInfos[0];
					}

					if (bFetchRows)
					{
						retVal = GetRowCollection(boInfo, parentInfo, null, id, null);
					}
					else
					{
						// Sometimes we don't want to populate the collection with the intitial data
						// and instead, just want to create the collection object itself.
						retVal = GetRowCollection(boInfo, parentInfo, null, id, null, false);
					}
				}
				else 
				{
					// Pass null as parent info for utility object (as opposed to collection associated event)
					retVal = GetRow(boInfo, null, null, id);
				}

				if (retVal != null)
				{
					Logger.LogDebug("GetBO(" + boName + ", " + id + ") returned " + retVal.IdString);
				}
				else
				{  
					if (exceptionOnNotFound)
					{
						throw new Exception("BO not found!");
					}
					else
					{
						Logger.LogDebug("GetBO(" + boName + ", " + id + ") returned null");
					}
				}
				
				// Set the return value.
				return retVal;
			}
			catch (Exception e)
			{
				if (exceptionOnNotFound)
				{
					throw new Exception("GetBO(" + boName + ", " + id + ") failed!", e);
				}
				else
				{
					return null;
				}
			}
		}

		// Get locator id from dataRow (or boId if dataRow is null).
		protected object GetLocatorId(DataRow dataRow, object boId)
		{
			if (dataRow == null)
			{
				return boId;
			}
			else
			{
				DataTable table = dataRow.Table;
				DataColumn idColumn = table.Columns[(string) table.ExtendedProperties["IdColName"]];
				return dataRow[idColumn];
			}
		}

		// Use this to get rows.
		protected BusinessObj GetRow(BOInfo boInfo, BOInfo parentBOInfo, DataRow idDataRow, object boId)
		{
			// Construct the SQL command.
			SqlCommand cmd = new SqlCommand();
			cmd.CommandType = CommandType.StoredProcedure;
			if (idDataRow == null)
			{
				// If no dataRow specified, get row with primary key.
				cmd.CommandText = boInfo.m_tableInfo.m_primaryKeySelectSPName;
				cmd.Parameters.AddWithValue("@" + boInfo.m_tableInfo.m_idColumnName, boId);
			}
			else
			{
				// otherwise, get utility object row with child filter.
				cmd.CommandText = boInfo.m_tableInfo.m_foreignKeySelectSPName;
				TableInfo.AddForeignKeyParams(parentBOInfo, boInfo, idDataRow, cmd, true);
			}

			// Return Business Object built from table row.
			object locatorId = GetLocatorId(idDataRow, boId);
			Row[] retVal = GetNewRows(boInfo, parentBOInfo, idDataRow, locatorId, true, cmd);
			if (retVal.Length == 0)
			{
				return null;
			}
			else
			{
				return retVal[0];
			}
		}

		// Public partner to promote Factory reuse.
		public BusinessObj GetRowCollection(BOInfo collectInfo, BOInfo parentInfo, 
			DataRow idDataRow, object boId, SqlCommand cmd)
		{
			return GetRowCollection(collectInfo, parentInfo, idDataRow, boId, cmd, true);
		}

		public BusinessObj GetRowCollection(BOInfo collectInfo, BOInfo parentInfo, 
			DataRow idDataRow, object boId, SqlCommand cmd, bool bfetchRows)
		{
			// Get location id.
			object locId = GetLocatorId(idDataRow, boId);

			// Is this an newly constructed root utility object?
			bool insertNeeded = (idDataRow == null);

			// If collection is published at top level, then it must be something we were
			// able to get via a get on a specific id, so get the parent clone.
			Row idRow = null;
			if ((idDataRow == null) && (parentInfo != null))
			{
				// Build up query string manually.
				SqlCommand parentCmd = new SqlCommand();
				parentCmd.CommandType = CommandType.StoredProcedure;
				parentCmd.CommandText = parentInfo.m_tableInfo.m_primaryKeySelectSPName;
				parentCmd.Parameters.AddWithValue("@" + parentInfo.m_tableInfo.m_idColumnName, boId);

				Row[] rows = GetNewRows(parentInfo, null, idDataRow, locId, true, parentCmd);
	
				if (rows.Length == 0)
				{
					// Can't find utility object, so return null.
					return null;
				}
				else
				{
					idRow = rows[0];

					// We don't need to pass any info around for a root object.
					idDataRow = idRow.IdDataRow;
				}
			}

			// Create the collection.
			RowCollectionBase retVal = (RowCollectionBase) 
				CreateBOInstance(collectInfo, parentInfo, idDataRow, insertNeeded, true);

			// Since not all collections are "get all rows" collections we 
			// are using m_getAllRows here.
			retVal.Init(idRow);
			if (collectInfo.m_getAllRows && bfetchRows)
			{	
				if (cmd == null)
				{
					// Construct sp name.
					cmd = new SqlCommand();
					cmd.CommandType = CommandType.StoredProcedure;
					if (parentInfo == null)
					{
						cmd.CommandText = collectInfo.m_tableInfo.m_selectSPName;
					}
					else
					{
						cmd.CommandText = collectInfo.m_tableInfo.m_foreignKeySelectSPName;
						TableInfo.AddForeignKeyParams(parentInfo, collectInfo, idDataRow, cmd, true);
					}

					// Get the filter property from the collection info. to apply against the collection.
					foreach(KeyValuePair<string, string> filterPair in collectInfo.Filters)
					{
						cmd.Parameters.AddWithValue("@" + (string) filterPair.Key, (string) filterPair.Value);
					}
				}

				Row[] rows = GetNewRows(retVal.Table, null, collectInfo, idDataRow, locId, false, cmd );

				if (rows.Length != 0)
				{
					foreach(Row row in rows)
					{
						retVal.AddRow(row);
					}
				}
			}

			return retVal; 
		}
		// -------------------------------------------------------------------------  
		// Finish off the configuration data processing...
		// -------------------------------------------------------------------------  
		protected static void CompleteConfigProcessing()
		{
			try
			{
				// Construct parent/child relationships.
				foreach(DictionaryEntry entry in s_boInfoMap)
				{
					string childName = (string) entry.Key;
					BOInfo childInfo = (BOInfo) entry.Value;
					
					// Construct parents...
					string[] parentNames = new string[childInfo.m_parentInfoMap.Count];
					childInfo.m_parentInfoMap.Keys.CopyTo(parentNames, 0);
					childInfo.m_parentInfoMap.Clear();
					foreach(string parentName in parentNames)
					{
						// Make sure configuration file contained parent name.
						if (!s_boInfoMap.Contains(parentName))
						{
							throw new Exception("BOSchema file does not contain any BusinessObject entry for " + parentName + " which is listed as a parent of " + childName + "!");
						}

						BOInfo parentInfo = (BOInfo) s_boInfoMap[parentName];

						// We can't allow two collections for a single object.
						if (parentInfo.m_isCollection && childInfo.m_isCollection)
						{
							throw new Exception("Invalid BO schema! " + childInfo.m_boName + 
								" is a collection and its parent (" + parentInfo.m_boName + ") is also a collection!");
							}

						// Collections may have a null table info. (e.g. AddressCollection).
						if (parentInfo.m_isCollection && parentInfo.m_tableInfo == null)
						{
							parentInfo.m_tableInfo = childInfo.m_tableInfo;
						}
											
						// Add this parent info. reference.
						childInfo.m_parentInfoMap.Add(parentName, parentInfo);
						parentInfo.m_childInfoMap.Add(childName, childInfo);
					}
				}

				// Do walk thru of pseudoBOs to make sure that they don't do anything unsavory
				// that we ignore but operators wonder why is not working...
				foreach(DictionaryEntry entry in s_boInfoMap)
				{
					BOInfo info = (BOInfo) entry.Value;
					if (info.m_pseudoBO)
					{
						string msgBase = "Error in BO Schema for '" + info.m_boName + "'. ";
						if (info.m_isCollection && (info.m_parentInfoMap.Count > 0))
						{
							throw new Exception(msgBase + "Psueudo BO Collections must be root-level!");
						}

						if (info.m_parentInfoMap.Count > 1)
						{
							throw new Exception(msgBase + "Psueudo BO rows may not have more than one parent!");
						}

						if ((!info.m_isCollection) && (info.m_parentInfoMap.Count == 1))
						{
							BOInfo[] pInfoArray = new BOInfo[1];
							info.m_parentInfoMap.Values.CopyTo(pInfoArray, 0);
							if (!pInfoArray[0].m_pseudoBO)
							{
								throw new Exception(msgBase + "Parent of psueudo BO row is not pseudo collection!");
							}
						}
					}
				}

				// There is a certain amount of bookkeeping that needs to be performed after the constructin
				// of the parent child relationships in the BOInfo graphs...
				foreach(DictionaryEntry entry in s_boInfoMap)
				{
					((BOInfo) entry.Value).Init(s_boSchema);
				}
			}
			catch (Exception e)
			{
				throw new Exception("Failed to parse the BO Schema XML file!", e);
			}
		}
		// -------------------------------------------------------------------------  
		// Use this to merge the data from a table into an already existing table.
		// -------------------------------------------------------------------------  
		protected void MergeBOCollectionData(DataTable backupTable, DataTable databaseTable, MergeBODataSpec spec, ArrayList sqlCommandList)
		{
			// Apply the filter, if specified.
			if (spec.m_filter != null)
			{
				ArrayList passThruRows = new ArrayList(backupTable.Select(spec.m_filter));
				if (passThruRows.Count == 0)
				{
					// Nothing to do...
					return;
				}
				DataRowCollection backupRows = backupTable.Rows;
				for (int i = 0; i < backupRows.Count;)
				{
					if (passThruRows.Contains(backupRows[i]))
					{
						i++;
					}
					else
					{
						backupRows.RemoveAt(i);
					}
				}
			}

			// Construct merge SQL commands.
			SqlCommand tmpSqlCommand;

			// Get all rows in specified schema databaseTable.
			tmpSqlCommand = new SqlCommand();
			StringBuilder tmpCommand = new StringBuilder("SELECT * FROM [" + databaseTable.TableName + "]");
			if (spec.m_filter != null)
			{
				tmpCommand.Append(" WHERE " + spec.m_filter);
			}

			tmpSqlCommand.CommandText = tmpCommand.ToString();
			tmpSqlCommand.CommandType = CommandType.Text;
			m_dbConnection.GetDataRows(null, databaseTable, tmpSqlCommand);
			
			// Get BO Info. about collection..
			BOInfo collectInfo = GetBOInfo(spec.m_collectionName, true);

			// Delete match rows and replace with backed up rows.
			StringBuilder filterHld = new StringBuilder();
			while(backupTable.Rows.Count > 0)
			{
				filterHld.Length = 0;
				DataRow backupRow = backupTable.Rows[0];

				// Build filter.
				for (int i = 0; i < spec.m_matchingFieldList.Length; i++)
				{
					// Changed to accommodate "null" filtering easily.				
					filterHld.Append(spec.m_matchingFieldList[i]);
				
					object test = backupRow[spec.m_matchingFieldList[i]];
					if (test is (System.DBNull))
					{
						filterHld.Append(" IS NULL");
					}
					else
					{
						filterHld.Append("='" + backupRow[spec.m_matchingFieldList[i]].ToString().Replace("'", "''") + "'");
					}
				
					if (i < spec.m_matchingFieldList.Length - 1)
					{
						filterHld.Append(" AND ");
					}
				}

				// Get rows matching the specified table filter.
				DataRow[] backupRows = backupTable.Select(filterHld.ToString());
				DataRow[] databaseRows = databaseTable.Select(filterHld.ToString());

				if (spec.m_mergeMissingRows && (databaseRows.Length == 0))
				{ 
					// Insert new rows sourced from the backup file.
					MergeBOCollectionInsertRows(collectInfo, backupRows, sqlCommandList);
				}
				else if (spec.m_mergeSingleRowMatches && 
					(databaseRows.Length == 1) && (backupRows.Length == 1))
				{
					// Modify existing row.
					TableUpdateInfo newInfo = new TableUpdateInfo(spec.m_collectionName);
					newInfo.m_dataRow = databaseRows[0];
					DataColumnCollection columns = databaseRows[0].Table.Columns;
					foreach(string fieldName in spec.m_fieldUpdateList)
					{						
						databaseRows[0][fieldName] = backupRows[0][fieldName]; 
						newInfo.m_dataColumnList.Add(columns[fieldName]);
					}
					ArrayList newTableUpdateInfoList = new ArrayList();
					newTableUpdateInfoList.Add(newInfo);
					GetInsertUpdateSQLCommands(newTableUpdateInfoList, sqlCommandList);
				}
				else if (spec.m_mergeMultiRowMatches &&	(databaseRows.Length >= 1) && ((databaseRows.Length + backupRows.Length) > 2) )
				{
					// Build a delete command (dependent keys have been disabled, so we should have no 
					// foreign key constraint violations).
					StringBuilder deleteCmd = new StringBuilder("DELETE [" + databaseTable.TableName + "] ");
					deleteCmd.Append("WHERE " + filterHld);

					tmpSqlCommand = new SqlCommand();
					tmpSqlCommand.CommandText = deleteCmd.ToString();
					tmpSqlCommand.CommandType = CommandType.Text;
					sqlCommandList.Add(tmpSqlCommand);

					// Insert the backed up rows.
					MergeBOCollectionInsertRows(collectInfo, backupRows, sqlCommandList);
				}

				// Remove any processed rows from the backup table.
				foreach(DataRow _backupRow in backupRows)
				{
					backupTable.Rows.Remove(_backupRow);
				}
			}
		}
		// -------------------------------------------------------------------------  
		// Build the insert commands for rows merged into an existing table.
		// -------------------------------------------------------------------------  
		protected void MergeBOCollectionInsertRows(BOInfo collectInfo, DataRow[] rowsToInsert, ArrayList sqlCommandList)
		{	
			DataTable databaseTable = rowsToInsert[0].Table;

			string idColumnName = collectInfo.m_tableInfo.m_idColumnName;

			// Do not create column array including id column.
			DataColumn[] colArray = new DataColumn[databaseTable.Columns.Count - 1];
			int columnsIdx = 0;
			foreach(DataColumn _dataColumn in databaseTable.Columns)
			{
				if (_dataColumn.ColumnName.ToLower() != idColumnName.ToLower())
				{
					colArray[columnsIdx++] = _dataColumn;
				}
			}

			// Construct insert SQL command text.
			StringBuilder insertCmd = new StringBuilder();
			insertCmd.Append(" INSERT [" + databaseTable.TableName + "](");
			StringBuilder insertValueFmt = new StringBuilder(" VALUES(");
			columnsIdx = 0;
			foreach(DataColumn column in colArray)
			{
				insertCmd.Append(column.ColumnName);
				insertValueFmt.Append("@P{" + columnsIdx++ + "}");
				if (columnsIdx < colArray.Length)
				{
					insertCmd.Append(",");
					insertValueFmt.Append(",");
				}
			}
			insertCmd.Append(")");
			insertValueFmt.Append(")");

			// Construct parameterized insert commands.
			int paramNum = 0;
			string[] parameterNumbers = new string[colArray.Length];
			foreach(DataRow insertRow in rowsToInsert)
			{
				SqlCommand sqlCmd = new SqlCommand();
				StringBuilder tmpInsertCmd = new StringBuilder();
				tmpInsertCmd.Append(insertCmd);
  
				// Add parameters.
				columnsIdx = 0;
				foreach(DataColumn col in colArray)
				{
					sqlCmd.Parameters.AddWithValue("@P" + paramNum, insertRow[col]);
					parameterNumbers[columnsIdx++] = "" + paramNum++;
				}
				
				// Add value demarkation and value entries.
				tmpInsertCmd.AppendFormat(insertValueFmt.ToString(), parameterNumbers);

				sqlCmd.CommandType = CommandType.Text;
				sqlCmd.CommandText = tmpInsertCmd.ToString();

				// Slap this into the SQL command list...
				sqlCommandList.Add(sqlCmd);
			}
		}
		// -------------------------------------------------------------------------  
		// Process the mining configuration and xml text writer information
		// and write out the requested data into the xml text writer passed
		// in via the argument 'xmlTextWriter'.
		// -------------------------------------------------------------------------  
		protected void MineDataImpl(object miningConfigData, string[] collections, string[] filters, XmlTextWriter xmlTextWriter)
		{
			// Validate.
			if ((miningConfigData == null) || (collections == null) || (xmlTextWriter == null))
			{
				throw new Exception("Null argument(s) on call!");
			}
			
			// Validate collections.
			if (collections.Length == 0)
			{
				throw new Exception("collections array has zero length!");
			}
			if ((filters != null) && (filters.Length != collections.Length))
			{
				throw new Exception("filters array size does not match collections array size!");
			}
			if (filters == null)
			{
				filters = new string[collections.Length];
			}

			// Validate config. data.
			if (!(miningConfigData is HybridDictionary))
			{
				throw new Exception("Invalid miningConfigData!");
			}
			HybridDictionary miningConfigInfo = (HybridDictionary) miningConfigData;
			
			BOInfo[] collectInfo = new BOInfo[collections.Length];
			XmlCollectionMiningConfig[] collectConfigData = new XmlCollectionMiningConfig[collections.Length];
			for (int k = 0; k < collections.Length; k++)
			{
				collectInfo[k] = GetBOInfo(collections[k], true);
				if (!collectInfo[k].m_isCollection)
				{
					throw new Exception("'" + collections[k] + "' is not a valid collection name!");
				}

				if (collectInfo[k].m_parentInfoMap.Count != 0)
				{
					throw new Exception("'" + collections[k] + "' is not a root level collection!");
				}

				collectConfigData[k] = (XmlCollectionMiningConfig) miningConfigInfo[collections[k]];
				if (collectConfigData[k] == null)
				{
					throw new Exception("No data mining configuration data for the collection '" + collections[k] + "'");
				}
			}
			
			// Iterate collections.
			for (int k = 0; k < collectInfo.Length; k++)
			{
				DataTable localDataTable = s_cloneAndMiningDataSet.Tables[collectInfo[k].m_tableInfo.m_dataTableName];

				// Get row ids from local data table...
				using (DataTable tmpMiningIdTable = new DataTable("_IDTABLE_"))
				{
					// Query table.
					StringBuilder idQueryBldr = new StringBuilder("SELECT ");
					idQueryBldr.Append(collectInfo[k].m_tableInfo.m_idColumnName);
					idQueryBldr.Append(" FROM [" + localDataTable.TableName + "] ");
					if ((collectConfigData[k].m_filter != "") || (filters[k] != null))
					{
						idQueryBldr.Append("WHERE ");
						if ((collectConfigData[k].m_filter != "") && (filters[k] != null))
						{
							idQueryBldr.Append("(" + collectConfigData[k].m_filter + ") AND (" + 
								filters[k] + ")");
						}
						else 
						{
							idQueryBldr.Append("(" + collectConfigData[k].m_filter + filters[k] + ")");
						}
					}

					// Execute query and get rows.
					SqlCommand tmpSqlCmd = new SqlCommand();
					tmpSqlCmd.CommandType = CommandType.Text;
					tmpSqlCmd.CommandText = idQueryBldr.ToString();
					int rowCount = m_dbConnection.GetDataRows(null, tmpMiningIdTable, tmpSqlCmd);
					object[] idTbl = new object[rowCount];
					for (int i = 0; i < tmpMiningIdTable.Rows.Count; i++)
					{
						idTbl[i] = tmpMiningIdTable.Rows[i][0];
					}
					
					// Construct table name map and do mining...
					string[] tableMap;
					BuildSqlCommandToGetBOTree(collectInfo[k], out tmpSqlCmd, out tableMap);
					
					DataColumn boNameColumn = null;
					BOInfo singleChildInfo = collectInfo[k];
					BOInfo tmpChildInfo = null;
					if (singleChildInfo.m_childInfoMap.Count == 1)
					{
						BOInfo[] tmpChildInfos = new BOInfo[1];
						singleChildInfo.m_childInfoMap.Values.CopyTo(tmpChildInfos, 0);
						tmpChildInfo = tmpChildInfos[0];
					}
					else
					{
						boNameColumn = localDataTable.Columns[singleChildInfo.m_tableInfo.m_colNameOfBOName];
					}
					
					// First datatable within data set is always the root.
					XmlCollectionMiningConfig collectConfig = collectConfigData[k];
					if (collectConfig.m_writeElement)
					{
						if (collectConfig.m_xmlElementName != "")
						{
							xmlTextWriter.WriteStartElement(collectConfig.m_xmlElementName);
						}
						else 
						{
							xmlTextWriter.WriteStartElement(collectConfig.m_boName);
						}
					}
					foreach(int boId in idTbl)
					{ 
						// Set the id.
						tmpSqlCmd.Parameters[0].Value = boId;
						
						// Get data.
						m_dbConnection.GetLocalDataRows(s_cloneAndMiningDataSet, tableMap, tmpSqlCmd, false);

						// Get row configuration data.
						DataRow rootRow = localDataTable.Rows[0];
						if (boNameColumn != null)
						{
							tmpChildInfo = (BOInfo) singleChildInfo.m_childInfoMap[rootRow[boNameColumn]];
						}

						// Get row configuration data.
						XmlRowMiningConfig rowConfig = (XmlRowMiningConfig) 
							collectConfig.m_childConfigs[tmpChildInfo.m_boName];
						if (rowConfig != null)
						{
							// Construct clone and clone it.
							Row dataClone = (Row) CreateBOInstance(rootRow.Table, tmpChildInfo, singleChildInfo, 
								rootRow, true, false);
				
							dataClone.GetXml(xmlTextWriter, rowConfig);
						
							// Need to clean-up data (otherwise subsequent calls won't realize that need to
							// continue pulling data if the first get from the database returns tables).
							dataClone.Dispose();
						}
						s_cloneAndMiningDataSet.Clear();
					}
					if (collectConfig.m_writeElement)
					{
						xmlTextWriter.WriteEndElement();
					}

					// Log debug.
					Logger.LogDebug("MineData()");
				}
			}
		}
		// -------------------------------------------------------------------------  
		// Validate BO names and their parent/child relationship.
		// -------------------------------------------------------------------------  
		protected BOInfo ValidateBONames(string parentName, string childName)
		{
			BOInfo childInfo = GetBOInfo(childName, true);
			if (parentName != null)
			{
				BOInfo parentClassInfo = GetBOInfo(parentName, true);
				if (!parentClassInfo.m_childInfoMap.Contains(childName))
				{
					throw new Exception("'" + parentName + "' does not have a relation with '" + childName + "'!");
				}
			}

			return childInfo;
		}
		#endregion Protected methods
	}
}
