namespace Velneto.PM.MIKEObjects
{
	using System;
	using System.Collections;
	using System.Collections.Specialized;
	using Velneto.RetailPlatform.Logging;
	using Velneto.RetailPlatform.Imaging.ImageObjects;
	using Velneto.RetailPlatform.Input;
	using Velneto.RetailPlatform.Device;
	using Velneto.RetailPlatform.DeviceManager;
	using Velneto.PM.Common.Session;

	[Serializable]
	public class InputSourceCollection : IInputSourceCollection, ICheckpointObjectSupport, IDisposable, IEnumerable, IInputSourcePurgedInputsSupport
	{
		public InputSourceCollection( string CollectionName, bool AllowReuse, bool CanBePurged, IDevice captureDevice )
		{
			_collectionName = CollectionName;
			_allowReuse = AllowReuse;
			_canBePurged = CanBePurged;
			_captureDevice = captureDevice;
			if( _captureDevice != null )
				_captureDeviceName = _captureDevice.DeviceName;
			_sources = new OrderedDictionary();
		}

		public void Dispose()
		{
			for( int i = 0; i < _sources.Count; i++ )
			{
				IDisposable id = _sources[ i ] as IDisposable;
				if( id != null )
					id.Dispose();
			}
			_sources = null;
		}
		
		#region private members
		[NonSerialized]
		protected LoggingHelper _eventLogger = null;
		private string _collectionName = null;
		private bool _allowReuse = true;
		private bool _canBePurged = true;
		private bool _wasPurged = false;
		private System.Collections.Generic.List<InputSourceIdentifier> _purgedInputSourceIDs = null;
		[NonSerialized]
		private IDevice _captureDevice = null;
		private string _captureDeviceName = null;
		private OrderedDictionary _sources = null;
		private InputSourceFilter _inputSourceFilter = InputSourceFilter.All;
		#endregion

		#region public member variable access
		/// <summary>
		/// Gets the name of the input source collection.  This parameter is set when the
		/// object is constructed.
		/// </summary>
		public string CollectionName { get { return( _collectionName ); } }

		/// <summary>
		/// Gets the AllowPurge flag for the input source collection.  This flag determines
		/// if the collection object can be purged or not.  This parameter is set when the
		/// object is constructed.
		/// </summary>
		public bool AllowPurge { get { return( _canBePurged ); } }

		/// <summary>
		/// Gets the AllowReuse flag for the input source collection.  This flag determines
		/// if the collection object allows reuse of the input sources after it was used once.
		/// This parameter is set when the
		/// object is constructed.
		/// </summary>
		public bool AllowReuse { get { return( _allowReuse ); } }

		/// <summary>
		/// Gets the device that was used to capture the input sources stored in the collection.
		/// This parameter is set when the
		/// object is constructed.
		/// </summary>
		public IDevice CaptureDevice { get { return( _captureDevice ); } }

		/// <summary>
		/// Gets the name of the capture device the collection was made from (kept when the device itself is not).
		/// </summary>
		public string CaptureDeviceName { get { return( _captureDeviceName ); } }

		/// <summary>
		/// Gets/sets the type filter for the input sources in the collection.
		/// </summary>
		public InputSourceFilter SourceTypeFilter 
		{ 
			get 
			{ 
				return( _inputSourceFilter ); 
			} 
			
			set 
			{ 
				_inputSourceFilter = value;
			}
		}

		/// <summary>
		/// This method adds an input source to the collection.  This method should only be
		/// called by the MIKE service when initializing an input source collection.
		/// </summary>
		/// <param name="source">IInputSource object</param>
		public void AddInputSource( IInputSource source )
		{
			_sources.Add( source.Identifier.SourceID.ToString(), source );
		}

		/// <summary>
		/// This method inserts an input source at the specified index in the collection.
		/// This method should only be called by the MIKE service when initializing an
		/// input source collection
		/// </summary>
		/// <param name="index">index at which the input source should be inserted</param>
		/// <param name="source">IInputSource object</param>
		public void InsertInputSource( int index, IInputSource source )
		{
			_sources.Insert( index, source.Identifier.SourceID.ToString(), source );
		}

		/// <summary>
		/// This method removes an input source from the collection.
		/// </summary>
		/// <param name="source">IInputSource object</param>
		public void RemoveInputSource( IInputSource source )
		{
			if( _sources.Contains( source.Identifier.SourceID.ToString() ) )
			{
				_sources.Remove( source.Identifier.SourceID.ToString() );
				IDisposable id = source as IDisposable;
				if( id != null )
					id.Dispose();
				source = null;
			}
			else
				throw new Exception( "InputSourceCollection:RemoveInputSource - the input source is not in the collection" );
		}

		/// <summary>
		/// This method purges the input sources in the collection.  Any input sources that do not
		/// have product items that reference them are removed from the collection.
		/// </summary>
		public void PurgeInputSources()
		{
			if( !AllowPurge )
				return;

			ArrayList inputSourcesToRemove = new ArrayList();
			System.Collections.Generic.List<InputSourceIdentifier> inputSourceIDsToRemove = new System.Collections.Generic.List<InputSourceIdentifier>();

			// First determine what input sources to remove
			for( int i = 0; i < _sources.Count; i++ )
			{
				IProductItem[] ProdItems = ((IInputSource)_sources[i]).GetProductItems();
				if( ProdItems.Length == 0 )
				{
					inputSourcesToRemove.Add( _sources[ i ] );
					inputSourceIDsToRemove.Add( ((IInputSource)_sources[i]).Identifier );
				}
				else
				{
					bool Used = false;
					for( int j = 0; j < ProdItems.Length; j++ )
					{
						if( ProdItems[j].NumberOfProductRefs(null) > 0 )
						{
							Used = true;
							break;
						}
					}
					if( !Used )
					{
						inputSourcesToRemove.Add( _sources[ i ] );
						inputSourceIDsToRemove.Add( ((IInputSource)_sources[i]).Identifier );
					}
				}
			}

			// Second, remove the input sources that matched the above criteria
			for( int i = 0; i < inputSourcesToRemove.Count; i++ )
			{
				IDisposable id = inputSourcesToRemove[ i ] as IDisposable;
				if( id != null )
					id.Dispose();
				_sources.Remove( ((IInputSource)inputSourcesToRemove[i]).Identifier.SourceID.ToString() );
			}

			// The input sources were purged - set the flag that the collection was purged
			CollectionWasPurged = true;

			// Save the list of input source IDs
			PurgedInputSourceIDs = inputSourceIDsToRemove;

			inputSourcesToRemove = null;
		}

		/// <summary>
		/// This property returns the number of input sources in the collection.
		/// </summary>
		public int NumberOfInputSources 
		{ 
			get 
			{
				if( InputSourceFilter.All == _inputSourceFilter )
					return( _sources.Count ); 
				else
				{
					// Determine the number of sources that match the type filter
					int numSources = 0;
					for( int i = 0; i < _sources.Count; i++ )
					{
						if( SourceIsValidForFilter( ((IInputSource)_sources[ i ]).Source ) )
							numSources++;
					}
					return( numSources );
				}
			} 
		}

		/// <summary>
		/// This property returns the input source at the specified index.  The input
		/// sources are referenced by using the integer index, or by using the input
		/// source ID object.
		/// </summary>
		public IInputSource this[int index]
		{
			get 
			{
				IInputSource source = null;

				if( index < _sources.Count )
					source = (IInputSource)_sources[ index ];

				return( source );
			}
		}

		/// <summary>
		/// This property returns the input source from the collection identified by the
		/// specified input source ID object.
		/// </summary>
		public IInputSource this[InputSourceIdentifier InputSourceID]
		{
			get 
			{ 
				if (InputSourceID != null)
				{
					return (IInputSource)_sources[InputSourceID.SourceID.ToString()];
				}
				return null;
			}
		}

		/// <summary>
		/// This method returns an array containing the input sources that compose the collection.
		/// </summary>
		public IInputSource[] GetInputSources()
		{
			ArrayList sourcesList = new ArrayList();
			for( int i = 0; i < _sources.Count; i++ )
			{
				if( InputSourceFilter.All == _inputSourceFilter || SourceIsValidForFilter( ((InputSource)_sources[ i ]).Source ) )
					sourcesList.Add( _sources[ i ] );
			}
			return( (IInputSource[])sourcesList.ToArray( typeof( IInputSource ) ) );
		}
		#endregion

		#region public ICheckpointObjectSupport member functions
		/// <summary>
		/// This method calls the specific object instance and prepares it for persistence to a checkpoint file.  Normally,
		/// this function does not need to do anything.  Some objects, such as the InputSourceCollection, need to set
		/// the CacheGUID of the object when checkpoint serialization occurs.  This function is called by both
		/// the SessionManager object and by the session itself.  It is possible for this function to be called
		/// more than once on the same object when checkpoint serialization occurs.
		/// </summary>
		public void PrepareForCheckpoint() {}

		/// <summary>
		/// This method gives the object that implements the ICheckpointObjectSupport interface a chance to
		/// check it's validity and restore any data members that were not persisted.  An example of this being
		/// needed would be the non-persisted data members of a node that was cached - the data members were not
		/// persisted because they could be retrieved from the node's cache GUID.
		/// </summary>
		/// <param name="session">ISession object that provides access to the session</param>
		public void CheckpointRestoreSanityCheck( ISession session )
		{
			// Make sure all the sources are initialized
			for( int i = 0; i < _sources.Count; i++ )
			{
				ICheckpointObjectSupport iaCheckpointObjectSupport = _sources[ i ] as ICheckpointObjectSupport;
				if( iaCheckpointObjectSupport != null )
					iaCheckpointObjectSupport.CheckpointRestoreSanityCheck( session );
			}

			// Try to setup the capture device if it is not already set
			if( _captureDevice == null && !string.IsNullOrEmpty( _captureDeviceName ) )
			{
				try
				{
					_captureDevice = DeviceManager.Instance.GetDevice( _captureDeviceName ) as IDevice;
					if( _captureDevice != null && !_captureDevice.DeviceHealthy )
						EventLogger.LogErr( "CheckpointRestoreSanityCheck; the device with name = {0} is not healthy", _captureDeviceName );
				}
				catch( Exception ex )
				{
					EventLogger.LogErr( "CheckpointRestoreSanityCheck; exception when setting up capture device, exception = {0}", ex );
				}
			}
		}
		#endregion

		#region IEnumerable Members

		public IEnumerator GetEnumerator() { return( _sources.GetEnumerator() ); }
		#endregion

		#region private member functions
		private bool SourceIsValidForFilter( ISource source )
		{
			// Determine if the input source matches the current filter used in this collection
			if( InputSourceFilter.All == _inputSourceFilter )
				return( true );
			
			if( InputSourceFilter.NoSource == _inputSourceFilter )
				return( true );	// Return source that is No Source

			bool retVal = false;

			if( ( _inputSourceFilter & InputSourceFilter.ImageSource ) > 0 && source is IImageSource )
				retVal = true;
			else if( ( _inputSourceFilter & InputSourceFilter.AudioSource ) > 0 && source is IAudioSource )
				retVal = true;
			else if( ( _inputSourceFilter & InputSourceFilter.VideoSource ) > 0 && source is IVideoSource )
				retVal = true;
			else if( ( _inputSourceFilter & InputSourceFilter.GenericSource ) > 0 && source is IGenericFileSource )
				retVal = true;
			else if( ( _inputSourceFilter & InputSourceFilter.UnknownSource ) > 0 && source != null && source.OriginalFileName != null && source.OriginalFileName.EndsWith( ".dgl" ) )
				retVal = true;

			return( retVal );
		}
		#endregion
        #region IInputSourcePurgedInputsSupport Member Vars

        /// <summary>
        /// This property is used to clear the purged input source ids of an inputsource collection. It is set by OM since only OM will know when the object can be
        /// reset to get ready for a new round of purging source.
        /// </summary>
        public bool CollectionWasPurged 
		    { 
			    get { return( _wasPurged ); }
                internal set { _wasPurged = value; }
            }
        /// <summary>
        /// This property allows the SF to get the source ids, that were removed during auto purge, even after its purging is complete.
        /// This should be called when the Collection Was Purged variable is true
        /// Also note that this does not clear this list, as OM should be the one that decides when to clear it
        /// </summary>
        public System.Collections.Generic.List<InputSourceIdentifier> PurgedInputSourceIDs
        {
            get 
            {
                System.Collections.Generic.List<InputSourceIdentifier> copyOflist = new System.Collections.Generic.List<InputSourceIdentifier>(); 
                if (_purgedInputSourceIDs != null)
                {
                    foreach (InputSourceIdentifier id in _purgedInputSourceIDs)
                    {
                        copyOflist.Add(id);
                    }
                }
                return copyOflist;
            }
            internal set
            {

                _purgedInputSourceIDs = value;
            }
               
        }
        #endregion

        #region event logger helper functions
        protected virtual LoggingHelper EventLogger
        {
            get
            {
                if( _eventLogger == null )
                    _eventLogger = new LoggingHelper( "InputSourceCollection" );

                return( _eventLogger );
            }
        }
        #endregion
	}
}
