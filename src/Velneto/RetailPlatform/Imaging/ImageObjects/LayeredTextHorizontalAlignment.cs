namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary/>
	public enum LayeredTextHorizontalAlignment 
	{
		/// <summary/>
		Left = 0,
		/// <summary/>
		Center = 1,
		/// <summary/>
		Right = 2
	}
}
