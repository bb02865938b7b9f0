using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Input.Grouping;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.MIKEObjects
{
    [System.Serializable]
    public class InputSourceGroup : IInputSourceGroup, IDisposable
    {
        public InputSourceGroup(IInputSourceCollection inputSourceCollection, IGroup groupObj)
        {
            _isCollection = inputSourceCollection;
            _groupObj = groupObj;

            if (_groupObj.RootGroup != null)
            {
                // remember the object isn't created or built on request, in which case we don't want to initialize our objects
                // with a bum IGroupInfo object. The object being incomplete or invalid will be detected there and logged.
                if (_groupObj.IsUsable())
                {
                    _processGroupedSourcesResult = ProcessGroupedSources();
                }
                else
                    Logger.LogWarn("ctor: An unusable IGroup object was provided to this class so not processing the root group data that exists");             
            }
        }

        #region IDisposable Members

        public void Dispose()
        {   
            this.ClearInputSources();
        }

        #endregion


        public string GroupingTypeName
        {
            get
            {
                return _groupObj.Name;
            }
        }

        public IInputSourceGroupInfo RootInputSourceGroup
        {
            get
            {
                return _rootGroupInfo;
            }
        }

        public int GroupsWithInputSourcesCount
        {
            get
            {
                return _groupObj.TotalNumberOfGroupsWithSources;
            }
        }

        public event InputSourceGroupEventHandler InputSourceGroupEvent;

        public void CancelInputSourceGrouping()
        {
            _groupObj.CancelGrouping();
        }
        public void ClearInputSources()
        {
            if (_rootGroupInfo != null)
                _rootGroupInfo.Clear();
            _rootGroupInfo = null;

            if (_groupObj != null)
                _groupObj.Clear();
            _groupObj = null;

            _isCollection = null;
        }

        public bool GroupInputSources()
        {
            bool rc = false;

            try
            {
                if (_groupObj.RootGroup == null && !_asyncGroupingOpInProgress)
                {
                    // add an event handler for the delegate on the IGroup event. this could be synchronous or async.
                    _groupObj.GroupEvent += new GroupEventHandler(this.HandleGroupEvent);

                    rc = _groupObj.Group();
                }
                else
                {
                    if (_asyncGroupingOpInProgress)
                    {
                        Logger.LogWarn("GroupInputSources: a prior call to group the input sources is in progress");
                        throw new InvalidOperationException("GroupInputSources: a prior call to group the input sources is in progress");
                    }
                    else
                    {
                        Logger.LogWarn("GroupInputSources: root group already exists, sorting and grouping was done previously.");
                        rc = false;
                    }
                }
            
            }
            catch (Exception exc)
            {
                Logger.LogErr("GroupInputSources: exception during processing, exception = {0}", exc);         
                rc = false;
            }

            return rc;
        }

        public bool IsUsable()
        { 
            bool isUsable = false;

            // if the IGroup object is usable, and the ProcessGroupedSources() method was successful, we can say that this InputSourceGroup class 
            // instance will be usable. If the IGroup object is not usable, this object would be unable to work. If the IGroup is usable but the ProcessGroupedSources
            // method failed due to some issue accessing the appropriate IInputSource objects, this object usage is undefined and can't be guaranteed.

            if (_processGroupedSourcesResult != null)
            {
                isUsable = (bool)_processGroupedSourcesResult;
                Logger.LogWarn("IsUsable: returning {0} for process grouped sources result for group info with name = {1}", isUsable, this.GroupingTypeName);
            }
            else
                isUsable = _groupObj.IsUsable();

            return isUsable;
        }

        private bool ProcessGroupedSources()
        {
            bool rc = false;

            try
            {
                _rootGroupInfo = new InputSourceGroupInfo(_isCollection, null, (IGroupInfo)_groupObj.RootGroup);

                // when initialized, collection subtypes are established and name/creation of subcollection objects to aid processing occur.
                rc = (_rootGroupInfo as InputSourceGroupInfo).Init();

            }
            catch (Exception exc)
            {
                Logger.LogErr("ProcessGroupedSources: exception during processing, exception = {0}", exc);
                rc = false;
            }

            return rc;
        }

        private LoggingHelper Logger
        {
            get
            {
                if (_logger == null)
                    _logger = new LoggingHelper("InputSourceGroup");

                return _logger;
            }
        }

        protected virtual void HandleGroupEvent(object sender, EventArgs args)
        {
            try
            {
                GroupEventArgs gea = args as GroupEventArgs;

                if (gea == null)
                {
                    Logger.LogWarn("HandleGroupEvent: Unknown event args received in HandleGroupEvent(). Type = {0}", args);
                }
                else
                {
                    InputSourceGroupEventArgs myArgs = new InputSourceGroupEventArgs();
                    myArgs.NumberOfInputSources = gea._numberOfSources;

                    switch (gea._groupEventType)
                    {
                        case GroupEventArgs.GroupEventType.GroupingStart:
                            myArgs.TypeOfInputSourceGroupEvent = InputSourceGroupEventArgs.InputSourceGroupEventType.InputSourceGroupingStart;
                            if (this.InputSourceGroupEvent != null)
                                this.InputSourceGroupEvent(this, myArgs);
                            break;
                        case GroupEventArgs.GroupEventType.GroupingProgress:
                            myArgs.InputSourceGroupingProgress = gea._progress;
                            myArgs.TypeOfInputSourceGroupEvent = InputSourceGroupEventArgs.InputSourceGroupEventType.InputSourceGroupingProgress;
                            if (this.InputSourceGroupEvent != null)
                                this.InputSourceGroupEvent(this, myArgs);
                            break;
                        case GroupEventArgs.GroupEventType.GroupingError:
                            myArgs.InputSourceGroupingError = gea._error;
                            myArgs.TypeOfInputSourceGroupEvent = InputSourceGroupEventArgs.InputSourceGroupEventType.InputSourceGroupingError;
                            if (this.InputSourceGroupEvent != null)
                                this.InputSourceGroupEvent(this, myArgs);
                            break;
                        case GroupEventArgs.GroupEventType.GroupingDone:
                            // remove the event handler
                            _groupObj.GroupEvent -= new GroupEventHandler(this.HandleGroupEvent);

                            // once the grouping is complete, process the grouped sources so that we are sure it is usable
                            _processGroupedSourcesResult = ProcessGroupedSources();

                            // set a flag that can be checked if this is grouping is called again during the usage of the object.
                            _asyncGroupingOpInProgress = false;

                            myArgs.TypeOfInputSourceGroupEvent = InputSourceGroupEventArgs.InputSourceGroupEventType.InputSourceGroupingComplete;

                            if (this.InputSourceGroupEvent != null)
                                this.InputSourceGroupEvent(this, myArgs);
                            break;
                        case GroupEventArgs.GroupEventType.GroupingCancelled:
                            // remove the event handler
                            _groupObj.GroupEvent -= new GroupEventHandler(this.HandleGroupEvent);

                            // set a flag that can be checked if this is grouping is called again during the usage of the object.
                            _asyncGroupingOpInProgress = false;

                            myArgs.TypeOfInputSourceGroupEvent = InputSourceGroupEventArgs.InputSourceGroupEventType.InputSourceGroupingCancelled;
                            if (this.InputSourceGroupEvent != null)
                                this.InputSourceGroupEvent(this, myArgs);
                            break;
                        default:
                            break;
                    }
                }
            }

            catch (Exception exc)
            {
                Logger.LogErr("HandleGroupEvent: exception during processing, exception = {0}", exc);
            }
        }

        private IInputSourceCollection _isCollection;
        private IGroup _groupObj;
        private IInputSourceGroupInfo _rootGroupInfo;
        private Nullable<bool> _processGroupedSourcesResult;
        [NonSerialized]
        bool _asyncGroupingOpInProgress;
        [NonSerialized]
        private LoggingHelper _logger;

    }

    [System.Serializable]
    class InputSourceGroupInfo : IInputSourceGroupInfo, IDisposable
    {
        public InputSourceGroupInfo(IInputSourceCollection inputSourceCollection, IInputSourceGroupInfo parent, IGroupInfo groupInfoToUse)
        {
            _isCollection = inputSourceCollection;
            _parent = parent;
            _groupInfo = groupInfoToUse;
        }

        public bool Init()
        {
            bool rc = false;

            try
            {
                _inputSourcesInGroup = new List<IInputSource>();
                _subGroupInfoObjs = new List<IInputSourceGroupInfo>();

                if (_groupInfo.NumberOfSources > 0)
                {
                    // turn off the filter so I can get whatever the IGroup object included in the grouped sets.
                    InputSourceFilter saveFilter = _isCollection.SourceTypeFilter;

                    _isCollection.SourceTypeFilter = InputSourceFilter.All;

                    // get the input sources out of the collection
                    IInputSource[] inputSourcesArray = _isCollection.GetInputSources();

                    // now you have the original input sources, create a list out of what the IGroup object included in the grouped sets
                    for (int index = 0; index < _groupInfo.NumberOfSources; index++)
                    {
                        // first get the ISource
                        ISource is_source = (ISource)_groupInfo[index];

                        // then find a matching input source for the ISource
                        IInputSource matchingObj = FindMatchingInputSource(is_source, inputSourcesArray, true);

                        // if no matching input source was found, I can't include that source in the new collection.
                        if (matchingObj == null)
                            Logger.LogErr("InputSourceGroupInfo - could not find matching ISource object with ID = {0} and original file name = {1} in the set of IInputSources",
                                          is_source.Identifier, is_source.OriginalFileName);
                        else
                            _inputSourcesInGroup.Add(matchingObj);
                    }

                    // the sub-collection, if supported, needs to be created and named. It will be eventually destroyed when this object is destroyed.
                    if (_isCollection is IInputSourceSubCollectionsSupport)
                    {
                        IInputSourceSubCollectionsSupport isubcollSupport = _isCollection as IInputSourceSubCollectionsSupport;
                        _subCollectionName = isubcollSupport.AddSubCollection(_inputSourcesInGroup);
                    }

                    // now, restore the filter to what it originally was.
                    _isCollection.SourceTypeFilter = saveFilter;
                }
                
                // make sure sub-groups are created as this object.
                if (_groupInfo.NumberOfSubGroups > 0)
                {
                    for (int index = 0; index < _groupInfo.NumberOfSubGroups; index++)
                    {
                        InputSourceGroupInfo newInfo = new InputSourceGroupInfo(_isCollection, this, (IGroupInfo)_groupInfo.SubGroups[index]);
                        if (newInfo.Init())
                            _subGroupInfoObjs.Add(newInfo as IInputSourceGroupInfo);
                        else
                            Logger.LogErr("InputSourceGroupInfo - initialization of an InputSourceGroupInfo object failed");
                    }
                }

                rc = true;
            }
            catch (Exception exc)
            {
                Logger.LogErr("Init: exception during processing, exception = {0}", exc);
                rc = false;
            }

            return rc;
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Clear();
        }

        #endregion


        private LoggingHelper Logger
        {
            get
            {
                if (_logger == null)
                    _logger = new LoggingHelper("InputSourceGroupInfo");

                return _logger;
            }
        }

        private IInputSource FindMatchingInputSource(ISource sourceObj, IInputSource[] isSourcesArray, bool clearFoundInputSource = false)
        {
            IInputSource matchingInputSource = null;

            try
            {
                Velneto.RetailPlatform.Imaging.ImageObjects.IIPRImageSource sourceIPR = null;

                if (sourceObj is Velneto.RetailPlatform.Imaging.ImageObjects.IIPRImageSource)
                    sourceIPR = sourceObj as Velneto.RetailPlatform.Imaging.ImageObjects.IIPRImageSource;

                for (int index = 0; index < isSourcesArray.Length; index++)
                {
                    // since the array may be being consumed, make sure you don't try to RefCnt an object already taken
                    if (isSourcesArray[index] != null)
                    {
                        // if the object is IPR.
                        if (sourceIPR != null)
                        {
                            // test the input source from the array as being an IPR image source as well.
                            if (isSourcesArray[index].Source is Velneto.RetailPlatform.Imaging.ImageObjects.IIPRImageSource)
                            {
                                Velneto.RetailPlatform.Imaging.ImageObjects.IIPRImageSource sourceIPRTest = isSourcesArray[index].Source as Velneto.RetailPlatform.Imaging.ImageObjects.IIPRImageSource;
                                if (sourceIPR.TheIIPRImageInfo.IPRid == sourceIPRTest.TheIIPRImageInfo.IPRid)
                                {
                                    matchingInputSource = isSourcesArray[index];

                                    // if a flag says to clear the object once found, for IPR there may anticipated to be duplicates.
                                    if (clearFoundInputSource)
                                        isSourcesArray[index] = null;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // test the name from the ISource object with the name from the input source
                            if (isSourcesArray[index].Source.OriginalFileName.Equals(sourceObj.OriginalFileName))
                            {
                                matchingInputSource = isSourcesArray[index];

                                // if a flag says to clear the object once found, for non-IPR there should never be duplicates.
                                if (clearFoundInputSource)
                                    isSourcesArray[index] = null;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.LogErr("FindMatchingInputSource: exception during processing, exception = {0}", exc);
                matchingInputSource = null;
            }

            return matchingInputSource;
        }

        public string Name
        {
            get
            {
                return _groupInfo.Name;
            }
        }

        public string SubCollectionName
        {
            get
            {
                return _subCollectionName;
            }
        }

        public int NumberOfInputSources
        {
            get
            { 
                return _inputSourcesInGroup.Count; 
            }
        }

        public int NumberOfSubGroups
        {
            get
            { 
                return _subGroupInfoObjs.Count;
            }
        }

        public IInputSourceGroupInfo Parent
        {
            get
            {
                return _parent;
            }
        }

        public List<IInputSource> InputSourceList
        {
            get
            {
                return _inputSourcesInGroup;
            }
        }

        public List<IInputSourceGroupInfo> SubInputSourceGroups
        {
            get
            {
                // derived classes can provide access to the sub-groups 
                return _subGroupInfoObjs;
            }
        }

        public IInputSource this[int index]
        {
            get 
            { 
                // Not range checking as I think the above list provides the appropriate ArugmentOutOfRange exception here
                return _inputSourcesInGroup[index];
            }
        }

        public void Clear()
        {
            try
            {
                if (_subGroupInfoObjs != null)
                {
                    foreach (IInputSourceGroupInfo obj in _subGroupInfoObjs)
                        obj.Clear();

                    _subGroupInfoObjs = null;
                }

                if (_groupInfo != null)
                {
                    // _groupInfo is derived from the IGroup created. Call clear on that too.
                    _groupInfo.Clear();
                    _groupInfo = null;
                }

                if (_inputSourcesInGroup != null)
                {
                    _inputSourcesInGroup.Clear();
                    _inputSourcesInGroup = null;
                }
            }
            catch (Exception exc)
            {
                Logger.LogErr("Clear: exception removing the group info objects, exception = {0}", exc);
            }
            
            // now remove the IInputSourceCollection object's sub-collection provided
            try
            {
                if (!String.IsNullOrEmpty(_subCollectionName) && _isCollection is IInputSourceSubCollectionsSupport)
                {
                    IInputSourceSubCollectionsSupport subCollectionsSupport = _isCollection as IInputSourceSubCollectionsSupport;
                    subCollectionsSupport.RemoveSubCollection(_subCollectionName);
                    _subCollectionName = null;
                }
            }
            catch (Exception exc)
            {
                Logger.LogErr("Clear: exception removing the sub-collection, exception = {0}", exc);
            }

            // at last, set the collection object to null.
            _isCollection = null;
            _parent = null;

        }

        private IInputSourceCollection _isCollection;
        private IGroupInfo _groupInfo;
        private IInputSourceGroupInfo _parent;
        private List<IInputSource> _inputSourcesInGroup;
        private List<IInputSourceGroupInfo> _subGroupInfoObjs;
        private string _subCollectionName;

        [NonSerialized]
        private LoggingHelper _logger;

    }
}
