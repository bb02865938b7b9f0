/*
 * Extends the chain of multi-page product instance interfaces with calendar operations. A calendar
 * is built from a theme, start month, month count and year, and its pages and page images are read
 * by index. Product items and edits are placed, replaced or cleared per page. Orientation is given
 * in two ways: CreateCalendar takes a landscape flag defaulting to false, while SetOrientation
 * takes a portrait flag, the opposite sense.
 */
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;

namespace Velneto.PM.MIKEObjects
{
    public interface ICalendarProductInstance : IMultiPageProductInstance4, IMultiPageProductInstance3, IMultiPageProductInstance2, IMultiPageProductInstance, IProductInstance
    {
        /// <summary>
        /// The isLandscape default is bound at each call site, so changing it only takes effect for
        /// callers once they are recompiled.
        /// </summary>
        void CreateCalendar(ICalendarTheme calendarTheme, int startMonth, int numMonths, int year, bool addHolidays, bool isLandscape = false);

        Velneto.RetailPlatform.Calendar.Calendar Calendar { get; }

        bool IsDuplex { get; }

        bool IsDesktop { get; }

        bool IsLandscape { get; }

        Velneto.RetailPlatform.Calendar.ICalendarPage GetCalendarPage(int index);

        System.Drawing.Image GetPageImage(int pageIndex, uint width, uint height);

        void ChangeTheme(ICalendarTheme theme);

        void SetOrientation(bool isPortrait);

        void AddProductItemToPage(int pageIndex, IProductItem item, int regionIndex);

        void ClearCalendarProductItems();

        void AddProductEditToPage(int pageIndex, ProductEdits productEdit);

        void ClearCalendarProductEdits();

        void ReplaceProductItem(IProductItem originalItem, IProductItem replacementItem);

        /// <summary>
        /// Page-scoped overload; the overload above takes no page index.
        /// </summary>
        void ReplaceProductItem(int pageIndex, IProductItem originalItem, IProductItem replacementItem);

        bool HasAnyImage();

        ISource[] GetSources();

        int NumberOfStandardPages { get; }

        void RemoveProductItemFromCalendar(IProductItem item);
    }
}
