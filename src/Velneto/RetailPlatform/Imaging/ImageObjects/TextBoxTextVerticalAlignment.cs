namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// text alignment vertically
    /// </summary>
    public enum TextBoxTextVerticalAlignment
	{
		/// <summary/>
		None = 0,
		/// <summary/>
		Top = 1,
		/// <summary/>
		Center = 2,
		/// <summary/>
		Bottom = 3,
		// the social print composition's spellings
		AlignTop = Top, AlignCenter = Center, AlignBottom = Bottom
	}
}
