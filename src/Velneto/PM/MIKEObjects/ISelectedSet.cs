using System.Collections.Generic;
using Velneto.RetailPlatform.Input;

namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// Defines the object that holds a set of items that can be shared for all instances of a product or set of products.
    /// This is the interface we expose to callers, it is just to
    /// allow anyone to create/get/delete a set. Any manipulation of the set
    /// is done via a strongly typed object that holds a reference to the underlying set.
    /// </summary>
    public interface ISelectedSet
    {
        /// <summary>
        /// The Identifier for this set. This object must be returned from operations on this object that require it to be passed in order to denote a single set.
        /// </summary>
        SelectedSetIdentifier Identifier { get; }

        /// <summary>
        /// Adds an inputsource to the set
        /// </summary>
        /// <param name="sourceToAdd"></param>
        void AddInputSourceToSet( IInputSource sourceToAdd );

        /// <summary>
        /// Removes an inputsource from the set
        /// </summary>
        /// <param name="sourceToRemove"></param>
        void RemoveInputSourceFromSet( IInputSource sourceToRemove );

        /// <summary>
        /// Returns the number of inputsources in the set
        /// </summary>
        int NumberOfInputSourcesInSet { get; }

        /// <summary>
        /// Returns true if the click in the set, false if not.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        bool InputSourceIsInSet( IInputSource source );

        /// <summary>
        /// Returns the click ids for the whole set
        ///</summary>
        List<InputSourceIdentifier> InputSourcesIDsInSet { get; }

        /// <summary>
        /// Returns the clicks for the whole set
        ///</summary>
        List<IInputSource> InputSourcesInSet { get; }


        /// <summary>
        /// Returns the set of collections for the selected set
        ///</summary>
        List<string> InputSourceCollectionsInSet { get; }

        /// <summary>
        /// Filters the types of sources the set allows to be added,
        /// by default the set allows all sources
        /// </summary>
        InputSourceFilter SourceTypeFilter { get; set; }

    }
}
