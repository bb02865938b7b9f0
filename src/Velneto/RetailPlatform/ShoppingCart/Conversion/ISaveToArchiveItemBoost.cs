using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.ShoppingCart.Conversion
{
    /// <summary>
    /// An archivable object that also keeps its serialized self in the archive item, so it loads back faster.
    /// </summary>
    public interface ISaveToArchiveItemBoost
    {
        /// <summary>Saves into <paramref name="archiveItemBO"/> together with the serialized object.</summary>
        void SaveToArchiveItemBoost(IRow archiveItemBO);

        /// <summary>Saves into <paramref name="archiveItemBO"/> together with the serialized object, with the client's data.</summary>
        void SaveToArchiveItemBoost(IRow archiveItemBO, IArchiveItemClientData clientData);
    }
}
