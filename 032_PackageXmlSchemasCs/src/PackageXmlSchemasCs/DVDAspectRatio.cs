using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("D04942B0-7235-4d7f-BB3F-DF435C4D6585"),]
	public enum DVDAspectRatio
	{
		FULL_SCREEN,
		WIDE_SCREEN
	}
}
