namespace Velneto.RetailPlatform.BusinessObjects
{
    using System;
    using System.Collections;
    using System.Data;

    /// <summary>
    /// A class for use by the LayoutXML->BOLayout transformation.
    /// </summary>
    public class FieldHandlerInfo
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public FieldHandlerInfo() {}

		public Type			m_type;
		public System.Reflection.Assembly m_assembly;
		public string		m_className;
		public bool			m_staticMethods;
		public object		m_arg1;
		public object		m_arg2;
	}

	/// <summary>
	/// FieldHandlerBase class.
	/// </summary>
	public abstract class FieldHandlerBase
	{
		/// <summary>
		/// Use to get field value maintained by this field handler.
		/// </summary>
		public abstract object GetField(SpecialFieldRow specialFieldRow);

		/// <summary>
		/// Use to get update info needed to update this field handler.
		/// </summary>
		public abstract void GetTableUpdateInfo(ArrayList insertList, ArrayList tableUpdateInfoList, bool updateTree);

		/// <summary>
		/// Use to set field value maintained by this field handler.
		/// </summary>
		public abstract bool SetField(SpecialFieldRow specialFieldRow, object fieldValue);

		/// <summary>
		/// Constructor called from BOInfo.
		/// </summary>
		public FieldHandlerBase(BOFactoryImpl factory, BOInfo ownerInfo, DataRow dataRow, int fieldIndex)
		{
			m_factory = factory;
			m_ownerInfo = ownerInfo;
			m_dataRow = dataRow;
			m_fieldIndex = fieldIndex;
		}

		/// <summary>
		/// Called when the owning Row is being disposed of.
		/// </summary>
		public abstract void Cleanup();

		public virtual void DropManagedImageChainReferences()
		{
		}

		protected BOFactoryImpl m_factory;
		protected BOInfo m_ownerInfo;
		protected DataRow m_dataRow;
		protected int m_fieldIndex;
	}
}
