namespace Velneto.DPS.AppObjects
{
    public interface IListRow
    {
        /// <summary>
        /// the number of columns managed by the IListRow implementation
        /// </summary>
        int ColumnCount { get; }

        /// <summary>
        /// Gets an array of the objects managed by this interface as they
        /// would appear in the column.
        /// </summary>
        object[] ColumnObjects { get; }

        /// <summary>
        /// updates the text of each column
        /// </summary>
        void UpdateColumns(object[] columnData);
    }
}
