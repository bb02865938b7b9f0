using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("2A678922-2BD0-4bb9-B375-60EB65AE08D6"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	
	public interface IProductInputCollection : IRowCollectionBase
	{
		IRow AddProductInput();

		IRow AddProductInput(IBusinessObj inputBO);

		IRow AddRow(string boName);

		IRow AddImageNode(object renditionId);
	}
}
