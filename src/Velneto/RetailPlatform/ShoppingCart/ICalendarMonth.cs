/*
 * Describes one calendar month of an order: its identity, month, year, day names and first
 * weekday, plus the grid size, reading direction and the mappings between day numbers and grid
 * cells that an implementation must supply.
 */
using System;

using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.ShoppingCart
{
  /// <summary>
  /// Interface for a calendar month of the order.
  /// </summary>
  public interface ICalendarMonth
  {
    object IndexOrName { get; set; }
    int Month          { get; set; }
    String MonthName   { get; set; }
    int Year           { get; set; }
    String[] DayNames  { get; set; }
    int FirstDayOfWeek { get; set; }
    
    int NumberOfDaysInMonth { get; }
    
    int CellIndexForDay( int dayNumber );
    int DayForCellIndex( int cellIndex );

    int NumberOfGridColumns { get; }
    int NumberOfGridRows { get; }
    int ReadingDirection { get; }
  }
}
