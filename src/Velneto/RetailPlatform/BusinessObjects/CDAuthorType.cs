using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("1673FD53-3FF0-475e-8B48-495D596AB499"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public enum CDAuthorType
	{
		// These enum values must match what's defined in VelnetoCDKConstants.h

		// Picture CD - from Picture Services
		// full res and pre-processed images for wider range of uses
		// full size preview images (with white perimeter)
		PICTURECD = 0,		

		// Other CD - intended for developed rolls only
		// Cropped preview size (no-white perimeter)
		OTHERCD = 1,		

		// For CDs made by the retailer (or KPN), this CD is identified to allow
		// tailored rendering for preview.
		RETAILERCD = 2,		

		// Add new enum values after this line
	}
}
