/*
 * Exposes whether a collection was purged and the identifiers of purged input sources.
 */
using System.Collections.Generic;

namespace Velneto.PM.MIKEObjects
{
    interface IInputSourcePurgedInputsSupport
    {
        bool CollectionWasPurged { get; }
        List<InputSourceIdentifier> PurgedInputSourceIDs { get; }

    }
}
