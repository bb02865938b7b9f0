using System;
using System.Collections;

namespace Velneto.RetailPlatform.ProductSupport
{	
	/// <summary> 
	/// <-BEGIN DOCUMENTED PROPERTY-> ProductSelection; collection List of 
	/// <-BEGIN DOCUMENTED PROPERTY-> -->
	/// 
	/// ProductSelection
	/// The ProductSelection list of class is responsible for storing the product information 
	/// for every single product within a product catalog
	/// 
	/// <-BEGIN DOCUMENTED PROPERTY-> ProductSelection; collection List of 
	/// <-BEGIN DOCUMENTED PROPERTY-> -->
	/// </summary> 
	[Serializable]
	public class ProductSelectionList : CollectionBase, IEnumerable
	{
		
		public ProductSelectionList()
		{                 
			}

		/// <summary>
		/// Gets an Array of Strings consisting of the ProductIDs of each product in this selection list
		/// Warning: Operation Not Supported for Product Categories; please use getUniqueProductIDs() for categories.
		/// The ProductID for a Category is NOT unique; it repeats for all products under that category.
		/// </summary>
		public string[] getProductIDs()
		{
			if (Count <= 0) return null;
			string[] aProductIDs = new string[Count];
			int index = 0;
			foreach (ProductSelectionItem psi in this)
			{
				aProductIDs[index] = psi.ProductID;
				index++;
			}
			return aProductIDs;
		}

		/// <summary>
		/// Gets unique productIDs in this particular list
		/// for product categories we have a problem where we cannot do a dictionary. 
		/// Previous code flags the dictionary entry being already in use and skips to the next entry.
		/// </summary>
		public string[] getUniqueProductIDs()
		{ 
			if (Count < 1) return null;
			ArrayList arrTheProductIDs = new ArrayList();
			foreach (ProductSelectionItem psi in this)
			{
				if (!arrTheProductIDs.Contains(psi.ProductID))
					arrTheProductIDs.Add(psi.ProductID);				
			}
			return (string[])arrTheProductIDs.ToArray(typeof(string));
		}


		public void Add(ProductSelectionItem item)
		{
			List.Add(item);                   
		}
	
		public void Insert(int index, ProductSelectionItem item)
		{
			List.Insert(index, item);                    
		}

		public void Remove(int index)
		{
			if (index > Count - 1 || index < 0)
				throw new Exception("Index out of bounds");
			else
				List.RemoveAt(index);   
		}
	
		public ProductSelectionItem Item(int Index)
		{
			return (ProductSelectionItem)List[Index];                    
		}

		[System.Runtime.CompilerServices.IndexerName("Items")]
		public ProductSelectionItem this[int index]
		{
			get { return Item(index); }
		}
    
		[Serializable]
		public class ProductSelectionEnumerator : IEnumerator
		{
			int nIndex;
			ProductSelectionList collection;
			public ProductSelectionEnumerator(ProductSelectionList coll)
			{    
				collection = coll;        
				nIndex = -1;
			}

			public void Reset()
			{ 
				nIndex = -1;
			}

			public bool MoveNext()
			{        
				nIndex++;
				return(nIndex < collection.Count);
			} 

			public ProductSelectionItem Current
			{
				get
				{
					return(collection.Item(nIndex));
				}    
			}

			object IEnumerator.Current
			{
				get
				{
					return(Current);
				}  
			}
		} 
        
		IEnumerator IEnumerable.GetEnumerator()
		{      
			return GetEnumerator();
		}

		public ProductSelectionEnumerator GetEnumerator()
		{
			return new ProductSelectionEnumerator(this);
		}

		public void PrintMyself()
		{
			int i=0;
			if (this == null) return;
			System.Collections.IEnumerator enumerator = GetEnumerator();
			while (enumerator.MoveNext()) 
			{ 
				ProductSelectionItem psi = (ProductSelectionItem)enumerator.Current;
				System.Console.WriteLine("   [{0}]:   {1} {2}", i++, psi.ProductID, psi.Enabled);
			}
			System.Console.WriteLine();
		}

	}
}
