using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("6DFFF634-0AF7-4127-91DE-6516E5B998C5"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public enum ClientType
	{
		NETWORK	=	0,	// The client is the internal Omega client
		KPN		=	1,	// The client is "Velneto Picture Network" - requesting an order get/update
		UI		=	2	// The client is the new retailer/kpn? UI
	}
}
