using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("ECE21607-E4DB-443a-A275-0E0708DA6045"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public enum AnnotationMethod
	{
		// These enum values must match what's defined in VelnetoRetailAppsEnum2.h

		// HOP Annotation - HOP WILL annotate the output image
		HOP,                                            // 0

		// CTS Annotation - CTS WILL annotate the output image
		CTS,                                            // 1

		// Annotation is already included in the generated image
		Rendered,                                       // 2

		// Add new enum values after this line
	}
}
