/*
 * Wraps a lazily created ObjRefList of cart items as an IList, passing each list operation through
 * to it and setting Dirty on each mutating call. The object store drives persistence through
 * OnSaving, OnSaved and OnLoaded. These hooks pass the call on to the inner list, and OnSaved and
 * OnLoaded then clear Dirty. Because the hooks read the field rather than the Items property, a
 * collection whose list was never touched skips them without allocating one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Velneto.RetailPlatform.CommonDefs;
using Velneto.RetailPlatform.ObjectServices;

namespace Velneto.RetailPlatform.ShoppingCart
{
    [Serializable]
    public class ShoppingCartItemCollection : IList<IShoppingCartItem>, IPersistentObject
    {
        /// <summary>
        /// Stays null until Items is first read, so an unused collection holds no list.
        /// </summary>
        private ObjRefList<IShoppingCartItem> mItems;
        protected ObjRefList<IShoppingCartItem> Items 
        { 
            get 
            {
                if (mItems == null)
                {
                    mItems = new ObjRefList<IShoppingCartItem>();
                }

                return mItems;
            }
        }

        public long DBRecordId
        {
            get;
            set;
        }

        public bool Dirty
        {
            get;
            set;
        }

        public DateTime LastModified
        {
            get;
            set;
        }

        /// <summary>
        /// Lets the inner list finish loading against the store, then marks the collection clean so
        /// the load itself does not count as a change.
        /// </summary>
        public void OnLoaded(IObjectStore store, IObjectRecord record)
        {
            if (mItems != null)
            {
                mItems.OnLoaded(store);
            }

            Dirty = false;
        }

        public void OnSaved(IObjectStore store, IObjectRecord record)
        {
            if (mItems != null)
            {
                mItems.OnSaved();
            }

            Dirty = false;
        }

        /// <summary>
        /// Runs before the write; Dirty is left as it is here and only cleared once OnSaved runs.
        /// </summary>
        public void OnSaving(IObjectStore store, IObjectRecord record)
        {
            if (mItems != null)
            {
                mItems.OnSaving(store);
            }
        }

        public string StorageName
        {
            get
            {
                return "ShoppingCartItemCollection";
            }
        }

        public IEnumerator<IShoppingCartItem> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        public int IndexOf(IShoppingCartItem item)
        {
            return Items.IndexOf(item);
        }

        public void Insert(int index, IShoppingCartItem item)
        {
            Items.Insert(index, item);
            // Each mutator sets Dirty only after the inner call returns, so a call that throws
            // leaves Dirty unchanged.
            Dirty = true;
        }

        public void RemoveAt(int index)
        {
            Items.RemoveAt(index);
            Dirty = true;
        }

        public IShoppingCartItem this[int index]
        {
            get
            {
                return Items[index];
            }
            set
            {
                Items[index] = value;
                Dirty = true;
            }
        }

        public void Add(IShoppingCartItem item)
        {
            Items.Add(item);
            Dirty = true;
        }

        /// <summary>
        /// Marks Dirty even if the list was already empty.
        /// </summary>
        public void Clear()
        {
            Items.Clear();
            Dirty = true;
        }

        public bool Contains(IShoppingCartItem item)
        {
            return Items.Contains(item);
        }

        /// <summary>
        /// Copies items in list order from arrayIndex on, e.g. three items with arrayIndex 2 land
        /// in array[2], array[3] and array[4].
        /// </summary>
        public void CopyTo(IShoppingCartItem[] array, int arrayIndex)
        {
            int i = arrayIndex;
            for (int s = 0; s < this.Count; ++s)
            {
                array.SetValue(Items[s], i);
                ++i;
            }
        }

        public int Count
        {
            get 
            {
                return Items.Count;
            }
        }

        public bool IsReadOnly
        {
            get 
            {
                return false;
            }
        }

        /// <summary>
        /// Dirty is set even when the item is not found and false is returned.
        /// </summary>
        public bool Remove(IShoppingCartItem item)
        {
            bool retVal = Items.Remove(item);
            Dirty = true;
            return retVal;
        }
    }
}
