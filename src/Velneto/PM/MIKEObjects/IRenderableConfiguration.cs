namespace Velneto.PM.MIKEObjects {
	/// <summary>
	/// Summary description for IRenderableConfiguration.
	/// </summary>
	public interface IRenderableConfiguration {
		string SmallProductIconTag { get; set; }
		int SmallProductIconMaxSizeinPixels { get; set; }
		string LargeProductIconTag { get; set; }      
	}

}
