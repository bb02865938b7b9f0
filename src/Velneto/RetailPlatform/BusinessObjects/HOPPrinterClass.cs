using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	#region HOPPrinterClass enum
	/// <summary>
	/// Summary description for HOPPrinterClass
	/// </summary>
	[Guid("D77C5133-EB08-4e1c-B7B2-9A4DD4B1AB47"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public enum HOPPrinterClass
	{
		NOTDEFINED = 0,
		THERMAL = 1,
		INKJET = 2,
		PLAIN_PAPER = 3,
		PHOTOGRAPHIC = 4,
		ELECTROPHOTOGRAPHIC = 5
	}
	#endregion
}
