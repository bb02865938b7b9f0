using System;
using System.Collections;
using System.Text;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart.Conversion;



namespace Velneto.RetailPlatform.ShoppingCart
{
  [ Serializable ]
  public class CreativeContentCollection : ICreativeContentCollection, IConvertObject, ILoadFromBusinessObject, IConvertToROXObject, ILoadFromROXObject< ROX.AttributeListList >, ISummarize
  {
    public static object Load( object orderObj, object busObj, ITrackLoadProgress tracker, LoadedData ld )
    {
      // The type of the shopping cart object loaded from a Business Object may
      // be replaced through configuration by a type supporting additional
      // configuration data values

      String busID = ( ( IBusinessObj ) busObj ).Name;
      
      if ( ( busID == null ) || ( busID.Length == 0 ) )
        throw new Exception( "Name function called against business object passed to CreativeContentCollection.Load returned null or empty string" );
      
      // Locate string defining the type of the related type 
      //
      string typeName = Cfg.GetString( "ShoppingCartConversion\\LoadTypes", busID, null );


      // Default to the (base) implementation provided by this class
      //
      ILoadFromBusinessObject newObject = null;
      if ( ( typeName == null ) || ( typeName.Length == 0 ) )
      {
        newObject = new CreativeContentCollection();
      }
      // Instantiate a new shopping cart object using the specified type
      //
      else
      {
        // Determine the appropriate .Net Type to be used in conversion of
        // this type of object
        //
        Type objType = Type.GetType( typeName );
        
        if ( objType == null )
          throw new Exception( "While in CreativeContentCollection.Load, System.Type.GetType(\"" + typeName + "\") returned null (bus. obj. factory ID = \"" + busID + "\")" );
        
        // Use reflection to create an object of the specified type
        //
        Object objInstance = Activator.CreateInstance( objType );

        if ( objInstance == null )
          throw new Exception( "While in CreativeContentCollection.Load, System.Activator.CreateInstance failed for \"" + typeName + "\" (bus. obj. factory ID = \"" + busID + "\")" );

        newObject = ( ILoadFromBusinessObject ) objInstance;
      }

      // ... but the actual loading is still done by this class
      //      
      newObject.LoadFromBusinessObject( orderObj, busObj, null, tracker, ld );
      
      return newObject;
    }

    public int Count
    {
      get { return mCount; }
    }

    public CreativeContent this[ int index ]
    {
      get
      {
        if ( ( index < 0 ) || ( index >= mCount ) )
          throw new ArgumentOutOfRangeException( "index", "invalid index value " + index.ToString() + " passed to CreativeContentCollection with " + mCount.ToString() + " elements" );

        return mCreativeContentArray[ index ];
      }
    }
    
    public int FindCreativeContent( string creativeIdentifier )
    {
      // Require a valid, non-null creative category:  (Empty strings may
      // be used when requesting a creative content object to be returned
      // that defines the default template frame.)
      //
      if ( creativeIdentifier == null )
        throw new ArgumentNullException( "creativeIdentifier", "You cannot specify null for the creativeIdentifier passed to CreativeContentCollection.FindCreativeContent" );
      
      for ( int i = 0; i < mCount; i ++ )
      {
        CreativeContent curCC = mCreativeContentArray[ i ];
        
        if ( String.Compare( curCC.CreativeIdentifier, creativeIdentifier, true ) == 0 )
          return i;
      }      
      
      return -1;
    }

    public bool AddCreativeContent( CreativeContent newCreativeContent )
    {
      if ( newCreativeContent == null )
        throw new ArgumentNullException( "newCreativeContent", "You cannot pass null to CreativeContentCollection.AddCreativeContent" );
      
      // Make sure newCreativeContent has not already been added:
      //
      if ( FindCreativeContent( newCreativeContent.CreativeIdentifier ) != -1 )
        return false;

      // Allocate or enlarge the collection array if additional room is needed
      //
      if ( mCreativeContentArray == null )
      {
        // Allocate the initial collection array
        //
        mCreativeContentArray = new CreativeContent[ 5 ];
        
        // Initialize each element to null (so that we'll be able to subsequently
        // check each element for null, and therefore, determine whether or not
        // the element contains a valid object
        //
        for ( int i = 0; i < mCreativeContentArray.Length; i ++ )
          mCreativeContentArray[ i ] = null;
      }

      // If the collection is full, enlarge it
      //
      if ( mCount == mCreativeContentArray.Length )
      {
        CreativeContent[] enlargedCCArray = new CreativeContent[ mCreativeContentArray.Length + 5 ];

        // Copy existing elements
        //
        for ( int i = 0; i < mCount; i ++ )
          enlargedCCArray[ i ] = mCreativeContentArray[ i ];

        // Initialize new elements to null
        //
        for ( int i = mCount; i < enlargedCCArray.Length; i ++ )
          enlargedCCArray[ i ] = null;
        
        mCreativeContentArray = enlargedCCArray;
      }

      // Add the element
      //
      mCreativeContentArray[ mCount ++ ] = newCreativeContent;

      return true;
    }
    
    public bool RemoveCreativeContent( CreativeContent creativeContentToRemove )
    {
      if ( creativeContentToRemove == null )
        throw new ArgumentNullException( "creativeContentToRemove", "You cannot pass null to CreativeContentCollection.RemoveCreativeContent" );
      
      int index = FindCreativeContent( creativeContentToRemove.CreativeIdentifier );
      
      if ( index < 0 )
        return false;
      
      // Remove the element from the array
      //
      for ( int i = index; i < ( mCount - 1 ); i ++ )
        mCreativeContentArray[ i ] = mCreativeContentArray[ i + 1 ];

      mCreativeContentArray[ mCount - 1 ] = null;
      mCount --;

      return true;
    }

    public CreativeContent[] GetArray()
    {
      // Use the amount of space actually occupied by valid elements to
      // construct an array of the appropriate size
      //
      CreativeContent[] CCArray = new CreativeContent[ mCount ];

      for ( int i = 0; i < mCount; i ++ )
        CCArray[ i ] = mCreativeContentArray[ i ];

      return CCArray;
    }

    public ArrayList GetArrayList()
    {
      // Use the amount of space actually occupied by valid elements to
      // construct an ArrayList having the appropriate initial capacity
      //
      ArrayList CCArrayList = new ArrayList( mCount );

      for ( int i = 0; i < mCount; i ++ )
        CCArrayList.Add( mCreativeContentArray[ i ] );

      return CCArrayList;
    }

    public IEnumerator GetEnumerator()
    {
      // Return an enumerator object that may be used to traverse the entire
      // collection
      // 
      return new Enumerator( mCreativeContentArray );
    }

    protected LoggingHelper Log
    {
      get
      {
        if ( mEventLog == null )
          mEventLog = new LoggingHelper( "CreativeContentCollection" );

        return mEventLog;
      }
    }

    #region IConvertObject Members
    public IBusinessObj AddObjectToOrder( IBusinessObj order, IBusinessObj relatedObject, ICheckConversionCancellation check, out ConversionErrorType err )
    {
      if ( check.ConversionCancelled )
      {
        mLastErr = ConversionErrorType.PeerOperationCanceled;
        
        err = mLastErr;
        
        return null;
      }

      mLastErr = ConversionErrorType.Failed;
      
      err = mLastErr;

      if ( relatedObject == null )
      {
        Log.LogErr( "CreativeContentCollection.AddObjectToOrder requires a non-null \"relatedObject\"" );
        return null;
      }
      
      IRow rowRelatedObject = relatedObject as IRow;
      
      if ( rowRelatedObject == null )
      {
        Log.LogErr( "CreativeContentCollection.AddObjectToOrder was passed a \"relatedObject\" that does not implement IRow" );
        return null;
      }

      // Locate (or create if not already present) the CreativeContentCollection
      // business object associated with the specified business object ("relatedObject")
      //
      Object boCreativeContentCollection = null;
      
      try
      {
        boCreativeContentCollection = rowRelatedObject.GetChild( "CreativeContentCollection", true );
      }
      catch ( Exception exc )
      {
        Log.LogErr( "Exception caught in CreativeContentCollection.AddObjectToOrder when getting \"CreativeContentCollection\" from \"relatedObject\": {0}", exc.ToString() );
        return null;
      }

      IRowCollectionWithMandatoryFields rowsWithMandatoryFields = boCreativeContentCollection as IRowCollectionWithMandatoryFields;
      
      if ( rowsWithMandatoryFields == null )
      {
        Log.LogErr( "Object returned for \"CreativeContentCollection\" business object does not implement IRowCollectionWithMandatoryFields" );
        return null;
      }
      
      // Add each CreativeContent to the CreativeContentCollection (business object)
      //
      CreativeContent curCreativeContent = null;
      
      try
      {
        for ( int i = 0; i < mCount; i ++ )
        {
          curCreativeContent = mCreativeContentArray[ i ];

          curCreativeContent.AddObjectToOrder( order, rowsWithMandatoryFields, check, out err );

          if ( err == ConversionErrorType.PeerOperationCanceled )
          {
            mLastErr = err;
            return null;
          }

          if ( err != ConversionErrorType.NoError )
          {
            Log.LogErr( "The CreativeContent with identifier = \"{0}\" failed to add itself to the business object database", curCreativeContent.CreativeIdentifier );
            mLastErr = err;
            return null;
          }
        }
      }
      catch ( Exception exc )
      {
        mLastErr = ConversionErrorType.Failed;

        err = mLastErr;
        
        if ( curCreativeContent == null )
        {
          Log.LogErr( "Exception caught in CreativeContentCollection.AddObjectToOrder, when adding a CreativeContent item to the BO collection: {0}", exc.ToString() );
        }
        else
        {
          Log.LogErr( "Exception caught in CreativeContentCollection.AddObjectToOrder, when adding the CreativeContent item with identifier = \"{0}\" to the BO collection: {1}", curCreativeContent.CreativeIdentifier, exc.ToString() );
        }
      
        return null;
      }
      
      mLastErr = ConversionErrorType.NoError;

      err = mLastErr;
      
      return rowsWithMandatoryFields;
    }

    public void RemoveObjectFromOrder()
    {
      throw new System.NotImplementedException( "CreativeContentCollection does not implement IConvertObject.RemoveObjectFromOrder" );
    }

    public void DumpCachedBOReferences( bool bForwardCallToUpstreamObjects )
    {
      mLastErr = ConversionErrorType.NotSet;

      // Forward the DumpCachedBOReferences to the container of this object for objects
      // that have been added and not subsequently removed
      //
      if ( bForwardCallToUpstreamObjects )
      {
        for ( int i = 0; i < mCount; i ++ )
          mCreativeContentArray[ i ].DumpCachedBOReferences( true );
      }
    }

    public ConversionErrorType LastConversionError
    {
      get { return mLastErr; }
    }
    #endregion
    
    #region ILoadFromBusinessObject Members
    public void LoadFromBusinessObject( object orderObj, object busObj, object parentObj, ITrackLoadProgress tracker, LoadedData ld )
    {
      try
      {
        // We know busObj must be a RowCollection, because this type of Object carries that
        // designation in the config. file
        //
        IRowCollectionBase CreativeContentCollection = ( IRowCollectionBase ) busObj;

        // Convert each CategoryItem from the business object to a CreativeContent
        //
        IRow[] rows = null;
        
        if ( CreativeContentCollection.IsGetAllRowsCollection )
        {
          rows = CreativeContentCollection.FindRows();
        }
        else
        {
          rows = CreativeContentCollection.GetRows( false );
        }

        for ( int y = 0; y < rows.Length; y ++ )
        {
          Object newCC = CreativeContent.Load( orderObj, rows[ y ], CreativeContentCollection, tracker, ld );
          
          // If we got a legitimate object back, add it to this collection
          //
          if ( newCC != null )
            AddCreativeContent( ( CreativeContent ) newCC );
        }
      }
      catch ( Exception exc )
      {
        Log.LogErr( "Exception caught in CreativeContentCollection.LoadFromBusinessObject: {0}", exc.ToString() );
      }
      
    }

    #endregion
    
    #region IConvertToROXObject Members

    public object ConvertToROXObject( ROX.Order order, object relatedObj, ROX.SessionData sessionData, ICheckConversionCancellation check, out ConversionErrorType err )
    {
      ROX.AttributeListList roxRetval = null;
      
      err = ConversionErrorType.NoError;
      
      try
      {
        if ( check.ConversionCancelled )
        {
          err = ConversionErrorType.PeerOperationCanceled;
          return null;
        }

        if ( Count == 0 )
        {
          // Don't break ROX optimization:
          // If there are no creative content objects, don't generate
          // a reference to an empty AttributeListList object
          //
          return null;
        }
        
        // Go ahead and get space for all items that we can...
        //
        roxRetval = new ROX.AttributeListList();
        roxRetval.AttributeList = new ROX.AttributeList[ Count ];

        for ( int i = 0; i < Count; i ++ )
        {
          IConvertToROXObject convertor = this[ i ] as IConvertToROXObject;
          if ( convertor == null )
          {
            Log.LogWarn( "CreativeContentCollection.ConvertToROXObject is returning a partially defined ROX.AttributeListList, because a CreativeContent did not support the IConvertToROXObject interface" );
            break;
          }
            
          err = ConversionErrorType.NotSet;
        
          roxRetval.Add( ( ROX.AttributeList ) convertor.ConvertToROXObject( order, null, sessionData, check, out err ) );

          if ( err == ConversionErrorType.PeerOperationCanceled )
          {
            Log.LogWarn( "CreativeContentCollection.ConvertToROXObject is returning a partially defined ROX.AttributeListList, because the operation was canceled" );
            break;
          }

          if ( err != ConversionErrorType.NoError )
          {
            Log.LogErr( "CreativeContentCollection.ConvertToROXObject failed, because the conversion of a CreativeContent failed" );
            err = ConversionErrorType.Failed;
            break;
          }
        }
      }
      catch ( Exception exc )
      {
        Log.LogErr( "Exception caught in CreativeContentCollection.ConvertToROXObject: {0}", exc.ToString() );
        err = ConversionErrorType.Failed;
      }
      
      return roxRetval;
    }

    public void DumpROXLabels()
    {
      if ( mCreativeContentArray != null )
      {
        foreach ( object tmpObj in mCreativeContentArray )
        {
          IConvertToROXObject ctro = tmpObj as IConvertToROXObject;
          if ( ctro != null )
            ctro.DumpROXLabels();
        }
      }
    }

    #endregion
    
    #region ILoadFromROXObject Members

    public void LoadFromROXObject( ROX.AttributeListList obj, ROX.Order order, ROX.SessionData sessionData, ITrackLoadProgress tracker )
    {
      foreach ( ROX.AttributeList curList in obj.AttributeList )
      {
        ROX.AttributeList alist = curList.Resolve( sessionData );
        
        if ( alist != null )
        {
          if ( alist.RetailObject != null )
          {
            AddCreativeContent( ( CreativeContent ) alist.RetailObject );
          }
          else
          {
            ILoadFromROXObject< ROX.AttributeList > tmpCreativeContent = new CreativeContent();
            tmpCreativeContent.LoadFromROXObject( alist, order, sessionData, tracker );
            AddCreativeContent( ( CreativeContent ) tmpCreativeContent );
          }
        }
      }
    }

    #endregion
    
    #region ISummarize Members

    public virtual string GetSummary( int indentCount )
    {
      String tmpIndent = "";
      
      if ( indentCount > 0 )
      {
        String fmtCmd = "{0," + indentCount.ToString() + "}";
        tmpIndent = String.Format( fmtCmd, "" );
      }
      
      StringBuilder retval = new StringBuilder();
      
      retval.Append( tmpIndent );
      retval.Append( "CreativeContentCollection\n" );
      retval.Append( tmpIndent );
      retval.Append( "{\n" );
      
      DumpMembers( retval, tmpIndent + "    " );
      
      retval.Append( tmpIndent );
      retval.Append( "}\n" );
      
      return retval.ToString();
    }
    
    protected virtual void DumpMembers( StringBuilder sb, string indent )
    {
      if ( mCount < 1 )
        return;
      
      for ( int i = 0; i < mCount; i ++ )
      {
        if ( mCreativeContentArray[ i ] == null )
          sb.Append( "null" );
        else
          sb.Append( ( ( ISummarize ) mCreativeContentArray[ i ] ).GetSummary( indent.Length ) );

        if ( i != ( mCount - 1 ) )
          sb.Append( "\n" );
      }
    }

    #endregion
    
    #region Private Class:  Enumerator
    class Enumerator : IEnumerator
    {
      private CreativeContent[] mCreativeContentArray;
      private int mCurrIndex = -1;
      
      public Enumerator( CreativeContent[] CreativeContentArray )
      {
        mCreativeContentArray = CreativeContentArray;
      }
      
      #region IEnumerator Members

      public void Reset()
      {
        // Reset the enumerator to it's initial state
        //
        mCurrIndex = -1;
      }

      public object Current
      {
        get
        {
          if ( mCurrIndex < 0 )
          {
            // Throw a .Net exception to notify the caller that the Reset or
            // MoveNext methods should be used to position the enumerator at
            // a valid location before attempting to access this Property
            //
            throw new System.InvalidOperationException( "CreativeContentCollection.Enumerator: You must call MoveNext before retrieving the Current element of an enumerator for the first time (or the first time after a Reset)" );
          }

          if ( mCreativeContentArray == null )
          {
            // Throw a .Net exception to notify the caller that this Property
            // cannot provide a valid result (because the enumerator has passed
            // beyond the end of the collection).
            //
            throw new System.InvalidOperationException( "CreativeContentCollection.Enumerator: The enumerator has been advanced beyond the end of the collection, because the collection is empty" );
          }
          
          if ( ( mCurrIndex >= mCreativeContentArray.Length ) || ( mCreativeContentArray[ mCurrIndex ] == null ) )
          {
            // Throw a .Net exception to notify the caller that they have gone "beyond
            // the end of the collection" -- reading from the enumerator after the
            // client code calls MoveNext with no elements remaining in the collection...
            //
            throw new System.InvalidOperationException( "CreativeContentCollection.Enumerator: The enumerator has been advanced beyond the end of the collection -- this can happen if elements are removed from the collection during enumeration." );
          }
          
          return mCreativeContentArray[ mCurrIndex ];
        }
      }
      
      #endregion
      
      #region IEnumerator Members
      
      public bool MoveNext()
      {
        // Advance the collection index (now it will refrence the first element in the
        // collection if there are any elements in the collection).
        //
        // Check whether there are any elements in the collection...
        //   If so, all's well if they element referenced by the NEW index contains
        //   an object...
        //
        // Rather than throwing a .Net exception when enumeration attempts fail,
        // we'll return false to the caller, if they go past the end of the
        // collection and there are no remaining elements.
        //
        mCurrIndex ++;
        
        if ( mCreativeContentArray == null )
          return false;
        
        if ( ( mCurrIndex >= mCreativeContentArray.Length ) || ( mCreativeContentArray[ mCurrIndex ] == null ) )
          return false;
        
        return true;
      }

      #endregion
    }
    #endregion
    
    private CreativeContent[] mCreativeContentArray;
    private int mCount = 0;
    
    [ NonSerialized ]
    private LoggingHelper mEventLog = null;

    [ NonSerialized ]
    ConversionErrorType mLastErr;
  }
}
