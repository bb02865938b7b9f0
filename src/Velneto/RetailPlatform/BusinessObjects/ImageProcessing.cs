using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("1FE26088-8B76-4d37-B635-A13D7845348E"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public enum ImageProcessing
	{	// The SD Controller Object, by default, turns KPT-IQ on KPTOn
		KPTOff,		// Off
		KPTOn, 		// On
		KPTEnhanced,	// Enhanced
		// This is relevent to ThumbNail, and Preview Chains - 
		// The SD Controller Object, by default, turns KPT-IQ on
		KPTPro,		// AutoPRO
		NextGen,	// the next-generation processing of film drop-off orders (044 LabManagerHelper)
		BIOMETRIC,	// a biometric ID photo's processing (169 FormSimplePassportEnterOrderController)
		NONE = KPTOff,	// no processing (same)
		// the DPS order screens' spellings (161 FormMakeoverOrderController, 166 FormOrderDetailsController2)
		Off = KPTOff,
		On = KPTOn,
		Enhanced = KPTEnhanced,
		Pro = KPTPro,
		KPT = KPTOn	// the DPS order settings' default (158 OrderSettingsHelper)
	}
}
