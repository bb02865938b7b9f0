namespace Velneto.RetailPlatform.Imaging.ImageObjects
{
    /// <summary>
    /// Describes the CalendarGrid interface to an IProductInputHole client.
    /// </summary>
    public interface IProductInputCalendarGridHole
    {
        /// <summary>
        /// Format used to capture a cell's day name in the calendar grid's cell date roi.  (e.g. '>dddd' for a long day name.)
        /// </summary>
        string DayNameFormat { get; }

        /// <summary>
        /// True if this calendar grid hole accepts user images in cell's content roi.  The client may use this to determin if they must 
        /// UserImage-tag the cell with the default stock photo.
        /// </summary>
        bool AcceptsUserImages { get; }
        /// <summary>
        /// True if this calendar grid hole accepts user text in cell's date or NonDate roi.  The client may use this to determin if they must 
        /// UserText-tag the cell.
        /// </summary>
        bool AcceptsUserText { get; }
        /// <summary>
        /// Obtains Date Roi for the given cell index
        /// </summary>
        /// <param name="cellIndex">Index of cell.  Note: No validation of cellIndex value.</param>
        Common.Roi DateRegionForCell(int cellIndex);
        /// <summary>
        /// Obtains Date Text Roi for the given cell index
        /// </summary>
        /// <param name="cellIndex">Index of cell.  Note: No validation of cellIndex value.</param>
        Common.Roi DateTextRegionForCell(int cellIndex);
        /// <summary>
        /// Obtains Date Content Roi for the given cell index
        /// </summary>
        /// <param name="cellIndex">Index of cell.  Note: No validation of cellIndex value.</param>
        Common.Roi DateContentRegionForCell(int cellIndex);
        /// <summary>
        /// Obtains nonDate Content Roi for the given cell index
        /// </summary>
        /// <param name="cellIndex">Index of cell.  Note: No validation of cellIndex value.</param>
        Common.Roi TextRegionForCell(int cellIndex);
        /// <summary>
        /// Obtains non Date Content Roi for the given cell index
        /// </summary>
        /// <param name="cellIndex">Index of cell.  Note: No validation of cellIndex value.</param>
        Common.Roi ContentRegionForCell(int cellIndex);
    }
}
