namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
	/// <summary>
	/// Archivable with boost
	/// </summary>
	public interface IArchivableWithBoost
	{
		/// <summary>
		/// Save to archive item boost
		/// </summary>
		/// <param name="archiveItemBO">The archive item BO</param>
		void SaveToArchiveItemBoost(BusinessObjects.IRow archiveItemBO);
        void SaveToArchiveItemBoost(BusinessObjects.IRow archiveItemBO, ShoppingCart.Conversion.IArchiveItemClientData clientData);
		/// <summary>
		/// Load from archive item boost
		/// </summary>
		/// <param name="archiveItemBO">The archive item BO</param>
		/// <returns>IArchivable</returns>
		IArchivable LoadFromArchiveItemBoost(BusinessObjects.IRow archiveItemBO);
	}
}
