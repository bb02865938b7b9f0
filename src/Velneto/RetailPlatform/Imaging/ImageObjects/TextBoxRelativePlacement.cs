namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// placement options for textbox layout.
	/// </summary>
	public enum TextBoxRelativePlacement
	{
		/// <summary>
		/// textbox text is inside a container</summary>
		Inside,
		/// <summary>
		/// text is outside a container edge
		/// </summary>
		Outside,
		OutsideImage = Outside,	// the free-form page's spelling
		OutsideEdgeOfPage = Outside	// the NGLU page's spelling
	}
}
