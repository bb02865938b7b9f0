namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary/>
	public enum iFrameDirection
	{
		/// <summary/>
		forward=1, 
		/// <summary/>
		reverse=-1,
		/// <summary/>
		nearest=0,
		// the spellings of the video extraction screens (no direction: the nearest frame)
		Forward=forward, Backward=reverse, rewind=reverse, None=nearest, none=nearest
	}
}
