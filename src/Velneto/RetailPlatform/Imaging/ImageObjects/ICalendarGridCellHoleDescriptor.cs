/*
 * Extends the hole descriptor with a read-only year, month and cell index.
 */
namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    public interface ICalendarGridCellHoleDescriptor : IHoleDescriptor
    {
        int Year { get; }
        int Month { get; }
        int CellIndex { get; }
    }
}
