/*
 * Names two DVD aspect ratios; the three later members are aliases sharing FULL_SCREEN's value
 * zero, so they compare equal.
 */
using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("D04942B0-7235-4d7f-BB3F-DF435C4D6585"),]
	public enum DVDAspectRatio
	{
		FULL_SCREEN,
		WIDE_SCREEN,
		// the DVD screens' spellings (203)
		ASPECT_ratio_4_3 = FULL_SCREEN,
		DVD_ASPECT_RATIO_4_3 = FULL_SCREEN,
		Standard = FULL_SCREEN                  // 011 FormDVDSelectTN6Controller
	}
}
