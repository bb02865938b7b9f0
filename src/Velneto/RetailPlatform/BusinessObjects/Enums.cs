/*
 * Holds the CaptureResolution enum; its values count up implicitly from 0, so NO_DATA is 6.
 */
using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("226E821B-F362-4fd0-BE3E-D420CA4401F7")]
	public enum CaptureResolution
	{
		APPROX_16BASE,
		APPROX_4BASE,
		APPROX_BASE,
		APPROX_BASE_OVER4,
		APPROX_BASE_OVER16,
		ACTUAL_LONG_DIMEN,
		NO_DATA
	}
}
