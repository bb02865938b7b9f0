namespace Velneto.DPS.AppObjects
{
	/// <summary>
	/// an enumeration of the sort modes of an application view
	/// </summary>
    public enum SortViewMode
    {
        SortByFolder,

        SortByDate,

        NoSort,

        // the spellings of the large image set screen (Preview2) and its controller
        Folder = SortByFolder,
        Date = SortByDate,
        None = NoSort,
        AllTogether = NoSort,
    }
}
