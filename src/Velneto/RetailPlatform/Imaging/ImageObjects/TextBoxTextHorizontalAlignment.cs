namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// text alignment horizontally
	/// </summary>
	public enum TextBoxTextHorizontalAlignment
	{
		/// <summary/>
		None = 0,
		/// <summary/>
		Left = 1,
		/// <summary/>
		Center = 2,
		/// <summary/>
		Right = 3,
		// the social print composition's spellings
		AlignLeft = Left, AlignCenter = Center, AlignRight = Right
	}
}
