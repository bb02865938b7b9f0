using System;
using System.Collections;
using System.Data;

namespace Velneto.RetailPlatform.BusinessObjects
{
	/// <summary>
	/// Uniqueness enforcement in a client database.
	/// </summary>
	public class UniqueFieldHandler : FieldHandlerBase
	{
		public UniqueFieldHandler(BOFactoryImpl factory, BOInfo ownerInfo, DataRow dataRow, int fieldIndex,
			FieldHandlerInfo fieldHandlerInfo) : base(factory, ownerInfo, dataRow, fieldIndex)
		{
		}

		/// <summary>
		/// Performs any necessary clean-up work as the BO is being shut down.
		/// </summary>
		public override void Cleanup()
		{
		}

		/// <summary>
		/// Returns the value of the field associated with the given field handler.
		/// The arguments are required in order to avoid the circular references
		/// we have between our objects.
		/// </summary>
		public override object GetField(SpecialFieldRow specialFieldRow)
		{
			return m_dataRow[m_fieldIndex];
		}

		/// <summary>
		/// Performs any necessary work before inserted or modified rows get saved.
		/// </summary>
        public override void GetTableUpdateInfo(ArrayList insertList, ArrayList tableUpdateInfoList, bool updateTree)
		{
		}

		public override bool SetField(SpecialFieldRow specialFieldRow, object fieldValue)
		{
			ThrowIfCannotSetField(m_factory, specialFieldRow.ParentInfo, m_ownerInfo, specialFieldRow.GetFieldName(m_fieldIndex), fieldValue);
			m_dataRow[m_fieldIndex] = fieldValue;

			return true;
		}

		/// <summary>
		/// Helper function allowing us check if we can set the specified field to the specified value.
		/// </summary>
		/// <returns>True when the value is not in use yet; otherwise a UniqueFieldException is thrown.</returns>
		public static bool ThrowIfCannotSetField(BOFactoryImpl factory, BOInfo parentBOInfo, BOInfo ownerInfo,
			string fieldName, object fieldValue)
		{
			IRowCollectionBase rowCollection = factory.GetBO(parentBOInfo.m_boName) as IRowCollectionBase;

			if (!(fieldValue is DBNull))
			{
				IRow[] dataRows = rowCollection.GetRows(true, fieldName + "='" + Convert.ToString(fieldValue).Replace("'", "''") + "'");
	
				if (dataRows.Length > 0)
				{				
					throw new UniqueFieldException(ownerInfo.m_boName, fieldName, fieldValue);
				}
			}
            else
            {
                IRow[] dataRows = rowCollection.GetRows(true, fieldName + " IS NULL");

                if (dataRows.Length > 0)
                {
                    throw new UniqueFieldException(ownerInfo.m_boName, fieldName, "<null>");
                }
            }

			rowCollection.Dispose();

			return true;
		}
	}

	public class RowCollectionWithMandatoryFields : RowCollectionBase, Velneto.RetailPlatform.BusinessObjects.IRowCollectionWithMandatoryFields
	{
		public RowCollectionWithMandatoryFields(BOFactoryImpl factory, DataTable dataTable, BOInfo boInfo,
			BOInfo parentBOInfo, DataRow idDataRow, bool dataSetRoot) : base(factory, dataTable, boInfo, parentBOInfo,
			idDataRow, dataSetRoot)
		{
		}

		#region IRowCollection Members

		public IRow AddRow(string[] paramNames, object[] paramValues)
		{
			return base.AddRow (paramNames, paramValues);
		}

		#endregion
	}
}
