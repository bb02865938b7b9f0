using System.Linq;

namespace Velneto.PM.MIKEObjects
{
	/// <summary>
	/// Orders MIKE's objects for the screens that lay them out: product items by the creation time of their
	/// pictures (IInputSource.Timestamp; an item without a source first), items of the same time kept in order.
	/// </summary>
	public static class CompareMikeObjects
	{
		public static void SortByDate(ref IProductItem[] items)
		{
			if (items == null)
				return;
			items = items.OrderBy(item => item == null || item.InputSource == null ? long.MinValue : item.InputSource.Timestamp).ToArray();
		}
	}
}
