using System;
using System.Collections.Specialized;
using Velneto.PM.Common.Session;

namespace Velneto.PM.MIKEObjects
{
	/// <summary>
	/// Class ProductItemCollection holds the product items of the MIKE engine in insertion order,
	/// keyed by their item ID, and is checkpointed with it like ProductInstanceCollection.
	/// </summary>
	[Serializable]
	public class ProductItemCollection : ICheckpointObjectSupport, IDisposable
	{
		private OrderedDictionary _productItemCollection = new OrderedDictionary();

		public int NumberOfItems
		{
			get { return _productItemCollection.Count; }
		}

		public IProductItem this[int index]
		{
			get { return (IProductItem)_productItemCollection[index]; }
		}

		/// <summary>Returns the item with <paramref name="itemID"/>, null if it is not in the collection.</summary>
		public IProductItem this[ProductItemIdentifier itemID]
		{
			get { return itemID == null ? null : (IProductItem)_productItemCollection[itemID.ItemID.ToString()]; }
		}

		/// <summary>Adds an item. An exception is thrown if the item already exists in the collection.</summary>
		public void AddItem(IProductItem item)
		{
			if (this[item.Identifier] != null)
				throw new Exception("ProductItemCollection:AddItem - product item is already in the collection");
			_productItemCollection.Add(item.Identifier.ItemID.ToString(), item);
		}

		/// <summary>Removes an item. An exception is thrown if the item is not in the collection.</summary>
		public void RemoveItem(IProductItem itemToRemove)
		{
			if (this[itemToRemove.Identifier] == null)
				throw new Exception("ProductItemCollection:RemoveItem - product item is not in the collection");
			_productItemCollection.Remove(itemToRemove.Identifier.ItemID.ToString());
		}

		/// <summary>Removes and disposes the items that no product instance refers to any more.</summary>
		public void PurgeUnusedProductItems()
		{
			for (int i = _productItemCollection.Count - 1; i >= 0; i--)
			{
				IProductItem item = this[i];
				if (item.NumberOfProductRefs(null) == 0)
				{
					_productItemCollection.RemoveAt(i);
					IDisposable disp = item as IDisposable;
					if (disp != null)
						disp.Dispose();
				}
			}
		}

		public void PrepareForCheckpoint()
		{
			for (int i = 0; i < _productItemCollection.Count; i++)
			{
				ICheckpointObjectSupport supportObject = _productItemCollection[i] as ICheckpointObjectSupport;
				if (supportObject != null)
					supportObject.PrepareForCheckpoint();
			}
		}

		public void CheckpointRestoreSanityCheck(ISession session)
		{
			for (int i = 0; i < _productItemCollection.Count; i++)
			{
				ICheckpointObjectSupport supportObject = _productItemCollection[i] as ICheckpointObjectSupport;
				if (supportObject != null)
					supportObject.CheckpointRestoreSanityCheck(session);
			}
		}

		public void Dispose()
		{
			for (int i = 0; i < _productItemCollection.Count; i++)
			{
				IDisposable disp = _productItemCollection[i] as IDisposable;
				if (disp != null)
					disp.Dispose();
			}
			_productItemCollection = new OrderedDictionary();
		}
	}
}
