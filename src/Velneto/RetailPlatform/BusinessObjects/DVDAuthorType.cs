using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("B308ACA3-AD1F-464d-8F65-61A0E7D73181"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public enum DVDAuthorType
	{ 
		// These enum values must match what's defined in VelnetoDVDKConstants.h
		VELNETO_PICTURE_DVD,                              // 0
		VELNETO_PICTURE_DVD_ARCHIVE,                      // 1
		VELNETO_PICTURE_DVD_ARCHIVE2,                     // 2
		// Add new enum values after this line
	}
}
