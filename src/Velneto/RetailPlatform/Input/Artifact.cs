using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using ROX;

namespace Velneto.RetailPlatform.Input
{
	/// <summary>
	/// Summary description for Artifact.
	/// </summary>
	[Serializable]
	public abstract class Artifact : IArtifact, IConvertArtifact, IConvertObject, IPrepareForConversion, IConvertProductInput,
		IHaveMetadataOnImageItems, IConvertToROXObject, IConvertToROXProductInput, ILoadFromROXObject<ROX.Artifact>
	{
		// inputs to save for later
		protected ArrayList					mInputs;

		// OPERATION SUPPORT STUFF

		// last order passed in by caller -- used to see if operation can just return cached results or if
		//		the result is cached from passing in a null order to become a displayer artifact
		[NonSerialized]
		protected IBusinessObj				mLastOrder;

		// last bus. obj. returned from AddObjectToOrder (=null if the operation has not been called, or 
		//		if an error was returned from it)
		[NonSerialized]
		protected IBusinessObj				mBO;

		// error from last operation (if succeeded in returning valid conversion results, will be
		//		either SUCCESS or PARTIAL SUCCESS)
		[NonSerialized]
		protected ConversionErrorType	mLastErr;

		// array of errors from inputs of last operation (null if no error has been returned by
		//		an operation)
		[NonSerialized]
		protected ConversionErrorType[]	mLastInputErrs;

		// ID of element just created in the message, used for the role of role attribute for
		//		input at the level above this artifact
		[NonSerialized]
		private string					mROXLabel;



		// ***********************
		// * Virtual Interface *
		// ***********************

		// helps Artifact prepare its input, generate error messages for held objects and the like
		protected abstract Logging.LoggingHelper Log { get; }

		// how many inputs does this type of product take?  required to return at least 0 (the LoadInputs
		//	call below in Artifact.cs won't work properly with a maximum of 0)
		protected abstract int MaxInputsAllowed { get; }

		// used by Artifact.AddObjectToOrder to get factory ID for new artifact BO that it creates
		protected abstract string FactoryID { get; }

		// does the artifact-type-specific work of adding attributes to a newly created artifact
		//	business object during Artifact.AddObjectToOrder
		protected abstract void FillInArtifactAttributes(IRow artifact);

		// does the artifact-type-specific work of loading this artifact from a ROX.Artifact,
		//	before its inputs are loaded, and reports progress to the tracker, if applicable
		protected abstract void LoadFromROXArtifactType(ROX.Artifact artifact, ROX.SessionData sessionData, ITrackLoadProgress tracker);
		// does the artifact-type-specific work of filling in the ROX.Artifact created by Artifact,
		//	before its inputs are converted to ROX.ArtifactInput's, and
		//	manages the conversion cancellation check, if applicable
		protected abstract void ConvertToROXArtifactType(ROX.Order order, ROX.Artifact artifact, ROX.SessionData sessionData, ICheckConversionCancellation check,
			out ConversionErrorType err);

		// helps sub-classes debug how ROX labels are being dumped from their ROX artifacts
		protected abstract void DumpROXArtifactTypeLabels();

		/// <summary>
		/// Constructor
		/// </summary>
		public Artifact()
		{
			MetadataOnImageItems = new List<KeyValuePair<string, object>>();
		}
		
		/// <summary>
		/// Top-level Load function --> calls BO specific loader based on constant
		/// </summary>
		/// <param name="orderObj"></param>
		/// <param name="busObj"></param>
		/// <param name="tracker"></param>
		/// <param name="ld"></param>
		/// <returns></returns>
		public static object Load( object orderObj, object busObj, 
								   ITrackLoadProgress tracker, LoadedData ld )
		{
			string busObjFactoryId = ((IBusinessObj)busObj).Name;

			if( busObjFactoryId == null || busObjFactoryId.Length==0)
				throw new Exception("Name function called against business object passed to Artifact.Load returned null or empty string");

			// which artifact type should we use?
			string sLoaderClassName = Cfg.GetString( @"ShoppingCartConversion\LoadTypes", busObjFactoryId, null );
			if( sLoaderClassName == null || sLoaderClassName.Length == 0 )
				throw new Exception("During Artifact.Load, config value \"ShoppingCartConversion\\LoadType\\" + busObjFactoryId + "\" was null or empty");

			// create artifact object
			ILoadFromBusinessObject	loader = null;
			Type objType = Type.GetType( sLoaderClassName );
			if( objType == null )
				throw new Exception("While in Artifact.Load, System.Type.GetType(\"" + sLoaderClassName 
					+ "\") returned null (bus. obj. factory ID = \"" + busObjFactoryId + "\")");
			object newObj = Activator.CreateInstance(objType, true);
			if( newObj == null )
				throw new Exception("While in Artifact.Load, System.Activator.CreateInstance failed for \"" 
					+ sLoaderClassName + "\" (bus. obj. factory ID = \"" + busObjFactoryId + "\")");

			// do the load
			loader = (ILoadFromBusinessObject) newObj;
			loader.LoadFromBusinessObject( orderObj, busObj, null, tracker, ld );

			// send it back
			return loader;
		}

		/// <summary>
		/// Top-level LoadFromROXObject function -> calls subclass specific loader based
		/// on whether it is a static or a generated artifact
		/// </summary>
		/// <param name="artifact"></param>
		/// <param name="order"></param>
		/// <param name="sessionData"></param>
		/// <param name="tracker"></param>
		/// <returns></returns>
		public static Velneto.RetailPlatform.Input.Artifact LoadFromROX
		( ROX.Artifact artifact, ROX.Order order, ROX.SessionData sessionData, Velneto.RetailPlatform.ShoppingCart.Conversion.ITrackLoadProgress tracker )
		{
			Artifact ret;
			if( artifact.GeneratedMovie != null )
			{
				GeneratedMovie gm = new GeneratedMovie();
				gm.LoadFromROXObject( artifact, order, sessionData, tracker );
				ret = gm;
			}

			else
				throw new Exception("Unrecognized or null ROX.Artifact type while in Artifact.LoadFromROX");

			return ret;
		}

		#region IArtifact methods

		/// <summary>
		/// Maximum number of inputs that a specific artifact will accept,
		/// implements IArtifact interface
		/// </summary>
		public int MaxNumberOfInputs
		{
			get
			{
				return MaxInputsAllowed;
			}
		}

		/// <summary>
		/// Number of non-NULL inputs currently held in the artifact,
		/// implements IArtifact interface.
		/// </summary>
		public int
		CurrentNumberOfInputs {
			get {
				int cur = 0;
				if( mInputs != null )
				{
					for( int i=0; i < mInputs.Count; i++ )
					{
						if( mInputs[i] != null )
							cur++;
					}
				}
				return cur;
			}
		}
		
		/// <summary>
		/// Accesses indexed inputs of artifact,
		/// implements IArtifact interface
		/// </summary>
		public IConvertArtifactInput this[ int index ]
		{
			get {

				if( index < 0 )
					throw new ArgumentOutOfRangeException( "index", index, "Negative index passed to IArtifact indexer" );

				if( index >= MaxInputsAllowed )
					throw new ArgumentOutOfRangeException( "index", index,"Index " + index.ToString() + " passed to IArtifact indexer whose MaxNumberOfInputs is " + MaxInputsAllowed.ToString() );

				if( mInputs == null )
					return null;

				if( index >= mInputs.Count )
					return null;
				object oRet = mInputs[ index ];
				if( oRet == null )
					return null;
				return (IConvertArtifactInput) oRet;
			}

			set {

				if( index < 0 )
					throw new ArgumentOutOfRangeException( "index", index, "Negative index passed to IArtifact indexer" );
				if( index >= MaxInputsAllowed )
					throw new ArgumentOutOfRangeException( "index", index, "Index " + index.ToString() + " passed to IArtifact indexer whose MaxNumberOfInputs is " + MaxInputsAllowed.ToString() );
				if( index > 10000 )
					Log.LogWarn("Suspiciously large index {0} passed to IArtifact indexer set-method", index );

				if( mInputs == null )
				{
					// don't need to create an arraylist, getting a set to null against an empty artifact
					//	(set is no-op)
					if( value == null )
						return;
					mInputs = new ArrayList(index+1);
				}

				// setting null past the end of the list is a no-op
				if( mInputs.Count <= index && value == null )
					return;

				// add more nulls to array list, if necessary
				while( mInputs.Count <= index )
				{
					mInputs.Add( null );
				}

				// set the indexed field
				mInputs[index] = value;
			}
		}

		/// <summary>
		/// Add input object to first available slot,
		/// implements IArtifact interface.
		/// </summary>
		/// <param name="input"></param>
		/// <returns>True if possible, False if max number of inputs have already been added</returns>
		public bool AddInput( IConvertArtifactInput input )
		{
			if( input == null )
				throw new ArgumentNullException( "input", "Null input passed to IArtifact.AddInput" );

			if( mInputs == null )
			{
				if( MaxInputsAllowed < 1 )
					return false;
				mInputs = new ArrayList();
				mInputs.Add( input );
				return true;
			}

			for( int i=0; i < mInputs.Count; i++ )
			{
				if( mInputs[i] == null )
				{
					mInputs[i] = input;
					return true;
				}
			}

			if( mInputs.Count < MaxInputsAllowed )
			{
				mInputs.Add( input );
				return true;
			}

			return false;
		}

		/// <summary>
		/// Inserts an input object at an indexed position (null values
		/// in the array are permitted but will not be counted as inputs
		/// unless they are filled with a call to the index-access method,
		/// implements IArtifact interface.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="input"></param>
		public void Insert(int index, IConvertArtifactInput input)
		{
			if( index < 0 )
				throw new ArgumentOutOfRangeException( "index", index, "Negative index passed to IArtifact.Insert" );
			if( index >= MaxInputsAllowed )
				throw new ArgumentOutOfRangeException( "index", index, "Index " + index.ToString() + " passed to IArtifact.Insert where MaxNumberOfInputs is " + MaxInputsAllowed.ToString() );

			// just use the indexer if there are no default objects or if there are barely any object in list
			if( mInputs == null || mInputs.Count <= index )
			{
				this[index] = input;
				return;
			}

			mInputs.Insert( index, input );
			if( mInputs.Count > MaxInputsAllowed )
				mInputs.RemoveAt( mInputs.Count - 1 );
		}

		/// <summary>
		/// Removes an input,
		/// implements IArtifact interface.
		/// </summary>
		/// <param name="input"></param>
		/// <returns>False if the input object could NOT be found within the artifact, True otherwise</returns>
		public bool RemoveInput(IConvertArtifactInput input)
		{
			int	found = IndexOf( input );
			if( found < 0 )
				return false;

			if( mInputs == null )
				return true;

			if( mInputs.Count > found )
			{
				mInputs.RemoveAt( found );
				return true;;
			}
			return true;
		}

		/// <summary>
		/// Removes an input with indexed access,
		/// implements IArtifact interface.
		/// </summary>
		/// <param name="index"></param>
		/// <returns>The removed input object, or NULL if there is none at that index</returns>
		public IConvertArtifactInput RemoveAt(int index)
		{
			if( index < 0 )
				throw new ArgumentOutOfRangeException( "index", index, "Negative index passed to IArtifact.RemoveAt" );
			if( index >= MaxInputsAllowed )
				throw new ArgumentOutOfRangeException( "index", index, "Index " + index.ToString() + " passed to IArtifact.RemoveAt where MaxNumberOfInputs is " + MaxInputsAllowed.ToString() );

			if( mInputs == null )
				return null;
			if( mInputs.Count <= index )
				return null;

			object oRet = mInputs[ index ];
			mInputs.RemoveAt( index );

			if( oRet == null )
				return null;
			return (IConvertArtifactInput) oRet;
		}

		/// <summary>
		/// Looks for an artifact input in the artifact,
		/// implements IArtifact interface.
		/// </summary>
		/// <param name="targetInput"></param>
		/// <returns>-1 if the input is NOT found in the artifact, zero or a positive index otherwise</returns>
		public int IndexOf(IConvertArtifactInput targetInput)
		{
			if( MaxInputsAllowed == 0 )
				return -1;

			if( targetInput == null )
			{
				// null is equivalent to an uninitialized entry in the list
				if( mInputs == null )
					return 0;
				for( int i=0; i < mInputs.Count; i++ )
				{
					if( mInputs[i] == null )
						return i;
				}
				if( mInputs.Count < MaxInputsAllowed )
					return mInputs.Count;
				else
					return -1;
			}
				
			// can only find in artifact if we have at least one input
			if( mInputs == null )
				return -1;

			for( int i=0; i < mInputs.Count; i++ )
			{
				if( mInputs[i] == null )
					continue;
				if( object.ReferenceEquals( targetInput, mInputs[i] ) )
					return i;
			}
			return -1;
		}
		#endregion IArtifact methods

		#region IConvertObject methods

		// PrepareForConversion passes preparation through to the inputs of the artifact, which have
		//	the ability to pre-increment their use counters before the business objects are actually created

		/// <summary>
		/// Check if the conversion operation has been cancelled, check if the input order has been cached,
		/// and then pass the call to inputs
		/// </summary>
		/// <param name="order"></param>
		/// <param name="check"></param>
		/// <param name="err"></param>
		/// <returns></returns>
		public IBusinessObj PrepareForConversion
		( IBusinessObj order, ICheckConversionCancellation check, out ConversionErrorType err )
		{
			// if the call has been cancelled, return the cancelled error
			if( check != null && check.ConversionCancelled )
			{
				if( mLastErr == ConversionErrorType.Undefined )
					mLastErr = ConversionErrorType.Cancelled;
				err = ConversionErrorType.Cancelled;
				return null;
			}

			// if we have already done the preparation for this order, we have no work to do here
			if( mLastOrder != null && object.ReferenceEquals( mLastOrder, order ) )
			{
				err = mLastErr;
				return null;
			}

			mLastOrder = order;
			mLastErr = ConversionErrorType.CantConvert;
			err = mLastErr;

			// prepare inputs
			int errCount = 0;
			mLastInputErrs = mInputs == null ? 
				new ConversionErrorType[0] : new ConversionErrorType[mInputs.Count];
			if( mInputs != null )
			{
				for( int i=0; i < mLastInputErrs.Length; i++ )
					mLastInputErrs[i] = ConversionErrorType.Undefined;

				for( int i=0; i < mInputs.Count; i++ )
				{
					IPrepareForConversion prep = mInputs[i] as IPrepareForConversion;
					if( prep != null )
					{
						try
						{
							prep.PrepareForConversion( order, check, out mLastInputErrs[i] );
							if( mLastInputErrs[i] == ConversionErrorType.Cancelled )
							{
								// since we couldn't complete copying the references, flush whatever we have done, if anything,
								//	so that a call with a new order will force everything to reset
								mLastOrder = null;
								mLastErr = ConversionErrorType.Cancelled;
								err = mLastErr;
								return null;
							}

							// if the call to PrepareForConversion failed with an error other than cancelled, log it and keep track
							if( mLastInputErrs[i] != ConversionErrorType.Success )
							{
								Log.LogErr( "Error from Artifact.PrepareForConversion when calling AddArtifactInputToOrder against" +
									" input {0} for artifact with factory ID = \"{1}\" in order with id = {2}",
									i, FactoryID, order.Id );
								errCount++;
							}
						}
						// unhandled exceptions in the adding of the object mark it as unrecoverable
						catch( Exception ex )
						{
							mLastInputErrs[i] = ConversionErrorType.CantConvert;
							Log.LogErr( "Exception caught in Artifact.PrepareForConversion when calling AddArtifactInputToOrder against" +
								" input {0} for artifact with factory ID = \"{1}\" in order with id = {2}: {3}",
								i, FactoryID, order.Id, ex.ToString() );
							errCount++;
						}
					}
					else
					{
						mLastInputErrs[i] = ConversionErrorType.Success;
					}
				}
			}

			// figure out return code for output artifact
			if( errCount > 0 )
				err = ConversionErrorType.PartialSuccess;
			else
				err = ConversionErrorType.Success;
			mLastErr = err;

			// return null as per interface spec
			return null;
		}
		#endregion IConvertObject methods

		#region IConvertObject methods
		
		/// <summary>
		/// Last error from a call to IConvertObject.AddObjectToOrder, only defined until anything else
		/// changes the state of variables internal to an implementation of IConvertObject (such
		/// as a bus.-object-to.-ROX-Message call ROXLabel, or another call to AddObjectFromOrder)
		/// </summary>
		public virtual ConversionErrorType LastConversionError
		{
			get
			{
				return mLastErr;
			}
		}

		/// <summary>
		/// Adds a new artifact business object to the order,
		/// then passes call to all non-null inputs to save them
		/// </summary>
		/// <param name="order">order in which the input will be added</param>
		/// <param name="relatedObject">unused (an artifact generates its own input)</param>
		/// <param name="check">Checker for if conversion has been cancelled</param>
		/// <param name="err">Error code describing the results of the conversion</param>
		/// <returns>the new artifact business object, or null on failure</returns>
		public virtual IBusinessObj AddObjectToOrder(IBusinessObj order, IBusinessObj relatedObject, ICheckConversionCancellation check, out ConversionErrorType err)
		{
			// if the call has been cancelled, return the cancelled error
			if( check != null && check.ConversionCancelled )
			{
				if( mLastErr == ConversionErrorType.Undefined )
					mLastErr = ConversionErrorType.Cancelled;
				err = ConversionErrorType.Cancelled;
				return null;
			}

			// if we have already done the preparation for this order, we have no work to do here
			if( mLastOrder != null && object.ReferenceEquals( mLastOrder, order ) && mBO != null )
			{
				err = mLastErr;
				return mBO;
			}

			// initialize error state for the conversion, just in case the sub-class doesn't set it in the
			//		response (cached result gets returned if told to convert again with same order)
			mLastOrder = order;
			mBO = null;
			mLastErr = ConversionErrorType.CantConvert;
			err = mLastErr;
						
			// get artifact collection from order
			IRowCollection	col = null;
			try				{ col = (IRowCollection) ((IRow) order).GetChild( "ArtifactCollection" ); }

			// prevent crashes on unpredictable COM behavior when trying to get the row collection
			catch( Exception ex )
			{
				Log.LogErr( "Exception caught in Artifact.AddObjectToOrder when getting ArtifactCollection from Order with id = {0}: {1}",
					order.Id, ex.ToString() );
				return null;
			}

			// add an empty artifact to the order
			IRow	newArtifact = null;
			try				{ newArtifact = col.AddRow( FactoryID ); }
			
			// prevent crashes on unpredictable COM behavior when trying to create an artifact 
			catch( Exception ex )
			{
				Log.LogErr( "Exception caught in Artifact.AddObjectToOrder when creating new Artifact with factory ID = \"{0}\" (order id = {1}): {2}",
					(FactoryID==null?"<null-string>":FactoryID), order.Id, ex.ToString() );
				return null;
			}

			// save common artifact attributes in the new artifact
			try			{ FillInArtifactAttributes( newArtifact ); }
			
			// on exception, log an error and return NULL, and an error code
			catch( Exception ex )
			{
				Log.LogErr( "Exception caught in Artifact.AddObjectToOrder filling in attributes for artifact of type \"{0}\" (order id = {1}): {2}",
					(FactoryID==null?"<null-string>":FactoryID), order.Id, ex.ToString() );

				try			{ col.DeleteRow( newArtifact ); }
				catch( Exception iex )
				{
					Log.LogErr("Exception caught in Artifact.AddObjectToOrder when deleting artifact business object after an error: {0}", iex.ToString() );
				}

				return null;
			}

			// tracking the error state
			int errCount = 0;
			int goodCount = 0;

			// add artifact inputs to order (assuming that the sub-class convert-type routine has called
			//	down through this routine by now just as if it were an interface object, so that
			//	regardless of how they choose to write their prepend inputs, this call does happen
			//	from within it):
			if( mInputs != null )
			{
				mLastInputErrs = new ConversionErrorType[ mInputs.Count ];
				for( int i=0; i < mLastInputErrs.Length; i++ )
					mLastInputErrs[i] = ConversionErrorType.Undefined;

				for( int i=0; i < mInputs.Count; i++ )
				{
					IConvertArtifactInput	input = mInputs[i] as IConvertArtifactInput;

					// null entries are just treated as never having had input called
					if( input == null )
					{
						mLastInputErrs[i] = ConversionErrorType.Success;
						continue;
					}

					// call the addobject function -->handlers should be written with this call,
					//	so that it happens automatically if the artifact-type-specific section	
					//	converts one input and calls down through to the base class
					try				{ input.AddArtifactInputToOrder( order, newArtifact, check, out mLastInputErrs[i] ); }

					// on exception, log an error and flag the whole thing partial
					catch( Exception ex )
					{
						Log.LogErr( "Exception caught in Artifact.AddObjectToOrder when calling AddArtifactInputToOrder against" +
							" input {0} for artifact with factory ID = \"{1}\" in order with id = {2}: {3}",
							i, FactoryID, order.Id, ex.ToString() );
						mLastInputErrs[i] = ConversionErrorType.CantConvert;
					}

					// if conversion got cancelled, it is too unpredictable at this point to keep using
					//	the same artifact business object, so we delete it
					if( mLastInputErrs[i] == ConversionErrorType.Cancelled )
					{
						// if we succeed at deleting the artifact bus. obj., use a general error to
						//	tell the caller not to bother continuing to convert the order
						try				{ col.DeleteRow( newArtifact ); }
						catch( Exception ex )
						{
							Log.LogErr("Exception caught in Artifact.AddObjectToOrder when deleting artifact business object after conversion was canceled: {0}",
								ex.ToString() );
						}

						mLastErr = ConversionErrorType.Cancelled;
						err = mLastErr;
						return null;
					}

					// any error not a success is logged as at least a partial success
					else if( mLastInputErrs[i] != ConversionErrorType.Success )
					{
						Log.LogErr( "Error adding input {0} to artifact with factory id \"{1}\" for order with id = {2} (conversion error = {3})",
							i, FactoryID, order.Id, mLastInputErrs[i] );
						errCount++;
					}
					else
						goodCount++;
				}
			}
			
			// if the artifact accumulated any errors from anything that it called, flag it partial
			if( errCount > 0 )
			{
				// if the artifact had at least one successfully added input, the artifact is potentially still
				//	usable, so return it
				if( goodCount > 0 )
					mBO = newArtifact;

				// otherwise, delete the artifact so that the code at a higher level in the call stack being called
				//	now is main responsible for checking errors and decoding this "dummy-out" --> must delete the
				//	rows before confirming success, or the part of product will be left in the box
				else
				{
					try				{ col.DeleteRow( newArtifact ); }
					catch( Exception ex )
					{
						Log.LogErr("Exception caught in Artifact.AddObjectToOrder when deleting artifact business object after all inputs failed to be added: {0}",
							ex.ToString() );
					}
				}
				err = ConversionErrorType.PartialSuccess;
			}

			// or return it --> return explicit failures and exceptions as errors, but anything else counts
			else
			{
				err = ConversionErrorType.Success;
				mBO = newArtifact;
			}

			// set last error code and return
			mLastErr = err;
			return mBO;
		}

		/// <summary>
		/// dumps all internal cached references to ROX labels or Business Objects
		/// </summary>
		/// <param name="bForwardCallToUpstreamObjects">if true, calls down to the upstream group</param>
		public virtual void DumpCachedBOReferences( bool bForwardCallToUpstreamObjects )
		{
			mLastOrder = null;
			mBO = null;
			mLastErr = ConversionErrorType.Undefined;
			mLastInputErrs = null;
			if( bForwardCallToUpstreamObjects && mInputs != null )
			{
				for( int i=0; i < mInputs.Count; i++ )
				{
					IConvertArtifactInput input = mInputs[i] as IConvertArtifactInput;
					if( input != null )
						input.DumpCachedInputBOReferences( true );
				}
			}
		}

		/// <summary>
		/// Allows TIFFUtilities to get data about which artifact input had a problem, when calling
		/// IArtifact.AddObjectToOrder for an artifact with unusual inputs
		/// </summary>
		/// <param name="index">zero-based index of input, must be smaller than IArtifact.MaxNumberOfInputs</param>
		/// <returns>The conversion result from the last call to AddObjectToOrder, or Undefined
		/// if that call hasn't been made or any attributes that it adds to the BO are NOT
		/// recalculated on demand</returns>
		public ConversionErrorType GetLastConversionErrorForArtifactInput( int index )
		{
			if( index < 0 )
				throw new ArgumentOutOfRangeException( "index", "Negative value " + index.ToString() + 
					" passed to Artifact.GetLastConversionErrorForArtifactInput" );
			if( index >= MaxNumberOfInputs )
				throw new ArgumentOutOfRangeException( "index", "Index " + index.ToString() + 
					" passed to Artifact.GetLastConversionErrorForArtifactInput, when max number" +
					" of inputs for product is " + MaxNumberOfInputs.ToString() );

			// avoid unchecked range exceptions, results of valid call can still be flagged as undefined by function name
			if( mLastInputErrs == null || index >= mLastInputErrs.Length )
			{
				// no need to flag undefined if not initialized and not successful, the last error flag for this object is success
				if( mLastErr == ConversionErrorType.Undefined )
					return ConversionErrorType.Undefined;

				// at this point, its undefined how many inputs there were if there are
				//	inputs at all, but they all succeeded or were skipped due to having null values, they would
				//	registered a success flag, so this should execute extremely rarely
				else
					return ConversionErrorType.Success;
			}

			// normal case
			return mLastInputErrs[ index ];
		}

		/// <summary>
		/// Notification that the business objects need to be recalculated, there has been
		/// some configuration change in the middle of payment
		/// </summary>
		/// <param name="bForwardCallToUpstreamObjects">if true, calls down to the upstream group</param>
		/// <summary>
		/// Adds the artifact to the order (see AddObjectToOrder) and makes it an input of <paramref name="product"/>.
		/// </summary>
		public virtual IBusinessObj AddProductInputToOrder(IBusinessObj order, IBusinessObj product, ICheckConversionCancellation check, out ConversionErrorType err)
		{
			if (check.ConversionCancelled)
			{
				err = ConversionErrorType.Cancelled;
				return null;
			}

			IBusinessObj artifactBO = AddObjectToOrder(order, null, check, out err);
			if (artifactBO == null)
			{
				return null;
			}

			err = ConversionErrorType.Preprocessing;
			IBusinessObj productInputBO = null;
			try
			{
				BusinessObjects.Inserters.IInsertProductInput inserter = new BusinessObjects.Inserters.ProductInserter();
				productInputBO = (IBusinessObj)inserter.AddInputNodeToProduct(order, product, artifactBO, null, MetadataOnImageItems);
			}
			catch (Exception e)
			{
				Log.LogErr("Exception caught when calling ProductInserter.AddInputNodeToProduct in Artifact.AddProductInputToOrder: {0}", e.ToString());
				return null;
			}
			if (productInputBO == null)
			{
				Log.LogErr("ProductInserter.AddInputNodeToProduct returned null, when called in Artifact.AddProductInputToOrder");
				return null;
			}

			err = ConversionErrorType.None;
			return productInputBO;
		}

		public virtual void RemoveObjectFromOrder()
		{
			throw new NotImplementedException("Velneto.RetailPlatform.Input.Artifact does not implement IConvertObject.RemoveObjectFromOrder()");
		}

		public virtual void DumpCachedInputBOReferences( bool bForwardCallToUpstreamObjects )
		{
			DumpCachedBOReferences( bForwardCallToUpstreamObjects );
		}

		#endregion IConvertObject methods

		#region IConvertToROXObject methods
		
		/// <summary>
		/// Implements conversion from an Artifact business object to a ROX.Artifact object.
		/// </summary>
		/// <param name="order">The order that the IConvertObject being called against is part of</param>
		/// <param name="relatedObj">cast to ROX.Artifact and added to to optimize order size</param>
		/// <param name="sessionData">if non-NULL, receives a list of new ROX objects for attributes and input references created</param>
		/// <param name="check">Checker for if conversion has been cancelled</param>
		/// <param name="err">Error code describing the results of the conversion</param>
		/// <returns>NULL on failure, on success a new ROX.Artifact with no data ID and OctOptionPrint is added to sessionData, if sessionData!=null</returns>
		public object ConvertToROXObject( ROX.Order order, object relatedObj, ROX.SessionData sessionData, 
			ICheckConversionCancellation check, out ConversionErrorType err )
		{
			ROX.Artifact artifact = null;
			err = ConversionErrorType.Success;
			try
			{
				if( check.ConversionCancelled )
				{
					err = ConversionErrorType.Cancelled;
					return null;
				}

				// for sub-classes keeping collections of generated artifacts, and the remapping of
				//	generated movies allowing collaged composition labels, these sub-classes
				//	may need a ROX reference to this artifact before they convert their
				//	artifacts, because once composition labels exist/are remapped, they may
				//	need a back reference to exactly the ROX object that they created
				artifact = new ROX.Artifact();
				if( mROXLabel != null )
				{
					// return the ROX reference to the cached ROX.artifact (relatedObj was a member
					//	of a cached reference, but GeneratedMovie needs this Reference to perform remapping
					//	of composition labels)
					artifact.Reference = mROXLabel;
					return artifact;
				}

				// convert the inheriting artifact and its inputs
				ConvertToROXArtifactType( order, artifact, sessionData, check, out err );
				if( err == ConversionErrorType.Cancelled )
				{
					Log.LogWarn("Artifact.ConvertToROXObject is returning a partially defined ROX.Artifact, because the operation was cancelled" );
					return artifact;
				}

				// better be good to go now
				if( err != ConversionErrorType.Success )
				{
					Log.LogErr("Artifact.ConvertToROXObject failed, because the conversion of its GeneratedMovie failed" );
					err = ConversionErrorType.CantConvert;
					return artifact;
				}
				
				// if inputs were saved, allocate input array and convert each input
				if( mInputs != null && mInputs.Count > 0 )
				{
					ROX.ArtifactInput[]	rmArts = new ROX.ArtifactInput[ mInputs.Count  ];
					int					newItemCount = 0;
					
					// convert each input
					for( int i=0; i < mInputs.Count; i++ )
					{
						// cast null entry to retail object if necesary
						if( mInputs[i] != null )
						{
							IConvertToROXObject	convertableInput = mInputs[i] as IConvertToROXObject;
							if( convertableInput == null )
							{
								Log.LogWarn("Artifact.ConvertToROXObject is skipping one of the artifact's inputs, because the input object does not implement IConvertToROXObject");
								continue;
							}

							// convert the input object
							object rmArtObj = convertableInput.ConvertToROXObject( order, artifact, sessionData, check, out err );
							// check for cancelled or error case
							if( err == ConversionErrorType.Cancelled )
							{
								Log.LogWarn("Artifact.ConvertToROXObject is returning a partially defined ROX.Artifact, because the operation was canceled");
								return artifact;
							}
							if( err != ConversionErrorType.Success )
							{
								Log.LogWarn("Artifact.ConvertToROXObject is skipping one of the artifact's inputs, because the input returned an error in response to IConvertToROXObject.ConvertToROXObject");
								continue;
							}

							// add to array if valid type
							if( rmArtObj == null )
							{
								Log.LogWarn("Artifact.ConvertToROXObject is skipping one of the artifact's inputs, because the input returned null in response to IConvertToROXObject.ConvertToROXObject");
								continue;
							}
							else if( rmArtObj is ROX.SubsampledImage )
							{
								rmArts[ newItemCount ] = new ROX.ArtifactInput();
								rmArts[ newItemCount ].SubsampledImage = (ROX.SubsampledImage) rmArtObj;
								newItemCount++;
							}
							else if( rmArtObj is ROX.LicensedContent )
							{
								rmArts[ newItemCount ] = new ROX.ArtifactInput();
								rmArts[ newItemCount ].LicensedContent = (ROX.LicensedContent) rmArtObj;
								newItemCount++;
							}
							else
							{
								Log.LogErr("Artifact.ConvertToROXObject is skipping one of the artifact's inputs, because the type of object returned in response to IConvertToROXObject.ConvertToROXObject was not recognized as an Artifact input type");
							}
						}
					}

					// trim array down if extra allocated NULL entries
					if( newItemCount != rmArts.Length )
						Array.Resize( ref rmArts, newItemCount );

					// transfer inputs to ROX.Artifact object
					artifact.Input = rmArts;
				}

				// Save the artifact in the related rox object
				artifact.Label = sessionData.Artifacts.GenerateLabel();
				mROXLabel = artifact.Label;
				sessionData.Artifacts.Add( artifact );
				sessionData.Session.Add( artifact );
				
				// the bus. obj. version of this function doesn't detect if it was called before, but
				//	this artifact has a way to do so (very good for implementing GeneratedMovie's
				//	recreation of collage composition labels from their backpointers, as well as catching
				//	how many references are really coming in from a sibling output)
				return ConvertToROXObject( order, relatedObj, sessionData, check, out err );
			}

			catch( Exception ex )
			{
				Log.LogErr("Exception caught in Artifact.ConvertToROXObject: {0}", ex.ToString() );
				err = ConversionErrorType.CantConvert;
			}
			return artifact;
		}

		/// <summary>
		/// implements recursive dump of last conversion labels
		/// </summary>
		public void DumpROXLabels()
		{
			// clear this object out
			mROXLabel = null;

			// clear entries below this object
			if( mInputs != null && mInputs.Count > 0 )
			{
				// convert each input
				for( int i=0; i < mInputs.Count; i++ )
				{
					// cast null entry to retail object if necesary
					if( mInputs[i] is IConvertToROXObject )
						((IConvertToROXObject) mInputs[i]).DumpROXLabels();
					else
						Log.LogWarn("Artifact.DumpROXLabels is skipping one of the artifact's inputs, because the input object does not implement IConvertToROXObject");
				}
			}
		}
		#endregion IConvertToROXObject methods

		#region IConvertToROXProductInput methods
		
		///<summary>
		///Returns the artifact wrapped in a ProductInput.
		///</summary>
		///<param name="order">The order that the IConvertObject being called against is part of</param>
		/// <param name="product">Product whose ROX message is being converted</param>
		/// <param name="sessionData">if non-NULL, receives a list of new ROX objects for attributes and input references created</param>
		/// <param name="check">Checker for if conversion has been cancelled</param>
		/// <param name="err">Error code describing the results of the conversion</param>
		/// <returns>NULL on failure, on success a new ROX.ProductInput holding the converted artifact</returns>
		///<remarks>If the conversion was cancelled (err = ConvEventArgs.ConversionStatus.StatusCodes.CANCEL),this method will return NULL
		///</remarks>
		public ROX.ProductInput ConvertToROXProductInput( ROX.Order order, ROX.Product product, ROX.SessionData sessionData, 
			ICheckConversionCancellation check, out ConversionErrorType err )
		{
			err = ConversionErrorType.Success;
			try
			{
				ROX.Artifact rmArt = null;
				rmArt 
					= (ROX.Artifact) ConvertToROXObject( order, null, sessionData, check, out err );

				// fall through to null, if art not yet created and conversion cancelled
				if( err == ConversionErrorType.Cancelled )
					return null;

				// fall through to null, if conversion was not a success
				if( err != ConversionErrorType.Success )
					return null;

				// no exception caught check --> just return incomplete ROX.artifact on CantConvert
				ROX.ProductInput rmInput = new ROX.ProductInput();
				rmInput.Artifact = rmArt;

				// return the result
				return rmInput;
			}
			catch( Exception ex )
			{
				Log.LogErr("Unexpected exception while in Artifact.ConvertToROXProductInput: {0}", ex.ToString() );
				err = ConversionErrorType.CantConvert;
			}
			return null;
		}

		/// <summary>
		/// Implements conversion from a ROX Artifact object to a new artifact object for this type of artifact,
		/// added as a cached answer to check for remaining inputs, then recursively call all of the number
		/// of inputs
		/// </summary>
		/// <param name="artifact">ROX object with source data</param>
		/// <param name="order">containing order to which this type of artifact should be added</param>
		/// <param name="sessionData">cached reference data from the load process</param>
		/// <param name="tracker">check to see if loading should be cancelled</param>
		public void LoadFromROXObject( ROX.Artifact artifact, ROX.Order order, 
			ROX.SessionData sessionData, ITrackLoadProgress tracker )
		{
			mLastOrder = null;
			mBO = null;
			mLastErr = ConversionErrorType.Undefined;
			mROXLabel = null;

			// do the artifact-type specific part first
			LoadFromROXArtifactType( artifact, sessionData, tracker );
			
			// load the inputs, if any
			if( artifact.Input != null )
			{
				// even though we aren't doing anything with the backpointers to
				//	subsampled images, they still need to be resolved so that they get their cross
				//	references created and the products/ROX crazy stuff doesn't break
				foreach( ROX.ArtifactInput input in artifact.Input )
				{
					if( input != null )
					{
						ROX.ArtifactInput resIn = input.Resolve( sessionData );
						if( resIn != null )
						{
							// check for backpointer
							if( resIn.LicensedContent != null )
							{
								ROX.LicensedContent resLC = resIn.LicensedContent.Resolve( sessionData );
								if( resLC.RetailObject != null )
									AddInput( (IConvertArtifactInput) resLC.RetailObject );
								else
								{
									LicensedContent linp = LicensedContent.LoadFromROX( resLC, order, sessionData, tracker );
									AddInput( linp );
								}
							}
							// check for source image
							else if( resIn.SubsampledImage != null )
							{
								ROX.SubsampledImage resSS = resIn.SubsampledImage.Resolve( sessionData );
								if( resSS.RetailObject != null )
									AddInput( (IConvertArtifactInput) resSS.RetailObject );
								else
								{
									// trying to get rid of references to library movies, going down imaging constructors
									Type ssType = Type.GetType("Velneto.RetailPlatform.Imaging.ImageObjects.SubsampledImage, Velneto, Version=1.0.0.0,Culture=neutral,PublicKeyToken=null");
									object oimg = Activator.CreateInstance(ssType);
									ILoadFromROXObject<ROX.SubsampledImage>	img = (ILoadFromROXObject<ROX.SubsampledImage>) oimg;
									
									img.LoadFromROXObject( resSS, order, sessionData, tracker );
									AddInput( (IConvertArtifactInput) img );
								}
							}
							else
							{
								Log.LogWarn("While in Artifact.LoadFromROXObject ROX.ArtifactInput was neither a LicensedContent nor SubsampledImage.");
							}
						}
					}
				}
			}

			artifact.RetailObject = this;
		}

		#endregion IConvertToROXProductInput methods
		
		/// <summary>
		/// MetadataOnImageItems -- an extra property attached to many IConvertObjects that is used to send
		/// additional information about a print or book along with an order object, but without unduly
		/// increasing the complexity of IConvertObjects, IArtifacts, or IInputs, aggregating info about inputs
		/// in artifacts, and subsampled images below artifacts.  Some input objects use this property to supply
		/// information that they have to have to know about decisions outside of their sphere of knowledge, as
		/// well as to receive or attach information for print queue which cannot reasonably (without
		/// degradation of performance) be calculated on demand.
		/// </summary>
		public List<KeyValuePair<string,object>> MetadataOnImageItems { get; protected set; }

		// Helps descendents handle error logging (although they are free to do additional error logging as well)
		protected virtual void LoadInputs( IRow order, IRow artifact, ITrackLoadProgress tracker, LoadedData ld )
		{
			IRowCollectionBase	inputs = (IRowCollectionBase) artifact.GetChild( "ArtifactInputCollection" );
			if( inputs == null )
				throw new Exception("Null ArtifactInputCollection returned for business object passes to Artifact.LoadInputs");

			// Make sure there are enough pockets for all of the inputs that are coming
			IRow[]	inputRows = null;
			if( inputs.IsGetAllRowsCollection )
				inputRows = inputs.FindRows();
			else
				inputRows = inputs.GetRows( false );
			
			if( inputRows.Length > MaxInputsAllowed )
			{
				throw new Exception("While in Artifact.LoadInputs, the number of inputs (" + inputRows.Length.ToString() 
					+ ") retrieved from artifact " + artifact.Id + " (factory id = \"" + artifact.Name 
					+ "\" is greater than the maximum number of allowed input (" + MaxInputsAllowed.ToString() + ")");
			}

			// Walk through and convert each input
			ICheckLoadCancellation canCheck = tracker as ICheckLoadCancellation;
			bool					wasCancelled = false;
			ConversionErrorType[]	inputErrs = new ConversionErrorType[ inputRows.Length ];
			ArrayList				inputsAL = new ArrayList( inputRows.Length );
			for( int i=0; i < inputRows.Length; i++ )
			{
				// fill in null inputs
				if( inputRows[i] == null || System.Convert.IsDBNull( inputRows[i] ) )
				{
					inputsAL.Add( null );
					continue;
				}

				// look up input in the cache
				string			cacheKey			= null;
				object			input				= null;
				string			inputFactoryId		= inputRows[i].Name;

				// look up inputs of type static artifact input in the licensed content cache
				if( inputFactoryId == "StaticArtifactInput" )
				{
					cacheKey =	(string) inputRows[i]["inputBOName"] + ":" +
								(string) inputRows[i]["referenceIdentifier"];
					input = ld.licensedContentObjs[ cacheKey ];
				}
				else
				{
					cacheKey = BOKey.Key( (int) inputRows[i]["inputBOId"], (string) inputRows[i]["inputBOName"] );
					input = ld.sourceObjs[ cacheKey ];
				}

				// create input if its not cached
				if( input == null )
				{
					input = ArtifactInput.Load( order, inputRows[i], tracker, ld );
					if( input == null )
						throw new Exception("ArtifactInput.Load for input " + i.ToString() + " (" + DescribeArtifactInput( inputRows[i] ) + ") of artifact with id = " + artifact.Id + 
																" returned null" );
					if( !( input is IConvertArtifactInput ) )
						throw new Exception("ArtifactInput.Load for input " + i.ToString() + " (" + DescribeArtifactInput( inputRows[i] ) + ") of artifact with id = " + artifact.Id + 
																" returned an object that does not implement IConvertArtifactInput" );
				}
				else
				{
					if( !( input is IConvertArtifactInput ) )
						throw new Exception("Artifact input (" + DescribeArtifactInput( inputRows[i] ) + ") does not implement IConvertArtifactInput");
				}

				inputsAL.Add( input );
				
				// record a success on any conversion with null bus. objs.
				inputErrs[i] = ConversionErrorType.Success;

				// check for cancellation after each input is created
				if( canCheck != null && i != inputRows.Length-1 && canCheck.LoadCancelled )
				{
					// bail out of the loop, remaining inputs are not defined, so they get cancelled errors
					wasCancelled = true;
					for( int j=i+1; j < inputRows.Length; j++ )
						inputErrs[j] = ConversionErrorType.Cancelled;
					break;
				}
			}

			// save cached results and return
			mInputs = inputsAL;
			mLastOrder = order;
			mBO = artifact;
			mLastErr = wasCancelled ? ConversionErrorType.Cancelled : ConversionErrorType.Success;
			mLastInputErrs = inputErrs;
			return;
		}

		// helps provide enough debug info in an exception thrown from ConvertArtifact to tell someone
		//	which input was bad
		private string DescribeArtifactInput( IRow artifactInput )
		{
			string factoryType = ((IBusinessObj)artifactInput).Name;
			if( factoryType == null )
				return "null artifact input factory id";

			// get ref to inputBO
			object inputBOTypeObj = artifactInput["inputBOName"];
			string inputBOType = "";
			if( inputBOTypeObj != null && !System.Convert.IsDBNull( inputBOTypeObj ))
				inputBOType = (string) inputBOTypeObj;
			object inputBOIdObj = null;
			string inputBOId = null;

			// look for licensed content reference
			if( factoryType == "StaticArtifactInput" )
			{
				inputBOIdObj = artifactInput["referenceIdentifier"];
				inputBOId = "";
				if( inputBOIdObj != null && !System.Convert.IsDBNull( inputBOIdObj ))
					inputBOId = (string) inputBOIdObj;

				// return cooked up description
				return "inputBOName = \"" + inputBOType + "\", referenceIdentifier = \"" + inputBOId + "\"";
			}

			// normal case
			inputBOIdObj = artifactInput["inputBOId"];
			inputBOId = "null";
			if( inputBOIdObj != null && !System.Convert.IsDBNull( inputBOIdObj ))
				inputBOId = inputBOIdObj.ToString();

			// return cooked up description
			return "inputBOName = \"" + inputBOType + "\", inputBOId = " + inputBOId;
		}
	}
}
