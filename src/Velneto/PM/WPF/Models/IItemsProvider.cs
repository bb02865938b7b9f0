/*
 * Exposes items of type T through a total count and by index range.
 */
namespace Velneto.PM.WPF.Models
{
    using System.Collections.Generic;

    public interface IItemsProvider<T>
    {
        int FetchCount();
        IList<T> FetchRange(int startIndex, int count);
    }
}
