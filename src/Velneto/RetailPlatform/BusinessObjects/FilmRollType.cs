using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("14F46795-EA1A-4dfb-AABE-52B9B475E080"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public enum FilmRollType
	{
		RollTypeNone = 0,	// None
		RollTypeFull,		// 4x4 PCD
		RollTypeCutstrips,	// CutStrip
		// the DPS film drop rolls (161 FormEnterOrderController)
		PhotoProcessing,
		Single,
		SingleRoll,		// a drop-off roll, single or double found at the lab (044 LabManagerHelper)
		// the DPS order settings' spellings (161 FormOrderSettingsController)
		FullRoll = RollTypeFull, CutStrips = RollTypeCutstrips
	}
}
