using System.Collections.Generic;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// Simple class that implements a collection of IInputSources that acts as the image bank. The image bank is a collection
    /// of IInputSources that are available for use to build products. The image bank can be implemented as a simple 
    /// data only object, becasue it is just a collection of object pointers.
    /// </summary>
    [System.Serializable]
    public class ImageBank : PseudoCollectionBase, IImageBank, IImageBankOperations, ICheckpointObjectSupport
    {
        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="session">Session object instance being used.</param>
        public ImageBank(ISession session) : base(session)
        {            
        }

        /// <summary>
        /// Dispose the object
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }               

        /// <summary>
        /// Determines if an input source is in the image back
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public bool InputSourceIsInImageBank(IInputSource source)
        {
            return this.InputSourceIsInCollection(source);
        }


        /// <summary>
        /// Gets the input source collection names for input sources in the image bank.
        /// </summary>
        /// <value>
        /// The input source collections in image bank.
        /// </value>
        public List<string> InputSourceCollectionsInImageBank
        {
            get
            {
                return this.InputSourceCollectionsInPseudoCollection;
            }
        }

        /// <summary>
        /// Gets as read only collection for selected set memberships for input sourcesin this image bank.
        /// </summary>
        /// <value>
        /// The selected sets for input sources in image bank.
        /// </value>
        public List<SelectedSetIdentifier> SelectedSetsForInputSourcesInImageBank
        { 
            get 
            { 
                    List<SelectedSetIdentifier> selecteSetList = new List<SelectedSetIdentifier>();
                    try
                    {
                        List<IInputSource> inputsources = this.InputSourcesInCollection;

                        foreach (IInputSource source in inputsources)
                        {
                            if (source is IInputSourceSelectedSetSupport)
                            {
                                IInputSourceSelectedSetSupport taggedSource = source as IInputSourceSelectedSetSupport;

                                List<SelectedSetIdentifier> memberships = taggedSource.InTheseSelectedSets;

                                foreach (SelectedSetIdentifier id in memberships)
                                {
                                    if (!selecteSetList.Contains(id))
                                        selecteSetList.Add(id);
                                }
                            }                                
                        }
                    }    
                    catch(System.Exception exc)
                    {
                        throw new System.Exception("SelectedSetsForInputSourcesInImageBank - exception getting the selected sets for the input sources in the collection", exc);    
                    }

                    return selecteSetList;
            } 
        }

        /// <summary>
        /// Gets the input source ID objects for input sources in the image bank.
        /// </summary>
        /// <value>
        /// The input sources I ds in image bank.
        /// </value>
        public List<InputSourceIdentifier> InputSourcesIDsInImageBank
        {
            get
            {
                return this.InputSourceIDsInCollection;
            }
        }

        /// <summary>
        /// Gets the input sources in the image bank.
        /// </summary>
        /// <value>
        /// The input sources in image bank.
        /// </value>
        public List<IInputSource> InputSourcesInImageBank
        {
            get
            {
                return this.InputSourcesInCollection;
            }
        }

        public int NumberOfInputSourcesInImageBank
        {
            get
            {
                return this.NumberOfInputSourcesInCollection;
            }
        }

        /// <summary>
        /// Provide a place holder to handle the input source added to collection event.
        /// </summary>
        /// <param name="sourceAdded">Source that was added</param>
        protected override void OnInputSourceAdded(IInputSource sourceAdded)
        {
            // NOTE: when a source is added to the image bank - no processing should set its selected state on here
        }

        /// <summary>
        /// Provide a place holder to handle the input source removed from collection event.
        /// </summary>
        /// <param name="sourceRemoved">Source that was removed.</param>
        protected override void OnInputSourceRemoved(IInputSource sourceRemoved)
        {
            // NOTE: when a source is removed from the image bank - no processing should reset its selected state on here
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
                return "ImageBank";
            }
        }
        #region IImageBankOperations Members

        void IImageBankOperations.AddInputSourceToImageBank(IInputSource sourceToAdd)
        {
            this.AddInputSourceToCollection(sourceToAdd);
        }

        void IImageBankOperations.RemoveInputSourceFromImageBank(IInputSource sourceToRemove)
        {
            this.RemoveInputSourceFromCollection(sourceToRemove);
        }

        #endregion        

        public void PrepareForCheckpoint()
        {
        }

        public void CheckpointRestoreSanityCheck(ISession session)
        {
             _session = session;
        }
        
    }
}
