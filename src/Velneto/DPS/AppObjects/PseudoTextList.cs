/*
 * Keeps a fixed window of display rows over a longer store of rows and copies the store rows in
 * view into the display rows. Scrolling moves the store index shown at the top of the window,
 * clamps it at either end, raises OnListChanged with TopOfList or BottomOfList when it reaches or
 * passes an end, and then redraws. UpdateList walks every display row, takes columns from the
 * store row at the matching offset, and pads rows past the store's end with single spaces. Display
 * and store rows are added separately, and the display row count sets the window size.
 */
using System;
using System.Collections;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.DPS.AppObjects
{
	public class PseudoTextList : IPseudoList
	{
		#region Data Members

		private object _dataLock;
		private ArrayList _list;
		private ArrayList _store;
		/// <summary>
		/// Store index shown in display row 0; after a scroll it stays between 0 and StoreCount -
		/// ListCount.
		/// </summary>
		private int _storeTopOfListElementIndex;

		#endregion Data Members

		public PseudoTextList()
		{
			_dataLock = new object();
			_list = new ArrayList();
			_store = new ArrayList();
			_storeTopOfListElementIndex = 0;
		}

		virtual protected void DrawListItem(int itemIndex, object[] columnData)
		{
			((IListRow)_list[itemIndex]).UpdateColumns(columnData);
		}

		private void FireListChangedEvent(ListChangedEventArgs args)
		{
			if(OnListChanged != null)
			{
				OnListChanged(this, args);
			}
		}

		private bool IsLastElementAtLastItem
		{
			get
			{
				// True when the window reaches the store's end, e.g. 10 store rows, 4 display
				// rows, top index 6: 10 <= 6 + 4.
				if(StoreCount <= StoreTopOfListElementIndex + ListCount)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		private int ListCount
		{
			get
			{
				return _list.Count;
			}
		}

		private int StoreCount
		{
			get
			{
				return _store.Count;
			}
		}

		private int StoreTopOfListElementIndex
		{
			get
			{
				return _storeTopOfListElementIndex;
			}
			set
			{
				_storeTopOfListElementIndex = value;
			}
		}

		public void AddListItem(IListRow listItem)
		{
			_list.Add(listItem);
		}

		public void AddStoreElement(IListRow storeElement)
		{
			_store.Add(storeElement);
		}

		public bool IsBottomOfList
		{
			get
			{
				return IsLastElementAtLastItem;
			}
		}

		public bool IsListScrollable
		{
			get
			{
				// Scrolling is only possible when the store holds more rows than the window shows.
				if(_list.Count < _store.Count)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		public bool IsTopOfList
		{
			get
			{
				if(StoreTopOfListElementIndex <= 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		#region IPseudoList Members

		/// <summary>
		/// Each display row must also implement IListItem, or the foreach cast throws; after this
		/// both lists are empty, so the window must be rebuilt with AddListItem.
		/// </summary>
		public void Clear()
		{
			foreach(IListItem item in _list)
			{
				item.Clear();
			}

			_list.Clear();

			_store.Clear();

			StoreTopOfListElementIndex = 0;
		}

		/// <summary>
		/// Reports store rows, not display rows.
		/// </summary>
		public int Count
		{
			get
			{
				return _store.Count;
			}
		}

		public event OnListChangedHandler OnListChanged;

		public void ScrollListUp(int lines)
		{
			if(IsListScrollable)
			{
				lock(_dataLock)
				{
					StoreTopOfListElementIndex += lines;

					if(IsLastElementAtLastItem)
					{
						// Example: 10 store rows, 4 display rows, top 5 scrolled up by 3 gives 8,
						// clamped to 6.
						StoreTopOfListElementIndex = (StoreCount - ListCount);
						ListChangedEventArgs args = new ListChangedEventArgs(ListChangedEventArgs.ListState.BottomOfList);
						FireListChangedEvent(args);
					}
				}
				UpdateList();
			}
		}

		public void ScrollListDown(int lines)
		{
			if(IsListScrollable)
			{
				lock(_dataLock)
				{
					// Moves toward the store's start; an overshoot below 0 is clamped back to 0.
					StoreTopOfListElementIndex -= lines;

					if(StoreTopOfListElementIndex <= 0)
					{
						StoreTopOfListElementIndex = 0;
						ListChangedEventArgs args = new ListChangedEventArgs(ListChangedEventArgs.ListState.TopOfList);
						FireListChangedEvent(args);
					}
				}
				UpdateList();
			}
		}

		public virtual void UpdateList()
		{
			lock(_list.SyncRoot)
			{
				for(int i = 0; i < _list.Count; i++)
				{
					string[] columns = null;

					// Display rows past the store's end get one " " per column so their old text
					// is overwritten.
					if(i + StoreTopOfListElementIndex < _store.Count)
					{
						IListRow tmpValue = (IListRow)_store[i + StoreTopOfListElementIndex];
						// The cast means store rows must return a string array from ColumnObjects,
						// as StoreStringElement does.
						columns = (string[])tmpValue.ColumnObjects;
					}
					else
					{
						int temp = (((IListRow)_list[i]).ColumnCount);
						columns = new string[temp];
						for(int j = 0; j < columns.Length; j++)
						{
							columns[j] = " ";
						}
					}

					// Copies the columns into a new string array, so DrawListItem gets its own
					// array rather than the store row's.
					ArrayList tempArray = new ArrayList(columns.Length);
					foreach(string s in columns)
					{
						tempArray.Add(s);
					}

					this.DrawListItem(i, (object[])(tempArray.ToArray(typeof(string))));
				}
			}
		}

		#endregion

		/// <summary>
		/// Display row backed by labels; UpdateColumns sets each label's TextDatabaseKey, while
		/// Clear writes Text directly.
		/// </summary>
		public class ListLabelItem : IListRow, IListItem
		{
			private TransparentLabel[] _labels;

			public ListLabelItem(TransparentLabel[] labels)
			{
				_labels = labels;
			}

			#region IListRow Members

			public int ColumnCount
			{
				get
				{
					return _labels.Length;
				}
			}

			public object[] ColumnObjects
			{
				get
				{
					TransparentLabel[] tmpValue = _labels;
					return tmpValue;
				}
			}
			public void UpdateColumns(object[] columnData)
			{
				for(int i = 0; i < _labels.Length; i++)
				{
					// Labels beyond the supplied columns keep their previous key.
					if(i < columnData.Length)
					{
						_labels[i].TextDatabaseKey = (string)columnData[i];
					}
				}
			}

			#endregion

			#region IListItem Members

			public void Clear()
			{
				foreach(TransparentLabel label in _labels)
				{
					label.Text = " ";
				}
			}

			#endregion
		}

		/// <summary>
		/// Store row of plain strings; ColumnObjects returns the internal array itself, so changes
		/// made through it reach this element.
		/// </summary>
		public class StoreStringElement : IListRow
		{
			private string[] _columnData;

			public StoreStringElement(string[] columnData)
			{
				_columnData = columnData;
			}

			#region IListRow Members

			public int ColumnCount
			{
				get
				{
					return _columnData.Length;
				}
			}

			public object[] ColumnObjects
			{
				get
				{
					string[] tmpValue = _columnData;
					return tmpValue;
				}
			}

			public void UpdateColumns(object[] columnData)
			{
				for(int i = 0; i < _columnData.Length; i++)
				{
					if(i < columnData.Length)
					{
						_columnData[i] = (string)columnData[i];
					}
				}
			}

			#endregion
		}
	}

	/// <summary>
	/// Tells handlers which end of the store the window was clamped to.
	/// </summary>
	public class ListChangedEventArgs : EventArgs
	{
		public enum ListState
		{ 
			BottomOfList,
			TopOfList
		}

		ListState _state;

		public ListChangedEventArgs(ListState state)
		{
			_state = state;
		}

		public ListState NewState
		{
			get
			{
				return _state;
			}
		}
	}
}
