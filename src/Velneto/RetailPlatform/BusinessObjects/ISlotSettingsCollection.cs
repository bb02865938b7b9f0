using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("325A84BC-3267-48b0-AE09-16A76453E7B9"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public interface ISlotSettingsCollection : IRowCollectionBase
	{
		IRow AddRow(int slot, string group, string dataSource, string connectString);
	}
}
