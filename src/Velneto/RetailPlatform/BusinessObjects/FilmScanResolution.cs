using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("49762C9D-C5B8-4acd-A1B9-D5F5B5CFC844"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public enum FilmScanResolution
	{
		ScanResNone = 0,	// None
		ScanResLow,			// Low
		ScanResMedium,		// Med
		ScanResHigh,		// High
		Scan_4_Base,		// the 4 Base scan of film drop-off orders (044 LabManagerHelper)
		LowRes = ScanResLow,	// the DPS order settings' spelling (158 OrderSettingsHelper)
		// the DPS enter order's spellings (161 FormOrderSettingsController)
		Low = ScanResLow, Medium = ScanResMedium, High = ScanResHigh
	}
}
