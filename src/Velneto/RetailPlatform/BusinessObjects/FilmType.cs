using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("40873DCB-3D89-4e23-A003-27B2456BAF6F"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public enum FilmType
	{
		COLOR_NEGATIVE = 0,
		COLOR_REVERSAL = 1,
		BLACK_WHITE = 2,
		CHROMAGENIC = 3,
		COLOR_NEGATIVE_PROFESSIONAL = 4
	}
}
