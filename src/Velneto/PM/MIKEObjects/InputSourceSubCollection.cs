using System;
using System.Collections.Generic;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Input;

namespace Velneto.PM.MIKEObjects
{
    #region Assoc Data Classes
    [Serializable]
    public class SubCollectionData
    {
        [NonSerialized]
        private InputSourceSubCollection _inputSourceSubCollection;
        public InputSourceSubCollection InputSourceSubCollection
        {
            get
            {
                return _inputSourceSubCollection;
            }

            set
            {
                _inputSourceSubCollection = value;
            }
        }
        public List<InputSourceIdentifier> InputSourceIds { get; set; }
        /// <summary>
        /// No ref to _parentInputSourceCollection as we wish to serialize only, specifically to not cause "loops"
        /// </summary>
        public SubCollectionData()
        {
        }
    }
    #endregion

    [Serializable]
    public class InputSourceSubCollection : InputSourceCollectionBase, IInputSourceSubcollection
    {

        protected IInputSourceCollection _parentISCollection;

        #region constructor, etc.

        public InputSourceSubCollection(string CollectionName, bool AllowReuse, bool CanBePurged, IDevice captureDevice, IInputSourceCollection parentISCollection, ISession session) :
            base(CollectionName, AllowReuse, CanBePurged, captureDevice, session)
        {
            _parentISCollection = parentISCollection;

            this._canBePurged = false; // for now, no SubCollection objects may be "purged" from parent.

        }

        public override void Dispose()
        {

        }
        #endregion

        #region abstract methods


        protected override string LoggingName
        {
            get { return "InputSourceSubCollection"; }
        }
        /// <summary>
        /// Method used to do any additional processing needed for a particular collection object when the PurgeInputSources is
        /// executed.  For example, are there any other services to notify that a purge is about to be done, or any other
        /// actions that the collection needs to take.
        /// </summary>
        protected override void DoAdditionalPurgeProcessing(List<IInputSource> inputsBeingPurged)
        {
            // this is irrelevant here, sub-collections may not be purged from a sub-collection
        }

        /// <summary>
        /// Method used to do any addition processing needed for a particular collection object when an input source is
        /// removed from an instance of the collection object.  For example is there any other service to notify
        /// this is in the capture device coordinator case where we remove the data ref we establish if the
        /// selected input source is added to a cart.
        /// </summary>
        /// <param name="source"></param>
        protected override void DoRemoveInputSourceProcessing(IInputSource source)
        {
            // there may be a selected sets scenario where input source removal is an issue, I am not sure.  
            // We shall see if #6 and #7 create a problem
        }
        #endregion

        #region IInputSourceSubcollection members

        /// <summary>
        /// Name of the collection at the next level up
        /// </summary>
        public string ParentCollectionName
        {
            get { return _parentISCollection.CollectionName; }
        }
        #endregion
    }
}
