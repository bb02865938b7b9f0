/*
 * Keeps slot settings rows in a collection and calls DatabaseConnection.UpdateSlotData with the
 * collection after each add, delete or update. Each override runs the base operation first, so
 * slot data is refreshed only if that operation does not throw.
 */
using System.Data;

namespace Velneto.RetailPlatform.BusinessObjects
{
	public class SlotSettingsCollection : RowCollectionBase, ISlotSettingsCollection
	{
		public SlotSettingsCollection(BOFactoryImpl factory, DataTable dataTable, BOInfo boInfo,
			BOInfo parentBOInfo, DataRow idDataRow, bool dataSetRoot)
			: base(factory, dataTable, boInfo, parentBOInfo, idDataRow, dataSetRoot)
		{
		}

		public IRow AddRow(int slot, string group, string dataSource, string connectString)
		{
			string[] names = { "Slot", "GroupCode", "DataSource", "ConnectString" };
			object[] values = { slot, group, dataSource, connectString };

			// The factory creates the "SlotSettings" child under the parent row. AddRow(Row) then
			// puts it in the id map and the list, so it counts toward RowCount and is found by
			// FindRows.
			IRow newRow = (IRow) m_factory.AddChildObject(this, m_boInfo.m_boName,
				"SlotSettings", m_parentDataRow, names, values, null);

			AddRow((Row)newRow);

			DatabaseConnection.UpdateSlotData(this);

			return (newRow);
		}

		public override void DeleteRow(int index)
		{
			// The delete is finished and its list passed to the factory before slot data is
			// refreshed.
			base.DeleteRow(index);

			DatabaseConnection.UpdateSlotData(this);
		}

		public override void DeleteRow(IRow row)
		{
			base.DeleteRow(row);

			DatabaseConnection.UpdateSlotData(this);
		}

		public override void DeleteRows()
		{
			base.DeleteRows();

			DatabaseConnection.UpdateSlotData(this);
		}

		public override void DeleteRows(int lowIndex, int highIndex)
		{
			base.DeleteRows(lowIndex, highIndex);

			DatabaseConnection.UpdateSlotData(this);
		}

		public override void Update()
		{
			base.Update();

			DatabaseConnection.UpdateSlotData(this);
		}

		public override void Update(bool updateTree)
		{
			base.Update(updateTree);

			DatabaseConnection.UpdateSlotData(this);
		}
	}
}
