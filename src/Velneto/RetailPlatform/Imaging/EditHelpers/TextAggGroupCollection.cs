/*
 * Keeps groups of text compose aggregates, newest group first at index 0. Each slot holds either
 * one bare aggregate or an ArrayList of them; AddToCurrentGroup grows slot 0, and the indexer
 * returns any slot as an array.
 */
using System;
using System.Collections;
using System.Runtime;
using System.Windows.Forms;
using IMXDIWCREATIVETEXTCOMPOSEAGGLib;

namespace Velneto.RetailPlatform.Imaging.EditHelpers
{
	[CLSCompliant(false)]
	public class TextAggGroupCollection
	{
		private ArrayList mCollection;

		public void NewGroup(IImxCreativeTextComposeAgg agg)
		{
			if (mCollection == null)
			{
				mCollection = new ArrayList();
			}
            // Inserting at 0 shifts older groups up, so index 0 is always the latest group.
            mCollection.Insert(0, agg);
		}

        public void AddToCurrentGroup(IImxCreativeTextComposeAgg agg)
        {
            // Before any group exists, the item starts a new group instead.
            if (mCollection == null)
            {
                NewGroup(agg);
                return;
            }

            // Slot 0 is a bare aggregate until a second item joins it. Example: slot 0 holds A;
            // adding B makes [B, A]; adding C makes [C, B, A], newest first.
            ArrayList group = mCollection[0] as ArrayList;
            if (group != null)
                group.Insert(0, agg);
            else
            {
                group = new ArrayList();
                group.Add(agg);
                group.Add(mCollection[0]);
                mCollection[0] = group;
            }
        }
        

		public int Count
		{
			get
			{
				if (mCollection == null)
                    return 0;
                else
                    return mCollection.Count;
			}
		}

		public IImxCreativeTextComposeAgg[] this[int index]
		{
			get
			{
                // Before the first NewGroup, every index throws.
                if (mCollection == null)
                    throw new System.ArgumentOutOfRangeException("index", "Invalid index " + index.ToString() + " passed to TextAggGroupCollection with zero elements");
                if (index < 0 || index >= mCollection.Count)
                    throw new System.ArgumentOutOfRangeException("index", "Invalid index " + index.ToString() + " passed to TextAggGroupCollection with " + mCollection.Count + " elements");

                IImxCreativeTextComposeAgg[] list = null;
                System.Collections.ArrayList group = mCollection[index] as System.Collections.ArrayList;

                // Each call builds a new array; a bare slot yields a one-element array.
                if (group != null)
                {
                    list = new IImxCreativeTextComposeAgg[group.Count];
                    for (int i = 0; i < list.Length; i++)
                        list [i] = (IImxCreativeTextComposeAgg)group[i];

                    return list;
                }
                else
                {
                    list = new IImxCreativeTextComposeAgg[1];
                    list[0] = (IImxCreativeTextComposeAgg)mCollection[index];
                    return list;
                }
			}
		}
    }
}
