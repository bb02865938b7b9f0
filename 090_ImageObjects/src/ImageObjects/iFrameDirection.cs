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
		nearest=0
	}
}
