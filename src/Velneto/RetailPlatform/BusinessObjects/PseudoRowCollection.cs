namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Collections;
    using System.Data;

    /// <summary>
    /// A row collection that doesen't update the database and just acts like a collection with holes in it.
    /// </summary>
    public class PseudoRowCollection: RowCollectionBase
	{
		/// <summary>
		/// Constructor called only from BOFactoryImpl.
		/// </summary>
		public PseudoRowCollection(BOFactoryImpl factory, DataTable dataTable, BOInfo boInfo, BOInfo parentBOInfo, DataRow idDataRow, bool dataSetRoot):
			base(factory, dataTable, boInfo, parentBOInfo, idDataRow, dataSetRoot)
		{}

		/// <summary>
		/// Delete a child row.  Same as ClearRow() for this psuedo row collection.
		/// </summary>
		public override void DeleteRow(int index)
		{
			ClearRow(index);
		}

		/// <summary>
		/// Delete a child row.  Same as ClearRow() for this psuedo row collection.
		/// </summary>
		public override void DeleteRow(IRow row)
		{
			ClearRow(row);
		}

		/// <summary>
		/// Delete child rows.  Same as ClearRows() for this psuedo row collection.
		/// </summary>
		public override void DeleteRows()
		{
			ClearRows();
		}

		/// <summary>
		/// Delete child rows.  Same as ClearRows() for this psuedo row collection.
		/// </summary>
		public override void DeleteRows(int lowIndex, int highIndex)
		{
			ClearRows(lowIndex, highIndex);
		}

		/// <summary>
		/// No operation for pseudo row collection.
		/// </summary>
		public override IRow[] GetDistributedRows(bool replaceExistingRows)
		{
			throw new Exception("GetDistributedRow() is not available on pseudo Business Objects!");
		}

		/// <summary>
		/// No operation for pseudo row collection.
		/// </summary>
		public override IRow[] GetDistributedRows(bool replaceExistingRows,
			string filter)
		{
			throw new Exception("GetDistributedRow() is not available on pseudo Business Objects!");
		}
		
		/// <summary>
		/// Same as FindRows() for the pseudo row collection.
		/// </summary>
		public override IRow[] GetRows(bool replaceExistingRows)
		{
			return FindRows();
		}

		/// <summary>
		/// Same as FindRows() for the pseudo row collection.
		/// </summary>
		public override IRow[] GetRows(bool replaceExistingRows, string filter)
		{
			return FindRows(filter);
		}

		/// <summary>
		/// Same as FindRows() for the pseudo row collection.
		/// </summary>
		public override IRow[] GetRows(bool replaceExistingRows, string filter, string sortOrder)
		{
			return FindRows(filter, sortOrder);
		}

		/// <summary>
		/// Get update info.
		/// No operation since pseudo row collection has no database impact.
		/// </summary>
		public override void GetTableUpdateInfo(ArrayList insertList, ArrayList tableUpdateInfoList, bool updateTree)
		{}
	}
}
