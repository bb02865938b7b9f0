using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("2843C7B3-61A4-4adf-A2F4-73EE07EC8733"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public enum DataSource
	{
		NONE = 0,
		CD,
		DISKETTE,
		ZIP_DISK = 4,
		DIGITAL_CAMERA = 8,
		NETWORK = 16,
		ARCHIVE = 32,
		WIP = 64,
		SCANNER = 128,
		UNPROC_FILM = 256,
		FILM_APS = 512,
		FILM_135 = 1024,
		FILM_110 = 2048,
		FILM_OTHER = 4096
	}
}
