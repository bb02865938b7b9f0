using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	#region DML enum - Desired Meeting Line
	/// <summary>
	/// Summary description for DML
	/// </summary>
	[Guid("79D6974C-D50D-4eff-A9E3-0416965A50F0"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public enum DML
	{
		NO_XFORM = 0,
		HOR_MIRR = 1,
		VER_MIRR = 2,
		NINETYDG_ROT = 3
	}
	#endregion
}
