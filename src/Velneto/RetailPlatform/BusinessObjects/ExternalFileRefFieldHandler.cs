namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Collections;
    using System.Data;

    /// <summary>
    ///		ExternalFileRefFieldHandler class.
    /// </summary>
    public class ExternalFileRefFieldHandler: FieldHandlerBase
	{
		protected Row m_ExternalRefRow;
		protected string m_FileNameAttribute;
		protected string m_ExternalRefFieldName;

		/// <summary>
		/// Constructor called from BOInfo.
		/// </summary>
		public ExternalFileRefFieldHandler(BOFactoryImpl factory, BOInfo ownerInfo, DataRow dataRow, int fieldIndex, FieldHandlerInfo fieldHandlerInfo): 
			base(factory, ownerInfo, dataRow, fieldIndex)
		{
			m_ExternalRefRow = null;
			m_FileNameAttribute = (string) fieldHandlerInfo.m_arg1;
			m_ExternalRefFieldName = (string) fieldHandlerInfo.m_arg2;
		}

		/// <summary>
		/// Called when the owning Row is being disposed of.
		/// </summary>
		public override void Cleanup()
		{
			if (m_ExternalRefRow != null)
			{
				m_ExternalRefRow.Dispose();
			}
		}

		/// <summary>
		/// Get a field value.
		/// </summary>
		public override object GetField(SpecialFieldRow specialFieldRow)
		{
			object fieldValue = m_dataRow[m_fieldIndex];
			if (fieldValue is DBNull)
			{
				return null;
			}
			else
			{
				if (m_ExternalRefRow == null)
				{
					// Ungot external file reference information
					m_ExternalRefRow = (Row)m_factory.GetBO("ExternalFileRef", fieldValue, true);
				}
				return m_ExternalRefRow[m_ExternalRefFieldName];
			}
		}

		/// <summary>
		/// Create Insert or TableUpdateInfo objects to suport an update to a database.
		/// </summary>
		public override void GetTableUpdateInfo(System.Collections.ArrayList insertList, System.Collections.ArrayList tableUpdateInfoList, bool updateTree)
		{
			if (m_ExternalRefRow != null)
			{
				m_ExternalRefRow.GetTableUpdateInfo(insertList, tableUpdateInfoList, true);
			}
		}

		/// <summary>
		/// Set a field value.
		/// </summary>
		public override bool SetField(SpecialFieldRow specialFieldRow, object fieldValue)
		{
			object currentFieldValue = m_dataRow[m_fieldIndex];
			if (!(currentFieldValue is DBNull))
			{
				// Change ref in last external ref.
				if (m_ExternalRefRow == null)
				{
					// Ungot external file reference information
					m_ExternalRefRow = (Row)m_factory.GetBO("ExternalFileRef", currentFieldValue, true);
				}
				
				// Change reference in current external ref
				m_ExternalRefRow["RefDeleted"] = true;
				m_ExternalRefRow.Update();

				m_ExternalRefRow.Dispose();
			}

			// Create and init new external ref.
			m_ExternalRefRow = m_factory.CreateExternalRefRow(specialFieldRow.Id, specialFieldRow.Name);
			m_ExternalRefRow["fullFileName"] = fieldValue;
			m_ExternalRefRow["fileNameAttribute"] = m_FileNameAttribute;
			
			// Change ref in my field.
			m_dataRow[m_fieldIndex] = m_ExternalRefRow.Id;

			return true;
		}
		public static bool DelayInsertOfFieldValue()
		{
			return true;
		}
	}
}
