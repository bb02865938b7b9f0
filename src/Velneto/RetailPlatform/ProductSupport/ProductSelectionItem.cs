using System;

namespace Velneto.RetailPlatform.ProductSupport
{ 
	/// <summary> 
	/// Product Selection information from every order
	/// </summary> 
    /// <remarks> Customized as a separate class so that properties can be easily querried using LINQ </remarks>

    [Serializable]
	public class ProductSelectionItem
	{
		//**************************************************************************
		//       Public Constants 
		//**************************************************************************

		public const string FIELD_NAME_ProductId = "ProductId";
		public const string FIELD_NAME_Destination = "Destination";
		public const string FIELD_NAME_isenabled = "isenabled";
		public const string FIELD_NAME_IsBTCEnabled = "IsBTCEnabled";
		public const string FIELD_NAME_IsVelnetoInstalled = "IsVelnetoInstalled";

		//**************************************************************************
		//       Private local variables
		//**************************************************************************

		private string _productID;
		private bool _enabled;
		private string _uiname;
		private string _specFileName;
		private int _sortOrder;
		private string _destination = "";
		private bool _isBtcEnabled;
		private bool _isVelnetoInstalled;
		private int _serviceLevel = 1;
		private string _propertyValue;
		private string _propertyName;

		//**************************************************************************
		//       Class Interface Implementation
		//**************************************************************************

		public ProductSelectionItem()
		{

		}
		/// <summary>
		/// Gets/Sets the Unique ID/GUID of the product within a catalog
		/// <-BEGIN DOCUMENTED PROPERTY->
		///   <name>ProductID</name>
		///   <type>susbsystem</type>
		///   <displayname>Product Id</displayname>
		///   <description>Gets/Sets the Unique ID/GUID of the product within a catalog.</description>
		/// <-END DOCUMENTED PROPERTY->
		/// </summary>
		public string ProductID
		{
			get
			{
				return _productID;
			}
			set
			{
				_productID = value;
			}
		}

		/// <summary>
		/// Indicates whether the product is enabled or not
		/// <-BEGIN DOCUMENTED PROPERTY->
		///   <name>Enabled</name>
		///   <type>susbsystem</type>
		///   <displayname>Enabled</displayname>
		///   <description>Indicates whether the product is enabled or not.</description>
		/// <-END DOCUMENTED PROPERTY-> 
		/// </summary>
		public bool Enabled
		{
			get
			{
				return _enabled;
			}
			set
			{
				_enabled = value;
			}
		}

		/// <summary>
		/// Gets/Sets the name to be displayed in the user interface for this product
		/// <-BEGIN DOCUMENTED PROPERTY-> 
		///   <name>UIName</name>
		///   <type>susbsystem</type>
		///   <displayname>UI Name</displayname>
		///   <description>Gets/Sets the name to be displayed in the user interface for this product.</description>
		/// <-END DOCUMENTED PROPERTY->
		/// </summary>
		public string UIName
		{
			get
			{
				return _uiname;
			}
			set
			{
				_uiname = value;
			}
		}

		/// <summary>
		/// Gets/Sets the name of the spec file to be loaded for this product
		/// <-BEGIN DOCUMENTED PROPERTY-> 
		///   <name>SpecFileName</name>
		///   <type>susbsystem</type>
		///   <displayname>Spec File Name</displayname>
		///   <description>Gets/Sets the name of the spec file to be loaded for this product.</description>
		/// <-END DOCUMENTED PROPERTY->
		/// </summary>
		public string SpecFileName
		{
			get
			{
				return _specFileName;
			}
			set
			{
				_specFileName = value;
			}
		}

		/// <summary>
		/// Gets/Sets the relative sort order in which this product is displayed in the user interface
		/// <-BEGIN DOCUMENTED PROPERTY-> 
		///   <name>SortOrder</name>
		///   <type>susbsystem</type>
		///   <displayname>Sort Order</displayname>
		///   <description>Gets/Sets the relative sort order in which this product is displayed in the user interface.</description>
		/// <-END DOCUMENTED PROPERTY->
		/// </summary>
		public int SortOrder
		{
			get
			{
				return _sortOrder;
			}
			set
			{
				_sortOrder = value;
			}
		}

		/// <summary>
		/// Gets/Sets the destination type for this product
		/// <-BEGIN DOCUMENTED PROPERTY-> 
		///   <name>Destination</name>
		///   <type>susbsystem</type>
		///   <displayname>Destination</displayname>
		///   <description>Gets/Sets the destination type for this product.</description>
		/// <-END DOCUMENTED PROPERTY->
		/// </summary>
		public string Destination
		{
			get
			{
				return _destination;
			}
			set
			{
				_destination = value;
			}
		}

		/// <summary>
		/// Gets/Sets the IsBtcEnabled state for this product
		/// <-BEGIN DOCUMENTED PROPERTY-> 
		///   <name>IsBtcEnabled</name>
		///   <type>susbsystem</type>
		///   <displayname>IsBtcEnabled</displayname>
		///   <description>Gets/Sets the IsBtcEnabled state for this product.</description>
		/// <-END DOCUMENTED PROPERTY->
		/// </summary>
		public bool IsBtcEnabled
		{
			get
			{
				return _isBtcEnabled;
			}
			set
			{
				_isBtcEnabled = value;
			}
		}

		/// <summary>
		/// Gets/Sets the IsVelnetoInstalled state for this product
		/// <-BEGIN DOCUMENTED PROPERTY-> 
		///   <name>IsVelnetoInstalled</name>
		///   <type>susbsystem</type>
		///   <displayname>IsVelnetoInstalled</displayname>
		///   <description>Gets/Sets the IsVelnetoInstalled state for this product.</description>
		/// <-END DOCUMENTED PROPERTY->
		/// </summary>
		public bool IsVelnetoInstalled
		{
			get
			{
				return _isVelnetoInstalled;
			}
			set
			{
				_isVelnetoInstalled = value;
			}
		}

		/// <summary>
		/// Gets/Sets the ServiceLevel Required for this product
		/// <-BEGIN DOCUMENTED PROPERTY-> 
		///   <name>ServiceLevelRequired</name>
		///   <type>susbsystem</type>
		///   <displayname>Service Level Required</displayname>
		///   <description>Gets/Sets the ServiceLevel Requiredfor this product.</description>
		/// <-END DOCUMENTED PROPERTY->
		/// </summary>
		public int ServiceLevel
		{
			get
			{
				return _serviceLevel;
			}
			set
			{
				_serviceLevel = value;
			}
		}

		/// <summary>
		/// <-BEGIN DOCUMENTED PROPERTY-> 
		///   <name>PropertyValue</name>
		///   <type>subsystem</type>
		///   <displayname>Property Value</displayname>
		/// <-END DOCUMENTED PROPERTY->
		/// </summary>
		public string PropertyValue
		{
			get
			{
				return _propertyValue;
			}
			set
			{
				_propertyValue = value;
			}
		}


		/// <summary>
		/// <-BEGIN DOCUMENTED PROPERTY-> 
		///   <name>PropertyName</name>
		///   <type>subsystem</type>
		///   <displayname>Property Name</displayname>
		/// <-END DOCUMENTED PROPERTY->
		/// </summary>
		public string PropertyName
		{
			get
			{
				return _propertyName;
			}
			set
			{
				_propertyName = value;
			}
		}


	}

}
