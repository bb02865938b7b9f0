namespace Velneto.RetailPlatform.BusinessObjects.Batch
{
	/// <summary>The finishes of a batch's print media, as a product's media surface attribute holds them (MediaSurface's values).</summary>
	public enum MediaFinishes
	{
		MediaFinishSatin = MediaSurface.Satin,
	}
}
