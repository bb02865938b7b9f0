/*
 * Extends the complex product attribute collection with typed access to CalendarMonth items:
 * lookup by index or name, add, remove, array and ArrayList copies, and filling calendar data into
 * a product object passed as Object.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.ShoppingCart
{
  /// <summary>
  /// The fixed GUID keeps this interface's ID stable for COM clients.
  /// </summary>
  [Guid("8A85FC23-9930-4b6e-9006-CB0661959E80")]
  [ComVisible(true)]
  public interface ICalendarMonthCollection : IComplexProductAttributeCollection
  {
    // ICalendarMonthCollection members

    CalendarMonth this[ int index ] { get; }

    int FindCalendarMonth( Object calendarMonthIndexOrName );

    bool AddCalendarMonth( CalendarMonth newCalendarMonth );

    bool RemoveCalendarMonth( CalendarMonth CalendarMonthToRemove );

    CalendarMonth[] GetArray();

    ArrayList GetArrayList();

    bool PopulateProductCtsCalendarInfo( Object ctsProduct );
    
    bool PopulateProductCtsCalendarInfo2( Object ctsProduct, bool doComRelease );
  }
}
