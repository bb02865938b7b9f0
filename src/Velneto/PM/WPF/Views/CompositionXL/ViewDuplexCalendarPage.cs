namespace Velneto.PM.WPF.Views.CompositionXL
{
    /// <summary>
    /// What the calendar composition page shows of a duplex calendar's print (FormCalendarComposition.IController.PageMode):
    /// the page editor with its edit trays, or the editor panel moved up to show the print's pages.
    /// </summary>
    public enum ViewDuplexCalendarPage
    {
        EditsVisible,
        PagesVisible
    }
}
