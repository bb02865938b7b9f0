using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// An input held inside another archived object: it copies and records its files in the archive item but leaves
    /// writing the item's definition to its holder.
    /// </summary>
    public interface ISaveToArchiveItemWithoutPersisting
    {
        /// <summary>Copies and records the files into <paramref name="archiveItemBO"/>.</summary>
        void SaveToArchiveItemWithoutPersisting(IRow archiveItemBO, IArchiveItemClientData clientData);

        /// <summary>Loads from <paramref name="archiveItemBO"/> without reading the item's definition.</summary>
        void LoadFromArchiveItemWithoutDepersisting(IRow archiveItemBO);
    }
}
