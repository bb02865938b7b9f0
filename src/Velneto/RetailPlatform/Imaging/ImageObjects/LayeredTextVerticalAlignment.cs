namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary/>
    public enum LayeredTextVerticalAlignment
    {
        /// <summary/>
        Top = 0,
        /// <summary/>
        Center = 1,
        /// <summary/>
        Bottom = 2,
        /// <summary>Center, as the social print composition names it</summary>
        Middle = Center
    }
}
