namespace Velneto.RetailPlatform.BusinessObjects
{
    using System.Collections;
    using System.Data;

    /// <summary>
    /// A row class that doesn't update the database and just acts like a collection with holes in it.
    /// </summary>
    public class PseudoRow: Row
	{

		/// <summary>
		/// Constructor called only from BOFactoryImpl.
		/// </summary>
		public PseudoRow(BOFactoryImpl factory, DataTable dataTable, BOInfo boInfo, BOInfo parentBOInfo, DataRow idDataRow, bool dataSetRoot, bool insertNeeded):
			base(factory, dataTable, boInfo, parentBOInfo, idDataRow, dataSetRoot, insertNeeded)
		{}

		/// <summary>
		/// Get update info.
		/// No operation since pseudo row has no database impact.
		/// </summary>
		public override void GetTableUpdateInfo(ArrayList insertList, ArrayList tableUpdateInfoList, bool updateTree)
		{}
	}
}
