using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("42D16270-4267-426f-A427-EFCA6FD62E8F"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public interface IValueCollection : IValueCollectionBase
	{
		// Add value to collection and return the index of the added value.
		int AddValue(object value);
	}
}
