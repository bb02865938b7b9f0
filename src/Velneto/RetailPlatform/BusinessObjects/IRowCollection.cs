using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("529F363C-276E-489d-8D8C-ACCC82F3B25D"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	
	public interface IRowCollection : IRowCollectionBase
	{
		IRow AddRow();

		IRow AddRow(string boName);
	}
}
