using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// An input that can be kept in the customer's archive: it saves itself into an ArchiveItem business object
    /// (copying its files and recording them) and loads itself back from one.
    /// </summary>
    public interface ISaveToArchiveItem
    {
        /// <summary>Whether the object has what SaveToArchiveItem needs (e.g. its file exists).</summary>
        bool ValidForSaveToArchiveItem { get; }

        /// <summary>Saves into <paramref name="archiveItemBO"/>.</summary>
        void SaveToArchiveItem(IRow archiveItemBO);

        /// <summary>Saves into <paramref name="archiveItemBO"/>, with the client's data (e.g. the prefix of the copied files).</summary>
        void SaveToArchiveItem(IRow archiveItemBO, IArchiveItemClientData clientData);

        /// <summary>Loads from <paramref name="archiveItemBO"/>.</summary>
        void LoadFromArchiveItem(IRow archiveItemBO);
    }
}
