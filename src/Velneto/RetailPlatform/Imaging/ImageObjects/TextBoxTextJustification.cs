namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary/>
	public enum TextBoxTextJustification
	{
		/// <summary/>
		Left = 0,
		/// <summary/>
		Center = 1,
		/// <summary/>
		Right = 2
	}
}
