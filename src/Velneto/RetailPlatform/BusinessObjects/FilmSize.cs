using System;
using System.Runtime.InteropServices;

namespace Velneto.RetailPlatform.BusinessObjects
{
	[Guid("9B50AB16-4FA1-4982-9035-C8A617234A62"),]	// This GUID is generated using GuidMaker -> under Microsoft Visual Studio>Tools
	public enum FilmSize
	{
		THIRTY_FIVE_MM,
		APS,
		ONE_TEN_MM,
		ONE_TWENTY
	}
}
