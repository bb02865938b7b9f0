using System;
using System.Collections;
using System.Text;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.RetailPlatform.ShoppingCart
{
	// ChargeCollection implements IEnumerable rather than ICollection, because an ICollection
	// cannot be serialized (when you serialize an ICollection, it just serializes the type name -- no data).
	// This collection must be de-serializable, since it is a data member of Order.

	/// <summary>
	/// This is a wrapper class for a collection of Charges associated
	/// to an Order.  This collection does not provide the same 
	/// functionality for adding and removing objects as most collections
	/// (like arrays or ArrayLists), but rather to add charges to the
	/// collection, you call AddCharge(), which takes a new charge object
	/// as a parameter.
	/// </summary>
	[Serializable]
	public class ChargeCollection :
		IChargeCollection, IEnumerable, IConvertObject, ILoadFromBusinessObject, ISummarize
	{
		private class Enumerator : IEnumerator
		{
			private Charge[] mCharges;
			private int mCurrIndex = -1;

			public Enumerator (Charge[] charges)
			{
				mCharges = charges;
			}

			public void Reset ()
			{
				mCurrIndex = -1;
			}

			public object Current
			{
				get
				{
					if (mCurrIndex < 0) {
						throw new InvalidOperationException ("ChargeCollection." +
						                                     "Enumerator: You must call MoveNext bef" +
						                                     "ore retrieving the Current element o" +
						                                     "f an enumerator for the first time (o" +
						                                     "r the first time after a Reset)");
					}
					if (mCharges == null) {
						throw new InvalidOperationException ("ChargeCollection.Enumer" +
						                                     "ator: The enumerator has been advanced beyond th" +
						                                     "e end of the collection, because the collect" +
						                                     "ion is empty");
					}
	
					if (mCurrIndex >= mCharges.Length || mCharges [mCurrIndex] == null) {
						// An exception is thrown here rather than returning null, because
						// this is a very common error path when an element is removed
						// from the list while enumerating over it.
						throw new InvalidOperationException ("ChargeCollection.Enumer" +
						                                     "ator: The enumerator has been advanced beyond th" +
						                                     "e end of the collection -- this can happen " +
						                                     "if elements are removed from the collection " +
						                                     "during enumeration.");
					}
					return mCharges [mCurrIndex];
				}
			}

			public bool MoveNext ()
			{
				mCurrIndex++;
				if (mCharges == null) {
					return false;
				}
				if (mCurrIndex >= mCharges.Length || mCharges [mCurrIndex] == null) {
					return false;  
				}
				return true;
			}
		}

		/// <summary>
		/// Use the <see cref="Load()">Load</see> function to properly load a ChargeCollection
		/// from a business object tree.
		/// <para>
		/// Load() creates a ChargeCollection by consulting the configuration store.
		/// If the object (class of a full object) is present as a value attribute in the location
		/// "SHOPPINGCARTCONVERSION\LOADTYPES" and keyed to the name of the business object
		/// passed in (ie. "Charges"), then its value will be the full name-space qualified
		/// for the object class. <see cref="IConvertObject">The IConvertObject Interface</see>
		/// If no value attribute is defined, a plain ChargeCollection is created.
		///</para>		   
		///<para>
		/// After the object is created, the LoadFromBusinessObject() function is called
		/// for the individual object. <see cref="ILoadFromBusinessObject">The ILoadFromBusinessObject Interface</see>
		///</para> 
		///<para>
		/// If the value attribute names a type that cannot be found or created, then this Load() will throw an exception.
		/// If you want to work with a NON-Denormalized object, then you will call LoadFromBusinessObject directly or
		/// add the value attribute to the config store as explained above.
		/// </para>
		/// <para>
		/// This function returns an ChargeCollection as an object which you will probably
		/// want to cast to the (more functional) type defined in the value attribute of keyed
		/// config store entry.
		/// </para>
		/// <para>
		/// To hide some of the details of the throws, do not call Load directly, but by OrderConversion.Convert().
		/// If the order business object was denormalized (Order/Charges/Charge are loaded), you could access the 
		/// Charges member of the Order object as "o2.Charges").
		/// </para>
		/// </summary>
		/// <param name="orderObj">The root/parent (WLCI) that the ChargeCollection will be loaded into.</param>
		/// <param name="busObj">The associated ChargeCollection business object.</param>
		/// <param name="tracker">The tracker used for reporting loading progress.  May Be Null.</param>
		/// <param name="ld">The Load Tracker is an internal routine to chain objects (load structures) together.</param>
		/// <returns>ChargeCollection object will be returned as an <b>"object"</b> that you will typically cast
		/// to a <b>"IChargeCollection"</b> type to obtain base methods for your particular environment on the object,
		/// or further cast to a <b>"ChargeCollection"</b> type to access the simple load() and summary methods.
		/// </returns>
		public static object Load (object orderObj, object busObj, ITrackLoadProgress tracker, LoadedData ld)
		{
			string busObjName = ((IBusinessObj) busObj).Name;

			if (busObjName == null || busObjName.Length == 0) {
				throw new Exception ("Name function called against business object passed to ChargeCollection.Load returned null or empty string");
			}

			string loadClass = Config.Cfg.GetString ("ShoppingCartConversion\\LoadTypes",
			                                         busObjName, null);
			ILoadFromBusinessObject newObj = null;

			if (loadClass == null || loadClass.Length == 0)
			{
				// We don't know how to load the type of object that is represented by this type of BO, so just instantiate the object using the default.
				newObj = new ChargeCollection ();
			}
			else
			{
				Type loadType = Type.GetType(loadClass);

				if (loadType == null) {
					throw new Exception ("While in ChargeCollection.Load, System.Type.GetType(\"" + loadClass + "\") returned null (bus. obj. factory ID = \"" + busObjName + "\")");
				}

				object loadObj = Activator.CreateInstance(loadType);

				if (loadObj == null) {
					throw new Exception ("While in ChargeCollection.Load, System.Activator.CreateInstance failed for \"" + loadClass + "\" (bus. obj. factory ID = \"" + busObjName + "\")");
				}

				newObj = (ILoadFromBusinessObject) loadObj;
			}

			newObj.LoadFromBusinessObject (orderObj, busObj, null, tracker, ld);

			return newObj;
		}

		/// <summary>
		/// This property is used by client code to get the number of charge objects
		/// contained in the collection.
		/// </summary>
		public int Count
		{
			get
			{
				return mCount;
			}
		}

		/// <summary>
		/// This property is the indexer that provides client code with read-only
		/// access to the elements in the charge collection.  Note that you
		/// cannot use this property to modify the contents of the collection --
		/// you must remove charges or add them by calling RemoveCharge() or
		/// AddCharge(), respectively.
		/// </summary>
		public Charge this [int index]
		{
			get
			{
				if (index < 0 || index >= mCount) {
					throw new ArgumentOutOfRangeException ("index", "invalid index value " + index.ToString () + " passed to ChargeCollection with " + mCount.ToString () + " elements");
				}
				return mCharges [index];
			}
		}

		/// <summary>
		/// This method is used to find a charge that matches the specified charge
		/// identifier and destination.  If the charge is found, its index
		/// is returned.  If the charge is not found in the collection,
		/// this method returns -1.
		/// </summary>
		/// <param name="chargeTag">The identifier for the charge to be found.</param>
		/// <param name="chargeDestinationTag">The destination of the charge to be found.</param>
		/// <returns>the index of the charge if it is found, or -1 if it is not found</returns>
		public int FindCharge (string chargeTag, string chargeDestinationTag)
		{
			//
			// Although this method is public and could therefore potentially
			// be called by an App, chargeTag and chargeDestinationTag are
			// both generated by the shared layer of App-independent code.
			// Therefore, null values should always be considered errors.
			//

			if (chargeTag == null) {
				throw new ArgumentNullException ("chargeTag", "You cannot specify null for the chargeTag passed to ChargeCollection.FindCharge");
			}
			if (chargeDestinationTag == null) {
				throw new ArgumentNullException ("chargeDestinationTag", "You cannot specify null for the chargeDestinationTag passed to ChargeCollection.FindCharge");
			}

			for (int i = 0; i < mCount; i++) {
				Charge temp = mCharges [i];
				// case insensitive comparison of identifiers and destinations
				if (String.Compare (temp.ChargeTag, chargeTag, true) == 0 &&
				    String.Compare (temp.ChargeDestinationTag, chargeDestinationTag, true) == 0) {
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// This method is used to add a charge to the collection.  You
		/// may not have two charges in the collection with the same
		/// charge identifier and charge destination (you will not be able
		/// to differentiate between them), so if a charge already exists
		/// in the collection containing the same charge identifier and
		/// destination as the new charge, no action will be taken, and
		/// false will be returned.  If a charge is already in the collection,
		/// but with a different destination, the new charge will be
		/// successfully added.
		/// </summary>
		/// <param name="newCharge">The charge that is to be added to the collection.</param>
		/// <returns>True if the charge is successfully added, or false if a charge is found to already exist with the same charge identifier with the same destination</returns>
		public bool AddCharge (Charge newCharge)
		{
			if (newCharge == null) {
				throw new ArgumentNullException ("newCharge", "You cannot pass null to ChargeCollection.AddCharge");
			}

			int dupeIndex = FindCharge (newCharge.ChargeTag, newCharge.ChargeDestinationTag);

			if (dupeIndex != -1) {
				// You cannot have two charges in the collection with the
				// same tag and same destination, because you wouldn't be
				// able to differentiate between them.
				return false;
			}

			// We have to allocate stuff that wasn't there.  As part of this, we
			// allocate stuff that is only needed to deserialize this collection,
			// under the Assumption that if AddCharge() gets called one time, it
			// will also get called in the future.
			if (mCharges == null) {
				// Create the initial storage for the collection
				mCharges = new Charge [5];
				for (int ii = 0; ii < mCharges.Length; ii++) {
					mCharges [ii] = null;
				}
			}

			// Grow the array if necessary
			if (mCount == mCharges.Length) {
				Charge[] tempArray = new Charge[mCharges.Length + 5];
				for (int ll = 0; ll < mCount; ll++) {
					tempArray [ll] = mCharges [ll];
				}
				for (int mm = mCount; mm < tempArray.Length; mm++) {
					tempArray [mm] = null;
				}
				mCharges = tempArray;
			}

			mCharges [mCount++] = newCharge;
			return true;
		}

		/// <summary>
		/// Removes a Charge from the collection if it is present.
		/// </summary>
		/// <param name="chargeToRemove">The charge to remove from the collection.</param>
		/// <returns>True if the charge to remove was in the collection and was removed; false otherwise</returns>
		public bool RemoveCharge (Charge chargeToRemove)
		{
			if (chargeToRemove == null) {
				throw new ArgumentNullException ("chargeToRemove", "You cannot pass null to ChargeCollection.RemoveCharge");
			}

			int objIndex = FindCharge (chargeToRemove.ChargeTag, chargeToRemove.ChargeDestinationTag);

			if (objIndex < 0) {
				// Not in the collection
				return false;
			}

			// The array is repacked so that the elements are always
			// contiguous from index 0 -> Count-1

			for (int i = objIndex; i < mCount - 1; i++) {
				mCharges [i] = mCharges [i + 1];
			}
			mCharges [mCount - 1] = null;
			mCount--;
			return true;
		}

		/// <summary>
		/// Returns an array of Charges that contains a member for each charge
		/// in the collection.
		/// </summary>
		/// <returns>An array containing the charges in the collection.</returns>
		/// <seealso cref="GetArrayList"/>
		public Charge[] GetArray ()
		{
			// This method is useful for two purposes: for generic processing
			// on the elements of the collection, and also to support XML
			// serialization (one cannot serialize IEnumerator, so the instances
			// of which a ChargeCollection is composed must be available through
			// a serializable interface like GetArray()
			Charge[] arr = new Charge[mCount];
			for (int i = 0; i < mCount; i++) {
				arr [i] = mCharges [i];
			}
			return arr;
		}

		/// <summary>
		/// Returns an ArrayList that contains a member for each charge
		/// in the collection.
		/// </summary>
		/// <returns>An ArrayList containing the charges in the collection.</returns>
		/// <seealso cref="GetArray"/>
		public ArrayList GetArrayList ()
		{
			ArrayList arr = new ArrayList(mCount);
			for (int i = 0; i < mCount; i++) {
				arr.Add(mCharges[i]);
			}
			return arr;
		}

		public IEnumerator GetEnumerator ()
		{
			return new ChargeCollection.Enumerator (mCharges);
		}

		/* Member Variables */
		private Charge[] mCharges;
		private int mCount;

		[NonSerialized]
		private LoggingHelper mEventLog;

		[NonSerialized]
		private ConversionErrorType mLastErr;

		protected LoggingHelper Log
		{
			get
			{
				// Dynamically create a new log object if necessary
				if (mEventLog == null) {
					mEventLog = new LoggingHelper ("ChargeCollection");
				}
				return mEventLog;
			}
		}
	
		/* IConvertObject Stuff */
		// You call this function to kick off the conversion from an order or
		// component of an order contained by a ClassInternalRepresentation
		// object into the correct BO representation in the BO database.
		// This routine assumes that the repository already exists (presumably
		// it was created by calling RelatedObject.CreateObject(), which
		// returned relatedObject.
		public IBusinessObj AddObjectToOrder (IBusinessObj order, IBusinessObj relatedObject, ICheckConversionCancellation check, out ConversionErrorType err)
		{
			// Check for cancellation, first and foremost
			if (check.ConversionCancelled) {
				mLastErr = ConversionErrorType.ConversionCancelled;
				err = mLastErr;
				return null;
			}
	
			mLastErr = ConversionErrorType.UnspecifiedError;
			err = mLastErr;
	
			// Validate the "relatedObject" parameter
			if (relatedObject == null) {
				Log.LogErr ("ChargeCollection.AddObjectToOrder requires a non-null \"relatedObject\"");
				return null;
			}
	
			IRow relObjAsRow = relatedObject as IRow;
			if (relObjAsRow == null) {
				Log.LogErr ("ChargeCollection.AddObjectToOrder was passed a \"relat" +
				            "edObject\" that does not implement IRow");
				return null;
			}
	
			// Obtain the ChargeCollection from the \"relatedObject\" (based on
			// the operation that created the ChargeCollection business object,
			// you would expect this collection to exist as a child row)
			Object collAsObj = null;
			try {
				collAsObj = relObjAsRow.GetChild ("ChargeCollection", true);
			} catch (Exception e) {
				Log.LogErr ("Exception caught in ChargeCollection.Add" +
				            "ObjectToOrder when getting \"ChargeCollection\" " +
				            "from \"relatedObject\": {0}", e.ToString ());
				return null;
			}
	
			IRowCollection childCollToUse = collAsObj as IRowCollection;
			if (childCollToUse == null) {
				Log.LogErr ("Object returned for \"ChargeCollection\" b" +
				            "usiness object does not implement IRowCollection");
				return null;
			}
	
			Charge thisCh = null;
			int fsz;
			try {
				for (fsz = 0; fsz < mCount; fsz++) {
					thisCh = mCharges [fsz];
					// ignore the return value for now (we're going to return
					// the original Collection), and just do the conversion
					thisCh.AddObjectToOrder (order, childCollToUse, check, out err);
		
					if (err == ConversionErrorType.ConversionCancelled) {
						mLastErr = err;
						return null;
					} else if (err != ConversionErrorType.Success) {
						Log.LogErr ("The charge with identifier = \"{0}\" " +
						            "and destination = \"{1}\" failed to add itsel" +
						            "f to the business object database", thisCh
		                                                                     .ChargeTag, thisCh.ChargeDestinationTag);
						mLastErr = err;
						return null;
					}
				}
			} catch (Exception e) {
				mLastErr = ConversionErrorType.UnspecifiedError;
				err = mLastErr;
				if (thisCh == null) {
					Log.LogErr ("Exception caught in ChargeCollec" +
					            "tion.AddObjectToOrder, when adding a charge" +
					            " to the BO collection: {0}", e.ToString ());
				} else {
					Log.LogErr ("Exception caught in ChargeCollect" +
					            "ion.AddObjectToOrder, when adding the char" +
					            "ge with identifier = \"{0}\" and destinat" +
					            "ion = \"{1}\" to the BO collection: {2}", thisCh
		                                                                     .ChargeTag, thisCh.ChargeDestinationTag, e.ToString ());
				}
				return null;
			}
	
			mLastErr = ConversionErrorType.Success;
			err = mLastErr;
			return childCollToUse;  // It's got all the new charges.
		}

		public void RemoveObjectFromOrder ()
		{
			// This doesn't really make much sense
			throw new NotImplementedException ("ChargeCollection does not implemen" +
			                                   "t IConvertObject.RemoveObjectFromOrder");
		}

		// This method dumps cached references to business objects (here we look
		// through the collection of Charges and call DumpCachedBOReferences on
		// them (assuming "bForwardCallToUpstreamObjects" is set to true).  In
		// this class, we also reset the "LastError" member, so that calls to
		// UpdateFromBusinessObjectsRow on an upstream object won't improperly
		// report an error -- but work can still continue.
		public void DumpCachedBOReferences (bool bForwardCallToUpstreamObjects)
		{
			mLastErr = ConversionErrorType.NoError;
			if (bForwardCallToUpstreamObjects) {
				for (int i = 0; i < mCount; i++) {
					mCharges [i].DumpCachedBOReferences (true);
				}
			}
		}

		// Allow callers to determine if the conversion was successful; this
		// example does not dump cached BO references, so they are able to
		// call this to get the error after AddObjectToOrder()
		public ConversionErrorType LastConversionError
		{
			get
			{
				return mLastErr;
			}
		}

		/* ILoadFromBusinessObject Stuff */
		// call this method directly when you want to load the current object
		// *and* all child objects
		// busObj is the place to start loading from
		// note about ld -- this is the returned value (appended at times)
		public void LoadFromBusinessObject (object orderObj, object busObj, object parentObj, ITrackLoadProgress tracker, LoadedData ld)
		{
			IRowCollectionBase collAsBase = (IRowCollectionBase) busObj;
			IRow[] rows = null;
			if (collAsBase.IsGetAllRowsCollection) {
				rows = collAsBase.FindRows ();
			} else {
				// Gets only the rows that are allowed to be visible to this user
				rows = collAsBase.GetRows (false);
			}

			//
			// For this collection, a work order has been passed, so append all it's
			// charges...
			//
			for (int i = 0; i < rows.Length; i++) {
				object temp = Charge.Load (orderObj, rows [i], collAsBase, tracker, ld);
				if (temp != null) {
					AddCharge ((Charge) temp);
				}
			}
		}

		public virtual string GetSummary (int indentCount)
		{
			string indent = "";
			if (indentCount > 0) {
				indent = string.Format ("{0," + indentCount.ToString () + "}", "");
			}
			StringBuilder sb = new StringBuilder (); 
			sb.Append (indent);
			sb.Append ("ChargeCollection\n");
			sb.Append (indent);
			sb.Append ("{\n");
			DumpMembers (sb, indent + "    ");
			sb.Append (indent);
			sb.Append ("}\n");
			return sb.ToString ();
		}

		protected virtual void DumpMembers (StringBuilder sb, string indent)
		{
			if (mCount < 1) {
				return;
			}

			for (int i = 0; i < mCount; i++) {
				if (mCharges [i] == null) {
					sb.Append ("null");
				} else {
					sb.Append (((ISummarize) mCharges [i]).GetSummary (indent.Length));
				}
				// Do not append a newline on the last line
				if (i != mCount - 1) {
					sb.Append ("\n");
				}
			}
		}
	}
}
