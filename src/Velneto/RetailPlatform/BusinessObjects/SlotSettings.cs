/*
 * A Row whose Update overloads save through the base Row, then call
 * DatabaseConnection.UpdateSlotData(null).
 */
using System.Data;

namespace Velneto.RetailPlatform.BusinessObjects
{
	public class SlotSettings : Row
	{
		public SlotSettings(BOFactoryImpl factory, DataTable dataTable, BOInfo boInfo, BOInfo parentBOInfo,
			DataRow idDataRow, bool dataSetRoot, bool insertNeeded)
			: base(factory, dataTable, boInfo, parentBOInfo, idDataRow, dataSetRoot, insertNeeded)
		{
		}

		public override void Update()
		{
			base.Update();

			// Skipped when base.Update throws, since it runs only after the base save returns.
			DatabaseConnection.UpdateSlotData(null);
		}

		public override void Update(bool updateTree)
		{
			base.Update(updateTree);

			DatabaseConnection.UpdateSlotData(null);
		}
	}
}
