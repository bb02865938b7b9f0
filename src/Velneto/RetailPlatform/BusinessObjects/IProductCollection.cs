using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("66DD9F77-03C8-48d1-9983-030F65E2E9A7"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public interface IProductCollection : IRowCollection
	{
		IRow		FindProduct(object productId);
		IRow		TryToFindProduct(object productId);
		IRow		CloneProduct(IRow productToClone);
	}
}
