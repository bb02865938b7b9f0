/*
 * Keeps the ITextPictureBoxItem entries shown by a TextPictureBox. Each item added or inserted
 * gets that box as its Owner, and each change asks the box to redraw through Invalidate. The
 * constructor loads the starting array through AddRange. Items can be reached by position or by
 * their Name.
 */
using System;
using System.Collections;

namespace Velneto.RetailPlatform.Gui.WinForm
{
    public class TextPictureBoxItemCollection : System.Collections.CollectionBase
    {
        #region Member, Init and Modify

        private TextPictureBox owner;
        internal TextPictureBoxItemCollection( TextPictureBox owner, ITextPictureBoxItem[] initialValue )
        {
            this.owner = owner;
            // AddRange returns at once on a null or empty array, so a collection can start empty.
            this.AddRange( initialValue );
        }

        /// <summary>
        /// If owner is null, changes are kept but nothing is redrawn.
        /// </summary>
        private void NotifyOwner()
        {
            if( owner != null )
            {
                owner.Invalidate();
            }
        }

        #endregion  //  end Member, Init and Modify ========================================

        #region IntAccess (Indexer), Value

        public ITextPictureBoxItem this[int index]
        {
            get
            {
                return (ITextPictureBoxItem)this.List[index];
            }
            set
            {
                // This setter does not set Owner on the new item, unlike Add and Insert.
                this.List[index] = value;
                this.NotifyOwner();
            }
        }

        public ITextPictureBoxItem this[string name]
        {
            get
            {
                // Linear scan in list order. Names are compared case-sensitively, the first match
                // wins, and null is returned when no item matches.
                foreach( ITextPictureBoxItem item in this.List )
                {
                    if( item.Name.Equals( name ) )
                    {
                        return item;
                    }
                }
                return null;
            }
        }

        #endregion  //  end IntAccess (Indexer), Value ======================================

        #region Add, AddRange, Contains

        public int Add( ITextPictureBoxItem value )
        {
            // CollectionBase validation rejects a null value before Owner is touched; the return
            // value is the item's new position.
            int index = this.List.Add( value );
            value.Owner = this.owner;
            NotifyOwner();

            return index;
        }

        public void AddRange( ITextPictureBoxItem[] value )
        {
            if( value == null || value.Length == 0 )
            {
                return;
            }

            // Each Add already invalidates. The finally still redraws once more if an item throws
            // partway, and items added before the failure stay in the list.
            try
            {
                foreach( ITextPictureBoxItem item in value)
                {
                    item.Owner = this.owner;
                    this.Add( item );
                }
            }
            finally
            {
                NotifyOwner();
            }
        }
        public bool Contains( ITextPictureBoxItem value )
        {
            return this.List.Contains( value );
        }
        public void CopyTo( ITextPictureBoxItem[] array, int index )
        {
            this.List.CopyTo( array, index );
        }

        #endregion  //  end Add, AddRange, Contains =========================================

        #region IndexOf, Insert, Remove

        public int IndexOf(ITextPictureBoxItem value)
        {
            return List.IndexOf(value);
        }

        public void Insert(int index, ITextPictureBoxItem value)
        {
            value.Owner = this.owner;
            List.Insert(index, value);
            NotifyOwner();
        }

        public void Remove(ITextPictureBoxItem value)
        {
            // CollectionBase throws ArgumentException when the item is not in the list, so
            // NotifyOwner is skipped then.
            List.Remove(value);
            NotifyOwner();
        }
        #endregion  //  end IndexOf, Insert, Remove   ======================================
    }
}
