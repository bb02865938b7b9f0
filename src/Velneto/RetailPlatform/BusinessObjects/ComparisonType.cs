using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	#region ComparisonType enum
	/// <summary>
	/// Summary description for ComparisonType
	/// </summary>
	[Guid("D4FABAB4-E1E2-4A37-B097-CC87F32D7D55"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public enum ComparisonType
	{
		EQUAL = 0,
		LESS_THAN = 1,
		GREATER_THAN = 2,
		LESS_THAN_OR_EQUAL_TO = 3,
		GREATER_THAN_OR_EQUAL_TO = 4
	}
	#endregion
}
