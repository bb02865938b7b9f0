using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("9391FCE9-634D-48a2-A27C-E2E0718A4B57"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public enum DVDFormat
	{
		NTSC,
		PAL,
		// the DVD screens' spellings (203)
		DVD_FORMAT_NTSC = NTSC,
		DVD_FORMAT_PAL = PAL
	}
}
