using System;
using System.Collections.Generic;

using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// Simple class to implement collections of IInputSource objects that can be used and maintained by client object using the MIKE Object Model
    /// </summary>
    [System.Serializable]
    public class SelectedSet : PseudoCollectionBase, ISelectedSet, ISelectedSetInputSourceStatusNotication, ICheckpointObjectSupport
    {
        private SelectedSetIdentifier _identifier;
        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="session">Session object instance being used</param>
        /// <param name="identifier">Instance identifier for the selected set</param>
        public SelectedSet(ISession session, SelectedSetIdentifier identifier) : base(session)
        {
            _identifier = identifier;
        }
        /// <summary>
        /// Dispose the object
        /// </summary>
        public override void Dispose()
        {
            // dispose base class
            base.Dispose();

            // then clear the local objs
            _identifier = null;
        }
        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public SelectedSetIdentifier Identifier 
        {
            get
            {
                return _identifier;
            }
        }
        /// <summary>
        /// Adds the input source to set.
        /// </summary>
        /// <param name="sourceToAdd">The source to add.</param>
        public void AddInputSourceToSet(IInputSource sourceToAdd)
        {
            try
            {
                this.AddInputSourceToCollection(sourceToAdd);

                // if the input source supports selected set notification, send a notification that is has been added to the set
                if (sourceToAdd is IInputSourceInSelectedSetStatusNotication)
                {
                    IInputSourceInSelectedSetStatusNotication iSelectedSetStatusNotification = sourceToAdd as IInputSourceInSelectedSetStatusNotication;
                    iSelectedSetStatusNotification.InputSourceInSelectedSetStatusChange(true, this);
                }
            }
            catch (Exception exc)
            {
                EventLogger.LogErr("AddInputSourceToSet: exception during processing, exception = {0}", exc);                
            }

        }
        /// <summary>
        /// Removes the input source from set.
        /// </summary>
        /// <param name="sourceToRemove">The source to remove.</param>
        public void RemoveInputSourceFromSet(IInputSource sourceToRemove)
        {
            try
            {
                this.RemoveInputSourceFromCollection(sourceToRemove);

                // if the input source supports selected set notification, send a notification that is has been removed from the set
                if (sourceToRemove is IInputSourceInSelectedSetStatusNotication)
                {
                    IInputSourceInSelectedSetStatusNotication iSelectedSetStatusNotification = sourceToRemove as IInputSourceInSelectedSetStatusNotication;
                    iSelectedSetStatusNotification.InputSourceInSelectedSetStatusChange(false, this);
                }
            }
            catch (Exception exc)
            {
                EventLogger.LogErr("RemoveInputSourceFromSet: exception during processing, exception = {0}", exc);  
            }
        }
        /// <summary>
        /// Gets the number of input sources in set.
        /// </summary>
        /// <value>
        /// The number of input sources in set.
        /// </value>
        public int NumberOfInputSourcesInSet 
        {
            get
            {
                return this.NumberOfInputSourcesInCollection;
            }
        }
        /// <summary>
        /// Inputs the source is in set.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns></returns>
        public bool InputSourceIsInSet(IInputSource source)
        {
            return this.InputSourceIsInCollection(source);
        }

        /// <summary>
        /// Gets the input source I ds in set.
        /// </summary>
        /// <value>
        /// The input source I ds in set.
        /// </value>
        public List<InputSourceIdentifier> InputSourcesIDsInSet
        { 
            get 
            {
                return this.InputSourceIDsInCollection;
            } 
        }

        /// <summary>
        /// Gets the input sources in set.
        /// </summary>
        /// <value>
        /// The input sources in set.
        /// </value>
        public List<IInputSource> InputSourcesInSet
        {
            get
            {
                return this.InputSourcesInCollection;
            }
        }

        /// <summary>
        /// Gets the input source collections in set.
        /// </summary>
        /// <value>
        /// The input source collections in set.
        /// </value>
        public List<string> InputSourceCollectionsInSet
        {
            get
            {
                return this.InputSourceCollectionsInPseudoCollection;
            }
        }




        /// <summary>
        /// Provide a place holder to handle the input source added to collection event.
        /// </summary>
        /// <param name="sourceAdded">Source that was added</param>
        protected override void OnInputSourceAdded(IInputSource sourceAdded)
        {
            // IMPORTANT - use the IInputSourceMgmt interface to establish the selection for the source.
            try
            {
                IInputSourceMgmt2 isourceMgmt = (IInputSourceMgmt2)_session.GetBusinessObject("mike");

                if (isourceMgmt != null)
                    isourceMgmt.SetupToCopyFileForSource(sourceAdded);
            }
            catch (Exception exc)
            {
                EventLogger.LogErr("OnInputSourceAdded: exception during processing, exception = {0}", exc);
            }
        }

        /// <summary>
        /// Provide a place holder to handle the input source removed from collection event.
        /// </summary>
        /// <param name="sourceRemoved">Source that was removed.</param>
        protected override void OnInputSourceRemoved(IInputSource sourceRemoved)
        {
        }

        /// <summary>
        /// Gets the name of the object for logging purposes
        /// </summary>
        /// <value>
        /// The logging object name.
        /// </value>
        protected override string LoggingName
        {
            get
            {
                return "SelectedSet";
            }
        }

        #region ISelectedSetInputSourceStatusNotication Members

        /// <summary>
        /// Interface method to event an input sources selected set status has changed.
        /// </summary>
        /// <param name="inputSourceAdded">False if input source was removed from the set, true otherwise</param>
        /// <param name="inputSourceObj">The input source</param>
        void ISelectedSetInputSourceStatusNotication.InputSourceSelectedSetStatusChange(bool inputSourceAdded, IInputSource inputSourceObj)
        {
            if (inputSourceAdded)
                this.AddInputSourceToSet(inputSourceObj);
            else
                this.RemoveInputSourceFromSet(inputSourceObj);
        }

        #endregion

        #region ICheckpointObjectSupport Members

        public void PrepareForCheckpoint()
        {
        }

        public void CheckpointRestoreSanityCheck(ISession session)
        {
            _session = session;
        }

        #endregion
    }

    /// <summary>
    /// Abstract class used for selected set and image bank which contains common features between those 2 types of psuedo collections.
    /// </summary>
    [System.Serializable]
    public abstract class PseudoCollectionBase : IDisposable
    {
        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="session"></param>
        protected PseudoCollectionBase(ISession session)
        {
            _session = session;
            _inputSourceIdsInCollection = new List<InputSourceIdentifier>();
        }
        public virtual void Dispose()
        {
            _session = null;

            // note: the input fourceTypeFilter property will take care of itself - no object cleanup needed.

            // clear the collection out.
            if (_inputSourceIdsInCollection != null)
                _inputSourceIdsInCollection.Clear();
            _inputSourceIdsInCollection = null;
        }
        /// <summary>
        /// Adds the input source to collection.
        /// </summary>
        /// <param name="sourceToAdd">The source to add.</param>
        protected void AddInputSourceToCollection(IInputSource sourceToAdd)
        {
            // only add the source once
            if (!_inputSourceIdsInCollection.Contains(sourceToAdd.Identifier))
            {
                _inputSourceIdsInCollection.Add(sourceToAdd.Identifier);

                // call this so derived classes can handle the case of processing once the source is added in
                this.OnInputSourceAdded(sourceToAdd);
            }
        }
        /// <summary>
        /// Removes the input source from collection.
        /// </summary>
        /// <param name="sourceToRemove">The source to remove.</param>
        protected void RemoveInputSourceFromCollection(IInputSource sourceToRemove)
        {
            // only remove the source if it is in the collection
            if (_inputSourceIdsInCollection.Contains(sourceToRemove.Identifier))
            {
                _inputSourceIdsInCollection.Remove(sourceToRemove.Identifier);

                // call this so derived classes can handle the case of processing once the source is removed
                this.OnInputSourceRemoved(sourceToRemove);
            }
        }

        /// <summary>
        /// Gets the number of input sources in collection.
        /// </summary>
        /// <value>
        /// The number of input sources in collection.
        /// </value>
        protected int NumberOfInputSourcesInCollection
        {
            get
            {
                return InputSourcesInCollection.Count;
            }
        }

        /// <summary>
        /// Inputs the source is in collection.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns></returns>
        protected bool InputSourceIsInCollection(IInputSource source)
        {
            return _inputSourceIdsInCollection.Contains(source.Identifier);
        }

        /// <summary>
        /// Gets the input source I ds in collection.
        /// </summary>
        /// <value>
        /// The input source I ds in collection.
        /// </value>
        protected List<InputSourceIdentifier> InputSourceIDsInCollection
        {
            get
            {
                List<InputSourceIdentifier> idList = new List<InputSourceIdentifier>();

                try
                {
                    List<IInputSource> loadedSources = this.InputSourcesInCollection;

                    foreach (IInputSource source in loadedSources)
                    {
                        idList.Add(source.Identifier);
                    }
                }
                catch (System.Exception exc)
                {
                    throw new System.Exception("InputSourcesIDsInCollection - exception building a list of input source IDs in the collection", exc);    
                }
                
                return idList;

            }
        } 
        /// <summary>
        /// Gets the input sources in collection.
        /// </summary>
        /// <value>
        /// The input sources in collection.
        /// </value>
        protected List<IInputSource> InputSourcesInCollection
        {
            get
            {
                List<IInputSource> sourceList = new List<IInputSource>();

                try
                {
                    IConvertIDToObject idConvertInterface = (IConvertIDToObject)_session.GetBusinessObject("mike");

                    foreach (InputSourceIdentifier id in _inputSourceIdsInCollection)
                    {
                        IInputSource sourceObj = idConvertInterface.ConvertInputSourceID(id);
                        if (InputSourceHelper.SourceIsValidForFilter(sourceObj.Source, SourceTypeFilter))
                            sourceList.Add(sourceObj);
                    }
                }
                catch (Exception exc)
                {
                    throw new Exception("InputSourcesInCollection - exception converting input source IDs to objects", exc);
                }

                return sourceList;
            }
        }

        /// <summary>
        /// Gets the input source collections in pseudo collection.
        /// </summary>
        /// <value>
        /// The input source collections in pseudo collection.
        /// </value>
        protected List<string> InputSourceCollectionsInPseudoCollection
        {
            get
            {
                List<string> collectionList = new List<string>();

                try
                {
                    List<IInputSource> sourcesInSet = this.InputSourcesInCollection;

                    foreach (IInputSource source in sourcesInSet)
                    {
                        // add the collectio names if they aren't already listed 
                        if (!collectionList.Contains(source.CollectionName))
                            collectionList.Add(source.CollectionName);
                    }
                }
                catch (System.Exception exc)
                {
                    throw new System.Exception("InputSourceCollectionsInPseudoCollection - exception converting input source IDs to objects in the collection", exc);    
                }
                
                return collectionList;
            }
        }
        /// <summary>
        /// Gets or sets the input source type filter.
        /// </summary>
        /// <value>
        /// The type of the source.
        /// </value>
        public InputSourceFilter SourceTypeFilter
        {
            get;  
            set;
        }    

        /// <summary>
        /// Provide a place holder to handle the input source added to collection event.
        /// </summary>
        /// <param name="sourceAdded">Source that was added</param>
        protected abstract void OnInputSourceAdded(IInputSource sourceAdded);

        /// <summary>
        /// Provide a place holder to handle the input source removed from collection event.
        /// </summary>
        /// <param name="sourceRemoved">Source that was removed.</param>
        protected abstract void OnInputSourceRemoved(IInputSource sourceRemoved);

        protected List<InputSourceIdentifier> _inputSourceIdsInCollection;

        [System.NonSerialized]
        protected ISession _session;
        [System.NonSerialized]
        protected static LoggingHelper _eventLogger;

        protected virtual LoggingHelper EventLogger
        {
            get
            {
                if (_eventLogger == null)
                    _eventLogger = new LoggingHelper(LoggingName);

                return _eventLogger;
            }
        }

        /// <summary>
        /// Gets the name of the object for logging purposes
        /// </summary>
        /// <value>
        /// The logging object name.
        /// </value>
        protected abstract string LoggingName
        {
            get;
        }

    }

    /// <summary>
    /// Selected set identifier
    /// </summary>
    [System.Serializable]
    public class SelectedSetIdentifier : IComparable
    {
        private int _selectedSetID;

        public SelectedSetIdentifier(int selectedSetID)
        {
            _selectedSetID = selectedSetID;
        }

        public override bool Equals(object obj)
        {
            bool rc = false; 

            SelectedSetIdentifier objToTest = obj as SelectedSetIdentifier;
                
            if (objToTest != null)
                rc = objToTest.SelectedSetID == _selectedSetID;
            
            return rc;         
        }

        public override int GetHashCode()
        {
            return _selectedSetID.GetHashCode();
        }

        public int SelectedSetID
        {
            get
            {
                return _selectedSetID;
            }
        }

        #region IComparable Members

        public int CompareTo(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
                return 0;

            int comparisonResult = 0;

            SelectedSetIdentifier objToCompareWith = obj as SelectedSetIdentifier;
            if (objToCompareWith != null)
                comparisonResult = _selectedSetID - objToCompareWith._selectedSetID;
            else
                comparisonResult = 0;

            return comparisonResult;
        }

        #endregion
    }

}
