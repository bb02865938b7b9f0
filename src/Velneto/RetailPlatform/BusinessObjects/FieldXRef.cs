namespace Velneto.RetailPlatform.BusinessObjects
{
    /// <summary>
    /// FieldXRef class.
    /// </summary>
    public class FieldXRef
	{
		/// <summary>
		/// Constructor called from extract methods.
		/// </summary>
		public FieldXRef(Row row, string fieldName, string boName, object boId)
		{
			m_row = row;
			m_boName = boName;
			m_boId = boId;
			m_fieldName = fieldName;
		}

		public Row m_row;
		public string m_fieldName;
		public string m_boName;
		public object m_boId;
	}

}
