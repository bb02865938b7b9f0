/*
 * Sorts ListView rows ascending by the integer in subitem index 4. A null item sorts before any
 * non-null item, and two nulls compare equal.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Velneto.PM.Views.MainScreen
{
	internal class ListViewDeviceComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			int num = 0;
			if (x == null && y == null)
			{
				num = 0;
			}
			else if (y == null)
			{
				num = 1;
			}
			else if (x == null)
			{
				num = -1;
			}
			else
			{
				// An item that is not a ListViewItem, a missing subitem or non-integer text
				// compares as equal rather than throwing.
				try
				{
					ListViewItem listViewItem = (ListViewItem)x;
					ListViewItem listViewItem2 = (ListViewItem)y;
					int num2 = int.Parse(listViewItem.SubItems[4].Text);
					int num3 = int.Parse(listViewItem2.SubItems[4].Text);
					if (num2 < num3)
					{
						num = -1;
					}
					else if (num2 > num3)
					{
						num = 1;
					}
				}
				catch (Exception)
				{
					num = 0;
				}
			}
			return num;
		}
	}
}
