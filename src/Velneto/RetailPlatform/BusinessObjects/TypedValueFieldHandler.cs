using System;
using System.Collections;
using System.Data;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.BusinessObjects
{
	/// <summary>
	/// Stores a field value as XML together with the name of its type.
	/// </summary>
	public class TypedValueFieldHandler : FieldHandlerBase
	{
		public TypedValueFieldHandler(BOFactoryImpl factory, BOInfo ownerInfo, DataRow dataRow, int fieldIndex,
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
		/// Performs any necessary work before inserted or modified rows get saved.
		/// </summary>
        public override void GetTableUpdateInfo(ArrayList insertList, ArrayList tableUpdateInfoList, bool updateTree)
		{
		}

		/// <summary>
		/// Returns the value of the field associated with the given field handler.
		/// The arguments are required in order to avoid the circular references
		/// we have between our objects.
		/// </summary>
		public override object GetField(SpecialFieldRow specialFieldRow)
		{
			Type fieldType = Type.GetType(m_dataRow["type"] as string, true);
			string serializedValue = m_dataRow[m_fieldIndex] as string;
            object fieldValue = null;

			using (MemoryStream ms = new MemoryStream(Encoding.Default.GetBytes(serializedValue)))
            {
                XmlTextWriter xmlWriter = new XmlTextWriter(ms, Encoding.Default);
				XmlSerializer serializer = new XmlSerializer(fieldType);

                fieldValue = serializer.Deserialize(ms);
            }

			return fieldValue;
		}

		public override bool SetField(SpecialFieldRow specialFieldRow, object fieldValue)
		{
			m_dataRow[m_fieldIndex] = SerializeTypedValue(fieldValue);
			m_dataRow["Type"] = fieldValue.GetType().ToString();

			return true;
		}

		public static string SerializeTypedValue(object fieldValue)
		{
			string serializedValue = string.Empty;

            using (MemoryStream ms = new MemoryStream())
			{
				XmlSerializer serializer = new XmlSerializer(fieldValue.GetType());
                XmlTextWriter xmlWriter = new XmlTextWriter(ms, Encoding.Default);
                serializer.Serialize(xmlWriter, fieldValue);

                serializedValue = Encoding.Default.GetString(ms.ToArray());
            }

			return serializedValue;
		}
	}
}
