/*
 * Lists image color spaces; values count up implicitly from NO_COLORSPACE = 0, so inserting a
 * member shifts every later value.
 */
using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("3261B01B-8EA9-4f3c-8879-C810F4894513"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public enum ColorSpace
	{
		NO_COLORSPACE = 0,
		PD12,
		RIM12,
		ROM12,
		/// <summary>
		/// CS_UNKNOWN takes the value 4 and is a separate value from NO_COLORSPACE at 0.
		/// </summary>
		CS_UNKNOWN,
		TRIDENT_STD,
		TRIDENT_HIC,
		TRIDENT_LOC,
		SCANNER1000EKTACOLOR,
		SCANNER1000THERMAL,
		SCANNER2000EKTACOLOR,
		SCANNER2000THERMAL,
		SRGB,
		SCANNER6000YCC,
		PHOTOYCC,
		DSC120,
		DSC210,
		PEGASUS_TRIDENT,
		DLS_MONITOR,
		RTOR_CRT,
		NORITSU,
		XF_YCC,
		UNSPECIFIED_GREYSCALE
	}
}
