/*
 * Holds a session's working set for building image products and turning them into an order. That
 * set is named collections of input sources, product items made from those sources, and product
 * instances that use the items. New instances sit in a holding tank until AddProduct or
 * InsertProduct moves them into the order collection, and RemoveProduct moves them back. Init must
 * run first: it builds the collections and factories and starts a minion thread that copies queued
 * source files into the order folder. CopyInputSourceFiles, the client-driven copy calls and
 * CreateOrder drive the copy and order conversion, reporting through the two events. Checkpoints,
 * the crash checkpoint, session end and Dispose save, restore or tear down this state, stopping
 * the background threads before files are touched.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Runtime.Serialization;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.RetailPlatform.MultiPanel;
using Velneto.RetailPlatform.RpCommonCode;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.PM.Common.Session;
using Velneto.PM.AppObjects;
using Velneto.PM.ShoppingCart;
using Queue = System.Collections.Queue;

namespace Velneto.PM.MIKEObjects
{
	#region MIKE Class

	/// <summary>
	/// Marked serializable so CreateCrashCheckPt can write the whole object with BinaryFormatter.
	/// Fields marked NonSerialized come back null, false or zero rather than at their initializers,
	/// and RestoreFromCrashCheckPt rebuilds the session, the copy minion and the factories.
	/// </summary>
	[Serializable]
	public class MIKE : IInputSourceMgmt3, IInputSourceMgmt2, IInputSourceMgmt, IOrderMgmt, 
		ICheckpointSupport, IDisposable, INeedInit, INotifyOnSessionEnd, IConvertIDToObject, IMergeOrderData, IMergeOrderData2, 
		IProductBundleMgmt, IProductSetupMgmt, IComparer, IProductMgmt3, IProductMgmt2, IProductMgmt, ISessionCrashChkptSupport, ISelectedSetSupport
	{
		// Constants

		private const int INVALID_SCAN_SOURCE_INDEX = -1;
		/// <summary>
		/// Passed by the CreateProduct overloads that take no service level; only a different value
		/// is stored on the instance as its serviceLevel attribute.
		/// </summary>
		private const int INVALID_SERVICE_LEVEL = -1;
		/// <summary>
		/// Copy threads CopyFiles asks for unless the first copied collection's capture device
		/// implements ICaptureDevice2 and supplies its own count.
		/// </summary>
		private const int DEFAULT_NUMBER_OF_COPY_THREADS = 1;
		/// <summary>
		/// File name appended to the folder passed to CreateCrashCheckPt.
		/// </summary>
		private const string CRASH_CHKPT_FILENAME = "MIKECrashChkPtData";

        // Event definitions

        public virtual event ConvertToOrderEventHandler OnConvertToOrderEvent;
		/// <summary>
		/// Raised for copy start, progress, per-file errors and completion. Handlers run on
		/// whichever thread raises it: the copy thread, a capture event thread or the caller. An
		/// exception a handler throws is logged and dropped by SendCopyInputSourceFilesEvent.
		/// </summary>
		public virtual event CopyInputSourceFilesEventHandler OnCopyInputSourceFilesEvent;

		// Input Sources

		private InputSourceFilter _inputSourceFilter = InputSourceFilter.All;

		// Collection of product instances 

		private string [] _productIDSuffixValues = {"", "A", "B", "C", "D", "E", "F"};
		/// <summary>
		/// The instance most recently passed to AddProduct. When it is a photobook with quantity
		/// above zero, the file-count and copy calls take their sources from it instead of from the
		/// named collections.
		/// </summary>
		private IProductInstance _currentProductInstance;
		
		// Collection of InputSourceCollections

		[NonSerialized] private IInputSourceFactory _sourceFactory;
		/// <summary>
		/// The three factories build new sources, items and instances. Init creates them with 0,
		/// and RestoreFromCrashCheckPt creates them with one past the largest restored ID.
		/// </summary>
		[NonSerialized] private IProductItemFactory _itemFactory;
		[NonSerialized] private IProductInstanceFactory _instanceFactory;
        /// <summary>
        /// Input source collections keyed by name. A missing name reads as null from the Hashtable
        /// indexer, which is what every "does not exist" check tests.
        /// </summary>
        private Hashtable _inputCollectionCollection;
        /// <summary>
        /// Instances that exist but are not in the order: new ones from CreateProduct or
        /// CreateProducts, and ones taken out by RemoveProduct. AddProduct and InsertProduct take
        /// instances from here, and DeleteProduct disposes them from here.
        /// </summary>
        private ProductInstanceCollection _productInstanceHoldingTank;
        /// <summary>
        /// Instances added to the order, in order. An instance's position here is what
        /// GetProductsForSource and its variants sort by.
        /// </summary>
        private ProductInstanceCollection _productInstanceCollection;
        /// <summary>
        /// Every item made through CreateItem, CreateNewItem or a cart merge, across all
        /// collections. ConvertProductItemID and PurgeUnusedProducts work on it.
        /// </summary>
        private ProductItemCollection _productItemCollection;
        /// <summary>
        /// Bundles made by CreateProductBundle. Each is told about every AddProduct and
        /// RemoveProduct, and each is disposed in Dispose.
        /// </summary>
        private ArrayList _productBundles;
	    
		// Support data

		[NonSerialized] private ISession _session;
		/// <summary>
		/// Optional hooks called when products are created, adjusted, repriced or prepared for the
		/// order. Every call site checks for null.
		/// </summary>
		[NonSerialized] private IProductSetupHelper _productSetupHelper;

		// Fields associated with calling capture GetSource routine

		[NonSerialized] protected Velneto.RetailPlatform.Input.ISource[] _sources;
		[NonSerialized] private LoggingHelper _eventLogger;

		// Logic to support copying files in the background

		protected int _scanSourceIndex = INVALID_SCAN_SOURCE_INDEX;
		/// <summary>
		/// Thread running CopyFiles for one copy operation; a new one is made each time
		/// InitiateCopyFilesThread runs.
		/// </summary>
		[NonSerialized] private Thread _copyInputSourceFilesThread;
		/// <summary>
		/// Gate for the background minion. CreateOrder and StopBackgroundCopyFilesMinion clear it,
		/// and a completed, non-cancelled order conversion sets it again.
		/// </summary>
		[NonSerialized] private bool _backgroundFileCopyingActive = true;
		/// <summary>
		/// Makes the Started event go out once per copy operation; every completion path clears it.
		/// </summary>
		protected bool _startCopyFilesEventSent;
		/// <summary>
		/// This flag and the next keep at most one handler of each kind attached to the scan
		/// source.
		/// </summary>
		protected bool _subscribedForDataCaptureEvents;
		protected bool _subscribedForWriteEvents;
		/// <summary>
		/// Milliseconds the minion sleeps between queue checks; configuration may replace it with
		/// any value above zero.
		/// </summary>
		[NonSerialized] protected int _copySleepDuration = 500;
		/// <summary>
		/// The minion thread and its stop flag; the flag is read once per loop pass.
		/// </summary>
		[NonSerialized] private Thread _backgroundCopyFilesMinion;
		[NonSerialized] private bool _cancelBackgroundCopyFilesMinion;
		/// <summary>
		/// True while thumbnail caching is active, which pauses the minion. It is kept by
		/// ThumbnailCache_OnActiveCacheCountChanged.
		/// </summary>
		[NonSerialized] private bool _thumbnailCachingActive;
		/// <summary>
		/// The plain queue behind the Synchronized wrapper. All code goes through the wrapper and
		/// also locks its SyncRoot for steps that check and then change the queue.
		/// </summary>
		[NonSerialized] private Queue _backgroundCopyFilesQueue;
		[NonSerialized] private Queue _backgroundCopyFilesQueueSync;

		// Checkpoint support

		private Hashtable _checkpoints;

		// Selected sets of input sources (ISelectedSetSupport), by identifier

		private Dictionary<SelectedSetIdentifier, SelectedSet> _selectedSets;
		/// <summary>
		/// Last selected-set ID handed out. It only grows, so deleted set IDs are never reused.
		/// </summary>
		private int _lastSelectedSetID;

		// Support for background tasks related to product setup

        [NonSerialized] private Thread _productSetupMinion;
        /// <summary>
        /// Milliseconds the setup minion waits on its exit event between polls; configuration may
        /// replace it with any value above zero.
        /// </summary>
        [NonSerialized] protected int _productSetupSleepDuration = 500;
		/// <summary>
		/// Set by StopBackgroundProductSetupMinion to end the minion's wait at once.
		/// </summary>
		[NonSerialized] private AutoResetEvent _exitProductSetupEvent;
		[NonSerialized] private ArrayList _backgroundProductSetupTasks;
		/// <summary>
		/// Synchronized view of the task list; tasks are taken from index 0, first queued first
		/// run.
		/// </summary>
		[NonSerialized] private ArrayList _backgroundProductSetupTasksSync;
		/// <summary>
		/// The setup minion runs tasks only while this is true, and it starts false.
		/// </summary>
		[NonSerialized] private bool _backgroundProductSetupActive;

		//copy input source files async fix

		[NonSerialized] private IParallelSourceCopier _sourceCopier;
		/// <summary>
		/// Capture device of the first collection of the latest CopyInputSourceFiles call, read by
		/// CopyFiles.
		/// </summary>
		[NonSerialized] private IDevice _sourcesDevice;


		#region Constructor..Dispose

		public MIKE()
		{
		}

		/// <summary>
		/// Tears down in a fixed order. Copier handlers are removed first so copy events stop
		/// reaching this object, and the two background threads stop before the copier is
		/// cancelled. Only then are bundles, collections, checkpoints, selected sets and factories
		/// disposed and the references cleared.
		/// </summary>
		public void Dispose()
		{
			if (_sourceCopier != null)
			{
				// Removing with new delegate instances works because delegate removal matches on
				// target and method, not on the instance.
				_sourceCopier.CopyEnd -= new EventHandler<SourceCopyEventArgs>(IParallelSourceCopier_CopyEnd);
				_sourceCopier.CopyProgress -= new EventHandler<SourceCopyProgressEventArgs>(IParallelSourceCopier_CopyProgress);
				_sourceCopier.CopyStart -= new EventHandler(IParallelSourceCopier_CopyStart);
			}

            // The threads are stopped before anything they read (queues, sources, collections) is
            // disposed.
            StopBackgroundCopyFilesMinion();
            StopBackgroundProductSetupMinion();

            if (_sourceCopier != null)
			{
                _sourceCopier.CancelSourceCopy();
                _sourceCopier = null;
            }
			//Dispose out class instance levels of variables

			if( null != _productBundles )
            {
                // Only bundles that implement IDisposable are disposed; the list is then emptied
                // and dropped.
                for( int i = 0; i < _productBundles.Count; i++ )
                {
                    IDisposable d = _productBundles[i] as IDisposable;
                    if( null != d )
                    {
                        d.Dispose();
                    }
                }
                _productBundles.Clear();
                _productBundles = null;
            }
			
			_currentProductInstance = null;

            IDisposable disposableObj = _productInstanceCollection;
			if( null != disposableObj )
            {
                disposableObj.Dispose();
            }
			_productInstanceCollection = null;

			if( null != _productInstanceHoldingTank )
			{
				disposableObj = _productInstanceHoldingTank;
                if( null != disposableObj )
                {
                    disposableObj.Dispose();
                }
				_productInstanceHoldingTank = null;
			}
            
            try
            {
                // A failure disposing the item collection is logged and the teardown continues
                // with the input source collections.
                disposableObj = _productItemCollection;
                if (null != disposableObj)
                {
                    disposableObj.Dispose();
                }

            }
            catch (Exception)
            {
                this.EventLogger.LogErr("Can't dispose product item.  Photobook may not be mapped correctly");
            }
			_productItemCollection = null;

			// Each input source collection that implements IDisposable is disposed before the
			// table is cleared.
			if( null != _inputCollectionCollection )
			{
                IDictionaryEnumerator ienum = _inputCollectionCollection.GetEnumerator();
				while( ienum.MoveNext() )
				{
					IDisposable d = ienum.Value as IDisposable;
                    if (null != d)
                    {
                        d.Dispose();
                    }
				}
                _inputCollectionCollection.Clear();
				_inputCollectionCollection = null;
			}

			// Dispose of checkpoint support

			if( null != _checkpoints )
			{
                // Keys are copied to an array before the loop. Disposing a CheckpointData deletes
                // its three checkpoint files from disk, so Dispose also removes every checkpoint's
                // files.
                object[] keyArr = new object[_checkpoints.Count];
                _checkpoints.Keys.CopyTo(keyArr, 0);
                foreach( object key in keyArr )
				{
                    IDisposable d = _checkpoints[key] as IDisposable;
                    if (null != d)
                    {
                        d.Dispose();
                    }
				}
                _checkpoints.Clear();
				_checkpoints = null;
			}
			
			if (null != _selectedSets)
			{
				// Each selected set is disposed and the dictionary dropped; the SelectedSets
				// getter would make a new empty one if called afterwards.
				foreach (SelectedSet selectedSet in _selectedSets.Values)
				{
					selectedSet.Dispose();
				}
				_selectedSets = null;
			}

			// Dispose of class support variables

			IDisposable d2 = _instanceFactory as IDisposable;
            if( null != d2 )
            {
                d2.Dispose();
            }
            _instanceFactory = null;

            d2 = _itemFactory as IDisposable;
            if( null != d2 )
            {
                d2.Dispose();
            }
            _itemFactory = null;

            d2 = _sourceFactory as IDisposable;
            if( null != d2 )
            {
                d2.Dispose();
            }
            _sourceFactory = null;
        
            // The session and setup helper are only dropped, not disposed.
            _productSetupHelper = null;
            _session = null;

            _sources = null;
            _eventLogger = null;
        }
		#endregion Constructor..Dispose

		#region INeedInit  and INotifyOnSessionEnded

		/// <summary>
		/// Must run before the other members. It builds all collections, creates the three
		/// factories with 0 and starts the background copy minion. An exception is only logged, so
		/// fields after the failing step stay null.
		/// </summary>
		public void Init(ISession ssn)
		{
			try
			{
				_session = ssn;
				_inputCollectionCollection = new Hashtable();
				_productInstanceCollection = new ProductInstanceCollection();
				_productItemCollection = new ProductItemCollection();
				_productInstanceHoldingTank = new ProductInstanceCollection();
				// Each factory's Init is called with null right after construction, before any
				// use.
				_sourceFactory = new InputSourceFactory(0);
				_sourceFactory.Init(null);
				_itemFactory = new ProductItemFactory(0);
				_itemFactory.Init(null);
				_instanceFactory = new ProductInstanceFactory(0);
				_instanceFactory.Init(null);
				_productBundles = new ArrayList();
				_checkpoints = new Hashtable();

				// Create file copy thread at session initialization and leave it running all the
				// time to copy files from capture as they are created.

				CreateCopyFilesMinion();

				// The product setup minion is not started here; QueueProductSetupRequest starts it
				// on first use.
				return; 
			}
			catch( Exception ex )
			{
				EventLogger.LogDebug("Init - Exception creating the collections, message = " + ex.ToString());
			}
		}


		/// <summary>
		/// Undoes the session's file work. Background copying and the copier stop first so no file
		/// is being written during deletion. Files are then made writable, because File.Delete and
		/// Directory.Delete refuse read-only files. Then each source's copied file is deleted, then
		/// the whole order assets folder.
		/// </summary>
		public void SessionCancelled()
		{
			// Cancel minions with background tasks

			StopBackgroundCopyFilesMinion();
			StopBackgroundProductSetupMinion();
			if (_sourceCopier != null)
			{
				_sourceCopier.CancelSourceCopy();
			}
			MakeFilesInOrderDirectoryWritable();

			// Delete all of the copied files that have been created so far. This is done by
			// iterating through the collections looking for items that have copied file names
			// and then deleting them.

			IDictionaryEnumerator ienum = _inputCollectionCollection.GetEnumerator();
			while( ienum.MoveNext() )
			{
				// A failure on one file is logged and the loop goes on to the next source.
				InputSourceCollection isc = ienum.Value as InputSourceCollection;
				foreach (DictionaryEntry de in isc)
				{
					try
					{
						((InputSource)de.Value).DeleteCopiedInputSourceFile();
					}
					catch (Exception ex1)
					{
						EventLogger.LogErr("SessionCancelled - exception deleting file, exception = " + ex1.ToString());
					}
				}
			}
			ienum = null;

			// Clean up any extraneous files in the Order subdirectory

			try
			{
				// Deleting the folder recursively also removes files no input source tracks, such
				// as cart or instance files.
				IOrderAccessor orderAccessor = (IOrderAccessor)_session.GetBusinessObject("order-accessor");
				string orderPath = orderAccessor.OrderAssetsFolderPath;
				if( System.IO.Directory.Exists(orderPath) )
                {
                    System.IO.Directory.Delete(orderPath, true);
                }
			}
			catch (Exception orderCleanupException)
			{
				EventLogger.LogErr("SessionCancelled - exception while cleaning up extraneous files, exception = " + orderCleanupException.ToString());
			}

			// Flush the transform pool - clear out cached transforms to not leave them around

            FlushTheTransformPool();
		}

		/// <summary>
		/// Unlike SessionCancelled, this stops the background work and flushes the transform pool
		/// without deleting any file.
		/// </summary>
		public void SessionCompleted()
		{
			// Cancel minions with background tasks

			StopBackgroundCopyFilesMinion();
			StopBackgroundProductSetupMinion();
			if (_sourceCopier != null)
			{
				_sourceCopier.CancelSourceCopy();
			}
			FlushTheTransformPool();
		}

		#endregion INeedInit and INotifyOnSessionEnded

		#region ISelectedSetSupport implementation

		/// <summary>
		/// Created on first use, and also after Dispose has set the field to null.
		/// </summary>
		private Dictionary<SelectedSetIdentifier, SelectedSet> SelectedSets
		{
			get
			{
				if (_selectedSets == null)
				{
					_selectedSets = new Dictionary<SelectedSetIdentifier, SelectedSet>();
				}
				return _selectedSets;
			}
		}

		public SelectedSetIdentifier CreateSelectedSet()
		{
			// Pre-increment gives IDs 1, 2, 3 and so on, starting from the serialized counter
			// after a crash restore.
			SelectedSetIdentifier ssID = new SelectedSetIdentifier(++_lastSelectedSetID);
			SelectedSets.Add(ssID, new SelectedSet(_session, ssID));
			return ssID;
		}

		/// <summary>
		/// Null or unknown IDs are ignored. A found set leaves the dictionary before it is
		/// disposed, so GetSelectedSet cannot return it afterwards.
		/// </summary>
		public void DeleteSelectedSet(SelectedSetIdentifier ssID)
		{
			SelectedSet selectedSet;
			if (ssID != null && SelectedSets.TryGetValue(ssID, out selectedSet))
			{
				SelectedSets.Remove(ssID);
				selectedSet.Dispose();
			}
		}

		/// <summary>
		/// Answers null for a null or unknown ID rather than throwing.
		/// </summary>
		public ISelectedSet GetSelectedSet(SelectedSetIdentifier ssID)
		{
			SelectedSet selectedSet;
			return (ssID != null && SelectedSets.TryGetValue(ssID, out selectedSet)) ? selectedSet : null;
		}

		public List<SelectedSetIdentifier> EnumerateSelectedSets()
		{
			// The keys are copied into a new list and sorted with the identifiers' default
			// comparer, so the order does not depend on the dictionary's internal layout.
			List<SelectedSetIdentifier> ids = new List<SelectedSetIdentifier>(SelectedSets.Keys);
			ids.Sort();
			return ids;
		}

		#endregion ISelectedSetSupport implementation

		#region IInputSourceMgmt (base interface) implementation



		/// <summary>
		/// Collection names are unique, and a second create with the same name throws. reuseAllowed
		/// is read back by AddSources and InsertInputSources and passed to the source factory for
		/// every source added later.
		/// </summary>
		public void CreateInputSourceCollection(string sourceCollectionName, bool reuseAllowed, bool purgeAllowed, IDevice captureDevice)
		{
            if (null != _inputCollectionCollection[sourceCollectionName])
            {
                throw new Exception("MIKE:CreateInputSourceCollection - input source collection " + sourceCollectionName + " already exists");
            }

			InputSourceCollection isCollection = new InputSourceCollection(sourceCollectionName, reuseAllowed, purgeAllowed, captureDevice);
            _inputCollectionCollection[sourceCollectionName] = isCollection;
            return;
        }



		/// <summary>
		/// Refuses to remove a source that any product item still references, as counted by
		/// ProductItems. Delete or re-point those items first.
		/// </summary>
		public void DeleteSource(IInputSource sourceToDelete, string sourceCollectionName)
		{
            if (null == _inputCollectionCollection[sourceCollectionName])
            {
                throw new Exception("MIKE:DeleteSource - input source collection " + sourceCollectionName + " does not exist");
            }
			if (sourceToDelete.ProductItems > 0)
			{
                throw new Exception("MIKE:DeleteSource - the input source is still referenced by " + sourceToDelete.ProductItems + " product items");
			}

           
			IInputSourceCollection inputSourceCollection = (InputSourceCollection)_inputCollectionCollection[sourceCollectionName];
			inputSourceCollection.RemoveInputSource(sourceToDelete);
			
			return;
		}


		/// <summary>
		/// Throws both when the name is unknown and when any of the collection's sources still has
		/// product items, as InputSourceCollectionInUse checks across all source types.
		/// </summary>
		public void DeleteInputSourceCollection(string sourceCollectionName)
		{
			if (null != _inputCollectionCollection[sourceCollectionName])
			{
				if (false == this.InputSourceCollectionInUse((InputSourceCollection)_inputCollectionCollection[sourceCollectionName]))
				{
					_inputCollectionCollection.Remove(sourceCollectionName);
				}
				else
				{
					throw new Exception("MIKE:DeleteInputSourceCollection - the input source collection with the name " + sourceCollectionName + " is still in use");
				}
			}
			else
			{
				throw new Exception("MIKE:DeleteInputSourceCollection - no input source collection with the name " + sourceCollectionName + " exists");
			}
			return;
		}


		/// <summary>
		/// Hashtable enumeration has no defined order, so the names come back in no particular
		/// order.
		/// </summary>
		public string[] EnumInputSourceCollections()
		{
			string[] inputCollectionStringArray = new string[_inputCollectionCollection.Count];
            IDictionaryEnumerator ienum = _inputCollectionCollection.GetEnumerator();
			int i = 0;
			while( ienum.MoveNext() )
			{
				inputCollectionStringArray[i] = (string)ienum.Key;
				i++;
			}
			return inputCollectionStringArray;
		}


		public IInputSourceCollection GetInputSourceCollection(string sourceCollectionName)
		{
			if( null == sourceCollectionName )
			{
				throw new Exception("MIKE:GetInputSourceCollection - no input source collection name was provided");
			}
			if( null == _inputCollectionCollection[sourceCollectionName] )
			{
				throw new Exception("MIKE:GetInputSourceCollection - input source collection " + sourceCollectionName + " does not exist");
			}

			return _inputCollectionCollection[sourceCollectionName] as IInputSourceCollection;
		}


		public void AddSources(ISource[] sourcesArray, string sourceCollectionName, string workflowName)
		{
			if (null == _inputCollectionCollection[sourceCollectionName])
			{
				throw new Exception("MIKE:AddSources - input source collection " + sourceCollectionName + " does not exist");
			}

			bool reuseData = ((IInputSourceCollection) _inputCollectionCollection[sourceCollectionName]).AllowReuse;

			for (int i = 0; i < sourcesArray.Length; i++)
			{
				// The factory wraps each ISource in a new input source carrying the workflow, the
				// collection name, the collection's reuse flag and the session, and the collection
				// appends it.
				IInputSource newItem = _sourceFactory.New(sourcesArray[i], workflowName, sourceCollectionName, reuseData, _session);
				((InputSourceCollection)_inputCollectionCollection[sourceCollectionName]).AddInputSource(newItem);
			}
			return;
		}

		/// <summary>Adds one source to the input source collection and answers the input source made of it.</summary>
		public IInputSource AddSource(ISource source, string sourceCollectionName, string workflowName)
		{
			// Relies on AddSources appending: the new input source is taken as the last element of
			// the GetSources result, which InputTypesFilter filters.
			AddSources(new ISource[] { source }, sourceCollectionName, workflowName);
			IInputSource[] inputSources = GetSources(sourceCollectionName);
			return inputSources[inputSources.Length - 1];
		}

		/// <summary>
		/// Like AddSources, but each new input source goes to InsertInputSource with the same
		/// index.
		/// </summary>
		public void InsertInputSources(int index, ISource[] sourcesArray, string sourceCollectionName, string workflowName)
		{
			if (null == _inputCollectionCollection[sourceCollectionName])
			{
				throw new Exception("MIKE:AddSources - input source collection " + sourceCollectionName + " does not exist");
			}

			bool reuseData = ((IInputSourceCollection) _inputCollectionCollection[sourceCollectionName]).AllowReuse;

			for (int i = 0; i < sourcesArray.Length; i++)
			{
				IInputSource newItem = _sourceFactory.New(sourcesArray[i], workflowName, sourceCollectionName, reuseData, _session);
				((InputSourceCollection)_inputCollectionCollection[sourceCollectionName]).InsertInputSource(index, newItem);
			}
			return;
		}

		/// <summary>
		/// Copied onto a collection each time NumberOfSources, GetSources or
		/// GetProductsForSourceCollection read it. Internal scans set the collection to All
		/// instead, and the next read through these methods restores this value.
		/// </summary>
		public InputSourceFilter InputTypesFilter
		{
			get
			{
				return _inputSourceFilter;
			}
			set
			{
				_inputSourceFilter = value;
			}
		}


		/// <summary>
		/// The count follows InputTypesFilter, so hidden source types are not counted.
		/// </summary>
		public int NumberOfSources(string sourceCollectionName)
		{
			if( null == _inputCollectionCollection[sourceCollectionName] )
			{
				throw new Exception("MIKE:NumberOfSources - input source collection " + sourceCollectionName + " does not exist");
			}
			
			IInputSourceCollection isCollection = _inputCollectionCollection[sourceCollectionName] as IInputSourceCollection;
			isCollection.SourceTypeFilter = InputTypesFilter;
			return isCollection.NumberOfInputSources;
		}



		public IInputSource[] GetSources(string sourceCollectionName)
		{
			if (null == _inputCollectionCollection[sourceCollectionName])
			{
				throw new Exception("MIKE:GetSources - input source collection " + sourceCollectionName + " does not exist");
			}
			((InputSourceCollection)_inputCollectionCollection[sourceCollectionName]).SourceTypeFilter = InputTypesFilter;
			return ((InputSourceCollection)_inputCollectionCollection[sourceCollectionName]).GetInputSources();
		}



		public void PurgeInputSources(string sourceCollectionName)
		{
			if (null == _inputCollectionCollection[sourceCollectionName])
			{
				throw new Exception("MIKE:PurgeInputSources - input source collection " + sourceCollectionName + " does not exist");
			}
			((InputSourceCollection)_inputCollectionCollection[sourceCollectionName]).PurgeInputSources();
			return;
		}


		/// <summary>
		/// Counts what CopyInputSourceFiles would copy for this collection. A current photobook
		/// instance with quantity above zero supplies its own uncopied sources, and the named
		/// collection is then only checked for existence. Otherwise the count is the collection's
		/// uncopied sources used by an instance with quantity above zero.
		/// </summary>
		public int NumberOfFilesToCopy(string sourceCollectionName)
		{
			if (null == _inputCollectionCollection[sourceCollectionName])
			{
				throw new Exception("MIKE:NumberOfFilesToCopy - input source collection " + sourceCollectionName + " does not exist");
			}
			ISource[] sources = null;
			if (_currentProductInstance is PhotoBookProductInstance && _currentProductInstance.Quantity > 0 )
			{
				IPhotoBookProductInstance prodInstance = _currentProductInstance as PhotoBookProductInstance;
				sources = prodInstance.GetUncopiedSources();
			}
			else
			{
				sources = GetSourcesWithUncopiedFiles(sourceCollectionName);
			}

			return sources.Length;
		}


		/// <summary>
		/// The files not copied yet of every input source collection: those the selected products use, or with
		/// sourcesOutsideProducts every one, as CopyInputSourceFiles(collections, sourcesOutsideProducts) copies them.
		/// </summary>
		public int NumberOfFilesToCopy(bool sourcesOutsideProducts)
		{
			// Example: two collections, one with 5 uncopied sources and one with 2. With
			// sourcesOutsideProducts true this gives 7 whether or not any product uses them; with
			// false, each collection adds only what NumberOfFilesToCopy(string) counts.
			int count = 0;
			foreach (string sourceCollectionName in EnumInputSourceCollections())
			{
				count += sourcesOutsideProducts ? GetSourcesWithUncopiedFilesWithoutProducts(sourceCollectionName).Length
					: NumberOfFilesToCopy(sourceCollectionName);
			}
			return count;
		}

		/// <summary>
		/// The files, copied or not, of every input source collection that the selected products use (with
		/// sourcesOutsideProducts every file of the collections).
		/// </summary>
		public int NumberOfFilesUsedInProducts(bool sourcesOutsideProducts)
		{
			// Counts input sources, each at most once per collection. A source counts when
			// sourcesOutsideProducts is set or when an instance with quantity above zero uses it;
			// whether its file is copied does not matter.
			int count = 0;
			foreach (string sourceCollectionName in EnumInputSourceCollections())
			{
				IInputSourceCollection isc = _inputCollectionCollection[sourceCollectionName] as IInputSourceCollection;
				// This changes the collection's stored filter. GetSources sets it back from
				// InputTypesFilter on its next call.
				isc.SourceTypeFilter = InputSourceFilter.All;
				foreach (IInputSource inputSource in isc.GetInputSources())
				{
					if (sourcesOutsideProducts || SourceIsUsedInSelectedProducts(inputSource))
					{
						count++;
					}
				}
			}
			return count;
		}

		/// <summary>Stops the copy under way of CopyInputSourceFiles: the files not copied yet stay uncopied.</summary>
		public void CancelCopyInputSourceFiles()
		{
			// The field is read once into a local. The copy thread sets it to null when it
			// finishes, and that could otherwise happen between the null check and the call.
			IParallelSourceCopier sourceCopier = _sourceCopier;
			if (sourceCopier != null)
			{
				sourceCopier.CancelSourceCopy();
			}
		}

		/// <summary>Stops the background copying of the session's files (the copy that follows is CopyInputSourceFiles').</summary>
		public void TerminateBackgroundCopyOperations()
		{
			StopBackgroundCopyFilesMinion();
		}

		/// <summary>
		/// Starts a copy that the client drives one file at a time. It returns every uncopied
		/// source of the collection, used by a product or not, and the client passes it back with
		/// indexes 0 to Length - 1 to CopySingleInputSourceFile.
		/// </summary>
		public ISource[] PrepareForClientDrivenInputSourceFileCopy(string sourceCollectionName)
		{
            if (null == _inputCollectionCollection[sourceCollectionName])
            {
                throw new Exception("MIKE:PrepareForClientDrivenInputSourceFileCopy - input source collection " + sourceCollectionName + " does not exist");
            }

			ISource[] sources = this.GetSourcesWithUncopiedFilesWithoutProducts(sourceCollectionName);
			EventLogger.LogInfo("PrepareForClientDrivenInputSourceFileCopy - need to copy " + sources.Length.ToString() + " files for sources with uncopied files for order " + this.CurrentOrderID.ToString());

			for (int i = 0; i < sources.Length; i++)
			{
				// Background-capture sources are refused with an exception. Only the event-driven
				// CopyInputSourceFiles path waits on their capture events.
				if (sources[i] is IMonitorBackgroundCapture )
				{
					throw new Exception("MIKE:PrepareForClientDrivenInputSourceFileCopy - input source collection " + sourceCollectionName + " contains unsupported background capture source");
				}
			}

	        // Remove any background copies already queued because it is no longer needed.
            // The files already copied to the orderassets directory will be copied or
            // cleaned up when the final product order is created.
            if (null != _backgroundCopyFilesQueueSync)
            {
                // The queue is rebuilt under its lock. Entries matching any returned source are
                // dropped so the minion does not pick up a file the client will copy, and the rest
                // are enqueued again in their old order.
                lock (_backgroundCopyFilesQueueSync.SyncRoot)
                {
                    ArrayList left = new ArrayList();
                    IEnumerator Enumerator = _backgroundCopyFilesQueueSync.GetEnumerator();
                    while(Enumerator.MoveNext())
                    {
                        bool keep = true;
                        for( int i = 0; i < sources.Length; i++ )
                        {
                            if( Enumerator.Current.Equals( sources[i] ) )
                            {
                                keep = false;
                                break;
                            }
                        }
                        if( keep )
                        {
                            left.Add(Enumerator.Current);
                        }
                    }
                    _backgroundCopyFilesQueueSync.Clear();
                    if (left.Count > 0)
                    {
                        for (int j = 0; j < left.Count; j++)
                        {
                            _backgroundCopyFilesQueueSync.Enqueue(left[j]);
                        }
                    }
                }
            }

			return sources;
        }


		/// <summary>
		/// Copies one file of the array from PrepareForClientDrivenInputSourceFileCopy and answers
		/// the event args to report. A source already copied is not copied again, so a repeated
		/// index only reports again.
		/// </summary>
		public CopyInputSourceFilesEventArgs CopySingleInputSourceFile(ISource[] sources, int index)
		{
			// Only do copy if it has not been done yet on earlier call
            if (null == sources[index].CopiedFileName)
            {
                try
                {
                    sources[index].WriteDataToFile(CurrentOrderID, false);
                    EventLogger.LogDebug("CopySingleInputSourceFile - copied file for source = " + sources[index].OriginalFileName + " to file with name = " + sources[index].CopiedFileName);
                }
                catch (Exception ex)
                {
                    EventLogger.LogErr("CopySingleInputSourceFile - exception copying file for source with name = " + sources[index].OriginalFileName + ", exception = " + ex.ToString());
                }
            }

			// Determine the progress event to send based on the results of copying for the source

            CopyInputSourceFilesEventArgs cisfe;
            // Example with 3 sources: index 0 copied gives Progress with 1 of 3 done. Index 1
            // failing gives Error with count 1 and that file's original name, because an error
            // reports index rather than index + 1.
            if (sources[index].CopiedFileName == null)
            {
                cisfe = new CopyInputSourceFilesEventArgs(CopyInputSourceFilesEventArgs.CopyInputSourceFilesEventType.CopyInputSourceFilesError, sources.Length, index, sources[index].OriginalFileName, CopyInputSourceFilesEventArgs.CopyInputSourceFilesCompletionStatus.NotCompletedYet);
            }
            else
            {
                cisfe = new CopyInputSourceFilesEventArgs(CopyInputSourceFilesEventArgs.CopyInputSourceFilesEventType.CopyInputSourceFilesProgress, sources.Length, index + 1, null, CopyInputSourceFilesEventArgs.CopyInputSourceFilesCompletionStatus.NotCompletedYet);
            }
			return cisfe;
        }


		/// <summary>
		/// Single-collection form of the list overload; same rules, with sources outside products
		/// left out.
		/// </summary>
		public void CopyInputSourceFiles(string sourceCollectionName)
		{
			ArrayList list = new ArrayList();
			list.Add(sourceCollectionName);
			CopyInputSourceFiles(list);
		}



		public void CopyInputSourceFiles(ArrayList collectionsToCopy)
		{
			CopyInputSourceFiles(collectionsToCopy, false);
		}

		/// <summary>
		/// Copies the files of the collections' sources not copied yet: those that the selected products use, or with
		/// sourcesOutsideProducts every one of them, as the client-driven copy takes them.
		/// </summary>
		public void CopyInputSourceFiles(ArrayList collectionsToCopy, bool sourcesOutsideProducts)
		{
			// _sources is rebuilt here and shared with ConnectToCaptureEvents, the scan handlers
			// and the copy thread. It must not change again until a completion path sets it back
			// to null.
			_sources = new ISource[0];
			foreach (string sourceCollectionName in collectionsToCopy)
			{
				if (null == _inputCollectionCollection[sourceCollectionName])
				{
					throw new Exception("MIKE:CopyInputSourceFiles - input source collection " + sourceCollectionName + " does not exist");
				}

				// For each named collection, the current photobook instance's uncopied sources are
				// appended when it has quantity above zero. So with several collections, its
				// sources are added once per collection.
				if (_currentProductInstance is PhotoBookProductInstance && _currentProductInstance.Quantity > 0 )
				{
					var sources = _sources.Concat(((PhotoBookProductInstance)_currentProductInstance).GetUncopiedSources());
					_sources = sources.ToArray();
				}
				else
				{
					var sources = _sources.Concat(sourcesOutsideProducts ? GetSourcesWithUncopiedFilesWithoutProducts(sourceCollectionName)
						: GetSourcesWithUncopiedFiles(sourceCollectionName));
					_sources = sources.ToArray();
				}
			}

			// The capture device of the first named collection decides the copy thread count in
			// CopyFiles, so collectionsToCopy must hold at least one name.
			var inputSourceCollection = (InputSourceCollection)_inputCollectionCollection[collectionsToCopy[0]];
			_sourcesDevice = inputSourceCollection.CaptureDevice;

			EventLogger.LogInfo("CopyInputSourceFiles - need to copy " + _sources.Length.ToString() + " files for sources with uncopied files for order " + this.CurrentOrderID.ToString());

			// Determine if there is a background copy operation of a file in process (i.e. a preview background scan).
			ConnectToCaptureEvents();

			// If the scan operation has a preview enabled see that it completes before doing
			// the rest of the copying. Otherwise do the cpies now.

			if (_scanSourceIndex < 0)
			{
                // With no background-capture source to wait for, the copy thread starts now.
                // Otherwise the scan source's write-file completion starts it, or completes the
                // operation when that source is the only one.
                if (_sources.Length > 0)
                {
                    InitiateCopyFilesThread();
                }
                else
                {
                    // Nothing to copy: Complete is sent at once with 0 of 0 and no Started event
                    // before it, and the operation state is reset for the next call.
                    SendCopyInputSourceFilesEvent(CopyInputSourceFilesEventArgs.CopyInputSourceFilesEventType.CopyInputSourceFilesComplete, _sources.Length, _sources.Length,
                        null, CopyInputSourceFilesEventArgs.CopyInputSourceFilesCompletionStatus.CompletedSuccessfully);
                    _scanSourceIndex = INVALID_SCAN_SOURCE_INDEX;
                    _startCopyFilesEventSent = false;
                    _sources = null;
                }
			}
			return;
		}


		/// <summary>
		/// Asks the minion to copy one source's file ahead of the order. It returns quietly when
		/// there is no source, the file is already copied, the queue is gone (minion stopped or
		/// never made), or the source is a scan source.
		/// </summary>
		public void SetupToCopyFileForSource(IInputSource inputSource)
		{
            if (null == inputSource)
            {
                return;
            }

			// If there is a copied file name already do not do the copy operation again.

            if( null != inputSource.Source.CopiedFileName )
            {
                return;
            }

			// If the background queue has not been set up due to problems do not attempt the extra copy operation.

            if (null == _backgroundCopyFilesQueueSync)
            {
                return;
            }

			// It is not necessary to do the copying operation ahead of time for scan sources. There is special
			// logic in the session to handle the copy files events properly for scan sources so just return as is.
			// It is not necessary to report any error for this condition.

			var scanImageSource = inputSource.Source as IScanImageSource;
			if( scanImageSource != null )
			{
				return;
			}

            try
            {
                lock (_backgroundCopyFilesQueueSync.SyncRoot)
                {
                    // Contains and Enqueue under one lock keep concurrent callers from queuing the
                    // same source twice.
                    if (!_backgroundCopyFilesQueueSync.Contains(inputSource.Source))
                    {
                        _backgroundCopyFilesQueueSync.Enqueue(inputSource.Source);
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogger.LogErr("SetupToCopyFileForSource - exception enqueing an input source file copy, exception = " + ex.ToString());
            }

			// Each call also scans the order folder tree and makes any read-only file writable.
			MakeFilesInOrderDirectoryWritable();
            return;
        }

		/// <summary>
		/// Same rules for a compound input. The source queued is the one behind the
		/// ProductInputImage of its layout info, read as ProductEdits; an input without a
		/// ProductInputImage returns at once.
		/// </summary>
		public void SetupToCopyFileForSource(IProductCompoundInput input)
		{
			if (input == null)
			{
				return;
			}

			if (((IProductCompoundInputLayoutInfo)input).ProductInputImage == null)
			{
				return;
			}

			var productEdits = ((IProductCompoundInputLayoutInfo)input).ProductInputImage as ProductEdits;
			
			// If there is a copied file name already do not do the copy operation again.

			if (((ISource)productEdits.Source.Source).CopiedFileName != null)
			{
				return;
			}

			// If the background queue has not been set up due to problems do not attempt the extra copy operation.

			if (_backgroundCopyFilesQueueSync == null)
			{
				return;
			}

			// It is not necessary to do the copying operation ahead of time for scan sources. There is special
			// logic in the session to handle the copy files events properly for scan sources so just return as is.
			// It is not necessary to report any error for this condition.

			var scanImageSource = productEdits.Source.Source as IScanImageSource;
			if (scanImageSource != null)
			{
				return;
			}

			try
			{
				lock (_backgroundCopyFilesQueueSync.SyncRoot)
				{
					if (!_backgroundCopyFilesQueueSync.Contains(productEdits.Source.Source))
					{
						_backgroundCopyFilesQueueSync.Enqueue(productEdits.Source.Source);
					}
				}
			}
			catch (Exception ex)
			{
				EventLogger.LogErr("SetupToCopyFileForSource - exception enqueing an input source file copy, exception = " + ex.ToString());
			}

			MakeFilesInOrderDirectoryWritable();
			return;
		}


		public IDevice GetSourceCollectionCaptureDevice(string sourceCollectionName)
		{
			if (null == _inputCollectionCollection[sourceCollectionName])
			{
				throw new Exception("GetSourceCollectionCaptureDevice - input source collection " + sourceCollectionName + " does not exist");
			}
			InputSourceCollection isc = (InputSourceCollection)_inputCollectionCollection[sourceCollectionName];
			return isc.CaptureDevice;
		}

		#endregion IInputSourceMgmt (base interface) implementation

		#region IInputSourceMgmt3 implementation

		/// <summary>
		/// Clearing this only stops the minion from taking new queue entries; a file being written
		/// when it changes finishes first.
		/// </summary>
		public bool BackgroundFileCopyingActive
		{
			get
			{
				return _backgroundFileCopyingActive;
			}
			set
			{
				_backgroundFileCopyingActive = value;
			}

		}



		/// <summary>
		/// True when any collection that keeps a purged-ID list holds this ID. Collections without
		/// IInputSourcePurgedInputsSupport are skipped, not treated as false.
		/// </summary>
		public bool WasSourcePurged(InputSourceIdentifier inputSourceID)
		{
			bool returnVal = false;
			IDictionaryEnumerator ienum = _inputCollectionCollection.GetEnumerator();
			while (ienum.MoveNext())
			{
                IInputSourcePurgedInputsSupport inputList = ((IInputSourceCollection)ienum.Value) as IInputSourcePurgedInputsSupport;
				if (null != inputList && inputList.PurgedInputSourceIDs.Contains(inputSourceID))
				{
					returnVal = true;
					break;
				}
			}
			return returnVal;
		}



		#endregion IInputSourceMgmt3 implementation

		#region IProductMgmt2 implementation



		/// <summary>
		/// Settable so a deserialized object can be given a session before use;
		/// RestoreFromCrashCheckPt sets the field directly.
		/// </summary>
		public ISession Session
		{
			get
			{
                return _session;
            }
			set
			{
				_session = value;
			}
		}


        /// <summary>
        /// Optional. When it is null, product creation, adjustment, pricing and order preparation
        /// skip their helper calls.
        /// </summary>
        public IProductSetupHelper ProductSetupHelper
        {
            get
            {
                return _productSetupHelper;
            }
            set
            {
                _productSetupHelper = value;
            }
        }

        /// <summary>Prices the product again through the product setup helper (after a reroute changed its destination or service level).</summary>
        public void AdjustProductPricing(IProductInstance instance, bool reroutingProduct = false)
        {
            // Only a helper that implements IProductSetupHelper4 can reprice. With any other
            // helper, or none, this does nothing.
            IProductSetupHelper4 setupHelper = _productSetupHelper as IProductSetupHelper4;
            if (setupHelper != null)
            {
                setupHelper.AdjustProductPricing(instance, reroutingProduct);
            }
        }



		#endregion IProductMgmt2 implementation

		#region IProductMgmt implementation



		/// <summary>
		/// Builds a new item for the source and carries over the edits of a template item: the one
		/// given, or else the source's most recently edited item. With no template, or a template
		/// without an item data supplier, the new item gets no edits and no removal list.
		/// </summary>
		public IProductItem CreateItem(IProductItem itemToUse, IInputSource source, string productID, string productDestination, string workflowName, string[] clientSpecifiedEditsToRemove = null)
		{
			IProductItem productItemToUse = null;
			if (null == itemToUse)
			{
				productItemToUse = source.MostRecentlyEditedProductItem();
			}
			else
			{
				productItemToUse = itemToUse;
			}

			ProductEdits pe = null;
			string[] editsToRemove = null;
			if (productItemToUse != null)
			{
				IProductItem2 productItem2 = productItemToUse as IProductItem2;
				if (null != productItem2 && productItem2.HasItemDataSupplier)
				{
					// A null client list means the configured "Edits To Remove" list is used.
					// String.Split does not trim, so a configured "A, B" yields "A" and " B".
					if (null == clientSpecifiedEditsToRemove)
					{
						string s = Velneto.RetailPlatform.Config.Cfg.GetString("AppObjectsSettings\\MIKE", "Edits To Remove");
						editsToRemove = s.Split(',');
					}
					else
					{
						editsToRemove = clientSpecifiedEditsToRemove;
					}

					bool hasCrop = false;
					if (editsToRemove != null && editsToRemove.Length > 0)
					{
						foreach(string edit in editsToRemove)
						{
							if(edit == EditNames.CropName || edit == EditNames.ProductInputCropName)
							{
								hasCrop = true;
								break;
							}
						}
					}
					// When either crop edit name is on the removal list, the template edits are
					// read through ItemDataSupplierNoForceDefaultCrop instead of ItemDataSupplier.
					if(hasCrop)
					{
						pe = (ProductEdits)productItem2.ItemDataSupplierNoForceDefaultCrop;
					}
					else
					{
						pe = (ProductEdits)productItem2.ItemDataSupplier;
					}
				}
			}
			return CreateNewItem(source, productID, productDestination, workflowName, pe, editsToRemove);
		}


        /// <summary>
        /// Variant that takes the edits directly, and null edits throw. The configured removal list
        /// is used unless the caller passes one, and the item is registered in the item collection
        /// as CreateNewItem does.
        /// </summary>
        public IProductItem CreateItem(ImageEdits imageEdits, IInputSource source, string productID,
            string productDestination, string workflowName, string[] clientSpecifiedEditsToRemove)
        {
            if( null == imageEdits )
            {
                throw new Exception("CreateItem - No ImageEdits object provided for the call to this method");
            }
            ProductEdits pe = new ProductEdits(imageEdits);
            string[] editsToRemove = null;
            if( null == clientSpecifiedEditsToRemove )
            {
                // There were no items specified in the call to this method so see if there is a list in the
                // configuration file for MIKE and then this is considered the default list of edits to remove.

                string s = Velneto.RetailPlatform.Config.Cfg.GetString("AppObjectsSettings\\MIKE", "Edits To Remove");
                editsToRemove = s.Split(',');
            }
            else
            {
                // A non-null value was passed in to this method so use it instead of the default list

                editsToRemove = clientSpecifiedEditsToRemove;
            }

            IProductItem item = _itemFactory.New(source, productID, productDestination, workflowName,
                imageEdits, editsToRemove, _session);
            _productItemCollection.AddItem(item);
            return item;
		}


        /// <summary>
        /// Refuses while any instance still references the item (NumberOfProductRefs with null
        /// counts all of them); remove it from those instances first.
        /// </summary>
        public void DeleteItem(IProductItem itemToDelete)
        {
            if (itemToDelete.NumberOfProductRefs(null) > 0)
            {
                throw new Exception("DeleteItem - Item is still in use by " + itemToDelete.NumberOfProductRefs(null) + " product instances");
            }
            _productItemCollection.RemoveItem(itemToDelete);
        }


		/// <summary>
		/// Walks the collection's sources, filtered by InputTypesFilter, and each source's items. A
		/// null or empty productID or workflowName switches that filter off. productID keeps items
		/// used by at least one instance with that ID; workflowName keeps items whose WorkflowName
		/// equals it exactly.
		/// </summary>
		public IProductItem[] GetItems(string inputSourceCollectionName, string productID, string workflowName)
		{
			if( null == inputSourceCollectionName || inputSourceCollectionName.Length <= 0 )
			{
				throw new Exception("GetItems - No input source collection was provided");
			}
			if( false == _inputCollectionCollection.Contains( inputSourceCollectionName ) )
			{
				throw new Exception("GetItems - The input source collection specified does not exist");
			}
			ArrayList items = new ArrayList();
			bool includeInputProducts = false;
			bool includeWorkflowItems = false;
			if( null != productID && productID.Length > 0 )
			{
				includeInputProducts = true;
			}
			if( null != workflowName && workflowName.Length > 0 )
			{
				includeWorkflowItems = true;
			}
			IInputSource[] sources = null;
			int i = -1;
			int j = -1;
			IProductItem[] itemsForSource = null;
			try
			{
				sources = this.GetSources(inputSourceCollectionName);
				for( i = 0; i < sources.Length; i++)
				{
					itemsForSource = sources[i].GetProductItems();
					for( j = 0; j < itemsForSource.Length; j++ )
					{
						IProductItem item = itemsForSource[j];
						if( includeInputProducts == false || ItemUsedInProducts( item, productID ) == true )
						{
							if( includeWorkflowItems == false || workflowName.Equals( item.WorkflowName ) == true )
							{
								items.Add( item );
							}
						}
					}
				}
			}
			catch( Exception ex1 )
			{
				// The i and j logged here show which source and which item the failure hit before
				// the exception is thrown again.
				EventLogger.LogErr("GetItems exception: {0}", ex1.ToString());
				EventLogger.LogErr("GetItems({0},{1},{2})", inputSourceCollectionName, productID, workflowName);
				EventLogger.LogErr("sources {0}", sources == null ? "is null" : sources.Length.ToString());
				EventLogger.LogErr("i={0}, j={1}", i, j);
				EventLogger.LogErr("itemsForSource {0}", itemsForSource == null ? "is null" : itemsForSource.Length.ToString());
				throw ex1;
			}
			return (IProductItem[])items.ToArray(typeof(IProductItem));
		}

		/// <summary>
		/// Same filters as the collection form, but over every item made in the session, in the
		/// order the item collection holds them.
		/// </summary>
		public IProductItem[] GetItems(string productID, string workflowName)
		{
			ArrayList items = new ArrayList();
			bool includeInputProducts = false;
			bool includeWorkflowItems = false;
			if( null != productID && productID.Length > 0 )
			{
				includeInputProducts = true;
			}
			if( null != workflowName && workflowName.Length > 0 )
			{
				includeWorkflowItems = true;
			}
			for( int i = 0; i < _productItemCollection.NumberOfItems; i++ )
			{
				IProductItem item = _productItemCollection[i];
				if( includeInputProducts == false || ItemUsedInProducts( item, productID ) == true )
				{
					if( includeWorkflowItems == false || workflowName.Equals( item.WorkflowName ) == true )
					{
						items.Add( item );
					}
				}
			}
			return (IProductItem[])items.ToArray(typeof(IProductItem));
		}



		/// <summary>
		/// The items of the workflow that the product uses or that no product uses yet (as GetItems(productID, workflowName),
		/// with the items not chosen for any product).
		/// </summary>
		public IProductItem[] GetAllItems(string productID, string workflowName)
		{
			// Example: with productID "P", an item used only by "Q" instances is left out. An item
			// used by a "P" instance, or by no instance at all, is kept, so unchosen items stay
			// available for the product.
			ArrayList items = new ArrayList();
			for( int i = 0; i < _productItemCollection.NumberOfItems; i++ )
			{
				IProductItem item = _productItemCollection[i];
				if( null == workflowName || workflowName.Length <= 0 || workflowName.Equals( item.WorkflowName ) )
				{
					if( null == productID || productID.Length <= 0 || item.NumberOfProductRefs( null ) == 0 || ItemUsedInProducts( item, productID ) )
					{
						items.Add( item );
					}
				}
			}
			return (IProductItem[])items.ToArray(typeof(IProductItem));
		}

		/// <summary>
		/// Only photo gifting instances take a new ID; others are ignored. The setup helper is then
		/// told about the instance as though it were new.
		/// </summary>
		public void ChangeProductID(IProductInstance instance, string productID)
		{
			PhotoGiftingProductInstance pi = instance as PhotoGiftingProductInstance;
			if( null != pi )
			{
				pi.ProductID = productID;
				SetupNewProduct(instance);
			}
		}



		/// <summary>
		/// These overloads differ only in the optional config suffix and service level; all reach
		/// the full overload below.
		/// </summary>
		public IProductInstance CreateProduct( string productID, string destination, string mediaType, string workflowName )
		{
            return CreateProduct(productID, null, destination, mediaType, workflowName, INVALID_SERVICE_LEVEL);
        }

		public IProductInstance CreateProduct( string productID, string destination, string mediaType, string workflowName, int serviceLevel )
		{
            return CreateProduct(productID, null, destination, mediaType, workflowName, serviceLevel);
        }

        public IProductInstance CreateProduct(string productID, string productIDConfigLookupSuffix, string destination, string mediaType, string workflowName)
        {
            return CreateProduct(productID, productIDConfigLookupSuffix, destination, mediaType, workflowName, INVALID_SERVICE_LEVEL);
        }

        /// <summary>
        /// Creates the instance in the holding tank, not the order, so AddProduct or InsertProduct
        /// must follow for it to count. A failure in the factory or in setting the attribute is
        /// wrapped and thrown, and nothing reaches the tank. SetupNewProduct logs its own failures
        /// instead of throwing.
        /// </summary>
        public IProductInstance CreateProduct(string productID, string productIDConfigLookupSuffix, string destination, string mediaType, string workflowName, int serviceLevel)
        {
            IProductInstance instance = null;

            try
            {
                instance = _instanceFactory.New(productID, productIDConfigLookupSuffix, destination, mediaType, workflowName, _session, null);
                if (INVALID_SERVICE_LEVEL != serviceLevel)
                {
                    instance.SetAttribute("serviceLevel", serviceLevel);
                }
                SetupNewProduct(instance);
            }
            catch( Exception ex )
            {
                throw new Exception("MIKE:CreateProduct - exception building new product instance", ex);
            }
            
			// Only an instance built without error is added to the tank; DeleteProduct later
			// expects to find it there.
			_productInstanceHoldingTank.AddInstance(instance);
            return instance;
        }

		/// <summary>
		/// Same as the full overload, but the factory is given content information and there is no
		/// config suffix.
		/// </summary>
		public IProductInstance CreateProduct( string productID, string destination, string mediaType, string workflowName, int serviceLevel, IContentInfo contentInfo )
		{
			IProductInstance instance = null;

			try
			{
				instance = _instanceFactory.New(productID, destination, mediaType, workflowName, _session, contentInfo );
				if( INVALID_SERVICE_LEVEL != serviceLevel )
				{
					instance.SetAttribute("serviceLevel", serviceLevel);
				}
				SetupNewProduct(instance);
			}
			catch( Exception ex )
			{
				throw new Exception("MIKE:CreateProduct - exception building new product instance", ex);
			}
            
			_productInstanceHoldingTank.AddInstance(instance);
			return instance;
		}

		public IProductInstance CreateProduct( string productID, string destination, string mediaType, string workflowName, int serviceLevel, IContent contentObj )
		{
			// A content service failure gives null here, and the product is then created with null
			// content information rather than failing.
			IContentInfo contentInfoObj = GetContentInfoObj(contentObj);
			return this.CreateProduct( productID, destination, mediaType, workflowName, serviceLevel, contentInfoObj );
		}

		/// <summary>
		/// Makes one single-item instance per source of the collection (those passing
		/// InputTypesFilter). Each instance is left in the holding tank, and then all are numbered
		/// with AssignSequenceNumbersToProducts. Each item copies the edits of its source's most
		/// recently edited item, as CreateItem does without a template.
		/// </summary>
		public IProductInstance[] CreateProducts(string productID, string destination, string mediaType, string workflowName, string sourceCollectionName)
		{
			IProductInstance[] instancesArray = new IProductInstance[0];
			try
			{
				IInputSource[] sources = this.GetSources(sourceCollectionName);
				instancesArray = new IProductInstance[sources.Length];
                
				if (sources.Length > 0)
				{
					// Build collection of 1 to 1 non rotated relationship instances
					// for the source collection specified which can be used to build
					// photos, wallets, or cards.
					for (int i = 0; i < sources.Length; i++)
					{
						IProductItem item = null;
						IProductItem item2 = this.CreateItem(item, sources[i], productID, destination, workflowName, null);
						IProductInstance instance = _instanceFactory.New(productID, destination, mediaType, workflowName, _session, null);
						SetupNewProduct(instance);
						instance.AddProductItem(item2);
						instancesArray[i] = instance;
						
						_productInstanceHoldingTank.AddInstance(instance);
					}
				}

				// Need to set the sequence number for the items
				AssignSequenceNumbersToProducts(instancesArray);

				EventLogger.LogInfo("Created " + instancesArray.Length + " products for input source collection name = " + sourceCollectionName);
			}
			catch (Exception ex)
			{
				throw new Exception("MIKE:CreateProducts - exception building product instance collection", ex);
			}
			return instancesArray;
		}



		/// <summary>
		/// Only an instance with no items, outside the order collection and present in the holding
		/// tank can be deleted. RemoveProductFromHoldingTank throws for one missing from the tank,
		/// and the instance is disposed last.
		/// </summary>
		public void DeleteProduct( IProductInstance instanceToDelete )
		{
			if( instanceToDelete.NumberOfItemsInProduct > 0 )
			{
				throw new Exception("MIKE:DeleteProduct - Instance is still in use by " + instanceToDelete.NumberOfItemsInProduct + " product items");
			}
			if( _productInstanceCollection.FindInstance( instanceToDelete ) >= 0 )
			{
				throw new Exception("MIKE:DeleteProduct - Instance is still in the collection of product instances");
			}
			RemoveProductFromHoldingTank( instanceToDelete );
			IDisposable d = instanceToDelete as IDisposable;
			if( null != d )
			{
				d.Dispose();
			}
		}



		/// <summary>
		/// Moves an instance from the holding tank into the order, throwing if it is not in the
		/// tank, and makes it the current instance.
		/// </summary>
		public void AddProduct(IProductInstance productInstance)
		{
			RemoveProductFromHoldingTank( productInstance );
			_productInstanceCollection.AddInstance( productInstance );
			_currentProductInstance = productInstance;
			try
			{
				// Every bundle is told about the new instance. The whole loop is inside one try,
				// so a bundle that throws also stops the notices to the bundles after it.
				for( int i = 0; i < _productBundles.Count; i++ )
				{
					IProductBundle productBundle = _productBundles[i] as IProductBundle;
					if( null != productBundle )
					{
						productBundle.ProductAdded( productInstance );
					}
				}
			}
			catch( Exception ex )
			{
				EventLogger.LogErr("AddProduct -  exception informing IProductBundle entries about the new product instance, exception = " + ex.ToString());
			}
			return;
		}

		/// <summary>
		/// Reverse of AddProduct, with each of the three steps catching its own errors. A failure
		/// removing from the order collection does not stop the move to the holding tank or the
		/// bundle notices. _currentProductInstance is not changed here.
		/// </summary>
		public void RemoveProduct(IProductInstance instanceToRemove)
		{
			// DO not throw on exceptions since this could mess product addition and removal where
			// the product removal got stuck because it never makes it in the collections

			try
			{
				_productInstanceCollection.RemoveInstance( instanceToRemove );
			}
			catch( Exception ex1 )
			{
				EventLogger.LogWarn("RemoveInstance -  exception removing the instance from the product instance collection, exception = " + ex1.ToString());
			}
			try
			{
				_productInstanceHoldingTank.AddInstance( instanceToRemove );
			}
			catch( Exception ex2 )
			{
				EventLogger.LogErr("AddInstance -  exception adding the instance to the product instance holding tank, exception = " + ex2.ToString());
			}
			try
			{
				for( int i = 0; i < _productBundles.Count; i++ )
				{
					IProductBundle productBundle = _productBundles[i] as IProductBundle;
					if( null != productBundle )
					{
						productBundle.ProductRemoved( instanceToRemove );
					}
				}
			}
			catch( Exception ex )
			{
				EventLogger.LogErr("RemoveProduct -  exception informing IProductBundle entries about a removed product instance, exception = " + ex.ToString());
			}
			return;
		}
        
		/// <summary>
		/// Moves newProduct from the holding tank to just before or after existingProduct. Unlike
		/// AddProduct, bundles are not told and the current instance does not change.
		/// </summary>
		public void InsertProduct(IProductInstance existingProduct, IProductInstance newProduct, bool insertAfter)
		{
			RemoveProductFromHoldingTank( newProduct );
			_productInstanceCollection.InsertInstance( existingProduct, newProduct, insertAfter );
			return;
		}
        
		/// <summary>
		/// Also writes SequenceNumber on each returned instance, numbering within this result only,
		/// so a filtered call renumbers those instances.
		/// </summary>
		public IProductInstance[] GetProducts(string productID, string workflowName)
		{
			IProductInstance [] productList = _productInstanceCollection.GetInstances( productID, workflowName );
			AssignSequenceNumbersToProducts(productList);
			return productList;
		}


		/// <summary>
		/// Gathers every instance that references any item of the source, once each even when
		/// several items lead to it. Duplicates are detected by
		/// ProductInstanceFromCollection.Equals, which compares the instance only.
		/// </summary>
		public IProductInstance[] GetProductsForSource(InputSourceIdentifier InputSourceID, string WorkflowName)
		{
			if( null == InputSourceID )
			{
				throw new Exception("MIKE:GetProductsForSource - No input source ID was provided");
			}
			bool filterForWorkflow = false;
			if( null != WorkflowName && WorkflowName.Length > 0 )
			{
				filterForWorkflow = true;
			}
			ArrayList prodList = new ArrayList();
			IInputSource refSrc = ConvertInputSourceID( InputSourceID );
			IProductItem[] itms = refSrc.GetProductItems();
			foreach( IProductItem itm in itms )
			{
				IProductInstance[] prods = itm.ProductRefs;
				int i = 0;
				for( i = 0; i < prods.Length; i++ )
				{
					if( filterForWorkflow == false || WorkflowName.Equals( prods[i].WorkflowName ) == true )
					{
						// FindInstance gives the instance's position in the order collection, and
						// that position is the sort key for the result.
						ProductInstanceFromCollection prod = new ProductInstanceFromCollection( _productInstanceCollection.FindInstance( prods[i] ), prods[i] );
						if( false == prodList.Contains( prod ) )
						{
							prodList.Add( prod );
						}
					}
				}
			}
			// Instances that FindInstance does not place at zero or above, such as those in the
			// holding tank, sort ahead of those it does.
			prodList.Sort();
			
            IProductInstance[] prodArr = new IProductInstance[prodList.Count];
            for (int j = 0; j < prodList.Count; j++)
            {
                prodArr[j] = ((ProductInstanceFromCollection)prodList[j]).ProductInstance;
            }
			return prodArr;
		}

		/// <summary>
		/// As the overload above, with an extra exact match on ProductID when productID is given.
		/// </summary>
		public IProductInstance[] GetProductsForSource(InputSourceIdentifier InputSourceID, string productID, string WorkflowName)
		{
			if( null == InputSourceID )
			{
				throw new Exception("MIKE:GetProductsForSource - No input source ID was provided");
			}
			ArrayList prodList = new ArrayList();
			bool returnInstancesForProduct = false;
			bool filterForWorkflow = false;
			if( null != productID && productID.Length > 0 )
			{
				returnInstancesForProduct = true;
			}
			if( null != WorkflowName && WorkflowName.Length > 0 )
			{
				filterForWorkflow = true;
			}
			IInputSource refSrc = ConvertInputSourceID( InputSourceID );
			IProductItem[] itms = refSrc.GetProductItems();
			foreach( IProductItem itm in itms )
			{
				IProductInstance[] prods = itm.ProductRefs;
				int i = 0;
				for( i = 0; i < prods.Length; i++ )
				{
					if( false == returnInstancesForProduct || productID.Equals( prods[i].ProductID ) == true )
					{
						if( filterForWorkflow == false || WorkflowName.Equals( prods[i].WorkflowName ) == true )
						{
							ProductInstanceFromCollection prod = new ProductInstanceFromCollection( _productInstanceCollection.FindInstance( prods[i] ), prods[i] );
							if( false == prodList.Contains( prod ) )
							{
								prodList.Add( prod );
							}
						}
					}
				}
			}
			prodList.Sort();
			
            IProductInstance[] prodArr = new IProductInstance[prodList.Count];
            for (int j = 0; j < prodList.Count; j++)
            {
                prodArr[j] = ((ProductInstanceFromCollection)prodList[j]).ProductInstance;
            }
			return prodArr;
		}



		/// <summary>
		/// Applies the two overloads' logic to every source of the collection (filtered by
		/// InputTypesFilter). It also numbers the merged, sorted list as GetProducts does.
		/// </summary>
		public IProductInstance[] GetProductsForSourceCollection(string sourceCollectionName, string productID, string workflowName)
		{
			if (null == _inputCollectionCollection[sourceCollectionName])
			{
				throw new Exception("MIKE:GetProductsForSourceCollection - input source collection " + sourceCollectionName + " does not exist");
			}
			ArrayList prodList = new ArrayList();
			bool returnInstancesForProduct = false;
			bool filterForWorkflow = false;
			if( null != productID && productID.Length > 0 )
			{
				returnInstancesForProduct = true;
			}
			if( null != workflowName && workflowName.Length > 0 )
			{
				filterForWorkflow = true;
			}
			IInputSourceCollection isc = (IInputSourceCollection) _inputCollectionCollection[sourceCollectionName];
			isc.SourceTypeFilter = InputTypesFilter;
			IInputSource[] inputSources = GetSources(sourceCollectionName);
			foreach (IInputSource inputSource in inputSources)
			{
				IProductItem[] itms = inputSource.GetProductItems();
				foreach( IProductItem itm in itms )
				{
					IProductInstance[] prods = itm.ProductRefs;
					int i = 0;
					for( i = 0; i < prods.Length; i++ )
					{
						if( false == returnInstancesForProduct || productID.Equals( prods[i].ProductID ) == true )
						{
							if( filterForWorkflow == false || workflowName.Equals( prods[i].WorkflowName ) == true )
							{
								ProductInstanceFromCollection prod = new ProductInstanceFromCollection( _productInstanceCollection.FindInstance( prods[i] ), prods[i] );
								if( false == prodList.Contains( prod ) )
								{
									prodList.Add( prod );
								}
							}
						}
					}
				}
			}
			prodList.Sort();
			
            IProductInstance[] prodArr = new IProductInstance[prodList.Count];
            for (int j = 0; j < prodList.Count; j++)
            {
                prodArr[j] = ((ProductInstanceFromCollection)prodList[j]).ProductInstance;
            }
			AssignSequenceNumbersToProducts(prodArr);
			return prodArr;
		}




		/// <summary>Every product instance of the session, selected or not.</summary>
		public IProductInstance[] GetAllProducts()
		{
			// Returns the instances without numbering them, unlike GetProducts and
			// GetSelectedProducts.
			return _productInstanceCollection.GetInstances(null, null);
		}

		/// <summary>
		/// Which instances count as selected is decided by the collection's GetSelectedInstances.
		/// The result is numbered as GetProducts numbers its result.
		/// </summary>
		public IProductInstance[] GetSelectedProducts()
		{
			IProductInstance[] productsArray = _productInstanceCollection.GetSelectedInstances();
			AssignSequenceNumbersToProducts(productsArray);
			return productsArray;
		}


		/// <summary>
		/// Disposes and drops every instance of the workflow with quantity zero or below, both from
		/// the order and from the holding tank. The item collection then purges the items left
		/// unused.
		/// </summary>
		public void PurgeUnusedProducts(string workflowName)
		{
			IProductInstance[] instancesToDelete = _productInstanceCollection.GetInstances( null, workflowName );
			DeleteUnusedInstancesInSet( instancesToDelete, _productInstanceCollection );
			instancesToDelete = _productInstanceHoldingTank.GetInstances( null, workflowName );
			DeleteUnusedInstancesInSet( instancesToDelete, _productInstanceHoldingTank );

			_productItemCollection.PurgeUnusedProductItems();
			return;
		}

		/// <summary>
		/// Same purge, limited to instances found through the sources of one collection, with the
		/// collection's filter set to All first.
		/// </summary>
		public void PurgeUnusedProductsUsingInputSources(string inputSourceCollectionName)
		{
			if( null == inputSourceCollectionName )
			{
				throw new Exception("MIKE:PurgeUnusedProductsUsingInputSources - no input source collection name was provided");
			}
			if( null == _inputCollectionCollection[inputSourceCollectionName] )
			{
				throw new Exception("MIKE:PurgeUnusedProductsUsingInputSources - input source collection " + inputSourceCollectionName + " does not exist");
			}

			bool instancesMustBeUsed = true;
			IInputSourceCollection isc = _inputCollectionCollection[inputSourceCollectionName] as IInputSourceCollection;
			isc.SourceTypeFilter = InputSourceFilter.All;

			IProductInstance[] instancesToDelete = _productInstanceCollection.GetInstancesUsingInputSources(isc, instancesMustBeUsed);
			DeleteUnusedInstancesInSet( instancesToDelete, _productInstanceCollection );
			instancesToDelete = _productInstanceHoldingTank.GetInstancesUsingInputSources(isc, instancesMustBeUsed);
			DeleteUnusedInstancesInSet( instancesToDelete, _productInstanceHoldingTank );

			_productItemCollection.PurgeUnusedProductItems();
			return;
		}


		/// <summary>
		/// Example: instances to "A" (qty 2), "B" (qty 0), "A" (qty 1) and "C" (qty 1) give ["A",
		/// "C"]. Zero quantities are skipped and each destination is listed once, in order of first
		/// appearance, compared case-sensitively.
		/// </summary>
		public string [] SelectedOutputDestinations(string workflowName)
		{
			IProductInstance[] productsArray = _productInstanceCollection.GetInstances( null, workflowName );

			ArrayList destinations = new ArrayList();
			for (int i = 0; i < productsArray.Length; i++)
			{
				if (productsArray[i].Quantity > 0)
				{
					bool alreadyInList = false;
					for (int j = 0; j < destinations.Count; j++)
					{
						if (((string)destinations[j]).Equals(productsArray[i].ProductDestination))
						{
							alreadyInList = true;
							break;
						}
					}
					if (!alreadyInList)
					{
						destinations.Add(productsArray[i].ProductDestination);
					}
				}
			}
			return (string [])destinations.ToArray(typeof(string));
		}


		/// <summary>
		/// Gives the setup helper a pass over each instance in the cart, meaning quantity above
		/// zero and allowed in the cart. A failure on one instance is logged and the others still
		/// run.
		/// </summary>
		public void AdjustOrder()
		{
			for (int i = 0; i < this._productInstanceCollection.NumberOfInstances; i++)
			{
				IProductInstance productInstance = _productInstanceCollection[i];
				if (productInstance.Quantity > 0 && productInstance.AllowProductInShoppingCart)
				{
					try
					{
                        if (this._productSetupHelper != null)
                        {
                            this._productSetupHelper.AdjustProduct(productInstance);
                        }
					}
					catch (Exception ex2)
					{
						EventLogger.LogErr("AdjustOrder - exception = " + ex2.ToString());
					}
				}
			}
			return;
		}

		/// <summary>
		/// Uses the same instance rule as AdjustOrder. The instance prepares itself before the
		/// helper sees it, and CreateOrder calls this before sorting the cart.
		/// </summary>
		public void PrepareForOrderCreation()
		{
			for (int i = 0; i < this._productInstanceCollection.NumberOfInstances; i++)
			{
				IProductInstance productInstance = this._productInstanceCollection[i];
				if (productInstance.Quantity > 0 && productInstance.AllowProductInShoppingCart)
				{
					try
					{
						productInstance.PrepareForOrderCreation();

                        if(this._productSetupHelper != null)
                        {
                            this._productSetupHelper.PrepareProductForOrder(productInstance);
                        }
						
					}
					catch (Exception ex)
					{
						EventLogger.LogErr("PrepareForOrderCreation - exception when preparing a product instance for order creation, exception = " + ex.ToString());
					}
				}
			}
			return;
		}

		/// <summary>
		/// Returns one item per distinct original file name among the image sources of instances in
		/// the cart. The first item seen for a file wins. Items without a file name or with a
		/// non-image source are skipped. A failure on one instance is logged and the rest of that
		/// instance's items are skipped.
		/// </summary>
		public IProductItem[] GetAllUniqueProductItems()
		{
			ArrayList uniqueList = new ArrayList();
			ArrayList uniqueFiles = new ArrayList();
			IProductItem[] productItemsArray = null;
            string originalFileName = null;

			for (int i = 0; i < this._productInstanceCollection.NumberOfInstances; i++)
			{
				IProductInstance productInstance = this._productInstanceCollection[i];
				if (productInstance.Quantity > 0 && productInstance.AllowProductInShoppingCart)
				{
					try
					{
						productItemsArray = productInstance.GetProductItems();
						// record all the productitems in this instance
						foreach (IProductItem productItem in productItemsArray)
						{
                            originalFileName = productItem.InputSource.Source.OriginalFileName;
                            if (originalFileName != null && false == uniqueFiles.Contains(originalFileName) && (productItem.InputSource.Source as ImageSource) != null)
							{
								uniqueFiles.Add(originalFileName);
								uniqueList.Add(productItem);
							}
						}
					}
					catch (Exception ex)
					{
						EventLogger.LogErr("GetAllUsedProductItems - exception = " + ex.ToString());
					}
				}
			}
			return (IProductItem[])uniqueList.ToArray(typeof(IProductItem));
		}

        /// <summary>
        /// Conversion may finish later. The result arrives through
        /// shoppingCart_OnConvertToOrderEvent, which is subscribed here and removes itself on
        /// completion. A failure while setting up or starting the conversion removes that handler
        /// and throws.
        /// </summary>
        public void CreateOrder()
        {
            // Get shopping cart object

            if (null == _session)
            {
                throw new Exception("MIKE:CreateOrder - no session object to use to access the shopping cart");
            }
            KpkShoppingCart kpkCart = null;
            IConvertToOrder cart = null;
            try
            {
                kpkCart = (KpkShoppingCart)_session.GetBusinessObject("shopping-cart");
                cart = (IConvertToOrder)kpkCart;
            }
            catch (Exception ex)
            {
                throw new Exception("MIKE:CreateOrder - Exception caught accessing shopping cart via session", ex);
            }

			// Get the order accessor object to use to store order information

            IOrderAccessor orderAccessor = null;
            try
            {
				orderAccessor = (IOrderAccessor)_session.GetBusinessObject("order-accessor");
            }
            catch (Exception ex)
            {
                throw new Exception("MIKE:CreateOrder - Exception caught accessing order accessor via session", ex);
            }

			// Stop any background activites to hasten the operation

			BackgroundFileCopyingActive = false;

			// Call prepare for order creation before sorting any items
			
			PrepareForOrderCreation();

            // Sort the cart

            try
            {
                // The cart is sorted with this object as its IComparer; see Compare for how unlike
                // entries are ordered.
                IShoppingCart sc = cart as IShoppingCart;
                if (null != sc)
                {
                    sc.SortCart(this);
                }
                else
                {
                    EventLogger.LogInfo("Could not get the IShoppingCart interface from the session shopping cart");
                }
            }
            catch (Exception ex)
            {
                EventLogger.LogErr("Exception encountered when sorting the shopping cart contents, exception = " + ex.ToString());
            }

            // Convert the cart contents into an order

            try
            {
                this.EventLogger.LogInfo("Begin converting the ShoppingCart contents into order with ID = " + orderAccessor.Order.Id.ToString());
				// Subscribing before the conversion call means no event raised during the call is
				// missed.
				cart.OnConvertToOrderEvent += new ConvertToOrderEventHandler(shoppingCart_OnConvertToOrderEvent);
			
				// Determine which convert to order operation performance method should be used. The default is to use the
				// background enabled call to do the convert to order call. This background enhanced operation is required
				// since it performs faster for those sites willing to use it. This improvement since KK 5.0D only applies to
				// those MIKE clients that call their prepare product for order code before doing the call to MIKE's create
				// order method. For all other cases the older code path and an additional performance improvement. See the config
				// file settings for this configuration value for further information.

				if (kpkCart.UseConvertCartLite)
				{
					// The lite conversion is used only when the cart asks for it and also
					// implements IConvertToOrder3. Otherwise the standard ConvertToOrder runs,
					// with an error logged when lite was asked for.
					if (cart is IConvertToOrder3)
					{
						this.EventLogger.LogInfo("Using convert ShoppingCart contents lite call");
						(cart as IConvertToOrder3).ConvertToOrderLite(orderAccessor.Order);
					}
					else
					{
						this.EventLogger.LogErr("Cannot use convert ShoppingCart contents lite - using standard call instead");
						cart.ConvertToOrder(orderAccessor.Order);
					}
				}
				else
				{
					this.EventLogger.LogInfo("Using standard convert ShoppingCart contents call");
					cart.ConvertToOrder(orderAccessor.Order);
				}
            }
            catch (Exception ex)
            {
                // The handler is removed so a later CreateOrder does not attach a second one.
                cart.OnConvertToOrderEvent -= new ConvertToOrderEventHandler(shoppingCart_OnConvertToOrderEvent);
                throw new Exception("MIKE:CreateOrder - Exception caught setting up to convert shopping cart contents to an order", ex);
            }
            return;
        }

        /// <summary>
        /// A failure to reach the cart throws, while a failure inside CancelConversion is only
        /// logged as a warning.
        /// </summary>
        public void CancelOrder()
        {
            IConvertToOrder cart;
            try
            {
                cart = (IConvertToOrder)_session.GetBusinessObject("shopping-cart");
            }
            catch (Exception ex)
            {
                throw new Exception("MIKE:CancelOrder - Exception caught accessing shopping cart via session", ex);
            }

            // Cancel the conversion

            try
            {
                cart.CancelConversion();
            }
            catch (Exception ex)
            {
                EventLogger.LogWarn("MIKE:CancelOrder - Exception caught canceling shopping cart session: {0}", ex.ToString());
            }
            return;
        }

		/// <summary>
		/// Lists instances in the order with quantity above zero that report an error;
		/// zero-quantity instances are ignored even in error.
		/// </summary>
		public IProductInstance[] ProductsInError()
		{
			ArrayList prodList = new ArrayList();
			for (int i = 0; i < this._productInstanceCollection.NumberOfInstances; i++)
			{
				if (_productInstanceCollection[i].Quantity > 0 && _productInstanceCollection[i].ErrorExistsForProduct)
				{
					prodList.Add(_productInstanceCollection[i]);
				}
			}
			return (IProductInstance[])prodList.ToArray(typeof(IProductInstance));
		}

		/// <summary>
		/// Each instance is asked to take itself out of the order; the collections are not changed
		/// here.
		/// </summary>
		public void RemoveProductsInError()
		{
			IProductInstance[] productInstancesInError = this.ProductsInError();
			for (int i = 0; i < productInstancesInError.Length; i++)
			{
				productInstancesInError[i].RemoveProductFromOrder();
			}
			return;
		}

		/// <summary>
		/// Takes products and charges out of the order, leaving inputs; the next method also
		/// removes inputs.
		/// </summary>
		public void RollbackProductsInOrder()
		{
			try
			{
				IConvertToOrder convertToOrderObject = (IConvertToOrder)_session.GetBusinessObject("shopping-cart");
                convertToOrderObject.RemoveProductsFromOrder();
                convertToOrderObject.RemoveChargesFromOrder();
			}
			catch (Exception ex)
			{
				throw new Exception("MIKE:RollbackProductsInOrder - exception rolling back the products in an order", ex);
			}
			return;
		}

        public void RollbackInputsAndProductsInOrder()
        {
            try
            {
                IConvertToOrder convertToOrderObject = (IConvertToOrder)_session.GetBusinessObject("shopping-cart");
                convertToOrderObject.RemoveProductsAndInputsFromOrder();
                convertToOrderObject.RemoveChargesFromOrder();
                
            }
            catch (Exception ex)
            {
                throw new Exception("MIKE:RollbackInputsAndProductsInOrder - exception rolling back the inputs and products in an order", ex);
            }
            return;
        }



        #endregion IProductMgmt implementation


        #region IProductMgmt cleanup files section

        /// <summary>
        /// When this flag is false the cleanup order files call skips the
        /// rest of its logic and does not purge any files.
        /// </summary>
        private bool _cleanupOrderFilesOverride = true;
        public bool CleanupOrderFilesOverride
        {
            get
            {
                return _cleanupOrderFilesOverride;
            }
            set
            {
                _cleanupOrderFilesOverride = value;
            }
        }


        /// <summary>
        /// Trims the order folder down to the files the order uses. Copied files of sources used by
        /// instances with quantity above zero are kept, and copied files of all other sources are
        /// deleted. Cart and instance files are then added to the keep list, and any other file in
        /// the folder tree is deleted.
        /// </summary>
        public void CleanupInputFilesUsedInOrder()
		{
			// Cancel any background activity operations prior to moving the files they
			// are working on affecting the operation.

			StopBackgroundCopyFilesMinion();
			StopBackgroundProductSetupMinion();
			if (_sourceCopier != null)
			{
				_sourceCopier.CancelSourceCopy();
			}
			MakeFilesInOrderDirectoryWritable();

            // The override is checked after the stop and writable steps, so those still happen
            // when cleanup is skipped.
            if (!_cleanupOrderFilesOverride)
            {
                EventLogger.LogInfo("CleanupInputFilesUsedInOrder: Cleanup was not done becasue of _cleanupOrderFilesOverride ");
                return;
            }
            
			// Build collection of input files that are used in this order.

			ArrayList filesUsedInOrder = new ArrayList();
			IDictionaryEnumerator ienum = _inputCollectionCollection.GetEnumerator();
			while( ienum.MoveNext() )
			{
				InputSourceCollection isc = ienum.Value as InputSourceCollection;
				foreach (DictionaryEntry de in isc)
				{
					try
					{
						if( SourceIsUsedInSelectedProducts((IInputSource) de.Value) == true )
						{
							// A used source with no copied file of its own may belong to a
							// photobook, whose sources carry their own copied files. Those whose
							// original file name matches are kept instead.
							if( null == ((IInputSource) de.Value).Source.CopiedFileName )
							{
								// Sources for PhotoGifting products are not recorded in the cart so need special logic
								// to handle them to be sure all the used files get recorded for the order.

								IProductInstance [] prodInstanceArray = GetProductsForSource( ((IInputSource) de.Value).Identifier, null);
								for( int i = 0; i < prodInstanceArray.Length; i++ )
								{
									if (prodInstanceArray[i] is PhotoBookProductInstance)
									{
										IPhotoBookProductInstance pbpi = (IPhotoBookProductInstance)prodInstanceArray[i];
										ISource[] sourceArray = pbpi.GetSources();
										var book = pbpi.GetPhotoBookPage().MyBook;
										for( int j = 0; j < sourceArray.Length; j++ )
										{
											if( ((IInputSource)de.Value).Source.OriginalFileName.Equals( sourceArray[j].OriginalFileName ) == true )
											{
												filesUsedInOrder.Add( sourceArray[j].CopiedFileName );
											}
										}
									}
								}
							}
							else
							{
								filesUsedInOrder.Add( ((IInputSource) de.Value).Source.CopiedFileName );
							}
							continue;
						}
					}
					catch (Exception ex)
					{
						EventLogger.LogErr("CleanupInputFilesUsedInOrder - exception processing file, exception = " + ex.ToString());
					}
				}
			}

			// Remove any source files in input source collections that are not used since these files live
			// as copies in the captured assets directory now.

			ienum.Reset();
			while( ienum.MoveNext() )
			{
				InputSourceCollection isc = ienum.Value as InputSourceCollection;
				foreach (DictionaryEntry de in isc)
				{
					try
					{
						// A source whose copied file is not on the list has it deleted, whether
						// the source is unused or its products all have quantity zero.
						if( false == filesUsedInOrder.Contains( ((IInputSource) de.Value).Source.CopiedFileName ))
						{
							((IInputSource) de.Value).DeleteCopiedInputSourceFile();
						}
					}
					catch (Exception ex)
					{
						EventLogger.LogErr("CleanupInputFilesUsedInOrder - exception deleting file, exception = " + ex.ToString());
					}
				}
			}
			ienum = null;

			// Add files in the order subdirectory that are part of an order, but are not part of any input source
			// collection. The use of these files is not directly tracked by MIKE so they must be explicitly
			// called out to be included here.

			AddAdditionalOrderFiles(filesUsedInOrder);

            // Clean up any extraneous files in the Order subdirectory

            try
            {
                // The list is the whole folder tree under the order assets folder, taken after the
                // source files above were deleted.
                string[] allFilesInOrderDirectory = GetFilesInOrderDirectory();
                for (int i = 0; i < allFilesInOrderDirectory.Length; i++)
                {
                    bool fileIsInList = false;
                    foreach (string referencedFile in filesUsedInOrder)
                    {
                        // The comparison ignores case and is otherwise a whole-string match
                        // against the names collected above.
                        if (string.Compare(allFilesInOrderDirectory[i], referencedFile, true) == 0)
                        {
                            fileIsInList = true;
                            break;
                        }
                    }
                    if (!fileIsInList)
                    {
                        try
                        {
                            File.Delete(allFilesInOrderDirectory[i]);
                        }
                        catch (Exception extraneousFilesException)
                        {
                            EventLogger.LogErr("CleanupInputFilesUsedInOrder - exception deleting an extraneous file not referenced by an input source, exception = " + extraneousFilesException.ToString());
                        }
                    }
                }
            }
            catch (Exception orderCleanupException)
            {
                EventLogger.LogErr("CleanupInputFilesUsedInOrder - exception deleting any extraneous files, exception = " + orderCleanupException.ToString());
            }
            return;
        }

        #endregion IProductMgmt cleanup files section

        #region IOrderMgmt implementation

		/// <summary>
		/// Merges with no config suffix for product lookups.
		/// </summary>
		public void MergeShoppingCart(IShoppingCart cartToMerge, string inputSourceCollectionName, string workflowName)
		{
			MergeShoppingCart(cartToMerge, inputSourceCollectionName, workflowName, null);
		}

		// productIDConfigLookupSuffix: appended to each product's ID where its settings are looked up (CreateProduct)
		public void MergeShoppingCart(IShoppingCart cartToMerge, string inputSourceCollectionName, string workflowName, string productIDConfigLookupSuffix)
		{
			// Copies another cart into this session. Its charges are copied; its customer
			// attributes are copied when the session cart has none; each of its products becomes
			// new items and a new instance added to the order.
			IShoppingCart cart = null;
			try
			{
				cart = (IShoppingCart)_session.GetBusinessObject("shopping-cart");
			}
			catch (Exception ex)
			{
				throw new Exception("MIKE:MergeShoppingCart - Exception caught accessing shopping cart via session", ex);
			}

			// Transfer charges from informed cart to specified cart.
			//
			// NOTE NOTE NOTE: Modifiers are treated as strings and are not objects that
			// can parent other objects or could reference other objects. Therefore,
			// we just copy references here.

			try
			{
				// A failure partway keeps the charges copied so far; it is logged and the merge
				// continues.
				ChargeCollection chargeCollection = cartToMerge.Charges;
				System.Collections.IEnumerator ienum = chargeCollection.GetEnumerator();
				while (ienum.MoveNext())
				{
					Charge charge = CopyChargeData((Charge)ienum.Current);
					cart.Charges.AddCharge(charge);
				}
			}
			catch (Exception exCharges)
			{
				EventLogger.LogInfo("MergeShoppingCart - exception merging charges into session cart" + exCharges.ToString());
			}

			// Copy customer data from specified cart to the informed cart. Only move the data if the
			// informed cart has no data itself

			string[] currentCartAttributes = cart.GetCustomerAttributes();
			string[] mergingCartAttributes = cartToMerge.GetCustomerAttributes();
			// Example: if the session cart already has attributes, it keeps its own and the
			// merging cart's are ignored. If the session cart has none, every attribute of the
			// merging cart is copied one by one.
			if (currentCartAttributes.Length > 0)
			{
				if (mergingCartAttributes.Length > 0)
				{
					EventLogger.LogInfo("MergeShoppingCart - not using customer data from cart being merged, data already exists on cart for session");
				}
				else
				{
					// No data to process so skip it
				}
			}
			else
			{
				if (mergingCartAttributes.Length > 0)
				{
					try
					{
						object attributeValue = null;
						for( int i = 0; i < mergingCartAttributes.Length; i++ )
						{
							attributeValue = cartToMerge.GetCustomerAttribute(mergingCartAttributes[i]);
							cart.SetCustomerAttribute(mergingCartAttributes[i], attributeValue);
						}
					}
					catch (Exception ex2)
					{
						EventLogger.LogInfo("MergeShoppingCart - exception while copying customer data from cart being merged to cart for session, execption = " + ex2.ToString());
					}
				}
				else
				{
					// no data on either cart so don't do anything
				}
			}

			// Save the current input source filter value so it can be restored after the conversion.

			InputSourceFilter orig = InputTypesFilter;

			// For each product, items are made first, which adds any new sources to the named
			// collection. Then an instance (media type "thermal", config suffix applied) goes
			// straight into the order with the merged quantity, price override, attributes and
			// modifiers. A failure is logged and that product is skipped, while anything already
			// created for it stays.
			for (int i = 0; i < cartToMerge.NumberOfProducts; i++)
			{
				try
				{
					IProductItem[] itemArray = this.CreateItemsFromProductInfo(cartToMerge[i], inputSourceCollectionName, workflowName);
					IProductInstance instance = this.CreateProduct(cartToMerge[i].ProductTag, productIDConfigLookupSuffix, cartToMerge[i].ProductDestinationTag, "thermal", workflowName);
					this.AddProduct(instance);
					instance.Quantity = cartToMerge[i].NumberOfCopies;
					instance.PriceOverride = cartToMerge[i].PriceOverride;
					string[] productAttributeNames = ((IShoppingCartItem)cartToMerge[i]).GetAttributeNames();
					for (int j = 0; j < productAttributeNames.Length; j++)
					{
						object attributeValue = ((IShoppingCartItem)cartToMerge[i]).GetAttribute(productAttributeNames[j]);
						instance.SetAttribute(productAttributeNames[j], attributeValue);
					}
					CopyModifierCollection(cartToMerge[i].Modifiers, instance.Modifiers);
					for (int j = 0; j < itemArray.Length; j++)
					{
						// Items go into input slots by position, and a null slot (an empty input)
						// is assigned null.
						instance[j] = itemArray[j];
					}

				}
				catch (Exception exItem)
				{
					EventLogger.LogInfo("MergeShoppingCart - exception while processing IProductInfo, exception = " + exItem.ToString());
				}
			}

			// Restore the input source filter value to originally saved value

			this.InputTypesFilter = orig;

			return;
		}

        #endregion IOrderMgmt implementation

        #region IConvertIDToObject Members

        /// <summary>
        /// Searches every collection and returns the first match, or null when no collection holds
        /// the ID.
        /// </summary>
        public IInputSource ConvertInputSourceID(InputSourceIdentifier InputSourceID)
        {
            IInputSource returnVal = null;

            // Find the object to return

            IDictionaryEnumerator ienum = _inputCollectionCollection.GetEnumerator();
            while (ienum.MoveNext())
            {
                returnVal = ((IInputSourceCollection) ienum.Value)[InputSourceID];
                if (null != returnVal)
                {
                    break;
                }
            }
            return returnVal;
        }



        /// <summary>
        /// Answers null before Init has made the item collection.
        /// </summary>
        public IProductItem ConvertProductItemID(ProductItemIdentifier ProductItemID)
        {
            IProductItem returnVal = null;

            // Find the object to return
            if (_productItemCollection != null)
            {
                returnVal = _productItemCollection[ProductItemID];
            }
            return returnVal;
        }



        /// <summary>
        /// Looks in the order first, then in the holding tank; an ID found in neither is logged and
        /// answered with null.
        /// </summary>
        public IProductInstance ConvertProductInstanceID(ProductInstanceIdentifier ProductInstanceID)
        {
            IProductInstance returnVal = null;

            // Find the object to return
            returnVal = _productInstanceCollection[ProductInstanceID];

            if (returnVal == null)
            {
                returnVal = _productInstanceHoldingTank[ProductInstanceID];
            }

            if (returnVal == null)
            {
                EventLogger.LogErr("ConvertProductInstanceID - instance not found in any of the collections, instance ID = " + ProductInstanceID.InstanceID.ToString());
            }
            return returnVal;
        }
        #endregion IConvertIDToObject Members

        #region ICheckpointSupport

        /// <summary>
        /// Writes the three product collections, not the input source collections, to three files
        /// and records their names under checkpointName. It returns false without recording
        /// anything if any step fails, and the streams are closed either way.
        /// </summary>
        public bool CreateCheckpoint(string checkpointName)
        {
            // Check out checkpoint reference data

            if (null != _checkpoints[checkpointName])
            {
                throw new Exception("MIKE:CreateCheckpoint - checkpoint " + checkpointName + " already exists");
            }

			// Build files names to use. Load config settings to specify the checkpoint file path (if any was set).

			string checkpointPrefixPath = Velneto.RetailPlatform.Config.PathAccessor.Qualify(Velneto.RetailPlatform.Config.Cfg.GetString("AppObjectsSettings\\MIKE", "Checkpoint Files Location"));
			// Example: a qualified location "ckpt" becomes "ckpt\", and checkpoint "pre" writes
			// ckpt\pre_instances.bin, ckpt\pre_holding_tank.bin and ckpt\pre_items.bin. An empty
			// location writes the bare names.
			if (checkpointPrefixPath != null && checkpointPrefixPath.Length > 0 && !checkpointPrefixPath.EndsWith("\\"))
			{
				checkpointPrefixPath = checkpointPrefixPath + "\\";
			}
            CheckpointData checkpointData = new CheckpointData();
			checkpointData.ProductInstanceCollectionStreamName = checkpointPrefixPath + checkpointName + "_instances.bin";
			checkpointData.ProductInstanceHoldingTankStreamName = checkpointPrefixPath + checkpointName + "_holding_tank.bin";
			checkpointData.ProductItemCollectionStreamName = checkpointPrefixPath + checkpointName + "_items.bin";

			Stream piCollectionStreamToWrite = null;
			Stream piHoldingTankStreamToWrite = null;
			Stream pItemCollectionStreamToWrite = null;
			bool returnVal = false;

			try
			{
				// Prepare the top level collections for serialization

				_productInstanceCollection.PrepareForCheckpoint();
				_productInstanceHoldingTank.PrepareForCheckpoint();
				_productItemCollection.PrepareForCheckpoint();

				// Create streams and binary formatters to do serialization to files

				IFormatter formatter1 = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				// FileMode.Create replaces an existing file of the same name; FileShare.None keeps
				// others out while it is written.
				piCollectionStreamToWrite = new FileStream(checkpointData.ProductInstanceCollectionStreamName, FileMode.Create, FileAccess.Write, FileShare.None);
				formatter1.Serialize(piCollectionStreamToWrite, _productInstanceCollection);
				IFormatter formatter2 = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				piHoldingTankStreamToWrite = new FileStream(checkpointData.ProductInstanceHoldingTankStreamName, FileMode.Create, FileAccess.Write, FileShare.None);
				formatter2.Serialize(piHoldingTankStreamToWrite, _productInstanceHoldingTank);
				IFormatter formatter3 = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				pItemCollectionStreamToWrite = new FileStream(checkpointData.ProductItemCollectionStreamName, FileMode.Create, FileAccess.Write, FileShare.None);
				formatter3.Serialize(pItemCollectionStreamToWrite, _productItemCollection);

				// Add the checkpoint to the collection of checkpoints and return to the caller that all worked

				_checkpoints[checkpointName] = checkpointData;
				returnVal = true;
				EventLogger.LogInfo("Checkpoint with name = " + checkpointName + " created successfully");
			}
			catch (Exception ex)
			{
				EventLogger.LogErr("CreateCheckpoint - exception persisting checkpoint data for checkpoint with name = " + checkpointName + ", exception = " + ex.ToString());
			}
			finally
			{
				if (piCollectionStreamToWrite != null)
				{
					piCollectionStreamToWrite.Close();
					piCollectionStreamToWrite = null;
				}
				if (piHoldingTankStreamToWrite != null)
				{
					piHoldingTankStreamToWrite.Close();
					piHoldingTankStreamToWrite = null;
				}
				if (pItemCollectionStreamToWrite != null)
				{
					pItemCollectionStreamToWrite.Close();
					pItemCollectionStreamToWrite = null;
				}
			}

			// Return if the checkpoint worked or not to the caller

            return returnVal;
        }


        /// <summary>
        /// Disposing the record deletes its files before the name is forgotten; an unknown name
        /// throws.
        /// </summary>
        public void DeleteCheckpoint(string checkpointName)
        {
            // Check out checkpoint reference data

            if (null != _checkpoints[checkpointName])
            {
                // Delete the checkpoint files

				IDisposable checkpoint = _checkpoints[checkpointName] as IDisposable;
				if (null != checkpoint)
				{
					checkpoint.Dispose();
				}

                // Remove the checkpoint from the collection of checkpoints

                _checkpoints.Remove(checkpointName);
                EventLogger.LogInfo("Checkpoint with name = " + checkpointName + " was deleted");
            }
            else
            {
                throw new Exception("MIKE:DeleteCheckpoint - no checkpoint with the name " + checkpointName + " exists");
            }
            return;
        }

        public string[] EnumerateCheckpoints()
        {
            // Hashtable order, so the names come back unordered.
            string[] stringArray = new String[_checkpoints.Count];
            IDictionaryEnumerator ienum = _checkpoints.GetEnumerator();
            int i = 0;
            while (ienum.MoveNext())
            {
                stringArray[i] = (string)ienum.Key;
                i++;
            }
            return stringArray;
        }



        /// <summary>
        /// Reads the three collections back in the same order they were written, replacing each
        /// field as it is read, then runs CompleteCheckpointRestore. False means a file could not
        /// be read or the follow-up step threw. The checkpoint stays recorded and can be restored
        /// again.
        /// </summary>
        public bool RestoreFromCheckpoint(string checkpointName)
        {
            if (null == _checkpoints[checkpointName])
            {
                throw new Exception("MIKE:RestoreFromCheckpoint - checkpoint " + checkpointName + " does not exist");
            }

            // Get the file names that were used in the checkpoint

            CheckpointData checkpointData = (CheckpointData)_checkpoints[checkpointName];
            bool returnVal = false;

			bool deserializationOk = false;
			Stream piCollectionStreamToRead = null;
			Stream piHoldingTankStreamToRead = null;
			Stream pItemCollectionStreamToRead = null;
			try
			{
				// Create streams and binary formatters to do deserialization of collections from files

				IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				piCollectionStreamToRead = new FileStream(checkpointData.ProductInstanceCollectionStreamName, FileMode.Open, FileAccess.Read, FileShare.Read);
				_productInstanceCollection = (ProductInstanceCollection)formatter.Deserialize(piCollectionStreamToRead);
				IFormatter formatter2 = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				piHoldingTankStreamToRead = new FileStream(checkpointData.ProductInstanceHoldingTankStreamName, FileMode.Open, FileAccess.Read, FileShare.Read);
				_productInstanceHoldingTank = (ProductInstanceCollection)formatter2.Deserialize(piHoldingTankStreamToRead);
				IFormatter formatter3 = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				pItemCollectionStreamToRead = new FileStream(checkpointData.ProductItemCollectionStreamName, FileMode.Open, FileAccess.Read, FileShare.Read);
				_productItemCollection = (ProductItemCollection)formatter3.Deserialize(pItemCollectionStreamToRead);
				deserializationOk = true;
				EventLogger.LogInfo("Restored from checkpoint with name = " + checkpointName + " successfully");
			}
			catch (Exception ex)
			{
				EventLogger.LogErr("RestoreFromCheckpoint - exception during deserializing MIKE objects during restore from checkpoint with name = " + checkpointName + ", exception = " + ex.ToString());
			}
			finally
			{
				if (piCollectionStreamToRead != null)
				{
					piCollectionStreamToRead.Close();
					piCollectionStreamToRead = null;
				}
				if (piHoldingTankStreamToRead != null)
				{
					piHoldingTankStreamToRead.Close();
					piHoldingTankStreamToRead = null;
				}
				if (pItemCollectionStreamToRead != null)
				{
					pItemCollectionStreamToRead.Close();
					pItemCollectionStreamToRead = null;
				}
			}

			// After a read failure the follow-up step is skipped and false is returned.
			if (deserializationOk == false)
			{
				return returnVal;
			}

			returnVal = CompleteCheckpointRestore();
            return returnVal;
        }

        #endregion ICheckpointSupport


        #region Utility Functions



        /// <summary>
        /// productID must not be null. Each referencing instance's ProductID is compared exactly,
        /// and the first match answers true.
        /// </summary>
        protected bool ItemUsedInProducts(IProductItem item, string productID)
        {
            bool returnVal = false;
            IProductInstance[] instancesArray = item.ProductRefs;
            for (int i = 0; i < instancesArray.Length; i++)
            {
                if (productID.Equals(instancesArray[i].ProductID))
                {
                    returnVal = true;
                    break;
                }
            }
            return returnVal;
        }


        /// <summary>
        /// The filter is set to All first so sources of every type are checked, not only those
        /// InputTypesFilter shows.
        /// </summary>
        protected bool InputSourceCollectionInUse(InputSourceCollection inputSourceCollection)
        {
            bool returnVal = false;

            // Query the input collection for input sources

            inputSourceCollection.SourceTypeFilter = InputSourceFilter.All;

            // Loop through items to find out if any items have product items that reference it

            for (int i = 0; i < inputSourceCollection.NumberOfInputSources; i++)
            {
                if (inputSourceCollection[i].GetProductItems().Length > 0)
                {
                    returnVal = true;
                    break;
                }
            }
            return returnVal;
        }

		/// <summary>
		/// Returns sources used by at least one instance with quantity above zero that have no
		/// copied file yet, whatever InputTypesFilter says.
		/// </summary>
		private ISource[] GetSourcesWithUncopiedFiles(string sourceCollectionName)
		{
			if (null == _inputCollectionCollection[sourceCollectionName])
			{
				throw new Exception("MIKE:GetSourcesWithUncopiedFiles - input source collection " + sourceCollectionName + " does not exist");
			}

			// Cycle through all the input sources in the specified collection to find those
			// that have product items that are referenced by product instances. Remove the
			// filter on source types first to get all items in the collection.

			IInputSourceCollection isc = _inputCollectionCollection[sourceCollectionName] as IInputSourceCollection;
			isc.SourceTypeFilter = InputSourceFilter.All;
			IInputSource[] inputSources = isc.GetInputSources();
			ArrayList sourcesWithUncopiedFilesArrayList = new ArrayList();
			for (int i = 0; i < inputSources.Length; i++)
			{
				if (SourceIsUsedInSelectedProducts(inputSources[i]) == true)
				{
					string copiedFileName = inputSources[i].Source.CopiedFileName;
					if( copiedFileName == null)
					{
						sourcesWithUncopiedFilesArrayList.Add( inputSources[i].Source );
					}
				}
			}

			return (Velneto.RetailPlatform.Input.ISource[])(sourcesWithUncopiedFilesArrayList.ToArray(typeof(Velneto.RetailPlatform.Input.ISource)));
		}

		/// <summary>
		/// Returns every source of the collection without a copied file, used or not.
		/// </summary>
		private ISource[] GetSourcesWithUncopiedFilesWithoutProducts(string sourceCollectionName)
		{
			if (null == _inputCollectionCollection[sourceCollectionName])
			{
				throw new Exception("MIKE:GetSourcesWithUncopiedFiles - input source collection " + sourceCollectionName + " does not exist");
			}

			// Cycle through all the input sources in the specified collection to find those
			// that have no copied file yet. Remove the filter on source types first to get
			// all items in the collection.

			IInputSourceCollection isc = _inputCollectionCollection[sourceCollectionName] as IInputSourceCollection;
			isc.SourceTypeFilter = InputSourceFilter.All;
			IInputSource[] inputSources = isc.GetInputSources();
			ArrayList sourcesWithUncopiedFilesArrayList = new ArrayList();
			for (int i = 0; i < inputSources.Length; i++)
			{
                string copiedFileName = inputSources[i].Source.CopiedFileName;
                if (copiedFileName == null)
                {
                    sourcesWithUncopiedFilesArrayList.Add(inputSources[i].Source);
                }
			}

			return (Velneto.RetailPlatform.Input.ISource[])(sourcesWithUncopiedFilesArrayList.ToArray(typeof(Velneto.RetailPlatform.Input.ISource)));
		}


		/// <summary>
		/// "Selected" here means quantity above zero, so an item referenced only by zero-quantity
		/// instances does not count. A null input source gives false.
		/// </summary>
		private bool SourceIsUsedInSelectedProducts(IInputSource inputSource)
		{
			bool retVal = false;

			if (null != inputSource)
			{
				IProductItem[] itemsArray = inputSource.GetProductItems();
				for (int j = 0; j < itemsArray.Length; j++)
				{
					if (itemsArray[j].NumberOfProductRefs(null) > 0)
					{
						foreach (IProductInstance instance in itemsArray[j].ProductRefs)
						{
							if (instance.Quantity > 0)
							{
								retVal = true;
								break;
							}
						}
						if(retVal == true)
						{
							break;
						}
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// Numbers instances for display. A multi-item instance always starts a new group.
		/// Single-item instances in a row from the same source share a group and take letter
		/// suffixes. Example: [one item from S1, one from S1, one from S2, two items, one from S3]
		/// gives "1", "1A", "2", "3", "4".
		/// </summary>
		private void AssignSequenceNumbersToProducts(IProductInstance[] productsArray)
		{
			IInputSource currentInputSource = null;
			IInputSource testInputSource = null;
			int prodGroupNumber = 0;
			int prodIDSuffixIndex = 0;
			for (int i = 0; i < productsArray.Length; i++)
			{
				IProductInstance currentInstance = productsArray[i];

				IProductItem[] pis = currentInstance.GetProductItems();
				if(pis.Length > 1)
				{
					prodGroupNumber = prodGroupNumber + 1;
					prodIDSuffixIndex = 0;
					testInputSource = null;
				}
				else
				{

					if( pis.Length > 0 )
					{
						testInputSource = this.ConvertInputSourceID(pis[0].InputSourceID);
					}
					else
					{
						// An instance with no items has a null source. It therefore matches a
						// preceding multi-item or itemless instance (also null) and takes a suffix
						// in that group: after "3" above it would be "3A".
						EventLogger.LogDebug("GetProducts - A product instance with no product items was found.");
						testInputSource = null;
						prodIDSuffixIndex = 0;
					}
					if (testInputSource != currentInputSource)
					{
						prodGroupNumber = prodGroupNumber + 1;
						prodIDSuffixIndex = 0;
					}
					else
					{
						prodIDSuffixIndex = prodIDSuffixIndex + 1;
					}
				}
				
				if (prodIDSuffixIndex > 0)
				{
					string suffixValue = "";
					// Suffix indexes 1 to 6 map to A to F. From 7 on, the index itself is
					// appended, so the eighth single-item instance of a group numbered 2 is "2-7".
					if (prodIDSuffixIndex < this._productIDSuffixValues.Length)
					{
						suffixValue = _productIDSuffixValues[prodIDSuffixIndex];
					}
					else
					{
						suffixValue = "-" + prodIDSuffixIndex.ToString();
					}
					currentInstance.SequenceNumber = prodGroupNumber.ToString()+suffixValue;
				}
				else
				{
					currentInstance.SequenceNumber = prodGroupNumber.ToString();
				}
				currentInputSource = testInputSource;
			}
			return;
		}


        /// <summary>
        /// Removes every cart entry: product infos through RemoveProduct, and positions with no
        /// product info through the IShoppingCart3 item calls. Entries are collected first and
        /// removed afterwards, so the indexes being walked do not shift. Any failure is logged at
        /// debug level only.
        /// </summary>
        protected void EmptyTheCart( )
        {
            try
            {
                IShoppingCart cart = (IShoppingCart)_session.GetBusinessObject( "shopping-cart" );
                IShoppingCart5 cartNew = (IShoppingCart5)cart;
                ArrayList productInfos = new ArrayList( );
                ArrayList items = new ArrayList( );

                // Build a collection of objects to delete

                for (int i = 0; i < cart.NumberOfProducts; i++)
                {
                    if (null != cart[i])
                    {
                        productInfos.Add(cart[i]);
                    }
                    else
                    {
                        // A position with no product info is read as a plain cart item.
                        IShoppingCartItem item = ((IShoppingCart3)cartNew).GetItemAt(i);
                        items.Add(item);
                    }
                }

                // Remove all the objects in the specific collections using the respective call

                foreach (IProductInfo productInfo in productInfos)
                {
                    cart.RemoveProduct(productInfo);
                }

                foreach (IShoppingCartItem item in items)
                {
                    ((IShoppingCart3)cartNew).RemoveItem(item);
                }
				

            }
            catch (Exception ex)
            {
                EventLogger.LogDebug("EmptyTheCart - exception accessing the shopping cart session object when clearing the cart of all products, exception = " + ex.ToString());
            }
            return;
        }

		/// <summary>
		/// Takes this operation's sources out of the background queue, so the minion and the copy
		/// thread do not both write the same file. It then runs CopyFiles on a new background STA
		/// thread. The caller returns at once and results arrive as copy events.
		/// </summary>
		protected void InitiateCopyFilesThread()
		{
			if (null != _backgroundCopyFilesQueueSync)
			{
				lock (_backgroundCopyFilesQueueSync.SyncRoot)
				{
					// Remove any copy requests that are queued that are for the sources in the current copy operation.

					ArrayList itemsToKeep = new ArrayList();
					IEnumerator ienum = _backgroundCopyFilesQueueSync.GetEnumerator();
					while(ienum.MoveNext())
					{
						bool keepTheItem = true;

						// If there is a match clear the flag on the item indicating that it should be removed

						for( int i = 0; i < _sources.Length; i++ )
						{
							if( ienum.Current.Equals( _sources[i] ) == true )
							{
								keepTheItem = false;
								break;
							}
							
						}
						if (keepTheItem == true)
						{
							itemsToKeep.Add(ienum.Current);
						}
					}

					// Clear all the items in the work queue and then restore the items to keep in the queue

					_backgroundCopyFilesQueueSync.Clear();
					if (itemsToKeep.Count > 0)
					{
						for (int i = 0; i < itemsToKeep.Count; i++)
						{
							_backgroundCopyFilesQueueSync.Enqueue(itemsToKeep[i]);
						}
					}
				}
			}

            // A new thread per operation; the previous one is not joined.
            _copyInputSourceFilesThread = new Thread(new ThreadStart(this.CopyFiles));
            _copyInputSourceFilesThread.Name = "MIKE CopyFiles Thread";
			_copyInputSourceFilesThread.IsBackground = true;
            _copyInputSourceFilesThread.SetApartmentState(System.Threading.ApartmentState.STA);
			_copyInputSourceFilesThread.Start();
		}

		/// <summary>
		/// Every item is registered in the item collection here, so ConvertProductItemID, GetItems
		/// and PurgeUnusedProducts see it.
		/// </summary>
		protected IProductItem CreateNewItem(IInputSource source, string productID, string productDestination, string workflowName, ProductEdits pe, string[] editsToRemove)
        {
            IProductItem item = _itemFactory.New(source, productID, productDestination, workflowName, pe, editsToRemove, _session);
            _productItemCollection.AddItem(item);
            return item;
		}

		/// <summary>
		/// One slot per possible input of the product, and empty inputs stay null. An empty removal
		/// list is passed, so the configured edits to remove are not applied to merged items.
		/// </summary>
		protected IProductItem[] CreateItemsFromProductInfo( IProductInfo prodInfo, string inputSourceCollectionName, string workflowName)
		{
			IProductItem[] itemArray = null;
			string[] editsToRemove = new string[0];

			try
			{
				itemArray = new IProductItem[prodInfo.MaxNumberOfInputs];

                // Create inputs and items as required

				for (int i = 0; i < prodInfo.MaxNumberOfInputs; i++)
				{
                    if (null != prodInfo[i])
                    {
                        IConvertProductInput prodInput = prodInfo[i];
                        ProductEdits pe = prodInput as ProductEdits;
                        IInputSource source = GetInputSource(prodInput, inputSourceCollectionName, workflowName);
                        itemArray[i] = CreateNewItem(source, prodInfo.ProductTag, prodInfo.ProductDestinationTag, workflowName, pe, editsToRemove);
                        
                    }
                    else
                    {
                        itemArray[i] = null;
                    }
                }
			}
			catch (Exception ex)
			{
				throw new Exception("MIKE:CreateItemsFromProductInfo - exception while processing inputs to an IProductInfo object", ex);
			}
			return itemArray;
		}

		/// <summary>
		/// Finds or adds the input source for a cart input. An input that supplies image data is
		/// followed through Supplier links to the last one, which must be an ISource; otherwise the
		/// input must itself be an ISource.
		/// </summary>
		protected IInputSource GetInputSource(IConvertProductInput productInput, string inputSourceCollectionName, string workflowName)
		{
			// Get the source accessor for the input and then get the image source

            var prodInput = productInput as IImageDataSupplier;
            ISource source = null;
            if (prodInput != null && prodInput.Supplier != null)
            {
                var accessor = prodInput.Supplier;
                // Example: edits whose supplier is a crop stage whose supplier is the image source
                // end at the image source.
                while (accessor.Supplier != null)
                {
                    accessor = accessor.Supplier;
                }
                source = accessor as ISource;
            }
            else
            {
                source = productInput as ISource;
            }

			if (null == source)
			{
				throw new Exception("MIKE:GetInputSource - image source is not an ISource object");
			}

			// Loop through the input sources to see find an input source for the input.

			IInputSource[] inputSourcesArray = GetSources(inputSourceCollectionName);
			int foundIndex = -1;
			bool addIt = true;
            for (int i = 0; i < inputSourcesArray.Length; i++)
            {
                // Matching uses the ISource Identifier, so the same file merged twice reuses one
                // input source; a null identifier on either side never matches.
                if (inputSourcesArray[i].Source.Identifier != null && source.Identifier != null && inputSourcesArray[i].Source.Identifier.Equals(source.Identifier))
                {
                    addIt = false;
                    foundIndex = i;
                    break;
                }
            }

			// Since no input was found then add it to the input source collection and go get it

			if (addIt == true)
			{
                // After an add, the new source is taken as the last element of the filtered
                // GetSources list.
                ISource [] arr = new ISource[1];
                arr[0] = source;
                AddSources(arr, inputSourceCollectionName, workflowName);
			    inputSourcesArray = GetSources(inputSourceCollectionName);
                foundIndex = inputSourcesArray.Length - 1;
			}
			return inputSourcesArray[foundIndex];
        }

		/// <summary>
		/// Makes a new Charge with the same fields. Modifiers are read as strings, so copying them
		/// copies their values, not shared objects.
		/// </summary>
		protected Charge CopyChargeData(Charge existingCharge)
		{
			Charge chargeCopy = new Charge(existingCharge.ChargeTag, existingCharge.ChargeDestinationTag, existingCharge.NumberOfCopies, existingCharge.PriceOverride, existingCharge.Revenue);
			CopyModifierCollection(existingCharge.Modifiers, chargeCopy.Modifiers);
			return chargeCopy;
		}

		/// <summary>
		/// Always returns null; the target collection is filled in place.
		/// </summary>
		protected IModifierCollection CopyModifierCollection(IModifierCollection sourceModifierCollection, IModifierCollection targetModifierCollection)
		{
			System.Collections.IEnumerator e = sourceModifierCollection.GetEnumerator();
			while (e.MoveNext())
			{
				targetModifierCollection.AddModifier((string)e.Current);
			}
			return null;
		}
        
        /// <summary>
        /// Picks at most one background-capture source to wait for: the first whose hi-res memory
        /// data is valid, or else whose hi-res file is valid. For memory data it subscribes to
        /// capture events, plus write-file events when the capture does not write the file itself.
        /// For a file it subscribes to write-file events only.
        /// </summary>
        protected void ConnectToCaptureEvents()
        {
            // Initialize fields first to prepare for new attempt

            _scanSourceIndex = INVALID_SCAN_SOURCE_INDEX;
            _startCopyFilesEventSent = false;

			// Make sure we scan for the input source files that are screen sources on cue.

			for (int i = 0; i < _sources.Length; i++)
			{
                IMonitorBackgroundCapture mbc = _sources[i] as IMonitorBackgroundCapture;
                if (mbc != null)
                {
                    // If the status is no longer valid right after subscribing, this source's
                    // handlers are removed and the loop goes on to later sources.
                    if (mbc.HiResMemoryStatus == HiResImageDataStatus.Valid)
                    {
                        _scanSourceIndex = i;
                        IScanImageSource scanSource = _sources[_scanSourceIndex] as IScanImageSource;
                        this.SubscribeToDataCaptureEvents(scanSource);
                        if (mbc.CaptureIncludesWriteToFile == false)
                        {
                            SubscribeToWriteFileEvents(scanSource);
                        }

						// Check the validation a second time since pre region validation callbacks may have changed the status and
						// if they are invalid they won't come back and indicate the source is go. We need to cleanup and continue
						// from the point we entered here.

						if (mbc.HiResMemoryStatus != HiResImageDataStatus.Valid)
						{
							if (mbc.CaptureIncludesWriteToFile == false)
							{
								UnsubscribeFromDataCaptureEvents(scanSource);
							}
							// Memory data failed after subscribing, but a valid file may still
							// come. The source is dropped only when the file status is not valid
							// either.
							if (mbc.HiResFileStatus != HiResImageDataStatus.Valid)
							{
								UnsubscribeFromWriteFileEvents(scanSource);
								UnsubscribeFromDataCaptureEvents(scanSource);
								if( _scanSourceIndex >= 0 )
								{
									_scanSourceIndex = INVALID_SCAN_SOURCE_INDEX;
								}
							}
						}
                    }
                    else if (mbc.HiResFileStatus == HiResImageDataStatus.Valid)
                    {
                        // File-only path: the same recheck after subscribing, with only the
                        // write-file handler to remove.
                        _scanSourceIndex = i;
                        IScanImageSource scanSource = _sources[_scanSourceIndex] as IScanImageSource;
                        SubscribeToWriteFileEvents(scanSource);

						// Check the validation a second time since pre region validation callbacks may have changed the status and
						// if they are invalid they won't come back and indicate the source is go. We need to cleanup and continue
						// from the point we entered here.

						if (mbc.HiResFileStatus != HiResImageDataStatus.Valid)
						{
							UnsubscribeFromWriteFileEvents(scanSource);
							if( _scanSourceIndex >= 0 )
							{
								_scanSourceIndex = INVALID_SCAN_SOURCE_INDEX;
							}
						}
						
                    }

                    // If a scan was found then get out to check it later else repeat on the remaining sources until all sources are evaluated

                    if( _scanSourceIndex >= 0 )
                    {
                        break;
                    }
                }
            }
        }

		/// <summary>
		/// The flag allows one handler at most. A += that throws leaves the flag false so a later
		/// call can try again.
		/// </summary>
		private bool SubscribeToDataCaptureEvents(IScanImageSource scanSource)
		{
			bool retVal = false;
			if (this._subscribedForDataCaptureEvents == false)
			{
				try
				{
					scanSource.DataCaptureEvent += new DataCaptureEventHandler(scanSource_DataCaptureEvent);
					this._subscribedForDataCaptureEvents = true;
					retVal = true;
				}
				catch (Exception)
				{
					this._subscribedForDataCaptureEvents = false;
					retVal = false;
				}
			}
			return retVal;
		}

		/// <summary>
		/// The flag is cleared even when the removal throws, so a later subscribe is not blocked.
		/// </summary>
		private bool UnsubscribeFromDataCaptureEvents(IScanImageSource scanSource)
		{
			bool retVal = false;
			if (this._subscribedForDataCaptureEvents == true)
			{
				try
				{
					scanSource.DataCaptureEvent -= new DataCaptureEventHandler(scanSource_DataCaptureEvent);
					retVal = true;
				}
				catch (Exception)
				{

				}
				this._subscribedForDataCaptureEvents = false;
			}
			return retVal;
		}

		/// <summary>
		/// Same guard as the capture events, for write-file events, which belong to the ISource
		/// side of the scan source.
		/// </summary>
		private bool SubscribeToWriteFileEvents(IScanImageSource scanSource)
		{
			bool retVal = false;
			if (this._subscribedForWriteEvents == false)
			{
				try
				{
					((ISource)scanSource).WriteFileEvent += new WriteFileEventHandler(scanSource_WriteFileEvent);
					this._subscribedForWriteEvents = true;
					retVal = true;
				}
				catch (Exception)
				{
					this._subscribedForWriteEvents = false;
					retVal = false;
				}
			}
			return retVal;
		}

		private bool UnsubscribeFromWriteFileEvents(IScanImageSource scanSource)
		{
			bool retVal = false;
			if (this._subscribedForWriteEvents == true)
			{
				try
				{
					((ISource)scanSource).WriteFileEvent -= new WriteFileEventHandler(scanSource_WriteFileEvent);
					retVal = true;
				}
				catch (Exception)
				{

				}
				this._subscribedForWriteEvents = false;
			}
			return retVal;
		}

        /// <summary>
        /// Throws when the instance is not in the tank, which makes AddProduct, InsertProduct and
        /// DeleteProduct refuse such instances. A failure in the removal itself is only a warning.
        /// </summary>
        private void RemoveProductFromHoldingTank(IProductInstance instanceToRemove)
		{
            if (this._productInstanceHoldingTank.FindInstance(instanceToRemove) >= 0)
            {
                try
                {
                    _productInstanceHoldingTank.RemoveInstance(instanceToRemove);
                }
                catch (Exception ex)
                {
                    this.EventLogger.LogWarn("Unable to remove productInstance from collection: {0}", ex.ToString());
                }
            }
            else
            {
                throw new Exception("MIKE:DeleteProduct - Instance is not in the holding tank!");
            }
		}
        
		/// <summary>
		/// Tells the setup helper about a new instance; a failure is logged so creation still
		/// succeeds.
		/// </summary>
		private void SetupNewProduct(IProductInstance newInstance)
		{
			try
			{
				if (this._productSetupHelper != null)
                {
                    this._productSetupHelper.ProductCreated(newInstance);
                }
			}
			catch (Exception ex)
			{
				EventLogger.LogErr("SetupNewProduct - exception from ProductCreated() call on the IProductSetupHelper object, exception = " + ex.ToString());
			}
			return;
		}

		/// <summary>
		/// Looks the content up through a new service client, which is closed in finally. Any
		/// failure is logged and answered with null.
		/// </summary>
		private IContentInfo GetContentInfoObj(IContent contentObj)
		{
			IContentInfo obj = null;
			ContentServiceClient svcClient = null;
			try
			{
				svcClient = new ContentServiceClient();
				obj = svcClient.GetContentInfo("", ContentAccessorHelpers.Convert(contentObj.Language), contentObj.Id, contentObj.Usage);
			}
			catch (Exception ex)
			{
				EventLogger.LogErr("GetContentInfoObj - exception when converting an IContent object to an IContentInfo object, exception = " + ex);
				obj = null;
			}
			finally
			{
				if (null != svcClient)
				{
					svcClient.Close();
				}
			}
			return obj;
		}

		/// <summary>
		/// Only quantities of zero or below are removed. Each is disposed before it leaves the
		/// collection, and a failed removal is logged as a warning.
		/// </summary>
		private void DeleteUnusedInstancesInSet(IProductInstance[] instancesToDelete, IProductInstanceCollection instanceCollection)
		{
			for( int i = 0; i < instancesToDelete.Length; i++ )
			{
				if( instancesToDelete[i].Quantity <= 0 )
				{
					if( instancesToDelete[i] is IDisposable )
					{
						((IDisposable)instancesToDelete[i]).Dispose();
					}
					try
					{
						instanceCollection.RemoveInstance( instancesToDelete[i] );
					}
					catch (Exception ex)
					{
						this.EventLogger.LogWarn("Unable to remove productInstance from collection: {0}", ex.ToString());
					}
				}
			}
			return;
		}

		/// <summary>
		/// Clears the read-only flag on every file in the order folder tree; failures anywhere are
		/// logged, not thrown.
		/// </summary>
		private void MakeFilesInOrderDirectoryWritable()
		{
			// Enumerate all the files in the order images directory

			try
			{
				string[] files = GetFilesInOrderDirectory();
				for (int i = 0; i < files.Length; i++)
				{
					// SetAttributes replaces all attributes, so a read-only file ends up with
					// Archive alone and loses any other flags it had.
					if((System.IO.File.GetAttributes(files[i]) & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
					{
						System.IO.File.SetAttributes(files[i], System.IO.FileAttributes.Archive);
					}
				}
			}
			catch (Exception ex)
			{
				EventLogger.LogErr("MakeFilesInOrderDirectoryWritable - exception setting up files to be writable in order subdirectory, exception = " + ex.ToString());
			}
			return;
		}

		/// <summary>
		/// Walks the order assets folder tree. Returns an empty array when the folder is missing.
		/// An exception is logged and whatever was collected so far is returned.
		/// </summary>
		private string[] GetFilesInOrderDirectory()
		{
			ArrayList filesArrayList = new ArrayList();
			ArrayList dirNames = new ArrayList();
			ArrayList directories = new ArrayList();
			try
			{
				IOrderAccessor orderAccessor = (IOrderAccessor)_session.GetBusinessObject("order-accessor");
				if (System.IO.Directory.Exists(orderAccessor.OrderAssetsFolderPath))
				{
					dirNames.Add(orderAccessor.OrderAssetsFolderPath);
					this.GetNewDirectories(orderAccessor.OrderAssetsFolderPath, directories);
					string newDirPath;
					// directories is used as a stack: the last subfolder found is taken next and
					// its own subfolders are pushed, so every level is reached.
					while (directories.Count > 0)
					{
						newDirPath = (string)directories[directories.Count - 1];
						dirNames.Add(newDirPath);
						directories.RemoveAt(directories.Count - 1);
						GetNewDirectories(newDirPath, directories);
					}
					foreach (string dirPath in dirNames)
					{
						string[] dirFiles = System.IO.Directory.GetFiles(dirPath, "*.*");
						for (int i = 0; i < dirFiles.Length; i++)
						{
							filesArrayList.Add(dirFiles[i]);
						}
					}
				}
				else
				{
					EventLogger.LogDebug("GetFilesInOrderDirectory - no order subdirectory found with path = " + orderAccessor.OrderAssetsFolderPath);
				}
			}
			catch (Exception ex)
			{
				EventLogger.LogErr("GetFilesInOrderDirectory - exception getting files in order subdirectory, exception = " + ex.ToString());
			}
			return (string[])filesArrayList.ToArray(typeof(string));
		}

		private void GetNewDirectories(string directoryToSearch, ArrayList directories)
		{
			string[] localDirs = System.IO.Directory.GetDirectories(directoryToSearch);
			foreach (string path in localDirs)
			{
				directories.Add(path);
			}
			return;
		}

		/// <summary>
		/// Adds to filesUsedInOrder the files kept outside the collections: the lite cart's
		/// serialized file when lite conversion is on, and each selected instance's own input
		/// files.
		/// </summary>
		protected void AddAdditionalOrderFiles(ArrayList filesUsedInOrder)
		{
			// Get any extra files that we should not remove from the order subdirectory. This is needed
			// for cart objects that have serialized information in files external to the collections
			// that have information references in the collections.

			try
			{
                // A failure finding the cart file is logged and the instance files are still
                // added.
                KpkShoppingCart kpkCart = (KpkShoppingCart)_session.GetBusinessObject("shopping-cart");
                if (kpkCart.UseConvertCartLite)
                {
                    Velneto.RetailPlatform.ShoppingCart.ShoppingCart cart = (Velneto.RetailPlatform.ShoppingCart.ShoppingCart)kpkCart;
                    if (cart != null)
                    {
                        string cartFilePath = ((IConvertToOrder3)cart).SerializedCartFilename;
                        if (string.IsNullOrEmpty(cartFilePath))
                        {
                            EventLogger.LogErr("AddAdditionalOrderFiles - no file name provided for file with serialized data even though the lite version of cart conversion was used");
                        }
                        else
                        {
                            filesUsedInOrder.Add(cartFilePath);
                        }
                    }
                }
			}
			catch (Exception exCartFile)
			{
				EventLogger.LogErr("AddAdditionalOrderFiles - exception while setting up file name for file with serialized cart data, exception = " + exCartFile.ToString());
			}

			// Get any extra files that we should not remove from the order subdirectory. This is needed
			// for product instance objects that have serialized information in files external to the collections
			// that have information references in the collections.

			IProductInstance[] processedInstances = this.GetSelectedProducts();
			string[] instanceFiles;
			// Names already on the list are not added twice.
			foreach (IProductInstance instance in processedInstances)
			{
				instanceFiles = instance.InputFilesUsedInProduct();
				foreach (string instanceFile in instanceFiles)
				{
					if (filesUsedInOrder.Contains(instanceFile) == false)
					{
						filesUsedInOrder.Add(instanceFile);
					}
				}
			}
		}

		/// <summary>
		/// A failure flushing the shared transform pool is logged and does not stop session
		/// cleanup.
		/// </summary>
		private void FlushTheTransformPool()
		{
			try
			{
				Velneto.RetailPlatform.Imaging.Transforms.TransformPool.Flush();
			}
			catch (Exception ex)
			{
				EventLogger.LogErr("FlushTheTransformPool - exception while flushing the TransformPool, exception = " + ex.ToString());
			}
		}

		private void FlushUnusedOrderData()
		{
			if (null == _productItemCollection)
			{
				return;
			}
			for( int i = 0; i < _productItemCollection.NumberOfItems; i++ )
			{
				try
				{
					IProductItem productItem = _productItemCollection[i];
					if( null != productItem.ItemDataSupplier )
					{
						ProductEdits pe = productItem.ItemDataSupplier as ProductEdits;
						ImageEdits ie = ((BaseImageEditor)pe).Supplier as ImageEdits;
						ie.ReleaseCachedData();
					}
				}
				catch (Exception ex1)
				{
					EventLogger.LogErr("FlushUnusedOrderData - exception while doing operation to release screen res cache data for an item, exception = " + ex1.ToString());
				}
			}
			return;
		}

		/// <summary>
		/// Created on demand because the field is not serialized and is null after a crash restore
		/// or after Dispose.
		/// </summary>
		private LoggingHelper EventLogger
		{
			get
			{
				if( null == _eventLogger )
				{
					_eventLogger = new LoggingHelper("MIKE");
				}
				return _eventLogger;
			}
		}

		/// <summary>
		/// Brings the session in line with restored collections. The shopping cart is emptied, then
		/// each product collection and each input source collection that supports it checks itself
		/// against the session. Then instances in the order that need more work finish restoring.
		/// Returns true only if none of this threw; a failure is a warning.
		/// </summary>
		private bool CompleteCheckpointRestore()
		{
			bool returnVal = false;

			// Perform some basic sanity checks. Failures here will not be fatal to the processing but may prevent
			// the checkpoint from doing the exactly expected operation when it completes. No exceptions are expected
			// here so they are handled and just reported as warning cases.

			try
			{
				// The cart is emptied before the checks, so its old entries do not refer to
				// replaced instances.
				this.EmptyTheCart();

				// For each of the collections check out to see if they are ICheckpointObjectSupport instances before doing the
				// sanity checks.

                ICheckpointObjectSupport ckObj = _productItemCollection;
				if (null != ckObj)
				{
					ckObj.CheckpointRestoreSanityCheck(Session);
				}

                ckObj = _productInstanceCollection;
				if (null != ckObj)
				{
					ckObj.CheckpointRestoreSanityCheck(Session);
				}

                ckObj = _productInstanceHoldingTank;
				if (null != ckObj)
				{
					ckObj.CheckpointRestoreSanityCheck(Session);
				}
				IDictionaryEnumerator ienum = _inputCollectionCollection.GetEnumerator();
				while( ienum.MoveNext() )
				{
					ckObj = ienum.Value as ICheckpointObjectSupport;
                    if (null != ckObj)
                    {
                        ckObj.CheckpointRestoreSanityCheck(Session);
                    }
				}

				// Special sanity check for a few product instances that need more work done prior to any references being done on these kinds of objects

				ICheckpointSupportMoreWork additionalWork;
				// Only instances in the order collection get FinishRestore; holding-tank instances
				// do not.
				for (int i = 0; i < _productInstanceCollection.NumberOfInstances; i++)
				{
					additionalWork = _productInstanceCollection[i] as ICheckpointSupportMoreWork;
					if (null != additionalWork)
					{
						additionalWork.FinishRestore();
					}
				}

				returnVal = true;
			}
			catch (Exception ex)
			{
				EventLogger.LogWarn("CompleteCheckpointRestore - exception during sanity check processing, exception = " + ex.ToString());
			}
			return returnVal;
        }

		/// <summary>
		/// Example: source IDs 3, 7 and 5 give 8, and no sources give 1. The result becomes the
		/// starting ID for the source factory after a crash restore.
		/// </summary>
		private int ComputeInitialInputSourceID()
		{
			int initialInputSourceID = 0;

			try
			{
                IDictionaryEnumerator ienum = _inputCollectionCollection.GetEnumerator();
				while( ienum.MoveNext() )
				{
					IInputSourceCollection isc = ienum.Value as IInputSourceCollection;
					for( int i = 0; i < isc.NumberOfInputSources; i++ )
					{
						if( isc[i].Identifier.SourceID > initialInputSourceID )
						{
							initialInputSourceID = isc[i].Identifier.SourceID;
						}
					}
				}

				// We want the ID to be right after the largest one found so move it up by one

				initialInputSourceID++;
			}
			catch (Exception ex)
			{
				EventLogger.LogErr("ComputeInitialInputSourceID: exception during processing: {0}", ex);
			}
			return initialInputSourceID;
		}

		/// <summary>
		/// One past the largest item ID, the same rule as for sources.
		/// </summary>
		private int ComputeInitialProductItemID()
		{
			int initialProductItemID = 0;

			try
			{
				for( int i = 0; i < _productItemCollection.NumberOfItems; i++ )
				{
					if( _productItemCollection[i].Identifier.ItemID > initialProductItemID )
					{
						initialProductItemID = _productItemCollection[i].Identifier.ItemID;
					}
				}

				// We want the ID to be right after the largest one found so move it up by one

				initialProductItemID++;
			}
			catch (Exception ex)
			{
				EventLogger.LogErr("ComputeInitialProductItemID: exception during processing: {0}", ex);
			}
			return initialProductItemID;
		}

		/// <summary>
		/// Holding-tank instances count too, so a new instance ID follows every restored one, in or
		/// out of the order.
		/// </summary>
		private int ComputeInitialProductInstanceID()
		{
			int initialProductInstanceID = 0;

			try
			{
            
				// Look in instance collection

				for( int i = 0; i < _productInstanceCollection.NumberOfInstances; i++ )
				{
					if( _productInstanceCollection[i].Identifier.InstanceID > initialProductInstanceID )
					{
						initialProductInstanceID = _productInstanceCollection[i].Identifier.InstanceID;
					}
				}

				// Look in instance holding tank

				for( int i = 0; i < _productInstanceHoldingTank.NumberOfInstances; i++ )
				{
					if( _productInstanceHoldingTank[i].Identifier.InstanceID > initialProductInstanceID )
					{
						initialProductInstanceID = _productInstanceHoldingTank[i].Identifier.InstanceID;
					}
				}

				// We want the ID to be right after the largest one found so move it up by one

				initialProductInstanceID++;
			}
			catch (Exception ex)
			{
				EventLogger.LogErr("ComputeInitialProductInstanceID: exception during processing: {0}", ex);
			}
			return initialProductInstanceID;
		}
		#endregion Utility Functions

		#region ProductItem Edit Methods
		/// <summary>
		/// Rotates an item.
		/// </summary>
		public static void RotateItem(IProductItem item, int degreesCounterClockwise, bool rotateROI)
		{
			// The angle must be a multiple of 90. Above 270 it is reduced modulo 360, so 450
			// becomes 90 and 360 becomes 0. Zero returns without touching the item.
			if (degreesCounterClockwise % 90 != 0)
			{
				throw new Exception("RotateItem - degrees for rotation must be a multiple of 90");
			}
			if (degreesCounterClockwise > 270)
			{
				degreesCounterClockwise = degreesCounterClockwise % 360;
			}
			if (degreesCounterClockwise == 0)
			{
				return;
			}

			IEditImage img = item.ItemDataSupplier as IEditImage;
			if (img != null)
			{
				IEditFormHelper cropEdit = img.BeginEdit(EditNames.ReorientName, false);
				int curRotate = cropEdit.ReadNamedIntParameter(ParameterNames.Rotation);
				int max = cropEdit.ReadNamedIntParameter(ParameterNames.MaxRotation);
				int min = cropEdit.ReadNamedIntParameter(ParameterNames.MinRotation);
				// The rotation is stored in quarter-turn steps between min and max, and steps past
				// max wrap back to min. Example with min 0 and max 3: current 3 plus 180 degrees
				// (2 steps) gives 5, then 0 + (5 - 3 - 1) = 1.
				int newRotate = curRotate + (degreesCounterClockwise / 90);
				while (newRotate > max)
				{
					newRotate = (min + (newRotate - max - 1));
				}
				cropEdit.WriteNamedIntParameter(ParameterNames.Rotation, newRotate);
				img.EndEdit(true);
			}
			else
			{
				throw new Exception("RotateItem - cannot get an IEditImage object from an IProductItem object");
			}
			if (rotateROI)
			{
				try
				{
					IEditImage tImg = item.ItemDataSupplier as IEditImage;
					IEditFormHelper cEdit = null;
					// The product input crop is rotated when it is in the edit chain; otherwise
					// the plain crop is rotated.
					if (tImg.EditIsInChain(EditNames.ProductInputCropName))
					{
						cEdit = tImg.BeginEdit(EditNames.ProductInputCropName, false);
					}
					else
					{
						cEdit = tImg.BeginEdit(EditNames.CropName, false);
					}
					Roi localRoi = cEdit.ReadNamedRoiParameter(ParameterNames.CropRegion);
					localRoi.Rotate(degreesCounterClockwise);
					cEdit.WriteNamedRoiParameter(ParameterNames.CropRegion, localRoi);
					tImg.EndEdit(true);
				}
				catch (Exception ex1)
				{
					throw new Exception("RotateItem - exception while rotating the ROI of the image", ex1);
				}
			}
			return;
		}

		/// <summary>
		/// Rotates an image edit.
		/// </summary>
		public static void RotateItem(IEditImage imageEdit, int degreesCounterClockwise, bool rotateROI)
		{
			if (degreesCounterClockwise % 90 != 0)
			{
				throw new Exception("RotateItem - degrees for rotation must be a multiple of 90");
			}
			if (degreesCounterClockwise > 270)
			{
				degreesCounterClockwise = degreesCounterClockwise % 360;
			}
			if (degreesCounterClockwise == 0)
			{
				return;
			}

			// Same steps as the item overload, applied to the given edit chain directly.
			IEditImage img = imageEdit;
			if (img != null)
			{
				IEditFormHelper cropEdit = img.BeginEdit(EditNames.ReorientName, false);
				int curRotate = cropEdit.ReadNamedIntParameter(ParameterNames.Rotation);
				int max = cropEdit.ReadNamedIntParameter(ParameterNames.MaxRotation);
				int min = cropEdit.ReadNamedIntParameter(ParameterNames.MinRotation);
				int newRotate = curRotate + (degreesCounterClockwise / 90);
				while (newRotate > max)
				{
					newRotate = (min + (newRotate - max - 1));
				}
				cropEdit.WriteNamedIntParameter(ParameterNames.Rotation, newRotate);
				img.EndEdit(true);
			}
			else
			{
				throw new Exception("RotateItem - cannot get an IEditImage object from an IProductItem object");
			}
			if (rotateROI)
			{
				try
				{
					IEditImage tImg = imageEdit;
					IEditFormHelper cEdit = null;
					if (tImg.EditIsInChain(EditNames.ProductInputCropName))
					{
						cEdit = tImg.BeginEdit(EditNames.ProductInputCropName, false);
					}
					else
					{
						cEdit = tImg.BeginEdit(EditNames.CropName, false);
					}
					Roi localRoi = cEdit.ReadNamedRoiParameter(ParameterNames.CropRegion);
					localRoi.Rotate(degreesCounterClockwise);
					cEdit.WriteNamedRoiParameter(ParameterNames.CropRegion, localRoi);
					tImg.EndEdit(true);
				}
				catch (Exception ex1)
				{
					throw new Exception("RotateItem - exception while rotating the ROI of the image", ex1);
				}
			}
			return;
		}


		#endregion ProductItem Edit Methods

		#region Event Handlers

		/// <summary>
		/// Relays conversion events from the cart to OnConvertToOrderEvent. On completion the
		/// handler first removes itself, so later cart events do not reach this object.
		/// </summary>
		private void shoppingCart_OnConvertToOrderEvent(object sender, ConvertToOrderEventArgs args)
		{
			switch (args.EventType)
			{
				case ConvertToOrderEventArgs.ConvertToOrderEventType.ConvertToOrderComplete:
					{
						// Send an event to the client that this conversion completed.

						try
						{
							Velneto.RetailPlatform.ShoppingCart.ShoppingCart cart = (Velneto.RetailPlatform.ShoppingCart.ShoppingCart)_session.GetBusinessObject("shopping-cart");
							cart.OnConvertToOrderEvent -= new ConvertToOrderEventHandler(shoppingCart_OnConvertToOrderEvent);

							// Check the completion status for cancel, if canceled
							// remove all the products and inputs from the order
							// and then inform client that the operation is now canceled.

							if (args.CompletionStatus == ConvertToOrderEventArgs.ConvertToOrderCompletionStatus.CompletedByCancel)
							{
                                try
                                {
                                    EventLogger.LogInfo("MIKE:shoppingCart_OnConvertToOrderEvent - Shopping cart conversion was cancelled.  Removing products and inputs from order with OrderID of \"{0}\".", args.OrderID);
                                    cart.RemoveProductsAndInputsFromOrder();
                                }
                                catch (Exception ex)
                                {
                                    EventLogger.LogErr("MIKE:shoppingCart_OnConvertToOrderEvent - Exception caught while attempting to remove products/inputs from order after order conversion was cancelled --> {0}", ex.ToString());
                                }
								if (OnConvertToOrderEvent != null)
								{
									OnConvertToOrderEvent(sender, args);
								}
								break;
							}

                            //Convert the uncompensated x4 revenue to order product revenue
                            if (AppObjects.PricingHelper.PricingEnabled)
                            {
                                try
                                {
                                    // After a completion that was not cancelled, product revenue
                                    // is written when pricing is on; a failure is logged.
                                    PricingHelper pricingHelper = (PricingHelper)_session.GetBusinessObject("pricing-helper");
                                    pricingHelper.PopulateDatabaseProductRevenue(args.OrderID);
                                }

                                catch (Exception ex)
                                {
                                    EventLogger.LogErr(ex.ToString());
                                }
                            }


                            // Perform upsell cleanup operations

                            try
                            {
                                // Upsell completion runs for the order whether or not pricing ran;
                                // a failure is logged.
                                OrderProductUpsellHelper.PostOrderConversion_ProcessUpsellCompletion(args.OrderID);
                            }
                            catch (Exception ex)
                            {
                                EventLogger.LogErr(ex.ToString());
                            }


						}
						catch (Exception ex)
						{
							throw new Exception("MIKE:shoppingCart_OnConvertToOrderEvent - Exception caught accessing shopping cart via session", ex);
						}
						try
						{
							StringBuilder sb = new StringBuilder("Conversion of the ShoppingCart contents into order with ID = ");
							sb.Append(args.OrderID.ToString());
							sb.Append(" created ");
							sb.Append(args.ProductsAdded.ToString());
							sb.Append(" products out of ");
							sb.Append(args.TotalProductsToAdd.ToString());
							sb.Append(" total products, processing completed with a status = ");
							sb.Append(args.CompletionStatus.ToString());
							EventLogger.LogInfo(sb.ToString());

							// Set the background file copying status back to true to allow it to
							// resume when the order is done.

							BackgroundFileCopyingActive = true;
					

							// Clients are told only after background copying has been turned back
							// on.
							if (OnConvertToOrderEvent != null)
							{
								OnConvertToOrderEvent(sender, args);
							}
						}
						catch (Exception ex2)
						{
							EventLogger.LogErr("shoppingCart_OnConvertToOrderEvent - Exception caught handling the create order complete event, exception = {0}", ex2.ToString());
						}
					}
					break;
				case ConvertToOrderEventArgs.ConvertToOrderEventType.ConvertToOrderError:
					if (OnConvertToOrderEvent != null)
					{
						OnConvertToOrderEvent(sender, args);
					}
					break;
				case ConvertToOrderEventArgs.ConvertToOrderEventType.ConvertToOrderProgress:
					if (OnConvertToOrderEvent != null)
					{
						OnConvertToOrderEvent(sender, args);
					}
					break;
				default:
					break;
			}
			return;
		}


		/// <summary>
		/// Capture start and capture complete only make sure the Started event has gone out. An
		/// error reports the scan source's index as a file error.
		/// </summary>
		private void scanSource_DataCaptureEvent(object sender, EventArgs e)
		{
			DataCaptureEventArgs args = e as DataCaptureEventArgs;
            if (null == args)
            {
                return;
            }
			switch( args.mCaptureEventType )
			{
				case DataCaptureEventArgs.CaptureEventType.CaptureStart:
					SendStartCopyFilesEvent();
					break;
				case DataCaptureEventArgs.CaptureEventType.CaptureComplete:
					SendStartCopyFilesEvent();
					break;
				case DataCaptureEventArgs.CaptureEventType.CaptureError:
					if( null == _sources || _scanSourceIndex < 0 )
					{
						throw new Exception("MIKE:scanSource_DataCaptureEvent - scan source index or set of sources is not valid");
					}
					this.SendStartCopyFilesEvent();
					SendCopyInputSourceFilesEvent(CopyInputSourceFilesEventArgs.CopyInputSourceFilesEventType.CopyInputSourceFilesError, _sources.Length, _scanSourceIndex, "IScanImageSource",
						CopyInputSourceFilesEventArgs.CopyInputSourceFilesCompletionStatus.NotCompletedYet);
					EventLogger.LogErr("scanSource_DataCaptureEvent - error curing scan capture, error = " + args.mError);
					break;
				// WriteFileComplete decides the scan source's outcome. Failed memory data ends the
				// whole operation as Failed.
				case DataCaptureEventArgs.CaptureEventType.WriteFileComplete:
					if( null == _sources || _scanSourceIndex < 0 )
					{
						throw new Exception("MIKE:scanSource_DataCaptureEvent - scan source index or set of sources is not valid");
					}
					this.SendStartCopyFilesEvent();
					IScanImageSource src = _sources[_scanSourceIndex] as IScanImageSource;
					if( null != src )
					{
						IMonitorBackgroundCapture capSrc = src as IMonitorBackgroundCapture;
						if (capSrc != null && capSrc.HiResMemoryStatus == HiResImageDataStatus.Failed)
						{
							UnsubscribeFromDataCaptureEvents(src);
							UnsubscribeFromWriteFileEvents(src);
							_scanSourceIndex = INVALID_SCAN_SOURCE_INDEX;
							_startCopyFilesEventSent = false;
							SendCopyInputSourceFilesEvent(CopyInputSourceFilesEventArgs.CopyInputSourceFilesEventType.CopyInputSourceFilesComplete, _sources.Length, _sources.Length,
							"IScanImageSource", CopyInputSourceFilesEventArgs.CopyInputSourceFilesCompletionStatus.Failed);
							_sources = null;
						}
						else
						{
							// Otherwise only this handler is removed, directly, and the write-file
							// events carry the operation on.
							src.DataCaptureEvent -= new DataCaptureEventHandler(this.scanSource_DataCaptureEvent);
						}
					}
					else
					{
						throw new Exception("MIKE:scanSource_DataCaptureEvent - scan source index does not point to an IScanImageSource object");
					}
					break;
				default:
					EventLogger.LogErr("scanSource_DataCaptureEvent - unknown capture event type, type = " + args.mCaptureEventType);
					break;
			}
			return;
		}


		/// <summary>
		/// The write-file events of the scan source chosen by ConnectToCaptureEvents: start and
		/// progress only make sure Started has gone out, and an error reports the scan source as a
		/// file error.
		/// </summary>
		private void scanSource_WriteFileEvent(object sender, WriteFileEventArgs args )
		{
			switch( args.mWriteFileEventType )
			{
				case WriteFileEventArgs.WriteFileEventType.WriteFileStart:
					SendStartCopyFilesEvent();
					break;
				case WriteFileEventArgs.WriteFileEventType.WriteFileProgress:
					SendStartCopyFilesEvent();
					break;
				case WriteFileEventArgs.WriteFileEventType.WriteFileError:
					if( null == _sources || _scanSourceIndex < 0 )
					{
						throw new Exception("MIKE:scanSource_DataCaptureEvent - scan source index or set of sources is not valid");
					}
					this.SendStartCopyFilesEvent();
					SendCopyInputSourceFilesEvent(CopyInputSourceFilesEventArgs.CopyInputSourceFilesEventType.CopyInputSourceFilesError, _sources.Length, _scanSourceIndex, "IScanImageSource",
						CopyInputSourceFilesEventArgs.CopyInputSourceFilesCompletionStatus.NotCompletedYet);
					EventLogger.LogErr("scanSource_WriteFileEvent - error during write file processing, error = " + args.mWriteFileError);
					break;
				// This is where a copy operation waiting on a scan source resumes. Both
				// subscriptions are removed first, then a failed file ends the operation as
				// Failed.
				case WriteFileEventArgs.WriteFileEventType.WriteFileComplete:
					if( null == _sources || _scanSourceIndex < 0 )
					{
						throw new Exception("MIKE:scanSource_DataCaptureEvent - scan source index or set of sources is not valid");
					}
					this.SendStartCopyFilesEvent();
					IScanImageSource src = _sources[_scanSourceIndex] as IScanImageSource;
					if( null != src )
					{
						// Unsubscribe from all events at this point
                        UnsubscribeFromDataCaptureEvents(src);
						UnsubscribeFromWriteFileEvents(src);

                        IMonitorBackgroundCapture capSrc = src as IMonitorBackgroundCapture;
                        if (capSrc != null && capSrc.HiResFileStatus == HiResImageDataStatus.Failed)
                        {
                            EventLogger.LogErr("scanSource_WriteFileEvent - sending completion message due to error during write file processing");
                            _scanSourceIndex = INVALID_SCAN_SOURCE_INDEX;
                            _startCopyFilesEventSent = false;
							SendCopyInputSourceFilesEvent(CopyInputSourceFilesEventArgs.CopyInputSourceFilesEventType.CopyInputSourceFilesComplete, _sources.Length, _sources.Length,
								"IScanImageSource", CopyInputSourceFilesEventArgs.CopyInputSourceFilesCompletionStatus.Failed);
                            _sources = null;
                        }
                        else
                        {
                            // See if we have to do more than one copy operation, if so then do the copy operation on the
                            // background thread. The _sources variable was filled with the uncopied files when we initiated
                            // the call to do this. Note that if there was only one source then the completion event is
                            // sent from here.

                            if (_sources.Length > 1)
                            {
                                // More sources remain, so the copy thread copies them; the
                                // copy-progress handler counts the written scan source as already
                                // done.
                                InitiateCopyFilesThread();
                            }
                            else
                            {
                                _scanSourceIndex = INVALID_SCAN_SOURCE_INDEX;
                                _startCopyFilesEventSent = false;
								SendCopyInputSourceFilesEvent(CopyInputSourceFilesEventArgs.CopyInputSourceFilesEventType.CopyInputSourceFilesComplete, _sources.Length, _sources.Length,
										null, CopyInputSourceFilesEventArgs.CopyInputSourceFilesCompletionStatus.CompletedSuccessfully);
                                _sources = null;
                            }
                        }
                    }
                    else
                    {
                        throw new Exception("MIKE:scanSource_WriteFileEvent - scan source index does not point to an IScanImageSource object");
                    }
                    break;
                default:
                    EventLogger.LogErr("scanSource_WriteFileEvent - unknown write file event type, type = " + args.mWriteFileEventType);
                    break;
            }
            return;
        }


		/// <summary>
		/// Sends Started once per operation. It throws when no operation is under way, which the
		/// scan handlers rely on only while _sources is set.
		/// </summary>
		private void SendStartCopyFilesEvent()
		{
			if( true == _startCopyFilesEventSent )
			{
				return;
			}
			if( null == _sources )
			{
				throw new Exception("MIKE:SendStartCopyFilesEvent - no array of sources exists");
			}
			SendCopyInputSourceFilesEvent(CopyInputSourceFilesEventArgs.CopyInputSourceFilesEventType.CopyInputSourceFilesStarted, _sources.Length, 0, null,
				CopyInputSourceFilesEventArgs.CopyInputSourceFilesCompletionStatus.NotCompletedYet);
			_startCopyFilesEventSent = true;
			return;
		}

		/// <summary>
		/// A count of zero or below resumes background copying; any positive count pauses it.
		/// </summary>
		private void ThumbnailCache_OnActiveCacheCountChanged(int activeThumbnailCacheCount)
		{
			if( activeThumbnailCacheCount <= 0 )
			{
				_thumbnailCachingActive = false;
			}
			else
			{
				_thumbnailCachingActive = true;
			}
			return;
		}

		/// <summary>
		/// Read from the session each time; the copy calls use it to place files for the current
		/// order.
		/// </summary>
		protected int CurrentOrderID
		{
			get
			{
				IOrderAccessor orderAccessor = (IOrderAccessor)Session.GetBusinessObject("order-accessor");
				return (int) orderAccessor.Order.Id;
			}
		}

		
		#endregion Event Handlers

		#region Background file copy minion methods

		/// <summary>
		/// Body of the copy thread. One ParallelSourceCopier per operation turns its start,
		/// progress and end into copy events. Whatever happens, the operation state is reset at the
		/// end so the next CopyInputSourceFiles starts clean.
		/// </summary>
		protected void CopyFiles()
		{
			_sourceCopier = new ParallelSourceCopier();

			// bootstrap up some of our event handlers here
			_sourceCopier.CopyEnd += new EventHandler<SourceCopyEventArgs>(IParallelSourceCopier_CopyEnd);
			_sourceCopier.CopyProgress += new EventHandler<SourceCopyProgressEventArgs>(IParallelSourceCopier_CopyProgress);
			_sourceCopier.CopyStart += new EventHandler(IParallelSourceCopier_CopyStart);

			bool exceptionReceived = false;
			try
			{
				int numberOfCopyThreads = DEFAULT_NUMBER_OF_COPY_THREADS;
				// The thread count comes from the first copied collection's device when it is an
				// ICaptureDevice2; otherwise it is 1.
				if(_sourcesDevice != null &&  _sourcesDevice is ICaptureDevice2)
				{
					numberOfCopyThreads = ((ICaptureDevice2)_sourcesDevice).NumberOfSourceCopyThreads;
				}
				_sourceCopier.SourceCopy(numberOfCopyThreads, CurrentOrderID, _sources);
			}
			catch (Exception ex)
			{
				exceptionReceived = true;
				if (EventLogger != null)
				{
					EventLogger.LogErr("CopyFiles - exception using ParallelSourceCopier.{0}{1}", Environment.NewLine, ex.ToString());
				}
			}
			try
			{
				if (_sourceCopier != null)
				{
					_sourceCopier.CopyEnd -= new EventHandler<SourceCopyEventArgs>(IParallelSourceCopier_CopyEnd);
					_sourceCopier.CopyProgress -= new EventHandler<SourceCopyProgressEventArgs>(IParallelSourceCopier_CopyProgress);
					_sourceCopier.CopyStart -= new EventHandler(IParallelSourceCopier_CopyStart);
					_sourceCopier = null;
				}
				else
				{
					EventLogger.LogErr("_sourceCopier was null due to timing but we caught it in time");
				}
				if (exceptionReceived)
				{
					// Only the exception path sends Complete here; a normal end is left to the
					// copier's CopyEnd event.
					SendCopyInputSourceFilesEvent(CopyInputSourceFilesEventArgs.CopyInputSourceFilesEventType.CopyInputSourceFilesComplete, _sources.Length, _sources.Length,
						null, CopyInputSourceFilesEventArgs.CopyInputSourceFilesCompletionStatus.Failed);
				}
			}
			catch (Exception ex)
			{
				if (EventLogger != null)
				{
					EventLogger.LogErr("CopyFiles - exception using ParallelSourceCopier.{0}{1}", Environment.NewLine, ex);
				}
			}
			// The reset happens after every end, normal or failed, so a scan index or start flag
			// from this operation never carries over.
			_scanSourceIndex = INVALID_SCAN_SOURCE_INDEX;
			_startCopyFilesEventSent = false;
			_sources = null;
		}

		void IParallelSourceCopier_CopyStart(object sender, EventArgs e)
		{
			SendStartCopyFilesEvent();
		}

		void IParallelSourceCopier_CopyProgress(object sender, SourceCopyProgressEventArgs e)
		{
			int currentlyCopiedItems = ((SourceCopyEventArgs)e).SourcesCopied;
			// While a scan source is being handled, its file was written before this copy began,
			// so one is added to the copier's count. Example: 4 sources with the scan source
			// written and the copier reporting 2 gives 3.
			if (0 <= _scanSourceIndex)
			{
				++ currentlyCopiedItems;
			}
			if (!((SourceCopyEventArgs)e).Success)
			{
				ISource[] sources = _sources;
				// The failed file is matched back to its source by original file name so its
				// Identifier can be reported. No match reports null.
				ISource failed = sources == null ? null : Array.Find(sources, source => source.OriginalFileName == e.Source);
				SendCopyInputSourceFilesEvent(CopyInputSourceFilesEventArgs.CopyInputSourceFilesEventType.CopyInputSourceFilesError, ((SourceCopyEventArgs)e).TotalSources, currentlyCopiedItems, e.Source,
					CopyInputSourceFilesEventArgs.CopyInputSourceFilesCompletionStatus.NotCompletedYet, failed == null ? null : failed.Identifier);
			}
			SendCopyInputSourceFilesEvent(CopyInputSourceFilesEventArgs.CopyInputSourceFilesEventType.CopyInputSourceFilesProgress, ((SourceCopyEventArgs)e).TotalSources, currentlyCopiedItems, null, CopyInputSourceFilesEventArgs.CopyInputSourceFilesCompletionStatus.NotCompletedYet);
		}

		/// <summary>
		/// The success flag of the whole copier run decides whether Complete carries
		/// CompletedSuccessfully or Failed.
		/// </summary>
		void IParallelSourceCopier_CopyEnd(object sender, SourceCopyEventArgs e)
		{
			CopyInputSourceFilesEventArgs.CopyInputSourceFilesCompletionStatus completionStatus = CopyInputSourceFilesEventArgs.CopyInputSourceFilesCompletionStatus.CompletedSuccessfully;
			if (!e.Success)
			{
				completionStatus = CopyInputSourceFilesEventArgs.CopyInputSourceFilesCompletionStatus.Failed;
			}
			SendCopyInputSourceFilesEvent(CopyInputSourceFilesEventArgs.CopyInputSourceFilesEventType.CopyInputSourceFilesComplete, e.TotalSources, e.SourcesCopied, null, completionStatus);
		}

		protected void SendCopyInputSourceFilesEvent(CopyInputSourceFilesEventArgs.CopyInputSourceFilesEventType eventType, int totalFilesToCopy, int filesCopied, string fileNameInError, CopyInputSourceFilesEventArgs.CopyInputSourceFilesCompletionStatus completionStatus)
		{
			SendCopyInputSourceFilesEvent(eventType, totalFilesToCopy, filesCopied, fileNameInError, completionStatus, null);
		}

		/// <summary>
		/// Does nothing without subscribers. An exception a handler throws is logged at debug level
		/// and not passed to the raising thread.
		/// </summary>
		protected void SendCopyInputSourceFilesEvent(CopyInputSourceFilesEventArgs.CopyInputSourceFilesEventType eventType, int totalFilesToCopy, int filesCopied, string fileNameInError, CopyInputSourceFilesEventArgs.CopyInputSourceFilesCompletionStatus completionStatus, string identifier)
		{
            if (null == OnCopyInputSourceFilesEvent)
            {
                return;
            }
            try
            {
                CopyInputSourceFilesEventArgs n = new CopyInputSourceFilesEventArgs(eventType, totalFilesToCopy, filesCopied, fileNameInError, completionStatus);
                n.Identifier = identifier;
                OnCopyInputSourceFilesEvent(this, n);
			}
			catch (Exception ex)
			{
                if (null != EventLogger)
                {
                    EventLogger.LogDebug("SendCopyInputSourceFilesEvent - Exception caught sending copy files event, message = " + ex.ToString());
                }
			}
            return;
        }

        /// <summary>
        /// A second call while a minion exists is refused. The queue is made once per minion and
        /// wrapped with Queue.Synchronized. The thread runs below normal priority as a background
        /// thread, so it does not keep the process alive.
        /// </summary>
        private void CreateCopyFilesMinion()
        {
            if (null != _backgroundCopyFilesMinion)
            {
                EventLogger.LogDebug("CreateCopyFilesMinion - a background thread to copy files already is running, this request to start another one is being rejected");
                return;
            }
            try
            {
                // Prepare the collection used to handle background copy files

                _backgroundCopyFilesQueue = new Queue();
                _backgroundCopyFilesQueueSync = Queue.Synchronized(_backgroundCopyFilesQueue);

                // Setup to and create the minion

                _cancelBackgroundCopyFilesMinion = false;
                // A configured sleep of zero or less keeps the current value.
                int copySleepDuration = Velneto.RetailPlatform.Config.Cfg.GetInt("AppObjectsSettings\\MIKE", "Copy Thread Sleep Duration");
                if (copySleepDuration > 0)
                {
                    _copySleepDuration = copySleepDuration;
                }

                _backgroundCopyFilesMinion = new Thread(new ThreadStart(this.BackgroundCopyFilesMinion));
                _backgroundCopyFilesMinion.Name = "MIKE BackgroundCopyMinion Thread";
                _backgroundCopyFilesMinion.IsBackground = true;
                _backgroundCopyFilesMinion.SetApartmentState(System.Threading.ApartmentState.STA);
                _backgroundCopyFilesMinion.Priority = ThreadPriority.BelowNormal;
                _backgroundCopyFilesMinion.Start();
            }
            catch (Exception ex)
            {
                EventLogger.LogDebug("CreateCopyFilesMinion - exception creating background thread to copy files, message = " + ex.ToString());
                _backgroundCopyFilesMinion = null;
            }

            // When the minion is started set up to listen for requests to the screen kernel to turn on thumbnail caching so we
            // can monitor thumbnail caching to see if it is active or not. If it is active do not do background copying
            // since the file activity will interfere with slide thumbnail caching.

            try
            {
                ThumbnailCache.OnActiveCacheCountChanged += new ThumbnailCache.ActiveCacheCountHandler(ThumbnailCache_OnActiveCacheCountChanged);
            }
            catch (Exception ex)
            {
				EventLogger.LogErr("CreateCopyFilesMinion - exception connecting to ThumbnailCache event, exception = " + ex.ToString());
            }
        }


        /// <summary>
        /// Stops the minion and discards its queue. The pause flags are cleared and cancel is
        /// signalled, and the thread gets up to five seconds before it is aborted. Queued files are
        /// dropped uncopied. The queue fields become null, which SetupToCopyFileForSource and
        /// PrepareForClientDrivenInputSourceFileCopy then treat as no background copying.
        /// </summary>
        private void StopBackgroundCopyFilesMinion()
        {
            // Get a reference to the minion and clear out the global referefence to the minion

            if (null != _backgroundCopyFilesMinion)
            {
                Thread backgroundCopyFilesMinion = _backgroundCopyFilesMinion;
                _backgroundCopyFilesMinion = null;

				// Turn off flags to avoid use of background threads whenever possible

                _backgroundFileCopyingActive = false;
				_thumbnailCachingActive = false;
				_cancelBackgroundCopyFilesMinion = true;

                // Wait for the minion to finish and abort it if it does not
                backgroundCopyFilesMinion.Join(5000);
                // The loop sees the cancel flag within one sleep, unless a file copy is in
                // progress when the wait runs out.
                if (backgroundCopyFilesMinion.IsAlive)
                {
                    backgroundCopyFilesMinion.Abort("Aborting the background copy thread");
                }
            }

            // Empty out the queue of sources that need to be processed
            
			if (null != _backgroundCopyFilesQueueSync)
            {
                lock (_backgroundCopyFilesQueueSync.SyncRoot)
                {
                    _backgroundCopyFilesQueueSync.Clear();
                }
                _backgroundCopyFilesQueueSync = null;
                _backgroundCopyFilesQueue = null;
            }

            // Remove the hook to the event that tells us that thumbnail delivery gui is on

			ThumbnailCache.OnActiveCacheCountChanged -= new ThumbnailCache.ActiveCacheCountHandler(ThumbnailCache_OnActiveCacheCountChanged);
        }

        /// <summary>
        /// Takes at most one source per pass and then sleeps _copySleepDuration, so with the
        /// default 500 ms it starts at most two copies a second. It copies only while copying is
        /// active and no thumbnail cache is active.
        /// </summary>
        private void BackgroundCopyFilesMinion()
        {
            try
            {
                while (false == _cancelBackgroundCopyFilesMinion)
                {
					// Check the status of the background copying activity. It should only be active when not caching thumbnails otherwise there will
					// be file system contention. The copying activity will be disabled as a default setting and will be enabled when required at the
					// appropriate point in the control sequence.

					if (_backgroundFileCopyingActive == true && _thumbnailCachingActive == false)
					{
						// Check the status of the source copy needs

						ISource src = null;
						// Dequeue happens under the lock and the copy outside it, so callers
						// adding to the queue are not held up by a file copy.
						lock (_backgroundCopyFilesQueueSync.SyncRoot)
						{
							if (_backgroundCopyFilesQueueSync.Count > 0)
							{
								object obj = _backgroundCopyFilesQueueSync.Dequeue();
								src = obj as ISource;
							}
						}

						// If there is a source copy operation do it

						if( src != null && null == src.CopiedFileName )
						{
							try
							{
								// Sources already copied, for example by the copy thread or the
								// client, are skipped by the check above. A copy failure is logged
								// and the source is not queued again.
								src.WriteDataToFile(CurrentOrderID, false);
							}
							catch (Exception ex)
							{
								EventLogger.LogErr("BackgroundCopyFilesMinion - exception copying file for source with name = " + src.OriginalFileName + ", exception = " + ex.ToString());
							}
						}
					}

                    Thread.Sleep(_copySleepDuration);
                }
            }
            catch (ThreadAbortException)
            {
                // ResetAbort cancels the pending abort, so the thread leaves through finally and
                // returns normally.
                Thread.ResetAbort();
            }
            catch (Exception)
            {
            }
            finally
            {
                // Cleared here as well, so the minion counts as gone however the loop ends.
                _backgroundCopyFilesMinion = null;
            }
            return;
        }
		#endregion Background file copy minion methods

		#region Background product setup minion



        /// <summary>
        /// The task list and exit event are made fresh with each minion; a second call while one
        /// runs is refused.
        /// </summary>
        private void CreateProductSetupMinion()
        {
            if (null != _productSetupMinion)
            {
                EventLogger.LogDebug("CreateProductSetupMinion - a background thread to setup products already is running, this request to start another one is being rejected");
                return;
            }
            try
            {
                _backgroundProductSetupTasks = new ArrayList();
                _backgroundProductSetupTasksSync = ArrayList.Synchronized(_backgroundProductSetupTasks);
                _exitProductSetupEvent = new AutoResetEvent(false);

				int prodSetupSleep = Velneto.RetailPlatform.Config.Cfg.GetInt("AppObjectsSettings\\MIKE", "Product Setup Thread Sleep Duration");
				if (prodSetupSleep > 0)
				{
					_productSetupSleepDuration = prodSetupSleep;
				}

                _productSetupMinion = new Thread(new ThreadStart(this.BackgroundProductSetupMinion));
                _productSetupMinion.Name = "MIKE BackgroundProductSetupMinion Thread";
                _productSetupMinion.IsBackground = true;
                _productSetupMinion.SetApartmentState(System.Threading.ApartmentState.STA);
                _productSetupMinion.Priority = ThreadPriority.BelowNormal;
                _productSetupMinion.Start();
            }
            catch (Exception ex)
            {
                EventLogger.LogDebug("CreateProductSetupMinion - exception creating background thread to setup products, message = " + ex.ToString());
                _productSetupMinion = null;
                _exitProductSetupEvent = null;
            }
            return;
        }


        /// <summary>
        /// Setting the exit event wakes the minion's wait at once. The thread gets five seconds and
        /// is then aborted, and tasks still queued are discarded.
        /// </summary>
        private void StopBackgroundProductSetupMinion()
        {
            if (null != _productSetupMinion)
            {
                Thread productSetupMinon = _productSetupMinion;
                _productSetupMinion = null;
                _backgroundProductSetupActive = false;
                // The event is set only when a minion exists, and CreateProductSetupMinion makes
                // the event together with the minion.
                _exitProductSetupEvent.Set();
                productSetupMinon.Join(5000);
                if (productSetupMinon.IsAlive)
                {
                    productSetupMinon.Abort();
                }
            }
            if (null != _backgroundProductSetupTasksSync)
            {
                lock (_backgroundProductSetupTasksSync.SyncRoot)
                {
                    _backgroundProductSetupTasksSync.Clear();
                }
                _backgroundProductSetupTasksSync = null;
            }
            return;
        }


        /// <summary>
        /// Each wait ends either by timeout, which polls again, or by the exit event, which leaves
        /// the loop. While processing is active, one task per pass is taken from the front of the
        /// list.
        /// </summary>
        private void BackgroundProductSetupMinion()
        {
            try
            {
                while (false == _exitProductSetupEvent.WaitOne(_productSetupSleepDuration, false))
                {
                    if (_backgroundProductSetupActive)
                    {
                        IProductSetupTask taskToProcess = null;
                        lock (_backgroundProductSetupTasksSync.SyncRoot)
                        {
                            if (_backgroundProductSetupTasksSync.Count > 0)
                            {
                                object obj = _backgroundProductSetupTasksSync[0];
                                _backgroundProductSetupTasksSync.RemoveAt(0);
                                taskToProcess = obj as IProductSetupTask;
                            }
                        }
                        if (null != taskToProcess)
                        {
                            try
                            {
                                // A task runs and is completed only when InitForProductSetupTask
                                // returns true. Any task exception is swallowed so the minion
                                // keeps running.
                                if (true == taskToProcess.InitForProductSetupTask())
                                {
                                    taskToProcess.DoProductSetupTask();
                                    taskToProcess.ProductSetupTaskComplete();
                                }
                            }
                            catch
                            {

                            }
                        }
                    }

                }
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            catch (Exception)
            {

            }
            finally
            {
                _productSetupMinion = null;
            }
            return;
        }


		#endregion Background product setup minion

		#region IComparer Members

		/// <summary>
		/// Used by CreateOrder's cart sort. Anything that is not IComparable on both sides compares
		/// as equal, so its position is left to the sort.
		/// </summary>
		public int Compare(object x, object y)
		{
            IComparable comp = x as IComparable;
            IComparable comp2 = y as IComparable;

            if (comp == null || comp2 == null)
                return 0;

            return comp.CompareTo(comp2);
		}

		#endregion

        #region Product Bundle Members

        /// <summary>
        /// The bundle is kept in _productBundles and from then on gets AddProduct and RemoveProduct
        /// notices.
        /// </summary>
        public IProductBundle CreateProductBundle(string bundleName, string productID, string productDestination, string mediaType, string workflowName)
        {
            IProductBundle returnVal = new ProductBundle(bundleName, productID, productDestination, mediaType, workflowName, _session);
            _productBundles.Add(returnVal);
            return returnVal;
        }

        /// <summary>
        /// Takes the bundle out of the list; Remove on an ArrayList ignores a bundle not in it.
        /// </summary>
        public void DeleteProductBundle(IProductBundle bundleToDelete)
        {
            _productBundles.Remove(bundleToDelete);
            return;
        }

        public IProductBundle[] GetProductBundles()
        {
            return (IProductBundle[])_productBundles.ToArray(typeof(IProductBundle));
        }


        #endregion Product Bundle Members

        #region IProductSetupMgmt Members
        
		/// <summary>
		/// Starts the minion on first use or after it was stopped. Queued tasks wait until
		/// ProductSetupProcessingActive is set, since it starts false. A failure adding the task is
		/// logged and thrown wrapped.
		/// </summary>
		public void QueueProductSetupRequest(IProductSetupTask productSetupTask)
        {
            if (null == _productSetupMinion)
            {
                this.CreateProductSetupMinion();
            }
            try
            {
                lock (_backgroundProductSetupTasksSync.SyncRoot)
                {
                    _backgroundProductSetupTasksSync.Add(productSetupTask);
                }
            }
            catch (Exception ex)
            {
                EventLogger.LogErr("QueueProductSetupRequest - exception adding a product setup request, exception = " + ex.ToString());
                throw new Exception("MIKE:QueueProductSetupRequest - unable to add a product setup task", ex);
            }
            return;
        }



		/// <summary>
		/// A task the minion has already taken is no longer in the list. So false means the task
		/// was taken, never queued, or the minion is stopped.
		/// </summary>
		public bool RemoveProductSetupRequest(IProductSetupTask productSetupTask)
		{
			bool removedTask = false;
			try
			{
				if (_backgroundProductSetupTasksSync != null)
				{
					lock (_backgroundProductSetupTasksSync.SyncRoot)
					{
						if (_backgroundProductSetupTasksSync.Contains(productSetupTask) == true)
						{
							_backgroundProductSetupTasksSync.Remove(productSetupTask);
							removedTask = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				removedTask = false;
				EventLogger.LogErr("RemoveProductSetupRequest - exception removing a product setup request, exception = " + ex.ToString());
				throw new Exception("MIKE:RemoveProductSetupRequest - unable to remove a product setup task", ex);
			}
			return removedTask;
		}


        /// <summary>
        /// Turning this off stops new tasks from starting; a task already running finishes.
        /// </summary>
        public bool ProductSetupProcessingActive
        {
            get
            {
                return _backgroundProductSetupActive;
            }
            set
            {
                _backgroundProductSetupActive = value;
            }
        }
	    
        #endregion IProductSetupMgmt Members

        #region ProductInstanceFromCollection

		/// <summary>
		/// Pairs an instance with its index in the order collection, so lists can drop duplicate
		/// instances (Equals, GetHashCode) and sort by order position (CompareTo).
		/// </summary>
		[Serializable]
		internal class ProductInstanceFromCollection : IComparable
		{
			private IProductInstance _productInstance;
			private int _collectionIndex = -1;

			public ProductInstanceFromCollection( int collectionIndex, IProductInstance productInstance )
			{
				_collectionIndex = collectionIndex;
				_productInstance = productInstance;
			}



			public int CollectionIndex
			{
				get
				{
					return _collectionIndex;
				}
			}



			public IProductInstance ProductInstance
			{
				get
				{
					return _productInstance;
				}
			}

			/// <summary>
			/// Equal when both wrap the same instance reference; the index plays no part.
			/// </summary>
			public override bool Equals(object obj)
			{
				if( null == obj || this.GetType() != obj.GetType() )
				{
					return false;
				}
				ProductInstanceFromCollection pic = (ProductInstanceFromCollection) obj;
				return (this.ProductInstance == pic.ProductInstance);
			}

			public override int GetHashCode()
			{
				return this.ProductInstance.GetHashCode();
			}

			#region IComparable Members

			/// <summary>
			/// Example: indexes 5 and 2 give 3, so index 2 sorts first. An object of another type
			/// compares as equal.
			/// </summary>
			public int CompareTo(object obj)
			{
				if( null == obj || this.GetType() != obj.GetType() )
				{
					return 0;
				}
				int collectionIndexThis = this.CollectionIndex;
				int collectionIndexThat = ((ProductInstanceFromCollection) obj).CollectionIndex;
				return (collectionIndexThis - collectionIndexThat);
			}

			#endregion IComparable Members
		}

        #endregion ProductInstanceFromCollection

        #region CheckpointData



        /// <summary>
        /// Names of one checkpoint's three files, kept in _checkpoints. Disposing it deletes the
        /// files that exist, skipping empty names and logging delete failures at debug level.
        /// </summary>
        [Serializable]
        internal class CheckpointData : IDisposable
        {
            private string _productInstanceCollectionStreamName;
            private string _productInstanceHoldingTankStreamName;
            private string _productItemCollectionStreamName;
            [NonSerialized] private LoggingHelper _eventLogger;

            public CheckpointData()
            {
            }

            public string ProductInstanceCollectionStreamName
            {
                get
                {
                    return _productInstanceCollectionStreamName;
                }
                set
                {
                    _productInstanceCollectionStreamName = value;
                }
            }

            public string ProductInstanceHoldingTankStreamName
            {
                get
                {
                    return _productInstanceHoldingTankStreamName;
                }
                set
                {
                    _productInstanceHoldingTankStreamName = value;
                }
            }

            public string ProductItemCollectionStreamName
            {
                get
                {
                    return _productItemCollectionStreamName;
                }
                set
                {
                    _productItemCollectionStreamName = value;
                }
            }


            /// <summary>
            /// Each file is deleted independently, so one failure does not keep the other two.
            /// </summary>
            public void Dispose()
            {
                DeleteCheckpointFile(this.ProductInstanceCollectionStreamName);
                DeleteCheckpointFile(this.ProductInstanceHoldingTankStreamName);
                DeleteCheckpointFile(this.ProductItemCollectionStreamName);
                return;
            }

            private void DeleteCheckpointFile(string checkpointFilePath)
            {
                try
                {
                    if (null != checkpointFilePath && checkpointFilePath.Length > 0 && File.Exists(checkpointFilePath))
                    {
                        File.Delete(checkpointFilePath);
                    }
                }
                catch (Exception ex)
                {
                    EventLogger.LogDebug("DeleteCheckpointFile - Exception deleting checkpoint file with name = " + checkpointFilePath.ToString() + ", exception = " + ex.ToString());
                }
            }

            private LoggingHelper EventLogger
            {
                get
                {
                    if (_eventLogger == null)
                    {
                        _eventLogger = new LoggingHelper("CheckpointData");
                    }
                    return _eventLogger;
                }
            }
        }
        #endregion CheckpointData

        #region ISessionCrashChkptSupport Members

        /// <summary>
        /// Serializes this whole object into the given folder. Example: folder "crash" yields
        /// crash\MIKECrashChkPtData. The return value is always true. On failure the partial file
        /// is deleted and objCheckptDataFilePath is null, which is how callers see the failure.
        /// </summary>
        public bool CreateCrashCheckPt(string crashCheckPtDataFolderPath, out string objCheckptDataFilePath)
        {
            const bool retVal = true;

            string filePath = null;
            try
            {
                filePath = crashCheckPtDataFolderPath;
                if (!filePath.EndsWith(@"\"))
                    filePath += @"\";

                filePath += CRASH_CHKPT_FILENAME;
                using (FileStream fs = new FileStream(filePath, FileMode.Create))
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    bf.Serialize(fs, this);
                }
            }
            catch (Exception exc)
            {
                EventLogger.LogErr("MIKE.CreateCrashCheckPt to file(\"{0}\") failed with exception: {1}", filePath, exc);

                // The file is removed so a half-written checkpoint is not left for a later
                // restore.
                FileHelper.DeleteFile(filePath, null);
                filePath = null;
            }

            objCheckptDataFilePath = filePath;

            return retVal;
        }

        /// <summary>
        /// Runs on an object deserialized from the crash file, whose non-serialized fields are
        /// empty. The session comes first because the cart and the restore checks use it, then the
        /// copy minion and its queue, then the restore checks. The factories come last so their IDs
        /// are computed from the restored collections.
        /// </summary>
        public bool RestoreFromCrashCheckPt(ISession session)
        {
            _session = session;

            CreateCopyFilesMinion();
            CompleteCheckpointRestore();

            // Factories are created with one past the largest restored source, item and instance
            // IDs, so objects made after the restore get new IDs.
            _sourceFactory = new InputSourceFactory(ComputeInitialInputSourceID());
            _sourceFactory.Init(null);
            _itemFactory = new ProductItemFactory(ComputeInitialProductItemID());
            _itemFactory.Init(null);
            _instanceFactory = new ProductInstanceFactory(ComputeInitialProductInstanceID());
            _instanceFactory.Init(null);
            return true;
        }

        #endregion ISessionCrashChkptSupport Members
    }

	#endregion MIKE Class
}
