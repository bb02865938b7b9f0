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
    }
}
