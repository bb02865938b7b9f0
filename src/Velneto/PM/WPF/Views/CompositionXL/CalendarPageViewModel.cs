using Velneto.RetailPlatform.Calendar;
using Velneto.RetailPlatform.SpecialtyProduct.Common;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// A page of the calendar as the calendar composition page shows it (a month, the cover or the back cover).
    /// </summary>
    public class CalendarPageViewModel
    {
        private readonly ICalendarPage _page;

        public CalendarPageViewModel(ICalendarPage page)
        {
            _page = page;
        }

        public ICalendarPage Page
        {
            get { return _page; }
        }

        /// <summary>The back cover takes no pictures.</summary>
        public bool IsBackCover
        {
            get { return _page != null && _page.PartType == PartType.BackCover; }
        }
    }
}
