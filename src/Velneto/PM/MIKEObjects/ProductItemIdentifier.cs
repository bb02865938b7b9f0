/*
 * Wraps an integer product item ID as a serializable key whose equality and hash use only that
 * integer, so separate instances holding the same ID match.
 */
using System;

namespace Velneto.PM.MIKEObjects
{
	[Serializable]
	public class ProductItemIdentifier
	{
		private int _productItemID;

		public ProductItemIdentifier(int ItemID)
		{
			_productItemID = ItemID;
		}

		public override bool Equals(object obj)
		{
			bool rtnVal = false;

			// Null or any object of another type yields false instead of throwing.
			ProductItemIdentifier prodItemID = obj as ProductItemIdentifier;
			if (prodItemID != null)
				rtnVal = (prodItemID.ItemID == this.ItemID);
			return rtnVal;
		}

		public override int GetHashCode()
		{
			return _productItemID.GetHashCode();
		}

		public int ItemID
		{
			get { return _productItemID; }
		}
	}
}
