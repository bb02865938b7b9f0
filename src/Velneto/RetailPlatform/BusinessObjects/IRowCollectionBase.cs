/*
 * Core contract for a row collection: indexing in both directions, building and applying filters,
 * clearing or deleting rows, and fetching rows from the store.
 */
using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("8D0D82E8-5292-4e11-A343-82073026F78B")]
	public interface IRowCollectionBase : IBusinessObj
	{
		#region Row access

		bool IsGetAllRowsCollection
		{
			get;
		}

		int RowCount
		{
			get;
		}

		IRow this[int index]
		{
			get;
		}

		/// <summary>
		/// Reverse lookup that gives the index of a row within this collection.
		/// </summary>
		int this[IRow row]
		{
			get;
		}

		#endregion

		#region Filters

		string BuildFilterFromCollection(string keyName, string fieldName);
		string BuildFilterFromList(string keyName, object[] fieldValues);
		void FilterCollection(string filter, bool isAcceptFilter);

		#endregion

		#region Row removal

		/// <summary>
		/// ClearRow and DeleteRow are separate operations; each comes in single-index, single-row,
		/// whole-collection and index-range forms.
		/// </summary>
		void ClearRow(int index);
		void ClearRow(IRow row);
		void ClearRows();
		void ClearRows(int lowIndex, int highIndex);
		void DeleteRow(int index);
		void DeleteRow(IRow row);
		void DeleteRows();
		void DeleteRows(int lowIndex, int highIndex);

		#endregion

		#region Row retrieval

		IRow[] FindRows();
		IRow[] FindRows(string filter);
		IRow[] FindRows(string filter, string sortOrder);
		IRow[] GetDistributedRows(bool replaceExistingRows);
		IRow[] GetDistributedRows(bool replaceExistingRows, string filter);
		/// <summary>
		/// Each later overload adds one more option in turn: filter, sort order, limit and then
		/// offset, with totalHits returned as an out value.
		/// </summary>
		IRow[] GetRows(bool replaceExistingRows);
		IRow[] GetRows(bool replaceExistingRows, string filter);
		IRow[] GetRows(bool replaceExistingRows, string filter, string sortOrder);
		IRow[] GetRows(bool replaceExistingRows, string filter, string sortOrder, int limit);
		IRow[] GetRows(bool replaceExistingRows, string filter, string sortOrder, int limit, out int totalHits);
		IRow[] GetRows(bool replaceExistingRows, string filter, string sortOrder, int limit, int offset, out int totalHits);
		/// <summary>
		/// Counts the rows that a filter matches.
		/// </summary>
		int GetTotalHits(string filter);
		object[] GetUniqueFieldList(string fieldName);

		#endregion
	}
}
