using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.MIKEObjects
{

    [Serializable]
    public abstract class InputSourceCollectionBase : IInputSourceCollection, ICheckpointObjectSupport, IDisposable, IEnumerable, IInputSourcePurgedInputsSupport, IMikeCollectionStatus, IUpdateInputSourceCollection, IInputSourceCollectionInputMediaData
    {
        #region private fields

        protected string _collectionName;

        protected InputSourceFilter _inputSourceFilter = InputSourceFilter.All;
        protected bool _allowReuse;

        protected bool _canBePurged;

        protected bool _wasPurged; // true if Purged input sources was called at least on one occasion.
        protected List<InputSourceIdentifier> _purgedInputSourceIDs; // so as to be able to be checkpoint'able

        [NonSerialized]
        protected IDevice _captureDevice;
        protected string _captureDeviceName;

        protected OrderedDictionary _sources;

        protected int _inputMediaInstance = 0; // used to keep track of whether an input source was in a capute collection that
        // has been purged and repeated outputs of an input media device using the same device name
        // We want to keep track of the fact that a prior instance of input media from the same device, was used in instance earlier and the in this instance of input media
        // in this collection are not as the instance earlier.
        protected static Dictionary<string, int> _inputMediaDictionary = null;

        [NonSerialized]
        protected LoggingHelper _eventLogger;

        [NonSerialized]
        protected ISession _session;

        #endregion

        #region abstract methods
        protected abstract string LoggingName
        {
            get;
        }
        /// <summary>
        /// Method used to do any additional processing needed for a particular collection object when the PurgeInputSources is
        /// executed.  For example, are there any other services to notify that a purge is about to be done, or any other
        /// actions that the collection needs to take.
        /// </summary>
        protected abstract void DoAdditionalPurgeProcessing(List<IInputSource> inputsBeingPurged);

        /// <summary>
        /// Method used to do any addition processing needed for a particular collection object when an input source is
        /// removed from an instance of the collection object.  For example is there any other service to notify
        /// this is in the capture device coordinator case where we remove the data ref we establish if the
        /// selected input source is added to a cart.
        /// </summary>
        /// <param name="source"></param>
        protected abstract void DoRemoveInputSourceProcessing(IInputSource source);
        #endregion

        #region constructor, etc.
        public InputSourceCollectionBase(string CollectionName, bool AllowReuse, bool CanBePurged, IDevice captureDevice, ISession session)
        {
            this._collectionName = CollectionName;
            this._allowReuse = AllowReuse;
            this._canBePurged = CanBePurged;
            this._captureDevice = captureDevice;
            _session = session; // set for the derived classes

            if (this._captureDevice != null)
            {
                this._captureDeviceName = this._captureDevice.DeviceName;

                if (_inputMediaDictionary == null)
                {
                    _inputMediaDictionary = new Dictionary<string, int>();
                }

                if (_inputMediaDictionary.ContainsKey(this._captureDeviceName))
                {
                    this._inputMediaInstance = _inputMediaDictionary[this._captureDeviceName];
                }
                else
                {
                    _inputMediaDictionary.Add(this._captureDeviceName, 1);
                    this._inputMediaInstance = 1;
                }
            }

            this._sources = new OrderedDictionary();
            this.CollectionChanged = true; // force when created
        }

        public virtual void Dispose()
        {
            for (int i = 0; i < this._sources.Count; i++)
            {
                IDisposable x = this._sources[i] as IDisposable;

                if (x != null)
                {
                    x.Dispose();
                }
            }

            this._sources = null;

            // also need to free up the static dictionary
            // This move is part of the solution to the issue whereby the calendar workflow preview goes awry when the same file is input into both the 
            // calendar input and the collage input.  There are two files in the file system - one in the input directory - one in the Input/Media directory
           
           _inputMediaDictionary = null;
       }

        #endregion

        #region IInputSourceCollection members

        public string CollectionName
        {
            get { return this._collectionName; }
        }

        public bool AllowPurge
        {
            get { return this._canBePurged; }
        }

        public bool AllowReuse
        {
            get { return this._allowReuse; }
        }

        public IDevice CaptureDevice
        {
            get { return this._captureDevice; }
        }

        public string CaptureDeviceName
        {
            get { return this._captureDeviceName; }
        }

        /// <summary>
        /// This is not well named.  It is really a filter object that applies to which
        /// input source objects, or their sources, are accessible through the interface.
        /// </summary>
        public InputSourceFilter SourceTypeFilter
        {
            get { return this._inputSourceFilter; }
            set { this._inputSourceFilter = value; }
        }

        public void AddInputSource(IInputSource source)
        {
            // if our collection owns the device - let's pass this thru to the object
            if (source is IUpdateSource)
            {
                IUpdateSource updatable = source as IUpdateSource;
                updatable.UpdateCaptureDeviceName(this._captureDeviceName);
                updatable.UpdateCaptureDevice(this._captureDevice);
            }

            this._sources.Add(source.Identifier.SourceID.ToString(), source);
            this.CollectionChanged = true;
        }

        public void InsertInputSource(int index, IInputSource source)
        {
            // if our collection owns the device - let's pass this thru to the object
            if (source is IUpdateSource)
            {
                IUpdateSource updatable = source as IUpdateSource;
                updatable.UpdateCaptureDeviceName(this._captureDeviceName);
                updatable.UpdateCaptureDevice(this._captureDevice);
            }
            this._sources.Insert(index, source.Identifier.SourceID.ToString(), source);
            this.CollectionChanged = true;
        }

        public void RemoveInputSource(IInputSource source)
        {
            if (this._sources.Contains(source.Identifier.SourceID.ToString()))
            {
                this._sources.Remove(source.Identifier.SourceID.ToString());
                this.DoRemoveInputSourceProcessing(source);

                // added this due to input source selected objects
                // that hold a reference to the input source and, because of that
                // cannot be disposed but since the pointer here to the location
                // within the file system is disposable (i will not release
                // a file until it is disposed) there is no way to delete the file.
                // Looks as though this is going to essentially mean that I have to
                // be the one to decide when these objects are created and destroyed...
                IDisposable x = source as IDisposable;
                if (x != null)
                {
                    x.Dispose();
                }

                source = null;

                this.CollectionChanged = true;
            }
            else
            {
                throw (new Exception("InputSourceCollection:RemoveInputSource - the input source is not in the collection with name = " + this.CollectionName));
            }
        }

        /// <summary>
        /// purge one an input source is removed from a collection, as it has to be in memory for the edits case
        /// </summary>
        public void PurgeInputSources()
        {
            if (!AllowPurge)
            {
                EventLogger.LogErr("PurgeInputSources: not purging input sources as this collection is designated as not purgable");
                return;
            }

            List<IInputSource> sourcesToBePurged = new List<IInputSource>();
            List<InputSourceIdentifier> purgedInputSourceIdentifiers = new List<InputSourceIdentifier>();
            for (int i = 0; i < this._sources.Count; i++)
            {
                bool isInSelectedSet = false; // unless

                if (this._sources[i] is IInputSourceSelectedSetSupport)
                {
                    IInputSourceSelectedSetSupport ssSource = this._sources[i] as IInputSourceSelectedSetSupport;
                    isInSelectedSet = ssSource.InTheseSelectedSets.Count > 0;
                }

                // note: probably any item generated within an incremental edit operation (in the workflow) bridge is considered "selected" because the 
                // input source is within a selectd set - user or app-specified
                if (!isInSelectedSet)
                {
                    IProductItem[] items = ((IInputSource)this._sources[i]).GetProductItems();
                    if (items.Length == 0)
                    {
                        sourcesToBePurged.Add((IInputSource)this._sources[i]);
                        purgedInputSourceIdentifiers.Add(((IInputSource)this._sources[i]).Identifier);
                    }
                    else  // product items exist for this input source so we need to see if there are any product item references to the items
                    {
                        bool prodItemRefsExistForItemsInInputSource = false;
                        
                        for (int j = 0; j < items.Length; j++)
                        {
                            if (items[j].NumberOfProductRefs(null) > 0)  // ok, since there are product items that reference items for this input source
                            {
                                prodItemRefsExistForItemsInInputSource = true; // item that use this input source object are referenced by 
                                // product items, don't purge
                                break; // found what we're looking for - exit the for loop
                            }
                        }
                        if (!prodItemRefsExistForItemsInInputSource)
                        {
                            /// if we made it here - then we can purge, this input source is neither in a selected set 
                            /// nor is there any references to the item in a product item
                            sourcesToBePurged.Add((IInputSource)this._sources[i]);
                            purgedInputSourceIdentifiers.Add(((IInputSource)this._sources[i]).Identifier);
                        }
                    }
                }
            }
            this.DoAdditionalPurgeProcessing(sourcesToBePurged); // allows child classes to do any additional processing based upon a list of input source objects being purged
            // added this for the resolution audit situations where we place images from a collection into a "preview"
            // page, exit the preview page without doing anything other than deleting images, don't create a product,
            /// and then go back in.  Before, we lost the GenericFile objecet and therefore could not show any image
            /// after this scenario.
            for (int i = 0; i < sourcesToBePurged.Count; i++)
            {
                IDisposable x = sourcesToBePurged[i] as IDisposable;
                if (x != null)
                {
                    x.Dispose();
                }
                this._sources.Remove(sourcesToBePurged[i].Identifier.SourceID.ToString());
            }

            // basically incrememnt the dictionary count if this collection is using the same device that the current count is for
            // these two input source collections would have "used" input source objects.
            if (_inputMediaDictionary != null && _captureDeviceName != null && _inputMediaDictionary.ContainsKey(_captureDeviceName))
            {
                int inputMediaCount = _inputMediaDictionary[_captureDeviceName];
                if (inputMediaCount == _inputMediaInstance)
                {
                    inputMediaCount++;
                    _inputMediaDictionary[_captureDeviceName] = inputMediaCount;
                    EventLogger.LogWarn("PurgeInputSources: new input media instance count = {0} for capture device = {1} in the input media dictionary", inputMediaCount, _captureDeviceName); 
                }
                else
                {
                    EventLogger.LogWarn("PurgeInputSources: not incrementing the input media instance count = {0} for capture device = {1} in the input media dictionary since the instance count for this collection = {2}", inputMediaCount, _captureDeviceName, _inputMediaInstance); 
                }
            }
            else
            {
                EventLogger.LogWarn("PurgeInputSources: could not find an entry for capture device = {0} in the input media dictionary", _captureDeviceName);
            }
            
            // this was added because when sub-collection uses got added
            // we found that after the purge, which removes the contents of 
            // the sub collections, the checkpoint data was not updated
            // to associate the input source ids for the newly created
            // sub-collections with the existing part of the parent
            // collection.
            this.CollectionWasPurged = true;

            this.CollectionChanged = true;
            PurgedInputSourceIDs = purgedInputSourceIdentifiers;
            sourcesToBePurged = null;
        }

        public int NumberOfInputSources
        {
            get
            {
                if (InputSourceFilter.All == this._inputSourceFilter)
                {
                    return this._sources.Count;
                }

                int numberSourcesSatisfyingFilter = 0;
                for (int i = 0; i < this._sources.Count; i++)
                {
                    if (this._sources[i] is IInputSource)
                    {
                        IInputSource source = (IInputSource)this._sources[i];
                        if (InputSourceHelper.SourceIsValidForFilter(source.Source, this._inputSourceFilter)) numberSourcesSatisfyingFilter++;
                    }
                }

                return numberSourcesSatisfyingFilter;
            }
        }

        public IInputSource this[int index]
        {
            get
            {
                IInputSource source = null;
                if (index < this._sources.Count)
                {
                    source = (IInputSource)this._sources[index];
                }

                return source;
            }
        }

        public IInputSource this[InputSourceIdentifier InputSourceID]
        {
            get
            {
                if (InputSourceID != null)
                {
                    string inputSoureceIDString = InputSourceID.SourceID.ToString();

                    return (IInputSource)this._sources[inputSoureceIDString];
                }
                else
                    return null;
            }
        }

        public IInputSource[] GetInputSources()
        {
            ArrayList sources = new ArrayList();
            for (int i = 0; i < this._sources.Count; i++)
            {
                if (InputSourceFilter.All == this._inputSourceFilter ||
                    ((this._sources[i] is IInputSource) &&
                     InputSourceHelper.SourceIsValidForFilter(((IInputSource)this._sources[i]).Source, this._inputSourceFilter)))
                {
                    sources.Add(this._sources[i]);
                }
            }

            return (IInputSource[])sources.ToArray(typeof(IInputSource));
        }

        public bool CollectionChanged { get; set; }

        #endregion

        #region Support for checkpoint functionality

        /// <summary>
        /// Called by the object to allow the object to prepare itself for checkpointing.
        /// 
        /// This is INTENTIONALLY a no-op since the checkpoint file is written immediately after the capture devices return data to the workflow
        /// and, therefore, there is no point in spending the CPU cycles writing the same file twice.  In addition, if our "preparation" did
        /// execute - it would simply be overwritten
        /// </summary>
        public virtual void PrepareForCheckpoint()
        {
            // do nothing intentionally
        }

        /// <summary>
        /// Called by the object after restoring object from a checkpoint - to validate the object is data sane and
        /// useful in the current environment.
        /// 
        /// </summary>
        public virtual void CheckpointRestoreSanityCheck(ISession session)
        {
            // update our local session reference, deserialized after check, located/maintained in HC
            this._session = session;

            // first, run the checks the base class does not already run
            if (this._captureDevice == null && !String.IsNullOrEmpty(this._captureDeviceName))
            {
                this.EventLogger.LogInfo("CheckpointRestoreSanityCheck: using capture device name = {0} to obtain the IDevice for this collection with name = {1} from the DeviceManager",
                    this._captureDeviceName, this._collectionName);
                // now ask the device manager for the actual device that we can use...
                try
                {
                    this._captureDevice = DeviceManager.Instance.GetDevice(this._captureDeviceName);

                    if (this._captureDevice != null)
                    {
                        if (!this._captureDevice.DeviceHealthy)
                        {
                            this.EventLogger.LogErr("CheckpointRestoreSanityCheck: the device with name = {0} is not healthy", this._captureDeviceName);
                        }
                    }
                }
                catch (Exception ex)
                {
                    this.EventLogger.LogErr("CheckpointRestoreSanityCheck: exception when setting up capture device, exception = {0}", ex);
                    // just toss it - no other choice
                }
            }

            // loping thru the sources item..
            for (int i = 0; i < this._sources.Count; i++)
            {
                ICheckpointObjectSupport ckptObj = this._sources[i] as ICheckpointObjectSupport;

                if (ckptObj != null)
                {
                    ckptObj.CheckpointRestoreSanityCheck(session);
                }

                // update the device, that we are serialized  - may moved to base class constructor???
                if (this._sources[i] is IUpdateSource)
                {
                    IUpdateSource updatable = this._sources[i] as IUpdateSource;
                    updatable.UpdateCaptureDeviceName(this._captureDeviceName);
                    updatable.UpdateCaptureDevice(this._captureDevice);
                }
            }
        }
        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return this._sources.GetEnumerator();
        }

        #endregion

        #region IInputSourcePurgedInputsSupport Members

        /// <summary>
        /// True if the client application has called the Purge collection one or more times
        /// </summary>
        public bool CollectionWasPurged
        {
            get { return this._wasPurged; }
            internal set { _wasPurged = value; }
        }

        /// <summary>
        /// Only to be used when the CollectionWasPurged is true
        /// </summary>
        public List<InputSourceIdentifier> PurgedInputSourceIDs
        {
            get
            {
                List<InputSourceIdentifier> tempIDs = new List<InputSourceIdentifier>();
                if (this._purgedInputSourceIDs != null)
                {
                    foreach (InputSourceIdentifier sourceID in this._purgedInputSourceIDs)
                    {
                        tempIDs.Add(sourceID);
                    }
                }

                return tempIDs; // return copy
            }

            internal set
            {
                this._purgedInputSourceIDs = value;
            }
        }
        #endregion

        protected virtual LoggingHelper EventLogger
        {
            get
            {
                if (this._eventLogger == null)
                {
                    this._eventLogger = new LoggingHelper(this.LoggingName);
                }

                return this._eventLogger;
            }
        }

        #region IUpdateInputSourceCollection Members

        List<IInputSource> IUpdateInputSourceCollection.UpdateIPRImageSources(List<IIPRImageSource> newIPRImageSources)
        {
            List<IInputSource> listOfUpdatedIS = new List<IInputSource>();
            try
            {
                for (int i = 0; i < this._sources.Count; i++)
                {
                    IInputSource tempIS = (IInputSource)this._sources[i];
                    if (tempIS.Source is Velneto.RetailPlatform.Imaging.ImageObjects.IIPRImageSource)
                    {
                        IIPRImageSource iprIS = tempIS.Source as IIPRImageSource;
                        foreach (IIPRImageSource iisource in newIPRImageSources)
                        {
                            if (iprIS.TheIIPRImageInfo.IPRid == iisource.TheIIPRImageInfo.IPRid)
                            {
                                ((IUpdateSource)tempIS).UpdateIPRImageSource(iisource);
                                listOfUpdatedIS.Add(tempIS);
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogger.LogErr("UpdateIPRImageSources: exception during processing, exception = {0}", ex);
                listOfUpdatedIS = new List<IInputSource>(); // return empty
            }
            return listOfUpdatedIS;
        }

        List<IInputSource> IUpdateInputSourceCollection.UpdateSources(List<ISource> newISourceObjs)
        {
            List<IInputSource> listOfUpdatedIS = new List<IInputSource>();
            try
            {
                for (int i = 0; i < this._sources.Count; i++)
                {
                    IInputSource tempIS = (IInputSource)this._sources[i];
                    if (tempIS.Source != null)
                    {
                        ISource curSource = tempIS.Source;
                        if (!String.IsNullOrEmpty(curSource.OriginalFileName))
                        {
                            foreach (ISource newISource in newISourceObjs)
                            {
                                if (!String.IsNullOrEmpty(newISource.OriginalFileName) &&
                                 curSource.OriginalFileName == newISource.OriginalFileName)
                                {
                                    ((IUpdateSource)tempIS).UpdateSource(newISource);
                                    listOfUpdatedIS.Add(tempIS);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogger.LogErr("UpdateIPRImageSources: exception during processing, exception = {0}", ex);
                listOfUpdatedIS = new List<IInputSource>(); // return empty
            }
            return listOfUpdatedIS;
        }

        public int InputMediaInstance
        {
            get { return _inputMediaInstance; }
        }
        #endregion
    }

    public class InputSourceHelper
    {
        public static bool SourceIsValidForFilter(ISource source, InputSourceFilter filter)
        {
            if (InputSourceFilter.All == filter)
                return true; 

            if (0 == (int)filter)
                return true; // no media type?  who cares - whatever they look for - we found...

            bool retVal = false;
            if (0 != (((int)filter) & (int)InputSourceFilter.ImageSource) && (source is IImageSource))
            {
                retVal = true;
            }
            else if (0 != (((int)filter) & (int)InputSourceFilter.AudioSource) && (source is IAudioSource))
            {
                retVal = true;
            }
            else if (0 != (((int)filter) & (int)InputSourceFilter.VideoSource) && (source is IVideoSource))
            {
                retVal = true;
            }
            else if (0 != (((int)filter) & (int)InputSourceFilter.DocumentSource) && (source is IDocumentSource))
            {
                retVal = true;
            }
            else if (0 != (((int)filter) & (int)InputSourceFilter.GenericFileSource) && (source is IGenericFileSource))
            {
                retVal = true;
            }
            else if (0 != (((int)filter) & (int)InputSourceFilter.GenericRecipe)) // weak check but desktop specific...
            {
                if (source != null && source.OriginalFileName != null && source.OriginalFileName.EndsWith(".dgl")) retVal = true;
            }

            return retVal;
        }
    }
}
