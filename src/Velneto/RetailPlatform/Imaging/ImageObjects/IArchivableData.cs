/*
 * Two single-property interfaces exposing an integer archive item id and a client data string.
 */
namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    public interface IArchivableData
    {
        int ArchiveItemDbId { get; set; }
    }

    public interface IArchivableData2
    {
        string ClientData { get; set; }
    }
}
