using System;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.PathAccessor;
using CoreAudioApi;

namespace Velneto.RetailPlatform.Media
{
	[Flags]
	public enum AudioCategory
	{
		Default=0,
		Voice,
		Button,
		NavButton,
		DVDUpsell,
		FlagsMask=0x01110000,
		FlagWantDuration=0x00010000,
	};

}
