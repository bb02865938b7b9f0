using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// This class holds a collection of ProductCollection objects.
	/// There might be different classes derived from ProductCollection
	/// to handle different product types
	/// </summary>
	public class ProductCollectionCollection : System.Collections.IEnumerable, INeedInit
	{
		ISession mSession;
		System.Collections.Hashtable mCollections;
		bool[] mBadImageFlags;
		LoggingHelper mLog;

		public ProductCollectionCollection()
		{
			mSession = null;
			mCollections = null;
			mBadImageFlags = null;
			mLog = new LoggingHelper("LCKProdCollections");
		}

		public virtual void Init(ISession session)
		{
			if (session == null)
				mLog.LogEvent(EventSeverity.Error, "NULL session passed to ProductCollectionCollection.Init");
			else
			{
				mSession = session;
				mCollections = new System.Collections.Hashtable();
			}
		}

		public virtual int Count
		{
			get
			{
				if (mCollections == null)
					return 0;
				else
					return mCollections.Count;
			}
		}

		public virtual bool Contains(string productID)
		{
			if (mCollections == null)
				return false;

			bool rval = (mCollections[productID] != null);
			return rval;
		}
		public virtual ProductCollection this[string index]
		{
			get
			{
				if (mCollections == null)
				{
					mLog.LogEvent(EventSeverity.Error, "ProductCollectionCollection indexer called before Init");
					return null;
				}

				ProductCollection rval = (ProductCollection)mCollections[index];
				if (rval == null)
				{
					// See if there is a special type defined for this item
					string typeName = Cfg.GetString("ProductCollectionTypes", index, "");
					if (typeName == null || typeName.Length == 0)
					{
						// Use the default type
						typeName = Cfg.GetString("ProductCollectionTypes", "Default", "");
					}

					if (typeName == null || typeName.Length == 0)
					{
						mLog.LogEvent(EventSeverity.Error, "Cannot determine ProductCollection type for product \"{0}\"", index);
						return null;
					}

					// We know the name of the ProductCollection type -- create an object of that type
					System.Type pcType = System.Type.GetType(typeName);
					object[] pcCtorArgs = new object[2];
					pcCtorArgs[0] = mSession;
					pcCtorArgs[1] = index;
					object createdObj = System.Activator.CreateInstance(pcType, pcCtorArgs);
					if (createdObj == null)
					{
						mLog.LogEvent(EventSeverity.Error, "Error creating ProductCollection type \"{0}\"", typeName);
						return null;
					}

					rval = (ProductCollection)createdObj;
					if (rval == null)
					{
						mLog.LogEvent(EventSeverity.Error, "\"{0}\" is not a type of ProductCollection", typeName);
						return null;
					}

					// Add it to the collection
					mCollections[index] = rval;
				}
				return rval;
			}
		}

		public void Add(string pt, ProductCollection pc)
		{
			mCollections.Add(pt, pc);
		}

		public virtual void PrepForOrderSubmission()
		{
			if (mCollections == null)
			{
				mLog.LogEvent(EventSeverity.Error,"ProductCollectionCollection.PrepForOrderSubmission called before Init");
				return;
			}

			foreach (System.Collections.DictionaryEntry pcEntry in this) 
			{
				ProductCollection currProdColl = (ProductCollection)pcEntry.Value;
				currProdColl.PrepForOrderSubmission();
			}
		}
		public virtual void MarkBadImagePE(int productEditsIndex)
		{
			if (mCollections == null)
			{
				mLog.LogEvent(EventSeverity.Error,"ProductCollectionCollection.MarkBadImagePE called before Init");
				return;
			}

			foreach (System.Collections.DictionaryEntry pcEntry in this) 
			{
				ProductCollection currProdColl = (ProductCollection) pcEntry.Value;
				for (int j = 0; j < currProdColl.Count; j++) 
				{
					ProductInstance currProduct = currProdColl[j];
					if (currProduct.HasProductEdits && currProduct.ProductEditsIndex == productEditsIndex) 
					{
						MarkBadImageIE(currProduct.ImageIndex);
						return;
					}
				}
			}
			mLog.LogEvent(EventSeverity.Error, "Index {0} passed to ProductCollectionCollection.MarkBadImagePE not found", productEditsIndex);
		}


		public virtual void MarkBadImageIE(int imageEditsIndex)
		{
			if (mCollections == null)
			{
				mLog.LogEvent(EventSeverity.Error,"ProductCollectionCollection.MarkBadImageIE called before Init");
				return;
			}

			if (imageEditsIndex < 0)
			{
				mLog.LogEvent(EventSeverity.Error,"Bad index {0} passed to ProductCollectionCollection.MarkBadImageIE",imageEditsIndex);
				return;
			}

			ImageCollection images = (ImageCollection)mSession.GetBusinessObject("image-collection");
			if (images == null)
			{
				mLog.LogEvent(EventSeverity.Error,"Could not get image-collection from session");
				return;
			}

			if (imageEditsIndex >= images.Count)
			{
				mLog.LogEvent(EventSeverity.Error,"Bad index {0} passed to ProductCollectionCollection.MarkBadImageIE - images collection has {1} elements",
					imageEditsIndex,images.Count);
				return;
			}

			// mark this image bad nice and fast for future reference
			SetBadImageFlag(imageEditsIndex,true,images.Count);

			// Now set it so that it won't be included in a future order
			foreach (System.Collections.DictionaryEntry pcEntry in this) 
			{
				ProductCollection currProdColl = (ProductCollection) pcEntry.Value;
				for (int j = 0; j < currProdColl.Count; j++) 
				{
					ProductInstance currProduct = currProdColl[j];
					if (currProduct.ImageIndex == imageEditsIndex)
					{
						currProduct.ImageIsBad = true;
					}
				}
			}
		}

		public virtual bool ImageMarkedBad(int imageEditsIndex)
		{
			return GetBadImageFlag(imageEditsIndex);
		}


		public LoggingHelper ProdCollectionsLog
		{
			get
			{
				return mLog;
			}
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			if (mCollections == null)
				return null;

			return mCollections.GetEnumerator();
		}

		private void SetBadImageFlag(int index,bool isBad,int numImages)
		{
			// It would be much better if ProductInstance has a reference to the ImageEdits object it refers to,
			// instead of just an index to an object in an ArrayList.  Then if an ImageEdits is marked bad, it
			// could just be marked bad (with an IsBad property or something).  Then when a ProductInstance
			// is asked for an ImageEdits object, it could check it, too...

			int i = 0;
			if (index < 0)
				return;
			if (numImages <= index)
				numImages = index + 1;

			// Create the array if it doesn't exist
			if (mBadImageFlags == null)
			{
				mBadImageFlags = new bool[numImages];
				for ( ; i < numImages; i++)
					mBadImageFlags[i] = false;
			}
			else if (mBadImageFlags.Length < numImages)
			{
				// Create a bigger, better array
				bool[] newArray = new bool[numImages];
				for ( ; i < mBadImageFlags.Length; i++)
					newArray[i] = mBadImageFlags[i];
				for ( ; i < numImages; i++)
					newArray[i] = false;
				mBadImageFlags = newArray;
			}

			// Set the new value
			mBadImageFlags[index] = isBad;
		}
		private bool GetBadImageFlag(int index)
		{
			if (mBadImageFlags == null)
				return false;
			if (index < 0 || index >= mBadImageFlags.Length)
				return false;
			return mBadImageFlags[index];
		}		
	}
}
