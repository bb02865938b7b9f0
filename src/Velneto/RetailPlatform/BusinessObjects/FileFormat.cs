using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("82C25DD1-61F6-4793-A15C-6541065F73AB"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public enum FileFormat
	{
		BMP,
		JPEG,
		TIFF,
		FPX,
		PCD,
		RAW,
		CTS,
		EXIF,
		RAW_ICE
	}
}
