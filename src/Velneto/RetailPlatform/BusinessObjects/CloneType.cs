using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("91CEB9F7-5B85-4eb0-94C2-BC15079490D7"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public enum CloneType
	{
		NONE = 0,
		ORDER_STICKY = 0,
		ORDER_MAKEOVER = 1,
		ORDER_PREVIEWANDSELECT = 2,
		ORDER_PICTUREPACKAGE = 3
	}
}
