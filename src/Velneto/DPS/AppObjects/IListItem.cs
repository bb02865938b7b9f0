namespace Velneto.DPS.AppObjects
{
    /// <summary>
    /// interface represents an order in a list
    /// </summary>
    public interface IListItem
    {
        void Clear();
    }
}
