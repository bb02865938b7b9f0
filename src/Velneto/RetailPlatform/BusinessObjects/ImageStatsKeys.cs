namespace Velneto.RetailPlatform.BusinessObjects
{
	/// <summary>
	/// Names of the attributes an input image keeps about its source (IProductInputImage.GetAttribute).
	/// </summary>
	public static class ImageStatsKeys
	{
		public const string OriginalFileName = "OriginalFileName";
	}
}
