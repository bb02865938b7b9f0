/*
 * Declares a scrollable list contract that takes IListRow rows, reports its scroll position,
 * scrolls by line counts, and exposes OnListChanged.
 */
namespace Velneto.DPS.AppObjects
{
	public interface IPseudoList
	{
		void Clear();

		int Count { get; }

		void AddListItem(IListRow listItem);

		void AddStoreElement(IListRow storeElement);

		bool IsBottomOfList { get; }

		bool IsListScrollable { get; }

		bool IsTopOfList { get; }

		event OnListChangedHandler OnListChanged;

		void ScrollListUp(int lines);

		void ScrollListDown(int lines);

		void UpdateList();
	}
}
