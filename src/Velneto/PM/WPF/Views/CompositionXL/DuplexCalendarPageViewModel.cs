namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// A print of a duplex calendar as the calendar composition page shows it; pictures dropped on it go to its top page.
    /// </summary>
    public class DuplexCalendarPageViewModel
    {
        private readonly CalendarPageViewModel _topPage;

        public DuplexCalendarPageViewModel(CalendarPageViewModel topPage)
        {
            _topPage = topPage;
        }

        public CalendarPageViewModel TopPage
        {
            get { return _topPage; }
        }
    }
}
