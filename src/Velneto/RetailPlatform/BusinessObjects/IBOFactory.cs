using System;
using System.Collections;
using System.Xml;
using System.Runtime.InteropServices;


namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("5F1F415C-5E86-32AD-B690-4AD5DD3BDE9C"),]
	public interface IBOFactory
	{
		#region Initialization

		uint NumberOfSlots 
		{ 
			get; 
		}

		uint DefaultDataStoreSlotNumber
		{
			get;
		}

		uint SlotNumber
		{
			get;
			set;
		}

		bool EnableSystemStatusChecks
		{
			get;
			set;
		}

		void	ChangeDefaultDataStore(uint slotNum);
		void	ChangeDefaultDataStore(object locatorId);

		#endregion

		#region Main interface

		string[] GetValidChildBONames(string parentBOName);

		#region BO Creation and retrieval

		IBusinessObj	CreateBO(string boName);
		IBusinessObj	CreateBO(string boName, out object id);
		IBusinessObj	GetBO(string boName);
		IBusinessObj	GetBO(string boName, bool exceptionOnNotFound);

		IBusinessObj	GetBONoRows(string boName);

		UInt32 GetSlotNumberFromBOId(object boId);

		UInt32 GetSlotNumberFromBO(IBusinessObj bo);

		IBusinessObj	GetBO(string boName, object id);
		IBusinessObj	GetBO(string boName, object id, bool exceptionOnNotFound);

		IBusinessObj	GetBO(string boName, string[] paramNames, object[] paramValues);
		IBusinessObj	GetBO(string boName, string[] paramNames, object[] paramValues, bool exceptionOnNotFound);
		IBusinessObj	GetBO(object locatorId, string boName, string[] paramNames, 
								object[] paramValues, bool exceptionOnNotFound);
		IBusinessObj	GetBO(object locatorId, string boName, string[] paramNames, object[] paramValues);

		#endregion

		#region Hetero collection services

		// This method and the equivalent overload can be used to retrieve a BO from a hetero collection

		/// <summary>
		/// The specified boId can be packed to include the handler qualifier so that the BO with this id
		/// can be correctly resolved to the right slot.
		/// </summary>
		IBusinessObj	GetBOFromHeteroCollection(string collectionName, object boId);

		/// <summary>
		/// The specified boId can be packed to include the handler qualifier so that the BO with this id
		/// can be correctly resolved to the right slot.
		/// </summary>
		IBusinessObj	GetBOFromHeteroCollection(string collectionName, object boId,
			bool exceptionOnNotFound);

		// The interface should NOT support the standard BO creation services since the factory cannot
		// determine which BO of the collection to create an instance.  

		#endregion

		#region Miscellaneous

		bool IsRoot(string BOName);
		bool HasOwnerId(string BOName);
		bool IsCollection(string BOName);
		bool IsGetAllRowsCollection(string BOName);
		bool IsHeteroCollection(string BOName);

		#endregion

		#endregion

		#region Joins

		IRowCollectionBase	BOJoin(object locatorId, JoinType joinType,
			string[] sourceRowBONames, string targetRowBOName,
			string[] sourceBOFieldNames, string[] targetFieldNames,
			string[] fieldMatches, string filter, string sortOrder);
		IRowCollectionBase	BOJoin(JoinType joinType, string[] sourceRowBONames, string targetRowBOName,
			string[] sourceBOFieldNames, string[] targetFieldNames,
			string[] fieldMatches, string filter, string sortOrder);

		#endregion

		#region Data store management

		string GetDataStoreName(uint slotNumber);
		string GetHostName(uint slotNumber);

		#endregion
		#region Family services

		IRow	CloneRow(object cloneConfigData, string rowBOName, object rowId);
		IRow	CloneRow(string cloneConfigXmlFile, string rowBOName, object rowId);
		object	CreateCloneConfigData(string cloneConfigXmlFile);

		#endregion

		#region Data mining services

		void MineData(object miningConfigData, string[] collections, string[] filters, XmlTextWriter xmlTextWriter);
		void MineData(string miningConfigXmlFile, string[] collections, string[] filters, XmlTextWriter xmlTextWriter);
		object CreateMiningConfigData(string miningConfigXmlFile);

		#endregion

		#region Data maintenance services

		void AtomicUpdate(IBusinessObj[] businessObjects, bool updateTree);
		string[] GetBOFieldNames(string boName);
		IRowCollectionBase GetInteriorCollectWithoutId(string collectionName);

		#region Archive services

		/// <summary>
		/// Backup all BOs in the specified collection that meet the filter criteria to a file.
		/// If the file does not exist, then this method will create one
		/// </summary>
		/// <param name="fullFileSpec">The full specification of the archive file</param>
		/// <param name="collectionNames">The name of the backup collection to backup</param>
		/// <param name="filters">The filter to be used to fetch the BOs from the collection</param>
		void BackupBOData(string fullFileSpec, string[] collectionNames, string[] filters);

		/// <summary>
		/// Restore the specified collection of BOs from the archive file specfied.
		/// If the filter is provided in the archive specification, then only the BOs obeying
		/// the filter criteria will be restored into the collection.
		/// </summary>
		void RestoreBOData(string fullFileSpec, string[] collectionNames);

		/// <summary>
		/// Backup all BOs in the specified array of collections to a file.
		/// If the file does not exist, then this method will create one
		/// </summary>
		/// <param name="fullFileSpec">The full specification of the archive file</param>
		/// <param name="collectionNames">The names of the backed collections to backup</param>
		void BackupBOData(string fullFileSpec, string[] collectionNames);

		/// <summary>
		/// Merge the collection record information in the specified file into the collections
		/// currently in the default slot store.  All new records and records that are deemed "newer"
		/// based on the mergeSpec will be merged into the collection.  Older records already in the
		/// collection over those in the backup file will not be updated.
		/// </summary>
		void RestoreBOData(string fullFileSpec);

		void MergeBOData(string fullFileSpec, MergeBODataSpec[] mergeSpecList);

		Hashtable GetVersionDataFromDataStore();
		Hashtable GetVersionDataFromBackupFile(string fullFileSpec);

		#endregion

		#endregion
	}
}
